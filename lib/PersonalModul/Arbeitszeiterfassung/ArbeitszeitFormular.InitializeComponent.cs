using System;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.BaseControls.ListViewControl;

using PersonalModul.Projektstunden;
using PersonalModul.PersonalEinrichtung.Jahresabschluss;

using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;

namespace PersonalModul.Arbeitszeiterfassung
{
	/// <summary>
	/// Konstruktor und Designer-Teil der Zeitwirtschaft (Personal &gt; Zeitwirtschaft). Keine Kopie der Maske hält
	/// ihr InitializeComponent; der Konstruktor (bool), an den der parameterlose kettet, folgt dem der älteren Kopie
	/// (033_PersonalModul/src/PersonalModul/ArbeitszeitFormular.cs, auf ZephirBaseForm), mit der Werkzeugleiste von
	/// ZephirBaseForm2 an Stelle von toolBar/buKopieren/buDrucken.
	/// </summary>
	public partial class ArbeitszeitFormular
	{
		/// <summary>
		/// Legt die Maske an; suche: die Maske öffnet mit der Suche (Erweitern-Knopf nur mit Schreibrecht).
		/// </summary>
		/// <param name="suche">die Maske soll erweitert werden</param>
		public ArbeitszeitFormular(bool suche)
			: base(CallaTia.LizenzTyp.PERSONAL_BASIS, "33")
		{
			// The names are indexed 0 to 11 for January to December, translated once when the form
			// is built.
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
			InitializeComponent();
			// Toggling the booked filter on the vacation tab must not mark the record as changed.
			cbGebucht.FireDirtyOn = false;
			RolleBeimStartFestlegen("33", "B2", "B3", "B4", "B5", "B6", "B7");
			//Jahre in COB reinsetzen, in denen noch gebucht werden kann
			int[] jahresabschluesse = Jahresabschluss.AlleAbschlüsse();
			if (jahresabschluesse != null)
			{
				for (int i = jahresabschluesse.Length; i > 0; i--)
				{
					cobJahr.Items.Add(jahresabschluesse[jahresabschluesse.Length - i].ToString());
				}
			}
			//Tabpage Vortrag entfernen, falls Jahresabschlüsse vorhanden sind
			if (jahresabschluesse != null)
			{
				this.tcFormular.TabPages.Remove(tpVortrag);
			}

			//Alle Tabpages anzeigen
			this.tcFormular.SelectedIndex = 0;

			//Verbindung herstellen, Suchdialog initialisieren und übergeben
			InitZephirBaseClass(this.ucSuchPanel, this.tcFormular, suche);
			// Copying a record is not offered on this form; printing goes through the drop-down.
			this.toolStripBase.Items.Remove(this.tsKopieren);
			tsDrucken.Visible = false;
			toolStripBase.Items.Insert(toolStripBase.Items.IndexOf(tsDrucken), tsDruckenDropDown);
			dbConn = user.Datenbankverbindung;
			ucSuchPanel.User = user;

			//ChangedHandler für ComboBoxen und CheckBoxen in Listviews setzen
			lvAnwesenheiten.SetColumnTypes(new ZephirColumnTypes[]{
				ZephirColumnTypes.Text, ZephirColumnTypes.Date,
				ZephirColumnTypes.Text, ZephirColumnTypes.Text,
				ZephirColumnTypes.Text, ZephirColumnTypes.Text});
			lvFehlzeiten.SetColumnTypes(new ZephirColumnTypes[]{
				ZephirColumnTypes.Date, ZephirColumnTypes.Date,
				ZephirColumnTypes.Text, ZephirColumnTypes.Text,
				ZephirColumnTypes.Text, ZephirColumnTypes.Text});
			lvUrlaub.SetColumnTypes(new ZephirColumnTypes[]{
				ZephirColumnTypes.Text, ZephirColumnTypes.Text,
				ZephirColumnTypes.Date, ZephirColumnTypes.Date,
				ZephirColumnTypes.Text, ZephirColumnTypes.Text,
				ZephirColumnTypes.Text});
			lvKrankmeldung.SetColumnTypes(new ZephirColumnTypes[]{
				ZephirColumnTypes.Date, ZephirColumnTypes.Date,
				ZephirColumnTypes.Text, ZephirColumnTypes.Text});
			//ChangedHandler für Urlaub und Jahresanspruch Tabpages setzen
			ChangedHandlerInstallieren(tpUrlaub);
			ChangedHandlerInstallieren(tpVortrag);

			this.ucSuchPanel.ArbeitszeitListView.SelectedIndexChanged += new EventHandler(ArbeitszeitListView_SelectedIndexChanged);
			this.ucSuchPanel.ArbeitszeitListView.ItemActivate += new EventHandler(ArbeitszeitListView_ItemActivate);
			this.tpAnwesenheiten.Enter += new EventHandler(tpAnwesenheiten_Enter);
			this.tpFehlzeiten.Enter += new EventHandler(tpFehlzeiten_Enter);
			this.tpProjektstunden.Enter += new EventHandler(tpProjektstunden_Enter);
			this.tpUrlaub.Enter += new EventHandler(tpUrlaub_Enter);
			this.tpVortrag.Enter += new EventHandler(tpVortrag_Enter);
			this.tpZeitkonto.Enter += new EventHandler(tpZeitkonto_Enter);
			//RadioButton Lfd.Monat soll in jedem Fall gecheckt sein
			raLfdMonat.Checked = true;
			//Reset Metoden aufrufen
			KeinPersonalAusgewählt();
			if (suche)
			{
				//falls Maske im Suchmodus geöffnet, Erweitern-Button sperren
				if (Benutzerverwaltung.User.Current.RolePermission("33", Benutzerverwaltung.RoleAccess.ReadOnly))
				{
					buErweitern.Enabled = false;
					this.ucSuchPanel.buErweitern.Enabled = false;
					SetTabControlAnzeigen(false);
					this.ucSuchPanel.SpaltenAusblenden();
				}
			}
			if (Benutzerverwaltung.User.Current.RolePermission("33", Benutzerverwaltung.RoleAccess.ReadWrite))
			{
				buErweitern.Enabled = true;
				this.ucSuchPanel.buErweitern.Enabled = true;
				this.ucSuchPanel.SpaltenEinblenden();
			}
			//Tabpages anzeigen und ausblenden, je nach dem welche Rechte der Mitarbeiter hat
			TabPagesAnzeigeAnpassen(tcFormular, "B2", "B3", "B4", "B5", "B6", "B7", this.tpAnwesenheiten,
				this.tpProjektstunden, this.tpUrlaub, this.tpFehlzeiten, this.tpZeitkonto, this.tpVortrag);
			this.ucSuchPanel.SpaltenOhneRechtAusblenden();
		}

		/// <summary>
		/// Legt die Steuerelemente an, die die Maske deklariert, in der schlichtesten Form: Suchpanel links, die
		/// Registerkarten füllen den Rest; jede Karte reiht ihre Gruppen im Fluss, eine Gruppe stellt Beschriftung
		/// und Feld paarweise nebeneinander, eine Liste füllt ihre Gruppe. Die Ereignisse gehen an die Handler der Maske.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tcFormular = new ZephirTabControl();
			this.tpAnwesenheiten = new TabPage();
			this.tpFehlzeiten = new TabPage();
			this.tpZeitkonto = new TabPage();
			this.tpProjektstunden = new TabPage();
			this.ucSuchPanel = new ArbeitszeitSuchPanel();
			this.grpKrankenstatistik = new GroupBox();
			this.tbKrankGes = new IntegerTextBox();
			this.tbKrankVJ = new IntegerTextBox();
			this.tbKrankAkt = new IntegerTextBox();
			this.label41 = new ZephirLabel();
			this.label40 = new ZephirLabel();
			this.label29 = new ZephirLabel();
			this.KrankmeldGroupBox = new FocusableGroupBox();
			this.lvKrankmeldung = new EditableListView();
			this.chKrankVon = new ColumnHeader();
			this.chKrankBis = new ColumnHeader();
			this.chKrankMeldArt = new ColumnHeader();
			this.chKrankBemerkungen = new ColumnHeader();
			this.groupBox2 = new GroupBox();
			this.laGrund = new ZephirLabel();
			this.tbBis = new ZephirTextBox();
			this.tbStatus = new ZephirTextBox();
			this.label7 = new ZephirLabel();
			this.label6 = new ZephirLabel();
			this.FehlzeitenGroupBox = new FocusableGroupBox();
			this.lvFehlzeiten = new EditableListView();
			this.chFehlzeitVon = new ColumnHeader();
			this.chFehlzeitBis = new ColumnHeader();
			this.chStundenVon = new ColumnHeader();
			this.chStundenBis = new ColumnHeader();
			this.chFehlzeitart = new ColumnHeader();
			this.chBemerkung = new ColumnHeader();
			this.AnwesenheitenGroupBox = new FocusableGroupBox();
			this.lvAnwesenheiten = new EditableListView();
			this.chMonat = new ColumnHeader();
			this.chDatum = new ColumnHeader();
			this.chUhrzeitVon = new ColumnHeader();
			this.chUhrzeitBis = new ColumnHeader();
			this.chStatus = new ColumnHeader();
			this.chBemerkungen = new ColumnHeader();
			this.label9 = new ZephirLabel();
			this.label11 = new ZephirLabel();
			this.label4 = new ZephirLabel();
			this.label2 = new ZephirLabel();
			this.label1 = new ZephirLabel();
			this.label14 = new ZephirLabel();
			this.label13 = new ZephirLabel();
			this.panel1 = new Panel();
			this.ucDateAnzeige = new ZephirDatePicker();
			this.raAuswahlDatum = new ZephirRadioButton();
			this.raAktDatum = new ZephirRadioButton();
			this.panel2 = new Panel();
			this.raAuswahlMonat = new ZephirRadioButton();
			this.raLfdMonat = new ZephirRadioButton();
			this.cobMonat = new ZephirComboBox();
			this.panel3 = new Panel();
			this.raAuswahlJahr = new ZephirRadioButton();
			this.raLfdJahr = new ZephirRadioButton();
			this.cobJahr = new ZephirComboBox();
			this.tpUrlaub = new TabPage();
			this.grpUrlaubskonto = new GroupBox();
			this.tbVerfallen = new DecimalTextBox();
			this.label39 = new ZephirLabel();
			this.label38 = new ZephirLabel();
			this.tbGenVJ = new DecimalTextBox();
			this.tbGesamt = new DecimalTextBox();
			this.tbResttage = new DecimalTextBox();
			this.tbGenommen = new DecimalTextBox();
			this.tbZusatzurlaub = new DecimalTextBox();
			this.tbRestVJ = new DecimalTextBox();
			this.tbUrlaubstage = new DecimalTextBox();
			this.label8 = new ZephirLabel();
			this.label10 = new ZephirLabel();
			this.label23 = new ZephirLabel();
			this.label24 = new ZephirLabel();
			this.label25 = new ZephirLabel();
			this.label46 = new ZephirLabel();
			this.UrlaubGroupBox = new FocusableGroupBox();
			this.lvUrlaub = new EditableListView();
			this.chKürzel = new ColumnHeader();
			this.chUrlaubsjahr = new ColumnHeader();
			this.chVon1 = new ColumnHeader();
			this.chBis1 = new ColumnHeader();
			this.chbeantragteTage = new ColumnHeader();
			this.chUrlaubsvertretung = new ColumnHeader();
			this.chBemerkungen1 = new ColumnHeader();
			this.cbGebucht = new ZephirCheckBox();
			this.cbGebuchtKrank = new ZephirCheckBox();
			this.cbGebuchtFehlzeit = new ZephirCheckBox();
			this.laStatus = new ZephirLabel();
			this.grpAnzeigeAnwesenheit = new GroupBox();
			this.groupBox4 = new GroupBox();
			this.tbUrlaubFolgejahr = new DecimalTextBox();
			this.tbBeanspruchtFolgejahr = new DecimalTextBox();
			this.label19 = new ZephirLabel();
			this.label20 = new ZephirLabel();
			this.label21 = new ZephirLabel();
			this.tbRestFolgejahr = new DecimalTextBox();
			this.tbKrankFolgejahr = new IntegerTextBox();
			this.label22 = new ZephirLabel();
			this.label5 = new ZephirLabel();
			this.raFolgemonat = new ZephirRadioButton();
			this.raFolgejahr = new ZephirRadioButton();
			this.laKeineKrankmeldung = new ZephirLabel();
			this.laKeineFehlzeiten = new ZephirLabel();
			this.laKeineUrlaube = new ZephirLabel();
			this.tpVortrag = new TabPage();
			this.gbVortrag = new GroupBox();
			this.label26 = new ZephirLabel();
			this.label27 = new ZephirLabel();
			this.label28 = new ZephirLabel();
			this.tbStundenvortrag = new DecimalTextBox();
			this.tbUrlaubsvotrag = new DecimalTextBox();
			this.lalfdMonat = new ZephirLabel();
			this.lafolgeMonat = new ZephirLabel();
			this.lalaufJahr = new ZephirLabel();
			this.laFolgeJahr = new ZephirLabel();
			this.label30 = new ZephirLabel();
			this.tbKrankentageVortrag = new IntegerTextBox();
			this.laFehlzeit = new ZephirLabel();
			this.fgbArbeitszeitkontoübersicht = new FocusableGroupBox();
			this.label3 = new ZephirLabel();
			this.label31 = new ZephirLabel();
			this.label32 = new ZephirLabel();
			this.cobÜbersichtMonat = new ZephirComboBox();
			this.cobÜbersichtJahr = new ZephirComboBox();
			this.label33 = new ZephirLabel();
			this.label34 = new ZephirLabel();
			this.label35 = new ZephirLabel();
			this.label36 = new ZephirLabel();
			this.laüberstundevortrag = new ZephirLabel();
			this.laüberstundenleih = new ZephirLabel();
			this.cmdrucken = new ContextMenu();
			this.label12 = new ZephirLabel();
			this.label37 = new ZephirLabel();
			this.label43 = new ZephirLabel();
			this.label42 = new ZephirLabel();
			this.gbÜberstunden = new GroupBox();
			this.gbArbeitsstunden = new GroupBox();
			this.gbStundensaldo = new GroupBox();
			this.tbSoll = new ZephirTextBox();
			this.tbIst = new ZephirTextBox();
			this.tbFehl = new ZephirTextBox();
			this.tbDiffJahr = new ZephirTextBox();
			this.tbDiffFM = new ZephirTextBox();
			this.tbFehlJahr = new ZephirTextBox();
			this.tbIstJahr = new ZephirTextBox();
			this.tbSollJahr = new ZephirTextBox();
			this.tbFehlFM = new ZephirTextBox();
			this.tbIstFM = new ZephirTextBox();
			this.tbSollFM = new ZephirTextBox();
			this.tbDiff = new ZephirTextBox();
			this.tbÜberstdVortrag = new ZephirTextBox();
			this.tbÜberstdGenommen = new ZephirTextBox();
			this.tbÜberstdDiff = new ZephirTextBox();
			this.tbSSaldoDif = new ZephirTextBox();
			this.tbStundenSaldoFolgeMon = new ZephirTextBox();
			this.tbStundeSaldoLfdMon = new ZephirTextBox();
			this.tbStundenSaldoVortrag = new ZephirTextBox();
			this.tbÜbersichtüberstunden = new ZephirTextBox();
			this.tbÜbersichtDiffernzstunden = new ZephirTextBox();
			this.tbÜbsersichtFehlstunden = new ZephirTextBox();
			this.tbÜbsersichtIststunden = new ZephirTextBox();
			this.tbÜbersichtSollstunden = new ZephirTextBox();
			this.ucMitarbeiterRessourcen = new MitarbeiterRessourcenListView();
			this.gbLinie2 = new GroupBox();
			this.gbLinie1 = new GroupBox();
			this.gbLinie3 = new GroupBox();
			this.tsDruckenDropDown = new ToolStripSplitButton();
			this.allepersAnwesenheit = new ToolStripMenuItem();
			this.allepers = new ToolStripMenuItem();
			this.einzelpers = new ToolStripMenuItem();
			this.allefremdAnwesenheit = new ToolStripMenuItem();
			this.Berufsgenossenschafft = new ToolStripMenuItem();
			this.miEinzel = new ToolStripMenuItem();
			this.miAlleKrankTage = new ToolStripMenuItem();
			this.SuspendLayout();
			// Drucken: die Einträge des Druckmenüs
			this.tsDruckenDropDown.Text = Sprachtools.Translate("Drucken");
			this.tsDruckenDropDown.Name = "tsDruckenDropDown";
			this.tsDruckenDropDown.DropDownItems.AddRange(new ToolStripItem[] { this.miEinzel, this.einzelpers, this.allepers, this.allepersAnwesenheit, this.allefremdAnwesenheit, this.miAlleKrankTage, this.Berufsgenossenschafft });
			this.miEinzel.Text = Sprachtools.Translate("Einzeldruck");
			this.einzelpers.Text = Sprachtools.Translate("Arbeitsplanung einzeln");
			this.allepers.Text = Sprachtools.Translate("Arbeitsplanung alle Mitarbeiter");
			this.allepersAnwesenheit.Text = Sprachtools.Translate("Alle Mitarbeiter");
			this.allefremdAnwesenheit.Text = Sprachtools.Translate("Alle Leiharbeiter");
			this.miAlleKrankTage.Text = Sprachtools.Translate("Krankentage aller Mitarbeiter");
			this.Berufsgenossenschafft.Text = Sprachtools.Translate("Berufsgenossenschaft");
			this.miEinzel.Click += this.miEinzel_Click;
			this.einzelpers.Click += this.einzelpers_Click;
			this.allepers.Click += this.allepers_Click;
			this.allepersAnwesenheit.Click += this.allepersAnwesenheit_Click;
			this.allefremdAnwesenheit.Click += this.allefremdAnwesenheit_Click;
			this.miAlleKrankTage.Click += this.miAlleKrankTage_Click;
			this.Berufsgenossenschafft.Click += this.Berufsgenossenschafft_Click;

			// Listen und ihre Spalten
			Spalten(this.lvAnwesenheiten, this.chMonat, "Monat", this.chDatum, "Datum", this.chUhrzeitVon, "Von", this.chUhrzeitBis, "Bis", this.chStatus, "Status", this.chBemerkungen, "Bemerkungen");
			Spalten(this.lvFehlzeiten, this.chFehlzeitVon, "Von", this.chFehlzeitBis, "Bis", this.chStundenVon, "Uhrzeit von", this.chStundenBis, "Uhrzeit bis", this.chFehlzeitart, "Fehlzeitart", this.chBemerkung, "Bemerkung");
			Spalten(this.lvKrankmeldung, this.chKrankVon, "Von", this.chKrankBis, "Bis", this.chKrankMeldArt, "Meldungsart", this.chKrankBemerkungen, "Bemerkungen");
			Spalten(this.lvUrlaub, this.chKürzel, "Kürzel", this.chUrlaubsjahr, "Urlaubsjahr", this.chVon1, "Von", this.chBis1, "Bis", this.chbeantragteTage, "Tage", this.chUrlaubsvertretung, "Vertretung", this.chBemerkungen1, "Bemerkungen");

			// Anwesenheiten: Anzeigezeitraum (Datum, Monat, Jahr je in ihrem Panel), Status, Liste
			Knopf(this.raAktDatum, "Aktuelles Datum");
			Knopf(this.raAuswahlDatum, "Datum");
			Knopf(this.raLfdMonat, "Lfd. Monat");
			Knopf(this.raFolgemonat, "Folgemonat");
			Knopf(this.raAuswahlMonat, "Monat");
			Knopf(this.raLfdJahr, "Lfd. Jahr");
			Knopf(this.raFolgejahr, "Folgejahr");
			Knopf(this.raAuswahlJahr, "Jahr");
			Fluss(this.panel1, this.raAktDatum, this.raAuswahlDatum, this.ucDateAnzeige);
			Fluss(this.panel2, this.raLfdMonat, this.lalfdMonat, this.raFolgemonat, this.lafolgeMonat, this.raAuswahlMonat, this.cobMonat);
			Fluss(this.panel3, this.raLfdJahr, this.lalaufJahr, this.raFolgejahr, this.laFolgeJahr, this.raAuswahlJahr, this.cobJahr);
			Beschriften(this.label9, "Datum");
			Beschriften(this.label11, "Monat");
			Beschriften(this.label4, "Jahr");
			Tabelle(this.grpAnzeigeAnwesenheit, "Anzeige", 2, this.label9, this.panel1, this.label11, this.panel2, this.label4, this.panel3);
			Beschriften(this.label6, "Status");
			Beschriften(this.label7, "bis");
			Beschriften(this.laGrund, "Grund");
			Tabelle(this.groupBox2, "Status", 5, this.label6, this.tbStatus, this.label7, this.tbBis, this.laGrund, null, null, null, null, this.laStatus);
			Liste(this.AnwesenheitenGroupBox, "Anwesenheiten", this.lvAnwesenheiten);
			Seite(this.tpAnwesenheiten, "Anwesenheiten", this.grpAnzeigeAnwesenheit, this.groupBox2, this.AnwesenheitenGroupBox);

			// Fehlzeiten: Krankenstatistik, Krankmeldungen, Fehlzeiten
			Häkchen(this.cbGebuchtKrank, "Gebuchte Krankmeldungen anzeigen");
			Häkchen(this.cbGebuchtFehlzeit, "Gebuchte Fehlzeiten anzeigen");
			Beschriften(this.label29, "Aktuelles Jahr");
			Beschriften(this.label40, "Vorjahr");
			Beschriften(this.label41, "Gesamt");
			Beschriften(this.label22, "Folgejahr");
			Tabelle(this.grpKrankenstatistik, "Krankenstatistik (Tage)", 4, this.label29, this.tbKrankAkt, this.label40, this.tbKrankVJ, this.label41, this.tbKrankGes, this.label22, this.tbKrankFolgejahr);
			Beschriften(this.laKeineKrankmeldung, "Keine Krankmeldungen vorhanden");
			Beschriften(this.laKeineFehlzeiten, "Keine Fehlzeiten vorhanden");
			Beschriften(this.laFehlzeit, "");
			Liste(this.KrankmeldGroupBox, "Krankmeldungen", this.lvKrankmeldung, this.laKeineKrankmeldung);
			Liste(this.FehlzeitenGroupBox, "Fehlzeiten", this.lvFehlzeiten, this.laKeineFehlzeiten, this.laFehlzeit);
			Seite(this.tpFehlzeiten, "Fehlzeiten", this.grpKrankenstatistik, this.cbGebuchtKrank, this.KrankmeldGroupBox, this.cbGebuchtFehlzeit, this.FehlzeitenGroupBox);

			// Urlaub: Urlaubskonto, Folgejahr, Urlaubsliste
			Häkchen(this.cbGebucht, "Gebuchte Urlaube anzeigen");
			Beschriften(this.label8, "Urlaubstage");
			Beschriften(this.label10, "Zusatzurlaub");
			Beschriften(this.label23, "Rest Vorjahr");
			Beschriften(this.label46, "Verfallen");
			Beschriften(this.label24, "Gesamt");
			Beschriften(this.label25, "Genommen");
			Beschriften(this.label38, "Genommen aus Vorjahr");
			Beschriften(this.label39, "Resttage");
			Tabelle(this.grpUrlaubskonto, "Urlaubskonto", 4, this.label8, this.tbUrlaubstage, this.label10, this.tbZusatzurlaub, this.label23, this.tbRestVJ, this.label46, this.tbVerfallen,
				this.label24, this.tbGesamt, this.label25, this.tbGenommen, this.label38, this.tbGenVJ, this.label39, this.tbResttage);
			Beschriften(this.label19, "Urlaub");
			Beschriften(this.label20, "Beansprucht");
			Beschriften(this.label21, "Rest");
			Tabelle(this.groupBox4, "Folgejahr", 6, this.label19, this.tbUrlaubFolgejahr, this.label20, this.tbBeanspruchtFolgejahr, this.label21, this.tbRestFolgejahr);
			Beschriften(this.laKeineUrlaube, "Keine Urlaube vorhanden");
			Liste(this.UrlaubGroupBox, "Urlaub", this.lvUrlaub, this.laKeineUrlaube);
			Seite(this.tpUrlaub, "Urlaub", this.grpUrlaubskonto, this.groupBox4, this.cbGebucht, this.UrlaubGroupBox);

			// Zeitkonto: Arbeitsstunden (Zeilen laufender Monat, Folgemonat, Jahr; Spalten Soll, Ist, Fehl, Differenz),
			// Überstunden, Stundensaldo, Übersicht eines gewählten Monats
			Beschriften(this.label12, "Soll");
			Beschriften(this.label37, "Ist");
			Beschriften(this.label43, "Fehl");
			Beschriften(this.label42, "Differenz");
			Beschriften(this.label2, "Lfd. Monat");
			Beschriften(this.label1, "Folgemonat");
			Beschriften(this.label14, "Jahr");
			Tabelle(this.gbArbeitsstunden, "Arbeitsstunden", 5, null, this.label12, this.label37, this.label43, this.label42,
				this.label2, this.tbSoll, this.tbIst, this.tbFehl, this.tbDiff,
				this.label1, this.tbSollFM, this.tbIstFM, this.tbFehlFM, this.tbDiffFM,
				this.label14, this.tbSollJahr, this.tbIstJahr, this.tbFehlJahr, this.tbDiffJahr);
			Linie(this.gbArbeitsstunden, this.gbLinie1);
			Beschriften(this.laüberstundevortrag, "Überstundenvortrag");
			Beschriften(this.laüberstundenleih, "Überstunden Vormonat");
			Beschriften(this.label13, "Genommen");
			Beschriften(this.label5, "Differenz");
			Tabelle(this.gbÜberstunden, "Überstunden", 3, this.laüberstundevortrag, this.laüberstundenleih, this.tbÜberstdVortrag, this.label13, null, this.tbÜberstdGenommen, this.label5, null, this.tbÜberstdDiff);
			Linie(this.gbÜberstunden, this.gbLinie2);
			Tabelle(this.gbStundensaldo, "Stundensaldo", 2, "Vortrag", this.tbStundenSaldoVortrag, "Lfd. Monat", this.tbStundeSaldoLfdMon, "Folgemonat", this.tbStundenSaldoFolgeMon, "Differenz", this.tbSSaldoDif);
			Linie(this.gbStundensaldo, this.gbLinie3);
			Beschriften(this.label3, "Jahr");
			Beschriften(this.label31, "Monat");
			Beschriften(this.label32, "Sollstunden");
			Beschriften(this.label33, "Iststunden");
			Beschriften(this.label34, "Fehlstunden");
			Beschriften(this.label35, "Differenz");
			Beschriften(this.label36, "Überstunden");
			Tabelle(this.fgbArbeitszeitkontoübersicht, "Arbeitszeitkonto-Übersicht", 4, this.label3, this.cobÜbersichtJahr, this.label31, this.cobÜbersichtMonat,
				this.label32, this.tbÜbersichtSollstunden, this.label33, this.tbÜbsersichtIststunden, this.label34, this.tbÜbsersichtFehlstunden,
				this.label35, this.tbÜbersichtDiffernzstunden, this.label36, this.tbÜbersichtüberstunden);
			Seite(this.tpZeitkonto, "Zeitkonto", this.gbArbeitsstunden, this.gbÜberstunden, this.gbStundensaldo, this.fgbArbeitszeitkontoübersicht);

			// Vortrag: Anfangswerte vor dem ersten Jahresabschluss
			Beschriften(this.label26, "Stundenvortrag");
			Beschriften(this.label27, "Urlaubsvortrag");
			Beschriften(this.label28, "Krankentage");
			Beschriften(this.label30, "");
			Tabelle(this.gbVortrag, "Vortrag", 2, this.label26, this.tbStundenvortrag, this.label27, this.tbUrlaubsvotrag, this.label28, this.tbKrankentageVortrag, this.label30);
			Seite(this.tpVortrag, "Vortrag", this.gbVortrag);

			// Projektstunden: die Ressourcenliste des Mitarbeiters
			this.tpProjektstunden.Text = Sprachtools.Translate("Projektstunden");
			this.ucMitarbeiterRessourcen.Dock = DockStyle.Fill;
			this.tpProjektstunden.Controls.Add(this.ucMitarbeiterRessourcen);

			this.tcFormular.TabPages.AddRange(new TabPage[] { this.tpAnwesenheiten, this.tpFehlzeiten, this.tpUrlaub, this.tpZeitkonto, this.tpProjektstunden, this.tpVortrag });
			this.tcFormular.Dock = DockStyle.Fill;
			this.ucSuchPanel.Dock = DockStyle.Left;
			this.ucSuchPanel.Width = 300;

			// Ereignisse
			this.tcFormular.SelectedIndexChanged += this.tcFormular_SelectedIndexChanged;
			this.AnwesenheitenGroupBox.GotFocus += this.AnwesenheitenGroupBox_GotFocus;
			this.AnwesenheitenGroupBox.LostFocus += this.AnwesenheitenGroupBox_LostFocus;
			this.FehlzeitenGroupBox.GotFocus += this.FehlzeitenGroupBox_GotFocus;
			this.FehlzeitenGroupBox.LostFocus += this.FehlzeitenGroupBox_LostFocus;
			this.KrankmeldGroupBox.GotFocus += this.KrankmeldGroupBox_GotFocus;
			this.KrankmeldGroupBox.LostFocus += this.KrankmeldGroupBox_LostFocus;
			this.UrlaubGroupBox.GotFocus += this.UrlaubGroupBox_GotFocus;
			this.UrlaubGroupBox.LostFocus += this.UrlaubGroupBox_LostFocus;
			// the project hours have no group box of their own (AnzeigeProjektstundenGroupBox): their list takes its handlers
			this.ucMitarbeiterRessourcen.GotFocus += this.AnzeigeProjektstundenGroupBox_GotFocus;
			this.ucMitarbeiterRessourcen.LostFocus += this.AnzeigeProjektstundenGroupBox_LostFocus;
			this.lvAnwesenheiten.ItemHinzufügen += this.lvAnwesenheiten_ItemHinzufügen;
			this.lvAnwesenheiten.ItemBearbeiten += this.lvAnwesenheiten_ItemBearbeiten;
			this.lvAnwesenheiten.ItemLöschen += this.lvAnwesenheiten_ItemLöschen;
			this.lvAnwesenheiten.SelectedIndexChanged += this.lvAnwesenheiten_SelectedIndexChanged;
			this.lvFehlzeiten.ItemHinzufügen += this.lvFehlzeiten_ItemHinzufügen;
			this.lvFehlzeiten.ItemBearbeiten += this.lvFehlzeiten_ItemBearbeiten;
			this.lvFehlzeiten.ItemLöschen += this.lvFehlzeiten_ItemLöschen;
			this.lvFehlzeiten.SelectedIndexChanged += this.lvFehlzeiten_SelectedIndexChanged;
			this.lvKrankmeldung.ItemHinzufügen += this.lvKrankmeldung_ItemHinzufügen;
			this.lvKrankmeldung.ItemBearbeiten += this.lvKrankmeldung_ItemBearbeiten;
			this.lvKrankmeldung.ItemLöschen += this.lvKrankmeldung_ItemLöschen;
			this.lvKrankmeldung.SelectedIndexChanged += this.lvKrankmeldung_SelectedIndexChanged;
			this.lvUrlaub.ItemHinzufügen += this.lvUrlaub_ItemHinzufügen;
			this.lvUrlaub.ItemBearbeiten += this.lvUrlaub_ItemBearbeiten;
			this.lvUrlaub.ItemLöschen += this.lvUrlaub_ItemLöschen;
			this.lvUrlaub.SelectedIndexChanged += this.UrlaubListView_SelectedIndexChanged;
			this.cbGebucht.CheckedChanged += this.cbGebucht_CheckedChanged;
			this.cbGebuchtKrank.CheckedChanged += this.cbGebuchtKrank_CheckedChanged;
			this.cbGebuchtFehlzeit.CheckedChanged += this.cbGebuchtFehlzeit_CheckedChanged;
			this.cobJahr.SelectedIndexChanged += this.cobJahr_SelectedIndexChanged;
			this.cobMonat.SelectedIndexChanged += this.cobMonat_SelectedIndexChanged;
			this.cobÜbersichtJahr.ContentChanged += this.cobÜbersichtJahr_ContentChanged;
			this.cobÜbersichtMonat.ContentChanged += this.cobÜbersichtMonat_ContentChanged;
			this.raAktDatum.CheckedChanged += this.raAktDatum_CheckedChanged;
			this.raAuswahlDatum.CheckedChanged += this.raAuswahlDatum_CheckedChanged;
			this.raAuswahlJahr.CheckedChanged += this.raAuswahlJahr_CheckedChanged;
			this.raAuswahlMonat.CheckedChanged += this.raAuswahlMonat_CheckedChanged;
			this.raFolgejahr.CheckedChanged += this.raFolgejahr_CheckedChanged;
			this.raFolgemonat.CheckedChanged += this.raFolgemonat_CheckedChanged;
			this.raLfdJahr.CheckedChanged += this.raLfdJahr_CheckedChanged;
			this.raLfdMonat.CheckedChanged += this.raLfdMonat_CheckedChanged;
			this.ucDateAnzeige.ContentChanged += this.ucDateAnzeige_ContentChanged;
			this.tbRestVJ.Leave += this.tbRestVJ_Leave;
			this.tbRestVJ.Validated += this.tbRestVJ_Validated;
			this.tbUrlaubstage.Validated += this.tbUrlaubstage_Validated;
			this.tbVerfallen.Leave += this.tbVerfallen_Leave;
			this.tbZusatzurlaub.Validated += this.tbZusatzurlaub_Validated;

			this.ClientSize = new Size(1000, 680);
			this.Controls.Add(this.tcFormular);
			this.Controls.Add(this.ucSuchPanel);
			this.Text = Sprachtools.Translate("Zeitwirtschaft");
			this.ResumeLayout(false);
		}

		/// <summary>Spalten einer Liste mit ihren Überschriften (Spalte, Text, Spalte, Text …).</summary>
		private static void Spalten(ListView Liste, params object[] SpalteText)
		{
			for (int i = 0; i + 1 < SpalteText.Length; i += 2)
			{
				ColumnHeader ch = (ColumnHeader)SpalteText[i];
				ch.Text = Sprachtools.Translate((string)SpalteText[i + 1]);
				ch.Width = 100;
				Liste.Columns.Add(ch);
			}
		}

		private static void Beschriften(Label Beschriftung, string Text)
		{
			Beschriftung.Text = Text.Length > 0 ? Sprachtools.Translate(Text) : "";
			Beschriftung.AutoSize = true;
		}

		private static void Knopf(RadioButton Knopf, string Text)
		{
			Knopf.Text = Sprachtools.Translate(Text);
			Knopf.AutoSize = true;
		}

		private static void Häkchen(CheckBox Häkchen, string Text)
		{
			Häkchen.Text = Sprachtools.Translate(Text);
			Häkchen.AutoSize = true;
		}

		/// <summary>Die Steuerelemente eines Panels nebeneinander (die Optionsfelder eines Panels bilden eine Gruppe).</summary>
		private static void Fluss(Panel Panel, params Control[] Inhalt)
		{
			Panel.Size = new Size(560, 30);
			FlowLayoutPanel fluss = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.LeftToRight, WrapContents = false };
			fluss.Controls.AddRange(Inhalt);
			Panel.Controls.Add(fluss);
		}

		/// <summary>
		/// Gruppe, deren Zellen zeilenweise in Spalten stehen: ein Steuerelement, ein Text (wird eine Beschriftung)
		/// oder null (leere Zelle).
		/// </summary>
		private static void Tabelle(GroupBox Gruppe, string Text, int Spalten, params object[] Zellen)
		{
			Gruppe.Text = Sprachtools.Translate(Text);
			TableLayoutPanel tabelle = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = Spalten, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
			foreach (object zelle in Zellen)
			{
				Control c = zelle as Control;
				if (c == null && zelle is string)
					c = new ZephirLabel { Text = Sprachtools.Translate((string)zelle), AutoSize = true };
				tabelle.Controls.Add(c ?? new Label { AutoSize = true });
			}
			Gruppe.Controls.Add(tabelle);
			Gruppe.AutoSize = true;
			Gruppe.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			Gruppe.MinimumSize = new Size(320, 0);
		}

		/// <summary>Trennlinie unten in einer Gruppe.</summary>
		private static void Linie(GroupBox Gruppe, GroupBox Linie)
		{
			Linie.Height = 2;
			Linie.Dock = DockStyle.Bottom;
			Gruppe.Controls.Add(Linie);
		}

		/// <summary>Gruppe, die ihre Liste füllt; Hinweise stehen über der Liste.</summary>
		private static void Liste(GroupBox Gruppe, string Text, Control Liste, params Control[] Hinweise)
		{
			Gruppe.Text = Sprachtools.Translate(Text);
			Gruppe.Size = new Size(640, 200);
			Liste.Dock = DockStyle.Fill;
			Gruppe.Controls.Add(Liste);
			foreach (Control h in Hinweise)
			{
				h.Dock = DockStyle.Top;
				Gruppe.Controls.Add(h);
			}
		}

		/// <summary>Registerkarte mit ihrer Beschriftung; die Gruppen stehen im Fluss untereinander.</summary>
		private static void Seite(TabPage Seite, string Text, params Control[] Inhalt)
		{
			Seite.Text = Sprachtools.Translate(Text);
			FlowLayoutPanel fluss = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = true };
			fluss.Controls.AddRange(Inhalt);
			Seite.Controls.Add(fluss);
		}
	}
}
