/*
 * Keeps one row of the anrede table in step with an in-memory object. Construction either inserts
 * a fresh row with the next free ID or loads an existing row. Property setters change only memory,
 * and Save writes every column back in one UPDATE inside a transaction. The designation is held as
 * a ZJson tied to the user's ISO639_2B code and stored as its JSON text. Edits go through a
 * DataRowLocker that is rebuilt after each insert or load; QueryEditmode reloads the row when it
 * returns true, and Delete calls it first.
 */
namespace Stammdaten.Anreden
{
    using WindowsControlLibrary;
    using System;
    using System.Collections;
    
    using DatabaseLibrary;
    using DatabaseLibrary.JSON;
    using DatabaseLibrary.Base;    
    
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Interfaces;
    using WindowsControlLibrary.Base;
	using WindowsControlLibrary.Base.Helper;
    using WindowsControlLibrary.Globalization;

    public class Anrede : ILockableDatensatz, WindowsControlLibrary.Interfaces.IAnrede, WindowsControlLibrary.Interfaces.ICustomizedRecord
    {
        private DB_Connection dbConn;
        private User user;

        bool isnew, deleted, modified;

        public readonly int AnredeID;
        private ZJson jsonBezeichnung;
		public string briefanrede,textanrede;
		
		/// <summary>
		/// A new record starts as Mehrzahl (ID 3) until it is set or loaded.
		/// </summary>
		public Geschlechter Geschlecht = Geschlechter.Mehrzahl;

		private DataRowLocker rowVersionInfo;

		/// <summary>
		/// Keyed on table anrede, column anredeID and this object's ID, so it must be built only
		/// after AnredeID is assigned.
		/// </summary>
		private DataRowLocker CreateRowVersionInfo()
		{
            return new DataRowLocker(user,"anrede","anredeID", ID );
		}

		/// <summary>
		/// Doubles single quotes so text can sit between quotes in the SQL below; for example
		/// O'Neil becomes O''Neil. Null stays null.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

        /// <summary>
        /// Reserves the next free ID, inserts a row holding only that ID and gives it a translated
        /// placeholder designation. isnew and modified stay true until Save, so Reject on an
        /// unsaved object deletes the inserted row.
        /// </summary>
        public Anrede(User user)
        {
            try
            {
                this.user = user;
                dbConn = user.Datenbankverbindung;
                AnredeID = dbConn.NextAvailableID("anrede", "AnredeID");

                dbConn.nonquery("INSERT INTO anrede (AnredeID) VALUES (" + AnredeID.ToString() + ")");
                jsonBezeichnung = new ZJson(Sprachtools.Translate("Neue Anrede"), this.user.ISO639_2B);

                rowVersionInfo = CreateRowVersionInfo();

                isnew = true; modified = true;
            }
            catch (Exception err) { dbConn.Rollback(); throw err; }
        }
        /// <summary>
        /// Load throws an ApplicationException if no row has this ID.
        /// </summary>
        public Anrede(User user, int AnredeID)
        {
            this.user = user;
            dbConn = user.Datenbankverbindung;
            this.AnredeID = AnredeID; Load();
        }
        /// <summary>
        /// The chained constructor inserts a new row with a fresh ID; the source's values are then
        /// copied and saved at once, so the copy is neither new nor modified.
        /// </summary>
        public Anrede(Anrede aktAnrede) : this(aktAnrede.user)
        {
            Bezeichnung = aktAnrede.Bezeichnung;
            Geschlecht = aktAnrede.Geschlecht;
			Briefanrede = aktAnrede.Briefanrede;
			Textanrede = aktAnrede.Textanrede;
			Save();
        }
        public void Load()
        {
            IList row = dbConn.getSingleRow_Raw("SELECT aAnrede,eGeschlecht,aBriefanrede,aTextanrede FROM anrede WHERE AnredeID=" + AnredeID.ToString());
            if (row == null) throw new ApplicationException(Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden",AnredeID));
            // Rebuilds the designation from the stored JSON text with the user's language code.
            jsonBezeichnung = new ZJson(user.ISO639_2B, row[0].ToString());
			Geschlecht = Geschlechter.GetByID(Convert.ToInt32(row[1]));
			Briefanrede = row[2].ToString();
			Textanrede = row[3].ToString();

			rowVersionInfo = CreateRowVersionInfo();

		}
        // IDatensatz members
        public int ID { get { return AnredeID; } }
        /// <summary>
        /// Reads and writes the designation through the ZJson; the JSON text reaches the database
        /// only on Save.
        /// </summary>
        public string Bezeichnung
        {
            get { return jsonBezeichnung.ToString(); }
            set { jsonBezeichnung.SetString(value); }
        }

        public string Geschl
        {
            get { return Geschlecht.ToString(); }
        }


        public bool IsNew { get { return isnew; } }
        public bool Modified { get { return modified; } }
        public void SetModified() { modified = true; }
        public bool Deleted { get { return deleted; } }
        public void Save()
        {
            try
            {
                dbConn.BeginTransaction();
                // All four columns are written every time. Text goes through SqlText, and the
                // gender is written as its integer, for example Weiblich as '1'.
                dbConn.nonquery("UPDATE anrede SET " +
                    " aAnrede='" + SqlText(jsonBezeichnung.JSON) + "'" +
					",eGeschlecht='" + ((int)Geschlecht).ToString() + "'" +
					",aBriefanrede='" + SqlText(Briefanrede) + "'" +
					",aTextanrede='" + SqlText(Textanrede) + "'" +
					" where AnredeID=" + AnredeID.ToString());
                dbConn.Commit();
                // Both flags are cleared only after Commit succeeds; on failure the code rolls
                // back and rethrows.
                isnew = false; modified = false;
            }
            catch (Exception err) { dbConn.Rollback(); throw err; }
        }

        /// <summary>
        /// QueryEditmode runs first, so if another user holds the record, its exception is thrown
        /// before anything is deleted.
        /// </summary>
        public void Delete()
        {
			QueryEditmode();
            try
            {
                dbConn.BeginTransaction();
                dbConn.nonquery("DELETE FROM anrede WHERE AnredeID=" + AnredeID.ToString());
                dbConn.Commit();
                deleted = true;
            }
            catch(Exception){ dbConn.Rollback();throw new ApplicationException(Sprachtools.Translate("Die Anrede kann nicht gelöscht werden, sie wird bereits verwendet!"));}
        }
        /// <summary>
        /// For an existing record only the modified flag is reset; in-memory values are not
        /// reloaded.
        /// </summary>
        public void Reject()
        {
            if (isnew) Delete();
            modified = false;
        }
		public bool QueryEditmode()
		{
			// When QueryEditmode returns true, the row is reloaded so edits start from the current
			// database values. A lock failure is turned into a message naming the user who holds
			// the record.
			try { if (rowVersionInfo.QueryEditmode()) { Load(); return true; } return false; }
			catch (EditmodeFailedException E) {throw new ApplicationException (Sprachtools.Translate ("Die Anrede kann nicht bearbeitet werden, da sie bereits von {0} bearbeitet wird", E.User.VollName));}
		}
		public void LeaveEditmode(){	rowVersionInfo.LeaveEditmode();	}
		public bool Editiermodus {get{return rowVersionInfo.Editiermodus;}}
		public void Modify(){rowVersionInfo.Modify();}
		
		public string AllgemeineAnrede
		{
			get {return Bezeichnung;	}
			set {Bezeichnung = value;		}
		}
		public string Briefanrede
		{
			get {return briefanrede;	}
			set {briefanrede = value;	}
		}
		public string Textanrede
		{
			get {return textanrede;		}
			set {textanrede = value;	}
		}
		/// <summary>
		/// The setter maps through Geschlechter.GetByID, so this integer is the same value stored
		/// in eGeschlecht.
		/// </summary>
		public int IntGeschlecht
		{
			get	{ return (int)Geschlecht;	}
			set	{ Geschlecht = Geschlechter.GetByID( value );	}
		}
		
		public string StringGeschlecht
		{
			get {return Geschlecht.ToString();}
		}
		
		/// <summary>
		/// Fixed, untranslated labels in the same order as the IDs 0 to 3 of Geschlechter.
		/// </summary>
		public string[] GeschlechterListing()
		{
			return  new string[]{"Männlich","Weiblich","Unbekannt","Mehrzahl"};
		}

        #region IDBRow
        
        /// <summary>
        /// Each instance pairs an integer ID with a translated label; the IDs 0 to 3 are the values
        /// Save writes to eGeschlecht.
        /// </summary>
        public class Geschlechter : EnumWrapper
        {
            private Geschlechter(int id, string bez) : base(id, bez) { }

            public static new Geschlechter GetByID(int val) { return (Geschlechter)GetByID(typeof(Geschlechter), val); }

            public static new Geschlechter[] GetValues() { return (Geschlechter[])GetValues(typeof(Geschlechter));}

            public static readonly Geschlechter Männlich = new Geschlechter(0,Sprachtools.Translate("Männlich"));
            public static readonly Geschlechter Weiblich = new Geschlechter(1,Sprachtools.Translate("Weiblich"));
            public static readonly Geschlechter Unbekannt = new Geschlechter(2,Sprachtools.Translate("Unbekannt"));
            public static readonly Geschlechter Mehrzahl = new Geschlechter(3, Sprachtools.Translate("Mehrzahl"));
        }

        #endregion


		
		#region IData-Implementierung
		
		WindowsControlLibrary.Customizing.Record _customizing;
		/// <summary>
		/// Built on first access and reused afterwards.
		/// </summary>
		public WindowsControlLibrary.Interfaces.IData Data { get { if (_customizing==null) _customizing = new WindowsControlLibrary.Customizing.Record(this,Fenvito.Dal.Schema.Tables.Anrede);	return _customizing ;} }
		
		#endregion

        
    }

}
