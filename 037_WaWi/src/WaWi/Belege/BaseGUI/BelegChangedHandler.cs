/*
 * Callback that receives the changed IBeleg and no sender argument.
 */
using WaWi.Belege.Interfaces;

namespace WaWi.Belege.BaseGUI
{
    public delegate void BelegChangedHandler(IBeleg Beleg);
}
