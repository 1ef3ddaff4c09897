/*
 * Declares the controls, menus and per-instance state of BelegEditFormularBase, a partial form
 * derived from WindowsControlLibrary.FenvitoBaseForm, together with its Dispose override. The
 * visible layout rests on one tab control and five TabPage fields. Several value groups come in
 * numbered sets of two or three. The boolean, integer and decimal fields further down hold the
 * form's editing state. A few members are protected so derived edit forms can use them, and the
 * rest stay private to this class. The Benutzerverwaltung alias shortens the UserPicker type used
 * by ucBearbeiter.
 */
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
namespace BelegeModul
{
    public partial class BelegEditFormularBase : WindowsControlLibrary.FenvitoBaseForm
    {
        /// <summary>
        /// Container for non-visual components. Disposing an IContainer disposes the components it
        /// holds, which is why Dispose releases it. It may be null, so Dispose checks it before
        /// use.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Holds the form's tab pages. Five TabPage fields are declared here: tabPageAllgmein and
        /// tabPageLogistik are protected so derived forms can reach them, while tabPageFaktura,
        /// tabPageVerbuchungsschema and tabPageDruck stay private.
        /// </summary>
        private WindowsControlLibrary.FenvitoTabControl tcFormular;
        private WindowsControlLibrary.FenvitoLabel label2;
        private WindowsControlLibrary.FenvitoLabel label5;
        private WindowsControlLibrary.AnschriftControls.AnschriftsFeld ucAnschrift;
        private WindowsControlLibrary.FenvitoDatePicker dateFällig;
        private WindowsControlLibrary.FenvitoComboBox cobBruttoNetto;
        private WindowsControlLibrary.FenvitoLabel label12;
        private System.Windows.Forms.TabPage tabPageFaktura;
        private System.Windows.Forms.TabPage tabPageVerbuchungsschema;
        /// <summary>
        /// menuNeu is a classic System.Windows.Forms.ContextMenu made of MenuItem objects, not a
        /// ContextMenuStrip. menuFunktionen, itemMenu2, cmDrucken and ÜberführungsMenu use the same
        /// type, so any new entry for them must be a MenuItem rather than a ToolStripItem.
        /// </summary>
        private System.Windows.Forms.ContextMenu menuNeu;
        private System.Windows.Forms.MenuItem miArtikel;
        private System.Windows.Forms.MenuItem miText;
        private System.Windows.Forms.MenuItem miStückliste;
        private System.Windows.Forms.ContextMenu menuFunktionen;
        private System.Windows.Forms.MenuItem miAbschließen;
        private System.Windows.Forms.MenuItem miVerfügbarkeit;
        private System.Windows.Forms.MenuItem miVorbelege;
        /// <summary>
        /// Decimal values on this form, such as Rabatt, totals, margins, Skonto, Proforma and tax
        /// amounts, use DecimalTextBox. Whole-number fields use IntegerTextBox, and tbBelegNummer
        /// uses LongIntTextBox, while tbBelegnummer2 is a plain FenvitoTextBox.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbRabatt;
        private System.Windows.Forms.MenuItem menuItem3;
        private WindowsControlLibrary.FenvitoDatePicker dateBeleg;
        private System.Windows.Forms.MenuItem miFormatPosition;
        private WindowsControlLibrary.FenvitoLabel label28;
        private WindowsControlLibrary.FenvitoTextBox tbLieferantAnsp;
        private WindowsControlLibrary.FenvitoLabel label16;
        private WindowsControlLibrary.FenvitoTextBox tbFakturahinweis;
        private WindowsControlLibrary.FenvitoLabel label19;
        /// <summary>
        /// The picker types come from several other namespaces: FiBuModul, GeschäftspartnerModul,
        /// ProvisionsgruppenModul, LagerModul, ProjektModul and PersonalModul. This form therefore
        /// depends on each of them.
        /// </summary>
        private FiBuModul.ZahlungsbedingungenPicker ucZahlungbedingungen;
        private WindowsControlLibrary.FenvitoLabel label31;
        /// <summary>
        /// Both the Kostenstelle and the Kostenträger slots use KostenstellePicker. There are three
        /// of each: ucDefaultKostenstelle with 2 and 3, and ucDefaultKostenträger with 2 and 3.
        /// </summary>
        private FiBuModul.Kostenstelle.KostenstellePicker ucDefaultKostenstelle;
        private FiBuModul.Kostenstelle.KostenstellePicker ucDefaultKostenträger;
        private WindowsControlLibrary.SpecialControls.EditableListView lvLieferanschriften;
        private System.Windows.Forms.ColumnHeader chOrt;
        private System.Windows.Forms.ColumnHeader chStraße;
        private System.Windows.Forms.ColumnHeader chTransportdienst;
        private System.Windows.Forms.ColumnHeader chLiefertermin;
        private System.Windows.Forms.ColumnHeader chTransportArt;
        private GeschäftspartnerModul.GeschäftspartnerPicker ucGeschäftspartner;
        private WindowsControlLibrary.FenvitoLabel lbGeschäftspartner;
        private System.Windows.Forms.MenuItem miKatalogartikel;
        private System.Windows.Forms.ColumnHeader chLieferbedingungen;
        private System.Windows.Forms.ColumnHeader chVersandInfo;
        private WindowsControlLibrary.FenvitoComboBox cobPreisliste;
        private System.Windows.Forms.TabPage tabPageDruck;
        private WindowsControlLibrary.FenvitoLabel lbFällig;
        private System.Windows.Forms.GroupBox groupBox3;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBruttoGesamtwert;
        private WindowsControlLibrary.FenvitoLabel label9;
        private WindowsControlLibrary.FenvitoLabel label33;
        private WindowsControlLibrary.FenvitoLabel label35;
        private WindowsControlLibrary.FenvitoLabel label26;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbVersion;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbNettoGesamtwert;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSteuer;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private WindowsControlLibrary.FenvitoLabel lbMarge;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbRohgewinnPos;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMargePos;
        private WindowsControlLibrary.FenvitoLabel lbRohgewinn;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbRohgewinn;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMarge;
        private System.Windows.Forms.GroupBox grpDruckEinstellungen;
        /// <summary>
        /// DruckParameterControl, like BelegPositionenListView, IBeleg, BelegeFormularBase and
        /// NeuPositionsTyp, is named without qualification. The only using directive is the alias,
        /// so these types resolve from BelegeModul or an enclosing namespace. The second print
        /// control, ucDruckEinstellungen, is a different type from WindowsControlLibrary.Belege.
        /// </summary>
        private DruckParameterControl ucBelegDruckeinstellungen;
        private WindowsControlLibrary.FenvitoLabel lbPositionenAusgewählt;
        private WindowsControlLibrary.FenvitoLabel lbMargePos;
        private WindowsControlLibrary.FenvitoLabel lbRohgewinnPos;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbPositionenAusgewählt;
        private WindowsControlLibrary.FenvitoComboBox cobZahlungsart;
        private WindowsControlLibrary.FenvitoLabel label14;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBelegpreis;
        private WindowsControlLibrary.FenvitoLabel laPreisliste;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.Panel panelGesamtwerte;
        private System.Windows.Forms.Panel panelKalkulation;
        private Benutzerverwaltung.UserPicker ucBearbeiter;
        private WindowsControlLibrary.FocusableGroupBox focusableGroupBox1;
        private WindowsControlLibrary.FenvitoCheckBox cbNurKomplettlieferung;
        /// <summary>
        /// Two Skonto slots, each a pair of DecimalTextBox fields that share a number:
        /// tbSkontobetrag1 with tbSkontiert1, and tbSkontobetrag2 with tbSkontiert2.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSkontobetrag1;
        private WindowsControlLibrary.FenvitoLabel label1;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSkontobetrag2;
        private WindowsControlLibrary.FenvitoLabel label4;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSkontiert2;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSkontiert1;
        private WindowsControlLibrary.FenvitoLabel label17;
        private WindowsControlLibrary.FenvitoLabel label23;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbAuftragswahrscheinlichkeit;
        private WindowsControlLibrary.FenvitoLabel lbAuftragswarscheinlichkeit;
        private System.Windows.Forms.ImageList imageList2;
        protected System.Windows.Forms.TabPage tabPageAllgmein;
        /// <summary>
        /// Three tax-key slots. ucSteuerSchlüssel1 to 3 share their numbers with
        /// tbSteuerschlüsselbetrag1 to 3 and with the tbStSchlGesamtwertNetto and Brutto fields 1
        /// to 3. The Netto and Brutto fields are declared out of numeric order, which has no effect
        /// at run time.
        /// </summary>
        private FiBuModul.SteuerschlüsselPicker ucSteuerSchlüssel1;
        private FiBuModul.SteuerschlüsselPicker ucSteuerSchlüssel2;
        private FiBuModul.SteuerschlüsselPicker ucSteuerSchlüssel3;
        private WindowsControlLibrary.FenvitoLabel label20;
        private WindowsControlLibrary.FenvitoLabel label22;
        private System.Windows.Forms.GroupBox grpVerbuchungsschema;
        private WindowsControlLibrary.FenvitoLabel label18;
        private WindowsControlLibrary.FenvitoTextBox tbObjektBez;
        private WindowsControlLibrary.FenvitoLabel label13;
        private WindowsControlLibrary.FenvitoTextBox tbBemerkungen;
        private System.Windows.Forms.GroupBox grpAllgemein;
        private WindowsControlLibrary.FenvitoLabel label3;
        private FiBuModul.Kostenstelle.KostenstellePicker ucDefaultKostenstelle2;
        private FiBuModul.Kostenstelle.KostenstellePicker ucDefaultKostenstelle3;
        private FiBuModul.Kostenstelle.KostenstellePicker ucDefaultKostenträger2;
        private FiBuModul.Kostenstelle.KostenstellePicker ucDefaultKostenträger3;
        private WindowsControlLibrary.SpecialControls.LongIntTextBox tbBelegNummer;
        private WindowsControlLibrary.FenvitoLabel label8;
        private WindowsControlLibrary.FenvitoLabel label15;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKurs;
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobWährung;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSteuerschlüsselbetrag1;
        private WindowsControlLibrary.FenvitoLabel label24;
        private WindowsControlLibrary.FenvitoLabel label25;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSteuerschlüsselbetrag2;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSteuerschlüsselbetrag3;
        private WindowsControlLibrary.FenvitoLabel label30;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbStSchlGesamtwertNetto3;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbStSchlGesamtwertNetto2;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbStSchlGesamtwertNetto1;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbStSchlGesamtwertBrutto1;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbStSchlGesamtwertBrutto3;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbStSchlGesamtwertBrutto2;
        private WindowsControlLibrary.FenvitoCheckBox cbVerbucht;
        private WindowsControlLibrary.FenvitoCheckBox cbRechnungErhalten;
        private WindowsControlLibrary.FenvitoCheckBox cbBezahlt;
        private WindowsControlLibrary.FenvitoCheckBox cbWareErhalten;
        private WindowsControlLibrary.FenvitoCheckBox cbAusgedruckt;
        private WindowsControlLibrary.FenvitoCheckBox cbDATEVausgelagert;
        private WindowsControlLibrary.FenvitoCheckBox cbBestätigt;
        private WindowsControlLibrary.FenvitoCheckBox cbArchiv;
        private WindowsControlLibrary.FenvitoCheckBox cbAbgeschlossen;
        private WindowsControlLibrary.FenvitoLabel label21;
        private WindowsControlLibrary.FenvitoLabel label27;
        private WindowsControlLibrary.FenvitoLabel label34;
        private WindowsControlLibrary.FenvitoLabel label36;
        private WindowsControlLibrary.FenvitoLabel label37;
        private WindowsControlLibrary.FenvitoLabel label38;
        private WindowsControlLibrary.FenvitoLabel label39;
        private WindowsControlLibrary.FenvitoLabel label40;
        private WindowsControlLibrary.FenvitoLabel label41;
        private WindowsControlLibrary.FenvitoLabel label42;
        private WindowsControlLibrary.FenvitoLabel label43;
        private WindowsControlLibrary.FenvitoLabel label44;
        private WindowsControlLibrary.FenvitoLabel label45;
        private WindowsControlLibrary.FenvitoLabel label46;
        private WindowsControlLibrary.FenvitoLabel label47;
        private WindowsControlLibrary.FenvitoDatePicker dateAuftragsbestätigung;
        private WindowsControlLibrary.FenvitoLabel label48;
        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.FenvitoTextBox tbFirmenbez;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.ContextMenu itemMenu2;
        private System.Windows.Forms.MenuItem miBearbeiten2;
        private System.Windows.Forms.MenuItem miLöschen2;
        private WindowsControlLibrary.FenvitoLabel label49;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbProformabetrag;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbProformabetragProzent;
        private WindowsControlLibrary.FenvitoLabel label50;
        private WindowsControlLibrary.FenvitoLabel label51;
        private System.Windows.Forms.Panel panelSteuerschlüsselwerte;
        private System.Windows.Forms.Panel panelSkonti;
        private WindowsControlLibrary.FenvitoDatePicker dateFällig2;
        private WindowsControlLibrary.FenvitoLabel laFällig2;
        private System.Windows.Forms.MenuItem miSeparator;
        private WindowsControlLibrary.FenvitoLabel laVertreter2;
        private WindowsControlLibrary.FenvitoLabel laAnteilVertreter2;
        /// <summary>
        /// Two Vertreter pickers, ucVertreter1 and ucVertreter2. Only the second has a share field,
        /// tbVertreterAnteil2, and the change flags further down follow the same split.
        /// </summary>
        private ProvisionsgruppenModul.VertreterPicker ucVertreter2;
        private WindowsControlLibrary.FenvitoLabel laVertreter1;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbVertreterAnteil2;
        private ProvisionsgruppenModul.VertreterPicker ucVertreter1;
        private LagerModul.LagerPicker ucDefaultLager;
        private WindowsControlLibrary.FenvitoLabel label32;
        private ProjektModul.ProjektePicker ucProjekt;
        private WindowsControlLibrary.FenvitoLabel label29;
        private System.Windows.Forms.Panel paVertreter;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private WindowsControlLibrary.Belege.DruckEinstellungenControl ucDruckEinstellungen;
        private WindowsControlLibrary.FenvitoCheckBox cbDirektlieferung;
        private System.Windows.Forms.GroupBox grpLogistik;
        private System.Windows.Forms.Button buNummerieren;
        private System.Windows.Forms.ColumnHeader chNummer;
        private WindowsControlLibrary.FenvitoLabel label11;
        private WindowsControlLibrary.FenvitoTextBox tbRMA;
        private WindowsControlLibrary.FenvitoLabel label10;
        private WindowsControlLibrary.FenvitoTextBox tbWährung;
        private System.Windows.Forms.Panel gbWährung;
        private WindowsControlLibrary.FenvitoLabel label52;
        private WindowsControlLibrary.FenvitoLabel label53;
        private System.Windows.Forms.Panel gbProformaBetrag;
        private System.Windows.Forms.Panel gbAuftragswarscheinlichkeit;
        private WindowsControlLibrary.FenvitoLabel label54;
        private WindowsControlLibrary.FenvitoLabel label55;
        private System.Windows.Forms.MenuItem miStaffelnEinfügen;
        private System.Windows.Forms.MenuItem miStaffelnEinfügenSeparator;
        /// <summary>
        /// A System.Windows.Forms.Timer raises Tick on the UI thread, so its handler can use the
        /// controls declared here without marshalling.
        /// </summary>
        private System.Windows.Forms.Timer timerBelegDruckeinstellungen;
        private System.Windows.Forms.GroupBox grpBelegdruckEinstellungen;
        private System.Windows.Forms.MenuItem miKopieren2;
        private System.Windows.Forms.MenuItem miLieferdetails;
        private System.Windows.Forms.MenuItem miLieferdetailsSeparator;
        private WindowsControlLibrary.FenvitoLabel laBelegnummer;
        private WindowsControlLibrary.FenvitoDatePicker dateErstellt;
        private WindowsControlLibrary.FenvitoLabel label6;
        private WindowsControlLibrary.FenvitoLabel label7;
        private WindowsControlLibrary.FenvitoDatePicker dateGeändert;
        private WindowsControlLibrary.FenvitoTextBox tbBelegnummer2;
        private WindowsControlLibrary.FenvitoLabel laBelegnummer2;
        private System.Windows.Forms.ColumnHeader chAnsprechpartner;
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobAngebotsstatus;
        private System.Windows.Forms.Button buPositionDown;
        private System.Windows.Forms.Button buPositionUp;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucGewichtGesamt;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel1;
        private WindowsControlLibrary.FenvitoLabel labestFällig;
        private WindowsControlLibrary.FenvitoDatePicker datebestFällig;
        private System.Windows.Forms.MenuItem miZeileEinfügen;
        private System.Windows.Forms.MenuItem miArtikelEKPaktualisieren;
        private System.Windows.Forms.MenuItem miVorbelegeKontextmenü;
        private WindowsControlLibrary.FenvitoLabel laBetreuer;
        private PersonalModul.PersonalPicker ucBetreuer;
        private WindowsControlLibrary.FenvitoLabel zlbVersendet;
        private WindowsControlLibrary.FenvitoDatePicker dateVersendet;
        private System.Windows.Forms.MenuItem miKopieAnzeigen;
        private System.Windows.Forms.MenuItem miBeistellung;
        private WindowsControlLibrary.FenvitoListView lvFakturaHinweis;
        private System.Windows.Forms.ColumnHeader chBeleg;
        private System.Windows.Forms.ColumnHeader chFakHinweis;
        private WindowsControlLibrary.FenvitoDatePicker dateKurs;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.MenuItem miArchiv;
        private System.Windows.Forms.MenuItem miReparieren;
        private WindowsControlLibrary.FenvitoButton buVorbelege;
        /// <summary>
        /// Protected, like the toolbar buttons and menu items below, so that derived edit forms can
        /// work with the position list directly.
        /// </summary>
        protected BelegPositionenListView lvPositionen;

        /// <summary>
        /// ToolBarButton belongs to the classic ToolBar control. These four buttons, miGAEBXML and
        /// miExportXML are protected so subclasses can reach them, while the print menu cmDrucken
        /// and its two items stay private.
        /// </summary>
        protected System.Windows.Forms.ToolBarButton buÜbernehmen;
        protected System.Windows.Forms.ToolBarButton buÜberführen;
        protected  System.Windows.Forms.ToolBarButton buAbschließen;
        protected  System.Windows.Forms.ToolBarButton buSenden;
        protected  System.Windows.Forms.MenuItem miGAEBXML;
        protected  System.Windows.Forms.MenuItem miExportXML;

        private System.Windows.Forms.ContextMenu cmDrucken;
        private System.Windows.Forms.MenuItem miBelegDrucken;
        private System.Windows.Forms.MenuItem miEtikettDrucken;

        /// <summary>
        /// Protected, so a derived form can reach this menu. It is a classic ContextMenu like the
        /// others.
        /// </summary>
        protected System.Windows.Forms.ContextMenu ÜberführungsMenu;

        protected System.Windows.Forms.TabPage tabPageLogistik;

        /// <summary>
        /// The explicit false initializers match the default for bool. fehlerBeimSpeichern and
        /// skipSpeicherabfrage are protected, so derived forms can set or read them, while löschen
        /// and isChanging are private to this class.
        /// </summary>
        private bool löschen = false;
        protected bool fehlerBeimSpeichern = false;
        protected bool skipSpeicherabfrage = false;
        private bool isChanging = false;
        /// <summary>
        /// No initializer, so it holds 0m until something assigns it.
        /// </summary>
        private decimal alterRabatt;

        #region Allgemeine Prüflogik
        /// <summary>
        /// This region groups the private change flags for Geschäftspartner, Vertreter, Lager,
        /// Kostenstelle, Kostenträger, Projekt and Drucksteuerzeichen, plus the flag integers.
        /// Every flag starts false, and only this class can change them.
        /// </summary>
        private bool inGPPickerValidating = false;
        private bool ändereGP = false;

        /// <summary>
        /// One change flag for each Vertreter picker, plus vertreteranteilchanged2 for the share.
        /// That matches tbVertreterAnteil2 being the only share field.
        /// </summary>
        private bool vertreterchanged1 = false;
        private bool vertreterchanged2 = false;
        private bool vertreteranteilchanged2 = false;

        private bool lagerGeändert = false;
        private bool kostenstelleChanged = false;
        private bool kostenträgerChanged = false;
        private bool projektGeändert = false;
        private bool drucksteuerzeichenGeändert = false;
        /// <summary>
        /// oldFlags and oldFlagsVorbeleg have no initializer and so start at 0. setFlagsMaske and
        /// clearFlagsMaske are set to 0 explicitly, an int with no bits set.
        /// </summary>
        private int oldFlags;
        private int oldFlagsVorbeleg;
        private int setFlagsMaske = 0;
        private int clearFlagsMaske = 0;

        #region Datumsänderungen
        /// <summary>
        /// A nested region holding three date flags. They carry the same name stems as dateBeleg,
        /// dateFällig and datebestFällig, and all start false.
        /// </summary>
        private bool belegdatumGeändert = false;
        private bool fälligkeitsdatumGeändert = false;
        private bool bestFälligkeitsdatumGeändert = false;
        #endregion
        #endregion

            /// <summary>
            /// Null until assigned, as for any reference field. It is protected, so derived forms
            /// use the same IBeleg instance as this class.
            /// </summary>
            protected IBeleg beleg;
             /// <summary>
             /// The BelegeFormularBase reference is private and stays null until assigned.
             /// </summary>
             private BelegeFormularBase belegeFormular;
            /// <summary>
            /// Set explicitly to NeuPositionsTyp.Standard, so the starting value does not depend on
            /// which enum member has the underlying value 0.
            /// </summary>
            private NeuPositionsTyp letzterPositionsTyp = NeuPositionsTyp.Standard;
            /// <summary>
            /// Starts at -1. No zero-based list index can equal that, so the initial value can be
            /// told apart from every real position.
            /// </summary>
            private int einfügeIndex = -1;
            /// <summary>
            /// Status flags for Überführung, Übernahme, Folgebelege, address changes and number
            /// changes. All are private and explicitly start false.
            /// </summary>
            private bool ueberfuehrt = false;
            private bool ueberfuehrtzumweiterverwenden = false;
            private bool hatfolgebelege = false;
            private bool uebernehmen = false;
            private bool anschriftGeändert = false;
            private bool nummernÄnderung = false;
            /// <summary>
            /// No initializer, so IstVerkaufsbelegeAufrufer starts false. The same applies to
            /// steuerschlüsselMaskenladen below, and WR1 starts at 0m.
            /// </summary>
            private bool IstVerkaufsbelegeAufrufer;
            private decimal WR1;
            private bool steuerschlüsselMaskenladen;
            /// <summary>
            /// Null until assigned. The Einheit type lives in the same SpecialControls.Einheiten
            /// namespace as the EinheitenControl used for ucGewichtGesamt.
            /// </summary>
            private WindowsControlLibrary.SpecialControls.Einheiten.Einheit eOldEinheit;

            /// <summary>
            /// The private vorbeleg flag starts false, separate from oldFlagsVorbeleg in the region
            /// above.
            /// </summary>
            private bool vorbeleg = false;

            /// <summary>
            /// Private bools that start false, named after the Brutto/Netto selection handler and
            /// the Proforma text box update.
            /// </summary>
            private bool inBruttoNetto_SelectedIndexChanged = false;
            private bool proformaTextBoxUpdating = false;

        /// <summary>
        /// No initializer, so staffeleinfügen starts false, like the explicitly initialised flags
        /// above.
        /// </summary>
        private bool staffeleinfügen;
       
            /// <summary>
            /// Standard dispose pattern. disposing is true when called through Dispose() and false
            /// when called from a finalizer. Managed components are released only in the true case,
            /// because during finalization they may already have been finalized.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    // The null check covers a form whose components container was never created.
                    // Without it, Dispose would throw a NullReferenceException.
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                // base.Dispose runs in both cases and after the components have been released, so
                // FenvitoBaseForm and Form still release their own resources, including the window
                // handle.
                base.Dispose(disposing);
            }
        }
    }
