using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WaWi.Artikel.Lagerverwaltung;
using PersonalModul;

using Inventur = WaWi.Artikel.Inventur.Inventur;
using LagerbuchungAuswahl = WaWi.Artikel.Inventur.LagerbuchungAuswahl;

namespace InventurModul
{
	/// <summary>
	/// Konstruktor und Designer-Teil der Inventur (Lager &gt; Inventur). Keine Kopie der Maske hält ihr InitializeComponent
	/// oder einen Konstruktor (die WaWi-Kopie kettet InventurFormular(User) an einen (User, …), der nirgends steht); die
	/// Felder sind die, die die Teile der Maske nennen, schlicht angeordnet: links die Suche, rechts die Registerkarten
	/// Inventur (Allgemein, Selektionen bzw. Umlagerungsvorgaben), Zähllisten, Differenzliste, Umlagerungsliste und
	/// Umlagerungsbelege; Start/Abschluss als Knopf der Werkzeugleiste.
	/// </summary>
	public partial class InventurFormular
	{
		private IContainer components;

		// Zustand der Maske, wie ihn die Teile nennen
		public Inventur aktInventur;
		public InventurAuswahl aktInventurauswahl;
		public LagerbuchungAuswahl aktLagerbuchungAuswahl;
		public Umlagerungsliste umlagerungsliste;
		public List<InventurVariante> ArtikelList;
		private ZähllistenOption zopt;
		private ArrayList AL = new ArrayList();
		private ArrayList Rester = new ArrayList();
		private ArrayList WarengruppenIDList = new ArrayList();
		public VorgArt indexArt;
		public int indexVerküpfung;
		public int Auswahl1ID;
		public int Auswahl2ID;
		public int Lagerauswahl1 = -1;
		public int Lagerauswahl2 = -1;
		public string auswahl1;
		public string auswahl2;
		public string nameVorgabe;
		private bool start = false;
		private bool gestartet = false;
		private bool insertingInventur = false;
		private bool IWaktualisieren;
		private bool LbwAktualisieren = false;
		private string nks = String.Empty;
		private string nksw = String.Empty;
		private string[] cobWertbasisString;
		private string[] cobFehlmengenbasisString;
		private FocusableGroupBox AllgemeinGroupBox;
		private IntegerTextBox tbNummer;
		private ZephirTextBox tbBezeichnung;
		private ZephirTextBox tbInfo;
		private ZephirComboBox cobArt;
		private ZephirTextBox tbStart;
		private ZephirTextBox tbAbschluss;
		private PersonalPicker ucBearbeiter;
		private UserPicker upBearbeiter;
		private LagerPicker ucStandardlager;
		private ZephirCheckBox cbLbw;
		private GroupBox InventurGroupBox;
		private DecimalTextBox tbInvIstMenge;
		private DecimalTextBox tbInvIstWert;
		private ZephirTextBox tbInvKommentar;
		private FocusableGroupBox groupBox5;
		private ZephirCheckBox cbSeriennummern;
		private ZephirCheckBox cbChargennummern;
		private ZephirCheckBox cbZeichnungsnummern;
		private ZephirCheckBox cbInvBeiNullbestand;
		private ZephirCheckBox cbSollVorgabe;
		private ZephirCheckBox cbWertDruck;
		private ZephirComboBox cobWertbasis;
		private ZephirComboBox cobFehlmengenbasis;
		private EditableComboBox cobVorgabe;
		private ZephirButton buVorgabeHinzu;
		private ZephirButton buSpeichernVorgabe;
		private ZephirButton buLöschenVorgabe;
		private FocusableGroupBox groupBox6;
		private ZephirCheckBox cbSerienLagerbuchung;
		private ZephirCheckBox cbChargenLagerbuchung;
		private ZephirCheckBox cbZeichnungenLagerbuchung;
		private LagerPicker ucZielLagerVorgabe;
		private ZephirComboBox cobZielLagerplatzVorgabe;
		private ZephirButton buZähllisten;
		private ContextMenu cmLvZählliste;
		private MenuItem miZähllistenBearbeiten;
		private ZephirCheckBox cbNulldiffernz;
		private DecimalTextBox tbSollwert;
		private DecimalTextBox tbIstwert;
		private DecimalTextBox tbDifferenz;
		private IntegerTextBox tbPosition;
		private ZephirLabel lbW1;
		private ZephirCheckBox cbSerienUmlagerungsBeleg;
		private ZephirCheckBox cbChargenUmlagerungsBeleg;
		private ZephirCheckBox cbZeichnungsUmlagerungsBeleg;
		private ZephirTabControl tcFormular;
		private TabPage tabPageInventurListe;
		private TabPage tabPageZähllisten;
		private TabPage tabPageDifferenzliste;
		private TabPage tabPageUmlagerungsliste;
		private TabPage tabPageUmlagerungsbelege;
		private InventurSuchPanel inventurSuchPanel;
		private ErrorProvider errorProvider1;
		private ToolBarButton buStartAbschluss;
		private ContextMenu cmStartAbschluss;
		private MenuItem miStart;
		private MenuItem miAbschluss;
		private EditableListView lvZusammenfassung;
		private ColumnHeader chZNIArt;
		private ColumnHeader chZNIVon;
		private ColumnHeader chZNIBis;
		private ColumnHeader chZNIVonLager;
		private ColumnHeader chZNIBisLager;
		private ColumnHeader chZNIVerknüpfung;
		private EditableListView lvZusammenfassungLagerbuchung;
		private ColumnHeader chZLBArtikel;
		private ColumnHeader chZLBArtikelBez;
		private ColumnHeader chZLBAusgangsLOLB;
		private ColumnHeader chZLBAusgangsLBLB;
		private ColumnHeader chZLBZielLOLB;
		private ColumnHeader chZLBZielLBLB;
		private ColumnHeader chZLBMengeLB;
		private ColumnHeader chZLBUmlagerungsmenge;
		private ZephirListView lvZähllisten;
		private ColumnHeader chZLNummer;
		private ColumnHeader chZLAuswahlArt;
		private ColumnHeader chZLArtikel;
		private ColumnHeader chZLLager;
		private ColumnHeader chZLLagerbereich;
		private ColumnHeader chZLAnzahlPositionen;
		private ColumnHeader chZLZähler;
		private ColumnHeader chZLDatum;
		private ZephirVirtualListView lvZähllistePositionen2;
		private ColumnHeader chZLP2ArtikelNummer;
		private ColumnHeader chZLP2ArtikelBezeichnung;
		private ColumnHeader chZLP2Lager;
		private ColumnHeader chZLP2Seriennummer;
		private ColumnHeader chZLP2Chargennummer;
		private ColumnHeader chZLP2Zeichnungsnummer;
		private ColumnHeader chZLP2SollMenge;
		private ColumnHeader chZLP2Istbestand;
		private ColumnHeader chZLP2Einheit;
		private ColumnHeader chZLP2Sollwert;
		private ColumnHeader chZLP2Istwert;
		private ColumnHeader chZLP2Istgesamt;
		private ColumnHeader chZLP2PreisPro;
		private ZephirVirtualListView lvDifferenzliste2;
		private ColumnHeader chDL2Lager;
		private ColumnHeader chDL2Lagerbereich;
		private ColumnHeader chDL2ArtikelNr;
		private ColumnHeader chDL2Artikelbez;
		private ColumnHeader chDL2Sollmenge;
		private ColumnHeader chDL2Istmenge;
		private ColumnHeader chDL2Differenzmenge;
		private ColumnHeader chDL2Sollwert;
		private ColumnHeader chDL2Istwert;
		private ColumnHeader chDL2Differenzwert;
		private ColumnHeader chDL2Einheit;
		private ColumnHeader chDL2PreisPro;
		private ZephirListView lvUmlagerungsListe;
		private ColumnHeader chULPos;
		private ColumnHeader chULVariantenNummer;
		private ColumnHeader chULVariantenBez;
		private ColumnHeader chULSeriennummer;
		private ColumnHeader chULChargennummer;
		private ColumnHeader chULZeichnungsnummer;
		private ColumnHeader chULMenge;
		private ColumnHeader chULUmlagerungsmenge;
		private ColumnHeader chULAusgangsLager;
		private ColumnHeader chULAusgangslagerBereich;
		private ColumnHeader chULZielLager;
		private ColumnHeader chULZiellagerBereich;
		private ColumnHeader chULdateAusgang;
		private ColumnHeader chULdateEingang;
		private ZephirListView lvUmlagerungsBelege;
		private ColumnHeader chBelegNummer;
		private ColumnHeader chBelegAusgangsLO;
		private ColumnHeader chBelegAusgangsLB;
		private ColumnHeader chBelegZielLO;
		private ColumnHeader chBelegZielLB;
		private ColumnHeader chBelegAusgangsDatum;
		private ColumnHeader chBelegArtikelAnzahl;
		private ZephirListView lvUmlagerungsBelegPositionen;
		private ColumnHeader chBALArtikelnummer;
		private ColumnHeader chBALArtikelbezeichnung;
		private ColumnHeader chBALSeriennummer;
		private ColumnHeader chBALChargennummer;
		private ColumnHeader chBALZeichnungsnummer;
		private ColumnHeader chBALMenge;

		/// <summary>
		/// Legt die Maske an (Lager &gt; Inventur): Suche links, Maske rechts, erst ohne Inventur.
		/// </summary>
		public InventurFormular(User User)
			: base(User, CallaTia.LizenzTyp.Bewegungen, "16")
		{
			// The stock-count value bases and shortage bases, in the order of the enums the combos index.
			cobWertbasisString = new string[] { Sprachtools.Translate("Inventurwert"), Sprachtools.Translate("EKP manuell"), Sprachtools.Translate("letzter EKP"),
				Sprachtools.Translate("Durchschnitts-EKP"), Sprachtools.Translate("Niederstwertprinzip"), Sprachtools.Translate("Durchschnitt Lager") };
			cobFehlmengenbasisString = new string[] { Sprachtools.Translate("kleinster EKP"), Sprachtools.Translate("größter EKP") };
			InitializeComponent();
			nks = GetFormat(WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenangabenNKS);
			nksw = "n2";
			ComboBoxenFuellen();
			ComboBox_Vorgaben_Fuellen();
			InventurwerteFuellen();
			toolBar.Buttons.Insert(toolBar.Buttons.IndexOf(buDrucken), buStartAbschluss);
			InitZephirBaseClass(inventurSuchPanel, tcFormular, true);
			Editiermodus(false);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.AllgemeinGroupBox = new FocusableGroupBox();
			this.tbNummer = new IntegerTextBox();
			this.tbBezeichnung = new ZephirTextBox();
			this.tbInfo = new ZephirTextBox();
			this.cobArt = new ZephirComboBox();
			this.tbStart = new ZephirTextBox();
			this.tbAbschluss = new ZephirTextBox();
			this.ucBearbeiter = new PersonalPicker();
			this.upBearbeiter = new UserPicker();
			this.ucStandardlager = new LagerPicker();
			this.cbLbw = new ZephirCheckBox();
			this.InventurGroupBox = new GroupBox();
			this.tbInvIstMenge = new DecimalTextBox();
			this.tbInvIstWert = new DecimalTextBox();
			this.tbInvKommentar = new ZephirTextBox();
			this.groupBox5 = new FocusableGroupBox();
			this.cbSeriennummern = new ZephirCheckBox();
			this.cbChargennummern = new ZephirCheckBox();
			this.cbZeichnungsnummern = new ZephirCheckBox();
			this.cbInvBeiNullbestand = new ZephirCheckBox();
			this.cbSollVorgabe = new ZephirCheckBox();
			this.cbWertDruck = new ZephirCheckBox();
			this.cobWertbasis = new ZephirComboBox();
			this.cobFehlmengenbasis = new ZephirComboBox();
			this.cobVorgabe = new EditableComboBox();
			this.buVorgabeHinzu = new ZephirButton();
			this.buSpeichernVorgabe = new ZephirButton();
			this.buLöschenVorgabe = new ZephirButton();
			this.groupBox6 = new FocusableGroupBox();
			this.cbSerienLagerbuchung = new ZephirCheckBox();
			this.cbChargenLagerbuchung = new ZephirCheckBox();
			this.cbZeichnungenLagerbuchung = new ZephirCheckBox();
			this.ucZielLagerVorgabe = new LagerPicker();
			this.cobZielLagerplatzVorgabe = new ZephirComboBox();
			this.buZähllisten = new ZephirButton();
			this.cmLvZählliste = new ContextMenu();
			this.miZähllistenBearbeiten = new MenuItem();
			this.cbNulldiffernz = new ZephirCheckBox();
			this.tbSollwert = new DecimalTextBox();
			this.tbIstwert = new DecimalTextBox();
			this.tbDifferenz = new DecimalTextBox();
			this.tbPosition = new IntegerTextBox();
			this.lbW1 = new ZephirLabel();
			this.cbSerienUmlagerungsBeleg = new ZephirCheckBox();
			this.cbChargenUmlagerungsBeleg = new ZephirCheckBox();
			this.cbZeichnungsUmlagerungsBeleg = new ZephirCheckBox();
			this.tcFormular = new ZephirTabControl();
			this.tabPageInventurListe = new TabPage();
			this.tabPageZähllisten = new TabPage();
			this.tabPageDifferenzliste = new TabPage();
			this.tabPageUmlagerungsliste = new TabPage();
			this.tabPageUmlagerungsbelege = new TabPage();
			this.inventurSuchPanel = new InventurSuchPanel();
			this.errorProvider1 = new ErrorProvider();
			this.buStartAbschluss = new ToolBarButton();
			this.cmStartAbschluss = new ContextMenu();
			this.miStart = new MenuItem();
			this.miAbschluss = new MenuItem();
			this.lvZusammenfassung = new EditableListView();
			this.chZNIArt = new ColumnHeader();
			this.chZNIVon = new ColumnHeader();
			this.chZNIBis = new ColumnHeader();
			this.chZNIVonLager = new ColumnHeader();
			this.chZNIBisLager = new ColumnHeader();
			this.chZNIVerknüpfung = new ColumnHeader();
			this.lvZusammenfassungLagerbuchung = new EditableListView();
			this.chZLBArtikel = new ColumnHeader();
			this.chZLBArtikelBez = new ColumnHeader();
			this.chZLBAusgangsLOLB = new ColumnHeader();
			this.chZLBAusgangsLBLB = new ColumnHeader();
			this.chZLBZielLOLB = new ColumnHeader();
			this.chZLBZielLBLB = new ColumnHeader();
			this.chZLBMengeLB = new ColumnHeader();
			this.chZLBUmlagerungsmenge = new ColumnHeader();
			this.lvZähllisten = new ZephirListView();
			this.chZLNummer = new ColumnHeader();
			this.chZLAuswahlArt = new ColumnHeader();
			this.chZLArtikel = new ColumnHeader();
			this.chZLLager = new ColumnHeader();
			this.chZLLagerbereich = new ColumnHeader();
			this.chZLAnzahlPositionen = new ColumnHeader();
			this.chZLZähler = new ColumnHeader();
			this.chZLDatum = new ColumnHeader();
			this.lvZähllistePositionen2 = new ZephirVirtualListView();
			this.chZLP2ArtikelNummer = new ColumnHeader();
			this.chZLP2ArtikelBezeichnung = new ColumnHeader();
			this.chZLP2Lager = new ColumnHeader();
			this.chZLP2Seriennummer = new ColumnHeader();
			this.chZLP2Chargennummer = new ColumnHeader();
			this.chZLP2Zeichnungsnummer = new ColumnHeader();
			this.chZLP2SollMenge = new ColumnHeader();
			this.chZLP2Istbestand = new ColumnHeader();
			this.chZLP2Einheit = new ColumnHeader();
			this.chZLP2Sollwert = new ColumnHeader();
			this.chZLP2Istwert = new ColumnHeader();
			this.chZLP2Istgesamt = new ColumnHeader();
			this.chZLP2PreisPro = new ColumnHeader();
			this.lvDifferenzliste2 = new ZephirVirtualListView();
			this.chDL2Lager = new ColumnHeader();
			this.chDL2Lagerbereich = new ColumnHeader();
			this.chDL2ArtikelNr = new ColumnHeader();
			this.chDL2Artikelbez = new ColumnHeader();
			this.chDL2Sollmenge = new ColumnHeader();
			this.chDL2Istmenge = new ColumnHeader();
			this.chDL2Differenzmenge = new ColumnHeader();
			this.chDL2Sollwert = new ColumnHeader();
			this.chDL2Istwert = new ColumnHeader();
			this.chDL2Differenzwert = new ColumnHeader();
			this.chDL2Einheit = new ColumnHeader();
			this.chDL2PreisPro = new ColumnHeader();
			this.lvUmlagerungsListe = new ZephirListView();
			this.chULPos = new ColumnHeader();
			this.chULVariantenNummer = new ColumnHeader();
			this.chULVariantenBez = new ColumnHeader();
			this.chULSeriennummer = new ColumnHeader();
			this.chULChargennummer = new ColumnHeader();
			this.chULZeichnungsnummer = new ColumnHeader();
			this.chULMenge = new ColumnHeader();
			this.chULUmlagerungsmenge = new ColumnHeader();
			this.chULAusgangsLager = new ColumnHeader();
			this.chULAusgangslagerBereich = new ColumnHeader();
			this.chULZielLager = new ColumnHeader();
			this.chULZiellagerBereich = new ColumnHeader();
			this.chULdateAusgang = new ColumnHeader();
			this.chULdateEingang = new ColumnHeader();
			this.lvUmlagerungsBelege = new ZephirListView();
			this.chBelegNummer = new ColumnHeader();
			this.chBelegAusgangsLO = new ColumnHeader();
			this.chBelegAusgangsLB = new ColumnHeader();
			this.chBelegZielLO = new ColumnHeader();
			this.chBelegZielLB = new ColumnHeader();
			this.chBelegAusgangsDatum = new ColumnHeader();
			this.chBelegArtikelAnzahl = new ColumnHeader();
			this.lvUmlagerungsBelegPositionen = new ZephirListView();
			this.chBALArtikelnummer = new ColumnHeader();
			this.chBALArtikelbezeichnung = new ColumnHeader();
			this.chBALSeriennummer = new ColumnHeader();
			this.chBALChargennummer = new ColumnHeader();
			this.chBALZeichnungsnummer = new ColumnHeader();
			this.chBALMenge = new ColumnHeader();

			this.chZNIArt.Text = Sprachtools.Translate("Art");
			this.chZNIVon.Text = Sprachtools.Translate("Von");
			this.chZNIBis.Text = Sprachtools.Translate("Bis");
			this.chZNIVonLager.Text = Sprachtools.Translate("von Lager");
			this.chZNIBisLager.Text = Sprachtools.Translate("bis Lager");
			this.chZNIVerknüpfung.Text = Sprachtools.Translate("Verknüpfung");
			Liste(this.lvZusammenfassung, this.chZNIArt, this.chZNIVon, this.chZNIBis, this.chZNIVonLager, this.chZNIBisLager, this.chZNIVerknüpfung);
			this.chZLBArtikel.Text = Sprachtools.Translate("Artikel");
			this.chZLBArtikelBez.Text = Sprachtools.Translate("Bezeichnung");
			this.chZLBAusgangsLOLB.Text = Sprachtools.Translate("Ausgangslager");
			this.chZLBAusgangsLBLB.Text = Sprachtools.Translate("Ausgangsbereich");
			this.chZLBZielLOLB.Text = Sprachtools.Translate("Ziellager");
			this.chZLBZielLBLB.Text = Sprachtools.Translate("Zielbereich");
			this.chZLBMengeLB.Text = Sprachtools.Translate("Menge");
			this.chZLBUmlagerungsmenge.Text = Sprachtools.Translate("Umlagerungsmenge");
			Liste(this.lvZusammenfassungLagerbuchung, this.chZLBArtikel, this.chZLBArtikelBez, this.chZLBAusgangsLOLB, this.chZLBAusgangsLBLB, this.chZLBZielLOLB, this.chZLBZielLBLB, this.chZLBMengeLB, this.chZLBUmlagerungsmenge);
			this.chZLNummer.Text = Sprachtools.Translate("Nummer");
			this.chZLAuswahlArt.Text = Sprachtools.Translate("Auswahl");
			this.chZLArtikel.Text = Sprachtools.Translate("Artikel");
			this.chZLLager.Text = Sprachtools.Translate("Lager");
			this.chZLLagerbereich.Text = Sprachtools.Translate("Lagerbereich");
			this.chZLAnzahlPositionen.Text = Sprachtools.Translate("Positionen");
			this.chZLZähler.Text = Sprachtools.Translate("Zähler");
			this.chZLDatum.Text = Sprachtools.Translate("Zähldatum");
			Liste(this.lvZähllisten, this.chZLNummer, this.chZLAuswahlArt, this.chZLArtikel, this.chZLLager, this.chZLLagerbereich, this.chZLAnzahlPositionen, this.chZLZähler, this.chZLDatum);
			this.chZLP2ArtikelNummer.Text = Sprachtools.Translate("Artikelnummer");
			this.chZLP2ArtikelBezeichnung.Text = Sprachtools.Translate("Bezeichnung");
			this.chZLP2Lager.Text = Sprachtools.Translate("Lager");
			this.chZLP2Seriennummer.Text = Sprachtools.Translate("Seriennummer");
			this.chZLP2Chargennummer.Text = Sprachtools.Translate("Chargennummer");
			this.chZLP2Zeichnungsnummer.Text = Sprachtools.Translate("Zeichnungsnummer");
			this.chZLP2SollMenge.Text = Sprachtools.Translate("Sollmenge");
			this.chZLP2Istbestand.Text = Sprachtools.Translate("Istmenge");
			this.chZLP2Einheit.Text = Sprachtools.Translate("Einheit");
			this.chZLP2Sollwert.Text = Sprachtools.Translate("Sollwert");
			this.chZLP2Istwert.Text = Sprachtools.Translate("Istwert");
			this.chZLP2Istgesamt.Text = Sprachtools.Translate("Istwert gesamt");
			this.chZLP2PreisPro.Text = Sprachtools.Translate("Preis pro");
			Liste(this.lvZähllistePositionen2, this.chZLP2ArtikelNummer, this.chZLP2ArtikelBezeichnung, this.chZLP2Lager, this.chZLP2Seriennummer, this.chZLP2Chargennummer, this.chZLP2Zeichnungsnummer, this.chZLP2SollMenge, this.chZLP2Istbestand, this.chZLP2Einheit, this.chZLP2Sollwert, this.chZLP2Istwert, this.chZLP2Istgesamt, this.chZLP2PreisPro);
			this.chDL2Lager.Text = Sprachtools.Translate("Lager");
			this.chDL2Lagerbereich.Text = Sprachtools.Translate("Lagerbereich");
			this.chDL2ArtikelNr.Text = Sprachtools.Translate("Artikelnummer");
			this.chDL2Artikelbez.Text = Sprachtools.Translate("Bezeichnung");
			this.chDL2Sollmenge.Text = Sprachtools.Translate("Sollmenge");
			this.chDL2Istmenge.Text = Sprachtools.Translate("Istmenge");
			this.chDL2Differenzmenge.Text = Sprachtools.Translate("Differenz");
			this.chDL2Sollwert.Text = Sprachtools.Translate("Sollwert");
			this.chDL2Istwert.Text = Sprachtools.Translate("Istwert");
			this.chDL2Differenzwert.Text = Sprachtools.Translate("Differenzwert");
			this.chDL2Einheit.Text = Sprachtools.Translate("Einheit");
			this.chDL2PreisPro.Text = Sprachtools.Translate("Preis pro");
			Liste(this.lvDifferenzliste2, this.chDL2Lager, this.chDL2Lagerbereich, this.chDL2ArtikelNr, this.chDL2Artikelbez, this.chDL2Sollmenge, this.chDL2Istmenge, this.chDL2Differenzmenge, this.chDL2Sollwert, this.chDL2Istwert, this.chDL2Differenzwert, this.chDL2Einheit, this.chDL2PreisPro);
			this.chULPos.Text = Sprachtools.Translate("Pos.");
			this.chULVariantenNummer.Text = Sprachtools.Translate("Artikelnummer");
			this.chULVariantenBez.Text = Sprachtools.Translate("Bezeichnung");
			this.chULSeriennummer.Text = Sprachtools.Translate("Seriennummer");
			this.chULChargennummer.Text = Sprachtools.Translate("Chargennummer");
			this.chULZeichnungsnummer.Text = Sprachtools.Translate("Zeichnungsnummer");
			this.chULMenge.Text = Sprachtools.Translate("Menge");
			this.chULUmlagerungsmenge.Text = Sprachtools.Translate("Umlagerungsmenge");
			this.chULAusgangsLager.Text = Sprachtools.Translate("Ausgangslager");
			this.chULAusgangslagerBereich.Text = Sprachtools.Translate("Ausgangsbereich");
			this.chULZielLager.Text = Sprachtools.Translate("Ziellager");
			this.chULZiellagerBereich.Text = Sprachtools.Translate("Zielbereich");
			this.chULdateAusgang.Text = Sprachtools.Translate("Ausgang");
			this.chULdateEingang.Text = Sprachtools.Translate("Eingang");
			Liste(this.lvUmlagerungsListe, this.chULPos, this.chULVariantenNummer, this.chULVariantenBez, this.chULSeriennummer, this.chULChargennummer, this.chULZeichnungsnummer, this.chULMenge, this.chULUmlagerungsmenge, this.chULAusgangsLager, this.chULAusgangslagerBereich, this.chULZielLager, this.chULZiellagerBereich, this.chULdateAusgang, this.chULdateEingang);
			this.chBelegNummer.Text = Sprachtools.Translate("Beleg");
			this.chBelegAusgangsLO.Text = Sprachtools.Translate("Ausgangslager");
			this.chBelegAusgangsLB.Text = Sprachtools.Translate("Ausgangsbereich");
			this.chBelegZielLO.Text = Sprachtools.Translate("Ziellager");
			this.chBelegZielLB.Text = Sprachtools.Translate("Zielbereich");
			this.chBelegAusgangsDatum.Text = Sprachtools.Translate("Datum");
			this.chBelegArtikelAnzahl.Text = Sprachtools.Translate("Artikel");
			Liste(this.lvUmlagerungsBelege, this.chBelegNummer, this.chBelegAusgangsLO, this.chBelegAusgangsLB, this.chBelegZielLO, this.chBelegZielLB, this.chBelegAusgangsDatum, this.chBelegArtikelAnzahl);
			this.chBALArtikelnummer.Text = Sprachtools.Translate("Artikelnummer");
			this.chBALArtikelbezeichnung.Text = Sprachtools.Translate("Bezeichnung");
			this.chBALSeriennummer.Text = Sprachtools.Translate("Seriennummer");
			this.chBALChargennummer.Text = Sprachtools.Translate("Chargennummer");
			this.chBALZeichnungsnummer.Text = Sprachtools.Translate("Zeichnungsnummer");
			this.chBALMenge.Text = Sprachtools.Translate("Menge");
			Liste(this.lvUmlagerungsBelegPositionen, this.chBALArtikelnummer, this.chBALArtikelbezeichnung, this.chBALSeriennummer, this.chBALChargennummer, this.chBALZeichnungsnummer, this.chBALMenge);

			// Allgemein
			this.AllgemeinGroupBox.Text = Sprachtools.Translate("Allgemein");
			this.cbLbw.Text = Sprachtools.Translate("Lagerbewegungen korrigieren");
			this.upBearbeiter.Visible = false;
			this.cobArt.DrawMode = DrawMode.OwnerDrawFixed;
			this.cobArt.DropDownStyle = ComboBoxStyle.DropDownList;
			Gruppe(this.AllgemeinGroupBox, "Nummer", this.tbNummer, "Bezeichnung", this.tbBezeichnung, "Info", this.tbInfo, "Art", this.cobArt,
				"Start", this.tbStart, "Abschluss", this.tbAbschluss, "Bearbeiter", this.ucBearbeiter, "Bearbeiter (Benutzer)", this.upBearbeiter,
				"Lager für nicht zugeordnete Artikel", this.ucStandardlager, "", this.cbLbw);
			this.InventurGroupBox.Text = Sprachtools.Translate("Inventurwerte");
			this.InventurGroupBox.Visible = false;
			Gruppe(this.InventurGroupBox, "Istmenge", this.tbInvIstMenge, "Istwert", this.tbInvIstWert, "Kommentar", this.tbInvKommentar);
			// Normalinventur: Optionen und Selektionsvorgaben
			this.groupBox5.Text = Sprachtools.Translate("Normalinventur");
			this.cbSeriennummern.Text = Sprachtools.Translate("Seriennummern");
			this.cbSeriennummern.Name = "cbSeriennummern";
			this.cbChargennummern.Text = Sprachtools.Translate("Chargennummern");
			this.cbChargennummern.Name = "cbChargennummern";
			this.cbZeichnungsnummern.Text = Sprachtools.Translate("Zeichnungsnummern");
			this.cbZeichnungsnummern.Name = "cbZeichnungsnummern";
			this.cbInvBeiNullbestand.Text = Sprachtools.Translate("Inventur bei Nullbestand");
			this.cbSollVorgabe.Text = Sprachtools.Translate("Sollvorgabe");
			this.cbWertDruck.Text = Sprachtools.Translate("Werte drucken");
			this.cobWertbasis.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cobFehlmengenbasis.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cobVorgabe.Name = "cobVorgabe";
			this.buVorgabeHinzu.Text = Sprachtools.Translate("Vorgabe übernehmen");
			this.buVorgabeHinzu.Name = "buVorgabeHinzu";
			this.buSpeichernVorgabe.Text = Sprachtools.Translate("Vorgabe speichern");
			this.buSpeichernVorgabe.Name = "buSpeichernVorgabe";
			this.buLöschenVorgabe.Text = Sprachtools.Translate("Vorgabe löschen");
			this.buLöschenVorgabe.Name = "buLöschenVorgabe";
			Gruppe(this.groupBox5, "", this.cbSeriennummern, "", this.cbChargennummern, "", this.cbZeichnungsnummern, "", this.cbInvBeiNullbestand,
				"", this.cbSollVorgabe, "", this.cbWertDruck, "Wertbasis", this.cobWertbasis, "Fehlmengenbasis", this.cobFehlmengenbasis,
				"Selektionsvorgabe", this.cobVorgabe, "", this.buVorgabeHinzu, "", this.buSpeichernVorgabe, "", this.buLöschenVorgabe);
			// Lagerbuchung: Ziel der Umlagerungen
			this.groupBox6.Text = Sprachtools.Translate("Lagerbuchung");
			this.groupBox6.Visible = false;
			this.cbSerienLagerbuchung.Text = Sprachtools.Translate("Seriennummern");
			this.cbSerienLagerbuchung.Name = "cbSerienLagerbuchung";
			this.cbChargenLagerbuchung.Text = Sprachtools.Translate("Chargennummern");
			this.cbChargenLagerbuchung.Name = "cbChargenLagerbuchung";
			this.cbZeichnungenLagerbuchung.Text = Sprachtools.Translate("Zeichnungsnummern");
			this.cbZeichnungenLagerbuchung.Name = "cbZeichnungenLagerbuchung";
			this.cobZielLagerplatzVorgabe.DropDownStyle = ComboBoxStyle.DropDownList;
			Gruppe(this.groupBox6, "", this.cbSerienLagerbuchung, "", this.cbChargenLagerbuchung, "", this.cbZeichnungenLagerbuchung,
				"Ziellager", this.ucZielLagerVorgabe, "Ziellagerplatz", this.cobZielLagerplatzVorgabe);
			this.lvZusammenfassungLagerbuchung.Visible = false;
			Seite(this.tabPageInventurListe, "Inventur", new Control[] { this.lvZusammenfassung, this.lvZusammenfassungLagerbuchung },
				this.AllgemeinGroupBox, this.InventurGroupBox, this.groupBox5, this.groupBox6);
			// Zähllisten
			this.buZähllisten.Text = Sprachtools.Translate("Zähllisten erstellen");
			this.miZähllistenBearbeiten.Text = Sprachtools.Translate("Zählliste bearbeiten");
			this.miZähllistenBearbeiten.Click += new EventHandler(this.lvZähllisten_ItemActivate);
			this.cmLvZählliste.MenuItems.Add(this.miZähllistenBearbeiten);
			this.lvZähllisten.ContextMenu = this.cmLvZählliste;
			this.lvZähllisten.Height = 180;
			this.lvZähllisten.Dock = DockStyle.Top;
			Seite(this.tabPageZähllisten, "Zähllisten", new Control[] { this.lvZähllistePositionen2 }, this.buZähllisten, this.lvZähllisten);
			// Differenzliste
			this.cbNulldiffernz.Text = Sprachtools.Translate("ohne Nulldifferenzen");
			Gruppe(this.tabPageDifferenzliste, "", this.cbNulldiffernz, "Sollwert", this.tbSollwert, "Istwert", this.tbIstwert, "Differenz", this.tbDifferenz,
				"Positionen", this.tbPosition, "", this.lbW1);
			Seite(this.tabPageDifferenzliste, "Differenzliste", new Control[] { this.lvDifferenzliste2 });
			// Umlagerungsliste und -belege
			Seite(this.tabPageUmlagerungsliste, "Umlagerungsliste", new Control[] { this.lvUmlagerungsListe });
			this.cbSerienUmlagerungsBeleg.Text = Sprachtools.Translate("Seriennummern");
			this.cbSerienUmlagerungsBeleg.Name = "cbSerienUmlagerungsBeleg";
			this.cbChargenUmlagerungsBeleg.Text = Sprachtools.Translate("Chargennummern");
			this.cbChargenUmlagerungsBeleg.Name = "cbChargenUmlagerungsBeleg";
			this.cbZeichnungsUmlagerungsBeleg.Text = Sprachtools.Translate("Zeichnungsnummern");
			this.cbZeichnungsUmlagerungsBeleg.Name = "cbZeichnungsUmlagerungsBeleg";
			this.lvUmlagerungsBelege.Height = 180;
			this.lvUmlagerungsBelege.Dock = DockStyle.Top;
			Seite(this.tabPageUmlagerungsbelege, "Umlagerungsbelege", new Control[] { this.lvUmlagerungsBelegPositionen },
				this.cbSerienUmlagerungsBeleg, this.cbChargenUmlagerungsBeleg, this.cbZeichnungsUmlagerungsBeleg, this.lvUmlagerungsBelege);
			// Registerkarten; die der Lagerbuchung nimmt InitInventurArt hinzu
			this.tcFormular.Dock = DockStyle.Fill;
			this.tcFormular.TabPages.AddRange(new TabPage[] { this.tabPageInventurListe, this.tabPageZähllisten, this.tabPageDifferenzliste });
			// Suche links
			this.inventurSuchPanel.Dock = DockStyle.Left;
			this.inventurSuchPanel.Width = 320;
			// Start/Abschluss in der Werkzeugleiste, mit Menü
			this.buStartAbschluss.Text = Sprachtools.Translate("Start/Abschluss");
			this.buStartAbschluss.Style = ToolBarButtonStyle.DropDownButton;
			this.miStart.Text = Sprachtools.Translate("Inventur starten");
			this.miAbschluss.Text = Sprachtools.Translate("Inventur abschließen");
			this.cmStartAbschluss.MenuItems.AddRange(new MenuItem[] { this.miStart, this.miAbschluss });
			this.buStartAbschluss.DropDownMenu = this.cmStartAbschluss;
			this.errorProvider1.ContainerControl = this;

			// Handler
			this.inventurSuchPanel.InventurListView.ItemActivate += new EventHandler(this.InventurListView_ItemActivate);
			this.inventurSuchPanel.InventurListView.SelectedIndexChanged += new EventHandler(this.InventurListView_SelectedIndexChanged);
			this.lvZusammenfassung.ItemActivate += new EventHandler(this.ZusammenfassungsListView_ItemActivate);
			this.lvZusammenfassung.ItemHinzufügen += new ListViewEditEventHandler(this.lvZusammenfassung_ItemHinzufügen);
			this.lvZusammenfassung.ItemBearbeiten += new ListViewEditEventHandler(this.lvZusammenfassung_ItemBearbeiten);
			this.lvZusammenfassung.ItemLöschen += new ListViewEditEventHandler(this.lvZusammenfassung_ItemLöschen);
			this.lvZusammenfassungLagerbuchung.ItemHinzufügen += new ListViewEditEventHandler(this.lvZusammenfassungLagerbuchung_ItemHinzufügen);
			this.lvZusammenfassungLagerbuchung.ItemBearbeiten += new ListViewEditEventHandler(this.lvZusammenfassungLagerbuchung_ItemBearbeiten);
			this.lvZusammenfassungLagerbuchung.ItemLöschen += new ListViewEditEventHandler(this.lvZusammenfassungLagerbuchung_ItemLöschen);
			this.buVorgabeHinzu.Click += new EventHandler(this.buVorgabeHinzu_Click);
			this.buSpeichernVorgabe.Click += new EventHandler(this.buSpeichernVorgabe_Click);
			this.buLöschenVorgabe.Click += new EventHandler(this.buLöschenVorgabe_Click);
			this.cobVorgabe.SelectedIndexChanged += new EventHandler(this.cobVorgabe_SelectedIndexChanged_1);
			this.cobArt.SelectedIndexChanged += new EventHandler(this.cobArt_SelectedIndexChanged);
			this.cobArt.DrawItem += new DrawItemEventHandler(this.cobArt_DrawItem);
			this.cbSeriennummern.CheckedChanged += new EventHandler(this.cbSeriennummern_CheckedChanged);
			this.cbSerienLagerbuchung.CheckedChanged += new EventHandler(this.cbSeriennummern_CheckedChanged);
			this.cbSerienUmlagerungsBeleg.CheckedChanged += new EventHandler(this.cbSeriennummern_CheckedChanged);
			this.cbChargennummern.CheckedChanged += new EventHandler(this.cbChargennummern_CheckedChanged);
			this.cbChargenLagerbuchung.CheckedChanged += new EventHandler(this.cbChargennummern_CheckedChanged);
			this.cbChargenUmlagerungsBeleg.CheckedChanged += new EventHandler(this.cbChargennummern_CheckedChanged);
			this.cbZeichnungsnummern.CheckedChanged += new EventHandler(this.cbZeichnungsnummern_CheckedChanged);
			this.cbZeichnungenLagerbuchung.CheckedChanged += new EventHandler(this.cbZeichnungsnummern_CheckedChanged);
			this.cbZeichnungsUmlagerungsBeleg.CheckedChanged += new EventHandler(this.cbZeichnungsnummern_CheckedChanged);
			this.cbInvBeiNullbestand.CheckedChanged += new EventHandler(this.cbInvBeiNullbestand_CheckedChanged);
			this.cbSollVorgabe.CheckedChanged += new EventHandler(this.cbSollVorgabe_CheckedChanged);
			this.cbSollVorgabe.Click += new EventHandler(this.cbSollVorgabe_Click);
			this.cbWertDruck.Click += new EventHandler(this.cbWertDruck_Click);
			this.cbNulldiffernz.Click += new EventHandler(this.cbNulldiffernz_Click);
			this.ucZielLagerVorgabe.AuswahlGeändert += new EventHandler(this.ucZielLagerVorgabe_AuswahlGeändert);
			this.lvUmlagerungsListe.ItemActivate += new EventHandler(this.lvLagerbuchung_ItemActivate);
			this.lvUmlagerungsListe.Click += new EventHandler(this.lvUmlagerungsliste_Click);
			this.lvUmlagerungsListe.Leave += new EventHandler(this.lvUmlagerungsliste_Leave);
			this.lvUmlagerungsBelege.SelectedIndexChanged += new EventHandler(this.lvUmlagerungsBelegListe_SelectedIndexChanged);
			this.buZähllisten.Click += new EventHandler(this.buZähllisten_Click);
			this.lvZähllisten.ItemActivate += new EventHandler(this.lvZähllisten_ItemActivate);
			this.lvZähllisten.SelectedIndexChanged += new EventHandler(this.lvZähllisten_SelectedIndexChanged);
			this.lvZähllisten.Click += new EventHandler(this.lvZähllisten_Click);
			this.lvZähllisten.Leave += new EventHandler(this.lvZähllisten_Leave);
			this.lvZähllisten.KeyDown += new KeyEventHandler(this.lvZähllisten_KeyDown);
			this.lvZähllistePositionen2.QueryItem += new QueryItemHandler(this.lvZähllistePositionen2_QueryItem);
			this.lvDifferenzliste2.QueryItem += new QueryItemHandler(this.lvDifferenzliste2_QueryItem);
			this.tcFormular.Click += new EventHandler(this.tcFormular_Click);
			this.tcFormular.SelectedIndexChanged += new EventHandler(this.tcFormular_SelectedIndexChanged);
			this.miStart.Click += new EventHandler(this.miStart_Click);
			this.miAbschluss.Click += new EventHandler(this.miAbschluss_Click);
			this.tbNummer.TextChanged += new EventHandler(this.tbNummer_TextChanged);
			this.Load += new EventHandler(this.InventurFormular_Load);

			// Formular
			this.ClientSize = new Size(1100, 700);
			this.Controls.Add(this.tcFormular);
			this.Controls.Add(this.inventurSuchPanel);
			this.Name = "InventurFormular";
			this.Text = Sprachtools.Translate("Inventur");
		}

		/// <summary>Liste mit ihren Spalten, die Spalten in der Reihenfolge, die die Teile der Maske indizieren.</summary>
		private static void Liste(ListView Liste, params ColumnHeader[] Spalten)
		{
			foreach (ColumnHeader s in Spalten)
				s.Width = 100;
			Liste.Columns.AddRange(Spalten);
			Liste.View = View.Details;
			Liste.FullRowSelect = true;
			Liste.Dock = DockStyle.Fill;
		}

		/// <summary>Gruppe mit Beschriftung und Feldern: Paare (Beschriftung, Feld) untereinander.</summary>
		private static void Gruppe(Control Gruppe, params object[] Paare)
		{
			if (Gruppe is GroupBox)
			{
				Gruppe.AutoSize = true;
				((GroupBox)Gruppe).AutoSizeMode = AutoSizeMode.GrowAndShrink;
				Gruppe.MinimumSize = new Size(320, 0);
			}
			TableLayoutPanel tabelle = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Top };
			for (int i = 0; i < Paare.Length; i += 2)
			{
				string text = (string)Paare[i];
				Control feld = (Control)Paare[i + 1];
				tabelle.Controls.Add(new Label { Text = text.Length > 0 ? Sprachtools.Translate(text) : "", AutoSize = true });
				if (!(feld is CheckBox) && !(feld is Button) && !(feld is Label))
					feld.Width = 200;
				else
					feld.AutoSize = true;
				tabelle.Controls.Add(feld);
			}
			Gruppe.Controls.Add(tabelle);
		}

		/// <summary>Registerkarte: die Listen füllen sie, die übrigen Teile stehen im Fluss darüber.</summary>
		private static void Seite(TabPage Seite, string Text, Control[] Listen, params Control[] Oben)
		{
			Seite.Text = Sprachtools.Translate(Text);
			foreach (Control l in Listen)
			{
				l.Dock = DockStyle.Fill;
				Seite.Controls.Add(l);
			}
			// Docked last, the lists fill what the parts above leave.
			foreach (Control l in Listen)
				l.BringToFront();
			if (Oben.Length == 0)
				return;
			FlowLayoutPanel fluss = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, FlowDirection = FlowDirection.LeftToRight, WrapContents = true };
			foreach (Control c in Oben)
				if (c.Dock == DockStyle.Top)
					Seite.Controls.Add(c);
				else
					fluss.Controls.Add(c);
			Seite.Controls.Add(fluss);
			foreach (Control l in Listen)
				l.BringToFront();
		}
	}
}
