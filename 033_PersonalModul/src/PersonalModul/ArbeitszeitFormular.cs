/*
 * Provides the working-time form for one employee or one temporary worker, split into tabs for
 * attendance, absences, sick notes, holidays, time account, carry-over values and project hours.
 * The constructor builds the year list, sets list-view column types, hooks each tab's Enter event
 * and applies role permissions. Picking an entry in the search panel's list calls
 * PersonalAusgewählt, which sets either personal or leiharbeiter and then calls MaskenLaden.
 * MaskenLaden loads only the data for the selected tab, unless bearbeiten is set. UpdateStatus and
 * SetProtected adjust status display and read-only fields for whichever of the two record types is
 * active.
 */
using WindowsControlLibrary.BaseControls;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System;
using System.Windows.Forms;
using System.Drawing;

using CallaTia;
using WindowsControlLibrary;
using DatabaseLibrary;


using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

using ProjektModul;
using DatabaseLibrary.Base;
using ProjektModul.Ressourcen;
using System.Collections.Generic;
using WindowsControlLibrary.SpecialControls;

namespace PersonalModul
{
	public partial class ArbeitszeitFormular : ZephirBaseForm
	{
		#region Membervariablen 
		/// <summary>
		/// The permanent employee being shown; PersonalAusgewählt sets it to null whenever
		/// leiharbeiter is set, so at most one of the two holds a record.
		/// </summary>
		private Personal personal;
		/// <summary>
		/// The temporary worker being shown; when non-null, SetProtected makes the absence and
		/// holiday tabs read-only and UpdateStatus reads the status through Leiharbeiter.GetStatus.
		/// </summary>
		private Leiharbeiter leiharbeiter;
		private PersonalModul.Arbeitszeiterfassung.Vortragsdaten vortragsdaten;
		private StatusDialog statdialog;
		/// <summary>
		/// When true, MaskenLaden loads absences, holidays, attendance, carry-over and project
		/// hours together instead of only the data for the selected tab.
		/// </summary>
		private bool bearbeiten;
		private bool geladen;
		/// <summary>
		/// Together with jabVerweigert, makes SetProtected lock the additional-holiday and
		/// holiday-days boxes for an employee.
		/// </summary>
		private bool verfallenVerweigert;
		private bool jabVerweigert;
		/// <summary>
		/// When true, MaskenLaden returns right after the empty-record check, so no tab data is
		/// loaded at all.
		/// </summary>
		private bool keinBuchungsmonat;
		private bool inserting;
		/// <summary>
		/// Guards the time-account tab: MaskenLaden calls ZeitkontoLaden only while this is false,
		/// and the bearbeiten flag does not override it.
		/// </summary>
		private bool zeitkontogeladen;
		/// <summary>
		/// Twelve translated month names filled in the constructor; index 0 is January and index 11
		/// is December.
		/// </summary>
		private string[] monatsNamen;
        #endregion

		#region Steuerelemente
		private System.ComponentModel.IContainer components;
		private ZephirTabControl tcFormular;
		private TabPage tpAnwesenheiten;
		private TabPage tpFehlzeiten;
		private TabPage tpZeitkonto;
		private TabPage tpProjektstunden;
		private ArbeitszeitSuchPanel ucSuchPanel;
		private GroupBox grpKrankenstatistik;
		private IntegerTextBox tbKrankGes;
		private IntegerTextBox tbKrankVJ;
		private IntegerTextBox tbKrankAkt;
		private ZephirLabel label41;
		private ZephirLabel label40;
		private ZephirLabel label29;
		private FocusableGroupBox KrankmeldGroupBox;
		private EditableListView lvKrankmeldung;
		private ColumnHeader chKrankVon;
		private ColumnHeader chKrankBis;
		private ColumnHeader chKrankMeldArt;
		private ColumnHeader chKrankBemerkungen;
		private GroupBox groupBox2;
		private ZephirLabel laGrund;
		private ZephirTextBox tbBis;
		private ZephirTextBox tbStatus;
		private ZephirLabel label7;
		private ZephirLabel label6;
		private FocusableGroupBox FehlzeitenGroupBox;
		private EditableListView lvFehlzeiten;
		private ColumnHeader chFehlzeitVon;
		private ColumnHeader chFehlzeitBis;
		private ColumnHeader chStundenVon;
		private ColumnHeader chStundenBis;
		private ColumnHeader chFehlzeitart;
		private ColumnHeader chBemerkung;
		private FocusableGroupBox AnwesenheitenGroupBox;
		private EditableListView lvAnwesenheiten;
		private ColumnHeader chMonat;
		private ColumnHeader chDatum;
		private ColumnHeader chUhrzeitVon;
		private ColumnHeader chUhrzeitBis;
		private ColumnHeader chStatus;
		private ColumnHeader chBemerkungen;
		private ZephirLabel label9;
		private ZephirLabel label11;
		private ZephirLabel label4;
		private ZephirLabel label2;
		private ZephirLabel label1;
		private ZephirLabel label14;
		private ZephirLabel label13;
		private Panel panel1;
		private ZephirDatePicker ucDateAnzeige;
		private ZephirRadioButton raAuswahlDatum;
		private ZephirRadioButton raAktDatum;
		private Panel panel2;
		private ZephirRadioButton raAuswahlMonat;
		private ZephirRadioButton raLfdMonat;
		private ZephirComboBox cobMonat;
		private Panel panel3;
		private ZephirRadioButton raAuswahlJahr;
		private ZephirRadioButton raLfdJahr;
		private ZephirComboBox cobJahr;
		private TabPage tpUrlaub;
		private GroupBox grpUrlaubskonto;
		private DecimalTextBox tbVerfallen;
		private ZephirLabel label39;
		private ZephirLabel label38;
		private DecimalTextBox tbGenVJ;
		private DecimalTextBox tbGesamt;
		private DecimalTextBox tbResttage;
		private DecimalTextBox tbGenommen;
		private DecimalTextBox tbZusatzurlaub;
		private DecimalTextBox tbRestVJ;
		private DecimalTextBox tbUrlaubstage;
		private ZephirLabel label8;
		private ZephirLabel label10;
		private ZephirLabel label23;
		private ZephirLabel label24;
		private ZephirLabel label25;
		private ZephirLabel label46;
		public FocusableGroupBox UrlaubGroupBox;
		private EditableListView lvUrlaub;
		private ColumnHeader chKürzel;
		private ColumnHeader chUrlaubsjahr;
		private ColumnHeader chVon1;
		private ColumnHeader chBis1;
		private ColumnHeader chbeantragteTage;
		private ColumnHeader chUrlaubsvertretung;
		private ColumnHeader chBemerkungen1;
		private ZephirCheckBox cbGebucht;
		private ZephirCheckBox cbGebuchtKrank;
		private ZephirCheckBox cbGebuchtFehlzeit;
		private ZephirLabel laStatus;
		private GroupBox grpAnzeigeAnwesenheit;
		private GroupBox groupBox4;
		private DecimalTextBox tbUrlaubFolgejahr;
		private DecimalTextBox tbBeanspruchtFolgejahr;
		private ZephirLabel label19;
		private ZephirLabel label20;
		private ZephirLabel label21;
		private DecimalTextBox tbRestFolgejahr;
		private IntegerTextBox tbKrankFolgejahr;
		private ZephirLabel label22;
		private ZephirLabel label5;
		private ZephirRadioButton raFolgemonat;
		private ZephirRadioButton raFolgejahr;
		private ZephirLabel laKeineKrankmeldung;
		private ZephirLabel laKeineFehlzeiten;
		private ZephirLabel laKeineUrlaube;
		private TabPage tpVortrag;
		private GroupBox gbVortrag;
		private ZephirLabel label26;
		private ZephirLabel label27;
		private ZephirLabel label28;
		private DecimalTextBox tbStundenvortrag;
		private DecimalTextBox tbUrlaubsvotrag;
		private ZephirLabel lalfdMonat;
		private ZephirLabel lafolgeMonat;
		private ZephirLabel lalaufJahr;
		private ZephirLabel laFolgeJahr;
		private ZephirLabel label30;
		private IntegerTextBox tbKrankentageVortrag;
		private ZephirLabel laFehlzeit;
		private FocusableGroupBox fgbArbeitszeitkontoübersicht;
		private ZephirLabel label3;
		private ZephirLabel label31;
		private ZephirLabel label32;
		private ZephirComboBox cobÜbersichtMonat;
		private ZephirComboBox cobÜbersichtJahr;
		private ZephirLabel label33;
		private ZephirLabel label34;
		private ZephirLabel label35;
		private ZephirLabel label36;
		private ZephirLabel laüberstundevortrag;
		private ZephirLabel laüberstundenleih;
		private ContextMenu cmdrucken;
		private MenuItem allefremd;
		private MenuItem allepers;
		private MenuItem Berufsgenossenschafft;
		private ZephirLabel label12;
		private ZephirLabel label37;
		private ZephirLabel label43;
		private ZephirLabel label42;
		private GroupBox gbÜberstunden;
		private GroupBox gbArbeitsstunden;
		private GroupBox gbStundensaldo;
		private ZephirTextBox tbSoll;
		private ZephirTextBox tbIst;
		private ZephirTextBox tbFehl;
		private ZephirTextBox tbDiffJahr;
		private ZephirTextBox tbDiffFM;
		private ZephirTextBox tbFehlJahr;
		private ZephirTextBox tbIstJahr;
		private ZephirTextBox tbSollJahr;
		private ZephirTextBox tbFehlFM;
		private ZephirTextBox tbIstFM;
		private ZephirTextBox tbSollFM;
		private ZephirTextBox tbDiff;
		private ZephirTextBox tbÜberstdVortrag;
		private ZephirTextBox tbÜberstdGenommen;
		private ZephirTextBox tbÜberstdDiff;
		private ZephirTextBox tbSSaldoDif;
		private ZephirTextBox tbStundenSaldoFolgeMon;
		private ZephirTextBox tbStundeSaldoLfdMon;
		private ZephirTextBox tbStundenSaldoVortrag;
		private ZephirTextBox tbÜbersichtüberstunden;
		private ZephirTextBox tbÜbersichtDiffernzstunden;
		private ZephirTextBox tbÜbsersichtFehlstunden;
		private ZephirTextBox tbÜbsersichtIststunden;
		private ZephirTextBox tbÜbersichtSollstunden;
		private MitarbeiterRessourcenListView ucMitarbeiterRessourcen;
		private GroupBox gbLinie2;
		private GroupBox gbLinie1;
		private GroupBox gbLinie3;
		private MenuItem miEinzel;
		#endregion
        
        #region Konstruktoren

        /// <summary>
        /// Konstruktor ohne Suchdialog
        /// </summary>
        public ArbeitszeitFormular() : this(false)
        {
            // Prüfen, ob sich das Formular im ersten Abschlussmonat
            // befindet und ob die Basiseinstellungen festgelegt wurden
            if (Monatsabschluss.ErstabschlussFestlegen)
            {
                // damit die Abschlussmeldung nicht erscheint
                keinBuchungsmonat = true;
            }

            // Prüfung, ob Buchungen in diesem Jahr noch nach
            // der Erstellung des Jahresabschlusses getätigt werden
            JahresabschlussPrüfen();

            //prüft, ob Monatsabschluss vorhanden ist und ob übertrag nach dem Abschluss korrekt ist
            RestansprüchePrüfen();

            // Prüfen, ob sich der aktuelle Monat im Abschluss befindet
            // und somit Buchungsunmöglich sind...
            MonatsabschlussPrüfen();
        }

        private string strJahr = "";
        private string strMonat = "";
        /// <summary>
        /// Laden der Monatsdaten verhindern
        /// </summary>
        private bool AnwesenheitenLaden_Aktiv = true;
		/// <summary>
		/// Konstruktor mit und ohne Suchdialog
		/// </summary>
		/// <param name="suche">die Maske soll erweitert werden</param>
		public ArbeitszeitFormular(bool suche):base(CallaTia.LizenzTyp.Personal, "33")
		{
            // The month names are built before InitializeComponent, so they exist before any
            // control or handler set up afterwards can use them.
            monatsNamen = new string[]{ 
                Sprachtools.Translate("Januar"),
                Sprachtools.Translate("Februar"), 
                Sprachtools.Translate("März"),
                Sprachtools.Translate("April"),
                Sprachtools.Translate("Mai"), 
                Sprachtools.Translate("Juni"),
                Sprachtools.Translate("Juli"), 
                Sprachtools.Translate("August"),
                Sprachtools.Translate("September"), 
                Sprachtools.Translate("Oktober"),
                Sprachtools.Translate("November"), 
                Sprachtools.Translate("Dezember")
            };
            // Every control field above is only assigned here, so all code below that touches a
            // control must come after this call.
            InitializeComponent();
            // Keeps the booked-holiday checkbox from marking the form dirty when it is toggled.
            cbGebucht.FireDirtyOn = false;
            // Registers the permission area "33" with the sub-rights B2 to B7;
            // TabPagesAnzeigeAnpassen at the end of the constructor uses the same six codes to
            // decide which tabs stay visible.
            RolleBeimStartFestlegen("33", "B2", "B3", "B4", "B5", "B6", "B7");
			//Jahre in COB reinsetzen, in denen noch gebucht werden kann
			int[] jahresabschluesse=Jahresabschluss.AlleAbschlüsse();
			// A null result means no year-end closings exist; in that case the year combo box
			// stays empty and the carry-over tab is kept.
			if(jahresabschluesse!=null)
			{
				// The loop walks i from Length down to 1, so the index Length-i runs from 0 up to
				// Length-1 and the years are added in array order; for three closings the indexes
				// are 0, 1 and 2.
				for(int i=jahresabschluesse.Length; i>0; i--)
				{
					cobJahr.Items.Add(jahresabschluesse[jahresabschluesse.Length-i].ToString());
				}
			}			
			//Tabpage Vortrag entfernen, falls Jahresabschlüsse vorhanden sind
			if(jahresabschluesse!=null)
			{
				// Once at least one year-end closing exists, the carry-over tab is taken out of
				// the tab control.
				this.tcFormular.TabPages.Remove(tpVortrag);
			}			

			//Alle Tabpages anzeigen
			this.tcFormular.SelectedIndex=0;
            
			//Verbindung herstellen, Suchdialog initialisieren und übergeben
			InitZephirBaseClass(this.ucSuchPanel,this.tcFormular,suche);
			// The copy button has no use for working-time data and is removed from the toolbar.
			this.toolBar.Buttons.Remove(this.buKopieren);
            // Attaches the print context menu, with its menu items, as the drop-down of the print
            // button.
            buDrucken.DropDownMenu=cmdrucken;
            buDrucken.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Drucken");
            // Reads the connection from user after InitZephirBaseClass, and hands the same user to
            // the search panel so both query with one login.
            dbConn = user.Datenbankverbindung;
            ucSuchPanel.User = user;
			
			//ChangedHandler für ComboBoxen und CheckBoxen in Listviews setzen
			lvAnwesenheiten.SetColumnTypes(new ZephirColumnTypes[]{
																	 ZephirColumnTypes.Text, ZephirColumnTypes.Date,
																	 ZephirColumnTypes.Text, ZephirColumnTypes.Text,
																	 ZephirColumnTypes.Text, ZephirColumnTypes.Text});
			// Absence columns: from and to dates come first, then the hour range, the absence type
			// and the remark as text, matching the six column headers.
			lvFehlzeiten.SetColumnTypes( new ZephirColumnTypes[]{
																  ZephirColumnTypes.Date, ZephirColumnTypes.Date,
																  ZephirColumnTypes.Text, ZephirColumnTypes.Text,
																  ZephirColumnTypes.Text, ZephirColumnTypes.Text});
			// Holiday columns: short code, holiday year, from date, to date, requested days,
			// substitute and remark, giving seven types for seven headers.
			lvUrlaub.SetColumnTypes(new ZephirColumnTypes[]{
															 ZephirColumnTypes.Text, ZephirColumnTypes.Text,
															 ZephirColumnTypes.Date, ZephirColumnTypes.Date,
															 ZephirColumnTypes.Text, ZephirColumnTypes.Text,

															 ZephirColumnTypes.Text});
			// Sick-note columns: from date, to date, note type and remarks.
			lvKrankmeldung.SetColumnTypes(new ZephirColumnTypes[]{
																   ZephirColumnTypes.Date, ZephirColumnTypes.Date,
																   ZephirColumnTypes.Text, ZephirColumnTypes.Text});
			//ChangedHandler für Urlaub und Jahresanspruch Tabpages setzen
			ChangedHandlerInstallieren(tpUrlaub);
			// Change handlers are installed only on the holiday and carry-over tabs; the other
			// tabs are edited through their list views.
			ChangedHandlerInstallieren(tpVortrag);


			// Selecting or activating an entry in the search list drives the loading of a record
			// through these two handlers.
			this.ucSuchPanel.ArbeitszeitListView.SelectedIndexChanged+=new EventHandler(ArbeitszeitListView_SelectedIndexChanged);
			this.ucSuchPanel.ArbeitszeitListView.ItemActivate+=new EventHandler(ArbeitszeitListView_ItemActivate);
			// Each tab's Enter event is hooked so that switching tabs can load that tab's data on
			// demand, matching the per-tab checks in MaskenLaden.
			this.tpAnwesenheiten.Enter+=new EventHandler(tpAnwesenheiten_Enter);
			this.tpFehlzeiten.Enter+=new EventHandler(tpFehlzeiten_Enter);
			this.tpProjektstunden.Enter+=new EventHandler(tpProjektstunden_Enter);
			this.tpUrlaub.Enter+=new EventHandler(tpUrlaub_Enter);
			this.tpVortrag.Enter+=new EventHandler(tpVortrag_Enter);
			this.tpZeitkonto.Enter+=new EventHandler(tpZeitkonto_Enter);
			//RadioButton Lfd.Monat soll in jedem Fall gecheckt sein
			raLfdMonat.Checked=true;
			//Reset Metoden aufrufen
			KeinPersonalAusgewählt();			
			// In search mode, a read-only user gets both extend buttons disabled, the tab control
			// hidden and columns hidden in the search list.
			if(suche)
			{
				//falls Maske im Suchmodus geöffnet, Erweitern-Button sperren
				if(Benutzerverwaltung.User.Current.RolePermission("33", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.ReadOnly))
				{
					// Both the form's own extend button and the search panel's copy of it are
					// disabled, so neither path can expand the mask.
					buErweitern.Enabled=false;
					this.ucSuchPanel.buErweitern.Enabled=false;
					SetTabControlAnzeigen(false);
					this.ucSuchPanel.SpaltenAusblenden();
				}
			}
			// This check runs after the search-mode block and does not depend on suche; when it
			// passes, the extend buttons end up enabled and the columns shown again.
			if(Benutzerverwaltung.User.Current.RolePermission("33", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.ReadWrite))
			{
				buErweitern.Enabled=true;
				this.ucSuchPanel.buErweitern.Enabled=true;
				this.ucSuchPanel.SpaltenEinblenden();
			}
			//Tabpages anzeigen und ausblenden, je nach dem welche Rechte der Mitarbeiter hat
			TabPagesAnzeigeAnpassen(tcFormular,"B2","B3","B4","B5","B6","B7",this.tpAnwesenheiten,
				this.tpProjektstunden,this.tpUrlaub,this.tpFehlzeiten,this.tpZeitkonto,this.tpVortrag);
			// Runs after the role-based showing and hiding above, so columns the user has no right
			// to see are hidden last.
			this.ucSuchPanel.SpaltenOhneRechtAusblenden();
		}
		#endregion

		#region MaskenLaden
		/// <summary>
		/// lädt die Daten des gewählten Mitarbeiters oder Leiharbeiters für die aktive Registerkarte
		/// </summary>
		protected override void MaskenLaden()
		{
			// With neither kind of worker selected, the empty mask is loaded and nothing else
			// runs.
			if(leiharbeiter==null && personal==null)
			{
				LeereMaskeLaden(this.tcFormular);
				return;
			}

			if(keinBuchungsmonat)
				return;

			

			// Editing mode is saved and switched off while loading, so values filled into controls
			// are not handled as user edits; the saved value is restored at the end.
			bool mask=editiermodus;
			editiermodus=false;

			// Any exception while loading is reported through ZephirEvents.Notification instead of
			// being passed on; UpdateButtons and the restore of editing mode still run afterwards.
			try
			{
				//Betriebskalendar einmalig aus DB holen, die Caching Flags im finally Block wieder zurücksetzen
				Betriebskalender.Betriebskalendar.Betriebskalendar.CacheDataFromDB_Feiertage = true;
				// With these flags on, the company calendar, holidays and working-day data are
				// read from the database once and reused by every load step in this call.
				Betriebskalender.Betriebskalendar.Betriebskalendar.CacheDataFromDB_GetBetriebskalender = true;
				Betriebskalender.Betriebskalendar.Betriebskalendar.CacheDataFromDB_GetArrArbTagObjAusfuellung = true;

				// Sick notes, absences and holidays are loaded only for permanent employees, since
				// a temporary worker has no such records here.
				if(personal!=null)
				{
					//Fehlzeiten und Urlaub der Maske anzeigen, wenn Daten gebucht, dürfen diese nicht im 
					// Editiermodus angezeigt werden
					if((this.tcFormular.SelectedTab == tpFehlzeiten)|| bearbeiten)
					{
						// The booked checkboxes choose whether booked entries are loaded as well;
						// each list has its own checkbox.
						KrankmeldungLaden(cbGebuchtKrank.Checked);
						FehlzeitLaden(cbGebuchtFehlzeit.Checked);
					}
					if((this.tcFormular.SelectedTab == tpUrlaub) || bearbeiten)
					{
						UrlaubLaden(cbGebucht.Checked);
					}
				}

				//Anwesenheiten für Mitarbeiter anzeigen
				if((this.tcFormular.SelectedTab == tpAnwesenheiten) || bearbeiten)
				{
					// Attendance is loaded for both kinds of worker.
					AnwesenheitenLaden();
				}

				if((this.tcFormular.SelectedTab == tpZeitkonto && !zeitkontogeladen))
				{
					// Unlike the other tabs, the bearbeiten flag does not force this load; only
					// the selected tab and the loaded flag decide it.
					ZeitkontoLaden();
				}

				//ÜbertragWerte der Mitarbeiter anzeigen
				if((this.tcFormular.SelectedTab ==tpVortrag) || bearbeiten)
				{
					VortragsdatenLaden();
				}
				

				if((this.tcFormular.SelectedTab ==tpProjektstunden) || bearbeiten)
				{
                    // GetNullSafeID is applied to both records, so the resource list gets the ID
                    // of whichever one is set, even though the other is null.
                    ucMitarbeiterRessourcen.Laden(DatensatzToolkit.GetNullSafeID(personal), DatensatzToolkit.GetNullSafeID(leiharbeiter));
				}
			}
			catch (Exception err)
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(err);
			}
			finally
			{
				// The finally block switches caching off again even when a load step throws, so
				// later calendar queries read fresh data from the database.
				Betriebskalender.Betriebskalendar.Betriebskalendar.CacheDataFromDB_Feiertage = false;
				Betriebskalender.Betriebskalendar.Betriebskalendar.CacheDataFromDB_GetBetriebskalender = false;
				Betriebskalender.Betriebskalendar.Betriebskalendar.CacheDataFromDB_GetArrArbTagObjAusfuellung = false;
			}
			// Buttons are refreshed while editing mode is still off, and the saved mode is
			// restored afterwards.
			UpdateButtons();
			editiermodus=mask;
		}
		#endregion

		#region Status
		/// <summary>
		///  zeigt einen Status an, aktuell Kranmeldungen, Fehlzeiten oder Urlaub
		/// </summary>
		public void UpdateStatus()
		{
			// Stays at DateTime.MinValue unless GetStatus sets it through the out parameter.
			DateTime bis=DateTime.MinValue;

            PersonalStatus status;
            // The leiharbeiter branch is taken whenever no employee is set or a temporary worker
            // is set; the end-date fields are hidden first and may be shown again below.
            if (personal == null || leiharbeiter != null)
			{
                
                tbBis.Visible =false;
                label7.Visible=false;   
                laGrund.Visible=false;
                laStatus.Visible=false;
				status = Leiharbeiter.GetStatus(leiharbeiter.LeihArbID ,out bis);
			}
			else
			{
				status = Personal.GetStatus(personal.PersID,out bis);
			}

			// The status name is always shown, whatever the status is.
			tbStatus.Text = status.ToString();

			// Only sick, holiday and absence have an end date; for any other status the end-date
			// label, box and coloured badge stay hidden and the method returns.
			if(status != PersonalStatus.Krank && status != PersonalStatus.Urlaub && status != PersonalStatus.Fehlzeit)
			{
				tbBis.Visible =false;
				label7.Visible=false;	
				laGrund.Visible=false;
				laStatus.Visible=false;
				return;
			}
			// From here the status is sick, holiday or absence, so the end date and the badge are
			// shown.
			tbBis.Visible =true;
			label7.Visible=true;	
			laGrund.Visible=true;
			laStatus.Visible=true;
            laStatus.Text = status.ToString();
            // Badge colours: holiday pale green, sick light salmon, absence lavender.
            if (status == PersonalStatus.Urlaub)
            {
                    laStatus.BackColor=Color.PaleGreen;
            }
            else if (status == PersonalStatus.Krank)
            {
                laStatus.BackColor=Color.LightSalmon;
            }
            else if (status == PersonalStatus.Fehlzeit)
            {
                laStatus.BackColor = Color.Lavender;
            }
            else 
            {
                laStatus.Visible = false;
            }
            
			// The end date returned by GetStatus is shown in the short date format of the current
			// culture.
			tbBis.Text = bis.ToShortDateString();
        }
        #endregion

		#region GUI Protected
		/// <summary>
		/// Makes the computed fields read-only: the three hour groups and the overview boxes for
		/// every worker, and, depending on which record is set, the status, holiday and sick-count
		/// fields.
		/// </summary>
		private void SetProtected()
		{
			// The overtime, working-hours and hour-balance groups hold computed totals and are
			// never editable.
			SetEditable(gbÜberstunden, false);
			SetEditable(gbArbeitsstunden, false);
			SetEditable(gbStundensaldo, false);

			tbÜberstdVortrag.Protected = true;
			tbÜberstdGenommen.Protected = true;
			tbÜberstdDiff.Protected = true;
			tbÜbersichtSollstunden.Protected = true;
			tbÜbsersichtFehlstunden.Protected = true;
			tbÜbsersichtIststunden.Protected = true;
			tbÜbersichtDiffernzstunden.Protected = true;
			tbÜbersichtüberstunden.Protected = true;

			// Each checked option button is unchecked and checked again, so every CheckedChanged
			// handler attached to it runs again and reapplies the state that button selects.
			if (raAktDatum.Checked)
			{
				raAktDatum.Checked = false;
				raAktDatum.Checked = true;
			}
			if (raAuswahlDatum.Checked)
			{
				raAuswahlDatum.Checked = false;
				raAuswahlDatum.Checked = true;
			}
			if (raLfdMonat.Checked)
			{
				raLfdMonat.Checked = false;
				raLfdMonat.Checked = true;
			}
			if (raFolgemonat.Checked)
			{
				raFolgemonat.Checked = false;
				raFolgemonat.Checked = true;
			}
			if (raAuswahlMonat.Checked)
			{
				raAuswahlMonat.Checked = false;
				raAuswahlMonat.Checked = true;
			}

			// A temporary worker has no absences or holidays of their own, so both tabs and the
			// carry-over boxes for holiday and sick days are locked.
			if(leiharbeiter!=null)
			{
				tbStatus.Protected = true;
				SetEditable(tpFehlzeiten, false);
				SetEditable(tpUrlaub, false);
				tbUrlaubsvotrag.Protected=true;
				tbKrankentageVortrag.Protected=true;
			}
			else if(personal != null)
			{
				this.tbStatus.Protected = true;
				this.tbBis.Protected = true;
                tbGesamt.Protected=true;
                tbGenommen.Protected=true;
                tbResttage.Protected=true;
                // The previous-year holiday rest and the expired-holiday value stay editable only
                // for an administrator.
                tbRestVJ.Protected= !isAdmin;
                tbGenVJ.Protected=true;
                tbVerfallen.Protected = !isAdmin;
                tbUrlaubFolgejahr.Protected=true; 
                tbBeanspruchtFolgejahr.Protected = true;
                tbRestFolgejahr.Protected=true;
				
				//falls Verfall immer verweigert und Jahresurlaub Maske schreibgeschützt, können Verfall und Jahresanspruch nicht gesetzt werden
				if(verfallenVerweigert || jabVerweigert)
				{
					// If either refusal flag is set, the holiday entitlement can no longer be
					// changed through these two boxes.
					tbZusatzurlaub.Protected=true;
					tbUrlaubstage.Protected=true;
				}

				// Sick-day counts are always computed and never entered by hand.
				tbKrankAkt.Protected = true;
				tbKrankGes.Protected = true;
				tbKrankVJ.Protected = true;
				tbKrankFolgejahr.Protected = true;
			}
        }
        #endregion

        /// <summary>
        /// setzt den in der Suchliste gewählten Mitarbeiter oder Leiharbeiter als
        /// Datensatz, der in der Maske bearbeitet wird, und lädt die Maske.
        /// </summary>
        private void PersonalAusgewählt(int ID)
        {
            // Leaves editing mode before the current record is replaced.
            BearbeitenVerlassen(true);
			
            // The first column of the selected search row marks the kind of worker: "P" for a
            // permanent employee, "FP" for a temporary worker; a row must be selected when this
            // runs.
            if(ucSuchPanel.ArbeitszeitListView.SelectedItems[0].SubItems[0].Text == "P")
            {
                personal = new Personal(ID);
                leiharbeiter=null;
                // For an employee the "no entries" labels are hidden and the absence-hours fields
                // and the overtime carry-over label are shown.
                laKeineFehlzeiten.Visible=false;
                laKeineKrankmeldung.Visible=false;
                laKeineUrlaube.Visible=false;
                laFehlzeit.Visible = true;
                tbFehl.Visible = true;
                tbFehlFM.Visible = true;
                tbFehlJahr.Visible = true;
                laüberstundevortrag.Visible = true;
                laüberstundenleih.Visible = false;
                this.SetEditable(grpAnzeigeAnwesenheit,true);
                // Refreshes the year and month selection after the new record is set, before
                // MaskenLaden reads it.
                JahrUndMonatsAuswahlAktualisieren();
            }
            else if(ucSuchPanel.ArbeitszeitListView.SelectedItems[0].SubItems[0].Text == "FP")
            {
                leiharbeiter = new Leiharbeiter(ID);
                personal = null;
                // For a temporary worker the "no entries" labels take the place of the absence
                // lists, the absence-hours fields are hidden, and the temporary-worker overtime
                // label is shown.
                laKeineFehlzeiten.Visible=true;
                laKeineKrankmeldung.Visible=true;
                laKeineUrlaube.Visible=true;
                laFehlzeit.Visible = false;
                tbFehl.Visible = false;
                tbFehlFM.Visible = false;
                tbFehlJahr.Visible = false;
                laüberstundevortrag.Visible = false;
                laüberstundenleih.Visible = true;
                this.SetEditable(grpAnzeigeAnwesenheit, true);
                JahrUndMonatsAuswahlAktualisieren();
            }
            else
            {
                // Any other marker clears both records, so MaskenLaden loads the empty mask.
                leiharbeiter = null;
                personal = null;
            }
            MaskenLaden();
        }
    }
}
