using System.Windows.Forms;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung
{
	public partial class FLSFein
	{
		/// <summary>The separator behind the entries the board adds to the context menu of its order list.</summary>
		private MenuItem miSeparator1 = new MenuItem("-");
	}
}
