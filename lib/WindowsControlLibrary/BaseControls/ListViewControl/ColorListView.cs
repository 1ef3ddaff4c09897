namespace WindowsControlLibrary.BaseControls.ListViewControl
{
	/// <summary>
	/// A list view whose lines are coloured alternately (EnableColorListView on from the start).
	/// </summary>
	public class ColorListView : ZephirListView
	{
		public ColorListView()
		{
			this.ColorBackground = System.Drawing.Color.FromArgb(240, 244, 250);
			this.EnableColorListView = true;
		}
	}
}
