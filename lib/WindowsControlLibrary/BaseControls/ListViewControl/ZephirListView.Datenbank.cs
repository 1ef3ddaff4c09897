using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.BaseControls.ListViewControl
{
	/// <summary>
	/// The sort column the user chose, kept per user profile in the tables listviews / listviewcolumnsort.
	/// </summary>
	public partial class ZephirListView
	{
		private DB_Connection sortVerbindung;

		/// <summary>
		/// Takes the sort column saved for this list and the user's profile and, with Sortieren, sorts by
		/// it. From now on a sort column the user clicks is saved. False when none was saved.
		/// </summary>
		public bool Load_CustomSortColumn(DB_Connection DBConn, bool Sortieren = true)
		{
			this.sortVerbindung = DBConn;
			if (DBConn == null)
				return false;
			int spalte = -1;
			bool aufsteigend = true;
			using (DataReaderEx reader = DBConn.getResultReaderEx(
				"SELECT s.SortColumnIdx, s.bAsc FROM listviewcolumnsort s JOIN listviews l ON l.ListViewID=s.ListViewID WHERE l.aName=? AND s.ProfileID=?",
				new Parameter("aName", this.EinstellungsSchlüssel), new Parameter("ProfileID", ProfilID())))
			{
				if (!reader.Read())
					return false;
				spalte = reader.GetInt32("SortColumnIdx");
				aufsteigend = reader.GetBoolean("bAsc");
			}
			if (spalte < 0 || spalte >= this.Columns.Count)
				return false;
			this.SortColumn = spalte;
			this.SortierungAufsteigend = aufsteigend;
			if (Sortieren)
				this.SortBy(spalte, aufsteigend);
			return true;
		}

		private static int ProfilID()
		{
			User user = User.Current;
			return user != null && user.Profile != null ? user.Profile.ID : 0;
		}

		partial void SortierungGewählt()
		{
			DB_Connection conn = this.sortVerbindung;
			if (conn == null || this.SortColumn < 0)
				return;
			string name = this.EinstellungsSchlüssel;
			object id = conn.getScalar("SELECT ListViewID FROM listviews WHERE aName=?", new Parameter("aName", name));
			if (id == null || id == System.DBNull.Value)
			{
				conn.nonquery("INSERT INTO listviews (aName) VALUES (?)", new Parameter("aName", name));
				id = conn.getScalar("SELECT ListViewID FROM listviews WHERE aName=?", new Parameter("aName", name));
			}
			int listViewID = System.Convert.ToInt32(id);
			int profil = ProfilID();
			conn.nonquery("DELETE FROM listviewcolumnsort WHERE ListViewID=? AND ProfileID=?",
				new Parameter("ListViewID", listViewID), new Parameter("ProfileID", profil));
			conn.nonquery("INSERT INTO listviewcolumnsort (ListViewID, ProfileID, SortColumnIdx, bAsc) VALUES (?,?,?,?)",
				new Parameter("ListViewID", listViewID), new Parameter("ProfileID", profil),
				new Parameter("SortColumnIdx", this.SortColumn), new Parameter("bAsc", this.SortierungAufsteigend));
		}
	}
}
