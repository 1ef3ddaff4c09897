/*
 * Represents one row of table LEFablage and keeps an in-memory copy of its columns. An instance
 * comes from one of three constructors: the public creating one writes a new row at once, the
 * internal one rebuilds an object from values a caller has already read, and the id constructor
 * reads the row itself. Setters raise the modified flag only when a value really changes, and Save
 * writes to the database only while that flag is set. Save inserts or updates depending on whether
 * the row still exists. Delete removes the row but leaves the object usable, so a later Save can
 * insert it again.
 */
using System;
using System.Text;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
    public class LEFablage : IDatabaseRow
    {
        private int id;
        private string bezeichnung = "";
        private LEFablageTyp typ;
        private LEFsichtbarkeit sichtbarkeitAdmin;
        private LEFsichtbarkeit sichtbarkeitReadonly;
        private int position;
        /// <summary>
        /// When true, ToString puts a translated abbreviation of the type in front of the label;
        /// this is a plain public field and is never stored in the database.
        /// </summary>
        public bool TypBeiToStringAusgeben = false;

        /// <summary>
        /// The creating constructor sets this flag, and so does every setter that changes a value;
        /// Save returns at once while it is false and clears it after a successful write.
        /// </summary>
        internal bool modified = false;


        /// <summary>
        /// neuen Eintrag in der LEF-Ablage anlegen
        /// </summary>
        /// <param name="typ">Art des Lagers</param>
        /// <param name="bezeichnung"></param>
        /// <param name="kommentar"></param>
        public LEFablage(LEFablageTyp typ, String bezeichnung, String kommentar)
        {
            // The two visibility fields keep the enum default value and position stays 0, so the
            // Save call below places the new entry after the current highest position.
            this.bezeichnung = bezeichnung;
            this.kommentar = kommentar;
            this.typ = typ;
            // Forcing modified makes Save write even though no setter ran; since id is still 0,
            // the existence check in Save finds no row and takes the insert path.
            modified = true;
            Save();
        }



        /// <summary>
        /// Eintrag rekonstruieren
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="typ"></param>
        /// <param name="bezeichnung"></param>
        /// <param name="kommentar"></param>
        internal LEFablage(int ID, LEFablageTyp typ, string bezeichnung, string kommentar, LEFsichtbarkeit sichtbarkeitAdmin, LEFsichtbarkeit sichtbarkeitReadonly, int position)
        {
            // This constructor does not set modified, so a later Save writes nothing until a
            // setter changes a value.
            this.id = ID;
            this.bezeichnung = bezeichnung;
            this.kommentar = kommentar;
            this.typ = typ;
            this.sichtbarkeitAdmin = sichtbarkeitAdmin;
            this.sichtbarkeitReadonly = sichtbarkeitReadonly;
            this.position = position;
        }

        /// <summary>
        /// Eintrag aus DB laden
        /// </summary>
        /// <param name="id"></param>
        public LEFablage(int id)
        {
            String sql = "SELECT * FROM lefablage WHERE LEFablageID=" + id.ToString();
            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                if (reader.Read())
                {
                    this.id = id;
                    typ = (LEFablageTyp)reader.GetInt16("eTyp");
                    this.bezeichnung = reader.GetString("aBezeichnung");
                    this.kommentar = reader.GetString("aKommentar");
                    this.sichtbarkeitAdmin = (LEFsichtbarkeit)reader.GetInt16("eSichtbarAdmin");
                    this.sichtbarkeitReadonly = (LEFsichtbarkeit)reader.GetInt16("eSichtbarReadonly");
                    this.position = reader.GetInt32("position");
                    // Returning inside the using block disposes the reader; control falls through
                    // to the exception below only when no row is read.
                    return;
                }
            }
            throw new ZephirRecordNotFoundException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Ablage nicht gefunden"));
        }

        /// <summary>
        /// gibt ID zurück
        /// </summary>
        public int ID
        {
            get { return id; }
        }

        /// <summary>
        /// gibt Bezeichnung zurück
        /// </summary>
        public string Bezeichnung
        {
            get { return bezeichnung; }
            set
            {
                if (bezeichnung != value)
                {
                    bezeichnung = value;
                    modified = true;
                }
            }
        }

        private string kommentar = "";
        public string Kommentar
        {
            get { return kommentar; }
            set
            {
                if (kommentar != value)
                {
                    kommentar = value;
                    modified = true;
                }
            }
        }

        /// <summary>
        /// gibt Typ des Lagers zurück
        /// </summary>
        public LEFablageTyp LEFablageTyp
        {
            // There is no setter, so the type is fixed once the object is constructed.
            get { return typ; }
        }

        /// <summary>
        /// gibt Sichtbarkeit des Lagers für Admins zurück
        /// </summary>
        public LEFsichtbarkeit SichtbarkeitAdmin
        {
            get { return sichtbarkeitAdmin; }
            set
            {
                if (sichtbarkeitAdmin != value)
                {
                    sichtbarkeitAdmin = value;
                    modified = true;
                }
            }
        }

        /// <summary>
        /// gibt Sichtbarkeit des Lagers für Leser zurück
        /// </summary>
        public LEFsichtbarkeit SichtbarkeitReadonly
        {
            get { return sichtbarkeitReadonly; }
            set
            {
                if (sichtbarkeitReadonly != value)
                {
                    sichtbarkeitReadonly = value;
                    modified = true;
                }
            }
        }

        /// <summary>
        /// gibt Position in der Anzeige zurück
        /// </summary>
        public int Position
        {
            get { return position; }
            set
            {
                if (position != value)
                {
                    position = value;
                    modified = true;
                }
            }
        }

        /// <summary>
        /// gibt Eintrag der LEF-Ablage zurück
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string text = "";
            // Only FREMDLEISTER, SPEDITION and LAGER get a prefix, and any other type yields just
            // the label. For example, a LAGER entry named 'Nord' becomes the translation of
            // 'Lager' followed by ' Nord'.
            if (TypBeiToStringAusgeben)
            {
                if (LEFablageTyp == LEFablageTyp.FREMDLEISTER)
                {
                    text = WindowsControlLibrary.Globalization.Sprachtools.Translate("FL.") + " ";
                }
                else if (LEFablageTyp == LEFablageTyp.SPEDITION)
                {
                    text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Sped.") + " ";
                }
                else if (LEFablageTyp == LEFablageTyp.LAGER)
                {
                    text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Lager") + " ";
                }
            }
            return text + bezeichnung;
        }

        /// <summary>
        /// Löscht den DB-Eintrag. Object muss danach "manuell" vernichtet werden
        /// </summary>
        public void Delete()
        {
            // Deletes the row by the current id. Resetting id to 0 means that a later Save with
            // pending changes inserts a new row instead of updating.
            User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFablage WHERE LEFablageID=" + id.ToString());
            id = 0;
        }

        /// <summary>
        /// Speichert in die DB
        /// </summary>
        public void Save()
        {
            if (!modified)
            {
                return;
            }

            // Position 0 counts as unassigned, and the entry is put after the highest position in
            // the whole table; for example, a maximum of 7 gives 8. If the query returns no row at
            // all, the position becomes 1.
            if (position == 0)
            {

                using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT MAX(position) AS position FROM LEFablage"))
                {
                    if (reader.Read())
                    {
                        position = reader.GetNullsafeInt("position") + 1;
                    }
                    else
                    {
                        position = 1;
                    }
                }
            }
            // Bezeichnung and Kommentar are read through their properties and the other columns
            // from the fields; the same parameter set serves both the insert and the update.
            Parameter[] p = new Parameter[]{new Parameter("etyp",(int)typ),
                                             new Parameter("aBezeichnung",Bezeichnung),
                                             new Parameter("aKommentar",Kommentar),
                                             new Parameter("Position",position),
                                             new Parameter("eSichtbarAdmin",sichtbarkeitAdmin),
                                             new Parameter("eSichtbarReadonly",sichtbarkeitReadonly)};
            //Prüfen ob es noch glebendige Daten in der DB gibt!
            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT COUNT(*) AS CNT FROM LEFablage WHERE LEFablageid=" + id.ToString()))
            {
                // An id of 0, or a row that has been deleted in the meantime, counts as missing
                // and resets id, so the object is inserted again and gets a new id.
                if (!reader.Read() || reader.GetInt32("CNT") == 0)
                {
                    id = 0;
                }
            }
            if (id == 0)
            {
                // The insert returns the generated key, which becomes the id of this object.
                id = User.Current.Datenbankverbindung.InsertValues_ID("LEFablage", p);
            }
            else
            {

                User.Current.Datenbankverbindung.UpdateValues("LEFablage", "LEFablageid=" + ID.ToString(), p);
            }
            // The flag is cleared only after a successful write; if a database call throws, it
            // stays set and the next Save tries again.
            modified = false;
        }
    }
}
