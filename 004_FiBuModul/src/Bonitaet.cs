/*
 * Holds one creditworthiness (Bonitaet) record in memory and moves it to and from the Bonitaet
 * table through the current user's database connection. A record is either loaded by its ID, or
 * filled with defaults by Insert and later written by Save. Save inserts a new row while the ID is
 * 0 and updates the row with that ID otherwise. The three experience and staff-count fields are
 * kept as display texts and are mapped to and from lookup IDs when the record is loaded and saved.
 */
using System;
using System.Data.OleDb;
using DatabaseLibrary;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace FiBuModul
{
    public class Bonitaet
    {
        public int kontoNr;
        private DB_Connection dbConn;
        private User user;
        /// <summary>
        /// Key of the row in Bonitaet; 0 means no row exists yet, which decides whether Save
        /// inserts or updates.
        /// </summary>
        private int boniID;
        public FenvitoDate AnfrageDate;
        public string Mitarbeiterzahl;
        public string BoniIndex;
        public string BoniInfo;
        public string UmsatzJahr;
        public string HandelsRegNr;
        public Decimal Kreditlimit;
        public Decimal Kapital;
        public Decimal KreditAuskunft;
        public string Liefererf;
        public string Zahlungserf;
        public FiBuModul.Base.GeschäftspartnerTyp geschäftspartnerTyp;

        /// <summary>
        /// Builds a default record for a customer or supplier and stores it right away, so after
        /// construction boniID holds the key returned by the insert.
        /// </summary>
        public Bonitaet(FiBuModul.Base.GeschäftspartnerTyp geschäftspartnerTyp)
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            this.geschäftspartnerTyp = geschäftspartnerTyp;
            Insert();
            Save();
        }

        /// <summary>
        /// Sets defaults only and touches no row; the credit limit is copied from an existing
        /// record chosen by partner type, and stays 0 for any other type.
        /// </summary>
        private void Insert()
        {
            BoniIndex = "";
            // Decimal zero with scale 2, i.e. 0.00, so the value carries two decimal places.
            Kapital = new Decimal(0, 0, 0, false, 2);
            if (geschäftspartnerTyp == FiBuModul.Base.GeschäftspartnerTyp.Kunde)
                Kreditlimit = Convert.ToDecimal(dbConn.gettext("select b.fpKreditlimit from bonitaet b Join kunden k ON k.BoniID = b.BoniID where k.KundenID = 1"));
            else if (geschäftspartnerTyp == FiBuModul.Base.GeschäftspartnerTyp.Lieferant)
                Kreditlimit = Convert.ToDecimal(dbConn.gettext("select b.fpKreditlimit from bonitaet b Join kunden k ON k.BoniID = b.BoniID where k.KundenID = 2"));
            KreditAuskunft = new Decimal(0, 0, 0, false, 2);
            UmsatzJahr = "";
            HandelsRegNr = "";
            BoniInfo = "";
            // Default display text; Save later maps it back to an ID through GetID.
            Liefererf = Sprachtools.Translate("keine Angaben");
            Zahlungserf = Sprachtools.Translate("keine Angaben");
            Mitarbeiterzahl = Sprachtools.Translate("keine Angaben");
        }

        //bekommt eine Boni-ID. Füllt sich die Aributwerte aus der Datenbank
        public Bonitaet(int bID)
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            boniID = bID;

            // ID 0 yields an unsaved default record, so a later Save inserts a new row and assigns
            // boniID.
            if (boniID == 0)
            {
                Insert();
                return;
            }

            boniID = bID;
            using (IDataReaderEx rd = dbConn.getResultReaderEx("select * from Bonitaet where BoniID=" + boniID))
            {
                // Only the first row is read; no row ends in an ApplicationException.
                if (rd.Read())
                {
                    // Decimal.Parse of the column text follows the current culture's number
                    // format.
                    Kreditlimit = Decimal.Parse(rd["fpKreditlimit"].ToString());
                    AnfrageDate = rd.GetFenvitoDate("dateAnfragedatum");
                    BoniIndex = rd["aBoniIndex"].ToString();
                    // The stored lookup IDs are resolved to texts only after the reader has been
                    // closed.
                    int ZErfid = DB_Connection.DBToInt(rd["ZErfID"]);
                    int LieferErfid = DB_Connection.DBToInt(rd["liefererfahrungID"]);
                    Kapital = Decimal.Parse(rd["fpKapital"].ToString());
                    BoniInfo = rd["aBoniInfo"].ToString();
                    UmsatzJahr = rd["aUmsatzJahr"].ToString();
                    int MitarbId = DB_Connection.DBToInt(rd["MitarbID"]);
                    HandelsRegNr = rd["aHandelsRegNr"].ToString();
                    KreditAuskunft = Decimal.Parse(rd["fpKreditAuskunft"].ToString());
                    rd.Close();
                    // -1 from DBToInt means no entry and maps to the translated "keine Angaben"
                    // text instead of a lookup.
                    Zahlungserf = ZErfid != -1 ? BonitätZahlungserfahrung.GetBezeichnung(ZErfid) : Sprachtools.Translate("keine Angaben");
                    Liefererf = LieferErfid != -1 ? BonitätLiefererfahrung.GetBezeichnung(LieferErfid) : Sprachtools.Translate("keine Angaben");
                    Mitarbeiterzahl = MitarbId != -1 ? BonitätMitarbeiterzahl.GetBezeichnung(MitarbId) : Sprachtools.Translate("keine Angaben");
                }
                else
                    throw new ApplicationException(Sprachtools.Translate("Die Bonität konnte nicht gefunden werden"));
            }
        }

        /// <summary>
        /// Setting this changes which row Save updates, or makes Save insert when set to 0.
        /// </summary>
        public int BonitaetID
        {
            get { return boniID; }
            set { boniID = value; }
        }

        /// <summary>
        /// Removes the row with the current boniID; the field values in memory are not reset.
        /// </summary>
        public void Delete()
        {
            dbConn.nonquery("Delete from Bonitaet where BoniID=" + boniID);
        }

        /// <summary>
        /// Writes all fields; the insert and update branches pass the same parameter list, so a
        /// column added to one must be added to the other.
        /// </summary>
        public void Save()
        {
            // Converts the display texts back to lookup IDs, so the texts must match names known
            // to the lookup classes.
            int LieferErfID = BonitätLiefererfahrung.GetID(Liefererf);
            int ZErfID = BonitätZahlungserfahrung.GetID(Zahlungserf);
            int MitarbID = BonitätMitarbeiterzahl.GetID(Mitarbeiterzahl);
            // InsertValues_ID returns the new key, which is stored so the next Save updates that
            // same row.
            if (boniID == 0)
                boniID = dbConn.InsertValues_ID("Bonitaet",
                    new Parameter("dateAnfragedatum", AnfrageDate),
                    new Parameter("aBoniIndex", BoniIndex),
                    new Parameter("ZErfID", DB_Connection.NullsafeInt(ZErfID)),
                    new Parameter("liefererfahrungID", DB_Connection.NullsafeInt(LieferErfID)),
                    new Parameter("fpKapital", Kapital),
                    new Parameter("fpKreditLimit", Kreditlimit),
                    new Parameter("fpKreditAuskunft", KreditAuskunft),
                    new Parameter("aUmsatzJahr", UmsatzJahr),
                    new Parameter("MitarbID", DB_Connection.NullsafeInt(MitarbID)),
                    new Parameter("aHandelsRegNr", HandelsRegNr),
                    new Parameter("aBoniInfo", BoniInfo));
            else
                dbConn.UpdateValues("Bonitaet", "BoniID=" + boniID,
                    new Parameter("dateAnfragedatum", AnfrageDate),
                    new Parameter("aBoniIndex", BoniIndex),
                    new Parameter("ZErfID", DB_Connection.NullsafeInt(ZErfID)),
                    new Parameter("liefererfahrungID", DB_Connection.NullsafeInt(LieferErfID)),
                    new Parameter("fpKapital", Kapital),
                    new Parameter("fpKreditLimit", Kreditlimit),
                    new Parameter("fpKreditAuskunft", KreditAuskunft),
                    new Parameter("aUmsatzJahr", UmsatzJahr),
                    new Parameter("MitarbID", DB_Connection.NullsafeInt(MitarbID)),
                    new Parameter("aHandelsRegNr", HandelsRegNr),
                    new Parameter("aBoniInfo", BoniInfo));
        }
    }
}
