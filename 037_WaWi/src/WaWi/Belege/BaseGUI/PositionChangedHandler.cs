/*
 * Callback that receives the changed IArtikelPosition and no sender argument.
 */
using WaWi.Belege.Interfaces;

namespace WaWi.Belege.BaseGUI
{
    public delegate void PositionChangedHandler(IArtikelPosition Position);
}
