/*
 * Tree view for calculation results that adds nothing to PPSComponentTreeView beyond an empty
 * constructor.
 */
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
	/// <summary>
	/// Summary description for KalkulationErgebnisTreeView.
	/// </summary>
	public class KalkulationErgebnisTreeView : PPSComponentTreeView
	{
		public KalkulationErgebnisTreeView()
		{
		}
	}
}
