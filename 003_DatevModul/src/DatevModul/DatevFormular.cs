/*
 * Drives a two-stage DATEV export. Start (buNeu, Neu) saves the settings, deletes the temporary
 * records of the period and starts a worker thread that builds temporary DATEV records through the
 * Datev.Create* calls from bookings, receipts, accounts or customers, listing them in the two list
 * views. Datei (buSpeichern, Auslagerung) reads those temporary records back, writes a CSV file
 * made of a header, a column row and one line per record, and marks the records as exported. Each
 * worker thread passes its whole job back to the UI thread with Invoke and blocks until it ends,
 * so the worker stays alive for the full run; progress and errors are queued with BeginInvoke to
 * the Advance* methods and AddError. The counters geprüft, exceptions and inFremdwährung, the
 * flags shouldStop and auslagerungLäuft, and the selected stamm or bewegung record are shared by
 * all of these methods.
 */
#region Using

using WindowsControlLibrary.Base.Helper;
using System;
using WindowsControlLibrary.Misc;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Collections;
using CallaTia;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using FiBuModul;
using BuchungModul;
using BelegeModul;
using GeschäftspartnerModul;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

#endregion

namespace DatevModul
{
	/// <summary>
	/// Das Formular für die DATEV-Auslagerung.
	/// </summary>
	public partial class DatevFormular : ZephirBaseForm 
	{
		#region Member

		#region CTor

		/// <summary>
		/// Erzeugt einen neuen <see cref="DatevFormular"/>.
		/// </summary>
		/// <param name="parent">Ein <see cref="Form"/>, das dieses Formular enthält.</param>
		public DatevFormular(Form parent): base(CallaTia.LizenzTyp.Datev, "48")
		{
			// All controls used below exist only after this call.
			InitializeComponent();

			// Hands the tab control created by InitializeComponent to the base form, so it has to
			// follow that call.
			InitZephirBaseClass(null, tabControl, false);

			// Without a current user the constructor stops here and leaves datev, einrichtung and
			// dbConn unset. SucheBeginnen then returns at its null guard and Speichern returns
			// false.
			if (User.Current == null)
				return;
			
			// Spalten als bestimmten Typ kennzeichnen
			stamm_listView.SetColumnTypes(
				ZephirColumnTypes.Integer,		// Satz-ID
				ZephirColumnTypes.Integer,		// Kennzahl
				ZephirColumnTypes.String,		// Wert
				ZephirColumnTypes.String		// Kennzahl-Beschreibung
				);
			// Twenty types, one per column in the order the designer adds them. The four
			// unlabelled entries at the end belong to BasisW-Betrag, WKZ-BasisW, Kurs and
			// Soll/Habenkennzeichen, in that order.
			bewegung_listView.SetColumnTypes(
				ZephirColumnTypes.Integer,		// ID
				ZephirColumnTypes.Integer,		// Konto
				ZephirColumnTypes.Integer,		// Gegenkonto
				ZephirColumnTypes.Currency,		// Umsatz
				ZephirColumnTypes.Integer,		// BU-Schlüssel
				ZephirColumnTypes.Integer,		// Belegfeld1
				ZephirColumnTypes.Integer,		// Belegfeld2
				ZephirColumnTypes.Integer,		// Datum
				ZephirColumnTypes.Integer,		// Kost1
				ZephirColumnTypes.Integer,		// Kost2
				ZephirColumnTypes.Integer,		// Kostmenge
				ZephirColumnTypes.Integer,		// Skonto
				ZephirColumnTypes.String,		// Text
				ZephirColumnTypes.Integer,		// USt
				ZephirColumnTypes.Integer,		// Steuersatz
				ZephirColumnTypes.String,		// WKZ

				ZephirColumnTypes.Integer,
				ZephirColumnTypes.Integer,
				ZephirColumnTypes.Currency,
				ZephirColumnTypes.String
				);

			HandBuchTyp = HandBuchTyp.Datev_Auslagerung;

			// The user and its connection are cached here. All later queries go through these two
			// fields or through user.Datenbankverbindung.
			user = User.Current;
			dbConn = User.Current.Datenbankverbindung;
			parent_form = parent;

			// alle nicht benötigte Buttons löschen
			toolBar.Buttons.Remove(buKopieren);

			// CheckListItems
			cb_Datenart.Items.AddRange(DatevSchema.GetValues());
			// All three combo boxes have Sorted set, so they show their entries in alphabetical
			// order and not in the order the arrays supply.
			cobKontonummern.Items.AddRange(Kontonummern.GetValues());
			// The sorting keeps "Belegdatum" at index 0, ahead of "Buchungsdatum". CondBuchung and
			// AlleBuchungen treat index 0 as the document-date mode.
			cobDatumAuswahl.Items.AddRange(DatumAuswahl);

			// MultiSelect abschalten
			stamm_listView.MultiSelect = false;
			// With single selection, the selection handlers only ever read SelectedItems[0].
			bewegung_listView.MultiSelect = false;

			// Einrichtung laden
			einrichtung = new DatevEinrichtung(1);

			// create datev
			datev = new Datev(null);

			// Both calls need einrichtung from above. MaskenLaden fills the settings fields from
			// it, and LoadDefaultButtons rebuilds the whole toolbar.
			LoadDefaultButtons();
			MaskenLaden();			

			// CustomColumnSort hinzufügen
			stamm_listView.Load_CustomSortColumn(dbConn);
			bewegung_listView.Load_CustomSortColumn(dbConn);

			// Both check boxes are shown only when a FibuPruefung license exists. Otherwise they
			// stay hidden and unchecked, so the searches always add the eStapelkennzeichen=0 and
			// eSplitbuchung=0 filters.
			cbAbgeschl_Perioden.Visible = CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.FibuPruefung) > 0;
			cbSplitbuchungen.Visible = CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.FibuPruefung) > 0;
		}
		#endregion

		#region Membervariablen

		// übergeordnetes Formular
		private Form parent_form;

		// Datev-Klasse
		private Datev datev;		

		// Einrichtung
		private DatevEinrichtung einrichtung;

		// Variablen für das Auslagern aus der Datenbank
		private Geschäftspartner geschäftspartner;
		/// <summary>
		/// Filled per account inside StammKonten and used only in that loop.
		/// </summary>
		private IKontoInterface konto;

		// Datev-Stammdaten
		private DatevStammdaten stamm;

		// Datev-Bewegungsdaten
		private DatevBewegungsdaten bewegung;

		// ListView-Einträge
		private IList datevListe;
		/// <summary>
		/// Lists returned by Datev.CreateBewegung, CreateStammsatz* and CreateSplitbuchung. They
		/// are handed to the Advance* methods through BeginInvoke.
		/// </summary>
		private IList datevSplitbuchungListe;

		// Steuerung der Auslagerung
		private static bool alleStapel;
		/// <summary>
		/// Starts in the signalled state. Pause resets it and Resume sets it again.
		/// </summary>
		private ManualResetEvent signal = new ManualResetEvent(true);
		/// <summary>
		/// True while an export or collection run is active. The list and checkbox handlers return
		/// early while it is set, and UpdateButtons keeps Edit and Delete disabled.
		/// </summary>
		private bool auslagerungLäuft;
		// Thread
		private Thread worker;

		// für den Abbruch gewählt?
		private bool abbruch;

		// falls ein Thread läuft
		private volatile bool shouldStop;

		// Statusanzeige
		private volatile int exceptions;
		/// <summary>
		/// Counted only in AlleBelege, and reported by WorkerFertig for Bewegungsdaten.
		/// </summary>
		private volatile int inFremdwährung;
		/// <summary>
		/// Number of processed records. It drives progressBar.Value, so it must stay within the
		/// bar's Minimum and Maximum, and it is the figure shown in both completion reports.
		/// </summary>
		private volatile int geprüft;

		// für die Anzeige der fortlaufenden Nummer kennzeichnen
		private int zahl;

		// für den alten Datensatz, der nicht ausgelagert werden soll
		public bool alterdatensatz;

		#endregion

		#region Konstanten

		// Auswahl des Datumskriteriums
		public string[] DatumAuswahl = new string[] {"Belegdatum", "Buchungsdatum"};

		#endregion

		#endregion

		#region Methoden

		/// <summary>
		/// The form edits no single base record, so the base class gets null here.
		/// </summary>
		protected override DatabaseLibrary.Base.IDatensatz Datensatz
		{
			get { return null; }
		}

		// Lädt die Standard-Buttons
		private void LoadDefaultButtons()
		{
			// Clear followed by AddRange fixes the toolbar content and order; buKopieren is not
			// part of it.
			toolBar.Buttons.Clear();
			toolBar.Buttons.AddRange(
				new ToolBarButton[] 
				{ 
					buNeu, 
					buSpeichern, 
					buVerwerfen, 
					buBearbeiten,
					buLöschen,
					buReset,
					buDrucken, 
					buHilfe, 
					buBeenden
				});

			// Sets the enabled state right after the buttons are put back.
			UpdateButtons();
		}

		#region Buttonsteuerung

		// aktiviert/deaktiviert die Toolbar
		protected override void UpdateButtons()
		{
			// && binds tighter than ||, so Edit is enabled when either list has a selection and no
			// run is active. The Delete check below uses the same rule.
			if (stamm_listView.SelectedItems.Count != 0 && !AuslagerungLäuft() || bewegung_listView.SelectedItems.Count != 0 && !AuslagerungLäuft())
			{
				buBearbeiten.Enabled = true;
			}
			else
			{
				buBearbeiten.Enabled = false;
			}
			if (stamm_listView.SelectedItems.Count != 0 && !AuslagerungLäuft() || bewegung_listView.SelectedItems.Count != 0 && !AuslagerungLäuft())
			{
				buLöschen.Enabled = true;
			}
			else
			{
				buLöschen.Enabled = false;
			}

			// Cancel works only while a worker thread is alive. Start, Datei and Reset work only
			// when none is alive.
			buVerwerfen.Enabled = worker != null && worker.IsAlive;
			buSpeichern.Enabled = worker == null || !worker.IsAlive;
			buNeu.Enabled = worker == null || !worker.IsAlive;
			buReset.Enabled = worker == null || !worker.IsAlive;
		}

		// startet die Suche mit jeweiligen gesetzen Optionen
		private void SucheBeginnen()
		{
			// Returns before any query when no Datenart has been chosen yet, because datev.typ
			// supplies the eDatenTyp filter.
			if (datev == null || user == null || datev.typ == null) return;

			try
			{
				// Checked Archiv lists rows with bAusgelagert=1, the exported ones. Unchecked
				// lists the temporary rows with bAusgelagert=0.
				int Arch = (ch_Archiv.Checked ? 1 : 0);
				int abgeschl_Periode = (cbAbgeschl_Perioden.Checked ? 1 : 0);
				int splitbuchung = (cbSplitbuchungen.Checked ? 1 : 0);
				// Running number written into the Satz-Nr. column of the listed rows.
				int count = 0;
				
				// Items are collected first and added to the list with a single AddRange call.
				ArrayList data = new ArrayList();

				// Suche nach Stammdaten
				if ((DatevSchema) cb_Datenart.SelectedItem == DatevSchema.StammKonten)
				{
					tabControl.SelectedTab = tabPageStammdaten;
					stamm_listView.Items.Clear();
					
					// A search for accounts clears the old-data flag. Only the debtor/creditor
					// search can set it again.
					alterdatensatz = false;

					// Reads every stored row of this data type with the archive state chosen
					// above. The Tag of each item keeps the database ID, which the selection
					// handlers and FindByTag rely on.
					using (IDataReaderEx r = user.Datenbankverbindung.getResultReaderEx("SELECT * FROM DatevStammdaten " +
																				   "WHERE bAusgelagert=" + Arch +
																				   " AND eDatenTyp=" + (int) datev.typ))
					{
						while (r.Read())
						{
							count++;
							ListViewItem item = new ListViewItem(new string[stamm_listView.Columns.Count]);
							item.Tag = r.GetInt32("DatevStammdatenID");
							item.SubItems[chSatzID.Index].Text = count.ToString();
							item.SubItems[chKZ.Index].Text = r.GetInt64("Kennzeichen").ToString();
							item.SubItems[chBezeichnung.Index].Text = r.GetString("aKennzeichenBezeichnung");
							item.SubItems[chWert.Index].Text = r.GetString("aWert");
							data.Add(item);
						}
					}					
					stamm_listView.Items.AddRange((ListViewItem[]) data.ToArray(typeof (ListViewItem)));
					stamm_listView.SortBy();
				}

				// Suche nach Stammdaten
				if ((DatevSchema) cb_Datenart.SelectedItem == DatevSchema.StammDebKred)
				{
					tabControl.SelectedTab = tabPageStammdaten;
					stamm_listView.Items.Clear();

					using (IDataReaderEx r = user.Datenbankverbindung.getResultReaderEx("SELECT * FROM DatevStammdaten " +
																				   "WHERE bAusgelagert=" + Arch +
																				   " AND eDatenTyp=" + (int) datev.typ))
					{
						while (r.Read())
						{
							// Debtor/creditor data spans several rows per partner, and only a
							// Kennzeichen 1 row starts a new number. Example: Kennzeichen 1, 102,
							// 165, 1, 102 give Satz-Nr. 1, 1, 1, 2, 2. Rows before the first 1
							// show 0.
							if (r.GetInt64("Kennzeichen") == 1)
							{
								count++;
							}
							
							ListViewItem item = new ListViewItem(new string[stamm_listView.Columns.Count]);
							item.Tag = r.GetInt32("DatevStammdatenID");
							item.SubItems[chSatzID.Index].Text = count.ToString();
							item.SubItems[chKZ.Index].Text = r.GetInt64("Kennzeichen").ToString();
							// A Kennzeichen of -1 marks old master data. The flag then blocks Neu
							// and Auslagerung and protects the Wiederholung box. This branch does
							// not clear it; Reset and the accounts search do.
							if (r.GetInt64("Kennzeichen") == -1)
							{
								alterdatensatz = true;
							}
							item.SubItems[chBezeichnung.Index].Text = r.GetString("aKennzeichenBezeichnung");
							item.SubItems[chWert.Index].Text = r.GetString("aWert");
							data.Add(item);
						}
					}
					
					stamm_listView.Items.AddRange((ListViewItem[]) data.ToArray(typeof (ListViewItem)));
					stamm_listView.SortBy();
				}

				// Suche nach Bewegungsdaten
				if ((DatevSchema) cb_Datenart.SelectedItem == DatevSchema.Bewegungsdaten)
				{
					tabControl.SelectedTab = tabPageBewegungsdaten;
					bewegung_listView.Items.Clear();
					// The query adds eStapelkennzeichen=0 unless the closed-periods box is
					// checked, eSplitbuchung=0 unless the split box is checked, and the Von–Bis
					// range from CondBewegung. BewegungsdatenAuslagern builds the same filter.
					using (IDataReaderEx r = user.Datenbankverbindung.getResultReaderEx("SELECT * FROM DatevBewegungsdaten " +
																				   "WHERE bAusgelagert=" + Arch +
																				   " AND eDatenTyp=" + (int) datev.typ +
																				   (abgeschl_Periode == 1 ? " " : " AND (eStapelkennzeichen=0)") +
																				   (splitbuchung == 1 ? " " : " AND (eSplitbuchung=0)") +
																				   CondBewegung()))
					{
						alterdatensatz = false;
						while (r.Read())
						{
							count++;
							alterdatensatz = false;
							ListViewItem item = new ListViewItem(new string[bewegung_listView.Columns.Count]);
							item.Tag = r.GetInt32("DatevBewegungsdatenID");
							// F2 formats with the current culture, and Replace then removes
							// commas. Under a German culture 1234.5 becomes "1234,50" and then
							// "123450". Under a culture with a point as decimal separator it stays
							// "1234.50", because the F format writes no group separators.
							item.SubItems[chBasisWBetrag.Index].Text = r.GetDecimal("fpBasiswaehrungsBetrag").ToString("F2").Replace(",", "");
							item.SubItems[chBelegfeld1.Index].Text = r.GetString("aBelegfeld1");
							item.SubItems[chBelegfeld2.Index].Text = r.GetString("aBelegfeld2");
							item.SubItems[chBUSchl.Index].Text = r.GetInt32("Buchungsschluessel").ToString();
							// The date column is stored as an integer and shown raw here.
							// AddBewegung and UpdateItemBewegung show the date as ddMMyyyy
							// instead.
							item.SubItems[chDatum.Index].Text = r.GetInt32("dateDatum").ToString();
							item.SubItems[chGegenkonto.Index].Text = r.GetInt64("Gegenkonto").ToString();
							item.SubItems[chKonto.Index].Text = r.GetInt64("Konto").ToString();
							item.SubItems[chKost1.Index].Text = r.GetString("KOST1");
							item.SubItems[chKost2.Index].Text = r.GetString("KOST2");
							item.SubItems[chKostmenge.Index].Text = r.GetDecimal("fpKOSTMenge").ToString("F2").Replace(",", "");
							item.SubItems[chKurs.Index].Text = r.GetDecimal("fpWaehrungskurs").ToString("F6").Replace(",", "");
							item.SubItems[chSatzNr.Index].Text = count.ToString();
							item.SubItems[chSkonto.Index].Text = r.GetDecimal("fpSkonto").ToString("F2").Replace(",", "");
							item.SubItems[chSollhabenkennzeichen.Index].Text = r.GetString("sollhabenkennzeichen");
							item.SubItems[chSteuersatz.Index].Text = r.GetDecimal("fpEUSteuersatz").ToString("F2").Replace(",", "");
							item.SubItems[chText.Index].Text = r.GetString("aBuchungstext");
							// The stored sales indicator comes first, then the absolute amount.
							// Under a German culture, fpUmsatz -12.3 gives the indicator followed
							// by "1230".
							item.SubItems[chUmsatz.Index].Text = r.GetString("aUmsatzKennzeichen") + Math.Abs((r.GetDecimal("fpUmsatz"))).ToString("F2").Replace(",", "");
							item.SubItems[chUST.Index].Text = r.GetString("aUStIdentifikationsNr");
							item.SubItems[chWKZ.Index].Text = r.GetString("aWaehrungsKZUmsatz");
							item.SubItems[chWKZBasisW.Index].Text = r.GetString("aWaehrungsKZBasiswaehrung");
							data.Add(item);
						}
					}
					
					bewegung_listView.Items.AddRange((ListViewItem[])data.ToArray(typeof(ListViewItem)));
					bewegung_listView.SortBy();
				}
			}
			catch (ApplicationException exc)
			{
				// Only ApplicationException is handled here; other exceptions go on to the caller.
				ZephirEvents.Notification(exc);
			}
		}

		#endregion

		protected override void MaskenLaden()
		{
			try
			{
				// The flag stays set while the fields are filled. An unset einrichtung date (null,
				// or DateTime(1,1,1)) is replaced: WJ and Von get January 1 of the database
				// server's year, Bis gets the server's current date, and a missing path becomes
				// the current directory.
				isLoading = true;
				// The status box stays hidden until Neu or Auslagerung starts a run.
				gbStatus.Hide();
				// Datumsauswahl auf Belegdatum voreinstellen
				cobDatumAuswahl.SelectedIndex = 0;

				// Kontonummerlänge laden
				cobKontonummern.SelectedItem = (einrichtung.Kontonummern != null) 
												? einrichtung.Kontonummern : Kontonummern.S4P5;
				
				// Beraternummer laden
				tbBeraterNr.Text = einrichtung.Beraternummer.ToString();
				// DFV
				tbDFV.Text = einrichtung.DFVKennzeichen;

				// Wirtschaftsjahr
				dateWJ.ZephirValue = (einrichtung.Datum != null && einrichtung.Datum.Date != new DateTime(1, 1, 1))
												? einrichtung.Datum : new ZephirDate(new DateTime(dbConn.GetDate().Year, 1, 1));

				// Mandantennummer
				tbMandant.Value = einrichtung.Mandantennummer;

				// Versionsnummer
				string Versionsnummer = Convert.ToString(dbConn.getSingleColumn_Raw("Select versionsnummer from dateveinrichtung")[0]);
				// Inserts a dot after the first character of the stored version, so "51" is shown
				// as "5.1". The value comes from the first row of dateveinrichtung.
				tbVersionsnummer.Text = Versionsnummer.Insert(1, ".");

				// Datumvon
				dateVon.ZephirValue = (einrichtung.DatumVon != null && einrichtung.DatumVon.Date != new DateTime(1, 1, 1))
												? einrichtung.DatumVon : new ZephirDate(new DateTime(dbConn.GetDate().Year, 1, 1));

				// Datumbis
				dateBis.ZephirValue = (einrichtung.DatumBis != null && einrichtung.DatumBis.Date != new DateTime(1, 1, 1))
												? einrichtung.DatumBis : new ZephirDate(dbConn.GetDate());

				// DokumentenPfad
				tbPfad.Text = einrichtung.DokumentenPfad ?? Directory.GetCurrentDirectory(); 

				// Reached only when every assignment above succeeded.
				isLoading = false;
			}
			catch (ApplicationException exc)
			{
				ZephirEvents.Notification(exc);
			}
		}

		/// <summary>
		/// Returns false and focuses the Von picker when either end of the period is null. Neu,
		/// Speichern and Auslagerung all call it before doing any work.
		/// </summary>
		private bool TestePeriode()
		{
			bool sender = true;
			// test ob eine Periode angegeben wurde
			if ((dateVon.ZephirValue != null) && (dateBis.ZephirValue != null))
			{
				sender = true;
			}
			else
			{
				ZephirEvents.Notification(Sprachtools.Translate("Bitte stellen Sie den Periodenabschnitt ein"));
				dateVon.Focus();
				sender = false;
			}
			return sender;
		}
		#region Funktionen

		protected override void Neu()
		{
			try
			{
				// Start is refused until the financial accounting setup is done. The exception
				// raised for that ends up in the message box of the catch below.
				FiBuParameter aktPara = FiBuParameter.GetFibuParameter();
				if(aktPara.Eingerichtet == false) throw new ApplicationException(Sprachtools.Translate("Richten Sie bitte die Finanzbuchhaltung unter Rechnungswesen->Einrichtung->Finanzbuchhaltung ein!"));

				// Without a Datenart, datev.GetCount and the dispatch in DoWorkerStarten have no
				// schema to work on.
				if (cb_Datenart.SelectedIndex == -1)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie die Datenart aus"));
					cb_Datenart.Focus();
					return;
				}

				// Set by the debtor/creditor search when old rows with Kennzeichen -1 exist.
				if (alterdatensatz)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Alte Stammdaten können nicht ausgelagert werden. \nBitte lassen Sie die bereits ausgelagerten DATEV-Stammdaten von einem Administrator zurücksetzen \n(Hauptmenü -> Dienste -> DATEV zurücksetzen -> Stammdaten Debitoren Kreditoren)"));
					cb_Datenart.Focus();
					return;
				}

				// Speichern checks the period too. Checking it here also stops before the settings
				// are written.
				if (!TestePeriode())
					return;
				
				// Erst einmal alle Einträge aktuallisieren
				if (Speichern())
				{
					// Counts the existing temporary records of the period just saved. If any exist, the user must
					// confirm before they are deleted for the period.
					int temporal = datev.GetCount((DatevSchema) cb_Datenart.SelectedItem, einrichtung.Datedatumvon, einrichtung.Datedatumbis);

					// Bei temporalen Einträgen diese löschen und neu auslagern
					if ((temporal == 0) || (temporal > 0 && MessageBox.Show(Sprachtools.Translate("Die vorhandenen temporären Daten werden gelöscht im eingestelltem Zeitraum.\nWollen Sie die das Speichern in die Datenbank wirklich neu starten?"),
						Sprachtools.Translate("Speichern starten?"), MessageBoxButtons.OKCancel) == DialogResult.OK))
					{
						// Runs when no temporary records exist or after the user confirms. It uses
						// the period dates of einrichtung that Speichern has just saved, not the
						// pickers directly.
						datev.AuslagerungLöschen((DatevSchema) cb_Datenart.SelectedItem, einrichtung.Datedatumvon, einrichtung.Datedatumbis);
						
						// Statusanzeige anzeigen
						gbStatus.Show();
						
						// Buttons umstellen
						buVerwerfen.Enabled = true;
						// Start stays disabled until WorkerFertig runs UpdateButtons, which
						// re-enables it once the thread has ended.
						buNeu.Enabled = false;
						
						// Prameter initialisieren
						InitVars();
						
						// Ausgelagerte Daten wegputzen
						stamm_listView.Items.Clear();
						bewegung_listView.Items.Clear();
                        
						// The thread only calls WorkerStarten, which passes DoWorkerStarten to the
						// UI thread with Invoke. The collection itself therefore runs on the UI
						// thread while this thread waits.
						worker = new Thread(WorkerStarten);
						worker.Start();
					}
				}
				// Buttons ggf. umstellen
				UpdateButtons();
			}
			catch (Exception exc)
			{
				// Any failure of the start sequence, including the setup check above, is shown
				// here.
				MessageBox.Show(exc.Message,
								Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// A selected movement record wins over a master record. The selection handlers clear the
		/// other field, so normally only one of the two is set.
		/// </summary>
		protected override void Bearbeiten()
		{
			try
			{
				// edit bewegung
				if (bewegung_listView.SelectedItems.Count != 0 && bewegung != null)
				{
					bewegung.QueryEditmode();
					// The record field is passed by ref, so the dialog can replace the object. The
					// list row is updated only when the dialog returns OK.
					using (BewegungsdatenEditFormular bewegungsdatenForm = new BewegungsdatenEditFormular(user, ref bewegung))
					{
						if (bewegungsdatenForm.ShowDialog() == DialogResult.OK)
							UpdateItemBewegung(bewegung);
					}
					bewegung.LeaveEditmode();
				}
					// edit stammdaten
				else if (stamm_listView.SelectedItems.Count != 0 && stamm != null)
				{
					stamm.QueryEditmode();
					using (StammdatenEditFormular stammForm = new StammdatenEditFormular(user, ref stamm))
					{
						if (stammForm.ShowDialog() == DialogResult.OK)
							UpdateItemStamm(stamm);
					}
					stamm.LeaveEditmode();
				}
			}
			catch (Exception exc)
			{
				ZephirEvents.Notification(exc);
			}
		}

		/// <summary>
		/// Printing does nothing in this form.
		/// </summary>
		protected override void Drucken()
		{
		}

		/// <summary>
		/// The question sits inside each condition, so it is asked only for the list that has a
		/// selection and a loaded record. Answering No in the first branch falls through to the
		/// stamm branch, where stamm is null after a movement selection, so nothing happens.
		/// </summary>
		protected override void Löschen()
		{
			try
			{
				// löschen Bewegung
				if (bewegung_listView.SelectedItems.Count != 0 && bewegung != null &&
					MessageBox.Show(Sprachtools.Translate("Wollen Sie den ausgewählten Bewegungsdatensatz wirklich löschen?"),
									Sprachtools.Translate("Löschen?"), MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					bewegung.Delete();
					// The row is removed only when the record reports itself deleted. DeleteItem
					// finds it by the ID kept in the Tag.
					if (bewegung.IsDeleted) bewegung_listView.DeleteItem(bewegung.ID);
				}
					// löschen Stammdaten
				else if (stamm_listView.SelectedItems.Count != 0 && stamm != null &&
						 MessageBox.Show(Sprachtools.Translate("Wollen Sie den ausgewählten Stammdatensatz wirklich löschen?"),
										 Sprachtools.Translate("Löschen?"), MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					stamm.Delete();
					if (stamm.IsDeleted) stamm_listView.DeleteItem(stamm.ID);
				}
			}
			catch (Exception exc)
			{
				ZephirEvents.Notification(exc);
			}
		}

		/// <summary>
		/// Validates the fields in a fixed order and stops at the first failure by throwing an
		/// ApplicationException. The catch shows it and returns false, and einrichtung is neither
		/// changed nor saved. Only when every check passes are the values copied and saved.
		/// </summary>
		protected override bool Speichern()
		{
			if (einrichtung == null)
				return false;
			
			// test ob eine Periode angegeben wurde
			if (!TestePeriode())
				return false;
			
			try
			{
				// Beraternummer
				if (tbBeraterNr.Text == "0")
				{
					// Only the exact text "0" counts as a missing number here.
					throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie die Beraternummer ein"));
				}
				// The limit matches the MaxLength of 7 set on the text box.
				if (tbBeraterNr.Text.Length> 7)
				{
					throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDie Beraternummer ist max. 7-stellig"));
				}
				if(tbMandant.Text.Length> 5)
				{
					throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDie Mandantennummer ist max. 5-stellig"));
				}
				// Zeitabgleich prüfen
				DateTime wJTempBis = dateWJ.ZephirValue.Date;
				// The fiscal year spans from its start to the same day one year later, both ends
				// inclusive. A start of 1 July gives 1 July of the next year as the upper bound,
				// and Von and Bis must both lie in that range.
				DateTime wJBis = wJTempBis.AddYears(1);
				if (dateBis.ZephirValue < dateVon.ZephirValue)
				{
					throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Enddatum ist kleiner als das Anfangsdatum."));
				}
				if(dateVon.ZephirValue < dateWJ.ZephirValue || dateVon.ZephirValue > wJBis)
				{
					throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Anfangssdatum liegt nicht im angegebenen Wirtschaftsjahr."));
				}
				if(dateBis.ZephirValue < dateWJ.ZephirValue || dateBis.ZephirValue > wJBis)
				{
					throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Enddatum liegt nicht im angegebenen Wirtschaftsjahr."));
				}
				// An empty account-length choice cannot be saved, because Kontonummern is cast
				// from the selection below.
				if (cobKontonummern.SelectedIndex < 0)
				{
					throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDie zulässige Kontonummernlänge: 4/5 - 8/9"));
				}
				if(tbMandant.Text == "0")
				{
					// A client number of "0" is replaced by "1" before tbMandant.Value is read
					// below.
					tbMandant.Text = Sprachtools.Translate("1");
				}

				// All values are copied only after every check has passed, and then stored with a
				// single Save call.
				einrichtung.Kontonummern = (Kontonummern)cobKontonummern.SelectedItem;
				einrichtung.Beraternummer = int.Parse(tbBeraterNr.Text);
				einrichtung.DFVKennzeichen = tbDFV.Text;
				einrichtung.Datum = dateWJ.ZephirValue;
				einrichtung.Mandantennummer = tbMandant.Value;
				einrichtung.DatumVon = dateVon.ZephirValue;
				einrichtung.DatumBis = dateBis.ZephirValue;
				einrichtung.DokumentenPfad = tbPfad.Text;
				einrichtung.Save();
				return true;
			}
			catch (ApplicationException exc)
			{
				// The validation message is placed into the general save-error text.
				MessageBox.Show(Sprachtools.Translate("Fehler beim Speicher der Dateveinrichtung aufgetreten.\n{0}", exc.Message));
				return false;
			}
		}

		protected override void Schnelldrucken()
		{
			// nicht implementiert
		}
		
		protected override void Kopieren()
		{
			// nicht implementiert
		}

		/// <summary>
		/// Cancelling is handled by OnToolbarButtonClick through Abbrechen, not here.
		/// </summary>
		protected override void Verwerfen()
		{
			// nicht implementiert
		}

		/// <summary>
		/// Opens the dialog at tb when that folder exists, otherwise at dbtext. Exceptions from the
		/// existence checks are ignored. OK appends a backslash and then collapses doubled ones, so
		/// a chosen root "C:\" becomes "C:\\" and then "C:\" again. Cancel returns tb unchanged, or
		/// "" when tb is null.
		/// </summary>
		private string SetDir(string tb, string dbtext)
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				try
				{
					if (Directory.Exists(tb))
						dialog.SelectedPath = tb;
					else
					{
						if (Directory.Exists(dbtext))
							dialog.SelectedPath = dbtext;
					}
				}
				catch
				{
					// Ok!
				}

				if (dialog.ShowDialog() == DialogResult.OK)
				{
					tb = dialog.SelectedPath + "\\";
				}
				return tb != null ? tb.Replace(@"\\", @"\") : "";
			}
		}

		/// <summary>
		/// Second stage: writes the temporary records of the chosen Datenart into a CSV file. It
		/// runs the same Datenart and old-data checks as Neu, and it needs a successful Speichern
		/// and an existing document folder before a thread starts.
		/// </summary>
		private void Auslagerung()
		{
			if (cb_Datenart.SelectedIndex == -1)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie die Datenart aus"));
				cb_Datenart.Focus();
				return;
			}

			if (alterdatensatz)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Alte Stammdaten können nicht ausgelagert werden. \nBitte lassen Sie die bereits ausgelagerten DATEV-Stammdaten von einem Administrator zurücksetzen \n(Hauptmenü -> Dienste -> DATEV zurücksetzen -> Stammdaten Debitoren Kreditoren)"));
				cb_Datenart.Focus();
				return;
			}

			if (Speichern())
			{
				// Statusanzeige einblenden
				gbStatus.Show();

				// Buttons umschalten
				buVerwerfen.Enabled = true;

				// vars init
				InitVars();

				// testet prüfung des directory
				if (Directory.Exists(einrichtung.DokumentenPfad) == false)
				{
					// Without the folder no thread starts, and the status box shown above stays
					// visible.
					MessageBox.Show(this, "Das Verzeichnis '" + einrichtung.DokumentenPfad + "' existiert nicht,\r" +
										  "bitte überprüfen sie den Verzeichnispfad.", "Fehler", MessageBoxButtons.OK,
									MessageBoxIcon.Stop);
					buSpeichern.Text = Sprachtools.Translate("Datei");
				}
				else
				{
					// Processthread starten
					if ((DatevSchema)cb_Datenart.SelectedItem == DatevSchema.Bewegungsdaten)
					{
						// Both thread methods pass their body to the UI thread through
						// InvokeIfRequired.
						worker = new Thread(BewegungsdatenAuslagern);
					}
					else
					{
						worker = new Thread(StammdatenAuslagern);
					}
					worker.Start();
				}				
			}
			// Buttons ggf. umstellen
			UpdateButtons();
		}

		/// <summary>
		/// Deletes all temporary entries of the chosen Datenart and marks the data as not exported,
		/// then reloads the list. The question defaults to No.
		/// </summary>
		private void Reset()
		{
			if (cb_Datenart.SelectedIndex == -1)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie die Datenart aus"));
				cb_Datenart.Focus();
				return;
			}

			if ((DatevSchema)cb_Datenart.SelectedItem == DatevSchema.StammDebKred)
			{
				// Cleared before the question, so the flag stays cleared even after a No, until
				// the next debtor/creditor search sets it again.
				alterdatensatz = false;
			}

			if (MessageBox.Show(Sprachtools.Translate("Damit werden die gesamten temporären Einträge in der Datenbank gelöscht und die Datensätze als 'nicht ausgelagert' gekennzeichnet! \nSind Sie sicher dass Sie fortfahren möchten?"),
								Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				// SucheBeginnen afterwards shows the state left by the reset.
				datev.Reset((DatevSchema)cb_Datenart.SelectedItem);
				// Suche nach aktuallisierten Daten
				SucheBeginnen();
			}
		}

		/// <summary>
		/// Erneuert die Listenansicht des übergebenen Stammdatensatzes.
		/// </summary>
		/// <param name="stamm">Der zu aktuallisierende Stammdatensatz.</param>
		public void UpdateItemStamm(DatevStammdaten stamm)
		{
			try
			{
				// Finds the row by the record ID kept in the Tag. If no row has that ID, nothing
				// happens.
				ListViewItem item = stamm_listView.FindByTag(stamm.ID);

				if (item != null)
				{
					// unvollständige Subitems auffügen
					while (item.SubItems.Count < stamm_listView.Columns.Count)
						item.SubItems.Add("");

					// Satz-Nr. is recomputed from the row position, so it can differ from the
					// grouped numbering of the debtor/creditor search.
					item.SubItems[chSatzID.Index].Text = (item.Index + 1).ToString();
					item.SubItems[chKZ.Index].Text = stamm.Kennzeichen.ToString();
					item.SubItems[chBezeichnung.Index].Text = stamm.KennzeichenBezeichnung;
					item.SubItems[chWert.Index].Text = stamm.Wert;
				}
			}
			catch (Exception exc)
			{
				ZephirEvents.Notification(exc);
			}
		}

		/// <summary>
		/// Fügt einen <see cref="DatevStammdaten"/>-Datensatz einer <see cref="ListView"/>-Liste hinzu.
		/// </summary>
		/// <param name="stamm">Ein <see cref="DatevStammdaten"/>-Datensatz.</param>
		/// <returns>Ein neuer <see cref="ListViewItem"/> mit allen für die Sammlung benötigten Informationen.</returns>
		public ListViewItem AddStamm(DatevStammdaten stamm)
		{
			// zahl numbers every added row. StammKonten and StammDebitorenKreditoren reset it to
			// 0.
			zahl += 1;
			ListViewItem item = new ListViewItem(new string[stamm_listView.Columns.Count]);
			item.Tag = stamm.ID;
			item.SubItems[chSatzID.Index].Text = zahl.ToString();
			item.SubItems[chKZ.Index].Text = stamm.Kennzeichen.ToString();
			item.SubItems[chBezeichnung.Index].Text = stamm.KennzeichenBezeichnung;
			item.SubItems[chWert.Index].Text = stamm.Wert;
			return item;
		}

		private void AdvanceStamm(IList list)
		{
			// Called with null only to refresh the progress display. Setting Value outside
			// Minimum..Maximum makes ProgressBar throw an ArgumentOutOfRangeException.
			progressBar.Value = geprüft;
			tbGeprüfte.Text = geprüft.ToString();
			if (list != null)
			{
				ListViewItem[] items = new ListViewItem[list.Count];
				for (int i = 0; i < items.Length; i++)
					items[i] = AddStamm(list[i] as DatevStammdaten);
				stamm_listView.Items.AddRange(items);
			}
		}

		/// <summary>
		/// Fügt einen <see cref="DatevStammdaten"/>-Datensatz einer <see cref="ListView"/>-Liste hinzu.
		/// </summary>
		/// <param name="stamm">Ein <see cref="DatevStammdaten"/>-Datensatz.</param>
		/// <returns>Ein neuer <see cref="ListViewItem"/> mit allen für die Sammlung benötigten Informationen.</returns>
		public ListViewItem AddStammDebiKredi(DatevStammdaten stamm)
		{
			// Same grouping as the debtor/creditor branch of SucheBeginnen: only a Kennzeichen 1
			// row advances the number.
			if (stamm.Kennzeichen == 1)
			{
				zahl += 1;
			}
			
			ListViewItem item = new ListViewItem(new string[stamm_listView.Columns.Count]);
			item.Tag = stamm.ID;
			item.SubItems[chSatzID.Index].Text = zahl.ToString();
			item.SubItems[chKZ.Index].Text = stamm.Kennzeichen.ToString();
			item.SubItems[chBezeichnung.Index].Text = stamm.KennzeichenBezeichnung;
			item.SubItems[chWert.Index].Text = stamm.Wert;
			return item;
		}

		private void AdvanceStammDebiKredi(IList list)
		{
			// Same refresh as in AdvanceStamm, but new rows are numbered with AddStammDebiKredi.
			progressBar.Value = geprüft;
			tbGeprüfte.Text = geprüft.ToString();
			if (list != null)
			{
				ListViewItem[] items = new ListViewItem[list.Count];
				for (int i = 0; i < items.Length; i++)
					items[i] = AddStammDebiKredi(list[i] as DatevStammdaten);
				stamm_listView.Items.AddRange(items);
			}
		}

		/// <summary>
		/// Runs on the worker thread, but the whole body is passed to the UI thread through
		/// InvokeIfRequired, and the worker waits there until it ends. The dialogs and list updates
		/// below therefore run on the UI thread.
		/// </summary>
		private void StammdatenAuslagern()
		{
			// The timer stays disabled until the outer finally enables it again, also after an
			// early return.
			TimerThreadManager.DisableTimer();
			InvokeIfRequired
				(
				this,
				new MethodInvoker(delegate
					{
						Cursor = Cursors.WaitCursor;
						tabControl.SelectedTab = tabPageStammdaten;
						int Count;
						try
						{
							int wiederholung = (cbWiederholung.Checked ? 1 : 0);

							// With Wiederholung checked, rows already exported (bAusgelagert=1)
							// are written again.
							Count = int.Parse(dbConn.gettext("SELECT count(*) FROM Datevstammdaten WHERE bAusgelagert="
											 + wiederholung + " AND eDatenTyp=" + (int)(DatevSchema)cb_Datenart.SelectedItem));

							// Sind Datensätze vorhanden ?
							if (Count == 0)
							{
								// The return still runs the finally below, so the completion
								// report appears with the processed count.
								ZephirEvents.Notification(Sprachtools.Translate("Keine DATEV-Datensätze vorhanden!"));
								auslagerungLäuft = false;
								buVerwerfen.Enabled = false;
								buSpeichern.Text = Sprachtools.Translate("Datei");
								UpdateButtons();
								return;
							}

							// Wenn die Kontonummern nicht richtig eingestellt ist
							if (!DatevEinrichtung.KontonummernPrüfen((DatevSchema)cb_Datenart.SelectedItem))
							{
								ZephirEvents.Notification(Sprachtools.Translate("Keine Daten können ausgelagert werden!\nPrüfen Sie bitte die Kontonummernlänge!"));
								auslagerungLäuft = false;
								buVerwerfen.Enabled = false;
								buSpeichern.Text = Sprachtools.Translate("Datei");
								UpdateButtons();
								return;
							}

							auslagerungLäuft = true;

							progressBar.Minimum = 0;
							// One progress step per temporary record counted above.
							progressBar.Maximum = Count;

							if ((DatevSchema)cb_Datenart.SelectedItem == DatevSchema.StammKonten)
							{
								// Temporary stringbuilder
								StringBuilder header = new StringBuilder("");

								// Kopf erstellen                                
								StringBuilder kopf = datev.Header(DatevEinrichtung.GetEinrichtung(), DatevSchema.StammKonten);
								// The file starts with the export header, then the column labels,
								// then one line per record.
								header = header.Append(kopf);
								// Spaltenbeschriftung
								StringBuilder sb = datev.SachkontenKopf();
								header = header.Append(sb);
								// temporary datensätze
								StringBuilder Zeile = new StringBuilder("");

								// Index into MemberArray, which collects the Kennzeichen of every
								// record read. Save_AusgelagertSachkonten receives that array
								// after the file is written.
								int counter = 0;

								// MemberArray
								int[] MemberArray = new int[Count];

								foreach (int stammid in user.Datenbankverbindung.getSingleColumn_Raw("SELECT DatevStammdatenID FROM Datevstammdaten WHERE bAusgelagert=" +
																								   wiederholung + " AND eDatenTyp=" + (int)(DatevSchema)cb_Datenart.SelectedItem))
								{
									// Returning leaves the delegate through the finally, so no
									// file is written and nothing is marked.
									if (shouldStop) return;
									try
									{
										stamm = new DatevStammdaten(stammid);
										Zeile = Zeile.Append(datev.Sachkontendatensatzzeile(stamm));
										// MemberArray füllen
										MemberArray[counter] = Convert.ToInt32(stamm.Kennzeichen);
										counter++;
										geprüft++;
										// Called on the UI thread, so the update is only queued.
										// It runs when messages are next processed, for example in
										// the save dialog's modal loop.
										progressBar.BeginInvoke(new AdvanceDelegate(AdvanceStamm), new object[] { null });
									}
									catch (ApplicationException exc)
									{
										exceptions++;
										// Failed records are counted and reported, and the loop
										// goes on with the next ID.
										BeginInvoke(new FehlerDelegate(AddError), new object[] { stammid, exc });
									}
									catch (Exception exc)
									{
										exceptions++;
										BeginInvoke(new FehlerDelegate(AddError), new object[] { stammid, exc });
									}
								}
								header = header.Append(Zeile);

								SaveFileDialog dialog = new SaveFileDialog();
								try
								{
									dialog.Filter = "CSV Dateien (*.csv)|*.csv";
									dialog.DefaultExt = "csv";
									string sFileName = "EXTF_Sachkontobeschriftungen";
									dialog.FileName = sFileName;
									// Cancelling sets geprüft to 0, so the report shows no
									// exported records and nothing is marked.
									if (dialog.ShowDialog() == DialogResult.OK)
									{
										try
										{
											string fileName = dialog.FileName;
											// The check is case-sensitive, so "a.CSV" becomes
											// "a.CSV.csv".
											if (!fileName.EndsWith(".csv"))
												fileName += ".csv";
											// The file is overwritten and written with the
											// system's default encoding. The records are marked as
											// exported only after the write succeeds.
											using (StreamWriter sw = new StreamWriter(fileName, false, Encoding.Default))
												sw.Write(header.ToString());
											// Datensätze auslagern
											stamm.Save_AusgelagertSachkonten(MemberArray);
										}
										catch (Exception exc)
										{
											// Rethrown with only the original message, after the
											// finally here has disposed the dialog.
											throw new ApplicationException(exc.Message);
										}
									}
									else
										geprüft = 0;
								}
								finally
								{
									if (dialog != null)
										((IDisposable)dialog).Dispose();
								}
							}
							else
							{
								// Temporary stringbuilder
								StringBuilder header = new StringBuilder("");

								// Kopf erstellen                                
								StringBuilder kopf = datev.Header(DatevEinrichtung.GetEinrichtung(), DatevSchema.StammDebKred);
								// Debtor/creditor branch: several rows, ordered by Kennzeichen,
								// make up one CSV line per partner.
								header = header.Append(kopf);
								// Spaltenbeschriftung
								StringBuilder sb = datev.StammdatenKopf();
								header = header.Append(sb);
								// temporary datensätze
								StringBuilder Zeile = new StringBuilder("");

								// Kundeninformationsstring vom Datenarray holen
								string[] memberInformationen = datev.StringArrayNrDatentypen();

								// lastNumber is the last field number written on the current line.
								// memberInformationen, indexed by field number, supplies filler
								// for skipped fields, and an entry of ";" marks an unquoted field.
								// Example: with lastNumber 1 and next Kennzeichen 4, the entries 2
								// and 3 are appended, then the value of 4.
								int lastNumber = 0;
								// One Kennzeichen 165 row exists per partner line, so MemberArray
								// gets one slot per line. Each slot holds that row's value parsed
								// as int.
								int count2 = int.Parse(dbConn.gettext("SELECT count(*) FROM Datevstammdaten WHERE bAusgelagert="
											 + wiederholung + " AND eDatenTyp=" + (int)(DatevSchema)cb_Datenart.SelectedItem + " AND Kennzeichen= 165"));
								int[] MemberArray = new int[count2];
								int mCount = 0;
								
								foreach (int stammid in user.Datenbankverbindung.getSingleColumn_Raw("SELECT DatevStammdatenID FROM Datevstammdaten WHERE bAusgelagert=" +
																									wiederholung + " AND eDatenTyp=" + (int)(DatevSchema)cb_Datenart.SelectedItem))
								{
									if (shouldStop) return;
									try
									{
										stamm = new DatevStammdaten(stammid);
										
										// test ob Beraternummer
										if (stamm.Kennzeichen == 1)
										{
											// Beraternummer finden
											Zeile = Zeile.Append(stamm.Wert + ";");
											// Kennzeichen 1 starts a line with its value unquoted.
											lastNumber = 1;
										}
											// test ob Kommunikationseintrag
										else if (stamm.Kennzeichen == 165)
										{
											// Only the line-ending 165 rows count toward geprüft.
											geprüft++;
											MemberArray[mCount] = Convert.ToInt32(stamm.Wert);
											mCount++;
											// True only when lastNumber is 164. Otherwise every
											// field from lastNumber+1 to 164 is filled first. In
											// both cases the trailing ";" is replaced by CRLF and
											// the line state is cleared.
											if (stamm.Kennzeichen - lastNumber < 2)
											{
												Zeile = Zeile.Remove(Zeile.Length - 1, 1);
												Zeile = Zeile.Append("\r\n");
												lastNumber = 0;
											}
											else
											{
												for (int iloop = lastNumber + 1; iloop < stamm.Kennzeichen; iloop++)
												{
													Zeile = Zeile.Append(memberInformationen[iloop]);
												}
												Zeile = Zeile.Remove(Zeile.Length - 1, 1);
												Zeile = Zeile.Append("\r\n");
												lastNumber = 0;
											}
										}
											// Nummer illegal
										else if (stamm.Kennzeichen - lastNumber < 2)
										{
											if (memberInformationen[stamm.Kennzeichen] == ";")
											{
												Zeile = Zeile.Append(stamm.Wert + ";");
												lastNumber = (int)stamm.Kennzeichen;
											}
											else
											{
												Zeile = Zeile.Append("\"" + stamm.Wert + "\";");
												lastNumber = (int)stamm.Kennzeichen;
											}
										}
											// Nummer legal
										else
										{
											// Auffüllung von Lücken
											for (int iloop = lastNumber + 1; iloop < stamm.Kennzeichen; iloop++)
											{
												Zeile = Zeile.Append(memberInformationen[iloop]);
											}
											// Werte übernehmen
											if (memberInformationen[stamm.Kennzeichen] == ";")
											{
												Zeile = Zeile.Append(stamm.Wert + ";");
												lastNumber = (int)stamm.Kennzeichen;
											}
											else
											{
												Zeile = Zeile.Append("\"" + stamm.Wert + "\";");
												lastNumber = (int)stamm.Kennzeichen;
											}
										}
										// Only a progress refresh: the rows are not added to the
										// list here.
										progressBar.BeginInvoke(new AdvanceDelegate(AdvanceStamm), new object[] { null });

									}
									catch (ApplicationException exc)
									{
										exceptions++;
										BeginInvoke(new FehlerDelegate(AddError), new object[] { stammid, exc });
									}
									catch (Exception exc)
									{
										exceptions++;
										BeginInvoke(new FehlerDelegate(AddError), new object[] { stammid, exc });
									}
								}
								header = header.Append(Zeile);

								SaveFileDialog dialog = new SaveFileDialog();
								try
								{
									dialog.Filter = "CSV Dateien (*.csv)|*.csv";
									dialog.DefaultExt = "csv";
									string sFileName = "EXTF_Stammdaten";
									dialog.FileName = sFileName;
									if (dialog.ShowDialog() == DialogResult.OK)
									{
										try
										{
											// Save_Ausgelagert is called on the last loaded record
											// and gets the 165 values collected above. It runs
											// only after the file was written without error.
											string fileName = dialog.FileName;
											if (!fileName.EndsWith(".csv")) fileName += ".csv";
											using (StreamWriter sw = new StreamWriter(fileName, false, Encoding.Default))
												sw.Write(header.ToString());
											// Datensätze auslagern
											stamm.Save_Ausgelagert(MemberArray);
										}
										catch (Exception exc)
										{
											throw new ApplicationException(exc.Message);
										}
									}
									else
										geprüft = 0;
								}
								finally
								{
									if (dialog != null)
										((IDisposable)dialog).Dispose();
								}
							}

							// A final refresh, then SucheBeginnen reloads the list with the
							// current archive filter.
							progressBar.BeginInvoke(new AdvanceDelegate(AdvanceStamm), new object[] { null });
							// Suche nach aktuallisierten Daten
							SucheBeginnen();
						}
						finally
						{
							// The completion report is queued and shows after this delegate has
							// returned.
							TimerThreadManager.EnableTimer();
							BeginInvoke(new ThreadCompletedDelegate(WorkerFertigAuslagerung));
							Cursor = Cursors.Default;
						}
					})
				);

		}

		/// <summary>
		/// First stage for debtors/creditors. It is called from DoWorkerStarten on the UI thread
		/// and builds the records of every customer that has matching documents inside one
		/// transaction.
		/// </summary>
		private void StammDebitorenKreditoren()
		{
			TimerThreadManager.DisableTimer();
			Cursor = Cursors.WaitCursor;
			auslagerungLäuft = true;

			try
			{
				int wiederholung = (cbWiederholung.Checked ? 1 : 0);
				// With the license and role "20", BuchungBedingung adds, by UNION, customers
				// referenced by bookings. Otherwise the rows are grouped and sorted by customer
				// number.
				bool CheckAbgeschl_Perioden = ((CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.FibuPruefung) > 0) && user.IsInRole("20"));

				// Kunden mit Belegen suchen und ggf. mit Buchungen (KontoSoll und KontoHaben) zusammenführen
				IList datevStammList = dbConn.getSingleColumn_Raw("SELECT kundenID FROM kunden k,einkaufbeleg b WHERE k.kundenID=b.GeschaeftspartnerID AND k.bDatevAusgelagert=" +
					wiederholung + BelegBedingungen() +
					((CheckAbgeschl_Perioden) ? BuchungBedingung(wiederholung) : " GROUP BY kundenID ORDER BY k.Nummer"));

				int Count = datevStammList.Count;

				progressBar.Minimum = 0;
				progressBar.Maximum = Count;

				// Stays false unless the block completes, so the finally rolls back after any
				// exception or after a return on shouldStop.
				bool commit = false;
				
				try
				{					
					if (datevStammList != null && datevStammList.Count > 0)
					{
						// Failures per customer are counted and skipped, so one failing customer
						// does not stop the others or the commit.
						dbConn.BeginTransaction();
						foreach (int kundenId in datevStammList)
						{
							if (shouldStop) return;
							try
							{
								geschäftspartner = Geschäftspartner.CreateGeschäftspartner(kundenId);
								// Sorting puts " " at index 0 before "0" and "9". Both no
								// selection and the blank entry pass " ".
								if (zcbMahnschl_Override.SelectedIndex <= 0)
								{
									datevListe = datev.CreateStammsatzDK(geschäftspartner, " ");
								}
								else
								{
									datevListe = datev.CreateStammsatzDK(geschäftspartner, zcbMahnschl_Override.SelectedItem.ToString());
								}
								// The first post adds the built rows; the null post after
								// geprüft++ only refreshes the count.
								progressBar.BeginInvoke(new AdvanceDelegate(AdvanceStammDebiKredi), new object[] { datevListe });
							}
							catch (Exception exc)
							{
								exceptions++;
								BeginInvoke(new FehlerDelegate(AddError), new object[] { kundenId, exc });
							};
							// Failed customers count as processed too.
							geprüft++;
							progressBar.BeginInvoke(new AdvanceDelegate(AdvanceStammDebiKredi), new object[] { null });
						}
						dbConn.Commit();
						// Resets the numbering so the next run starts at 1.
						zahl = 0;
						
					}
					commit = true;
				}
				finally
				{
					if (!commit)
					{
						this.dbConn.Rollback();
					}
				}
			}
			finally
			{
				TimerThreadManager.EnableTimer();
				// Queues WorkerFertig, which shows the report and restores the buttons.
				BeginInvoke(new ThreadCompletedDelegate(WorkerFertig));
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// First stage for account captions: ledger accounts first, then customers with matching
		/// documents, all inside one transaction that is rolled back unless both loops complete.
		/// </summary>
		private void StammKonten()
		{
			TimerThreadManager.DisableTimer();
			Cursor = Cursors.WaitCursor;
			auslagerungLäuft = true;
			int wiederholung = (cbWiederholung.Checked ? 1 : 0);
			bool commit = false;
			
			try
			{
				// Counts ledger accounts of the configured chart of accounts with a number above
				// 0. The customers are added below so the bar covers both loops.
				int Count = int.Parse(dbConn.gettext("SELECT count(*) FROM sachkonto sk WHERE sk.nummer>0 AND sk.skrnummer=" +
						 FiBuParameter.GetFibuParameter().SKR.ID + " AND bDatevAusgelagert=" + wiederholung + " ORDER BY sk.Nummer"));
				IList kundenIDList = user.Datenbankverbindung.getSingleColumn_Raw("SELECT kundenID FROM kunden k,einkaufbeleg b WHERE k.kundenID=b.GeschaeftspartnerID AND k.bDatevAusgelagert=" +
					wiederholung + BelegBedingungen() + " GROUP BY kundenID ORDER BY k.Nummer");
				Count += kundenIDList.Count;
				progressBar.Minimum = 0;
				progressBar.Maximum = Count;
				
				// begin mass insert
				this.dbConn.BeginTransaction();

				foreach (int kontoID in user.Datenbankverbindung.getSingleColumn_Raw("SELECT sachkontoID FROM sachkonto WHERE nummer>0 AND skrnummer=" + 
					FiBuParameter.GetFibuParameter().SKR.ID + " AND bDatevAusgelagert =" + wiederholung + " ORDER BY Nummer"))
				{
					// Returning here skips the commit, and the finally rolls back.
					if (shouldStop) return;
					try
					{
						konto = KontoFactory.CreateKonto(kontoID, KontoArt.Sachkonto);
						// The third argument tells the builder which kind of account this is.
						datevListe = datev.CreateStammsatzKonten(konto.KontoNr, konto.Bezeichnung, "Sachkonto");
						progressBar.BeginInvoke(new AdvanceDelegate(AdvanceStamm), new object[] { datevListe });
					}
					catch (Exception exc)
					{
						exceptions++;
						BeginInvoke(new FehlerDelegate(AddError), new object[] { kontoID, exc });
					};
					geprüft++;
					progressBar.BeginInvoke(new AdvanceDelegate(AdvanceStamm), new object[] { null });
				}
				zahl = 0;
				foreach (int kundenId in kundenIDList)
				{
					if (shouldStop) return;
					try
					{
						geschäftspartner = Geschäftspartner.CreateGeschäftspartner(kundenId);
						datevListe = datev.CreateStammsatzKonten(geschäftspartner.Nummer, geschäftspartner.FirmBez1, "Personenkonto");
						progressBar.BeginInvoke(new AdvanceDelegate(AdvanceStamm), new object[] { datevListe });
					}
					catch (Exception exc)
					{
						exceptions++;
						BeginInvoke(new FehlerDelegate(AddError), new object[] { kundenId, exc });
					};
					geprüft++;
					progressBar.BeginInvoke(new AdvanceDelegate(AdvanceStamm), new object[] { null });
				}
				// Reached only after both loops, whether or not single items failed.
				this.dbConn.Commit();
				commit = true;
			}
			finally
			{
				if (!commit)
				{
					this.dbConn.Rollback();
				}
				BeginInvoke(new ThreadCompletedDelegate(WorkerFertig));
				TimerThreadManager.EnableTimer();
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Fügt einen <see cref="DatevBewegungsdaten"/>-Datensatz einer <see cref="ListView"/>-Liste hinzu.
		/// </summary>
		/// <param name="bewegung">Ein <see cref="DatevBewegungsdaten"/>-Datensatz.</param>
		/// <returns>Ein neuer <see cref="ListViewItem"/> mit allen für die Sammlung benötigten Informationen.</returns>
		public ListViewItem AddBewegung(DatevBewegungsdaten bewegung)
		{
			// Builds one list row from a movement record. On an ApplicationException it shows the
			// error and returns null.
			try
			{
				ListViewItem item = new ListViewItem(new string[bewegung_listView.Columns.Count]);
				item.Tag = bewegung.ID;

				item.SubItems[chBasisWBetrag.Index].Text = bewegung.Basiswährungsbetrag.ToString("F2").Replace(",", "");
				item.SubItems[chBelegfeld1.Index].Text = bewegung.Belegfeld1;
				item.SubItems[chBelegfeld2.Index].Text = bewegung.Belegfeld2;
				item.SubItems[chBUSchl.Index].Text = bewegung.Buchungsschlüssel.ToString();
				// The date is written day, month, four-digit year, so the 5th of March shows as
				// 0503 followed by the year.
				item.SubItems[chDatum.Index].Text = bewegung.Datum.Date.ToString("ddMMyyyy");
				item.SubItems[chGegenkonto.Index].Text = bewegung.Gegenkonto.ToString();
				item.SubItems[chKonto.Index].Text = bewegung.Konto.ToString();
				item.SubItems[chKost1.Index].Text = bewegung.KOST1;
				item.SubItems[chKost2.Index].Text = bewegung.KOST2;
				item.SubItems[chKostmenge.Index].Text = bewegung.KOSTMenge.ToString("F2").Replace(",", "");
				item.SubItems[chKurs.Index].Text = bewegung.Währungskurs.ToString("F6").Replace(",", "");
				// Items.Count does not change while AdvanceBewegung builds its batch, so all rows
				// of one list get the same Satz-Nr.
				item.SubItems[chSatzNr.Index].Text = (bewegung_listView.Items.Count + 1).ToString();
				item.SubItems[chSkonto.Index].Text = bewegung.Skonto.ToString("F2").Replace(",", "");
				item.SubItems[chSollhabenkennzeichen.Index].Text = bewegung.Sollhabenkennzeichen;
				item.SubItems[chSteuersatz.Index].Text = bewegung.EuSteuersatz.ToString("F2").Replace(",", "");
				item.SubItems[chText.Index].Text = bewegung.Buchungstext;
				// Indicator first, then the absolute amount without commas, as in SucheBeginnen.
				item.SubItems[chUmsatz.Index].Text = bewegung.Umsatzkennzeichen + Math.Abs(bewegung.Umsatz).ToString("F2").Replace(",", "");
				item.SubItems[chUST.Index].Text = bewegung.UStIDNummer;
				item.SubItems[chWKZ.Index].Text = bewegung.WährungsKZUmsatz;
				item.SubItems[chWKZBasisW.Index].Text = bewegung.WährungsKZBasiswährung;

				return item;
			}
			catch (ApplicationException exc)
			{
				ZephirEvents.Notification(exc);
				return null;
			}
		}

		/// <summary>
		/// Updatet die Listviewansicht für angegebenen <see cref="DatevBewegungsdaten"/>-Datensatz.
		/// </summary>
		/// <param name="bewegung">Ein <see cref="DatevBewegungsdaten"/>-Datensatz.</param>
		public void UpdateItemBewegung(DatevBewegungsdaten bewegung)
		{
			try
			{
				// Same column formatting as AddBewegung, applied to the existing row with that ID.
				ListViewItem item = bewegung_listView.FindByTag(bewegung.ID);

				if (item != null)
				{
					// unvollständige Subitems auffügen
					while (item.SubItems.Count < bewegung_listView.Columns.Count)
						item.SubItems.Add("");

					item.SubItems[chBasisWBetrag.Index].Text = bewegung.Basiswährungsbetrag.ToString("F2").Replace(",", "");
					item.SubItems[chBelegfeld1.Index].Text = bewegung.Belegfeld1;
					item.SubItems[chBelegfeld2.Index].Text = bewegung.Belegfeld2;
					item.SubItems[chBUSchl.Index].Text = bewegung.Buchungsschlüssel.ToString();
					item.SubItems[chDatum.Index].Text = bewegung.Datum.Date.ToString("ddMMyyyy");
					item.SubItems[chGegenkonto.Index].Text = bewegung.Gegenkonto.ToString();
					item.SubItems[chKonto.Index].Text = bewegung.Konto.ToString();
					item.SubItems[chKost1.Index].Text = bewegung.KOST1;
					item.SubItems[chKost2.Index].Text = bewegung.KOST2;
					item.SubItems[chKostmenge.Index].Text = bewegung.KOSTMenge.ToString("F2").Replace(",", "");
					item.SubItems[chKurs.Index].Text = bewegung.Währungskurs.ToString("F6").Replace(",", "");
					// Satz-Nr. follows the row position here.
					item.SubItems[chSatzNr.Index].Text = (item.Index + 1).ToString();
					item.SubItems[chSkonto.Index].Text = bewegung.Skonto.ToString("F2").Replace(",", "");
					item.SubItems[chSollhabenkennzeichen.Index].Text = bewegung.Sollhabenkennzeichen;
					item.SubItems[chSteuersatz.Index].Text = bewegung.EuSteuersatz.ToString("F2").Replace(",", "");
					item.SubItems[chText.Index].Text = bewegung.Buchungstext;
					item.SubItems[chUmsatz.Index].Text = bewegung.Umsatzkennzeichen + Math.Abs(bewegung.Umsatz).ToString("F2").Replace(",", "");
					item.SubItems[chUST.Index].Text = bewegung.UStIDNummer;
					item.SubItems[chWKZ.Index].Text = bewegung.WährungsKZUmsatz;
					item.SubItems[chWKZBasisW.Index].Text = bewegung.WährungsKZBasiswährung;
				}
			}
			catch (Exception exc)
			{
				ZephirEvents.Notification(exc);
			}
		}

		/// <summary>
		/// Adds split rows one at a time and advances geprüft per row. That is why AlleBuchungen
		/// adds the split count to the maximum.
		/// </summary>
		private void AdvanceSplitBewegung(IList list)
		{
			if (list != null)
			{
				for (int i = 0; i < list.Count; i++)
				{
					geprüft++;
					progressBar.Value = geprüft;
					tbGeprüfte.Text = geprüft.ToString();
					bewegung_listView.Items.AddRange(new ListViewItem[] { AddBewegung(list[i] as DatevBewegungsdaten) });
				}
			}
		}

		/// <summary>
		/// A null list sets the bar to full; a list sets it to the current geprüft.
		/// </summary>
		private void AdvanceBewegung(IList list)
		{
			if (list != null)
				progressBar.Value = geprüft;
			else progressBar.Value = progressBar.Maximum;
			tbGeprüfte.Text = geprüft.ToString();
			if (list != null)
			{
				ListViewItem[] items = new ListViewItem[list.Count];
				for (int i = 0; i < items.Length; i++)
					items[i] = AddBewegung(list[i] as DatevBewegungsdaten);
				bewegung_listView.Items.AddRange(items);
			}
		}

		/// <summary>
		/// Both ends are inclusive and compared as date-only values.
		/// </summary>
		private string CondBelegDatum()
		{
			string cond = " AND dateAusgang BETWEEN '{0}' AND '{1}'";
			string sqlVon = DB_Connection.DateTimeToDBString(dateVon.ZephirValue.Date);
			string sqlBis = DB_Connection.DateTimeToDBString(dateBis.ZephirValue.Date);
			return String.Format(cond, sqlVon, sqlBis);
		}

		private string CondBuchung()
		{
			// Document-date mode filters on dateBelegdatum with the picker dates, both ends
			// inclusive.
			if(cobDatumAuswahl.SelectedIndex == 0)
			{
				string cond = " AND dateBelegdatum BETWEEN '{0}' AND '{1}'";
				string sqlVon = DB_Connection.DateTimeToDBString(dateVon.ZephirValue.Date);
				string sqlBis = DB_Connection.DateTimeToDBString(dateBis.ZephirValue.Date);

				return String.Format(cond, sqlVon, sqlBis);
			}
			else
			{
				DateTime von = dateVon.ZephirValue.Date;
				DateTime bis = dateBis.ZephirValue.Date;

				// In "Buchungsdatum" mode the filter uses the period table, comparing year and
				// month together. For example, 15.03 to 20.05 selects months 3 to 5, including the
				// whole of March and May, and 15.07 to 20.01 the months across the year change.
				return String.Format(" AND bp.Jahr*100+bp.Monat BETWEEN {0} AND {1}", von.Year * 100 + von.Month, bis.Year * 100 + bis.Month);
			}
		}

		/// <summary>
		/// Compares the integer dateDatum column with the integer forms of Von and Bis, inclusive.
		/// The values are written inside quotes.
		/// </summary>
		private string CondBewegung()
		{
			int sqlVon = ZephirDate.ZephirDateToInt(dateVon.ZephirValue);
			int sqlBis = ZephirDate.ZephirDateToInt(dateBis.ZephirValue);
			return String.Format(" AND dateDatum BETWEEN '{0}' AND '{1}'", sqlVon, sqlBis);
		}

		/// <summary>
		/// First stage for bookings. One SQL fragment serves both the count and the ID list, so
		/// they use the same filters. Split bookings are handled afterwards when the split box is
		/// checked.
		/// </summary>
		private void AlleBuchungen(bool AlleStapelkennzeichen)
		{
			TimerThreadManager.DisableTimer();
			Cursor = Cursors.WaitCursor;
			bool splitbuchung = (cbSplitbuchungen.Checked ? 1 : 0) == 1;
			try
			{
				// Paired with EndUpdate in the finally so the list is redrawn even after an
				// exception.
				bewegung_listView.BeginUpdate();
				auslagerungLäuft = true;
				int wiederholung = (cbWiederholung.Checked ? 1 : 0);              
				
			   // SQL's dienen zur Erstellung der Bewegungsdaten, die zum Auslagern geeignet sind
				string SQL = " FROM buchung b LEFT JOIN steuerschluessel ss ON b.SteuerschluesselID1=ss.SteuerschluesselID " +
				" LEFT JOIN buchungsvorgang bv ON bv.buchungID= b.buchungID "+
				" LEFT JOIN buchungsperiode bp ON b.PeriodeID=bp.PeriodeID " +
   	        	" WHERE b.bDatevAusgelagert=" + wiederholung +
				" AND fpBetrag<>0" +
				(AlleStapelkennzeichen ? " " : " AND (b.eStapelkennzeichen=0)") +
				" AND bv.gegenkonto <> 0" +
				" AND bDatevAktiv=1" +
				CondBuchung() + " ORDER BY ";                
 
                // Sorts by document date or by period month, following the selected mode.
                SQL = SQL + ((cobDatumAuswahl.SelectedIndex == 0) ? "dateBelegDatum" : "bp.Monat");				

				// DISTINCT is needed because the join with buchungsvorgang gives one row per
				// booking line.
				int Count = int.Parse(user.Datenbankverbindung.gettext("SELECT COUNT(DISTINCT b.buchungid)" + SQL));
				
				int splitbuchungsAnzahl = 0;
				progressBar.Minimum = 0;
				if (splitbuchung)
				{
					// Counts booking lines without an offsetting account and with a non-zero debit
					// or credit. The split loop below walks distinct booking IDs instead.
					splitbuchungsAnzahl = int.Parse(user.Datenbankverbindung.gettext("SELECT COUNT(*) FROM buchung, buchungsvorgang " +
					"LEFT JOIN buchungsperiode bp ON buchung.PeriodeID=bp.PeriodeID " +
				" WHERE buchungsvorgang.gegenkonto= 0" +
				" AND buchung.buchungid = buchungsvorgang.buchungid" +
				" AND (buchungsvorgang.fpUmsatzSoll<>0 OR buchungsvorgang.fpUmsatzhaben<>0) " +
				" AND buchungsvorgang.bDatevAusgelagert= " + wiederholung +
				(AlleStapelkennzeichen ? " " : " AND (buchung.eStapelkennzeichen=0)") +
				" AND buchung.bDatevAktiv=1 " +
				CondBuchung()));

					progressBar.Maximum = Count + splitbuchungsAnzahl;
				}
				else
					progressBar.Maximum = Count;
				
				foreach (int buchungid in user.Datenbankverbindung.getSingleColumn_Raw("SELECT DISTINCT b.BuchungID " + SQL))
				{
					if (shouldStop) return;
					try
					{
						Standardbuchung buchung = new Standardbuchung(User.Current, buchungid);
						// Sets datev.geprüft to the number of records it produced, which is read
						// below.
						datevListe = datev.CreateBewegung(buchung);
                        progressBar.BeginInvoke(new AdvanceDelegate(AdvanceBewegung), new object[] { datevListe });
						// Because this loop runs on the UI thread, DoEvents lets the queued
						// progress updates run during the loop.
						Application.DoEvents();
					}
					catch (Exception exc)
					{
						exceptions++;
						BeginInvoke(new FehlerDelegate(AddError), new object[] { buchungid, exc });
					};
					// A booking that gives several records grows the bar by that full number.
					// Example: Maximum 10 and one booking with 3 records give Maximum 13 and
					// geprüft +3.
					geprüft += datev.geprüft;
					if (datev.geprüft > 1)
						progressBar.Maximum = progressBar.Maximum + datev.geprüft;
					// Reset so the next read covers only the next booking.
					datev.geprüft = 0;
					progressBar.BeginInvoke(new AdvanceDelegate(AdvanceBewegung), new object[] {null});
				}

				if (splitbuchung)
				{
					foreach (
					int buchungsvorgangid in
						user.Datenbankverbindung.getSingleColumn_Raw(
							"SELECT DISTINCT buchung.buchungid FROM buchung, buchungsvorgang buchungsvorgang " +
							"LEFT JOIN buchungsperiode bp ON buchung.PeriodeID=bp.PeriodeID " +
							" WHERE buchungsvorgang.gegenkonto= 0" +
							" AND buchung.buchungid = buchungsvorgang.buchungid" +
							" AND (buchungsvorgang.fpUmsatzSoll<>0 OR buchungsvorgang.fpUmsatzhaben<>0)" +
							" AND buchungsvorgang.bDatevAusgelagert= " + wiederholung +
							(AlleStapelkennzeichen ? " " : " AND (buchung.eStapelkennzeichen=0)") +
							" AND buchung.bDatevAktiv=1 " +
							CondBuchung()))
					{
						if (shouldStop) return;
						try
						{
							// Each booking ID with split lines is loaded again as a whole booking.
							Standardbuchung buchungsvorgang = new Standardbuchung(User.Current, buchungsvorgangid);

							datevSplitbuchungListe = datev.CreateSplitbuchung(buchungsvorgang);
							progressBar.BeginInvoke(new AdvanceDelegate(AdvanceSplitBewegung), new object[] {datevSplitbuchungListe});
							Application.DoEvents();
						}
						catch (Exception exc)
						{
							exceptions++;
							BeginInvoke(new FehlerDelegate(AddError), new object[] {buchungsvorgangid, exc});
						}
	
						progressBar.BeginInvoke(new AdvanceDelegate(AdvanceSplitBewegung), new object[] {null});
					}
				}
                // Fills the bar once the loops end without a stop.
                progressBar.Value = progressBar.Maximum;
			}
			finally
			{
				// The report is queued, and the timer and list drawing are restored.
				BeginInvoke(new ThreadCompletedDelegate(WorkerFertig));
				TimerThreadManager.EnableTimer();
				bewegung_listView.EndUpdate();
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Returns a UNION branch that adds customers whose number is a debit or credit account of
		/// a booking without a source document, within the CondBuchung range.
		/// </summary>
		private string BuchungBedingung(int wiederholung)
		{
			string sSQL;
			sSQL = " UNION SELECT kundenID FROM kunden k,buchung b WHERE (k.Nummer=b.KontoSoll OR k.Nummer = b.KontoHaben)" +
				   "AND k.bDatevAusgelagert= " + wiederholung + " AND b.UrbelegID IS NULL" + CondBuchung();
			return sSQL;
		}

		/// <summary>
		/// Chooses the document types by the interface setting. The last branch combines the four
		/// codes of the two branches above. Every branch ends with the CondBelegDatum range.
		/// </summary>
		private string BelegBedingungen()
		{
			string sSQL;
			if (FiBuParameter.GetFibuParameter().DatevSchnittstelle == DatevSchnittstelle.Ausgangsbelege)
			{
					// Verkaufsrechnung, Kasse (Ausgang)
					sSQL = String.Format(" AND BelegTyp IN ({0},{1}){2}", 536870917, 7, CondBelegDatum());
			}
			else if (FiBuParameter.GetFibuParameter().DatevSchnittstelle == DatevSchnittstelle.Eingangsbelege)
			{
					// Einkaufsrechnung, Kasse (Eingang)
					sSQL = String.Format(" AND BelegTyp IN ({0},{1}){2}", 1610612741, 1073741831, CondBelegDatum());
			}
			else // all besides buchungen
			{
				sSQL = String.Format(" AND BelegTyp IN ({0},{1},{2},{3}){4}", 536870917,
					1610612741,
					7,
					1073741831, CondBelegDatum());
			}
			return sSQL;
		}
		
		/// <summary>
		/// First stage for documents: posted documents with a non-zero total, in the date range.
		/// The count and the ID list use the same filter.
		/// </summary>
		private void AlleBelege(DatevSchnittstelle schnittstelle)
		{
			TimerThreadManager.DisableTimer();
			Cursor = Cursors.WaitCursor;
			try
			{
				bewegung_listView.BeginUpdate();
				auslagerungLäuft = true;
				int wiederholung = (cbWiederholung.Checked ? 1 : 0);
				string sSQL = BelegBedingungen();

				int Count = int.Parse(user.Datenbankverbindung.gettext("SELECT COUNT(*) FROM einkaufbeleg WHERE bDatevAusgelagert=" + wiederholung +
				 " AND bGebucht=1 AND fpGesamtWert<>0" + sSQL + " ORDER BY DateAusgang"));
				progressBar.Minimum = 0;
				progressBar.Maximum = Count;

				foreach (int belegid in user.Datenbankverbindung.getSingleColumn_Raw("SELECT belegID  FROM einkaufbeleg WHERE bDatevAusgelagert="
					+ wiederholung + " AND bGebucht=1 AND fpGesamtWert<>0" + sSQL + " ORDER BY DateAusgang"))
				{
					if (shouldStop) return;
					try
					{
						IBeleg beleg = Belege.BelegLaden(belegid);

						// Counted before CreateBewegung, so a document that then fails still
						// counts.
						if (beleg.IsFremdwährung) // Statistik für Statusanzeige +1
							inFremdwährung++;
                        
						// datev.geprüft is read and reset below, as in AlleBuchungen.
						datevListe = datev.CreateBewegung(beleg);
						progressBar.BeginInvoke(new AdvanceDelegate(AdvanceBewegung), new object[] { datevListe });
						Application.DoEvents();
					}
					catch (Exception exc)
					{
						exceptions++;
						BeginInvoke(new FehlerDelegate(AddError), new object[] { belegid, exc });
					};
					geprüft += datev.geprüft;
					if (datev.geprüft > 1)
						progressBar.Maximum = progressBar.Maximum + datev.geprüft;
					datev.geprüft = 0;
					progressBar.BeginInvoke(new AdvanceDelegate(AdvanceBewegung), new object[] { null });
				}
				progressBar.Value = progressBar.Maximum;
			}
			finally
			{
				BeginInvoke(new ThreadCompletedDelegate(WorkerFertig));
				TimerThreadManager.EnableTimer();
				bewegung_listView.EndUpdate();
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Second stage for movements. The body runs on the UI thread through InvokeIfRequired. It
		/// writes the CSV from the temporary records and marks their source documents, bookings or
		/// booking lines as exported.
		/// </summary>
		private void BewegungsdatenAuslagern()
		{
			TimerThreadManager.DisableTimer();

			InvokeIfRequired
				(
				this,
				new MethodInvoker(delegate
					{
						Cursor = Cursors.WaitCursor;
						tabControl.SelectedTab = tabPageBewegungsdaten;
						try
						{
							int wiederholung = (cbWiederholung.Checked ? 1 : 0);
							// This local reads the checkbox directly and is separate from the
							// static field of the same name.
							int alleStapel = (cbAbgeschl_Perioden.Checked ? 1 : 0);
							int splitbuchung = (cbSplitbuchungen.Checked ? 1 : 0);
							int Count = 0;

							// Uses the same filter as the ID query below and as SucheBeginnen. The
							// arrays are sized by this count.
							Count = int.Parse(dbConn.gettext("SELECT COUNT(*) FROM datevbewegungsdaten WHERE bAusgelagert="
							  + wiederholung + " AND eDatenTyp=" +
							  (int)(DatevSchema)cb_Datenart.SelectedItem +
							  CondBewegung() + (alleStapel == 1 ? " " : " AND (eStapelkennzeichen=0)") + (splitbuchung == 1 ? " " : " AND (eSplitbuchung=0)")));

							// Column 0 holds the source ID and column 1 its kind: 0 document, 1
							// booking without a booking line, 2 booking line. The checks run in
							// that order, so a record with both a document and a booking line ends
							// up as kind 2.
							int[,] MemberBewegungsdatenID = new int[Count, 2];
							// Holds the temporary record IDs, in file order.
							int[] SatzNummer = new int[Count];
							int MemberIndex = 0;

							// Sind Datensätze vorhanden ?
							if (Count == 0)
							{
								ZephirEvents.Notification(Sprachtools.Translate("Keine DATEV-Datensätze vorhanden!"));
								auslagerungLäuft = false;
								buVerwerfen.Enabled = false;
								buSpeichern.Text = Sprachtools.Translate("Datei");
								UpdateButtons();
								return;
							}

							// Wenn die Kontonummern nicht richtig eingestellt sind
							if (!DatevEinrichtung.KontonummernPrüfen((DatevSchema)cb_Datenart.SelectedItem))
							{
								ZephirEvents.Notification(Sprachtools.Translate("Keine Daten können ausgelagert werden!\nPrüfen Sie bitte die Kontonummernlänge!"));
								auslagerungLäuft = false;
								buVerwerfen.Enabled = false;
								buSpeichern.Text = Sprachtools.Translate("Datei");
								UpdateButtons();
								return;
							}
							
							// Set only once both checks passed.
							auslagerungLäuft = true;
							progressBar.Minimum = 0;
							progressBar.Maximum = Count;
							// Temporary stringbuilder
							StringBuilder header = new StringBuilder("");

							// Kopf erstellen                                
							StringBuilder kopf = datev.Header(DatevEinrichtung.GetEinrichtung(), DatevSchema.Bewegungsdaten);
							header = header.Append(kopf);
							// Spaltenbeschriftung
							StringBuilder sb = datev.BuchungsStapelKopf();
							header = header.Append(sb);
							// temporary datensätze
							StringBuilder Zeile = new StringBuilder("");

							foreach (int stammid in user.Datenbankverbindung.getSingleColumn_Raw("SELECT DatevBewegungsdatenID FROM datevbewegungsdaten WHERE bAusgelagert="
							  + wiederholung + " AND eDatenTyp=" +
							  (int)(DatevSchema)cb_Datenart.SelectedItem +
							  CondBewegung() + (alleStapel == 1 ? " " : " AND (eStapelkennzeichen=0)") + (splitbuchung == 1 ? " " : " AND (eSplitbuchung=0)")))
							{
								if (shouldStop) return;
								try
								{
									bewegung = new DatevBewegungsdaten(stammid);

									// MemberArray füllen                                        
									SatzNummer[MemberIndex] = stammid;
									// Lines are appended in the order the IDs are returned.
									Zeile = Zeile.Append(datev.BuchungsStapeldatensatzzeile(bewegung));
									if (bewegung.BelegID != 0)
									{
										MemberBewegungsdatenID[MemberIndex, 1] = 0;
										MemberBewegungsdatenID[MemberIndex, 0] = bewegung.BelegID;
									}
									if (bewegung.BuchungID != 0 && bewegung.BuchungVorgangID == 0)
									{
										MemberBewegungsdatenID[MemberIndex, 1] = 1;
										MemberBewegungsdatenID[MemberIndex, 0] = bewegung.BuchungID;
									}
									if (bewegung.BuchungVorgangID != 0)
									{
										MemberBewegungsdatenID[MemberIndex, 1] = 2;
										MemberBewegungsdatenID[MemberIndex, 0] = bewegung.BuchungVorgangID;
									}
									MemberIndex++;
									geprüft++;
									// Only a progress refresh; AdvanceStamm is given no rows.
									progressBar.BeginInvoke(new AdvanceDelegate(AdvanceStamm), new object[] { null });
								}
								catch (ApplicationException exc)
								{
									exceptions++;
									BeginInvoke(new FehlerDelegate(AddError), new object[] { stammid, exc });
								}
								catch (Exception exc)
								{
									exceptions++;
									BeginInvoke(new FehlerDelegate(AddError), new object[] { stammid, exc });
								}
							}
							header = header.Append(Zeile);                          
							SaveFileDialog dialog = new SaveFileDialog();
							try
							{
								dialog.Filter = "CSV Dateien (*.csv)|*.csv";
								dialog.DefaultExt = "csv";
								// Default file name; ".csv" is appended below when missing.
								string sFileName = "EXTF_Buchungen";
								dialog.FileName = sFileName;
								if (dialog.ShowDialog() == DialogResult.OK)
								{
									try
									{
										// Save_Ausgelagert, called on the last loaded record, gets
										// the sources and record IDs, and runs only after the
										// write succeeded.
										string fileName = dialog.FileName;
										if (!fileName.EndsWith(".csv"))
											fileName += ".csv";
										using (StreamWriter sw = new StreamWriter(fileName, false, Encoding.Default))
											sw.Write(header.ToString());
										// Datensätze auslagern
										bewegung.Save_Ausgelagert(MemberBewegungsdatenID, SatzNummer);
									}
									catch (Exception exc)
									{
										throw new ApplicationException(exc.Message);
									}
								}
								else
									geprüft = 0;
							}
							finally
							{
								if (dialog != null)
									((IDisposable) dialog).Dispose();
							}

							// Reloads the list to show the state after marking.
							SucheBeginnen();
						}
						finally
						{
							// Queues the export report, which also switches to the error tab when
							// errors were logged.
							BeginInvoke(new ThreadCompletedDelegate(WorkerFertigAuslagerung));
							TimerThreadManager.EnableTimer();
							Cursor = Cursors.Default;
						}
					})
				);
		}

		/// <summary>
		/// Resets the counters, the stop flag and the display before each run, so a previous cancel
		/// does not stop the new run.
		/// </summary>
		private void InitVars()
		{
			exceptions = 0;
			shouldStop = false;
			geprüft = 0;
			inFremdwährung = 0;
			progressBar.Value = geprüft;
			tbGeprüfte.Text = "";
			tbFehler.Text = "";
			tbGesamt.Text = "";
		}

		/// <summary>
		/// Runs on the UI thread through WorkerStarten. It chooses the collector by Datenart, and
		/// for movements by the DATEV interface setting.
		/// </summary>
		private void DoWorkerStarten()
	  {
			// Einrichtung
			FiBuParameter fiBuParameter = FiBuParameter.GetFibuParameter();
			// auslagern von Bewegungsdaten
      if ((DatevSchema) cb_Datenart.SelectedItem == DatevSchema.Bewegungsdaten)
      {
        // WorkerFertig is called directly here, so the buttons and report are restored without a
        // collector.
        if (fiBuParameter.DatevSchnittstelle == DatevSchnittstelle.keineAuslagerung)
        {
          ZephirEvents.Notification(Sprachtools.Translate("Keine DATEV-Auslagerung der Bewegungsdaten aktiviert!"));
          WorkerFertig();
        }//alle buchungen per skript
				else if (fiBuParameter.DatevSchnittstelle == DatevSchnittstelle.alleBuchungen)
        {
          // Uses the static flag kept in step with the closed-periods checkbox.
          AlleBuchungen(alleStapel);
        }
        else
        {
          AlleBelege(fiBuParameter.DatevSchnittstelle);
        }
      }
        // auslagern von Debitoren und Kreditorenkennzeichen
        else if ((DatevSchema) cb_Datenart.SelectedItem ==
                 DatevSchema.StammDebKred)
      {
          StammDebitorenKreditoren();
      }
        // auslagern von Stammkonten
        else if ((DatevSchema) cb_Datenart.SelectedItem ==
                 DatevSchema.StammKonten)
      {
          StammKonten();
      }
      else
      {
          // No collector and no WorkerFertig run on this path.
          ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie die Datenart aus"));
      }
    }

		private void WorkerStarten()
		{
			// Invoke blocks this thread until DoWorkerStarten returns. worker.IsAlive therefore
			// stays true for the whole run, which UpdateButtons and OnClosing test.
			Invoke(new MethodInvoker(DoWorkerStarten));
		}

		private void AddError(int id, Exception e)
		{
			// Appends the translated message to the error report.
			tbFehler.Text += Sprachtools.Translate("Fehler beim Auslagern:\r\n{0}\r\n", e.Message);
		}

		/// <summary>
		/// Signature shared by AdvanceStamm, AdvanceStammDebiKredi, AdvanceBewegung and
		/// AdvanceSplitBewegung.
		/// </summary>
		private delegate void AdvanceDelegate(IList list);

		private delegate void FehlerDelegate(int id, Exception e);

		private delegate void ThreadCompletedDelegate();

		private bool Abbruchsbestätigung()
		{
			return MessageBox.Show(Sprachtools.Translate("Wollen Sie die DATEV-Auslagerung wirklich abbrechen?"), Sprachtools.Translate("Auslagerung abbrechen"),
							MessageBoxButtons.OKCancel) == DialogResult.OK;
		}

		/// <summary>
		/// Also stores the answer in abbruch, which OnClosing reads afterwards.
		/// </summary>
		private bool Abbruchsbestätigungbeimschließen()
		{
			abbruch = MessageBox.Show(Sprachtools.Translate("Wollen Sie die DATEV-Auslagerung wirklich abbrechen?"), 
									  Sprachtools.Translate("Auslagerung abbrechen"),
									  MessageBoxButtons.OKCancel) == DialogResult.OK;
			return abbruch;
		}

		/// <summary>
		/// End of a collection run. The movement report adds the foreign-currency count, which only
		/// AlleBelege increments.
		/// </summary>
		private void WorkerFertig()
    {
        auslagerungLäuft = false;
        buVerwerfen.Enabled = false;
        buNeu.Text = Sprachtools.Translate("Start");
            if ((DatevSchema)cb_Datenart.SelectedItem == DatevSchema.Bewegungsdaten)
            {
                MessageBox.Show(Sprachtools.Translate("Es wurden {0} Belege verarbeitet.\r\n" +
                  "Es waren {1} Belege in Fremdwährung.\r\nDas Speichern der temporären Daten ist abgeschlossen.", geprüft, inFremdwährung),
                  Sprachtools.Translate("Bericht"));
            } 
            else
            {
                MessageBox.Show(Sprachtools.Translate("Es wurden {0} Datensätze verarbeitet.\r\n" +
                 "Das Speichern der temporären Daten ist abgeschlossen.", geprüft), Sprachtools.Translate("Bericht"));
            }
        //Statusanzeige ausblenden
        gbStatus.Hide();
        // Buttons umschalten
        buVerwerfen.Enabled = false;
        buNeu.Text = Sprachtools.Translate("Start");
        // Buttons ggf. umstellen
        UpdateButtons();
    }

    /// <summary>
    /// End of a CSV run. After the report, the error tab is shown when AddError logged anything.
    /// </summary>
    private void WorkerFertigAuslagerung()
    {
          auslagerungLäuft = false;
          	MessageBox.Show(Sprachtools.Translate("Es wurden {0} Datensätze ausgelagert.\r\n" +
                  "DATEV-Auslagerung abgeschlossen.", geprüft), Sprachtools.Translate("Bericht"));  
          	//Statusanzeige ausblenden
        gbStatus.Hide();
        buVerwerfen.Enabled = false;
        buSpeichern.Text = Sprachtools.Translate("Datei");
		if (tbFehler.Text.Length > 0)
		{
				tabControl.SelectedTab = tabPageFehler;
		}

        // Buttons ggf. umstellen
        UpdateButtons();
    }

		/// <summary>
		/// Resume sets the signal first. The loops read shouldStop once per item and return at
		/// their next check.
		/// </summary>
		private void Abbrechen()
		{
			Resume();
			shouldStop = true;
		}

		private void Pause()
		{
			// Toggles between "Pause" and "Weiter". buSpeichern changes only when its text is
			// "Pause".
			buNeu.Text = (buNeu.Text == "Pause") ? "Weiter" : "Pause";
			buSpeichern.Text = (buSpeichern.Text == "Pause") ? "Weiter" : buSpeichern.Text;

			signal.Reset();
			auslagerungLäuft = false;
			// Buttons ggf. umstellen
			UpdateButtons();
		}

		/// <summary>
		/// Start is enabled whenever a worker has been created.
		/// </summary>
		private void Resume()
		{
			buNeu.Enabled = (worker != null);
			
			signal.Set();
			auslagerungLäuft = true;
			// Buttons ggf. umstellen
			UpdateButtons();
		}

		private bool AuslagerungLäuft()
		{
			return  auslagerungLäuft;
		}

		/// <summary>
		/// Start and Datei run their stage when no worker is alive; otherwise they resume a paused
		/// run. Cancel asks for confirmation and returns without calling the base class. Other
		/// buttons fall through to the base handling.
		/// </summary>
		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			if (e.Button == buNeu)
			{
				if (worker == null || !worker.IsAlive)
				{
					Neu();
				}
				else
				{
					if (auslagerungLäuft)
						return;
					Resume();
				}
			}
			else if (e.Button == buVerwerfen)
			{
				if (Abbruchsbestätigung())
					Abbrechen();
				return;
			}
			else if (e.Button == buReset)
			{
				Reset();
			}
			else if (e.Button == buSpeichern)
			{
				if (worker == null || !worker.IsAlive)
				{
					Auslagerung();
				}
				else
				{
					if (AuslagerungLäuft())
						return;
					Resume();
				}
			}	
			else if (e.Button == buBeenden) Close();
			else
				base.OnToolbarButtonClick(e);
		}

		#endregion Funktionen

		#region EventListener

        private void buPfadSuchen_Click(object sender, EventArgs e)
        {
            // The current directory is the fallback when the typed path does not exist.
            tbPfad.Text = SetDir(tbPfad.Text, Directory.GetCurrentDirectory());
        }

		/// <summary>
		/// Ignored during a run. It clears stamm, deselects the master list and loads the selected
		/// movement record by the ID in the Tag, so Bearbeiten and Löschen act on one list only.
		/// </summary>
		private void bewegung_listview_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (AuslagerungLäuft())
				return;

			stamm = null;
			try
			{
				if (bewegung_listView.SelectedItems.Count > 0 && bewegung_listView.SelectedItems[0].Tag != null)
				{
					foreach (ListViewItem item in stamm_listView.SelectedItems)
					{
						item.Selected = false;
						item.Focused = false;
					}
					// The Tag holds the int ID set by SucheBeginnen or AddBewegung.
					bewegung = new DatevBewegungsdaten(int.Parse(bewegung_listView.SelectedItems[0].Tag.ToString()));
				}
				else bewegung = null;

				UpdateButtons();
			}
			catch (Exception exc)
			{
				ZephirEvents.Notification(exc);
			}
		}

		private void bewegung_listView_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			if (AuslagerungLäuft())
				return;
			// Double-clicking or activating a row edits the selected record.
			Bearbeiten();
		}

		private void bewegung_listView_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			if (AuslagerungLäuft())
				return;
			Löschen();
		}

		private void stamm_listView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (AuslagerungLäuft())
				return;

			bewegung = null;
			try
			{
				// Mirror of the movement handler for the master list.
				if (stamm_listView.SelectedItems.Count > 0 && stamm_listView.SelectedItems[0].Tag != null)
				{
					foreach (ListViewItem item in bewegung_listView.SelectedItems)
					{
						item.Selected = false;
						item.Focused = false;
					}
					stamm = new DatevStammdaten(int.Parse(stamm_listView.SelectedItems[0].Tag.ToString()));
				}
				else stamm = null;

				UpdateButtons();
			}
			catch (Exception exc)
			{
				ZephirEvents.Notification(exc);
			}
		}

		private void stamm_listView_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			if (AuslagerungLäuft())
				return;
			Bearbeiten();
		}

		private void stamm_listView_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			if (AuslagerungLäuft())
				return;
			Löschen();
		}

		private void cb_Datenart_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (AuslagerungLäuft())
				return;

			// Changing the Datenart replaces the Datev object, shows the dunning-key box only for
			// debtors/creditors, and reloads the list.
			DatevSchema Art = (DatevSchema)cb_Datenart.SelectedItem;

			// Mahnschlüssel nur bei Debitoren/Kreditoren anzeigen
			groupBox2.Visible = (Art == DatevSchema.StammDebKred);
			
			datev = new Datev(Art);
			
			// Must come before the check below, because the debtor/creditor search sets
			// alterdatensatz.
			SucheBeginnen();
			
			// Wiederholung bei alten Datensätzen sperren
			if (alterdatensatz == true)
			{
				// Protects the Wiederholung box while old master data exists.
				cbWiederholung.Protected = true;
			}
			else
			{
				cbWiederholung.Protected = false;
			}
		}

		private void ch_Archiv_CheckedChanged(object sender, EventArgs e)
		{
			if (AuslagerungLäuft())
				return;
			SucheBeginnen();
		}

		/// <summary>
		/// While Wiederholung is checked, Start is disabled and only Datei can run.
		/// </summary>
		private void cbWiederholung_CheckedChanged(object sender, EventArgs e)
		{
			// Buttons ggf. umstellen
			buNeu.Enabled = !(cbWiederholung.Checked);
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Without a live worker, Abbrechen runs and the form closes. With a live worker, a
			// confirmed stop sets shouldStop and cancels this close, so the form stays open until
			// it is closed again. A declined stop also cancels the close.
			base.OnClosing(e);

			if (!(worker != null && worker.IsAlive) || Abbruchsbestätigungbeimschließen())
			{
				Abbrechen();
				if (abbruch)
				{
					e.Cancel = true;
					abbruch = false;
				}
			}
			else
					e.Cancel = true;
					
		}
		#endregion
		#region neue Funktionen
		/// <summary>
		/// The static field is updated before the running guard, so DoWorkerStarten sees the new
		/// value even during a run.
		/// </summary>
		private void cbAbgeschl_Perioden_CheckedChanged(object sender, EventArgs e)
		{
			// verändert den Wahrheitswert auch für die anderen Funktionen
			alleStapel = cbAbgeschl_Perioden.Checked;

			if (AuslagerungLäuft())
				return;

			// Suche nach aktuallisierten Daten
			SucheBeginnen();
		}
		private void cbsplitbuchungen_checkedchanged(object sender, EventArgs e)
		{
			// Reloads the list, because the split checkbox changes the eSplitbuchung filter.
			if (AuslagerungLäuft())
				return;

			// Suche nach aktuallisierten Daten
			SucheBeginnen();
		}
		#endregion
		/// <summary>
		/// On the worker thread, InvokeRequired is true and Invoke blocks until the delegate ends.
		/// On the UI thread the delegate runs directly with no arguments.
		/// </summary>
		private void InvokeIfRequired(Control c, Delegate funktion)
		{
			// wenn es einen Zugriffsfehler gibt
			if (c.InvokeRequired)
			{
				//invoke von methode
				c.Invoke(funktion);
			}
			else
			{
				funktion.DynamicInvoke(new object[0]);
			}
		}
		#endregion
	}
}
