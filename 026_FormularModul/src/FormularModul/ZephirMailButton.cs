/*
 * Button that takes semicolon-separated addresses from an attached TextBox and, on click, opens an
 * EMail form as an MDI child of its form's parent. The sender is the current user's name and
 * address. Recipients are filled in only when every part matches EMail.EmailRegex. Nothing happens
 * on click until EmailTextBox is set and holds text.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;

namespace FormularModul
{
    public class ZephirMailButton : ZephirButton
    {
        public ZephirMailButton()
        {
            InitializeComponent();
            // With no current user, only the settings from InitializeComponent apply.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;
            this.Protected = false;
            this.ProtectedSperre = true;
        }

        private TextBox emailBoxRef;

        public TextBox EmailTextBox
        {
            get => emailBoxRef;
            set => emailBoxRef = value;
        }

        public void OpenEmailForm()
        {
            EMail newEmailForm = new EMail();
            // A null VollName falls back to "unknown".
            newEmailForm.SetSender(WindowsControlLibrary.Benutzerverwaltung.User.Current.VollName?.Trim() ?? "unknown",
                WindowsControlLibrary.Benutzerverwaltung.User.Current.EMail);
            var emails = emailBoxRef.Text.Split(';');
            // One non-matching part leaves the recipient list empty instead of partly filled.
            if (emails.Any(mail => !EMail.EmailRegex.IsMatch(mail)) == false)
                newEmailForm.SetEmpfänger(emails);
            // The new form is attached to the parent of the form that hosts this button.
            MdiHelper.AddChild(newEmailForm, this.FindForm().ParentForm);
        }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);
            if (emailBoxRef != null && !string.IsNullOrEmpty(emailBoxRef.Text) && emailBoxRef.Text.Length > 0)
            {
                OpenEmailForm();
            }
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Image = WindowsControlLibrary.Properties.Resources.Brieferstellen;
            this.ProtectedSperre = true;
            this.Text = "";
            this.Size = new Size(24, 23);
            this.ResumeLayout(false);
        }
    }
}
