using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Spaltenbreiten einer Liste nach ihrem Inhalt.
	/// </summary>
	public static class ListViewSpaltenbreite
	{
		/// <summary>
		/// Jede Spalte so breit wie ihr breitester Eintrag, mindestens so breit wie ihre Überschrift.
		/// </summary>
		public static void SetColumnAutoSize(this ListView liste)
		{
			foreach (ColumnHeader spalte in liste.Columns)
			{
				spalte.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
				int überschrift = spalte.Width;
				if (liste.Items.Count > 0 || liste.VirtualMode && liste.VirtualListSize > 0)
				{
					spalte.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
					if (spalte.Width < überschrift)
						spalte.Width = überschrift;
				}
			}
		}
	}
}
