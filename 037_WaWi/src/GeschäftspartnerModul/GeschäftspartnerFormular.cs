/*
 * Declares the controls and working state of a Windows Forms window for business partner records,
 * and disposes of its component container. The controls cover tab pages, address and contact
 * fields, amount displays, pickers, check boxes, date pickers and labels. The state fields hold
 * the partner and contact person being edited, the finance parameters, type values and an insert
 * flag. Seven boolean flags, one per tab name, start false. Dispose releases the designer
 * container before handing over to the base form.
 */
using WindowsControlLibrary.BaseControls;
using System.Windows.Forms;

using WindowsControlLibrary.BankenControls.KontenControls;

using FiBuModul;


using PersonalModul;

using Transportdienste;

using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.BankenControls.KreditkartenControls;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.SpecialControls;


namespace GeschäftspartnerModul
{
    public partial class GeschäftspartnerFormular: ZephirBaseForm
    {
        /// <summary>
        /// Heading texts for the customer case, as a planned and a granted pair. Because these are
        /// const strings, their values are compiled into every place that reads them, so changing
        /// the wording means rebuilding those callers.
        /// </summary>
        private const string ZuschussKundeGeplant = "geplante Zuschüsse";
        private const string ZuschussKundeGewährt = "gewährte Zuschüsse";

        /// <summary>
        /// The matching planned and granted pair for the supplier case, worded as bonuses and
        /// discounts rather than subsidies. Code that picks between the two pairs has to pick both
        /// texts from the same pair so the two headings stay consistent.
        /// </summary>
        private const string ZuschussLieferantGeplant = "geplante Boni/Rabatte";
        private const string ZuschussLieferantGewährt = "gewährte Boni/Rabatte";

        /// <summary>
        /// Designer container for components that need disposal. Dispose releases it only when it
        /// is non-null and disposal was requested explicitly.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Public, unlike almost every other control field here, so code outside this form and its
        /// subclasses can reach the search panel directly.
        /// </summary>
        public GeschäftspartnerSuchPanel ucSuchPanel;
        /// <summary>
        /// The protected fields in this group let forms derived from this one reach these group
        /// boxes, tab pages, the status combo and the tab control. Changing their access level or
        /// type can break those subclasses.
        /// </summary>
        protected GroupBox gbVDA;
        protected TabPage tabPageAnsprech;
        protected TabPage tabPageBelege;        
        protected TabPage tabPageDokumente;
        protected TabPage tabPageFaktura;
        protected TabPage tabPageKonditionen;
        protected TabPage tabPageKunde;
        protected TabPage tabPageLogistik;
        protected TabPage tabPagePlanung;
        protected ZephirComboBox cobStatus;
        /// <summary>
        /// Tab control holding the TabPage fields above. The tab*Loaded flags further down are kept
        /// separately from these pages.
        /// </summary>
        protected ZephirTabControl tcFormular;
        protected ZephirTextBox tbVDAas;
        protected ZephirTextBox tbVDAwk;
        private AnschriftsFeld ucAnschrift;
        private AnschriftsFeld ucAnspAnschrift;
        private BankverbindungPicker ucBankverbindung;
        /// <summary>
        /// The BetragAnzeigePicker fields form a tbSaldo series and two parallel series, tbUH and
        /// tbUS. Each of those two has the same seven suffixes, Gesamt, lfdJahr, lfdMon, LMVorjahr,
        /// nMon, Vorjahr and Vormon, so adding or removing one suffix in one series leaves the
        /// other out of step.
        /// </summary>
        private BetragAnzeigePicker tbLetztUmsatz;
        private BetragAnzeigePicker tbSaldo2Vorjahr;
        private BetragAnzeigePicker tbSaldoAktuell;
        private BetragAnzeigePicker tbSaldoVorjahr;
        private BetragAnzeigePicker tbSaldoVortrag2Vorjahr;
        private BetragAnzeigePicker tbSaldovortragAktuell;
        private BetragAnzeigePicker tbSaldoVortragVorjahr;
        private BetragAnzeigePicker tbUHGesamt;
        private BetragAnzeigePicker tbUHlfdJahr;
        private BetragAnzeigePicker tbUHlfdMon;
        private BetragAnzeigePicker tbUHLMVorjahr;
        private BetragAnzeigePicker tbUHnMon;
        private BetragAnzeigePicker tbUHVorjahr;
        private BetragAnzeigePicker tbUHVormon;
        private BetragAnzeigePicker tbUSlfdJahr;
        private BetragAnzeigePicker tbUSGesamt;
        private BetragAnzeigePicker tbUSlfdMon;
        private BetragAnzeigePicker tbUSLMVorjahr;
        private BetragAnzeigePicker tbUSnMon;
        private BetragAnzeigePicker tbUSVorjahr;
        private BetragAnzeigePicker tbUSVormon;
        private ContextMenu druckMenü;
        /// <summary>
        /// Most DecimalTextBox fields come in pairs of a plain field and one ending in P, for
        /// example tbSkonti and tbSkontiP. A second set repeats the same eight stems with a Gew
        /// prefix: Gesamt, Jahr, Kooperation, Quartal, Skonti, Sonstige1, Sonstige2 and
        /// Werbekosten. That gives sixteen pairs that a layout change has to keep aligned.
        /// </summary>
        private DecimalTextBox tbGesamt;
        private DecimalTextBox tbGesamtP;
        private DecimalTextBox tbGewGesamt;
        private DecimalTextBox tbGewGesamtP;
        private DecimalTextBox tbGewJahr;
        private DecimalTextBox tbGewJahrP;
        private DecimalTextBox tbGewKooperation;
        private DecimalTextBox tbGewKooperationP;
        private DecimalTextBox tbGewQuartal;
        private DecimalTextBox tbGewQuartalP;
        private DecimalTextBox tbGewSkonti;
        private DecimalTextBox tbGewSkontiP;
        private DecimalTextBox tbGewSonstige1;
        private DecimalTextBox tbGewSonstige1P;
        private DecimalTextBox tbGewSonstige2;
        private DecimalTextBox tbGewSonstige2P;
        private DecimalTextBox tbGewWerbekosten;
        private DecimalTextBox tbGewWerbekostenP;
        private DecimalTextBox tbJahr;
        private DecimalTextBox tbKapital;
        private DecimalTextBox tbJahrP;
        private DecimalTextBox tbKooperation;
        private DecimalTextBox tbKooperationP;
        private DecimalTextBox tbKreditlimit;
        private DecimalTextBox tbKredit;
        private DecimalTextBox tbLtzAngebotSumme;
        private DecimalTextBox tbLtzAuftragSumme;
        private DecimalTextBox tbLtzRechnungSumme;
        private DecimalTextBox tbOP;
        private DecimalTextBox tbQuartal;
        private DecimalTextBox tbQuartalP;
        private DecimalTextBox tbRestlimit;
        private DecimalTextBox tbSkonti;
        private DecimalTextBox tbSkontiP;
        private DecimalTextBox tbSonstige1;
        private DecimalTextBox tbSonstige1P;
        private DecimalTextBox tbSonstige2;
        private DecimalTextBox tbSonstige2P;
        private DecimalTextBox tbUmsatz;
        private DecimalTextBox tbWerbekosten;
        private DecimalTextBox tbWerbekostenP;
        /// <summary>
        /// Editable combo boxes for contact, terms and invoicing choices. cobFaktWaehrung and
        /// cobFaktWaehrung2 are two separate controls of the same type, so each must be filled and
        /// read on its own.
        /// </summary>
        private EditableComboBox cobAnspAnrede;
        private EditableComboBox cobAngebotsfrist;
        private EditableComboBox cobAnspHandyVor;
        private EditableComboBox cobAnspSprache;
        private EditableComboBox cobAuftragsbestätigungsfrist;
        private EditableComboBox cobFaktWaehrung;
        private EditableComboBox cobFaktWaehrung2;
        private EditableComboBox cobFunktion;
        private EditableComboBox cobLieferzeit;
        private EditableComboBox cobMitZahl;
        private EditableComboBox cobMobilVorw;
        private EditableComboBox cobVersandInfo;
        private EditableComboBox cobVersich;
        private EditableComboBox cobZahlungserf;
        private EditableTitelComboBox cobAnspTitel;
        private FocusableGroupBox focusableGroupBox2;
        private BelegInfoSuchPanel ucBelege;
        /// <summary>
        /// Both pickers share the GeschäftspartnerPicker type, the same kind of record this form
        /// edits through the kunde field.
        /// </summary>
        private GeschäftspartnerPicker ucLieferungAn;
        private GeschäftspartnerPicker ucZahlungAn;
        private GroupBox gbAspStamm;
        private GroupBox gbBonität;
        private GroupBox gbFaktBank;
        private GroupBox gbFibu;
        private GroupBox gbGeplanteZuschüsse;
        private GroupBox gbGewährteZuschüsse;
        private GroupBox gbKontakte;
        private GroupBox gbLetzteVorgänge;
        private GroupBox gbMahnwesen;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        /// <summary>
        /// Protected, unlike the surrounding group boxes, so subclasses can reach it. The tbFracht
        /// text boxes declared further down stay private.
        /// </summary>
        protected GroupBox gbFrachtpostCodierung;
        private GroupBox groupBox4;
        private GroupBox groupBox5;
        private GroupBox groupBox6;
        private GroupBox groupBox7;
        private GroupBox groupBox13;
        private GroupBox groupBox24;
        private InputHelperCombo cobAnspFaxVor;
        private InputHelperCombo cobAnspTelVor;
        private InputHelperCombo tbFaxVorw;
        private InputHelperCombo tbTelefonVorw;
        private IntegerTextBox tbFiBuKonto;
        private IntegerTextBox tbKuNr;
        private IntegerTextBox tbLiefersperreAbMahnstufe;
        private IntegerTextBox tbMahnRhythmus;
        private IntegerTextBox tbMStufe;
        private IntegerTextBox tbMTag2;
        private IntegerTextBox tbMTag1;
        private IntegerTextBox tbMTag3;
        /// <summary>
        /// Cost centre and cost unit share one picker type, KostenstellePicker. Only the field, and
        /// whatever is assigned to it, tells the two apart.
        /// </summary>
        private KostenstellePicker ucKostenstelle;
        private KostenstellePicker ucKostentraeger;
        private KreditkartenPicker ucKreditkarten;
        private LieferbedingungsPicker lieferbedingungsPicker2;
        private MenuItem miAdressliste;
        private MenuItem miGeschäftspartner;
        private Panel paLetzteBelege;
        private PersonalPicker ucAnspBearbeiter;
        private PersonalPicker ucBetreuer;
        /// <summary>
        /// Two separate picture holders, each needing its own image handling.
        /// </summary>
        private PictureHolder KUPassbild;
        private PictureHolder Passbild;        
        private TransportdienstPicker transportdienstPicker1;
        private KategorienPicker ucTour;
        /// <summary>
        /// Written with its full namespace because the Dokumentenverwaltung namespace is not
        /// imported by the using directives. It is protected so derived forms can reach the
        /// document control.
        /// </summary>
        protected WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControl docControl;
        private ZahlungsbedingungenPicker ucZahlungsbedingungen;
        /// <summary>
        /// The four call buttons are also written fully qualified, because
        /// WindowsControlLibrary.Customizing is not among the imported namespaces.
        /// </summary>
        private WindowsControlLibrary.Customizing.ZephirCallButton buAnspFestnetz;
        private WindowsControlLibrary.Customizing.ZephirCallButton buAnspMobil;
        private WindowsControlLibrary.Customizing.ZephirCallButton buFestnetz;
        private WindowsControlLibrary.Customizing.ZephirCallButton buMobil;
        private ZephirButton buMarketing;
        private ZephirButton buOP;
        private ZephirCheckBox cbAnspAngebot;
        private ZephirCheckBox cbAnspAuftrag;
        private ZephirCheckBox cbAnspGutschrift;
        private ZephirCheckBox cbAnspLieferschein;
        private ZephirCheckBox cbAnspMahnung;
        private ZephirCheckBox cbAnspRechnung;
        private ZephirCheckBox cbAnspRueckgabe;
        private ZephirCheckBox cbAnspVersandInfo;
        private ZephirCheckBox cbArchiv;
        private ZephirCheckBox cbAuftragssperre;
        private ZephirCheckBox cbArchiviert;
        private ZephirCheckBox cbDirektlieferung;
        private ZephirCheckBox cbEigeneAnschrift;
        private ZephirCheckBox cbKuNeu;
        private ZephirCheckBox cbLiefersperre;
        private ZephirCheckBox cbMahnsperre;
        private ZephirCheckBox cbLiefersperreAbLimit;
        private ZephirCheckBox cbNurKomplettlieferung;
        private ZephirCheckBox cbPost;
        private ZephirComboBox cobAnsp;
        private ZephirComboBox cobJahr;
        private ZephirComboBox cobTransArt;
        private ZephirComboBox cobMwSt;
        private ZephirComboBox cobZahlart;
        private ZephirDatePicker datAngebot;
        private ZephirDatePicker datAuftrag;
        private ZephirDatePicker dateAnfrage;
        private ZephirDatePicker dateAnspGeburtstag;
        private ZephirDatePicker dateLtzBuchung;
        private ZephirDatePicker datKontakt;
        private ZephirDatePicker datRechnung;
        private ZephirLabel laAspAnrede;
        private ZephirLabel laAspFax;
        private ZephirLabel laAspGeburtstag;
        private ZephirLabel laAspHandy;
        private ZephirLabel laAspName;
        private ZephirLabel laAspTelefon;
        private ZephirLabel laAspVorname;
        private ZephirLabel laAufAuftraege;
        private ZephirLabel laAufPosition;
        /// <summary>
        /// The numbered labels do not run in a continuous sequence, for example label16, label29
        /// and label34 are absent. The numbers are therefore identifiers only and say nothing about
        /// count or order on the form.
        /// </summary>
        private ZephirLabel label1;
        private ZephirLabel label2;
        private ZephirLabel label3;
        private ZephirLabel label4;
        private ZephirLabel label5;
        private ZephirLabel label6;
        private ZephirLabel label7;
        private ZephirLabel label8;
        private ZephirLabel label9;
        private ZephirLabel label14;
        private ZephirLabel label10;
        private ZephirLabel label11;
        private ZephirLabel label12;
        private ZephirLabel label13;
        private ZephirLabel label15;
        private ZephirLabel label17;
        private ZephirLabel label18;
        private ZephirLabel label19;
        private ZephirLabel label20;
        private ZephirLabel label21;
        private ZephirLabel label22;
        private ZephirLabel label23;
        private ZephirLabel label24;
        private ZephirLabel label25;
        private ZephirLabel label26;
        private ZephirLabel label27;
        private ZephirLabel label28;
        private ZephirLabel label30;
        private ZephirLabel label31;
        private ZephirLabel label32;
        private ZephirLabel label33;
        private ZephirLabel label35;
        private ZephirLabel label36;
        private ZephirLabel label37;
        private ZephirLabel label38;
        private ZephirLabel label40;
        private ZephirLabel label41;
        private ZephirLabel label42;
        private ZephirLabel label43;
        private ZephirLabel label44;
        private ZephirLabel label45;
        private ZephirLabel label46;
        private ZephirLabel label47;
        private ZephirLabel label48;
        private ZephirLabel label49;
        private ZephirLabel label50;
        private ZephirLabel label51;
        private ZephirLabel label52;
        private ZephirLabel label53;
        private ZephirLabel label54;
        private ZephirLabel label55;
        private ZephirLabel label56;
        private ZephirLabel label57;
        private ZephirLabel label58;
        private ZephirLabel label59;
        private ZephirLabel label60;
        private ZephirLabel label61;
        private ZephirLabel label62;
        private ZephirLabel label63;
        private ZephirLabel label64;
        private ZephirLabel label65;
        private ZephirLabel label66;
        private ZephirLabel label67;
        private ZephirLabel label68;
        private ZephirLabel label69;
        private ZephirLabel label70;
        private ZephirLabel label71;
        private ZephirLabel label74;
        private ZephirLabel label72;
        private ZephirLabel label75;
        private ZephirLabel label76;
        private ZephirLabel label77;
        private ZephirLabel label78;
        private ZephirLabel label81;
        private ZephirLabel label82;
        private ZephirLabel label84;
        private ZephirLabel label85;
        private ZephirLabel label87;
        private ZephirLabel label88;
        private ZephirLabel label136;
        private ZephirLabel label137;
        private ZephirLabel label138;
        private ZephirLabel label139;
        private ZephirLabel label140;
        private ZephirLabel label141;
        private ZephirLabel label142;
        private ZephirLabel label143;
        private ZephirLabel label144;
        private ZephirLabel label145;
        private ZephirLabel label146;
        private ZephirLabel label147;
        private ZephirLabel label148;
        private ZephirLabel label149;
        private ZephirLabel label150;
        private ZephirLabel label151;
        private ZephirLabel label152;
        private ZephirLabel label153;
        private ZephirLabel label154;
        private ZephirLabel label155;
        private ZephirLabel label156;
        private ZephirLabel label157;
        private ZephirLabel label158;
        private ZephirLabel label159;
        private ZephirLabel label160;
        private ZephirLabel label161;
        private ZephirLabel label162;
        private ZephirLabel label163;
        private ZephirLabel label164;
        private ZephirLabel label165;
        private ZephirLabel label166;
        private ZephirLabel label167;
        private ZephirLabel label220;
        private ZephirLabel laEigeneNummer;
        private ZephirLabel laEmpfohlenesKreditlimit;
        private ZephirLabel laKuFirma;
        private ZephirLabel laFunktion;
        private ZephirLabel laKuNr;
        private ZephirLabel laLiefersperreAbMahnstufe;
        private ZephirLabel laLieferungAn;
        private ZephirLabel laLtzAngebot;
        private ZephirLabel laLtzAngebotssumme;
        private ZephirLabel laLtzAuftrag;
        private ZephirLabel laLtzAuftragssumme;
        private ZephirLabel laLtzRechnung;
        private ZephirLabel laLtzRechnungssumme;
        private ZephirLabel laZahlungAn;
        private ZephirLabel laZahlungserfahrung;
        private ZephirLabel lbAuftragsbestätigungsfrist;
        private ZephirLabel zephirLabel1;
        private ZephirLabel zephirLabel3;
        private ZephirLabel zephirLabel4;
        /// <summary>
        /// linkEmail and lnkAnspEmail are link controls, separate from the EMailTextBox fields
        /// tbEmail and tbAnspEmail further down, so address text and link can be changed
        /// independently.
        /// </summary>
        private ZephirLinkControl linkEmail;
        private ZephirLinkControl linkWeb;
        private ZephirLinkControl lnkAnspEmail;
        private ZephirSplitter splTextUndDokumente;
        private ZephirTextBox tbAnspFax;
        private ZephirTextBox tbAnspFirm1;
        private ZephirTextBox tbAnspFirm2;
        private ZephirTextBox tbAnspFirm3;
        protected ZephirTextBox tbAnspName;
        private ZephirTextBox tbAnspHandy;
        private ZephirTextBox tbAnspNotizen;
        private ZephirTextBox tbAnspTelefon;
        private ZephirTextBox tbAnspVorname;
        private ZephirTextBox tbBoniIndex;
        private ZephirTextBox tbBuchText;
        private ZephirTextBox tbEigeneNummer;
        private ZephirTextBox tbFaktInfo;
        private ZephirTextBox tbFax;
        private ZephirTextBox tbFrachtFPZ;
        private ZephirTextBox tbFrachtHausNr;
        private ZephirTextBox tbFrachtPLZ;
        private ZephirTextBox tbFrachtStraße;
        private ZephirTextBox tbHR;
        private ZephirTextBox tbInfo;
        private ZephirTextBox tbKontaktart;
        private ZephirTextBox tbKuFirm1;
        private ZephirTextBox tbKuFirm2;
        private ZephirTextBox tbKuWeb;
        private ZephirTextBox tbltzMahnung;
        private ZephirTextBox tbltzRechnung;
        private ZephirTextBox tbltzZahlung;
        private ZephirTextBox tbMatchcode;
        private ZephirTextBox tbMobil;
        /// <summary>
        /// Notes for the partner use a rich text box, while tbAnspNotizen for the contact person is
        /// a plain ZephirTextBox. Text moved between them does not carry formatting the same way.
        /// </summary>
        private ZephirRichTextBox rtbNotizen;
        private ZephirTextBox tbStNr;
        private ZephirTextBox tbTelefon;
        /// <summary>
        /// Plain Windows Forms labels, unlike the ZephirLabel type used elsewhere, so whatever the
        /// Zephir types add does not apply to these two. The text boxes next to them are protected
        /// for subclasses.
        /// </summary>
        private System.Windows.Forms.Label lbEmpfänger;
        private System.Windows.Forms.Label lbSender;
        protected ZephirTextBox tbEmpfänger;
        protected ZephirTextBox tbSender;
        private ZephirInfoButton buVDAcodes;
        private ZephirComboBox cobAnspFracht;
        private ZephirLabel zephirLabel2;
        private EMailTextBox tbEmail;
        private EMailTextBox tbAnspEmail;
        private ZephirTextBox tbUST;
        /// <summary>
        /// Same GroupBox type as the other group box fields, only spelled out with its namespace.
        /// It is protected for derived forms.
        /// </summary>
        protected System.Windows.Forms.GroupBox gbStamm;

        private AnspVorauswahlEventHandler ay;
        /// <summary>
        /// Starts false by default until code in the class sets it.
        /// </summary>
        private bool betreuermodified;
        /// <summary>
        /// Both type values are protected so subclasses can read or set which partner and supplier
        /// type the form works with.
        /// </summary>
        protected LieferantenTyp lieferantenTyp;
        protected GeschäftspartnerTyp geschäftspartnerTyp;
        /// <summary>
        /// Despite its name, the field is typed as the general Geschäftspartner. It holds the
        /// record currently shown and is protected for subclasses.
        /// </summary>
        protected Geschäftspartner kunde;
        /// <summary>
        /// Current contact person, private to this class and null until assigned.
        /// </summary>
        private Ansprechpartner ansp;
        /// <summary>
        /// Written with its full namespace even though FiBuModul is imported, which keeps the type
        /// reference unambiguous.
        /// </summary>
        private FiBuModul.FiBuParameter fibuParameter;
        /// <summary>
        /// Defaults to false until code in the class sets it.
        /// </summary>
        private bool inserting;
        /// <summary>
        /// Protected decimal that defaults to zero until a value is stored.
        /// </summary>
        protected decimal rechnungsrestNichtgebuchtCached;
        /// <summary>
        /// The explicit false initializer matches the default a bool field would get anyway.
        /// </summary>
        private bool suche = false;
        /// <summary>
        /// Public and writable by any caller, with no property to check or react to changes.
        /// </summary>
        public bool AnsprechpartnerPflicht;
        /// <summary>
        /// All seven flags start false. Their names, Kunde, Info, Ansprech, Logistik, Auftrag,
        /// Faktura and Planung, do not match the TabPage field names one to one.
        /// </summary>
        private bool tabKundeLoaded = false;
        private bool tabInfoLoaded = false;
        private bool tabAnsprechLoaded = false;
        private bool tabLogistikLoaded = false;
        private bool tabAuftragLoaded = false;
        private bool tabFakturaLoaded = false;
        private bool tabPlanungLoaded = false;

        /// <summary>
        /// Standard dispose pattern. disposing is true on an explicit Dispose call and false from
        /// the finalizer, where other managed objects must not be touched.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Both conditions are needed. On the finalizer path the container may already be
            // finalized, and components is null when nothing was added to it.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // Runs on both paths and after the container, so the base form cleans up its own
            // resources last.
            base.Dispose(disposing);
        }
    }
}
