/*
 * Holds one payment-terms record from the Zahlungsbedingungen table: two discount tiers of days
 * and rate, net days, a name, a description and an attached multilingual text. The public User
 * constructor and the copy constructor each insert a placeholder row with a new ID and a
 * running-number matchcode in their own transaction, and Save later writes every column. The
 * loading constructors and LadenOderErstellen read a row through Load, and LadenOderErstellen
 * creates and saves a record when the name lookup finds nothing. Editing goes through a
 * DataRowLocker: QueryEditmode takes the lock and reloads, and Delete falls back to hiding the row
 * when a constraint blocks it.
 */
using WindowsControlLibrary.Misc;
using System;
using System.Data;
using FiBuModul;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Text;
using WindowsControlLibrary.SpecialControls;

namespace FiBuModul
{
    public class Zahlungsbedingung : ILockableDatensatz, IDatensatz, IDatabaseRow
    {

        [FenvitoNonSerialisableAttribute]
        public DB_Connection dbConn;

        [FenvitoNonSerialisableAttribute]
        public readonly User User;

        /// <summary>
        /// Row lock for this record, created by CreateDataRowLocker once the ID is known. On
        /// objects built by the private constructor it stays null.
        /// </summary>
        private DataRowLocker rowVersionInfo;

        /// <summary>
        /// True from the inserting constructors until the first Save commits.
        /// </summary>
        private bool isnew;
        /// <summary>
        /// Set only after a delete has been committed; the hide fallback leaves it false.
        /// </summary>
        private bool deleted;
        private bool modified;
        /// <summary>
        /// 0 means visible. Hide stores a value from NextAvailableID on bhidden, and Hidden treats
        /// any nonzero value as hidden.
        /// </summary>
        private int hidden;

        private MehrsprachenText mehrsprachenText;

        public int ZahlungsbedingungenID;
        public string Matchcode;
        public int SkontoTage;
        public decimal SkontoSatz;
        public int SkontoTage2;
        public decimal SkontoSatz2;
        public int NettoTage;
        public string Beschreibung;
        public string Bezeichnung;

        /// <summary>
        /// Running-number source for Matchcode, set only by the inserting constructors. Save calls
        /// its Save only while IsNew is true.
        /// </summary>
        private LaufendeNummer lfdnr;

        public bool Hidden { get { return hidden != 0; } }

        public MehrsprachenText MehrsprachenText
        {
            get
            {
                // Only the first text in the client's language whose Text is empty or null is
                // filled from its RTF; the getter returns right after that conversion, and the
                // same object is returned either way.
                foreach (SprachText st in mehrsprachenText.Texte)
                    if (st.SprachID == User.Mandant.SprachID && (st.Text == "" || st.Text == null))
                    {
                        st.Text = Converter.ConvertRtfToText(st.Rtf);
                        return mehrsprachenText;
                    }
                return mehrsprachenText;
            }
            set { mehrsprachenText = value; }
        }

        public LaufendeNummer LaufendeNummer { get { return lfdnr; } }

        /// <summary>
        /// Creates a new record and inserts its placeholder row in one transaction. The row holds
        /// only ID, matchcode and bHidden = 0 until Save writes the rest.
        /// </summary>
        public Zahlungsbedingung(User user)
        {
            User = user;
            dbConn = user.Datenbankverbindung; 
            try
            {
                dbConn.BeginTransaction();
                modified = true;
                isnew = true;

                // The condition " 1=1 " lets the running number consider every row of the table.
                lfdnr = new LaufendeNummer(dbConn, false, "zahlungsbedingungen", "aMatchcode", " 1=1 ");
                Matchcode = lfdnr.Nummer;

                mehrsprachenText = new MehrsprachenText();

                InsertNew();
                dbConn.Commit();
                // The locker is built after the commit because it needs the ID that InsertNew
                // assigned.
                rowVersionInfo = CreateDataRowLocker();
            }
            catch (Exception ex)
            {
                // Rolling back discards the half-inserted row before the exception is passed on.
                dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Does no database work; the bool only sets this signature apart. LadenOderErstellen uses
        /// it so that a failed Load does not insert anything.
        /// </summary>
        private Zahlungsbedingung(User user, bool priv)
        {
            User = user;
            dbConn = user.Datenbankverbindung;
        }

        /// <summary>
        /// Inserts a fresh row with its own ID and matchcode, then copies terms from the given
        /// record into memory. Those values reach the database only on a later Save.
        /// </summary>
        public Zahlungsbedingung(Zahlungsbedingung aktZahlungsbedingung)
        {
            User = aktZahlungsbedingung.User;
            dbConn = aktZahlungsbedingung.dbConn;
            try
            {
                modified = true;
                isnew = true;
                dbConn.BeginTransaction();

                lfdnr = new LaufendeNummer(dbConn, false, "zahlungsbedingungen", "aMatchcode", " 1=1 ");

                mehrsprachenText = new MehrsprachenText();
                Matchcode = lfdnr.Nummer;
                InsertNew();
                SkontoTage = aktZahlungsbedingung.SkontoTage;
                NettoTage = aktZahlungsbedingung.NettoTage;
                SkontoSatz = aktZahlungsbedingung.SkontoSatz;
                Beschreibung = aktZahlungsbedingung.Beschreibung;
                Bezeichnung = aktZahlungsbedingung.Bezeichnung;
                rowVersionInfo = CreateDataRowLocker();

                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        public Zahlungsbedingung(User user, string matchcode)
        {
            User = user;
            dbConn = user.Datenbankverbindung;
            // SqlText doubles quotes in the matchcode. If no row matches, Load throws
            // ApplicationException and no locker is created.
            Load("amatchcode = '" + SqlText(matchcode) + "'");
            rowVersionInfo = CreateDataRowLocker();
        }

        public Zahlungsbedingung(User user, int ZahlungsbedingungenID)
        {
            User = user;
            dbConn = user.Datenbankverbindung;
            Load("ZBEDID=" + ZahlungsbedingungenID);
            rowVersionInfo = CreateDataRowLocker();
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, e.g. a'b becomes
        /// a''b; null becomes an empty string.
        /// </summary>
        private static string SqlText(string wert)
        {
            if (wert == null)
                return "";
            return wert.Replace("'", "''");
        }

        private void Load(string bedingung)
        {
            int tID;
            // The caller's condition is appended after "where", so it must be a complete SQL
            // predicate.
            using (IDataReaderEx reader = dbConn.getResultReaderEx("select * from Zahlungsbedingungen where " + bedingung))
            {
                // Not finding a row raises ApplicationException; LadenOderErstellen relies on this
                // to decide when to create a record.
                if (!reader.Read())
                    throw new ApplicationException(Sprachtools.Translate("Die Zahlungsbedingung konnte nicht gefunden werden"));

                Matchcode = reader["aMatchcode"].ToString();
                // Values pass through ToString before parsing, so a NULL becomes "" and int.Parse
                // or decimal.Parse throws FormatException. These columns must hold numbers.
                SkontoTage = int.Parse(reader["SkontoTage"].ToString());
                NettoTage = int.Parse(reader["NettoTage"].ToString());
                SkontoSatz = decimal.Parse(reader["fpskonto"].ToString());                
                SkontoTage2 = int.Parse(reader["SkontoTage2"].ToString());
                SkontoSatz2 = decimal.Parse(reader["fpskonto2"].ToString());
                Beschreibung = reader["aBeschreibung"].ToString();

                ZahlungsbedingungenID = reader.GetInt32("ZBedID");
                Bezeichnung = reader.GetString("aBezeichnung");
                hidden = reader.GetInt32("bHidden");

                // TextID is read null-safe, and the text object is built after the reader is
                // disposed.
                tID = reader.GetNullsafeInt("TextID");
            }

            mehrsprachenText = new MehrsprachenText(tID);
        }

        /// <summary>
        /// Looks a record up by exact name. Only if Load reports no row does it create and save a
        /// new one from the string arguments.
        /// </summary>
        public static Zahlungsbedingung LadenOderErstellen(User user, string bezeichnung, string netto, string ssatz1, string stage1, string ssatz2, string stage2)
        {
            Zahlungsbedingung neu = new Zahlungsbedingung(user, true);

            try
            {
                neu.Load("aBezeichnung = '" + SqlText(bezeichnung) + "'");
            }
            catch (ApplicationException)
            {
                char dezSep = '.';
                char dezSepFalsch = ',';
                decimal zahl = decimal.Parse("1.1");
                if (zahl > (decimal)1.09 && zahl < (decimal)1.11)
                {
                    dezSep = ',';
                    dezSepFalsch = '.';
                }

                // This constructor already inserts and commits a placeholder row; the parsed
                // values are written by the Save below.
                neu = new Zahlungsbedingung(user);
                // A string that fails to parse with FormatException leaves its field at the
                // default 0.
                try { neu.SkontoTage = int.Parse(stage1); }
                catch (FormatException) { }
                try { neu.SkontoSatz = decimal.Parse(ssatz1.Replace(dezSepFalsch, dezSep)); }
                catch (FormatException) { }
                try { neu.SkontoTage2 = int.Parse(stage2); }
                catch (FormatException) { }
                try { neu.SkontoSatz2 = decimal.Parse(ssatz2.Replace(dezSepFalsch, dezSep)); }
                catch (FormatException) { }
                try { neu.NettoTage = int.Parse(netto); }
                catch (FormatException) { }
                neu.Bezeichnung = bezeichnung;
                // If bezeichnung is empty, ApplyFormat inside Save replaces it with the generated
                // summary text.
                neu.Save();
            }

            return neu;
        }

        /// <summary>
        /// Same lookup by name for XML input, using User.Current. The values are already typed, so
        /// nothing is parsed.
        /// </summary>
        public static Zahlungsbedingung LadenOderErstellen(ZahlungsbedingungXML xml)
        {
            Zahlungsbedingung neu = new Zahlungsbedingung(User.Current, true);

            try
            {
                neu.Load("aBezeichnung = '" + SqlText(xml.aBezeichnung) + "'");
            }
            catch (ApplicationException)
            {
                neu = new Zahlungsbedingung(User.Current);
                neu.SkontoTage = xml.SkontoTage;
                neu.SkontoSatz = xml.fpSkonto;
                neu.SkontoTage2 = xml.SkontoTage2;
                neu.SkontoSatz2 = xml.fpSkonto2;
                neu.NettoTage = xml.NettoTage;
                neu.Bezeichnung = xml.aBezeichnung;
                neu.Beschreibung = xml.aBeschreibung;
                neu.Save();
            }

            return neu;
        }

        void InsertNew()
        {
            // The new ID comes from NextAvailableID on ZBEDID. Matchcode must already be set,
            // because it goes into the insert.
            ZahlungsbedingungenID = dbConn.NextAvailableID("Zahlungsbedingungen", "ZBEDID");
            dbConn.InsertValues("Zahlungsbedingungen",
                                new Parameter("ZBEDID", ZahlungsbedingungenID),
                                new Parameter("aMatchcode", Matchcode),
                                new Parameter("bHidden", 0));
        }

        /// <summary>
        /// Uses the singular only for exactly 1; 0 gives "0 Tage" and 2 gives "2 Tage".
        /// </summary>
        string AddTage(int tage)
        {
            if (tage == 1)
                return "1 Tag";
            return tage.ToString() + " Tage";
        }

        /// <summary>
        /// Example: NettoTage 30, SkontoTage 10, SkontoSatz 2, SkontoTage2 14, SkontoSatz2 1 give
        /// "30 Tage Netto, 10 Tage 2% Skonto / 14 Tage 1% Skonto".
        /// </summary>
        string Format()
        {
            return AddTage(NettoTage) + " Netto, " + 
                   AddTage(SkontoTage) + " " + SkontoSatz + "% Skonto / " + 
                   AddTage(SkontoTage2) + " " + SkontoSatz2 + "% Skonto";
        }

        public void ApplyFormat()
        {
            // Only the empty string triggers this, so a null Bezeichnung is left as it is.
            if (Bezeichnung == "")
                Bezeichnung = Format();
        }

        /// <summary>
        /// Hides the row instead of deleting it by writing a nonzero-intended bhidden value through
        /// Save, all inside its own transaction.
        /// </summary>
        private void Hide()
        {
            dbConn.BeginTransaction();
            hidden = dbConn.NextAvailableID("Zahlungsbedingungen", "bhidden");
            Save();
            dbConn.Commit();
        }

        /// <summary>
        /// Copies the terms and the name but not ID, Matchcode or Beschreibung, and does not set
        /// modified.
        /// </summary>
        public void WerteÜbernehmen(Zahlungsbedingung zahlungsbedingung)
        {
            SkontoTage = zahlungsbedingung.SkontoTage;
            SkontoSatz = zahlungsbedingung.SkontoSatz;
            SkontoTage2 = zahlungsbedingung.SkontoTage2;
            SkontoSatz2 = zahlungsbedingung.SkontoSatz2;
            NettoTage = zahlungsbedingung.NettoTage;
            Bezeichnung = zahlungsbedingung.Bezeichnung;
        }

        /// <summary>
        /// ID 1 is the standard terms record, which Delete refuses to remove.
        /// </summary>
        public static Zahlungsbedingung GetStandardZBedingung(User user)
        {
            return new Zahlungsbedingung(user, 1);
        }

        public int ID { get { return ZahlungsbedingungenID; } }

        public bool Deleted { get { return deleted; } }

        public bool IsNew { get { return isnew; } }

        public bool Modified { get { return modified; } }

        public void SetModified()
        {
            modified = true;
        }

        /// <summary>
        /// Writes all columns of the row and clears isnew and modified, but only after the commit
        /// succeeds.
        /// </summary>
        public void Save()
        {
            try
            {
                // Runs before the transaction so an empty name is replaced before it is written.
                ApplyFormat();
                dbConn.BeginTransaction();
                // The text is saved first so that mehrsprachenText.ID is current when TextID is
                // written.
                mehrsprachenText.Save();
                dbConn.UpdateValues("Zahlungsbedingungen", "ZBEDID=" + ZahlungsbedingungenID,
                                    new Parameter("aMatchcode", Matchcode),
                                    new Parameter("aBezeichnung", Bezeichnung),
                                    new Parameter("SkontoTage", SkontoTage),
                                    new Parameter("NettoTage", NettoTage),
                                    new Parameter("fpskonto", SkontoSatz),
                                    new Parameter("SkontoTage2", SkontoTage2),
                                    new Parameter("fpskonto2", SkontoSatz2),
                                    new Parameter("TextID", DB_Connection.NullsafeInt(mehrsprachenText.ID)),
                                    new Parameter("aBeschreibung", Beschreibung),
                                    new Parameter("TextID", mehrsprachenText),
                                    new Parameter("bHidden", hidden));
                // Saves the running number only on the first save of a new record.
                if (IsNew)
                    lfdnr.Save();
                dbConn.Commit();
                isnew = false;
                modified = false;
            }
            catch (FenvitoDuplicateEntryException ex)
            {
                dbConn.Rollback();
                // A duplicate entry becomes a translated message, with the original exception kept
                // as the inner exception.
                throw new ApplicationException(Sprachtools.Translate("Die Nummer war schon vorhanden."), ex);
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Runs the delete on User.Current's connection without a transaction of its own and
        /// without any lock check.
        /// </summary>
        public static void Delete(int zbedID)
        {
            User.Current.Datenbankverbindung.nonquery("delete from Zahlungsbedingungen where ZBEDID=" + zbedID);
        }

        /// <summary>
        /// Deletes the row and its text. If a constraint blocks the delete, it hides the row and
        /// releases the lock instead.
        /// </summary>
        public void Delete()
        {
            if (ZahlungsbedingungenID == 1)
                throw new ApplicationException(Sprachtools.Translate("Die Standardzahlungsbedingung darf nicht gelöscht werden."));
            if (Deleted)
                throw new ApplicationException(Sprachtools.Translate("Diese Zahlungsbedingung ist bereits gelöscht."));

            // Takes the row lock and reloads the row. If another user holds the lock, the
            // ApplicationException naming that user stops the delete here.
            QueryEditmode();
            try
            {
                dbConn.BeginTransaction();
                Delete(ZahlungsbedingungenID);
                MehrsprachenText.Delete();
                dbConn.Commit();
                deleted = true;
            }
            catch (FenvitoConstraintException)
            {
                dbConn.Rollback();
                // Hide starts a new transaction after the rollback; deleted stays false on this
                // path.
                Hide();
                LeaveEditmode();
            }
        }

        /// <summary>
        /// For a new record it removes the placeholder row the constructor inserted. Field values
        /// are not restored.
        /// </summary>
        public void Reject()
        {
            if (isnew)
                this.Delete();
            modified = false;
        }

        public bool QueryEditmode()
        {
            try
            {
                // When the lock is granted, the row is reloaded so that edits start from the
                // values currently stored.
                if (rowVersionInfo.QueryEditmode())
                {
                    Load("ZBEDID=" + ID);
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException ex)
            {
                // The other user's full name from the exception goes into the translated message.
                throw new ApplicationException(Sprachtools.Translate("Diese Zahlungsbedingungn kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird.", ex.User.VollName));
            }
        }

        public bool Editiermodus { get { return rowVersionInfo.Editiermodus; } }

        public void LeaveEditmode()
        {
            // rowVersionInfo is null on objects from the private constructor, and this check lets
            // LeaveEditmode run on them.
            if (rowVersionInfo != null)
                rowVersionInfo.LeaveEditmode();
        }

        private DataRowLocker CreateDataRowLocker()
        {
            // Keys the lock by user, table, key column and ID, so ID must already be set by
            // InsertNew or Load.
            return new DataRowLocker(User, "Zahlungsbedingungen", "ZBEDID", ID);
        }

        /// <summary>
        /// Returns the name, so lists and combo boxes show Bezeichnung.
        /// </summary>
        public override string ToString()
        {
            return Bezeichnung;
        }
    }
}
