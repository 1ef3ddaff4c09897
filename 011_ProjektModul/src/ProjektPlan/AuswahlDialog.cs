/*
 * Shows a small dialog in which the user picks the Bearbeiter, the Zuarbeiter or both of a
 * ProjektSchritt, and hands back their IDs. The constructor puts the names of the step's two
 * people on two check boxes, looking each one up through the PersonalPicker or the
 * LeiharbeiterPicker depending on its type, and keeps each ID in the box's Tag. It also presets
 * which boxes are checked and enabled, based on the current user. When the dialog closes,
 * OnClosing copies the Tags of the checked boxes into SelectedID, which the caller reads
 * afterwards.
 */
using WindowsControlLibrary.BaseControls;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using WindowsControlLibrary;
using PersonalModul;
using PersonalModul.Leiharbeiter;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;

namespace ProjektModul.ProjektPlan
{
	/// <summary>
	/// Zusammenfassende Beschreibung für AuswahlDialog.
	/// </summary>
	public class AuswahlDialog : ZephirDialog
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirLabel laText;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbBearbeiter;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbZuarbeiter;
        /// <summary>
        /// Used only to turn an ID into a name; it is not added to Controls, so it is never shown.
        /// </summary>
        private PersonalPicker perspicker;
        private LeiharbeiterPicker leihpicker;
        /// <summary>
        /// Filled in OnClosing with zero to two boxed IDs and empty until then.
        /// </summary>
        private ArrayList selectedid = new ArrayList(2);

		public AuswahlDialog(ProjektSchritt Aktschritt)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

            // Without a logged-in user both boxes keep their placeholder texts, stay unchecked and
            // get no Tag, so SelectedID stays empty.
            if (User.Current == null) return;
            // Type 0 means the ID is a PersID and type 1 a Leiharbeiter ID; any other type keeps
            // the placeholder text but still stores the ID in Tag.
            if (Aktschritt.BearbeiterTyp == 0)
            {
                this.perspicker.PersID = Aktschritt.BearbeiterID;
                this.cbBearbeiter.Text = this.perspicker.Mitarbeiter.VollName;
            }
            else if (Aktschritt.BearbeiterTyp == 1)
            {
                this.leihpicker.LeihArbID = Aktschritt.BearbeiterID;
                this.cbBearbeiter.Text = this.leihpicker.Leiharbeiter.VollName;
            }
            this.cbBearbeiter.Tag = Aktschritt.BearbeiterID;
            this.cbBearbeiter.Checked = true;

            if (Aktschritt.ZuarbeiterTyp == 0)
            {
                this.perspicker.PersID = Aktschritt.ZuarbeiterID;
                this.cbZuarbeiter.Text = this.perspicker.Mitarbeiter.VollName;
            }
            else if (Aktschritt.ZuarbeiterTyp == 1)
            {
                this.leihpicker.LeihArbID = Aktschritt.ZuarbeiterID;
                this.cbZuarbeiter.Text = this.leihpicker.Leiharbeiter.VollName;
            }
            this.cbZuarbeiter.Tag = Aktschritt.ZuarbeiterID;
            // A user who is the Bearbeiter cannot add the Zuarbeiter, and a user who is only the
            // Zuarbeiter is held to that box; everyone else may change both, with only the
            // Bearbeiter checked.
            if (User.Current.PersID == Aktschritt.BearbeiterID)
            {
                this.cbZuarbeiter.Enabled = false;
                this.cbBearbeiter.Checked = true;
            }
            else if (User.Current.PersID == Aktschritt.ZuarbeiterID)
            {
                this.cbBearbeiter.Checked = false;
                this.cbBearbeiter.Enabled = false;
                this.cbZuarbeiter.Checked = true;
            }
		}
   
        public ArrayList SelectedID
        {
            get { return selectedid; }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            try
            {
                // When both boxes are checked, the Bearbeiter ID comes first; with neither checked
                // the list stays empty.
                if (this.cbZuarbeiter.Checked && this.cbBearbeiter.Checked)
                {
                    this.selectedid.Add(this.cbBearbeiter.Tag);
                    this.selectedid.Add(this.cbZuarbeiter.Tag);
                }
                else if (!this.cbZuarbeiter.Checked && this.cbBearbeiter.Checked)
                {
                    this.selectedid.Add(this.cbBearbeiter.Tag);
                }
                else if (this.cbZuarbeiter.Checked && !this.cbBearbeiter.Checked)
                {
                    this.selectedid.Add(cbZuarbeiter.Tag);
                }
                selectedid.TrimToSize();
            }
            catch
            {
                // On failure base.OnClosing is skipped, so the Closing event is not raised for
                // this close.
                ZephirEvents.Notification(Sprachtools.Translate("Fehler beim Auswählen der Bearbeiter"));
                return;
            }
            base.OnClosing (e);
        }

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.laText = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbBearbeiter = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbZuarbeiter = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.perspicker = new PersonalModul.PersonalPicker();
            this.leihpicker = new PersonalModul.Leiharbeiter.LeiharbeiterPicker();
            this.SuspendLayout();
            // 
            // laText
            // 
            this.laText.AutoSize = true;
            this.laText.Location = new System.Drawing.Point(12, 13);
            this.laText.Name = "laText";
            this.laText.Size = new System.Drawing.Size(209, 15);
            this.laText.TabIndex = 1003;
            this.laText.Text = "Bitte wählen Sie den Be- / Zuarbeiter ";
            this.laText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbBearbeiter
            // 
            this.cbBearbeiter.AutoSize = true;
            this.cbBearbeiter.Location = new System.Drawing.Point(15, 45);
            this.cbBearbeiter.Name = "cbBearbeiter";
            this.cbBearbeiter.Size = new System.Drawing.Size(97, 19);
            this.cbBearbeiter.TabIndex = 1004;
            this.cbBearbeiter.Text = "<Bearbeiter>";
            this.cbBearbeiter.UseVisualStyleBackColor = true;
            // 
            // cbZuarbeiter
            // 
            this.cbZuarbeiter.AutoSize = true;
            this.cbZuarbeiter.Location = new System.Drawing.Point(15, 70);
            this.cbZuarbeiter.Name = "cbZuarbeiter";
            this.cbZuarbeiter.Size = new System.Drawing.Size(96, 19);
            this.cbZuarbeiter.TabIndex = 1005;
            this.cbZuarbeiter.Text = "<Zuarbeiter>";
            this.cbZuarbeiter.UseVisualStyleBackColor = true;
            // 
            // perspicker
            // 
            this.perspicker.BewerberAusblenden = false;
            this.perspicker.Location = new System.Drawing.Point(0, 0);
            this.perspicker.Mitarbeiter = null;
            this.perspicker.Name = "perspicker";
            this.perspicker.Size = new System.Drawing.Size(232, 21);
            this.perspicker.TabIndex = 0;
            // 
            // leihpicker
            // 
            this.leihpicker.Leiharbeiter = null;
            this.leihpicker.Location = new System.Drawing.Point(0, 0);
            this.leihpicker.Name = "leihpicker";
            this.leihpicker.Size = new System.Drawing.Size(232, 21);
            this.leihpicker.TabIndex = 0;
            // 
            // AuswahlDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(257, 153);
            this.Controls.Add(this.cbZuarbeiter);
            this.Controls.Add(this.cbBearbeiter);
            this.Controls.Add(this.laText);
            this.Name = "AuswahlDialog";
            this.Controls.SetChildIndex(this.laText, 0);
            this.Controls.SetChildIndex(this.cbBearbeiter, 0);
            this.Controls.SetChildIndex(this.cbZuarbeiter, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}
}
