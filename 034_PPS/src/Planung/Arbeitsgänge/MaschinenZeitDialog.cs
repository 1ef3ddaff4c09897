/*
 * Edits a machine's net processing time and the derived gross time for each of four day types:
 * workday, Saturday, Sunday and holiday. While the checkbox is off, every gross time equals the
 * net time and every percentage shows 100. While it is on, editing a percentage box (dt*_Leave)
 * recomputes gross as net / ratio. Editing a gross field (uc*_Leave) works the other way and
 * derives the percentage as net / gross × 100. The ratio fields and einheit are shared by all
 * handlers. ChangeUnit moves every field to einheit when a field's unit differs from it. Callers
 * set TSMasch and the ratios before TSnettoEnabled, because applying the checkbox state reads
 * both.
 */
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Arbeitsgänge
{
    /// <summary>
    /// Dialog for a machine's net time (ucTSMasch) and the gross time per day type, where gross =
    /// net / ratio. All time fields are kept in the one unit held in einheit.
    /// </summary>
    public class MaschinenZeitDialog : ZephirDialog
    {
        /// <summary>
        /// Starts at 100 and skips the setter, so it is outside the 0.01..1 range that RatioWerktag
        /// enforces until it is first assigned. Shown as a percentage this gives 10000.
        /// </summary>
        private decimal ratioWerktag = 100;
        /// <summary>
        /// Saturday, Sunday and holiday ratios default to 0, meaning no gross time for that day
        /// type.
        /// </summary>
        private decimal ratioFeiertag;
        /// <summary>
        /// Kept in 0..1 by RatioSamstag. dtSamstag shows it multiplied by 100.
        /// </summary>
        private decimal ratioSamstag;
        private decimal ratioSonntag;
        /// <summary>
        /// The unit shared by all time fields. ChangeUnit converts every field to it.
        /// </summary>
        private Einheit einheit;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucWerktag;
        private ZephirLabel label9;
        /// <summary>
        /// The net time. Its textbox and unit combobox are the only inputs the designer leaves
        /// unprotected, and every gross time is derived from its value.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucTSMasch;
        private ZephirLabel zephirLabel1;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucFeiertag;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucSonntag;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucSamstag;
        /// <summary>
        /// Switches between gross equal to net and manually set ratios per day type. Its handler
        /// also runs directly from TSnettoEnabled.
        /// </summary>
        private ZephirCheckBox cbTSMaschBruttoNetto;
        private ZephirLabel zephirLabel6;
        private ZephirLabel zephirLabel5;
        private ZephirLabel zephirLabel4;
        private ZephirLabel zephirLabel2;
        private ZephirLabel zephirLabel9;
        private ZephirLabel zephirLabel10;
        private ZephirLabel zephirLabel8;
        private ZephirLabel zephirLabel7;
        private ZephirLabel zephirLabel3;
        /// <summary>
        /// The percentage boxes show each ratio × 100. The designer starts them protected and
        /// read-only until the checkbox handler clears that.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dtSonntag;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dtFeiertag;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dtWerktag;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dtSamstag;

        #region Public Properties

        /// <summary>
        /// Netto / Brutto - Verhältnis im Werktag
        /// </summary>
        public decimal RatioWerktag
        {
            get { return ratioWerktag; }
            // The lower bound 0.01 keeps the workday ratio nonzero, because dtWerktag_Leave and
            // the gross calculation divide by it.
            set { ratioWerktag = FMath.Clamp(value, new decimal(0.01), 1); }
        }

        /// <summary>
        /// Netto / Brutto - Verhältnis im Samstag
        /// </summary>
        public decimal RatioSamstag
        {
            get { return ratioSamstag; }
            // Zero is allowed here and means the day type has no gross time, with its field
            // protected.
            set { ratioSamstag = FMath.Clamp(value, 0, 1); }
        }

        /// <summary>
        /// Netto / Brutto - Verhältnis im Sonntag
        /// </summary>
        public decimal RatioSonntag
        {
            get { return ratioSonntag; }
            set { ratioSonntag = FMath.Clamp(value, 0, 1); }
        }


        /// <summary>
        /// Netto / Brutto - Verhältnis im Feiertag
        /// </summary>
        public decimal RatioFeiertag
        {
            get { return ratioFeiertag; }
            set { ratioFeiertag = FMath.Clamp(value, 0, 1); }
        }

        /// <summary>
        /// Set this before TSnettoEnabled, because the checkbox handler reads the net value's unit
        /// and divides this value by the ratios.
        /// </summary>
        public WertEinheit TSMasch
        {
            get { return ucTSMasch.WertEinheit; }
            set
            {
                // Copies the value so the control does not share the caller's instance.
                ucTSMasch.WertEinheit = new WertEinheit(value);
                // einheit follows the net unit, so that a value later typed into any field without
                // a unit adopts it.
                einheit = ucTSMasch.WertEinheit.AktEinheit;
            }
        }

        /// <summary>
        /// Assign the ratio properties first. Applying the state copies the stored ratios into the
        /// percentage boxes, so ratios set afterwards would not be shown until the boxes are left.
        /// </summary>
        public bool TSnettoEnabled
        {
            get { return cbTSMaschBruttoNetto.Checked; }
            set
            {
                // Setting Checked to its current value raises no CheckedChanged event, so the
                // handler is called directly to apply the protection and value state anyway.
                if (cbTSMaschBruttoNetto.Checked == value)
                    cbTSMaschBruttoNetto_CheckedChanged(null, null);
                else
                    cbTSMaschBruttoNetto.Checked = value;
            }
        }


        #endregion

        /// <summary>
        /// All day type fields start protected, as set in InitializeComponent, until the checkbox
        /// state is applied.
        /// </summary>
        public MaschinenZeitDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Protects or unprotects the ratio and gross fields according to the checkbox. When
        /// checked, it loads the stored ratios as percentages and recomputes the gross times. When
        /// unchecked, every gross time becomes the net time at 100 %.
        /// </summary>
        private void cbTSMaschBruttoNetto_CheckedChanged(object sender, EventArgs e)
        {
            // A day type with ratio 0 keeps its gross field protected, because it has no gross
            // time to edit.
            ucFeiertag.Protected = !cbTSMaschBruttoNetto.Checked || ratioFeiertag == 0;
            ucSonntag.Protected = !cbTSMaschBruttoNetto.Checked || ratioSonntag == 0;
            ucSamstag.Protected = !cbTSMaschBruttoNetto.Checked || ratioSamstag == 0;
            // The workday gross field has no ratio-0 case, because RatioWerktag never goes below
            // 0.01.
            ucWerktag.Protected = !cbTSMaschBruttoNetto.Checked;

            // The percentage boxes depend only on the checkbox, so a day type at 0 % can still be
            // given a ratio and thereby unlock its gross field.
            dtFeiertag.Protected = !cbTSMaschBruttoNetto.Checked;
            dtSonntag.Protected = !cbTSMaschBruttoNetto.Checked;
            dtSamstag.Protected = !cbTSMaschBruttoNetto.Checked;
            dtWerktag.Protected = !cbTSMaschBruttoNetto.Checked;

            // einheit is resynchronised with the net field, because the gross values computed next
            // are derived from the net time.
            einheit = ucTSMasch.WertEinheit.AktEinheit;

            if (cbTSMaschBruttoNetto.Checked)
            {
                // For example, a stored ratio of 0.75 is shown as 75.
                dtFeiertag.Value = ratioFeiertag * 100;
                dtSonntag.Value = ratioSonntag * 100;
                dtSamstag.Value = ratioSamstag * 100;
                dtWerktag.Value = ratioWerktag * 100;

                // Each _Leave handler skips its work while its text box is protected, so these
                // calls must come after the Protected flags are cleared above.
                dtFeiertag_Leave(null, null);
                dtSonntag_Leave(null, null);
                dtSamstag_Leave(null, null);
                // The order of these four calls does not matter, because each one reads the net
                // time and writes only its own day type's ratio, gross field and protection.
                dtWerktag_Leave(null, null);
            }
            else
            {
                // Only the displayed percentages become 100. The ratio fields keep their last
                // values, so checking the box again restores them.
                dtFeiertag.Value = 100;
                dtSonntag.Value = 100;
                dtSamstag.Value = 100;
                dtWerktag.Value = 100;

                // Net and gross are equal when no ratio is set manually.
                ucFeiertag.WertEinheit = ucTSMasch.WertEinheit;
                ucSonntag.WertEinheit = ucTSMasch.WertEinheit;
                ucSamstag.WertEinheit = ucTSMasch.WertEinheit;
                ucWerktag.WertEinheit = ucTSMasch.WertEinheit;
            }
        }

        /// <summary>
        /// Also called directly with null arguments from the checkbox handler, ucTSMasch_Leave and
        /// ucWerktag_Leave. The sender and arguments are not used.
        /// </summary>
        private void dtWerktag_Leave(object sender, EventArgs e)
        {
            // While protected, the ratio and gross time stay untouched. This keeps gross equal to
            // net in unchecked mode.
            if (!dtWerktag.Protected)
            {
                // A workday percentage below 1 is raised to 1, matching the 0.01 lower clamp of
                // RatioWerktag.
                if (dtWerktag.Value < 1)
                    dtWerktag.Value = 1;

                // Converts the percentage to a ratio. For example, 80 % gives 0.8.
                RatioWerktag = dtWerktag.Value/100;

                // Gross = net / ratio. For example, 6 h at 0.8 gives 7.5 h.
                ucWerktag.WertEinheit = new WertEinheit(ucTSMasch.WertEinheit) / ratioWerktag;
            }
        }

        /// <summary>
        /// Follows the same steps as dtWerktag_Leave, except that 0 % is valid. For example, an
        /// entry of 0.5 becomes 1 %, which is a ratio of 0.01, so a net of 2 h gives a gross of 200
        /// h.
        /// </summary>
        private void dtSamstag_Leave(object sender, EventArgs e)
        {
            if (!dtSamstag.Protected)
            {
                // Zero stays allowed and means no Saturday time, but values between 0 and 1 are
                // raised to 1 %.
                if (dtSamstag.Value > 0 && dtSamstag.Value < 1)
                    dtSamstag.Value = 1;

                // For example, 50 gives 0.5, and 0 gives 0, which marks the day type as having no
                // Saturday time.
                RatioSamstag = dtSamstag.Value/100;

                // A ratio of 0 clears the gross value instead of dividing by zero.
                ucSamstag.WertEinheit = ratioSamstag == 0 ? null : (new WertEinheit(ucTSMasch.WertEinheit)/ratioSamstag);
                // Evaluated again here because the ratio may have just become 0 or nonzero, which
                // locks or unlocks the gross field.
                ucSamstag.Protected = !cbTSMaschBruttoNetto.Checked || ratioSamstag == 0;
            }
        }

        /// <summary>
        /// Same steps as dtSamstag_Leave, applied to Sunday.
        /// </summary>
        private void dtSonntag_Leave(object sender, EventArgs e)
        {
            if (!dtSonntag.Protected)
            {
                if (dtSonntag.Value > 0 && dtSonntag.Value < 1)
                    dtSonntag.Value = 1;

                RatioSonntag = dtSonntag.Value/100;

                // A ratio of 0 leaves the field null. ChangeUnit skips null gross values later.
                ucSonntag.WertEinheit = ratioSonntag == 0 ? null : (new WertEinheit(ucTSMasch.WertEinheit)/ratioSonntag);
                ucSonntag.Protected = !cbTSMaschBruttoNetto.Checked || ratioSonntag == 0;
            }
        }

        /// <summary>
        /// Same steps as dtSamstag_Leave, applied to holidays.
        /// </summary>
        private void dtFeiertag_Leave(object sender, EventArgs e)
        {
            if (!dtFeiertag.Protected)
            {
                if (dtFeiertag.Value > 0 && dtFeiertag.Value < 1)
                    dtFeiertag.Value = 1;

                RatioFeiertag = dtFeiertag.Value / 100;

                // For example, a net of 4 h at 0.8 gives 5 h. At a ratio of 0 the field is null
                // and stays protected.
                ucFeiertag.WertEinheit = ratioFeiertag == 0 ? null : new WertEinheit(ucTSMasch.WertEinheit) / ratioFeiertag;
                ucFeiertag.Protected = !cbTSMaschBruttoNetto.Checked || ratioFeiertag == 0;
            }
        }

        /// <summary>
        /// Normalizes the net value after editing, then recomputes the dependent gross times.
        /// </summary>
        private void ucTSMasch_Leave(object sender, EventArgs e)
        {
            // An empty net field becomes 0 in a default unit.
            if (ucTSMasch.WertEinheit == null)
                ucTSMasch.WertEinheit = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(13));

            // A value without a unit keeps its value and takes the current shared unit.
            if (ucTSMasch.WertEinheit.AktEinheit == null)
                ucTSMasch.WertEinheit = new WertEinheit(ucTSMasch.WertEinheit.Wert, einheit);

            if (cbTSMaschBruttoNetto.Checked)
            {
                // Gross times are recomputed from the unchanged ratios and the new net time.
                dtFeiertag_Leave(null, null);
                dtSonntag_Leave(null, null);
                dtSamstag_Leave(null, null);
                dtWerktag_Leave(null, null);

                // If the user picked another unit for the net time, every field is converted to
                // the shared unit held in einheit. The _Leave calls above do not update einheit.
                if (einheit.ID != ucTSMasch.WertEinheit.AktEinheit.ID)
                    ChangeUnit();
            }
            else
            {
                // Without manual ratios, each gross time follows the net time directly, without
                // any division.
                ucFeiertag.WertEinheit = ucTSMasch.WertEinheit;
                ucSonntag.WertEinheit = ucTSMasch.WertEinheit;
                ucSamstag.WertEinheit = ucTSMasch.WertEinheit;
                ucWerktag.WertEinheit = ucTSMasch.WertEinheit;
            }
        }

        /// <summary>
        /// Reverse direction: the user edits the gross time and the percentage is derived from it.
        /// </summary>
        private void ucWerktag_Leave(object sender, EventArgs e)
        {
            // The derived percentage only goes into dtWerktag here. ratioWerktag takes the new
            // value the next time dtWerktag_Leave runs, for example when the percentage box is
            // left or the net time changes.
            if (ucWerktag.Protected)
                return;

            // A cleared gross field is rebuilt from the current percentage.
            if (ucWerktag.WertEinheit == null)
            {
                dtWerktag_Leave(null, null);
                return;
            }

            // A number typed without a unit takes the shared unit before it is compared with the
            // net time.
            if (ucWerktag.WertEinheit.AktEinheit == null)
                ucWerktag.WertEinheit = new WertEinheit(ucWerktag.WertEinheit.Wert, einheit);

            // A new unit chosen here becomes the shared unit, and all other fields are converted
            // to it before the comparison below.
            if (einheit.ID != ucWerktag.WertEinheit.AktEinheit.ID)
            {
                einheit = ucWerktag.WertEinheit.AktEinheit;
                ChangeUnit();
            }

            // Keeps gross between net and 100 × net, which is a ratio between 100 % and 1 %. For
            // example, with a net of 2 h, an entry of 1 h becomes 2 h and an entry of 500 h
            // becomes 200 h.
            if (ucWerktag.WertEinheit.Wert < ucTSMasch.WertEinheit.Wert || ucWerktag.WertEinheit.Wert > ucTSMasch.WertEinheit.Wert * 100)
                ucWerktag.WertEinheit = new WertEinheit(Math.Min(ucTSMasch.WertEinheit.Wert * 100, Math.Max(ucTSMasch.WertEinheit.Wert, ucWerktag.WertEinheit.Wert)), einheit);


            // Ratio = net / gross. For example, 6 h / 7.5 h × 100 gives 80 %.
            if (ucWerktag.WertEinheit.Wert > 0)
                dtWerktag.Value = ucTSMasch.WertEinheit.Wert / ucWerktag.WertEinheit.Wert * 100;
        }

        /// <summary>
        /// Mirrors ucWerktag_Leave for Saturday. Because the gross is clamped to between net and
        /// 100 × net, the derived percentage lies between 1 and 100, so this path never sets 0 %.
        /// Only dtSamstag can do that.
        /// </summary>
        private void ucSamstag_Leave(object sender, EventArgs e)
        {
            if (ucSamstag.Protected)
                return;

            if (ucSamstag.WertEinheit == null)
            {
                // Rebuilds the gross time from the percentage. At 0 % this leaves the field null
                // and protected again.
                dtSamstag_Leave(null, null);
                return;
            }

            if (ucSamstag.WertEinheit.AktEinheit == null)
                ucSamstag.WertEinheit = new WertEinheit(ucSamstag.WertEinheit.Wert, einheit);

            // A unit chosen on the Saturday field becomes the shared unit, so the net time and the
            // other gross times are converted before the comparison.
            if (einheit.ID != ucSamstag.WertEinheit.AktEinheit.ID)
            {
                einheit = ucSamstag.WertEinheit.AktEinheit;
                ChangeUnit();
            }

            // For example, with a net of 3 h, an entry of 2 h is raised to 3 h, which gives 100 %
            // below.
            if (ucSamstag.WertEinheit.Wert < ucTSMasch.WertEinheit.Wert || ucSamstag.WertEinheit.Wert > ucTSMasch.WertEinheit.Wert * 100)
                ucSamstag.WertEinheit = new WertEinheit(Math.Min(ucTSMasch.WertEinheit.Wert * 100, Math.Max(ucTSMasch.WertEinheit.Wert, ucSamstag.WertEinheit.Wert)), einheit);

            // With a net of 0, the gross is clamped to 0 above, and this guard then leaves the
            // percentage unchanged instead of dividing by zero.
            if (ucSamstag.WertEinheit.Wert > 0)
                dtSamstag.Value = ucTSMasch.WertEinheit.Wert / ucSamstag.WertEinheit.Wert * 100;
        }

        /// <summary>
        /// Same steps as ucSamstag_Leave, applied to Sunday.
        /// </summary>
        private void ucSonntag_Leave(object sender, EventArgs e)
        {
            if (ucSonntag.Protected)
                return;

            if (ucSonntag.WertEinheit == null)
            {
                dtSonntag_Leave(null, null);
                return;
            }

            if (ucSonntag.WertEinheit.AktEinheit == null)
                ucSonntag.WertEinheit = new WertEinheit(ucSonntag.WertEinheit.Wert, einheit);

            if (einheit.ID != ucSonntag.WertEinheit.AktEinheit.ID)
            {
                einheit = ucSonntag.WertEinheit.AktEinheit;
                ChangeUnit();
            }

            // For example, with a net of 1 h, an entry of 150 h is lowered to 100 h, which gives 1
            // %.
            if (ucSonntag.WertEinheit.Wert < ucTSMasch.WertEinheit.Wert || ucSonntag.WertEinheit.Wert > ucTSMasch.WertEinheit.Wert * 100)
                ucSonntag.WertEinheit = new WertEinheit(Math.Min(ucTSMasch.WertEinheit.Wert * 100, Math.Max(ucTSMasch.WertEinheit.Wert, ucSonntag.WertEinheit.Wert)), einheit);


            if (ucSonntag.WertEinheit.Wert > 0)
                dtSonntag.Value = ucTSMasch.WertEinheit.Wert / ucSonntag.WertEinheit.Wert * 100;
        }

        /// <summary>
        /// Same steps as ucSamstag_Leave, applied to holidays.
        /// </summary>
        private void ucFeiertag_Leave(object sender, EventArgs e)
        {
            if (ucFeiertag.Protected)
                return;

            if (ucFeiertag.WertEinheit == null)
            {
                dtFeiertag_Leave(null, null);
                return;
            }

            if (ucFeiertag.WertEinheit.AktEinheit == null)
                ucFeiertag.WertEinheit = new WertEinheit(ucFeiertag.WertEinheit.Wert, einheit);

            if (einheit.ID != ucFeiertag.WertEinheit.AktEinheit.ID)
            {
                einheit = ucFeiertag.WertEinheit.AktEinheit;
                ChangeUnit();
            }

            if (ucFeiertag.WertEinheit.Wert < ucTSMasch.WertEinheit.Wert || ucFeiertag.WertEinheit.Wert > ucTSMasch.WertEinheit.Wert * 100)
                ucFeiertag.WertEinheit = new WertEinheit(Math.Min(ucTSMasch.WertEinheit.Wert * 100, Math.Max(ucTSMasch.WertEinheit.Wert, ucFeiertag.WertEinheit.Wert)), einheit);


            // For example, a net of 6 h and a gross of 8 h give 75 %.
            if (ucFeiertag.WertEinheit.Wert > 0)
                dtFeiertag.Value = ucTSMasch.WertEinheit.Wert / ucFeiertag.WertEinheit.Wert * 100;
        }

        /// <summary>
        /// Converts the net time and every non-null gross time to einheit so that all fields show
        /// the same unit. Null gross values belong to day types with ratio 0 and are left as they
        /// are.
        /// </summary>
        private void ChangeUnit()
        {
            // The net time is converted as well. When ucTSMasch_Leave triggered the call, this
            // moves the net value from the newly picked unit back to the shared unit.
            ucTSMasch.WertEinheit = new WertEinheit(ucTSMasch.WertEinheit.GetConverted(einheit));

            // Each result is wrapped in a new WertEinheit, as in the TSMasch setter.
            if (ucWerktag.WertEinheit != null)
                ucWerktag.WertEinheit = new WertEinheit(ucWerktag.WertEinheit.GetConverted(einheit));

            if (ucSamstag.WertEinheit != null)
                ucSamstag.WertEinheit = new WertEinheit(ucSamstag.WertEinheit.GetConverted(einheit));

            if (ucSonntag.WertEinheit != null)
                ucSonntag.WertEinheit = new WertEinheit(ucSonntag.WertEinheit.GetConverted(einheit));

            if (ucFeiertag.WertEinheit != null)
                ucFeiertag.WertEinheit = new WertEinheit(ucFeiertag.WertEinheit.GetConverted(einheit));
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit Dispose call releases the designer container. Finalizer calls skip
            // it and go straight to the base class.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.zephirLabel9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dtSonntag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.dtFeiertag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.dtWerktag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.dtSamstag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucFeiertag = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucSonntag = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucSamstag = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucWerktag = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.cbTSMaschBruttoNetto = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucTSMasch = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) |
            System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox.Controls.Add(this.zephirLabel9);
            this.groupBox.Controls.Add(this.zephirLabel10);
            this.groupBox.Controls.Add(this.zephirLabel8);
            this.groupBox.Controls.Add(this.zephirLabel7);
            this.groupBox.Controls.Add(this.zephirLabel3);
            this.groupBox.Controls.Add(this.dtSonntag);
            this.groupBox.Controls.Add(this.dtFeiertag);
            this.groupBox.Controls.Add(this.dtWerktag);
            this.groupBox.Controls.Add(this.dtSamstag);
            this.groupBox.Controls.Add(this.zephirLabel6);
            this.groupBox.Controls.Add(this.zephirLabel5);
            this.groupBox.Controls.Add(this.zephirLabel4);
            this.groupBox.Controls.Add(this.zephirLabel2);
            this.groupBox.Controls.Add(this.zephirLabel1);
            this.groupBox.Controls.Add(this.ucFeiertag);
            this.groupBox.Controls.Add(this.ucSonntag);
            this.groupBox.Controls.Add(this.ucSamstag);
            this.groupBox.Controls.Add(this.ucWerktag);
            this.groupBox.Controls.Add(this.cbTSMaschBruttoNetto);
            this.groupBox.Controls.Add(this.label9);
            this.groupBox.Controls.Add(this.ucTSMasch);
            this.groupBox.Location = new System.Drawing.Point(0, 0);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(390, 214);
            this.groupBox.TabIndex = 1001;
            this.groupBox.TabStop = false;
            // 
            // zephirLabel9
            // 
            this.zephirLabel9.AutoSize = true;
            this.zephirLabel9.Location = new System.Drawing.Point(312, 188);
            this.zephirLabel9.Name = "zephirLabel9";
            this.zephirLabel9.Size = new System.Drawing.Size(18, 15);
            this.zephirLabel9.TabIndex = 45;
            this.zephirLabel9.Text = "%";
            this.zephirLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel10
            // 
            this.zephirLabel10.AutoSize = true;
            this.zephirLabel10.Location = new System.Drawing.Point(312, 160);
            this.zephirLabel10.Name = "zephirLabel10";
            this.zephirLabel10.Size = new System.Drawing.Size(18, 15);
            this.zephirLabel10.TabIndex = 44;
            this.zephirLabel10.Text = "%";
            this.zephirLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel8
            // 
            this.zephirLabel8.AutoSize = true;
            this.zephirLabel8.Location = new System.Drawing.Point(312, 132);
            this.zephirLabel8.Name = "zephirLabel8";
            this.zephirLabel8.Size = new System.Drawing.Size(18, 15);
            this.zephirLabel8.TabIndex = 43;
            this.zephirLabel8.Text = "%";
            this.zephirLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel7
            // 
            this.zephirLabel7.AutoSize = true;
            this.zephirLabel7.Location = new System.Drawing.Point(312, 104);
            this.zephirLabel7.Name = "zephirLabel7";
            this.zephirLabel7.Size = new System.Drawing.Size(18, 15);
            this.zephirLabel7.TabIndex = 42;
            this.zephirLabel7.Text = "%";
            this.zephirLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel3
            // 
            this.zephirLabel3.AutoSize = true;
            this.zephirLabel3.Location = new System.Drawing.Point(240, 76);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(141, 15);
            this.zephirLabel3.TabIndex = 41;
            this.zephirLabel3.Text = "Netto / Brutto - Verhältnis";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtSonntag
            // 
            this.dtSonntag.BackColor = System.Drawing.Color.Beige;
            this.dtSonntag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtSonntag.Format = "n4";
            this.dtSonntag.Location = new System.Drawing.Point(240, 156);
            this.dtSonntag.MaxValue = new decimal(new int[] {
            10000,
            0,
            0,
            131072});
            this.dtSonntag.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dtSonntag.Name = "dtSonntag";
            this.dtSonntag.Protected = true;
            this.dtSonntag.ReadOnly = true;
            this.dtSonntag.Size = new System.Drawing.Size(68, 21);
            this.dtSonntag.TabIndex = 8;
            this.dtSonntag.TabStop = false;
            this.dtSonntag.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.dtSonntag.Leave += new System.EventHandler(this.dtSonntag_Leave);
            // 
            // dtFeiertag
            // 
            this.dtFeiertag.BackColor = System.Drawing.Color.Beige;
            this.dtFeiertag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtFeiertag.Format = "n4";
            this.dtFeiertag.Location = new System.Drawing.Point(240, 184);
            this.dtFeiertag.MaxValue = new decimal(new int[] {
            10000,
            0,
            0,
            131072});
            this.dtFeiertag.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dtFeiertag.Name = "dtFeiertag";
            this.dtFeiertag.Protected = true;
            this.dtFeiertag.ReadOnly = true;
            this.dtFeiertag.Size = new System.Drawing.Size(68, 21);
            this.dtFeiertag.TabIndex = 10;
            this.dtFeiertag.TabStop = false;
            this.dtFeiertag.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.dtFeiertag.Leave += new System.EventHandler(this.dtFeiertag_Leave);
            // 
            // dtWerktag
            // 
            this.dtWerktag.BackColor = System.Drawing.Color.Beige;
            this.dtWerktag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtWerktag.Format = "n4";
            this.dtWerktag.Location = new System.Drawing.Point(240, 100);
            this.dtWerktag.MaxValue = new decimal(new int[] {
            10000,
            0,
            0,
            131072});
            this.dtWerktag.MinValue = new decimal(new int[] {
            100,
            0,
            0,
            131072});
            this.dtWerktag.Name = "dtWerktag";
            this.dtWerktag.Protected = true;
            this.dtWerktag.ReadOnly = true;
            this.dtWerktag.Size = new System.Drawing.Size(68, 21);
            this.dtWerktag.TabIndex = 4;
            this.dtWerktag.TabStop = false;
            this.dtWerktag.Value = new decimal(new int[] {
            1000000,
            0,
            0,
            262144});
            this.dtWerktag.Leave += new System.EventHandler(this.dtWerktag_Leave);
            // 
            // dtSamstag
            // 
            this.dtSamstag.BackColor = System.Drawing.Color.Beige;
            this.dtSamstag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtSamstag.Format = "n4";
            this.dtSamstag.Location = new System.Drawing.Point(240, 128);
            this.dtSamstag.MaxValue = new decimal(new int[] {
            10000,
            0,
            0,
            131072});
            this.dtSamstag.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dtSamstag.Name = "dtSamstag";
            this.dtSamstag.Protected = true;
            this.dtSamstag.ReadOnly = true;
            this.dtSamstag.Size = new System.Drawing.Size(68, 21);
            this.dtSamstag.TabIndex = 6;
            this.dtSamstag.TabStop = false;
            this.dtSamstag.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.dtSamstag.Leave += new System.EventHandler(this.dtSamstag_Leave);
            // 
            // zephirLabel6
            // 
            this.zephirLabel6.AutoSize = true;
            this.zephirLabel6.Location = new System.Drawing.Point(12, 188);
            this.zephirLabel6.Name = "zephirLabel6";
            this.zephirLabel6.Size = new System.Drawing.Size(52, 15);
            this.zephirLabel6.TabIndex = 35;
            this.zephirLabel6.Text = "Feiertag";
            this.zephirLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel5
            // 
            this.zephirLabel5.AutoSize = true;
            this.zephirLabel5.Location = new System.Drawing.Point(12, 160);
            this.zephirLabel5.Name = "zephirLabel5";
            this.zephirLabel5.Size = new System.Drawing.Size(53, 15);
            this.zephirLabel5.TabIndex = 34;
            this.zephirLabel5.Text = "Sonntag";
            this.zephirLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel4
            // 
            this.zephirLabel4.AutoSize = true;
            this.zephirLabel4.Location = new System.Drawing.Point(12, 132);
            this.zephirLabel4.Name = "zephirLabel4";
            this.zephirLabel4.Size = new System.Drawing.Size(57, 15);
            this.zephirLabel4.TabIndex = 33;
            this.zephirLabel4.Text = "Samstag";
            this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.AutoSize = true;
            this.zephirLabel2.Location = new System.Drawing.Point(12, 104);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(52, 15);
            this.zephirLabel2.TabIndex = 32;
            this.zephirLabel2.Text = "Werktag";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.AutoSize = true;
            this.zephirLabel1.Location = new System.Drawing.Point(12, 76);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(39, 15);
            this.zephirLabel1.TabIndex = 29;
            this.zephirLabel1.Text = "Brutto";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucFeiertag
            // 
            this.ucFeiertag.ComboboxProtected = true;
            this.ucFeiertag.EinheitenListe = null;
            this.ucFeiertag.Location = new System.Drawing.Point(84, 184);
            this.ucFeiertag.Name = "ucFeiertag";
            this.ucFeiertag.Protected = true;
            this.ucFeiertag.Size = new System.Drawing.Size(136, 24);
            this.ucFeiertag.TabIndex = 9;
            this.ucFeiertag.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucFeiertag.TextboxProtected = true;
            this.ucFeiertag.TextboxProtectedSperre = false;
            this.ucFeiertag.Leave += new System.EventHandler(this.ucFeiertag_Leave);
            // 
            // ucSonntag
            // 
            this.ucSonntag.ComboboxProtected = true;
            this.ucSonntag.EinheitenListe = null;
            this.ucSonntag.Location = new System.Drawing.Point(84, 156);
            this.ucSonntag.Name = "ucSonntag";
            this.ucSonntag.Protected = true;
            this.ucSonntag.Size = new System.Drawing.Size(136, 24);
            this.ucSonntag.TabIndex = 7;
            this.ucSonntag.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucSonntag.TextboxProtected = true;
            this.ucSonntag.TextboxProtectedSperre = false;
            this.ucSonntag.Leave += new System.EventHandler(this.ucSonntag_Leave);
            // 
            // ucSamstag
            // 
            this.ucSamstag.ComboboxProtected = true;
            this.ucSamstag.EinheitenListe = null;
            this.ucSamstag.Location = new System.Drawing.Point(84, 128);
            this.ucSamstag.Name = "ucSamstag";
            this.ucSamstag.Protected = true;
            this.ucSamstag.Size = new System.Drawing.Size(136, 24);
            this.ucSamstag.TabIndex = 5;
            this.ucSamstag.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucSamstag.TextboxProtected = true;
            this.ucSamstag.TextboxProtectedSperre = false;
            this.ucSamstag.Leave += new System.EventHandler(this.ucSamstag_Leave);
            // 
            // ucWerktag
            // 
            this.ucWerktag.ComboboxProtected = true;
            this.ucWerktag.EinheitenListe = null;
            this.ucWerktag.Location = new System.Drawing.Point(84, 100);
            this.ucWerktag.Name = "ucWerktag";
            this.ucWerktag.Protected = true;
            this.ucWerktag.Size = new System.Drawing.Size(136, 24);
            this.ucWerktag.TabIndex = 3;
            this.ucWerktag.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucWerktag.TextboxProtected = true;
            this.ucWerktag.TextboxProtectedSperre = false;
            this.ucWerktag.Leave += new System.EventHandler(this.ucWerktag_Leave);
            // 
            // cbTSMaschBruttoNetto
            // 
            this.cbTSMaschBruttoNetto.AutoSize = true;
            this.cbTSMaschBruttoNetto.Location = new System.Drawing.Point(12, 16);
            this.cbTSMaschBruttoNetto.Name = "cbTSMaschBruttoNetto";
            this.cbTSMaschBruttoNetto.Size = new System.Drawing.Size(323, 19);
            this.cbTSMaschBruttoNetto.TabIndex = 1;
            this.cbTSMaschBruttoNetto.Text = "Verhältnis Brutto / Netto für TMP manuell festlegen";
            this.cbTSMaschBruttoNetto.UseVisualStyleBackColor = true;
            this.cbTSMaschBruttoNetto.CheckedChanged += new System.EventHandler(this.cbTSMaschBruttoNetto_CheckedChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 48);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(36, 15);
            this.label9.TabIndex = 24;
            this.label9.Text = "Netto";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucTSMasch
            // 
            this.ucTSMasch.ComboboxProtected = false;
            this.ucTSMasch.EinheitenListe = null;
            this.ucTSMasch.Location = new System.Drawing.Point(84, 44);
            this.ucTSMasch.Name = "ucTSMasch";
            this.ucTSMasch.Protected = false;
            this.ucTSMasch.Size = new System.Drawing.Size(136, 24);
            this.ucTSMasch.TabIndex = 2;
            this.ucTSMasch.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucTSMasch.TextboxProtected = false;
            this.ucTSMasch.TextboxProtectedSperre = false;
            this.ucTSMasch.Leave += new System.EventHandler(this.ucTSMasch_Leave);
            // 
            // MaschinenZeitDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 255);
            this.Controls.Add(this.groupBox);
            this.Name = "MaschinenZeitDialog";
            this.Text = "Bearbeitungszeit Maschine";
            this.Controls.SetChildIndex(this.groupBox, 0);
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
