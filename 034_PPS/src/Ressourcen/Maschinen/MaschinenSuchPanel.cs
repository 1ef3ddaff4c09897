/*
 * Searches machines and lists them: a search runs one SQL query whose filters come from the search
 * text, the selected field, the archive checkbox and, in extended mode, a subtype and number
 * range, and the rows fill lvMaschinen. The public query field holds the filter part of the WHERE
 * clause; AbfrageBeginnnen resets it and adds the archive and search conditions, then
 * ErweiterungAbfragen appends the extended ones, so that order must hold. Changing the field, the
 * checkbox or the subtype runs the search at once, while typed text is passed to
 * OnBenutzereingabe. Searches run only once the user field is set, which the User property does,
 * along with dbConn.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Strukturen;
using DatabaseLibrary;
using PPS.Enumerations;

namespace PPS.Ressourcen.Maschinen
{
    public partial class MaschinenSuchPanel : SuchPanel
    {
		/// <summary>
		/// The combo items and the comparisons in AbfrageBeginnnen use these same translated
		/// strings, so the chosen field is found by comparing cobSuchArt.Text with them.
		/// </summary>
		private static string AlleFelder = Sprachtools.Translate("Alle Felder");
		private static string Bezeichnung = Sprachtools.Translate("Bezeichnung");
		private static string MatchCode = Sprachtools.Translate("MatchCode");
		private static string Nummer = Sprachtools.Translate("Nummer");
		private static string Typ = Sprachtools.Translate("Typ");
		private static string Werkbereich = Sprachtools.Translate("Werkbereich");
        private static string Seriennummer = Sprachtools.Translate("Seriennummer");

        /// <summary>
        /// Filter text that each search rebuilds and appends to the SELECT statement.
        /// </summary>
        public string query;

		public MaschinenSuchPanel()
		{
			InitializeComponent();
			cobSuchArt.Items.Add(AlleFelder);
			cobSuchArt.Items.Add(Bezeichnung);
			cobSuchArt.Items.Add(MatchCode);
			cobSuchArt.Items.Add(Nummer);
			cobSuchArt.Items.Add(Typ);
			cobSuchArt.Items.Add(Werkbereich);
			cobSuchArt.Items.Add(Seriennummer);
			// Selecting the first item raises SelectedIndexChanged, which runs a query only when
			// user is already set.
			cobSuchArt.SelectedIndex = 0;

			// Each type is stored at its header's Index, so the array matches the columns whatever
			// order the designer added them in.
			ZephirColumnTypes[] columnTypes = new ZephirColumnTypes[lvMaschinen.Columns.Count];

			columnTypes[chNummer.Index] = ZephirColumnTypes.String;
			columnTypes[chBezeichnung.Index] = ZephirColumnTypes.JSON;
			columnTypes[chMatchcode.Index] = ZephirColumnTypes.JSON;
			columnTypes[chUnterTyp.Index] = ZephirColumnTypes.JSON;
			columnTypes[chKapMax.Index] = ZephirColumnTypes.NumericInt;
			columnTypes[chKapFrei.Index] = ZephirColumnTypes.NumericInt;
			columnTypes[chSeriennummer.Index] = ZephirColumnTypes.JSON;
			columnTypes[chStatus.Index] = ZephirColumnTypes.JSON;
			columnTypes[chWerkbereich.Index] = ZephirColumnTypes.JSON;

			lvMaschinen.SetColumnTypes(columnTypes);

			ucTypVon.StrukturTyp = StrukturTyp.Maschine;
			ucTypVon.User = User.Current;

			tbNummerBis.Text = "";
			tbNummerVon.Text = "";
		}

        /// <summary>
        /// A null number clears the search box; either way, setting Text raises
        /// tbSuche_TextChanged.
        /// </summary>
        public void VorauswahlSetzen(string nummer)
        {
            if (nummer != null)
            {
                tbSuche.Text = nummer;
            }
            else
            {
                tbSuche.Text = "";
            }
        }

		/// <summary>
		/// The assigned value is ignored; both accessors take User.Current, and the getter also
		/// refreshes the user and dbConn fields each time it is read.
		/// </summary>
		public override User User
		{
			get
			{
				user = User.Current;
				dbConn = User.Current.Datenbankverbindung;

				return User.Current;
			}
			set
			{
                user = User.Current;
				if (User.Current != null)
				{
					dbConn = User.Current.Datenbankverbindung;
				}
			}
		}

		private void tbSuche_TextChanged(object sender, EventArgs e)
		{
			if (user != null)
			{
				OnBenutzereingabe(sender, e);
			}
		}

		private void cobSuchArt_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (user != null) 
			{
				AbfrageBeginnnen(tbSuche.Text, cobSuchArt.Text);				
			}
		}

		public override void SuchfeldFokussieren()
		{
			tbSuche.Focus();
			tbSuche.Select();
		}

		/// <summary>
		/// Moves focus to the list and selects its first row; an empty list is left unchanged.
		/// </summary>
		public override void Listenwechsel()
		{
			if (ActiveListView.Items.Count > 0)
			{
				ActiveListView.Focus();
				ActiveListView.Items[0].Selected = true;
			}
		}

		public ListView MaschinenListView
		{
			get { return lvMaschinen; }
		}

		public override ZephirListView ActiveListView
		{
			get { return lvMaschinen; }
		}

		/// <summary>
		/// Example: Art equal to Nummer with the checkbox cleared gives "bArchiv = 0 AND " plus the
		/// condition from SucheToolkit.GetSuchString on h.aNummer, and the list is sorted by the
		/// number column.
		/// </summary>
		private void AbfrageBeginnnen(string search, string Art)
		{
			query = "";
			string selectQuery = "";

			// The SELECT ends in " AND ", so the filter text appended to it has to begin with a
			// condition; the archive condition always supplies one. Only headers of the Maschine
			// structure type match.
			selectQuery = "SELECT mn.MaschinenID,h.aNummer,h.aBezeichnung as MaschinenBezeichnung,h.aMatchCode,mn.UnterTypID,h.eStatus,mn.aSeriennummer,rt.StrukturTypID,rt2.aBezeichnung as UnterTypBezeichnung,rs.RessourcenDetailID,h.eStatus as MaschinenStatus,b.aBez AS Werkbereich,rt.lft as lft,rt.rgt as rgt,rt.root as root " +
						"FROM Maschine mn " +
						// Ressourcen Details 
						"LEFT JOIN RessourcenDetailDatensatz rs ON mn.DetailID = rs.RessourcenDetailID " +
						// Ressource Header
						"LEFT JOIN RessourcenHeader h ON h.RessourcenHeaderID = mn.RessourcenHeaderID " +
						// Strukturtyp Maschine
						"LEFT JOIN StrukturTyp rt ON h.TypID = rt.StrukturTypID " +
						// Strukturtyp Untertyp
						"LEFT JOIN StrukturTyp rt2 ON mn.UnterTypID = rt2.StrukturTypID " +
						// Werkbereich
						"LEFT JOIN werkbereich wb ON h.WerkbereichID = wb.WerkbereichID " +
						"LEFT JOIN bereiche b on b.WerkbereichID = wb.WERKBEREICHID " +
						"WHERE 1=1 " +
						"and h.TypID = " + ((int)StrukturTyp.Maschine).ToString() +
						" AND ";

            // Checked shows only archived machines, cleared shows only the others.
            if (cbStillgelegteAnzeigen.Checked)
            {
                query += "bArchiv = 1 AND ";
            }
            else
            {
                query += "bArchiv = 0 AND ";
            }

			if (Art == AlleFelder)
				query += SucheToolkit.GetSuchString(new string[]{
																	"h.aMatchCode",
																	"h.aBezeichnung",
																	"h.aNummer",
																	"rt2.aBezeichnung",
			                                                        "b.aBez"},
					search);
			else if (Art == Bezeichnung)
				query += SucheToolkit.GetSuchString(
					new string[] {"h.aBezeichnung"},
					search);
			else if (Art == MatchCode)
				query += SucheToolkit.GetSuchString(
					new string[] {"h.aMatchCode"},
					search);
			else if (Art == Nummer)
			{
				query += SucheToolkit.GetSuchString(
					new string[] {"h.aNummer"},
					search);
				lvMaschinen.SortBy(chNummer.Index, true);
			}
			else if (Art == Typ)
				query += SucheToolkit.GetSuchString(
					new string[] {"rt2.aBezeichnung"},
					search);
			else if (Art == Werkbereich)
				query += SucheToolkit.GetSuchString(
					new string[] { "b.aBez" },
					search);
			else if (Art == Seriennummer)
				query += SucheToolkit.GetSuchString(
					new string[] { "mn.aSeriennummer" },
					search);

			// Die Erweiterungsoptionen abfragen
			ErweiterungAbfragen();

			// Rows are collected with AddOptimiert and shown together by ShowAddedListViewItems;
			// the count label is set after that.
			lvMaschinen.Items.Clear();
			using (IDataReaderEx myReader = dbConn.getResultReaderEx(selectQuery + query))
			{
				ISOcode userLang = User.Current.ISO639_2B;
				while (myReader.Read())
				{
					// One empty string per column creates every subitem, so each header Index
					// below is valid.
					ListViewItem lvi = new ListViewItem(new string[lvMaschinen.Columns.Count]);

					lvi.SubItems[chNummer.Index].Text = myReader.GetString("aNummer");
					// These columns are read through ZJson with the current user's language code.
					lvi.SubItems[chMatchcode.Index].Text = new DatabaseLibrary.JSON.ZJson(userLang, myReader.GetString("aMatchCode")).GetString();
					lvi.SubItems[chUnterTyp.Index].Text = new DatabaseLibrary.JSON.ZJson(userLang, myReader.GetString("UntertypBezeichnung")).GetString();
					lvi.SubItems[chBezeichnung.Index].Text = new DatabaseLibrary.JSON.ZJson(userLang, myReader.GetString("MaschinenBezeichnung")).GetString();
					lvi.SubItems[chSeriennummer.Index].Text = myReader.GetString("aSeriennummer");
					lvi.SubItems[chStatus.Index].Text = RessourcenStatus.GetByID(myReader.GetInt32("MaschinenStatus")).Bezeichnung;
					lvi.SubItems[chWerkbereich.Index].Text = new DatabaseLibrary.JSON.ZJson(userLang, myReader.GetString("Werkbereich")).GetString();

					// The Tag carries the MaschinenID so a selected row maps back to its machine.
					lvi.Tag = myReader.GetInt32("MaschinenID");

					lvMaschinen.Items.AddOptimiert(lvi);
				}
				lvMaschinen.Items.ShowAddedListViewItems();
				lbDatensätze.Text = lvMaschinen.Items.Count.ToString();
			}
			// Called without arguments, it applies the list's current sort again.
			lvMaschinen.SortBy();
		}

		/// <summary>
		/// Adds the extended filters only when Extended is set, and only after AbfrageBeginnnen has
		/// reset query.
		/// </summary>
		public void ErweiterungAbfragen()
		{
			if (Extended)
			{
				if (ucTypVon.StrukturIstAusgewählt)
				{
					// Nested-set range: a subtype whose lft and rgt lie inside the chosen node's
					// bounds under the same root is that node or one of its descendants.
					query += " and rt2.lft >= '" + ucTypVon.Struktur.Left.ToString()
						   + "' and rt2.rgt <= '" + ucTypVon.Struktur.Right.ToString()
						   + "' and rt2.root ='" + ucTypVon.Struktur.Root.ToString() + "'";
				}
				if (tbNummerVon.Text != "")
				{
					// Numbers are compared as text, so from "10" to "20" also matches "100";
					// single quotes are doubled as SQL literal escaping.
					query += " and h.aNummer >= '" + tbNummerVon.Text.Replace("'", "''") + "'";
				}
				if (tbNummerBis.Text != "")
				{
					query += " and h.aNummer <= '" + tbNummerBis.Text.Replace("'", "''") + "'";
				}
			}
		}

		/// <summary>
		/// Updates one existing row from a machine object; a null item does nothing.
		/// </summary>
		public void UpdateListView(ListViewItem lvi, Maschine aktMaschine)
		{
			if (lvi != null)
			{
				// Pads the row to the column count so every index written below exists.
				while (lvi.SubItems.Count < ActiveListView.Columns.Count)
				{
					lvi.SubItems.Add("");
				}

				lvi.SubItems[chNummer.Index].Text = aktMaschine.Nummer;
				lvi.SubItems[chMatchcode.Index].Text = aktMaschine.MatchCode;
				if (aktMaschine != null && aktMaschine.UnterTyp != null)
				{
					lvi.SubItems[chUnterTyp.Index].Text = aktMaschine.UnterTyp.Bezeichnung;
				}
				else
				{
					lvi.SubItems[chUnterTyp.Index].Text = "";
				}
				lvi.SubItems[chBezeichnung.Index].Text = aktMaschine.Bezeichnung;
				lvi.SubItems[chSeriennummer.Index].Text = aktMaschine.SerienNummer;
				lvi.SubItems[chStatus.Index].Text = aktMaschine.StatusRessource.Bezeichnung;

				// With no Werkbereich, the cell keeps its previous text.
				if (aktMaschine.Werkbereich != null)
				{
					lvi.SubItems[chWerkbereich.Index].Text = aktMaschine.Werkbereich.Bezeichnung;
				}

				lvMaschinen.SortBy();
			}
		}

		private void buErweitern_Click(object sender, EventArgs e)
		{
			Erweitern();
		}

		public override void Erweitern()
		{
		}

		/// <summary>
		/// Runs the query with the current text and selected field once user is set.
		/// </summary>
		public override void SucheBeginnen()
		{
			if (user != null)
			{
				AbfrageBeginnnen(tbSuche.Text, cobSuchArt.Text);
			}
		}

		public ZephirListView LvMaschine_Such
		{
			get { return lvMaschinen; }
		}

		/// <summary>
		/// The number range fields hand their changes to OnBenutzereingabe, with no user check.
		/// </summary>
		private void tbNummerVon_TextChanged(object sender, EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		private void tbNummerBis_TextChanged(object sender, EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

        /// <summary>
        /// The subtype picker and the archive checkbox start a new search straight away.
        /// </summary>
        private void ucTypVon_AuswahlGeändert(object sender, EventArgs e)
        {
            SucheBeginnen();
        }

        private void cbStillgelegteAnzeigen_CheckedChanged(object sender, EventArgs e)
        {
            SucheBeginnen();
        }
    }
}
