using System;
using DatabaseLibrary;

namespace WindowsControlLibrary.LaufendeNummern
{
	/// <summary>
	/// Eine fortlaufende Nummer ohne eigenen Nummernkreis: die nächste Nummer ist der größte Wert der Spalte
	/// (in den Zeilen, die die Bedingung erfüllen) plus eins, mindestens eins über der Nummer, die
	/// <see cref="Save"/> für denselben Kreis schon vergeben hat (laufendenummern, Schlüssel aus Tabelle,
	/// Spalte und Bedingung).
	/// </summary>
	public class LaufendeNummer
	{
		private string nummer;
		private DB_Connection dbConn;
		private string kreis;
		private string tabelle;
		private string spalte;

		/// <summary>true: mit "mindestens" wird die erste freie Nummer über diesem Wert vergeben (statt über der größten).</summary>
		public static bool Minimum;

		/// <summary>Eine schon vergebene Nummer.</summary>
		public LaufendeNummer(string nummer)
		{
			this.nummer = nummer ?? "";
		}

		/// <param name="alpha">true: die Spalte enthält Text, der größte Wert wird als Text bestimmt und am Ende hochgezählt.</param>
		/// <param name="from">Die Tabelle oder die Tabellen samt JOIN, in denen die Nummern stehen.</param>
		/// <param name="spalte">Die Spalte der Nummer.</param>
		/// <param name="where">Die Bedingung für die Zeilen, die zum selben Nummernkreis gehören.</param>
		public LaufendeNummer(DB_Connection dbConn, bool alpha, string from, string spalte, string where)
			: this(dbConn, alpha, from, spalte, where, false, null) {}

		/// <summary>Wie oben, über alle Zeilen der Tabelle.</summary>
		public LaufendeNummer(DB_Connection dbConn, bool alpha, string from, string spalte)
			: this(dbConn, alpha, from, spalte, null, false, null) {}

		/// <summary>Wie oben, über alle Zeilen der Tabelle.</summary>
		public LaufendeNummer(DB_Connection dbConn, bool alpha, string from, string spalte, bool lückenFüllen)
			: this(dbConn, alpha, from, spalte, null, lückenFüllen, null) {}

		/// <param name="mindestens">Die Nummer liegt über diesem Wert, auch wenn die Spalte kleinere Werte hat
		/// (z.B. die Nummer, die vorher vergeben wurde).</param>
		public LaufendeNummer(DB_Connection dbConn, bool alpha, string from, string spalte, string where, bool lückenFüllen, string mindestens = null)
		{
			string bedingung = string.IsNullOrEmpty(where) || where.Trim().Length == 0 ? "" : " WHERE " + where;
			// Eine Bedingung, die das WHERE fortsetzt (" AND t1.…"), nennt die Tabelle t1.
			if (bedingung.Length > 0 && where.TrimStart().StartsWith("AND ", StringComparison.OrdinalIgnoreCase)) {
				from += " t1";
				bedingung = " WHERE 1=1 " + where;
			}
			this.dbConn = dbConn;
			this.tabelle = from + bedingung;
			this.spalte = spalte;
			kreis = "#" + BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(
				System.Text.Encoding.UTF8.GetBytes(from + "|" + spalte + "|" + bedingung))).Replace("-", "").Substring(0, 20);
			object vergeben = dbConn.getScalar("SELECT aWert FROM laufendenummern WHERE aBez=?", new Parameter("aBez", kreis));
			if (alpha) {
				object max = dbConn.getScalar("SELECT MAX(" + spalte + ") FROM " + from + bedingung);
				string letzte = max == null || max is DBNull ? "" : max.ToString();
				if (vergeben != null && !(vergeben is DBNull) && string.CompareOrdinal(vergeben.ToString(), letzte) > 0)
					letzte = vergeben.ToString();
				if (!string.IsNullOrEmpty(mindestens) && string.CompareOrdinal(mindestens, letzte) > 0)
					letzte = mindestens;
				nummer = Laufnummer.Increment(letzte);
				return;
			}
			long neu;
			if (lückenFüllen) {
				// the smallest number whose successor is free
				object lücke = dbConn.getScalar("SELECT MIN(CAST(" + spalte + " AS SIGNED)) + 1 FROM " + from + bedingung +
					(bedingung.Length == 0 ? " WHERE " : " AND ") + "CAST(" + spalte + " AS SIGNED) + 1 NOT IN (SELECT CAST(" + spalte + " AS SIGNED) FROM " + from + bedingung + ")");
				neu = lücke == null || lücke is DBNull ? 1 : Convert.ToInt64(lücke);
			}
			else {
				object max = dbConn.getScalar("SELECT MAX(CAST(" + spalte + " AS SIGNED)) FROM " + from + bedingung);
				neu = (max == null || max is DBNull ? 0 : Convert.ToInt64(max)) + 1;
			}
			long min;
			if (!lückenFüllen && vergeben != null && long.TryParse(vergeben.ToString(), out min) && neu <= min)
				neu = min + 1;
			if (!string.IsNullOrEmpty(mindestens) && long.TryParse(mindestens, out min) && (neu <= min || Minimum)) {
				neu = min + 1;
				while (Minimum && Convert.ToInt64(dbConn.getScalar("SELECT COUNT(*) FROM " + from + bedingung + (bedingung.Length == 0 ? " WHERE " : " AND ")
					+ "CAST(" + spalte + " AS SIGNED)=?", new Parameter("n", neu))) > 0)
					neu++;
			}
			nummer = neu.ToString();
		}

		/// <summary>
		/// Die nächste Nummer des Nummernkreises <paramref name="bez"/> (Tabelle laufendenummern), die in
		/// <c>tabelle.spalte</c> noch nicht vorkommt; der Kreis wird gleich weitergezählt.
		/// </summary>
		public LaufendeNummer(DB_Connection dbConn, string bez, string tabelle, string spalte)
		{
			nummer = Laufnummer.GetLaufendeNummer(dbConn, bez, tabelle, spalte, null);
			this.dbConn = dbConn;
			this.tabelle = tabelle;
			this.spalte = spalte;
		}

		/// <summary>Die schon vergebene Nummer <paramref name="nummer"/> aus dem Kreis der Spalte (Bedingung <paramref name="where"/>).</summary>
		public LaufendeNummer(DB_Connection dbConn, bool alpha, string from, string spalte, string where, string nummer)
			: this(nummer)
		{
			this.dbConn = dbConn;
			this.tabelle = string.IsNullOrWhiteSpace(where) ? from : where.TrimStart().StartsWith("AND ", StringComparison.OrdinalIgnoreCase)
				? from + " t1 WHERE 1=1 " + where : from + " WHERE " + where;
			this.spalte = spalte;
		}

		/// <summary>Die schon vergebene Nummer <paramref name="nummer"/> aus dem Nummernkreis <paramref name="bez"/>.</summary>
		public LaufendeNummer(DB_Connection dbConn, string bez, string tabelle, string spalte, string nummer)
			: this(nummer)
		{
			this.dbConn = dbConn;
			this.tabelle = tabelle;
			this.spalte = spalte;
		}

		/// <summary>Die Nummer als Text.</summary>
		public string Nummer
		{
			get { return nummer; }
			set { nummer = value ?? ""; }
		}

		/// <summary>
		/// Ändert die Nummer in <paramref name="neu"/>, wenn keine Zeile der Tabelle sie schon trägt; false: belegt
		/// (die Nummer bleibt).
		/// </summary>
		public bool VersuchenummerÄnderung(string neu)
		{
			neu = neu ?? "";
			if (neu == nummer)
				return true;
			if (dbConn != null && tabelle != null && Convert.ToInt64(dbConn.getScalar("SELECT COUNT(*) FROM " + tabelle
				+ (tabelle.IndexOf(" WHERE ", StringComparison.OrdinalIgnoreCase) < 0 ? " WHERE " : " AND ") + spalte + "=?", new Parameter("n", neu))) > 0)
				return false;
			nummer = neu;
			return true;
		}

		/// <summary>Vergibt die Nummer gleich: die nächste Nummer desselben Kreises liegt darüber, auch wenn ihre Zeile nie gespeichert wird.</summary>
		public void Save()
		{
			if (kreis == null)
				return;
			Laufnummer lfd = new Laufnummer(dbConn, kreis);
			lfd.Nummer = nummer;
			lfd.Save(dbConn);
		}

		/// <summary>Die höchste Länge der Nummern des Nummernkreises <paramref name="bez"/> (laufendenummern.maxlen), 0: unbegrenzt oder kein solcher Kreis.</summary>
		public static int MaxLength(string bez)
		{
			object max = Benutzerverwaltung.User.Current.Datenbankverbindung.getScalar("SELECT maxlen FROM laufendenummern WHERE aBez=?", new Parameter("aBez", bez));
			return max == null || max is DBNull ? 0 : Convert.ToInt32(max);
		}

		public override string ToString()
		{
			return nummer;
		}
	}
}
