using System;
using System.Collections;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.BankenControls.KontenControls
{
	/// <summary>
	/// Die Bankverbindungen eines Geschäftspartners oder Mitarbeiters: eine Zeile der Tabelle bankverbindungen und
	/// die Zeilen der Tabelle bankverbindung, die auf sie zeigen. Änderungen werden mit <see cref="Save"/> geschrieben.
	/// </summary>
	public class Bankverbindungen : IEnumerable
	{
		private readonly User user;
		private int id;
		private readonly List<Bankverbindung> rows = new List<Bankverbindung>();
		private readonly List<int> gelöscht = new List<int>();

		/// <summary>Liest die Bankverbindungen <paramref name="bankverbindungenID"/>; 0 oder weniger gibt eine neue, leere Liste.</summary>
		public Bankverbindungen(User user, int bankverbindungenID)
		{
			this.user = user;
			this.id = bankverbindungenID;
			if (id <= 0)
				return;
			using (IDataReaderEx dr = user.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM bankverbindung WHERE BankVerbindungenID=@id ORDER BY bStandard DESC, BankVerbindungID", new Parameter("id", id))) {
				while (dr.Read())
					rows.Add(new Bankverbindung(this, dr));
			}
		}

		internal User User { get { return user; } }

		public int ID { get { return id; } }

		public int BankverbindungenID { get { return id; } }

		/// <summary>Die einzelnen Bankverbindungen.</summary>
		public RowList Rows { get { return new RowList(this); } }

		public int Count { get { return rows.Count; } }

		public Bankverbindung this[int index] { get { return rows[index]; } }

		/// <summary>Die Standardverbindung, sonst die erste; null ohne Verbindungen.</summary>
		public Bankverbindung DefaultKonto
		{
			get
			{
				foreach (Bankverbindung b in rows)
					if (b.Standard)
						return b;
				return rows.Count > 0 ? rows[0] : null;
			}
		}

		internal void Hinzufügen(Bankverbindung b)
		{
			rows.Add(b);
		}

		internal void Entfernen(Bankverbindung b)
		{
			if (rows.Remove(b) && b.BankverbindungID > 0)
				gelöscht.Add(b.BankverbindungID);
		}

		public IEnumerator GetEnumerator()
		{
			return rows.GetEnumerator();
		}

		/// <summary>Schreibt die Liste und alle Verbindungen; eine neue Liste bekommt dabei ihre ID.</summary>
		public void Save()
		{
			DB_Connection db = user.Datenbankverbindung;
			if (id <= 0)
				id = db.InsertValues_ID("bankverbindungen", new Parameter("BankVerbindungenID", DBNull.Value));
			foreach (int g in gelöscht)
				db.nonquery("DELETE FROM bankverbindung WHERE BankVerbindungID=@id", new Parameter("id", g));
			gelöscht.Clear();
			foreach (Bankverbindung b in rows)
				b.Speichern(db, id);
		}

		/// <summary>Löscht die Liste mit allen Verbindungen.</summary>
		public void Delete()
		{
			if (id > 0) {
				DB_Connection db = user.Datenbankverbindung;
				db.nonquery("DELETE FROM bankverbindung WHERE BankVerbindungenID=@id", new Parameter("id", id));
				db.nonquery("DELETE FROM bankverbindungen WHERE BankVerbindungenID=@id", new Parameter("id", id));
			}
			rows.Clear();
			gelöscht.Clear();
			id = 0;
		}

		/// <summary>Die Verbindungen als Liste mit Zugriff über den Index (Rows.Count, Rows[i], Rows.RemoveAt(i)).</summary>
		public class RowList : IEnumerable
		{
			private readonly Bankverbindungen liste;

			internal RowList(Bankverbindungen liste)
			{
				this.liste = liste;
			}

			public int Count { get { return liste.rows.Count; } }

			public Bankverbindung this[int index] { get { return liste.rows[index]; } }

			public void RemoveAt(int index)
			{
				liste.Entfernen(liste.rows[index]);
			}

			public IEnumerator GetEnumerator()
			{
				return liste.rows.GetEnumerator();
			}
		}
	}
}
