/*
 * Contract for a test-plan picker control that also reports content changes and protection state,
 * assigns a plan to an IPrüfling record and loads a plan by its integer ID.
 */
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Misc;

namespace WaWi.Artikel.Artikelstamm
{
    public interface IPrüfplanPickerWaWiExt:IContentchangeableControl,IProtectableControl
    {
        void PrüflingPlanZuordnen(IPrüfling datensatz);
        void LoadPlanIntoPicker(int planID);
    }
}
