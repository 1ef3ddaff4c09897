/*
 * Edits one planning-board assignment of a work step (lefz), which may sit on a machine, in
 * storage, with an external provider, or be unplanned. The constructor fills the combo boxes and
 * takes a LEFzuordnungBackup snapshot before anything changes. It then loads the machine and
 * storage, and MaskenLaden fills every view through UpdateZeiten, UpdateEinzeltage and
 * UpdateAGzeiten, the last of which rebuilds the statistics text. The Leave handlers write each
 * edit straight into lefz and refresh the fields from it, while isLoading keeps the combo handlers
 * quiet during setup. OnClosing saves lefz inside a database transaction on OK; on a failed save
 * or any other result it puts the snapshot back.
 */
using WindowsControlLibrary.Base.Helper;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using PPS.Fertigungsaufträge;
using PPS.Planung.Arbeitsgänge;

using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using FenvitoTastenBelegung = WindowsControlLibrary.Misc.ZephirTastenBelegung;
using FenvitoKeyActions = WindowsControlLibrary.Misc.ZephirKeyActions;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// Dialog zur Bearbeitung oder Neuzuordnung eines Arbeitsgangs.
	/// </summary>
	public class LeitstandEFZuordnungBearbeitenDialog : FenvitoBaseDialog
	{
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.FenvitoTextBox tbFAPos;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel2;
		private WindowsControlLibrary.FenvitoTextBox tbFA;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel1;
		private WindowsControlLibrary.FenvitoListView lvBelege;
		private System.Windows.Forms.ColumnHeader chBeleg;
		private System.Windows.Forms.ColumnHeader chKunde;
		private System.Windows.Forms.ColumnHeader chBelegPos;
		private System.Windows.Forms.ColumnHeader chLiefertermin;
		private ArbeitsgangPicker ucArbeitsgang;
		private System.Windows.Forms.Label label7;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbdBrutto;
		private WindowsControlLibrary.FenvitoDateTimePicker dtEnde;
		private WindowsControlLibrary.FenvitoDateTimePicker dtStart;
		private System.Windows.Forms.Label labelEnde;
		private System.Windows.Forms.Label labelStart;
		private WindowsControlLibrary.FenvitoListView lvTage;
		private System.Windows.Forms.ColumnHeader chTag;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel6;
		private WindowsControlLibrary.FenvitoTextBox tbKommentar;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel5;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label8;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbdNetto;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ColumnHeader chBrutto;
		private System.Windows.Forms.ColumnHeader chNetto;
        private FenvitoTextBox tbNettoAG;
		private System.Windows.Forms.Label label5;
		private FenvitoTextBox tbNetto;
		private FenvitoTextBox tbBrutto;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label6;
		private DecimalTextBox tbdNettoAG;
		private System.Windows.Forms.GroupBox groupBox2;
		private WindowsControlLibrary.FenvitoTextBox tbLetzterToolTip;
		private System.Windows.Forms.GroupBox gbNachbarn;
		private WindowsControlLibrary.FenvitoListView lvWeitere;
		private System.Windows.Forms.ColumnHeader chWeitereVon;
		private System.Windows.Forms.ColumnHeader chWeitereBis;
		private System.Windows.Forms.ColumnHeader chWeitereBrutto;
		private System.Windows.Forms.GroupBox gbTage;
		private System.Windows.Forms.ColumnHeader chWeitereNetto;
		private GroupBox groupBox5;
		private GroupBox groupBox6;
		private FenvitoLabel fenvitoLabel3;
		private FenvitoLabel laWarnung;
		private Button buOK;
		private FenvitoButton buLöschen;
		private FenvitoButton buNeu;
		private FenvitoComboBox cobBearbTyp;
		private Button buAbbrechen;
		/// <summary>
		/// The assignment being edited. Every handler changes this object directly, so edits reach
		/// the database only through OnClosing on OK; otherwise the backup undoes them.
		/// </summary>
		private LEFzuordnung lefz;
		private Label label14;
		private DecimalTextBox dtTagesNetto;
		private Label label13;
		private Label label12;
		private FenvitoDatePicker dtTag;
		private ImageList imageList;
		private Panel panelZeiten;
		/// <summary>
		/// If no current user exists, the constructor returns before clearing this flag, and both
		/// combo handlers then stay inactive.
		/// </summary>
		private bool isLoading = true;	// Ereignis-Codes wir Combobox.Changed die an diversen stellen im Code aktiv werden (wenn z.B. alle Daten geladen werden und ein Ereignis fürden nächsten Tab aussgelöst wird) müssen unterdrückt werden, 
										// dazu dient diese Variable. ACHTUNG: sie muss bei jeder Initializierung auf true gesetzt werden.
        private IntegerTextBox tbAnzAK;
		/// <summary>
		/// Set in the constructor only when LefMaschineID &gt; 0 and the lookup finds an entry;
		/// otherwise it stays null and UpdateStatistik leaves the machine name out.
		/// </summary>
		private LEFmaschine lefMaschine;
		/// <summary>
		/// Set only when LefAblageID &gt; 0 and an entry with exactly that ID comes back; otherwise
		/// null.
		/// </summary>
		private LEFablage lefAblage;
		private GroupBox groupBox1;
		private DecimalTextBox dtWerktag;
		private FenvitoLabel fenvitoLabel9;
		private FenvitoLabel fenvitoLabel12;
		private FenvitoLabel fenvitoLabel10;
		private FenvitoLabel fenvitoLabel11;
		private FenvitoLabel fenvitoLabel8;
		private FenvitoLabel fenvitoLabel4;
		private FenvitoLabel fenvitoLabel7;
		private FenvitoLabel fenvitoLabel13;
		private DecimalTextBox dtSonntag;
		private DecimalTextBox dtSamstag;
		private DecimalTextBox dtFeiertag;
		/// <summary>
		/// When false, the neighbour group is hidden. Nested dialogs are always opened with false,
		/// so they never load their own neighbours.
		/// </summary>
		private bool verwandteLefzLaden;		
		private FenvitoLabel fenvitoLabel14;
		private DecimalTextBox dtEinzeltag;
		private FenvitoComboBox cobStatus;
        private DecimalTextBox dtFLKosten;
        private FenvitoLabel fenvitoLabel16;
        private FenvitoLabel fenvitoLabel15;
        private FenvitoTextBox tbArt;
        private FenvitoTextBox tbArtNum;
        private FenvitoLabel fenvitoLabel17;
		/// <summary>
		/// Snapshot of days, start time, net minutes, AG minutes and day-type rates, taken in the
		/// constructor before any edit.
		/// </summary>
		private LEFzuordnungBackup backup;
		/// <summary>
		/// Net hours from the work step for processing. cobBearbTyp_SelectedIndexChanged copies
		/// this value or rüstStundenLautAG into tbdNettoAG; 90 minutes become 1.5.
		/// </summary>
		private decimal bearbStundenLautAG;
		private decimal rüstStundenLautAG;
		/// <summary>
		/// The window title as it was on the first UpdateStatistik call. Later calls restart from
		/// it, so the suffix is never appended twice.
		/// </summary>
		private string basisTitel;

		/// <summary>
		/// Dialog zur Bearbeitung oder Neuzuordnung eines Arbeitsgangs.
		/// </summary>
		/// <param name="lefz">die lefz, die bearbeitet werden soll</param>
		/// <param name="verwandteLefzLaden">bestimmt, ob auch verwandte lefz (bei durchlaufender Fertigung) geladen werden sollen.</param>
        public LeitstandEFZuordnungBearbeitenDialog(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung lefz, bool verwandteLefzLaden)
		: base()
		{
			// Set before controls exist because the SelectedIndex assignments below raise
			// SelectedIndexChanged, and the handlers must return early.
			isLoading = true;

			//
			// Erforderlich für die Unterstützung des Windows Forms-Designers
			//
			InitializeComponent();

            // Combobox-Einträge für BearbTypen zufügen
			cobBearbTyp.Items.Add(Sprachtools.Translate("Rüsten"));
			// The order fixes the indices 0 = setup, 1 = processing, 2 = external work.
			// ResetBearbeitungsTyp, UpdateBearbeitungsWarnung, cobBearbTyp_SelectedIndexChanged
			// and OnClosing all depend on it.
			cobBearbTyp.Items.Add(Sprachtools.Translate("Bearbeiten"));
			cobBearbTyp.Items.Add(Sprachtools.Translate("Fremdleistung"));

			// Angebote haben nur die Option "nicht abgeschlossen"
			if (lefz.FertigungsauftragTyp == FertigungsauftragTyp.BESTELLUNG) // Keine unterscheidung zwischen angebot und auftrag möglich!
			{
				// Orders of type BESTELLUNG get a single status entry. The combo is protected, so
				// OnClosing does not touch the time-recording flags.
				this.cobStatus.Items.Add(Sprachtools.Translate("Angebot"));

				this.cobStatus.Protected = true;
				this.cobStatus.SelectedIndex = 0; 
			}
			else
			{
				// Index 0 = closed manually, 1 = open, 2 = automatic. The text of the automatic
				// entry shows the current state taken from the production order.
				this.cobStatus.Items.Add(Sprachtools.Translate("abgeschlossen"));
				this.cobStatus.Items.Add(Sprachtools.Translate("nicht abgeschlossen"));
				this.cobStatus.Items.Add(Sprachtools.Translate(lefz.ZeiterfassungAbgeschlossenFA ? "automat. (abgeschlossen)" : "automat. (nicht abgeschl.)"));

                if (lefz.ZeiterfassungAusFA)
                {
                    // The flag for taking the state from the order wins over the manual flag.
                    this.cobStatus.SelectedIndex = 2;
                }
                else
                {
                    this.cobStatus.SelectedIndex = lefz.ZeiterfassungAbgeschlossenManuell ? 0 : 1;
                }
			}

			// Must be assigned before ResetBearbeitungsTyp and MaskenLaden, which read this.lefz.
			this.lefz = lefz;

			// The assignment's own NettoMinutenLautAG belongs to its own type, and the other
			// type's minutes are loaded separately. Example: processing with 120 minutes gives 2.0
			// h, and setup loaded as 30 minutes gives 0.5 h. Any type other than Durchlauf is
			// handled as setup.
			if (lefz.BearbTyp == Bearbeitungstyp.Durchlauf)
			{
				this.bearbStundenLautAG = (decimal)lefz.NettoMinutenLautAG / 60;
				rüstStundenLautAG = (decimal)LEFzuordnung.LadeNettoMinutenLautAG(lefz, Bearbeitungstyp.Rüst) / 60;
			}
			else
			{
				this.bearbStundenLautAG = (decimal)LEFzuordnung.LadeNettoMinutenLautAG(lefz, Bearbeitungstyp.Durchlauf) / 60;                
				this.rüstStundenLautAG = (decimal)lefz.NettoMinutenLautAG / 60;
			}

			this.verwandteLefzLaden = verwandteLefzLaden;

			// Taken before any field writes into lefz, so Restore can return to the state the
			// dialog was opened with.
			this.backup = new LEFzuordnungBackup(lefz);

            this.tbArtNum.Text = lefz.ArtikelNummer;
            this.tbArt.Text = lefz.ArtikelBezeichnung;

			// Looks up a single ID. If nothing comes back, lefMaschine stays null.
			if (lefz.LefMaschineID > 0)
			{
				LEFmaschineCollection coll = new LEFmaschineCollection();
				coll.LadeEinträge(new List<int>(new int[] { lefz.LefMaschineID }));

				if (coll.Count > 0)
				{
					this.lefMaschine = coll[0];
				}
			}

			if (lefz.LefAblageID > 0)
			{
				LEFablageCollection coll = new LEFablageCollection();
				// Only an entry whose ID equals LefAblageID is kept; the loop stops at the first
				// match.
				coll.LadeEinträge(false, new List<int>(new int[] { lefz.LefAblageID }));

				foreach (LEFablage a in coll)
				{
					if (a.ID == lefz.LefAblageID)
					{
						this.lefAblage = a;
						break;
					}
				}
			}

			// Runs before MaskenLaden fills the lists, so sorting knows the column types from the
			// start.
			InitListViewSort();

			// isLoading is still true here, so setting the combo index does not fire the handler
			// that would overwrite tbdNettoAG.
			ResetBearbeitungsTyp();

			MaskenLaden();
			
			// Returning here skips the currency label, clearing isLoading and setting the help
			// type.
			if (Benutzerverwaltung.User.Current == null)
				return;

			// Währungskennzeichen anzeigen
			fenvitoLabel15.Text = Benutzerverwaltung.User.Current.Mandant.Währung.WKZ;

			isLoading = false;

			if (HandBuchTyp != HandBuchTyp.LeitstandEinzelfertigung)
			{
				HandBuchTyp = HandBuchTyp.LeitstandEinzelfertigung;
			}
		}
		
		#region Sortierung

		/// <summary>
		/// Richtet die Sortierung in den Listviews ein
		/// </summary>
		private void InitListViewSort()
		{
			// Each array is indexed by the column header's Index, so the types follow the columns
			// wherever they sit. The delivery date is typed String and sorts by its displayed
			// text.
			FenvitoColumnTypes[] columnTypes = new FenvitoColumnTypes[lvBelege.Columns.Count];
			columnTypes[chBeleg.Index] = FenvitoColumnTypes.String;		
			columnTypes[chKunde.Index] = FenvitoColumnTypes.String;		
			columnTypes[chBelegPos.Index] = FenvitoColumnTypes.Integer;		
			columnTypes[chLiefertermin.Index] = FenvitoColumnTypes.String;	
			
			lvBelege.SetColumnTypes(columnTypes);

			columnTypes = new FenvitoColumnTypes[lvTage.Columns.Count];
			columnTypes[chTag.Index] = FenvitoColumnTypes.Date;		
			columnTypes[chBrutto.Index] = FenvitoColumnTypes.Int32;		
			columnTypes[chNetto.Index] = FenvitoColumnTypes.Int32;	

			lvTage.SetColumnTypes(columnTypes);

			columnTypes = new FenvitoColumnTypes[lvWeitere.Columns.Count];
			columnTypes[chWeitereVon.Index] = FenvitoColumnTypes.Date;		
			columnTypes[chWeitereBis.Index] = FenvitoColumnTypes.Date;		
			columnTypes[chWeitereBrutto.Index] = FenvitoColumnTypes.Int32;		
			columnTypes[chWeitereNetto.Index] = FenvitoColumnTypes.Int32;		

			lvWeitere.SetColumnTypes(columnTypes);
		}
		#endregion
		
		/// <summary>
		/// Fills every view from lefz. Runs from the constructor and again after a nested dialog
		/// has changed a related assignment.
		/// </summary>
		private void MaskenLaden()
		{
			if (lefz.Fertigungsauftrag != null)
				this.tbFA.Text = lefz.Fertigungsauftrag.VolleNummer;
			
			// ist der Ort der Ablage, bzw. als Fremdleister, so müssen die Start- und Endeteile ausgeblended werden
			if (lefz.LefMaschineID == 0)
			{
				if (lefz.LefAblageID == 0)
				{
					this.labelStart.Visible = false;
					this.labelEnde.Visible = false;

					this.dtStart.Visible = false;
					this.dtEnde.Visible = false;

					tbdBrutto.Visible = false;
					tbBrutto.Visible = false;
					label4.Visible = false;
					label7.Visible = false;

					panelZeiten.Location = new Point(4, 16);
					panelZeiten.Height = 308;
				}
				else
				{
					tbdBrutto.Visible = false;
					tbBrutto.Visible = false;
					label4.Visible = false;
					label7.Visible = false;

					panelZeiten.Location = new Point(4, 64);
					panelZeiten.Height = 260;
				}
			}

			// AG anzeigen
			try
			{
				// The Arbeitsgang constructor may throw. The exception is swallowed and the picker
				// stays empty.
				this.ucArbeitsgang.Arbeitsgang = new Arbeitsgang(lefz.ArbeitsgangID);
			}
			catch
			{
				// Nichts tun, wenn der Arbeitsgang nicht geladen werden kann. Da das lefz geladen werden kann, 
				// ist wohl der AG nicht vorhanden.
			}

			// Belegzuordnungen
			lvBelege.Items.Clear();
			foreach (LEFbelegZuordnung bez in lefz.BelegZuordnungen)
			{
				ListViewItem item = new ListViewItem(new string[lvBelege.Columns.Count]);
				item.SubItems[chBeleg.Index].Text = bez.BelegName;
				item.SubItems[chKunde.Index].Text = bez.Kunde;
				item.SubItems[chBelegPos.Index].Text = bez.BelegPositionsNummer;
				item.SubItems[chLiefertermin.Index].Text = bez.LieferTermin.ToShortDateString();

				lvBelege.Items.Add(item);
			}

			int bruttoMinuten = 0;
			int nettoMinuten = 0;

			// Tagesauswertung für die Bruttodauern hier mal ausser acht gelassen und nur in der Dauer die Nettodauern geschätzt.
			if (lefz.IstMaschinenZuordnung)
			{
				for (DateTime day = lefz.StartZeitUTC.ToLocalTime().Date; day <= lefz.EndeZeitUTC.ToLocalTime().Date; day = day.AddDays(1))
				{
					// die brutto und netto minuten laden
					int brutto = lefz.BruttoMinutenVor(day.AddDays(1).ToUniversalTime()) - bruttoMinuten;
					int netto = lefz.NettoMinutenVor(day.AddDays(1).ToUniversalTime()) - nettoMinuten;

					// eine entsprechende Zeile einfügen
					ListViewItem item = new ListViewItem(new string[lvTage.Columns.Count]);
					item.SubItems[chTag.Index].Text = day.ToShortDateString();
					item.SubItems[chBrutto.Index].Text = WertEinheit.Time2String((decimal)(brutto * 60), 13);
					item.SubItems[chNetto.Index].Text = WertEinheit.Time2String((decimal)(netto * 60), 13);
					item.SubItems[chBrutto.Index].Tag = brutto;
					item.SubItems[chNetto.Index].Tag = netto;

					lvTage.Items.Add(item);

					bruttoMinuten += brutto;
					nettoMinuten += netto;
				}
			}
			else
			{
				// wird ein Fertigungsauftrag durchgeplant, so gibt es keine Bruttozeiten
				bruttoMinuten = lefz.NettoMinuten;
				nettoMinuten = lefz.NettoMinuten;
			}

			// das ausgewählte Objekt übergeben werden
			if (verwandteLefzLaden)
			{
				// Loads the other assignments of the same step, using the current user's
				// planning-board settings.
				IList<LEFzuordnung> verwandte = LEFzuordnung.LadeEinträgeVerwandt(lefz.ID, lefz, LeitstandEFNutzereinstellungen.GetNutzereinstellungen(Benutzerverwaltung.User.Current.ID));

				lvWeitere.Items.Clear();
				foreach (LEFzuordnung verwandteLefz in verwandte)
				{
					ListViewItem item = new ListViewItem(new string[lvWeitere.Columns.Count]);

					// An assignment with neither machine nor storage shows "nicht eingeplant" in
					// place of times.
					if (verwandteLefz.LefMaschineID != 0 || verwandteLefz.LefAblageID != 0)
					{
						item.SubItems[chWeitereVon.Index].Text = verwandteLefz.StartZeitUTC.ToLocalTime().ToString();
						item.SubItems[chWeitereBis.Index].Text = verwandteLefz.EndeZeitUTC.ToLocalTime().ToString();
					}
					else
					{
						item.SubItems[chWeitereVon.Index].Text = Sprachtools.Translate("nicht eingeplant");
						item.SubItems[chWeitereBis.Index].Text = Sprachtools.Translate("nicht eingeplant");
					}

					// bei fremdleistung oder ablegen gibt es keine Brutto-Zeiten.
					if (verwandteLefz.BruttoMinutenBestimmbar)
					{
						item.SubItems[chWeitereBrutto.Index].Text = WertEinheit.Time2String((decimal)(verwandteLefz.BruttoMinuten * 60), 14);
					}
					// The tag holds the raw minutes even when no gross text is shown.
					item.SubItems[chWeitereBrutto.Index].Tag = verwandteLefz.BruttoMinuten;

					item.SubItems[chWeitereNetto.Index].Text = WertEinheit.Time2String((decimal)(verwandteLefz.NettoMinuten * 60), 14);
					item.SubItems[chWeitereNetto.Index].Tag = verwandteLefz.NettoMinuten;

					// lvWeitere_ItemActivate reads the related assignment back from this tag.
					item.Tag = verwandteLefz;

					lvWeitere.Items.AddOptimiert(item);
				}

				// Shows the rows collected with AddOptimiert, the same pairing UpdateEinzeltage
				// uses.
				lvWeitere.Items.ShowAddedListViewItems();
			}
			else
			{	// Daten der Tagespositionen anzeigen und nebenstehendes AUsblenden
				// Without neighbours, the day group grows to 310 to use the freed space.
				this.gbTage.Height = 310;
				this.gbNachbarn.Visible = false;
			}

			// The order matters. UpdateZeiten fills the fields, UpdateEinzeltage rebuilds the day
			// list and sets New and the net lock, and UpdateAGzeiten stores the AG time and
			// rebuilds the statistics. The final call puts the day editor into its "no selection"
			// state.
			UpdateZeiten();
			UpdateEinzeltage();
			UpdateAGzeiten();

			lvTage_SelectedIndexChanged(null, null);			
		}

		/// <summary>
		/// Updated den Statistik-Text
		/// </summary>
		private void UpdateStatistik()
		{
			// The title is restored before suffixes such as the machine name are appended.
			if (basisTitel == null)
				basisTitel = this.Text;
			this.Text = basisTitel;

			string ausgabe = this.lefz.RefBez + " (";

			// An exception anywhere in the block ends text building silently. Whatever was built
			// up to that point is still shown.
			try
			{

				// Typ
				if (lefz.FapAgID == 0)
					ausgabe += Sprachtools.Translate("Angebot");
				else
					ausgabe += lefz.FertigungsauftragTyp == FertigungsauftragTyp.BESTELLUNG ? Sprachtools.Translate("Fertigungsangebot") : Sprachtools.Translate("Fertigungsauftrag");

				// Artikel
				ausgabe += ") " + lefz.ArtikelNummer + " - " + lefz.ArtikelBezeichnung + "\r\n";

				// Belegzuordnungen
				foreach (LEFbelegZuordnung bez in lefz.BelegZuordnungen)
				{
					ausgabe += bez.BelegName + " " + Sprachtools.Translate("Pos.") + " " + bez.BelegPositionsNummer + ": " + bez.Kunde + " " + Sprachtools.Translate("Liefertermin: ") + bez.LieferTermin.ToShortDateString() + "\r\n";
				}

				// noch AG-Daten
				ausgabe += "\r\n" + Sprachtools.Translate("FA-Pos.") + " " + lefz.PositionAGinFA + " " + lefz.BezeichnungArbeitsgang + " (" + lefz.BearbTypToString + ")\r\n";

				// die eingeplanten und Maschinendaten.
				if (lefz.LefMaschineID > 0)
				{
					string tmp;
					// The machine name is added to both the text and the title only when the
					// machine was found.
					if (lefMaschine != null)
					{
						tmp = Sprachtools.Translate("Maschine") + ": " + lefMaschine.MaschBez;
						ausgabe += tmp + "\r\n\r\n";
						this.Text = this.Text + " - " + tmp;
					}

					// Netto- und Bruttoleistungen auslesen.
					ausgabe += Sprachtools.Translate("Planzeit") + "\r\n" +
						lefz.StartZeitUTC.ToLocalTime().ToString() + " - " +
						lefz.EndeZeitUTC.ToLocalTime().ToString() + "\r\n" +
						Sprachtools.Translate("Brutto") + ": " + WertEinheit.Time2String((uint) (lefz.BruttoMinuten * 60), PPSEinrichtung.GetEinrichtung().MaxZeitEinheit) + "\r\n" +
						Sprachtools.Translate("Netto") + ": " + WertEinheit.Time2String((uint) (lefz.NettoMinuten * 60), PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);

					// Actual times are shown only for a real production-order step (FapAgID != 0).
					if (lefz.FapAgID != 0)
					{
						ausgabe += "\r\n\r\n" + Sprachtools.Translate("Istzeiten (gesamter Arbeitsgang)") + "\r\n";

						List<LEFmaschZeiterfassung> meldungen = LEFmaschZeiterfassung.LadeEinträgeSortiert(lefz.FapAgID, lefz.LefMaschineID);

						uint summeSek = 0;
						bool laufendeMeldungVorhanden = false;
						DateTime endeZeitDerZeitmeldungen = DateTime.MinValue;
						// "Now" comes from the database server clock, converted to UTC, and is the
						// end point for running bookings.
						DateTime jetztUTC = User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime();
						
						// Only processing assignments sum bookings, and only bookings of their own
						// type. A running booking counts up to now; a finished one counts end
						// minus start, and the latest end is tracked. Example: bookings
						// 08:00–09:30 and 10:00–10:45 give 5400 + 2700 = 8100 s and an end of
						// 10:45.
						if (lefz.BearbTyp == Bearbeitungstyp.Durchlauf)
						{
							// keine Rüstmeldungen anzeigen. Dies wird beim Maschinenmonitor gemacht.
							foreach (LEFmaschZeiterfassung lefmz in meldungen)
							{
								if (lefz.BearbTyp == lefmz.Bearbeitungstyp)
								{
									if (lefmz.Läuft)
									{
										laufendeMeldungVorhanden = true;
										summeSek += lefmz.SekundenVor(jetztUTC, true);
									}
									else
									{
										// prüfen, ob die Endezeit hinzugezählt werden muss.
										if (endeZeitDerZeitmeldungen < lefmz.EndeZeitUTC)
											endeZeitDerZeitmeldungen = lefmz.EndeZeitUTC;
										
										summeSek += (uint)(lefmz.EndeZeitUTC - lefmz.StartZeitUTC).TotalSeconds;
									}
								}
							}
						}	

						if (meldungen.Count == 0)
						{
							if (lefz.ZeiterfassungAbgeschlossen)
								ausgabe += Sprachtools.Translate("Arbeitsgang abgeschlossen, keine Zeiterfassung");
							else
								ausgabe += Sprachtools.Translate("noch nicht begonnen");
						}
						else
						{
							// The first booking's start is the displayed begin. When any booking
							// runs, "Zeiterfassung läuft" replaces the end time.
							ausgabe += meldungen[0].StartZeitUTC.ToLocalTime().ToString() + " - " +
								(laufendeMeldungVorhanden ? Sprachtools.Translate("Zeiterfassung läuft") : endeZeitDerZeitmeldungen.ToLocalTime().ToString()) + "\r\n" +
								Sprachtools.Translate("gemeldete Maschinenzeit") + ": " +
								WertEinheit.Time2String(summeSek, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);

							if (lefz.ZeiterfassungAbgeschlossen)
								ausgabe += "\r\n" + Sprachtools.Translate("Arbeitsgang abgeschlossen");
						}
					}
				}
					// oder Fremdleistung, ablegen oder auch gar nicht eingeplant
				else
				{
					// Only the unplanned case turns this off, so the storage period is shown for
					// external, storage and forwarding assignments.
					bool ablageAnzeigen = true;

					if (lefz.LEFzuordnungTyp == LEFzuordnungTyp.FREMDLEISTER)
					{
						ausgabe += Sprachtools.Translate("Fremdleister");
						this.Text = this.Text + " - " + Sprachtools.Translate("Fremdleister");
					}
					else if (lefz.LEFzuordnungTyp == LEFzuordnungTyp.SONSTIGES)
					{
						ausgabe += Sprachtools.Translate("Ablage");
						this.Text = this.Text + " - " + Sprachtools.Translate("Ablage");
					}
                    else if (lefz.LEFzuordnungTyp == LEFzuordnungTyp.SPEDITION)
                    {
                        ausgabe += Sprachtools.Translate("Spedition");
                        this.Text = this.Text + " - " + Sprachtools.Translate("Spedition");
                    }
					else
					{
						ablageAnzeigen = false;
						ausgabe += Sprachtools.Translate("nicht eingeplant");
					}

					// liegt eine Ablagen (lefa) vor, dann noch den Zeitraum der Ablage anzeigen
					if (ablageAnzeigen && lefAblage != null)
					{
						ausgabe += ": " + lefAblage.Bezeichnung + "\r\n";
						this.Text = this.Text + ": " + lefAblage.Bezeichnung;
						ausgabe += Sprachtools.Translate("Planzeit") + ": " + lefz.StartZeitUTC.ToLocalTime().ToString() + " - " + lefz.EndeZeitUTC.ToLocalTime().ToString();
					}
				}
			}
			catch
			{
			}
			tbLetzterToolTip.Text = ausgabe;
		}
 

		/// <summary>
		/// Maps lefz to the combo: own work with setup gives 0, other own work gives 1, external
		/// work gives 2. It then refreshes the warning and the cost field.
		/// </summary>
		private void ResetBearbeitungsTyp()
		{
			if (lefz.IsEigenleistung)
			{
				if (lefz.BearbTyp == Bearbeitungstyp.Rüst)
					cobBearbTyp.SelectedIndex = 0;
				else
					cobBearbTyp.SelectedIndex = 1;
			}
			else
				cobBearbTyp.SelectedIndex = 2;

			UpdateBearbeitungsWarnung();
		}

		private void UpdateBearbeitungsWarnung()
		{
			// Indices below 2 mean own work, and index -1 also lands here. The external cost is
			// zeroed and locked, with a warning if the assignment sits at an external provider.
			if (cobBearbTyp.SelectedIndex < 2)
			{
                dtFLKosten.Value = 0;
                dtFLKosten.Protected = true;

				if (lefz.LEFzuordnungTyp == LEFzuordnungTyp.FREMDLEISTER)
					laWarnung.Text = Sprachtools.Translate("Arbeitsgang in Eigenleistung ist Fremdleister zugeordnet.");
				else
					laWarnung.Text = "";
			}
			else
			{
                // Only on the switch from locked to unlocked is the cost loaded from lefz.FLpreis,
                // clamped to the field's range. Once unlocked, user input survives repeated calls.
                if (dtFLKosten.Protected)
                    this.dtFLKosten.Value = Math.Max(this.dtFLKosten.MinValue, Math.Min(this.dtFLKosten.MaxValue, lefz.FLpreis));

                dtFLKosten.Protected = false;

				if (lefz.LEFzuordnungTyp == LEFzuordnungTyp.MASCHINE)
					laWarnung.Text = Sprachtools.Translate("Arbeitsgang in Fremdleistung ist Maschine zugeordnet.");
				else
					laWarnung.Text = "";
			}
		}
		
		/// <summary>
		/// Die Ablage der Einzelzeiten an und bietet die Möglichkeit den neuen Tag einzufügen.
		/// </summary>
		private void UpdateEinzeltage()
		{
			// Rebuilds the list from lefz.Einzeltage. Only days whose gross overlap with the
			// assignment's start–end span is above zero get a row.
			lvTage.Items.Clear();
			
			// neu Zufügen.
			foreach (LEFzuordnungTag lefzt in lefz.Einzeltage)
			{
				double br = lefzt.BruttoÜberschneidung(this.lefz.StartZeitUTC, this.lefz.EndeZeitUTC);

				if (br > 0)
				{
					ListViewItem item = new ListViewItem(new string[lvTage.Columns.Count]);
					item.SubItems[chTag.Index].Text = lefzt.DatumLokal.ToShortDateString();
					// Overlap minutes times 60 give seconds for Time2String.
					item.SubItems[chBrutto.Index].Text = WertEinheit.Time2String((decimal)(double)br * 60, 14);
					item.SubItems[chNetto.Index].Text = WertEinheit.Time2String((decimal)(double)lefzt.NettoMinuten(br) * 60, 14);
					item.Tag = lefzt;

					lvTage.Items.AddOptimiert(item);
				}
			}

			this.lvTage.Items.ShowAddedListViewItems();

			// den neu Knopf editierbar machen
			bool möglich = false;	// gibt es einen Tag der nicht existiert?
			DateTime pTag = lefz.StartZeitUTC.ToLocalTime().Date;

			// Looks for a local day from the start date up to the end time that has no row.
			// Example: start Mon 06:00 and end Wed 12:00 check Mon, Tue and Wed; with rows only
			// for Mon and Tue, Wed is free.
			for (pTag = lefz.StartZeitUTC.ToLocalTime().Date; pTag < lefz.EndeZeitUTC.ToLocalTime(); pTag = pTag.AddDays(1))
			{
				bool exi = false;

				foreach (ListViewItem item in this.lvTage.Items)
				{
					if (((LEFzuordnungTag) item.Tag).DatumLokal == pTag)
					{
						exi = true;

						break;
					}
				}

				if (exi == false)
				{
					möglich = true;
					break;
				}
			}

			// New needs both a free day and a machine. Once every day has its own entry, the total
			// net field is locked.
			this.buNeu.Enabled = möglich && lefz.LefMaschineID != 0;	// Maschinenzuordnung muss vorhanden sein
			tbdNetto.Protected = !möglich;								// sind keine Tage mehr freigestellt ist die Nettozeit gesperrt.
		}
		
		/// <summary>
		/// Verändert sich ein Wert in der Bruttzeit, so alles aktualisieren.
		/// </summary>
		private void UpdateZeiten()
		{
			// Pushes the current lefz values into every time field. It runs after each edit, so
			// the fields always show what lefz computed.
			tbFAPos.Text = this.lefz.PositionAGinFA;
			tbAnzAK.Value = this.lefz.AnzahlMitarbeiter;


			this.tbBrutto.Text = WertEinheit.Time2String((decimal)(this.lefz.BruttoMinuten * 60), PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
			this.tbNetto.Text = WertEinheit.Time2String((decimal)(this.lefz.NettoMinuten * 60), PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);

			// Minutes to hours: 150 minutes give 2.5.
			this.tbdBrutto.Value = (decimal) this.lefz.BruttoMinuten / 60;
			this.tbdNetto.Value = (decimal) this.lefz.NettoMinuten / 60;

			// Rates are stored as fractions and shown as percentages, so 0.6667 becomes 66.67.
			// Handlers divide by 100 before SetRaten.
			this.dtWerktag.Value = 100 * this.lefz.TSmaschNettoRatioWerktag;
			this.dtSamstag.Value = 100 * this.lefz.TSmaschNettoRatioSamstag;
			this.dtSonntag.Value = 100 * this.lefz.TSmaschNettoRatioSonntag;
			this.dtFeiertag.Value = 100 * this.lefz.TSmaschNettoRatioFeiertag;

			this.dtStart.Value = lefz.StartZeitUTC.ToLocalTime();
			this.dtEnde.Value = lefz.EndeZeitUTC.ToLocalTime();
		}

		private void UpdateAGzeiten()
		{
			// On the first call from MaskenLaden, tbNettoAG is still empty. The check then keeps
			// the stored minutes from being overwritten by the field's default 0. Later calls
			// store hours × 60 rounded, so 1.25 h becomes 75.
			if (tbNettoAG.Text != "") // wird der String aus irgend welchen Gründen gelöscht, so entsteht ein Fehler!
				lefz.NettoMinutenLautAG =(int) Math.Round(60 * tbdNettoAG.Value);
			tbNettoAG.Text = WertEinheit.Time2String((decimal)(lefz.NettoMinutenLautAG * 60), PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
			tbdNettoAG.Value = (decimal) lefz.NettoMinutenLautAG / 60;

			// Each AG time change also rebuilds the statistics text and the title.
			UpdateStatistik();
		}

		// doppelklick auf Nachbarn
		private void lvWeitere_ItemActivate(object sender, EventArgs e)
		{
			// Opens the selected related assignment in a nested dialog that does not load
			// neighbours itself.
			if (lvWeitere.SelectedItems.Count > 0)
			{
				using (LeitstandEFZuordnungBearbeitenDialog dlg = new LeitstandEFZuordnungBearbeitenDialog((LEFzuordnung)lvWeitere.SelectedItems[0].Tag, false))
				{
					// Forwards the child's Move to this dialog's OnMove while it is open.
					dlg.Move += new EventHandler(dlg_Move);

					DialogResult result = dlg.ShowDialog(this.Parent);

					// OK or Yes (Yes also comes from a failed save in the child) switch the cancel
					// button's result to Yes. Even a cancelled parent then reports a change. lefz
					// is reloaded and the mask refilled, and reload errors are ignored.
					if (result == DialogResult.OK || result == DialogResult.Yes)
					{
						this.buAbbrechen.DialogResult = DialogResult.Yes;

						try
						{
							this.lefz.Reload();
							MaskenLaden();
						}
						catch
						{
						}
					}

					// Detached after the modal call, before the child is disposed.
					dlg.Move -= new EventHandler(dlg_Move);
				}
			}
		}

		private void dlg_Move(object sender, System.EventArgs e)
		{
			OnMove(e);
		}

		private void buNeu_Click(object sender, System.EventArgs e)
		{
			// The check is needed because ProcessCmdKey also calls this method.
			if (!buNeu.Enabled) return;

			// einen nicht vorhandenen Tag zwischen Start und Ende finden.
			DateTime pTag;
			bool gefunden;

			// Walks day by day from the start date while before the end time, and stops at the
			// first date without an entry in lefz.Einzeltage.
			pTag = this.lefz.StartZeitUTC.ToLocalTime().Date;
			gefunden = false;

			while (pTag < lefz.EndeZeitUTC.ToLocalTime())
			{
				// gibt es schon einen Tag?
				bool exi = false;

				foreach (LEFzuordnungTag lefzt in lefz.Einzeltage)
				{
					if (lefzt.DatumLokal == pTag)
					{
						exi = true;
						break;
					}
				}

				if (!exi)
				{
					gefunden = true;
					break;
				}

				pTag = pTag.AddDays(1);
			}

			// The free day goes into the unlocked date picker. The entry is only created in
			// dtTag_Leave, when the picker loses focus.
			if (gefunden)
			{
				this.dtTag.Protected = false;
				this.dtTag.FenvitoValue = new FenvitoDate(pTag);

				this.dtTagesNetto.Protected = false;
				this.dtEinzeltag.Protected = false;

                if (lefz.BruttoMinuten > 0)
                {
                    // Saturday and Sunday take their own rates; every other day, holidays
                    // included, takes the weekday rate.
                    if (pTag.DayOfWeek == DayOfWeek.Saturday)
                        this.dtEinzeltag.Value = dtSamstag.Value;
                    else if (pTag.DayOfWeek == DayOfWeek.Sunday)
                        this.dtEinzeltag.Value = dtSonntag.Value;
                    else
                        this.dtEinzeltag.Value = dtWerktag.Value;

                    // Converts a percentage to hours per 24 h and back, so both fields show
                    // matching values. Example: 50 % gives 12 h, which gives 50 % again.
                    this.dtTagesNetto.Value = this.dtEinzeltag.Value * 0.24m;
                    this.dtEinzeltag.Value = this.dtTagesNetto.Value / 0.24m;

                    // With gross time present, both prefilled fields are locked, so
                    // dtTagesNetto_Leave ignores them.
                    this.dtTagesNetto.Protected = true;
                    this.dtEinzeltag.Protected = true;
                }
                else
                {
                    this.dtTagesNetto.Value = 0;
                    this.dtEinzeltag.Value = 0;
                }

				this.dtTag.Focus();
			}
			else
			{
				UpdateZeiten();
				UpdateEinzeltage();
			}

			// Reapplies the four rates from the fields, keeping the net minutes and the
			// ÄNDERE_ENDEZEIT mode.
			lefz.SetRaten(dtWerktag.Value/100, dtSamstag.Value / 100, dtSonntag.Value / 100, dtFeiertag.Value / 100, lefz.NettoMinuten, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
		}

		private void buLöschen_Click(object sender, EventArgs e)
		{
			// The check is needed because ProcessCmdKey also calls this method.
			if (!buLöschen.Enabled) return;

			if (lvTage.SelectedItems.Count > 0)
			{
				// den Tag entfernen
				for (int x = 0; x < lefz.Einzeltage.Count; x++)
				{
					// Compares by reference with the day object stored in the selected row's tag.
					if (lefz.Einzeltage[x] == (LEFzuordnungTag) lvTage.SelectedItems[0].Tag)
					{
						lefz.Einzeltage.RemoveAt(x);
					}
				}

				// Rates are reapplied first, then the net minutes from tbdNetto (hours × 60,
				// rounded); after that, fields and list are refreshed.
				lefz.SetRaten(dtWerktag.Value/100, dtSamstag.Value/100, dtSonntag.Value/100, dtFeiertag.Value/100, lefz.NettoMinuten, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
				lefz.NettoMinuten = (int) Math.Round(tbdNetto.Value * 60);
				
				UpdateZeiten();
				UpdateEinzeltage();
			}
		}
		#region KeyEvents
		private void cobStatus_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isLoading) return;

			// falls nur "automat." vorhanden ist, muss etwas anderes ausgewählt werden.
			if (cobStatus.SelectedIndex == -1)
				if (cobStatus.Items.Count > 0)
					cobStatus.SelectedIndex = 0;
		}

		#endregion
		#region Events, Verhinderung von festem SelectedIndex-Changed
		private void lvTage_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Always locked here; only buNeu_Click unlocks the date picker.
			dtTag.Protected = true;

			if (lvTage.SelectedItems.Count > 0) // mit Element
			{
				LEFzuordnungTag l = (LEFzuordnungTag) lvTage.SelectedItems[0].Tag;
                // Example: 960 minutes per 24 h give 16 h, which gives 66.6667 %.
                dtTagesNetto.Value = (decimal)l.NettoMinutenPro24hBrutto / 60;
                dtEinzeltag.Value = this.dtTagesNetto.Value / 0.24m;

                dtTagesNetto.Protected = false;
                dtEinzeltag.Protected = false;

                dtTag.FenvitoValue = new FenvitoDate(l.DatumLokal);
			}
			else
			{
                // Without a selection, the weekday rate is shown as a locked default. With no
                // gross time, both fields show 0.
                if (lefz.BruttoMinuten > 0)
                {
                    dtEinzeltag.Value = dtWerktag.Value;

                    this.dtTagesNetto.Value = this.dtEinzeltag.Value * 0.24m;
                    this.dtEinzeltag.Value = this.dtTagesNetto.Value / 0.24m;

                    this.dtTagesNetto.Protected = true;
                    this.dtEinzeltag.Protected = true;
                }
                else
                {
                    dtTagesNetto.Value = 0;
                    dtEinzeltag.Value = 0;
                }

				dtTag.FenvitoValue = null;
			}
			// Delete needs a selected row and an assignment to a machine or storage.
			buLöschen.Enabled = lvTage.SelectedItems.Count > 0 && (lefz.LefAblageID != 0 || lefz.LefMaschineID != 0);// ungültige Einträge dürfen nicht endfernt werden.
		}

		private void tbdBrutto_Leave(object sender, EventArgs e)
		{
			// The field is hidden for assignments without a machine, so its value is ignored
			// there.
			if (!tbdBrutto.Visible) return;

			// Clamps to 0–8760 hours, then sets the end to the displayed start plus that many
			// hours. Example: 08:00 + 2.5 gives 10:30.
			tbdBrutto.Value = Math.Min(8760, Math.Max(0.0M, tbdBrutto.Value));

			lefz.SetEndeZeitUTCfallsMöglich(this.dtStart.Value.ToUniversalTime().AddHours((double) tbdBrutto.Value));

			UpdateZeiten();
		}

		private void dtTagesNetto_Leave(object sender, EventArgs e)
		{
			// Acts only when the field is unlocked and a row is selected.
			if (!dtTagesNetto.Protected && lvTage.SelectedItems.Count > 0)// nur wenn etwas ausgewählt ist auch etwas tuen.
			{
				LEFzuordnungTag l = (LEFzuordnungTag) lvTage.SelectedItems[0].Tag;

				// The int cast truncates: 7.99 h gives 479.4, which gives 479 minutes.
				l.NettoMinutenPro24hBrutto = (int)(60 * dtTagesNetto.Value); // Änderung updaten. Alles weitere machen die Klassen
				
				// The list is rebuilt first, then the rates, then the fields. The rebuild clears
				// the selection, so the row holding the same day object is selected again below.
				UpdateEinzeltage();			// proportionale Raten und modifizierte Große Raten
				lefz.SetRaten(dtWerktag.Value/100, dtSamstag.Value/100, dtSonntag.Value/100, dtFeiertag.Value/100, lefz.NettoMinuten, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
				UpdateZeiten();
				
				// den item finden und auswählen
				foreach (ListViewItem i in lvTage.Items)
				{
					if (i.Tag == l)
					{
						i.Selected = true;
						i.EnsureVisible();

						break;
					}
				}
			}
			// Runs in every case, keeping the percentage in step with the hours.
			dtEinzeltag.Value = this.dtTagesNetto.Value / 0.24m;
		}

        private void dtEinzeltag_Leave(object sender, EventArgs e)
        {
            // Percentage to hours (50 % gives 12 h), then the same path as a direct hours edit.
            this.dtTagesNetto.Value = dtEinzeltag.Value * 0.24m;
            dtTagesNetto_Leave(null, null);
        }

		private void Rate_Leave(object sender, EventArgs e)
		{			
			// Shared by all four rate fields: the percentages are divided by 100 and applied with
			// the net minutes unchanged.
			lefz.SetRaten(dtWerktag.Value/100, dtSamstag.Value/100, dtSonntag.Value/100, dtFeiertag.Value/100, lefz.NettoMinuten, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
			UpdateZeiten();
		}

		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			// Only while the day list has focus do the mapped insert and delete keys trigger New
			// and Delete. Returning true consumes the key.
			if (lvTage.Focused)
			{
				if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Insert))
				{
					this.buNeu_Click(null, null);
					return true;
				}
				if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Delete))
				{
					this.buLöschen_Click(null, null);
					return true;
				}
			}

			return base.ProcessCmdKey (ref msg, keyData);
		}

		private void dtTag_Leave(object sender, EventArgs e)
		{
			// Runs only after New unlocked the picker. It locks again at once, so a second Leave
			// does nothing.
			if (!dtTag.Protected)	// bearbeiten eines Tages
			{
				dtTag.Protected = true;

				// Tag neu eingetragen, wenn nicht null
				if (dtTag.FenvitoValue != null && dtTag.FenvitoValue.Date >= this.lefz.StartZeitUTC.ToLocalTime().Date && dtTag.FenvitoValue.Date < this.lefz.EndeZeitUTC.ToLocalTime())
				{
					// A new day with ID 0 whose net minutes come from the hours field, truncated.
					LEFzuordnungTag day = new LEFzuordnungTag(0, this.lefz, dtTag.FenvitoValue.Date, (int)(60 * this.dtTagesNetto.Value), true);

					bool exi = false;

					// prüfen, ob Tag schon existiert!
					foreach (LEFzuordnungTag tag in lefz.Einzeltage)
					{
						if (tag.DatumLokal == day.DatumLokal)
						{
							exi = true;
							break;
						}
					}

					// Added only if no entry for that date exists and it overlaps the assignment's
					// span.
					if (!exi && day.BruttoÜberschneidung(this.lefz.StartZeitUTC, this.lefz.EndeZeitUTC) > 0)
					{
						this.lefz.Einzeltage.Add(day);
					}

					// Rates are reapplied first, then the net minutes are set from the total
					// field.
					lefz.SetRaten(dtWerktag.Value/100, dtSamstag.Value/100, dtSonntag.Value/100, dtFeiertag.Value/100, lefz.NettoMinuten, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
					lefz.NettoMinuten = (int) Math.Round(this.tbdNetto.Value * 60);// auf volle Minuten runden!

					UpdateZeiten();
					UpdateEinzeltage();

					// eingefügte zeile markieren.
					foreach (ListViewItem i in this.lvTage.Items)
					{
						if (((LEFzuordnungTag) i.Tag).DatumLokal == dtTag.FenvitoValue.Date)
						{
							i.Selected = true;
							i.EnsureVisible();
							break;
						}
					}
				}
				else
				{
					// An empty or out-of-range date adds nothing; only the net minutes are
					// reapplied.
					lefz.NettoMinuten = (int) Math.Round(this.tbdNetto.Value * 60); // auf volle Minunten runden

					UpdateZeiten();
					UpdateEinzeltage();
				}
			}
		}

		private void dtStart_Leave(object sender, System.EventArgs e)
		{
			// An emptied field is reset to the stored start instead of clearing the time.
			if (this.dtStart.FenvitoValue == null)	// neuer Wert leer
			{
				this.dtStart.FenvitoValue = new FenvitoDate(this.lefz.StartZeitUTC.ToLocalTime());  // Anzeigefeld resetten.
			}
			else
			{
				// ÄNDERE_STARTZEIT tells lefz which value to recompute when the start moves.
				lefz.SetStartZeitUTC(this.dtStart.Value.ToUniversalTime(), LEFzeitberechnung.ÄNDERE_STARTZEIT);
			}

			UpdateZeiten();
		}

		private void dtEnde_Leave(object sender, System.EventArgs e)
		{
			// An emptied field is reset to the stored end.
			if (this.dtEnde.FenvitoValue == null)	// neuer Wert leer
			{
				this.dtEnde.FenvitoValue = new FenvitoDate(this.lefz.EndeZeitUTC.ToLocalTime());	// Anzeigefeld resetten.
			}
			else
			{
				lefz.SetEndeZeitUTC(this.dtEnde.Value.ToUniversalTime(), LEFzeitberechnung.ÄNDERE_ENDEZEIT);
			}

			UpdateZeiten();
		}

		private void cobBearbTyp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (isLoading)
				return;
			
			// falls nicht ausgewählt: den Typ finden und als den übergeben, bei dem der arbeitsgang zugeordnet wurde.
			if (cobBearbTyp.SelectedIndex == -1)
			{

				isLoading = true;

				ResetBearbeitungsTyp();

				isLoading = false;
			}
			else
			{
				// Index 0 loads the setup hours; 1 and 2 load the processing hours. The result is
				// then stored through tbdNettoAG_Leave.
				if (cobBearbTyp.SelectedIndex == 0)
				{
					tbdNettoAG.Value = rüstStundenLautAG;
				}
				else
				{
					tbdNettoAG.Value = bearbStundenLautAG;
				}
				
				UpdateBearbeitungsWarnung();

				// updaten
				tbdNettoAG_Leave(null, null);
			}
		}
				
		private void tbdNetto_Leave(object sender, System.EventArgs e)
		{
			// Current net hours are rounded to four places and compared with the clamped field.
			// Only a real change is written, so merely leaving the field does not rewrite the
			// minutes.
			decimal neuN = (decimal)lefz.NettoMinuten / 60;
			
			neuN = decimal.Round(neuN, 4);

			tbdNetto.Value = Math.Min(8760, Math.Max(0.0M, tbdNetto.Value));

			// übernehmen
			if (neuN != tbdNetto.Value)
			{
				lefz.NettoMinuten = (int)Math.Round(tbdNetto.Value * 60);
			}

			UpdateZeiten();
		}

		private void tbdNettoAG_Leave(object sender, System.EventArgs e)
		{
			UpdateAGzeiten();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// The base class runs first; nothing is saved or restored if closing was cancelled.
			base.OnClosing(e);

			if (e.Cancel == false)
			{
				if (this.DialogResult == DialogResult.OK)
				{
					// Local copies of the values this method overwrites, so a failed save can put
					// them back.
					int anzAKbackup = lefz.AnzahlMitarbeiter;
					int nettoMinutenLautAGBackup = lefz.NettoMinutenLautAG;
					bool istEigenleistungBackup = lefz.IsEigenleistung;
					string kommentarbackup = lefz.Kommentar;
					Bearbeitungstyp bestypBackup = lefz.BearbTyp;

					User.Current.Datenbankverbindung.BeginTransaction();
					try
					{
						// Anzahl MA
						lefz.AnzahlMitarbeiter = tbAnzAK.Value;

						// Netto-Minuten des AGs
						lefz.NettoMinutenLautAG = (int)Math.Round(tbdNettoAG.Value * 60);

						// Kommentar
						lefz.Kommentar = this.tbKommentar.Text;

                        // FLKosten
                        if (!dtFLKosten.Protected)
                            this.lefz.FLpreis = dtFLKosten.Value;

						// Bearbeitungstyp
						if (cobBearbTyp.SelectedIndex == 0)
						{
							this.lefz.BearbTyp = Bearbeitungstyp.Rüst;
							this.lefz.IsEigenleistung = true;
						}
						else if (cobBearbTyp.SelectedIndex == 1)
						{
							this.lefz.BearbTyp = Bearbeitungstyp.Durchlauf;
							this.lefz.IsEigenleistung = true;
						}
						else if (cobBearbTyp.SelectedIndex == 2)
						{
							this.lefz.BearbTyp = Bearbeitungstyp.Durchlauf;
							this.lefz.IsEigenleistung = false;
						}
						
						//Arbeitsgang Abgeschlossen, wenn nicht "angebot" oder "automat" getätigt wurde.
                        if (!cobStatus.Protected)
                        {
                            if (cobStatus.SelectedIndex == 0)
                            {
                                this.lefz.ZeiterfassungAbgeschlossenManuell = true;
                                this.lefz.ZeiterfassungAusFA = false;
                            }
                            else if (cobStatus.SelectedIndex == 1)
                            {
                                this.lefz.ZeiterfassungAbgeschlossenManuell = false;
                                this.lefz.ZeiterfassungAusFA = false;
                            }
                            else if (cobStatus.SelectedIndex == 2)
                            {
                                this.lefz.ZeiterfassungAusFA = true;
                            }
                        } 

						// Stored day entries of this assignment are deleted before Save, inside
						// the same transaction.
						LEFzuordnungTag.Delete(lefz);
						lefz.Save();

						User.Current.Datenbankverbindung.Commit();
					}
					catch
					{
						// Rolls back, restores the copied values and the snapshot, and reports
						// Yes. The dialog still closes, because e.Cancel stays false.
						User.Current.Datenbankverbindung.Rollback();

						lefz.AnzahlMitarbeiter = anzAKbackup;
						lefz.NettoMinutenLautAG = nettoMinutenLautAGBackup;
						lefz.IsEigenleistung = istEigenleistungBackup;
						lefz.BearbTyp = bestypBackup;
						lefz.Kommentar = kommentarbackup;

						backup.Restore();

						this.DialogResult = DialogResult.Yes;
					}
				}
				else
				{
					// Cancel, or any result other than OK, undoes every edit the Leave handlers
					// made to lefz.
					backup.Restore();
				}
			}
		}
		#endregion Events, Verhinderung von festem SelectedIndex-Changed

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components holds the image list created in InitializeComponent.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Builds and lays out all controls and wires their Leave and change handlers; the
		/// constructor calls it before anything else.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LeitstandEFZuordnungBearbeitenDialog));
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.panelZeiten = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.dtWerktag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.fenvitoLabel9 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabel12 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabel10 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabel11 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabel8 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabel4 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabel7 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabel13 = new WindowsControlLibrary.FenvitoLabel();
			this.dtSonntag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtSamstag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtFeiertag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbLetzterToolTip = new WindowsControlLibrary.FenvitoTextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.tbNettoAG = new WindowsControlLibrary.FenvitoTextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.tbNetto = new WindowsControlLibrary.FenvitoTextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.tbdNettoAG = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.tbdNetto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.gbNachbarn = new System.Windows.Forms.GroupBox();
			this.lvWeitere = new WindowsControlLibrary.FenvitoListView();
			this.chWeitereVon = new System.Windows.Forms.ColumnHeader();
			this.chWeitereBis = new System.Windows.Forms.ColumnHeader();
			this.chWeitereBrutto = new System.Windows.Forms.ColumnHeader();
			this.chWeitereNetto = new System.Windows.Forms.ColumnHeader();
			this.gbTage = new System.Windows.Forms.GroupBox();
			this.dtEinzeltag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.fenvitoLabel14 = new WindowsControlLibrary.FenvitoLabel();
			this.label14 = new System.Windows.Forms.Label();
			this.dtTagesNetto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.dtTag = new WindowsControlLibrary.FenvitoDatePicker();
			this.label12 = new System.Windows.Forms.Label();
			this.buLöschen = new WindowsControlLibrary.FenvitoButton();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.buNeu = new WindowsControlLibrary.FenvitoButton();
			this.lvTage = new WindowsControlLibrary.FenvitoListView();
			this.chTag = new System.Windows.Forms.ColumnHeader();
			this.chBrutto = new System.Windows.Forms.ColumnHeader();
			this.chNetto = new System.Windows.Forms.ColumnHeader();
			this.labelStart = new System.Windows.Forms.Label();
			this.labelEnde = new System.Windows.Forms.Label();
			this.tbBrutto = new WindowsControlLibrary.FenvitoTextBox();
			this.dtStart = new WindowsControlLibrary.FenvitoDateTimePicker();
			this.dtEnde = new WindowsControlLibrary.FenvitoDateTimePicker();
			this.tbdBrutto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.fenvitoLabel6 = new WindowsControlLibrary.FenvitoLabel();
			this.tbKommentar = new WindowsControlLibrary.FenvitoTextBox();
			this.fenvitoLabel5 = new WindowsControlLibrary.FenvitoLabel();
			this.lvBelege = new WindowsControlLibrary.FenvitoListView();
			this.chBeleg = new System.Windows.Forms.ColumnHeader();
			this.chKunde = new System.Windows.Forms.ColumnHeader();
			this.chBelegPos = new System.Windows.Forms.ColumnHeader();
			this.chLiefertermin = new System.Windows.Forms.ColumnHeader();
			this.tbFAPos = new WindowsControlLibrary.FenvitoTextBox();
			this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
			this.tbFA = new WindowsControlLibrary.FenvitoTextBox();
			this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.tbArt = new WindowsControlLibrary.FenvitoTextBox();
			this.tbArtNum = new WindowsControlLibrary.FenvitoTextBox();
			this.fenvitoLabel17 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabel16 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabel15 = new WindowsControlLibrary.FenvitoLabel();
			this.dtFLKosten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.cobStatus = new WindowsControlLibrary.FenvitoComboBox();
			this.tbAnzAK = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.cobBearbTyp = new WindowsControlLibrary.FenvitoComboBox();
			this.fenvitoLabel3 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.ucArbeitsgang = new PPS.Planung.Arbeitsgänge.ArbeitsgangPicker();
			this.laWarnung = new WindowsControlLibrary.FenvitoLabel();
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.groupBox2.SuspendLayout();
			this.panelZeiten.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.gbNachbarn.SuspendLayout();
			this.gbTage.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.panelZeiten);
			this.groupBox2.Controls.Add(this.gbNachbarn);
			this.groupBox2.Controls.Add(this.gbTage);
			this.groupBox2.Controls.Add(this.labelStart);
			this.groupBox2.Controls.Add(this.labelEnde);
			this.groupBox2.Controls.Add(this.tbBrutto);
			this.groupBox2.Controls.Add(this.dtStart);
			this.groupBox2.Controls.Add(this.dtEnde);
			this.groupBox2.Controls.Add(this.tbdBrutto);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Location = new System.Drawing.Point(4, 220);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(846, 330);
			this.groupBox2.TabIndex = 6;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Zeiten";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(8, 67);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(62, 15);
			this.label4.TabIndex = 1027;
			this.label4.Text = "Zeit Brutto";
			// 
			// panelZeiten
			// 
			this.panelZeiten.Controls.Add(this.groupBox1);
			this.panelZeiten.Controls.Add(this.tbLetzterToolTip);
			this.panelZeiten.Controls.Add(this.label5);
			this.panelZeiten.Controls.Add(this.tbNettoAG);
			this.panelZeiten.Controls.Add(this.label11);
			this.panelZeiten.Controls.Add(this.label6);
			this.panelZeiten.Controls.Add(this.tbNetto);
			this.panelZeiten.Controls.Add(this.label9);
			this.panelZeiten.Controls.Add(this.tbdNettoAG);
			this.panelZeiten.Controls.Add(this.label8);
			this.panelZeiten.Controls.Add(this.tbdNetto);
			this.panelZeiten.Location = new System.Drawing.Point(4, 88);
			this.panelZeiten.Name = "panelZeiten";
			this.panelZeiten.Size = new System.Drawing.Size(364, 236);
			this.panelZeiten.TabIndex = 13;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.dtWerktag);
			this.groupBox1.Controls.Add(this.fenvitoLabel9);
			this.groupBox1.Controls.Add(this.fenvitoLabel12);
			this.groupBox1.Controls.Add(this.fenvitoLabel10);
			this.groupBox1.Controls.Add(this.fenvitoLabel11);
			this.groupBox1.Controls.Add(this.fenvitoLabel8);
			this.groupBox1.Controls.Add(this.fenvitoLabel4);
			this.groupBox1.Controls.Add(this.fenvitoLabel7);
			this.groupBox1.Controls.Add(this.fenvitoLabel13);
			this.groupBox1.Controls.Add(this.dtSonntag);
			this.groupBox1.Controls.Add(this.dtSamstag);
			this.groupBox1.Controls.Add(this.dtFeiertag);
			this.groupBox1.Location = new System.Drawing.Point(4, 24);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(354, 72);
			this.groupBox1.TabIndex = 15;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Netto / Brutto - Verhältnis der Bearbeitungszeit";
			// 
			// dtWerktag
			// 
			this.dtWerktag.BackColor = System.Drawing.SystemColors.Window;
			this.dtWerktag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtWerktag.Format = "n4";
			this.dtWerktag.Location = new System.Drawing.Point(80, 20);
			this.dtWerktag.MaxValue = new decimal(new int[] { 10000, 0, 0, 131072 });
			this.dtWerktag.MinValue = new decimal(new int[] { 100, 0, 0, 131072 });
			this.dtWerktag.Name = "dtWerktag";
			this.dtWerktag.Size = new System.Drawing.Size(76, 21);
			this.dtWerktag.TabIndex = 16;
			this.dtWerktag.Value = new decimal(new int[] { 666667, 0, 0, 262144 });
			this.dtWerktag.Leave += new System.EventHandler(this.Rate_Leave);
			// 
			// fenvitoLabel9
			// 
			this.fenvitoLabel9.AutoSize = true;
			this.fenvitoLabel9.Location = new System.Drawing.Point(334, 45);
			this.fenvitoLabel9.Name = "fenvitoLabel9";
			this.fenvitoLabel9.Size = new System.Drawing.Size(18, 15);
			this.fenvitoLabel9.TabIndex = 58;
			this.fenvitoLabel9.Text = "%";
			this.fenvitoLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabel12
			// 
			this.fenvitoLabel12.AutoSize = true;
			this.fenvitoLabel12.Location = new System.Drawing.Point(8, 21);
			this.fenvitoLabel12.Name = "fenvitoLabel12";
			this.fenvitoLabel12.Size = new System.Drawing.Size(52, 15);
			this.fenvitoLabel12.TabIndex = 50;
			this.fenvitoLabel12.Text = "Werktag";
			this.fenvitoLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabel10
			// 
			this.fenvitoLabel10.AutoSize = true;
			this.fenvitoLabel10.Location = new System.Drawing.Point(158, 45);
			this.fenvitoLabel10.Name = "fenvitoLabel10";
			this.fenvitoLabel10.Size = new System.Drawing.Size(18, 15);
			this.fenvitoLabel10.TabIndex = 57;
			this.fenvitoLabel10.Text = "%";
			this.fenvitoLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabel11
			// 
			this.fenvitoLabel11.AutoSize = true;
			this.fenvitoLabel11.Location = new System.Drawing.Point(192, 21);
			this.fenvitoLabel11.Name = "fenvitoLabel11";
			this.fenvitoLabel11.Size = new System.Drawing.Size(57, 15);
			this.fenvitoLabel11.TabIndex = 51;
			this.fenvitoLabel11.Text = "Samstag";
			this.fenvitoLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabel8
			// 
			this.fenvitoLabel8.AutoSize = true;
			this.fenvitoLabel8.Location = new System.Drawing.Point(334, 21);
			this.fenvitoLabel8.Name = "fenvitoLabel8";
			this.fenvitoLabel8.Size = new System.Drawing.Size(18, 15);
			this.fenvitoLabel8.TabIndex = 56;
			this.fenvitoLabel8.Text = "%";
			this.fenvitoLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabel4
			// 
			this.fenvitoLabel4.AutoSize = true;
			this.fenvitoLabel4.Location = new System.Drawing.Point(8, 45);
			this.fenvitoLabel4.Name = "fenvitoLabel4";
			this.fenvitoLabel4.Size = new System.Drawing.Size(53, 15);
			this.fenvitoLabel4.TabIndex = 52;
			this.fenvitoLabel4.Text = "Sonntag";
			this.fenvitoLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabel7
			// 
			this.fenvitoLabel7.AutoSize = true;
			this.fenvitoLabel7.Location = new System.Drawing.Point(158, 21);
			this.fenvitoLabel7.Name = "fenvitoLabel7";
			this.fenvitoLabel7.Size = new System.Drawing.Size(18, 15);
			this.fenvitoLabel7.TabIndex = 55;
			this.fenvitoLabel7.Text = "%";
			this.fenvitoLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabel13
			// 
			this.fenvitoLabel13.AutoSize = true;
			this.fenvitoLabel13.Location = new System.Drawing.Point(192, 45);
			this.fenvitoLabel13.Name = "fenvitoLabel13";
			this.fenvitoLabel13.Size = new System.Drawing.Size(52, 15);
			this.fenvitoLabel13.TabIndex = 53;
			this.fenvitoLabel13.Text = "Feiertag";
			this.fenvitoLabel13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtSonntag
			// 
			this.dtSonntag.BackColor = System.Drawing.SystemColors.Window;
			this.dtSonntag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtSonntag.Format = "n4";
			this.dtSonntag.Location = new System.Drawing.Point(80, 44);
			this.dtSonntag.MaxValue = new decimal(new int[] { 10000, 0, 0, 131072 });
			this.dtSonntag.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
			this.dtSonntag.Name = "dtSonntag";
			this.dtSonntag.Size = new System.Drawing.Size(76, 21);
			this.dtSonntag.TabIndex = 20;
			this.dtSonntag.Value = new decimal(new int[] { 0, 0, 0, 262144 });
			this.dtSonntag.Leave += new System.EventHandler(this.Rate_Leave);
			// 
			// dtSamstag
			// 
			this.dtSamstag.BackColor = System.Drawing.SystemColors.Window;
			this.dtSamstag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtSamstag.Format = "n4";
			this.dtSamstag.Location = new System.Drawing.Point(256, 20);
			this.dtSamstag.MaxValue = new decimal(new int[] { 10000, 0, 0, 131072 });
			this.dtSamstag.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
			this.dtSamstag.Name = "dtSamstag";
			this.dtSamstag.Size = new System.Drawing.Size(76, 21);
			this.dtSamstag.TabIndex = 17;
			this.dtSamstag.Value = new decimal(new int[] { 333333, 0, 0, 262144 });
			this.dtSamstag.Leave += new System.EventHandler(this.Rate_Leave);
			// 
			// dtFeiertag
			// 
			this.dtFeiertag.BackColor = System.Drawing.SystemColors.Window;
			this.dtFeiertag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtFeiertag.Format = "n4";
			this.dtFeiertag.Location = new System.Drawing.Point(256, 44);
			this.dtFeiertag.MaxValue = new decimal(new int[] { 10000, 0, 0, 131072 });
			this.dtFeiertag.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
			this.dtFeiertag.Name = "dtFeiertag";
			this.dtFeiertag.Size = new System.Drawing.Size(76, 21);
			this.dtFeiertag.TabIndex = 21;
			this.dtFeiertag.Value = new decimal(new int[] { 0, 0, 0, 262144 });
			this.dtFeiertag.Leave += new System.EventHandler(this.Rate_Leave);
			// 
			// tbLetzterToolTip
			// 
			this.tbLetzterToolTip.AcceptsReturn = true;
			this.tbLetzterToolTip.AcceptsTab = true;
			this.tbLetzterToolTip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.tbLetzterToolTip.BackColor = System.Drawing.Color.Beige;
			this.tbLetzterToolTip.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbLetzterToolTip.Location = new System.Drawing.Point(4, 148);
			this.tbLetzterToolTip.MaxLength = 65000;
			this.tbLetzterToolTip.Multiline = true;
			this.tbLetzterToolTip.Name = "tbLetzterToolTip";
			this.tbLetzterToolTip.Protected = true;
			this.tbLetzterToolTip.ReadOnly = true;
			this.tbLetzterToolTip.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbLetzterToolTip.Size = new System.Drawing.Size(354, 86);
			this.tbLetzterToolTip.TabForwardHandling = false;
			this.tbLetzterToolTip.TabIndex = 1052;
			this.tbLetzterToolTip.TabStop = false;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(4, 107);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(78, 15);
			this.label5.TabIndex = 1038;
			this.label5.Text = "Zeit Netto AG";
			// 
			// tbNettoAG
			// 
			this.tbNettoAG.BackColor = System.Drawing.Color.Beige;
			this.tbNettoAG.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNettoAG.Location = new System.Drawing.Point(196, 104);
			this.tbNettoAG.Name = "tbNettoAG";
			this.tbNettoAG.Protected = true;
			this.tbNettoAG.ReadOnly = true;
			this.tbNettoAG.Size = new System.Drawing.Size(140, 21);
			this.tbNettoAG.TabIndex = 1040;
			this.tbNettoAG.TabStop = false;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(4, 132);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(50, 15);
			this.label11.TabIndex = 1051;
			this.label11.Text = "Statistik";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(164, 107);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(27, 15);
			this.label6.TabIndex = 1050;
			this.label6.Text = "h  =";
			// 
			// tbNetto
			// 
			this.tbNetto.BackColor = System.Drawing.Color.Beige;
			this.tbNetto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNetto.Location = new System.Drawing.Point(196, 0);
			this.tbNetto.Name = "tbNetto";
			this.tbNetto.Protected = true;
			this.tbNetto.ReadOnly = true;
			this.tbNetto.Size = new System.Drawing.Size(140, 21);
			this.tbNetto.TabIndex = 1042;
			this.tbNetto.TabStop = false;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(4, 3);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(59, 15);
			this.label9.TabIndex = 1030;
			this.label9.Text = "Zeit Netto";
			// 
			// tbdNettoAG
			// 
			this.tbdNettoAG.Format = "n4";
			this.tbdNettoAG.Location = new System.Drawing.Point(84, 104);
			this.tbdNettoAG.MaxValue = new decimal(new int[] { 100000, 0, 0, 0 });
			this.tbdNettoAG.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
			this.tbdNettoAG.Name = "tbdNettoAG";
			this.tbdNettoAG.Size = new System.Drawing.Size(76, 21);
			this.tbdNettoAG.TabIndex = 22;
			this.tbdNettoAG.Value = new decimal(new int[] { 0, 0, 0, 262144 });
			this.tbdNettoAG.Leave += new System.EventHandler(this.tbdNettoAG_Leave);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(164, 3);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(27, 15);
			this.label8.TabIndex = 1029;
			this.label8.Text = "h  =";
			// 
			// tbdNetto
			// 
			this.tbdNetto.Format = "n4";
			this.tbdNetto.Location = new System.Drawing.Point(84, 0);
			this.tbdNetto.MaxValue = new decimal(new int[] { 8760, 0, 0, 0 });
			this.tbdNetto.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
			this.tbdNetto.Name = "tbdNetto";
			this.tbdNetto.Size = new System.Drawing.Size(76, 21);
			this.tbdNetto.TabIndex = 14;
			this.tbdNetto.Value = new decimal(new int[] { 0, 0, 0, 262144 });
			this.tbdNetto.Leave += new System.EventHandler(this.tbdNetto_Leave);
			// 
			// gbNachbarn
			// 
			this.gbNachbarn.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbNachbarn.Controls.Add(this.lvWeitere);
			this.gbNachbarn.Location = new System.Drawing.Point(368, 184);
			this.gbNachbarn.Name = "gbNachbarn";
			this.gbNachbarn.Size = new System.Drawing.Size(470, 138);
			this.gbNachbarn.TabIndex = 30;
			this.gbNachbarn.TabStop = false;
			this.gbNachbarn.Text = "weitere Zuordnungen zum selben Arbeitsgang";
			// 
			// lvWeitere
			// 
			this.lvWeitere.AllowColumnReorder = true;
			this.lvWeitere.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvWeitere.BackColor = System.Drawing.SystemColors.Window;
			this.lvWeitere.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.chWeitereVon,
				this.chWeitereBis,
				this.chWeitereBrutto,
				this.chWeitereNetto});
			this.lvWeitere.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvWeitere.FullRowSelect = true;
			this.lvWeitere.GridLines = true;
			this.lvWeitere.HideSelection = false;
			this.lvWeitere.Location = new System.Drawing.Point(8, 17);
			this.lvWeitere.Name = "lvWeitere";
			this.lvWeitere.Protected = false;
			this.lvWeitere.Size = new System.Drawing.Size(454, 113);
			this.lvWeitere.TabIndex = 31;
			this.lvWeitere.UseCompatibleStateImageBehavior = false;
			this.lvWeitere.View = System.Windows.Forms.View.Details;
			this.lvWeitere.ItemActivate += new System.EventHandler(this.lvWeitere_ItemActivate);
			// 
			// chWeitereVon
			// 
			this.chWeitereVon.Text = "von";
			this.chWeitereVon.Width = 122;
			// 
			// chWeitereBis
			// 
			this.chWeitereBis.Text = "bis";
			this.chWeitereBis.Width = 121;
			// 
			// chWeitereBrutto
			// 
			this.chWeitereBrutto.Text = "Zeit Brutto";
			this.chWeitereBrutto.Width = 133;
			// 
			// chWeitereNetto
			// 
			this.chWeitereNetto.Text = "Zeit Netto";
			this.chWeitereNetto.Width = 108;
			// 
			// gbTage
			// 
			this.gbTage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbTage.Controls.Add(this.dtEinzeltag);
			this.gbTage.Controls.Add(this.fenvitoLabel14);
			this.gbTage.Controls.Add(this.label14);
			this.gbTage.Controls.Add(this.dtTagesNetto);
			this.gbTage.Controls.Add(this.label13);
			this.gbTage.Controls.Add(this.dtTag);
			this.gbTage.Controls.Add(this.label12);
			this.gbTage.Controls.Add(this.buLöschen);
			this.gbTage.Controls.Add(this.buNeu);
			this.gbTage.Controls.Add(this.lvTage);
			this.gbTage.Location = new System.Drawing.Point(368, 12);
			this.gbTage.Name = "gbTage";
			this.gbTage.Size = new System.Drawing.Size(470, 172);
			this.gbTage.TabIndex = 25;
			this.gbTage.TabStop = false;
			this.gbTage.Text = "Tagesabhängige Nettozeiten";
			// 
			// dtEinzeltag
			// 
			this.dtEinzeltag.BackColor = System.Drawing.Color.Beige;
			this.dtEinzeltag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtEinzeltag.Format = "n4";
			this.dtEinzeltag.Location = new System.Drawing.Point(376, 40);
			this.dtEinzeltag.MaxValue = new decimal(new int[] { 10000, 0, 0, 131072 });
			this.dtEinzeltag.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
			this.dtEinzeltag.Name = "dtEinzeltag";
			this.dtEinzeltag.Protected = true;
			this.dtEinzeltag.ReadOnly = true;
			this.dtEinzeltag.Size = new System.Drawing.Size(69, 21);
			this.dtEinzeltag.TabIndex = 1241;
			this.dtEinzeltag.TabStop = false;
			this.dtEinzeltag.Value = new decimal(new int[] { 333333, 0, 0, 262144 });
			this.dtEinzeltag.Leave += new System.EventHandler(this.dtEinzeltag_Leave);
			// 
			// fenvitoLabel14
			// 
			this.fenvitoLabel14.AutoSize = true;
			this.fenvitoLabel14.Location = new System.Drawing.Point(444, 41);
			this.fenvitoLabel14.Name = "fenvitoLabel14";
			this.fenvitoLabel14.Size = new System.Drawing.Size(18, 15);
			this.fenvitoLabel14.TabIndex = 1242;
			this.fenvitoLabel14.Text = "%";
			this.fenvitoLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label14
			// 
			this.label14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(348, 43);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(24, 15);
			this.label14.TabIndex = 1240;
			this.label14.Text = "h =";
			// 
			// dtTagesNetto
			// 
			this.dtTagesNetto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.dtTagesNetto.BackColor = System.Drawing.Color.Beige;
			this.dtTagesNetto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtTagesNetto.Location = new System.Drawing.Point(288, 40);
			this.dtTagesNetto.MaxValue = new decimal(new int[] { 2400, 0, 0, 131072 });
			this.dtTagesNetto.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
			this.dtTagesNetto.Name = "dtTagesNetto";
			this.dtTagesNetto.Protected = true;
			this.dtTagesNetto.ReadOnly = true;
			this.dtTagesNetto.Size = new System.Drawing.Size(56, 21);
			this.dtTagesNetto.TabIndex = 1239;
			this.dtTagesNetto.TabStop = false;
			this.dtTagesNetto.Value = new decimal(new int[] { 2400, 0, 0, 131072 });
			this.dtTagesNetto.Leave += new System.EventHandler(this.dtTagesNetto_Leave);
			// 
			// label13
			// 
			this.label13.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(164, 43);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(120, 15);
			this.label13.TabIndex = 1238;
			this.label13.Text = "Netto von 24 h Brutto";
			// 
			// dtTag
			// 
			this.dtTag.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.dtTag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtTag.Location = new System.Drawing.Point(376, 16);
			this.dtTag.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dtTag.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dtTag.Name = "dtTag";
			this.dtTag.Protected = true;
			this.dtTag.Size = new System.Drawing.Size(88, 20);
			this.dtTag.TabIndex = 0;
			this.dtTag.TabStop = false;
			this.dtTag.Leave += new System.EventHandler(this.dtTag_Leave);
			// 
			// label12
			// 
			this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(328, 17);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(44, 15);
			this.label12.TabIndex = 1237;
			this.label12.Text = "Datum";
			// 
			// buLöschen
			// 
			this.buLöschen.BackColor = System.Drawing.SystemColors.Control;
			this.buLöschen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buLöschen.ImageIndex = 2;
			this.buLöschen.ImageList = this.imageList;
			this.buLöschen.Location = new System.Drawing.Point(80, 20);
			this.buLöschen.Name = "buLöschen";
			this.buLöschen.Size = new System.Drawing.Size(72, 40);
			this.buLöschen.TabIndex = 27;
			this.buLöschen.Text = "Löschen";
			this.buLöschen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.buLöschen.UseVisualStyleBackColor = false;
			this.buLöschen.Click += new System.EventHandler(this.buLöschen_Click);
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "neu.gif");
			this.imageList.Images.SetKeyName(1, "bea.gif");
			this.imageList.Images.SetKeyName(2, "loe.gif");
			// 
			// buNeu
			// 
			this.buNeu.BackColor = System.Drawing.SystemColors.Control;
			this.buNeu.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buNeu.ImageIndex = 0;
			this.buNeu.ImageList = this.imageList;
			this.buNeu.Location = new System.Drawing.Point(8, 20);
			this.buNeu.Name = "buNeu";
			this.buNeu.Size = new System.Drawing.Size(72, 40);
			this.buNeu.TabIndex = 26;
			this.buNeu.Text = "Neu";
			this.buNeu.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.buNeu.UseVisualStyleBackColor = false;
			this.buNeu.Click += new System.EventHandler(this.buNeu_Click);
			// 
			// lvTage
			// 
			this.lvTage.AllowColumnReorder = true;
			this.lvTage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvTage.BackColor = System.Drawing.SystemColors.Window;
			this.lvTage.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.chTag,
				this.chBrutto,
				this.chNetto});
			this.lvTage.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvTage.FullRowSelect = true;
			this.lvTage.GridLines = true;
			this.lvTage.HideSelection = false;
			this.lvTage.Location = new System.Drawing.Point(8, 64);
			this.lvTage.Name = "lvTage";
			this.lvTage.Protected = false;
			this.lvTage.Size = new System.Drawing.Size(454, 100);
			this.lvTage.TabIndex = 28;
			this.lvTage.UseCompatibleStateImageBehavior = false;
			this.lvTage.View = System.Windows.Forms.View.Details;
			this.lvTage.SelectedIndexChanged += new System.EventHandler(this.lvTage_SelectedIndexChanged);
			// 
			// chTag
			// 
			this.chTag.Text = "Tag";
			this.chTag.Width = 112;
			// 
			// chBrutto
			// 
			this.chBrutto.Text = "Zeit Brutto";
			this.chBrutto.Width = 117;
			// 
			// chNetto
			// 
			this.chNetto.Text = "Zeit Netto";
			this.chNetto.Width = 121;
			// 
			// labelStart
			// 
			this.labelStart.AutoSize = true;
			this.labelStart.Location = new System.Drawing.Point(8, 20);
			this.labelStart.Name = "labelStart";
			this.labelStart.Size = new System.Drawing.Size(46, 15);
			this.labelStart.TabIndex = 1015;
			this.labelStart.Text = "Beginn";
			// 
			// labelEnde
			// 
			this.labelEnde.AutoSize = true;
			this.labelEnde.Location = new System.Drawing.Point(8, 44);
			this.labelEnde.Name = "labelEnde";
			this.labelEnde.Size = new System.Drawing.Size(36, 15);
			this.labelEnde.TabIndex = 1016;
			this.labelEnde.Text = "Ende";
			// 
			// tbBrutto
			// 
			this.tbBrutto.BackColor = System.Drawing.Color.Beige;
			this.tbBrutto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBrutto.Location = new System.Drawing.Point(200, 64);
			this.tbBrutto.Name = "tbBrutto";
			this.tbBrutto.Protected = true;
			this.tbBrutto.ReadOnly = true;
			this.tbBrutto.Size = new System.Drawing.Size(140, 21);
			this.tbBrutto.TabIndex = 1041;
			this.tbBrutto.TabStop = false;
			this.tbBrutto.Tag = "";
			// 
			// dtStart
			// 
			this.dtStart.Algorithmus = 0;
			this.dtStart.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtStart.LeftAllign = false;
			this.dtStart.Location = new System.Drawing.Point(88, 16);
			this.dtStart.MaxDate = new System.DateTime(2998, 12, 31, 0, 0, 0, 0);
			this.dtStart.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dtStart.Name = "dtStart";
			this.dtStart.Protected = false;
			this.dtStart.Size = new System.Drawing.Size(128, 20);
			this.dtStart.TabIndex = 10;
			this.dtStart.TopAllign = false;
			this.dtStart.Leave += new System.EventHandler(this.dtStart_Leave);
			// 
			// dtEnde
			// 
			this.dtEnde.Algorithmus = 0;
			this.dtEnde.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtEnde.LeftAllign = false;
			this.dtEnde.Location = new System.Drawing.Point(88, 40);
			this.dtEnde.MaxDate = new System.DateTime(2999, 1, 1, 0, 0, 0, 0);
			this.dtEnde.MinDate = new System.DateTime(1900, 1, 2, 0, 0, 0, 0);
			this.dtEnde.Name = "dtEnde";
			this.dtEnde.Protected = false;
			this.dtEnde.Size = new System.Drawing.Size(128, 20);
			this.dtEnde.TabIndex = 11;
			this.dtEnde.TopAllign = false;
			this.dtEnde.Leave += new System.EventHandler(this.dtEnde_Leave);
			// 
			// tbdBrutto
			// 
			this.tbdBrutto.BackColor = System.Drawing.SystemColors.Window;
			this.tbdBrutto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbdBrutto.Format = "n4";
			this.tbdBrutto.Location = new System.Drawing.Point(88, 64);
			this.tbdBrutto.MaxValue = new decimal(new int[] { 876000, 0, 0, 0 });
			this.tbdBrutto.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
			this.tbdBrutto.Name = "tbdBrutto";
			this.tbdBrutto.Size = new System.Drawing.Size(76, 21);
			this.tbdBrutto.TabIndex = 12;
			this.tbdBrutto.Value = new decimal(new int[] { 0, 0, 0, 262144 });
			this.tbdBrutto.Leave += new System.EventHandler(this.tbdBrutto_Leave);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(168, 67);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(27, 15);
			this.label7.TabIndex = 1026;
			this.label7.Text = "h  =";
			// 
			// fenvitoLabel6
			// 
			this.fenvitoLabel6.AutoSize = true;
			this.fenvitoLabel6.Location = new System.Drawing.Point(324, 65);
			this.fenvitoLabel6.Name = "fenvitoLabel6";
			this.fenvitoLabel6.Size = new System.Drawing.Size(72, 15);
			this.fenvitoLabel6.TabIndex = 1035;
			this.fenvitoLabel6.Text = "Kommentar";
			this.fenvitoLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKommentar
			// 
			this.tbKommentar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbKommentar.BackColor = System.Drawing.SystemColors.Window;
			this.tbKommentar.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKommentar.Location = new System.Drawing.Point(444, 64);
			this.tbKommentar.Name = "tbKommentar";
			this.tbKommentar.Size = new System.Drawing.Size(394, 21);
			this.tbKommentar.TabIndex = 4;
			// 
			// fenvitoLabel5
			// 
			this.fenvitoLabel5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.fenvitoLabel5.AutoSize = true;
			this.fenvitoLabel5.Location = new System.Drawing.Point(324, 16);
			this.fenvitoLabel5.Name = "fenvitoLabel5";
			this.fenvitoLabel5.Size = new System.Drawing.Size(114, 15);
			this.fenvitoLabel5.TabIndex = 1032;
			this.fenvitoLabel5.Text = "Anzahl Arbeitskräfte";
			this.fenvitoLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lvBelege
			// 
			this.lvBelege.AllowColumnReorder = true;
			this.lvBelege.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvBelege.BackColor = System.Drawing.SystemColors.Window;
			this.lvBelege.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.chBeleg,
				this.chKunde,
				this.chBelegPos,
				this.chLiefertermin});
			this.lvBelege.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvBelege.FullRowSelect = true;
			this.lvBelege.GridLines = true;
			this.lvBelege.HideSelection = false;
			this.lvBelege.Location = new System.Drawing.Point(8, 16);
			this.lvBelege.Name = "lvBelege";
			this.lvBelege.Protected = false;
			this.lvBelege.Size = new System.Drawing.Size(814, 88);
			this.lvBelege.TabIndex = 5;
			this.lvBelege.UseCompatibleStateImageBehavior = false;
			this.lvBelege.View = System.Windows.Forms.View.Details;
			// 
			// chBeleg
			// 
			this.chBeleg.Text = "Beleg";
			// 
			// chKunde
			// 
			this.chKunde.Text = "Kunde";
			this.chKunde.Width = 237;
			// 
			// chBelegPos
			// 
			this.chBelegPos.Text = "Position";
			this.chBelegPos.Width = 114;
			// 
			// chLiefertermin
			// 
			this.chLiefertermin.Text = "Liefertermin";
			this.chLiefertermin.Width = 122;
			// 
			// tbFAPos
			// 
			this.tbFAPos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbFAPos.BackColor = System.Drawing.Color.Beige;
			this.tbFAPos.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbFAPos.Location = new System.Drawing.Point(264, 15);
			this.tbFAPos.Name = "tbFAPos";
			this.tbFAPos.Protected = true;
			this.tbFAPos.ReadOnly = true;
			this.tbFAPos.Size = new System.Drawing.Size(48, 21);
			this.tbFAPos.TabIndex = 4;
			this.tbFAPos.TabStop = false;
			// 
			// fenvitoLabel2
			// 
			this.fenvitoLabel2.AutoSize = true;
			this.fenvitoLabel2.Location = new System.Drawing.Point(8, 41);
			this.fenvitoLabel2.Name = "fenvitoLabel2";
			this.fenvitoLabel2.Size = new System.Drawing.Size(73, 15);
			this.fenvitoLabel2.TabIndex = 2;
			this.fenvitoLabel2.Text = "Arbeitsgang";
			this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbFA
			// 
			this.tbFA.BackColor = System.Drawing.Color.Beige;
			this.tbFA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbFA.Location = new System.Drawing.Point(124, 16);
			this.tbFA.Name = "tbFA";
			this.tbFA.Protected = true;
			this.tbFA.ReadOnly = true;
			this.tbFA.Size = new System.Drawing.Size(96, 21);
			this.tbFA.TabIndex = 1;
			this.tbFA.TabStop = false;
			// 
			// fenvitoLabel1
			// 
			this.fenvitoLabel1.AutoSize = true;
			this.fenvitoLabel1.Location = new System.Drawing.Point(8, 16);
			this.fenvitoLabel1.Name = "fenvitoLabel1";
			this.fenvitoLabel1.Size = new System.Drawing.Size(104, 15);
			this.fenvitoLabel1.TabIndex = 0;
			this.fenvitoLabel1.Text = "Fertigungsauftrag";
			this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox5
			// 
			this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox5.Controls.Add(this.tbArt);
			this.groupBox5.Controls.Add(this.tbArtNum);
			this.groupBox5.Controls.Add(this.fenvitoLabel17);
			this.groupBox5.Controls.Add(this.fenvitoLabel16);
			this.groupBox5.Controls.Add(this.fenvitoLabel15);
			this.groupBox5.Controls.Add(this.dtFLKosten);
			this.groupBox5.Controls.Add(this.cobStatus);
			this.groupBox5.Controls.Add(this.tbAnzAK);
			this.groupBox5.Controls.Add(this.cobBearbTyp);
			this.groupBox5.Controls.Add(this.fenvitoLabel3);
			this.groupBox5.Controls.Add(this.groupBox6);
			this.groupBox5.Controls.Add(this.fenvitoLabel1);
			this.groupBox5.Controls.Add(this.tbFA);
			this.groupBox5.Controls.Add(this.fenvitoLabel6);
			this.groupBox5.Controls.Add(this.fenvitoLabel2);
			this.groupBox5.Controls.Add(this.tbKommentar);
			this.groupBox5.Controls.Add(this.tbFAPos);
			this.groupBox5.Controls.Add(this.fenvitoLabel5);
			this.groupBox5.Controls.Add(this.ucArbeitsgang);
			this.groupBox5.Location = new System.Drawing.Point(4, 4);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(846, 211);
			this.groupBox5.TabIndex = 1054;
			this.groupBox5.TabStop = false;
			// 
			// tbArt
			// 
			this.tbArt.BackColor = System.Drawing.Color.Beige;
			this.tbArt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbArt.Location = new System.Drawing.Point(220, 64);
			this.tbArt.Name = "tbArt";
			this.tbArt.Protected = true;
			this.tbArt.ReadOnly = true;
			this.tbArt.Size = new System.Drawing.Size(92, 21);
			this.tbArt.TabIndex = 1247;
			this.tbArt.TabStop = false;
			// 
			// tbArtNum
			// 
			this.tbArtNum.BackColor = System.Drawing.Color.Beige;
			this.tbArtNum.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbArtNum.Location = new System.Drawing.Point(124, 64);
			this.tbArtNum.Name = "tbArtNum";
			this.tbArtNum.Protected = true;
			this.tbArtNum.ReadOnly = true;
			this.tbArtNum.Size = new System.Drawing.Size(96, 21);
			this.tbArtNum.TabIndex = 1246;
			this.tbArtNum.TabStop = false;
			// 
			// fenvitoLabel17
			// 
			this.fenvitoLabel17.AutoSize = true;
			this.fenvitoLabel17.Location = new System.Drawing.Point(8, 65);
			this.fenvitoLabel17.Name = "fenvitoLabel17";
			this.fenvitoLabel17.Size = new System.Drawing.Size(86, 15);
			this.fenvitoLabel17.TabIndex = 1245;
			this.fenvitoLabel17.Text = "Artikel / Techn.";
			this.fenvitoLabel17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabel16
			// 
			this.fenvitoLabel16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.fenvitoLabel16.AutoSize = true;
			this.fenvitoLabel16.Location = new System.Drawing.Point(532, 16);
			this.fenvitoLabel16.Name = "fenvitoLabel16";
			this.fenvitoLabel16.Size = new System.Drawing.Size(129, 15);
			this.fenvitoLabel16.TabIndex = 1244;
			this.fenvitoLabel16.Text = "Kosten Fremdleistung";
			this.fenvitoLabel16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabel15
			// 
			this.fenvitoLabel15.AutoSize = true;
			this.fenvitoLabel15.Location = new System.Drawing.Point(824, 16);
			this.fenvitoLabel15.Name = "fenvitoLabel15";
			this.fenvitoLabel15.Size = new System.Drawing.Size(14, 15);
			this.fenvitoLabel15.TabIndex = 1243;
			this.fenvitoLabel15.Text = "€";
			this.fenvitoLabel15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtFLKosten
			// 
			this.dtFLKosten.BackColor = System.Drawing.Color.Beige;
			this.dtFLKosten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtFLKosten.Location = new System.Drawing.Point(664, 15);
			this.dtFLKosten.MaxValue = new decimal(new int[] { 100000000, 0, 0, 0 });
			this.dtFLKosten.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
			this.dtFLKosten.Name = "dtFLKosten";
			this.dtFLKosten.Protected = true;
			this.dtFLKosten.ReadOnly = true;
			this.dtFLKosten.Size = new System.Drawing.Size(156, 21);
			this.dtFLKosten.TabIndex = 1042;
			this.dtFLKosten.TabStop = false;
			this.dtFLKosten.Value = new decimal(new int[] { 0, 0, 0, 131072 });
			// 
			// cobStatus
			// 
			this.cobStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cobStatus.FormattingEnabled = true;
			this.cobStatus.Location = new System.Drawing.Point(664, 39);
			this.cobStatus.Name = "cobStatus";
			this.cobStatus.Size = new System.Drawing.Size(174, 23);
			this.cobStatus.TabIndex = 3;
			this.cobStatus.SelectedIndexChanged += new System.EventHandler(this.cobStatus_SelectedIndexChanged);
			// 
			// tbAnzAK
			// 
			this.tbAnzAK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbAnzAK.Location = new System.Drawing.Point(444, 15);
			this.tbAnzAK.MaxLength = 3;
			this.tbAnzAK.MaxValue = 100;
			this.tbAnzAK.MinValue = 0;
			this.tbAnzAK.Name = "tbAnzAK";
			this.tbAnzAK.Size = new System.Drawing.Size(37, 21);
			this.tbAnzAK.TabIndex = 1;
			// 
			// cobBearbTyp
			// 
			this.cobBearbTyp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cobBearbTyp.FormattingEnabled = true;
			this.cobBearbTyp.Location = new System.Drawing.Point(444, 39);
			this.cobBearbTyp.Name = "cobBearbTyp";
			this.cobBearbTyp.Size = new System.Drawing.Size(216, 23);
			this.cobBearbTyp.TabIndex = 2;
			this.cobBearbTyp.SelectedIndexChanged += new System.EventHandler(this.cobBearbTyp_SelectedIndexChanged);
			// 
			// fenvitoLabel3
			// 
			this.fenvitoLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.fenvitoLabel3.AutoSize = true;
			this.fenvitoLabel3.Location = new System.Drawing.Point(232, 16);
			this.fenvitoLabel3.Name = "fenvitoLabel3";
			this.fenvitoLabel3.Size = new System.Drawing.Size(32, 15);
			this.fenvitoLabel3.TabIndex = 1058;
			this.fenvitoLabel3.Text = "Pos.";
			this.fenvitoLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox6
			// 
			this.groupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox6.Controls.Add(this.lvBelege);
			this.groupBox6.Location = new System.Drawing.Point(8, 91);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(830, 112);
			this.groupBox6.TabIndex = 1055;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "zugeordnetet Belege";
			// 
			// ucArbeitsgang
			// 
			this.ucArbeitsgang.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ucArbeitsgang.Arbeitsgang = null;
			this.ucArbeitsgang.ArbeitsgangNummer = "";
			this.ucArbeitsgang.Location = new System.Drawing.Point(124, 40);
			this.ucArbeitsgang.Name = "ucArbeitsgang";
			this.ucArbeitsgang.Protected = true;
			this.ucArbeitsgang.Size = new System.Drawing.Size(316, 21);
			this.ucArbeitsgang.TabIndex = 5;
			this.ucArbeitsgang.TabStop = false;
			// 
			// laWarnung
			// 
			this.laWarnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.laWarnung.ForeColor = System.Drawing.Color.Red;
			this.laWarnung.Location = new System.Drawing.Point(8, 562);
			this.laWarnung.Name = "laWarnung";
			this.laWarnung.Size = new System.Drawing.Size(636, 16);
			this.laWarnung.TabIndex = 1055;
			this.laWarnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(656, 558);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(94, 23);
			this.buOK.TabIndex = 1056;
			this.buOK.Text = "OK";
			this.toolTip.SetToolTip(this.buOK, "Änderungen speichern");
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(756, 558);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(94, 23);
			this.buAbbrechen.TabIndex = 1057;
			this.buAbbrechen.Text = "Abbrechen";
			this.toolTip.SetToolTip(this.buAbbrechen, "Änderungen verwerfen");
			// 
			// LeitstandEFZuordnungBearbeitenDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(854, 588);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.laWarnung);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox5);
			this.Name = "LeitstandEFZuordnungBearbeitenDialog";
			this.Text = "Zuordnung bearbeiten";
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.panelZeiten.ResumeLayout(false);
			this.panelZeiten.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.gbNachbarn.ResumeLayout(false);
			this.gbTage.ResumeLayout(false);
			this.gbTage.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Snapshot of the values the dialog changes on lefz, so a cancel or failed save can write
		/// them back.
		/// </summary>
		private class LEFzuordnungBackup
		{
			/// <summary>
			/// Holds copies rather than the original day objects, so later edits to those objects
			/// do not reach the snapshot.
			/// </summary>
			List<LEFzuordnungTag> tagesListe;
			private DateTime startZeitUTC;
			private int nettoMinuten;
			private int nettoMinutenLautAG;
			private decimal tsMaschRatioWerktag;
			private decimal tsMaschRatioSamstag;
			private decimal tsMaschRatioSonntag;
			private decimal tsMaschRatioFeiertag;
			private LEFzuordnung lefz;

			public LEFzuordnungBackup(LEFzuordnung lefz)
			{
				this.lefz = lefz;

				this.tagesListe = new List<LEFzuordnungTag>();

				foreach (LEFzuordnungTag tag in lefz.Einzeltage)
				{
					LEFzuordnungTag kopie = new LEFzuordnungTag(tag, lefz);
					// The ID is copied after the copy constructor, so restored days keep their
					// identity.
					kopie.ID = tag.ID;

					this.tagesListe.Add(kopie);
				}

				// Only the start is stored; Restore lets lefz derive the end from it.
				startZeitUTC = lefz.StartZeitUTC;
				this.nettoMinuten = lefz.NettoMinuten;
				this.nettoMinutenLautAG = lefz.NettoMinutenLautAG;

				this.tsMaschRatioWerktag = lefz.TSmaschNettoRatioWerktag;
				this.tsMaschRatioSamstag = lefz.TSmaschNettoRatioSamstag;
				this.tsMaschRatioSonntag = lefz.TSmaschNettoRatioSonntag;
				this.tsMaschRatioFeiertag = lefz.TSmaschNettoRatioFeiertag;
			}

			/// <summary>
			/// Days are restored first, then start and AG minutes. SetRaten runs last, with the
			/// saved net minutes, so the end time is computed from the restored days and rates.
			/// </summary>
			public void Restore()
			{
				// tagesliste neu Restoren
				lefz.Einzeltage.Clear();
				lefz.Einzeltage.AddRange(this.tagesListe);

				lefz.SetStartZeitUTC(this.startZeitUTC, LEFzeitberechnung.ÄNDERE_ZEITSPANNE); // EndeZeit ändert sich auch noch.

				// NettoMinutenLautAG zurück
				lefz.NettoMinutenLautAG = this.nettoMinutenLautAG;

				lefz.SetRaten(this.tsMaschRatioWerktag, this.tsMaschRatioSamstag, this.tsMaschRatioSonntag, this.tsMaschRatioFeiertag, this.nettoMinuten, LeitstandEinzelfertigung.Datenklassen.LEFzeitberechnung.ÄNDERE_ENDEZEIT);
			}
		}
	}
}
