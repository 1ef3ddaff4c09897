/*
 * A picker control that holds one Werkzeug and mirrors it into a number textbox and a description
 * textbox. Assigning the Werkzeug, or a different number, goes through Changed, which refreshes
 * both textboxes and raises OnAuswahlGeändert; Text is simply an alias for the number. A number is
 * resolved by constructing a Werkzeug from it, and on failure the previous tool is restored before
 * a ZephirConstraintException is thrown. Suchen picks a tool through a search dialog, and
 * PickerValidating commits the typed number when the field is left.
 */
using System;
using System.ComponentModel;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PPS.Ressourcen.Werkzeug
{
    public class WerkzeugPicker : BasePicker
    {
        /// <summary>
        /// Null means no tool is selected, which Changed shows as two empty textboxes.
        /// </summary>
        private Werkzeug werkzeug;

        /// <summary>
        /// Erstellt einen neuen <see cref="WerkzeugPicker"/>.
        /// </summary>
        public WerkzeugPicker() : base(true)
        {
            werkzeug    = null;
            User        = User.Current;

            InitializeComponent();
        }

        /// <summary>
        /// Das eingegebene <see cref="Werkzeug"/>.
        /// </summary>
        public Werkzeug Werkzeug
        {
            get
            {
                return werkzeug;
            }

            set
            {
                werkzeug = value;

                Changed();
            }
        }

        /// <summary>
        /// Die Werkzeugnummer des eingebenen <see cref="Werkzeug"/>.
        /// </summary>
        /// <exception cref="ZephirConstraintException">Wirft die Exception, wenn die übergebene Werkzeugnummer ungültig ist.</exception>
        public string WerkzeugNummer
        {
            get
            {
                return werkzeug == null ? "" : werkzeug.Nummer;
            }

            set
            {
                // Null or empty input is ignored, so this setter can never clear the selection;
                // only assigning Werkzeug = null does. Re-entering the current number is skipped
                // too, so no reload and no change event happen.
                if (value != null && !value.Equals(""))
                    if (werkzeug == null || !value.Equals(werkzeug.Nummer))
                    {
                        var tmp = werkzeug;

                        try
                        {
                            werkzeug = new Werkzeug(value);

                            Changed();
                        }
                        catch (Exception ex)
                        {
                            // Restores the previous tool so a failed lookup leaves the selection
                            // as it was before the call.
                            werkzeug = tmp;

                            throw new ZephirConstraintException(Sprachtools.Translate("Die übergebene Werkzeugnummer ist ungültig."), ex);
                        }
                    }
            }
        }

        protected override bool Suchen()
        {
            // The dialog starts with the typed text as its search term, and the owner falls back
            // to the main window when the control is not placed on a form.
            using (WerkzeugeFormular suche = new WerkzeugeFormular(true, tbNummer.Text))
                if (suche.ShowDialog(FindForm() ?? ZephirBaseForm4.MainWindow) == System.Windows.Forms.DialogResult.OK)
                {
                    // Assigns through the property, not the field, so both textboxes and the
                    // selection event are updated.
                    Werkzeug = suche.GewaehltesWerkzeug;

                    return true;
                }

            return false;
        }

        public override string Text
        {
            get
            {
                return WerkzeugNummer;
            }

            set
            {
                WerkzeugNummer = value;
            }
        }

        protected override void PickerValidating()
        {
            var xTmp = werkzeug;

            // Leeres Feld beim Verlassen mit der bisherigen Nummer füllen
            if (tbNummer.Text.Equals(""))
                tbNummer.Text = WerkzeugNummer;

            try
            {
                // An invalid number is swallowed below, so leaving the field never fails; the
                // previous tool stays selected while the textbox keeps the typed text.
                WerkzeugNummer = tbNummer.Text;
            }
            catch (Exception)
            {
                werkzeug = xTmp;
            }
        }

        private void Changed()
        {
            if (werkzeug == null)
            {
                tbNummer.Text       = "";
                tbBezeichnung.Text  = "";

                OnAuswahlGeändert();
            }
            else
            {
                // The number comes from the getter, which returns werkzeug.Nummer because werkzeug
                // is not null in this branch.
                tbNummer.Text       = WerkzeugNummer;
                tbBezeichnung.Text  = werkzeug.Bezeichnung;

                OnAuswahlGeändert();
            }
        }

        /// <summary>
        /// Stellt fest, ob das <see cref="WerkzeugPicker"/> fokusiert ist
        /// </summary>
        public bool getFocus
        {
            get
            {
                return tbNummer.Focused;
            }
        }

        /// <summary>
        /// Setzt den Fokus auf das WerkzeugPicker
        /// </summary>
        public void setFocus()
        {
            tbNummer.Focus();
        }

        #region Windows Form Designer generated code

        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ((ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();

            this.Name = "WerkzeugPicker";

            ((ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
