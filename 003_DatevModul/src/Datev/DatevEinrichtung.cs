/*
 * Holds one configuration record for the Datev interface, read from and written to the
 * dateveinrichtung table through the current user's database connection. The record covers the
 * account-number set, the advisor and client numbers, a date range, period IDs, format flags and a
 * document path. A record loaded by ID is guarded by a row locker: QueryEditmode takes the lock
 * and reloads the row, Save or Reject ends the edit, and LeaveEditmode releases the lock. Dates
 * are kept both as ZephirDate values and as int encodings; Load builds the dates from the ints and
 * Save rebuilds the ints from the dates. A static cache holds the record with ID 1, which
 * KontonummernPrüfen reads to check stored account field lengths.
 */
using System;
using System.Text;
using FiBuModul.Base;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;

namespace Datev
{
    /// <summary>
    /// Diese Klasse repräsentiert die Einrichtung der Datevschnittstelle
    /// (Kontonummern, Berater- und Mandantennummer, Zeitraum und Dokumentenpfad).
    /// </summary>
    public class DatevEinrichtung : DatabaseLibrary.Base.ILockableDatensatz
    {
        /// <summary>
        /// Process-wide cache filled lazily by GetEinrichtung with record 1 and replaced by
        /// whichever instance last saved successfully, so every caller of GetEinrichtung shares one
        /// object.
        /// </summary>
        private static DatevEinrichtung einrichtung;

        private FiBuModul.Base.Kontonummern kontoNr;

        private WindowsControlLibrary.Benutzerverwaltung.User user;

        private DatabaseLibrary.DB_Connection dbConn;

        /// <summary>
        /// Row lock on this record's table row; it stays null for a record made by the
        /// parameterless constructor until QueryEditmode creates it.
        /// </summary>
        private WindowsControlLibrary.DataRowLocker rowVersionInfo;

        private int beraterNr;

        /// <summary>
        /// The three int fields hold the encoded forms of datum, datumBis and datumVon, where 0
        /// means no date; Load decodes them and Save re-encodes them, so the ZephirDate fields
        /// decide what gets stored.
        /// </summary>
        private int datedatum;

        private int datedatumbis;

        private int datedatumvon;

        private DatabaseLibrary.ZephirDate datum;

        private DatabaseLibrary.ZephirDate datumBis;

        private DatabaseLibrary.ZephirDate datumVon;

        private string datevformatkennzeichen;

        private string dfvKennzeichen;

        private string docPfad;

        /// <summary>
        /// Status flags: isNew selects insert or update in Save, and isModified is set by
        /// SetModified and cleared by Save, Reject and Delete.
        /// </summary>
        private bool isDeleted;

        private bool isModified;

        private bool isNew;

        private int id;

        private int mandantenNr;

        /// <summary>
        /// Period IDs are read and written null-safe, so a database NULL maps to and from the int
        /// default used by GetNullsafeInt and NullsafeInt.
        /// </summary>
        private int periodenIDBis;

        private int periodenIDVon;

        private int versionsnummer;

        /// <summary>
        /// Gibt oder setzt den Kontonummern für diese Datevschnittstelle.
        /// </summary>
        public FiBuModul.Base.Kontonummern Kontonummern
        {
            get
            {
                return this.kontoNr;
            }

            set
            {
                this.kontoNr = value;
            }
        }

        public DatabaseLibrary.ZephirDate Datum
        {
            get
            {
                return this.datum;
            }

            set
            {
                this.datum = value;
            }
        }

        public DatabaseLibrary.ZephirDate DatumBis
        {
            get
            {
                return this.datumBis;
            }

            set
            {
                this.datumBis = value;
            }
        }

        public DatabaseLibrary.ZephirDate DatumVon
        {
            get
            {
                return this.datumVon;
            }

            set
            {
                this.datumVon = value;
            }
        }

        /// <summary>
        /// Delegates to the row locker, so it only reports state once a locker exists.
        /// </summary>
        public bool Editiermodus
        {
            get
            {
                return this.rowVersionInfo.Editiermodus;
            }
        }

        public bool IsDeleted
        {
            get
            {
                return this.isDeleted;
            }
        }

        public bool IsNew
        {
            get
            {
                return this.isNew;
            }
        }

        public bool Modified
        {
            get
            {
                return this.isModified;
            }
        }

        public int Beraternummer
        {
            get
            {
                return this.beraterNr;
            }

            set
            {
                this.beraterNr = value;
            }
        }

        /// <summary>
        /// Setting this directly does not reach the database, because Save overwrites it from
        /// DatumBis before writing; the same holds for Datedatumvon.
        /// </summary>
        public int Datedatumbis
        {
            get
            {
                return this.datedatumbis;
            }

            set
            {
                this.datedatumbis = value;
            }
        }

        public int Datedatumvon
        {
            get
            {
                return this.datedatumvon;
            }

            set
            {
                this.datedatumvon = value;
            }
        }

        /// <summary>
        /// Read-only from outside; it comes from the loading constructor or from the generated key
        /// returned by the insert in Save.
        /// </summary>
        public int ID
        {
            get
            {
                return this.id;
            }
        }

        public int Mandantennummer
        {
            get
            {
                return this.mandantenNr;
            }

            set
            {
                this.mandantenNr = value;
            }
        }

        public int PeriodenIDBis
        {
            get
            {
                return this.periodenIDBis;
            }

            set
            {
                this.periodenIDBis = value;
            }
        }

        public int PeriodenIDVon
        {
            get
            {
                return this.periodenIDVon;
            }

            set
            {
                this.periodenIDVon = value;
            }
        }

        public int Versionsnummer
        {
            get
            {
                return this.versionsnummer;
            }

            set
            {
                this.versionsnummer = value;
            }
        }

        public string Datevformatkennzeichen
        {
            get
            {
                return this.datevformatkennzeichen;
            }

            set
            {
                this.datevformatkennzeichen = value;
            }
        }

        public string DFVKennzeichen
        {
            get
            {
                return this.dfvKennzeichen;
            }

            set
            {
                this.dfvKennzeichen = value;
            }
        }

        public string DokumentenPfad
        {
            get
            {
                return this.docPfad;
            }

            set
            {
                this.docPfad = value;
            }
        }

        /// <summary>
        /// A new, unsaved record: marked new and modified so Save inserts it, with no locker
        /// because no row exists yet.
        /// </summary>
        public DatevEinrichtung()
        {
            this.user = User.Current;
            this.dbConn = user.Datenbankverbindung;
            this.isNew = true;
            this.isModified = true;
            return;
        }

        /// <summary>
        /// Builds the locker without taking a lock, then reads the row at once; Load throws if the
        /// ID does not exist.
        /// </summary>
        public DatevEinrichtung(int ID)
        {
            this.user = User.Current;
            this.dbConn = user.Datenbankverbindung;
            this.id = ID;
            this.rowVersionInfo = this.CreateDataRowLocker();
            this.Load();
            return;
        }

        private WindowsControlLibrary.DataRowLocker CreateDataRowLocker()
        {
            return new WindowsControlLibrary.DataRowLocker(this.user, "DatevEinrichtung", "DatevEinrichtungID", this.id);
        }

        /// <summary>
        /// Any database failure, whatever its cause, is reported as the record still being in use;
        /// the row lock is not released here.
        /// </summary>
        public void Delete()
        {
            try
            {
                this.dbConn.DeleteRow("dateveinrichtung", "DatevEinrichtungID=" + this.id.ToString());
                this.isDeleted = true;
                this.isModified = false;
                return;
            }
            catch (Exception)
            {
                throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Diese Dateveinrichtung konnte nicht gelöscht werden da sie noch verwendet wird."));
            }
        }

        public void LeaveEditmode()
        {
            if ((object)this.rowVersionInfo != null)
            {
                this.rowVersionInfo.LeaveEditmode();
            }
            return;
        }

        /// <summary>
        /// Fills every field from one row; Kontonummern falls back to the set stored in the
        /// fibuparameter row with ID 1 when the record's own value gives no match. Each date column
        /// uses 0 for no date and is otherwise split by IntToZephirDateParameter into year, month
        /// and day for a DateTime.
        /// </summary>
        private void Load()
        {
            string query;
            query = "SELECT de.*, pv.PeriodeID AS VonPeriodeID, pb.PeriodeID AS BisPeriodeID FROM dateveinrichtung de LEFT JOIN buchungsperiode pv ON pv.PeriodeID=de.PeriodeIDVon LEFT JOIN buchungsperiode pb ON pb.PeriodeID=de.PeriodeIDBis WHERE DatevEinrichtungID=" + this.id.ToString();
            using (DatabaseLibrary.IDataReaderEx reader = dbConn.getResultReaderEx(query))
            {
                // No matching row means the ID is unknown, so the constructor and QueryEditmode
                // both fail with this message.
                if (!reader.Read())
                {
                    throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die gewünschte Dateveinrichtung konnte nicht gefunden werden."));
                }
                this.kontoNr = FiBuModul.Base.Kontonummern.GetByID(reader.GetInt32("eKontonummern"));
                if (this.kontoNr == null)
                {
                    this.kontoNr = FiBuModul.Base.Kontonummern.GetByID(System.Convert.ToInt32(this.dbConn.getScalar("SELECT eKontonummern FROM fibuparameter WHERE FiBuParameterID=1")));
                }
                this.beraterNr = reader.GetInt32("BeraterNr");
                this.dfvKennzeichen = reader.GetString("aDFVKennzeichen");
                this.datevformatkennzeichen = reader.GetString("datevformatkz");
                this.versionsnummer = reader.GetInt32("versionsnummer");
                this.mandantenNr = reader.GetInt32("MandantenNr");
                this.periodenIDVon = reader.GetNullsafeInt("PeriodeIDVon");
                this.periodenIDBis = reader.GetNullsafeInt("PeriodeIDBis");
                this.datedatumvon = reader.GetInt32("dateDatumVon");
                if (this.datedatumvon == 0)
                {
                    this.datumVon = null;
                }
                else
                {
                    int[] yMD = ZephirDate.IntToZephirDateParameter(this.datedatumvon);
                    this.datumVon = new ZephirDate(new System.DateTime(yMD[0], yMD[1], yMD[2]));
                }
                this.datedatumbis = reader.GetInt32("dateDatumBis");
                if (this.datedatumbis == 0)
                {
                    this.datumBis = null;
                }
                else
                {
                    int[] yMD = ZephirDate.IntToZephirDateParameter(this.datedatumbis);
                    this.datumBis = new ZephirDate(new System.DateTime(yMD[0], yMD[1], yMD[2]));
                }
                // The column named Jahr holds a full encoded date, decoded the same way as the
                // other two.
                this.datedatum = reader.GetInt32("Jahr");
                if (this.datedatum == 0)
                {
                    this.datum = null;
                }
                else
                {
                    int[] yMD = ZephirDate.IntToZephirDateParameter(this.datedatum);
                    this.datum = new ZephirDate(new System.DateTime(yMD[0], yMD[1], yMD[2]));
                }
                this.docPfad = reader.GetString("aDokumentenPfad");
            }
        }

        /// <summary>
        /// Returns true when editing may start; for a stored record this requires the row lock.
        /// </summary>
        public bool QueryEditmode()
        {
            // An unsaved record has no row in the table yet, so there is nothing to lock.
            if (this.isNew)
            {
                return true;
            }
            if ((object)this.rowVersionInfo == null)
            {
                // Created lazily so a record that existed before this call can still be locked.
                this.rowVersionInfo = this.CreateDataRowLocker();
            }
            try
            {
                if (this.rowVersionInfo.QueryEditmode())
                {
                    // Reloading after the lock is taken makes edits start from the row as it is
                    // now, not from values another user may since have changed.
                    this.Load();
                    return true;
                }
                return false;
            }
            catch (WindowsControlLibrary.EditmodeFailedException e)
            {
                // A failed lock is turned into a message that names the user who holds it.
                throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Diese Einrichtung kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird.", e.User.VollName));
            }
        }

        /// <summary>
        /// Only clears the flag and releases the lock; edited field values stay in memory until the
        /// next QueryEditmode reloads them.
        /// </summary>
        public void Reject()
        {
            this.isModified = false;
            this.LeaveEditmode();
            return;
        }

        /// <summary>
        /// Writes all fields in one transaction; on success the record counts as stored and
        /// unmodified and becomes the shared cached instance.
        /// </summary>
        public void Save()
        {
            try
            {
                // Encoding runs first so the int fields match the current dates; a null date is
                // passed to ZephirDateToInt as is.
                this.datedatumvon = DatabaseLibrary.ZephirDate.ZephirDateToInt(this.datumVon);
                this.datedatumbis = DatabaseLibrary.ZephirDate.ZephirDateToInt(this.datumBis);
                this.datedatum = DatabaseLibrary.ZephirDate.ZephirDateToInt(this.datum);
                this.dbConn.BeginTransaction();
                DatabaseLibrary.Parameter[] parameters;
                parameters = new DatabaseLibrary.Parameter[]{new DatabaseLibrary.Parameter("eKontonummern", this.kontoNr),
                            new DatabaseLibrary.Parameter("BeraterNr", this.beraterNr),
                            new DatabaseLibrary.Parameter("aDFVKennzeichen", this.dfvKennzeichen),
                            new DatabaseLibrary.Parameter("MandantenNr", this.mandantenNr),
                            new DatabaseLibrary.Parameter("dateDatumVon", this.datedatumvon),
                            new DatabaseLibrary.Parameter("dateDatumBis", this.datedatumbis),
                            new DatabaseLibrary.Parameter("Jahr", this.datedatum),
                            new DatabaseLibrary.Parameter("aDokumentenPfad", this.docPfad),
                            new DatabaseLibrary.Parameter("PeriodeIDVon", DatabaseLibrary.DB_Connection.NullsafeInt(this.periodenIDVon)),
                            new DatabaseLibrary.Parameter("PeriodeIDBis", DatabaseLibrary.DB_Connection.NullsafeInt(this.periodenIDBis)) };
                if (this.isNew)
                {
                    // The generated key becomes the record's ID, so a second Save updates the row
                    // instead of inserting again.
                    this.id = this.dbConn.InsertValues_ID("DatevEinrichtung", parameters);
                }
                else
                {
                    this.dbConn.UpdateValues("DatevEinrichtung", "DatevEinrichtungID=" + this.id.ToString(), parameters);
                }
                this.dbConn.Commit();
                this.isNew = false;
                this.isModified = false;
                // Replacing the cache lets later GetEinrichtung and KontonummernPrüfen calls see
                // the saved values, even when this record is not ID 1.
                einrichtung = this;
                return;
            }
            catch (Exception ex)
            {
                // Rollback undoes a partial insert or update; the flags stay unchanged, so a retry
                // repeats the same insert or update.
                this.dbConn.Rollback();
                throw new System.ApplicationException(ex.Message);
            }
        }

        public void SetModified()
        {
            this.isModified = true;
            return;
        }

        public static DatevEinrichtung GetEinrichtung()
        {
            return GetEinrichtung(WindowsControlLibrary.Benutzerverwaltung.User.Current);
        }

        /// <summary>
        /// Loads record 1 only on the first call and otherwise returns the cached object, which may
        /// hold stale values if another process changed the row.
        /// </summary>
        private static DatevEinrichtung GetEinrichtung(WindowsControlLibrary.Benutzerverwaltung.User User)
        {
            if (einrichtung == null)
            {
                einrichtung = new DatevEinrichtung(1);
            }
            return einrichtung;
        }

        /// <summary>
        /// Überprüft die aktuell eingegebenen Kontonummern nach dem Wertebereich für die Transfersätze.
        /// </summary>
        public static bool KontonummernPrüfen(DatevSchema Typ)
        {
            // Reads the shared record from the static field, loading it first through
            // GetEinrichtung when no earlier call has filled it.
            GetEinrichtung();
            string maxLaenge;
            if (Typ == DatevSchema.Bewegungsdaten)
            {
                maxLaenge = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select max(konto) from Datevbewegungsdaten where eDatenTyp = " + ((int)Typ).ToString());
                if (maxLaenge != null)
                {
                    // The allowed length is the Kontonummern ID plus one: with ID 4, a value of
                    // length 5 passes and "123456" fails. A null result, as with no matching rows,
                    // skips the check.
                    if (maxLaenge.Length > (einrichtung.kontoNr.ID + 1))
                    {
                        return false;
                    }
                }
                // The counter-account column is checked the same way, and the method fails as soon
                // as either column is too long.
                maxLaenge = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select max(gegenkonto) from Datevbewegungsdaten where eDatenTyp = " + ((int)Typ).ToString());
                if (maxLaenge != null)
                {
                    if (maxLaenge.Length > (einrichtung.kontoNr.ID + 1))
                    {
                        return false;
                    }
                }
            }
            else
            {
                // Non-movement schemas check the kennzeichen column of the master-data table
                // against the same limit.
                maxLaenge = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select max(kennzeichen) from Datevstammdaten where eDatenTyp = " + ((int)Typ).ToString());
                if (maxLaenge != null)
                {
                    if (maxLaenge.Length > (einrichtung.kontoNr.ID + 1))
                    {
                        return false;
                    }
                }
            }
            // Reached only when no checked column exceeded the limit or no values exist for the
            // type.
            return true;
        }
    }
}
