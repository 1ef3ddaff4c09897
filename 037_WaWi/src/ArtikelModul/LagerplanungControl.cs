/*
 * Shows the planned stock movements of one article variant as rows in a list view, one row per
 * grouped record of the lagerplanung table. The constructor builds the designer controls and gives
 * each column a data type. LagerplanungLaden must then be called with a variant: it stores that
 * variant, runs the query and fills the rows, and each row's Tag holds the document or
 * production-order ID behind it. Activating a row opens the matching purchase document, sales
 * document or production order as a modal dialog, and then reloads the list for the stored
 * variant.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Interfaces;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using Fenvito;
using LagerModul;
using WindowsControlLibrary.Benutzerverwaltung;
using BelegeModul;
using EinkaufsModul;
using VerkaufsModul;
using WindowsControlLibrary.SpecialControls;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul
{
	/// <summary>
	/// Anzeige der Lagerplanung einer Artikelvariante
	/// </summary>
	public class LagerplanungControl : System.Windows.Forms.UserControl
	{
		#region Komponenten

		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.SpecialControls.EditableListView lvLagerplanung;
		private System.Windows.Forms.ColumnHeader chArt;
		private System.Windows.Forms.ColumnHeader chMenge;
		private System.Windows.Forms.ColumnHeader chLager;
		private System.Windows.Forms.ColumnHeader chDatum;
		private System.Windows.Forms.ColumnHeader chBeleg;
		private System.Windows.Forms.ColumnHeader chGeschäftspartner;
		private System.Windows.Forms.ColumnHeader chErstellt;
		private System.Windows.Forms.ColumnHeader chBestätigtZum;

		#endregion

		#region Felder

		private ZephirEinrichtung einr;
		/// <summary>
		/// Set by LagerplanungLaden so that the item edit handler can rebuild the list for the same
		/// variant after a dialog closes.
		/// </summary>
		private Artikel variante;

		#endregion

		#region Spalten

		/// <summary>
		/// Holds one data type per list column, indexed by each ColumnHeader's Index, so it follows
		/// the column order set in InitializeComponent.
		/// </summary>
		ZephirColumnTypes[] types;

		#endregion

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.lvLagerplanung = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.chArt = new System.Windows.Forms.ColumnHeader();
			this.chGeschäftspartner = new System.Windows.Forms.ColumnHeader();
			this.chBeleg = new System.Windows.Forms.ColumnHeader();
			this.chMenge = new System.Windows.Forms.ColumnHeader();
			this.chLager = new System.Windows.Forms.ColumnHeader();
			this.chDatum = new System.Windows.Forms.ColumnHeader();
			this.chErstellt = new System.Windows.Forms.ColumnHeader();
			this.chBestätigtZum = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// lvLagerplanung
			// 
			this.lvLagerplanung.AllowColumnReorder = true;
			this.lvLagerplanung.BackColor = System.Drawing.SystemColors.Window;
			this.lvLagerplanung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.chArt,
																							 this.chGeschäftspartner,
																							 this.chBeleg,
																							 this.chMenge,
																							 this.chLager,
																							 this.chDatum,
																							 this.chErstellt,
																							 this.chBestätigtZum});
			this.lvLagerplanung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvLagerplanung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvLagerplanung.FullRowSelect = true;
			this.lvLagerplanung.GridLines = true;
			this.lvLagerplanung.HideSelection = false;
			this.lvLagerplanung.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.ItemBearbeiten;
			this.lvLagerplanung.Location = new System.Drawing.Point(0, 0);
			this.lvLagerplanung.Name = "lvLagerplanung";
			this.lvLagerplanung.Protected = false;
			this.lvLagerplanung.Size = new System.Drawing.Size(552, 232);
			this.lvLagerplanung.TabIndex = 0;
			this.lvLagerplanung.UseCompatibleStateImageBehavior = false;
			this.lvLagerplanung.View = System.Windows.Forms.View.Details;
			this.lvLagerplanung.SelectedIndexChanged += new System.EventHandler(this.lvLagerplanung_SelectedIndexChanged);
			this.lvLagerplanung.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvLagerplanung_ItemBearbeiten);
			// 
			// chArt
			// 
			this.chArt.Text = "Art";
			this.chArt.Width = 52;
			// 
			// chGeschäftspartner
			// 
			this.chGeschäftspartner.Text = "Geschäftspartner";
			this.chGeschäftspartner.Width = 178;
			// 
			// chBeleg
			// 
			this.chBeleg.Text = "Beleg";
			this.chBeleg.Width = 73;
			// 
			// chMenge
			// 
			this.chMenge.Text = "Menge";
			this.chMenge.Width = 69;
			this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chLager
			// 
			this.chLager.Text = "Lager";
			this.chLager.Width = 86;
			// 
			// chDatum
			// 
			this.chDatum.Text = "benötigt zum";
			this.chDatum.Width = 88;
			// 
			// chErstellt
			// 
			this.chErstellt.Text = "Erstellt";
			this.chErstellt.Width = 88;
			// 
			// chBestätigtZum
			// 
			this.chBestätigtZum.Text = "bestätigt zum";
			this.chBestätigtZum.Width = 88;
			// 
			// LagerplanungControl
			// 
			this.Controls.Add(this.lvLagerplanung);
			this.Name = "LagerplanungControl";
			this.Size = new System.Drawing.Size(552, 232);
			this.ResumeLayout(true);

		}
		#endregion

		#region Konstruktor

		public LagerplanungControl()
		{
			InitializeComponent();

			einr = ZephirEinrichtung.GetEinrichtung();

			// The array is sized after InitializeComponent has added every column, so each header
			// has a slot. Indexing by .Index instead of fixed numbers keeps the mapping right if
			// the designer order changes. Menge is numeric, and the three date columns are typed
			// DateTime.
			types = new ZephirColumnTypes[lvLagerplanung.Columns.Count];
			types[chArt.Index] = ZephirColumnTypes.String;
			types[chBeleg.Index] = ZephirColumnTypes.String;
			types[chBestätigtZum.Index] = ZephirColumnTypes.DateTime;
			types[chDatum.Index] = ZephirColumnTypes.DateTime;
			types[chErstellt.Index] = ZephirColumnTypes.DateTime;
			types[chGeschäftspartner.Index] = ZephirColumnTypes.String;
			types[chLager.Index] = ZephirColumnTypes.String;
			types[chMenge.Index] = ZephirColumnTypes.Numeric;

			lvLagerplanung.SetColumnTypes(types);
		}

		#endregion

		#region Laden

		/// <summary>
		/// Direkter Lagerplanungslader (mit aggregieren der Produktion)
		/// </summary>
		public void LagerplanungLaden(Artikel variante)
		{
			// The variant is stored before loading because the edit handler reloads from this
			// field, not from its own argument.
			this.variante = variante;

			DatabaseLibrary.DB_Connection verbindung = Benutzerverwaltung.User.Current.Datenbankverbindung;

			// Existing rows are removed so that each call rebuilds the list from scratch instead
			// of appending.
			lvLagerplanung.Items.Clear();

			// Sums fpMenge over rows that share storage place, variant, planning type, partner,
			// document, production order, due date and creation date. For example, two such rows
			// with 5 and 3 become one row showing 8. The LEFT JOIN adds dateFaellig2 from the
			// referenced purchase order position; it is NULL when there is no matching position.
			ZephirDataTable Planungen = new ZephirDataTable(verbindung,
				@"SELECT SUM(lp.fpMenge) AS fpMenge,lp.LagerPlatzID,lp.VariantenID,lp.ePlanungstyp,lp.aGeschaeftspartner,lp.WaWiBelegID, lp.FertigungsAuftragID,lp.dateTermin,lp.dateErstellt,lp.aBelegnummer,lp.aGeschaeftspartner,bap.dateFaellig2 "
				+ "FROM lagerplanung lp LEFT JOIN bestellungartikelpositionen bap ON lp.WaWiBelegPosID=bap.BestellungArtikelPositionenID "
				+ " WHERE lp.VariantenID=" + variante.ID
				+ " GROUP BY lp.LagerPlatzID,lp.VariantenID,lp.ePlanungstyp,lp.aGeschaeftspartner,lp.WaWiBelegID,lp.FertigungsAuftragID,lp.dateTermin,lp.dateErstellt");
			// Reads the result like a cursor: First, then Next, until EOF.
			Planungen.First();
			while (!Planungen.EOF)
			{
				// Starts the item with one empty string per column, so every SubItem can be
				// addressed by its column Index.
				ListViewItem item = new ListViewItem(new string[lvLagerplanung.Columns.Count]);

				DateTime erstellt = Planungen.GetDateTime("dateErstellt");

				//Wenn nur produzierte Menge, Bestand durch die bestimmte Lagermenge bestimmen
				if (LagerplanungsTyp.GetByID(Planungen.GetInt32("ePlanungstyp")) == LagerplanungsTyp.Produziert)
				{
					// For produced quantities, the amount already stored for this production order
					// is subtracted across all storage variants of the variant. Example: fpMenge
					// 10, with 4 stored in one storage variant and 2 in another, displays 4.
					// Without a production order ID, eingelagert stays 0 and the full sum is
					// shown.
					decimal eingelagert = 0;
					foreach (LagerVariante lagervariante in variante.LagerVarianten)
						if (!Planungen.IsDBNull("FertigungsAuftragID"))
						{
							int fertigungsauftragsid = Planungen.GetInt32("FertigungsAuftragID");
							if (lagervariante.auftrag2eingelagert.ContainsKey(fertigungsauftragsid))
								eingelagert += lagervariante.auftrag2eingelagert[fertigungsauftragsid];
						}

					decimal bestand = Planungen.GetNullsafeDecimal("fpMenge") - eingelagert;
					item.SubItems[chMenge.Index].Text = Format.NKSMinAnzeige(bestand);
				}
				else //Ansonsten, Bestellmenge ohne Kentnis der Lagermengen direkt aus der DB ziehen
				{
					item.SubItems[chMenge.Index].Text = Format.NKSMinAnzeige(Planungen.GetNullsafeDecimal("fpMenge"));
				}
				item.SubItems[chDatum.Index].Text = Planungen.GetDateTime("dateTermin").ToShortDateString();

				item.SubItems[chBeleg.Index].Text = Planungen.GetString("aBelegnummer");

				item.SubItems[chArt.Index].Text = LagerplanungsTyp.GetByID(
					Planungen.GetInt32("ePlanungstyp")).Bezeichnung_Translate;

				// A creation date equal to DateTime.MinValue means no date, and is shown as "-".
				item.SubItems[chErstellt.Index].Text = erstellt == DateTime.MinValue ? "-" : erstellt.ToShortDateString();

				// A confirmed date appears only when the join found a purchase position whose
				// dateFaellig2 is set; otherwise the cell shows "-".
				item.SubItems[chBestätigtZum.Index].Text = Planungen.IsDBNull("dateFaellig2") ? "-"
					: Planungen.GetDateTime("dateFaellig2").ToShortDateString();

				item.SubItems[chGeschäftspartner.Index].Text = Planungen.GetString("aGeschaeftspartner");

				// A NULL storage place leaves the cell empty instead of looking up a place.
				item.SubItems[chLager.Index].Text = Planungen.IsDBNull("LagerPlatzID") ? ""
					: LagerManager.GetLagerPlatz(Planungen.GetInt32("LagerPlatzID")).FullName;

				// The Tag holds a minimal Lagerplanung built with ID 0. Only WaWiBelegID and
				// FertigungsauftragID are filled, since the edit handler reads just these two.
				Lagerplanung planung = new Lagerplanung(0);
				planung.WaWiBelegID = Planungen.GetNullsafeInt("WaWiBelegID");
				planung.FertigungsauftragID = Planungen.GetNullsafeInt("FertigungsAuftragID");
				item.Tag = planung;

				// Rows are added with AddOptimiert inside the loop, and ShowAddedListViewItems
				// runs once after all rows are built.
				lvLagerplanung.Items.AddOptimiert(item);

				Planungen.Next();
			}

			lvLagerplanung.Items.ShowAddedListViewItems();

			// Applies the custom sort-column setting through the current user's database
			// connection after the rows are in place.
			lvLagerplanung.Load_CustomSortColumn(User.Current.Datenbankverbindung, true);

			lvLagerplanung.EndUpdate();
		}

		private void AddToHashTable(string query, Hashtable htExtraInfo)
		{
			DB_Connection verbindung = User.Current.Datenbankverbindung;

			using (IDataReaderEx rd = verbindung.getResultReaderEx(query))
				while (rd.Read())
					if (!htExtraInfo.ContainsKey(rd.GetInt32("lagerplanungid"))
						&& !rd.IsDBNull("dateFaellig2"))
						try
						{
							LPExtraInfo extrainfo = new LPExtraInfo();
							extrainfo.BelegTyp = (BelegTyp)rd.GetInt32("BelegTyp");
							extrainfo.Fällig2 = rd.GetZephirDate("dateFaellig2");
							htExtraInfo.Add(rd.GetInt32("lagerplanungid"), extrainfo);
						}
						catch
						{ }
		}

		#endregion

		#region *** Listview Modifizieren ***

		/// <summary>
		/// Übernimmt eine Lagerplanung als Listview-Eintrag.
		/// </summary>
		/// <param name="planung">Lagerplanung zur Konvertierung</param>
		private void LagerplanungItemEinfügen(Lagerplanung planung, Hashtable htExtraInfo)
		{
			ListViewItem item = new ListViewItem(new string[lvLagerplanung.Columns.Count]);
			item.Tag = planung;
			item.SubItems[chLager.Index].Text = planung.LagerPlatz == null ? ""
				: planung.LagerPlatz.FullName;
			item.SubItems[chMenge.Index].Text = Format.NKSMinAnzeige(planung.Menge);
			item.SubItems[chArt.Index].Text = planung.LagerplanungsTyp.ToString();
			item.SubItems[chDatum.Index].Text = planung.Termin.ToShortDateString();
			item.SubItems[chBeleg.Index].Text = planung.Belegnummer;
			item.SubItems[chGeschäftspartner.Index].Text = planung.Geschäftspartner;
			item.SubItems[chErstellt.Index].Text = planung.Erstellt == DateTime.MinValue ? "-" : planung.Erstellt.ToShortDateString();

			ZephirDate bestätigt = null;
			BelegTyp bestätigtbelegtyp = BelegTyp.Keiner;
			if (htExtraInfo == null)
			{
				string query = @"SELECT bap.dateFaellig2,eb.BelegTyp "
						+ "FROM einkaufbeleg eb JOIN bestellungartikelpositionen bap ON eb.BelegID=bap.BestellungID "
						+ "WHERE eb.BelegID=" + planung.WaWiBelegID + " AND bap.ArtikelID=" + planung.ArtikelID;
				DatabaseLibrary.DB_Connection verbindung = User.Current.Datenbankverbindung;
				using (IDataReaderEx rd = verbindung.getResultReaderEx(query)) //Wenn bestätigt ist, steht der Termin in dieser Tabelle
					try
					{
						if (rd.Read() && !rd.IsDBNull("dateFaellig2"))
						{
							bestätigtbelegtyp = (BelegTyp)rd.GetInt32("BelegTyp");
							bestätigt = rd.GetZephirDate("dateFaellig2");
						}
					}
					catch
					{ }
			}
			else
				if (htExtraInfo.ContainsKey(planung.ID))
				{
					LPExtraInfo extrainfo = (LPExtraInfo)htExtraInfo[planung.ID];
					bestätigt = extrainfo.Fällig2;
					bestätigtbelegtyp = extrainfo.BelegTyp;
				}

			item.SubItems[chBestätigtZum.Index].Text = bestätigt != null &&
				(bestätigtbelegtyp == BelegTyp.LieferantenAnfrage || bestätigtbelegtyp == BelegTyp.LieferantenAnfrageStorno) ?
				bestätigt.Date.ToShortDateString() : "";
			if (bestätigt != null && planung.Termin < bestätigt) item.ForeColor = Color.Red; //Termin auf roter Schriftfarbe
			if (htExtraInfo == null)
				lvLagerplanung.Items.Add(item);
			else
				lvLagerplanung.Items.AddOptimiert(item);
		}

		#endregion

		#region Events

		/// <summary>
		/// Direkter Ansprung des Buchungsbelegs
		/// </summary>
		/// <param name="sender">ListViewItem - Doppelklick</param>
		/// <param name="e">Event-Arguments</param>
		private void lvLagerplanung_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			// Reads back the minimal Lagerplanung from the row's Tag. After any dialog here
			// closes, the list is rebuilt for the stored variant, even when no dialog was opened,
			// because the document or order may have changed.
			Lagerplanung planung = (Lagerplanung)e.Item.Tag;

			if (planung != null)
			{
				//Waren- oder Einkaufsbeleg
				if (planung.WaWiBelegID.IsValidID())
				{
					// A valid document ID takes precedence over a production order ID. The
					// document type then decides between the purchase and the sales edit form, and
					// ShowDialog blocks until the form closes.
					IBeleg beleg = Belege.BelegLaden(planung.WaWiBelegID);
					if (BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
					{
						EinkaufsBelegEditFormular frmEinkauf = new EinkaufsBelegEditFormular(beleg);
						frmEinkauf.ShowDialog();
					}
					else
					{
						VerkaufsBelegEditFormular frmVerkauf = new VerkaufsBelegEditFormular(beleg);
						frmVerkauf.ShowDialog();
					}
				}
				else //Oder Fertigungsauftrag
					if (planung.FertigungsauftragID.IsValidID())
					{
						// The production order form is reached by reflection from the PPS library,
						// by type name and static method name, with the order ID, true and null as
						// arguments.
						ObjectSupport.InvokeStaticMethod(Dlls.PPS, "PPS.Fertigungsaufträge.FertigungsauftragEditForm",
							"ShowFertigungsauftragEditFormFromWaWi", planung.FertigungsauftragID, true, null);
					}

			}

			//Liste neu aufbauen, da Fertigungauftrag bzw. einkaufsbeleg beendet wurden kann.
			LagerplanungLaden(variante);
		}

		private void lvLagerplanung_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		#endregion
	}
}
