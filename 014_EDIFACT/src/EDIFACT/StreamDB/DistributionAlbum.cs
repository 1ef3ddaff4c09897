/*
 * Represents one row of the albums table (barcode, album name, artist) and keeps the album's title
 * assignments from albumtitlezuordnungen as a lazily loaded list keyed by assignment ID. Instance
 * Load and Save read or write the album row through the connection given to the constructor, while
 * the static Load by barcode and TitelZuAlbenZuordnen work on StreamDBStatic.StreamDbCon.
 * TitelZuAlbenZuordnen checks every album in a list against every distribution item and saves a
 * new assignment for each matching barcode whose album–title pair LoadZuordnung doesn't find.
 * Delete removes the album together with its dependent rows in one transaction. Equality uses the
 * barcode and falls back to name and artist when both barcodes are empty.
 */
using DatabaseLibrary;
using DatabaseLibrary.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WindowsControlLibrary.Globalization;

namespace EDIFACT.StreamDB
{
    /// <summary>
    /// Repräsentiert ein Element aus der albums-Tabelle:
    /// 1. ID 
    /// 2. Barcode 
    /// 3. AlbumName 
    /// 4. Artist
    /// </summary>
    public class DistributionAlbum : DatabaseLibrary.Base.IDatensatz, IDatabaseRow
    {
        private int id;
        private string barcode;
        private string albumname;
        private string artist;

        private bool isnew;
        private bool modified;

        /// <summary>
        /// May be null; Save, Load and LoadAlbumTitel check it and throw an ApplicationException
        /// before any query.
        /// </summary>
        private DB_Connection streamdbcon;

        /// <summary>
        /// Als AlbumTitel gelten alle Zuordnungen, die in der Datenbank zu diesem Album vorliegen.
        /// </summary>
        SortedList<int, AlbumTitleZuordnung> albumtitel;

        //
        // Konstruktoren
        //

        /// <summary>
        /// Standardkonstruktor.
        /// </summary>
        public DistributionAlbum(DB_Connection streamdbcon)
        {
            isnew = true;
            id = 0;
            barcode = "";
            albumname = "";
            artist = "";
            this.streamdbcon = streamdbcon;
        }

        public int ID
        {
            set { id = value; }
            get { return id; }
        }

        public string Barcode
        {
            set { barcode = value; }
            get { return barcode; }
        }

        public string AlbumName
        {
            set { albumname = value; }
            get { return albumname; }
        }

        public string Artist
        {
            get { return artist; }
            set { artist = value; }
        }

        /// <summary>
        /// AlbumTitel.Get lädt bei Bedarf die Zuordnungen für dieses Element
        /// aus der albumtitlezuordnungen-Tabelle nach.
        /// </summary>

        public SortedList<int, AlbumTitleZuordnung> AlbumTitel
        {
            get
            {
                if (albumtitel == null)
                {
                    // The assignments are fetched with the current ID, so reading AlbumTitel
                    // before Load or Save queries with ID 0.
                    LoadAlbumTitel();
                }
                return albumtitel;
            }
        }

        public bool IsNew
        {
            get
            { return isnew; }
        }

        public bool Modified
        {
            get { return modified; }
        }

        public void SetModified()
        {
            modified = true;
        }

        public void Reject()
        {
            return;
        }

        /// <summary>
        /// Save-Operation.
        /// Barcode, AlbumName und Artist werden in der Datenbank persistiert.
        /// </summary>
        public void Save()
        {
            if (streamdbcon == null)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern des Albums: Keine gültige Datenbankverbindung übergeben."));
            }
            // Unlike Bankverbindung.Save, this Save doesn't check Modified, so each call writes
            // the row.
            streamdbcon.BeginTransaction();
            try
            {
                Parameter[] pa = {  new Parameter("Barcode", Barcode),
                                             new Parameter("AlbumName", AlbumName),
                    new Parameter("Artist", Artist)};

                if (IsNew)
                {
                    // The insert returns the new row's key, which becomes ID and is then used by
                    // AlbumTitel, Delete and later updates.
                    ID = streamdbcon.InsertValues_ID("albums", pa);
                }
                else
                {
                    streamdbcon.UpdateValues("albums", "ID=" + ID.ToString(), pa);
                }
                isnew = false;
                modified = false;
                streamdbcon.Commit();
            }
            catch (Exception e)
            {
                // Rolls back the write and rethrows with the original message wrapped in an
                // ApplicationException.
                streamdbcon.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern des Albums: {0}", e.Message));
            }
        }

        /// <summary>
        /// Ladeoperation für ein komplettes DistributionAlbum (nur die Albumeigenschaften, noch nicht die Zuordnungen).
        /// </summary>
        /// <param name="id">Die ID, welche das zu ladende DistributionAlbum in der entsprechenden
        /// Datenbanktabelle hat.</param>
        public void Load(int id)
        {
            if (streamdbcon == null)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des Albums: Keine gültige Datenbankverbindung übergeben."));
            }
            using (IDataReaderEx rdr = streamdbcon.getResultReaderEx("Select * from albums where ID = " + id.ToString()))
            {
                // When no row has the ID, the object keeps its earlier values and stays new.
                if (rdr.Read())
                {
                    ID = rdr.GetInt32("ID");
                    Barcode = rdr.GetString("Barcode");
                    AlbumName = rdr.GetString("AlbumName");
                    Artist = rdr.GetString("Artist");
                    isnew = false;
                    modified = false;
                }
            }
        }

        /// <summary>
        /// AlbumTitel laden.
        /// 
        /// Die Datenbank-ID des DistributionAlbums wird für das Laden der AlbumTitle-Zuordnungen
        /// verwendet.
        /// </summary>
        private void LoadAlbumTitel()
        {
            if (streamdbcon == null)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Albumtitel: Keine gültige Datenbankverbindung übergeben."));
            }
            albumtitel = new SortedList<int, AlbumTitleZuordnung>();
            List<AlbumTitleZuordnung> ats = AlbumTitleZuordnung.LoadZuordnungen(ID, 0);
            foreach (AlbumTitleZuordnung at in ats)
            {
                // Entries are keyed by each assignment's own ID, so Add throws ArgumentException
                // if two loaded assignments share an ID.
                albumtitel.Add(at.ID, at);
            }
        }

        public void Delete()
        {
            streamdbcon.BeginTransaction();
            try
            {
                // The album row and its rows in albumtitlezuordnungen and distributionlist,
                // matched by ID and AlbumID, are deleted on streamdbcon between BeginTransaction
                // and Commit, so a failure rolls them back together.
                streamdbcon.DeleteRow("albums", "ID=" + ID.ToString());
                // falls zuordnungen zu alben vohanden sind, diese ebenso löschen.
                streamdbcon.DeleteMultipleRows("albumtitlezuordnungen", "AlbumID= " + ID.ToString());
                streamdbcon.DeleteMultipleRows("distributionlist", "AlbumID= " + ID.ToString());
                ArtistRoleZuordnung.Delete(0, ID, 0, 0);
                streamdbcon.Commit();
            }
            catch (Exception e)
            {
                streamdbcon.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen des Albums: {0}", e.Message));
            }
        }

        //
        // Überladung, um ein DistributionAlbum anhand des Barcodes aus der
        // Datenbank zu laden.
        // 

        public static DistributionAlbum Load(string barcode)
        {
            // holen ID anhand des Barcodes.
            string statement = "SELECT ID FROM albums ";
            List<Parameter> parameters = new List<Parameter>();
            // An empty barcode filters too: it finds an album stored without a barcode (the import
            // reloads such an album for rows without barcode) and never one with a barcode.
            statement += "WHERE Barcode=@Barcode";
            parameters.Add(new Parameter("Barcode", barcode));

            int id;
            // gettext returns the result as text; only a value that parses as an integer leads to
            // loading, anything else ends in ZephirRecordNotFoundException.
            if (Int32.TryParse(StreamDBStatic.StreamDbCon.gettext(statement, parameters.ToArray()), out id))
            {
                // The returned album is bound to StreamDBStatic.StreamDbCon, so its later Save and
                // Delete use that connection.
                DistributionAlbum d = new DistributionAlbum(StreamDBStatic.StreamDbCon);
                d.Load(id);
                return d;
            }
            throw new ZephirRecordNotFoundException();
        }

        /// <summary>
        /// Gleicht die Titel der Distributionsliste mit den Alben in der Datenbank ab und ordnet
        /// jedem Album die Titel mit gleichem Barcode zu.
        /// </summary>
        public static void TitelZuAlbenZuordnen(DistributionItemList itemlist, DistributionAlbumList albumlist)
        {
            if (StreamDBStatic.StreamDbCon == null)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Zuordnen von Titeln zu Alben: Keine gültige Datenbankverbindung übergeben."));
            }
            if (itemlist == null)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Zuordnen von Titeln zu Alben: Keine gültige Distributionsliste übergeben."));
            }
            DB_Connection db = StreamDBStatic.StreamDbCon;
            if (albumlist == null)
            {
                 // Without a caller's list, a new DistributionAlbumList is built on the shared
                 // connection and filled by its own Load.
                 albumlist = new DistributionAlbumList(db);
                 albumlist.Load();
            }
            // Runs albums × items checks, e.g. 3 albums and 100 items give 300; the first
            // AlbumTitel access for each album queries its assignments once.
            foreach (DistributionAlbum album in albumlist.Albums.Values)
            {
                foreach (DistributionItem item in itemlist.Items.Values)
                {
                    // An item qualifies only with a nonzero TitleID and an exact, case-sensitive
                    // barcode match, so an album with an empty barcode matches items whose barcode
                    // is also empty.
                    if (item.TitleID != 0 
                        && !album.AlbumTitel.ContainsKey(item.TitleID)
                        && item.Barcode == album.Barcode)
                    {
                        // The database lookup decides whether the album–title pair already exists;
                        // only a null result creates an assignment, so a pair that LoadZuordnung
                        // finds isn't created again.
                        AlbumTitleZuordnung zuordnung = AlbumTitleZuordnung.LoadZuordnung(album.ID, item.TitleID);
                        if (zuordnung == null)
                        {
                            AlbumTitleZuordnung newzuordnung = new AlbumTitleZuordnung(db);
                            newzuordnung.AlbumID = album.ID;
                            newzuordnung.TitleID = item.TitleID;
                            // Each assignment is saved as soon as it is found, and no transaction
                            // spans the loop, so an exception leaves the assignments saved before
                            // it in place.
                            newzuordnung.Save();
                            // Adding the assignment to the cached list under its new ID keeps
                            // AlbumTitel current without a reload.
                            album.AlbumTitel.Add(newzuordnung.ID, newzuordnung);
                        }
                    }
                }
            }
        }


        public override bool Equals(object Obj)
        {
            //Check for null and compare run-time types.
            if ((Obj == null) || (!(Obj is DistributionAlbum)))
            { return false; }
            else
            {
                DistributionAlbum scv = (DistributionAlbum)Obj;
                // Example: barcodes "" and "" compare name and artist; "123" and "" compare
                // barcodes and are unequal even when name and artist match.
                if (Barcode == string.Empty && scv.Barcode == string.Empty)
                {
                    return (AlbumName == scv.AlbumName && Artist == scv.Artist);
                }
                return (Barcode == scv.Barcode);
            }
        }

        public static bool operator ==(DistributionAlbum dt1, DistributionAlbum dt2)
        {
            // The cast to object keeps this a reference null check instead of calling this
            // operator again.
            if ((object)dt1 == null)
            {
                return ((object)dt2 == null);
            }
            return dt1.Equals(dt2);
        }

        public static bool operator !=(DistributionAlbum dt1, DistributionAlbum dt2)
        {
            return !(dt1 == dt2);
        }

    }
}
