/*
 * Holds one row of the datevbewegungsdaten table in memory: it loads the row by key, writes it
 * back inside a transaction, deletes it, and checks its fields against fixed length limits and
 * required-field rules. A record built with the parameterless constructor starts as new and is
 * inserted on Save. A record built from an ID reads its row at once and gets a DataRowLocker for
 * that row. For such a record, QueryEditmode takes the row lock and reloads, Delete calls
 * QueryEditmode first, and LeaveEditmode (also called by Reject) releases the lock. The static
 * helpers take records as arguments and work through the current user's connection at call time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using Stammdaten;
using DatabaseLibrary.Base;

namespace Datev
{
    /// <summary>
    /// Keeps one field per table column. Each of the three dates is held twice: as a ZephirDate for
    /// callers and as an int for storage, and Save derives the int from the ZephirDate.
    /// </summary>
    public class DatevBewegungsdaten : ILockableDatensatz
    {
        /// <summary>
        /// user and dbConn are captured once, in the constructor, from User.Current. The instance
        /// keeps using that connection even if the current user changes later, unlike the static
        /// helpers, which read User.Current on every call.
        /// </summary>
        private User user;
        private DB_Connection dbConn;
        /// <summary>
        /// Row lock for this record. Only the ID constructor creates it, so it stays null for new
        /// records; that is why LeaveEditmode checks for null.
        /// </summary>
        private DataRowLocker rowVersionInfo;

        private int id;

        /// <summary>
        /// Null means no date. Save maps null to the stored int 0, and Load maps 0 back to null.
        /// </summary>
        private ZephirDate datum;
        private ZephirDate datumLeistung;
        private ZephirDate datumSteuerPeriode;

        private DatevSchema typ;

        private bool ausgelagert;
        private bool festschreibekennzeichen;
        private bool isDeleted;
        private bool isNew;
        /// <summary>
        /// isNew decides whether Save inserts or updates. isModified is set true for new records
        /// and by SetModified, and is cleared by Save, Reject and Delete.
        /// </summary>
        private bool isModified;

        private decimal basisWährungsBetrag;
        private decimal euSteuersatz;
        private decimal kostMenge;
        private decimal skonto;
        private decimal umsatz;
        private decimal währungsKurs;

        private int belegID;
        private int buchungID;
        private int buchungsschlüssel;
        private int buchungVorgangID;
        /// <summary>
        /// Integer forms of the three dates as stored in their columns. Save overwrites them from
        /// the ZephirDate fields, so setting only these int properties does not change what is
        /// saved.
        /// </summary>
        private int datedatum;
        private int dateLeistungsdatum;
        private int dateSteuerPeriodeDatum;
        private int gegenkontoID;
        private int kontoID;
        private int periodenID;
        private int splitbuchung;
        private int stapelkennzeichen;

        private long gegenkonto;
        private long konto;

        private string belegFeld1;
        private string belegFeld2;
        private string buchungstext;
        private string kost1;
        private string kost2;
        /// <summary>
        /// The parameterless constructor replaces this initial value with "" and Load replaces it
        /// with the stored value; otherwise only the Umsatz setter changes it.
        /// </summary>
        private string sollhabenkennzeichen = "S";
        private string umsatzKZ = "+";
        private string ustIDNr;
        private string währungsKZBasiswährung;
        private string währungsKZUmsatz;

        public DatevBewegungsdaten()
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;

            umsatz = 0;
            buchungsschlüssel = 0;
            gegenkonto = 0;
            gegenkontoID = 0;
            belegFeld1 = "";
            belegFeld2 = "";

            // The booking date defaults to the date returned by the database connection, not the
            // local clock. The service and tax-period dates start empty.
            datum = new ZephirDate(dbConn.GetDate());
            datumLeistung = null;
            datumSteuerPeriode = null;

            periodenID = 0;
            konto = 0;
            kontoID = 0;
            kost1 = "";
            kost2 = "";
            kostMenge = 0;
            skonto = 0;
            buchungstext = "";
            ustIDNr = "";
            euSteuersatz = 0;
            währungsKZUmsatz = "";
            basisWährungsBetrag = 0;
            währungsKZBasiswährung = "";
            währungsKurs = 0;
            festschreibekennzeichen = true;
            // Until Umsatz is assigned, the debit/credit marker stays empty and the sign marker
            // keeps its initializer "+".
            sollhabenkennzeichen = "";
            belegID = 0;
            buchungID = 0;
            buchungVorgangID = 0;
            stapelkennzeichen = 0;
            splitbuchung = 0;

            typ = DatevSchema.Bewegungsdaten;

            ausgelagert = false;

            // With both flags true, Save will insert the row, and the record counts as changed
            // until then.
            isNew = true;
            isModified = true;
        }

        /// <summary>
        /// Loads an existing row by key and throws ApplicationException from Load if no row has
        /// that ID. Only this constructor creates the row locker.
        /// </summary>
        public DatevBewegungsdaten(int ID)
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;

            id = ID;

            rowVersionInfo = CreateDataRowLocker();

            Load();
        }

        #region Properties

        public ZephirDate Datum
        {
            get { return datum; }
            set { datum = value; }
        }

        public ZephirDate DatumLeistung
        {
            get { return datumLeistung; }
            set { datumLeistung = value; }
        }

        public ZephirDate DatumSteuerPeriode
        {
            get { return datumSteuerPeriode; }
            set { datumSteuerPeriode = value; }
        }

        public DatevSchema Typ
        {
            get { return typ; }
            set { typ = value; }
        }

        public bool Ausgelagert
        {
            get { return ausgelagert; }
            set { ausgelagert = value; }
        }

        /// <summary>
        /// Requires a record loaded by ID, since only those records have a row locker to ask.
        /// </summary>
        public bool Editiermodus { get { return rowVersionInfo.Editiermodus; } }

        public bool Festschreibekennzeichen
        {
            get { return festschreibekennzeichen; }
            set { festschreibekennzeichen = value; }
        }

        public bool IsDeleted { get { return isDeleted; } }
        public bool IsNew { get { return isNew; } }
        public bool Modified { get { return isModified; } }

        public decimal Basiswährungsbetrag
        {
            get { return basisWährungsBetrag; }
            set { basisWährungsBetrag = value; }
        }

        public decimal EuSteuersatz
        {
            get { return euSteuersatz; }
            set { euSteuersatz = value; }
        }

        public decimal KOSTMenge
        {
            get { return kostMenge; }
            set { kostMenge = value; }
        }

        public decimal Skonto
        {
            get { return skonto; }
            set { skonto = value; }
        }

        /// <summary>
        /// Setting the amount also derives both markers from its sign. Zero or positive gives "S"
        /// and "+", and negative gives "H" and "-", so 120.50 yields S/+ and -120.50 yields H/-.
        /// The amount itself keeps its sign.
        /// </summary>
        public decimal Umsatz
        {
            get { return umsatz; }
            set 
            { 
                umsatz = value;

                if (umsatz >= 0)
                    sollhabenkennzeichen = "S";
                else
                    sollhabenkennzeichen = "H";

                if (umsatz < 0)
                {
                    umsatzKZ = "-";
                }
                else
                    umsatzKZ = "+";     
            
                
            }
        }

        public decimal Währungskurs
        {
            get { return währungsKurs; }
            set { währungsKurs = value; }
        }

        public int BelegID
        {
            get { return belegID; }
            set { belegID = value; }
        }

        public int BuchungID
        {
            get { return buchungID; }
            set { buchungID = value; }
        }

        public int Buchungsschlüssel
        {
            get { return buchungsschlüssel; }
            set { buchungsschlüssel = value; }
        }

        public int BuchungVorgangID
        {
            get { return buchungVorgangID; }
            set { buchungVorgangID = value; }
        }

        public int Datedatum
        {
            get { return datedatum; }
            set { datedatum = value; }
        }

        public int DateLeistungsdatum
        {
            get { return dateLeistungsdatum; }
            set { dateLeistungsdatum = value; }
        }

        public int DateSteuerPeriodeDatum
        {
            get { return dateSteuerPeriodeDatum; }
            set { dateSteuerPeriodeDatum = value; }
        }

        public int GegenkontoID
        {
            get { return gegenkontoID; }
            set { gegenkontoID = value; }
        }

        public int ID { get { return id; } }

        public int KontoID
        {
            get { return kontoID; }
            set { kontoID = value; }
        }

        public int PeriodenID
        {
            get { return periodenID; }
            set { periodenID = value; }
        }

        public int Splitbuchung
        {
            get { return splitbuchung; }
            set { splitbuchung = value; }
        }

        public int Stapelkennzeichen
        {
            get { return stapelkennzeichen; }
            set { stapelkennzeichen = value; }
        }

        public long Gegenkonto
        {
            get { return gegenkonto; }
            set { gegenkonto = value; }
        }

        public long Konto
        {
            get { return konto; }
            set { konto = value; }
        }

        /// <summary>
        /// The value is stored only if every character passes FeldPrüfen; otherwise the field
        /// becomes empty rather than trimmed.
        /// </summary>
        public string Belegfeld1
        {
            get { return belegFeld1; }
            set { belegFeld1 = FeldPrüfen(value); }
        }

        public string Belegfeld2
        {
            get { return belegFeld2; }
            set { belegFeld2 = FeldPrüfen(value); }
        }

        public string Buchungstext
        {
            get { return buchungstext; }
            set { buchungstext = value; }
        }

        public string KOST1
        {
            get { return kost1; }
            set { kost1 = value; }
        }

        public string KOST2
        {
            get { return kost2; }
            set { kost2 = value; }
        }

        /// <summary>
        /// Read-only; it changes only through the Umsatz setter or Load.
        /// </summary>
        public string Sollhabenkennzeichen { get { return sollhabenkennzeichen; } }

        public string Umsatzkennzeichen { get { return umsatzKZ; } }

        public string UStIDNummer
        {
            get { return ustIDNr; }
            set { ustIDNr = value; }
        }

        public string WährungsKZBasiswährung
        {
            get { return währungsKZBasiswährung; }
            set { währungsKZBasiswährung = value; }
        }

        public string WährungsKZUmsatz
        {
            get { return währungsKZUmsatz; }
            set { währungsKZUmsatz = value; }
        }
        #endregion


        /// <summary>
        /// Binds the lock to this record's row by table name, key column and id, so it has to be
        /// called after id is set.
        /// </summary>
        private DataRowLocker CreateDataRowLocker()
        {
            return new DataRowLocker(user, "DatevBewegungsdaten", "DatevBewegungsdatenID", id);
        }

        /// <summary>
        /// Löscht den Datevbewegungsdatensatz.
        /// </summary>
        public void Delete()
        {
            try
            {
                // Takes the row lock and reloads first. A lock held by another user arrives as the
                // ApplicationException thrown by QueryEditmode, which the first catch passes on
                // unchanged.
                QueryEditmode();

                dbConn.DeleteRow("datevbewegungsdaten", "DatevBewegungsdatenID=" + id);

                // The object remains usable but is flagged as deleted. Modified is cleared because
                // there is no longer anything to save.
                isDeleted = true;
                isModified = false;
            }
            catch (ApplicationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // A refused lock keeps its own message; any other failure is reported as
                // "still in use".
                throw new ApplicationException(Sprachtools.Translate("Diese Datevbewegungsdaten können nicht gelöscht werden, da sie noch verwendet werden."), ex);
            }
        }

        /// <summary>
        /// Accepts a value only if every character is an ASCII letter, a digit, or one of $ % &amp;
        /// * + - /. Any other character, such as a space, an umlaut or a dot, makes the method
        /// return "" for the whole string: "RE-1001/7" is kept, while "RE 1001" becomes "". An
        /// empty string passes through unchanged. Str must not be null, since its Length is read.
        /// </summary>
        private string FeldPrüfen(string Str)
        {
            for (int i = 0; i < Str.Length; i++)
            {
                if (!((Str[i] >= 'a' && Str[i] <= 'z') || (Str[i] >= 'A' && Str[i] <= 'Z') || (Str[i] >= '0' && Str[i] <= '9') ||
                     (Str[i] == '$' || Str[i] == '%' || Str[i] == '&' || Str[i] == '*' || Str[i] == '&' || Str[i] == '*' || Str[i] == '+' || Str[i] == '-' || Str[i] == '/')))
                    return "";
            }
            return Str;
        }

        /// <summary>
        /// Releases the row lock if this record has one; does nothing for a record created with the
        /// parameterless constructor.
        /// </summary>
        public void LeaveEditmode()
        {
            if (rowVersionInfo != null)
            {
                rowVersionInfo.LeaveEditmode();
            }
        }

        /// <summary>
        /// Reads the row for id into every field, replacing any unsaved edits, and throws
        /// ApplicationException when no row matches. It leaves isNew and isModified as they are.
        /// </summary>
        private void Load()
        {
            string query = "SELECT * FROM datevbewegungsdaten WHERE DatevBewegungsdatenID=" + id;

            using (IDataReaderEx datevbewegungsdatenReader = dbConn.getResultReaderEx(query))
            {
                if (!datevbewegungsdatenReader.Read())
                    throw new ApplicationException(Sprachtools.Translate("Die gewünschten Datevbewegungsdaten konnten nicht gefunden werden."));

                // The amount and its markers are read straight into the fields, bypassing the
                // Umsatz setter, so the stored S/H and +/- values are kept exactly as stored
                // rather than derived from the amount's sign.
                umsatzKZ = datevbewegungsdatenReader.GetString("aUmsatzKennzeichen");
                umsatz = datevbewegungsdatenReader.GetDecimal("fpUmsatz");
                buchungsschlüssel = datevbewegungsdatenReader.GetInt32("Buchungsschluessel");
                gegenkonto = datevbewegungsdatenReader.GetInt64("Gegenkonto");
                // The ID columns are read null-safe, while the account numbers Gegenkonto and
                // Konto are read as plain numbers.
                gegenkontoID = datevbewegungsdatenReader.GetNullsafeInt("GegenkontoID");
                belegFeld1 = datevbewegungsdatenReader.GetString("aBelegfeld1");
                belegFeld2 = datevbewegungsdatenReader.GetString("aBelegfeld2");
                
                datedatum = datevbewegungsdatenReader.GetInt32("dateDatum");
                // A stored 0 means no date and yields null. Any other value is split by
                // IntToZephirDateParameter into the three parts passed to DateTime in year, month,
                // day order.
                if (datedatum == 0)
                {
                    datum = null;
                }
                else
                {
                    int[] temp = ZephirDate.IntToZephirDateParameter(datedatum);
                    datum = new ZephirDate(new DateTime(temp[0], temp[1], temp[2]));
                }
                
                dateLeistungsdatum = datevbewegungsdatenReader.GetInt32("dateLeistungsDatum");
                if (dateLeistungsdatum == 0)
                {
                    datumLeistung = null;
                }
                else
                {
                    int[] temp = ZephirDate.IntToZephirDateParameter(dateLeistungsdatum);
                    datumLeistung = new ZephirDate(new DateTime(temp[0], temp[1], temp[2]));
                }
                
                dateSteuerPeriodeDatum = datevbewegungsdatenReader.GetInt32("dateSteuerPeriodeDatum");
                if (dateSteuerPeriodeDatum == 0)
                {
                    datumSteuerPeriode = null;
                }
                else
                {
                    int[] temp = ZephirDate.IntToZephirDateParameter(dateSteuerPeriodeDatum);
                    datumSteuerPeriode = new ZephirDate(new DateTime(temp[0], temp[1], temp[2]));
                }
                
                periodenID = datevbewegungsdatenReader.GetNullsafeInt("PeriodeID");
                konto = datevbewegungsdatenReader.GetInt64("Konto");
                kontoID = datevbewegungsdatenReader.GetNullsafeInt("KontoID");
                kost1 = datevbewegungsdatenReader.GetString("KOST1");
                kost2 = datevbewegungsdatenReader.GetString("KOST2");
                kostMenge = datevbewegungsdatenReader.GetDecimal("fpKOSTMenge");
                skonto = datevbewegungsdatenReader.GetDecimal("fpSkonto");
                buchungstext = datevbewegungsdatenReader.GetString("aBuchungstext");
                ustIDNr = datevbewegungsdatenReader.GetString("aUStIdentifikationsNr");
                euSteuersatz = datevbewegungsdatenReader.GetDecimal("fpEUSteuersatz");
                währungsKZUmsatz = datevbewegungsdatenReader.GetString("aWaehrungsKZUmsatz");
                basisWährungsBetrag = datevbewegungsdatenReader.GetDecimal("fpBasiswaehrungsBetrag");
                währungsKZBasiswährung = datevbewegungsdatenReader.GetString("aWaehrungsKZBasiswaehrung");
                währungsKurs = datevbewegungsdatenReader.GetDecimal("fpWaehrungskurs");
                // The schema type is stored as an int and mapped back to a DatevSchema with
                // GetByID.
                typ = DatevSchema.GetByID(datevbewegungsdatenReader.GetInt32("eDatenTyp"));
                ausgelagert = datevbewegungsdatenReader.GetBoolean("bAusgelagert");
                sollhabenkennzeichen = datevbewegungsdatenReader.GetString("sollhabenkennzeichen");

                belegID = datevbewegungsdatenReader.GetInt32("belegID");
                buchungID = datevbewegungsdatenReader.GetInt32("buchungID");
                buchungVorgangID = datevbewegungsdatenReader.GetInt32("BuchungVorgangID");
                stapelkennzeichen = datevbewegungsdatenReader.GetInt32("eStapelKennzeichen");
                splitbuchung = datevbewegungsdatenReader.GetInt32("eSplitbuchung");
                festschreibekennzeichen = datevbewegungsdatenReader.GetBoolean("bFestschreibekennzeichen");

            }
        }

        /// <summary>
        /// Asks the row locker for the edit lock. When the lock is granted, the row is reloaded so
        /// editing starts from the current database state, and the method returns true. When the
        /// locker simply refuses, it returns false without reloading. An EditmodeFailedException
        /// becomes an ApplicationException naming the user reported by the exception.
        /// </summary>
        public bool QueryEditmode()
        {
            try
            {
                if (rowVersionInfo.QueryEditmode())
                {
                    Load();
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException x)
            {
                throw new ApplicationException(Sprachtools.Translate("Diese Datevbewegungsdaten können nicht bearbeitet werden da sie bereits von {0} bearbeitet werden.",
                    x.User.VollName));
            }
        }

        /// <summary>
        /// Clears the changed flag and releases the lock. The fields keep their edited values,
        /// since nothing is reloaded.
        /// </summary>
        public void Reject()
        {
            isModified = false;
            LeaveEditmode();
        }

        /// <summary>
        /// Writes every field to the row in one transaction: new records are inserted and receive
        /// their id, and existing ones are updated by id. Any failure rolls back and is rethrown as
        /// an ApplicationException carrying only the original message. Save does not release the
        /// row lock; LeaveEditmode does that.
        /// </summary>
        public void Save()
        {
            try
            {
                dbConn.BeginTransaction();

                // datum must be set here, since its Date is read; PflichtFelderPrüfen checks for
                // that. The other two dates map null to 0, mirroring Load.
                datedatum = ZephirDate.ZephirDateToInt(datum.Date);

                if (datumLeistung == null)
                {
                    dateLeistungsdatum = 0;
                }
                else
                {
                    dateLeistungsdatum = ZephirDate.ZephirDateToInt(datumLeistung.Date);
                }

                if (datumSteuerPeriode == null)
                {
                    dateSteuerPeriodeDatum = 0;
                }
                else
                {
                    dateSteuerPeriodeDatum = ZephirDate.ZephirDateToInt(datumSteuerPeriode.Date);
                }

                // Parameter names match the column names read in Load, so a column added in one
                // place has to be added in the other. The optional foreign keys go through
                // DbTools.NullSafeID, the counterpart of the GetNullsafeInt reads in Load.
                Parameter[] parameter = 
                {
                    new Parameter("bAusgelagert", ausgelagert),
                    new Parameter("bFestschreibekennzeichen", festschreibekennzeichen),
                    new Parameter("eDatenTyp", typ),
                    new Parameter("aUmsatzKennzeichen", umsatzKZ),
                    new Parameter("fpUmsatz", umsatz),
                    new Parameter("Buchungsschluessel", buchungsschlüssel),
                    new Parameter("Gegenkonto", gegenkonto),
                    new Parameter("GegenkontoID", DbTools.NullSafeID(gegenkontoID)),
                    new Parameter("aBelegfeld1", belegFeld1),
                    new Parameter("aBelegfeld2", belegFeld2),
                    new Parameter("dateDatum", datedatum),
                    new Parameter("dateLeistungsDatum", dateLeistungsdatum),
                    new Parameter("dateSteuerPeriodeDatum", dateSteuerPeriodeDatum),
                    new Parameter("PeriodeID", DbTools.NullSafeID(periodenID)),
                    new Parameter("Konto", konto),
                    new Parameter("KontoID", DbTools.NullSafeID(kontoID)),
                    new Parameter("KOST1", kost1),
                    new Parameter("KOST2", kost2),
                    new Parameter("fpKOSTMenge", kostMenge),
                    new Parameter("fpSkonto", skonto),
                    new Parameter("aBuchungstext", buchungstext),
                    new Parameter("aUStIdentifikationsNr", ustIDNr),
                    new Parameter("fpEUSteuersatz", euSteuersatz),
                    new Parameter("aWaehrungsKZUmsatz", währungsKZUmsatz),
                    new Parameter("fpBasiswaehrungsBetrag", basisWährungsBetrag),
                    new Parameter("aWaehrungsKZBasiswaehrung", währungsKZBasiswährung),
                    new Parameter("fpWaehrungskurs", währungsKurs),
                    new Parameter("sollhabenkennzeichen", sollhabenkennzeichen), 
                    new Parameter("belegID", belegID),
                    new Parameter("buchungID", buchungID), 
                    new Parameter("BuchungVorgangID", buchungVorgangID),
                    new Parameter("eStapelKennzeichen", stapelkennzeichen),
                    new Parameter("eSplitbuchung", splitbuchung)                                         
                };

                // The id returned by the insert replaces the default 0, and later updates and
                // Delete key on that id.
                if (isNew)
                    id = dbConn.InsertValues_ID("DatevBewegungsdaten", parameter);
                else
                {
                    dbConn.UpdateValues("datevbewegungsdaten", "DatevBewegungsdatenID=" + id, parameter);
                }

                dbConn.Commit();

                // The flags are cleared only after Commit succeeds, so a failed save leaves a new
                // record still new, and retrying it inserts again.
                isNew = false;
                isModified = false;
            }
            catch (Exception x)
            {
                dbConn.Rollback();
                throw new ApplicationException(x.Message);
            }
        }

        /// <summary>
        /// Callers have to call this after changing fields, because the property setters do not
        /// mark the record as modified.
        /// </summary>
        public void SetModified()
        {
            isModified = true;
        }

        /// <summary>
        /// Überprüft die Feldlängen des Bewegungsdatensatzes.
        /// </summary>
        public static string FelderLängenPrüfen(DatevBewegungsdaten Bewegung)
        {
            // Collects one message line per field that exceeds its maximum length and returns ""
            // when every field fits. Numbers are measured as text: ToString("F2") fixes two
            // decimals and a comma decimal separator is removed. So 12345678901.25 counts 13
            // characters, just within the 13 allowed for the amount, while 123456789012.00 counts
            // 14 and is reported; a minus sign counts as a character too.
            string meldung = "";

            if (Bewegung.umsatz.ToString("F2").Replace(",", "").Length > 13)
                meldung += "\nDer Betrag ist zu groß (max. 13 - stellig).";

            // Integer fields are measured by their decimal digits, so a Buchungsschlüssel of 100
            // has three digits and is reported, while 99 passes.
            if (Bewegung.buchungsschlüssel.ToString().Length > 2)
                meldung += "\nDer Buchungsschlüssel ist zu lang (max. 2 - stellig).";

            if (Bewegung.konto.ToString().Length > 9)
                meldung += "\nDie Kontonummer ist zu lang (max. 9 - stellig).";

            // Konto and Gegenkonto report the same message text, so the result does not show which
            // of the two is too long.
            if (Bewegung.gegenkonto.ToString().Length > 9)
                meldung += "\nDie Kontonummer ist zu lang (max. 9 - stellig).";

            if (Bewegung.belegFeld1.Length > 12)
                meldung += "\nDie Rechnungsnummer ist zu lang (max. 12 - stellig).";

            if (Bewegung.belegFeld2.Length > 12)
                meldung += "\nDas Belegfeld2 ist zu lang (max. 12 - stellig).";

            if (Bewegung.KOST1.Length > 36)
                meldung += "\nDie Kostenstelle-Nr. ist zu lang (max. 36 - stellig).";

            if (Bewegung.KOST2.Length > 36)
                meldung += "\nDie Kostenträger-Nr. ist zu lang (max. 36 - stellig).";

            if (Bewegung.kostMenge.ToString("F2").Replace(",", "").Length > 17)
                meldung += "\nDer KOST-Mengebetrag ist zu groß (max. 17 - stellig).";

            if (Bewegung.skonto.ToString("F2").Replace(",", "").Length > 11)
                meldung += "\nDer Skontobetrag ist zu groß (max. 11 - stellig).";

            if (Bewegung.buchungstext.Length > 60)
                meldung += "\nDer Buchungstext ist zu lang (max. 60 - stellig).";

            if (Bewegung.euSteuersatz.ToString("F2").Replace(",", "").Length > 5)
                meldung += "\nDer Steuersatzbetrag ist zu groß (max. 5 - stellig).";

            if (Bewegung.ustIDNr.Length > 13)
                meldung += "\nDie USt-Identifikationsnummer ist zu lang (max. 13 - stellig).";

            if (Bewegung.WährungsKZBasiswährung.Length > 3)
                meldung += "\nDie Währungs-KZ Basiswährung ist zu lang (max. 3 - stellig).";

            if (Bewegung.WährungsKZUmsatz.Length > 3)
                meldung += "\nDie Währungs-KZ Umsatz ist zu lang (max. 3 - stellig).";

            // The exchange rate is formatted with six decimals, so 1.5 becomes "1,500000": 7
            // characters of the 11 allowed.
            if (Bewegung.Währungskurs.ToString("F6").Replace(",", "").Length > 11)
                meldung += "\nDer Währungskurs ist zu groß (max. 11 - stellig).";

            if (Bewegung.basisWährungsBetrag.ToString("F2").Replace(",", "").Length > 12)
                meldung += "\nDer Währungskurs ist zu groß (max. 12 - stellig).";

            // The closing question is appended only when something was reported, so callers can
            // still test the result against "" to mean every field fits.
            if (meldung != "")
                meldung += "\n\nEin zu großer Inhalt wird auf Feldlänge gekürzt;\n" +
                    "Numerische Felder werden links abgeschnitten, alphanumerische Felder werden rechts abgesschnitten." +
                    "\n\nWollen Sie trotzdem speichern?";

            return meldung;
        }
        /// <summary>
        /// Überprüft ob für den Bewegungsdatensatz alle Pflichtfelder ausgefüllt sind.
        /// </summary>
        public static bool PflichtFelderPrüfen(DatevBewegungsdaten Bewegung)
        {
            // True only when both account numbers are positive, a booking date is set, the amount
            // is non-zero in either direction and a transaction currency code is present. For
            // example, Umsatz -10 passes, while 0 fails.
            return Bewegung.Konto > 0 && Bewegung.gegenkonto > 0 && Bewegung.datum != null && Bewegung.umsatz != 0 &&
                Bewegung.währungsKZUmsatz != "";
        }

        /// <summary>
        /// Markiert die übergebenen Datevbewegungsdaten-Datensätze auf ausgelagert und kennzeichnet ggf. zugehörige Belege und Buchungen als ausgelagert.
        /// </summary>
        public static void Save_Ausgelagert(List<DatevBewegungsdaten> Bewegungsdaten)
        {
            try
            {
                // All updates for the whole list share one transaction, so on any failure none of
                // them remain, and an empty list commits with no updates. Only the database rows
                // change; the ausgelagert field of each object in the list keeps its old value.
                User.Current.Datenbankverbindung.BeginTransaction();

                foreach (DatevBewegungsdaten Bewegung in Bewegungsdaten)
                {
                    Parameter[] BewegungParameter = {   new Parameter("bAusgelagert", true) };
                    // Each record's row is updated by its ID alone, without taking the row lock
                    // that QueryEditmode would acquire.
                    User.Current.Datenbankverbindung.UpdateValues("datevbewegungsdaten", "DatevBewegungsdatenID=" + Bewegung.ID, BewegungParameter);

                    // A linked purchase receipt is flagged as well, whatever the booking IDs are.
                    if (Bewegung.BelegID != 0)
                    {
                        User.Current.Datenbankverbindung.UpdateValues("Einkaufbeleg", "BelegID =" + Bewegung.BelegID, new Parameter("bDatevAusgelagert", true));
                    }

                    // A booking without a booking process flags only its Buchung row. With both
                    // IDs set, the next block flags the buchungsvorgang rows matching that
                    // BuchungID as well as the Buchung row. A record with only BuchungVorgangID
                    // set flags neither.
                    if (Bewegung.BuchungID != 0 && Bewegung.BuchungVorgangID == 0)
                    {
                        User.Current.Datenbankverbindung.UpdateValues("Buchung", "BuchungID =" + Bewegung.BuchungID, new Parameter("bDatevAusgelagert", true));
                    }

                    if (Bewegung.BuchungVorgangID != 0 && Bewegung.BuchungID != 0)
                    {
                        User.Current.Datenbankverbindung.UpdateValues("buchungsvorgang", "BuchungID =" + Bewegung.BuchungID, new Parameter("bDatevAusgelagert", true));
                        User.Current.Datenbankverbindung.UpdateValues("Buchung", "BuchungID =" + Bewegung.BuchungID, new Parameter("bDatevAusgelagert", true));
                    }
                }
                // The commit comes after the whole loop, so partial progress is never kept.
                User.Current.Datenbankverbindung.Commit();
            }
            catch (Exception x)
            {
                User.Current.Datenbankverbindung.Rollback();
                throw new ApplicationException(x.Message);
            }
        }
    }
}
