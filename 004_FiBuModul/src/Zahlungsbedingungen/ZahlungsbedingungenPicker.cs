/*
 * Picker control for choosing a payment term by its Matchcode. A typed number is checked in
 * PickerValidating, which loads the record and refuses hidden ones. The search route opens
 * ZahlungsbedingungFormular seeded with the typed number. Both routes end in the Zahlungsbedingung
 * setter, which raises OnAuswahlGeändert and fills the number and description boxes.
 */
using System.Windows.Forms;
using System.ComponentModel;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace FiBuModul.Zahlungsbedingungen
{
    public class ZahlungsbedingungenPicker : BasePicker
    {
        Zahlungsbedingung zahlungsbedingung;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Zahlungsbedingung Zahlungsbedingung
        {
            get
            {
                return this.zahlungsbedingung;
            }
            set
            {
                // OnAuswahlGeändert fires before the text boxes are updated, so handlers see the
                // new object but still the old box text.
                this.zahlungsbedingung = value;
                this.OnAuswahlGeändert();
                if (value != null)
                {
                    this.tbNummer.Text = value.Matchcode;
                    this.tbBezeichnung.Text = value.BezeichnungÜbersetzt;
                }
                else
                {
                    this.tbNummer.Text = "";
                    this.tbBezeichnung.Text = "";
                }
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ZahlungsbedingungID
        {
            get
            {
                // 0 stands for no selection in both directions. Setting a nonzero ID loads that
                // record through the picker's User and throws if it does not exist.
                if (zahlungsbedingung == null)
                {
                    return 0;
                }
                return zahlungsbedingung.ID;
            }
            set
            {
                if (value == 0)
                {
                    Zahlungsbedingung = null;
                    return;
                }
                Zahlungsbedingung = new Zahlungsbedingung(User, value);
            }
        }
        #region pickerspezifische Methoden

        /// <summary>
        /// An empty box clears the selection. Otherwise the Matchcode constructor loads the record,
        /// throwing an ApplicationException when it is missing, and a hidden term is refused with a
        /// record-not-found error.
        /// </summary>
        protected override void PickerValidating()
        {
            if (this.tbNummer.Text == "")
            {
                this.Zahlungsbedingung = null;
                return;
            }
            Zahlungsbedingung Zahlungsbedingung = new Zahlungsbedingung(User, this.tbNummer.Text);
            if (Zahlungsbedingung.Hidden)
                throw new ZephirRecordNotFoundException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Geben Sie eine gültige Zahlungsbedingungsnummer ein."));
            this.Zahlungsbedingung = Zahlungsbedingung;
        }

        protected override bool Suchen()
        {
            // Only an OK result changes the selection, and the return value tells the base picker
            // whether it did.
            using (ZahlungsbedingungFormular ZahlungsbedingungFormular = new ZahlungsbedingungFormular(User, true, this.tbNummer.Text))
            {
                if (ZahlungsbedingungFormular.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    this.Zahlungsbedingung = ZahlungsbedingungFormular.Zahlungsbedingung;
                    return true;
                }
                return false;
            }
        }
        #endregion

        public ZahlungsbedingungenPicker()
            : base(true)
        {
            this.InitializeComponent();
            User User = WindowsControlLibrary.Benutzerverwaltung.User.Current;
        }

        private System.ComponentModel.IContainer components;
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
            this.Name = "ZahlungsbedingungenPicker";
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit(); this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
