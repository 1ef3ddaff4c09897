/*
 * Holds one row of the rolezuordnungen table, linking an artist and a role to either a title or an
 * album with a percentage. Objects come from the constructor as new, or from Load, LoadZuordnung
 * and LoadZuordnungen, which all pass through ReadZuordnungAusReader and mark them as stored. Save
 * inserts or updates on the object's own connection inside a transaction, while the static loaders
 * and the static Delete use StreamDBStatic.StreamDbCon. GetSql builds the filter for the list
 * loaders. Equality goes by ID, or else by the four foreign keys. The Artist, Role, Title and
 * Album properties load the linked object again on every read.
 */
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using System;
using System.Collections.Generic;


#region Namespace EDIFACT.StreamDB
namespace EDIFACT.StreamDB
{
    /// <summary>
    /// Zusammenfassung für ArtistRoleZuordnung.
    /// </summary>
    public class ArtistRoleZuordnung
    {
        /// <summary>
        /// Zero means the row has no database ID yet; Equals only compares IDs when this value is
        /// nonzero.
        /// </summary>
        private int id;
        private int artistID;
        private int roleID;
        private int titleID;
        private int albumID;
        private decimal prozent;
        /// <summary>
        /// Decides in Save between insert and update; cleared by a successful Save and by loading.
        /// </summary>
        private bool isnew;
        private bool modified;
        /// <summary>
        /// Used by Save, the instance Delete and the linked-object properties; loaded objects get
        /// StreamDBStatic.StreamDbCon here.
        /// </summary>
        private DB_Connection streamdbcon;

        public ArtistRoleZuordnung(DB_Connection streamdbcon)
        {
            isnew = true;
            id = 0;
            artistID = 0;
            roleID = 0;
            titleID = 0;
            albumID = 0;
            prozent = 0;
            this.streamdbcon = streamdbcon; //Die Datenbankverbindung wird im Konstruktor übergeben.
        }

        /// <summary>
        /// The property setters do not set this flag, so callers must call this themselves after
        /// changing values.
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
            throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Künstlerrolle: Keine gültige Datenbankverbindung übergeben."));
            // Exactly one of TitleID and AlbumID must be nonzero: TitleID 5 with AlbumID 0 passes,
            // while both zero or both nonzero throws.
            if ((TitleID == 0 && AlbumID == 0) || (TitleID != 0 && AlbumID != 0))
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Künstlerrolle: Keine gültigen Informationen übergeben."));

            streamdbcon.BeginTransaction(); //Es kann sein, dass mehrere Artistfelder zu einem Titel gehören, daher nicht für jedes Artistfeld eine eigene Transaktion.

            try
            {
                var paras = new Parameter[]
                {
                new Parameter("ArtistID", ArtistID),
				new Parameter("RoleID", RoleID),
				new Parameter("TitleID", TitleID),
				new Parameter("AlbumID", AlbumID),
				new Parameter("Prozent", Prozent)
				};
				
                if (IsNew)
                {
                    // The ID returned by the insert is stored, so the next Save updates this same
                    // row.
                    ID = streamdbcon.InsertValues_ID("rolezuordnungen", paras);
                }
                else
                {
                    streamdbcon.UpdateValues("rolezuordnungen", "ID=" + ID.ToString(), paras);
                }
                // The flags are reset so that a further Save becomes an update of the stored row.
                isnew = false;
                modified = false;
                streamdbcon.Commit();
            }

            catch (Exception ex)
            {
                // The rollback undoes the open transaction; only the message of the original
                // exception is carried into the new one.
                streamdbcon.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Rollenzuordnung: {0}", ex.Message));
            }
        }
        
        /// <summary>
        /// Deletes by ID straight on the object's connection, without its own transaction and
        /// without changing IsNew.
        /// </summary>
        public void Delete()
        {
            streamdbcon.DeleteRow("rolezuordnungen", "ID=" + ID.ToString());
        }

        /// <summary>
        /// Returns null when no row has this ID; throws only when there is no shared connection.
        /// </summary>
        public static ArtistRoleZuordnung Load(int id)
        {
            if (StreamDBStatic.StreamDbCon == null)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Rollenzuordnung: Keine gültige Datenbankverbindung vorhanden."));
            }
            using (IDataReaderEx rd = StreamDBStatic.StreamDbCon.getResultReaderEx("Select * from rolezuordnungen where ID = " + id.ToString()))
            {
                return ReadZuordnung(rd);
            }
        }
        
		/// <param name="titleid">Titel</param>
        /// <param name="albumid">Album</param>
		/// <param name="artistid">Künstler</param>
        /// <param name="roleid">Rolle</param>
        /// <param name="bausschluss">Koppelt die Einschränkungen untereinander aus wie z.B. dass ein Titel keinem gleichzeitigen album angehörig sein kann.</param>
        public static ArtistRoleZuordnung LoadZuordnung(int titleid, int albumid, int artistid, int roleid, bool bausschluss)
        {
            // Returns the first row that matches the filter, or null when none matches.
            string sql = GetSql(titleid, albumid, artistid, roleid, bausschluss);

            using (IDataReaderEx rd = StreamDBStatic.StreamDbCon.getResultReaderEx(sql))
            {
                return ReadZuordnung(rd);
            }
        }

        /// <param name="titleid">Titel</param>
        /// <param name="albumid">Album</param>
        /// <param name="artistid">Künstler</param>
        /// <param name="roleid">Rolle</param>
        public static List<ArtistRoleZuordnung> LoadZuordnungen(int titleid, int albumid, int artistid, int roleid, bool bausschluss)
        {
            // Returns every matching row, or an empty list when none matches.
            string sql = GetSql(titleid, albumid, artistid, roleid, bausschluss);

            using (IDataReaderEx rd = StreamDBStatic.StreamDbCon.getResultReaderEx(sql))
            {
                return ReadZuordnungen(rd);
			}
        }

        /// <summary>
        /// Only IDs above zero add a filter; with bausschluss, each ID not given adds "= 0".
        /// Example titleid 7, albumid 0, artistid 3, roleid 0, bausschluss true gives "SELECT *
        /// from rolezuordnungen WHERE titleid = 7 AND albumid=0 AND artistid = 3 AND roleid =0".
        /// With all IDs zero and no bausschluss, no WHERE is added and all rows come back.
        /// </summary>
        public static string GetSql(int titleid, int albumid, int artistid, int roleid, bool bausschluss)
        {
            bool id = titleid > 0;
            bool id2 = albumid > 0;
            bool ia = artistid > 0;
            bool ir = roleid > 0;

            string sql = "SELECT * from rolezuordnungen";
            if (id) //Titelsuche
            {
                sql += " WHERE titleid = " + titleid.ToString();  
            }
            else if (bausschluss)
            {
                sql += " WHERE titleid =" + 0.ToString();
            }


            if (id2) //albumsuche
            {
                // A given title overrides the album: with titleid and albumid both positive, no
                // album condition is added, even with bausschluss.
                if (id!=true)
                {
                    // Whether a condition is already present decides whether to join with AND or
                    // start the WHERE clause.
                    if (sql.Contains("WHERE")) sql += " AND";
                    else sql += " WHERE";
                    sql += " albumid = " + albumid.ToString();
                }  
            }
            else if (bausschluss)
            {
                if (sql.Contains("WHERE")) sql += " AND";
                else sql += " WHERE";
                
                sql += " albumid=" + 0.ToString();
            }

            


            if (ia) //künstlerrhesuche
            {
                if (sql.Contains("WHERE")) sql += " AND";
				else sql += " WHERE";

				sql += " artistid = " + artistid.ToString();
            }
            else if (bausschluss)
            {
				if (sql.Contains("WHERE")) sql += " AND";
				else sql += " WHERE";
				
                sql += " artistid=" + 0.ToString();
            }

            

            if (ir) //rollenauswahl
            {
				if (sql.Contains("WHERE")) sql += " AND";
				else sql += " WHERE";

				sql += " roleid = " + roleid.ToString();
            }
            else if (bausschluss)
            {
				if (sql.Contains("WHERE")) sql += " AND";
				else sql += " WHERE";

				sql += " roleid =" + 0.ToString();
            }
            return sql;
        }


		/// <summary>
		/// The conditions are joined with AND, so only a row that matches all of the given IDs is
		/// deleted. Unlike GetSql, this tests for != 0, so negative IDs also add a condition.
		/// </summary>
		public static void Delete(int titleid, int albumid, int artistid, int roleid)
        {
            // Without this check the statement would have no WHERE clause.
            if ((titleid == 0) && (albumid == 0) && (artistid == 0) && (roleid == 0)) //Gar nichts übergeben => Fehler.
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen der Rollenzuordnung: Keine ID zum Löschen übergeben."));

            string sql = "DELETE FROM rolezuordnungen ";
			if (titleid != 0)
			{
				if (!sql.Contains("WHERE"))
					sql += "WHERE ";
				else
					sql += " AND ";

				sql += "titleid =" + titleid.ToString();
			}
			if (albumid != 0)
			{
				if (!sql.Contains("WHERE"))
					sql += "WHERE ";
				else
					sql += " AND ";

				sql += "albumid =" + albumid.ToString();
			}
			if (artistid != 0)
			{
				if (!sql.Contains("WHERE"))
					sql += "WHERE ";
				else
					sql += " AND ";

				sql += "artistid =" + artistid.ToString();
			}
			if (roleid != 0)
			{
				if (!sql.Contains("WHERE"))
					sql += "WHERE ";
				else
					sql += " AND ";

				sql += "roleid =" + roleid.ToString();
			}

			// Without a shared connection it returns silently and nothing is deleted.
			if (StreamDBStatic.StreamDbCon == null)
                return;
            StreamDBStatic.StreamDbCon.BeginTransaction();
            try
            {
                StreamDBStatic.StreamDbCon.nonquery(sql);
                StreamDBStatic.StreamDbCon.Commit();
            }
            catch (Exception ex)
            {
                StreamDBStatic.StreamDbCon.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen von Rollenzuordnungen: {0}", ex.Message));
            }
			
		}

        /// <summary>
        /// Reads only the first row; any further rows are left unread.
        /// </summary>
        private static ArtistRoleZuordnung ReadZuordnung(IDataReaderEx rd)
        {
            ArtistRoleZuordnung obj = null;
            if (rd.Read())
            {
                obj = ReadZuordnungAusReader(rd);
                return obj;
            }
            else
                return obj;
        }

        private static List<ArtistRoleZuordnung> ReadZuordnungen(IDataReaderEx rd)

        {
            List<ArtistRoleZuordnung> list = new List<ArtistRoleZuordnung>();
            while (rd.Read())
            {
                ArtistRoleZuordnung obj = ReadZuordnungAusReader(rd);
                list.Add(obj);
            }
            return list;
        }

        /// <summary>
        /// The new object takes the shared connection, so a later Save on it writes to
        /// StreamDBStatic.StreamDbCon.
        /// </summary>
        private static ArtistRoleZuordnung ReadZuordnungAusReader(IDataReaderEx rd)
        {
            ArtistRoleZuordnung obj = new ArtistRoleZuordnung(StreamDBStatic.StreamDbCon);
            obj.ID = rd.GetInt32("ID");
            obj.ArtistID = rd.GetNullsafeInt("ArtistID");
            obj.RoleID = rd.GetNullsafeInt("RoleID");
            obj.TitleID = rd.GetNullsafeInt("TitleID");
            obj.AlbumID = rd.GetNullsafeInt("AlbumID");
            obj.Prozent = rd.GetDecimal("Prozent");
            // Loaded rows already exist, so a later Save updates them instead of inserting.
            obj.isnew = false;
            obj.modified = false;
            return obj;
        }
        
        /// <summary>
        /// Vergleiche ob die Werte der Objekte gleich sind.
        /// </summary>
        public static bool operator == (ArtistRoleZuordnung a1, ArtistRoleZuordnung a2)
        {
            // The casts to object compare references, so this operator does not call itself.
            if (((object)a1) == null)
            {
                if (((object)a2) == null)
                    return true;
                else
                    return false;
            }      
            else
            {
                // a2 may be null here; Equals then returns false because null is not an
                // ArtistRoleZuordnung.
                return ((a1.Equals(a2)));
            }             
        }

        /// <summary>
        /// Vergleiche ob die Werte der Objekte ungleich sind.
        /// </summary>
        public static bool operator != (ArtistRoleZuordnung a1, ArtistRoleZuordnung a2)
        {
            return !((a1 == a2));
        }

        /// <summary>
        /// Mit dieser Routine wird überprüft, ob das übergebene Objekt den 
        /// gleichen Wert wie dieses Objekt aus dem Typ ArtistRoleZuordnung enthält.
        /// </summary>
        public override bool Equals(object Obj)
        {
            //Prüfen ob das Objekt vom Typ ArtistRoleZuordnung ist
            if (!(Obj is ArtistRoleZuordnung))
            {
                return false;
            }                
            ArtistRoleZuordnung ArtistRoleZuordnungAktuell = (ArtistRoleZuordnung)Obj;

            // A shared nonzero ID is enough: IDs 12 and 12 are equal whatever the other fields
            // hold. IDs 12 and 15 are still equal when all four foreign keys match. Prozent is
            // never compared.
            if (this.ID != 0 && this.ID == ArtistRoleZuordnungAktuell.ID)  //Vergleiche ID wenn eine vorhanden ist
            {
                return true;
            }
            else if ((this.ArtistID == ArtistRoleZuordnungAktuell.ArtistID) && (this.RoleID == ArtistRoleZuordnungAktuell.RoleID) && (this.TitleID == ArtistRoleZuordnungAktuell.TitleID) && (this.albumID == ArtistRoleZuordnungAktuell.AlbumID)) //ansonsten direkter Vergleich
            {
                // Wenn alles gleich ist dann return true sonst false
                return true;
            }
            else 
            {
            return false;
            }
        }

        #region Properties

        /// <summary>
        /// Die ID der Rollenzuordnung.
        /// </summary>
        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        public int ArtistID
        {
            get { return artistID; }
            set { artistID = value; }
        }

		public Artist Artist
        {
            get
            {
				// Zero means no artist is linked; otherwise a new Artist is loaded on each read.
				if (ArtistID == 0)
					return null;
				else
				{
					Artist art = new Artist(streamdbcon);
					art.Load(ArtistID);
					return art;
				}
			}
        }

		public int RoleID
		{
			get { return roleID; }
			set { roleID = value; }
		}

		public ArtistRole Role
        {
            get
            {
				// Zero means no role is linked; otherwise a new ArtistRole is loaded on each read.
				if (RoleID == 0)
					return null;
				else
				{
					ArtistRole rol = new ArtistRole(streamdbcon);
					rol.Load(RoleID);
					return rol;
				}
            }
        }

		public int TitleID
        {
            get { return titleID; }
            set { titleID = value; }
        }

		public int AlbumID
		{
			get { return albumID; }
			set { albumID = value; }
		}

		public DistributionTitle Title
        {
            get
            {
				// Zero means no title is linked; otherwise a new DistributionTitle is loaded on
				// each read.
				if (TitleID == 0)
					return null;
				else
				{
					DistributionTitle title = new DistributionTitle(streamdbcon);
					title.Load(TitleID);
					return title;
				}
            }
        }

		public DistributionAlbum Album
		{
			get
			{
				// Zero means no album is linked; otherwise a new DistributionAlbum is loaded on
				// each read.
				if (AlbumID == 0)
					return null;
				else
				{
					DistributionAlbum album = new DistributionAlbum(streamdbcon);
					album.Load(AlbumID);
					return album;
				}
			}
		}

		public decimal Prozent
		{
			get { return prozent; }
			set { prozent = value; }
		}

		/// <summary>
		/// Gibt an, ob das Objekt neu angelegt ist.
		/// </summary>
		public bool IsNew
        {
            // Read-only; only Save and the loaders clear it.
            get { return isnew; }
        }

        /// <summary>
        /// Gibt an, ob das Objekt inzwischen modifiziert wurde.
        /// </summary>
        public bool Modified
        {
            get { return modified; }
        }

		#endregion
	}
}
#endregion
