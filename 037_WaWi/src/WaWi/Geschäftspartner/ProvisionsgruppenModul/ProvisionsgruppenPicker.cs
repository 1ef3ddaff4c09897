/*
 * Picker control that holds one Provisionsgruppen object and shows its Nummer and Bezeichnung in
 * the inherited tbCode and tbBezeichnung boxes. The selection can be set by object, by ID or by
 * number. The ID and number setters load the group for the picker's User, and all three routes end
 * in the Provisionsgruppen setter, which raises the change notification and refreshes the text. A
 * group is chosen either by typing a code, resolved during validation, or through the
 * ProvisionsgruppenFormular dialog that Suchen opens.
 */
#region Namespaces

using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;

#endregion Namespaces

using ProvisionsgruppenModul;
namespace WaWi.Geschäftspartner.ProvisionsgruppenModul
{
    public class ProvisionsgruppenPicker : BasePicker
    {
        #region constructors and destructors

        public ProvisionsgruppenPicker() : base(false)
        {
            InitializeComponent();
        }

        #endregion constructors and destructors

        #region others

        private Provisionsgruppen provisionsgruppen;

        public Provisionsgruppen Provisionsgruppen
        {
            get => provisionsgruppen;
            set
            {
                provisionsgruppen = value;
                // Runs before the text boxes change, so handlers see the new object but still the
                // old text.
                OnAuswahlGeändert();
                if (value != null)
                {
                    tbCode.Text = value.Nummer;
                    tbBezeichnung.Text = value.Bezeichnung;
                }
                else
                {
                    tbCode.Text = "";
                    tbBezeichnung.Text = "";
                }
            }
        }

        /// <summary>
        /// 0 stands for no selection in both directions; any other value constructs the group by ID
        /// for the picker's User.
        /// </summary>
        public int ProvisionsgruppenID
        {
            get
            {
                if (provisionsgruppen == null)
                {
                    return 0;
                }
                else
                {
                    return provisionsgruppen.ID;
                }
            }
            set
            {
                if (value == 0)
                {
                    Provisionsgruppen = null;
                }
                else
                {
                    Provisionsgruppen = new Provisionsgruppen(User, value);
                }
            }
        }

        public string Provisionsgruppennummer
        {
            get
            {
                if (provisionsgruppen == null)
                {
                    return null;
                }

                return provisionsgruppen.Nummer;
            }
            set
            {
                // null and an empty string both clear the selection; any other text is handed to
                // the Provisionsgruppen constructor as a number.
                if (value == "" || value == null)
                {
                    Provisionsgruppen = null;
                }
                else
                {
                    Provisionsgruppen = new Provisionsgruppen(User, value);
                }
            }
        }

        protected override bool Suchen()
        {
            // The current code text is given to the dialog as its starting search, and the using
            // block disposes the form whether or not a group was chosen.
            using (ProvisionsgruppenFormular form = new ProvisionsgruppenFormular(User, true, tbCode.Text))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // After OK the form's provisionsgruppen field becomes the selection; any other
                    // result leaves the current selection untouched and returns false.
                    Provisionsgruppen = form.provisionsgruppen;
                    return true;
                }
            }

            return false;
        }

        protected override void PickerValidating()
        {
            // Both branches go through the Provisionsgruppennummer setter, so an empty box clears
            // the selection and any other text reloads the group by that number, even when it is
            // unchanged.
            if (tbCode.Text == "")
            {
                Provisionsgruppennummer = "";
            }
            else
            {
                Provisionsgruppennummer = tbCode.Text;
            }
        }

        #endregion others

        #region dispose

        /// <inheritdoc />
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion dispose

        #region component designer code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            //
            // tbBezeichnung
            //
            this.tbBezeichnung.Size = new System.Drawing.Size(107, 21);
            //
            // ProvisionsgruppenPicker
            //
            this.Name = "ProvisionsgruppenPicker";
            this.Size = new System.Drawing.Size(224, 21);
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion component designer code
    }
}
