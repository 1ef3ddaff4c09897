using System;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// Filling the box from a table of the client's database.
	/// </summary>
	public partial class ZephirComboBox
	{
		/// <summary>
		/// Fills the box with the rows of Tabelle that match Bedingung (none: all), showing the column
		/// Anzeigespalte and keeping the column IDSpalte as the entry's ID, sorted by what is shown. With
		/// LeerEintrag an empty entry (ID 0) comes first. The chosen ID is kept where it is still there.
		/// </summary>
		public void Laden(string Anzeigespalte, string IDSpalte, string Tabelle, string Bedingung = null, bool LeerEintrag = true)
		{
			DB_Connection conn = User.Current != null ? User.Current.Datenbankverbindung : null;
			if (conn == null)
				return;
			int gewählt = this.SelectedID;
			string sql = "SELECT " + IDSpalte + ", " + Anzeigespalte + " FROM " + Tabelle
				+ (string.IsNullOrEmpty(Bedingung) ? "" : " WHERE " + Bedingung)
				+ " ORDER BY " + Anzeigespalte;
			this.BeginUpdate();
			try
			{
				this.Items.Clear();
				if (LeerEintrag)
					this.Items.Add(new Eintrag(0, ""));
				using (DataReaderEx reader = conn.getResultReaderEx(sql))
				{
					while (reader.Read())
					{
						int id = reader.IsDBNull(0) ? 0 : reader.GetInt32(0);
						string text = reader.IsDBNull(1) ? "" : Convert.ToString(reader.GetValue(1));
						this.Items.Add(new Eintrag(id, text));
					}
				}
			}
			finally
			{
				this.EndUpdate();
			}
			this.SelectedID = gewählt;
		}
	}
}
