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
		/// menu once and sets it back to true (FertigungsauftragSuchPanel.Optionen.cs, OnUnterauftrag_DoubleClick).
		/// </summary>
		public bool contextmenushow = true;

		/// <summary>The production set-up whose colours the sub-order list uses.</summary>
		private PPS.Einrichtung.PPSEinrichtung ppsEinrichtung
		{
			get { return PPS.Einrichtung.PPSEinrichtung.GetEinrichtung(); }
		}

		/// <summary>
		/// Additional (customised) columns of the order query, with a leading comma; the set-up names none,
		/// so the query reads only its own columns.
		/// </summary>
		private string CustomColumns
		{
			get { return ""; }
		}

		/// <summary>Redraws the found orders so that their customised columns show the current values.</summary>
		public void RefreshCustomColumns()
		{
			vlvSearchResults.Invalidate();
		}

		/// <summary>The found orders: the list the order mask's buttons and selection follow.</summary>
		public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
		{
			get { return vlvSearchResults; }
		}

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
