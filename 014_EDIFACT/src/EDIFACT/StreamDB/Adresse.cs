/*
 * Holds one postal address and moves it between memory and the adressen table through the
 * DB_Connection given to the constructor. Load fills the fields from the row with a given ID. Save
 * inserts or updates depending on the isnew flag, and Delete removes the row. Each write runs in
 * its own transaction, which is rolled back on failure before the error is rethrown as
 * ApplicationException. Equality and hashing use ID alone.
 */
using System;
using System.Data;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace EDIFACT.StreamDB
{
	public class Adresse : IDatensatz, IDatabaseRow
	{
		private int id;
		private string strasse;
		private string plz;
		private string ort;
		private string region;
		private string land;

		/// <summary>
		/// isnew chooses between insert and update in Save, and modified decides whether Save
		/// writes at all; the property setters change neither flag.
		/// </summary>
		private bool isnew;
		private bool modified;
		private DB_Connection streamdbcon;

		public Adresse(DB_Connection streamdbcon)
		{
			isnew = true;
			id = 0;
			strasse = "";
			plz = "";
			ort = "";
			region = "";
			land = "";
			this.streamdbcon = streamdbcon;
		}
		#region IDatensatz-Member
		/// <summary>
		/// The field setters do not call this, so after changing fields a caller must call
		/// SetModified, or Save returns without writing.
		/// </summary>
		public void SetModified()
		{
			modified = true;
		}
		public void Reject()
		{
		}

		public void Save()
		{
			if (streamdbcon == null)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Adresse: Keine gültige Datenbankverbindung übergeben."));
			}
			if (!this.Modified)
				return;
			streamdbcon.BeginTransaction();
			try
			{
				Parameter[] paramadressen = {
												new Parameter("Strasse",this.Strasse),
												new Parameter("Plz",this.Plz),
												new Parameter("Ort",this.Ort),
												new Parameter("Region",this.Region),
												new Parameter("Land",this.Land)};
				if (this.IsNew)
				{
					// The insert returns the new key, which becomes ID so that later saves take
					// the update path.
					this.ID = streamdbcon.InsertValues_ID("adressen", paramadressen);
				}
				else
				{
					streamdbcon.UpdateValues("adressen", "ID=" + this.ID.ToString(), paramadressen);
				}
				isnew = false;
				modified = false;
				streamdbcon.Commit();
			}
			catch (Exception e)
			{
				streamdbcon.Rollback();
				throw new System.ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Adresse: {0}", e.Message));
			}
		}

		public void Load(int id)
		{
			if (streamdbcon == null)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Fehler beim Laden der Adresse: Keine gültige Datenbankverbindung übergeben."));
			}
			using (IDataReaderEx DR = streamdbcon.getResultReaderEx("Select * from adressen where ID = " +id.ToString()))
			{
				// When no row matches, nothing changes: a fresh object stays new, with ID 0 and
				// empty fields.
				if (DR.Read())
				{
					this.ID = DR.GetInt32("ID");
					this.Strasse = DR.GetString("Strasse");
					this.Plz = DR.GetString("Plz");
					this.Ort = DR.GetString("Ort");
					this.Region = DR.GetString("Region");
					this.Land = DR.GetString("Land");
					isnew = false;
					modified = false;
				}
			}
		}

		public void Delete()
		{
			streamdbcon.BeginTransaction();
			try
			{
				// Removes the row with the current ID and leaves the IsNew and Modified flags as
				// they were.
				streamdbcon.DeleteRow("adressen", "ID=" + this.ID.ToString());
				streamdbcon.Commit();
			}
			catch (Exception e)
			{
				streamdbcon.Rollback();
				throw new System.ApplicationException(Sprachtools.Translate("Fehler beim Löschen der Adresse: {0}", e.Message));
			}
		}
		#endregion

		public override string ToString()
		{
			return base.ToString ();
		}

		public override int GetHashCode()
		{
			return this.ID.GetHashCode();
		}

		/// <summary>
		/// Casting to object keeps this operator from calling itself; two nulls are equal, while a
		/// null and a non-null are not.
		/// </summary>
		public static bool operator == (Adresse a1, Adresse a2)
		{
			if ((object)a1 == null)
			{
				return (object)a2 == null;
			}
			return a1.Equals(a2);
		}

		public static bool operator != (Adresse a1, Adresse a2)
		{
			return !(a1 == a2);
		}

		/// <summary>
		/// Only ID is compared, so two unsaved addresses, both with ID 0, are equal even when their
		/// fields differ; null or any other type gives false.
		/// </summary>
		public override bool Equals(object Obj)
		{
			if (!(Obj is Adresse))
				return false;
			Adresse towez = (Adresse)Obj;
			return this.ID == towez.ID;	
		}

		#region Properties
		public int ID
		{
			get
			{
				return this.id;
			}
			set
			{
				this.id = value;
			}
		}

		public string Strasse
		{
			get
			{
				return this.strasse;
			}
			set
			{
				this.strasse = value;
			}
		}
		public string Plz
		{
			get
			{
				return this.plz;
			}
			set
			{
				this.plz = value;
			}
		}
		public string Ort
		{
			get
			{
				return this.ort;
			}
			set
			{
				this.ort = value;
			}
		}
		public string Region
		{
			get
			{
				return this.region;
			}
			set
			{
				this.region = value;
			}
		}
		public string Land
		{
			get
			{
				return this.land;
			}
			set
			{
				this.land = value;
			}
		}
		public bool IsNew
		{
			get
			{
				return this.isnew;
			}
		}
		public bool Modified
		{
			get
			{
				return this.modified;
			}
		}
		#endregion
	}
}
