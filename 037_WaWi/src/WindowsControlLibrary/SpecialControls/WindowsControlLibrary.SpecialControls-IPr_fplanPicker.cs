/*
 * Picker contract that assigns a plan to an IPrüfling record or loads a plan by ID.
 */
using System.Windows.Forms;


namespace WindowsControlLibrary.SpecialControls
{
	public interface IPrüfplanPickerWaWiExt:IContentchangeableControl, IProtectableControl
	{
        void PrüflingPlanZuordnen(Misc.IPrüfling datensatz);
        void LoadPlanIntoPicker(int planID); 
		
		
	}
}
