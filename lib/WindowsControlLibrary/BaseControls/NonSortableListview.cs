namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// List view whose rows keep the order in which they were added: a click on a column
	/// header does not sort it.
	/// </summary>
	public class NonSortableListview : ListViewControl.ZephirListView
	{
		public NonSortableListview()
		{
			base.AllowSorting = false;
		}

		/// <summary>
		/// Always false: this list is never sorted, whatever the designer sets.
		/// </summary>
		public new bool AllowSorting
		{
			get { return false; }
			set { base.AllowSorting = false; }
		}
	}
}
