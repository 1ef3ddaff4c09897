/*
 * Searches equipment items together with their open loans and shows them in two list views, as a
 * subclass of SuchPanel. Typing in tbSuchText starts a 500 ms timer, while changing cobSuchFelder
 * or the overdue checkbox searches at once. Every path ends in the three-argument SucheBeginnen,
 * which builds a SQL query over Ausstattung left-joined with open Ausleihe rows, clears both lists
 * and fills lvAusstattung with one row per item, tagged with the item ID. UpdateListViewItem and
 * UpdateAusleiheItem rewrite single rows found by their Tag, and the loan rows are coloured by
 * remaining quantity and due date. Nichtsuchen suppresses only the timer-triggered search, and
 * mouse moves over lvAusleihe request a tooltip for overdue open loans.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace PersonalModul.Ausstattung
{
    /// <summary>
    /// Die Klasse AusstattungsSuchPanel ist eine Unterklasse von
    /// SuchPanel und stellt somit eine Suchpanel zur
    /// Durchsuchung der Ausstattungs- und Ausleihtabelle innerhalb der
    /// Zephir-Datenbank dar.
    /// </summary>
	public class AusstattungsSuchPanel : SuchPanel
	{

		#region Konstanten
        /// <summary>
        /// These strings fill cobSuchFelder and are also the case labels in SucheBeginnen, which
        /// switches on cobSuchFelder.Text. An entry's text and its case label must therefore stay
        /// identical.
        /// </summary>
        private const string AlleFelder = "Alle Felder";
        private const string Inventarnummer = "Inventarnummer";
        private const string Seriennummer = "Seriennummer";
        private const string Bezeichnung = "Bezeichnung";
        private const string Beschreibung = "Beschreibung";
        private const string Personalnummer = "Personalnummer";
        private const string Personalname = "Name";
        private const string Bemerkungen = "Bemerkungen";
        /// <summary>
        /// Image index in ImageList for an overdue loan row. UpdateAusleiheItem sets it and resets
        /// it to -1 only when the row currently shows this index.
        /// </summary>
        public const int Rückgabefristüberschritten = 0;
		#endregion

		#region Felder
		/// <summary>
		/// Backing field of Nichtsuchen. While it is true, suchVerzögerungsTimer_Tick skips the
		/// search; the combo box, the checkbox and direct calls still search.
		/// </summary>
		private bool suchen;
		private System.ComponentModel.IContainer components;
        #endregion

		#region vom DesignManager generierte Felder
		private System.Windows.Forms.GroupBox groupBox1;
		private ZephirLabel label1;
		/// <summary>
		/// Public so callers can read or set the search text; its ContentChanged event drives the
		/// delayed search.
		/// </summary>
		public ZephirTextBox tbSuchText;
		private ZephirComboBox cobSuchFelder;
		private System.Windows.Forms.Timer suchVerzögerungsTimer;
        /// <summary>
        /// Rows carry the int AusstattungID as Tag, set in SucheBeginnen and used by
        /// UpdateListViewItem to find a row.
        /// </summary>
        private ZephirListView lvAusstattung;
		public System.Windows.Forms.ColumnHeader chInventarNr;
		public System.Windows.Forms.ColumnHeader chBezeichnung;
		public System.Windows.Forms.ColumnHeader chSerienNr;
		public System.Windows.Forms.ColumnHeader chNachname;
		public System.Windows.Forms.ColumnHeader chVorname;
		public System.Windows.Forms.ColumnHeader chAusleihdatum;
		public System.Windows.Forms.ColumnHeader chRueckgabe;
        public System.Windows.Forms.ColumnHeader chBemerkungen;
        /// <summary>
        /// Rows are expected to carry an Ausleihe object as Tag; lvAusleihe_MouseMove and
        /// UpdateAusleiheItem cast it without a type check.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvAusleihe;
        public FocusableGroupBox AusstattungGroupBox;
        public FocusableGroupBox AusleiheGroupBox;
        public System.Windows.Forms.ColumnHeader chGesamtmenge;
        public System.Windows.Forms.ColumnHeader chLagermenge;
        public System.Windows.Forms.ColumnHeader chRückgabefrist;
		public System.Windows.Forms.ColumnHeader chRestmenge;
		public System.Windows.Forms.ColumnHeader chAusgebucht;
		public System.Windows.Forms.ColumnHeader chGesamt;
		public System.Windows.Forms.ColumnHeader chBeschreibung;
		public WindowsControlLibrary.BaseControls.ZephirCheckBox cbRückgabefrist;
		public System.Windows.Forms.ColumnHeader chRückgabe;
		private System.Windows.Forms.ColumnHeader chPNr;
		private System.Windows.Forms.ColumnHeader chKaufdatum;
		private System.Windows.Forms.Button buErweitern;
		private System.Windows.Forms.ColumnHeader chArt;
		private System.Windows.Forms.ImageList ImageList;
        private ZephirSplitter splAusstattungUndAusleihe;
        /// <summary>
        /// Tooltip text last requested by lvAusleihe_MouseMove, handed over as Oldtext with the
        /// next request; it is reset to "" whenever no tooltip is wanted.
        /// </summary>
        private string strOldText = "";
		#endregion

		#region Konstruktoren
		/// <summary>
		/// Der Defaultkonstruktor erzeugt ein neues AusstattungsSuchPanel mit
		/// Hilfe des Designmanagers und lädt alle möglichen Suchfelder in die
		/// dazugehörige Combo-Box cobSuchFelder. </summary>
		public AusstattungsSuchPanel() : base()
		{
			//
			// Windows Form-Designer Unterstützung (QUELLTEXT NICHT ENTFERNEN DURCH EDITOR)
			//
			InitializeComponent();
			
			// cobSuchFelder initialisieren
		    cobSuchFelder.Items.Add(AlleFelder);
		    cobSuchFelder.Items.Add(Inventarnummer);		
		    cobSuchFelder.Items.Add(Seriennummer); 
		    cobSuchFelder.Items.Add(Bezeichnung); 	
			cobSuchFelder.Items.Add(Beschreibung); 	
		    cobSuchFelder.Items.Add(Personalnummer); 	
		    cobSuchFelder.Items.Add(Personalname); 	
		    cobSuchFelder.Items.Add(Bemerkungen);
			// Preselects "Alle Felder", so a search before any user choice ORs all columns.
			cobSuchFelder.Text = AlleFelder;
            lvAusleihe.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvAusleihe_MouseMove);
		}
        /// <summary>
        /// Builds a tooltip request for the row under the cursor. Only an open loan (no return
        /// date) whose due date is today or earlier gets the overdue text. Every other row gets
        /// null and clears strOldText, and with no row under the cursor nothing is requested.
        /// </summary>
        private void lvAusleihe_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            string text = "Rückgabetermin überschritten";
            System.Windows.Forms.ListViewItem elem = lvAusleihe.GetItemAt(e.X, e.Y);
            RequestToolTipEventArgs args = new RequestToolTipEventArgs(elem);
            if (elem != null)
            {
                if (elem.Tag != null)
                {
                    Ausleihe aus = (Ausleihe) elem.Tag;
                    if ((aus != null) && (aus.dateRueckgabe == null))
                    {
                        if (aus.dateRückgabefrist != null)
                        {
                            // Example: a due date of the 10th shows the tooltip from the 10th on,
                            // because the test is >= against today's date.
                            if ( DateTime.Today >= aus.dateRückgabefrist)
                            {
                                args.Oldtext = strOldText;
                                args.SetToolTip(text);
                                strOldText = text;
                                return;
                            }
                            else
                            {                  
                                args.Oldtext = strOldText;
                                args.SetToolTip(null);
                                strOldText = "";
                                return;
                            }
                        }

                    }
                    else
                    {
                        args.Oldtext = strOldText;
                        args.SetToolTip(null);
                        strOldText = "";
                        return;
                    }
                }

                // Reached for rows without a Tag and for open loans without a due date.
                args.Oldtext = strOldText;
                args.SetToolTip(null);
                strOldText = "";
            }
        }
		#endregion

		#region Eigenschaften
        public ZephirListView AusstattungListView
		{
			get
			{
				return this.lvAusstattung;
			}
		}
		public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView AusleiheListView
		{
			get
			{
				return lvAusleihe;
			}
		}

		/// <summary>
		/// The name reads inverted against the field: true means the timer will not search.
		/// </summary>
		public bool Nichtsuchen
		{
			get
			{
				return this.suchen;
			}
			set
			{
				suchen = value;
			}
		}

        /// <summary>
        /// The loan list counts as active only while its group box reports Activated; otherwise the
        /// equipment list is returned.
        /// </summary>
        public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
        {
            get
            {
                if (AusleiheGroupBox.Activated)
                {
                    return lvAusleihe;
                }
                else
                {
                    return lvAusstattung;
                }
            }
        }

		#endregion

		#region Methoden

		public override void SuchfeldFokussieren()
		{
			this.tbSuchText.Focus();
			// "*" is the user wildcard that SucheBeginnen turns into SQL %, so this text matches
			// every value that is not null.
			this.tbSuchText.Text = Sprachtools.Translate("*");
		}
        
		/// <summary>
		/// Die privat Methode kann zwar nicht von einem anderen Platz aufgerufen werden.
		/// Sie wird jedoch automatisch beim Wechsel des Suchfeldes und bzw. oder des Suchtextes
		/// aufgerufen, um das Ergebnis der Suche zu aktualisieren und im Zephir anzuzeigen. </summary>
		/// <param name="search">
		/// Suchtext, nach dem in den Tabellen gesucht werden soll </param>
		/// <param name="searchLocation">
		/// Name des zu durchsuchenden Feldes</param>
		private void SucheBeginnen(string search, string searchLocation)
		{
			// The ID 0 is ignored, because the ID is only used when search is null.
			SucheBeginnen(search,searchLocation,0);
 		}
        
        /// <summary>
        /// Shows exactly one item. Because search is null, the text filters and the overdue
        /// checkbox are skipped.
        /// </summary>
        public void SucheBeginnen(int AusstattungsID)
        {
            SucheBeginnen(null, null, AusstattungsID);
        }
		private void SucheBeginnen(string search, string searchLocation, int AusstattungsID)
		{
            // Without a connection, the method returns before clearing, so both lists keep their
            // old rows.
            if( dbConn == null )
                return;
			this.lvAusstattung.Items.Clear();
			this.lvAusleihe.Items.Clear();
            // The open-loan condition (fpRestmenge > 0) sits in the ON clause, so items without
            // open loans still appear with null loan columns. "where 1 = 1" lets every later
            // condition start with " and".
            string stWhere = " from Ausstattung a left join	Ausleihe b on a.AusstattungID = b.AusstattungsID and b.fpRestmenge>0 where 1 = 1 ";
            if (search != null)
            {
                // Escaping runs before * and ? become % and _, so only user wildcards stay active.
                // Example: A_1* becomes A\_1%.
                search = search.Replace(@"\", @"\\\\");
                search = search.Replace("_", @"\_");
                search = search.Replace(@"%", @"\%");
                search = search.Replace(@"'", @"\'");
                search = search.Replace("\"", "\\\"");
                search = search.Replace('*', '%');
                search = search.Replace('?', '_');
                // Each token separated by a space or comma adds its own AND group. "Laptop,12"
                // needs both tokens to match. An empty token from two separators yields like '%'.
                string[] split = search.Split(new char[]{' ' , ','});
                foreach ( string s in split )
                {
                    // Prefix match only: "Lap" finds "Laptop" but not "MyLaptop" unless the token
                    // starts with *.
                    string sInventarnummer = "a.aInventarnummer like '" + s + "%'";
                    string sSeriennummer = "a.aSeriennummer like '" + s + "%'";
                    string sBezeichnung = "a.aBezeichnung like '" + s + "%'";
                    string sBeschreibung = "a.aBeschreibung like '" + s + "%'";
                    string sPID = "b.PersID like '" + s + "%'";
                    // A personal-name token matches either the first or the last name.
                    string sPersonalname = "b.aVorname like '" + s + "%' or b.aNachname like '" + s + "%'";
                    string sBemerkungen = "b.aBemerkungen like '" + s + "%'";
                    stWhere += " and (";
                    switch (searchLocation)
                    {
                        case AusstattungsSuchPanel.AlleFelder :
                            stWhere += sInventarnummer + " or " + sSeriennummer + " or " + sBezeichnung + " or " + sBeschreibung + " or " + sPID + " or " + sPersonalname + " or " + sBemerkungen;
                            break ;
                        case AusstattungsSuchPanel.Inventarnummer:
                            stWhere += sInventarnummer;
                            break;
                        case AusstattungsSuchPanel.Seriennummer:
                            stWhere += sSeriennummer;
                            break;
                        case AusstattungsSuchPanel.Bezeichnung:
                            stWhere += sBezeichnung;
                            break;
                        case AusstattungsSuchPanel.Beschreibung :
                            stWhere += sBeschreibung;
                            break;
                        case AusstattungsSuchPanel.Personalnummer:
                            stWhere += sPID;
                            break;
                        case AusstattungsSuchPanel.Personalname:
                            stWhere += sPersonalname;
                            break;
                        case AusstattungsSuchPanel.Bemerkungen:
                            stWhere += sBemerkungen;
                            break;
                        default:
                            break;
                    }
                    stWhere += ")";
                }
                // The overdue filter is applied only on the text-search path and compares the due
                // date with the database server's current time.
                if(cbRückgabefrist.Checked)
                {
                    stWhere+="and b.dateRueckgabefrist<'" + DB_Connection.DateToDBString(dbConn.GetDateTime()) + "'";
                }
            }
            else
            {
                // The ID path needs no escaping because the ID is an int.
                stWhere+="and a.AusstattungID="+AusstattungsID;
            }
            // Column 6 is the stock in hand: total minus the summed remaining quantity of the
            // joined loans, with Coalesce giving 0 when there is none. Example: total 10 with open
            // loans of 3 and 2 gives 5. Grouping by AusstattungID keeps one row per item.
            string stHauptaktivitäten = "select a.AusstattungID,a.aInventarnummer,a.aSeriennummer,a.aBezeichnung,a.aBeschreibung,a.fpGesamtmenge,a.fpGesamtmenge-Coalesce(Sum(b.fpRestmenge),0),a.dateKauf" + stWhere + " group by a.AusstattungID";
            // Each returned row is an IList in the select's column order, and the indices below
            // depend on it.
            IList lHauptaktivitäten = dbConn.getmore( stHauptaktivitäten);
			foreach( IList lAusst in lHauptaktivitäten)
			{
                // Sub-items are added in the column order chInventarNr, chBezeichnung,
                // chBeschreibung, chSerienNr, chGesamtmenge, chLagermenge, chKaufdatum. The select
                // indices are remapped to fit, so a change to either order needs the other to
                // follow.
                System.Windows.Forms.ListViewItem lv = new System.Windows.Forms.ListViewItem("" + lAusst[1]);
                lv.SubItems.Add("" + lAusst[3]); // Bezeichnung
                lv.SubItems.Add("" + lAusst[4]); // Beschreibung
                lv.SubItems.Add("" + lAusst[2]); // Seriennummer
                lv.SubItems.Add("" + lAusst[5]); // Gesamtmenge
                lv.SubItems.Add("" + lAusst[6]); // Lagermenge
                // A null purchase date becomes an empty cell; otherwise the database string is
                // parsed and shown as a short date.
                lv.SubItems.Add(lAusst[7] == null ? "" : DB_Connection.DBStringToDate(lAusst[7].ToString()).ToShortDateString());
				// The int ID stored here is what UpdateListViewItem looks up with FindByTag.
				lv.Tag = int.Parse(lAusst[0].ToString());
				this.lvAusstattung.Items.Add(lv);
			}
		}

		/// <summary>
		/// Ein Aufruf des Events cobSuche_ContentChanged führt ein Neusuche durch.
		/// Dabei wird die Suche mit den richtigen Argumenten in der 
		/// Methode SucheBeginnen aufgerufen. </summary>
		private void cobSuche_ContentChanged(object sender, System.EventArgs e)
		{
			// A field change searches at once without the timer.
			this.SucheBeginnen();
		}
        
		/// <summary>
		/// Ein Aufruf des Events tbSuche_ContentChanged startet den
		/// Suchverzögerungstimer, der anschließend die Neusuche auslöst. </summary>
		private void tbSuche_ContentChanged(object sender, System.EventArgs e)
		{
			// The timer is only started when idle and never restarted, so a search runs 500 ms
			// after the first keystroke. Example: with keys at 0, 200, 400 and 600 ms, the tick at
			// 500 searches the text typed by then. The key at 600 starts a new timer that fires at
			// 1100.
			if (!this.suchVerzögerungsTimer.Enabled)
			{
				this.suchVerzögerungsTimer.Interval = 500;
				this.suchVerzögerungsTimer.Start();
			}
		}

        /// <summary>
        /// Der SuchverzögerungsTimer sorgt dafür, dass bei Änderung des Suchfeldes
        /// erst 500 ms später in der Datenbank nach dem neuen Wert gesucht wird.
        /// Somit wird verhindert, dass bei jedem hinzugefügten Buchstaben
        /// im Suchfeld sofort auf die Datenbank zugegriffen wird.
        /// </summary>
		private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
		{
            //Deaktivieren des Timers
			this.suchVerzögerungsTimer.Stop();

			//Überprüfen ob gesucht werden soll.(Ist immer true wenn nicht gerade eine Ausstattung für
			//die Häkchenansicht gelöscht wird)
			if(!this.Nichtsuchen)
			{
                // Reads the text box at tick time, so all keystrokes before the tick are included.
                SucheBeginnen();
			}
        }

		/// <summary>
		/// Startet die Suchfunktion neu, wobei die Suchfelder automatisch
		/// über die Komponenten ausgelesen sind. </summary>
		public override void SucheBeginnen()
		{
			// The combo box is a DropDownList, so its Text is one of the field constants.
			this.SucheBeginnen(this.tbSuchText.Text, this.cobSuchFelder.Text);
		}

		/// <summary>
		/// Wechselt den Fokus zwischen der lvAusstattung und der lvAusleihe. </summary>
		public override void Listenwechsel()
		{
			// From any control other than the equipment list, the focus goes to the equipment list
			// first.
			if (!this.AusstattungListView.Focused)
			{
				this.AusstattungListView.Focus();
			}
			else
			{
				this.AusleiheListView.Focus();
			}
        }
   
        ///<summary>
        ///Dient zum Updaten der vom User verändeten Ausstattung
        ///in der lvAusstattung.
        ///</summary>
		public void UpdateListViewItem(Ausstattung aktAusstattung)
		{
			// Finds the row whose Tag holds this ID. If no such row is shown, nothing changes.
			ListViewItem lvi = this.AusstattungListView.FindByTag(aktAusstattung.AusstattungsID);
			if (lvi != null)
			{
				// Pads the row with empty sub-items so every column index below exists.
				while (lvi.SubItems.Count < this.lvAusstattung.Columns.Count)
					lvi.SubItems.Add("");
				lvi.SubItems[this.chInventarNr.Index].Text = Sprachtools.Translate("{0}", aktAusstattung.Inventarnummer);
	            lvi.SubItems[this.chSerienNr.Index].Text = Sprachtools.Translate("{0}", aktAusstattung.Seriennummer);
				lvi.SubItems[this.chBezeichnung.Index].Text = Sprachtools.Translate("{0}", aktAusstattung.Bezeichnung);
				lvi.SubItems[this.chBeschreibung.Index].Text = Sprachtools.Translate("{0}", aktAusstattung.Beschreibung);
                lvi.SubItems[this.chGesamtmenge.Index].Text = Sprachtools.Translate("{0}", aktAusstattung.Gesamtmenge);
				// Stock is shown with two decimals here, while SucheBeginnen shows the raw
				// database value.
				lvi.SubItems[this.chLagermenge.Index].Text = Sprachtools.Translate("{0}", aktAusstattung.Lagermenge.ToString("n2"));
				// An empty cell means no purchase date.
				lvi.SubItems[this.chKaufdatum.Index].Text  = "" + (aktAusstattung.dateKauf == null ? "":aktAusstattung.dateKauf.Date.ToShortDateString());
			}
		}
        /// <summary>
        /// Gibt eine Ausleihe vor dem Update denn ListView weiter
        /// </summary>
        public void UpdateAusleiheItem(Ausleihe ausleihe)
        {
            // Loan rows are located by their Ausleihe Tag. If none is found, the overload receives
            // null and does nothing.
            ListViewItem lvi = this.AusleiheListView.FindByTag(ausleihe);
            UpdateAusleiheItem(lvi);
        }
		/// <summary>
		/// Die benutzerdefinierte Methode UpdateAusleiheItem dient zur Aktualisierung eines
		/// ListViewItems in der lvAusleihe.  </summary>
		/// <param name="lvi">
		/// Das zu aktualisierende ListViewItem. </param>
		public void UpdateAusleiheItem(System.Windows.Forms.ListViewItem lvi)
		{
			if(lvi != null)
			{
				// The cast requires the Tag to be an Ausleihe.
				Ausleihe ausleihe = (Ausleihe)lvi.Tag;
				while (lvi.SubItems.Count < this.lvAusleihe.Columns.Count)
					lvi.SubItems.Add("");
				//Unterscheidung zwischen LA und MA
                if (ausleihe.PersID == 0 && ausleihe.LeiharbID != 0)
                {
                    // LA  
                    lvi.SubItems[this.chArt.Index].Text = Sprachtools.Translate("FP");
                    // Only PersID 0 together with a LeiharbID marks this branch ("FP" with
                    // LeiharbNummer). The reverse gives "P" with PersNummer, and both set or both
                    // zero leave the cells blank.
                    lvi.SubItems[this.chPNr.Index].Text = Sprachtools.Translate("{0}", ausleihe.LeiharbNummer);
                }
                else if (ausleihe.PersID != 0 && ausleihe.LeiharbID == 0)
                {
                    // MA   
                    lvi.SubItems[this.chArt.Index].Text = Sprachtools.Translate("P");
                    lvi.SubItems[this.chPNr.Index].Text = Sprachtools.Translate("{0}", ausleihe.PersNummer);
                }
                else
                {
                    lvi.SubItems[this.chArt.Index].Text = "";
                    lvi.SubItems[this.chPNr.Index].Text = "";
                }

                //Anzeigen der Ausleihe in der ListView
                lvi.SubItems[this.chNachname.Index].Text = Sprachtools.Translate("{0}", ausleihe.Nachname);
                lvi.SubItems[this.chVorname.Index].Text = Sprachtools.Translate("{0}", ausleihe.Vorname);
                lvi.SubItems[this.chGesamt.Index].Text = Sprachtools.Translate("{0}", ausleihe.Gesamtmenge);
                lvi.SubItems[this.chRückgabe.Index].Text = Sprachtools.Translate("{0}", ausleihe.Zurück);
                lvi.SubItems[this.chAusgebucht.Index].Text = Sprachtools.Translate("{0}", ausleihe.Ausgebucht);
                lvi.SubItems[this.chRestmenge.Index].Text = Sprachtools.Translate("{0}", ausleihe.Restmenge);

                //Datumsfelder nur verändern wenn sie auch ein Datum enthalten ansonsten
                //sind sie wohl noch nicht eingetragen und würden zu einer Exception führen
                lvi.SubItems[this.chAusleihdatum.Index].Text = "" + (ausleihe.dateAusleihe == null ? "" : ausleihe.dateAusleihe.Date.ToShortDateString());
                lvi.SubItems[this.chRueckgabe.Index].Text = "" + (ausleihe.dateRueckgabe == null ? "" : ausleihe.dateRueckgabe.Date.ToShortDateString());
                lvi.SubItems[this.chRückgabefrist.Index].Text = "" + (ausleihe.dateRückgabefrist == null ? "" : ausleihe.dateRückgabefrist.Date.ToShortDateString());
                lvi.SubItems[this.chBemerkungen.Index].Text = Sprachtools.Translate("{0}", ausleihe.Bemerkungen);

                //überprüfen der Rückgabefrist, wenn sie überschritten wird, so färbt der Zephir die Schrift
                //in der LV rot und zeigt ein Image an, wenn ausgeliehen.
				if (ausleihe.Restmenge == 0) //nicht ausgeliehen (übertrag oder abgeschlossen)
				{
					// A loan with nothing left out is greyed, and only the overdue icon is
					// removed; any other image index is kept.
					lvi.ForeColor = Color.Silver;
					if (lvi.ImageIndex == Rückgabefristüberschritten)
						lvi.ImageIndex = -1;
				}
				else if(ausleihe.dateRückgabefrist != null && 
                        dbConn.GetDateTime() > ausleihe.dateRückgabefrist.Date )
				{
					// The database time is compared with midnight of the due date. Example: due on
					// the 10th, at 08:00 on the 10th the row already turns red with the icon.
					lvi.ForeColor = Color.Red;
                    lvi.ImageIndex = Rückgabefristüberschritten;
				}
				else //alles in Ordnung
				{
					// An open loan that is not overdue is shown in blue.
					lvi.ForeColor = Color.Blue;
					if (lvi.ImageIndex == Rückgabefristüberschritten)
						lvi.ImageIndex = -1;
                }
            }
		}

		/// <summary>
		/// Startet die Suche neu, wobei je nach Häkchen nur noch
		/// Gegenstände mit überschrittener Rückgabefrist angezeigt werden.
		/// Des Weiteren wird die Suche mit den Suchfeldern der
		/// zwei Textfelder gefüllt ausgeführt. </summary>
		private void cbRückgabefrist_CheckedChanged(object sender, System.EventArgs e)
		{
			// Checking or unchecking the box searches at once.
			this.SucheBeginnen();
		}
		#endregion
		#region Windows Form-Designer Code

		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			this.Erweitern();
		}

		public override void Erweitern()
		{
			// Expansion is left to the base class, which receives the button.
			base.OnErweitern(this.buErweitern);
		}


		public void AusleiheListviewAusblenden()
		{
			// Removes lvAusleihe from the base class's ListViews collection;
			// AusleiheListviewEinblenden adds it back.
			this.ListViews.Remove(lvAusleihe);
		}
		public void AusleiheListviewEinblenden()
		{
			this.ListViews.Add(lvAusleihe);
		}
		#endregion

		#region IDisposable-Member
		/// <summary>
		/// Disposing components also releases the timer and ImageList, which were created with that
		/// container.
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

        #endregion
        #region Das Design wird vom DesignManager definiert 
        /// <summary>
        /// Designer layout: controls are added with the Fill-docked loan box first and the search
        /// group box last. WinForms docks the last-added control first, so the search box takes the
        /// top, then the equipment box and splitter, and the loan box fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AusstattungsSuchPanel));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buErweitern = new System.Windows.Forms.Button();
            this.cbRückgabefrist = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.AusstattungGroupBox = new WindowsControlLibrary.FocusableGroupBox();
            this.lvAusstattung = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chInventarNr = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chBezeichnung = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chBeschreibung = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chSerienNr = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chGesamtmenge = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chLagermenge = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chKaufdatum = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.splAusstattungUndAusleihe = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.AusleiheGroupBox = new WindowsControlLibrary.FocusableGroupBox();
            this.lvAusleihe = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chArt = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chPNr = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chNachname = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chVorname = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chGesamt = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chRückgabe = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chAusgebucht = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chRestmenge = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chAusleihdatum = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chRueckgabe = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chRückgabefrist = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chBemerkungen = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.ImageList = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1.SuspendLayout();
            this.AusstattungGroupBox.SuspendLayout();
            this.AusleiheGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buErweitern);
            this.groupBox1.Controls.Add(this.cbRückgabefrist);
            this.groupBox1.Controls.Add(this.tbSuchText);
            this.groupBox1.Controls.Add(this.cobSuchFelder);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(472, 88);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Suche";
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(344, 56);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(104, 24);
            this.buErweitern.TabIndex = 4;
            this.buErweitern.Text = "Erweitern";
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // cbRückgabefrist
            // 
            this.cbRückgabefrist.Location = new System.Drawing.Point(80, 48);
            this.cbRückgabefrist.Name = "cbRückgabefrist";
            this.cbRückgabefrist.Size = new System.Drawing.Size(240, 24);
            this.cbRückgabefrist.TabIndex = 3;
            this.cbRückgabefrist.Text = "nur überfällige Gegenstände anzeigen";
            this.cbRückgabefrist.CheckedChanged += new System.EventHandler(this.cbRückgabefrist_CheckedChanged);
            // 
            // tbSuchText
            // 
            this.tbSuchText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(80, 23);
            this.tbSuchText.MaxLength = 100;
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(256, 21);
            this.tbSuchText.TabIndex = 1;
            this.tbSuchText.ContentChanged += new System.EventHandler(this.tbSuche_ContentChanged);
            // 
            // cobSuchFelder
            // 
            this.cobSuchFelder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cobSuchFelder.BackColor = System.Drawing.SystemColors.Window;
            this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFelder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobSuchFelder.Location = new System.Drawing.Point(344, 24);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
            this.cobSuchFelder.TabIndex = 2;
            this.cobSuchFelder.ContentChanged += new System.EventHandler(this.cobSuche_ContentChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Suchbegriffe";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // suchVerzögerungsTimer
            // 
            this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
            // 
            // AusstattungGroupBox
            // 
            this.AusstattungGroupBox.Controls.Add(this.lvAusstattung);
            this.AusstattungGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.AusstattungGroupBox.ForeColor = System.Drawing.Color.Black;
            this.AusstattungGroupBox.Location = new System.Drawing.Point(0, 88);
            this.AusstattungGroupBox.Name = "AusstattungGroupBox";
            this.AusstattungGroupBox.Size = new System.Drawing.Size(472, 136);
            this.AusstattungGroupBox.TabIndex = 1;
            this.AusstattungGroupBox.TabStop = false;
            this.AusstattungGroupBox.Text = "Ausstattung";
            // 
            // lvAusstattung
            // 
            this.lvAusstattung.AllowColumnReorder = true;
            this.lvAusstattung.BackColor = System.Drawing.SystemColors.Window;
            this.lvAusstattung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                             this.chInventarNr,
                                                                                             this.chBezeichnung,
                                                                                             this.chBeschreibung,
                                                                                             this.chSerienNr,
                                                                                             this.chGesamtmenge,
                                                                                             this.chLagermenge,
                                                                                             this.chKaufdatum});
            this.lvAusstattung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAusstattung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAusstattung.FullRowSelect = true;
            this.lvAusstattung.GridLines = true;
            this.lvAusstattung.HideSelection = false;
            this.lvAusstattung.Location = new System.Drawing.Point(3, 17);
            this.lvAusstattung.Name = "lvAusstattung";
            this.lvAusstattung.Protected = false;
            this.lvAusstattung.Size = new System.Drawing.Size(466, 116);
            this.lvAusstattung.TabIndex = 0;
            this.lvAusstattung.UseCompatibleStateImageBehavior = false;
            this.lvAusstattung.View = System.Windows.Forms.View.Details;
            // 
            // chInventarNr
            // 
            this.chInventarNr.Text = "Inventarnummer";
            this.chInventarNr.Width = 100;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 100;
            // 
            // chBeschreibung
            // 
            this.chBeschreibung.Text = "Beschreibung";
            this.chBeschreibung.Width = 100;
            // 
            // chSerienNr
            // 
            this.chSerienNr.Text = "Seriennummer";
            this.chSerienNr.Width = 100;
            // 
            // chGesamtmenge
            // 
            this.chGesamtmenge.Text = "Gesamtmenge";
            this.chGesamtmenge.Width = 100;
            // 
            // chLagermenge
            // 
            this.chLagermenge.Text = "Lagermenge";
            this.chLagermenge.Width = 100;
            // 
            // chKaufdatum
            // 
            this.chKaufdatum.Text = "Kaufdatum";
            this.chKaufdatum.Width = 100;
            // 
            // splAusstattungUndAusleihe
            // 
            this.splAusstattungUndAusleihe.Dock = System.Windows.Forms.DockStyle.Top;
            this.splAusstattungUndAusleihe.Location = new System.Drawing.Point(0, 224);
            this.splAusstattungUndAusleihe.MinExtra = 50;
            this.splAusstattungUndAusleihe.MinSize = 50;
            this.splAusstattungUndAusleihe.Name = "splAusstattungUndAusleihe";
            this.splAusstattungUndAusleihe.Size = new System.Drawing.Size(472, 24);
            this.splAusstattungUndAusleihe.TabIndex = 2;
            this.splAusstattungUndAusleihe.TabStop = false;
            // 
            // AusleiheGroupBox
            // 
            this.AusleiheGroupBox.Controls.Add(this.lvAusleihe);
            this.AusleiheGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AusleiheGroupBox.ForeColor = System.Drawing.Color.Black;
            this.AusleiheGroupBox.Location = new System.Drawing.Point(0, 248);
            this.AusleiheGroupBox.Name = "AusleiheGroupBox";
            this.AusleiheGroupBox.Size = new System.Drawing.Size(472, 136);
            this.AusleiheGroupBox.TabIndex = 3;
            this.AusleiheGroupBox.TabStop = false;
            this.AusleiheGroupBox.Text = "Ausleihe";
            // 
            // lvAusleihe
            // 
            this.lvAusleihe.AllowColumnReorder = true;
            this.lvAusleihe.BackColor = System.Drawing.SystemColors.Window;
            this.lvAusleihe.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                         this.chArt,
                                                                                         this.chPNr,
                                                                                         this.chNachname,
                                                                                         this.chVorname,
                                                                                         this.chGesamt,
                                                                                         this.chRückgabe,
                                                                                         this.chAusgebucht,
                                                                                         this.chRestmenge,
                                                                                         this.chAusleihdatum,
                                                                                         this.chRueckgabe,
                                                                                         this.chRückgabefrist,
                                                                                         this.chBemerkungen});
            this.lvAusleihe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAusleihe.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAusleihe.FullRowSelect = true;
            this.lvAusleihe.GridLines = true;
            this.lvAusleihe.HideSelection = false;
            this.lvAusleihe.Location = new System.Drawing.Point(3, 17);
            this.lvAusleihe.Name = "lvAusleihe";
            this.lvAusleihe.Protected = false;
            this.lvAusleihe.Size = new System.Drawing.Size(466, 116);
            this.lvAusleihe.SmallImageList = this.ImageList;
            this.lvAusleihe.TabIndex = 0;
            this.lvAusleihe.UseCompatibleStateImageBehavior = false;
            this.lvAusleihe.View = System.Windows.Forms.View.Details;
            // 
            // chArt
            // 
            this.chArt.Text = "Art";
            this.chArt.Width = 30;
            // 
            // chPNr
            // 
            this.chPNr.Text = "Nr";
            // 
            // chNachname
            // 
            this.chNachname.Text = "Nachname";
            this.chNachname.Width = 100;
            // 
            // chVorname
            // 
            this.chVorname.Text = "Vorname";
            this.chVorname.Width = 100;
            // 
            // chGesamt
            // 
            this.chGesamt.Text = "Gesamtmenge";
            this.chGesamt.Width = 100;
            // 
            // chRückgabe
            // 
            this.chRückgabe.Text = "Rückgabe";
            this.chRückgabe.Width = 100;
            // 
            // chAusgebucht
            // 
            this.chAusgebucht.Text = "Ausgebucht";
            this.chAusgebucht.Width = 100;
            // 
            // chRestmenge
            // 
            this.chRestmenge.Text = "Restmenge";
            this.chRestmenge.Width = 100;
            // 
            // chAusleihdatum
            // 
            this.chAusleihdatum.Text = "Ausleihdatum";
            this.chAusleihdatum.Width = 100;
            // 
            // chRueckgabe
            // 
            this.chRueckgabe.Text = "Rückgabedatum";
            this.chRueckgabe.Width = 100;
            // 
            // chRückgabefrist
            // 
            this.chRückgabefrist.Text = "Rückgabetermin";
            this.chRückgabefrist.Width = 100;
            // 
            // chBemerkungen
            // 
            this.chBemerkungen.Text = "Bemerkungen";
            this.chBemerkungen.Width = 100;
            // 
            // ImageList
            // 
            this.ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList.ImageStream")));
            this.ImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageList.Images.SetKeyName(0, "");
            this.ImageList.Images.SetKeyName(1, "");
            // 
            // AusstattungsSuchPanel
            // 
            this.Controls.Add(this.AusleiheGroupBox);
            this.Controls.Add(this.splAusstattungUndAusleihe);
            this.Controls.Add(this.AusstattungGroupBox);
            this.Controls.Add(this.groupBox1);
            this.Name = "AusstattungsSuchPanel";
            this.Size = new System.Drawing.Size(472, 384);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.AusstattungGroupBox.ResumeLayout(false);
            this.AusleiheGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
