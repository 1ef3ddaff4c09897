using WindowsControlLibrary.SpecialControls;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// The two lists of the production order search panel as the order mask uses them: the found orders
	/// (vlvSearchResults) and the sub-orders of the chosen order (lvUnterauftraege).
	/// </summary>
	public partial class FertigungsauftragSuchPanel
	{
		/// <summary>
		/// False after the sub-order list's context menu was closed: the order mask then skips showing its
		/// menu once and sets it back to true (FertigungsauftragSuchPanel.4.cs, OnUnterauftrag_DoubleClick).
		/// </summary>
		public bool contextmenushow = true;

		public ToolTipVirtualListView AufträgeListView
		{
			get { return vlvSearchResults; }
		}

		public PPSComponentTreeView UnteraufträgeListView
		{
			get { return lvUnterauftraege; }
		}
	}
}
