using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Globalization;

namespace KundenModul.VerkaufsgebieteModul
{
    /// <summary>
    /// Verkaufsgebiete oder auch Regionen zugeordnete Objektklasse
    /// Definiert verkaufsgebietID aka VerkaufsgebietsID.
    /// Enthält aber auch noch die anderen Werte wie: Verkaufsgebietsbezeichnung
    /// und Beschreibung.
    /// Eine Methode für den Save-Vorgang.
    /// </summary>

    public class Verkaufsgebiete : IDatensatz
	{
		/// <summary> Datenbankverbindung </summary>
		public			DB_Connection					dbConn;
		/// <summary>
		/// Each instance uses the connection of the user it was built with.
		/// </summary>
		public			Benutzerverwaltung.User				user;

		private	bool							isnew, deleted;

        /// <summary> Properties für das Verkaufsgebiet </summary>
        public bool modified;
        public int verkaufsgebietID;
        public string Bezeichnung;
        public string Beschreibung;
        private string verkaufsgebietsnummer;

        /// <summary>
        /// Set only by the constructor that creates a new region, so only new records save a
        /// sequence number.
        /// </summary>
        private LaufnummerAlpha lfdnr;
        /// <summary> Zugriff auf die VerkaufsgebietsID </summary>
        public int ID { get { return verkaufsgebietID; } }
        /// <summary> Zugriff auf die Verkaufsgebietsnummer </summary>
        public string Nummer
        {
            get { return verkaufsgebietsnummer; }
            set { verkaufsgebietsnummer = value; }
        }

        /// <summary>
        /// Created in every constructor. ImageData throws if accessed before that.
        /// </summary>
        VerkaufsgebieteImage image;

        /// <summary> ImageData entspricht den Bytes eines Bildes </summary>
        public byte[] ImageData
        {
            get { return image.ImageData; }
            set { image.ImageData = value; }
        }

        /// <summary> Gibt zurück, ob das Verkaufsgebiet neu ist </summary>
        public bool IsNew
        {
            get { return isnew; }
            set { isnew = value; }
        }
        /// <summary> Gibt zurück, ob das Verkaufsgebiet gelöscht ist </summary>
        public bool Deleted { get { return deleted; } }
        /// <summary> Gibt zurück, ob das Verkaufsgebiet verändert wurde </summary>
        public bool Modified
        {
            get { return modified; }
            set { modified = value; }
        }
        /// <summary> Neues Verkaufsgebiet anlegen </summary>
        public Verkaufsgebiete(Benutzerverwaltung.User user)
        {
            this.user = user;
            dbConn = user.Datenbankverbindung;
            try
            {
                dbConn.BeginTransaction();
                // Neue Verkaufgebiet-ID erhalten
                verkaufsgebietID = dbConn.InsertValues_ID("verkaufsgebiete",
                    new Parameter("aBezeichnung", ""));

                lfdnr = new LaufnummerAlpha(NummerTyp.Verkaufsgebiete, "verkaufsgebiete", "Nummer");
                // Region numbers are purely numeric.
                lfdnr.SetAllowAlpha("Verkaufsgebiete", false);
                // Neue Verkaufsgebietsnummer erhalten
                verkaufsgebietsnummer = lfdnr.Nummer;

                // Neues Bild erzeugen
                this.image = new VerkaufsgebieteImage(this.ID);
                dbConn.Commit();
                isnew = true;
                modified = true;
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                // Rethrowing with "throw ex" resets the stack trace.
                throw ex;
            }
        }
        /// <summary> Verkaufsgebiet anhand der VerkaufsgebietsID laden </summary>
        public Verkaufsgebiete(Benutzerverwaltung.User user, int VerkaufsgebietID)
        {
            this.user = user;
            dbConn = user.Datenbankverbindung;
            verkaufsgebietID = VerkaufsgebietID;

            try
            {
                using (IDataReaderEx reader = dbConn.getResultReaderEx("select * from Verkaufsgebiete where verkaufsgebietID =" + verkaufsgebietID))
                {
                    if (!reader.Read())
                        throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden", verkaufsgebietID));

                    this.Bezeichnung = reader.GetString("aBezeichnung");
                    this.Beschreibung = reader.GetString("aBeschreibung");
                    this.verkaufsgebietsnummer = reader.GetString("nummer");
                }

                this.image = new VerkaufsgebieteImage(this.ID);
            }
            catch (Exception)
            {
                throw new ZephirConsistencyException(Sprachtools.Translate("Fehler beim Laden des Verkaufsgebietes #{0}\" aufgetreten", verkaufsgebietID));
            }
        }
        /// <summary> Verkaufsgebiet anhand der Verkaufsgebietsnummer laden </summary>
        public Verkaufsgebiete(Benutzerverwaltung.User user, string nummer)
        {
            this.user = user;
            dbConn = user.Datenbankverbindung;
            verkaufsgebietsnummer = nummer;

            try
            {
                using (IDataReaderEx reader = dbConn.getResultReaderEx("select * from Verkaufsgebiete where nummer = ?",
                    new Parameter("nummer", verkaufsgebietsnummer)))
                {
                    if (!reader.Read())
                        throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden", verkaufsgebietsnummer));

                    this.Bezeichnung = reader.GetString("aBezeichnung");
                    this.Beschreibung = reader.GetString("aBeschreibung");
                    this.verkaufsgebietID = reader.GetInt32("verkaufsgebietID");
                }

                this.image = new VerkaufsgebieteImage(this.ID);
            }
            catch (Exception)
            {
                throw new ZephirConsistencyException(Sprachtools.Translate("Fehler beim Laden des Verkaufsgebietes #{0}\" aufgetreten", verkaufsgebietsnummer));
            }
        }

		/// <summary> Methode um Verkaufsgebiet als geändert zu markieren </summary>
		public void SetModified()
        {
            this.modified = true;
        }
		/// <summary> Daten werden in der DB aktualisiert </summary>
		public void Save()
        {
            try
            {
                dbConn.BeginTransaction();
                dbConn.UpdateValues("verkaufsgebiete","verkaufsgebietID = " + this.verkaufsgebietID,
                    new Parameter("aBeschreibung", this.Beschreibung),
                    new Parameter("nummer", this.verkaufsgebietsnummer),
                    new Parameter("aBezeichnung", this.Bezeichnung));

                // Records the used number in the sequence, which happens for new records only.
                if (lfdnr != null)
                    lfdnr.Save(verkaufsgebietsnummer);

                image.Save();

                dbConn.Commit();

                modified = false;
                isnew = false;
            }
            catch (ZephirDuplicateEntryException)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Verkaufsgebietnummer schon vergeben!"));
            }
            catch (Exception)
            {
                dbConn.Rollback();
                throw;
            }
        }

		/// <summary> Daten werden aus der DB gelöscht </summary>
		public void Delete()
        {
            try
            {
                dbConn.BeginTransaction();
                dbConn.nonquery("delete from verkaufsgebiete where verkaufsgebietID = " + this.verkaufsgebietID);
                dbConn.Commit();
                deleted = true;
                modified = false;
            }
            catch (Exception)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Das Verkaufsgebiet kann nicht gelöscht werden da es noch verwendet wird."));
            }
        }
		/// <summary> Die Änderungen am Datensatz sollen ignoriert werden. Wenn neu dann löschen </summary>
		public void Reject()
        {
            if (isnew)
                Delete();
            modified = false;
        }
	}
}
