using System;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PeriodenAbschluss
{
    /// <summary>
    /// One line item of a return, keyed by UStPosID in table ustvapositionen.
    /// </summary>
    public class UStVoranmeldungpositionen:IDatensatz, IDatabaseRow
    {
        /// <summary>
        /// der DB connection
        /// </summary>
        private DB_Connection dbConn;
        /// <summary>
        /// der Benutzer
        /// </summary>
        private User user;
        /// <summary>
        /// Die lfdn.Nummer der UStVoranmeldungen
        /// </summary>
        public int UStVAID;
        /// <summary>
        /// Die Bezeichnung der USt.-Voranmeldung
        /// </summary>
        public string Bezeichnung;
        /// <summary>
        /// der Betrag
        /// </summary>
        public decimal Betrag;
        /// <summary>
        /// UStZeile der USt.-Voranmeldung
        /// </summary>
        public int UStZeile;
        /// <summary>
        /// UStSpalte der USt.-Voranmeldung
        /// </summary>
        public int UStSpalte;
        /// <summary>
        /// die ID der UStVoranmeldungsposition
        /// </summary>
        public int UStPosID;
        /// <summary>
        /// Kennzahl der UST Position
        /// </summary>
        public int Kennzahl;
        /// <summary>
        /// deleted or not
        /// </summary>
        private bool deleted;
        /// <summary>
        /// IsNew or not
        /// </summary>
        private bool isNew;
        /// <summary>
        /// Modified or not
        /// </summary>
        private bool modified;



        /// <summary>
        /// ID
        /// </summary>
        public int ID { get { return UStPosID; }}
        /// <summary>
        /// IsNew or not
        /// </summary>
        public bool IsNew { get { return isNew; } set { isNew = value; } }
        public void SetModified() { modified = true; }
        /// <summary>
        /// ModifieD
        /// </summary>
        public bool Modified { get { return modified; } set { modified = value; } }
        /// <summary>
        /// Geloescht
        /// </summary>
        public void Delete()
        {
            try
            {
                // Deletes by UStPosID; for an item never saved this is 0.
                dbConn.nonquery("Delete  from ustvapositionen  where ID=" + UStPosID);
                deleted = true;
            }
            catch (ApplicationException)
            {
                deleted = false;
            }
        }
        /// <summary>
        /// Deleted
        /// </summary>
        public bool Deleted
        {
            get { return deleted; }
            set { deleted = value; }
        }
        /// <summary>
        /// Optionen der Umsatzsteuerposition (ustpositionen.Options), wie die Berechnung der Voranmeldung sie liest.
        /// </summary>
        public int Options;
        /// <summary>
        /// Eine berechnete Position der Voranmeldung UStID (Zeile, Spalte, Betrag, Kennzahl, Optionen der Position).
        /// </summary>
        public UStVoranmeldungpositionen(int UStID, int UStZeile, int UStSpalte, decimal Betrag, int Kennzahl, int Options)
            : this(UStID)
        {
            this.UStZeile = UStZeile;
            this.UStSpalte = UStSpalte;
            this.Betrag = Betrag;
            this.Kennzahl = Kennzahl;
            this.Options = Options;
        }
       /// <summary>
       /// Konstruktor new
       /// </summary>
       /// <param name="UStID">UStID der UStPosition</param>
        public UStVoranmeldungpositionen(int UStID)
        {
            // New items use User.Current rather than the user of the owning return.
            user = User.Current;
            dbConn = User.Current.Datenbankverbindung;
            UStVAID = UStID;
            isNew = true;
            modified = true;
        }
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="user">Der Benutzer</param>
        /// <param name="id">UstPosID</param>
        public UStVoranmeldungpositionen(User user,int id)
        {
            this.user = user;
            dbConn = user.Datenbankverbindung;
            UStPosID = id;
            string query = "SELECT * FROM ustvapositionen WHERE ID=" + UStPosID;
                using (IDataReaderEx rdr = dbConn.getResultReaderEx(query))
                {
                                       
                if (!rdr.Read ())
                {
                    throw new ApplicationException(Sprachtools.Translate("Die Umsatzsteuervoranmeldungsposition wurde nicht gefunden."));
                }

                Betrag = rdr.GetDecimal("fpBetrag");
                // The stored label column is read back so a loaded item keeps its label.
                Bezeichnung = rdr.GetString("aBezeichnung");
                UStVAID = rdr.GetInt32("UStVAID");
                UStZeile = rdr.GetInt32("UStZeile");
                UStSpalte = rdr.GetInt32("UStSpalte");
                Kennzahl = rdr.GetInt32("Kennzahl");

                }
            }
        /// <summary>
        /// reject..cancel
        /// </summary>
        public void Reject()
        {
            // isNew is cleared before Delete so that a second Reject does nothing.
            if (isNew)
            {
                isNew = false;
                Delete();
            }
            modified = false;
        }
        /// <summary>
        /// Speichern
        /// </summary>
        public void Save()
        {
            // A new item is inserted and takes the new ID; a stored one is updated in its row.
            Parameter[] werte = new Parameter[] {
                                            new Parameter("UStVAID", UStVAID),
                                            new Parameter("aBezeichnung", Bezeichnung),
                                            new Parameter("fpBetrag", Betrag),
                                            new Parameter("Kennzahl", Kennzahl),
                                            new Parameter("UStZeile", UStZeile),
                                            new Parameter("UStSpalte", UStSpalte)
                                            };
            if (isNew)
                UStPosID = dbConn.InsertValues_ID("ustvapositionen", werte);
            else
                dbConn.UpdateValues("ustvapositionen", "ID=" + UStPosID, werte);
            isNew = false;
            modified = false;
        }
    }
}
