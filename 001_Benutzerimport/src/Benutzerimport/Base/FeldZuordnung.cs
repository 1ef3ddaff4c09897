/*
 * Keeps one row of the Feldzuordnung table in step with an in-memory object through the current
 * user's database connection. The parameterless and copy constructors insert a row at once and
 * keep the key it returns, while the int constructor loads an existing row by key. Save writes all
 * five columns back by that key and Delete removes the row, each inside its own transaction.
 * IsNew, Modified and Deleted track state for IDatensatz, and Reject uses IsNew to undo an unsaved
 * insert.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using Fenvito.Dal;
using WindowsControlLibrary.Globalization;

namespace Benutzerimport.Base
{
	/// <summary>
	/// Zusammenfassung für Feldzuordnung.
	/// </summary>
	public class FeldZuordnung:IDatensatz
	{
		/// <summary>
		/// Only held in memory: no constructor, Save or Delete reads or writes it.
		/// </summary>
		private bool zumlöschenmarkiert;
		public bool ZumLöschenMarkiert { get { return zumlöschenmarkiert;} set { zumlöschenmarkiert=value;}}

		private string quellfeldnamen;
		public string Quellfeldnamen { get { return quellfeldnamen;} set { quellfeldnamen=value;}}

		private string zielfeldnamen;
		public string Zielfeldnamen { get { return zielfeldnamen;} set { zielfeldnamen=value;} }

		/// <summary>
		/// Reaches the database through Save and the copy constructor; the parameterless
		/// constructor's insert leaves it out.
		/// </summary>
		private int skriptid;

		/// <summary>
		/// Field initialisers run before constructor bodies, so the parameterless constructor
		/// inserts -1 and null names, and the int constructor keeps them if no row matches.
		/// </summary>
		private int quellfeldindex=-1;
		public int Quellfeldindex { get {return quellfeldindex;} set {quellfeldindex=value;} }

		private int zielfeldindex=-1;
		public int Zielfeldindex { get {return zielfeldindex;} set {zielfeldindex=value;} }

		/// <summary>
		/// Key that Save and Delete use to find the row; stays 0 if the int constructor finds none.
		/// </summary>
		private int feldzuordnungsid;

		/// <summary>
		/// Set only by SetModified; cleared by Save, Delete and Reject.
		/// </summary>
		private bool modified;
		public FeldZuordnung()
		{
			Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

			this.feldzuordnungsid=Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues_ID( Fenvito.Dal.Schema.Tables.Feldzuordnung.TableName,
				new Parameter[]
				{
					new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.Quellfeldindex.ColumnName,this.quellfeldindex),
					new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.aQuellfeldname.ColumnName,this.quellfeldnamen),
					new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.Zielfeldindex.ColumnName,this.zielfeldindex), 
					new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.aZielfeldname.ColumnName,this.zielfeldnamen)});
			Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
			// Only here is isnew set, so Reject deletes only rows made by this constructor and not
			// yet saved.
			this.isnew=true;
		}

		public FeldZuordnung(Base.FeldZuordnung copy,int skript_id)
		{
			Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

			// The copy gets a new row and key of its own, with skript_id in place of the source's
			// script id; isnew stays false.
			this.skriptid=skript_id;
			this.quellfeldindex=copy.quellfeldindex;
			this.quellfeldnamen=copy.quellfeldnamen;
			this.zielfeldindex=copy.zielfeldindex;
			this.zielfeldnamen=copy.zielfeldnamen;

			this.feldzuordnungsid=Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues_ID( Fenvito.Dal.Schema.Tables.Feldzuordnung.TableName,
				new Parameter[]
				{
					new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.Quellfeldindex.ColumnName,copy.quellfeldindex),
					new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.aQuellfeldname.ColumnName,copy.quellfeldnamen),
					new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.Zielfeldindex.ColumnName,copy.zielfeldindex), 
					new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.aZielfeldname.ColumnName,copy.zielfeldnamen),
					new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.SkriptID.ColumnName,skript_id)});

			Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
		}

		public FeldZuordnung(int id)
		{

			using(IDataReaderEx reader=Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM FELDZUORDNUNG WHERE "+Fenvito.Dal.Schema.Tables.Feldzuordnung.PrimaryKey.ColumnName+" ="+id))
			{
				while(reader.Read())
				{
					this.zielfeldindex=reader.GetInt32(Fenvito.Dal.Schema.Tables.Feldzuordnung.Zielfeldindex.ColumnName);
					this.zielfeldnamen=reader.GetString(Fenvito.Dal.Schema.Tables.Feldzuordnung.aZielfeldname.ColumnName);
					this.quellfeldindex=reader.GetInt32(Fenvito.Dal.Schema.Tables.Feldzuordnung.Quellfeldindex.ColumnName);
					this.quellfeldnamen=reader.GetString(Fenvito.Dal.Schema.Tables.Feldzuordnung.aQuellfeldname.ColumnName);
					this.feldzuordnungsid=reader.GetInt32(Fenvito.Dal.Schema.Tables.Feldzuordnung.PrimaryKey.ColumnName);
					this.skriptid=reader.GetInt32(Fenvito.Dal.Schema.Tables.Feldzuordnung.SkriptID.ColumnName);				
				}
			}
		}

		public void Save()
		{
			try
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

				// All five columns are rewritten whether or not anything changed.
				Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues(Fenvito.Dal.Schema.Tables.Feldzuordnung.TableName,Fenvito.Dal.Schema.Tables.Feldzuordnung.PrimaryKey.ColumnName+"="+this.feldzuordnungsid,
					new Parameter[]
					{
						new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.Quellfeldindex.ColumnName,this.quellfeldindex),
						new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.aQuellfeldname.ColumnName,this.quellfeldnamen),
						new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.Zielfeldindex.ColumnName,this.zielfeldindex), 
						new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.aZielfeldname.ColumnName,this.zielfeldnamen),
						new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.SkriptID.ColumnName,this.skriptid)});

				this.modified=false;
				this.isnew=false;
				Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
			}
				
			catch(Exception e)
			{
				// Any failure rolls back and is rethrown as an ApplicationException with a
				// translated message and the original as inner exception.
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Die Feldzuordnung konnte nicht gespeichert werden"),e);
			}
	
		}

		public void Delete()
		{
			try
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("Delete from Feldzuordnung where FeldzuordnungsID="+this.feldzuordnungsid);
				this.deleted=true;
				this.modified=false;
				Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
			}
			catch(ZephirConstraintException)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Die Feldzuordnung konnte nicht gelöscht werden"));	

			}
		}

	
		#region IDatensatz
		public int ID
		{
			get
			{
				return this.feldzuordnungsid;	
			}
		}

		public void Reject()
		{
			if(this.isnew)
				this.Delete();

			this.modified=false;
		}

		private bool isnew;
		public bool IsNew
		{
			get
			{
				return this.isnew;
			}
	
		}

		private bool deleted;
		public bool Deleted
		{
			get
			{
				return this.deleted;
			}
		}

		public bool Modified
		{
			get
			{
				return this.modified;
			}
		}

		public void SetModified()
		{
			modified=true;
		}
	
		#endregion
		/// <summary>
		/// Setter only; the new value reaches the database on the next Save.
		/// </summary>
		public int SkriptID
		{
			set
			{
				this.skriptid=value;
			}
		}
	}
}
