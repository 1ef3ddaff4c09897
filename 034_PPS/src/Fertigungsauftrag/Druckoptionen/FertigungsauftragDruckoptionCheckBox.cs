/*
 * Lays out the option checkboxes, then creates an unshown checkbox whose Checked flag records any
 * option change since the last GetFlagFA or SetFlagFA.
 */
namespace PPS.Fertigungsauftrag.Druckoptionen
{
    partial class FertigungsauftragDruckoptionCheckBox
    {
        public FertigungsauftragDruckoptionCheckBox()
        {
            InitializeComponent();
            // Every CheckedChanged handler writes to this box, so it must exist before any option
            // is toggled.
            ChangedEventWrapper = new System.Windows.Forms.CheckBox();
            ChangedEventWrapper.Checked = false;
        }
    }
}
