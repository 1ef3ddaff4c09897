using System;
using System.Collections.Generic;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.Änderungsverfolgung
{
	/// <summary>
	/// Die Änderungsgeschichte eines Datensatzes. Änderungen werden gesammelt (<see cref="OnUpdateValue"/>,
	/// <see cref="LogItemHinzugefügt"/>, ...) und mit <see cref="Save"/> in die Tabelle history geschrieben; die
	/// Zuordnung zum Datensatz steht in einer Zuordnungstabelle des Moduls (z.B. waehrunghistoryzuordnung mit den
	/// Spalten WaehrungID und HistoryID), die die abgeleitete Klasse angibt.
	/// </summary>
	public class History
	{
		/// <summary>Die Art eines Eintrags (Spalte eStatus).</summary>
		public enum Status
		{
			Erstellt = 0,
			Geändert = 1,
			Hinzugefügt = 2,
			Gelöscht = 3,
			Aktualisiert = 4,
			NummerGeändert = 5
		}

		/// <summary>Ein noch nicht gespeicherter Eintrag.</summary>
		public class Eintrag
		{
			public readonly Status Status;
			public readonly string Feld;
			public readonly string Wert;
			public readonly DateTime Zeit;

			public Eintrag(Status status, string feld, string wert)
			{
				Status = status;
				Feld = feld ?? "";
				Wert = wert ?? "";
				Zeit = DateTime.Now;
			}
		}

		private readonly IDatensatz datensatz;
		private readonly EntityParams entity;
		private readonly TableColumn objektSpalte;
		private readonly TableColumn historySpalte;
		private readonly List<Eintrag> offen = new List<Eintrag>();
		private bool enabled = true;

		/// <summary>Eine Geschichte ohne Datensatz: sie sammelt nichts.</summary>
		protected History()
		{
			enabled = false;
		}

		/// <param name="datensatz">Der Datensatz (seine ID wird erst beim Speichern gelesen, da ein neuer sie dann erst hat).</param>
		/// <param name="entity">Beschreibt die Art des Datensatzes (Bezeichnung, Tabelle).</param>
		/// <param name="objektSpalte">Die Spalte der Datensatz-ID in der Zuordnungstabelle.</param>
		/// <param name="historySpalte">Die Spalte der HistoryID in der Zuordnungstabelle.</param>
		protected History(IDatensatz datensatz, EntityParams entity, TableColumn objektSpalte, TableColumn historySpalte)
		{
			this.datensatz = datensatz;
			this.entity = entity;
			this.objektSpalte = objektSpalte;
			this.historySpalte = historySpalte;
			enabled = datensatz != null;
		}

		/// <summary>false: Änderungen werden nicht gesammelt (z.B. während ein Datensatz gelesen wird).</summary>
		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		/// <summary>Die Einträge, die noch nicht gespeichert sind.</summary>
		public IList<Eintrag> OffeneEinträge
		{
			get { return offen.AsReadOnly(); }
		}

		/// <summary>Die Bezeichnung der Art des Datensatzes ("Währung", "Beleg").</summary>
		public string EntityBezeichnung
		{
			get { return entity == null ? "" : entity.EntityBezeichnung; }
		}

		protected int DatensatzID
		{
			get
			{
				IDatabaseRow row = datensatz;
				return row == null ? 0 : row.ID;
			}
		}

		/// <summary>Die Zahl der gespeicherten und der noch offenen Einträge.</summary>
		public int Count
		{
			get
			{
				int gespeichert = 0;
				if ((object)objektSpalte != null && DatensatzID > 0)
					gespeichert = Convert.ToInt32(User.Current.Datenbankverbindung.getScalar(
						"SELECT COUNT(*) FROM " + objektSpalte.Table.TableName + " WHERE " + objektSpalte.ColumnName + "=@id",
						new Parameter("id", DatensatzID)));
				return gespeichert + offen.Count;
			}
		}

		/// <summary>Zuordnungstabelle und Spalten, für die Anzeige der Einträge.</summary>
		internal TableColumn ObjektSpalte { get { return objektSpalte; } }
		internal TableColumn HistorySpalte { get { return historySpalte; } }
		internal int ID { get { return DatensatzID; } }

		private void Merken(Status status, string feld, string wert)
		{
			if (enabled)
				offen.Add(new Eintrag(status, feld, wert));
		}

		private static string Text(object wert)
		{
			return wert == null || wert is DBNull ? "" : wert.ToString();
		}

		/// <summary>Merkt die Änderung eines Feldes, wenn sich der Wert (als Text) ändert.</summary>
		public void OnUpdateValue(string feld, object alterWert, object neuerWert)
		{
			string alt = Text(alterWert);
			string neu = Text(neuerWert);
			if (alt != neu)
				Merken(Status.Geändert, feld, alt + " -> " + neu);
		}

		/// <summary>Merkt, dass der Datensatz angelegt wurde.</summary>
		public void LogCreation()
		{
			Merken(Status.Erstellt, EntityBezeichnung, "");
		}

		public void LogCreation(object wert)
		{
			Merken(Status.Erstellt, EntityBezeichnung, Text(wert));
		}

		public void LogItemHinzugefügt(string feld, string wert)
		{
			Merken(Status.Hinzugefügt, feld, wert);
		}

		public void LogItemGeändert(string feld, string wert)
		{
			Merken(Status.Geändert, feld, wert);
		}

		public void LogItemGelöscht(string feld, string wert)
		{
			Merken(Status.Gelöscht, feld, wert);
		}

		/// <param name="sofortSpeichern">true: der Eintrag (und alle offenen) wird gleich gespeichert.</param>
		public void LogItemHinzugefügt(string feld, string wert, bool sofortSpeichern)
		{
			LogItemHinzugefügt(feld, wert);
			if (sofortSpeichern)
				Save();
		}

		public void LogItemGeändert(string feld, string wert, bool sofortSpeichern)
		{
			LogItemGeändert(feld, wert);
			if (sofortSpeichern)
				Save();
		}

		public void LogItemGelöscht(string feld, string wert, bool sofortSpeichern)
		{
			LogItemGelöscht(feld, wert);
			if (sofortSpeichern)
				Save();
		}

		/// <summary>Merkt eine Aktualisierung, die kein einzelnes Feld betrifft.</summary>
		public void LogUpdate(string text)
		{
			LogUpdate(text, false);
		}

		/// <summary>Merkt die Aktualisierung eines Feldes auf den Wert.</summary>
		public void LogUpdate(string feld, object wert)
		{
			Merken(Status.Aktualisiert, feld, Text(wert));
		}

		/// <param name="sofortSpeichern">true: der Eintrag (und alle offenen) wird gleich gespeichert.</param>
		public void LogUpdate(string text, bool sofortSpeichern)
		{
			Merken(Status.Aktualisiert, text, "");
			if (sofortSpeichern)
				Save();
		}

		/// <summary>Merkt die Änderung der Nummer des Datensatzes.</summary>
		public void AendereNummer(object alteNummer, object neueNummer)
		{
			string alt = Text(alteNummer);
			string neu = Text(neueNummer);
			if (alt != neu)
				Merken(Status.NummerGeändert, "Nummer", alt + " -> " + neu);
		}

		/// <summary>Schreibt die offenen Einträge in die Tabelle history und ordnet sie dem Datensatz zu.</summary>
		public void Save()
		{
			if (offen.Count == 0 || (object)objektSpalte == null || DatensatzID <= 0)
				return;
			DB_Connection db = User.Current.Datenbankverbindung;
			foreach (Eintrag e in offen) {
				int historyID = db.InsertValues_ID("history", new Parameter("UserID", User.Current.ID), new Parameter("dateZeit", e.Zeit),
					new Parameter("eStatus", (int)e.Status), new Parameter("aFeld", e.Feld), new Parameter("aWert", e.Wert));
				db.nonquery("INSERT INTO " + objektSpalte.Table.TableName + " (" + objektSpalte.ColumnName + ", " + historySpalte.ColumnName + ") VALUES (@id, @history)",
					new Parameter("id", DatensatzID), new Parameter("history", historyID));
			}
			offen.Clear();
		}

		/// <summary>Verwirft die offenen Einträge.</summary>
		public void Reject()
		{
			offen.Clear();
		}

		/// <summary>Löscht die ganze Geschichte des Datensatzes (wenn er selbst gelöscht wird).</summary>
		public void Delete()
		{
			offen.Clear();
			if ((object)objektSpalte == null || DatensatzID <= 0)
				return;
			DB_Connection db = User.Current.Datenbankverbindung;
			string zuordnung = objektSpalte.Table.TableName;
			db.nonquery("DELETE FROM history WHERE HistoryID IN (SELECT " + historySpalte.ColumnName + " FROM " + zuordnung +
				" WHERE " + objektSpalte.ColumnName + "=@id)", new Parameter("id", DatensatzID));
			db.nonquery("DELETE FROM " + zuordnung + " WHERE " + objektSpalte.ColumnName + "=@id", new Parameter("id", DatensatzID));
		}

		/// <summary>
		/// Wie <see cref="Delete()"/>; danach bleibt in der Tabelle history (ohne Zuordnung) ein Eintrag, dass der
		/// Datensatz "bezeichnung" (z.B. Belegkürzel und Nummer) gelöscht wurde.
		/// </summary>
		public void Delete(string bezeichnung)
		{
			Delete();
			if (!enabled)
				return;
			User.Current.Datenbankverbindung.InsertValues_ID("history", new Parameter("UserID", User.Current.ID), new Parameter("dateZeit", DateTime.Now),
				new Parameter("eStatus", (int)Status.Gelöscht), new Parameter("aFeld", EntityBezeichnung), new Parameter("aWert", bezeichnung ?? ""));
		}
	}
}
