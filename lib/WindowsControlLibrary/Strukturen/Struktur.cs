using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.Strukturen
{
	/// <summary>
	/// Ein Knoten eines Strukturbaums: eine Zeile der Tabelle strukturtyp. Die Bäume sind als verschachtelte
	/// Mengen abgelegt: alle Knoten unter einem Knoten haben lft/rgt innerhalb seiner lft/rgt und dieselbe root.
	/// </summary>
	public class Struktur
	{
		private readonly User user;
		private int strukturID;
		private string bezeichnung = "";
		private string pfad = "";
		private int left;
		private int right;
		private int root;
		private bool löschsperre;

		/// <summary>Liest den Knoten <paramref name="strukturID"/>.</summary>
		public Struktur(User user, int strukturID)
		{
			this.user = user;
			using (IDataReaderEx dr = user.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM strukturtyp WHERE StrukturTypID=@id", new Parameter("id", strukturID))) {
				if (!dr.Read())
					throw new ApplicationException("Der Strukturknoten " + strukturID + " existiert nicht.");
				Lesen(dr);
			}
		}

		private Struktur(User user, IDataReaderEx dr)
		{
			this.user = user;
			Lesen(dr);
		}

		private void Lesen(IDataReaderEx dr)
		{
			strukturID = dr.GetInt32("StrukturTypID");
			bezeichnung = dr.GetString("aBezeichnung");
			left = dr.GetInt32("lft");
			right = dr.GetInt32("rgt");
			root = dr.GetInt32("root");
			löschsperre = dr.GetBoolean("bLoeschsperre");
			pfad = dr.IsDBNull("aFullSubPath") ? "" : dr.GetString("aFullSubPath");
		}

		public int StrukturID { get { return strukturID; } }

		public string Bezeichnung { get { return bezeichnung; } }

		/// <summary>Der Pfad von der Wurzel bis zu diesem Knoten ("Maschinen / Fräsen / CNC"), sonst die Bezeichnung.</summary>
		public string Pfad { get { return pfad.Length > 0 ? pfad : bezeichnung; } }

		public int Left { get { return left; } }

		public int Right { get { return right; } }

		/// <summary>Die ID des Wurzelknotens (des <see cref="StrukturTyp"/>) dieses Baums.</summary>
		public int Root { get { return root; } }

		/// <summary>Ob der Knoten nicht gelöscht werden darf.</summary>
		public bool Löschsperre { get { return löschsperre; } }

		public bool IsRoot { get { return strukturID == root; } }

		/// <summary>Die Ebene des Knotens im Baum (1 ist die Wurzel, 2 die Knoten direkt darunter, ...), wie in GetListe.</summary>
		public int Level
		{
			get
			{
				return Convert.ToInt32(user.Datenbankverbindung.gettext(
					"SELECT COUNT(*) FROM strukturtyp p WHERE p.root=@root AND p.lft<=@lft AND p.rgt>=@rgt",
					new Parameter("root", root), new Parameter("lft", left), new Parameter("rgt", right)));
			}
		}

		/// <summary>Ob dieser Knoten <paramref name="andere"/> ist oder über ihm steht.</summary>
		public bool Enthält(Struktur andere)
		{
			return andere != null && andere.root == root && andere.left >= left && andere.right <= right;
		}

		/// <summary>Die Knoten direkt unter diesem, nach lft geordnet.</summary>
		public List<Struktur> Kinder()
		{
			List<Struktur> alle = Unterknoten(user, root, left, right);
			List<Struktur> kinder = new List<Struktur>();
			int grenze = left;
			foreach (Struktur s in alle) {
				if (s.left > grenze) {
					kinder.Add(s);
					grenze = s.right;
				}
			}
			return kinder;
		}

		/// <summary>
		/// Die Knoten des Baums <paramref name="typ"/> auf der Ebene <paramref name="ebene"/> (1 ist die Wurzel, 2 die
		/// Knoten direkt darunter, ...), nach lft geordnet.
		/// </summary>
		public static List<Struktur> GetListe(int ebene, StrukturTyp typ, User user)
		{
			List<Struktur> liste = new List<Struktur>();
			using (IDataReaderEx dr = user.Datenbankverbindung.getResultReaderEx(
				"SELECT n.* FROM strukturtyp n WHERE n.root=@root AND " +
				"(SELECT COUNT(*) FROM strukturtyp p WHERE p.root=n.root AND p.lft<=n.lft AND p.rgt>=n.rgt)=@ebene ORDER BY n.lft",
				new Parameter("root", (int)typ), new Parameter("ebene", ebene))) {
				while (dr.Read())
					liste.Add(new Struktur(user, dr));
			}
			return liste;
		}

		/// <summary>Die Knoten direkt unter der Wurzel des Baums <paramref name="typ"/> (Ebene 2), nach lft geordnet.</summary>
		public static List<Struktur> GetListe(User user, StrukturTyp typ)
		{
			return GetListe(2, typ, user);
		}

		/// <summary>Alle Knoten unter dem Knoten mit lft/rgt im Baum <paramref name="root"/>, nach lft geordnet.</summary>
		internal static List<Struktur> Unterknoten(User user, int root, int left, int right)
		{
			List<Struktur> liste = new List<Struktur>();
			using (IDataReaderEx dr = user.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM strukturtyp WHERE root=@root AND lft>@lft AND rgt<@rgt ORDER BY lft",
				new Parameter("root", root), new Parameter("lft", left), new Parameter("rgt", right))) {
				while (dr.Read())
					liste.Add(new Struktur(user, dr));
			}
			return liste;
		}

		public override string ToString()
		{
			return bezeichnung;
		}

		public override bool Equals(object obj)
		{
			Struktur s = obj as Struktur;
			return s != null && s.strukturID == strukturID;
		}

		public override int GetHashCode()
		{
			return strukturID;
		}
	}
}
