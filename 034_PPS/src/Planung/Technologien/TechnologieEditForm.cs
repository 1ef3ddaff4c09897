/*
 * Edits one Technologie in a form that the constructor sets up in a fixed order. It takes the
 * current user, passes the Technologie to InitBase, then shows or hides the sub-assembly tab
 * depending on KopieNummer, applies the edit locks and sizes the layout. Later calls read the
 * cached aktTechnologie: DatenAusDialog writes the control values back into it and its
 * BasisArtikel, and the base-form hooks (Bearbeiten, Drucken, ÄnderungsHistorie) act on it. Helper
 * methods climb TreeListViewItem parents by the type of each item's Tag, or search nested
 * sub-assemblies recursively. BaugruppeMitStammSynchronisieren swaps a copied sub-assembly for its
 * master inside one database transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
// Interne Fenvito-Libs
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.TreeListView;
using PPS.Planung.Technologien.Druckoptionen;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.Verantwortungsbereich;
using PPS.Planung.Technologien.Logging;
using WindowsControlLibrary.Globalization;
// Fenvito Applikationen
using DatabaseLibrary.Base;
using PPS.Enumerations;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Planung.Technologien.Controls;
using CallaTia;
using WaWi.Artikel.Artikelstamm;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Organisationseinheiten;
using WindowsControlLibrary.FenvitoEinrichtung;
using WindowsControlLibrary.LaufendeNummern;
namespace PPS.Planung.Technologien {
    public partial class TechnologieEditForm : ZephirBaseForm2, WindowsControlLibrary.Interfaces.ITechnologieEditForm {
        #region Felder

        /// <summary>
        /// The record being edited. Datensatz, AktuelleTechnologie and Änderungssperre all read it,
        /// and several methods test it for null before use.
        /// </summary>
        private Technologie aktTechnologie;
        private Control lastFocusedControl;
        private FenvitoEinrichtung einrichtung;
        /// <summary>
        /// Taken from the unit-category combo box right after InitBase, so it keeps the category
        /// that was selected when the form opened, not later choices.
        /// </summary>
        private EinheitKategorie ppsEinheitKategorie;
        // Für Änderungsdien für bésondere Grundmengen-Bedingungen
        private bool OnBezugAusschussChanged_Active = true;

        bool dokumenteloaded;
        bool isClosing;
        bool isSaved;
        bool isUBG;
        bool kostenloaded;
        bool printLoaded;
        bool speichermeldung;
        bool speichernErzwingen;  // Prüfung bei Änderung O2L
        bool speichernEnabled = true;
        bool speichert;
        bool stammloaded;
        bool tabdocmentausgewählt;
        bool tabsonstausgewählt;

        bool taballgemeinausgewählt = true;

        bool verantwortBereichLoad;
        /// <summary>
        /// Plain backing value for EditFormID; nothing in this class reads or changes it otherwise.
        /// </summary>
        int editformID;
        /// <summary>
        /// The height fields below are all set once in the constructor. They hold groupBox2 and
        /// tcListview sizes for the general, document and other tab layouts.
        /// </summary>
        int höhetclistviewallgemein;
        int höhetclistviewsonst;
        int höhegb2allgemein;
        int höhegb2doc;
        int höhegb2sonst;
        int tempPosNr;

        #endregion Felder

        #region Designercode
        private System.Windows.Forms.GroupBox groupBox2;
        private TechPosDetailInfoPanel techPosDetailInfoPanel;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private FenvitoTabControl tcHeader;
        private System.Windows.Forms.TabPage tabStammdaten;
        private System.Windows.Forms.GroupBox gbMain;
        private FenvitoLabel label28;
        private FenvitoDatePicker dateGeändertAm;
        private FenvitoLabel labelBezeichnung2;
        private FenvitoTextBox tbBezeichnung2;
        private FenvitoInfoButton buHistoryInfo;
        private FenvitoLabel label10;
        private FenvitoTextBox tbZeichnNrVersion;
        private FenvitoLabel labelSuchbegriff;
        private FenvitoTextBox tbMatchcode;
        private FenvitoLabel labelNummer;
        private FenvitoLabel labelBezeichnung;
        private FenvitoLabel label21;
        private FenvitoTextBox tbNummer;
        private FenvitoTextBox tbBezeichnung;
        private FenvitoComboBox cobEinheitKat;
        private FenvitoLabel label19;
        private EinheitenControl ucLosgröße;
        private FenvitoCheckBox ucTeilbar;
        private FenvitoLabel label5;
        private UserPicker ucBearbeiter;
        private FenvitoLabel label18;
        private IntegerTextBox tbVersion;
        private FenvitoLabel label24;
        private FenvitoDatePicker dateAngelegtAm;
        private FenvitoLabel label17;
        private FenvitoComboBox cobStatus;
        private FenvitoLabel label23;
        private FenvitoLabel label22;
        private FenvitoDatePicker dateGültigAB;
        private FenvitoDatePicker dateGültigBis;
        private FenvitoLabel label16;
        private FenvitoTextBox tbZeichnungsNummer;
        private FenvitoTextBox tbNummerUBG;
        private System.Windows.Forms.TabPage tabDokumente;
        private WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControl docControl1;
        private System.Windows.Forms.TabPage tabKosten;
        private PPS.Planung.Technologien.Kalkulation.Controls.KalkulationStaffelErgebnisControl ucKalkStaffelErgebnis;
        private System.Windows.Forms.GroupBox groupBox7;
        private FenvitoLabel label7;
        private FenvitoLabel label9;
        private FenvitoDatePicker ucDateWaWiÜbernommen;
        private FenvitoLabel label2;
        private FenvitoLabel label27;
        private FenvitoLabel label26;
        private FenvitoDatePicker ucDateKalkAm;
        private FenvitoLabel label12;
        private FenvitoLabel label4;
        private DecimalTextBox tbKalkRess;
        private FenvitoLabel label8;
        private FenvitoLabel label3;
        private DecimalTextBox tbKalkLohn;
        private FenvitoLabel label6;
        private DecimalTextBox tbKalkFremd;
        private FenvitoLabel label25;
        private DecimalTextBox tbKalkBetriebsm;
        private System.Windows.Forms.TabPage tabDruckoption;
        private System.Windows.Forms.GroupBox gbÜberführung;
        private TechnologieÜberführungsControl uctechnologieÜberführung;
        private TechPrintCheckBox techPrintCheckBox1;
        private System.Windows.Forms.TabPage tabVerantwortungsbereiche;
        private PPS.Planung.Technologien.Verantwortungsbereich.TechVerantwortungBereich techVerantwortungBereichControl;
        private System.Windows.Forms.TabPage tabHistory;
        private PPS.Planung.Technologien.Logging.LogControl logControl1;
        private System.Windows.Forms.TabPage tabKopien;
        private System.Windows.Forms.GroupBox gbKopien;
        private TechnologieKopienListview lvKopien;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.GroupBox gbBezAus;
        private FenvitoRadioButton rbAusBezProdmenge;
        private FenvitoRadioButton rbAusBezGutmenge;
        private FenvitoSplitter fenvitoSplitter1;
        private System.Windows.Forms.GroupBox groupBox5;
        private MehrsprachenTextTab tabSprachenKurztext;
        private System.Windows.Forms.GroupBox groupBox3;
        private MehrsprachenTextTab tabSprachenLangtext;
        private FenvitoSplitter fenvitoSplitter2;
        private PPS.Organisationseinheiten.OrganisationseinheitPicker ucWerkbereiche;
        private FenvitoLabel lWerkbereiche;
        private System.Windows.Forms.ToolStripButton tsTransfer;
        private System.Windows.Forms.ToolStripButton tsÄnderungenButtton;
        private System.Windows.Forms.ToolStripSplitButton tsSynch;
        private System.Windows.Forms.ToolStripMenuItem miFullSynch;
        private System.Windows.Forms.ToolStripMenuItem miKostenSynch;
        private System.Windows.Forms.ToolStripMenuItem miBGSynch;
        private System.Windows.Forms.ToolStripMenuItem miBGSynch2;
        private System.Windows.Forms.ToolStripMenuItem miBGSynch3;
        private System.Windows.Forms.ToolStripSplitButton tsKalkulieren;
        private System.Windows.Forms.ToolStripMenuItem miKalkulationBenutzerdefiniert;
        private System.Windows.Forms.ToolStripMenuItem miKalkulationStandard;
        private FenvitoTabControl tcListview;
        private System.Windows.Forms.TabPage tabPosition;
        private PPS.Planung.Technologien.Controls.TechnologieTreeView tlvArbeitsgänge;
        private System.Windows.Forms.TabPage tabStruktur;
        private PPS.Planung.Technologien.Controls.MengenAuswertControl ucStruktur;
        private System.Windows.Forms.TabPage tabMenge;
        private PPS.Planung.Technologien.Controls.MengenAuswertControl ucMengen;
        private System.Windows.Forms.TabPage tabLager;
        private PPS.Planung.Technologien.Controls.MengenAuswertControl ucLager;
        private System.Windows.Forms.TabPage tabLagerStruktur;
        private PPS.Planung.Technologien.Controls.MengenAuswertControl ucLagerStruktur;
        private System.Windows.Forms.TabPage tabBaugruppen;
        private PPSComponentTreeView tlvBaugruppenhierarchie;
        private System.Windows.Forms.ColumnHeader chHierTechnr;
        private System.Windows.Forms.ColumnHeader chHierBez1;
        private System.Windows.Forms.ColumnHeader chHierBez2;
        private System.Windows.Forms.ColumnHeader chHierPosition;
        private System.Windows.Forms.ColumnHeader chHierAGNr;
        private System.Windows.Forms.ColumnHeader chHierAGBez1;
        private System.Windows.Forms.ColumnHeader chHierAGBez2;
        private TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1;
        private TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer2;
        private FenvitoLabel laAusschussStrategie;
        private FenvitoLabel laAusschuss;
        private FenvitoLabel laMitarbeiter;
        private GroupBox groupBox1;
        private System.ComponentModel.IContainer components;

        #endregion Designercode
        #region Construction

        /// <summary>
        /// If no user is logged in, the constructor returns right after InitializeComponent and
        /// InitializeSchriftartRTB, so no data binding, locking or layout setup takes place.
        /// </summary>
        public TechnologieEditForm(Technologie Technologie)
            : base(LizenzTyp.Free, "50") {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            InitializeSchriftartRTB();
            user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            if (user == null) {
                return;
            }
            ucWerkbereiche.StrukturTyp = WindowsControlLibrary.Strukturen.StrukturTyp.Werkbereich;
            ucWerkbereiche.AllowNullSelect = true;
            ucBearbeiter.TextBoxWidth = 78;
            ucTeilbar.Visible = false;
            label5.Text = Sprachtools.TranslateDom(Domain.PPS, "Bearbeiter");
            // The later steps read values set up from the Technologie, such as the combo box
            // selection used on the next lines, so they must run after this call.
            InitBase(Technologie);

            // A nonzero KopieNummer gets the copy layout and keeps the sub-assembly tab. A zero
            // value removes tabBaugruppen from tcListview.
            if (Technologie.KopieNummer != 0) {
                InitUBGStyle();
            } else {
                tcListview.TabPages.Remove(tabBaugruppen);
            }
            lvKopien.Init();
            // Casts the combo box's selected item, so the combo box must already hold
            // EinheitKategorie items at this point.
            ppsEinheitKategorie = (EinheitKategorie)cobEinheitKat.SelectedItem;

            // The lock only makes fields read-only and shows a notice. The form still opens, and
            // setup continues below either way.
            if (CheckÄnderungssperre()) {
                FenvitoEvents.Notification(Sprachtools.Translate("Die Technologie kann nicht bearbeitet werden da die Änderungssperre für den Stammartikel gesetzt ist.\r\n"), Sprachtools.S_Achtung);
            }

            if (Technologie.IsNew) {
                // A result of 0 is treated as no limit, and the box falls back to 60 characters.
                // Any other value is capped at 60, so 20 gives 20 and 80 gives 60.
                int maxLaenge = LaufendeNummer.MaxLength("aArtikelNr");
                if (maxLaenge == 0) {
                    tbNummer.MaxLength = 60;
                } else {
                    tbNummer.MaxLength = Math.Min(60, maxLaenge);
                }
                // Must come after CheckÄnderungssperre, which always protects tbNummer. Only new
                // records get the number box unlocked again.
                tbNummer.Protected = false;
            } else {
                tbNummer.Protected = true;
            }

            tlvArbeitsgänge.AllowMoveItem = true;

            // Worked example: if groupBox2 is 300 high, tcListview 200 and both drawing-number
            // boxes 20, then höhegb2sonst is 300, höhegb2doc 500 and höhetclistviewallgemein 200.
            höhegb2sonst = groupBox2.Height;
            höhegb2doc = groupBox2.Height + tcListview.Height;
            höhetclistviewallgemein = tcListview.Height;

            // Continuing the example, höhetclistviewsonst is 200 + 40 = 240, and groupBox2 shrinks
            // to 260, which then becomes höhegb2allgemein.
            höhetclistviewsonst = tcListview.Height + (tbZeichnungsNummer.Height + tbZeichnNrVersion.Height);
            groupBox2.Height = groupBox2.Height - (tbZeichnungsNummer.Height + tbZeichnNrVersion.Height);

            höhegb2allgemein = groupBox2.Height;
            // The general tab starts as the selected one, matching the heights just applied.
            tabdocmentausgewählt = false;
            taballgemeinausgewählt = true;
            tabsonstausgewählt = false;

            // jetzt erst mal allen automatischen Schlüsseln die Schlüsselwerte entziehen (tritt auf da nach Update jetzt alle einen Key haben)

            // Imagelists haben keine Namen -> alle Stringkeys löschen
            if (imageList != null && imageList.Images != null) {
                for (int i = 0; i < imageList.Images.Count; i++) {
                    // Stringkey setzen auf leeren String
                    imageList.Images.SetKeyName(i, "");
                }
            }
            // Same key clearing for the form's own image list.
            if (imageList1 != null && imageList1.Images != null) {
                for (int i = 0; i < imageList1.Images.Count; i++) {
                    // Stringkey setzen auf leeren String
                    imageList1.Images.SetKeyName(i, "");
                }
            }
        }

        #endregion Construction
        #region Properties
        /// <summary>
        /// Lazily fetched on first read and cached in einrichtung. If GetEinrichtung returns null,
        /// the next read calls it again.
        /// </summary>
        private FenvitoEinrichtung aktEinrichtung {
            get { return einrichtung == null ? einrichtung = FenvitoEinrichtung.GetEinrichtung() : einrichtung; }
        }
        /// <summary>
        /// Hands the edited Technologie to the base form as its data record.
        /// </summary>
        protected override IDatensatz Datensatz {
            get { return this.aktTechnologie; }
        }
        public Technologie AktuelleTechnologie {
            get { return aktTechnologie; }
        }
        /// <summary>
        /// Counts a missing Technologie or a missing BasisArtikel as locked, so the edit fields
        /// stay protected when there is no data behind them.
        /// </summary>
        public bool Änderungssperre {
            get {
                return aktTechnologie == null || aktTechnologie.BasisArtikel == null || aktTechnologie.BasisArtikel.Änderungssperre;
            }
        }
        /// <summary>
        /// All five checks must pass for the unit category to be changeable. They are evaluated
        /// left to right and stop at the first failure, so later queries run only when the earlier
        /// ones pass.
        /// </summary>
        private bool PPSEinheitenkategorieÄnderbar {
            get {
                return
                !aktTechnologie.FertigungsaufträgeOffen
                && aktTechnologie.GetVerwandeBaugruppen().Count == 0
                && !aktTechnologie.TechnologieInAGVerwendet()
                && !aktTechnologie.BasisArtikel.LagerobjekteSindVorhanden(true)
                && !aktTechnologie.BasisArtikel.ArtikelInPPSVerwendet();
            }
        }
        public int EditFormID {
            get { return editformID; }
            set { editformID = value; }
        }

        #endregion Properties
        #region Base-Events
        /// <summary>
        /// Opens the history dialog modally for the Technologie history table and the current ID.
        /// The using block disposes the dialog when it closes.
        /// </summary>
        protected override void ÄnderungsHistorie() {
            using (PPSHistoryAnzeigeDialog formFarben = new PPSHistoryAnzeigeDialog(HistoryTables.Technologie, aktTechnologie.ID)) {
                formFarben.ShowDialog(this);
            }
        }
        /// <summary>
        /// Only rows whose Tag is a TechnologiePosition reload their conditions. Sub-assembly rows,
        /// tagged with a Technologie, are passed over.
        /// </summary>
        private void AktualisiereBedingungen() {
            foreach (TreeListViewItem item in tlvArbeitsgänge.Items)
                if (item.Tag is TechnologiePosition) {
                    ((TechnologiePosition)item.Tag).BedingungCollection.ReLoad();
                }
        }
        /// <summary>
        /// Returns true only when the copied sub-assembly was replaced and the transaction
        /// committed. It returns false when sub-assemblies are being edited, when OldTech is itself
        /// the master or not a copy, when no matching position is found, or when the swap throws.
        /// </summary>
        private bool BaugruppeMitStammSynchronisieren(Technologie OldTech, TechnologiePosition TechPos) {
            string[] baugruppenInEditMode = OldTech.BaugruppenInEditMode(true, new int[0]);
            // Any sub-assembly in edit mode cancels the whole sync. The non-empty numbers are
            // listed in a log window first.
            if (baugruppenInEditMode.Length > 0) {
                string message = Sprachtools.Translate("Baugruppen werden zur Zeit bearbeitet. Synchronisation abgebrochen.\r\n\r\n");
                foreach (string strTechnr in baugruppenInEditMode) {
                    if (strTechnr != null && strTechnr != "") {
                        message = message + strTechnr + "\r\n";
                    }
                }

                using (EventLogWindow eventLog = new EventLogWindow(message)) {
                    eventLog.ShowDialog(this);
                }
                return false;
            }
            // die Ubg importieren
            BaugruppenPosition belt = null;
            int stammTechID = OldTech.GetStammtechnologieID();
            // Wenn die alte UBG synchronisiert werden soll, UBG die der Stamm hat raussuchen
            if (OldTech.ID != stammTechID && OldTech.KopieNummer > 0) {
                foreach (BaugruppenPosition bp in TechPos.BaugruppenCollection) {
                    if (bp.TechnologieID == OldTech.ID) {
                        belt = bp;
                        break;
                    }
                }
            }
            if (belt != null) {
                try {
                    dbConn.BeginTransaction();
                    // LightELB and PosNum are read before the old position is removed, and then
                    // set on the new one, so the master takes over the same slot and its data.
                    LightELB lelb = belt.LightELB;
                    int posNr = belt.PosNum;
                    TechPos.BaugruppenCollection.Remove(belt, true);
                    belt = new BaugruppenPosition(TechPos, stammTechID);
                    belt.LightELB = lelb;
                    belt.PosNum = posNr;
                    dbConn.Commit();
                    return true;
                } catch {
                    // Any exception rolls the transaction back and is swallowed, and the method
                    // reports false.
                    dbConn.Rollback();
                }
            }
            return false;
        }
        /// <summary>
        /// Only the first selected row is edited. UpdateButtons runs even with nothing selected,
        /// and errors are shown as a notification instead of being rethrown.
        /// </summary>
        protected override void Bearbeiten() {
            if (this.aktTechnologie != null) {
                try {
                    if (this.tlvArbeitsgänge.SelectedIndices.Count > 0) {
                        this.ItemPositionBearbeiten(this.tlvArbeitsgänge.SelectedItems[0]);
                    }
                    this.UpdateButtons();
                } catch (Exception ex) {
                    WindowsControlLibrary.FenvitoEvents.Notification(ex);
                }
            }
        }
        /// <summary>
        /// Applies protection from the lock flag and returns it. tbNummer is protected regardless
        /// of the flag. tbBezeichnung2 is also locked when isUBG is set, and the unit category
        /// follows PPSEinheitenkategorieÄnderbar instead of the lock.
        /// </summary>
        private bool CheckÄnderungssperre() {
            bool änderungssperre = Änderungssperre;
            tlvArbeitsgänge.ReadOnly = änderungssperre;
            tbNummer.Protected = true;
            cobStatus.Protected = änderungssperre;
            tbBezeichnung.Protected = änderungssperre;
            tbBezeichnung2.Protected = änderungssperre || isUBG;
            cobEinheitKat.Protected = !PPSEinheitenkategorieÄnderbar;
            ucLosgröße.Protected = änderungssperre;
            dateGültigAB.Protected = änderungssperre;
            dateGültigBis.Protected = änderungssperre;
            tbMatchcode.Protected = änderungssperre;

            tbZeichnungsNummer.Protected = änderungssperre;
            tbZeichnNrVersion.Protected = änderungssperre;
            tabSprachenKurztext.Protected = änderungssperre;
            tabSprachenLangtext.Protected = änderungssperre;
            return änderungssperre;
        }
        private Control CheckFocus() {
            return this.ActiveControl;
        }
        /// <summary>
        /// Writes control values into the Technologie, and also into its BasisArtikel: the default
        /// variant description, the drawing number and its version.
        /// </summary>
        public void DatenAusDialog() {
            if (this.aktTechnologie != null) {
                aktTechnologie.Bezeichnung = tbBezeichnung.Text;
                aktTechnologie.BasisArtikel.DefaultVariante.Beschreibung = tbBezeichnung2.Text;
                aktTechnologie.Losgröße = this.ucLosgröße.WertEinheit;
                aktTechnologie.Suchbegriff = tbMatchcode.Text;
                aktTechnologie.TechnologieNummer = tbNummer.Text;
                aktTechnologie.GültigAb = dateGültigAB.FenvitoValue;
                aktTechnologie.GültigBis = dateGültigBis.FenvitoValue;
                // Casts the selected status item, so the status combo box must contain
                // TechnologieStatus values.
                aktTechnologie.Status = (TechnologieStatus)cobStatus.SelectedItem;
                aktTechnologie.Bearbeiter = ucBearbeiter.Mitarbeiter;
                aktTechnologie.MengeTeilbar = ucTeilbar.Checked;

                // multilinguale Texte setzen
                aktTechnologie.LangBeschreibung = tabSprachenLangtext.MehrsprachenText;
                aktTechnologie.KurzBeschreibung = tabSprachenKurztext.MehrsprachenText;

                aktTechnologie.BasisArtikel.Zeichnungsnummer = tbZeichnungsNummer.Text;
                aktTechnologie.BasisArtikel.Version = tbZeichnNrVersion.Text;


                // Produktionsartikel bei Technologiestatus 'Zertifiziert' sperren bzw. entsperren
                if (aktTechnologie.Status != TechnologieStatus.Zertifiziert) {
                    BasisArtikel artikel = aktTechnologie.BasisArtikel;
                    artikel.ArtikelSperreEK = true;
                    artikel.ArtikelSperreVK = true;
                } else if (aktTechnologie.Status == TechnologieStatus.Zertifiziert
                        && aktTechnologie.BasisArtikel.ArtikelSperre == true) {
                    if (MessageBox.Show(this, Sprachtools.Translate("Dazugehörigen Produktionsartikel entsperren?"),
                        Sprachtools.Translate("Technologiestatus '{0}'", TechnologieStatus.Zertifiziert.ToString()), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                        BasisArtikel artikel = aktTechnologie.BasisArtikel;
                        artikel.ArtikelSperreEK = false;
                        artikel.ArtikelSperreVK = false;
                    }
                }
            }
        }
        /// <summary>
        /// Printing runs only when SpeicherabfrageOhneVerwerfen returns true and a Technologie is
        /// loaded. Exceptions become a notification.
        /// </summary>
        protected override void Drucken() {
            try {
                if (SpeicherabfrageOhneVerwerfen() && aktTechnologie != null) {
                    TechnologieDruck.TechDrucken(aktTechnologie, this);
                }
            } catch (Exception ex) {
                WindowsControlLibrary.FenvitoEvents.Notification(ex);
            }
        }
        private Technologie FindTechnologieForTechPos(TechnologiePosition TechPos, Technologie Tech) {
            // Every sub-assembly of every position is searched, at any depth, until the parent
            // routing is found.
            Technologie found = SucheTechnologieForTechPos(TechPos, Tech);
            if (found != null) {
                return found;
            }

            // Reached only when no sub-assembly at any depth holds the position and the position
            // does not belong to this routing itself.
            throw new ApplicationException(Sprachtools.Translate("Es ist ein schwerer Fehler aufgetreten! Die Obertechnologie konnte nicht gefunden werden!"));

        }
        /// <summary>
        /// Depth-first search that returns the first Technologie whose ID equals the position's
        /// ParentTechnologieID, or null. Example: the top record has ID 3 and a sub-assembly has ID
        /// 7. A position with parent 7 fails at 3, the search recurses into 7, and 7 is returned.
        /// </summary>
        private Technologie SucheTechnologieForTechPos(TechnologiePosition TechPos, Technologie Tech) {
            if (TechPos.ParentTechnologieID == Tech.ID) {
                return Tech;
            }
            foreach (object obj in Tech.Positioncollection) {
                // Each entry of Positioncollection is cast directly to TechnologiePosition, so
                // every entry must be one.
                foreach (BaugruppenPosition ubgPos in ((TechnologiePosition)obj).BaugruppenCollection) {
                    Technologie found = SucheTechnologieForTechPos(TechPos, ubgPos.Technologie);
                    if (found != null) {
                        return found;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// New (or missing) records focus the number box, since only new records can edit it.
        /// Existing records focus the status combo box.
        /// </summary>
        public void FokussiereEditForm() {
            if (aktTechnologie == null || aktTechnologie.IsNew) {
                tbNummer.Select();
                tbNummer.Focus();
            } else {
                cobStatus.Select();
                cobStatus.Focus();
            }
        }
        /// <summary>
        /// Climbs from the item to the nearest row, itself included, whose Tag is a Technologie. If
        /// none exists, the root item is returned whatever its Tag.
        /// </summary>
        private TreeListViewItem getBaugruppenItem(TreeListViewItem Tlvi) {
            if (Tlvi.Tag is Technologie) {
                return Tlvi;
            }
            if (Tlvi.Parent != null) {
                return getBaugruppenItem(Tlvi.Parent);
            }
            return Tlvi;

        }
        /// <summary>
        /// Matches by position ID, not by object reference, and returns the first match or null.
        /// </summary>
        private TreeListViewItem getItemFromTechPos(TechnologiePosition TechPos) {
            foreach (TreeListViewItem item in tlvArbeitsgänge.Items) {
                TechnologiePosition actPos = item.Tag as TechnologiePosition;
                // Every item's Tag is cast with as. An item whose Tag is a
                // Technologie (a sub-assembly row) gives null here and is skipped.
                if (actPos != null && TechPos.ID == actPos.ID) {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// The item passed in must be, or lie below, a row tagged with a Technologie. Unlike
        /// getBaugruppenItem, nothing here stops the climb at the root.
        /// </summary>
        private TreeListViewItem getParentTechItem(TreeListViewItem Tlvi) {
            if (Tlvi.Tag is Technologie) {
                return Tlvi;
            } else
                return getParentTechItem(Tlvi.Parent);
        }
        /// <summary>
        /// The item passed in must be, or lie below, a row tagged with a TechnologiePosition,
        /// because the climb has no root stop.
        /// </summary>
        private TreeListViewItem getParentTechPosItem(TreeListViewItem Tlvi) {
            if (Tlvi.Tag is TechnologiePosition) {
                return Tlvi;
            } else
                return getParentTechPosItem(Tlvi.Parent);
        }
        /// <summary>
        /// Same climb as getBaugruppenItem, but for positions. When there is no position ancestor,
        /// the root item is returned.
        /// </summary>
        private TreeListViewItem getTechPosItem(TreeListViewItem Tlvi) {
            if (Tlvi.Tag is TechnologiePosition) {
                return Tlvi;
            }
            if (Tlvi.Parent != null) {
                return getTechPosItem(Tlvi.Parent);
            }
            return Tlvi;
        }
        /// <summary>
        /// An empty list opens no dialog. Resources are removed only after the user confirms with
        /// OK, and the lists are read back from the dialog's own wrapper collection.
        /// </summary>
        private void InaktiveRessourcenLöschen(List<TechnologiePositionRessourcenWrapper> TechPosResWrappers) {
            if (TechPosResWrappers.Count > 0) {
                using (InaktiveRessourcenLöschenDialog form = new InaktiveRessourcenLöschenDialog(TechPosResWrappers)) {
                    if (form.ShowDialog(this) == DialogResult.OK) {
                        foreach (TechnologiePositionRessourcenWrapper wrap in form.TechPosResWrappers) {
                            // Walking from the last index down keeps the loop correct even if a
                            // removal shrinks ELRessourcen, because the entries not yet visited
                            // keep their indices.
                            for (int i = wrap.ELRessourcen.Count - 1; i >= 0; i--) {
                                wrap.TechPosition.Arbeitsgang.Eigenleistung.RemoveEigenleistungRessource(wrap.ELRessourcen[i]);
                            }
                        }
                    }
                }
            }
        }
        #endregion Private-Funktions
    }
}
