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
		private int id;
		private string code = "";
		private string beschreibung = "";
		private int texteID;

		/// <summary>Eine neue Lieferbedingung (gespeichert mit <see cref="Save"/>).</summary>
		public Lieferbedingung(User User)
		{
			this.user = User ?? WindowsControlLibrary.Benutzerverwaltung.User.Current;
		}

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
		public string Code
		{
			get { return this.code; }
			set { this.code = value ?? ""; }
		}

		public string Beschreibung
		{
			get { return this.beschreibung; }
			set { this.beschreibung = value ?? ""; }
		}

		public bool IsNew => this.id <= 0;

		/// <summary>Schreibt Code und Beschreibung; eine neue Lieferbedingung bekommt dabei ihre ID. Der Code muss eindeutig sein.</summary>
		public void Save()
		{
			if (this.code.Trim().Length == 0)
				throw new ArgumentException(Sprachtools.Translate("Die Lieferbedingung braucht einen Code."));
			Lieferbedingung gleich = LadenFromMatchcode(this.user, this.code);
			if (gleich != null && gleich.id != this.id)
				throw new ArgumentException(Sprachtools.Translate("Den Code {0} hat schon eine andere Lieferbedingung.", this.code));
			Parameter[] werte = { new Parameter("aCode", this.code), new Parameter("aBeschreibung", this.beschreibung) };
			if (IsNew)
				this.id = this.user.Datenbankverbindung.InsertValues_ID("lieferbedingung", werte);
			else
				this.user.Datenbankverbindung.UpdateValues("lieferbedingung", "LieferbedingungID=" + this.id, werte);
		}

		/// <summary>Löscht die Lieferbedingung.</summary>
		public void Delete()
		{
			if (!IsNew)
				this.user.Datenbankverbindung.DeleteRow("lieferbedingung", "LieferbedingungID=" + this.id);
			this.id = 0;
		}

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
