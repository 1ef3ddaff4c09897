/*
 * Declares the private Positionsart enum and forwards both ITechnologieEditForm ShowDialog members
 * to the form's own modal ShowDialog.
 */
namespace PPS.Planung.Technologien
{
    using System.Windows.Forms;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.Interfaces;

    public partial class TechnologieEditForm : ZephirBaseForm2, ITechnologieEditForm
    {
        private enum Positionsart
        {
            EigenleistungRessource,
            Material,
            Baugruppe,
            Arbeitsgang,
            Fremdleistung
        }

        /// <summary>
        /// As an explicit implementation, this member is not callable through this, so
        /// this.ShowDialog() binds to the public ShowDialog and does not recurse.
        /// </summary>
        DialogResult ITechnologieEditForm.ShowDialog()
        {
            return this.ShowDialog();
        }

        /// <summary>
        /// Forwards the same way, passing owner through to the ShowDialog overload that takes an
        /// owner.
        /// </summary>
        DialogResult ITechnologieEditForm.ShowDialog(IWin32Window owner)
        {
            return this.ShowDialog(owner);
        }
    }
}
