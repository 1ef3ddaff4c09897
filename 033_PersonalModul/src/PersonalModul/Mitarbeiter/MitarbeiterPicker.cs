/*
 * Lets the user pick either a regular employee or a temporary worker in one control. A combo box
 * of MitarbeiterTyp values decides which of two overlapping picker controls is shown, and the
 * Mitarbeiter property reads from or writes to the picker that matches the current selection. A
 * change of selection, by the user or by code, runs the handler that swaps their visibility. Any
 * type other than Personal or Fremdpersonal throws NotImplementedException.
 */
using System.ComponentModel;
using System.Windows.Forms;
using PersonalModul.Leiharbeiter;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
// ReSharper disable InconsistentNaming

namespace PersonalModul.Mitarbeiter
{
    public class MitarbeiterPicker : UserControl
    {
        public MitarbeiterPicker()
        {
            InitializeComponent();
            
            // Without a current user the combo box gets no items and no type is preselected.
            if(User.Current == null) return;

            cobMitarbeiterTyp.Items.AddRange(MitarbeiterTyp.GetValues());

            // InitializeComponent has already wired SelectedIndexChanged, so this assignment also
            // shows ucPersonal and hides ucFremdPersonal.
            cobMitarbeiterTyp.SelectedItem = MitarbeiterTyp.Personal;
        }

        public IMitarbeiter Mitarbeiter
        {
            get
            {
                if(cobMitarbeiterTyp.SelectedItem as MitarbeiterTyp == MitarbeiterTyp.Personal)
                {
                    return ucPersonal.Mitarbeiter;
                }
                else if(cobMitarbeiterTyp.SelectedItem as MitarbeiterTyp == MitarbeiterTyp.Fremdpersonal)
                {
                    return ucFremdPersonal.Leiharbeiter;
                }
                else
                {
                    throw new System.NotImplementedException();
                }
            }

            set
            {
                // The selection is switched before the child is set, so the handler shows the
                // right picker first. A null value selects Personal and clears ucPersonal. A value
                // that is not of the class its type implies reaches the picker as null through the
                // as-cast.
                cobMitarbeiterTyp.SelectedItem = value == null ? MitarbeiterTyp.Personal : value.MitarbeiterTyp;

                if(cobMitarbeiterTyp.SelectedItem as MitarbeiterTyp == MitarbeiterTyp.Personal)
                {
                    ucPersonal.Mitarbeiter = value as Personal;
                }
                else if(cobMitarbeiterTyp.SelectedItem as MitarbeiterTyp == MitarbeiterTyp.Fremdpersonal)
                {
                    ucFremdPersonal.Leiharbeiter = value as PersonalModul.Leiharbeiter.Leiharbeiter;
                }
                else
                {
                    throw new System.NotImplementedException();
                }
            }
        }

        private void cobMitarbeiterTyp_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if(cobMitarbeiterTyp.SelectedItem as MitarbeiterTyp == MitarbeiterTyp.Personal)
            {
                ucPersonal.Show();
                ucFremdPersonal.Hide();
            }
            else if(cobMitarbeiterTyp.SelectedItem as MitarbeiterTyp == MitarbeiterTyp.Fremdpersonal)
            {
                ucPersonal.Hide();
                ucFremdPersonal.Show();
            }
            else
            {
                throw new System.NotImplementedException();
            }
        }

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
#pragma warning disable IDE1006 // Benennungsstile

        private IContainer components;
        private WindowsControlLibrary.FenvitoComboBox cobMitarbeiterTyp;
        private PersonalPicker ucPersonal;
        private LeiharbeiterPicker ucFremdPersonal;

#pragma warning restore IDE1006 // Benennungsstile

        /// <summary>
        /// Both pickers fill the same area to the right of the combo box, and only the visibility
        /// handler decides which one is seen. The combo box is added last, so it is docked to the
        /// left first.
        /// </summary>
        private void InitializeComponent()
        {
            this.cobMitarbeiterTyp = new WindowsControlLibrary.FenvitoComboBox();
            this.ucPersonal = new PersonalModul.PersonalPicker();
            this.ucFremdPersonal = new LeiharbeiterPicker();
            this.SuspendLayout();
            // 
            // cobMitarbeiterTyp
            // 
            this.cobMitarbeiterTyp.Dock = System.Windows.Forms.DockStyle.Left;
            this.cobMitarbeiterTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobMitarbeiterTyp.Location = new System.Drawing.Point(0, 0);
            this.cobMitarbeiterTyp.Name = "cobMitarbeiterTyp";
            this.cobMitarbeiterTyp.Size = new System.Drawing.Size(96, 21);
            this.cobMitarbeiterTyp.TabIndex = 2;
            this.cobMitarbeiterTyp.SelectedIndexChanged += new System.EventHandler(this.cobMitarbeiterTyp_SelectedIndexChanged);
            // 
            // ucPersonal
            // 
            this.ucPersonal.BewerberAusblenden = false;
            this.ucPersonal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucPersonal.Location = new System.Drawing.Point(96, 0);
            this.ucPersonal.Mitarbeiter = null;
            this.ucPersonal.Name = "ucPersonal";
            this.ucPersonal.Size = new System.Drawing.Size(320, 24);
            this.ucPersonal.TabIndex = 3;
            // 
            // ucFremdPersonal
            // 
            this.ucFremdPersonal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucFremdPersonal.Leiharbeiter = null;
            this.ucFremdPersonal.Location = new System.Drawing.Point(96, 0);
            this.ucFremdPersonal.Name = "ucFremdPersonal";
            this.ucFremdPersonal.Size = new System.Drawing.Size(320, 24);
            this.ucFremdPersonal.TabIndex = 4;
            // 
            // MitarbeiterPicker
            // 
            this.Controls.Add(this.ucFremdPersonal);
            this.Controls.Add(this.ucPersonal);
            this.Controls.Add(this.cobMitarbeiterTyp);
            this.Name = "MitarbeiterPicker";
            this.Size = new System.Drawing.Size(416, 24);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
