using System.ComponentModel;
using System.Windows.Forms;

using Fenvito;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace Fenvito.Customizing.Controls
{
    /// <summary>
    /// Date picker for dynamic fields that exposes the text of its inner text box.
    /// </summary>
    public class DynDatePicker : FenvitoDatePicker
    {
        private System.ComponentModel.IContainer components = null;

        public DynDatePicker()
        {
            InitializeComponent();
        }

        // Zugriff auf den Text
        public override string Text
        {
            get { return base.Text; }
        }

        /// <summary>
        /// Bereinigungen nach Abschluss
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DynDatePicker
            // 
            this.Name = "DynDatePicker";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
