/*
 * Holds one SEPA mandate for a business partner and reads and writes it in the sepamandate table.
 * The constructor loads the partner's mandate at once. Speichern inserts a new row and keeps the
 * generated ID, überschreiben updates the row with the current ID, and Löschen deletes it. Between
 * these calls, values are read and changed through the three public properties.
 */
using DatabaseLibrary;
using System.Linq;
using System.Text;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Belege;

namespace WaWi.Geschäftspartner
{
    public class SepaMandate
    {
        public enum Datenbankoperation
        {
            Nichts = 0,
            Einfügen = 1,
            Überschreiben = 2,
            Löschen = 3,
        }

        //Externe Klassen
        public Geschäftspartner kunde;
        public WindowsControlLibrary.Benutzerverwaltung.User user;
        private DB_Connection dbConn;


        //Eigenschaften (Felder)        
        private DatabaseLibrary.ZephirDate datumUnterschrift;
        private int sepaID;
        private string bemerkungen;


        //externe Abhängigkeiten:
        public Datenbankoperation datenbankoperation;

        public SepaMandate(Geschäftspartner Kunde, WindowsControlLibrary.Benutzerverwaltung.User User)
        {
            this.kunde = Kunde;
            this.user = User;

            // The connection comes from the user, so User must not be null here.
            dbConn = user.Datenbankverbindung;

            this.datenbankoperation = Datenbankoperation.Nichts;
            Laden();
        }



        #region Eigenschaften
        public DatabaseLibrary.ZephirDate DatumUnterschrift
        {
            get { return datumUnterschrift; }
            set { datumUnterschrift = value; }
        }

        public int ID
        {
            get { return sepaID; }
            set { sepaID = value; }
        }

        public string Bemerkungen
        {
            get { return bemerkungen; }
            set { bemerkungen = value; }
        }
        #endregion

        #region Methoden
        private void Laden()
        {

            // The SQL text is built by concatenating the numeric partner ID. Limit 1 means at most
            // one row is read. With no row, the fields keep their defaults, for example ID 0, and
            // no exception is raised.
            using (IDataReaderEx dre = dbConn.getResultReaderEx("SELECT * FROM sepamandate WHERE KundenID=" + kunde.ID.ToString() + " Limit 1"))
            {
                while (dre.Read())
                {
                    this.sepaID = dre.GetInt32("MandatID");
                    this.datumUnterschrift = dre.GetZephirDate("dateUnterschrift");

                    this.bemerkungen = dre.GetString("aBemerkungen");
                }
            }
        }
        public void Löschen()
        {
            // Deletes by the current ID only; the object keeps its old field values afterwards.
            dbConn.nonquery("delete from sepamandate where MandatID=" + this.sepaID.ToString() + "");
        }

        public void Speichern()
        {
            // Always inserts a new row, even when a mandate was loaded, so calling it twice
            // creates two rows. The returned key replaces ID, so a later überschreiben or Löschen
            // targets the new row.
            this.sepaID = dbConn.InsertValues_ID("sepamandate", new DatabaseLibrary.Parameter("KundenID", this.kunde.ID),
                                                                        new DatabaseLibrary.Parameter("dateUnterschrift", this.datumUnterschrift),
                                                                        new DatabaseLibrary.Parameter("aBemerkungen", this.bemerkungen));
        }

        public void überschreiben()
        {
            // Only the signature date and the remarks are updated; KundenID stays as stored.
            dbConn.UpdateValues("sepamandate", "MandatID=" + this.sepaID.ToString(), new DatabaseLibrary.Parameter("dateUnterschrift", this.datumUnterschrift),
                                                                        new DatabaseLibrary.Parameter("aBemerkungen", this.bemerkungen));
        }


        #endregion
    }
}
