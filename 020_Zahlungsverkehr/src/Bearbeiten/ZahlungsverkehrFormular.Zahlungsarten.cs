/*
 * Declares two enums nested in the partial form class, so other code reaches them through the
 * form's type.
 */
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary;

namespace Zahlungsverkehr.Bearbeiten
{
    public partial class ZahlungsverkehrFormular : WindowsControlLibrary.Base.FenvitoBaseForm3
    {
        /// <summary>
        /// Values run from 0 in declared order, so KeineLastschrift is the default of an unset
        /// field, and reordering changes each member's number.
        /// </summary>
        public enum Lastschriftart
        {
            KeineLastschrift,
            ErstLastschrift,
            FolgeLastschrift,
            EinmalLastschrift,
            LetzteLastschrift
        }
        
        public enum SEPAZahlungsart
        {
            Überweisung,
            Basislastschrift,
            Firmenlastschrift
        }
    }
}
