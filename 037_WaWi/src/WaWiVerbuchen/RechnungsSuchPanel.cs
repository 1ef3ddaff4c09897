/*
 * Shows the documents of a posting type for a month range as a searchable virtual list and keeps
 * running totals for them. SucheBeginnen builds the base query from the period, the posting type
 * and the unposted filter, and appends a text condition from GetFelderSuchString. It then counts
 * the distinct documents, loads at most displayMax rows into lvRechnungen and sums net and tax
 * over the whole result. Rows are filled on demand in lvRechnungen_QueryItem. Periode must be set
 * to a valid period before a search returns anything.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;

using BelegeModul;
using WaWi.Rechnungsbücher;

using Stammdaten;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.SpecialControls;

namespace WaWiVerbuchen
{
	public class RechnungsSuchPanel : SuchPanel
	{
		/// <summary>
		/// These labels serve as column headers and as search-field items; GetFelderSuchString
		/// compares the combo text against them exactly, so changing one changes both the display
		/// and the matching.
		/// </summary>
		const string AlleFelder = "Alle Felder";
		const string BelegNr = "Beleg-Nr.";
		const string Belegtyp = "Belegtyp";
		const string Datum = "Belegdatum";
		const string KundenNr = "Kunden-Nr.";
		const string Kunde = "Kunde";
		const string Betrag = "Betrag";
		const string Abgeschlossen = "Abgeschlossen";
		const string Bezahlt = "Bezahlt";
		/// <summary>
		/// Never assigned, so it keeps the default 0 and posted rows show the first image of
		/// imageList.
		/// </summary>
		readonly int verbuchenImageIndex;
		readonly int aufhebenImageIndex = 1;
		
		VerbuchungsTyp	typ;
		WaWiAuswertungsPeriode	aktPeriode;
		RechnungsbuchFormular rechnungsbuch;
		/// <summary>
		/// Totals of the last search; reset to zero at the start of every search.
		/// </summary>
		decimal	gesamtBrutto;
		decimal	gesamtNetto;
		decimal	gesamtSteuer;
		int	gesamtAnzahl;
		/// <summary>
		/// Upper bound of rows loaded into the list; a larger hit count is still counted and summed
		/// in full.
		/// </summary>
		int displayMax = 500;
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox gbSuche;
		private System.Windows.Forms.GroupBox gbRechnungen;
		private WindowsControlLibrary.BaseControls.ZephirLabel laSuche;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchFelder;
		private WindowsControlLibrary.BaseControls.ZephirLabel laText;
		private WindowsControlLibrary.SpecialControls.ZephirVirtualListView lvRechnungen;
		private System.Windows.Forms.ColumnHeader chBelegNr;
		private System.Windows.Forms.ColumnHeader chBelegTyp;
		private System.Windows.Forms.ColumnHeader chDatum;
		private System.Windows.Forms.ColumnHeader chKunde;
		private System.Windows.Forms.ColumnHeader chBetrag;
		private System.Windows.Forms.ColumnHeader cbAbgeschlossen;
		private System.Windows.Forms.ColumnHeader chBezahlt;
		private System.Windows.Forms.ColumnHeader chKundenNr;
		private System.Windows.Forms.CheckBox cbNichtVerbucht;
		private WindowsControlLibrary.BaseControls.ZephirButton buErweitern;
		private ImageList imageList;
		private ColumnHeader chZahldatum;
		private ColumnHeader chZahlungsart;
		private ColumnHeader chZahlbetrag;
		
		/// <summary>
		/// Tooltip text shown last, passed as Oldtext so the tooltip can tell whether it changed.
		/// </summary>
		private string strText = "";

		public RechnungsSuchPanel()
		{
			InitializeComponent();
            //nur im Designmodus ist User nicht vorhanden
			if(User.Current == null)
				return;
            //Spaltenbezeichnungen setzen
            chBelegTyp.Text = Belegtyp;
			// Replaces the designer header texts with the label constants above.
			chBelegNr.Text = BelegNr;
			chBetrag.Text = Betrag;
			cbAbgeschlossen.Text = Abgeschlossen;
			chBezahlt.Text = Bezahlt;
			chKundenNr.Text = KundenNr;
			chKunde.Text = Kunde;
			chDatum.Text = Datum;
            //Suchfelder setzen
			cobSuchFelder.Items.Clear();
			// The designer item "AlleFelder" is cleared first, so only these five labels are
			// selectable.
			cobSuchFelder.Items.Add(AlleFelder);
			cobSuchFelder.Items.Add(BelegNr);
			cobSuchFelder.Items.Add(Datum);
			cobSuchFelder.Items.Add(Kunde);
            cobSuchFelder.Items.Add(KundenNr);

            cobSuchFelder.SelectedItem = AlleFelder;
			lvRechnungen.SmallImageList = imageList;
			// Handlers are attached after SelectedItem is set, so the initial selection does not
			// raise a search.
			cobSuchFelder.SelectedIndexChanged += new System.EventHandler(cobSuchFelder_SelectedIndexChanged);
			tbSuchText.TextChanged +=	new System.EventHandler(tbSuchText_TextChanged);
			cbNichtVerbucht.CheckedChanged += new System.EventHandler(cbNichtVerbucht_CheckedChanged);
			buErweitern.Click += new System.EventHandler(buErweitern_Click);
			// The virtual list calls QueryItem for each row it needs to draw.
			lvRechnungen.QueryItem +=new QueryItemHandler(lvRechnungen_QueryItem);
			lvRechnungen.MouseMove += new MouseEventHandler(lvRechnungen_MouseMove);
            //Sortierung einstellen
			lvRechnungen.SetColumnTypes( new ZephirColumnTypes[]
                {
                    ZephirColumnTypes.IntBox,
                    ZephirColumnTypes.StringBox,
                    ZephirColumnTypes.DateBox,
                    ZephirColumnTypes.IntBox,
                    ZephirColumnTypes.StringBox,
                    ZephirColumnTypes.NumericBox,
                    ZephirColumnTypes.StringBox,
                    ZephirColumnTypes.StringBox,
                    ZephirColumnTypes.DateBox,
                    ZephirColumnTypes.StringBox,
                    ZephirColumnTypes.NumericBox,
                });
		}

		/// <summary>
		/// Same control as RechnungsListView; the base panel works through this property.
		/// </summary>
		public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
		{
			get
			{
				return lvRechnungen;
			}
		}

		public ZephirListView RechnungsListView
		{
			get
			{
				return lvRechnungen;
			}
		}

		/// <summary>
		/// Write-only; read by the parameterless SucheBeginnen on every search.
		/// </summary>
		public VerbuchungsTyp Typ
		{
			set
			{
				typ = value;
			}
		}

		public RechnungsbuchFormular Rechnungsbuch
		{
			set
			{
				rechnungsbuch = value;
			}
		}

		/// <summary>
		/// If this is null or PeriodeOK fails, a search only empties the list.
		/// </summary>
		public WaWiAuswertungsPeriode Periode
		{
			get
			{
				return aktPeriode;
			}
			set
			{
				aktPeriode = value;
			}
		}

		/// <summary>
		/// Takes effect at the next search, not on the rows already loaded.
		/// </summary>
		public int DisplayMax
		{
			get
			{
				return displayMax;
			}
			set
			{
				displayMax = value;
			}
		}

		public decimal GesamtBrutto
		{
			get
			{
				return gesamtBrutto;
			}
		}

		public decimal GesamtNetto
		{
			get
			{
				return gesamtNetto;
			}
		}

		public decimal GesamtSteuer
		{
			get
			{
				return gesamtSteuer;
			}
		}

		/// <summary>
		/// Full distinct document count of the last search, not capped by displayMax, and still 0
		/// if the search failed.
		/// </summary>
		public int BelegAnzahl
		{
			get
			{
				return gesamtAnzahl;
			}
		}

		public string GetSuchText
		{
			get
			{
				return tbSuchText.Text;
			}
		}

		public string GetSuchFelder
		{
			get
			{
				return cobSuchFelder.Text;
			}
		}

		/// <summary>
		/// With count 750 and displayMax 500 the label reports 750 hits and 500 shown; the count is
		/// joined into the text before translation, while displayMax fills the {0} placeholder.
		/// </summary>
		void DisplayResultStatus(int count)
		{
			if( count > displayMax)
			{
				laText.Text = Sprachtools.Translate("Zu viele Datensätze gefunden(" + count + "). Es werden nur die ersten {0} angezeigt.", displayMax);
				return;
			}
			base.DisplayResultStatus(laText, count);
		}

		/// <summary>
		/// Searches with the current search text, the selected field label and the set posting
		/// type.
		/// </summary>
		public override void SucheBeginnen()
		{
			SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text,this.typ );
		}

		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
		}

		void SucheBeginnen(string suchstring, string spalte, VerbuchungsTyp typ)
		{
			gesamtNetto = 0;
			gesamtBrutto = 0;
			gesamtSteuer = 0;
			gesamtAnzahl = 0;
			// Totals are already zeroed here, so an invalid period leaves them at zero.
			if( aktPeriode == null || ! aktPeriode.PeriodeOK() )
			{
				lvRechnungen.Empty();
				return;
			}
			try
			{
				// Spans from the first day of the start month to the last day of the end month;
				// DaysInMonth gives 28 or 29 for February depending on the year.
				ZephirDate von = new ZephirDate(new DateTime(aktPeriode.JahrAnfang, aktPeriode.MonatAnfang,1));
				ZephirDate bis = new ZephirDate(new DateTime(aktPeriode.JahrEnde, aktPeriode.MonatEnde,DateTime.DaysInMonth(aktPeriode.JahrEnde, aktPeriode.MonatEnde)));
				string query = WaWiVerbuchung.VerbuchungsBelegeSuchen(typ, von, bis,cbNichtVerbucht.Checked);
                // The field condition begins with a space, so it joins the base query after AND.
                query += " AND " + GetFelderSuchString(spalte, suchstring);
				// DISTINCT counts each belegID once even if the query returns several rows for the
				// same document.
				int count = int.Parse(dbConn.gettext("SELECT COUNT(DISTINCT c.belegID) FROM (" + query + ") AS c"));
				DisplayResultStatus(count);
				lvRechnungen.InitSortingColumn();
				// Loads at most displayMax rows keyed by BelegID.
				lvRechnungen.Init(dbConn, query, "BelegID", displayMax);
				// Sums over the whole query, so totals include documents beyond displayMax.
				GetGesamtSumme(query);
				// Set last, so an exception above leaves the count at 0.
				gesamtAnzahl = count;
			}
			catch(Exception ex)
			{
				// Errors are shown to the user and not rethrown, so callers see an unchanged or
				// partly filled state.
				ZephirEvents.Notification(ex, Sprachtools.Translate("Achtung"));
			}
		}
		
		/// <summary>
		/// Maps a field label to database columns; AlleFelder and any unknown label search all four
		/// columns.
		/// </summary>
		public static string GetFelderSuchString(string spalte, string suchstring)
		{
            string suchString = " ";
            if (spalte == BelegNr)
            {
                suchString += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "belegNummer" }, suchstring);
            }
            else if (spalte == Datum)
            {
                suchString += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "dateAusgang" }, suchstring);
            }
            else if (spalte == Kunde)
            {
                suchString += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "aFirm1" }, suchstring);
            }
            else if (spalte == KundenNr)
            {
                suchString += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "kundenNummer" }, suchstring);
            }
            else
            {
                suchString += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "belegNummer", "dateAusgang", "aFirm1", "kundenNummer" }, suchstring);
            }

            return suchString;
		}

		/// <summary>
		/// Wraps the query in a DISTINCT over belegID, amounts and type, so each document is
		/// counted once in the totals. Example: an invoice with net 100 and tax 19 and a credit
		/// note with net 30 and tax 5.70 give net 70, tax 13.30 and gross 83.30.
		/// </summary>
		void GetGesamtSumme( string query)
		{
			gesamtNetto = (decimal)(0.0);
			gesamtSteuer = (decimal)(0.0);
			gesamtBrutto = (decimal)(0.0);
            // Uses User.Datenbankverbindung, while the count and list use dbConn.
            query = "SELECT DISTINCT c.belegID, c.fpGesamtwert AS Gesamt, c.fpSteuerbetrag AS Steuern, c.belegtyp AS BelegTyp FROM (" + query + ") AS c";
            using (IDataReaderEx dr = User.Datenbankverbindung.getResultReaderEx(query))
            {
                while (dr.Read())
                {
                    // Credit notes (Gutschrift, Lieferantengutschrift) and the bt_VKanLBestellen type
                    // count against the totals; orders and bt_EKanLieferantBestellen are left out
                    // entirely; every other type adds.
                    if (((BelegTyp)dr.GetInt32("BelegTyp")).IsGutschriftbeleg() ||
                        dr.GetInt32("BelegTyp") == (int)BelegTyp.bt_VKanLBestellen)
                    {
                        gesamtNetto -= dr.GetDecimal("Gesamt");
                        gesamtSteuer -= dr.GetDecimal("Steuern");
                    }
                    else
                        if (dr.GetInt32("BelegTyp") != (int)BelegTyp.bt_Bestellung &&
                            dr.GetInt32("BelegTyp") != (int)BelegTyp.bt_EKanLieferantBestellen)
                    {
                        gesamtNetto += dr.GetDecimal("Gesamt");
                        gesamtSteuer += dr.GetDecimal("Steuern");
                    }
                }
            }
            // Gross is derived from the two sums, not read from the database.
            gesamtBrutto = gesamtNetto + gesamtSteuer;
		}
		#region Eventhandler

		private void lvRechnungen_QueryItem(ListViewItem lvi, DatabaseLibrary.DataRecordEx dr)
		{
			lvi.SubItems[chBelegNr.Index].Text = dr.GetString("BelegNummer");
			lvi.SubItems[chBelegTyp.Index].Text = BelegeToolkit.BelegTypKurzzeichen((BelegTyp)dr.GetInt32("BelegTyp"));
			lvi.SubItems[chDatum.Index].Text = Format.Date(dr.GetZephirDate("dateAusgang"));
			// The amount shown is gross, net plus tax of the row.
			lvi.SubItems[chBetrag.Index].Text = Format.Währung(dr.GetDecimal("fpGesamtwert") + dr.GetDecimal("fpSteuerBetrag"));
			lvi.SubItems[chKunde.Index].Text = dr.GetString("aFirm1");
			// Yes/No texts are literal German, not passed through Sprachtools.
			lvi.SubItems[cbAbgeschlossen.Index].Text = dr.GetBoolean("bGebucht") ? "Ja" : "Nein";
			lvi.SubItems[chBezahlt.Index].Text = dr.GetBoolean("bBezahlt") ? "Ja" : "Nein";
			lvi.SubItems[chKundenNr.Index].Text = dr.GetString("kundenNummer");
			lvi.SubItems[chZahldatum.Index].Text = Format.Date(dr.GetZephirDate("dateLetzteZahlung"));
			lvi.SubItems[chZahlungsart.Index].Text = ZahlungsArt.GetByID(dr.GetInt32("eZahlungsart")).ToString();
			lvi.SubItems[chZahlbetrag.Index].Text = Format.Währung(dr.GetDecimal("fpBezahlt"));
			if(dr.GetBoolean("bGebucht"))
				lvi.ImageIndex = verbuchenImageIndex;
			else
				lvi.ImageIndex = aufhebenImageIndex;
			// Tag holds belegID, which the tooltip lookup in lvRechnungen_MouseMove reads back.
			lvi.Tag = dr.GetInt32("belegID");
		}

		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Forwards to the base panel's input handling.
			OnBenutzereingabe(sender, e);
		}

		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			OnBenutzereingabe(sender, e);
			
			// After the base handling, selects the first row and refreshes an attached
			// Rechnungsbuch so it follows the new list.
			lvRechnungen.SelectItem(0, true);
					
			if(rechnungsbuch != null)
				rechnungsbuch.Aktualisieren();
		}

		private void cbNichtVerbucht_CheckedChanged(object sender, System.EventArgs e)
		{
			// Toggling the filter searches again at once, since the unposted filter is part of the
			// query; an attached Rechnungsbuch also takes the totals of the new list.
			if(rechnungsbuch != null)
				rechnungsbuch.Aktualisieren();
			else
				SucheBeginnen();
		}
		#endregion

		void buErweitern_Click(object sender, EventArgs e)
		{
			// Passes the button to the base panel, which handles the extended view.
			OnErweitern(buErweitern);
		}


		/// <summary>
		/// Hover tooltip for the icon column. The row under the cursor is estimated from the
		/// vertical scroll position (Win32 bar 1) plus (Y - 20) / 17, assuming a 20-pixel header
		/// and 17-pixel rows. Example: scroll position 10 and Y 71 give 10 + 51 / 17 = 13.
		/// </summary>
		void lvRechnungen_MouseMove(object sender, MouseEventArgs e)
		{
			this.OnMouseMove(e);
			// The mouse move goes to the panel's own MouseMove handlers first, even when the list
			// is empty.
			if( this.lvRechnungen.ItemCount == 0)
				return;
				
			int scrollpos = WindowsControlLibrary.Interop.Win32.GetScrollPos(this.lvRechnungen.Handle, 1); 
			int pos = scrollpos + ((e.Y - 20) / 17);
			if (pos < 0 || pos >= this.lvRechnungen.ItemCount)
				return;
			ListViewItem lvi = lvRechnungen.Items2[pos];
			// X below 34 pixels is taken as the icon area; the posted state is read from the
			// database on each move, not from the row.
			if( lvi != null && e.X < 34)
			{
				string strNew = "";
				RequestToolTipEventArgs e1 = new RequestToolTipEventArgs(lvi);
				using (IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT bGebucht FROM einkaufbeleg WHERE BelegID = " + (int)lvi.Tag))
				{
					if(dr.Read())
					{
						if( dr.GetBoolean("bGebucht"))
						{
							strNew = "Beleg ist abgeschlossen";
						}
						else
						{
							strNew = "Beleg ist nicht abgeschlossen";
						}
					}
				}
				// Oldtext is the previous text, so the tooltip helper can compare it with the new
				// one.
				e1.Oldtext = strText;
				e1.SetToolTip(strNew);
				strText = strNew;
			}
			else
			{
				// Outside the icon area, or with no item at that position, the tooltip and the
				// remembered text are cleared.
				RequestToolTipEventArgs e1 = new RequestToolTipEventArgs(lvi);
				e1.Oldtext = "";
				e1.SetToolTip(null);
				strText = "";
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components owns imageList, so this also releases the row images.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Designer-Methode. Der Inhalt der Methode kann nicht mit dem Code-Editor verändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RechnungsSuchPanel));
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.buErweitern = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.cbNichtVerbucht = new System.Windows.Forms.CheckBox();
			this.laText = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbRechnungen = new System.Windows.Forms.GroupBox();
			this.lvRechnungen = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
			this.chBelegNr = new System.Windows.Forms.ColumnHeader();
			this.chBelegTyp = new System.Windows.Forms.ColumnHeader();
			this.chDatum = new System.Windows.Forms.ColumnHeader();
			this.chKundenNr = new System.Windows.Forms.ColumnHeader();
			this.chKunde = new System.Windows.Forms.ColumnHeader();
			this.chBetrag = new System.Windows.Forms.ColumnHeader();
			this.cbAbgeschlossen = new System.Windows.Forms.ColumnHeader();
			this.chBezahlt = new System.Windows.Forms.ColumnHeader();
			this.chZahldatum = new System.Windows.Forms.ColumnHeader();
			this.chZahlungsart = new System.Windows.Forms.ColumnHeader();
			this.chZahlbetrag = new System.Windows.Forms.ColumnHeader();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.gbSuche.SuspendLayout();
			this.gbRechnungen.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSuche
			// 
			this.gbSuche.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbSuche.Controls.Add(this.buErweitern);
			this.gbSuche.Controls.Add(this.cbNichtVerbucht);
			this.gbSuche.Controls.Add(this.laText);
			this.gbSuche.Controls.Add(this.cobSuchFelder);
			this.gbSuche.Controls.Add(this.tbSuchText);
			this.gbSuche.Controls.Add(this.laSuche);
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(807, 88);
			this.gbSuche.TabIndex = 0;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(258, 56);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(96, 23);
			this.buErweitern.TabIndex = 47;
			this.buErweitern.Text = "Erweitern";
			// 
			// cbNichtVerbucht
			// 
			this.cbNichtVerbucht.Location = new System.Drawing.Point(64, 56);
			this.cbNichtVerbucht.Name = "cbNichtVerbucht";
			this.cbNichtVerbucht.Size = new System.Drawing.Size(144, 24);
			this.cbNichtVerbucht.TabIndex = 44;
			this.cbNichtVerbucht.Text = "Nicht abgeschlossen";
			// 
			// laText
			// 
			this.laText.Location = new System.Drawing.Point(56, 40);
			this.laText.Name = "laText";
			this.laText.Size = new System.Drawing.Size(2, 21);
			this.laText.TabIndex = 39;
			this.laText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobSuchFelder
			// 
			this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchFelder.Items.AddRange(new object[] {
															   "AlleFelder"});
			this.cobSuchFelder.Location = new System.Drawing.Point(258, 16);
			this.cobSuchFelder.Name = "cobSuchFelder";
			this.cobSuchFelder.Size = new System.Drawing.Size(96, 23);
			this.cobSuchFelder.TabIndex = 5;
			// 
			// tbSuchText
			// 
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(64, 16);
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new System.Drawing.Size(192, 21);
			this.tbSuchText.TabIndex = 3;
			// 
			// laSuche
			// 
			this.laSuche.Location = new System.Drawing.Point(8, 16);
			this.laSuche.Name = "laSuche";
			this.laSuche.Size = new System.Drawing.Size(41, 21);
			this.laSuche.TabIndex = 2;
			this.laSuche.Text = "Suche";
			this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbRechnungen
			// 
			this.gbRechnungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbRechnungen.Controls.Add(this.lvRechnungen);
			this.gbRechnungen.Location = new System.Drawing.Point(0, 88);
			this.gbRechnungen.Name = "gbRechnungen";
			this.gbRechnungen.Size = new System.Drawing.Size(807, 152);
			this.gbRechnungen.TabIndex = 1;
			this.gbRechnungen.TabStop = false;
			this.gbRechnungen.Text = "Rechnungen";
			// 
			// lvRechnungen
			// 
			this.lvRechnungen.AllowColumnReorder = true;
			this.lvRechnungen.BackColor = System.Drawing.SystemColors.Window;
			this.lvRechnungen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.chBelegNr,
																							this.chBelegTyp,
																							this.chDatum,
																							this.chKundenNr,
																							this.chKunde,
																							this.chBetrag,
																							this.cbAbgeschlossen,
																							this.chBezahlt,
																							this.chZahldatum,
																							this.chZahlungsart,
																							this.chZahlbetrag});
			this.lvRechnungen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvRechnungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvRechnungen.FullRowSelect = true;
			this.lvRechnungen.GridLines = true;
			this.lvRechnungen.HideSelection = false;
			this.lvRechnungen.Location = new System.Drawing.Point(3, 17);
			this.lvRechnungen.Name = "lvRechnungen";
			this.lvRechnungen.Protected = false;
			this.lvRechnungen.SekundärSortierung = null;
			this.lvRechnungen.Size = new System.Drawing.Size(801, 132);
			this.lvRechnungen.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvRechnungen.TabIndex = 0;
			this.lvRechnungen.UseCompatibleStateImageBehavior = false;
			this.lvRechnungen.View = System.Windows.Forms.View.Details;
			// 
			// chBelegNr
			// 
			this.chBelegNr.Text = "Belegnummer";
			this.chBelegNr.Width = 92;
			// 
			// chBelegTyp
			// 
			this.chBelegTyp.Text = "Belegart";
			// 
			// chDatum
			// 
			this.chDatum.Text = "Datum";
			// 
			// chKundenNr
			// 
			this.chKundenNr.Text = "Kundennr.";
			this.chKundenNr.Width = 71;
			// 
			// chKunde
			// 
			this.chKunde.Text = "Kunde";
			this.chKunde.Width = 90;
			// 
			// chBetrag
			// 
			this.chBetrag.Text = "Betrag";
			this.chBetrag.Width = 87;
			// 
			// cbAbgeschlossen
			// 
			this.cbAbgeschlossen.Text = "Abgeschlossen";
			this.cbAbgeschlossen.Width = 98;
			// 
			// chBezahlt
			// 
			this.chBezahlt.Text = "Bezahlt";
			// 
			// chZahldatum
			// 
			this.chZahldatum.Text = "Zahldatum";
			this.chZahldatum.Width = 72;
			// 
			// chZahlungsart
			// 
			this.chZahlungsart.Text = "Zahlungsart";
			this.chZahlungsart.Width = 100;
			// 
			// chZahlbetrag
			// 
			this.chZahlbetrag.Text = "Zahlbetrag";
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			// 
			// RechnungsSuchPanel
			// 
			this.Controls.Add(this.gbRechnungen);
			this.Controls.Add(this.gbSuche);
			this.Name = "RechnungsSuchPanel";
			this.Size = new System.Drawing.Size(807, 248);
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.gbRechnungen.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
