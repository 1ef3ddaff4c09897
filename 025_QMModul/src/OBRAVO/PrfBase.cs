/*
 * Holds the fields shared by the QM record types and tracks their state through the isNew,
 * isDeleted and modified flags. Subclasses supply persistence (Save, Delete, Load, Reject), decide
 * edit permission in QueryEditmode and build the row lock in CreateDataRowLocker. The lock is
 * created lazily on the first read of RowLocker and then reused. Editiermodus and LeaveEditmode
 * avoid creating a lock for records that are new or have no positive id.
 */
using WindowsControlLibrary;
using System;
using System.Data.OleDb;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;


namespace QMModul.OBRAVO
{
	/// <summary>
	/// Implements ILockableDatensatz, so callers can put a record into edit mode and take it out
	/// again through the lock returned by RowLocker.
	/// </summary>
	public abstract class PrüfBase : ILockableDatensatz
	{
		#region Membervariablen
		/// <summary>
		/// True while the record has not been stored yet; Editiermodus then reports true without
		/// consulting any lock.
		/// </summary>
		protected bool isNew;
		protected bool isDeleted;
		protected bool modified;

		protected DataRowLocker rowLocker;

		/// <summary>
		/// A value of zero or less means no stored row, and LeaveEditmode then does nothing.
		/// </summary>
		protected int id;
		protected string nummer;
		protected string bezeichnung;
		protected string zeichnungsNummer;

		protected DateTime angelegtAm;
		protected DateTime geändertAm;

		protected ZephirDate gültigVon;
		protected ZephirDate gültigBis;

		protected User bearbeiter;

		protected int version;

		protected DB_Connection dbConn;
		#endregion

        #region Basisklassenfunktionalität
        public abstract void Save();
		public abstract void Delete();
		protected abstract void Load();
		public abstract void Reject();
		public abstract DataRowLocker CreateDataRowLocker();
		public abstract bool QueryEditmode();

		/// <summary>
		/// Only sets the flag; nothing in this class clears it again.
		/// </summary>
		public void SetModified()
		{
			this.modified = true;
        }

		public void LeaveEditmode()
		{
			// The id guard matters because reading RowLocker would call CreateDataRowLocker, so a
			// record without a positive id is never locked here and has nothing to release.
			if (this.id > 0)
				this.RowLocker.LeaveEditmode();
		}
        #endregion

        #region Eigenschaften
        public int ID
		{
			get
			{
				return this.id;
			}
		}

		public bool Modified
		{
			get
			{
				return this.modified;
			}
		}

		public bool IsNew
		{
			get
			{
				return this.isNew;
			}
			set
			{
				this.isNew = value;
			}
		}

        public bool IsDeleted
        {
            get
            {
                return isDeleted;
            }
            set
            {
                this.isDeleted = value;
            }
        }

        public bool Editiermodus
		{
			get
			{
				if ( this.isNew)
					return true;

				// Reads the field instead of the RowLocker property, so asking for edit mode never
				// creates a lock; without a lock the answer is false.
				if (this.rowLocker == null)
					return false;

				return this.rowLocker.Editiermodus;
			}
		}

		public string Nummer
		{
			get
			{
				return this.nummer;
			}
			set
			{
				this.nummer = value;
			}
		}

		public string Bezeichnung
		{
			get
			{
				return this.bezeichnung;
			}
			set
			{
				this.bezeichnung = value;
			}
		}

		/// <summary>
		/// Virtual so that subclasses can add behaviour when the version is read or set.
		/// </summary>
		public virtual int Version
		{
			get
			{
				return this.version;
			}
			set
			{
				this.version = value;
			}
		}

		public User Bearbeiter
		{
			get
			{
				return this.bearbeiter;
			}
			set
			{
				this.bearbeiter = value;
			}
		}

		public DateTime AngelegtAm
		{
			get
			{
				return this.angelegtAm;
			}
			set
			{
				this.angelegtAm = value;
			}
		}

		public DateTime GeändertAm
		{
			get
			{
				return this.geändertAm;
			}
			set
			{
				this.geändertAm = value;
			}
		}

		public ZephirDate GültigVon
		{
			get
			{
				return this.gültigVon;
			}
			set
			{
				this.gültigVon = value;
			}
		}

		public ZephirDate GültigBis
		{
			get
			{
				return this.gültigBis;
			}
			set
			{
				this.gültigBis = value;
			}
		}



		public string Zeichnungsnummer
		{
			get
			{
				return this.zeichnungsNummer;
			}
			set
			{
				this.zeichnungsNummer = value;
			}
		}

		/// <summary>
		/// The first access builds the lock through the subclass and keeps it, so every later call
		/// returns the same instance.
		/// </summary>
		public DataRowLocker RowLocker
		{
			get
			{
				// hier wird nun der locker erstellt
				if (this.rowLocker == null)
					this.rowLocker = CreateDataRowLocker();

				return this.rowLocker;
			}
		}
		#endregion


    }
}
