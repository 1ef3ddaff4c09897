using System;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace AnlagenBuchhaltung.AbuEinrichtung
{
	/// <summary>
	/// Eine Art der (Sonder-)Gebäudeabschreibung (Tabelle SonderGebaeudeAfa): Bezeichnung der
	/// AfA-Art, Zusatzangaben, Gültigkeitszeitraum und ob es eine Sonderabschreibung ist. Ihre
	/// Stufen (Prozentsatz und Dauer) stehen in GebaeudeAfaStufe (GebäudeAfaStufe). Wird vor dem
	/// Bearbeiten gesperrt.
	/// </summary>
	public class SonderGebäudeAfa : ILockableDatensatz
	{
		private const string Tabelle = "SonderGebaeudeAfa";
		private const string IDSpalte = "SonderGebaeudeAfaID";

		private readonly User user;
		private readonly DB_Connection dbConn;
		private DataRowLocker rowLocker;
		private int id;
		private bool modified;
		private string afaArt = "";
		private string zusatzangaben = "";
		private ZephirDate dateGültigVon;
		private ZephirDate dateGültigBis;
		private bool sonderAfa;

		/// <summary>
		/// Eine neue Gebäudeabschreibung; sie ist gleich im Bearbeitungsmodus.
		/// </summary>
		public SonderGebäudeAfa(User User)
			: this(User, 0)
		{
		}

		/// <summary>
		/// Lädt die Gebäudeabschreibung "ID" (0: eine neue).
		/// </summary>
		public SonderGebäudeAfa(User User, int ID)
		{
			this.user = User;
			this.dbConn = User.Datenbankverbindung;
			this.id = ID;
			if (ID > 0)
				Load();
			else
			{
				modified = true;
				rowLocker = new DataRowLocker();
				rowLocker.QueryEditmode();
			}
		}

		private void Load()
		{
			using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT * FROM " + Tabelle + " WHERE " + IDSpalte + "=?", new Parameter(IDSpalte, id)))
			{
				if (!rd.Read())
					throw new ApplicationException(Sprachtools.Translate("Die Gebäudeabschreibung konnte nicht gefunden werden"));
				afaArt = rd.GetNullsafeString("aAfaArt");
				zusatzangaben = rd.GetNullsafeString("aZusatzangaben");
				dateGültigVon = rd.GetZephirDate("dateGueltigVon");
				dateGültigBis = rd.GetZephirDate("dateGueltigBis");
				sonderAfa = rd.GetNullsafeBoolean("bSonderAfa");
			}
			modified = false;
		}

		private DataRowLocker RowLocker
		{
			get
			{
				if (rowLocker == null)
					rowLocker = new DataRowLocker(user, Tabelle, IDSpalte, id);
				return rowLocker;
			}
		}

		public int ID
		{
			get { return id; }
		}

		public bool IsNew
		{
			get { return id <= 0; }
		}

		public bool Modified
		{
			get { return modified; }
		}

		public bool Editiermodus
		{
			get { return RowLocker.Editiermodus; }
		}

		/// <summary>
		/// Die Bezeichnung der AfA-Art.
		/// </summary>
		public string AfaArt
		{
			get { return afaArt; }
			set { afaArt = value ?? ""; modified = true; }
		}

		public string Zusatzangaben
		{
			get { return zusatzangaben; }
			set { zusatzangaben = value ?? ""; modified = true; }
		}

		/// <summary>
		/// Beginn der Gültigkeit; null ohne Beginn.
		/// </summary>
		public ZephirDate DateGültigVon
		{
			get { return dateGültigVon; }
			set { dateGültigVon = value; modified = true; }
		}

		/// <summary>
		/// Ende der Gültigkeit; null ohne Ende.
		/// </summary>
		public ZephirDate DateGültigBis
		{
			get { return dateGültigBis; }
			set { dateGültigBis = value; modified = true; }
		}

		/// <summary>
		/// true für eine Sonderabschreibung, false für die reguläre Gebäudeabschreibung.
		/// </summary>
		public bool SonderAfa
		{
			get { return sonderAfa; }
			set { sonderAfa = value; modified = true; }
		}

		public void SetModified()
		{
			modified = true;
		}

		/// <summary>
		/// Sperrt den Datensatz und lädt ihn neu; false, wenn ein anderer Benutzer ihn bearbeitet.
		/// </summary>
		public bool QueryEditmode()
		{
			if (RowLocker.Editiermodus)
				return true;
			if (!RowLocker.QueryEditmode())
				return false;
			if (!IsNew)
				Load();
			return true;
		}

		public void LeaveEditmode()
		{
			if (rowLocker != null)
				rowLocker.LeaveEditmode();
		}

		/// <summary>
		/// Speichert im Bearbeitungsmodus; ein neuer Datensatz bekommt dabei seine ID und danach
		/// die Sperre seiner Zeile.
		/// </summary>
		public void Save()
		{
			if (!RowLocker.Editiermodus)
				throw new ApplicationException(Sprachtools.Translate("Die Gebäudeabschreibung kann nicht gespeichert werden, da sie nicht im Bearbeitungsmodus ist."));
			Parameter[] felder = new Parameter[] {
				new Parameter("aAfaArt", afaArt),
				new Parameter("aZusatzangaben", zusatzangaben),
				new Parameter("dateGueltigVon", dateGültigVon == null ? null : dateGültigVon.Date),
				new Parameter("dateGueltigBis", dateGültigBis == null ? null : dateGültigBis.Date),
				new Parameter("bSonderAfa", sonderAfa) };
			if (IsNew)
			{
				id = dbConn.InsertValues_ID(Tabelle, felder);
				rowLocker = new DataRowLocker(user, Tabelle, IDSpalte, id);
				rowLocker.QueryEditmode();
			}
			else
			{
				dbConn.UpdateValues(Tabelle, IDSpalte + "=" + id, felder);
				rowLocker.Modify();
			}
			modified = false;
		}

		/// <summary>
		/// Löscht die Gebäudeabschreibung mit ihren Stufen.
		/// </summary>
		public void Delete()
		{
			if (IsNew)
				return;
			if (!RowLocker.Editiermodus)
				QueryEditmode();
			dbConn.BeginTransaction();
			try
			{
				dbConn.DeleteRow("GebaeudeAfaStufe", IDSpalte + "=" + id);
				dbConn.DeleteRow(Tabelle, IDSpalte + "=" + id);
				dbConn.Commit();
			}
			catch
			{
				dbConn.Rollback();
				throw;
			}
			LeaveEditmode();
			rowLocker = null;
			id = 0;
		}

		/// <summary>
		/// Verwirft die Änderungen: ein gespeicherter Datensatz wird neu geladen.
		/// </summary>
		public void Reject()
		{
			if (!IsNew)
				Load();
		}
	}
}
