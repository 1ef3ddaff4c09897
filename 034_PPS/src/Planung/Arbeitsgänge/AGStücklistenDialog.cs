/*
 * Lets the user pick a bill of materials for a work step and collects its variable and fixed
 * quantities, the quantity reference, an optional flag and the sub-list choice. The caller reads
 * these through the properties after the dialog closes. The constructor takes the step's output
 * quantity, builds the controls and seeds the quantity inputs, and only then clears isLoading, so
 * the change handlers do nothing until setup is done. Picking a list unlocks the inputs and fills
 * the read-only text boxes, while changing the variable quantity or the reference recomputes a
 * per-step preview. Closing with OK or Next is refused while no list is selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CallaTia;

using DatabaseLibrary;
using WaWi.Stückliste;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Arbeitsgänge
{
    /// <summary>
    /// Dialog that assigns a bill of materials to a work step with variable and fixed quantities, a
    /// quantity reference, an optional flag and the choice to include sub-lists.
    /// </summary>
    public class AGStücklistenDialog : ZephirBaseDialog
    {

        /// <summary>
        /// Guards every event handler. It is cleared only at the end of the constructor, and only
        /// when a current user exists.
        /// </summary>
        private bool isLoading = true;
        /// <summary>
        /// The step's output quantity, used to scale the variable quantity in the preview. It stays
        /// 1 when there is no step or quantity, and the constructor never leaves it at 0.
        /// </summary>
        private decimal ausbringmengeAG = 1;


        #region Control

        private System.ComponentModel.IContainer components;

        #endregion Control

        #region Designer

        /// <summary>
        /// The step may be null. isFertigungsauftrag only decides whether the optional-material box
        /// can be hidden.
        /// </summary>
        public AGStücklistenDialog(Arbeitsgang arbeitsgang, bool isFertigungsauftrag)
        {
            if (arbeitsgang != null && arbeitsgang.Bearbeitungsmenge != null)
            {
                this.ausbringmengeAG = arbeitsgang.Bearbeitungsmenge.Wert;
            }
            // A zero output quantity would make the per-step figure always zero, so it falls back
            // to 1, as when no step or quantity is given.
            if (this.ausbringmengeAG == 0)
            {
                this.ausbringmengeAG = 1;
            }
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();
            // On a production order without the licence for optional materials the box is hidden
            // and disabled; IstOptional then always returns false, even if it was checked.
            if (isFertigungsauftrag && !CallaTia.Lizenzen.CheckExtendedFeature(ExtendedFeatures.Fertigungsplanung_OptionaleMaterialien))
            {
                this.cbOptional.Enabled = false;
                this.cbOptional.Visible = false;
            }
            if (User.Current != null)
            {
                // All three inputs start in the unit that the quantity properties later convert
                // back to. The variable quantity starts at 1 and the fixed one at 0, and the
                // preview's 0 is replaced by the recomputation below.
                Einheit einheitByID = EinheitenTabelle.GetEinheitByID(32);
                this.ucMengeV.WertEinheit = new WertEinheit(1.0m, einheitByID);
                this.ucMengeF.WertEinheit = new WertEinheit(0.0m, einheitByID);
                this.ucMengeVproAG.WertEinheit = new WertEinheit(0.0m, einheitByID);
                // Loading ends only here, after the default quantities are set, so their change
                // events cannot recompute the preview early. Without a current user the flag stays
                // set and all handlers return at once.
                this.isLoading = false;
                // Runs once by hand so the per-step preview and its labels match the defaults
                // before the dialog is shown.
                this.ucMengeV_ContentChanged(null, null);
            }
        }

        /// <summary> 
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Vom Komponenten-Designer generierter Code

        private System.Windows.Forms.GroupBox gbCollapseGroupBox;
        private ZephirLabel zephirLabel8;
        private ZephirLabel labelProAusbringmenge;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucMengeVproAG;
        private ZephirLabel zephirLabel1;
        private ZephirTextBox tbBezeichnung2;
        private ZephirRadioButton cbBezugAufDurchführungen;
        private ZephirLabel label2;
        private ZephirCheckBox cbOptional;
        private ZephirLabel label3;
        private ZephirLabel label4;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucMengeV;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucMengeF;
        private ZephirLabel label1;
        private System.Windows.Forms.Button buNächster;
        private System.Windows.Forms.Button buAbbrechen;
        private ZephirRadioButton cbBezugAufAusbringgröße;
        private System.Windows.Forms.Button buOK;
        private ZephirLabel zephirLabel9;
        private ZephirTextBox tbBezeichnung1;
        private WaWi.Stückliste.StücklistenPicker ucStückliste;
        private ZephirCheckBox cbUnterstücklisten;

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbCollapseGroupBox = new System.Windows.Forms.GroupBox();
            this.cbUnterstücklisten = new ZephirCheckBox();
            this.ucStückliste = new StücklistenPicker();
            this.buOK = new System.Windows.Forms.Button();
            this.zephirLabel9 = new ZephirLabel();
            this.tbBezeichnung1 = new ZephirTextBox();
            this.zephirLabel8 = new ZephirLabel();
            this.labelProAusbringmenge = new ZephirLabel();
            this.ucMengeVproAG = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.zephirLabel1 = new ZephirLabel();
            this.tbBezeichnung2 = new ZephirTextBox();
            this.cbBezugAufDurchführungen = new ZephirRadioButton();
            this.label2 = new ZephirLabel();
            this.cbOptional = new ZephirCheckBox();
            this.label3 = new ZephirLabel();
            this.label4 = new ZephirLabel();
            this.ucMengeV = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucMengeF = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.label1 = new ZephirLabel();
            this.buNächster = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.cbBezugAufAusbringgröße = new ZephirRadioButton();
            this.gbCollapseGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbCollapseGroupBox
            // 
            this.gbCollapseGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbCollapseGroupBox.Controls.Add(this.cbUnterstücklisten);
            this.gbCollapseGroupBox.Controls.Add(this.ucStückliste);
            this.gbCollapseGroupBox.Controls.Add(this.buOK);
            this.gbCollapseGroupBox.Controls.Add(this.zephirLabel9);
            this.gbCollapseGroupBox.Controls.Add(this.tbBezeichnung1);
            this.gbCollapseGroupBox.Controls.Add(this.zephirLabel8);
            this.gbCollapseGroupBox.Controls.Add(this.labelProAusbringmenge);
            this.gbCollapseGroupBox.Controls.Add(this.ucMengeVproAG);
            this.gbCollapseGroupBox.Controls.Add(this.zephirLabel1);
            this.gbCollapseGroupBox.Controls.Add(this.tbBezeichnung2);
            this.gbCollapseGroupBox.Controls.Add(this.cbBezugAufDurchführungen);
            this.gbCollapseGroupBox.Controls.Add(this.label2);
            this.gbCollapseGroupBox.Controls.Add(this.cbOptional);
            this.gbCollapseGroupBox.Controls.Add(this.label3);
            this.gbCollapseGroupBox.Controls.Add(this.label4);
            this.gbCollapseGroupBox.Controls.Add(this.ucMengeV);
            this.gbCollapseGroupBox.Controls.Add(this.ucMengeF);
            this.gbCollapseGroupBox.Controls.Add(this.label1);
            this.gbCollapseGroupBox.Controls.Add(this.buNächster);
            this.gbCollapseGroupBox.Controls.Add(this.buAbbrechen);
            this.gbCollapseGroupBox.Controls.Add(this.cbBezugAufAusbringgröße);
            this.gbCollapseGroupBox.Location = new System.Drawing.Point(2, 0);
            this.gbCollapseGroupBox.Name = "gbCollapseGroupBox";
            this.gbCollapseGroupBox.Size = new System.Drawing.Size(594, 189);
            this.gbCollapseGroupBox.TabIndex = 18;
            this.gbCollapseGroupBox.TabStop = false;
            // 
            // cbUnterstücklisten
            // 
            this.cbUnterstücklisten.AutoSize = true;
            this.cbUnterstücklisten.Checked = true;
            this.cbUnterstücklisten.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbUnterstücklisten.Location = new System.Drawing.Point(327, 101);
            this.cbUnterstücklisten.Name = "cbUnterstücklisten";
            this.cbUnterstücklisten.Size = new System.Drawing.Size(115, 19);
            this.cbUnterstücklisten.TabIndex = 8;
            this.cbUnterstücklisten.TabStop = false;
            this.cbUnterstücklisten.Text = "Unterstücklisten";
            // 
            // ucStückliste
            // 
            this.ucStückliste.BezeichnungVisible = false;
            this.ucStückliste.Location = new System.Drawing.Point(104, 16);
            this.ucStückliste.Name = "ucStückliste";
            this.ucStückliste.Size = new System.Drawing.Size(104, 21);
            this.ucStückliste.StklstValidieren = true;
            this.ucStückliste.Stückliste = null;
            this.ucStückliste.TabIndex = 0;
            this.ucStückliste.AuswahlGeändert += new System.EventHandler(this.ucStückliste_AuswahlGeändert);
            // 
            // buOK
            // 
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Enabled = false;
            this.buOK.Location = new System.Drawing.Point(402, 156);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(88, 24);
            this.buOK.TabIndex = 21;
            this.buOK.Text = "OK";
            // 
            // zephirLabel9
            // 
            this.zephirLabel9.AutoSize = true;
            this.zephirLabel9.Location = new System.Drawing.Point(224, 17);
            this.zephirLabel9.Name = "zephirLabel9";
            this.zephirLabel9.Size = new System.Drawing.Size(78, 15);
            this.zephirLabel9.TabIndex = 46;
            this.zephirLabel9.Text = "Bezeichnung";
            this.zephirLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBezeichnung1
            // 
            this.tbBezeichnung1.BackColor = System.Drawing.Color.Beige;
            this.tbBezeichnung1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBezeichnung1.Location = new System.Drawing.Point(308, 16);
            this.tbBezeichnung1.Name = "tbBezeichnung1";
            this.tbBezeichnung1.Protected = true;
            this.tbBezeichnung1.ProtectedSperre = true;
            this.tbBezeichnung1.ReadOnly = true;
            this.tbBezeichnung1.Size = new System.Drawing.Size(276, 21);
            this.tbBezeichnung1.TabIndex = 1;
            this.tbBezeichnung1.TabStop = false;
            // 
            // zephirLabel8
            // 
            this.zephirLabel8.AutoSize = true;
            this.zephirLabel8.Location = new System.Drawing.Point(8, 126);
            this.zephirLabel8.Name = "zephirLabel8";
            this.zephirLabel8.Size = new System.Drawing.Size(81, 15);
            this.zephirLabel8.TabIndex = 44;
            this.zephirLabel8.Text = "Bezug Menge";
            this.zephirLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelProAusbringmenge
            // 
            this.labelProAusbringmenge.AutoSize = true;
            this.labelProAusbringmenge.Location = new System.Drawing.Point(469, 73);
            this.labelProAusbringmenge.Name = "labelProAusbringmenge";
            this.labelProAusbringmenge.Size = new System.Drawing.Size(115, 15);
            this.labelProAusbringmenge.TabIndex = 38;
            this.labelProAusbringmenge.Text = "pro Ausbringmenge";
            this.labelProAusbringmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucMengeVproAG
            // 
            this.ucMengeVproAG.ComboboxProtected = true;
            this.ucMengeVproAG.EinheitenListe = null;
            this.ucMengeVproAG.Location = new System.Drawing.Point(308, 71);
            this.ucMengeVproAG.Name = "ucMengeVproAG";
            this.ucMengeVproAG.Protected = true;
            this.ucMengeVproAG.Size = new System.Drawing.Size(152, 24);
            this.ucMengeVproAG.TabIndex = 37;
            this.ucMengeVproAG.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMengeVproAG.TextboxProtected = true;
            this.ucMengeVproAG.TextboxProtectedSperre = false;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.AutoSize = true;
            this.zephirLabel1.Location = new System.Drawing.Point(224, 41);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(71, 15);
            this.zephirLabel1.TabIndex = 35;
            this.zephirLabel1.Text = "Bemerkung";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBezeichnung2
            // 
            this.tbBezeichnung2.BackColor = System.Drawing.Color.Beige;
            this.tbBezeichnung2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBezeichnung2.Location = new System.Drawing.Point(308, 40);
            this.tbBezeichnung2.Name = "tbBezeichnung2";
            this.tbBezeichnung2.Protected = true;
            this.tbBezeichnung2.ProtectedSperre = true;
            this.tbBezeichnung2.ReadOnly = true;
            this.tbBezeichnung2.Size = new System.Drawing.Size(276, 21);
            this.tbBezeichnung2.TabIndex = 2;
            this.tbBezeichnung2.TabStop = false;
            // 
            // cbBezugAufDurchführungen
            // 
            this.cbBezugAufDurchführungen.AutoSize = true;
            this.cbBezugAufDurchführungen.Location = new System.Drawing.Point(328, 126);
            this.cbBezugAufDurchführungen.Name = "cbBezugAufDurchführungen";
            this.cbBezugAufDurchführungen.Protected = true;
            this.cbBezugAufDurchführungen.Size = new System.Drawing.Size(220, 19);
            this.cbBezugAufDurchführungen.TabIndex = 10;
            this.cbBezugAufDurchführungen.Text = "Durchführungen des Arbeitsganges";
            this.cbBezugAufDurchführungen.CheckedChanged += new System.EventHandler(this.cbBezugAufDurchführungen_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(279, 73);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(14, 15);
            this.label2.TabIndex = 16;
            this.label2.Text = "=";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbOptional
            // 
            this.cbOptional.AutoSize = true;
            this.cbOptional.Location = new System.Drawing.Point(104, 156);
            this.cbOptional.Name = "cbOptional";
            this.cbOptional.Protected = true;
            this.cbOptional.Size = new System.Drawing.Size(132, 19);
            this.cbOptional.TabIndex = 11;
            this.cbOptional.TabStop = false;
            this.cbOptional.Text = "Optionales Material";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 98);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(69, 15);
            this.label3.TabIndex = 13;
            this.label3.Text = "Fixe Menge";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 73);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(91, 15);
            this.label4.TabIndex = 12;
            this.label4.Text = "Variable Menge";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucMengeV
            // 
            this.ucMengeV.ComboboxProtected = true;
            this.ucMengeV.EinheitenListe = null;
            this.ucMengeV.Location = new System.Drawing.Point(104, 71);
            this.ucMengeV.Name = "ucMengeV";
            this.ucMengeV.Protected = true;
            this.ucMengeV.Size = new System.Drawing.Size(152, 24);
            this.ucMengeV.TabIndex = 4;
            this.ucMengeV.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMengeV.TextboxProtected = true;
            this.ucMengeV.TextboxProtectedSperre = false;
            this.ucMengeV.ContentChanged += new System.EventHandler(this.ucMengeV_ContentChanged);
            // 
            // ucMengeF
            // 
            this.ucMengeF.ComboboxProtected = true;
            this.ucMengeF.EinheitenListe = null;
            this.ucMengeF.Location = new System.Drawing.Point(104, 96);
            this.ucMengeF.Name = "ucMengeF";
            this.ucMengeF.Protected = true;
            this.ucMengeF.Size = new System.Drawing.Size(152, 24);
            this.ucMengeF.TabIndex = 6;
            this.ucMengeF.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMengeF.TextboxProtected = true;
            this.ucMengeF.TextboxProtectedSperre = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 24);
            this.label1.TabIndex = 6;
            this.label1.Text = "Stückliste";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buNächster
            // 
            this.buNächster.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.buNächster.Enabled = false;
            this.buNächster.Location = new System.Drawing.Point(308, 156);
            this.buNächster.Name = "buNächster";
            this.buNächster.Size = new System.Drawing.Size(88, 24);
            this.buNächster.TabIndex = 20;
            this.buNächster.Text = "Weiter";
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.CausesValidation = false;
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(496, 156);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(88, 24);
            this.buAbbrechen.TabIndex = 22;
            this.buAbbrechen.Text = "Abbrechen";
            // 
            // cbBezugAufAusbringgröße
            // 
            this.cbBezugAufAusbringgröße.AutoSize = true;
            this.cbBezugAufAusbringgröße.Checked = true;
            this.cbBezugAufAusbringgröße.Location = new System.Drawing.Point(104, 126);
            this.cbBezugAufAusbringgröße.Name = "cbBezugAufAusbringgröße";
            this.cbBezugAufAusbringgröße.Protected = true;
            this.cbBezugAufAusbringgröße.Size = new System.Drawing.Size(217, 19);
            this.cbBezugAufAusbringgröße.TabIndex = 9;
            this.cbBezugAufAusbringgröße.TabStop = true;
            this.cbBezugAufAusbringgröße.Text = "Ausbringeinheit des Arbeitsganges";
            this.cbBezugAufAusbringgröße.CheckedChanged += new System.EventHandler(this.cbBezugAufAusbringgröße_CheckedChanged);
            // 
            // AGStücklistenDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(598, 194);
            this.Controls.Add(this.gbCollapseGroupBox);
            this.Name = "AGStücklistenDialog";
            this.Text = "Stückliste hinzufügen";
            this.gbCollapseGroupBox.ResumeLayout(false);
            this.gbCollapseGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        private void ucStückliste_AuswahlGeändert(object sender, EventArgs e)
        {
            // Ignores selection events raised while InitializeComponent still builds the controls.
            if (isLoading) return;

            // Without a bill of materials the quantity, reference and optional inputs are locked
            // and OK/Next disabled, so nothing can be confirmed without a list.
            bool locked = this.ucStückliste.Stückliste == null;

            // The preview input and the sub-list box are not in this list. The preview stays
            // protected from the designer settings, and the sub-list box stays editable with or
            // without a list.
            this.ucMengeV.Protected = locked;
            this.ucMengeF.Protected = locked;
            this.cbBezugAufAusbringgröße.Protected = locked;
            this.cbBezugAufDurchführungen.Protected = locked;
            this.cbOptional.Protected = locked;
            this.buNächster.Enabled = !locked;
            this.buOK.Enabled = !locked;


            // Clearing the texts on deselection keeps the description and remark of a previously
            // chosen list from lingering.
            if (locked)
            {
                this.tbBezeichnung1.Text = string.Empty;
                this.tbBezeichnung2.Text = string.Empty;
            }
            else
            {
                this.tbBezeichnung1.Text = this.ucStückliste.Stückliste.SL_Bezeichnung;
                this.tbBezeichnung2.Text = this.ucStückliste.Stückliste.SL_Bemerkung;
            }
        }

        /// <summary>
        /// Both radio buttons recompute the preview, since switching the reference changes whether
        /// the output quantity is applied.
        /// </summary>
        private void cbBezugAufAusbringgröße_CheckedChanged(object sender, System.EventArgs e)
        {
            ucMengeV_ContentChanged(sender, e);
        }

        /// <summary>
        /// Runs the same recomputation. Switching the reference fires both radio handlers, so the
        /// preview is computed twice, and each run reads both buttons directly rather than the
        /// sender.
        /// </summary>
        private void cbBezugAufDurchführungen_CheckedChanged(object sender, System.EventArgs e)
        {
            ucMengeV_ContentChanged(sender, e);
        }
        /// <summary>
        /// Rebuilds the read-only per-step preview from the variable quantity. The constructor
        /// calls it with null sender and args, so it relies only on control state. The fixed
        /// quantity has no handler and never enters the preview.
        /// </summary>
        private void ucMengeV_ContentChanged(object sender, System.EventArgs e)
        {
            if (isLoading) return;

            // The per-output preview and its labels are only enabled when quantities refer to the
            // step's output unit.
            this.labelProAusbringmenge.Enabled = this.cbBezugAufAusbringgröße.Checked;
            this.label2.Enabled = this.cbBezugAufAusbringgröße.Checked;
            this.ucMengeVproAG.Enabled = this.cbBezugAufAusbringgröße.Checked;


            // With the reference to runs, the quantity is already per run, so the figure is copied
            // unscaled.
            if (this.cbBezugAufDurchführungen.Checked)
            {
                this.ucMengeVproAG.WertEinheit = this.ucMengeV.WertEinheit;
            }
            else
            {
                // With the output-unit reference the per-step figure is the variable quantity
                // times the step's output quantity, e.g. 2.5 per unit with an output of 40 shows
                // 100.
                this.ucMengeVproAG.WertEinheit = this.ucMengeV.WertEinheit * this.ausbringmengeAG;
            }
        }
        #endregion

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // The base runs first, so other Closing subscribers see the event before this check.
            // This code can only set Cancel, never clear it, and a Cancel result always passes
            // through.
            base.OnClosing(e);

            // OK and Next both need a selected bill of materials; closing with either is cancelled
            // while none is chosen, whatever the button states are.
            if (this.DialogResult == DialogResult.OK || this.DialogResult == DialogResult.Yes)
            {
                if (this.ucStückliste.Stückliste == null)
                {
                    e.Cancel = true;
                    return;
                }
            }
        }
        #endregion Designer

        #region Properties


        /// <summary>
        /// Returns the picker's current selection, which closing with Cancel does not clear.
        /// Callers should therefore read it together with the dialog result.
        /// </summary>
        public WaWi.Stückliste.Stückliste Stückliste
        {
            get
            {
                return this.ucStückliste.Stückliste;
            }
        }
        public decimal MengeVarPPSundVKE
        {
            get
            {

                // Quantities are always returned converted to the unit with ID 32, the same unit
                // the constructor gives the inputs, whatever unit the user picked.
                return this.ucMengeV.WertEinheit.Convert(EinheitenTabelle.GetEinheitByID(32)).Wert;
            }
        }
        /// <summary>
        /// Converted the same way as the variable quantity. Unlike that quantity, it is returned as
        /// entered, with no scaling by the output quantity.
        /// </summary>
        public decimal MengeFixPPSundVKE
        {
            get
            {
                return this.ucMengeF.WertEinheit.Convert(EinheitenTabelle.GetEinheitByID(32)).Wert;
            }
        }
        #endregion

        /// <summary>
        /// The buttons are mutually exclusive radio buttons, and the output-unit reference starts
        /// checked. Anything other than the runs reference maps to the output-unit reference.
        /// </summary>
        public  Enumerations.MatBgBezug Bezug
        {
            get
            {
                return this.cbBezugAufDurchführungen.Checked ? PPS.Enumerations.MatBgBezug.BezugAufDurchführungen : PPS.Enumerations.MatBgBezug.BezugAufAusbringgröße;
            }
        }

        /// <summary>
        /// Only Enabled, which the constructor clears, gates the result. The Protected flag that
        /// the list selection toggles does not affect it.
        /// </summary>
        public bool IstOptional
        {
            get
            {
                return this.cbOptional.Checked && this.cbOptional.Enabled;
            }
        }

        /// <summary>
        /// Starts checked from the designer settings, and no code here changes it, so the user's
        /// last choice is returned.
        /// </summary>
        public bool Unterstücklisten
        {
            get { return this.cbUnterstücklisten.Checked; }
        }

        /// <summary>
        /// Ausbringmenge des Arbeitsganges, auf den die Stückliste speziell aufgebaut wurde
        /// </summary>
        public decimal AusbringmengeAG
        {
            // Returns the value after the fallback, so callers get 1 rather than 0 when the step
            // had no usable quantity.
            get
            {
                return this.ausbringmengeAG;
            }
        }
    }
}
