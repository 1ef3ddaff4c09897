using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

namespace EDIFACT.StreamDB
{
	/// <summary>
	/// All rows of the titles table, keyed by their ID.
	/// </summary>
	public class DistributionTitleList
	{
		private Dictionary<int, DistributionTitle> titles = new Dictionary<int, DistributionTitle>();
		private DB_Connection streamdbcon;

		public DistributionTitleList(DB_Connection streamdbcon)
		{
			this.streamdbcon = streamdbcon;
		}

		public Dictionary<int, DistributionTitle> Titles
		{
			get { return titles; }
		}

		public void Load()
		{
			if (streamdbcon == null)
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Titelliste: Keine gültige Datenbankverbindung übergeben."));
			foreach (int id in IDs(streamdbcon, "SELECT ID FROM titles"))
			{
				DistributionTitle t = new DistributionTitle(streamdbcon);
				t.Load(id);
				titles.Add(t.ID, t);
			}
		}

		internal static List<int> IDs(DB_Connection con, string sql)
		{
			List<int> ids = new List<int>();
			using (IDataReaderEx dr = con.getResultReaderEx(sql))
				while (dr.Read())
					ids.Add(dr.GetInt32("ID"));
			return ids;
		}
	}
}
