using System.ComponentModel;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.BaseControls.ListViewControl
{
	/// <summary>
	/// What lists that read their saved sort order themselves keep: their user and connection, their name in the
	/// table listviews and the sort direction as the table keeps it (1 ascending, -1 descending).
	/// </summary>
	public partial class ZephirListView
	{
		protected User user;
		protected DB_Connection dbConn;
		protected string listViewName;

		/// <summary>
		/// The sort direction: 1 ascending, -1 descending.
		/// </summary>
		protected sbyte curr_sortDirection
		{
			get { return (sbyte)(this.SortierungAufsteigend ? 1 : -1); }
			set { this.SortierungAufsteigend = value >= 0; }
		}

		/// <summary>
		/// The list takes the sort order saved for the user's profile.
		/// </summary>
		[DefaultValue(true)]
		public bool SortierreihenfolgeAusDB { get; set; } = true;

		/// <summary>
		/// Marks the column as the sorted one, in the direction given (1 ascending, -1 descending); the list is
		/// sorted only when Sortieren is set.
		/// </summary>
		public void SetSortedColumnImage(int Spalte, sbyte Richtung, bool Sortieren)
		{
			this.SortColumn = Spalte;
			this.curr_sortDirection = Richtung;
			if (Sortieren)
				this.SortBy(Spalte, Richtung >= 0);
		}

		/// <summary>
		/// Sorts by the column in the direction given (1 ascending, -1 descending).
		/// </summary>
		public void SortBy(int Spalte, sbyte Richtung)
		{
			this.SortBy(Spalte, Richtung >= 0);
		}
	}
}
