using System.Collections;
using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls.TreeListView
{
	/// <summary>
	/// Sortiert die Zeilen einer TreeListView (je Ebene) nach einer Spalte.
	/// </summary>
	public interface ITreeListViewItemComparer : IComparer
	{
		/// <summary>
		/// Die Spalte, nach der sortiert wird.
		/// </summary>
		int Column { get; set; }

		/// <summary>
		/// Die Richtung; None lässt die Reihenfolge, wie sie ist.
		/// </summary>
		SortOrder SortOrder { get; set; }
	}
}
