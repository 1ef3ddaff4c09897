/*
 * Lets the user take back quantities already stored for a manufacturing position, per storage
 * location. The constructor loads and bundles the position's storage records, hands them to the
 * list control, fills the read-only quantity fields and then sets the location. Setting the
 * location, like any later location change, reloads the list for that location and resets the
 * quantity to take out. Changes in the list raise an event that overwrites that quantity with the
 * list's sum. After closing, the caller reads the chosen location and the list control's
 * selections through the public properties.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


using PPS.Planung.Technologien;

using WaWi.Artikel.Lagerverwaltung;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.ZephirEinrichtung;


namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
    /// <summary>
    /// Dialog that undoes earlier storage of a manufacturing position per storage location and
    /// refuses to close with OK above the already stored quantity.
    /// </summary>
    public class EinlagernRueckgaengigDialogv2 : ZephirDialog
    {
        private MenuItem miInsertFromClipboard;
        private FertigungsauftragPosition fap;

        /// <summary>
        /// Bundled storage records of the position, loaded once in the constructor and given to the
        /// list control's Init.
        /// </summary>
        private List<EntnahmeEinlagerungZuo> eezList;
        private List<WertEinheit> listMenge;

        /// <summary>
        /// Numeric format string built from the configured number of decimals, used only for the
        /// limit shown in the closing message.
        /// </summary>
        private string format;
        public LagerPlatz Lagerplatz { get { return ucLager.Lagerplatz; } }
        /// <summary>
        /// Both collections are read from the list control each time they are accessed, so they
        /// show its selection at the moment the caller reads them.
        /// </summary>
        public Dictionary<int, WertEinheit> AllSelectedMenge { get { return MengeBewegungController.DicAuslagerungMenge; } }
        public Dictionary<int, EntnahmeEinlagerungZuo> AllEntnahmeEinlagerungZuos { get { return MengeBewegungController.UsedLeez; } }

        private bool lvAuflistung_ItemChecked_Enabled = true;
        private bool lvMengeRueckgaengig_ItemChecked_Enabled = true;

        /// <summary>
        /// Always set to Mengerückgabe here; it matches the VerwendungModus value the designer code
        /// assigns to the list control.
        /// </summary>
        private MengeRuckgaengigObjektModus verwendung;

        private System.ComponentModel.IContainer components = null;
        private EinheitenControl ucAuslagerungsmenge;
        private EinheitenControl ucBereitsEingelagerteMenge;
        private EinheitenControl ucGesamtMenge;
        private EinheitenControl ucMehrMenge;
        private EinheitenControl ucSollMenge;
        private EinheitenControl ucZusatzMenge;
        private FertigungsauftragPicker ucAuftrag;
        private GroupBox groupBox;
        private GroupBox groupBoxStreifen;
        private LagerPicker ucLager;
        private TechnologiePicker ucTechnologie;
        private ZephirLabel laAuftrag;
        private ZephirLabel label1;
        private ZephirLabel label2;
        private ZephirLabel label3;
        private ZephirLabel label4;
        private ZephirLabel label5;
        private ZephirLabel label6;
        private ZephirLabel label8;
        private ZephirLabel laEinlagerungsmenge;
        private MengeBewegungObjektMengenControl MengeBewegungController;

        public EinlagernRueckgaengigDialogv2(FertigungsauftragPosition fap)
        {
            // Without a current user the dialog stays uninitialised and every control field
            // remains null.
            if (User.Current == null) {
                return;
            }

            InitializeComponent();
            InitializeMengeAngabeNKSFormat();                                   

            this.fap = fap;

            // Storage records of the position are loaded and bundled before the list control is
            // initialised with them.
            eezList = EntnahmeEinlagerungZuo.Bündeln(EntnahmeEinlagerungZuo.Load(fap));
            ucAuftrag.TextBoxWidth = 80;
            ucTechnologie.TextBoxWidth = 80;

            verwendung = MengeRuckgaengigObjektModus.Mengerückgabe;
            // The list control is created in InitializeComponent, so Init can only run after it,
            // and it must run before the location is set further down.
            MengeBewegungController.Init(verwendung, fap, eezList);

            ucAuftrag.Fertigungsauftrag = fap.FEAuftrag;
            ucTechnologie.Technologie = fap.FEAuftrag.Technologie;

            // Target shown without the additional quantity; the total below is target + extra,
            // e.g. 10 + 2 = 12.
            ucSollMenge.WertEinheit = ucAuftrag.Fertigungsauftrag.HauptPosition.SollMenge - ucAuftrag.Fertigungsauftrag.Zusatzmenge;
            ucZusatzMenge.WertEinheit = ucAuftrag.Fertigungsauftrag.Zusatzmenge;
            ucMehrMenge.WertEinheit = ucAuftrag.Fertigungsauftrag.Mehrmenge;
            ucBereitsEingelagerteMenge.WertEinheit = ucAuftrag.Fertigungsauftrag.HauptPosition.Eingelagert;
            ucGesamtMenge.WertEinheit = ucAuftrag.Fertigungsauftrag.HauptPosition.SollMenge + ucAuftrag.Fertigungsauftrag.Mehrmenge;
            // A minimum of zero on both the field and the list control's quantity keeps the amount
            // to take out from going negative.
            ucAuslagerungsmenge.MinValue = 0;
            // The list control receives the same total (target + extra) that the dialog shows.
            MengeBewegungController.GesamtMenge.WertEinheit = ucGesamtMenge.WertEinheit;
            MengeBewegungController.AuslagerungMenge.MinValue = 0;

            // Quantities with serial, batch or drawing numbers come from the list selection only,
            // so manual entry is locked.
            if (fap.IstZeichnungsnummerpflichtig || fap.IstChargennummerpflichtig || fap.IstSeriennummerpflichtig)
            {
                ucAuslagerungsmenge.Protected = true;
            }
            else
            {
                // Copies are assigned so the two controls do not share one quantity object.
                ucAuslagerungsmenge.WertEinheit = new WertEinheit(ucGesamtMenge.WertEinheit);
                MengeBewegungController.AuslagerungMenge.WertEinheit = new WertEinheit(ucGesamtMenge.WertEinheit);
            }

            // Subscribed before the location is set, so a list change raised by the first load
            // also reaches the quantity field.
            MengeBewegungController.MengeInListviewGeändert += MengeBewegungController_MengeInListViewGeändert;
            // Setting the location may raise the selection-change handler, which expects the order
            // and the list control to be set up already.
            ucLager.Lagerplatz = ucAuftrag.Fertigungsauftrag.HauptPosition.Lagerplatz;
        }

        private void InitializeMengeAngabeNKSFormat() {
            // With 2 configured decimals the format is "n2", so a limit of 8 is shown as 8.00 with
            // the culture's separators.
            format = "n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS;
        }

        private void MengeBewegungController_MengeInListViewGeändert(object sender, EventArgs e) {
            UpdateAuszulagernmenge();
        }

        private void UpdateAuszulagernmenge() {
            // Resets the unit to the total's unit before taking the value summed from the list.
            ucAuslagerungsmenge.WertEinheit = new WertEinheit(ucGesamtMenge.WertEinheit.AktEinheit);
            // The summed value replaces any manual entry, so for number-bound positions, where
            // entry is locked, the quantity comes only from the list.
            ucAuslagerungsmenge.WertEinheit = MengeBewegungController.UpdateAuszulagernMenge();
        }

        private void ucLager_AuswahlGeändert(object sender, EventArgs e)
        {
            // An empty selection falls back to the main position's location, so a location is
            // always present below.
            if(ucLager.Lagerplatz == null)
            {
                ucLager.Lagerplatz = ucAuftrag.Fertigungsauftrag.HauptPosition.Lagerplatz;
            }

            // Suppresses check handling while the list is rebuilt.
            lvMengeRueckgaengig_ItemChecked_Enabled = false;

            // A fresh empty quantity in the base item's production unit is given to ClearList, so
            // no quantity object of the dialog is handed over.
            WertEinheit zeigerAntiBug = new WertEinheit(ucAuftrag.Fertigungsauftrag.Technologie.BasisArtikel.PPSEinheit);

            MengeBewegungController.ClearList(zeigerAntiBug);
            // Rows are loaded only for the chosen location, and the list control's own Enabled
            // state is passed through unchanged.
            MengeBewegungController.LoadListView(ucLager.Lagerplatz.ID, MengeBewegungController.Enabled);

            // From here on, the limit checked in OnClosing is the list control's figure for this
            // location, not the position's total stored quantity set in the constructor.
            ucBereitsEingelagerteMenge.WertEinheit = MengeBewegungController.Entnommen;

            // When the list is enabled, the quantity starts at zero and is built from checked
            // rows; otherwise everything stored at this location is proposed.
            if (MengeBewegungController.Enabled) {
                MengeBewegungController.ShowAddedLviItems();
                ucAuslagerungsmenge.WertEinheit = new WertEinheit(ucAuftrag.Fertigungsauftrag.Technologie.BasisArtikel.PPSEinheit);
            }
            else {
                ucAuslagerungsmenge.WertEinheit = new WertEinheit(ucBereitsEingelagerteMenge.WertEinheit);
            }

            lvMengeRueckgaengig_ItemChecked_Enabled = true;
        }       

        protected override void OnClosing (System.ComponentModel.CancelEventArgs e) {
            base.OnClosing(e);

            // Checked only after the base class ran and did not cancel, and only for OK, so
            // cancelling the dialog is never blocked.
            if(DialogResult == DialogResult.OK && !e.Cancel && ucAuslagerungsmenge.WertEinheit > ucBereitsEingelagerteMenge.WertEinheit) {
                // Example: 8 stored at this location and 10 entered gives the message with "8.00"
                // under format "n2", and the dialog stays open for correction.
                MessageBox.Show(this, Sprachtools.Translate("Es können maximal {0} ausgelagert werden", ucBereitsEingelagerteMenge.WertEinheit.ToString(format)), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components only holds designer components; the child controls are disposed by the
            // base class together with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places the controls and wires ucLager's selection event to
        /// ucLager_AuswahlGeändert, which drives every list reload.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.MengeBewegungController = new MengeBewegungObjektMengenControl();
            this.groupBoxStreifen = new System.Windows.Forms.GroupBox();
            this.ucBereitsEingelagerteMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucGesamtMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucMehrMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucZusatzMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucSollMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucLager = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
            this.ucTechnologie = new PPS.Planung.Technologien.TechnologiePicker();
            this.ucAuslagerungsmenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.laEinlagerungsmenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucAuftrag = new FertigungsauftragPicker();
            this.laAuftrag = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buttonPanel.SuspendLayout();
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(671, 9);
            this.buAbbrechen.Size = new System.Drawing.Size(93, 27);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(570, 9);
            this.buOK.Size = new System.Drawing.Size(93, 27);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 378);
            this.buttonPanel.Size = new System.Drawing.Size(770, 46);
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox.Controls.Add(this.MengeBewegungController);
            this.groupBox.Controls.Add(this.groupBoxStreifen);
            this.groupBox.Controls.Add(this.ucBereitsEingelagerteMenge);
            this.groupBox.Controls.Add(this.label8);
            this.groupBox.Controls.Add(this.ucGesamtMenge);
            this.groupBox.Controls.Add(this.label6);
            this.groupBox.Controls.Add(this.label5);
            this.groupBox.Controls.Add(this.label4);
            this.groupBox.Controls.Add(this.label3);
            this.groupBox.Controls.Add(this.ucMehrMenge);
            this.groupBox.Controls.Add(this.ucZusatzMenge);
            this.groupBox.Controls.Add(this.ucSollMenge);
            this.groupBox.Controls.Add(this.label2);
            this.groupBox.Controls.Add(this.label1);
            this.groupBox.Controls.Add(this.ucLager);
            this.groupBox.Controls.Add(this.ucTechnologie);
            this.groupBox.Controls.Add(this.ucAuslagerungsmenge);
            this.groupBox.Controls.Add(this.laEinlagerungsmenge);
            this.groupBox.Controls.Add(this.ucAuftrag);
            this.groupBox.Controls.Add(this.laAuftrag);
            this.groupBox.Location = new System.Drawing.Point(2, 0);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(765, 381);
            this.groupBox.TabIndex = 1001;
            this.groupBox.TabStop = false;
            // 
            // MengeBewegungController
            // 
            this.MengeBewegungController.AktuelleEez = null;
            this.MengeBewegungController.Leez = null;
            this.MengeBewegungController.ListView_ItemChecked_Enable = true;
            this.MengeBewegungController.Location = new System.Drawing.Point(6, 157);
            this.MengeBewegungController.Name = "MengeBewegungController";
            this.MengeBewegungController.Size = new System.Drawing.Size(748, 224);
            this.MengeBewegungController.TabIndex = 41;
            this.MengeBewegungController.VerwendungModus = MengeRuckgaengigObjektModus.Mengerückgabe;
            // 
            // groupBoxStreifen
            // 
            this.groupBoxStreifen.BackColor = System.Drawing.Color.Black;
            this.groupBoxStreifen.Location = new System.Drawing.Point(421, 96);
            this.groupBoxStreifen.Name = "groupBoxStreifen";
            this.groupBoxStreifen.Size = new System.Drawing.Size(337, 2);
            this.groupBoxStreifen.TabIndex = 40;
            this.groupBoxStreifen.TabStop = false;
            // 
            // ucBereitsEingelagerteMenge
            // 
            this.ucBereitsEingelagerteMenge.ComboboxProtected = true;
            this.ucBereitsEingelagerteMenge.EinheitenListe = null;
            this.ucBereitsEingelagerteMenge.Location = new System.Drawing.Point(132, 97);
            this.ucBereitsEingelagerteMenge.Name = "ucBereitsEingelagerteMenge";
            this.ucBereitsEingelagerteMenge.Protected = true;
            this.ucBereitsEingelagerteMenge.Size = new System.Drawing.Size(271, 28);
            this.ucBereitsEingelagerteMenge.TabIndex = 39;
            this.ucBereitsEingelagerteMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucBereitsEingelagerteMenge.TextboxProtected = true;
            this.ucBereitsEingelagerteMenge.TextboxProtectedSperre = false;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(6, 97);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(127, 20);
            this.label8.TabIndex = 38;
            this.label8.Text = "bereits eingel. Menge";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucGesamtMenge
            // 
            this.ucGesamtMenge.ComboboxProtected = true;
            this.ucGesamtMenge.EinheitenListe = null;
            this.ucGesamtMenge.Location = new System.Drawing.Point(535, 103);
            this.ucGesamtMenge.Name = "ucGesamtMenge";
            this.ucGesamtMenge.Protected = true;
            this.ucGesamtMenge.Size = new System.Drawing.Size(224, 28);
            this.ucGesamtMenge.TabIndex = 37;
            this.ucGesamtMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucGesamtMenge.TextboxProtected = true;
            this.ucGesamtMenge.TextboxProtectedSperre = false;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(418, 103);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(93, 20);
            this.label6.TabIndex = 36;
            this.label6.Text = "Gesamtmenge";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(425, 70);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(84, 20);
            this.label5.TabIndex = 35;
            this.label5.Text = "Mehrmenge";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(425, 43);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(110, 20);
            this.label4.TabIndex = 34;
            this.label4.Text = "Zusatzmenge";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(425, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(110, 20);
            this.label3.TabIndex = 33;
            this.label3.Text = "Sollmenge";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucMehrMenge
            // 
            this.ucMehrMenge.ComboboxProtected = true;
            this.ucMehrMenge.EinheitenListe = null;
            this.ucMehrMenge.Location = new System.Drawing.Point(535, 70);
            this.ucMehrMenge.Name = "ucMehrMenge";
            this.ucMehrMenge.Protected = true;
            this.ucMehrMenge.Size = new System.Drawing.Size(224, 28);
            this.ucMehrMenge.TabIndex = 32;
            this.ucMehrMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMehrMenge.TextboxProtected = true;
            this.ucMehrMenge.TextboxProtectedSperre = false;
            // 
            // ucZusatzMenge
            // 
            this.ucZusatzMenge.ComboboxProtected = true;
            this.ucZusatzMenge.EinheitenListe = null;
            this.ucZusatzMenge.Location = new System.Drawing.Point(535, 43);
            this.ucZusatzMenge.Name = "ucZusatzMenge";
            this.ucZusatzMenge.Protected = true;
            this.ucZusatzMenge.Size = new System.Drawing.Size(224, 28);
            this.ucZusatzMenge.TabIndex = 31;
            this.ucZusatzMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucZusatzMenge.TextboxProtected = true;
            this.ucZusatzMenge.TextboxProtectedSperre = false;
            // 
            // ucSollMenge
            // 
            this.ucSollMenge.ComboboxProtected = true;
            this.ucSollMenge.EinheitenListe = null;
            this.ucSollMenge.Location = new System.Drawing.Point(535, 16);
            this.ucSollMenge.Name = "ucSollMenge";
            this.ucSollMenge.Protected = true;
            this.ucSollMenge.Size = new System.Drawing.Size(224, 28);
            this.ucSollMenge.TabIndex = 30;
            this.ucSollMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucSollMenge.TextboxProtected = true;
            this.ucSollMenge.TextboxProtectedSperre = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 70);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 20);
            this.label2.TabIndex = 29;
            this.label2.Text = "Lager";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(125, 20);
            this.label1.TabIndex = 28;
            this.label1.Text = "Produktionsartikel";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucLager
            // 
            this.ucLager.LagerAuswahlAusInventur = false;
            this.ucLager.Location = new System.Drawing.Point(132, 70);
            this.ucLager.Name = "ucLager";
            this.ucLager.Size = new System.Drawing.Size(271, 21);
            this.ucLager.TabIndex = 27;
            this.ucLager.AuswahlGeändert += new System.EventHandler(this.ucLager_AuswahlGeändert);
            // 
            // ucTechnologie
            // 
            this.ucTechnologie.Location = new System.Drawing.Point(132, 43);
            this.ucTechnologie.Name = "ucTechnologie";
            this.ucTechnologie.Protected = true;
            this.ucTechnologie.Size = new System.Drawing.Size(271, 21);
            this.ucTechnologie.TabIndex = 26;
            this.ucTechnologie.TabStop = false;
            // 
            // ucAuslagerungsmenge
            // 
            this.ucAuslagerungsmenge.ComboboxProtected = false;
            this.ucAuslagerungsmenge.EinheitenListe = null;
            this.ucAuslagerungsmenge.Location = new System.Drawing.Point(132, 123);
            this.ucAuslagerungsmenge.Name = "ucAuslagerungsmenge";
            this.ucAuslagerungsmenge.Protected = false;
            this.ucAuslagerungsmenge.Size = new System.Drawing.Size(271, 28);
            this.ucAuslagerungsmenge.TabIndex = 24;
            this.ucAuslagerungsmenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucAuslagerungsmenge.TextboxProtected = false;
            this.ucAuslagerungsmenge.TextboxProtectedSperre = false;
            // 
            // laEinlagerungsmenge
            // 
            this.laEinlagerungsmenge.Location = new System.Drawing.Point(6, 123);
            this.laEinlagerungsmenge.Name = "laEinlagerungsmenge";
            this.laEinlagerungsmenge.Size = new System.Drawing.Size(127, 20);
            this.laEinlagerungsmenge.TabIndex = 25;
            this.laEinlagerungsmenge.Text = "auszulagern";
            this.laEinlagerungsmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucAuftrag
            // 
            this.ucAuftrag.Fertigungsauftrag = null;
            this.ucAuftrag.Location = new System.Drawing.Point(132, 16);
            this.ucAuftrag.Name = "ucAuftrag";
            this.ucAuftrag.Protected = true;
            this.ucAuftrag.Size = new System.Drawing.Size(271, 21);
            this.ucAuftrag.TabIndex = 23;
            this.ucAuftrag.TabStop = false;
            // 
            // laAuftrag
            // 
            this.laAuftrag.Location = new System.Drawing.Point(6, 15);
            this.laAuftrag.Name = "laAuftrag";
            this.laAuftrag.Size = new System.Drawing.Size(121, 20);
            this.laAuftrag.TabIndex = 22;
            this.laAuftrag.Text = "Fertigungsauftrag";
            this.laAuftrag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EinlagernRueckgaengigDialogv2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(770, 424);
            this.Controls.Add(this.groupBox);
            this.Name = "EinlagernRueckgaengigDialogv2";
            this.Text = "Einlagerung rückgängig";
            this.Controls.SetChildIndex(this.groupBox, 0);
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.buttonPanel.ResumeLayout(false);
            this.groupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
