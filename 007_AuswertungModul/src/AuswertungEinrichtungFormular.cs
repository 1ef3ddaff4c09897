/*
 * Builds a settings dialog that edits one AuswertungEinrichtung record, fetched per user. The
 * record's flags are shown in checkboxes across two tabs, and its evaluation type and area are
 * shown in two drop-down lists. MaskenLaden copies record values into the controls. Speichern
 * validates the controls, copies every value back, and saves. Bearbeiten asks the record for edit
 * mode, and Verwerfen rejects pending changes. The toolbar's Save, Discard and Edit buttons follow
 * the record's Modified and Editiermodus state.
 */
using WindowsControlLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Misc;
using CallaTia;

namespace AuswertungModul
{
    /// <summary>
    /// Zusammenfassende Beschreibung für AuswertungEinrichtungFormular.
    /// </summary>
    public class AuswertungEinrichtungFormular : ZephirBaseForm2
    {
        private System.ComponentModel.IContainer components;
        private ZephirTabControl tcFormular;
        private TabPage tabAllgemein;
        private ZephirComboBox cobAuswertungsbereich;
        private ZephirComboBox cobAuswertungsart;
        private ZephirLabel label1;
        private ZephirLabel label2;
        private FocusableGroupBox gbAuswertungparameter;
        private FocusableGroupBox gbBilanz;
        /// <summary>
        /// The record being edited; MaskenLaden replaces it with a fresh GetEinrichtung result on
        /// every load.
        /// </summary>
        private AuswertungEinrichtung einrichtung;
        private ZephirCheckBox cbKontennachweis;
        private ZephirCheckBox cbPersonenkonten;
        private ZephirCheckBox cbSchluss;
        private ZephirCheckBox cbDeckblatt;
        private FocusableGroupBox gbDruckAllgemein;
        private ZephirCheckBox cbFortlaufend;
        private ZephirCheckBox cbNullwerte;
        private ZephirCheckBox cbDruckzeit;
        private ZephirCheckBox cbDruckdatum;
        private TabPage tabPageDruck;
        private ZephirCheckBox cbKumuliert;
        private ZephirCheckBox cbBilanz;
        private ZephirCheckBox cbGuV;
        private ZephirCheckBox cbKST;
        private FocusableGroupBox gbKontenblätter;
        private ZephirCheckBox cbBezeichnungK;
        private ZephirCheckBox cbKontennummerK;
        private ZephirCheckBox cbBelegdatumK;
        private ZephirCheckBox cbSeiteK;
        private ZephirCheckBox cbNullKonten;
        /// <summary>
        /// Only 10 pixels high and holds no controls, so inside gbBilanz it serves as a divider
        /// between the upper checkboxes and the Kumuliert/NullKonten row.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox1;
        private FocusableGroupBox gbOPListe;
        private ZephirCheckBox cbBezeichnungOP;
        private ZephirCheckBox cbKontennummerOP;
        private ZephirCheckBox cbBelegdatumOP;
        private ZephirCheckBox cbSeiteOP;
        private FocusableGroupBox gbSammel;
        private ZephirCheckBox cbBWA;
        private ZephirCheckBox cbOPListe;
        private ZephirCheckBox cbJournal;
        private ZephirCheckBox cbUStVA;
        private ZephirCheckBox cbSummenSalden;

        /// <summary>
        /// The steps run in order: designer controls are built, the base set-up runs, unused
        /// toolbar buttons are removed, change handlers are attached, the combo lists are filled,
        /// and only then is the record loaded.
        /// </summary>
        public AuswertungEinrichtungFormular(User User)
            : base(User, LizenzTyp.Auswertungsmodul, "26")
        {
            //
            // Erforderlich für Windows Form-Designer-Unterstützung
            //
            InitializeComponent();
            // Without a current user the constructor stops after building the controls, so no
            // record is loaded and einrichtung stays null.
            if (User.Current == null) return;

            InitZephirBaseClass(null, tcFormular, false);
            // There is a single settings record, so New, Delete, Copy and Print are not offered;
            // the matching overrides below are empty.
            toolStripBase.Items.Remove(tsNeu);
            toolStripBase.Items.Remove(tsLöschen);
            toolStripBase.Items.Remove(tsKopieren);
            toolStripBase.Items.Remove(tsDrucken);

            //Events installieren
            ChangedHandlerInstallieren(this);

            // The lists must be filled before MaskenLaden, otherwise assigning SelectedItem there
            // finds no matching entry to select.
            cobAuswertungsart.Items.AddRange(AuswertungsArt.GetValues());
            cobAuswertungsbereich.Items.AddRange(AuswertungsBereich.GetValues());
            MaskenLaden();
        }

        /// <summary>
        /// Hands the edited record to the base form, which works with it through IDatensatz.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get { return einrichtung; }
        }

        protected override void Bearbeiten()
        {
            // Calling this while already editing does nothing.
            if (einrichtung.Editiermodus) return;
            try
            {
                // When QueryEditmode returns true the controls are reloaded from a fresh record
                // first; MaskenLaden switches edit mode off, which is why Editiermodus(true) must
                // follow it.
                if (einrichtung.QueryEditmode()) MaskenLaden();
                Editiermodus(true);
            }
            catch (ApplicationException e)
            {
                // An ApplicationException from QueryEditmode skips Editiermodus(true), so the form
                // stays read-only and the user only sees the notification.
                ZephirEvents.Notification(e);
            }
        }

        protected override void Kopieren()
        {
        }

        protected override void Löschen()
        {
        }

        protected override void MaskenLaden()
        {
            einrichtung = AuswertungEinrichtung.GetEinrichtung(user);
            // Edit mode is switched off before filling, so a reload always leaves the form
            // read-only.
            Editiermodus(false);
            isLoading = true;

            // Allgemein
            cobAuswertungsart.SelectedItem = einrichtung.AuswertungsArt;
            // Selection works by item equality, while Speichern reads back by position; the list
            // order from GetValues must therefore match the IDs, e.g. the third entry is saved as
            // GetByID(2).
            cobAuswertungsbereich.SelectedItem = einrichtung.AuswertungsBereich;
            cbDruckdatum.Checked = einrichtung.Druckdatum;
            cbDruckzeit.Checked = einrichtung.Druckzeit;
            cbFortlaufend.Checked = einrichtung.FortlaufendeNummern;
            cbNullwerte.Checked = einrichtung.NullUnterdrücken;
            cbJournal.Checked = einrichtung.Buchungsjournal;
            cbSummenSalden.Checked = einrichtung.SummenSaldenListe;
            cbOPListe.Checked = einrichtung.OPListe;
            cbBWA.Checked = einrichtung.BWA;
            cbUStVA.Checked = einrichtung.UStVA;

            // Druckparameter
            cbDeckblatt.Checked = einrichtung.Deckblatt;
            cbSchluss.Checked = einrichtung.Schlussbemerkung;
            cbPersonenkonten.Checked = einrichtung.Personenkonten;
            cbKontennachweis.Checked = einrichtung.Kontennachweis;
            cbBilanz.Checked = einrichtung.Bilanz;
            cbGuV.Checked = einrichtung.GuV;
            cbKST.Checked = einrichtung.KstKtr;
            cbKumuliert.Checked = einrichtung.Kumuliert;
            cbNullKonten.Checked = einrichtung.NullKonten;
            cbSeiteK.Checked = einrichtung.SeiteJeKonto;
            cbBelegdatumK.Checked = einrichtung.SortiertBelegdatumK;
            cbKontennummerK.Checked = einrichtung.SortiertKontenNrK;
            cbBezeichnungK.Checked = einrichtung.SortiertKontenBezK;
            // The OP-list "page per business partner" box is stored in SeiteJeFirma.
            cbSeiteOP.Checked = einrichtung.SeiteJeFirma;
            cbBelegdatumOP.Checked = einrichtung.SortiertBelegdatumOP;
            cbKontennummerOP.Checked = einrichtung.SortiertKontenNrOP;
            cbBezeichnungOP.Checked = einrichtung.SortiertKontenBezOP;
            isLoading = false;
        }

        protected override void Neu()
        {
        }

        protected override bool Speichern()
        {
            // If any control on the tab control fails validation, nothing is copied to the record
            // and the save reports failure.
            if (!ValidateAllControls(tcFormular)) return false;
            try
            {
                // SelectedIndex is used as the ID, relying on the same order as noted in
                // MaskenLaden.
                einrichtung.AuswertungsArt = AuswertungsArt.GetByID(cobAuswertungsart.SelectedIndex);
                einrichtung.AuswertungsBereich = AuswertungsBereich.GetByID(cobAuswertungsbereich.SelectedIndex);
                einrichtung.Druckdatum = cbDruckdatum.Checked;
                einrichtung.Druckzeit = cbDruckzeit.Checked;
                einrichtung.FortlaufendeNummern = cbFortlaufend.Checked;
                einrichtung.NullUnterdrücken = cbNullwerte.Checked;
                einrichtung.Buchungsjournal = cbJournal.Checked;
                einrichtung.SummenSaldenListe = cbSummenSalden.Checked;
                einrichtung.OPListe = cbOPListe.Checked;
                einrichtung.BWA = cbBWA.Checked;
                einrichtung.UStVA = cbUStVA.Checked;
                einrichtung.Deckblatt = cbDeckblatt.Checked;
                einrichtung.Schlussbemerkung = cbSchluss.Checked;
                einrichtung.Personenkonten = cbPersonenkonten.Checked;
                einrichtung.Kontennachweis = cbKontennachweis.Checked;
                einrichtung.Bilanz = cbBilanz.Checked;
                einrichtung.GuV = cbGuV.Checked;
                einrichtung.KstKtr = cbKST.Checked;
                einrichtung.Kumuliert = cbKumuliert.Checked;
                einrichtung.NullKonten = cbNullKonten.Checked;
                einrichtung.SeiteJeKonto = cbSeiteK.Checked;
                einrichtung.SortiertBelegdatumK = cbBelegdatumK.Checked;
                einrichtung.SortiertKontenNrK = cbKontennummerK.Checked;
                einrichtung.SortiertKontenBezK = cbBezeichnungK.Checked;
                einrichtung.SeiteJeFirma = cbSeiteOP.Checked;
                einrichtung.SortiertBelegdatumOP = cbBelegdatumOP.Checked;
                einrichtung.SortiertKontenNrOP = cbKontennummerOP.Checked;
                einrichtung.SortiertKontenBezOP = cbBezeichnungOP.Checked;

                // All properties are assigned before Save; if Save throws, those assignments
                // remain on the record and false is returned.
                einrichtung.Save();
                // Refreshes the buttons from the record's Modified flag as it stands after Save.
                UpdateButtons();
                return true;
            }
            catch (ApplicationException e)
            {
                ZephirEvents.Notification(e);
                return false;
            }
        }

        protected override void UpdateButtons()
        {
            // Save and Discard are only enabled while the record reports unsaved changes.
            tsSpeichern.Enabled = einrichtung.Modified;
            tsVerwerfen.Enabled = einrichtung.Modified;
            // Edit is disabled while the record is already in edit mode.
            tsBearbeiten.Enabled = !einrichtung.Editiermodus;
        }

        protected override void Verwerfen()
        {
            // Pending changes are rejected on the record first, then edit mode is left through the
            // base form.
            einrichtung.Reject();
            BearbeitenVerlassen(true);
        }

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components holds designer-created components and is null when the designer
                // created none.
                if (components != null) components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuswertungEinrichtungFormular));
            this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabAllgemein = new System.Windows.Forms.TabPage();
            this.gbSammel = new WindowsControlLibrary.FocusableGroupBox();
            this.cbUStVA = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbBWA = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbOPListe = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbSummenSalden = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbJournal = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.gbDruckAllgemein = new WindowsControlLibrary.FocusableGroupBox();
            this.cbFortlaufend = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbNullwerte = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbDruckzeit = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbDruckdatum = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.gbAuswertungparameter = new WindowsControlLibrary.FocusableGroupBox();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobAuswertungsart = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.cobAuswertungsbereich = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tabPageDruck = new System.Windows.Forms.TabPage();
            this.gbOPListe = new WindowsControlLibrary.FocusableGroupBox();
            this.cbBezeichnungOP = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbKontennummerOP = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbBelegdatumOP = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbSeiteOP = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.gbKontenblätter = new WindowsControlLibrary.FocusableGroupBox();
            this.cbBezeichnungK = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbKontennummerK = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbBelegdatumK = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbSeiteK = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.gbBilanz = new WindowsControlLibrary.FocusableGroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbNullKonten = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbKST = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbGuV = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbBilanz = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbKumuliert = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbKontennachweis = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbPersonenkonten = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbSchluss = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbDeckblatt = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.tcFormular.SuspendLayout();
            this.tabAllgemein.SuspendLayout();
            this.gbSammel.SuspendLayout();
            this.gbDruckAllgemein.SuspendLayout();
            this.gbAuswertungparameter.SuspendLayout();
            this.tabPageDruck.SuspendLayout();
            this.gbOPListe.SuspendLayout();
            this.gbKontenblätter.SuspendLayout();
            this.gbBilanz.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(211, 379);
            this.buAbbrechen.Size = new System.Drawing.Size(96, 25);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(317, 379);
            this.buErweitern.Size = new System.Drawing.Size(38, 25);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(106, 379);
            this.buOK.Size = new System.Drawing.Size(96, 25);
            // 
            // tcFormular
            // 
            this.tcFormular.ControlGuid = new System.Guid("0a4316d2-97b1-4a05-abd4-4c77e8f541e8");
            this.tcFormular.Controls.Add(this.tabAllgemein);
            this.tcFormular.Controls.Add(this.tabPageDruck);
            this.tcFormular.Location = new System.Drawing.Point(8, 56);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(582, 472);
            this.tcFormular.TabIndex = 0;
            // 
            // tabAllgemein
            // 
            this.tabAllgemein.Controls.Add(this.gbSammel);
            this.tabAllgemein.Controls.Add(this.gbDruckAllgemein);
            this.tabAllgemein.Controls.Add(this.gbAuswertungparameter);
            this.tabAllgemein.Location = new System.Drawing.Point(4, 24);
            this.tabAllgemein.Name = "tabAllgemein";
            this.tabAllgemein.Size = new System.Drawing.Size(544, 444);
            this.tabAllgemein.TabIndex = 0;
            this.tabAllgemein.Text = "Allgemein";
            // 
            // gbSammel
            // 
            this.gbSammel.Controls.Add(this.cbUStVA);
            this.gbSammel.Controls.Add(this.cbBWA);
            this.gbSammel.Controls.Add(this.cbOPListe);
            this.gbSammel.Controls.Add(this.cbSummenSalden);
            this.gbSammel.Controls.Add(this.cbJournal);
            this.gbSammel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gbSammel.ForeColor = System.Drawing.Color.Black;
            this.gbSammel.Location = new System.Drawing.Point(0, 256);
            this.gbSammel.Name = "gbSammel";
            this.gbSammel.Size = new System.Drawing.Size(544, 184);
            this.gbSammel.TabIndex = 3;
            this.gbSammel.TabStop = false;
            this.gbSammel.Text = "Sammelbericht";
            // 
            // cbUStVA
            // 
            this.cbUStVA.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbUStVA.Location = new System.Drawing.Point(16, 152);
            this.cbUStVA.Name = "cbUStVA";
            this.cbUStVA.Size = new System.Drawing.Size(304, 24);
            this.cbUStVA.TabIndex = 4;
            this.cbUStVA.Text = "Umsatzsteuervoranmeldung";
            // 
            // cbBWA
            // 
            this.cbBWA.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbBWA.Location = new System.Drawing.Point(16, 120);
            this.cbBWA.Name = "cbBWA";
            this.cbBWA.Size = new System.Drawing.Size(304, 24);
            this.cbBWA.TabIndex = 3;
            this.cbBWA.Text = "Betriebswirtschaftliche Auswertung";
            // 
            // cbOPListe
            // 
            this.cbOPListe.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbOPListe.Location = new System.Drawing.Point(16, 88);
            this.cbOPListe.Name = "cbOPListe";
            this.cbOPListe.Size = new System.Drawing.Size(304, 24);
            this.cbOPListe.TabIndex = 2;
            this.cbOPListe.Text = "Offene Postenliste";
            // 
            // cbSummenSalden
            // 
            this.cbSummenSalden.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbSummenSalden.Location = new System.Drawing.Point(16, 56);
            this.cbSummenSalden.Name = "cbSummenSalden";
            this.cbSummenSalden.Size = new System.Drawing.Size(304, 24);
            this.cbSummenSalden.TabIndex = 1;
            this.cbSummenSalden.Text = "Summen - und Saldenlisten";
            // 
            // cbJournal
            // 
            this.cbJournal.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbJournal.Location = new System.Drawing.Point(16, 24);
            this.cbJournal.Name = "cbJournal";
            this.cbJournal.Size = new System.Drawing.Size(304, 24);
            this.cbJournal.TabIndex = 0;
            this.cbJournal.Text = "Buchungsjournal";
            // 
            // gbDruckAllgemein
            // 
            this.gbDruckAllgemein.Controls.Add(this.cbFortlaufend);
            this.gbDruckAllgemein.Controls.Add(this.cbNullwerte);
            this.gbDruckAllgemein.Controls.Add(this.cbDruckzeit);
            this.gbDruckAllgemein.Controls.Add(this.cbDruckdatum);
            this.gbDruckAllgemein.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gbDruckAllgemein.ForeColor = System.Drawing.Color.Black;
            this.gbDruckAllgemein.Location = new System.Drawing.Point(0, 104);
            this.gbDruckAllgemein.Name = "gbDruckAllgemein";
            this.gbDruckAllgemein.Size = new System.Drawing.Size(544, 152);
            this.gbDruckAllgemein.TabIndex = 2;
            this.gbDruckAllgemein.TabStop = false;
            this.gbDruckAllgemein.Text = "Druckparameter";
            // 
            // cbFortlaufend
            // 
            this.cbFortlaufend.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbFortlaufend.Location = new System.Drawing.Point(16, 120);
            this.cbFortlaufend.Name = "cbFortlaufend";
            this.cbFortlaufend.Size = new System.Drawing.Size(304, 24);
            this.cbFortlaufend.TabIndex = 3;
            this.cbFortlaufend.Text = "Fortlaufende Nummern für Auswertungspunkte";
            // 
            // cbNullwerte
            // 
            this.cbNullwerte.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbNullwerte.Location = new System.Drawing.Point(16, 88);
            this.cbNullwerte.Name = "cbNullwerte";
            this.cbNullwerte.Size = new System.Drawing.Size(304, 24);
            this.cbNullwerte.TabIndex = 2;
            this.cbNullwerte.Text = "Auswertungspunkte mit 0 -Werten unterdrücken";
            // 
            // cbDruckzeit
            // 
            this.cbDruckzeit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbDruckzeit.Location = new System.Drawing.Point(16, 56);
            this.cbDruckzeit.Name = "cbDruckzeit";
            this.cbDruckzeit.Size = new System.Drawing.Size(304, 24);
            this.cbDruckzeit.TabIndex = 1;
            this.cbDruckzeit.Text = "Druckzeit";
            // 
            // cbDruckdatum
            // 
            this.cbDruckdatum.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbDruckdatum.Location = new System.Drawing.Point(16, 24);
            this.cbDruckdatum.Name = "cbDruckdatum";
            this.cbDruckdatum.Size = new System.Drawing.Size(304, 24);
            this.cbDruckdatum.TabIndex = 0;
            this.cbDruckdatum.Text = "Druckdatum";
            // 
            // gbAuswertungparameter
            // 
            this.gbAuswertungparameter.Controls.Add(this.label2);
            this.gbAuswertungparameter.Controls.Add(this.label1);
            this.gbAuswertungparameter.Controls.Add(this.cobAuswertungsart);
            this.gbAuswertungparameter.Controls.Add(this.cobAuswertungsbereich);
            this.gbAuswertungparameter.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gbAuswertungparameter.ForeColor = System.Drawing.Color.Black;
            this.gbAuswertungparameter.Location = new System.Drawing.Point(0, 0);
            this.gbAuswertungparameter.Name = "gbAuswertungparameter";
            this.gbAuswertungparameter.Size = new System.Drawing.Size(544, 104);
            this.gbAuswertungparameter.TabIndex = 0;
            this.gbAuswertungparameter.TabStop = false;
            this.gbAuswertungparameter.Text = "Auswertung";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(160, 24);
            this.label2.TabIndex = 3;
            this.label2.Text = "Auswertungsart";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(160, 24);
            this.label1.TabIndex = 2;
            this.label1.Text = "Auswertungsbereich";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobAuswertungsart
            // 
            this.cobAuswertungsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobAuswertungsart.Location = new System.Drawing.Point(184, 64);
            this.cobAuswertungsart.Name = "cobAuswertungsart";
            this.cobAuswertungsart.SelectedID = 0;
            this.cobAuswertungsart.Size = new System.Drawing.Size(176, 23);
            this.cobAuswertungsart.TabIndex = 1;
            // 
            // cobAuswertungsbereich
            // 
            this.cobAuswertungsbereich.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobAuswertungsbereich.Location = new System.Drawing.Point(184, 24);
            this.cobAuswertungsbereich.Name = "cobAuswertungsbereich";
            this.cobAuswertungsbereich.SelectedID = 0;
            this.cobAuswertungsbereich.Size = new System.Drawing.Size(176, 23);
            this.cobAuswertungsbereich.TabIndex = 0;
            // 
            // tabPageDruck
            // 
            this.tabPageDruck.Controls.Add(this.gbOPListe);
            this.tabPageDruck.Controls.Add(this.gbKontenblätter);
            this.tabPageDruck.Controls.Add(this.gbBilanz);
            this.tabPageDruck.Location = new System.Drawing.Point(4, 24);
            this.tabPageDruck.Name = "tabPageDruck";
            this.tabPageDruck.Size = new System.Drawing.Size(574, 444);
            this.tabPageDruck.TabIndex = 1;
            this.tabPageDruck.Text = "Druckparameter";
            // 
            // gbOPListe
            // 
            this.gbOPListe.Controls.Add(this.cbBezeichnungOP);
            this.gbOPListe.Controls.Add(this.cbKontennummerOP);
            this.gbOPListe.Controls.Add(this.cbBelegdatumOP);
            this.gbOPListe.Controls.Add(this.cbSeiteOP);
            this.gbOPListe.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbOPListe.ForeColor = System.Drawing.Color.Black;
            this.gbOPListe.Location = new System.Drawing.Point(0, 280);
            this.gbOPListe.Name = "gbOPListe";
            this.gbOPListe.Size = new System.Drawing.Size(574, 88);
            this.gbOPListe.TabIndex = 4;
            this.gbOPListe.TabStop = false;
            this.gbOPListe.Text = "Offene Posten Liste";
            // 
            // cbBezeichnungOP
            // 
            this.cbBezeichnungOP.Location = new System.Drawing.Point(272, 56);
            this.cbBezeichnungOP.Name = "cbBezeichnungOP";
            this.cbBezeichnungOP.Size = new System.Drawing.Size(296, 24);
            this.cbBezeichnungOP.TabIndex = 6;
            this.cbBezeichnungOP.Text = "Sortiert nach Geschäftspartnerbezeichnung";
            // 
            // cbKontennummerOP
            // 
            this.cbKontennummerOP.Location = new System.Drawing.Point(272, 24);
            this.cbKontennummerOP.Name = "cbKontennummerOP";
            this.cbKontennummerOP.Size = new System.Drawing.Size(296, 24);
            this.cbKontennummerOP.TabIndex = 5;
            this.cbKontennummerOP.Text = "Sortiert nach Kontennummer";
            // 
            // cbBelegdatumOP
            // 
            this.cbBelegdatumOP.Location = new System.Drawing.Point(16, 56);
            this.cbBelegdatumOP.Name = "cbBelegdatumOP";
            this.cbBelegdatumOP.Size = new System.Drawing.Size(304, 24);
            this.cbBelegdatumOP.TabIndex = 1;
            this.cbBelegdatumOP.Text = "Sortiert nach Belegdatum";
            // 
            // cbSeiteOP
            // 
            this.cbSeiteOP.Location = new System.Drawing.Point(16, 24);
            this.cbSeiteOP.Name = "cbSeiteOP";
            this.cbSeiteOP.Size = new System.Drawing.Size(304, 24);
            this.cbSeiteOP.TabIndex = 0;
            this.cbSeiteOP.Text = "Seite je Geschäftspartner";
            // 
            // gbKontenblätter
            // 
            this.gbKontenblätter.Controls.Add(this.cbBezeichnungK);
            this.gbKontenblätter.Controls.Add(this.cbKontennummerK);
            this.gbKontenblätter.Controls.Add(this.cbBelegdatumK);
            this.gbKontenblätter.Controls.Add(this.cbSeiteK);
            this.gbKontenblätter.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbKontenblätter.ForeColor = System.Drawing.Color.Black;
            this.gbKontenblätter.Location = new System.Drawing.Point(0, 192);
            this.gbKontenblätter.Name = "gbKontenblätter";
            this.gbKontenblätter.Size = new System.Drawing.Size(574, 88);
            this.gbKontenblätter.TabIndex = 3;
            this.gbKontenblätter.TabStop = false;
            this.gbKontenblätter.Text = "Kontenblätter";
            // 
            // cbBezeichnungK
            // 
            this.cbBezeichnungK.Location = new System.Drawing.Point(272, 56);
            this.cbBezeichnungK.Name = "cbBezeichnungK";
            this.cbBezeichnungK.Size = new System.Drawing.Size(296, 24);
            this.cbBezeichnungK.TabIndex = 6;
            this.cbBezeichnungK.Text = "Sortiert nach Kontenbezeichnung";
            // 
            // cbKontennummerK
            // 
            this.cbKontennummerK.Location = new System.Drawing.Point(272, 24);
            this.cbKontennummerK.Name = "cbKontennummerK";
            this.cbKontennummerK.Size = new System.Drawing.Size(296, 24);
            this.cbKontennummerK.TabIndex = 5;
            this.cbKontennummerK.Text = "Sortiert nach Kontennummer";
            // 
            // cbBelegdatumK
            // 
            this.cbBelegdatumK.Location = new System.Drawing.Point(16, 56);
            this.cbBelegdatumK.Name = "cbBelegdatumK";
            this.cbBelegdatumK.Size = new System.Drawing.Size(304, 24);
            this.cbBelegdatumK.TabIndex = 1;
            this.cbBelegdatumK.Text = "Sortiert nach Belegdatum";
            // 
            // cbSeiteK
            // 
            this.cbSeiteK.Location = new System.Drawing.Point(16, 24);
            this.cbSeiteK.Name = "cbSeiteK";
            this.cbSeiteK.Size = new System.Drawing.Size(304, 24);
            this.cbSeiteK.TabIndex = 0;
            this.cbSeiteK.Text = "Seite je Konto";
            // 
            // gbBilanz
            // 
            this.gbBilanz.Controls.Add(this.groupBox1);
            this.gbBilanz.Controls.Add(this.cbNullKonten);
            this.gbBilanz.Controls.Add(this.cbKST);
            this.gbBilanz.Controls.Add(this.cbGuV);
            this.gbBilanz.Controls.Add(this.cbBilanz);
            this.gbBilanz.Controls.Add(this.cbKumuliert);
            this.gbBilanz.Controls.Add(this.cbKontennachweis);
            this.gbBilanz.Controls.Add(this.cbPersonenkonten);
            this.gbBilanz.Controls.Add(this.cbSchluss);
            this.gbBilanz.Controls.Add(this.cbDeckblatt);
            this.gbBilanz.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbBilanz.ForeColor = System.Drawing.Color.Black;
            this.gbBilanz.Location = new System.Drawing.Point(0, 0);
            this.gbBilanz.Name = "gbBilanz";
            this.gbBilanz.Size = new System.Drawing.Size(574, 192);
            this.gbBilanz.TabIndex = 2;
            this.gbBilanz.TabStop = false;
            this.gbBilanz.Text = "Bilanz";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(16, 144);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(549, 10);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            // 
            // cbNullKonten
            // 
            this.cbNullKonten.Location = new System.Drawing.Point(272, 160);
            this.cbNullKonten.Name = "cbNullKonten";
            this.cbNullKonten.Size = new System.Drawing.Size(296, 24);
            this.cbNullKonten.TabIndex = 8;
            this.cbNullKonten.Text = "Konten mit 0 - Salden unterdrücken";
            // 
            // cbKST
            // 
            this.cbKST.Location = new System.Drawing.Point(272, 88);
            this.cbKST.Name = "cbKST";
            this.cbKST.Size = new System.Drawing.Size(293, 24);
            this.cbKST.TabIndex = 7;
            this.cbKST.Text = "Kostenstellen / Kostenträger";
            // 
            // cbGuV
            // 
            this.cbGuV.Location = new System.Drawing.Point(272, 56);
            this.cbGuV.Name = "cbGuV";
            this.cbGuV.Size = new System.Drawing.Size(293, 24);
            this.cbGuV.TabIndex = 6;
            this.cbGuV.Text = "Gewinn- und Verlustrechnung";
            // 
            // cbBilanz
            // 
            this.cbBilanz.Location = new System.Drawing.Point(272, 24);
            this.cbBilanz.Name = "cbBilanz";
            this.cbBilanz.Size = new System.Drawing.Size(293, 24);
            this.cbBilanz.TabIndex = 5;
            this.cbBilanz.Text = "Bilanz";
            // 
            // cbKumuliert
            // 
            this.cbKumuliert.Location = new System.Drawing.Point(16, 160);
            this.cbKumuliert.Name = "cbKumuliert";
            this.cbKumuliert.Size = new System.Drawing.Size(304, 24);
            this.cbKumuliert.TabIndex = 4;
            this.cbKumuliert.Text = "Kumulierte Werte";
            // 
            // cbKontennachweis
            // 
            this.cbKontennachweis.Location = new System.Drawing.Point(16, 120);
            this.cbKontennachweis.Name = "cbKontennachweis";
            this.cbKontennachweis.Size = new System.Drawing.Size(248, 24);
            this.cbKontennachweis.TabIndex = 3;
            this.cbKontennachweis.Text = "Kontennachweis";
            // 
            // cbPersonenkonten
            // 
            this.cbPersonenkonten.Location = new System.Drawing.Point(16, 88);
            this.cbPersonenkonten.Name = "cbPersonenkonten";
            this.cbPersonenkonten.Size = new System.Drawing.Size(304, 24);
            this.cbPersonenkonten.TabIndex = 2;
            this.cbPersonenkonten.Text = "Personenkontenaufstellung";
            // 
            // cbSchluss
            // 
            this.cbSchluss.Location = new System.Drawing.Point(16, 56);
            this.cbSchluss.Name = "cbSchluss";
            this.cbSchluss.Size = new System.Drawing.Size(304, 24);
            this.cbSchluss.TabIndex = 1;
            this.cbSchluss.Text = "Schlussbemerkung";
            // 
            // cbDeckblatt
            // 
            this.cbDeckblatt.Location = new System.Drawing.Point(16, 24);
            this.cbDeckblatt.Name = "cbDeckblatt";
            this.cbDeckblatt.Size = new System.Drawing.Size(304, 24);
            this.cbDeckblatt.TabIndex = 0;
            this.cbDeckblatt.Text = "Deckblatt";
            // 
            // AuswertungEinrichtungFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(593, 549);
            this.Controls.Add(this.tcFormular);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AuswertungEinrichtungFormular";
            this.Text = "Einrichtung: Auswertung";
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.tcFormular, 0);
            this.tcFormular.ResumeLayout(false);
            this.tabAllgemein.ResumeLayout(false);
            this.gbSammel.ResumeLayout(false);
            this.gbDruckAllgemein.ResumeLayout(false);
            this.gbAuswertungparameter.ResumeLayout(false);
            this.tabPageDruck.ResumeLayout(false);
            this.gbOPListe.ResumeLayout(false);
            this.gbKontenblätter.ResumeLayout(false);
            this.gbBilanz.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
