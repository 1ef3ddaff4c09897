using System.Windows.Forms;
using PersonalModul.Unternehmensstruktur;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using BaseControls = WindowsControlLibrary.BaseControls;
using SpecialControls = WindowsControlLibrary.SpecialControls;

namespace PersonalModul
{
	/// <summary>
	/// Designer-Teil der Personalmaske (im ersten Stand fehlt er): Anlage der Steuerelemente, die die Maske
	/// deklariert, und Anschluss ihrer Ereignis-Handler.
	/// </summary>
	public partial class PersonalFormular
	{
		/// <summary>
		/// Legt die Steuerelemente an, die die Maske deklariert, in der schlichtesten Form: Suchpanel links, die
		/// Registerkarten füllen den Rest, jede Karte reiht ihre Felder und Gruppen im Fluss; die Ereignisse gehen an
		/// die Handler der Maske.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.cobFaxVorw = new InputHelperCombo();
			this.tbVerrechnung = new SpecialControls.DecimalTextBox();
			this.tbLohnkosten_min = new SpecialControls.DecimalTextBox();
			this.tbStundenlohn = new SpecialControls.DecimalTextBox();
			this.tbFaktorVKKalk = new SpecialControls.DecimalTextBox();
			this.tbVWL_Monat = new SpecialControls.DecimalTextBox();
			this.cobGehaltsgruppe = new SpecialControls.EditableComboBox();
			this.cobLohngruppe = new SpecialControls.EditableComboBox();
			this.cobKrankenkasse = new SpecialControls.EditableComboBox();
			this.tbSozialversicherungsnummer = new BaseControls.ZephirTextBox();
			this.grpFinanzbuchhaltung = new GroupBox();
			this.grpLohndaten = new GroupBox();
			this.ucBankverbindung = new WindowsControlLibrary.BankenControls.KontenControls.BankverbindungPicker1();
			this.tcFormular = new BaseControls.ZephirTabControl();
			this.cobVorw = new InputHelperCombo();
			this.tabPagePersonal = new TabPage();
			this.label2 = new BaseControls.ZephirLabel();
			this.label3 = new BaseControls.ZephirLabel();
			this.label4 = new BaseControls.ZephirLabel();
			this.label12 = new BaseControls.ZephirLabel();
			this.label21 = new BaseControls.ZephirLabel();
			this.lKontonummer = new BaseControls.ZephirLabel();
			this.label27 = new BaseControls.ZephirLabel();
			this.label28 = new BaseControls.ZephirLabel();
			this.label30 = new BaseControls.ZephirLabel();
			this.label31 = new BaseControls.ZephirLabel();
			this.label32 = new BaseControls.ZephirLabel();
			this.label33 = new BaseControls.ZephirLabel();
			this.tbVorname = new BaseControls.ZephirTextBox();
			this.tbNachname = new BaseControls.ZephirTextBox();
			this.label47 = new BaseControls.ZephirLabel();
			this.groupBox8 = new GroupBox();
			this.label53 = new BaseControls.ZephirLabel();
			this.label52 = new BaseControls.ZephirLabel();
			this.label17 = new BaseControls.ZephirLabel();
			this.tbRentenversicherungsnummer = new BaseControls.ZephirTextBox();
			this.label57 = new BaseControls.ZephirLabel();
			this.cobAnrede = new SpecialControls.EditableComboBox();
			this.cobTitel = new SpecialControls.EditableTitelComboBox();
			this.cobFunktion = new SpecialControls.EditableComboBox();
			this.tbHandy = new BaseControls.ZephirTextBox();
			this.tbFax = new BaseControls.ZephirTextBox();
			this.tbTel = new BaseControls.ZephirTextBox();
			this.cobPersonenGruppe = new SpecialControls.EditableComboBox();
			this.label18 = new BaseControls.ZephirLabel();
			this.label49 = new BaseControls.ZephirLabel();
			this.label19 = new BaseControls.ZephirLabel();
			this.cobHandyVorw = new SpecialControls.EditableComboBox();
			this.passbild = new SpecialControls.PictureHolder();
			this.tbPager = new BaseControls.ZephirTextBox();
			this.GroupBox = new GroupBox();
			this.AngehörigeGroupBox = new WindowsControlLibrary.FocusableGroupBox();
			this.GroupBox4 = new GroupBox();
			this.ucAnschrift = new AnschriftsFeld();
			this.tbPrivPager = new BaseControls.ZephirTextBox();
			this.label1 = new BaseControls.ZephirLabel();
			this.cobPrivFaxVorw = new InputHelperCombo();
			this.cobPrivHandyVorw = new SpecialControls.EditableComboBox();
			this.cobPrivVorw = new InputHelperCombo();
			this.label51 = new BaseControls.ZephirLabel();
			this.tbPrivFax = new BaseControls.ZephirTextBox();
			this.tbPrivHandy = new BaseControls.ZephirTextBox();
			this.tbPrivTel = new BaseControls.ZephirTextBox();
			this.label11 = new BaseControls.ZephirLabel();
			this.label9 = new BaseControls.ZephirLabel();
			this.textBox9 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.textBox10 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label55 = new BaseControls.ZephirLabel();
			this.comboBox5 = new BaseControls.ZephirComboBox();
			this.label56 = new BaseControls.ZephirLabel();
			this.tbMatchcode = new BaseControls.ZephirTextBox();
			this.label34 = new BaseControls.ZephirLabel();
			this.grpSchicht = new GroupBox();
			this.ucSM = new Betriebskalender.SchichtModell.SchichtModellPicker();
			this.label43 = new BaseControls.ZephirLabel();
			this.laKeinAufbau = new BaseControls.ZephirLabel();
			this.cobSchichtArt = new BaseControls.ZephirComboBox();
			this.label37 = new BaseControls.ZephirLabel();
			this.tabPageFakturadaten = new TabPage();
			this.tabPageZeiterfassung = new TabPage();
			this.tabPageVertrauliches = new TabPage();
			this.tabPageDokumente = new TabPage();
			this.tbPersonalNummer = new SpecialControls.IntegerTextBox();
			this.label35 = new BaseControls.ZephirLabel();
			this.label36 = new BaseControls.ZephirLabel();
			this.grpKategorien = new WindowsControlLibrary.FocusableGroupBox();
			this.ucKategorienListe = new KategorienListenAnzeige();
			this.ucSuchPanel = new PersonalSuchPanel();
			this.AusleiheGroupBox = new WindowsControlLibrary.FocusableGroupBox();
			this.cbPPS = new BaseControls.ZephirCheckBox();
			this.cobPagerVorw = new SpecialControls.EditableComboBox();
			this.cobPrivPagerVorw = new SpecialControls.EditableComboBox();
			this.cobLohnGehalt = new BaseControls.ZephirComboBox();
			this.cobSteuerklasse = new SpecialControls.EditableComboBox();
			this.label26 = new BaseControls.ZephirLabel();
			this.AlternativeLohnGroupBox = new WindowsControlLibrary.FocusableGroupBox();
			this.lvAlternativeLohn = new SpecialControls.EditableListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chArt = new System.Windows.Forms.ColumnHeader();
			this.chKostensatz = new System.Windows.Forms.ColumnHeader();
			this.chFaktor = new System.Windows.Forms.ColumnHeader();
			this.chVerrechnung = new System.Windows.Forms.ColumnHeader();
			this.chALBemerkung = new System.Windows.Forms.ColumnHeader();
			this.lvAusleihe = new SpecialControls.EditableListView();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chAusleihdatum = new System.Windows.Forms.ColumnHeader();
			this.chRückgabefrist = new System.Windows.Forms.ColumnHeader();
			this.chGesamtmenge = new System.Windows.Forms.ColumnHeader();
			this.chAusgebucht = new System.Windows.Forms.ColumnHeader();
			this.chRestmenge = new System.Windows.Forms.ColumnHeader();
			this.chBemerkungen = new System.Windows.Forms.ColumnHeader();
			this.chRückgabedatum = new System.Windows.Forms.ColumnHeader();
			this.lvAngehörige = new SpecialControls.EditableListView();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chNachname = new System.Windows.Forms.ColumnHeader();
			this.chVorname = new System.Windows.Forms.ColumnHeader();
			this.chStraße = new System.Windows.Forms.ColumnHeader();
			this.chPostfach = new System.Windows.Forms.ColumnHeader();
			this.chPLZ = new System.Windows.Forms.ColumnHeader();
			this.chOrt = new System.Windows.Forms.ColumnHeader();
			this.chLand = new System.Windows.Forms.ColumnHeader();
			this.chBundesland = new System.Windows.Forms.ColumnHeader();
			this.chTelefon = new System.Windows.Forms.ColumnHeader();
			this.chEmail = new System.Windows.Forms.ColumnHeader();
			this.chGeburtstag = new System.Windows.Forms.ColumnHeader();
			this.chAnmerkungen = new System.Windows.Forms.ColumnHeader();
			this.label6 = new BaseControls.ZephirLabel();
			this.tbÜberstunden = new SpecialControls.DecimalTextBox();
			this.linkEmailPriv = new WindowsControlLibrary.ZephirLinkControl();
			this.linkWeb = new WindowsControlLibrary.ZephirLinkControl();
			this.tbWeb = new BaseControls.ZephirTextBox();
			this.tbGefahrtarifstelle = new BaseControls.ZephirTextBox();
			this.label7 = new BaseControls.ZephirLabel();
			this.laBereich = new BaseControls.ZephirLabel();
			this.ucBereich = new BereichePicker();
			this.ucKstPicker = new FiBuModul.Kostenstelle.KostenstellePicker();
			this.ucKtrPicker = new FiBuModul.Kostenstelle.KostenstellePicker();
			this.tbText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.grpText = new GroupBox();
			this.fgbdocControl = new WindowsControlLibrary.FocusableGroupBox();
			this.docControl1 = new DocControl();
			this.tbVWL_Monat2 = new SpecialControls.DecimalTextBox();
			this.label8 = new BaseControls.ZephirLabel();
			this.tbKinderfreibetrag = new SpecialControls.DecimalTextBox();
			this.label10 = new BaseControls.ZephirLabel();
			this.label20 = new BaseControls.ZephirLabel();
			this.cbKinderVorhanden = new BaseControls.ZephirCheckBox();
			this.splTextUndDokumente = new BaseControls.ZephirSplitter();
			this.tabPageKontakte = new System.Windows.Forms.TabPage();
			this.fgbKontakte = new WindowsControlLibrary.FocusableGroupBox();
			this.splPersonalTermineKontakte = new BaseControls.ZephirSplitter();
			this.fgbTermine = new WindowsControlLibrary.FocusableGroupBox();
			this.PlanungGroupBox = new WindowsControlLibrary.FocusableGroupBox();
			this.lvSchichtModell = new SpecialControls.EditableListView();
			this.chPos = new System.Windows.Forms.ColumnHeader();
			this.chSchichtmodellNr = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chDVon = new System.Windows.Forms.ColumnHeader();
			this.chDBis = new System.Windows.Forms.ColumnHeader();
			this.chAnfangsschicht = new System.Windows.Forms.ColumnHeader();
			this.splPersonalPlanungQualif = new BaseControls.ZephirSplitter();
			this.QualiGroupBox = new WindowsControlLibrary.FocusableGroupBox();
			this.lvQualifikation = new SpecialControls.EditableListView();
			this.chQualifikationsart = new System.Windows.Forms.ColumnHeader();
			this.chQualifikationstyp = new System.Windows.Forms.ColumnHeader();
			this.chBez = new System.Windows.Forms.ColumnHeader();
			this.chAbschluss = new System.Windows.Forms.ColumnHeader();
			this.chVon = new System.Windows.Forms.ColumnHeader();
			this.chBis = new System.Windows.Forms.ColumnHeader();
			this.chDauer = new System.Windows.Forms.ColumnHeader();
			this.chBewertung = new System.Windows.Forms.ColumnHeader();
			this.chBemerkung = new System.Windows.Forms.ColumnHeader();
			this.ucTermineDummy = new WindowsControlLibrary.Base.ZephirUserControl();
			this.ucKontakteDummy = new WindowsControlLibrary.Base.ZephirUserControl();
			this.laNummer = new BaseControls.ZephirLabel();
			this.gbZeitkonto = new System.Windows.Forms.GroupBox();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.chArbeitsplatz = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new GroupBox();
			this.tbEmail = new SpecialControls.EMailTextBox();
			this.tbPrivEmail = new SpecialControls.EMailTextBox();
			this.tsVerschieben = new System.Windows.Forms.ToolStripButton();
			this.lIBAN = new BaseControls.ZephirLabel();
			this.lKreditinstitut = new BaseControls.ZephirLabel();
			this.LabelDokArt = new WindowsControlLibrary.BaseControls.ZephirListBoxLabel();
			this.tbDokNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.PersönlichesGroupBox = new GroupBox();
			this.label5 = new BaseControls.ZephirLabel();
			this.tbGeburtsort = new BaseControls.ZephirTextBox();
			this.cobFamilienstand = new SpecialControls.EditableComboBox();
			this.dateAustritt = new BaseControls.ZephirDatePicker();
			this.dateEintritt = new BaseControls.ZephirDatePicker();
			this.dateGeburtstag = new BaseControls.ZephirDatePicker();
			this.label16 = new BaseControls.ZephirLabel();
			this.label13 = new BaseControls.ZephirLabel();
			this.label14 = new BaseControls.ZephirLabel();
			this.label15 = new BaseControls.ZephirLabel();
			this.cobAustrittsGrund = new SpecialControls.EditableComboBox();
			this.label59 = new BaseControls.ZephirLabel();
			this.buArbeitshistorie = new BaseControls.ZephirButton();
			this.lSteuerID = new BaseControls.ZephirLabel();
			this.tbSteuerID = new BaseControls.ZephirTextBox();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirMailButton1 = new FormularModul.ZephirMailButton();
			this.zephirCallButton2 = new WindowsControlLibrary.Customizing.ZephirCallButton();
			this.zephirCallButton1 = new WindowsControlLibrary.Customizing.ZephirCallButton();
			this.SuspendLayout();
			this.lvAlternativeLohn.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.chNummer, this.chArt, this.chKostensatz, this.chFaktor, this.chVerrechnung, this.chALBemerkung });
			this.chNummer.Text = Sprachtools.Translate("Nummer");
			this.chArt.Text = Sprachtools.Translate("Art");
			this.chKostensatz.Text = Sprachtools.Translate("Kostensatz");
			this.chFaktor.Text = Sprachtools.Translate("Faktor");
			this.chVerrechnung.Text = Sprachtools.Translate("Verrechnung");
			this.chALBemerkung.Text = Sprachtools.Translate("ALBemerkung");
			this.lvAusleihe.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.chBezeichnung, this.chAusleihdatum, this.chRückgabefrist, this.chGesamtmenge, this.chAusgebucht, this.chRestmenge, this.chBemerkungen, this.chRückgabedatum });
			this.chBezeichnung.Text = Sprachtools.Translate("Bezeichnung");
			this.chAusleihdatum.Text = Sprachtools.Translate("Ausleihdatum");
			this.chRückgabefrist.Text = Sprachtools.Translate("Rückgabefrist");
			this.chGesamtmenge.Text = Sprachtools.Translate("Gesamtmenge");
			this.chAusgebucht.Text = Sprachtools.Translate("Ausgebucht");
			this.chRestmenge.Text = Sprachtools.Translate("Restmenge");
			this.chBemerkungen.Text = Sprachtools.Translate("Bemerkungen");
			this.chRückgabedatum.Text = Sprachtools.Translate("Rückgabedatum");
			this.lvAngehörige.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.chStatus, this.chNachname, this.chVorname, this.chStraße, this.chPostfach, this.chPLZ, this.chOrt, this.chLand, this.chBundesland, this.chTelefon, this.chEmail, this.chGeburtstag, this.chAnmerkungen });
			this.chStatus.Text = Sprachtools.Translate("Status");
			this.chNachname.Text = Sprachtools.Translate("Nachname");
			this.chVorname.Text = Sprachtools.Translate("Vorname");
			this.chStraße.Text = Sprachtools.Translate("Straße");
			this.chPostfach.Text = Sprachtools.Translate("Postfach");
			this.chPLZ.Text = Sprachtools.Translate("PLZ");
			this.chOrt.Text = Sprachtools.Translate("Ort");
			this.chLand.Text = Sprachtools.Translate("Land");
			this.chBundesland.Text = Sprachtools.Translate("Bundesland");
			this.chTelefon.Text = Sprachtools.Translate("Telefon");
			this.chEmail.Text = Sprachtools.Translate("Email");
			this.chGeburtstag.Text = Sprachtools.Translate("Geburtstag");
			this.chAnmerkungen.Text = Sprachtools.Translate("Anmerkungen");
			this.lvSchichtModell.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.chPos, this.chSchichtmodellNr, this.chName, this.chDVon, this.chDBis, this.chAnfangsschicht, this.chArbeitsplatz });
			this.chPos.Text = Sprachtools.Translate("Pos");
			this.chSchichtmodellNr.Text = Sprachtools.Translate("SchichtmodellNr");
			this.chName.Text = Sprachtools.Translate("Name");
			this.chDVon.Text = Sprachtools.Translate("DVon");
			this.chDBis.Text = Sprachtools.Translate("DBis");
			this.chAnfangsschicht.Text = Sprachtools.Translate("Anfangsschicht");
			this.chArbeitsplatz.Text = Sprachtools.Translate("Arbeitsplatz");
			this.lvQualifikation.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.chQualifikationsart, this.chQualifikationstyp, this.chBez, this.chAbschluss, this.chVon, this.chBis, this.chDauer, this.chBewertung, this.chBemerkung });
			this.chQualifikationsart.Text = Sprachtools.Translate("Qualifikationsart");
			this.chQualifikationstyp.Text = Sprachtools.Translate("Qualifikationstyp");
			this.chBez.Text = Sprachtools.Translate("Bez");
			this.chAbschluss.Text = Sprachtools.Translate("Abschluss");
			this.chVon.Text = Sprachtools.Translate("Von");
			this.chBis.Text = Sprachtools.Translate("Bis");
			this.chDauer.Text = Sprachtools.Translate("Dauer");
			this.chBewertung.Text = Sprachtools.Translate("Bewertung");
			this.chBemerkung.Text = Sprachtools.Translate("Bemerkung");
			Gruppe(this.AlternativeLohnGroupBox, "AlternativeLohn", this.lvAlternativeLohn);
			Gruppe(this.AusleiheGroupBox, "Ausleihe", this.lvAusleihe);
			Gruppe(this.AngehörigeGroupBox, "Angehörige", this.lvAngehörige);
			Gruppe(this.PlanungGroupBox, "Planung", this.lvSchichtModell);
			Gruppe(this.QualiGroupBox, "Quali", this.lvQualifikation);
			Gruppe(this.fgbdocControl, "docControl", this.docControl1);
			Gruppe(this.fgbKontakte, "Kontakte", this.ucKontakteDummy);
			Gruppe(this.fgbTermine, "Termine", this.ucTermineDummy);
			Gruppe(this.grpKategorien, "Kategorien", this.ucKategorienListe);
			Gruppe(this.grpText, "Text", this.tbText);
			Gruppe(this.grpFinanzbuchhaltung, "Finanzbuchhaltung", this.ucBankverbindung);
			this.laNummer.Text = Sprachtools.Translate("Nummer");
			this.laBereich.Text = Sprachtools.Translate("Bereich");
			Seite(this.tabPagePersonal, "Personal", this.laNummer, this.tbPersonalNummer, this.cobAnrede, this.cobTitel, this.tbVorname, this.tbNachname, this.cobFunktion, this.cobPersonenGruppe, this.laBereich, this.ucBereich, this.tbMatchcode, this.cobVorw, this.tbTel, this.zephirCallButton1, this.cobFaxVorw, this.tbFax, this.cobHandyVorw, this.tbHandy, this.zephirCallButton2, this.cobPagerVorw, this.tbPager, this.tbEmail, this.zephirMailButton1, this.passbild, this.cbPPS, this.buArbeitshistorie, this.grpKategorien);
			Seite(this.tabPageFakturadaten, "Fakturadaten", this.tbVerrechnung, this.tbLohnkosten_min, this.tbStundenlohn, this.tbFaktorVKKalk, this.tbVWL_Monat, this.cobGehaltsgruppe, this.cobLohngruppe, this.cobKrankenkasse, this.tbSozialversicherungsnummer, this.tbRentenversicherungsnummer, this.AusleiheGroupBox, this.cobLohnGehalt, this.cobSteuerklasse, this.AlternativeLohnGroupBox, this.tbGefahrtarifstelle, this.ucKstPicker, this.ucKtrPicker, this.tbVWL_Monat2, this.tbKinderfreibetrag, this.cbKinderVorhanden, this.grpFinanzbuchhaltung);
			Seite(this.tabPageZeiterfassung, "Zeiterfassung", this.ucSM, this.cobSchichtArt, this.tbÜberstunden, this.PlanungGroupBox, this.QualiGroupBox);
			this.lSteuerID.Text = Sprachtools.Translate("Steuer-ID");
			Seite(this.tabPageVertrauliches, "Vertrauliches", this.ucAnschrift, this.cobPrivVorw, this.tbPrivTel, this.cobPrivFaxVorw, this.tbPrivFax, this.cobPrivHandyVorw, this.tbPrivHandy, this.cobPrivPagerVorw, this.tbPrivPager, this.linkEmailPriv, this.tbPrivEmail, this.linkWeb, this.tbWeb, this.textBox10, this.comboBox5, this.LabelDokArt, this.tbDokNr, this.tbGeburtsort, this.cobFamilienstand, this.dateGeburtstag, this.dateEintritt, this.dateAustritt, this.cobAustrittsGrund, this.lSteuerID, this.tbSteuerID, this.AngehörigeGroupBox);
			Seite(this.tabPageDokumente, "Dokumente", this.grpText, this.fgbdocControl);
			Seite(this.tabPageKontakte, "Kontakte", this.fgbKontakte, this.fgbTermine);
			this.tcFormular.TabPages.AddRange(new TabPage[] { this.tabPagePersonal, this.tabPageFakturadaten, this.tabPageZeiterfassung, this.tabPageVertrauliches, this.tabPageDokumente, this.tabPageKontakte });
			this.tcFormular.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucSuchPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.ucSuchPanel.Width = 300;
			this.tsVerschieben.Click += this.Bewerber_Einstellen;
			this.buArbeitshistorie.Click += this.buArbeitshistorie_Click;
			this.cbPPS.CheckedChanged += this.cbPPS_CheckedChanged;
			this.cobLohnGehalt.SelectedIndexChanged += this.cobLohnGehalt_SelectedIndexChanged;
			this.dateAustritt.Validated += this.dateAustritt_Validated;
			this.dateEintritt.ContentChanged += this.dateEintritt_ContentChanged;
			this.dateEintritt.Validated += this.dateEintritt_Validated;
			this.dateGeburtstag.Validated += this.dateGeburtstag_Validated;
			this.lvAlternativeLohn.SelectedIndexChanged += this.lvAlternativeLohn_SelectedIndexChanged;
			this.tbLohnkosten_min.Validated += this.tbLohnkosten_min_Validated;
			this.tbStundenlohn.Validated += this.tbStundenlohn_Validated;
			this.tcFormular.SelectedIndexChanged += this.tcFormular_SelectedIndexChanged;
			this.tabPageZeiterfassung.Enter += this.tabPageZeiterfassung_Enter;
			this.ucSM.ContentChanged += this.ucSM_ContentChanged;
			this.AlternativeLohnGroupBox.GotFocus += this.AlternativeLohnGroupBox_GotFocus;
			this.AlternativeLohnGroupBox.LostFocus += this.AlternativeLohnGroupBox_LostFocus;
			this.AusleiheGroupBox.GotFocus += this.AusleiheGroupBox_GotFocus;
			this.AusleiheGroupBox.LostFocus += this.AusleiheGroupBox_LostFocus;
			this.AngehörigeGroupBox.GotFocus += this.AngehörigeGroupBox_GotFocus;
			this.AngehörigeGroupBox.LostFocus += this.AngehörigeGroupBox_LostFocus;
			this.PlanungGroupBox.GotFocus += this.PlanungGroupBox_GotFocus;
			this.PlanungGroupBox.LostFocus += this.PlanungGroupBox_LostFocus;
			this.QualiGroupBox.GotFocus += this.QualiGroupBox_GotFocus;
			this.QualiGroupBox.LostFocus += this.QualiGroupBox_LostFocus;
			this.lvAlternativeLohn.ItemHinzufügen += this.lvAlternativeLohn_ItemHinzufügen;
			this.lvAlternativeLohn.ItemBearbeiten += this.lvAlternativeLohn_ItemBearbeiten;
			this.lvAlternativeLohn.ItemLöschen += this.lvAlternativeLohn_ItemLöschen;
			this.lvAngehörige.ItemHinzufügen += this.lvAngehörige_ItemHinzufügen;
			this.lvAngehörige.ItemBearbeiten += this.lvAngehörige_ItemBearbeiten;
			this.lvAngehörige.ItemLöschen += this.lvAngehörige_ItemLöschen;
			this.lvAusleihe.ItemHinzufügen += this.lvAusleihe_ItemHinzufügen;
			this.lvAusleihe.ItemBearbeiten += this.lvAusleihe_ItemBearbeiten;
			this.lvQualifikation.ItemHinzufügen += this.lvQualifikation_ItemHinzufügen;
			this.lvQualifikation.ItemBearbeiten += this.lvQualifikation_ItemBearbeiten;
			this.lvQualifikation.ItemLöschen += this.lvQualifikation_ItemLöschen;
			this.lvSchichtModell.ItemHinzufügen += this.lvSchichtModell_ItemHinzufügen;
			this.lvSchichtModell.ItemBearbeiten += this.lvSchichtModell_ItemBearbeiten;
			this.lvSchichtModell.ItemLöschen += this.lvSchichtModell_ItemLöschen;
			this.ClientSize = new System.Drawing.Size(1000, 680);
			this.Controls.Add(this.tcFormular);
			this.Controls.Add(this.ucSuchPanel);
			this.Text = Sprachtools.Translate("Personal");
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Registerkarte mit ihrer Beschriftung; die Felder stehen im Fluss untereinander, jede Beschriftung links
		/// neben dem Feld, das ihr folgt.
		/// </summary>
		private static void Seite(TabPage Seite, string Text, params Control[] Felder)
		{
			Seite.Text = Sprachtools.Translate(Text);
			FlowLayoutPanel fluss = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = true };
			fluss.Controls.AddRange(WindowsControlLibrary.Base.FeldZeilen.Bilden(Felder));
			Seite.Controls.Add(fluss);
		}

		/// <summary>
		/// Gruppe mit ihrer Beschriftung; ihr Inhalt füllt sie.
		/// </summary>
		private static void Gruppe(GroupBox Gruppe, string Text, params Control[] Inhalt)
		{
			Gruppe.Text = Sprachtools.Translate(Text);
			Gruppe.Size = new System.Drawing.Size(640, 200);
			foreach (Control c in Inhalt)
			{
				c.Dock = DockStyle.Fill;
				Gruppe.Controls.Add(c);
			}
		}
	}
}
