/*
 * A WinForms picker control that shows one selected ArtistRole by name in tbBezeichnung. The
 * selection comes either from a search dialog in Suchen or from a record ID set through
 * DatensatzID, which loads the role over StreamDBStatic.StreamDbCon. Both paths go through the
 * AktRole setter, which refreshes the text boxes and raises the selection-changed notification of
 * BasePicker.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;

namespace EDIFACT.StreamDB
{
    public class ArtistRolePicker : BasePicker
    {
        private ArtistRole aktrole;
        private IContainer components;

        public ArtistRolePicker() : base(true)
        {
            InitializeComponent();
        }

        private void FüllePicker()
        {
            // The number box is always blanked; only the role name is shown.
            if (this.AktRole != null)
            {
                tbNummer.Text = "";
                tbBezeichnung.Text = this.AktRole.RoleName;
            }
            else
                ClearPicker();
        }

        private void ClearPicker()
        {
            tbNummer.Text = "";
            tbBezeichnung.Text = "";
        }

        protected override bool Suchen()
        {
            // The dialog is disposed when the block ends, so AktRolle is read from it inside the
            // using.
            using (ArtistRoleFormular AF = new ArtistRoleFormular(true))
            {
                if (AF.ShowDialog(this) == DialogResult.OK)
                {
                    // Assigning through the property both fills the boxes and raises the change
                    // notification.
                    this.AktRole = AF.AktRolle;
                    FüllePicker();
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        protected override void PickerValidating()
        {
        }

        public ArtistRole AktRole
        {
            get
            {
                return this.aktrole;
            }
            set
            {
                this.aktrole = value;
                FüllePicker();
                base.OnAuswahlGeändert();
            }
        }

        public override int DatensatzID
        {
            get
            {
                // A null selection maps to 0, the same value the setter treats as no role.
                if (AktRole == null)
                    return 0;
                else
                    return AktRole.ID;
            }
            set
            {
                if (value == 0)
                {
                    AktRole = null;
                }
                else
                {
                    // The role is loaded before it is assigned to AktRole, so the change
                    // notification carries the loaded role.
                    ArtistRole role = new ArtistRole(StreamDBStatic.StreamDbCon);
                    // If no row has this ID, Load leaves the role at ID 0, so the getter then
                    // returns 0 even though AktRole is not null.
                    role.Load(value);
                    AktRole = role;
                }

                FüllePicker();
            }
        }

        private void ArtistRolePicker_Validating(object sender, CancelEventArgs e)
        {
            PickerValidating();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ((ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            this.toolTip.SetToolTip(this.buSuchen, "Suchen - F3");
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "ArtistRolePicker";
            this.Validating += new CancelEventHandler(this.ArtistRolePicker_Validating);
            ((ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.OhneNummerneingabe = true;
            this.PerformLayout();
        }
    }
}
