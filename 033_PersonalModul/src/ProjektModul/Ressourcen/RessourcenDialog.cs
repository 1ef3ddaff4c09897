/*
 * Dialog that edits one Ressource. The constructor copies SollStunden and the assigned person into
 * the matching picker and radio button, and the shared CheckedChanged handler shows only the
 * picker of the selected radio. Closing with OK writes the chosen person and hours back and saves
 * the record. A missing selection or any exception cancels the close, so the dialog stays open
 * with its input.
 */
using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace ProjektModul.Ressourcen
{
    public partial class RessourcenDialog : WindowsControlLibrary.Base.ZephirDialog
    {
        private Ressource ressource;

        public RessourcenDialog(Ressource ressource)
        {
            InitializeComponent();
            this.ressource = ressource;
            tbSollstunden.Value = ressource.SollStunden;
            // A person of neither type leaves the radio default from InitializeComponent, which
            // checks raMitarbeiter.
            if (ressource.Mitarbeiter is PersonalModul.Personal)
            {
                ucPersonal.Mitarbeiter = ressource.Mitarbeiter as PersonalModul.Personal;
                raMitarbeiter.Checked = true;
            }
            if (ressource.Mitarbeiter is PersonalModul.Leiharbeiter)
            {
                ucLeiharbeiter.Leiharbeiter = ressource.Mitarbeiter as PersonalModul.Leiharbeiter;
                raLeiharbeiter.Checked = true;
            }
            // Called directly because setting Checked to its existing value raises no event, and
            // the picker visibility would otherwise not be set.
            raMitarbeiter_CheckedChanged(this, EventArgs.Empty);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            if (DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // Only the picker of the checked radio is read; a selection left in the hidden
                    // picker is ignored.
                    if (raMitarbeiter.Checked)
                    {
                        if (ucPersonal.Mitarbeiter == null)
                        {
                            System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Es muss ein Mitarbeiter angegeben werden."), Sprachtools.Translate("Hinweis"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                            e.Cancel = true;
                            return;
                        }
                        ressource.Mitarbeiter = ucPersonal.Mitarbeiter;
                    }
                    else
                    {
                        if (ucLeiharbeiter.Leiharbeiter == null)
                        {
                            System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Es muss ein Leiharbeiter angegeben werden."), Sprachtools.Translate("Hinweis"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                            e.Cancel = true;
                            return;
                        }
                        ressource.Mitarbeiter = ucLeiharbeiter.Leiharbeiter;
                    }
                    // Save runs the entity validation, so a record with neither project nor task
                    // throws here and is handled below.
                    ressource.SollStunden = tbSollstunden.Value;
                    ressource.Save();
                }
                catch (Exception ex)
                {
                    // The exception is passed to ZephirEvents.Notification, and cancelling the
                    // close keeps the entered values in the dialog.
                    e.Cancel = true;
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
                }
            }
        }

        private void raMitarbeiter_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons are wired to this handler, so exactly the picker belonging to the
            // checked one is visible.
            ucPersonal.Visible = raMitarbeiter.Checked;
            ucLeiharbeiter.Visible = raLeiharbeiter.Checked;
        }
    }

}
