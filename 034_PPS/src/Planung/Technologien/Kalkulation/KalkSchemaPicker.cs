/*
 * A picker control that holds one Kalkulation schema and shows its number and description in the
 * code and description text boxes. The user picks a schema either through the KalkSchemaForm
 * dialog, which Suchen opens, or by typing a number, which PickerValidating turns into a
 * Kalkulation. Both paths assign through the KalkulationSchema property, so the boxes and the
 * change notification stay consistent.
 */
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Technologien.Kalkulation
{
    public class KalkSchemaPicker : WindowsControlLibrary.Base.BasePicker
    {
        /// <summary>
        /// Current schema; it is only changed through KalkulationSchema, so the text boxes always
        /// match it.
        /// </summary>
        private Kalkulation aktKalkulation;
        private IContainer components;

        public KalkSchemaPicker()
            : base(false)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any assignment, including null or the same value, rewrites both text boxes and raises
        /// OnAuswahlGeändert.
        /// </summary>
        public Kalkulation KalkulationSchema
        {
            get
            {
                return aktKalkulation;
            }
            set
            {
                aktKalkulation = value;

                if (aktKalkulation != null)
                {
                    tbCode.Text = aktKalkulation.Nummer.ToString();
                    tbBezeichnung.Text = aktKalkulation.Bezeichnung;
                }
                else
                {
                    tbCode.Text = "";
                    tbBezeichnung.Text = "";
                }
                OnAuswahlGeändert();
            }
        }

        protected override bool Suchen()
        {
            using (KalkSchemaForm form = new KalkSchemaForm(true, tbCode.Text))
            {
                // The dialog's owner falls back to the main window when the picker is not hosted
                // on a form.
                if (form.ShowDialog(FindForm() ?? WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow) == DialogResult.OK)
                {
                    KalkulationSchema = form.GewaehlteKalkulation;
                    // Returning true reports a selection to the base class; cancelling keeps the
                    // current schema and returns false.
                    return true;
                }
            }
            return false;
        }

        protected override void PickerValidating()
        {
            try
            {
                // Empty text clears the schema; any other text goes to the Kalkulation
                // constructor, and an exception from it lands in the catch below.
                if (tbCode.Text != "")
                {
                    KalkulationSchema = new Kalkulation(tbCode.Text);
                }
                else
                {
                    KalkulationSchema = null;
                }
            }   
            catch
            {
                // Clearing is wrapped again, so an exception from the setter or its change event
                // cannot stop the error from being set.
                try
                {
                    KalkulationSchema = null;
                }
                catch
                {
                }
                // When empty input is allowed, an invalid number just clears the picker without an
                // error.
                if (!AllowEmpty)
                {
                    error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Nummer ein."));
                }
            }
        }

        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }
     
        private void InitializeComponent()
        {
            ((ISupportInitialize)this.error).BeginInit();
            this.SuspendLayout();
            // 
            // KalkSchemaPicker
            // 
            this.Name = "KalkSchemaPicker";
            ((ISupportInitialize)this.error).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
