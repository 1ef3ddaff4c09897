using System;
using System.Collections;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.KategorienControls
{
	/// <summary>
	/// Die Kategorien, denen ein Objekt (Artikel, Kunde, Mitarbeiter, ...) zugeordnet ist. Die Zuordnung steht in
	/// einer Zuordnungstabelle mit den Spalten KategorienID und der ID-Spalte des Objekts; Änderungen werden sofort
	/// geschrieben (in der Transaktion des Aufrufers).
	/// </summary>
	public class KategorienListe
	{
		private readonly User user;
		private readonly int objektID;
		private readonly string tabelle;
		private readonly string spalte;
		private readonly KategorienTyp typ;
		private readonly object history;
		private readonly int lieferantID;
		private readonly bool strukturSpalte;
		private readonly ArrayList items = new ArrayList();

		/// <param name="tabelle">Die Zuordnungstabelle, z.B. "ArtikelKategorienzuordnung".</param>
		/// <param name="spalte">Die Spalte der Objekt-ID in der Zuordnungstabelle, z.B. "BasisArtikelID".</param>
		/// <param name="typ">Der Kategorienbaum; None für alle.</param>
		/// <param name="history">Die Änderungsverfolgung des Objekts (wird mitgegeben, damit sie beim Kopieren erhalten bleibt).</param>
		/// <param name="lieferantID">Nur Kategorien dieses Lieferanten; -1 für alle.</param>
		/// <param name="strukturSpalte">Die Zuordnungstabelle hat eine Spalte bStruktur; dann zählen nur die Zeilen mit bStruktur=0.</param>
		public KategorienListe(User user, int objektID, string tabelle, string spalte, KategorienTyp typ,
			object history = null, int lieferantID = -1, bool strukturSpalte = false)
		{
			this.user = user;
			this.objektID = objektID;
			this.tabelle = tabelle;
			this.spalte = spalte;
			this.typ = typ;
			this.history = history;
			this.lieferantID = lieferantID;
			this.strukturSpalte = strukturSpalte;
			Laden();
		}

		private void Laden()
		{
			items.Clear();
			string sql = "SELECT k.* FROM " + tabelle + " z JOIN kategorien k ON k.KategorienID=z.KategorienID WHERE z." + spalte + "=@id";
			if (strukturSpalte)
				sql += " AND z.bStruktur=0";
			if (typ != null && typ.ID != 0)
				sql += " AND k.root=" + typ.ID;
			if (lieferantID >= 0)
				sql += " AND (k.LieferantID=" + lieferantID + " OR k.LieferantID IS NULL OR k.LieferantID<0)";
			using (IDataReaderEx dr = user.Datenbankverbindung.getResultReaderEx(sql + " ORDER BY k.root, k.lft", new Parameter("id", objektID))) {
				while (dr.Read())
					items.Add(new Kategorie(user, dr));
			}
		}

		/// <summary>Die zugeordneten Kategorien (<see cref="Kategorie"/>), in Baumreihenfolge.</summary>
		public ArrayList Items
		{
			get { return items; }
		}

		public int Count
		{
			get { return items.Count; }
		}

		public KategorienTyp KategorienTyp
		{
			get { return typ; }
		}

		public int ObjektID
		{
			get { return objektID; }
		}

		public bool Contains(int kategorienID)
		{
			foreach (Kategorie k in items)
				if (k.KategorienID == kategorienID)
					return true;
			return false;
		}

		/// <summary>Ordnet das Objekt der Kategorie zu (nichts, wenn es schon zugeordnet ist).</summary>
		public void Add(int kategorienID, string bezeichnung)
		{
			if (Contains(kategorienID))
				return;
			if (strukturSpalte)
				user.Datenbankverbindung.nonquery("INSERT INTO " + tabelle + " (KategorienID, " + spalte + ", bStruktur) VALUES (@kat, @id, 0)",
					new Parameter("kat", kategorienID), new Parameter("id", objektID));
			else
				user.Datenbankverbindung.nonquery("INSERT INTO " + tabelle + " (KategorienID, " + spalte + ") VALUES (@kat, @id)",
					new Parameter("kat", kategorienID), new Parameter("id", objektID));
			items.Add(new Kategorie(user, kategorienID));
		}

		public void Add(Kategorie kategorie)
		{
			Add(kategorie.KategorienID, kategorie.Bezeichnung);
		}

		/// <summary>Hebt die Zuordnung zur Kategorie auf.</summary>
		public void Remove(int kategorienID)
		{
			user.Datenbankverbindung.nonquery("DELETE FROM " + tabelle + " WHERE KategorienID=@kat AND " + spalte + "=@id" + (strukturSpalte ? " AND bStruktur=0" : ""),
				new Parameter("kat", kategorienID), new Parameter("id", objektID));
			for (int i = items.Count - 1; i >= 0; i--)
				if (((Kategorie)items[i]).KategorienID == kategorienID)
					items.RemoveAt(i);
		}

		/// <summary>Ordnet ein anderes Objekt denselben Kategorien zu und gibt dessen Liste zurück.</summary>
		public KategorienListe CopyToID(int neueObjektID)
		{
			KategorienListe kopie = new KategorienListe(user, neueObjektID, tabelle, spalte, typ, history, lieferantID, strukturSpalte);
			foreach (Kategorie k in items)
				kopie.Add(k.KategorienID, k.Bezeichnung);
			return kopie;
		}
	}
}
