using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Pakete
{
	/// <summary>
	/// Ein VDA-Packplan (Tabelle vdapackplan) mit seinen Positionen (vdapackplanposition, nach position
	/// sortiert): jede Position ist eine Verpackungsstufe mit der Menge, die sie aufnimmt.
	/// </summary>
	public class Packplan : IDatabaseRow
	{
		private readonly int id;
		private int nummer;
		private string bezeichnung = "";
		private readonly List<PackplanPosition> positionen = new List<PackplanPosition>();

		/// <summary>Liest den Packplan <paramref name="PackplanID"/> samt Positionen.</summary>
		public Packplan(int PackplanID)
		{
			id = PackplanID;
			DB_Connection dbConn = User.Current.Datenbankverbindung;
			using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM vdapackplan WHERE vdapackplanid=@id", new Parameter("id", id))) {
				if (dr.Read()) {
					nummer = dr.IsDBNull("nummer") ? 0 : dr.GetInt32("nummer");
					bezeichnung = dr.IsDBNull("abez") ? "" : dr.GetString("abez");
				}
			}
			using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM vdapackplanposition WHERE vdapackplanid=@id ORDER BY position", new Parameter("id", id))) {
				while (dr.Read())
					positionen.Add(new PackplanPosition(dr.IsDBNull("fpmenge") ? 0m : dr.GetDecimal("fpmenge"),
						dr.IsDBNull("elabel1") ? "" : dr.GetValue(dr.GetOrdinal("elabel1")).ToString()));
			}
		}

		public int ID { get { return id; } }
		public int Nummer { get { return nummer; } }
		public string Bezeichnung { get { return bezeichnung; } }
		public List<PackplanPosition> Positionen { get { return positionen; } }
	}

	/// <summary>
	/// Eine Position eines Packplans. Ohne Labelkennung ist sie ein Packhilfsmittel (z.B. Deckel,
	/// Zwischenlage): es trägt keine Menge zur Gesamtmenge bei.
	/// </summary>
	public class PackplanPosition
	{
		private readonly decimal menge;
		private readonly string label;

		public PackplanPosition(decimal Menge, string Label)
		{
			menge = Menge;
			label = Label ?? "";
		}

		public decimal Menge { get { return menge; } }
		public bool IstPackhilfsmittel { get { return label.Trim().Length == 0; } }
	}
}
