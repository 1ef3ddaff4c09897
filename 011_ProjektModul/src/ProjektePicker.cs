/*
 * A Windows Forms picker that holds one selected Projekt and mirrors its number and description
 * into two text boxes. The selection can be set directly, by ID, by number, through a search
 * dialog, or by validating typed text. Each successful path goes through the Projekt setter, which
 * updates the boxes and raises the base picker's selection-changed notification. When a number
 * lookup fails, the stored project is cleared while the typed text stays in the box.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Interfaces;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;

namespace ProjektModul
{
    public partial class ProjektePicker : BasePicker, IProjektPicker
    {
        private Projekt projekt = null;
        string nummer = "";

        public ProjektePicker()
            : base(true)
        {
            InitializeComponent();
            User user = User.Current;
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Projekt Projekt
        {
            get { return projekt; }
            // Both text boxes are filled or cleared before the value is stored, and the base
            // picker is notified last, so listeners see a selection whose boxes already match it.
            set
            {
                if (value != null)
                {
                    tbNummer.Text = value.Nummer;
                    tbBezeichnung.Text = value.Bezeichnung;
                }
                else
                {
                    tbNummer.Text = "";
                    tbBezeichnung.Text = "";
                }
                projekt = value;
                base.OnAuswahlGeändert();
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ProjektValidieren { get { return false; } set { } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int DatensatzID { get { return ProjektID; } set { ProjektID = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ProjektID
        {
            get { return DatensatzToolkit.GetNullSafeID(projekt); }
            set
            {
                // An ID that fails IsValidID clears the selection instead of loading a project.
                if (DatensatzToolkit.IsValidID(value))
                {
                    this.Projekt = new Projekt(value);
                }
                else
                    this.Projekt = null;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ProjektNummer
        {
            get { return tbNummer.Text; }
            set
            {
                try
                {
                    // Null or empty text clears the selection, and any other value is looked up by
                    // number.
                    if (value != null && value != "")
                        this.Projekt = ProjektModul.Projekt.GetProjektbyNumber(User, value);
                    else
                        this.Projekt = null;
                    nummer = value;
                }
                catch (Exception ex)
                {
                    // The field is assigned directly rather than through the setter, so the text
                    // box keeps the unmatched number. The change is then signalled and the
                    // exception is rethrown to the caller.
                    projekt = null;
                    // Zurücksetzen, falls nicht gefunden, für Validierung.
                    tbNummer.Text = value;
                    base.OnAuswahlGeändert();
                    throw ex;
                }
            }
        }

        #region IBasePicker-Member
        protected override bool Suchen()
        {
            using (ProjektFormular auswahlform = new ProjektFormular(true, this.projekt))
            {
                // The dialog opens with the current project and is owned by the parent form. Only
                // OK copies its AktProjekt into the picker, and the return value tells the base
                // picker whether a choice was made.
                if (auswahlform.ShowDialog(this.ParentForm) == DialogResult.OK)
                {
                    this.Projekt = auswahlform.AktProjekt;
                    return true;
                }
                else
                    return false;
            }
        }

        protected override void PickerValidating()
        {
            try
            {
                // Empty text clears any selection. Text equal to the current project's number
                // returns early without a lookup, so leaving the field unchanged keeps the
                // selection.
                if (tbNummer.Text == "")
                {
                    if (this.Projekt != null)
                        this.Projekt = null;
                    return;
                }
                else if (this.Projekt != null && this.Projekt.Nummer == tbNummer.Text)
                    return;
                else
                    this.Projekt = ProjektModul.Projekt.GetProjektbyNumber(User, tbNummer.Text);
            }
            catch (ApplicationException)
            {
                // Only ApplicationException is caught here. The field is cleared without a change
                // notification, and the exception keeps propagating.
                projekt = null;
                throw;
            }
        }
        #endregion
    }
}
