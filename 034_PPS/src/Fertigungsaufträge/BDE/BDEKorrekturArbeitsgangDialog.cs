/*
 * Shows a read-only table of one work step's quantities and times, with rows for good, Ist, Mehr,
 * scrap and rework quantities, then setup, worker and machine times, and columns for before
 * correction, current and difference. The constructor that takes a CachedFAP fills the before and
 * current columns first. It then builds each difference by reading those two controls back and
 * subtracting, so the difference step has to stay last. InitializeComponent lays out one group box
 * of labels and locked value controls. ProcessCmdKey closes the dialog on the mapped close keys.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Fertigungsaufträge.BDE
{
    /// <summary>
    /// Shows before, current and difference values of quantities and times for a work step after a
    /// shop-floor data correction.
    /// </summary>
    public class BDEKorrekturArbeitsgangDialog : ZephirDialog
    {
        /// <summary>
        /// Dispose only disposes this container when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The only control added to the form itself; every label and value control sits inside it.
        /// </summary>
        private GroupBox gbPanel;
        /// <summary>
        /// Value controls are named by row prefix plus column suffix: Vor is the before column at x
        /// 126, Nach the current column at x 308, Diff the difference column at x 490, so
        /// ucNachNach is the current rework value.
        /// </summary>
        private EinheitenControl ucNachNach;
        private EinheitenControl ucMehrNach;
        private EinheitenControl ucIstNach;
        private EinheitenControl ucGutNach;
        private EinheitenControl ucNachVor;
        private EinheitenControl ucMehrVor;
        private EinheitenControl ucIstVor;
        private EinheitenControl ucGutVor;
        /// <summary>
        /// laVor, laNach and laDifferenz are the column headers at y 16; the other labels name the
        /// rows.
        /// </summary>
        private ZephirLabel laDifferenz;
        private ZephirLabel laNach;
        private ZephirLabel laVor;
        private ZephirLabel laNacharbeit;
        private ZephirLabel laMehrmenge;
        private ZephirLabel laIstmenge;
        private ZephirLabel laGutmenge;
        private EinheitenControl ucNachDiff;
        private EinheitenControl ucMehrDiff;
        private EinheitenControl ucIstDiff;
        private ZephirLabel laLohnzeitArbeiter;
        private EinheitenControl ucMaschineDiff;
        private EinheitenControl ucMaschineNach;
        private EinheitenControl ucMaschineVor;
        private ZephirLabel laRüstzeit;
        private EinheitenControl ucRüstDiff;
        private EinheitenControl ucRüstNach;
        private EinheitenControl ucRüstVor;
        private ZephirLabel laAusschuss;
        private EinheitenControl ucAusschussDiff;
        private EinheitenControl ucAusschussNach;
        private EinheitenControl ucAusschussVor;
        private ZephirLabel laLohnzeitMaschine;
        private EinheitenControl ucArbeiterDiff;
        private EinheitenControl ucArbeiterNach;
        private EinheitenControl ucArbeiterVor;
        private EinheitenControl ucGutDiff;

        /// <summary>
        /// Builds the controls only, so no values or decimal limits are set and the OK button stays
        /// visible.
        /// </summary>
        public BDEKorrekturArbeitsgangDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Read-only view of one corrected work step; only a single close button is left, so the
        /// dialog has no result to confirm.
        /// </summary>
        internal BDEKorrekturArbeitsgangDialog(CachedFAP arbeitsgang, int nks)
        {
            // Must run first because it creates the buttons' sibling controls and every value
            // control used below; touching them earlier would hit null fields.
            this.InitializeComponent();

            // OK is hidden and the cancel button relabelled, so closing is the only action and no
            // changes are returned.
            this.OkButton.Visible = false;
            this.AbbrechenButton.Text = "OK";

            // With a null work step all value fields stay empty and only the layout is shown.
            if (arbeitsgang != null)
            {
                //Nachkommastellen
                this.ucAusschussVor.MaxNachkommaStellen = nks;
                // All 24 value controls, including the difference column, get the same decimal
                // limit, so a new row needs its three controls added here.
                this.ucAusschussNach.MaxNachkommaStellen = nks;
                this.ucNachVor.MaxNachkommaStellen = nks;
                this.ucNachNach.MaxNachkommaStellen = nks;
                this.ucRüstVor.MaxNachkommaStellen = nks;
                this.ucRüstNach.MaxNachkommaStellen = nks;
                this.ucArbeiterVor.MaxNachkommaStellen = nks;
                this.ucArbeiterNach.MaxNachkommaStellen = nks;
                this.ucMaschineVor.MaxNachkommaStellen = nks;
                this.ucMaschineNach.MaxNachkommaStellen = nks;
                this.ucGutDiff.MaxNachkommaStellen = nks;
                this.ucIstDiff.MaxNachkommaStellen = nks;
                this.ucMehrDiff.MaxNachkommaStellen = nks;
                this.ucAusschussDiff.MaxNachkommaStellen = nks;
                this.ucNachDiff.MaxNachkommaStellen = nks;
                this.ucRüstDiff.MaxNachkommaStellen = nks;
                this.ucArbeiterDiff.MaxNachkommaStellen = nks;
                this.ucMaschineDiff.MaxNachkommaStellen = nks;
                this.ucGutVor.MaxNachkommaStellen = nks;
                this.ucGutNach.MaxNachkommaStellen = nks;
                this.ucIstVor.MaxNachkommaStellen = nks;
                this.ucIstNach.MaxNachkommaStellen = nks;
                this.ucMehrVor.MaxNachkommaStellen = nks;
                this.ucMehrNach.MaxNachkommaStellen = nks;

                //Mengen
                this.ucGutVor.WertEinheit = arbeitsgang.IstUndMehrMengeAlt;
                // The current good quantity is the combined Ist and Mehr figure, matching the
                // combined old value shown in the before column.
                this.ucGutNach.WertEinheit = arbeitsgang.IstUndMehrMenge;

                // Fremdfertigung steps show the separately stored old and current Ist and Mehr
                // quantities instead of splitting the combined figure.
                if (arbeitsgang.IstFremdfertigung)
                {
                    this.ucIstVor.WertEinheit = arbeitsgang.ReineIstmengeAlt;
                    this.ucIstNach.WertEinheit = arbeitsgang.IstMenge;
                    this.ucMehrVor.WertEinheit = arbeitsgang.ReineMehrmengeAlt;
                    this.ucMehrNach.WertEinheit = arbeitsgang.Mehrarbeit;
                }
                else
                {
                    // For in-house steps the stored Ist and Mehr figures are not used; the
                    // combined quantity is split at SollMenge: Ist is capped at SollMenge and only
                    // the excess counts as Mehr. Example: Soll 100, combined 120 gives Ist 100 and
                    // Mehr 20; combined 80 gives Ist 80 and Mehr 0.
                    this.ucIstVor.WertEinheit = arbeitsgang.IstUndMehrMengeAlt < arbeitsgang.SollMenge ? arbeitsgang.IstUndMehrMengeAlt : arbeitsgang.SollMenge;
                    // The comparison and the cap use WertEinheit's own operators, so the split
                    // follows whatever unit handling those operators apply.
                    this.ucIstNach.WertEinheit = arbeitsgang.IstUndMehrMenge < arbeitsgang.SollMenge ? arbeitsgang.IstUndMehrMenge : arbeitsgang.SollMenge;
                    // Below SollMenge the extra quantity is zero, built in the unit of SollMenge
                    // so it can be subtracted from the current value in the difference column.
                    this.ucMehrVor.WertEinheit = arbeitsgang.IstUndMehrMengeAlt < arbeitsgang.SollMenge ? new WertEinheit(0, arbeitsgang.SollMenge.AktEinheit) : arbeitsgang.IstUndMehrMengeAlt - arbeitsgang.SollMenge;
                    this.ucMehrNach.WertEinheit = arbeitsgang.IstUndMehrMenge < arbeitsgang.SollMenge ? new WertEinheit(0, arbeitsgang.SollMenge.AktEinheit) : arbeitsgang.IstUndMehrMenge - arbeitsgang.SollMenge;
                }

                // The before values for scrap and the three times come from the order position,
                // while the current values come from the work step itself.
                this.ucAusschussVor.WertEinheit = arbeitsgang.FertigungsauftragPosition.Ausschuss;
                this.ucAusschussNach.WertEinheit = arbeitsgang.Ausschuss;

                // Rework differs from scrap and the times: its before value comes from the work
                // step's own NacharbeitAlt, not from the order position.
                this.ucNachVor.WertEinheit = arbeitsgang.NacharbeitAlt;
                this.ucNachNach.WertEinheit = arbeitsgang.Nacharbeit;

                //Zeiten
                this.ucRüstVor.WertEinheit = arbeitsgang.FertigungsauftragPosition.RüstzeitIst;
                // Setup time, worker time and machine time each pair the order position's value as
                // before with the work step's value as current.
                this.ucRüstNach.WertEinheit = arbeitsgang.RüstzeitIst;

                this.ucArbeiterVor.WertEinheit = arbeitsgang.FertigungsauftragPosition.IstZeit;
                this.ucArbeiterNach.WertEinheit = arbeitsgang.IstZeit;

                this.ucMaschineVor.WertEinheit = arbeitsgang.FertigungsauftragPosition.IstZeitMaschine;
                this.ucMaschineNach.WertEinheit = arbeitsgang.IstZeitMaschine;


                //Mengen
                this.ucGutDiff.WertEinheit = this.ucGutNach.WertEinheit - this.ucGutVor.WertEinheit;
                // Differences are current minus before, read from the controls, so they reflect
                // the split values shown rather than the raw stored fields. Example for an
                // in-house step with Soll 100, old combined 120 and new combined 90: Gut -30, Ist
                // 90-100 = -10, Mehr 0-20 = -20.
                this.ucIstDiff.WertEinheit = this.ucIstNach.WertEinheit - this.ucIstVor.WertEinheit;
                this.ucMehrDiff.WertEinheit = this.ucMehrNach.WertEinheit - this.ucMehrVor.WertEinheit;
                this.ucAusschussDiff.WertEinheit = this.ucAusschussNach.WertEinheit - this.ucAusschussVor.WertEinheit;
                this.ucNachDiff.WertEinheit = this.ucNachNach.WertEinheit - this.ucNachVor.WertEinheit;

                //Zeiten
                this.ucRüstDiff.WertEinheit = this.ucRüstNach.WertEinheit - this.ucRüstVor.WertEinheit;
                // Same rule for the times: a negative difference means the correction lowered the
                // booked time.
                this.ucArbeiterDiff.WertEinheit = this.ucArbeiterNach.WertEinheit - this.ucArbeiterVor.WertEinheit;
                this.ucMaschineDiff.WertEinheit = this.ucMaschineNach.WertEinheit - this.ucMaschineVor.WertEinheit;
            }
        }

        /// <summary>
        /// Überschriebene Methode um Tastenkürzel (hier ESC-Taste) zum Schließen zu verwenden
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape, Close and Break as mapped by ZephirTastenBelegung all close the dialog; any
            // other key is reported as unhandled.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Escape) ||
                keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Close) ||
                keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Break))
            {
                // When the dialog was opened with ShowDialog and no result was set, WinForms
                // reports this close as DialogResult.Cancel.
                this.Close();
                // Marks the key as handled so it is not processed further.
                return true;
            }

            // Returning false here skips base handling, so the dialog only reacts to the three
            // mapped keys.
            return false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call releases the form and the controls it contains.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every value control is set to Protected, TextboxProtected and ComboboxProtected, with
        /// TabStop false and no unit list, so nothing can be edited or focused by tab. Rows sit 24
        /// px apart from y 40, with a larger 32 px gap between rework at 136 and setup time at 168
        /// that sets the times apart from the quantities. SuspendLayout and ResumeLayout batch the
        /// layout work until all properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PPS.Fertigungsaufträge.BDE.BDEKorrekturArbeitsgangDialog));
            this.gbPanel = new System.Windows.Forms.GroupBox();
            this.laAusschuss = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucAusschussDiff = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucAusschussNach = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucAusschussVor = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.laLohnzeitMaschine = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucArbeiterDiff = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucArbeiterNach = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucArbeiterVor = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.laLohnzeitArbeiter = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucMaschineDiff = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucMaschineNach = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucMaschineVor = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.laRüstzeit = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucRüstDiff = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucRüstNach = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucRüstVor = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.laDifferenz = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laNach = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laVor = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laNacharbeit = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laMehrmenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laIstmenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laGutmenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucNachDiff = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucMehrDiff = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucIstDiff = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucGutDiff = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucNachNach = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucMehrNach = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucIstNach = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucGutNach = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucNachVor = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucMehrVor = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucIstVor = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucGutVor = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.gbPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // gbPanel
            //
            this.gbPanel.Controls.Add(this.laAusschuss);
            this.gbPanel.Controls.Add(this.ucAusschussDiff);
            this.gbPanel.Controls.Add(this.ucAusschussNach);
            this.gbPanel.Controls.Add(this.ucAusschussVor);
            this.gbPanel.Controls.Add(this.laLohnzeitMaschine);
            this.gbPanel.Controls.Add(this.ucArbeiterDiff);
            this.gbPanel.Controls.Add(this.ucArbeiterNach);
            this.gbPanel.Controls.Add(this.ucArbeiterVor);
            this.gbPanel.Controls.Add(this.laLohnzeitArbeiter);
            this.gbPanel.Controls.Add(this.ucMaschineDiff);
            this.gbPanel.Controls.Add(this.ucMaschineNach);
            this.gbPanel.Controls.Add(this.ucMaschineVor);
            this.gbPanel.Controls.Add(this.laRüstzeit);
            this.gbPanel.Controls.Add(this.ucRüstDiff);
            this.gbPanel.Controls.Add(this.ucRüstNach);
            this.gbPanel.Controls.Add(this.ucRüstVor);
            this.gbPanel.Controls.Add(this.laDifferenz);
            this.gbPanel.Controls.Add(this.laNach);
            this.gbPanel.Controls.Add(this.laVor);
            this.gbPanel.Controls.Add(this.laNacharbeit);
            this.gbPanel.Controls.Add(this.laMehrmenge);
            this.gbPanel.Controls.Add(this.laIstmenge);
            this.gbPanel.Controls.Add(this.laGutmenge);
            this.gbPanel.Controls.Add(this.ucNachDiff);
            this.gbPanel.Controls.Add(this.ucMehrDiff);
            this.gbPanel.Controls.Add(this.ucIstDiff);
            this.gbPanel.Controls.Add(this.ucGutDiff);
            this.gbPanel.Controls.Add(this.ucNachNach);
            this.gbPanel.Controls.Add(this.ucMehrNach);
            this.gbPanel.Controls.Add(this.ucIstNach);
            this.gbPanel.Controls.Add(this.ucGutNach);
            this.gbPanel.Controls.Add(this.ucNachVor);
            this.gbPanel.Controls.Add(this.ucMehrVor);
            this.gbPanel.Controls.Add(this.ucIstVor);
            this.gbPanel.Controls.Add(this.ucGutVor);
            this.gbPanel.Location = new System.Drawing.Point(1, 0);
            this.gbPanel.Name = "gbPanel";
            this.gbPanel.Size = new System.Drawing.Size(666, 248);
            this.gbPanel.TabIndex = 1001;
            this.gbPanel.TabStop = false;
            //
            // laAusschuss
            //
            this.laAusschuss.AutoSize = true;
            this.laAusschuss.Location = new System.Drawing.Point(8, 116);
            this.laAusschuss.Name = "laAusschuss";
            this.laAusschuss.Size = new System.Drawing.Size(69, 15);
            this.laAusschuss.TabIndex = 40;
            this.laAusschuss.Text = "Ausschuss";
            this.laAusschuss.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ucAusschussDiff
            //
            this.ucAusschussDiff.ComboboxProtected = true;
            this.ucAusschussDiff.EinheitenListe = null;
            this.ucAusschussDiff.Location = new System.Drawing.Point(490, 112);
            this.ucAusschussDiff.Name = "ucAusschussDiff";
            this.ucAusschussDiff.Protected = true;
            this.ucAusschussDiff.Size = new System.Drawing.Size(168, 23);
            this.ucAusschussDiff.TabIndex = 39;
            this.ucAusschussDiff.TabStop = false;
            this.ucAusschussDiff.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucAusschussDiff.TextboxProtected = true;
            this.ucAusschussDiff.TextboxProtectedSperre = false;
            //
            // ucAusschussNach
            //
            this.ucAusschussNach.ComboboxProtected = true;
            this.ucAusschussNach.EinheitenListe = null;
            this.ucAusschussNach.Location = new System.Drawing.Point(308, 112);
            this.ucAusschussNach.Name = "ucAusschussNach";
            this.ucAusschussNach.Protected = true;
            this.ucAusschussNach.Size = new System.Drawing.Size(168, 23);
            this.ucAusschussNach.TabIndex = 38;
            this.ucAusschussNach.TabStop = false;
            this.ucAusschussNach.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucAusschussNach.TextboxProtected = true;
            this.ucAusschussNach.TextboxProtectedSperre = false;
            //
            // ucAusschussVor
            //
            this.ucAusschussVor.ComboboxProtected = true;
            this.ucAusschussVor.EinheitenListe = null;
            this.ucAusschussVor.Location = new System.Drawing.Point(126, 112);
            this.ucAusschussVor.Name = "ucAusschussVor";
            this.ucAusschussVor.Protected = true;
            this.ucAusschussVor.Size = new System.Drawing.Size(168, 23);
            this.ucAusschussVor.TabIndex = 37;
            this.ucAusschussVor.TabStop = false;
            this.ucAusschussVor.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucAusschussVor.TextboxProtected = true;
            this.ucAusschussVor.TextboxProtectedSperre = false;
            //
            // laLohnzeitMaschine
            //
            this.laLohnzeitMaschine.AutoSize = true;
            this.laLohnzeitMaschine.Location = new System.Drawing.Point(8, 220);
            this.laLohnzeitMaschine.Name = "laLohnzeitMaschine";
            this.laLohnzeitMaschine.Size = new System.Drawing.Size(91, 15);
            this.laLohnzeitMaschine.TabIndex = 36;
            this.laLohnzeitMaschine.Text = "Zeit (Maschine)";
            this.laLohnzeitMaschine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ucArbeiterDiff
            //
            this.ucArbeiterDiff.ComboboxProtected = true;
            this.ucArbeiterDiff.EinheitenListe = null;
            this.ucArbeiterDiff.Location = new System.Drawing.Point(490, 192);
            this.ucArbeiterDiff.Name = "ucArbeiterDiff";
            this.ucArbeiterDiff.Protected = true;
            this.ucArbeiterDiff.Size = new System.Drawing.Size(168, 23);
            this.ucArbeiterDiff.TabIndex = 35;
            this.ucArbeiterDiff.TabStop = false;
            this.ucArbeiterDiff.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucArbeiterDiff.TextboxProtected = true;
            this.ucArbeiterDiff.TextboxProtectedSperre = false;
            //
            // ucArbeiterNach
            //
            this.ucArbeiterNach.ComboboxProtected = true;
            this.ucArbeiterNach.EinheitenListe = null;
            this.ucArbeiterNach.Location = new System.Drawing.Point(308, 192);
            this.ucArbeiterNach.Name = "ucArbeiterNach";
            this.ucArbeiterNach.Protected = true;
            this.ucArbeiterNach.Size = new System.Drawing.Size(168, 23);
            this.ucArbeiterNach.TabIndex = 34;
            this.ucArbeiterNach.TabStop = false;
            this.ucArbeiterNach.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucArbeiterNach.TextboxProtected = true;
            this.ucArbeiterNach.TextboxProtectedSperre = false;
            //
            // ucArbeiterVor
            //
            this.ucArbeiterVor.ComboboxProtected = true;
            this.ucArbeiterVor.EinheitenListe = null;
            this.ucArbeiterVor.Location = new System.Drawing.Point(126, 192);
            this.ucArbeiterVor.Name = "ucArbeiterVor";
            this.ucArbeiterVor.Protected = true;
            this.ucArbeiterVor.Size = new System.Drawing.Size(168, 23);
            this.ucArbeiterVor.TabIndex = 33;
            this.ucArbeiterVor.TabStop = false;
            this.ucArbeiterVor.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucArbeiterVor.TextboxProtected = true;
            this.ucArbeiterVor.TextboxProtectedSperre = false;
            //
            // laLohnzeitArbeiter
            //
            this.laLohnzeitArbeiter.AutoSize = true;
            this.laLohnzeitArbeiter.Location = new System.Drawing.Point(8, 196);
            this.laLohnzeitArbeiter.Name = "laLohnzeitArbeiter";
            this.laLohnzeitArbeiter.Size = new System.Drawing.Size(80, 15);
            this.laLohnzeitArbeiter.TabIndex = 32;
            this.laLohnzeitArbeiter.Text = "Zeit (Arbeiter)";
            this.laLohnzeitArbeiter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ucMaschineDiff
            //
            this.ucMaschineDiff.ComboboxProtected = true;
            this.ucMaschineDiff.EinheitenListe = null;
            this.ucMaschineDiff.Location = new System.Drawing.Point(490, 216);
            this.ucMaschineDiff.Name = "ucMaschineDiff";
            this.ucMaschineDiff.Protected = true;
            this.ucMaschineDiff.Size = new System.Drawing.Size(168, 23);
            this.ucMaschineDiff.TabIndex = 31;
            this.ucMaschineDiff.TabStop = false;
            this.ucMaschineDiff.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMaschineDiff.TextboxProtected = true;
            this.ucMaschineDiff.TextboxProtectedSperre = false;
            //
            // ucMaschineNach
            //
            this.ucMaschineNach.ComboboxProtected = true;
            this.ucMaschineNach.EinheitenListe = null;
            this.ucMaschineNach.Location = new System.Drawing.Point(308, 216);
            this.ucMaschineNach.Name = "ucMaschineNach";
            this.ucMaschineNach.Protected = true;
            this.ucMaschineNach.Size = new System.Drawing.Size(168, 23);
            this.ucMaschineNach.TabIndex = 30;
            this.ucMaschineNach.TabStop = false;
            this.ucMaschineNach.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMaschineNach.TextboxProtected = true;
            this.ucMaschineNach.TextboxProtectedSperre = false;
            //
            // ucMaschineVor
            //
            this.ucMaschineVor.ComboboxProtected = true;
            this.ucMaschineVor.EinheitenListe = null;
            this.ucMaschineVor.Location = new System.Drawing.Point(126, 216);
            this.ucMaschineVor.Name = "ucMaschineVor";
            this.ucMaschineVor.Protected = true;
            this.ucMaschineVor.Size = new System.Drawing.Size(168, 23);
            this.ucMaschineVor.TabIndex = 29;
            this.ucMaschineVor.TabStop = false;
            this.ucMaschineVor.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMaschineVor.TextboxProtected = true;
            this.ucMaschineVor.TextboxProtectedSperre = false;
            //
            // laRüstzeit
            //
            this.laRüstzeit.AutoSize = true;
            this.laRüstzeit.Location = new System.Drawing.Point(8, 172);
            this.laRüstzeit.Name = "laRüstzeit";
            this.laRüstzeit.Size = new System.Drawing.Size(51, 15);
            this.laRüstzeit.TabIndex = 28;
            this.laRüstzeit.Text = "Rüstzeit";
            this.laRüstzeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ucRüstDiff
            //
            this.ucRüstDiff.ComboboxProtected = true;
            this.ucRüstDiff.EinheitenListe = null;
            this.ucRüstDiff.Location = new System.Drawing.Point(490, 168);
            this.ucRüstDiff.Name = "ucRüstDiff";
            this.ucRüstDiff.Protected = true;
            this.ucRüstDiff.Size = new System.Drawing.Size(168, 23);
            this.ucRüstDiff.TabIndex = 27;
            this.ucRüstDiff.TabStop = false;
            this.ucRüstDiff.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucRüstDiff.TextboxProtected = true;
            this.ucRüstDiff.TextboxProtectedSperre = false;
            //
            // ucRüstNach
            //
            this.ucRüstNach.ComboboxProtected = true;
            this.ucRüstNach.EinheitenListe = null;
            this.ucRüstNach.Location = new System.Drawing.Point(308, 168);
            this.ucRüstNach.Name = "ucRüstNach";
            this.ucRüstNach.Protected = true;
            this.ucRüstNach.Size = new System.Drawing.Size(168, 23);
            this.ucRüstNach.TabIndex = 26;
            this.ucRüstNach.TabStop = false;
            this.ucRüstNach.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucRüstNach.TextboxProtected = true;
            this.ucRüstNach.TextboxProtectedSperre = false;
            //
            // ucRüstVor
            //
            this.ucRüstVor.ComboboxProtected = true;
            this.ucRüstVor.EinheitenListe = null;
            this.ucRüstVor.Location = new System.Drawing.Point(126, 168);
            this.ucRüstVor.Name = "ucRüstVor";
            this.ucRüstVor.Protected = true;
            this.ucRüstVor.Size = new System.Drawing.Size(168, 23);
            this.ucRüstVor.TabIndex = 25;
            this.ucRüstVor.TabStop = false;
            this.ucRüstVor.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucRüstVor.TextboxProtected = true;
            this.ucRüstVor.TextboxProtectedSperre = false;
            //
            // laDifferenz
            //
            this.laDifferenz.AutoSize = true;
            this.laDifferenz.Location = new System.Drawing.Point(490, 16);
            this.laDifferenz.Name = "laDifferenz";
            this.laDifferenz.Size = new System.Drawing.Size(55, 15);
            this.laDifferenz.TabIndex = 24;
            this.laDifferenz.Text = "Differenz";
            this.laDifferenz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // laNach
            //
            this.laNach.AutoSize = true;
            this.laNach.Location = new System.Drawing.Point(308, 16);
            this.laNach.Name = "laNach";
            this.laNach.Size = new System.Drawing.Size(85, 15);
            this.laNach.TabIndex = 23;
            this.laNach.Text = "aktuelle Werte";
            this.laNach.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // laVor
            //
            this.laVor.AutoSize = true;
            this.laVor.Location = new System.Drawing.Point(126, 16);
            this.laVor.Name = "laVor";
            this.laVor.Size = new System.Drawing.Size(111, 15);
            this.laVor.TabIndex = 22;
            this.laVor.Text = "Werte vor Korrektur";
            this.laVor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // laNacharbeit
            //
            this.laNacharbeit.AutoSize = true;
            this.laNacharbeit.Location = new System.Drawing.Point(8, 140);
            this.laNacharbeit.Name = "laNacharbeit";
            this.laNacharbeit.Size = new System.Drawing.Size(67, 15);
            this.laNacharbeit.TabIndex = 21;
            this.laNacharbeit.Text = "Nacharbeit";
            this.laNacharbeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // laMehrmenge
            //
            this.laMehrmenge.AutoSize = true;
            this.laMehrmenge.Location = new System.Drawing.Point(8, 92);
            this.laMehrmenge.Name = "laMehrmenge";
            this.laMehrmenge.Size = new System.Drawing.Size(81, 15);
            this.laMehrmenge.TabIndex = 20;
            this.laMehrmenge.Text = "(Mehrmenge)";
            this.laMehrmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // laIstmenge
            //
            this.laIstmenge.AutoSize = true;
            this.laIstmenge.Location = new System.Drawing.Point(8, 68);
            this.laIstmenge.Name = "laIstmenge";
            this.laIstmenge.Size = new System.Drawing.Size(67, 15);
            this.laIstmenge.TabIndex = 19;
            this.laIstmenge.Text = "(Istmenge)";
            this.laIstmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // laGutmenge
            //
            this.laGutmenge.AutoSize = true;
            this.laGutmenge.Location = new System.Drawing.Point(8, 44);
            this.laGutmenge.Name = "laGutmenge";
            this.laGutmenge.Size = new System.Drawing.Size(65, 15);
            this.laGutmenge.TabIndex = 18;
            this.laGutmenge.Text = "Gutmenge";
            this.laGutmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ucNachDiff
            //
            this.ucNachDiff.ComboboxProtected = true;
            this.ucNachDiff.EinheitenListe = null;
            this.ucNachDiff.Location = new System.Drawing.Point(490, 136);
            this.ucNachDiff.Name = "ucNachDiff";
            this.ucNachDiff.Protected = true;
            this.ucNachDiff.Size = new System.Drawing.Size(168, 23);
            this.ucNachDiff.TabIndex = 15;
            this.ucNachDiff.TabStop = false;
            this.ucNachDiff.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucNachDiff.TextboxProtected = true;
            this.ucNachDiff.TextboxProtectedSperre = false;
            //
            // ucMehrDiff
            //
            this.ucMehrDiff.ComboboxProtected = true;
            this.ucMehrDiff.EinheitenListe = null;
            this.ucMehrDiff.Location = new System.Drawing.Point(490, 88);
            this.ucMehrDiff.Name = "ucMehrDiff";
            this.ucMehrDiff.Protected = true;
            this.ucMehrDiff.Size = new System.Drawing.Size(168, 23);
            this.ucMehrDiff.TabIndex = 14;
            this.ucMehrDiff.TabStop = false;
            this.ucMehrDiff.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMehrDiff.TextboxProtected = true;
            this.ucMehrDiff.TextboxProtectedSperre = false;
            //
            // ucIstDiff
            //
            this.ucIstDiff.ComboboxProtected = true;
            this.ucIstDiff.EinheitenListe = null;
            this.ucIstDiff.Location = new System.Drawing.Point(490, 64);
            this.ucIstDiff.Name = "ucIstDiff";
            this.ucIstDiff.Protected = true;
            this.ucIstDiff.Size = new System.Drawing.Size(168, 23);
            this.ucIstDiff.TabIndex = 13;
            this.ucIstDiff.TabStop = false;
            this.ucIstDiff.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucIstDiff.TextboxProtected = true;
            this.ucIstDiff.TextboxProtectedSperre = false;
            //
            // ucGutDiff
            //
            this.ucGutDiff.ComboboxProtected = true;
            this.ucGutDiff.EinheitenListe = null;
            this.ucGutDiff.Location = new System.Drawing.Point(490, 40);
            this.ucGutDiff.Name = "ucGutDiff";
            this.ucGutDiff.Protected = true;
            this.ucGutDiff.Size = new System.Drawing.Size(168, 23);
            this.ucGutDiff.TabIndex = 12;
            this.ucGutDiff.TabStop = false;
            this.ucGutDiff.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucGutDiff.TextboxProtected = true;
            this.ucGutDiff.TextboxProtectedSperre = false;
            //
            // ucNachNach
            //
            this.ucNachNach.ComboboxProtected = true;
            this.ucNachNach.EinheitenListe = null;
            this.ucNachNach.Location = new System.Drawing.Point(308, 136);
            this.ucNachNach.Name = "ucNachNach";
            this.ucNachNach.Protected = true;
            this.ucNachNach.Size = new System.Drawing.Size(168, 23);
            this.ucNachNach.TabIndex = 9;
            this.ucNachNach.TabStop = false;
            this.ucNachNach.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucNachNach.TextboxProtected = true;
            this.ucNachNach.TextboxProtectedSperre = false;
            //
            // ucMehrNach
            //
            this.ucMehrNach.ComboboxProtected = true;
            this.ucMehrNach.EinheitenListe = null;
            this.ucMehrNach.Location = new System.Drawing.Point(308, 88);
            this.ucMehrNach.Name = "ucMehrNach";
            this.ucMehrNach.Protected = true;
            this.ucMehrNach.Size = new System.Drawing.Size(168, 23);
            this.ucMehrNach.TabIndex = 8;
            this.ucMehrNach.TabStop = false;
            this.ucMehrNach.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMehrNach.TextboxProtected = true;
            this.ucMehrNach.TextboxProtectedSperre = false;
            //
            // ucIstNach
            //
            this.ucIstNach.ComboboxProtected = true;
            this.ucIstNach.EinheitenListe = null;
            this.ucIstNach.Location = new System.Drawing.Point(308, 64);
            this.ucIstNach.Name = "ucIstNach";
            this.ucIstNach.Protected = true;
            this.ucIstNach.Size = new System.Drawing.Size(168, 23);
            this.ucIstNach.TabIndex = 7;
            this.ucIstNach.TabStop = false;
            this.ucIstNach.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucIstNach.TextboxProtected = true;
            this.ucIstNach.TextboxProtectedSperre = false;
            //
            // ucGutNach
            //
            this.ucGutNach.ComboboxProtected = true;
            this.ucGutNach.EinheitenListe = null;
            this.ucGutNach.Location = new System.Drawing.Point(308, 40);
            this.ucGutNach.Name = "ucGutNach";
            this.ucGutNach.Protected = true;
            this.ucGutNach.Size = new System.Drawing.Size(168, 23);
            this.ucGutNach.TabIndex = 6;
            this.ucGutNach.TabStop = false;
            this.ucGutNach.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucGutNach.TextboxProtected = true;
            this.ucGutNach.TextboxProtectedSperre = false;
            //
            // ucNachVor
            //
            this.ucNachVor.ComboboxProtected = true;
            this.ucNachVor.EinheitenListe = null;
            this.ucNachVor.Location = new System.Drawing.Point(126, 136);
            this.ucNachVor.Name = "ucNachVor";
            this.ucNachVor.Protected = true;
            this.ucNachVor.Size = new System.Drawing.Size(168, 23);
            this.ucNachVor.TabIndex = 3;
            this.ucNachVor.TabStop = false;
            this.ucNachVor.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucNachVor.TextboxProtected = true;
            this.ucNachVor.TextboxProtectedSperre = false;
            //
            // ucMehrVor
            //
            this.ucMehrVor.ComboboxProtected = true;
            this.ucMehrVor.EinheitenListe = null;
            this.ucMehrVor.Location = new System.Drawing.Point(126, 88);
            this.ucMehrVor.Name = "ucMehrVor";
            this.ucMehrVor.Protected = true;
            this.ucMehrVor.Size = new System.Drawing.Size(168, 23);
            this.ucMehrVor.TabIndex = 2;
            this.ucMehrVor.TabStop = false;
            this.ucMehrVor.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMehrVor.TextboxProtected = true;
            this.ucMehrVor.TextboxProtectedSperre = false;
            //
            // ucIstVor
            //
            this.ucIstVor.ComboboxProtected = true;
            this.ucIstVor.EinheitenListe = null;
            this.ucIstVor.Location = new System.Drawing.Point(126, 64);
            this.ucIstVor.Name = "ucIstVor";
            this.ucIstVor.Protected = true;
            this.ucIstVor.Size = new System.Drawing.Size(168, 23);
            this.ucIstVor.TabIndex = 1;
            this.ucIstVor.TabStop = false;
            this.ucIstVor.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucIstVor.TextboxProtected = true;
            this.ucIstVor.TextboxProtectedSperre = false;
            //
            // ucGutVor
            //
            this.ucGutVor.ComboboxProtected = true;
            this.ucGutVor.EinheitenListe = null;
            this.ucGutVor.Location = new System.Drawing.Point(126, 40);
            this.ucGutVor.Name = "ucGutVor";
            this.ucGutVor.Protected = true;
            this.ucGutVor.Size = new System.Drawing.Size(168, 23);
            this.ucGutVor.TabIndex = 0;
            this.ucGutVor.TabStop = false;
            this.ucGutVor.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucGutVor.TextboxProtected = true;
            this.ucGutVor.TextboxProtectedSperre = false;
            //
            // BDEKorrekturArbeitsgangDialog
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(670, 287);
            this.Controls.Add(this.gbPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BDEKorrekturArbeitsgangDialog";
            this.Text = "Übersicht Änderungen";
            this.Controls.SetChildIndex(this.gbPanel, 0);
            this.gbPanel.ResumeLayout(false);
            this.gbPanel.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
