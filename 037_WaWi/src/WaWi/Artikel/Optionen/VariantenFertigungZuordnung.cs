/*
 * Represents one row of the variantenppszuordnung table, which links an option value to a PPS
 * object with a type code. An instance is built in one of three ways: from a row key alone, by
 * loading the row that matches an option value and object ID, or as a new unsaved link. The isnew
 * flag decides whether Save inserts the row or updates it by key. Save and Reject both clear the
 * isnew and ismodified flags. The database connection is taken from the current user when the
 * object is built.
 */
using System.Data;
using System.Windows.Forms;

using CrystalDecisions.CrystalReports.Engine;

using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

using DatabaseLibrary;


namespace WaWi.Artikel.Optionen
{
	public class VariantenFertigungZuordnung :  DatabaseLibrary.Base.IDatensatz, DatabaseLibrary.IDatabaseRow
	{
		private User user;
		private DB_Connection dbconn;
		private	ArtikelOptionsWert2 aow;
		//Informationen zur Datenbank
		//Letzte Veraenderung
		private bool ismodified;
		private bool isnew;
		//Informationen zum Objekt
		private int ppsObjektID;
		private int typID;
		private int zuoID;

		#region Konstruktoren

		private VariantenFertigungZuordnung()
		{
		}
		
		/// <summary>
		/// Only the key is set here, so aow stays null and the object and type IDs stay 0; a later
		/// Save updates the row with a null option value and those zeros.
		/// </summary>
		public VariantenFertigungZuordnung(int ID)
		{
			this.user = User.Current;
			this.dbconn = this.user.Datenbankverbindung;
			this.zuoID = ID;
		}

		/// <summary>
		/// Reads only the first matching row. If nothing matches, the ID, object ID and type all
		/// stay 0 and the link is not marked new.
		/// </summary>
		public VariantenFertigungZuordnung(ArtikelOptionsWert2 AOW, int ObjID)
		{
			this.aow = AOW;
			this.user = User.Current;
			this.dbconn = this.user.Datenbankverbindung;

			string sql = "SELECT * FROM variantenppszuordnung WHERE ArtikelOptionsWerteID = " + this.aow.ID.ToString() + " AND PPSObjektID = " + ObjID.ToString();
			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				if (reader.Read())
				{
					this.zuoID = reader.GetInt32("VariantenPPSZuordnungID");
					this.ppsObjektID = ObjID;
					this.typID = reader.GetInt16("eTyp");
				}
			}
		}

		/// <summary>
		/// The ID stays 0 until Save inserts the row and stores the generated key.
		/// </summary>
		public VariantenFertigungZuordnung(ArtikelOptionsWert2 AOW, int ID, int TypID)
		{
			this.user = User.Current;
			this.dbconn = this.user.Datenbankverbindung;
			this.isnew = true;
			this.ppsObjektID = ID;
			this.typID = TypID;
			this.aow = AOW;
			this.isnew = true;
			this.ismodified = true;
		}
		#endregion

		#region Properties

		public bool IsNew
		{
			get {return this.isnew;}
		}
		public bool Modified
		{
			get { return this.ismodified;}
		}
		public int ID
		{
			get{ return this.zuoID; }
		}

		public int PPSObjektID
		{
			get{ return this.ppsObjektID; }
		}
	

		#endregion

		#region Methoden

		public void Delete()
		{
			this.dbconn.nonquery("DELETE FROM variantenppszuordnung WHERE VariantenPPSZuordnungID = " + this.zuoID.ToString());
		}

		/// <summary>
		/// Two links are equal when their IDs match; a link with ID 0 only equals itself.
		/// </summary>
		public override bool Equals(object Obj)
		{
			if (!(Obj is VariantenFertigungZuordnung) || ((VariantenFertigungZuordnung)Obj).ID != this.ID)
				return false;
			if (this.ID == 0)
				return object.ReferenceEquals(this, Obj);

			return true;
		}

		/// <summary>
		/// Matches Equals: saved links hash by ID, so two instances with ID 7 both hash to 7, while
		/// ID 0 links fall back to a per-instance hash.
		/// </summary>
		public override int GetHashCode()
		{
			return this.ID == 0 ? base.GetHashCode () : this.ID.GetHashCode ();
		}

		/// <summary>
		/// For a link that was never saved, zuoID is still 0, so Delete runs against key 0.
		/// </summary>
		public void Reject()
		{
			if (this.isnew)
				this.Delete();

			this.isnew = false;
			this.ismodified = false;
		}

		public void Save()
		{
			// The insert returns the generated key, which becomes the link's ID. Later calls take
			// the update branch, which uses that key in its WHERE clause.
			if (this.IsNew)		
				this.zuoID = this.dbconn.InsertValues_ID("variantenppszuordnung", 
					new Parameter("ArtikelOptionsWerteID",  this.aow.ID),
					new Parameter("PPSObjektID",  this.ppsObjektID),
					new Parameter("eTyp",  this.typID)
					);			
			else
				this.dbconn.UpdateValues("variantenppszuordnung", "VariantenPPSZuordnungID = " + this.zuoID.ToString(),
					new Parameter("ArtikelOptionsWerteID",  this.aow == null ? null : (object)this.aow.ID),
					new Parameter("PPSObjektID",  this.ppsObjektID),
					new Parameter("eTyp",  this.typID)
					); 

			this.isnew = false;
			this.ismodified = false;
		}

		public void SetModified()
		{
			this.ismodified = true;
		}

		/// <summary>
		/// Uses a positional VALUES list, so the three numbers fill the table's columns in their
		/// declared order. No object is created and no ID is returned.
		/// </summary>
		public static void InsertEintrag(int AOWID, int PPSObjektID, int TypID)
		{
			User.Current.Datenbankverbindung.nonquery("INSERT INTO variantenppszuordnung VALUES(" + AOWID.ToString() + "," + PPSObjektID.ToString() + "," + TypID.ToString() + ")");
		}

		#endregion
	}
}
