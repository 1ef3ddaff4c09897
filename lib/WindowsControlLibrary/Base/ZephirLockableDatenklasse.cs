using DatabaseLibrary;
using DatabaseLibrary.Base;

namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Eine Datenklasse, deren Datensatz vor dem Bearbeiten gesperrt wird (DataRowLocker auf
	/// ihrer Tabelle). Ein neuer Datensatz ist gleich im Bearbeitungsmodus; nach dem ersten
	/// Speichern gehört ihm die Sperre, bis LeaveEditmode() sie freigibt.
	/// </summary>
	public abstract class ZephirLockableDatenklasse : ZephirDatenklasse, ILockableDatensatz
	{
		private DataRowLocker rowLocker;

		protected ZephirLockableDatenklasse()
			: base()
		{
		}

		protected ZephirLockableDatenklasse(int id)
			: base(id)
		{
		}

		protected ZephirLockableDatenklasse(IDatensatz parent)
			: base(parent)
		{
		}

		protected ZephirLockableDatenklasse(IDatensatz parent, int id)
			: base(parent, id)
		{
		}

		protected ZephirLockableDatenklasse(IDatensatz parent, IDataReaderEx rd, int id)
			: base(parent, rd, id)
		{
		}

		private DataRowLocker RowLocker
		{
			get
			{
				if (rowLocker == null)
				{
					rowLocker = IsNew
						? new DataRowLocker()
						: new DataRowLocker(Benutzerverwaltung.User.Current, Entity.Tabelle.TableName, Entity.Tabelle.PrimaryKey.ColumnName, ID);
					if (IsNew)
						rowLocker.QueryEditmode();
				}
				return rowLocker;
			}
		}

		/// <summary>
		/// true, solange der Datensatz bearbeitet werden darf.
		/// </summary>
		public bool Editiermodus
		{
			get { return RowLocker.Editiermodus; }
		}

		/// <summary>
		/// Sperrt den Datensatz und lädt ihn neu, wenn er sich seit dem Laden geändert hat oder seit dem
		/// letzten Speichern schon bearbeitet wurde (verworfene Änderungen); gibt true
		/// zurück, wenn er bearbeitet werden darf; wirft EditmodeFailedException, wenn ein
		/// anderer Benutzer ihn bearbeitet.
		/// </summary>
		public virtual bool QueryEditmode()
		{
			if (RowLocker.Editiermodus)
				return true;
			if (RowLocker.QueryEditmode() && !IsNew)
				Load();
			return true;
		}

		/// <summary>
		/// Gibt die Sperre frei.
		/// </summary>
		public virtual void LeaveEditmode()
		{
			if (rowLocker != null)
				rowLocker.LeaveEditmode();
		}

		/// <summary>
		/// Speichert im Bearbeitungsmodus und erhöht die Version des Datensatzes; ein neuer
		/// Datensatz übernimmt danach die Sperre seiner Zeile.
		/// </summary>
		public override void Save()
		{
			if (!RowLocker.Editiermodus)
				throw new System.ApplicationException(Entity.EntityBezeichnung + " kann nicht gespeichert werden, da er nicht im Bearbeitungsmodus ist.");
			bool warNeu = IsNew;
			base.Save();
			if (warNeu)
			{
				rowLocker = new DataRowLocker(Benutzerverwaltung.User.Current, Entity.Tabelle.TableName, Entity.Tabelle.PrimaryKey.ColumnName, ID);
				rowLocker.QueryEditmode();
			}
			else
				rowLocker.Modify();
		}

		public override void Delete()
		{
			if (!IsNew && !RowLocker.Editiermodus)
				QueryEditmode();
			base.Delete();
			rowLocker = null;
		}
	}
}
