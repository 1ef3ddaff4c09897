/*
 * Declares the fields of GeschäftspartnerFormular, a form class derived from ZephirBaseForm3 and
 * marked partial; the file holds no methods, so nothing in it reads or writes these fields. The
 * first region keeps the form's working state: a LieferantenTyp preset to Normal, a
 * GeschäftspartnerTyp, a Geschäftspartner, an Ansprechpartner and a Kontakt object, the
 * FiBuParameter instance captured at construction, a folder browser dialog, a cached decimal that
 * starts at zero, and a set of boolean flags that all start false. The second region declares the
 * Windows Forms controls, which hold null until something assigns them. Access varies by field:
 * protected members are open to derived forms, public ones to any caller, and unmarked ones are
 * private by C# default.
 */
using WindowsControlLibrary.BaseControls;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Steuerschlüssel;
using FiBuModul.Zahlungsbedingungen;
using FormularModul;
using Logistik.Lieferbedingungen;
using Logistik.Transportdienste;
using PersonalModul;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using WaWi.Geschäftspartner.Ansprechpartner;
using WaWi.Geschäftspartner.MarketingModul;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls;

namespace WaWi.Geschäftspartner
{
    public partial class GeschäftspartnerFormular : ZephirBaseForm3
    {
        #region Fields

        /// <summary>
        /// Field initializers run when an instance is created, before any constructor body, so this
        /// field holds LieferantenTyp.Normal even if nothing else assigns it. Being protected, a
        /// derived form can read or replace the value.
        /// </summary>
        protected LieferantenTyp lieferantenTyp = LieferantenTyp.Normal;
        /// <summary>
        /// Has no initializer, so until something assigns it this field holds the default value of
        /// GeschäftspartnerTyp.
        /// </summary>
        protected GeschäftspartnerTyp geschäftspartnerTyp;

        /// <summary>
        /// Protected and without an initializer, so it holds the default of its type until
        /// assigned; derived forms share this same field instead of getting their own copy.
        /// </summary>
        protected Geschäftspartner kunde;
        /// <summary>
        /// The type is written as Ansprechpartner.Ansprechpartner because, inside namespace
        /// WaWi.Geschäftspartner, the simple name Ansprechpartner resolves first to the child
        /// namespace WaWi.Geschäftspartner.Ansprechpartner and not to a type. Leaving out the
        /// qualifier would therefore name a namespace and fail to compile as a field type.
        /// </summary>
        private Ansprechpartner.Ansprechpartner ansp;
        /// <summary>
        /// Protected like kunde, so derived forms can reach it; it has no initializer and holds its
        /// type's default until assigned.
        /// </summary>
        protected Kontakt kontakt;

        /// <summary>
        /// Reads FiBuParameter.Instance once, when the form instance is created, and keeps that
        /// reference. Later reads of this field return the captured object; they do not query the
        /// Instance property again.
        /// </summary>
        private FiBuParameter fibuParameter = FiBuParameter.Instance;

        /// <summary>
        /// Declared apart from the Controls region and with no initializer, so it stays null until
        /// something creates the dialog; any use before that would throw a NullReferenceException.
        /// </summary>
        private System.Windows.Forms.FolderBrowserDialog fbDialog;
        /// <summary>
        /// A public field, not a property, so any code holding a reference to the form can set it
        /// directly and no setter logic runs. It is explicitly set to false, which is also the
        /// default for bool.
        /// </summary>
        public bool AnsprechpartnerPflicht = false;
        /// <summary>
        /// This flag and those below it have no initializer and so start false when the form is
        /// created, because false is the default value of bool.
        /// </summary>
        private bool betreuermodified;
        /// <summary>
        /// Private, so only code inside this class can change it; it starts false.
        /// </summary>
        private bool inserting;
        private bool edit;
        private bool suche;
        private bool tabAnsprechLoaded;
        /// <summary>
        /// The tab*Loaded flags from tabAnsprechLoaded to tabPlanungLoaded are private and start
        /// false.
        /// </summary>
        private bool tabAuftragLoaded;
        private bool tabInfoLoaded;
        private bool tabKundeLoaded;
        private bool tabLogistikLoaded;
        private bool tabPlanungLoaded;
        /// <summary>
        /// Unlike the other tab*Loaded flags, which are private, this one is protected, so a
        /// derived form can read and set it; it also starts false.
        /// </summary>
        protected bool tabFakturaLoaded;
        /// <summary>
        /// Protected and set to 0m. Because decimal is a value type and cannot be null, a read
        /// before any assignment yields zero rather than an empty value.
        /// </summary>
        protected decimal rechnungsrestNichtgebuchtCached = 0m;

        /// <summary>
        /// Holds an IContainer reference that is null until assigned; the field is private, so only
        /// this class can fill it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion Fields 

        #region Controls

        /// <summary>
        /// The only public field in this region other than the laWährung labels, so code outside
        /// the form can reach the search panel directly.
        /// </summary>
        public WaWi.Geschäftspartner.GeschäftspartnerSuchPanel ucSuchPanel;
        /// <summary>
        /// Protected, like most of the tab pages and value displays below, so forms derived from
        /// this one can reach these controls; the private ones are visible only inside this class.
        /// </summary>
        protected System.Windows.Forms.GroupBox gbVDA;
        protected System.Windows.Forms.TabPage tabPageAnsprech;
        protected System.Windows.Forms.TabPage tabPageBelege;
        protected System.Windows.Forms.TabPage tabPageDokumente;
        protected System.Windows.Forms.TabPage tabPageFaktura;
        protected System.Windows.Forms.TabPage tabPageKonditionen;
        protected System.Windows.Forms.TabPage tabPageKunde;
        protected System.Windows.Forms.TabPage tabPageLogistik;
        protected System.Windows.Forms.TabPage tabPagePlanung;
        /// <summary>
        /// cobStatus and tcFormular are protected fields of Zephir control types taken from
        /// WindowsControlLibrary.BaseControls.
        /// </summary>
        protected WindowsControlLibrary.BaseControls.ZephirComboBox cobStatus;
        protected WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
        protected WindowsControlLibrary.BaseControls.ZephirTextBox tbVDAas;
        protected WindowsControlLibrary.BaseControls.ZephirTextBox tbVDAwk;
        /// <summary>
        /// Declared with no access modifier, so by C# default this field and ucAnspAnschrift on the
        /// next line are private, unlike the protected fields around them.
        /// </summary>
        WindowsControlLibrary.AnschriftControls.AnschriftsFeld ucAnschrift;
        WindowsControlLibrary.AnschriftControls.AnschriftsFeld ucAnspAnschrift;
        /// <summary>
        /// The BetragAnzeigePicker fields from here through tbUSVormon are all protected and come
        /// from the FiBuModul namespace, written here with their namespace prefix.
        /// </summary>
        protected FiBuModul.BetragAnzeigePicker tbLetztUmsatz;
        protected FiBuModul.BetragAnzeigePicker tbSaldo2Vorjahr;
        protected FiBuModul.BetragAnzeigePicker tbSaldoAktuell;
        protected FiBuModul.BetragAnzeigePicker tbSaldoVorjahr;
        protected FiBuModul.BetragAnzeigePicker tbSaldoVortrag2Vorjahr;
        protected FiBuModul.BetragAnzeigePicker tbSaldovortragAktuell;
        protected FiBuModul.BetragAnzeigePicker tbSaldoVortragVorjahr;
        protected FiBuModul.BetragAnzeigePicker tbUHGesamt;
        protected FiBuModul.BetragAnzeigePicker tbUHlfdJahr;
        protected FiBuModul.BetragAnzeigePicker tbUHlfdMon;
        protected FiBuModul.BetragAnzeigePicker tbUHLMVorjahr;
        protected FiBuModul.BetragAnzeigePicker tbUHnMon;
        protected FiBuModul.BetragAnzeigePicker tbUHVorjahr;
        protected FiBuModul.BetragAnzeigePicker tbUHVormon;
        protected FiBuModul.BetragAnzeigePicker tbUSlfdJahr;
        protected FiBuModul.BetragAnzeigePicker tbUSGesamt;
        protected FiBuModul.BetragAnzeigePicker tbUSlfdMon;
        protected FiBuModul.BetragAnzeigePicker tbUSLMVorjahr;
        protected FiBuModul.BetragAnzeigePicker tbUSnMon;
        protected FiBuModul.BetragAnzeigePicker tbUSVorjahr;
        protected FiBuModul.BetragAnzeigePicker tbUSVormon;
        /// <summary>
        /// The DecimalTextBox fields from here to tbWerbekostenP mostly come in pairs, one name
        /// without and one with a trailing P, such as tbGesamt and tbGesamtP; all of them are
        /// protected.
        /// </summary>
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbGesamt;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbGesamtP;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbGewGesamt;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbGewGesamtP;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbGewJahr;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbGewJahrP;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbGewKooperation;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbGewKooperationP;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbGewQuartal;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbGewQuartalP;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbGewSkonti;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbGewSkontiP;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbGewSonstige1;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbGewSonstige1P;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbGewSonstige2;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbGewSonstige2P;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbGewWerbekosten;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbGewWerbekostenP;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbJahr;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbJahrP;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbKooperation;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbKooperationP;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbLtzAngebotSumme;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbLtzAuftragSumme;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbLtzRechnungSumme;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbQuartal;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbQuartalP;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbSkonti;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbSkontiP;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbSonstige1;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbSonstige1P;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbSonstige2;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbSonstige2P;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbWerbekosten;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbWerbekostenP;
        /// <summary>
        /// Several selection fields here use EditableComboBox, while cobAnspSprache uses
        /// ZephirDBComboBox and cobAnspTitel uses EditableTitelComboBox, so these combo fields are
        /// not all of one type.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobAnspAnrede;
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobAnspHandyVor;
        private WindowsControlLibrary.BaseControls.ZephirDBComboBox cobAnspSprache;
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobFunktion;
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobMobilVorw;
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobVersandInfo;
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobVersich;
        private WindowsControlLibrary.SpecialControls.EditableTitelComboBox cobAnspTitel;
        private WindowsControlLibrary.FocusableGroupBox focusableGroupBox2;
        /// <summary>
        /// ucBelege is protected, while the GeschäftspartnerPicker fields after it are private.
        /// </summary>
        protected WaWi.Geschäftspartner.BelegInfoSuchPanel ucBelege;
        /// <summary>
        /// GeschäftspartnerPicker is written without a namespace prefix; ucLieferungAn and
        /// ucZahlungAn are two separate fields of that type.
        /// </summary>
        private GeschäftspartnerPicker ucLieferungAn;
        private GeschäftspartnerPicker ucZahlungAn;
        private System.Windows.Forms.GroupBox gbAspStamm;
        protected System.Windows.Forms.GroupBox gbFaktBank;
        private System.Windows.Forms.GroupBox gbGeplanteZuschüsse;
        private System.Windows.Forms.GroupBox gbGewährteZuschüsse;
        private System.Windows.Forms.GroupBox gbKontakte;
        private System.Windows.Forms.GroupBox gbLetzteVorgänge;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        protected System.Windows.Forms.GroupBox gbFrachtpostCodierung;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.GroupBox groupBox13;
        private System.Windows.Forms.GroupBox groupBox24;
        private WindowsControlLibrary.AnschriftControls.InputHelperCombo cobAnspFaxVor;
        private WindowsControlLibrary.AnschriftControls.InputHelperCombo cobAnspTelVor;
        private WindowsControlLibrary.AnschriftControls.InputHelperCombo tbFaxVorw;
        private WindowsControlLibrary.AnschriftControls.InputHelperCombo tbTelefonVorw;
        /// <summary>
        /// tbKuNr is an IntegerTextBox, unlike the text boxes declared as ZephirTextBox further
        /// down.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbKuNr;
        /// <summary>
        /// The type is written with its full namespace path under
        /// WindowsControlLibrary.BankenControls, which names KreditkartenPicker without needing a
        /// using directive for that namespace.
        /// </summary>
        private WindowsControlLibrary.BankenControls.KreditkartenControls.KreditkartenPicker ucKreditkarten;
        /// <summary>
        /// Logistik.Lieferbedingungen and Logistik.Transportdienste are both imported at the top,
        /// yet these pickers spell out their full namespace; both forms name the same type.
        /// </summary>
        private Logistik.Lieferbedingungen.LieferbedingungsPicker lieferbedingungsPicker2;
        private System.Windows.Forms.Panel paLetzteBelege;
        private PersonalModul.PersonalPicker ucAnspBearbeiter;
        private PersonalModul.PersonalPicker ucBetreuer;
        /// <summary>
        /// KUPassbild and Passbild are two separate PictureHolder fields, and both are private.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.PictureHolder KUPassbild;
        private WindowsControlLibrary.SpecialControls.PictureHolder Passbild;
        private Logistik.Transportdienste.TransportdienstPicker transportdienstPicker1;
        private WindowsControlLibrary.KategorienControls.KategorienPicker ucTour;
        /// <summary>
        /// docControl is protected, so derived forms can reach the DocControl field; its type is
        /// written with the full WindowsControlLibrary namespace path.
        /// </summary>
        protected WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControl docControl;
        /// <summary>
        /// ZahlungsbedingungenPicker is written without a namespace prefix.
        /// </summary>
        private ZahlungsbedingungenPicker ucZahlungsbedingungen;
        /// <summary>
        /// Four ZephirCallButton fields follow, all private; their type comes from
        /// WindowsControlLibrary.Customizing.
        /// </summary>
        private WindowsControlLibrary.Customizing.ZephirCallButton buAnspFestnetz;
        private WindowsControlLibrary.Customizing.ZephirCallButton buAnspMobil;
        private WindowsControlLibrary.Customizing.ZephirCallButton buFestnetz;
        private WindowsControlLibrary.Customizing.ZephirCallButton buMobil;
        private WindowsControlLibrary.BaseControls.ZephirButton buMarketing;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAnspAngebot;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAnspAuftrag;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAnspGutschrift;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAnspLieferschein;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAnspMahnung;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAnspRechnung;
        /// <summary>
        /// cbAnspRueckgabe is protected, while the other cbAnsp checkboxes around it are private,
        /// so only this one is reachable from derived forms.
        /// </summary>
        protected WindowsControlLibrary.BaseControls.ZephirCheckBox cbAnspRueckgabe;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAnspVersandInfo;
        /// <summary>
        /// cbArchiv (protected) and cbArchiviert (private) are two distinct checkbox fields with
        /// similar names.
        /// </summary>
        protected WindowsControlLibrary.BaseControls.ZephirCheckBox cbArchiv;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbArchiviert;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbDirektlieferung;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbEigeneAnschrift;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbKuNeu;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbNurKomplettlieferung;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbPost;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobAnsp;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobJahr;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobTransArt;
        /// <summary>
        /// cobZahlart is the only protected ZephirComboBox in this group; cobAnsp, cobJahr and
        /// cobTransArt are private.
        /// </summary>
        protected WindowsControlLibrary.BaseControls.ZephirComboBox cobZahlart;
        /// <summary>
        /// The ZephirDatePicker fields in this group are all private.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirDatePicker datAngebot;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker datAuftrag;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateAnspGeburtstag;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateLtzBuchung;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker datKontakt;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker datRechnung;
        /// <summary>
        /// The ZephirLabel fields that follow are private.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirLabel laAspAnrede;
        private WindowsControlLibrary.BaseControls.ZephirLabel laAspFax;
        private WindowsControlLibrary.BaseControls.ZephirLabel laAspGeburtstag;
        private WindowsControlLibrary.BaseControls.ZephirLabel laAspHandy;
        private WindowsControlLibrary.BaseControls.ZephirLabel laAspName;
        private WindowsControlLibrary.BaseControls.ZephirLabel laAspTelefon;
        private WindowsControlLibrary.BaseControls.ZephirLabel laAspVorname;
        private WindowsControlLibrary.BaseControls.ZephirLabel laAufAuftraege;
        private WindowsControlLibrary.BaseControls.ZephirLabel laAufPosition;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.BaseControls.ZephirLabel label4;
        private WindowsControlLibrary.BaseControls.ZephirLabel label7;
        private WindowsControlLibrary.BaseControls.ZephirLabel label8;
        private WindowsControlLibrary.BaseControls.ZephirLabel label11;
        private WindowsControlLibrary.BaseControls.ZephirLabel label12;
        private WindowsControlLibrary.BaseControls.ZephirLabel label13;
        private WindowsControlLibrary.BaseControls.ZephirLabel label24;
        private WindowsControlLibrary.BaseControls.ZephirLabel label27;
        private WindowsControlLibrary.BaseControls.ZephirLabel label33;
        private WindowsControlLibrary.BaseControls.ZephirLabel label35;
        private WindowsControlLibrary.BaseControls.ZephirLabel label36;
        private WindowsControlLibrary.BaseControls.ZephirLabel label37;
        private WindowsControlLibrary.BaseControls.ZephirLabel label38;
        private WindowsControlLibrary.BaseControls.ZephirLabel label42;
        private WindowsControlLibrary.BaseControls.ZephirLabel label43;
        private WindowsControlLibrary.BaseControls.ZephirLabel label44;
        private WindowsControlLibrary.BaseControls.ZephirLabel label46;
        private WindowsControlLibrary.BaseControls.ZephirLabel label48;
        private WindowsControlLibrary.BaseControls.ZephirLabel label49;
        private WindowsControlLibrary.BaseControls.ZephirLabel label50;
        private WindowsControlLibrary.BaseControls.ZephirLabel label51;
        private WindowsControlLibrary.BaseControls.ZephirLabel label52;
        private WindowsControlLibrary.BaseControls.ZephirLabel label53;
        private WindowsControlLibrary.BaseControls.ZephirLabel label54;
        private WindowsControlLibrary.BaseControls.ZephirLabel label55;
        private WindowsControlLibrary.BaseControls.ZephirLabel label56;
        private WindowsControlLibrary.BaseControls.ZephirLabel label57;
        private WindowsControlLibrary.BaseControls.ZephirLabel label58;
        private WindowsControlLibrary.BaseControls.ZephirLabel label59;
        private WindowsControlLibrary.BaseControls.ZephirLabel label60;
        private WindowsControlLibrary.BaseControls.ZephirLabel label61;
        private WindowsControlLibrary.BaseControls.ZephirLabel label62;
        private WindowsControlLibrary.BaseControls.ZephirLabel label63;
        private WindowsControlLibrary.BaseControls.ZephirLabel label64;
        private WindowsControlLibrary.BaseControls.ZephirLabel label65;
        private WindowsControlLibrary.BaseControls.ZephirLabel label66;
        private WindowsControlLibrary.BaseControls.ZephirLabel label67;
        private WindowsControlLibrary.BaseControls.ZephirLabel label68;
        private WindowsControlLibrary.BaseControls.ZephirLabel label69;
        private WindowsControlLibrary.BaseControls.ZephirLabel label70;
        private WindowsControlLibrary.BaseControls.ZephirLabel label71;
        private WindowsControlLibrary.BaseControls.ZephirLabel label72;
        private WindowsControlLibrary.BaseControls.ZephirLabel label81;
        private WindowsControlLibrary.BaseControls.ZephirLabel label82;
        private WindowsControlLibrary.BaseControls.ZephirLabel label84;
        private WindowsControlLibrary.BaseControls.ZephirLabel label85;
        private WindowsControlLibrary.BaseControls.ZephirLabel label87;
        private WindowsControlLibrary.BaseControls.ZephirLabel lBankverbindung;
        private WindowsControlLibrary.BaseControls.ZephirLabel label136;
        private WindowsControlLibrary.BaseControls.ZephirLabel label137;
        private WindowsControlLibrary.BaseControls.ZephirLabel label138;
        private WindowsControlLibrary.BaseControls.ZephirLabel label139;
        private WindowsControlLibrary.BaseControls.ZephirLabel label140;
        private WindowsControlLibrary.BaseControls.ZephirLabel label141;
        private WindowsControlLibrary.BaseControls.ZephirLabel label142;
        private WindowsControlLibrary.BaseControls.ZephirLabel label143;
        private WindowsControlLibrary.BaseControls.ZephirLabel label144;
        private WindowsControlLibrary.BaseControls.ZephirLabel label145;
        private WindowsControlLibrary.BaseControls.ZephirLabel label146;
        private WindowsControlLibrary.BaseControls.ZephirLabel label147;
        private WindowsControlLibrary.BaseControls.ZephirLabel label148;
        private WindowsControlLibrary.BaseControls.ZephirLabel label149;
        private WindowsControlLibrary.BaseControls.ZephirLabel label150;
        private WindowsControlLibrary.BaseControls.ZephirLabel label151;
        private WindowsControlLibrary.BaseControls.ZephirLabel label152;
        private WindowsControlLibrary.BaseControls.ZephirLabel label153;
        private WindowsControlLibrary.BaseControls.ZephirLabel label154;
        private WindowsControlLibrary.BaseControls.ZephirLabel label155;
        private WindowsControlLibrary.BaseControls.ZephirLabel label156;
        private WindowsControlLibrary.BaseControls.ZephirLabel label157;
        private WindowsControlLibrary.BaseControls.ZephirLabel label158;
        private WindowsControlLibrary.BaseControls.ZephirLabel label159;
        private WindowsControlLibrary.BaseControls.ZephirLabel label160;
        private WindowsControlLibrary.BaseControls.ZephirLabel label161;
        private WindowsControlLibrary.BaseControls.ZephirLabel label162;
        private WindowsControlLibrary.BaseControls.ZephirLabel label163;
        private WindowsControlLibrary.BaseControls.ZephirLabel label164;
        private WindowsControlLibrary.BaseControls.ZephirLabel label165;
        private WindowsControlLibrary.BaseControls.ZephirLabel label166;
        private WindowsControlLibrary.BaseControls.ZephirLabel label167;
        private WindowsControlLibrary.BaseControls.ZephirLabel label220;
        private WindowsControlLibrary.BaseControls.ZephirLabel laEigeneNummer;
        private WindowsControlLibrary.BaseControls.ZephirLabel laKuFirma;
        private WindowsControlLibrary.BaseControls.ZephirLabel laFunktion;
        private WindowsControlLibrary.BaseControls.ZephirLabel laKuNr;
        private WindowsControlLibrary.BaseControls.ZephirLabel laLieferungAn;
        private WindowsControlLibrary.BaseControls.ZephirLabel laLtzAngebot;
        private WindowsControlLibrary.BaseControls.ZephirLabel laLtzAngebotssumme;
        private WindowsControlLibrary.BaseControls.ZephirLabel laLtzAuftrag;
        private WindowsControlLibrary.BaseControls.ZephirLabel laLtzAuftragssumme;
        private WindowsControlLibrary.BaseControls.ZephirLabel laLtzRechnung;
        private WindowsControlLibrary.BaseControls.ZephirLabel laLtzRechnungssumme;
        private WindowsControlLibrary.BaseControls.ZephirLabel laZahlungAn;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel4;
        /// <summary>
        /// linkEmail, linkWeb and lnkAnspEmail are ZephirLinkControl fields, a type taken from the
        /// WindowsControlLibrary namespace itself.
        /// </summary>
        private WindowsControlLibrary.ZephirLinkControl linkEmail;
        private WindowsControlLibrary.ZephirLinkControl linkWeb;
        private WindowsControlLibrary.ZephirLinkControl lnkAnspEmail;
        private WindowsControlLibrary.BaseControls.ZephirSplitter splTextUndDokumente;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbAnspFax;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbAnspFirm1;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbAnspFirm2;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbAnspFirm3;
        /// <summary>
        /// tbAnspName is protected, while the other tbAnsp text boxes are private.
        /// </summary>
        protected WindowsControlLibrary.BaseControls.ZephirTextBox tbAnspName;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbAnspHandy;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbAnspNotizen;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbAnspTelefon;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbAnspVorname;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBuchText;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbEigeneNummer;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbFax;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbFrachtFPZ;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbFrachtHausNr;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbFrachtPLZ;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbFrachtStraße;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbKontaktart;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbKuFirm1;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbKuFirm2;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbKuWeb;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbMatchcode;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbMobil;
        /// <summary>
        /// rtbNotizen is a ZephirRichTextBox, unlike tbAnspNotizen above it, which is a plain
        /// ZephirTextBox.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirRichTextBox rtbNotizen;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbTelefon;
        /// <summary>
        /// lbEmpfänger and lbSender use the plain System.Windows.Forms.Label and are private.
        /// </summary>
        private System.Windows.Forms.Label lbEmpfänger;
        private System.Windows.Forms.Label lbSender;
        /// <summary>
        /// tbEmpfänger and tbSender are protected, so a derived form can reach these boxes while
        /// their labels above stay private.
        /// </summary>
        protected WindowsControlLibrary.BaseControls.ZephirTextBox tbEmpfänger;
        protected WindowsControlLibrary.BaseControls.ZephirTextBox tbSender;
        /// <summary>
        /// buVDAcodes is private and of type ZephirInfoButton from
        /// WindowsControlLibrary.SpecialControls.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.ZephirInfoButton buVDAcodes;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobAnspFracht;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
        /// <summary>
        /// tbEmail and tbAnspEmail use EMailTextBox, not ZephirTextBox like the other text fields.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.EMailTextBox tbEmail;
        private WindowsControlLibrary.SpecialControls.EMailTextBox tbAnspEmail;
        /// <summary>
        /// gbStamm is protected, like gbVDA, gbFaktBank, gbFrachtpostCodierung and gbMahnwesen,
        /// while the numbered group boxes are private.
        /// </summary>
        protected System.Windows.Forms.GroupBox gbStamm;
        /// <summary>
        /// A ToolStripSplitButton and two ToolStripMenuItem fields are declared in sequence; the
        /// fields alone do not link the menu items to the button.
        /// </summary>
        private System.Windows.Forms.ToolStripSplitButton tsDruckenDropDown;
        private System.Windows.Forms.ToolStripMenuItem miAdressliste;
        private System.Windows.Forms.ToolStripMenuItem miGeschäftspartner;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAnspBeistellung;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbVDAzusatzdaten;
        private WindowsControlLibrary.BaseControls.ZephirLabel laVDAzusatzdaten;
        /// <summary>
        /// ucIBANBankverbindung is a private BankverbindungIBANPicker, written with its full
        /// WindowsControlLibrary.BankenControls.KontenControls namespace path.
        /// </summary>
        private WindowsControlLibrary.BankenControls.KontenControls.BankverbindungIBANPicker ucIBANBankverbindung;
        /// <summary>
        /// gbMahnwesen is protected, while the IntegerTextBox and checkbox fields after it are
        /// private.
        /// </summary>
        protected System.Windows.Forms.GroupBox gbMahnwesen;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbLiefersperre;
        private WindowsControlLibrary.BaseControls.ZephirButton buOP;
        /// <summary>
        /// tbMTag3, tbMahnRhythmus, tbMTag2, tbMTag1, tbMStufe and tbLiefersperreAbMahnstufe are
        /// IntegerTextBox fields, so their type differs from the ZephirTextBox fields such as
        /// tbltzRechnung.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbMTag3;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbMahnRhythmus;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbMTag2;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbMTag1;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbMStufe;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbLiefersperreAbMahnstufe;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbltzRechnung;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        /// <summary>
        /// tbRestlimit, tbKreditlimit and tbOP are protected DecimalTextBox fields, reachable from
        /// derived forms.
        /// </summary>
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbRestlimit;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbKreditlimit;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbOP;
        private WindowsControlLibrary.BaseControls.ZephirLabel laLiefersperreAbMahnstufe;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbLiefersperreAbLimit;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbltzZahlung;
        private WindowsControlLibrary.BaseControls.ZephirLabel label77;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbltzMahnung;
        private WindowsControlLibrary.BaseControls.ZephirLabel label76;
        private WindowsControlLibrary.BaseControls.ZephirLabel label75;
        private WindowsControlLibrary.BaseControls.ZephirLabel label74;
        private WindowsControlLibrary.BaseControls.ZephirLabel label41;
        private WindowsControlLibrary.BaseControls.ZephirLabel label40;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbFaktInfo;
        private WindowsControlLibrary.BaseControls.ZephirLabel label22;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbMahnsperre;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAuftragssperre;
        private WindowsControlLibrary.BaseControls.ZephirLabel label21;
        private WindowsControlLibrary.BaseControls.ZephirLabel label20;
        private WindowsControlLibrary.BaseControls.ZephirLabel label19;
        private WindowsControlLibrary.BaseControls.ZephirLabel label18;
        private WindowsControlLibrary.BaseControls.ZephirLabel label17;
        /// <summary>
        /// gbFibu is private, unlike gbFaktBank and gbMahnwesen.
        /// </summary>
        private System.Windows.Forms.GroupBox gbFibu;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbStNr;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbUST;
        /// <summary>
        /// tbFiBuKonto is an IntegerTextBox, while tbStNr and tbUST above it are ZephirTextBox
        /// fields.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbFiBuKonto;
        /// <summary>
        /// cobFaktWaehrung and cobFaktWaehrung2 are two separate private ZephirComboBox fields.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobFaktWaehrung;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobFaktWaehrung2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label14;
        private WindowsControlLibrary.BaseControls.ZephirLabel label10;
        private WindowsControlLibrary.BaseControls.ZephirLabel label6;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobMwSt;
        /// <summary>
        /// ucKostentraeger and ucKostenstelle share the type KostenstellePicker from
        /// FiBuModul.Kostenstelle.
        /// </summary>
        private FiBuModul.Kostenstelle.KostenstellePicker ucKostentraeger;
        private FiBuModul.Kostenstelle.KostenstellePicker ucKostenstelle;
        private WindowsControlLibrary.BaseControls.ZephirLabel label15;
        /// <summary>
        /// gbBonität is private, but the DecimalTextBox fields tbKredit, tbUmsatz and tbKapital are
        /// protected.
        /// </summary>
        private System.Windows.Forms.GroupBox gbBonität;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbKredit;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbUmsatz;
        protected WindowsControlLibrary.SpecialControls.DecimalTextBox tbKapital;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBoniIndex;
        private WindowsControlLibrary.BaseControls.ZephirLabel label78;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbHR;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateAnfrage;
        /// <summary>
        /// cobZahlungserf is protected, while cobMitZahl, of the same EditableComboBox type, is
        /// private.
        /// </summary>
        protected WindowsControlLibrary.SpecialControls.EditableComboBox cobZahlungserf;
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobMitZahl;
        private WindowsControlLibrary.BaseControls.ZephirLabel label32;
        private WindowsControlLibrary.BaseControls.ZephirLabel label31;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbInfo;
        private WindowsControlLibrary.BaseControls.ZephirLabel label47;
        private WindowsControlLibrary.BaseControls.ZephirLabel laZahlungserfahrung;
        private WindowsControlLibrary.BaseControls.ZephirLabel label30;
        private WindowsControlLibrary.BaseControls.ZephirLabel label28;
        private WindowsControlLibrary.BaseControls.ZephirLabel label23;
        private WindowsControlLibrary.BaseControls.ZephirLabel laEmpfohlenesKreditlimit;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbLeistungsempfängerDrucken;
        /// <summary>
        /// buSucheLieferabrufArchivPfad and tbLieferabrufArchivPfad are private fields; the label
        /// field laLieferavrufArchivPfad is spelled with a v and is a plain
        /// System.Windows.Forms.Label.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirButton buSucheLieferabrufArchivPfad;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbLieferabrufArchivPfad;
        private System.Windows.Forms.Label laLieferavrufArchivPfad;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbDateinameVDA4913;
        private System.Windows.Forms.Label laDateinameVDA4913;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbZeilenumbruch;
        /// <summary>
        /// The four laWährung labels are public fields, so any code holding the form can reach them
        /// directly, not only derived forms.
        /// </summary>
        public WindowsControlLibrary.BaseControls.ZephirLabel laWährung3;
        public WindowsControlLibrary.BaseControls.ZephirLabel laWährung2;
        public WindowsControlLibrary.BaseControls.ZephirLabel laWährung1;
        public WindowsControlLibrary.BaseControls.ZephirLabel laWährung4;
        /// <summary>
        /// LabelUStIDArt and LabelSteuernummerArt are ZephirListBoxLabel fields with names that
        /// start with an upper-case letter, unlike the other label fields.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirListBoxLabel LabelUStIDArt;
        private WindowsControlLibrary.BaseControls.ZephirListBoxLabel LabelSteuernummerArt;
        private WindowsControlLibrary.BaseControls.ZephirButton buQuellensteuer;
        /// <summary>
        /// buMandat is a protected ZephirSuchButton.
        /// </summary>
        protected WindowsControlLibrary.SpecialControls.ZephirSuchButton buMandat;
        /// <summary>
        /// tbStNrAnzeige, LabelUStIDArtAnzeige, tbUSTAnzeige and LabelSteuernummerArtAnzeige are
        /// separate private fields from tbStNr, tbUST, LabelUStIDArt and LabelSteuernummerArt.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbStNrAnzeige;
        private WindowsControlLibrary.BaseControls.ZephirListBoxLabel LabelUStIDArtAnzeige;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbUSTAnzeige;
        private WindowsControlLibrary.BaseControls.ZephirListBoxLabel LabelSteuernummerArtAnzeige;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel5;
        /// <summary>
        /// ucStSchl is protected and its type is written as FiBuModul.SteuerschlüsselPicker, with
        /// only the FiBuModul prefix, even though FiBuModul.Steuerschlüssel is also imported at the
        /// top.
        /// </summary>
        protected FiBuModul.SteuerschlüsselPicker ucStSchl;
        private WindowsControlLibrary.BaseControls.ZephirLabel lFirma3;
        /// <summary>
        /// tbKuFirm3 is declared as a private ZephirTextBox, like tbKuFirm1 and tbKuFirm2, and
        /// lFirma3 above it is a private ZephirLabel.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbKuFirm3;

        #endregion Controls 
    }
}
