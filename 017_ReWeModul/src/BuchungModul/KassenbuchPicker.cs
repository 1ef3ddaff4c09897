/*
 * Lets the user pick a Kassenbuch by typing its number or by searching in a dialog, and shows its
 * number, name and opening and closing balances. Every change of selection goes through the
 * Kassenbuch property, which fills or clears the four fields and then raises OnAuswahlGeändert;
 * PickerValidating, Suchen and KassenbuchID all assign through it. The KassenbuchValidieren flag
 * decides whether a failed lookup during validation is rethrown or only clears the selection.
 */
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Media;

using Fenvito;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using GeschäftspartnerModul;
using FiBuModul;


using ReWeModul.Kassenbuch;

namespace BuchungModul
{
    public partial class KassenbuchPicker : BasePicker
    {
        #region Felder
        /// <summary>
        /// Current selection; null means nothing is picked, and the fields then show empty text and
        /// zero balances.
        /// </summary>
        private Kassenbuch _kassenbuch;
        private bool isProtected;
        private bool kassenbuchValidieren = true;
        #endregion Felder

        #region Konstruktor
        public KassenbuchPicker()
            : base(true)
        {
            // InitializeComponent calls Controls.SetChildIndex on tbCode, which throws unless that
            // control is a child, so a temporary box is added first; after layout it is removed,
            // disposed and set to null, leaving the picker without a code field.
            tbCode = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.Controls.Add(tbCode);
            InitializeComponent();
            this.Controls.Remove(tbCode);
            tbCode.Dispose();
            tbCode = null;
        }
        #endregion Konstruktor
        #region Eigenschaften

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Kassenbuch Kassenbuch
        {
            get
            {
                return _kassenbuch;
            }

            set
            {
                _kassenbuch = value;
                if (value != null)
                {
                    tbNummer.Text = value.Nummer.ToString();
                    tbBezeichnung.Text = value.Bezeichnung;
                    tbAnfangsbestand.Value = value.Anfangsbestand;
                    tbEndbestand.Value = value.Endbestand;

                }
                else
                {
                    tbNummer.Text = "";
                    tbBezeichnung.Text = "";
                    tbAnfangsbestand.Value = 0;
                    tbEndbestand.Value = 0;
                }
                // Raised on every assignment, including null and a repeat of the same object.
                OnAuswahlGeändert();
            }

        }

        /// <summary>
        /// -1 means no selection in both directions: the getter returns it when nothing is picked,
        /// and setting it clears the picker; any other value builds a Kassenbuch from User and that
        /// ID.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int KassenbuchID
        {
            get
            {
                if (_kassenbuch != null)
                    return _kassenbuch.ID;
                else return -1;
            }

            set
            {
                if (value == -1)
                    Kassenbuch = null;
                else
                    Kassenbuch = new Kassenbuch(User, value);
            }
        }

        public override bool Protected
        {
            get { return isProtected; }
            set
            {
                isProtected = value;
                TabStop = !isProtected;
                // Only the search button and the number box follow the flag; the name box and both
                // balance boxes are set protected for either value, so they never take input here.
                buSuchen.Enabled = !isProtected;
                tbAnfangsbestand.Protected = true;
                tbEndbestand.Protected = true;
                tbBezeichnung.Protected = true;
                tbNummer.Protected = isProtected;
            }
        }
        #endregion Eigenschaften
        #region private Methoden und Events

        protected override void PickerValidating()
        {
            try
            {
                // Empty text clears the selection; otherwise the text is parsed as an int and the
                // Kassenbuch is loaded by that number, e.g. "12" loads number 12.
                if (tbNummer.Text == "")
                {
                    Kassenbuch = null;
                }
                else
                {
                    int nummer = int.Parse(tbNummer.Text);
                    Kassenbuch = ReWeModul.Kassenbuch.Kassenbuch.KassenbuchLaden(User, nummer);
                }
            }
            catch (Exception)
            {
                // Any failure, such as a FormatException for "abc" or a failed load, first clears
                // the selection; the exception reaches the caller only when KassenbuchValidieren
                // is true.
                Kassenbuch = null;
                if (kassenbuchValidieren)
                    throw;
            }
        }

        /// <summary>
        /// bestimmt, ob beim Validieren die gewählte Nummer geprüft werden soll
        /// </summary>
        public bool KassenbuchValidieren
        {
            get { return kassenbuchValidieren; }
            set { kassenbuchValidieren = value; }
        }

        protected override bool Suchen()
        {
            using (KassenbuchFormular kbForm = new KassenbuchFormular(User, true))
            {
                if (kbForm.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // An InvalidOperationException from the assignment is shown as a
                        // notification and the method still returns true because the dialog was
                        // confirmed; a cancelled dialog returns false and leaves the selection
                        // unchanged.
                        Kassenbuch = kbForm.GewählteKassenbuch;
                    }
                    catch (InvalidOperationException invalid)
                    {
                        ZephirEvents.Notification(invalid);
                    }
                    return true;
                }
                return false;
            }
        }

        public void KassenbuchSuchen()
        {
            // Public entry to the same search; its result is dropped.
            Suchen();
        }
        #endregion private Methoden und Events


    } // public class KassenbuchPicker
}
