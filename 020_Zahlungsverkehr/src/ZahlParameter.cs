/*
 * Holds the payment settings, which are stored as a single row of ZahlVerkehrEinrichtung. The
 * constructor loads that row, and if the table is empty it inserts a row of defaults. The edit
 * lock comes from a DataRowLocker keyed on the fixed ID 1. When editing starts, the row is loaded
 * again. Save writes every setting back, makes this instance the static aktParameter and then
 * recalculates skonto, payment amount, default bank account and payment purpose text for each
 * matching open item. Since the recalculation reads the settings through aktParameter, that field
 * must point at the saved instance first.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using DatabaseLibrary;
using WindowsControlLibrary;
using FiBuModul.Base;
using BuchungModul;
using Base = DatabaseLibrary.Base;

namespace Zahlungsverkehr
{
    public partial class ZahlParameter : Base.ILockableDatensatz, IDatabaseRow
    {
        #region private members

        private User user;
        private DB_Connection dbConn;
        private DataRowLocker rowVersionInfo;
        /// <summary>
        /// Set only through SetModified and cleared only by Reject; Save leaves it as it is.
        /// </summary>
        private bool modified = false;

        /// <summary>
        /// The shared current settings. Load, Save and GetZahlungsParameter assign it, and UpdateOP
        /// reads its flags instead of this instance's.
        /// </summary>
        public static ZahlParameter aktParameter;
        /// <summary>
        /// Written unchanged into fpZahlungsKurs of every open item that UpdateOP recalculates.
        /// </summary>
        public static decimal Kurs = 0;

        private int vorlaufTage = 0;
        private int zahlrhythmus = 0;
        private bool immerSkontoAbzug = false;
        private bool opZusammenfassen = false;
        private bool vZweckAutomatisch;
        private bool vZwKundenNr;
        private bool vZwBelegNr;
        private bool vZwBelegdatum;
        private bool vZwBetrag;
        private bool vZwSkonto;
        private Zahlvorschlag zahlvorschlag = 0;
        /// <summary>
        /// Scratch values for the open item that UpdateOP is currently processing; they are reset
        /// before the loop and again for each item.
        /// </summary>
        private string VerwZweck1 = "";
        private string VerwZweck2 = "";
        private string VerwZweck3 = "";
        private string VerwZweck4 = "";

        private WährungsModul.Währung währung;
        /// <summary>
        /// Persisted currency key; the Währung getter turns it into an object only on demand.
        /// </summary>
        private int währungID = 0;
        private int bundeslandnummer = 0;
        private int firmennummer = 0;
        private bool bAWVMeldung = false;
        private decimal awvMeldegrenze;
        private decimal ZahlungsBetrag = 0;
        private decimal SkontoAbzug = 0;
        private int BankverbindungID = 0;


        #endregion

        public ZahlParameter(User user)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            Load();
        }

        #region public members

        public int ID
        {
            // Always 1, because there is one settings row; CreateRowVersionInfo uses this value as
            // the key of the lock.
            get { return 1; }
        }

        public WährungsModul.Währung Währung
        {
            get
            {
                // Loads the object lazily, only when the key is valid and nothing is cached yet;
                // Load clears the cache after it reads a new key.
                if (Base.DatensatzToolkit.IsValidID(währungID) && währung == null)
                {
                    währung = WährungsModul.Währung.GetByID(währungID);
                }
                return währung;
            }
            set
            {
                // Key and cached object are set together, so the getter never returns an object
                // that belongs to a different key.
                währungID = Base.DatensatzToolkit.GetNullSafeID(value);
                währung = value;
            }
        }

        public int VorlaufTage
        {
            get { return vorlaufTage; }
            set { vorlaufTage = value; }
        }
        public int Zahlrhythmus
        {
            get { return zahlrhythmus; }
            set { zahlrhythmus = value; }
        }

        public int Bundeslandnummer
        {
            get { return bundeslandnummer; }
            set { bundeslandnummer = value; }
        }

        public int Firmennummer
        {
            get { return firmennummer; }
            set { firmennummer = value; }
        }

        public bool ImmerSkontoAbzug
        {
            get { return immerSkontoAbzug; }
            set { immerSkontoAbzug = value; }
        }
        public bool OPzusammenfassen
        {
            get { return opZusammenfassen; }
            set { opZusammenfassen = value; }
        }

        public bool VZweckAutomatisch
        {
            get { return vZweckAutomatisch; }
            set { vZweckAutomatisch = value; }
        }
        public bool VZwKundenNr
        {
            get { return vZwKundenNr; }
            set { vZwKundenNr = value; }
        }
        public bool VZwBelegNr
        {
            get { return vZwBelegNr; }
            set { vZwBelegNr = value; }
        }
        public bool VZwBelegdatum
        {
            get { return vZwBelegdatum; }
            set { vZwBelegdatum = value; }
        }
        public bool VZwBetrag
        {
            get { return vZwBetrag; }
            set { vZwBetrag = value; }
        }
        public bool VZwSkonto
        {
            get { return vZwSkonto; }
            set { vZwSkonto = value; }
        }
        public Zahlvorschlag Zahlvorschlag
        {
            get { return zahlvorschlag; }
            set { zahlvorschlag = value; }
        }

        public bool AWVMeldung
        {
            get { return bAWVMeldung; }
            set { bAWVMeldung = value; }
        }
        public decimal AWVMeldegrenze
        {
            get { return awvMeldegrenze; }
            set { awvMeldegrenze = value; }
        }

        #region ILockableDatensatz Member

        public bool IsNew
        {
            // Always false, because Load inserts the row whenever it is missing.
            get { return false; }
        }

        public bool Modified
        {
            get { return modified; }
        }
        public void SetModified()
        {
            modified = true;
        }

        public bool Deleted
        {
            get { return false; }
        }

        public void Delete()
        {
            // The settings row cannot be deleted, so this always throws.
            throw new Base.ZephirIllegalOperationException();
        }

        public void Reject()
        {
            modified = false;
        }

        public void Save()
        {
            try
            {
                // The condition "1=1" applies the update to every row of the table. The parameter
                // list is the same as Load's insert plus AWV, Bundesland and Firmennummer.
                dbConn.UpdateValues("zahlverkehreinrichtung", "1=1",
                    new Parameter("VorlaufTage", VorlaufTage),
                    new Parameter("Zahlrhythmus", Zahlrhythmus),
                    new Parameter("bSkontoAbzug", ImmerSkontoAbzug),
                    new Parameter("bOPzusammenfassen", OPzusammenfassen),
                    new Parameter("eZahlvorschlag", Zahlvorschlag),

                    new Parameter("bVZweckAutomatisch", VZweckAutomatisch),
                    new Parameter("bVZwKundenNr", VZwKundenNr),
                    new Parameter("bVZwBelegNr", VZwBelegNr),
                    new Parameter("bVZwBelegdatum", VZwBelegdatum),
                    new Parameter("bVZwBetrag", VZwBetrag),
                    new Parameter("bVZwSkonto", VZwSkonto),

                    new Parameter("waehrungID", Währung),
                    new Parameter("fpAWVMeldegrenze", AWVMeldegrenze),
                    new Parameter("bAWVMeldung", AWVMeldung),

                    new Parameter("Bundeslandnummer", Bundeslandnummer),
                    new Parameter("Firmennummer", Firmennummer)
                );
                // Must come before UpdateOP, which reads ImmerSkontoAbzug, OPzusammenfassen and
                // the purpose-text flags through aktParameter.
                ZahlParameter.aktParameter = this;
                this.UpdateOP();
            }
            catch (System.Exception ex)
            {
                // Only the message of the original exception is carried into the
                // ApplicationException.
                throw new System.ApplicationException(ex.Message);
            }
        }

        #endregion

        #endregion

        #region privates 

        private void Load()
        {
            using (IDataReaderEx rdr = dbConn.getResultReaderEx("select * from ZahlVerkehrEinrichtung"))
            {
                // With no row present, the defaults are set and inserted. AWV, Firmennummer and
                // Bundeslandnummer keep their field values and are not part of the insert.
                if (!rdr.Read())
                {
                    VorlaufTage = 0;
                    Zahlrhythmus = 0;
                    ImmerSkontoAbzug = false;
                    OPzusammenfassen = false;
                    Zahlvorschlag = Zahlungsverkehr.Zahlvorschlag.Skonto;

                    VZweckAutomatisch = true;
                    VZwKundenNr = true;
                    VZwBelegNr = true;
                    VZwBelegdatum = true;
                    VZwBetrag = true;
                    VZwSkonto = true;
                    // The currency defaults to that of the current Mandant. Passing Währung to the
                    // insert makes the getter load the object from this key.
                    währungID = User.Current.Mandant.WährungID;

                    dbConn.InsertValues("ZahlVerkehrEinrichtung",
                        new Parameter("VorlaufTage", VorlaufTage),
                        new Parameter("Zahlrhythmus", Zahlrhythmus),
                        new Parameter("bSkontoAbzug", ImmerSkontoAbzug),
                        new Parameter("bOPzusammenfassen", OPzusammenfassen),
                        new Parameter("eZahlvorschlag", Zahlvorschlag),

                        new Parameter("bVZweckAutomatisch", VZweckAutomatisch),
                        new Parameter("bVZwKundenNr", VZwKundenNr),
                        new Parameter("bVZwBelegNr", VZwBelegNr),
                        new Parameter("bVZwBelegdatum", VZwBelegdatum),
                        new Parameter("bVZwBetrag", VZwBetrag),
                        new Parameter("bVZwSkonto", VZwSkonto),

                        new Parameter("waehrungID", Währung)
                    );

                }
                else
                {
                    // The direct casts require these columns to come back as 32-bit integers.
                    VorlaufTage = (int)rdr["VorlaufTage"];
                    Zahlrhythmus = (int)rdr["Zahlrhythmus"];
                    ImmerSkontoAbzug = rdr.GetBoolean("bSkontoAbzug");
                    OPzusammenfassen = rdr.GetBoolean("bOPzusammenfassen");
                    Zahlvorschlag = (Zahlvorschlag)rdr.GetInt32("eZahlvorschlag");

                    VZweckAutomatisch = rdr.GetBoolean("bVZweckAutomatisch");
                    VZwKundenNr = rdr.GetBoolean("bVZwKundenNr");
                    VZwBelegNr = rdr.GetBoolean("bVZwBelegNr");
                    VZwBelegdatum = rdr.GetBoolean("bVZwBelegdatum");
                    VZwBetrag = rdr.GetBoolean("bVZwBetrag");
                    VZwSkonto = rdr.GetBoolean("bVZwSkonto");

                    währungID = rdr.GetInt32("waehrungID");
                    // Clears the cached object so the Währung getter fetches the currency for the
                    // key just read.
                    währung = null;
                    AWVMeldegrenze = rdr.GetDecimal("fpAWVMeldegrenze");
                    AWVMeldung = rdr.GetBoolean("bAWVMeldung");
                    Firmennummer = rdr.GetInt32("Firmennummer");
                    Bundeslandnummer = rdr.GetInt32("Bundeslandnummer");
                }
            }
            // The lock object is created only once, so a reload from QueryEditmode keeps the
            // existing lock.
            if (rowVersionInfo == null)
                rowVersionInfo = CreateRowVersionInfo();
            ZahlParameter.aktParameter = this;
        }

        private void UpdateOP()
        {
            try
            {
                VerwZweck1 = "";
                VerwZweck2 = "";
                VerwZweck3 = "";
                VerwZweck4 = "";
                SkontoAbzug = 0;
                ZahlungsBetrag = 0;
                BankverbindungID = 0;
                // The database date is used as "today" for every skonto deadline check below.
                DateTime today = this.user.Datenbankverbindung.GetDate();
                //Setze Std. Währung und Kurs 1 für alle OP mit leere Währung
                Benutzerverwaltung.User.Current.Datenbankverbindung
                    .nonquery("UPDATE offene_posten SET WaehrungID=(SELECT mandant.WaehrungID FROM mandant LIMIT 1), fpKurs=1 WHERE WaehrungID=0");
                // Selects open items whose eStatus is not 0, that are not marked bZVSammel and
                // that are in the configured currency. The LEFT JOIN supplies the partner's number
                // and type.
                string sqlCommand = "SELECT OPID,k.Nummer,k.eTyp,aEigeneNummer,op.dateBelegDatum,dateFaelligmitSK1,dateFaelligmitSK2,fpSkontoBetrag1,fpSkontoBetrag2,fpRestbetragHaben,fpRestbetragSoll,fpKurs,dateFaelligOhneSK,aBelegNr1,aBelegNr2 FROM offene_posten op"
                    + " LEFT JOIN kunden k ON k.kundenID=op.kundenID"
                    + " WHERE op.eStatus<>" + 0
                    + " AND bZVSammel=0 AND op.WaehrungID=" + währungID;

                ZephirDataTable dtOffenePosten = new ZephirDataTable(user.Datenbankverbindung, sqlCommand);
                // With no matching items, nothing is updated.
                if (dtOffenePosten.RowCount == 0)
                    return;

                dtOffenePosten.First();
                while (!dtOffenePosten.EOF)
                {
                    // Haben minus Soll; the sign of the result shows the direction and is kept in
                    // ZahlungsBetrag.
                    decimal restBetrag = dtOffenePosten.GetDecimal("fpRestbetragHaben") - dtOffenePosten.GetDecimal("fpRestbetragSoll");

                    // A skonto window counts only while today is on or before its date and its
                    // amount is positive, and the first window is checked before the second. After
                    // both dates, ImmerSkontoAbzug still grants skonto, trying the second amount
                    // before the first. For example, with both dates passed, SK1=20, SK2=10 and
                    // the flag set, the result is 10.
                    if (today <= dtOffenePosten.GetDateTime("dateFaelligmitSK1") && dtOffenePosten.GetDecimal("fpSkontoBetrag1") > 0)
                    {
                        this.SkontoAbzug = dtOffenePosten.GetDecimal("fpSkontoBetrag1");
                    }
                    else if (today <= dtOffenePosten.GetDateTime("dateFaelligmitSK2") && dtOffenePosten.GetDecimal("fpSkontoBetrag2") > 0)
                    {
                        this.SkontoAbzug = dtOffenePosten.GetDecimal("fpSkontoBetrag2");
                    }

                    else if (aktParameter.ImmerSkontoAbzug && dtOffenePosten.GetDecimal("fpSkontoBetrag2") > 0)
                    {
                        this.SkontoAbzug = dtOffenePosten.GetDecimal("fpSkontoBetrag2");
                    }
                    else if (aktParameter.ImmerSkontoAbzug && dtOffenePosten.GetDecimal("fpSkontoBetrag1") > 0)
                    {
                        this.SkontoAbzug = dtOffenePosten.GetDecimal("fpSkontoBetrag1");
                    }
                    else
                    {
                        this.SkontoAbzug = 0;
                    }
                    // Skonto reduces the magnitude while the sign is kept. For restBetrag -500 and
                    // skonto 10 the result is -(500-10) = -490, and for +500 it is 490.
                    this.ZahlungsBetrag = restBetrag < 0 ? -1 * (Math.Abs(restBetrag) - this.SkontoAbzug) : Math.Abs(restBetrag) - this.SkontoAbzug;
                    // Takes the partner's bank account marked bStandard=1, which is reached from
                    // the open item through its customer; DBToInt converts the text result.
                    this.BankverbindungID = DB_Connection.DBToInt( dbConn.gettext("SELECT bv.bankverbindungid FROM bankverbindung bv LEFT JOIN kunden k ON k.BankVerbindungenID=bv.BankverbindungenID" +
                         " LEFT JOIN offene_posten op ON op.KundenID=k.KundenID WHERE bStandard=1 and OPID=" + dtOffenePosten.GetInt32("OPID")));

                    // Cleared for each item, so an item without automatic text cannot inherit the
                    // previous item's text.
                    VerwZweck1 = "";
                    VerwZweck2 = "";
                    VerwZweck3 = "";
                    VerwZweck4 = "";
                    if (aktParameter.VZweckAutomatisch)
                    {
                        List<string> einzelVerwzweck = new List<string>();
                        if (aktParameter.VZwKundenNr)
                        {
                            // Customers are identified by their Nummer. Other partner types use
                            // aEigeneNummer, or an empty entry if that is empty.
                            if ((FiBuModul.Base.GeschäftspartnerTyp.GetByID(dtOffenePosten.GetInt32("eTyp")))
                                == FiBuModul.Base.GeschäftspartnerTyp.Kunde)
                            {
                                einzelVerwzweck.Add("KNr." + dtOffenePosten.GetString("Nummer"));
                            }
                            else
                            {
                                einzelVerwzweck.Add(dtOffenePosten.GetString("aEigeneNummer") != "" ? "KNr." + dtOffenePosten.GetString("aEigeneNummer") : "");
                            }
                        }
                        if (aktParameter.VZwBelegNr)
                        {
                            // For customers the document number comes from aBelegNr1, for other
                            // partner types from aBelegNr2.
                            if ((FiBuModul.Base.GeschäftspartnerTyp.GetByID(dtOffenePosten.GetInt32("eTyp")))
                                == FiBuModul.Base.GeschäftspartnerTyp.Kunde)
                            {
                                einzelVerwzweck.Add("RNr." + dtOffenePosten.GetString("aBelegNr1"));
                            }
                            else
                            {
                                einzelVerwzweck.Add("RNr." + dtOffenePosten.GetString("aBelegNr2"));
                            }
                        }
                        if (aktParameter.VZwBelegdatum)
                        {
                            einzelVerwzweck.Add("v." + dtOffenePosten.GetDateTime("dateBelegDatum").ToShortDateString());
                        }
                        if (aktParameter.VZwBetrag)
                        {
                            // The amount is converted with the item's fpKurs, rounded with
                            // FMath.Round and printed with two decimals in the current culture.
                            // For example, -490 at a rate of 1.1 gives "ZB 539.00", because the
                            // absolute value is used.
                            einzelVerwzweck.Add("ZB " + FMath.Round(Math.Abs(this.ZahlungsBetrag * dtOffenePosten.GetDecimal("fpKurs"))).ToString("F2"));
                        }
                        if (aktParameter.VZwSkonto)
                        {
                            // Unlike the amount, skonto is not made absolute before formatting.
                            einzelVerwzweck.Add("SK " + FMath.Round(this.SkontoAbzug * dtOffenePosten.GetDecimal("fpKurs")).ToString("F2"));
                        }
                        // The parts are split into lines of width 27, and the first four entries
                        // of the result become the four purpose fields.
                        string[] test = Formatiere_Verwendungszweck(einzelVerwzweck, 27);
                        VerwZweck1 = test[0];
                        VerwZweck2 = test[1];
                        VerwZweck3 = test[2];
                        VerwZweck4 = test[3];
                    }

                    // Every recalculated item is also unblocked for payment (bZahlungGesperrt
                    // false) and receives the current OPzusammenfassen setting.
                    List<Parameter> plist = new List<Parameter>
                        { 
                        new Parameter("bZusammenfassen", aktParameter.OPzusammenfassen),
                        new Parameter("bZahlungGesperrt", false), new Parameter("fpSkontoAbzug", this.SkontoAbzug),
                        new Parameter("fpZahlungsBetrag", this.ZahlungsBetrag), new Parameter("fpZahlungsKurs", ZahlParameter.Kurs),
                        new Parameter("BankverbindungID", DB_Connection.NullsafeInt(this.BankverbindungID))
                        };
                        // Each purpose field goes into the update only when it is non-empty; a
                        // field left out keeps its stored value.
                        if (!string.IsNullOrEmpty(VerwZweck1))
                        {
                        plist.Add(new Parameter("aVerwZweck1", VerwZweck1));
                        }
                        if (!string.IsNullOrEmpty(VerwZweck2))
                        {
                        plist.Add(new Parameter("aVerwZweck2", VerwZweck2));
                        }
                        if (!string.IsNullOrEmpty(VerwZweck3))
                        {
                        plist.Add(new Parameter("aVerwZweck3", VerwZweck3));
                        }
                        if (!string.IsNullOrEmpty(VerwZweck4))
                        {
                        plist.Add(new Parameter("aVerwZweck4", VerwZweck4));
                        }
                        // Each open item is updated separately, keyed by its OPID.
                        this.user.Datenbankverbindung.UpdateValues("offene_posten", "OPID=" + dtOffenePosten.GetInt32("OPID"), plist.ToArray() );
                        // Advancing the cursor at the end of each pass is what ends the loop at
                        // EOF.
                        dtOffenePosten.Next();
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        #endregion

        #region publics functions

        public static ZahlParameter GetZahlungsParameter(User user)
        {
            // The constructor's Load already sets aktParameter, and this assignment points it at
            // the same new instance.
            aktParameter = new ZahlParameter(user);
            return aktParameter;
        }

        /// <summary>
        /// Builds the purpose text from the values of an OffenePosten object and writes it into
        /// that object. It uses the same parts and width as UpdateOP, but it does not check
        /// VZweckAutomatisch, does not convert with a rate and does not round.
        /// </summary>
        public static void VerwZweckVorlage(ZahlParameter aktParameter, OffenePosten op)
        {
            List<string> einzelVerwzweck = new List<string>();
            if (aktParameter.VZwKundenNr)
            {
                if (op.Geschäftspartner.Typ == GeschäftspartnerTyp.Kunde)
                {
                    einzelVerwzweck.Add("KNr." + op.Geschäftspartner.Nummer.ToString());
                }
                else
                {
                    einzelVerwzweck.Add(op.Geschäftspartner.EigeneNummer != ""? "KNr." + op.Geschäftspartner.EigeneNummer:"");
                }
            }
            if (aktParameter.VZwBelegNr)
            {
                // The document number comes from op.BelegnummerFürVerwendungszweck for both
                // customers and other partner types.
                einzelVerwzweck.Add("RNr." + op.BelegnummerFürVerwendungszweck);
            }
            if (aktParameter.VZwBelegdatum)
            {
                einzelVerwzweck.Add("v." + op.DatumBeleg.Date.ToShortDateString());
            }
            if (aktParameter.VZwBetrag)
            {
                // The amount is printed as an absolute value, while the skonto on the next entry
                // is printed with its own sign.
                einzelVerwzweck.Add("ZB " + Math.Abs(op.ZahlungsBetrag).ToString("F2"));
            }
            if (aktParameter.VZwSkonto)
            {
                einzelVerwzweck.Add("SK " + op.SkontoAbzug.ToString("F2"));
            }
            string[] formatiert = Formatiere_Verwendungszweck(einzelVerwzweck, 27);
            op.VerwZweck1 = formatiert[0];
            op.VerwZweck2 = formatiert[1];
            op.VerwZweck3 = formatiert[2];
            op.VerwZweck4 = formatiert[3];
        }

        public bool QueryEditmode()
        {
            try
            {
                // Reloading once the lock is granted makes the edit start from the values
                // currently stored, not from possibly outdated fields. If the lock is refused,
                // false is returned and nothing is reloaded.
                if (rowVersionInfo.QueryEditmode())
                {
                    //Daten neu laden!
                    Load();
                    return true;
                }
                else
                    return false;
            }
            catch (EditmodeFailedException ex)
            { throw ex; }
        }
        /// <summary>
        /// Releases the edit lock taken by QueryEditmode.
        /// </summary>
        public void LeaveEditmode()
        {
            rowVersionInfo.LeaveEditmode();
        }
        public bool Editiermodus
        {
            get
            {
                return rowVersionInfo.Editiermodus;
            }
        }
        private DataRowLocker CreateRowVersionInfo()
        {
            // The lock is tied to the row with ZVEinrichtungID equal to ID, which is always 1.
            return new DataRowLocker(user, "ZahlVerkehrEinrichtung", "ZVEinrichtungID", this.ID);
        }
        #endregion
    }
    /// <summary>
    /// Stored as its integer value in eZahlvorschlag, with Faellig as 0 and Skonto as 1; Load's
    /// default for a new row is Skonto.
    /// </summary>
    public enum Zahlvorschlag { Faellig, Skonto }

    /// <summary>
    /// Fehlermeldung, wenn der Zahlungsverkehr bereits von einem anderen Benutzer gesperrt ist
    /// </summary>
    public class FormFailedException : ApplicationException
    {
        /// <summary>
        /// The user who holds the lock; the message built below shows that user's login and full
        /// name.
        /// </summary>
        public readonly User User;
        public FormFailedException(User user)
            : base("Der Zahlungsverkehr wird bereits vom Benutzer " + user.Username + " (" + user.Vorname + " " + user.Nachname +
                  ") bearbeitet und ist somit gesperrt.")
        {
            this.User = user;
        }
    }

}
