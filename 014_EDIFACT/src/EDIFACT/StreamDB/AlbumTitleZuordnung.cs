/*
 * Maps rows of the albumtitlezuordnungen table, each linking one album ID to one title ID, to
 * objects that can be created, saved, loaded and deleted. The static loaders build an SQL filter
 * with GetSql and run it on the shared StreamDBStatic.StreamDbCon. They turn each row into an
 * instance marked as neither new nor modified. Each instance keeps the connection it was built
 * with and uses it for Save, Delete and for loading the linked album and title. Save inserts while
 * IsNew is true and updates by ID afterwards. Two links are equal when they share a row ID or the
 * same album-title pair.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

namespace EDIFACT.StreamDB
{
    public class AlbumTitleZuordnung
    {
        private int id;
        private int albumID;
        private int titleID;

        /// <summary>
        /// Decides in Save between insert and update; it starts true and is cleared by Save and by
        /// the readers.
        /// </summary>
        private bool isnew;
        /// <summary>
        /// Set only through SetModified and cleared by Save and the readers; this class reads it
        /// only in the Modified property.
        /// </summary>
        private bool modified;
        private DatabaseLibrary.DB_Connection streamdbcon;
        /// <summary>
        /// Starts an unsaved link with ID 0 and no album or title; the connection may be null,
        /// which Save rejects with an exception.
        /// </summary>
        public AlbumTitleZuordnung(DatabaseLibrary.DB_Connection streamdbcon)
        {
            this.isnew = true;
            this.id = 0;
            this.albumID = 0;
            this.titleID = 0;
            this.streamdbcon = streamdbcon;
        }
        public void SetModified()
        {
            this.modified = true;
        }
        public void Reject()
        {

        }
        public void Save()
        {
            if (this.streamdbcon == null)
            {
                throw new System.ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Album-Titel-Zuordnung: Keine gültige Datenbankverbindung übergeben."));
            }
            // The insert or update runs in one transaction. Any failure inside it, a failing
            // Commit included, rolls back and is rethrown as an ApplicationException carrying the
            // translated text and the original message.
            this.streamdbcon.BeginTransaction();
            try
            {
                Parameter[] pars = new Parameter[] {
					new Parameter("AlbumID", this.AlbumID),
					new Parameter("TitleID", this.TitleID),
                };
                if (this.IsNew)
                {
                    // InsertValues_ID returns the ID of the new row, which later Saves use in the
                    // update filter.
                    this.ID = this.streamdbcon.InsertValues_ID("albumtitlezuordnungen", pars);
                }
                else
                {
                    this.streamdbcon.UpdateValues("albumtitlezuordnungen", "ID=" + this.ID.ToString(), pars);
                }
                // Clearing isnew makes the next Save update row ID instead of inserting a second
                // row.
                this.isnew = false;
                this.modified = false;
                this.streamdbcon.Commit();

            }
            catch (System.Exception exc)
            {
                this.streamdbcon.Rollback();
                throw new System.ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Album-Title-Zuordnung: {0}", exc.Message));
            }
        }
        public void Delete()
        {
            // Deletes by ID through the instance connection; the object's fields and IsNew flag
            // stay as they were.
            this.streamdbcon.DeleteRow("albumtitlezuordnungen", "ID=" + this.ID.ToString());
        }
        public static AlbumTitleZuordnung Load(int id)
        {
            // Load and the readers use the static shared connection, and the objects they build
            // keep that connection for later Save and Delete.
            if (StreamDBStatic.StreamDbCon == null)
            {
                throw new System.ApplicationException(Sprachtools.Translate("Fehler beim Laden der Album-Title-Zuordnung: Keine gültige Datenbankverbindung vorhanden."));
            }
            using (IDataReaderEx rd = StreamDBStatic.StreamDbCon.getResultReaderEx("Select * from albumtitlezuordnungen where ID = " + id.ToString()))
            {
                // Returns null when no row has this ID.
                return ReadZuordnung(rd);
            }
        }

        /// <summary>
        /// Returns the first matching link or null. At least one ID must be greater than zero, or
        /// GetSql throws.
        /// </summary>
        public static AlbumTitleZuordnung LoadZuordnung(int albumid, int titleid)
        {
            string sql = GetSql(albumid, titleid);
            using (IDataReaderEx rd = StreamDBStatic.StreamDbCon.getResultReaderEx(sql))
            {
                return ReadZuordnung(rd);
            }
        }

        /// <summary>
        /// Returns every matching link, or an empty list when none match; for example (3, 0) yields
        /// all titles linked to album 3.
        /// </summary>
        public static List<AlbumTitleZuordnung> LoadZuordnungen(int albumid, int titleid)
        {
            string sql = GetSql(albumid, titleid);
            using (IDataReaderEx rd = StreamDBStatic.StreamDbCon.getResultReaderEx(sql))
            {
                return ReadZuordnungen(rd);
            }
        }
        /// <summary>
        /// Only IDs greater than zero filter, so zero or a negative value means any. Example: (3,
        /// 0) gives "... WHERE albumid = 3"; (0, 7) gives "... WHERE titleid = 7"; (3, 7) gives
        /// "... WHERE albumid = 3 AND titleid = 7"; (0, 0) throws.
        /// </summary>
        public static string GetSql(int albumid, int titleid)
        {
            bool withalbums = albumid > 0;
            bool withtitles = titleid > 0;
            if (withalbums == false && withtitles == false)
            {
                throw new System.ApplicationException(
                    Sprachtools.Translate("Fehler beim Generieren der Datenbankabfrage für Album-Titel-Zuordnungen: Keine gültigen Daten übergeben."));
            }
            string sql = "SELECT * from albumtitlezuordnungen";
            if (withalbums == true)
            {
                sql += " WHERE albumid = " + albumid.ToString();
            }
            // The base statement holds no uppercase WHERE, so this is true only when the album
            // filter was added.
            bool contains_where = sql.Contains("WHERE");
            if (withtitles == true)
            {
                if (contains_where)
                {
                    sql += " AND";
                }
                else
                {
                    sql += " WHERE";
                }
                sql += " titleid = " + titleid.ToString();

            }
            return sql;

        }
        public static void Delete(int albumid, int titleid)
        {
            // Unlike GetSql, any non-zero ID becomes a filter, negative ones included; only (0, 0)
            // is refused.
            if (albumid == 0 && titleid == 0)
            {
                throw new System.ApplicationException(
                    Sprachtools.Translate("Fehler beim Löschen der Album-Titel-Zuordnung: Keine ID zum Löschen übergeben."));
            }

            // As in GetSql, the filters here are joined with AND, but any non-zero id filters.
            // Delete(5, 7) removes only the link between album 5 and track 7.
            string sql = "DELETE FROM albumtitlezuordnungen ";
            if (albumid != 0)
            {
                if (sql.Contains("WHERE") == false)
                {
                    sql += "WHERE ";
                }
                else
                {
                    sql += "OR ";
                }
                sql += "albumid =" + albumid.ToString();

            }
            if (titleid != 0)
            {
                if (sql.Contains("WHERE") == false)
                {
                    sql += "WHERE ";
                }
                else
                {
                    sql += " AND ";
                }
                sql += "titleid =" + titleid.ToString();

            }
            // Without a shared connection the statement is built but not run, and the call returns
            // without error.
            if (StreamDBStatic.StreamDbCon == null)
            {
                return;
            }
            StreamDBStatic.StreamDbCon.BeginTransaction();
            try
            {
                StreamDBStatic.StreamDbCon.nonquery(sql);
                StreamDBStatic.StreamDbCon.Commit();

            }
            catch (System.Exception exc)
            {
                StreamDBStatic.StreamDbCon.Rollback();
                throw new System.ApplicationException(Sprachtools.Translate("Fehler beim Löschen der Album-Titel-Zuordnung: {0}", exc.Message));
            }
        }

        /// <summary>
        /// Reads only the current first row of the reader; the caller owns and disposes the reader.
        /// </summary>
        private static AlbumTitleZuordnung ReadZuordnung(IDataReaderEx rd)
        {
            AlbumTitleZuordnung Zuordnung = null;
            if (rd.Read())
            {
                Zuordnung = new AlbumTitleZuordnung(StreamDBStatic.StreamDbCon);
                Zuordnung.ID = rd.GetInt32("ID");
                Zuordnung.AlbumID = rd.GetNullsafeInt("AlbumID");
                Zuordnung.TitleID = rd.GetNullsafeInt("TitleID");

                // Marked as stored so that Save updates this row instead of inserting a new one.
                Zuordnung.isnew = false;
                Zuordnung.modified = false;
                return Zuordnung;
            }
            else
            {
                return Zuordnung;
            }
        }

        /// <summary>
        /// Reads all remaining rows; each object gets the shared connection and is marked as
        /// stored.
        /// </summary>
        private static List<AlbumTitleZuordnung> ReadZuordnungen(IDataReaderEx rd)
        {

            var zuordnungenlist = new List<AlbumTitleZuordnung>();
            while (rd.Read())
            {
                var zuordnung = new AlbumTitleZuordnung(StreamDBStatic.StreamDbCon);
                zuordnung.ID = rd.GetInt32("ID");
                zuordnung.AlbumID = rd.GetNullsafeInt("AlbumID");
                zuordnung.TitleID = rd.GetNullsafeInt("TitleID");

                zuordnung.isnew = false;
                zuordnung.modified = false;
                zuordnungenlist.Add(zuordnung);
            }
            return zuordnungenlist;
        }

        /// <summary>
        /// A null left side equals only a null right side; otherwise Equals decides, and it returns
        /// false for a null or a non-link right side.
        /// </summary>
        public static bool operator ==(AlbumTitleZuordnung a1, AlbumTitleZuordnung a2)
        {
            if (ReferenceEquals(a1, null))
            {
                return ReferenceEquals(a2, null);
            }

            return a1.Equals(a2);
        }

        public static bool operator !=(AlbumTitleZuordnung a1, AlbumTitleZuordnung a2)
        {
            return !(a1 == a2);
        }
        public override bool Equals(object Obj)
        {
            if (!(Obj is AlbumTitleZuordnung))
            {
                return false;
            }
            AlbumTitleZuordnung a = (AlbumTitleZuordnung)Obj;
            // Example: the link with ID 4 (album 3, title 7) equals the link with ID 9 (album 3,
            // title 7), but not the link with ID 5 (album 3, title 8).
            return (this.ID == a.ID || (this.AlbumID == a.AlbumID && this.TitleID == a.TitleID));
        }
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

        public int AlbumID
        {
            get
            {
                return this.albumID;
            }
            set
            {
                this.albumID = value;
            }
        }
        /// <summary>
        /// Each read creates a new DistributionAlbum and loads it through the instance connection,
        /// so repeated reads query again; null when AlbumID is 0.
        /// </summary>
        public DistributionAlbum Album
        {
            get
            {
                if (AlbumID == 0)
                {
                    return null;
                }
                DistributionAlbum Album = new DistributionAlbum(this.streamdbcon);
                Album.Load(this.AlbumID);
                return Album;
            }
        }
        public int TitleID
        {
            get
            {
                return this.titleID;
            }
            set
            {
                this.titleID = value;
            }
        }
        /// <summary>
        /// Works like Album for the title: a fresh load on each read, and null when TitleID is 0.
        /// </summary>
        public DistributionTitle Title
        {
            get
            {
                if (TitleID == 0)
                {
                    return null;
                }
                DistributionTitle Title = new DistributionTitle(this.streamdbcon);
                Title.Load(this.TitleID);
                return Title;
            }
        }

        /// <summary>
        /// Read-only; only Save and the readers change it.
        /// </summary>
        public bool IsNew
        {
            get
            {
                return isnew;
            }
        }
        public bool Modified
        {
            get
            {
                return modified;
            }
        }

    }
}
