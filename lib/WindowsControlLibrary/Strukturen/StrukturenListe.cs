using System;
using System.Collections;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.Strukturen
{
	/// <summary>
	/// Die Strukturknoten (<see cref="Struktur"/>), denen ein Objekt zugeordnet ist. Sie stehen in derselben
	/// Zuordnungstabelle wie die Kategorien (Spalte KategorienID = StrukturTypID) mit bStruktur=1.
	/// </summary>
	public class StrukturenListe
	{
		private readonly User user;
		private readonly int objektID;
		private readonly string tabelle;
		private readonly string spalte;
		private readonly ArrayList items = new ArrayList();

		/// <param name="tabelle">Die Zuordnungstabelle, z.B. "ArtikelKategorienzuordnung".</param>
		/// <param name="spalte">Die Spalte der Objekt-ID, z.B. "BasisArtikelID".</param>
		/// <param name="laden">true: die Zuordnungen werden gleich gelesen.</param>
		public StrukturenListe(User user, int objektID, string tabelle, string spalte, bool laden)
		{
			this.user = user;
			this.objektID = objektID;
			this.tabelle = tabelle;
			this.spalte = spalte;
			if (laden)
				Laden();
		}

		public void Laden()
		{
			items.Clear();
			// the IDs are read first, so that the reader is closed before each Struktur reads its row
			ArrayList ids = new ArrayList();
			using (IDataReaderEx dr = user.Datenbankverbindung.getResultReaderEx(
				"SELECT KategorienID FROM " + tabelle + " WHERE " + spalte + "=@id AND bStruktur=1", new Parameter("id", objektID))) {
				while (dr.Read())
					ids.Add(dr.GetInt32("KategorienID"));
			}
			foreach (int id in ids)
				items.Add(new Struktur(user, id));
		}

		/// <summary>Die zugeordneten Strukturknoten.</summary>
		public ArrayList Items
		{
			get { return items; }
		}

		public int Count
		{
			get { return items.Count; }
		}

		public bool Contains(int strukturID)
		{
			foreach (Struktur s in items)
				if (s.StrukturID == strukturID)
					return true;
			return false;
		}

		public void Add(int strukturID, string bezeichnung)
		{
			if (Contains(strukturID))
				return;
			user.Datenbankverbindung.nonquery("INSERT INTO " + tabelle + " (KategorienID, " + spalte + ", bStruktur) VALUES (@kat, @id, 1)",
				new Parameter("kat", strukturID), new Parameter("id", objektID));
			items.Add(new Struktur(user, strukturID));
		}

		public void Remove(int strukturID)
		{
			user.Datenbankverbindung.nonquery("DELETE FROM " + tabelle + " WHERE KategorienID=@kat AND " + spalte + "=@id AND bStruktur=1",
				new Parameter("kat", strukturID), new Parameter("id", objektID));
			for (int i = items.Count - 1; i >= 0; i--)
				if (((Struktur)items[i]).StrukturID == strukturID)
					items.RemoveAt(i);
		}
	}
}
