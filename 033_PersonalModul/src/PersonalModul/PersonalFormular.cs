/*
 * Declares the personnel master-data form, a partial class derived from ZephirBaseForm3. Its
 * fields hold the controls for the personal, billing, time-recording, confidential, document and
 * contact tab pages, together with the employee record and a set of mode and state flags. The
 * constructors add no logic of their own. The parameterless one and the two shown here each fill
 * in default values and hand over to one four-parameter constructor that takes a search flag, a
 * search string, a licence type and a user role. Every field starts as null or false until
 * assigned, as C# defaults require.
 */
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Forms;
using FiBuModul;
using PersonalModul.Unternehmensstruktur;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.BankenControls.KontenControls;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using BaseControls = WindowsControlLibrary.BaseControls;
using SpecialControls = WindowsControlLibrary.SpecialControls;

namespace PersonalModul
{
    /// <summary>
    /// Formular für die Personalstammdaten
    /// </summary>
    public partial class PersonalFormular : WindowsControlLibrary.Base.ZephirBaseForm3
    {
        #region Felder

        /// <summary>
        /// Typed as object, so it can hold a value of any type and must be cast before any
        /// type-specific member is used. It is a field separate from the interface-typed kontakte
        /// field below.
        /// </summary>
        private object objKontakte;
        /// <summary>
        /// The employee record of type Personal that the form works on; it is null until assigned.
        /// </summary>
        private Personal mitarbeiter;
        /// <summary>
        /// The appointment and contact controls are held here through interfaces from
        /// WindowsControlLibrary.Interfaces, so any implementing control can be assigned. These
        /// fields are independent of the ucTermine and ucKontakte fields further down, which are
        /// typed as ZephirUserControl.
        /// </summary>
        private WindowsControlLibrary.Interfaces.ITermineControl termine;
        private WindowsControlLibrary.Interfaces.IKontaktControl kontakte;
        /// <summary>
        /// A classic WinForms MenuItem, a separate field from the tsVerschieben toolbar button
        /// declared near the end.
        /// </summary>
        private MenuItem miVerschieben;
        /// <summary>
        /// Mode and state switches, all false by C# default until code assigns them.
        /// </summary>
        private bool bewerberFormular, inserting, krankenkassennichtladen, schichtWurdeGewaehlt, suche;
        /// <summary>
        /// Six flags, one named after each of the six tab pages declared in this class: Personal,
        /// Fakturadaten, Kontakte, Zeiterfassung, Vertrauliches and Dokumente. Each starts false,
        /// so a check of any of them reads false until it is set.
        /// </summary>
        private bool tabDokumenteLoaded, tabFakturadatenLoaded, tabKontakteLoaded, tabPersonalLoaded, tabVertraulichesLoaded, tabZeiterfassungLoaded;
        private IContainer components;
        private InputHelperCombo cobFaxVorw;
        /// <summary>
        /// Amounts, rates and factors use DecimalTextBox from SpecialControls rather than plain
        /// text boxes, while the personnel number further down uses IntegerTextBox.
        /// </summary>
        private SpecialControls.DecimalTextBox tbVerrechnung;
        private SpecialControls.DecimalTextBox tbLohnkosten_min;
        private SpecialControls.DecimalTextBox tbStundenlohn;
        private SpecialControls.DecimalTextBox tbFaktorVKKalk;
        private SpecialControls.DecimalTextBox tbVWL_Monat;
        private SpecialControls.EditableComboBox cobGehaltsgruppe;
        private SpecialControls.EditableComboBox cobLohngruppe;
        private SpecialControls.EditableComboBox cobKrankenkasse;
        private BaseControls.ZephirTextBox tbSozialversicherungsnummer;
        private GroupBox grpFinanzbuchhaltung;
        private GroupBox grpLohndaten;
        /// <summary>
        /// The tab control and the tab pages are protected rather than private, so classes derived
        /// from PersonalFormular can reach them directly.
        /// </summary>
        protected BaseControls.ZephirTabControl tcFormular;
        private InputHelperCombo cobVorw;
        protected TabPage tabPagePersonal;
        private BaseControls.ZephirLabel label2;
        private BaseControls.ZephirLabel label3;
        private BaseControls.ZephirLabel label4;
        private BaseControls.ZephirLabel label12;
        private BaseControls.ZephirLabel label21;
        private BaseControls.ZephirLabel lKontonummer;
        private BaseControls.ZephirLabel label27;
        private BaseControls.ZephirLabel label28;
        private BaseControls.ZephirLabel label30;
        private BaseControls.ZephirLabel label31;
        private BaseControls.ZephirLabel label32;
        private BaseControls.ZephirLabel label33;
        private BaseControls.ZephirTextBox tbVorname;
        private BaseControls.ZephirTextBox tbNachname;
        private BaseControls.ZephirLabel label47;
        private GroupBox groupBox8;
        private BaseControls.ZephirLabel label53;
        private BaseControls.ZephirLabel label52;
        private BaseControls.ZephirLabel label17;
        private BaseControls.ZephirTextBox tbRentenversicherungsnummer;
        private BaseControls.ZephirLabel label57;
        private SpecialControls.EditableComboBox cobAnrede;
        private SpecialControls.EditableTitelComboBox cobTitel;
        private SpecialControls.EditableComboBox cobFunktion;
        private BaseControls.ZephirTextBox tbHandy;
        private BaseControls.ZephirTextBox tbFax;
        private BaseControls.ZephirTextBox tbTel;
        private SpecialControls.EditableComboBox cobPersonenGruppe;
        private BaseControls.ZephirLabel label18;
        private BaseControls.ZephirLabel label49;
        private BaseControls.ZephirLabel label19;
        private SpecialControls.EditableComboBox cobHandyVorw;
        private SpecialControls.PictureHolder passbild;
        private BaseControls.ZephirTextBox tbPager;
        private GroupBox GroupBox;
        private WindowsControlLibrary.FocusableGroupBox AngehörigeGroupBox;
        private GroupBox GroupBox4;
        private AnschriftsFeld ucAnschrift;
        /// <summary>
        /// The private telephone, fax, mobile and pager fields mirror the business set declared
        /// above, and each kind has its own prefix combo. Phone and fax prefixes use
        /// InputHelperCombo, while mobile and pager prefixes use EditableComboBox, in both the
        /// business and the private set. The business and private e-mail fields are EMailTextBox
        /// instances declared near the end.
        /// </summary>
        private BaseControls.ZephirTextBox tbPrivPager;
        private BaseControls.ZephirLabel label1;
        private InputHelperCombo cobPrivFaxVorw;
        private SpecialControls.EditableComboBox cobPrivHandyVorw;
        private InputHelperCombo cobPrivVorw;
        private BaseControls.ZephirLabel label51;
        private BaseControls.ZephirTextBox tbPrivFax;
        private BaseControls.ZephirTextBox tbPrivHandy;
        private BaseControls.ZephirTextBox tbPrivTel;
        private BaseControls.ZephirLabel label11;
        private BaseControls.ZephirLabel label9;
        private WindowsControlLibrary.BaseControls.ZephirTextBox textBox9;
        private WindowsControlLibrary.BaseControls.ZephirTextBox textBox10;
        private BaseControls.ZephirLabel label55;
        private BaseControls.ZephirComboBox comboBox5;
        private BaseControls.ZephirLabel label56;
        private BaseControls.ZephirTextBox tbMatchcode;
        private BaseControls.ZephirLabel label34;
        private GroupBox grpSchicht;
        /// <summary>
        /// The shift-model picker comes from the Betriebskalender namespace rather than from
        /// WindowsControlLibrary.
        /// </summary>
        private Betriebskalender.SchichtModell.SchichtModellPicker ucSM;
        private BaseControls.ZephirLabel label43;
        private BaseControls.ZephirLabel laKeinAufbau;
        private BaseControls.ZephirComboBox cobSchichtArt;
        private BaseControls.ZephirLabel label37;
        protected TabPage tabPageFakturadaten;
        protected TabPage tabPageZeiterfassung;
        protected TabPage tabPageVertrauliches;
        protected TabPage tabPageDokumente;
        private SpecialControls.IntegerTextBox tbPersonalNummer;
        private BaseControls.ZephirLabel label35;
        private BaseControls.ZephirLabel label36;
        private WindowsControlLibrary.FocusableGroupBox grpKategorien;
        private KategorienListenAnzeige ucKategorienListe;
        /// <summary>
        /// Public, unlike the other controls, so code outside the class can reach the search panel
        /// directly.
        /// </summary>
        public PersonalSuchPanel ucSuchPanel;
        private WindowsControlLibrary.FocusableGroupBox AusleiheGroupBox;
        private BaseControls.ZephirCheckBox cbPPS;
        private SpecialControls.EditableComboBox cobPagerVorw;
        private SpecialControls.EditableComboBox cobPrivPagerVorw;
        private BaseControls.ZephirComboBox cobLohnGehalt;
        private SpecialControls.EditableComboBox cobSteuerklasse;
        private BaseControls.ZephirLabel label26;
        private WindowsControlLibrary.FocusableGroupBox AlternativeLohnGroupBox;
        /// <summary>
        /// The column headers declared after this list view, chNummer through chALBemerkung (six),
        /// match its topic. Similar runs of headers follow lvAusleihe (eight), lvAngehörige
        /// (thirteen), lvSchichtModell (six) and lvQualifikation (nine). chArbeitsplatz, near the
        /// end, is declared apart from all of these runs.
        /// </summary>
        private SpecialControls.EditableListView lvAlternativeLohn;
        private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chArt;
        private System.Windows.Forms.ColumnHeader chKostensatz;
        private System.Windows.Forms.ColumnHeader chFaktor;
        private System.Windows.Forms.ColumnHeader chVerrechnung;
        private System.Windows.Forms.ColumnHeader chALBemerkung;
        private SpecialControls.EditableListView lvAusleihe;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chAusleihdatum;
        private System.Windows.Forms.ColumnHeader chRückgabefrist;
        private System.Windows.Forms.ColumnHeader chGesamtmenge;
        private System.Windows.Forms.ColumnHeader chAusgebucht;
        private System.Windows.Forms.ColumnHeader chRestmenge;
        private System.Windows.Forms.ColumnHeader chBemerkungen;
        private System.Windows.Forms.ColumnHeader chRückgabedatum;
        private SpecialControls.EditableListView lvAngehörige;
        private System.Windows.Forms.ColumnHeader chStatus;
        private System.Windows.Forms.ColumnHeader chNachname;
        private System.Windows.Forms.ColumnHeader chVorname;
        private System.Windows.Forms.ColumnHeader chStraße;
        private System.Windows.Forms.ColumnHeader chPostfach;
        private System.Windows.Forms.ColumnHeader chPLZ;
        private System.Windows.Forms.ColumnHeader chOrt;
        private System.Windows.Forms.ColumnHeader chLand;
        private System.Windows.Forms.ColumnHeader chBundesland;
        private System.Windows.Forms.ColumnHeader chTelefon;
        private System.Windows.Forms.ColumnHeader chEmail;
        private System.Windows.Forms.ColumnHeader chGeburtstag;
        private System.Windows.Forms.ColumnHeader chAnmerkungen;
        private BaseControls.ZephirLabel label6;
        private SpecialControls.DecimalTextBox tbÜberstunden;
        private WindowsControlLibrary.ZephirLinkControl linkEmailPriv;
        private WindowsControlLibrary.ZephirLinkControl linkWeb;
        private BaseControls.ZephirTextBox tbWeb;
        private BaseControls.ZephirTextBox tbGefahrtarifstelle;
        private BaseControls.ZephirLabel label7;
        private BaseControls.ZephirLabel laBereich;
        private BereichePicker ucBereich;
        /// <summary>
        /// Two separate instances of the same KostenstellePicker type from FiBuModul, so each can
        /// be set independently of the other.
        /// </summary>
        private FiBuModul.Kostenstelle.KostenstellePicker ucKstPicker;
        private FiBuModul.Kostenstelle.KostenstellePicker ucKtrPicker;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbText;
        private GroupBox grpText;
        private WindowsControlLibrary.FocusableGroupBox fgbdocControl;
        private DocControl docControl1;
        private SpecialControls.DecimalTextBox tbVWL_Monat2;
        private BaseControls.ZephirLabel label8;
        private SpecialControls.DecimalTextBox tbKinderfreibetrag;
        private BaseControls.ZephirLabel label10;
        private BaseControls.ZephirLabel label20;
        private BaseControls.ZephirCheckBox cbKinderVorhanden;
        private BaseControls.ZephirSplitter splTextUndDokumente;
        protected System.Windows.Forms.TabPage tabPageKontakte;
        private WindowsControlLibrary.FocusableGroupBox fgbKontakte;
        private WindowsControlLibrary.Base.ZephirUserControl ucKontakte;
        private BaseControls.ZephirSplitter splPersonalTermineKontakte;
        private WindowsControlLibrary.FocusableGroupBox fgbTermine;
        private WindowsControlLibrary.Base.ZephirUserControl ucTermine;
        private WindowsControlLibrary.FocusableGroupBox PlanungGroupBox;
        private SpecialControls.EditableListView lvSchichtModell;
        private System.Windows.Forms.ColumnHeader chPos;
        private System.Windows.Forms.ColumnHeader chSchichtmodellNr;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chDVon;
        private System.Windows.Forms.ColumnHeader chDBis;
        private System.Windows.Forms.ColumnHeader chAnfangsschicht;
        private BaseControls.ZephirSplitter splPersonalPlanungQualif;
        private WindowsControlLibrary.FocusableGroupBox QualiGroupBox;
        private SpecialControls.EditableListView lvQualifikation;
        private System.Windows.Forms.ColumnHeader chQualifikationsart;
        private System.Windows.Forms.ColumnHeader chQualifikationstyp;
        private System.Windows.Forms.ColumnHeader chBez;
        private System.Windows.Forms.ColumnHeader chAbschluss;
        private System.Windows.Forms.ColumnHeader chVon;
        private System.Windows.Forms.ColumnHeader chBis;
        private System.Windows.Forms.ColumnHeader chDauer;
        private System.Windows.Forms.ColumnHeader chBewertung;
        private System.Windows.Forms.ColumnHeader chBemerkung;
        /// <summary>
        /// Also typed as ZephirUserControl, the same declared type as ucTermine and ucKontakte.
        /// </summary>
        private WindowsControlLibrary.Base.ZephirUserControl ucTermineDummy;
        private WindowsControlLibrary.Base.ZephirUserControl ucKontakteDummy;
        private BaseControls.ZephirLabel laNummer;
        private System.Windows.Forms.GroupBox gbZeitkonto;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ColumnHeader chArbeitsplatz;
        private GroupBox groupBox1;
        private SpecialControls.EMailTextBox tbEmail;
        private SpecialControls.EMailTextBox tbPrivEmail;
        /// <summary>
        /// Protected like the tab pages, so derived forms can reach this toolbar button.
        /// </summary>
        protected System.Windows.Forms.ToolStripButton tsVerschieben;
        private BaseControls.ZephirLabel lIBAN;
        private BaseControls.ZephirLabel lKreditinstitut;
        private BankverbindungPicker1 ucBankverbindung;
        private WindowsControlLibrary.BaseControls.ZephirListBoxLabel LabelDokArt;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbDokNr;
        private GroupBox PersönlichesGroupBox;
        private BaseControls.ZephirLabel label5;
        private BaseControls.ZephirTextBox tbGeburtsort;
        private SpecialControls.EditableComboBox cobFamilienstand;
        private BaseControls.ZephirDatePicker dateAustritt;
        private BaseControls.ZephirDatePicker dateEintritt;
        private BaseControls.ZephirDatePicker dateGeburtstag;
        private BaseControls.ZephirLabel label16;
        private BaseControls.ZephirLabel label13;
        private BaseControls.ZephirLabel label14;
        private BaseControls.ZephirLabel label15;
        private SpecialControls.EditableComboBox cobAustrittsGrund;
        private BaseControls.ZephirLabel label59;
        private BaseControls.ZephirButton buArbeitshistorie;
        private BaseControls.ZephirLabel lSteuerID;
        private BaseControls.ZephirTextBox tbSteuerID;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private FormularModul.ZephirMailButton zephirMailButton1;
        private WindowsControlLibrary.Customizing.ZephirCallButton zephirCallButton2;
        private WindowsControlLibrary.Customizing.ZephirCallButton zephirCallButton1;
        #endregion Felder
        #region Konstruktoren

        /// <summary>
        /// Konstruktor
        /// </summary>
        public PersonalFormular() : this(false, "", CallaTia.LizenzTyp.Default, WindowsControlLibrary.Benutzerverwaltung.Rolle.Personal_Mitarbeiter) { }

        /// <summary>
        /// Keeps search off and passes an empty search string, forwarding only the caller's licence
        /// type and role. For example, passing a licence value L and a role R ends up as the call
        /// (false, "", L, R) on the four-parameter constructor.
        /// </summary>
        public PersonalFormular(CallaTia.LizenzTyp Lizenz, WindowsControlLibrary.Benutzerverwaltung.Rolle Rolle) : this(false, "", Lizenz, Rolle) { }

        /// <summary>
        /// Takes the search settings from the caller and uses LizenzTyp.Default and
        /// Rolle.Personal_Mitarbeiter, the same defaults as the parameterless constructor. A search
        /// form and a plain form built this way therefore differ only in the first two arguments:
        /// (true, text) against (false, "").
        /// </summary>
        public PersonalFormular(bool Suche, string Searchstring) : this(Suche, Searchstring, CallaTia.LizenzTyp.Default, WindowsControlLibrary.Benutzerverwaltung.Rolle.Personal_Mitarbeiter) { }
        #endregion Konstruktoren
    }
}
