using System;
using System.Collections.Generic;
using System.Globalization;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.Globalization
{
	/// <summary>
	/// Eine Sprache des Mandanten (Tabelle mandantensprache, dazu sprache). ID ist die
	/// MandantenspracheID, BasisSprachID die Sprache (sprache.glSprachID), nach der mehrsprachige
	/// Texte (Langtexte, sprachtext) abgelegt sind. Die Übersetzungen der Programmtexte stehen in
	/// sprachstring/stringkey; Mandantensprache 1 ist die deutsche Vorlage.
	/// </summary>
	public class Sprache
	{
		/// <summary>
		/// Mandantensprache der deutschen Vorlagetexte.
		/// </summary>
		public const int DeutschID = 1;

		/// <summary>
		/// Tabelle mit allen Sprachen (glSprachID, aSprache).
		/// </summary>
		public const string SprachListe = "sprache";

		/// <summary>
		/// Von der Befehlszeile (-L&lt;id&gt;:&lt;Text&gt;) vorgegebene Mandantensprache des
		/// Benutzers; 0 oder kleiner: keine Vorgabe.
		/// </summary>
		public static int overrideMandSprachID;

		/// <summary>
		/// Von der Befehlszeile vorgegebene Bezeichnung der Sprache.
		/// </summary>
		public static string overrideMandSprachTerm = "";

		private readonly DB_Connection dbConn;
		private int id;
		private int basisSprachID;
		private string iso639_2B = "ger";
		private string cultureName = "de-DE";
		private string csvCultureNames = "de-DE";
		private string bezeichnungDeutsch = "Deutsch";
		private Dictionary<string, string> texte;
		private bool texteGeladen;

		/// <summary>
		/// Die Mandantensprache ID aus der Datenbank des angemeldeten Benutzers.
		/// </summary>
		public Sprache(int ID)
			: this(User.Current.Datenbankverbindung, ID)
		{
		}

		/// <summary>
		/// Die Mandantensprache ID; ID 0 (oder unbekannt) ist die Sprache des Mandanten.
		/// </summary>
		public Sprache(DB_Connection DBConn, int ID)
		{
			dbConn = DBConn;
			if (!Laden(ID))
			{
				object mandID = dbConn.getScalar("SELECT ms.MandantenspracheID FROM mandant m JOIN mandantensprache ms ON ms.SprachID=m.SprachID ORDER BY ms.MandantenspracheID LIMIT 1");
				if (mandID == null || !Laden(Convert.ToInt32(mandID, CultureInfo.InvariantCulture)))
				{
					if (!Laden(DeutschID))
						id = DeutschID;
				}
			}
		}

		private bool Laden(int ID)
		{
			if (ID <= 0)
				return false;
			using (DataReaderEx rd = dbConn.getResultReaderEx(
				"SELECT ms.MandantenspracheID,ms.SprachID,ms.aCultureName,IFNULL(ms.ISO639_2B,s.ISO639_2B) AS ISO,s.aSprache,s.csvDefaultCultureNames " +
				"FROM mandantensprache ms LEFT JOIN sprache s ON s.glSprachID=ms.SprachID WHERE ms.MandantenspracheID=?",
				new Parameter("MandantenspracheID", ID)))
			{
				if (!rd.Read())
					return false;
				id = rd.GetInt32("MandantenspracheID");
				basisSprachID = rd.GetNullsafeInt("SprachID");
				string iso = rd.GetNullsafeString("ISO");
				if (!string.IsNullOrEmpty(iso))
					iso639_2B = iso.Trim();
				string csv = rd.GetNullsafeString("csvDefaultCultureNames");
				if (!string.IsNullOrEmpty(csv))
					csvCultureNames = csv.Trim();
				string culture = rd.GetNullsafeString("aCultureName");
				cultureName = !string.IsNullOrEmpty(culture) ? culture.Trim() : csvCultureNames.Split(',')[0].Trim();
				string bez = rd.GetNullsafeString("aSprache");
				if (!string.IsNullOrEmpty(bez))
					bezeichnungDeutsch = bez;
			}
			return true;
		}

		/// <summary>
		/// Die Mandantensprache (mandantensprache.MandantenspracheID).
		/// </summary>
		public int ID
		{
			get { return id; }
		}

		/// <summary>
		/// Die Sprache (sprache.glSprachID).
		/// </summary>
		public int BasisSprachID
		{
			get { return basisSprachID; }
		}

		/// <summary>
		/// ISO-639-2/B-Code (z.B. "ger", "eng").
		/// </summary>
		public string ISO639_2B
		{
			get { return iso639_2B; }
		}

		public ISOcode ISOcode
		{
			get { return new ISOcode(iso639_2B); }
		}

		/// <summary>
		/// Kulturname(n) der Sprache (z.B. "de-DE"), wie DbTools.Update_CurrentCulture sie erwartet.
		/// </summary>
		public string CSVkürzel
		{
			get { return cultureName; }
		}

		/// <summary>
		/// Das Datum kurz geschrieben, wie es in dieser Sprache üblich ist (Kultur <see cref="CSVkürzel"/>).
		/// </summary>
		public string ToShortDateString(DateTime Datum)
		{
			CultureInfo kultur;
			try
			{
				kultur = CultureInfo.GetCultureInfo(cultureName);
			}
			catch (CultureNotFoundException)
			{
				kultur = CultureInfo.CurrentCulture;
			}
			return Datum.ToString("d", kultur);
		}

		/// <summary>
		/// Deutscher Name der Sprache (sprache.aSprache).
		/// </summary>
		public string BezeichnungDeutsch
		{
			get { return bezeichnungDeutsch; }
		}

		/// <summary>
		/// Tabelle mit allen Sprachen (für Auswahllisten: glSprachID, aSprache).
		/// </summary>
		public string SprachListeTabelle
		{
			get { return SprachListe; }
		}

		/// <summary>
		/// true für die deutsche Vorlagesprache: deren Texte werden nicht übersetzt.
		/// </summary>
		public bool IstVorlage
		{
			get { return id == DeutschID || string.Equals(iso639_2B, "ger", StringComparison.OrdinalIgnoreCase); }
		}

		/// <summary>
		/// Die übersetzten Programmtexte dieser Sprache (Schlüssel und deutscher Text -> Text);
		/// null für die deutsche Vorlage.
		/// </summary>
		internal Dictionary<string, string> Texte
		{
			get
			{
				if (!texteGeladen)
				{
					texte = IstVorlage ? null : TexteLaden();
					texteGeladen = true;
				}
				return texte;
			}
		}

		private Dictionary<string, string> TexteLaden()
		{
			Dictionary<string, string> neu = new Dictionary<string, string>(StringComparer.Ordinal);
			using (DataReaderEx rd = dbConn.getResultReaderEx(
				"SELECT k.aKey,g.aText AS aDeutsch,s.aText FROM sprachstring s JOIN stringkey k ON k.StringKeyID=s.StringKeyID " +
				"LEFT JOIN sprachstring g ON g.StringKeyID=s.StringKeyID AND g.MandantenspracheID=? " +
				"WHERE s.MandantenspracheID=? AND s.aText<>''",
				new Parameter("MandantenspracheID", DeutschID), new Parameter("MandantenspracheID", id)))
			{
				while (rd.Read())
				{
					string text = rd.GetNullsafeString("aText");
					string key = rd.GetNullsafeString("aKey");
					string deutsch = rd.GetNullsafeString("aDeutsch");
					if (!string.IsNullOrEmpty(key))
						neu[key] = text;
					if (!string.IsNullOrEmpty(deutsch) && !neu.ContainsKey(deutsch))
						neu[deutsch] = text;
				}
			}
			return neu;
		}

		/// <summary>
		/// Setzt die Übersetzung eines Schlüssels im Speicher (nach einer Änderung in der Sprachverwaltung).
		/// </summary>
		public void SetSprachString(string Key, string Text)
		{
			Dictionary<string, string> t = Texte;
			if (t == null || string.IsNullOrEmpty(Key))
				return;
			t[Key] = Text;
		}

		/// <summary>
		/// Übersetzt einen Text in diese Sprache (unabhängig von der Sprache des Benutzers).
		/// </summary>
		public string Translate(string Text)
		{
			return Sprachtools.TranslateVar(this, Text);
		}

		public override string ToString()
		{
			return bezeichnungDeutsch;
		}

		/// <summary>
		/// Sucht die Sprache für einen Empfänger: die Sprache des Ansprechpartners (SprachID, sonst
		/// dessen ISO-Code), sonst die Sprache des Landes, sonst die des Mandanten.
		/// AlsSprachID: Ergebnis ist die Sprache (sprache.glSprachID, für mehrsprachige Texte);
		/// sonst die Mandantensprache (mandantensprache.MandantenspracheID, für new Sprache(...)),
		/// wobei eine Sprache, die der Mandant nicht führt, die Mandantensprache des Mandanten ergibt.
		/// Einrichtung (die ZephirEinrichtung des Aufrufers) wird nicht gebraucht.
		/// </summary>
		public static int SpracheSuchen(int LandID, int SprachID, string ISO, object Einrichtung = null, bool AlsSprachID = true)
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			int glSprachID = SprachID;

			if (glSprachID <= 0 && !string.IsNullOrEmpty(ISO))
			{
				glSprachID = Zahl(db.getScalar("SELECT glSprachID FROM sprache WHERE ISO639_2B=? LIMIT 1", new Parameter("ISO639_2B", ISO.Trim())));
			}
			if (glSprachID <= 0 && LandID > 0)
			{
				glSprachID = Zahl(db.getScalar("SELECT SprachID FROM land WHERE LandID=?", new Parameter("LandID", LandID)));
			}
			if (glSprachID <= 0)
			{
				glSprachID = User.Current.Mandant.SprachID;
			}

			if (AlsSprachID)
				return glSprachID;

			int msID = Zahl(db.getScalar("SELECT MandantenspracheID FROM mandantensprache WHERE SprachID=? ORDER BY MandantenspracheID LIMIT 1",
				new Parameter("SprachID", glSprachID)));
			return msID > 0 ? msID : User.Current.Mandant.MandantenspracheID;
		}

		private static int Zahl(object Wert)
		{
			return Wert == null || Wert is DBNull ? 0 : Convert.ToInt32(Wert, CultureInfo.InvariantCulture);
		}
	}
}
