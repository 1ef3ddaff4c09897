using System;
using System.Text;
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.LaufendeNummern
{
	/// <summary>
	/// Ein Nummernkreis: eine Zeile der Tabelle laufendenummern (Schlüssel aBez, zuletzt vergebener Wert aWert).
	/// Die statischen Methoden vergeben die nächste Nummer eines Kreises; die Instanz dient der Nummerneinrichtung.
	/// </summary>
	public class Laufnummer
	{
		private readonly string bez;
		private string beschreibung = "";
		private string nummer = "0";
		private bool alpha;
		private bool allowAlpha = true;
		private int maxLength;
		private int typ;
		private NummernKategorie kategorie = NummernKategorie.Allgemein;
		private int index;

		/// <summary>Liest den Nummernkreis <paramref name="bez"/>; fehlt er, wird er mit dem Wert 0 angelegt.</summary>
		public Laufnummer(string bez) : this(User.Current.Datenbankverbindung, bez) {}

		public Laufnummer(DB_Connection dbConn, string bez)
		{
			this.bez = bez;
			using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM laufendenummern WHERE aBez=@bez", new Parameter("bez", bez))) {
				if (dr.Read()) {
					beschreibung = dr.GetString("aBeschreibung");
					nummer = dr.GetString("aWert");
					alpha = dr.GetBoolean("bAlpha");
					allowAlpha = dr.GetBoolean("bAllowAlpha");
					maxLength = dr.GetInt32("maxlen");
					typ = dr.GetInt32("eTyp");
					kategorie = (NummernKategorie)dr.GetInt32("eKategorie");
					index = dr.GetInt32("nummernindex");
					return;
				}
			}
			beschreibung = bez;
			dbConn.nonquery("INSERT INTO laufendenummern (aBez, aBeschreibung, aWert, bAlpha, bAllowAlpha, maxlen, eTyp, eKategorie, nummernindex) " +
				"VALUES (@bez, @beschreibung, @wert, @alpha, @allowAlpha, 0, 0, 0, 0)",
				new Parameter("bez", bez), new Parameter("beschreibung", bez), new Parameter("wert", nummer),
				new Parameter("alpha", false), new Parameter("allowAlpha", true));
		}

		/// <summary>Der Schlüssel des Nummernkreises (aBez).</summary>
		public string Bezeichnung { get { return bez; } }

		public string Beschreibung
		{
			get { return beschreibung; }
			set { beschreibung = value; }
		}

		/// <summary>Der zuletzt vergebene Wert (aWert).</summary>
		public string Nummer
		{
			get { return nummer; }
			set { nummer = value ?? ""; }
		}

		/// <summary>Ob die Nummern Buchstaben enthalten dürfen und als Text (nicht als Zahl) hochgezählt werden.</summary>
		public bool Alpha
		{
			get { return alpha; }
			set { alpha = value; }
		}

		/// <summary>Ob der Nummernkreis auf alphanumerisch umgestellt werden darf.</summary>
		public bool AllowAlpha
		{
			get { return allowAlpha; }
			set { allowAlpha = value; }
		}

		/// <summary>Die höchste Länge einer Nummer, 0 für unbegrenzt.</summary>
		public int MaxLength
		{
			get { return maxLength; }
			set { maxLength = value; }
		}

		public int Typ
		{
			get { return typ; }
			set { typ = value; }
		}

		public NummernKategorie Kategorie
		{
			get { return kategorie; }
			set { kategorie = value; }
		}

		/// <summary>Die Reihenfolge in der Nummerneinrichtung.</summary>
		public int Index
		{
			get { return index; }
			set { index = value; }
		}

		/// <summary>Schreibt die Einstellungen und den Wert des Nummernkreises zurück.</summary>
		public void Save()
		{
			Save(User.Current.Datenbankverbindung);
		}

		public void Save(DB_Connection dbConn)
		{
			dbConn.nonquery("UPDATE laufendenummern SET aBeschreibung=@beschreibung, aWert=@wert, bAlpha=@alpha, bAllowAlpha=@allowAlpha, " +
				"maxlen=@maxlen, eTyp=@typ, eKategorie=@kategorie, nummernindex=@index WHERE aBez=@bez",
				new Parameter("beschreibung", beschreibung), new Parameter("wert", nummer), new Parameter("alpha", alpha),
				new Parameter("allowAlpha", allowAlpha), new Parameter("maxlen", maxLength), new Parameter("typ", typ),
				new Parameter("kategorie", (int)kategorie), new Parameter("index", index), new Parameter("bez", bez));
		}

		public override string ToString()
		{
			return bez;
		}

		/// <summary>Setzt den Wert (aWert) des Nummernkreises <paramref name="bez"/> auf <paramref name="wert"/>; fehlt der Kreis, wird er angelegt.</summary>
		public static void SetNummer(string wert, string bez)
		{
			Laufnummer kreis = new Laufnummer(bez);
			kreis.Nummer = wert;
			kreis.Save();
		}

		/// <summary>
		/// Gibt die Nummer <paramref name="nummer"/> eines gelöschten Datensatzes an den Nummernkreis <paramref name="bez"/>
		/// zurück: war sie die zuletzt vergebene, wird der Kreis um eins zurückgesetzt, so dass sie wieder vergeben wird.
		/// Andere Nummern ändern den Kreis nicht (die Lücke bleibt).
		/// </summary>
		public static void LöscheNummer(string bez, string nummer)
		{
			if (string.IsNullOrEmpty(bez) || string.IsNullOrEmpty(nummer))
				return;
			DB_Connection dbConn = User.Current.Datenbankverbindung;
			object wert = dbConn.getScalar("SELECT aWert FROM laufendenummern WHERE aBez=@bez", new Parameter("bez", bez));
			if (wert == null || wert is DBNull || wert.ToString() != nummer)
				return;
			long n;
			if (!long.TryParse(nummer, out n) || n <= 0)
				return;
			// Führende Nullen bleiben erhalten ("0100" wird "0099").
			string vorher = nummer.StartsWith("0") ? (n - 1).ToString().PadLeft(nummer.Length, '0') : (n - 1).ToString();
			dbConn.nonquery("UPDATE laufendenummern SET aWert=@wert WHERE aBez=@bez AND aWert=@alt",
				new Parameter("wert", vorher), new Parameter("bez", bez), new Parameter("alt", nummer));
		}

		public static void LöscheNummer(string bez, long nummer)
		{
			LöscheNummer(bez, nummer.ToString());
		}

		/// <summary>
		/// Zählt eine Nummer um eins hoch: die Ziffern am Ende werden als Zahl erhöht, führende Nullen
		/// bleiben erhalten ("A0099" wird "A0100"); eine Nummer ohne Ziffern am Ende bekommt eine 1 angehängt,
		/// eine leere Nummer wird "1".
		/// </summary>
		public static string Increment(string nummer)
		{
			if (string.IsNullOrEmpty(nummer))
				return "1";
			int ende = nummer.Length;
			int start = ende;
			while (start > 0 && char.IsDigit(nummer[start - 1]))
				start--;
			if (start == ende)
				return nummer + "1";
			char[] ziffern = nummer.Substring(start).ToCharArray();
			int i = ziffern.Length - 1;
			while (i >= 0) {
				if (ziffern[i] == '9') {
					ziffern[i] = '0';
					i--;
				}
				else {
					ziffern[i]++;
					break;
				}
			}
			string neu = new string(ziffern);
			if (i < 0)
				neu = "1" + neu;
			return nummer.Substring(0, start) + neu;
		}

		/// <summary>Ob <paramref name="wert"/> in der Spalte schon vorkommt (mit der Zusatzbedingung <paramref name="where"/>).</summary>
		internal static bool Vergeben(DB_Connection dbConn, string tabelle, string spalte, string where, string wert)
		{
			if (string.IsNullOrEmpty(tabelle) || string.IsNullOrEmpty(spalte))
				return false;
			string sql = "SELECT COUNT(*) FROM " + tabelle + " WHERE " + spalte + "=@wert";
			if (!string.IsNullOrEmpty(where) && where.Trim().Length > 0)
				sql += " AND (" + where + ")";
			return Convert.ToInt64(dbConn.getScalar(sql, new Parameter("wert", wert))) > 0;
		}

		/// <summary>Die nächste Nummer nach <paramref name="letzte"/>, die in der Spalte noch nicht vergeben ist.</summary>
		internal static string NächsteFreie(DB_Connection dbConn, string letzte, string tabelle, string spalte, string where)
		{
			string wert = Increment(letzte);
			while (Vergeben(dbConn, tabelle, spalte, where, wert))
				wert = Increment(wert);
			return wert;
		}

		/// <summary>
		/// Vergibt die nächste Nummer des Nummernkreises <paramref name="bez"/>, die in <paramref name="spalte"/>
		/// noch nicht vorkommt, und schreibt sie als zuletzt vergebenen Wert zurück.
		/// </summary>
		public static string GetLaufendeNummer(string bez, Table tabelle, TableColumn spalte)
		{
			return GetLaufendeNummer(User.Current.Datenbankverbindung, bez, tabelle.TableName, spalte.ColumnName, null);
		}

		/// <summary>
		/// Die Belegnummer, die ein neuer Beleg nach der Art der Nummernvergabe <paramref name="nummernvergabe"/> (<see cref="Nummervergabe"/>)
		/// bekommt: je Belegtyp zählen nur die Zeilen, in denen <paramref name="filterSpalte"/> den Wert <paramref name="filterWert"/> hat;
		/// gemeinsam teilen sich alle Belegtypen den Kreis "Belegnummer"; je Jahr beginnt die Nummer mit dem Jahr von
		/// <paramref name="datum"/> (20250001, ...). Eine unbekannte Art wird zu "je Belegtyp" und so zurückgegeben.
		/// Für Belege hält der Kreis die nächste zu vergebende Nummer: sie wird hier nur gelesen (die erste freie ab ihr),
		/// weitergezählt wird beim Speichern des Belegs (SetNummer mit der Nummer + 1).
		/// </summary>
		public static string GetLaufendeNummer(string bez, Table tabelle, TableColumn spalte, TableColumn filterSpalte, int filterWert,
			object datum, ref int nummernvergabe)
		{
			DB_Connection dbConn = User.Current.Datenbankverbindung;
			string filter = filterSpalte.ColumnName + "=" + filterWert.ToString();
			if (nummernvergabe == 1)
				return NächsteBelegnummer(dbConn, "Belegnummer", tabelle.TableName, spalte.ColumnName, null);
			if (nummernvergabe == 2) {
				int jahr = Jahr(datum);
				string kreis = bez + "_" + jahr;
				Laufnummer l = new Laufnummer(dbConn, kreis);
				long wert, start = jahr * 10000L + 1;
				if (!long.TryParse(l.Nummer, out wert) || wert < start) {
					l.Nummer = start.ToString();
					l.Save(dbConn);
				}
				return NächsteBelegnummer(dbConn, kreis, tabelle.TableName, spalte.ColumnName, filter);
			}
			nummernvergabe = 0;
			return NächsteBelegnummer(dbConn, bez, tabelle.TableName, spalte.ColumnName, filter);
		}

		/// <summary>Die erste freie Nummer ab dem Wert des Kreises (mindestens 1), ohne den Kreis zu ändern.</summary>
		private static string NächsteBelegnummer(DB_Connection dbConn, string bez, string tabelle, string spalte, string where)
		{
			string wert = new Laufnummer(dbConn, bez).Nummer;
			long n;
			if (string.IsNullOrEmpty(wert) || (long.TryParse(wert, out n) && n < 1))
				wert = "1";
			while (Vergeben(dbConn, tabelle, spalte, where, wert))
				wert = Increment(wert);
			return wert;
		}

		/// <summary>Das Jahr eines Datums, das als DateTime oder als Datumsobjekt mit einer Eigenschaft Value/Date kommt.</summary>
		private static int Jahr(object datum)
		{
			if (datum is DateTime)
				return ((DateTime)datum).Year;
			if (datum != null) {
				foreach (string name in new string[] { "Value", "Date" }) {
					System.Reflection.PropertyInfo p = datum.GetType().GetProperty(name);
					if (p != null && p.PropertyType == typeof(DateTime))
						return ((DateTime)p.GetValue(datum, null)).Year;
				}
			}
			return DateTime.Today.Year;
		}

		internal static string GetLaufendeNummer(DB_Connection dbConn, string bez, string tabelle, string spalte, string where)
		{
			Laufnummer kreis = new Laufnummer(dbConn, bez);
			string wert = NächsteFreie(dbConn, kreis.Nummer, tabelle, spalte, where);
			dbConn.nonquery("UPDATE laufendenummern SET aWert=@wert WHERE aBez=@bez", new Parameter("wert", wert), new Parameter("bez", bez));
			return wert;
		}
	}
}
