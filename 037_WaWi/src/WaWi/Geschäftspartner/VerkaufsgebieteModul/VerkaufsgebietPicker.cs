/*
 * A picker control for selecting a sales territory. The Verkaufsgebiet setter is the single path
 * that stores the selection, raises the change notification and fills the code and label boxes.
 * The ID, DatensatzID and number setters build or clear an object and route through that setter,
 * as do the search dialog and the validation of a typed code.
 */
using KundenModul.VerkaufsgebieteModul;
using System.Windows.Forms;
using WindowsControlLibrary.Base;

namespace WaWi.Geschäftspartner.VerkaufsgebieteModul
{
    public class VerkaufsgebietPicker : BasePicker
    {
        private Verkaufsgebiete verkaufsgebiet;
        private System.ComponentModel.IContainer components;

        #region Konstruktoren
        public VerkaufsgebietPicker()
            : base(false)
        {
            InitializeComponent();
        }
        #endregion
        #region Eigenschaften
        public Verkaufsgebiete Verkaufsgebiet
        {
            get
            {
                return this.verkaufsgebiet;
            }
            set
            {
                this.verkaufsgebiet = value;
                // The notification fires before the text boxes are updated, so handlers see the
                // new object while the boxes still show the old text.
                this.OnAuswahlGeändert();
                if (value != null)
                {
                    this.tbCode.Text = value.Nummer;
                    this.tbBezeichnung.Text = value.Bezeichnung;
                }
                else
                {
                    this.tbCode.Text = "";
                    this.tbBezeichnung.Text = "";
                }
            }
        }
        public int VerkaufsgebietID
        {
            // ID 0 stands for no selection: the getter returns 0 when nothing is selected, and the
            // setter turns 0 back into null.
            get { return verkaufsgebiet != null ? verkaufsgebiet.verkaufsgebietID : 0; }
            set
            {
                // Any nonzero ID builds a new Verkaufsgebiete for the current User, even when it
                // matches the current selection.
                Verkaufsgebiete x = value == 0 ? null : new Verkaufsgebiete(User, value);
                this.Verkaufsgebiet = x;
            }
        }
        public override int DatensatzID
        {
            get { return VerkaufsgebietID; }
            set { VerkaufsgebietID = value; }
        }
        public string Verkaufsgebietsnummer
        {
            get { return verkaufsgebiet != null ? verkaufsgebiet.Nummer : null; }
            set
            {
                // Both null and an empty string clear the selection, and any other text is passed
                // on to build a territory by its number.
                Verkaufsgebiete x = null;
                if (value != null) 
                    if (value != "")
                        x = new Verkaufsgebiete(User, value);
                    else
                        x = null;
               
                this.Verkaufsgebiet = x;
            }
        }
        #endregion

        protected override bool Suchen()
        {
            using (VerkaufsgebieteFormular formular = new VerkaufsgebieteFormular(User, true))
            {
                if (formular.ShowDialog(this) == DialogResult.OK)
                {
                    this.Verkaufsgebiet = formular.GewähltesVerkaufsgebiet;
                    return true;
                }
            }
            // Cancelling the dialog leaves the current selection unchanged and reports that
            // nothing was picked.
            return false;
        }

        protected override void PickerValidating()
        {
            // An empty code clears the selection. Otherwise the typed text is treated as a number,
            // and both boxes are refilled from the object built from it.
            if (tbCode.Text == "")
            {
                this.Verkaufsgebietsnummer = "";
                return;
            }
            this.Verkaufsgebietsnummer = tbCode.Text;
        }

        #region Vom Komponenten-Designer generierter Code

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
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            //
            // toolTip
            //
            this.toolTip.SetToolTip(this.buSuchen, "Suchen - F3");
            // 
            // tbBezeichnung
            //
            this.tbBezeichnung.Size = new System.Drawing.Size(107, 21);
            // 
            // VerkaufsgebietPicker
            // 
            this.Name = "VerkaufsgebietPicker";
            this.Size = new System.Drawing.Size(224, 21);
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
