using System;
using System.Collections;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.KategorienControls
{
	/// <summary>
	/// Ein Knoten eines Kategorienbaums: eine Zeile der Tabelle kategorien. Die Bäume sind verschachtelte
	/// Mengen (lft/rgt); alle Knoten eines Baums tragen in root die ID seines Wurzelknotens (<see cref="KategorienTyp"/>).
	/// </summary>
	public class Kategorie : IDatabaseRow
	{
		/// <summary>Der Name, den eine neu angelegte Kategorie bekommt.</summary>
		public const string NeueKategorie = "Neue Kategorie";
		/// <summary>Der Name, den eine neu angelegte Gruppe bekommt.</summary>
		public const string NeueGruppe = "Neue Gruppe";
		/// <summary>Der Name, den ein neu angelegter Stamm (oberste Ebene) eines Auswertungsaufbaus bekommt.</summary>
		public const string NeuerStamm = "Neuer Stamm";
		/// <summary>Der Name, den eine neu angelegte Position eines Auswertungsaufbaus bekommt.</summary>
		public const string NeuePosition = "Neue Position";

		private readonly User user;
		private int kategorienID;
		private string bezeichnung = "";
		private string fullPath = "";
		private int left;
		private int right;
		private int root;
		private int lieferantID;
		private int level = -1;

		/// <summary>Liest die Kategorie <paramref name="kategorienID"/>.</summary>
		public Kategorie(User user, int kategorienID)
		{
			this.user = user;
			using (IDataReaderEx dr = user.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM kategorien WHERE KategorienID=@id", new Parameter("id", kategorienID))) {
				if (!dr.Read())
					throw new ApplicationException("Die Kategorie " + kategorienID + " existiert nicht.");
				Lesen(dr);
			}
		}

		internal Kategorie(User user, IDataReaderEx dr)
		{
			this.user = user;
			Lesen(dr);
		}

		private void Lesen(IDataReaderEx dr)
		{
			kategorienID = dr.GetInt32("KategorienID");
			bezeichnung = dr.GetString("aBez");
			left = dr.GetInt32("lft");
			right = dr.GetInt32("rgt");
			root = dr.GetInt32("root");
			lieferantID = dr.IsDBNull("LieferantID") ? -1 : dr.GetInt32("LieferantID");
			fullPath = dr.IsDBNull("aFullSubPath") ? "" : dr.GetString("aFullSubPath");
		}

		public int KategorienID { get { return kategorienID; } }

		public int ID { get { return kategorienID; } }

		public string Bezeichnung { get { return bezeichnung; } }

		/// <summary>Der Pfad von der Wurzel bis hierher ("Artikel / Schrauben / M6"), sonst die Bezeichnung.</summary>
		public string FullPath { get { return fullPath.Length > 0 ? fullPath : bezeichnung; } }

		public int Left { get { return left; } }

		public int Right { get { return right; } }

		/// <summary>Die ID des Wurzelknotens, also des <see cref="KategorienTyp"/>.</summary>
		public int Root { get { return root; } }

		/// <summary>Der Lieferant, zu dessen Katalog die Kategorie gehört; -1 für keinen.</summary>
		public int LieferantID { get { return lieferantID; } }

		public bool IsRoot { get { return kategorienID == root; } }

		/// <summary>Die Tiefe im Baum: 0 für die Wurzel.</summary>
		public int Level
		{
			get
			{
				if (level < 0)
					level = Convert.ToInt32(user.Datenbankverbindung.getScalar(
						"SELECT COUNT(*) FROM kategorien WHERE root=@root AND lft<@lft AND rgt>@rgt",
						new Parameter("root", root), new Parameter("lft", left), new Parameter("rgt", right)));
				return level;
			}
		}

		/// <summary>Die Kategorie direkt über dieser, null für die Wurzel.</summary>
		public Kategorie GetParent()
		{
			if (IsRoot)
				return null;
			using (IDataReaderEx dr = user.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM kategorien WHERE root=@root AND lft<@lft AND rgt>@rgt ORDER BY lft DESC LIMIT 1",
				new Parameter("root", root), new Parameter("lft", left), new Parameter("rgt", right))) {
				return dr.Read() ? new Kategorie(user, dr) : null;
			}
		}

		/// <summary>Ob diese Kategorie unter <paramref name="andere"/> steht.</summary>
		public bool IsChildVon(Kategorie andere)
		{
			return andere != null && andere.root == root && left > andere.left && right < andere.right;
		}

		/// <summary>Ob diese Kategorie <paramref name="andere"/> selbst ist oder (auch mittelbar) unter ihr steht.</summary>
		public bool IstGleichOderUnterKategorieVon(Kategorie andere)
		{
			return andere != null && (andere.kategorienID == kategorienID || IsChildVon(andere));
		}

		/// <summary>Legt unter dieser Kategorie eine neue als letztes Kind an (im Katalog des Lieferanten dieser Kategorie).</summary>
		public Kategorie AddChild(string bezeichnung)
		{
			return AddChild(bezeichnung, lieferantID);
		}

		/// <summary>
		/// Legt unter dieser Kategorie eine neue als letztes Kind an, die zum Katalog des Lieferanten
		/// <paramref name="lieferantID"/> gehört (-1 oder 0: zu keinem).
		/// </summary>
		public Kategorie AddChild(string bezeichnung, int lieferantID)
		{
			DB_Connection db = user.Datenbankverbindung;
			db.nonquery("UPDATE kategorien SET rgt=rgt+2 WHERE root=@root AND rgt>=@rgt", new Parameter("root", root), new Parameter("rgt", right));
			db.nonquery("UPDATE kategorien SET lft=lft+2 WHERE root=@root AND lft>@rgt", new Parameter("root", root), new Parameter("rgt", right));
			int id = db.InsertValues_ID("kategorien", new Parameter("aBez", bezeichnung), new Parameter("lft", right),
				new Parameter("rgt", right + 1), new Parameter("root", root), new Parameter("LieferantID", lieferantID > 0 ? lieferantID : -1),
				new Parameter("aFullSubPath", FullPath + " / " + bezeichnung));
			right += 2;
			return new Kategorie(user, id);
		}

		/// <summary>Benennt die Kategorie um; ihr Pfad und die Pfade der Kategorien unter ihr folgen.</summary>
		public void Rename(string neu)
		{
			string pfad = FullPath.Substring(0, FullPath.Length - bezeichnung.Length) + neu;
			user.Datenbankverbindung.nonquery("UPDATE kategorien SET aFullSubPath=CONCAT(@pfad, SUBSTRING(aFullSubPath, CHAR_LENGTH(@alt) + 1)) WHERE root=@root AND lft>@lft AND rgt<@rgt",
				new Parameter("pfad", pfad), new Parameter("alt", FullPath), new Parameter("root", root), new Parameter("lft", left), new Parameter("rgt", right));
			user.Datenbankverbindung.nonquery("UPDATE kategorien SET aBez=@bez, aFullSubPath=@pfad WHERE KategorienID=@id",
				new Parameter("bez", neu), new Parameter("pfad", pfad), new Parameter("id", kategorienID));
			bezeichnung = neu;
			fullPath = pfad;
		}

		/// <summary>
		/// Löscht die Kategorie mit allen Kategorien unter ihr und schließt die Lücke im Baum.
		/// Ist <paramref name="typ"/> angegeben, muss die Kategorie zu diesem Baum gehören.
		/// </summary>
		public void Delete(KategorienTyp typ)
		{
			if (typ != null && typ.ID != 0 && typ.ID != root)
				throw new ArgumentException("Die Kategorie gehört nicht zu " + typ.Bezeichnung + ".");
			if (IsRoot)
				throw new InvalidOperationException("Die Wurzel eines Kategorienbaums kann nicht gelöscht werden.");
			DB_Connection db = user.Datenbankverbindung;
			int breite = right - left + 1;
			db.nonquery("DELETE FROM kategorien WHERE root=@root AND lft>=@lft AND rgt<=@rgt",
				new Parameter("root", root), new Parameter("lft", left), new Parameter("rgt", right));
			db.nonquery("UPDATE kategorien SET rgt=rgt-@breite WHERE root=@root AND rgt>@rgt",
				new Parameter("breite", breite), new Parameter("root", root), new Parameter("rgt", right));
			db.nonquery("UPDATE kategorien SET lft=lft-@breite WHERE root=@root AND lft>@rgt",
				new Parameter("breite", breite), new Parameter("root", root), new Parameter("rgt", right));
		}

		public void Delete()
		{
			Delete(null);
		}

		public override string ToString()
		{
			return bezeichnung;
		}

		public override bool Equals(object obj)
		{
			Kategorie k = obj as Kategorie;
			return k != null && k.kategorienID == kategorienID;
		}

		public override int GetHashCode()
		{
			return kategorienID;
		}

		/// <summary>Der Wurzelknoten des Baums <paramref name="typ"/>; fehlt er, wird er angelegt.</summary>
		public static Kategorie GetRoot(User user, KategorienTyp typ)
		{
			DB_Connection db = user.Datenbankverbindung;
			if (db.getScalar("SELECT KategorienID FROM kategorien WHERE KategorienID=@id", new Parameter("id", typ.ID)) == null)
				db.nonquery("INSERT INTO kategorien (KategorienID, aBez, lft, rgt, root, LieferantID, aFullSubPath) VALUES (@id, @bez, 1, 2, @id, -1, @bez)",
					new Parameter("id", typ.ID), new Parameter("bez", typ.Bezeichnung));
			return new Kategorie(user, typ.ID);
		}

		/// <summary>
		/// Alle Kategorien des Baums <paramref name="typ"/> samt Wurzel in Baumreihenfolge (nach lft); mit
		/// <paramref name="lieferantID"/> &gt;= 0 nur die Kategorien dieses Lieferanten und die ohne Lieferant.
		/// </summary>
		public static IList GetListe(User user, KategorienTyp typ, int lieferantID)
		{
			ArrayList liste = new ArrayList();
			if (typ != null && typ.ID != 0)
				GetRoot(user, typ);
			string sql = "SELECT * FROM kategorien";
			List<Parameter> parameter = new List<Parameter>();
			List<string> bedingungen = new List<string>();
			if (typ != null && typ.ID != 0) {
				bedingungen.Add("root=@root");
				parameter.Add(new Parameter("root", typ.ID));
			}
			if (lieferantID >= 0) {
				bedingungen.Add("(LieferantID=@lieferant OR LieferantID IS NULL OR LieferantID<0)");
				parameter.Add(new Parameter("lieferant", lieferantID));
			}
			if (bedingungen.Count > 0)
				sql += " WHERE " + string.Join(" AND ", bedingungen.ToArray());
			sql += " ORDER BY root, lft";
			using (IDataReaderEx dr = user.Datenbankverbindung.getResultReaderEx(sql, parameter.ToArray())) {
				while (dr.Read())
					liste.Add(new Kategorie(user, dr));
			}
			return liste;
		}

		/// <summary>Alle Kategorien aller Bäume.</summary>
		public static IList GetListe(User user)
		{
			return GetListe(user, null, -1);
		}

		/// <summary>
		/// Die IDs der Kategorie mit dem Namen oder Pfad <paramref name="bezeichnung"/> und aller Kategorien
		/// unter ihr (im Baum <paramref name="typ"/>, bei None in allen Bäumen).
		/// </summary>
		public static List<int> GetListeIDs(string bezeichnung, KategorienTyp typ)
		{
			User user = User.Current;
			List<int> ids = new List<int>();
			string sql = "SELECT k.KategorienID FROM kategorien k JOIN kategorien p ON p.root=k.root AND k.lft>=p.lft AND k.rgt<=p.rgt " +
				"WHERE (p.aBez=@bez OR p.aFullSubPath=@bez)";
			List<Parameter> parameter = new List<Parameter>();
			parameter.Add(new Parameter("bez", bezeichnung ?? ""));
			if (typ != null && typ.ID != 0) {
				sql += " AND p.root=@root";
				parameter.Add(new Parameter("root", typ.ID));
			}
			using (IDataReaderEx dr = user.Datenbankverbindung.getResultReaderEx(sql + " ORDER BY k.lft", parameter.ToArray())) {
				while (dr.Read())
					if (!ids.Contains(dr.GetInt32("KategorienID")))
						ids.Add(dr.GetInt32("KategorienID"));
			}
			return ids;
		}
	}
}
