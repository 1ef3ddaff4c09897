/*
 * Provides a picker for Arbeitsgänge that inherits ArbeitsgangPicker and replaces its search. The
 * search opens ArbeitsgangFormular with the text typed into tbNummer, limits it to activated
 * entries, and takes the chosen Arbeitsgang only when the dialog ends with OK.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace PPS.Planung.Arbeitsgänge
{
    public class FremdleistungsArbeitsgangPicker : PPS.Planung.Arbeitsgänge.ArbeitsgangPicker
    {
        private System.ComponentModel.IContainer components;

        #region Contructor

        public FremdleistungsArbeitsgangPicker()
        {
            InitializeComponent();
        }


        #endregion


        #region Methoden

        /// <summary>
        /// Returns true only on OK. The dialog's owner is the enclosing form, or the main window
        /// while the control is not yet placed on a form.
        /// </summary>
        protected override bool Suchen()
        {
            using (PPS.Planung.Arbeitsgänge.ArbeitsgangFormular dlg = new ArbeitsgangFormular(true, this.tbNummer.Text, true))
            {
                dlg.ShowOnlyActivated(true);
                if (dlg.ShowDialog(FindForm() ?? WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow) == DialogResult.OK)
                {
                    this.Arbeitsgang = dlg.GewaehlterArbeitsgang();
                    return true;
                }
            }

            return false;
        }

        #endregion


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup that only sets the control name, bracketed by BeginInit/EndInit on the
        /// inherited error component.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            // 
            // FremdleistungsArbeitsgangPicker
            // 
            this.Name = "FremdleistungsArbeitsgangPicker";
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
