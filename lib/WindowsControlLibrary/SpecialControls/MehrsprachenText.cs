using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Ein Text in mehreren Sprachen: Kopf in textzuordnung (textzuordnungid = ID), je Sprache eine
	/// Zeile in sprachtext (TexteID, SprachID, aText). ID 0: noch nicht gespeichert.
	/// </summary>
	public class MehrsprachenText
	{
		private int id;
		private readonly List<SprachText> texte = new List<SprachText>();
		private readonly User user;
		private bool gespeichert;

		public MehrsprachenText()
		{
			user = User.Current;
		}

		/// <summary>
		/// Lädt den Text mit der ID über die Verbindung des angemeldeten Benutzers (0: neuer Text).
		/// </summary>
		public MehrsprachenText(int id)
			: this(User.Current, id)
		{
		}

		/// <summary>
		/// Lädt den Text mit der ID; ein neuer Text (ID 0) bekommt gleich einen leeren Eintrag in der
		/// Sprache des Mandanten (Texte[0]), den die Sprachvarianten-Dialoge füllen.
		/// </summary>
		/// <summary>
		/// Wie oben; formatiert: die Texte sind RTF (RtfModus).
		/// </summary>
		public MehrsprachenText(User user, int id, bool formatiert)
			: this(user, id)
		{
			RtfModus = formatiert;
		}

		/// <summary>Die Texte sind formatiert (RTF) statt reiner Text.</summary>
		public bool RtfModus { get; set; }

		/// <summary>Wie die Sprachvarianten zur Basissprache stehen (Notsynchron: die Basissprache ist gesperrt).</summary>
		public eMehrsprachenTextModus MehrsprachenTextModus { get; set; }

		public MehrsprachenText(User user, int id)
		{
			this.user = user ?? User.Current;
			this.id = id;
			if (id > 0)
				Laden();
			else
				MandantenspracheAnlegen();
		}

		private void MandantenspracheAnlegen()
		{
			User u = user ?? User.Current;
			if (u == null || u.Mandant == null || u.Mandant.SprachID <= 0)
				return;
			int sprachID = u.Mandant.SprachID;
			string sprache = "";
			DB_Connection db = Verbindung();
			if (db != null)
			{
				object name = db.getScalar("SELECT aSprache FROM sprache WHERE glSprachID=@id", new Parameter[] { new Parameter("@id", sprachID) });
				if (name != null && !(name is DBNull))
					sprache = name.ToString();
			}
			new SprachText(this, sprachID, sprache);
			gespeichert = false;
		}

		/// <summary>
		/// Kopie der Texte eines anderen MehrsprachenText (als neuer, ungespeicherter Text).
		/// </summary>
		public MehrsprachenText(MehrsprachenText vorlage)
		{
			user = vorlage != null ? vorlage.user : User.Current;
			if (vorlage != null)
				foreach (SprachText st in vorlage.texte)
					new SprachText(this, st);
		}

		public int ID
		{
			get { return id; }
		}

		/// <summary>
		/// Die Texte je Sprache.
		/// </summary>
		public List<SprachText> Texte
		{
			get { return texte; }
		}

		/// <summary>
		/// Ob der Text seit dem Laden oder Speichern unverändert in der Datenbank steht.
		/// </summary>
		public bool IsSaved
		{
			get { return gespeichert && id > 0; }
		}

		/// <summary>
		/// Der Text (ohne Formatierung) in der Sprache; null, wenn es ihn nicht gibt. Setzen legt
		/// den Text der Sprache an oder ändert ihn.
		/// </summary>
		public string this[int sprachID]
		{
			get
			{
				SprachText st = Suchen(sprachID);
				return st != null ? st.Text : null;
			}
			set
			{
				SprachText st = Suchen(sprachID);
				if (st == null)
					st = new SprachText(this, sprachID, "");
				st.Text = value;
				gespeichert = false;
			}
		}

		/// <summary>
		/// Der Text in der Sprache des Mandanten, sonst der erste vorhandene; "", wenn es keinen gibt.
		/// </summary>
		public string DefaultText
		{
			get
			{
				User u = user ?? User.Current;
				string text = (u != null && u.Mandant != null) ? this[u.Mandant.SprachID] : null;
				if (text == null && texte.Count > 0)
					text = texte[0].Text;
				return text ?? "";
			}
		}

		internal void Aufnehmen(SprachText st)
		{
			SprachText alt = Suchen(st.SprachID);
			if (alt != null && alt != st)
				texte.Remove(alt);
			if (!texte.Contains(st))
				texte.Add(st);
			gespeichert = false;
		}

		private SprachText Suchen(int sprachID)
		{
			foreach (SprachText st in texte)
				if (st.SprachID == sprachID)
					return st;
			return null;
		}

		/// <summary>
		/// Ob es einen (nicht leeren) Text in der Sprache gibt.
		/// </summary>
		public bool SpracheVorhanden(int sprachID)
		{
			SprachText st = Suchen(sprachID);
			return st != null && !st.IstLeer;
		}

		/// <summary>
		/// Die erste Sprache der Liste, in der es einen Text gibt.
		/// </summary>
		public bool SprachelISTEVorhanden(List<int> sprachIDs, out int sprachID)
		{
			foreach (int kandidat in sprachIDs)
			{
				if (SpracheVorhanden(kandidat))
				{
					sprachID = kandidat;
					return true;
				}
			}
			sprachID = 0;
			return false;
		}

		/// <summary>
		/// Die Sprache mit dem ISO-Kürzel, deren Kulturen die erste der Liste (csv) enthalten,
		/// sonst die erste mit dem Kürzel; 0, wenn es keine gibt.
		/// </summary>
		public int GrundSprache(string iso, string csv)
		{
			List<KeyValuePair<int, string>> sprachen = SprachenMitKürzel(iso);
			if (sprachen.Count == 0)
				return 0;
			string kultur = ErsteKultur(csv);
			if (kultur.Length > 0)
				foreach (KeyValuePair<int, string> s in sprachen)
					if (Array.Exists(s.Value.Split(',', ';'), k => string.Equals(k.Trim(), kultur, StringComparison.OrdinalIgnoreCase)))
						return s.Key;
			return sprachen[0].Key;
		}

		/// <summary>
		/// Die übrigen Sprachen mit demselben ISO-Kürzel (verwandte Sprachvarianten).
		/// </summary>
		public List<int> Naehesprache(string iso, string csv)
		{
			int grund = GrundSprache(iso, csv);
			List<int> liste = new List<int>();
			foreach (KeyValuePair<int, string> s in SprachenMitKürzel(iso))
				if (s.Key != grund)
					liste.Add(s.Key);
			return liste;
		}

		private static string ErsteKultur(string csv)
		{
			if (string.IsNullOrEmpty(csv))
				return "";
			return csv.Split(',', ';')[0].Trim();
		}

		private List<KeyValuePair<int, string>> SprachenMitKürzel(string iso)
		{
			List<KeyValuePair<int, string>> liste = new List<KeyValuePair<int, string>>();
			DB_Connection db = Verbindung();
			if (db == null || string.IsNullOrEmpty(iso))
				return liste;
			using (IDataReaderEx dr = db.getResultReaderEx("SELECT glSprachID, csvDefaultCultureNames FROM sprache WHERE ISO639_2B=@iso ORDER BY glSprachID",
				new Parameter[] { new Parameter("@iso", iso) }))
			{
				while (dr.Read())
					liste.Add(new KeyValuePair<int, string>(dr.GetInt32("glSprachID"), dr.GetString("csvDefaultCultureNames") ?? ""));
			}
			return liste;
		}

		private DB_Connection Verbindung()
		{
			User u = user ?? User.Current;
			return u != null ? u.Datenbankverbindung : null;
		}

		private void Laden()
		{
			texte.Clear();
			DB_Connection db = Verbindung();
			if (db == null)
				return;
			using (IDataReaderEx dr = db.getResultReaderEx(
				"SELECT st.SprachID, st.aText, s.aSprache FROM sprachtext st LEFT JOIN sprache s ON s.glSprachID = st.SprachID WHERE st.TexteID=@id ORDER BY st.SprachID",
				new Parameter[] { new Parameter("@id", id) }))
			{
				while (dr.Read())
					texte.Add(new SprachText(this, dr.GetInt32("SprachID"), dr.GetString("aSprache"), dr.GetString("aText"), false));
			}
			gespeichert = true;
		}

		/// <summary>
		/// Verwirft die Texte (ohne die Datenbank zu ändern).
		/// </summary>
		public void Reset()
		{
			texte.Clear();
			gespeichert = false;
		}

		/// <summary>
		/// Speichert die Texte: ein neuer Text bekommt eine ID in textzuordnung; die Zeilen in
		/// sprachtext werden durch die aktuellen Texte ersetzt (leere Texte entfallen).
		/// </summary>
		public void Save()
		{
			DB_Connection db = Verbindung();
			if (db == null)
				throw new InvalidOperationException("Keine Datenbankverbindung.");
			if (id <= 0)
			{
				id = db.NextAvailableID("textzuordnung", "textzuordnungid");
				db.nonquery("INSERT INTO textzuordnung (textzuordnungid) VALUES (@id)", new Parameter[] { new Parameter("@id", id) });
			}
			db.nonquery("DELETE FROM sprachtext WHERE TexteID=@id", new Parameter[] { new Parameter("@id", id) });
			foreach (SprachText st in texte)
			{
				if (st.IstLeer)
					continue;
				db.nonquery("INSERT INTO sprachtext (TexteID, SprachID, aText) VALUES (@id, @sprache, @text)",
					new Parameter[] { new Parameter("@id", id), new Parameter("@sprache", st.SprachID), new Parameter("@text", st.Rtf) });
			}
			gespeichert = true;
		}

		/// <summary>
		/// Löscht den Text mit allen Sprachen aus der Datenbank.
		/// </summary>
		public void Delete()
		{
			if (id > 0)
			{
				DB_Connection db = Verbindung();
				if (db != null)
				{
					db.nonquery("DELETE FROM sprachtext WHERE TexteID=@id", new Parameter[] { new Parameter("@id", id) });
					db.nonquery("DELETE FROM textzuordnung WHERE textzuordnungid=@id", new Parameter[] { new Parameter("@id", id) });
				}
			}
			id = 0;
			texte.Clear();
			gespeichert = false;
		}

		/// <summary>
		/// Kopiert den Text mit der ID (alle Sprachen) und liefert die ID der Kopie; 0 bleibt 0.
		/// </summary>
		public static int Duplicate(DB_Connection db, int id)
		{
			if (id <= 0)
				return 0;
			int neu = db.NextAvailableID("textzuordnung", "textzuordnungid");
			db.nonquery("INSERT INTO textzuordnung (textzuordnungid) VALUES (@neu)", new Parameter[] { new Parameter("@neu", neu) });
			db.nonquery("INSERT INTO sprachtext (TexteID, SprachID, aText) SELECT @neu, SprachID, aText FROM sprachtext WHERE TexteID=@id",
				new Parameter[] { new Parameter("@neu", neu), new Parameter("@id", id) });
			return neu;
		}

		/// <summary>
		/// Der Text in der Sprache des Mandanten, sonst der erste.
		/// </summary>
		public override string ToString()
		{
			return texte.Count > 0 ? texte[0].Text : "";
		}
	}

	/// <summary>
	/// Wie die Sprachvarianten eines MehrsprachenText zur Basissprache stehen: mit ihr abgeglichen oder nicht.
	/// </summary>
	public enum eMehrsprachenTextModus
	{
		Synchron = 0,
		Notsynchron = 1
	}
}
