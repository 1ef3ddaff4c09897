/*
 * Base dialog for the discount dialogs that carries public, settable state: validity dates,
 * document number and type, offer, a second document number and two flags. Once a current user
 * exists, the constructor relabels the OK button with the translated text for "Weiter".
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Rabatte
{
    public class RabattDialogBase : ZephirDialog
    {
        private IContainer components;

        public RabattDialogBase()
        {
            InitializeComponent();

            // Without a current user, the constructor returns before translating, so the OK button
            // keeps its inherited text.
            if (User.Current == null)
            {
                return;
            }

            OkButton.Text = Sprachtools.Translate("Weiter");
        }

        public ZephirDate GültigAb { get; set; }

        public ZephirDate GültigBis { get; set; }

        public long BelegNummer { get; set; }

        public BelegTyp BelegTyp { get; set; }

        public string Angebot { get; set; }

        public string BelegNummer2 { get; set; }

        public bool StaffelnOhneAblaufdatum { get; set; }

        public bool IsLieferant { get; set; }

        /// <summary>Zeigt den erweiterten Teil des Dialogs; die abgeleiteten Dialoge klappen ihn auf und zu.</summary>
        public virtual bool Erweitert { get; set; }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, not from a finalizer.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // RabattDialogBase
            // 
            ClientSize = new System.Drawing.Size(486, 500);
            Name = "RabattDialogBase";
            Text = "RabattDialogBase";
            ResumeLayout(false);

        }
    }
}
