using System;
using System.Collections.Generic;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Grundlage der Datenklassen, die genau eine Zeile einer Tabelle lesen und schreiben. Die
	/// abgeleitete Klasse nennt in CreateEntityParameter ihre Tabelle (deren Primärschlüssel die
	/// ID ist), liest ihre Spalten in LoadFields und liefert sie zum Speichern in GetSaveFields.
	/// Ein neuer Datensatz hat die ID 0 und wird beim ersten Save eingefügt.
	/// </summary>
	public abstract class ZephirDatenklasse : IDatensatz, IDatabaseRow
	{
		private readonly IDatensatz parent;
		private EntityParams entity;
		private int id;
		private bool modified;
		private bool deleted;

		protected ZephirDatenklasse()
			: this(null)
		{
		}

		/// <summary>
		/// Lädt den Datensatz "id".
		/// </summary>
		protected ZephirDatenklasse(int id)
			: this(null, id)
		{
		}

		/// <summary>
		/// Ein neuer Datensatz, der zu "parent" gehört (mit ihm gespeichert wird).
		/// </summary>
		protected ZephirDatenklasse(IDatensatz parent)
		{
			this.parent = parent;
			modified = true;
		}

		/// <summary>
		/// Lädt den Datensatz "id", der zu "parent" gehört.
		/// </summary>
		protected ZephirDatenklasse(IDatensatz parent, int id)
		{
			this.parent = parent;
			this.id = id;
			if (id > 0)
				Load();
			else
				modified = true;
		}

		/// <summary>
		/// Übernimmt den Datensatz "id" aus der aktuellen Zeile von "rd" (ohne weitere Abfrage).
		/// </summary>
		protected ZephirDatenklasse(IDatensatz parent, IDataReaderEx rd, int id)
		{
			this.parent = parent;
			this.id = id;
			LoadFields(rd);
		}

		#region Spaltenbeschreibung

		/// <summary>
		/// Wie eine Eigenschaft mit ihrer Spalte verbunden ist.
		/// </summary>
		public enum ColumnDescriptorType
		{
			/// <summary>Gelesen und gespeichert.</summary>
			ReadWrite,
			/// <summary>Nur gelesen (z.B. eine berechnete Spalte).</summary>
			ReadOnly,
			/// <summary>Nur gespeichert, nicht aus der Zeile gelesen (z.B. ein Fremdschlüssel, der beim Speichern nachgeschlagen wird).</summary>
			WriteOnly
		}

		/// <summary>
		/// Kennzeichnet eine Eigenschaft der Datenklasse, die in der Spalte "ColumnName" ihrer
		/// Tabelle steht.
		/// </summary>
		[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
		public sealed class StoredInDatabaseAttribute : Attribute
		{
			private readonly string columnName;
			private ColumnDescriptorType columnType = ColumnDescriptorType.ReadWrite;

			public StoredInDatabaseAttribute(string columnName)
			{
				this.columnName = columnName;
			}

			/// <summary>
			/// Der Name der Spalte.
			/// </summary>
			public string ColumnName
			{
				get { return columnName; }
			}

			/// <summary>
			/// Ob die Spalte gelesen, gespeichert oder beides wird.
			/// </summary>
			public ColumnDescriptorType ColumnType
			{
				get { return columnType; }
				set { columnType = value; }
			}
		}

		#endregion

		#region Von der abgeleiteten Klasse

		/// <summary>
		/// Setzt Tabelle, Bezeichnung und Geschlecht der Datenklasse.
		/// </summary>
		protected abstract void CreateEntityParameter(EntityParams parms);

		/// <summary>
		/// Liest die Spalten aus der aktuellen Zeile von "rd".
		/// </summary>
		protected abstract void LoadFields(IDataReaderEx rd);

		/// <summary>
		/// Die Spalten und Werte, die gespeichert werden (ohne den Primärschlüssel).
		/// </summary>
		protected abstract Parameter[] GetSaveFields();

		/// <summary>
		/// Prüft vor dem Speichern; wirft eine Ausnahme, wenn der Datensatz nicht gespeichert
		/// werden darf.
		/// </summary>
		protected virtual void ValidateBeforeSave()
		{
		}

		/// <summary>
		/// Speichert, was nicht in der eigenen Zeile steht (z.B. Unterdatensätze); läuft in
		/// derselben Transaktion nach dem Schreiben der Zeile.
		/// </summary>
		protected virtual void SaveAdditionalData()
		{
		}

		/// <summary>
		/// Löscht den Datensatz (die eigene Zeile); abgeleitete Klassen löschen zuvor ihre
		/// Unterdatensätze und rufen base.DeleteImpl() auf.
		/// </summary>
		protected virtual void DeleteImpl()
		{
			Db.DeleteRow(Entity.Tabelle.TableName, Entity.Tabelle.PrimaryKey.ColumnName + "=" + id);
		}

		/// <summary>
		/// Die Abfrage, mit der der Datensatz geladen wird; "?" ist die ID.
		/// </summary>
		protected virtual string SelectQuery
		{
			get { return "SELECT * FROM " + Entity.Tabelle.TableName + " WHERE " + Entity.Tabelle.PrimaryKey.ColumnName + "=?"; }
		}

		#endregion

		#region Eigenschaften

		/// <summary>
		/// Die Verbindung des angemeldeten Benutzers.
		/// </summary>
		protected DB_Connection Db
		{
			get { return User.Current.Datenbankverbindung; }
		}

		/// <summary>
		/// Tabelle und Bezeichnung der Datenklasse.
		/// </summary>
		public EntityParams Entity
		{
			get
			{
				if (entity == null)
				{
					EntityParams parms = new EntityParams();
					CreateEntityParameter(parms);
					entity = parms;
				}
				return entity;
			}
		}

		/// <summary>
		/// Der Datensatz, zu dem dieser gehört (oder null).
		/// </summary>
		public IDatensatz Parent
		{
			get { return parent; }
		}

		/// <summary>
		/// Der Primärschlüssel; 0 für einen neuen Datensatz.
		/// </summary>
		public int ID
		{
			get { return id; }
			set { id = value; }
		}

		public bool IsNew
		{
			get { return id <= 0; }
		}

		public bool Modified
		{
			get { return modified; }
		}

		/// <summary>
		/// true, nachdem der Datensatz gelöscht wurde.
		/// </summary>
		public bool Deleted
		{
			get { return deleted; }
		}

		#endregion

		#region Laden, Speichern, Löschen

		/// <summary>
		/// Liest den Datensatz neu aus der Datenbank.
		/// </summary>
		public virtual void Load()
		{
			using (IDataReaderEx rd = Db.getResultReaderEx(SelectQuery, new Parameter("id", id)))
			{
				if (!rd.Read())
					throw new ZephirRecordNotFoundException(Entity.EntityBezeichnung + " " + id + " wurde nicht gefunden.");
				LoadFields(rd);
			}
			modified = false;
		}

		public void SetModified()
		{
			modified = true;
		}

		/// <summary>
		/// Speichert den Datensatz: ein neuer wird eingefügt (und bekommt seine ID), ein
		/// vorhandener wird geändert; beides mit SaveAdditionalData in einer Transaktion.
		/// </summary>
		public virtual void Save()
		{
			if (deleted)
				throw new InvalidOperationException(Entity.EntityBezeichnung + " wurde gelöscht und kann nicht gespeichert werden.");
			ValidateBeforeSave();
			Parameter[] felder = GetSaveFields() ?? new Parameter[0];
			DB_Connection db = Db;
			db.BeginTransaction();
			try
			{
				if (IsNew)
					id = db.InsertValues_ID(Entity.Tabelle.TableName, felder);
				else
					db.UpdateValues(Entity.Tabelle.TableName, Entity.Tabelle.PrimaryKey.ColumnName + "=" + id, felder);
				SaveAdditionalData();
				db.Commit();
			}
			catch
			{
				db.Rollback();
				throw;
			}
			modified = false;
		}

		/// <summary>
		/// Löscht den Datensatz in einer Transaktion.
		/// </summary>
		public virtual void Delete()
		{
			if (deleted)
				return;
			if (!IsNew)
			{
				DB_Connection db = Db;
				db.BeginTransaction();
				try
				{
					DeleteImpl();
					db.Commit();
				}
				catch
				{
					db.Rollback();
					throw;
				}
			}
			deleted = true;
		}

		/// <summary>
		/// Verwirft die Änderungen: ein gespeicherter Datensatz wird neu geladen.
		/// </summary>
		public virtual void Reject()
		{
			if (!IsNew && !deleted)
				Load();
		}

		#endregion
	}
}
