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
		private int id;
		private int nummer;
		private string bezeichnung = "";
		private readonly List<PackplanPosition> positionen = new List<PackplanPosition>();

		/// <summary>Ein neuer Packplan mit der nächsten freien Nummer, noch ohne Positionen.</summary>
		public Packplan()
		{
			nummer = System.Convert.ToInt32(User.Current.Datenbankverbindung.getScalar("SELECT IFNULL(MAX(nummer),0)+1 FROM vdapackplan"));
		}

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
		public int Nummer { get { return nummer; } set { nummer = value; } }
		public string Bezeichnung { get { return bezeichnung; } set { bezeichnung = value ?? ""; } }
		public List<PackplanPosition> Positionen { get { return positionen; } }

		/// <summary>Die Summe der Mengen der Verpackungsstufen (Packhilfsmittel zählen nicht).</summary>
		public decimal Gesamtmenge
		{
			get
			{
				decimal summe = 0m;
				foreach (PackplanPosition p in positionen)
					if (!p.IstPackhilfsmittel)
						summe += p.Menge;
				return summe;
			}
		}

		/// <summary>Schreibt den Packplan (neu: legt ihn an) und seine Positionen in ihrer Reihenfolge (position 1, 2, ...).</summary>
		public void Speichern()
		{
			DB_Connection dbConn = User.Current.Datenbankverbindung;
			if (id == 0)
				id = dbConn.InsertValues_ID("vdapackplan", new Parameter("nummer", nummer), new Parameter("abez", bezeichnung));
			else
				dbConn.UpdateValues("vdapackplan", "vdapackplanid=" + id, new Parameter("nummer", nummer), new Parameter("abez", bezeichnung));
			dbConn.nonquery("DELETE FROM vdapackplanposition WHERE vdapackplanid=@id", new Parameter("id", id));
			for (int i = 0; i < positionen.Count; i++)
				dbConn.InsertValues("vdapackplanposition", new Parameter("vdapackplanid", id), new Parameter("position", i + 1),
					new Parameter("fpmenge", positionen[i].Menge), new Parameter("elabel1", positionen[i].Label));
		}

		/// <summary>Löscht den Packplan mit seinen Positionen.</summary>
		public void Löschen()
		{
			DB_Connection dbConn = User.Current.Datenbankverbindung;
			dbConn.nonquery("DELETE FROM vdapackplanposition WHERE vdapackplanid=@id", new Parameter("id", id));
			dbConn.nonquery("DELETE FROM vdapackplan WHERE vdapackplanid=@id", new Parameter("id", id));
		}

		public override string ToString()
		{
			return nummer + " " + bezeichnung;
		}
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
		public string Label { get { return label; } }
		public bool IstPackhilfsmittel { get { return label.Trim().Length == 0; } }
	}
}
