using System;
using System.Collections;
using System.Collections.Generic;
using DatabaseLibrary;

namespace WindowsControlLibrary.BankenControls.KreditkartenControls
{
	/// <summary>
	/// Die Kreditkarten eines Geschäftspartners: eine Zeile der Tabelle kreditkarten und die Zeilen der Tabelle
	/// kreditkarte, die auf sie zeigen. Änderungen werden mit <see cref="Save"/> geschrieben.
	/// </summary>
	public class Kreditkarten : IEnumerable
	{
		private readonly DB_Connection dbConn;
		private int id;
		private readonly List<Kreditkarte> karten = new List<Kreditkarte>();
		private readonly List<int> gelöscht = new List<int>();

		/// <summary>Liest die Kreditkarten <paramref name="kreditkartenID"/>; 0 oder weniger gibt eine neue, leere Liste.</summary>
		public Kreditkarten(DB_Connection dbConn, int kreditkartenID)
		{
			this.dbConn = dbConn;
			id = kreditkartenID;
			if (id <= 0)
				return;
			using (IDataReaderEx dr = dbConn.getResultReaderEx(
				"SELECT * FROM kreditkarte WHERE KreditkartenID=@id ORDER BY bStandard DESC, KreditkarteID", new Parameter("id", id))) {
				while (dr.Read())
					karten.Add(new Kreditkarte(this, dr));
			}
		}

		/// <summary>Die ID der Liste; -1, solange sie nicht gespeichert ist.</summary>
		public int KreditkartenID { get { return id > 0 ? id : -1; } }

		public int ID { get { return KreditkartenID; } }

		public int Count { get { return karten.Count; } }

		public Kreditkarte this[int index] { get { return karten[index]; } }

		/// <summary>Die Standardkarte, sonst die erste; null ohne Karten.</summary>
		public Kreditkarte Standard
		{
			get
			{
				foreach (Kreditkarte k in karten)
					if (k.Standard)
						return k;
				return karten.Count > 0 ? karten[0] : null;
			}
		}

		internal void Hinzufügen(Kreditkarte k)
		{
			karten.Add(k);
		}

		internal void Entfernen(Kreditkarte k)
		{
			if (karten.Remove(k) && k.ID > 0)
				gelöscht.Add(k.ID);
		}

		public IEnumerator GetEnumerator()
		{
			return karten.GetEnumerator();
		}

		/// <summary>
		/// Schreibt die Liste und alle Karten. Eine Liste ohne Karten, die noch nie gespeichert war, wird nicht angelegt
		/// (<see cref="KreditkartenID"/> bleibt -1); eine neue Liste mit Karten bekommt dabei ihre ID.
		/// </summary>
		public void Save()
		{
			if (id <= 0 && karten.Count == 0)
				return;
			if (id <= 0)
				id = dbConn.InsertValues_ID("kreditkarten", new Parameter("KreditkartenID", DBNull.Value));
			foreach (int g in gelöscht)
				dbConn.nonquery("DELETE FROM kreditkarte WHERE KreditkarteID=@id", new Parameter("id", g));
			gelöscht.Clear();
			foreach (Kreditkarte k in karten)
				k.Speichern(dbConn, id);
		}

		/// <summary>Löscht die Liste mit allen Karten.</summary>
		public void Delete()
		{
			if (id > 0) {
				dbConn.nonquery("DELETE FROM kreditkarte WHERE KreditkartenID=@id", new Parameter("id", id));
				dbConn.nonquery("DELETE FROM kreditkarten WHERE KreditkartenID=@id", new Parameter("id", id));
			}
			karten.Clear();
			gelöscht.Clear();
			id = 0;
		}
	}
}
