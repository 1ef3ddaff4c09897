/*
 * Declares a tree view for calculation results that adds nothing to PPSComponentTreeView; its only
 * constructor calls the base constructor, so all behaviour comes from the base class.
 */
namespace PPS.Planung.Technologien.Kalkulation.Controls
{
	using System.Windows.Forms;
	using WindowsControlLibrary.Base;
	using WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary.Globalization;
	using WindowsControlLibrary.SpecialControls;
	using PPS.Enumerations;
	/// <summary>
	/// Zusammenfassung für KalkulationErgebnisTreeView.
	/// </summary>
	public class KalkulationErgebnisTreeView : WindowsControlLibrary.SpecialControls.PPSComponentTreeView
	{
		public KalkulationErgebnisTreeView() : base()
		{
		}
	}
}
