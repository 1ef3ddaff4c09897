using System.Windows.Forms;
using Betriebskalender.SchichtModell;
using FiBuModul.Kostenstelle;
using PersonalModul.Unternehmensstruktur;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;

namespace PersonalModul.Leiharbeiter
{
	/// <summary>
	/// Designer-Teil der Leiharbeitermaske (im ersten Stand fehlt er): Anlage der Steuerelemente, die die Maske
	/// deklariert, und Anschluss ihrer Ereignis-Handler.
	/// </summary>
	public partial class LeiharbeiterFormular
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
			this.tbSozialversicherungsnummer = new FenvitoTextBox();
			this.grpLohndaten = new GroupBox();
			this.tcFormular = new FenvitoTabControl();
			this.cobVorw = new InputHelperCombo();
			this.tabPagePersonal = new TabPage();
			this.label2 = new FenvitoLabel();
			this.label3 = new FenvitoLabel();
			this.label4 = new FenvitoLabel();
			this.label5 = new FenvitoLabel();
			this.label12 = new FenvitoLabel();
			this.label21 = new FenvitoLabel();
			this.tbVorname = new FenvitoTextBox();
			this.tbNachname = new FenvitoTextBox();
			this.label47 = new FenvitoLabel();
			this.groupBox8 = new GroupBox();
			this.label53 = new FenvitoLabel();
			this.label52 = new FenvitoLabel();
			this.label57 = new FenvitoLabel();
			this.label98 = new FenvitoLabel();
			this.label99 = new FenvitoLabel();
			this.cobAnrede = new EditableComboBox();
			this.cobTitel = new EditableComboBox();
			this.cobFunktion = new EditableComboBox();
			this.tbHandy = new FenvitoTextBox();
			this.tbFax = new FenvitoTextBox();
			this.tbTel = new FenvitoTextBox();
			this.cobPersonenGruppe = new EditableComboBox();
			this.label18 = new FenvitoLabel();
			this.label49 = new FenvitoLabel();
			this.cobHandyVorw = new EditableComboBox();
			this.passbild = new PictureHolder();
			this.tbPager = new FenvitoTextBox();
			this.GroupBox = new GroupBox();
			this.grpText = new GroupBox();
			this.GroupBox4 = new GroupBox();
			this.ucAnschrift = new AnschriftsFeld();
			this.tbPrivPager = new FenvitoTextBox();
			this.label1 = new FenvitoLabel();
			this.cobPrivFaxVorw = new InputHelperCombo();
			this.cobPrivHandyVorw = new EditableComboBox();
			this.cobPrivVorw = new InputHelperCombo();
			this.label51 = new FenvitoLabel();
			this.tbPrivFax = new FenvitoTextBox();
			this.tbPrivHandy = new FenvitoTextBox();
			this.tbPrivTel = new FenvitoTextBox();
			this.label11 = new FenvitoLabel();
			this.label9 = new FenvitoLabel();
			this.tbMatchcode = new FenvitoTextBox();
			this.label34 = new FenvitoLabel();
			this.grpSchicht = new GroupBox();
			this.ucSM = new SchichtModellPicker();
			this.label43 = new FenvitoLabel();
			this.laKeinAufbau = new FenvitoLabel();
			this.cobSchichtArt = new FenvitoComboBox();
			this.label37 = new FenvitoLabel();
			this.tabPageFakturadaten = new TabPage();
			this.tabPageZeiterfassung = new TabPage();
			this.tabPageVertrauliches = new TabPage();
			this.tabPageDokumente = new TabPage();
			this.label35 = new FenvitoLabel();
			this.label36 = new FenvitoLabel();
			this.ucKstPicker = new KostenstellePicker();
			this.ucKtrPicker = new KostenstellePicker();
			this.PersönlichesGroupBox = new GroupBox();
			this.grpKategorien = new FocusableGroupBox();
			this.ucKategorienListe = new KategorienListenAnzeige();
			this.AusleiheGroupBox = new FocusableGroupBox();
			this.cbPPS = new FenvitoCheckBox();
			this.cobPagerVorw = new EditableComboBox();
			this.cobPrivPagerVorw = new EditableComboBox();
			this.dateAustritt = new FenvitoDatePicker();
			this.cobAustrittsGrund = new EditableComboBox();
			this.label59 = new FenvitoLabel();
			this.dateEintritt = new FenvitoDatePicker();
			this.label14 = new FenvitoLabel();
			this.label15 = new FenvitoLabel();
			this.tbLeiharbeiterNummer = new IntegerTextBox();
			this.ucSuchPanel = new LeiharbeiterSuchPanel();
			this.label6 = new FenvitoLabel();
			this.label8 = new FenvitoLabel();
			this.tbLieferantPersNr = new IntegerTextBox();
			this.label10 = new FenvitoLabel();
			this.label13 = new FenvitoLabel();
			this.label16 = new FenvitoLabel();
			this.cobKostenPro = new FenvitoComboBox();
			this.tbKostensatz = new DecimalTextBox();
			this.LieferantenPickerDummy = new BasePicker();
			this.lvAusleihe = new EditableListView();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chAusleihdatum = new System.Windows.Forms.ColumnHeader();
			this.chRückgabefrist = new System.Windows.Forms.ColumnHeader();
			this.chGesamtmenge = new System.Windows.Forms.ColumnHeader();
			this.chAusgebucht = new System.Windows.Forms.ColumnHeader();
			this.chRestmenge = new System.Windows.Forms.ColumnHeader();
			this.chBemerkungen = new System.Windows.Forms.ColumnHeader();
			this.tbText = new FenvitoTextBox();
			this.groupBox1 = new GroupBox();
			this.label7 = new FenvitoLabel();
			this.tbÜberstunden = new DecimalTextBox();
			this.chRückgabedatum = new System.Windows.Forms.ColumnHeader();
			this.linkEmail = new FenvitoLinkControl();
			this.linkEmailPriv = new FenvitoLinkControl();
			this.linkWeb = new FenvitoLinkControl();
			this.tbWeb = new FenvitoTextBox();
			this.ucBereich = new BereichePicker();
			this.laBereich = new FenvitoLabel();
			this.fgbdocControl = new FocusableGroupBox();
			this.docControl1 = new DocControl();
			this.splTextUndDokumente = new FenvitoSplitter();
			this.PlanungGroupBox = new FocusableGroupBox();
			this.lvSchichtModell = new EditableListView();
			this.chPos = new System.Windows.Forms.ColumnHeader();
			this.chSchichtmodellNr = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chDVon = new System.Windows.Forms.ColumnHeader();
			this.chDBis = new System.Windows.Forms.ColumnHeader();
			this.chAnfangsschicht = new System.Windows.Forms.ColumnHeader();
			this.QualiGroupBox = new FocusableGroupBox();
			this.lvQualifikation = new EditableListView();
			this.chQualifikationsart = new System.Windows.Forms.ColumnHeader();
			this.chQualifikationstyp = new System.Windows.Forms.ColumnHeader();
			this.chBez = new System.Windows.Forms.ColumnHeader();
			this.chAbschluss = new System.Windows.Forms.ColumnHeader();
			this.chVon = new System.Windows.Forms.ColumnHeader();
			this.chBis = new System.Windows.Forms.ColumnHeader();
			this.chDauer = new System.Windows.Forms.ColumnHeader();
			this.chBewertung = new System.Windows.Forms.ColumnHeader();
			this.chBemerkung = new System.Windows.Forms.ColumnHeader();
			this.splPersonalQualifTermine = new FenvitoSplitter();
			this.tabPageKontakte = new TabPage();
			this.fgbTermine = new FocusableGroupBox();
			this.ucTermineDummy = new FenvitoUserControl();
			this.fgbKontakte = new FocusableGroupBox();
			this.ucKontakteDummy = new FenvitoUserControl();
			this.splPersonalTermineKontakte = new FenvitoSplitter();
			this.chArbeitsplatz = new System.Windows.Forms.ColumnHeader();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.tbEmail = new EMailTextBox();
			this.tbPrivEmail = new EMailTextBox();
			this.tbLohnkosten_min = new DecimalTextBox();
			this.LabelDokArt = new FenvitoListBoxLabel();
			this.tbDokNr = new FenvitoTextBox();
			this.tsVerschieben = new System.Windows.Forms.ToolStripButton();
			this.tsVerschieben.Text = Sprachtools.Translate("Reaktivieren");
			this.tbSteuerID = new FenvitoTextBox();
			this.lSteuerID = new FenvitoLabel();
			this.buArbeitshistorie = new FenvitoButton();
			this.SuspendLayout();
			this.lvAusleihe.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.chBezeichnung, this.chAusleihdatum, this.chRückgabefrist, this.chGesamtmenge, this.chAusgebucht, this.chRestmenge, this.chBemerkungen, this.chRückgabedatum });
			this.chBezeichnung.Text = Sprachtools.Translate("Bezeichnung");
			this.chAusleihdatum.Text = Sprachtools.Translate("Ausleihdatum");
			this.chRückgabefrist.Text = Sprachtools.Translate("Rückgabefrist");
			this.chGesamtmenge.Text = Sprachtools.Translate("Gesamtmenge");
			this.chAusgebucht.Text = Sprachtools.Translate("Ausgebucht");
			this.chRestmenge.Text = Sprachtools.Translate("Restmenge");
			this.chBemerkungen.Text = Sprachtools.Translate("Bemerkungen");
			this.chRückgabedatum.Text = Sprachtools.Translate("Rückgabedatum");
			this.lvSchichtModell.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.chPos, this.chSchichtmodellNr, this.chName, this.chDVon, this.chDBis, this.chAnfangsschicht, this.chArbeitsplatz });
			this.chPos.Text = Sprachtools.Translate("Pos");
			this.chSchichtmodellNr.Text = Sprachtools.Translate("SchichtmodellNr");
			this.chName.Text = Sprachtools.Translate("Name");
			this.chDVon.Text = Sprachtools.Translate("DVon");
			this.chDBis.Text = Sprachtools.Translate("DBis");
			this.chAnfangsschicht.Text = Sprachtools.Translate("Anfangsschicht");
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
			this.chArbeitsplatz.Text = Sprachtools.Translate("Arbeitsplatz");
			Gruppe(this.AusleiheGroupBox, "Ausleihe", this.lvAusleihe);
			Gruppe(this.PlanungGroupBox, "Planung", this.lvSchichtModell);
			Gruppe(this.QualiGroupBox, "Qualifikationen", this.lvQualifikation);
			Gruppe(this.fgbdocControl, "Dokumente", this.docControl1);
			Gruppe(this.fgbKontakte, "Kontakte", this.ucKontakteDummy);
			Gruppe(this.fgbTermine, "Termine", this.ucTermineDummy);
			Gruppe(this.grpKategorien, "Kategorien", this.ucKategorienListe);
			this.laBereich.Text = Sprachtools.Translate("Bereich");
			this.label5.Text = Sprachtools.Translate("Nummer");
			this.label6.Text = Sprachtools.Translate("Lief.-Pers.-Nr.");
			this.label2.Text = Sprachtools.Translate("Anrede");
			this.label3.Text = Sprachtools.Translate("Titel");
			this.label4.Text = Sprachtools.Translate("Vorname");
			this.label12.Text = Sprachtools.Translate("Nachname");
			this.label21.Text = Sprachtools.Translate("Funktion");
			this.label8.Text = Sprachtools.Translate("Personengruppe");
			this.label9.Text = Sprachtools.Translate("Matchcode");
			this.label10.Text = Sprachtools.Translate("Telefon");
			this.label11.Text = Sprachtools.Translate("Fax");
			this.label14.Text = Sprachtools.Translate("Mobil");
			this.label15.Text = Sprachtools.Translate("Pager");
			this.cbPPS.Text = Sprachtools.Translate("PPS-Arbeitskraft");
			this.buArbeitshistorie.Text = Sprachtools.Translate("Arbeitshistorie");
			this.cbPPS.AutoSize = this.buArbeitshistorie.AutoSize = true;
			Seite(this.tabPagePersonal, "Personal", this.label5, this.tbLeiharbeiterNummer, this.label6, this.tbLieferantPersNr, this.label2, this.cobAnrede, this.label3, this.cobTitel, this.label4, this.tbVorname, this.label12, this.tbNachname, this.label21, this.cobFunktion, this.label8, this.cobPersonenGruppe, this.laBereich, this.ucBereich, this.label9, this.tbMatchcode, this.label10, FeldZeilen.Zeile(this.cobVorw, this.tbTel), this.label11, FeldZeilen.Zeile(this.cobFaxVorw, this.tbFax), this.label14, FeldZeilen.Zeile(this.cobHandyVorw, this.tbHandy), this.label15, FeldZeilen.Zeile(this.cobPagerVorw, this.tbPager), this.linkEmail, this.tbEmail, this.passbild, this.cbPPS, this.buArbeitshistorie, this.grpKategorien);
			this.label16.Text = Sprachtools.Translate("SV-Nummer");
			this.label18.Text = Sprachtools.Translate("Kostenstelle");
			this.label34.Text = Sprachtools.Translate("Kostenträger");
			this.label35.Text = Sprachtools.Translate("Kosten pro");
			this.label36.Text = Sprachtools.Translate("Kostensatz");
			this.label43.Text = Sprachtools.Translate("Lohnkosten/min");
			this.label37.Text = Sprachtools.Translate("Lieferant");
			Seite(this.tabPageFakturadaten, "Fakturadaten", this.label16, this.tbSozialversicherungsnummer, this.label18, this.ucKstPicker, this.label34, this.ucKtrPicker, this.AusleiheGroupBox, this.label35, this.cobKostenPro, this.label36, this.tbKostensatz, this.label37, this.LieferantenPickerDummy, this.label43, this.tbLohnkosten_min);
			this.label47.Text = Sprachtools.Translate("Schichtmodell");
			this.label49.Text = Sprachtools.Translate("Schicht");
			this.label51.Text = Sprachtools.Translate("Max. Überstunden");
			Seite(this.tabPageZeiterfassung, "Zeiterfassung", this.label47, this.ucSM, this.label49, this.cobSchichtArt, this.label51, this.tbÜberstunden, this.PlanungGroupBox, this.QualiGroupBox);
			this.lSteuerID.Text = Sprachtools.Translate("Steuer-ID");
			this.label52.Text = Sprachtools.Translate("Telefon");
			this.label53.Text = Sprachtools.Translate("Fax");
			this.label57.Text = Sprachtools.Translate("Mobil");
			this.label59.Text = Sprachtools.Translate("Pager");
			this.linkWeb.LabelText = Sprachtools.Translate("Web");
			this.label99.Text = Sprachtools.Translate("Eintritt");
			this.label1.Text = Sprachtools.Translate("Austritt");
			this.label7.Text = Sprachtools.Translate("Austrittsgrund");
			Seite(this.tabPageVertrauliches, "Vertrauliches", this.ucAnschrift, this.label52, FeldZeilen.Zeile(this.cobPrivVorw, this.tbPrivTel), this.label53, FeldZeilen.Zeile(this.cobPrivFaxVorw, this.tbPrivFax), this.label57, FeldZeilen.Zeile(this.cobPrivHandyVorw, this.tbPrivHandy), this.label59, FeldZeilen.Zeile(this.cobPrivPagerVorw, this.tbPrivPager), this.linkEmailPriv, this.tbPrivEmail, this.linkWeb, this.tbWeb, this.label99, this.dateEintritt, this.label1, this.dateAustritt, this.label7, this.cobAustrittsGrund, this.lSteuerID, this.tbSteuerID);
			Gruppe(this.grpText, "Text", this.tbText);
			Seite(this.tabPageDokumente, "Dokumente", this.grpText, this.fgbdocControl);
			Seite(this.tabPageKontakte, "Kontakte", this.fgbTermine, this.fgbKontakte);
			this.tcFormular.TabPages.AddRange(new TabPage[] { this.tabPagePersonal, this.tabPageFakturadaten, this.tabPageZeiterfassung, this.tabPageVertrauliches, this.tabPageDokumente, this.tabPageKontakte });
			this.tcFormular.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucSuchPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.ucSuchPanel.Width = 300;
			this.buArbeitshistorie.Click += this.buArbeitshistorie_Click;
			this.cbPPS.CheckedChanged += this.cbPPS_CheckedChanged;
			this.dateAustritt.Validating += this.dateAustritt_Validating;
			this.dateEintritt.ContentChanged += this.dateEintritt_ContentChanged;
			this.dateEintritt.Validating += this.dateEintritt_Validating;
			this.tcFormular.SelectedIndexChanged += this.tcFormular_SelectedIndexChanged;
			this.ucSM.ContentChanged += this.ucSM_ContentChanged;
			this.tbKostensatz.Validated += this.tbKostensatz_Validated;
			this.tbLohnkosten_min.Validated += this.tbLohnkosten_min_Validated;
			this.AusleiheGroupBox.GotFocus += this.AusleiheGroupBox_GotFocus;
			this.AusleiheGroupBox.LostFocus += this.AusleiheGroupBox_LostFocus;
			this.PlanungGroupBox.GotFocus += this.PlanungGroupBox_GotFocus;
			this.PlanungGroupBox.LostFocus += this.PlanungGroupBox_LostFocus;
			this.QualiGroupBox.GotFocus += this.QualiGroupBox_GotFocus;
			this.QualiGroupBox.LostFocus += this.QualiGroupBox_LostFocus;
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
			this.Text = Sprachtools.Translate("Leiharbeiter");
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
			fluss.Controls.AddRange(FeldZeilen.Bilden(Felder));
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
