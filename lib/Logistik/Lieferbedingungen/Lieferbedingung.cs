using System;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace Logistik.Lieferbedingungen
{
	/// <summary>
	/// Eine Lieferbedingung (Tabelle lieferbedingung: Code, Beschreibung, TexteID des mehrsprachigen
	/// Textes). Geschäftspartner und Lieferanschriften verweisen über LieferbedingungID auf sie; angezeigt
	/// wird die Beschreibung.
	/// </summary>
	public class Lieferbedingung : IDatabaseRow
	{
		private readonly User user;
		private readonly int id;
		private string code = "";
		private string beschreibung = "";
		private int texteID;

		/// <summary>Lädt die Lieferbedingung mit der ID; gibt es sie nicht, wirft der Konstruktor.</summary>
		public Lieferbedingung(User User, int LieferbedingungID)
		{
			this.user = User ?? WindowsControlLibrary.Benutzerverwaltung.User.Current;
			this.id = LieferbedingungID;
			using (IDataReaderEx rd = this.user.Datenbankverbindung.getResultReaderEx(
				"SELECT aCode,aBeschreibung,TexteID FROM lieferbedingung WHERE LieferbedingungID=@id", new Parameter("id", LieferbedingungID)))
			{
				if (!rd.Read())
					throw new ApplicationException(Sprachtools.Translate("Die Lieferbedingung {0} wurde nicht gefunden.", LieferbedingungID));
				this.code = rd.GetNullsafeString("aCode");
				this.beschreibung = rd.GetNullsafeString("aBeschreibung");
				this.texteID = rd.GetNullsafeInt("TexteID");
			}
		}

		public int ID => this.id;

		public int LieferbedingungID => this.id;

		/// <summary>Der Code (Matchcode) der Lieferbedingung, z.B. "FH".</summary>
		public string Code => this.code;

		public string Beschreibung => this.beschreibung;

		/// <summary>ID des mehrsprachigen Textes der Lieferbedingung.</summary>
		public int TexteID => this.texteID;

		public override string ToString() => this.beschreibung;

		/// <summary>Ob es die Lieferbedingung mit der ID (noch) gibt.</summary>
		public static bool ConfirmInDB(int ID)
		{
			return User.Current.Datenbankverbindung.getScalar(
				"SELECT LieferbedingungID FROM lieferbedingung WHERE LieferbedingungID=@id", new Parameter("id", ID)) != null;
		}

		/// <summary>Die Lieferbedingung mit dem Code (ohne Rücksicht auf Groß-/Kleinschreibung); null, wenn es keine gibt.</summary>
		public static Lieferbedingung LadenFromMatchcode(User User, string Matchcode)
		{
			if (string.IsNullOrEmpty(Matchcode))
				return null;
			object o = User.Datenbankverbindung.getScalar(
				"SELECT LieferbedingungID FROM lieferbedingung WHERE aCode=@code ORDER BY LieferbedingungID LIMIT 1", new Parameter("code", Matchcode));
			return (o == null || o is DBNull) ? null : new Lieferbedingung(User, Convert.ToInt32(o));
		}

		/// <summary>
		/// Die Lieferbedingung mit dem Code; gibt es keine, wird sie angelegt (Code und Beschreibung sind
		/// dann der übergebene Text). Leerer Text gibt null.
		/// </summary>
		public static Lieferbedingung LadenOderErstellen(User User, string Matchcode)
		{
			if (string.IsNullOrEmpty(Matchcode))
				return null;
			Lieferbedingung vorhanden = LadenFromMatchcode(User, Matchcode);
			if (vorhanden != null)
				return vorhanden;
			int neueID = User.Datenbankverbindung.InsertValues_ID("lieferbedingung",
				new Parameter("aCode", Matchcode),
				new Parameter("aBeschreibung", Matchcode));
			return new Lieferbedingung(User, neueID);
		}

		public override bool Equals(object obj) => obj is Lieferbedingung l && l.id == this.id;

		public override int GetHashCode() => this.id.GetHashCode();
	}
}
