using System.Windows.Forms;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung
{
	/// <summary>Moving an entry of the board's order list (FLSFein reorders the list by drag and drop).</summary>
	public static class LeitstanddragDropListViewVerschieben
	{
		/// <summary>Moves the entry at index von so that it stands at index nach (the others move up or down by one).</summary>
		public static void MoveFromTo(this ListView liste, int von, int nach)
		{
			if (von < 0 || von >= liste.Items.Count || von == nach)
				return;
			ListViewItem item = liste.Items[von];
			liste.BeginUpdate();
			liste.Items.RemoveAt(von);
			if (nach > von)
				nach--;
			if (nach < 0)
				nach = 0;
			if (nach > liste.Items.Count)
				nach = liste.Items.Count;
			liste.Items.Insert(nach, item);
			liste.EndUpdate();
		}
	}
}
