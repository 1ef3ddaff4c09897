using System;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.LaufendeNummern
{
	/// <summary>
	/// Eine Nummer aus einem Nummernkreis der Tabelle laufendenummern, die numerisch oder alphanumerisch
	/// sein kann. Beim Anlegen wird die nächste freie Nummer des Kreises vorgeschlagen (frei heißt: in
	/// <c>tabelle.spalte</c> noch nicht vergeben); der Aufrufer darf sie ändern. <see cref="Save()"/> schreibt
	/// die verwendete Nummer als zuletzt vergebenen Wert in den Nummernkreis zurück.
	/// </summary>
	public class LaufnummerAlpha
	{
		private readonly string bez;
		private readonly string tabelle;
		private readonly string spalte;
		private readonly string where;
		private readonly bool alpha;
		private string vorschlag;
		private string nummer;

		/// <summary>Eine schon vergebene Nummer, ohne Nummernkreis.</summary>
		public LaufnummerAlpha(string nummer)
		{
			this.nummer = nummer ?? "";
			this.alpha = true;
		}

		public LaufnummerAlpha(NummerTyp typ, string tabelle, string spalte) : this(typ.ToString(), tabelle, spalte, null, true) {}

		public LaufnummerAlpha(NummerTyp typ, string tabelle, string spalte, string where) : this(typ.ToString(), tabelle, spalte, where, true) {}

		/// <param name="prüfen">false: die vorgeschlagene Nummer wird nicht gegen <c>tabelle.spalte</c> geprüft.</param>
		public LaufnummerAlpha(NummerTyp typ, string tabelle, string spalte, bool prüfen) : this(typ.ToString(), tabelle, spalte, null, prüfen) {}

		public LaufnummerAlpha(string bez, string tabelle, string spalte) : this(bez, tabelle, spalte, null, true) {}

		public LaufnummerAlpha(string bez, string tabelle, string spalte, string where) : this(bez, tabelle, spalte, where, true) {}

		public LaufnummerAlpha(string bez, string tabelle, string spalte, string where, bool prüfen)
		{
			DB_Connection dbConn = User.Current.Datenbankverbindung;
			Laufnummer kreis = new Laufnummer(dbConn, bez);
			this.bez = bez;
			this.tabelle = prüfen ? tabelle : null;
			this.spalte = prüfen ? spalte : null;
			this.where = where;
			this.alpha = kreis.Alpha;
			this.vorschlag = Laufnummer.NächsteFreie(dbConn, kreis.Nummer, this.tabelle, this.spalte, where);
			this.nummer = vorschlag;
		}

		/// <summary>Die Nummer: der Vorschlag des Nummernkreises oder die vom Aufrufer gesetzte.</summary>
		public string Nummer
		{
			get { return nummer; }
			set { nummer = value ?? ""; }
		}

		/// <summary>Ob der Nummernkreis alphanumerische Nummern vergibt.</summary>
		public bool IsAlpha
		{
			get { return alpha; }
		}

		/// <summary>Ob die aktuelle Nummer schon in <c>tabelle.spalte</c> vorkommt.</summary>
		public bool Vergeben
		{
			get { return Laufnummer.Vergeben(User.Current.Datenbankverbindung, tabelle, spalte, where, nummer); }
		}

		/// <summary>
		/// Merkt die verwendete Nummer im Nummernkreis. Der Kreis wird nur weitergezählt: eine Nummer, die
		/// numerisch kleiner ist als der zuletzt vergebene Wert, ändert ihn nicht.
		/// </summary>
		public void Save()
		{
			Save(User.Current.Datenbankverbindung);
		}

		/// <summary>Wie <see cref="Save()"/>, für die Nummer <paramref name="verwendeteNummer"/>, mit der der Datensatz gespeichert wurde.</summary>
		public void Save(string verwendeteNummer)
		{
			Nummer = verwendeteNummer;
			Save(User.Current.Datenbankverbindung);
		}

		public void Save(DB_Connection dbConn)
		{
			if (bez == null || string.IsNullOrEmpty(nummer))
				return;
			Laufnummer kreis = new Laufnummer(dbConn, bez);
			long neu, alt;
			bool weiter = nummer == vorschlag
				|| (long.TryParse(nummer, out neu) && (!long.TryParse(kreis.Nummer, out alt) || neu > alt))
				|| (alpha && string.CompareOrdinal(nummer, kreis.Nummer) > 0);
			if (!weiter)
				return;
			dbConn.nonquery("UPDATE laufendenummern SET aWert=@wert WHERE aBez=@bez", new Parameter("wert", nummer), new Parameter("bez", bez));
			vorschlag = nummer;
		}

		/// <summary>Legt fest, ob der Nummernkreis <paramref name="bez"/> auf alphanumerisch umgestellt werden darf.</summary>
		public void SetAllowAlpha(string bez, bool erlaubt)
		{
			DB_Connection dbConn = User.Current.Datenbankverbindung;
			new Laufnummer(dbConn, bez);
			dbConn.nonquery("UPDATE laufendenummern SET bAllowAlpha=@erlaubt WHERE aBez=@bez", new Parameter("erlaubt", erlaubt), new Parameter("bez", bez));
		}

		/// <summary>Der größte Wert der Spalte als Text verglichen, "" wenn die Tabelle leer ist.</summary>
		public static string GetMaxValue(string tabelle, string spalte)
		{
			object max = User.Current.Datenbankverbindung.getScalar("SELECT MAX(" + spalte + ") FROM " + tabelle);
			return max == null || max is DBNull ? "" : max.ToString();
		}

		/// <summary>Der größte Wert einer Textspalte, deren Werte als Zahlen verglichen werden ("10" &gt; "9"); "0" wenn leer.</summary>
		public static string GetMaxValueIntFromVarchar(string tabelle, string spalte)
		{
			object max = User.Current.Datenbankverbindung.getScalar("SELECT MAX(CAST(" + spalte + " AS UNSIGNED)) FROM " + tabelle);
			return max == null || max is DBNull ? "0" : max.ToString();
		}

		public override string ToString()
		{
			return nummer;
		}
	}
}
