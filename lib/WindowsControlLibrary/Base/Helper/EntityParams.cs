using DatabaseLibrary.Dal;

namespace WindowsControlLibrary.Base.Helper
{
	/// <summary>
	/// Beschreibt die Tabelle einer Datenklasse (ZephirDatenklasse) und wie ihr Datensatz in
	/// Meldungen heißt ("Profil", sächlich).
	/// </summary>
	public class EntityParams
	{
		/// <summary>
		/// Die Tabelle; ihr Primärschlüssel ist die ID des Datensatzes.
		/// </summary>
		public Table Tabelle { get; set; }

		/// <summary>
		/// Die Bezeichnung eines Datensatzes in Meldungen.
		/// </summary>
		public string EntityBezeichnung { get; set; }

		/// <summary>
		/// Das Geschlecht der Bezeichnung.
		/// </summary>
		public Geschlecht EntityGeschlecht { get; set; }

		/// <summary>
		/// "der", "die" oder "das" zur Bezeichnung.
		/// </summary>
		public string Artikel
		{
			get
			{
				switch (EntityGeschlecht)
				{
					case Geschlecht.Weiblich: return "die";
					case Geschlecht.Sächlich: return "das";
					default: return "der";
				}
			}
		}

		public override string ToString()
		{
			return EntityBezeichnung ?? "";
		}
	}
}
