/*
 * Represents one row of the kostenstelle table, either a cost center or a cost unit depending on
 * its KstKtrTyp, and keeps its master data in memory beside the turnover totals inherited from
 * KontoBase2. Records are read by ID or by number and type, and InsertNew creates them by drawing
 * the next free number and inserting the row at once. Save writes the row back as one UPDATE
 * inside a transaction. UmsatzBuchen and UmsatzLöschen add or subtract a posting's debit and
 * credit in the buckets chosen by the period's status, pass the same amounts to the
 * KstKontoZuordnung of the affected account, then call Save. The static PeriodenAbschluss and
 * VorlJahresAbschluss shift those buckets for all rows in SQL and then for the account
 * assignments.
 */
using System;
using System.Collections.Generic;
using System.Text;


using DatabaseLibrary;
using DatabaseLibrary.Base;

using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Sachkonto;

using Stammdaten;

namespace FiBuModul.Kostenstelle
{
    /// <summary>
    /// Beinhaltet die Daten einer bestimmten Kostenstelle
    ///  und bietet Zugriff auf die assoziierte Datensätze der FIBU (Sachkonten, Buchungsperioden, ...)
    /// </summary>
    /// 
    public class Kostenstelle : KontoBase2, IDatensatz, IDatabaseRow
    {

        /// <summary>
        /// Connection used by every instance query; taken from the user, except in the copy
        /// constructor, which reuses the source object's connection.
        /// </summary>
        DB_Connection dbConn;
        private User user;
        /// <summary>
        /// Set only by InsertNew; Save calls its Save after the UPDATE has been committed.
        /// </summary>
        private FreieLaufendeNummer kstnummer;

        /// <summary>
        /// Numbers are unique per type, so every lookup by number also filters on eTyp.
        /// </summary>
        private KstKtrTyp typ;

        /// <summary>
        /// Cache keyed by KostenstelleID; null means caching is switched off. It is static, so one
        /// dictionary serves all users in the process.
        /// </summary>
        private static Dictionary<int, Kostenstelle> ht_cacheKostenstelle;

        #region static
        /// <summary>
        /// Returns 0 when the query text comes back null. Example: rows of this type numbered 3, 7
        /// and 12 give 12.
        /// </summary>
        public static int LetzteNummer(KstKtrTyp Typ)
        {
            string s = User.Current.Datenbankverbindung.gettext(
                "SELECT MAX(Nummer) FROM kostenstelle WHERE eTyp=" + Typ.ID.ToString());
            if (s == null) return 0;
            return int.Parse(s);
        }

        /// <summary>
        /// Same as LetzteNummer but with MIN, so rows 3, 7 and 12 give 3; null also yields 0.
        /// </summary>
        public static int ErsteNummer(KstKtrTyp Typ)
        {
            string s = User.Current.Datenbankverbindung.gettext(
                "SELECT MIN(Nummer) FROM kostenstelle WHERE eTyp=" + Typ.ID.ToString());
            if (s == null) return 0;
            return int.Parse(s);
        }

        /// <summary>
        /// With caching off, every call loads a fresh object. With caching on, the first call for
        /// an ID loads and stores it, and later calls return that same instance, so the User passed
        /// then is not used and changes made by one caller are seen by all. An ID whose load throws
        /// is never cached.
        /// </summary>
        public static Kostenstelle GetKostenstelle(User User,int KostenstelleID)
        {
            if (ht_cacheKostenstelle == null)
            {
                return new Kostenstelle(User, KostenstelleID);
            }

            if (ht_cacheKostenstelle.ContainsKey(KostenstelleID))
            {
                return ht_cacheKostenstelle[KostenstelleID];
            }
            else
            {
                Kostenstelle Nr = new Kostenstelle(User, KostenstelleID);
                ht_cacheKostenstelle.Add(KostenstelleID,Nr);
                return Nr;
            }
        }

        /// <summary>
        /// When no row has this number and type, it falls back to loading ID -1, for which the ID
        /// constructor throws unless such a row exists.
        /// </summary>
        public static Kostenstelle KostenstelleLaden(User User, int Nummer, KstKtrTyp Typ)
        {
            string s = User.Datenbankverbindung.gettext(
                "SELECT KostenstelleID FROM kostenstelle WHERE Nummer=" + Nummer.ToString() + " and eTyp=" + Typ.ID.ToString());
            if (s == null) return new Kostenstelle(User, -1);
            return new Kostenstelle(User, int.Parse(s));
        }

        /// <summary>
        /// The name lookup ignores eTyp and takes the first match. Any exception during it is
        /// swallowed, and control falls through to creating a new cost center named Name.
        /// </summary>
        public static int LadenOderErstellen(User User,string Name)
        {
            // Built with the private constructor only to reach the user's connection; it neither
            // reads nor inserts a row.
            Kostenstelle k = new Kostenstelle(User,Name);
            try
            {

                using (IDataReaderEx rSub = k.dbConn.getResultReaderEx(
                    "SELECT KostenstelleID FROM kostenstelle WHERE aName=" + DbTools.ValueToDBValue(Name) + " LIMIT 1"))
                {
                    if (rSub.Read())
                    {
                        // Stored on the helper object so that k.ID returns the found key.
                        k.kostenstelleID = rSub.GetInt32(0);
                        return k.ID;
                    }
                }
            }
            catch
            {
            }
            // This constructor already inserts a row with an empty name and a fresh number. Save
            // then writes the name into that row and confirms the number.
            k = new Kostenstelle(User, KstKtrTyp.Kostenstelle);
            k.Bezeichnung = Name;
            k.Save();
            return k.ID;
        }

        #endregion static


        /// <summary>
        /// Loaded lazily through FibuParam.
        /// </summary>
        private FiBuParameter fibuParam;
        /// <summary>
        /// Empty defaults, so InsertNew writes empty text rather than null for a new record.
        /// </summary>
        private string beschreibung = "";
        private string bezeichnung = "";

        /// <summary>
        /// Copies master data and plan values, then InsertNew writes them as a new row with its own
        /// number and ID. Number, ID and the surcharge rate are not copied.
        /// </summary>
        public Kostenstelle(Kostenstelle AktKostenstelle)
        {
            dbConn = AktKostenstelle.dbConn;
            Bezeichnung = AktKostenstelle.Bezeichnung;
            Beschreibung = AktKostenstelle.Beschreibung;

            PlanVorjahr = AktKostenstelle.PlanVorjahr;
            PlanAktJahr = AktKostenstelle.PlanAktJahr;
            PlanGesamt = AktKostenstelle.PlanGesamt;

            kostenBereichID = AktKostenstelle.KostenbereichID;

            aktiv = AktKostenstelle.Aktiv;
            typ = AktKostenstelle.typ;
            InsertNew();
        }

        /// <summary>
        /// Lädt eine Kostenstelle mit einer bestimmten Nummer aus der DB
        /// </summary>
        /// <param name="Nummer">Kostenstelle</param>
        /// <exception cref="ApplicationException">Fehler beim Laden der Kostenstelle aufgetreten</exception>
        public Kostenstelle(int Nummer, KstKtrTyp Typ = null)
        {
            // Uses the session's current user instead of one passed in.
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            nummer = Nummer;
            try
            {
                // A null Typ means Kostenstelle. When no row matches, only nummer is set and
                // kostenstelleexistiert stays false; callers test that flag. Any exception is
                // replaced by a translated ApplicationException.
                using (IDataReaderEx rKst = dbConn.getResultReaderEx(
                    "SELECT * FROM kostenstelle WHERE Nummer=" + nummer.ToString() + " AND eTyp=" + (Typ ?? KstKtrTyp.Kostenstelle).ID.ToString()))
                {

                    if (rKst.Read())
                    {
                        // The base class reads its own columns, such as turnovers and plans, from
                        // the same reader row.
                        base.Load(rKst);

                        this.kostenstelleID = rKst.GetInt32("KostenstelleID");
                        this.nummer = rKst.GetInt32("Nummer");
                        this.bezeichnung = rKst.GetString("aName");
                        this.beschreibung = rKst.GetString("aBeschreibung");
                        this.aktiv = rKst.GetBoolean("bAktiv");
                        this.kostenBereichID = rKst.GetNullsafeInt("KostenbereichID");
                        this.version = rKst.GetInt32("VersionHash");
                        this.typ = KstKtrTyp.GetByID(rKst.GetInt32("eTyp"));

                        // The stored rate goes into Base and the pending change is reset to 0; see
                        // LohnkostenZuschlagsSatz.
                        this.lohnkostenZuschlagsSatzBase = rKst.GetDecimal("fpLohnkostenZuschlagsSatz");
                        this.lohnkostenZuschlagsSatzDiff = 0;

                        kostenstelleexistiert = true;
                    }
                }
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Kostenstelle aufgetreten"));
            }
        }

        /// <summary>
        /// Erzeugt ein Objekt mit Datenbankverbindung, ohne einen Datensatz in der DB anzulegen
        /// </summary>
        /// <param name="User"></param>
        /// <param name="Name"></param>
        private Kostenstelle(User User, string Name)
        {
            // ID stays 0 until the caller assigns it.
            user = User;
            dbConn = user.Datenbankverbindung;

        }

        /// <summary>
        /// Legt einen neuen Datensatz an
        /// </summary>
        public Kostenstelle(User User, KstKtrTyp Typ)
        {
            user = User;
            dbConn = user.Datenbankverbindung;
            typ = Typ;
            aktiv = true;
            kostenBereichID = 0;
            InsertNew();            
        }

        /// <summary>
        /// Loads by primary key. The not-found exception is raised inside the try, so the caller
        /// receives the generic load error instead.
        /// </summary>
        public Kostenstelle(User User, int ID)
        {
            user = User;
            dbConn = user.Datenbankverbindung;
            kostenstelleID = ID;

            try
            {
                using (IDataReaderEx rKst = dbConn.getResultReaderEx(
                    "SELECT * FROM kostenstelle WHERE KostenstelleID=" + ID.ToString()))
                {

                    if (!rKst.Read())
                    {
                        throw new ApplicationException(Sprachtools.Translate(
                            "{0} wurde nicht gefunden", typ));
                    }
                    base.Load(rKst);
                    nummer = rKst.GetInt32("Nummer");
                    bezeichnung = rKst.GetString("aName");
                    beschreibung = rKst.GetString("aBeschreibung");
                    aktiv = rKst.GetBoolean("bAktiv");
                    kostenBereichID = rKst.GetNullsafeInt("KostenbereichID");
                    version = rKst.GetInt32("VersionHash");
                    typ = KstKtrTyp.GetByID(rKst.GetInt32("eTyp"));

                    this.lohnkostenZuschlagsSatzBase = rKst.GetDecimal("fpLohnkostenZuschlagsSatz");
                    this.lohnkostenZuschlagsSatzDiff = 0;
                }
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden aufgetreten"));
            }
        }

        #region Properties
        /// <summary>
        /// Read-only; fixed by the constructor or the loaded eTyp column.
        /// </summary>
        public KstKtrTyp Typ
        {
            get { return typ; }
        }

        /// <summary>
        /// Fetched once per instance and then reused; UmsatzBuchen reads the start of the fiscal
        /// year from it.
        /// </summary>
        public FiBuParameter FibuParam
        {
            get
            {
                if (fibuParam == null)
                {
                    fibuParam = FiBuParameter.GetFibuParameter();
                }
                return fibuParam;
            }
        }

        /// <summary>
        /// Gibt true zurück, wenn der Datensatz aktiv ist
        /// </summary>
        public bool Aktiv
        {
            get { return aktiv; }
            set { aktiv = value; }
        }

        /// <summary>
        /// Enabling twice keeps the existing entries. Disabling clears and drops the dictionary, so
        /// the next enable starts empty.
        /// </summary>
        public static bool CacheDataFromDB_Kostenstelle
        {
            get
            {
                return ht_cacheKostenstelle != null;
            }
            set
            {
                if (value)
                {
                    if (ht_cacheKostenstelle == null)
                    {
                        ht_cacheKostenstelle = new Dictionary<int,Kostenstelle>();
                    }
                }
                else
                {
                    if (ht_cacheKostenstelle != null)
                    {
                        ht_cacheKostenstelle.Clear();
                        ht_cacheKostenstelle = null;
                    }
                }
            }
        }

        public bool IsNew
        {
            get { return isnew; }
            set { isnew = value; }
        }

        public bool Modified
        {
            get { return modified; }
            set { modified = value; }
        }

        /// <summary>
        /// The getter returns stored plus pending; the setter stores only the difference. Example:
        /// stored 12.5, set 15 gives Diff 2.5 and the getter returns 15. Setting the value back to
        /// 12.5 makes Diff 0, and Save then leaves the column untouched.
        /// </summary>
        public decimal LohnkostenZuschlagsSatz
        {
            get
            {
                return this.lohnkostenZuschlagsSatzBase + this.lohnkostenZuschlagsSatzDiff ;
            }
            set
            {
                this.lohnkostenZuschlagsSatzDiff = value - this.lohnkostenZuschlagsSatzBase;
            }
        }

        #region Membervariablen
        private bool aktiv;
        private bool isnew;
        /// <summary>
        /// True only after the number constructor has found a row; other constructors leave it
        /// false.
        /// </summary>
        public bool kostenstelleexistiert = false;
        private bool modified;

        private int kostenBereichID;

        private int kostenstelleID;
        private int nummer;
        private int version;

        private decimal lohnkostenZuschlagsSatzBase;
        private decimal lohnkostenZuschlagsSatzDiff;
        #endregion Membervariablen

        /// <summary>
        /// 0 for objects from the private constructor until an ID is assigned.
        /// </summary>
        public int ID
        {
            get { return kostenstelleID; }
        }

        public int KostenbereichID
        {
            get { return kostenBereichID; }
            set { kostenBereichID = value; }
        }

        /// <summary>
        /// Changed only in memory. Save writes it, and a ZephirDuplicateEntryException from that
        /// UPDATE becomes a translated number error.
        /// </summary>
        public int Nummer
        {
            get { return nummer; }
            set { nummer = value; }
        }

        public int Version
        {
            get { return version; }
        }

        public string Beschreibung
        {
            get { return beschreibung; }
            set { beschreibung = value; }
        }

        public string Bezeichnung
        {
            get { return bezeichnung; }
            set { bezeichnung = value; }
        }
        #endregion Properties

        #region Methoden
        /// <summary>
        /// A ZephirConstraintException, when the row is still referenced, becomes an
        /// ApplicationException whose message depends on the type. The original exception is kept
        /// as the inner exception.
        /// </summary>
        public void Delete()
        {
            try
            {
                dbConn.nonquery(
                "DELETE FROM kostenstelle WHERE KostenstelleID=" + ID.ToString());
            }
            catch (ZephirConstraintException ex) 
            {
                if (Typ == KstKtrTyp.Kostenstelle)
                {
                    throw new ApplicationException(Sprachtools.Translate("Die Kostenstelle kann nicht gelöscht werden, da sie bereits verwendet wird."), ex);
                }
                else
                {
                    throw new ApplicationException(Sprachtools.Translate("Der Kostenträger kann nicht gelöscht werden, da er bereits verwendet wird."), ex);
                }
            }
        }

        /// <summary>
        /// Requires typ to be set, which both callers do first. The number comes from a
        /// FreieLaufendeNummer restricted to this type's eTyp. The row is inserted with the current
        /// field values and the generated key is kept as ID. The object is marked new and modified,
        /// so Reject deletes the row again.
        /// </summary>
        public void InsertNew()
        {
            kstnummer = new FreieLaufendeNummer(typ.GenericName, "kostenstelle", "Nummer", "eTyp=" + typ.ID.ToString());
            nummer = (int)kstnummer.Nummer;
            kostenstelleID = dbConn.InsertValues_ID(
                "kostenstelle",
                new Parameter("aName", this.bezeichnung),
                new Parameter("aBeschreibung", this.beschreibung),
                new Parameter("eTyp", typ),
                new Parameter("bAktiv", this.aktiv),
                new Parameter("Nummer", this.nummer),
                new Parameter("KostenbereichID", DB_Connection.NullsafeInt(this.kostenBereichID))
                );
            modified = true;
            isnew = true;

        }

        /// <summary>
        /// Counts this record itself as well, so its own number reports true.
        /// </summary>
        public bool NummerExist(int NR)
        {
            return dbConn.gettext("SELECT KostenstelleID FROM kostenstelle WHERE Nummer=" + NR.ToString() + " AND eTyp =" + Typ.ID.ToString())
               != null;
        }

        /// <summary>
        /// A record inserted by this object is deleted. A loaded record only loses its modified
        /// flag, and its in-memory changes stay.
        /// </summary>
        public void Reject()
        {
            if (isnew)
            {
                Delete();
            }
            Modified = false;
        }

        /// <summary>
        /// Builds one UPDATE from the own fields, has base.PreSave append its columns to the same
        /// builder, and runs it in a transaction. A duplicate entry rolls back and reports a
        /// translated number error. Other exceptions roll back and are thrown again.
        /// </summary>
        public void Save()                       
        {
            try
            {
                dbConn.BeginTransaction();

                StringBuilder q = new StringBuilder("UPDATE kostenstelle SET");
                // Each column ends with a comma; the last one is trimmed before WHERE.
                string fmt = "\r\n {0}={1},";

                q.AppendFormat(fmt, "Nummer", this.nummer);
                q.AppendFormat(fmt, "aName", DbTools.ValueToDBValue(this.bezeichnung));
                q.AppendFormat(fmt, "aBeschreibung", DbTools.ValueToDBValue(this.beschreibung));
                q.AppendFormat(fmt, "bAktiv", DbTools.ValueToDBValue(this.aktiv));
                q.AppendFormat(fmt, "KostenbereichID", DbTools.ValueToDBValue(DB_Connection.NullsafeInt(this.kostenBereichID)));

                // Base columns go into the same statement, between the own fields and VersionHash.
                base.PreSave(ref q);
                // Writes the rate only if it changed since the last load or save.
                if (this.lohnkostenZuschlagsSatzDiff != 0)
                {
                    q.AppendFormat(fmt, "fpLohnkostenZuschlagsSatz", DbTools.ValueToDBValue(this.LohnkostenZuschlagsSatz));
                }

                // Writes a constant 1, whereas the closing methods increment the column.
                q.AppendFormat(fmt, "VersionHash", "1");

                // Removes the comma left after "VersionHash=1".
                q.Length--;

                dbConn.nonquery(
                    q.Append("\r\n WHERE KostenstelleID=" + kostenstelleID.ToString()).ToString()
                    );

                dbConn.Commit();

                // Runs only after a successful commit.
                base.PostSave();
                
                // Folds the saved change into the stored rate, so the next Save does not write it
                // again. Example: Base 12.5 and Diff 2.5 become Base 15 and Diff 0.
                this.lohnkostenZuschlagsSatzBase += this.lohnkostenZuschlagsSatzDiff;
                this.lohnkostenZuschlagsSatzDiff = 0;

                // Set only on objects that called InsertNew. The free number is confirmed after
                // the row is committed.
                if (kstnummer != null)
                {
                    kstnummer.Save();
                }
            }
            catch (ZephirDuplicateEntryException)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten"));
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        public void SetModified()
        {
            modified = true;
        }

        /// <summary>
        /// Shows the record number, e.g. "12".
        /// </summary>
        public override string ToString()
        {
            return nummer.ToString();
        }


        /// <summary>
        /// A locked period ends here, because MeldungUmsätzeAusgeben always throws.
        /// </summary>
        public void UmsatzBuchen(SachKonto Konto, decimal UmsatzSoll, decimal UmsatzHaben, BuchungPeriode BuchPeriode)
        {
            if (BuchPeriode.Gesperrt)
            {
                MeldungUmsätzeAusgeben(Sprachtools.Translate(
                    "Die Buchungsperiode ({0}.{1}) ist bereits abgeschlossen.)", BuchPeriode.Monat, BuchPeriode.Jahr));
            }
            // Applies only when automatic balance carry-over is unavailable, the period has status
            // Kein, and the account carries its balance forward or is a collective account.
            if (!FiBuParameter.BuchenmitSaldenAutomatikmöglich &&
                (BuchPeriode.PeriodeStatus == BPStatus.Kein))
            {
                if ((Konto.Saldoübernahme) || (Konto.Funktion.ID == KontoFunktion.Sammelkonto.ID))
                {
                    // With the fiscal year starting in year Y, a period of Y-1 passes. A period of
                    // Y passes only with a preliminary year closing. Any other year throws.
                    if ((FibuParam.DateBeginnJahr.Year - 1) != BuchPeriode.Jahr)
                    {
                        if ((FibuParam.DateBeginnJahr.Year != BuchPeriode.Jahr) || (BuchPeriode.Jahresabschluss != Jahresabschluss.Vorläufig))
                        {
                            throw new ApplicationException(Sprachtools.Translate(
                                    "Das nachträgliche Buchen auf Sachkonten, welche einen Saldovortrag auslösen, ist nicht möglich."));
                        }
                    }
                }
            }

            try
            {
                if (BuchPeriode.Gesperrt) return;
                // The status picks the period bucket, and the three in-year statuses also add to
                // the year totals. LtzMonVorjahr feeds the prior year's last month and prior-year
                // totals.
                if (BuchPeriode.PeriodeStatus == BPStatus.Aktuell)
                {
                    UmsatzHabenAktPeriode = UmsatzHabenAktPeriode + UmsatzHaben;
                    UmsatzSollAktPeriode = UmsatzSollAktPeriode + UmsatzSoll;
                    UmsatzHabenJahr = UmsatzHabenJahr + UmsatzHaben;
                    UmsatzSollJahr = UmsatzSollJahr + UmsatzSoll;
                }
                else
                    if (BuchPeriode.PeriodeStatus == BPStatus.Folgeperiode)
                    {
                        UmsatzHabenFolgePeriode = UmsatzHabenFolgePeriode + UmsatzHaben;
                        UmsatzSollFolgePeriode = UmsatzSollFolgePeriode + UmsatzSoll;
                        UmsatzHabenJahr = UmsatzHabenJahr + UmsatzHaben;
                        UmsatzSollJahr = UmsatzSollJahr + UmsatzSoll;
                    }
                    else
                        if (BuchPeriode.PeriodeStatus == BPStatus.Vorperiode)
                        {
                            UmsatzHabenVorPeriode = UmsatzHabenVorPeriode + UmsatzHaben;
                            UmsatzSollVorPeriode = UmsatzSollVorPeriode + UmsatzSoll;
                            UmsatzHabenJahr = UmsatzHabenJahr + UmsatzHaben;
                            UmsatzSollJahr = UmsatzSollJahr + UmsatzSoll;
                        }
                        else
                            if (BuchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr)
                            {
                                UmsatzHabenLMVorJahr = UmsatzHabenLMVorJahr + UmsatzHaben;
                                UmsatzSollLMVorJahr = UmsatzSollLMVorJahr + UmsatzSoll;
                                UmsatzHabenVorJahr = UmsatzHabenVorJahr + UmsatzHaben;
                                UmsatzSollVorJahr = UmsatzSollVorJahr + UmsatzSoll;
                            }
                            else
                                if (BuchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                                //  Handelt es sich um eine Periode nach dem Ltn des VJ, welche aber vor dem endgültigen Jahresabschluss liegt
                                {
                                    UmsatzHabenVorJahr += UmsatzHaben;
                                    UmsatzSollVorJahr += UmsatzSoll;
                                    if (BuchPeriode.Monat == 12)
                                    {
                                        UmsatzHabenLMVorJahr += UmsatzHaben;
                                        UmsatzSollLMVorJahr += UmsatzSoll;
                                    }
                                }
                                else if (BuchPeriode.Geschäftsjahr.JahrTyp.ID == JahrTyp.Vorjahr.ID)
                                {
                                    UmsatzHabenVorJahr += UmsatzHaben;
                                    UmsatzSollVorJahr += UmsatzSoll;
                                    if (BuchPeriode.Monat == 12)
                                    {
                                        UmsatzHabenLMVorJahr += UmsatzHaben;
                                        UmsatzSollLMVorJahr += UmsatzSoll;
                                    }
                                }
                                else if (BuchPeriode.Geschäftsjahr.JahrTyp.ID == JahrTyp.Aktuell.ID)
                                {
                                    UmsatzHabenJahr += UmsatzHaben;
                                    UmsatzSollJahr += UmsatzSoll;
                                }
                // The overall totals change for every period that reaches this point, whatever
                // bucket was chosen.
                UmsatzHabenGesamt += UmsatzHaben;
                UmsatzSollGesamt += UmsatzSoll;
                // The per-account assignment gets the same amounts, so both levels stay in step.
                // Save then writes this record's totals.
                KstKontoZuordnung kstkto = new KstKontoZuordnung(user, this, Konto);
                kstkto.UmsatzBuchen(UmsatzSoll, UmsatzHaben, BuchPeriode);
                //
                //  Jetzt belasten wir noch die Datensätze der Kostenstellen
                //
                Save();
            }
            catch (ApplicationException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Mirrors UmsatzBuchen with subtraction and the same guards. Here, though, the account
        /// assignment is reduced before the own buckets.
        /// </summary>
        public void UmsatzLöschen(SachKonto Konto, decimal UmsatzSoll, decimal UmsatzHaben, BuchungPeriode BuchPeriode)
        {
            if (BuchPeriode.Gesperrt)
            {
                MeldungUmsätzeAusgeben(Sprachtools.Translate(
                    "Die Buchungsperiode ({0}.{1}) ist bereits abgeschlossen.)", BuchPeriode.Monat, BuchPeriode.Jahr));
            }
            if (!FiBuParameter.BuchenmitSaldenAutomatikmöglich &&
                (BuchPeriode.PeriodeStatus == BPStatus.Kein))
            {
                if ((Konto.Saldoübernahme) || (Konto.Funktion.ID == KontoFunktion.Sammelkonto.ID))
                {
                    if ((FibuParam.DateBeginnJahr.Year - 1) != BuchPeriode.Jahr)
                    {
                        if ((FibuParam.DateBeginnJahr.Year != BuchPeriode.Jahr) || (BuchPeriode.Jahresabschluss != Jahresabschluss.Vorläufig))
                        {
                            throw new ApplicationException(Sprachtools.Translate(
                                    "Das nachträgliche Löschen von Buchungen von Sachkonten, welche einen Saldovortrag auslösen, ist nicht möglich."));
                        }
                    }
                }
            }
            // Runs before this record's buckets change, so a failure here leaves them untouched.
            KstKontoZuordnung kstkto = new KstKontoZuordnung(user, this, Konto);
            kstkto.UmsatzLöschen(UmsatzSoll, UmsatzHaben, BuchPeriode);
            if (!BuchPeriode.Gesperrt)
            {
                // Same bucket choice as in UmsatzBuchen, with each amount subtracted.
                if (BuchPeriode.PeriodeStatus == BPStatus.Aktuell)
                {
                    UmsatzHabenAktPeriode = UmsatzHabenAktPeriode - UmsatzHaben;
                    UmsatzSollAktPeriode = UmsatzSollAktPeriode - UmsatzSoll;
                    UmsatzHabenJahr = UmsatzHabenJahr - UmsatzHaben;
                    UmsatzSollJahr = UmsatzSollJahr - UmsatzSoll;
                }
                else
                if (BuchPeriode.PeriodeStatus == BPStatus.Folgeperiode)
                {
                    UmsatzHabenFolgePeriode = UmsatzHabenFolgePeriode - UmsatzHaben;
                    UmsatzSollFolgePeriode = UmsatzSollFolgePeriode - UmsatzSoll;
                    UmsatzHabenJahr = UmsatzHabenJahr - UmsatzHaben;
                    UmsatzSollJahr = UmsatzSollJahr - UmsatzSoll;
                }
                else
                if (BuchPeriode.PeriodeStatus == BPStatus.Vorperiode)
                {
                    UmsatzHabenVorPeriode = UmsatzHabenVorPeriode - UmsatzHaben;
                    UmsatzSollVorPeriode = UmsatzSollVorPeriode - UmsatzSoll;
                    UmsatzHabenJahr = UmsatzHabenJahr - UmsatzHaben;
                    UmsatzSollJahr = UmsatzSollJahr - UmsatzSoll;
                }
                else
                if (BuchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr)
                {
                    UmsatzHabenLMVorJahr = UmsatzHabenLMVorJahr - UmsatzHaben;
                    UmsatzSollLMVorJahr = UmsatzSollLMVorJahr - UmsatzSoll;
                    UmsatzHabenVorJahr = UmsatzHabenVorJahr - UmsatzHaben;
                    UmsatzSollVorJahr = UmsatzSollVorJahr - UmsatzSoll;
                }
                else
                if (BuchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                //  Handelt es sich um eine Periode nach dem Ltn des VJ, welche aber vor dem endgültigen Jahresabschluss liegt
                {
                    UmsatzHabenVorJahr -= UmsatzHaben;
                    UmsatzSollVorJahr -= UmsatzSoll;
                    if (BuchPeriode.Monat == 12)
                    {
                        UmsatzHabenLMVorJahr -= UmsatzHaben;
                        UmsatzSollLMVorJahr -= UmsatzSoll;
                    }
                }
                else if (BuchPeriode.Geschäftsjahr.JahrTyp.ID == JahrTyp.Vorjahr.ID)
                {
                    UmsatzHabenVorJahr -= UmsatzHaben;
                    UmsatzSollVorJahr -= UmsatzSoll;
                    if (BuchPeriode.Monat == 12)
                    {
                        UmsatzHabenLMVorJahr -= UmsatzHaben;
                        UmsatzSollLMVorJahr -= UmsatzSoll;
                    }
                }
                else if (BuchPeriode.Geschäftsjahr.JahrTyp.ID == JahrTyp.Aktuell.ID)
                {
                    UmsatzHabenJahr -= UmsatzHaben;
                    UmsatzSollJahr -= UmsatzSoll;
                }
                // The overall totals are reduced whatever bucket was chosen, then Save persists
                // the record.
                UmsatzHabenGesamt -= UmsatzHaben;
                UmsatzSollGesamt -= UmsatzSoll;
                //
                //  Jetzt belasten wir noch die Datensätze der Kostenstellen
                //
                Save();
            }
        }

        #region static Methoden

        /// <summary>
        /// Never returns; the posting methods use it to stop on a locked period.
        /// </summary>
        public static void MeldungUmsätzeAusgeben(string Text)
        {
            throw new ApplicationException(Text);
        }

        /// <summary>
        /// Closes a period for every row. Current moves to previous, following moves to current,
        /// following is zeroed and VersionHash rises. Each column is read before it is overwritten,
        /// which matters where assignments apply left to right. Example: Akt Soll 500 and Folge
        /// Soll 80 become Vor 500, Akt 80, Folge 0.
        /// </summary>
        public static void PeriodenAbschluss(DB_Connection DBConn)
        {
            DBConn.nonquery(
                "UPDATE kostenstelle SET " +
                        "fpUmsatzHabenVorPeriode=fpUmsatzHabenAktPeriode, " +
                        "fpUmsatzSollVorPeriode=fpUmsatzSollAktPeriode, " +
                        "fpUmsatzHabenAktPeriode=fpUmsatzHabenFolgePeriode, " +
                        "fpUmsatzSollAktPeriode=fpUmsatzSollFolgePeriode, " +
                        "fpUmsatzHabenFolgePeriode=0, " +
                        "fpUmsatzSollFolgePeriode=0, " +
                        "VersionHash=VersionHash+1");
            // Shifts the per-account assignments the same way.
            KstKontoZuordnung.PeriodenAbschluss(DBConn);
        }

        /// <summary>
        /// Preliminary year close for every row. The old prior-year balance goes into
        /// Saldo2VorJahr. The year totals, minus the following period that belongs to the new year,
        /// become the prior-year totals. Example: Soll Jahr 1200, Folge 50, Akt 100 gives
        /// SollVorJahr 1150, SollJahr 50, SollLMVorjahr 100, Akt 50, Folge 0. Each source column is
        /// assigned before it is overwritten.
        /// </summary>
        public static void VorlJahresAbschluss(DB_Connection DBConn)
        {
            DBConn.nonquery(
                "UPDATE kostenstelle SET " +

					"fpSaldo2VorJahr=fpUmsatzHabenVorJahr-fpUmsatzSollVorJahr, " +
					"fpUmsatzSollVorJahr=fpUmsatzSollJahr-fpUmsatzSollFolgePeriode, " +
					"fpUmsatzHabenVorJahr=fpUmsatzHabenJahr-fpUmsatzHabenFolgePeriode, " +
					"fpUmsatzSollJahr=fpUmsatzSollFolgePeriode, " +
					"fpUmsatzHabenJahr=fpUmsatzHabenFolgePeriode, " +
					"fpUmsatzSollVorPeriode=0, " +
					"fpUmsatzHabenVorPeriode=0, " +
					"fpUmsatzSollLMVorjahr=fpUmsatzSollAktPeriode, " +
					"fpUmsatzHabenLMVorjahr=fpUmsatzHabenAktPeriode, " +
					"fpUmsatzSollAktPeriode=fpUmsatzSollFolgePeriode, " +
					"fpUmsatzHabenAktPeriode=fpUmsatzHabenFolgePeriode, " +
					"fpUmsatzSollFolgePeriode=0, " +
					"fpUmsatzHabenFolgePeriode=0, " +
                        "VersionHash=VersionHash+1");
            // Applies the same year shift to the account assignments.
            KstKontoZuordnung.VorlJahresAbschluss(DBConn);
        }

        #endregion
        #endregion Methoden
    }
}
