/*
 * Holds one row of the kostenstelle table, which serves both cost centres and cost objects, and
 * keeps its turnover totals up to date. Objects come from the ID constructor, from the optional
 * static cache in GetKostenstelle, or from the creating constructors, which insert a row at once
 * and reserve a free number. Field changes stay in memory until Save writes them back inside a
 * transaction. UmsatzBuchen and UmsatzLöschen add or subtract amounts in the total that matches
 * the booking period, pass the same amounts on to a KstKontoZuordnung for the account, and then
 * save. The static closing methods shift the period and year columns of every row directly in SQL.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;

using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.LaufendeNummern;

namespace FiBuModul
{
    /// <summary>
    /// Wird sowohl für Kostenstellen als für Kostenträger verwendet.
    /// </summary>
    public class Kostenstelle : KontoBase2, DatabaseLibrary.Base.IDatensatz, DatabaseLibrary.IDatabaseRow
    {
        DB_Connection dbConn;
        User user;
        bool modified;
        /// <summary>
        /// Set by InsertNew; Reject uses it to delete a row that was inserted but never meant to be
        /// kept.
        /// </summary>
        bool isnew;

        int nummer;
        int kostenstelleID;
        int kostenBereichID;
        /// <summary>
        /// Only set by InsertNew, so objects loaded by ID have no number reservation, and Save then
        /// skips confirming it.
        /// </summary>
        FreieLaufendeNummer kstnummer;
        string bezeichnung = "";
        string beschreibung = "";
        KstKtrTyp typ;
        bool aktiv;
        /// <summary>
        /// The rate is held as the value last loaded or saved plus a pending change; Save writes
        /// the column only when the change is not zero and then folds it into the base.
        /// </summary>
        decimal lohnkostenZuschlagsSatzBase;
        decimal lohnkostenZuschlagsSatzDiff;
        int version;

        /// <summary>
        /// Shared by every caller of GetKostenstelle while caching is on; null means caching is
        /// off.
        /// </summary>
        static Dictionary<int, Kostenstelle> ht_cacheKostenstelle;

        #region Constructors and Initializers

        /// <summary>
        /// Inserts a database row at once, so the new object already has a real ID and a reserved
        /// number before any Save.
        /// </summary>
        public Kostenstelle(User user, KstKtrTyp typ)
        {
            this.user = user;
            dbConn = user.Datenbankverbindung;
            this.typ = typ;
            aktiv = true;
            kostenBereichID = 0;
            InsertNew();
        }

        /// <summary>
        /// Looks the name up across both types and returns the first matching ID; any database
        /// error during the lookup is swallowed and treated as not found. In that case a new
        /// Kostenstelle of type Kostenstelle is inserted, named, saved and its ID returned.
        /// </summary>
        public static int LadenOderErstellen(User user, string name)
        {
            Kostenstelle kst = new Kostenstelle(user, name);
            try
            {
                using (IDataReaderEx rd = kst.dbConn.getResultReaderEx("SELECT KostenstelleID FROM kostenstelle WHERE aName=" + DbTools.ValueToDBValue(name) + " LIMIT 1"))
                {
                    if (rd.Read())
                    {
                        kst.kostenstelleID = rd.GetInt32(0);
                        return kst.ID;
                    }
                }
            }
            catch { }

            kst = new Kostenstelle(user, KstKtrTyp.Kostenstelle);
            kst.Bezeichnung = name;
            kst.Save();
            return kst.ID;
        }

        /// <summary>
        /// Only sets user and connection and touches no database row, so LadenOderErstellen can use
        /// the connection for its lookup without inserting anything.
        /// </summary>
        Kostenstelle(User user, string name)
        {
            this.user = user;
            dbConn = user.Datenbankverbindung;
        }

        /// <summary>
        /// Setting true creates the cache only if it is missing, so entries already cached survive;
        /// setting false empties it and discards it.
        /// </summary>
        public static bool CacheDataFromDB_Kostenstelle
        {
            set
            {
                if (value)
                {
                    if (ht_cacheKostenstelle == null) ht_cacheKostenstelle = new Dictionary<int, Kostenstelle>();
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
            get { return (ht_cacheKostenstelle != null); }
        }

        /// <summary>
        /// With caching on, the first call for an ID loads it and later calls return the same
        /// shared instance, whatever user they pass. Changes made through one caller are therefore
        /// seen by all others.
        /// </summary>
        public static Kostenstelle GetKostenstelle(User user, int kostenstelleID)
        {
            if (ht_cacheKostenstelle == null) return new Kostenstelle(user, kostenstelleID);
            if (ht_cacheKostenstelle.ContainsKey(kostenstelleID)) return ht_cacheKostenstelle[kostenstelleID];
            Kostenstelle kst = new Kostenstelle(user, kostenstelleID);
            ht_cacheKostenstelle.Add(kostenstelleID, kst);
            return kst;
        }

        /// <summary>
        /// Loads all columns for the ID. Any failure while reading, including a missing row,
        /// reaches the caller as the generic loading error, because the catch replaces every
        /// exception.
        /// </summary>
        public Kostenstelle(User user, int id)
        {
            this.user = user;
            dbConn = user.Datenbankverbindung;
            kostenstelleID = id;
            try
            {
                using (IDataReaderEx rdKonto = dbConn.getResultReaderEx("SELECT * FROM kostenstelle WHERE KostenstelleID=" + ID))
                {
                    if (!rdKonto.Read()) throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} wurde nicht gefunden", typ));
                    // The base class reads its own columns from the same reader before the own
                    // fields are read.
                    base.Load(rdKonto);
                    nummer = rdKonto.GetInt32("Nummer");
                    bezeichnung = rdKonto.GetString("aName");
                    beschreibung = rdKonto.GetString("aBeschreibung");
                    aktiv = rdKonto.GetBoolean("bAktiv");
                    kostenBereichID = rdKonto.GetNullsafeInt("KostenbereichID");
                    version = rdKonto.GetInt32("VersionHash");
                    typ = KstKtrTyp.GetByID(rdKonto.GetInt32("eTyp"));
                    lohnkostenZuschlagsSatzBase = rdKonto.GetDecimal("fpLohnkostenZuschlagsSatz");
                    // A freshly loaded object has no pending rate change.
                    lohnkostenZuschlagsSatzDiff = 0;
                }
            }
            catch (Exception)
            {
                throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler beim Laden aufgetreten"));
            }
        }

        /// <summary>
        /// Legt eine neue Kostenstelle als Kopie der übergebenen an.
        /// </summary>
        public Kostenstelle(Kostenstelle aktKostenstelle)
        {
            dbConn = aktKostenstelle.dbConn;
            this.Bezeichnung = aktKostenstelle.Bezeichnung;
            this.Beschreibung = aktKostenstelle.Beschreibung;
            this.PlanVorjahr = aktKostenstelle.PlanVorjahr;
            this.PlanAktJahr = aktKostenstelle.PlanAktJahr;
            this.PlanGesamt = aktKostenstelle.PlanGesamt;
            kostenBereichID = aktKostenstelle.KostenbereichID;
            aktiv = aktKostenstelle.Aktiv;
            typ = aktKostenstelle.typ;
            InsertNew();
        }
        #endregion

        #region Properties
        public int ID { get { return kostenstelleID; } }
        public bool Modified { get { return modified; } set { modified = value; } }
        public bool IsNew { get { return isnew; } set { isnew = value; } }
        public int Nummer { get { return nummer; } set { nummer = value; } }
        public int KostenbereichID { get { return kostenBereichID; } set { kostenBereichID = value; } }
        public string Bezeichnung { get { return bezeichnung; } set { bezeichnung = value; } }
        public string Beschreibung { get { return beschreibung; } set { beschreibung = value; } }
        public bool Aktiv { get { return aktiv; } set { aktiv = value; } }

        /// <summary>
        /// Example: with a base of 10 and the property set to 12, the pending change becomes 2 and
        /// the getter returns 12; after Save the base is 12 and the change is 0.
        /// </summary>
        public decimal LohnkostenZuschlagsSatz
        {
            get { return lohnkostenZuschlagsSatzBase + lohnkostenZuschlagsSatzDiff; }
            set { lohnkostenZuschlagsSatzDiff = value - lohnkostenZuschlagsSatzBase; }
        }

        public KstKtrTyp Typ { get { return typ; } }
        #endregion

        #region DB_Operations
        public void SetModified()
        {
            modified = true;
        }

        public void InsertNew()
        {
            // Reserves the next free number among rows of the same type, since the condition
            // filters on eTyp, so cost centres and cost objects are numbered separately.
            kstnummer = new FreieLaufendeNummer(Typ.ToString(), "kostenstelle", "Nummer", "eTyp =" + typ.ID);
            nummer = (int)kstnummer.Nummer;
            kostenstelleID = dbConn.InsertValues_ID("kostenstelle",
                new Parameter("aName", bezeichnung),
                new Parameter("aBeschreibung", beschreibung),
                new Parameter("eTyp", typ),
                new Parameter("bAktiv", aktiv),
                new Parameter("Nummer", nummer),
                new Parameter("KostenbereichID", DB_Connection.NullsafeInt(kostenBereichID)));
            // A new row counts as modified and new until Reject or other code resets the flags.
            modified = true;
            isnew = true;
        }

        /// <summary>
        /// Builds one UPDATE statement in which every column entry ends with a comma. PreSave
        /// receives the builder by reference between the own columns and the final entries, so it
        /// can add more column entries.
        /// </summary>
        public void Save()
        {
            try
            {
                dbConn.BeginTransaction();
                StringBuilder query = new StringBuilder("UPDATE kostenstelle SET");
                const string f = "\r\n {0}={1},";
                query.AppendFormat(f, "Nummer", nummer);
                query.AppendFormat(f, "aName", DbTools.ValueToDBValue(bezeichnung));
                query.AppendFormat(f, "aBeschreibung", DbTools.ValueToDBValue(beschreibung));
                query.AppendFormat(f, "bAktiv", DbTools.ValueToDBValue(aktiv));
                query.AppendFormat(f, "KostenbereichID", DbTools.ValueToDBValue(DB_Connection.NullsafeInt(kostenBereichID)));
                PreSave(ref query);
                // Writes only the pending change of the rate, and only when it is not zero.
                if (lohnkostenZuschlagsSatzDiff != 0)
                {
                    query.AppendFormat(f, "fpLohnkostenZuschlagsSatz", DbTools.ValueToDBValue(lohnkostenZuschlagsSatzDiff));
                }
                // VersionHash is always the last entry, so trimming one character removes exactly
                // its trailing comma before the WHERE clause is added.
                query.AppendFormat(f, "VersionHash", 1);
                query.Length--;
                dbConn.nonquery(query.Append("\r\n WHERE KostenstelleID=" + kostenstelleID).ToString());
                dbConn.Commit();
                // The base and the number reservation are updated only after the commit succeeded,
                // so a failed update leaves the pending rate change and the reservation as they
                // were.
                PostSave();
                lohnkostenZuschlagsSatzBase += lohnkostenZuschlagsSatzDiff;
                lohnkostenZuschlagsSatzDiff = 0;
                if (kstnummer != null) kstnummer.Save();
            }
            catch (DatabaseLibrary.Base.ZephirDuplicateEntryException)
            {
                dbConn.Rollback();
                throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten"));
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        public void Delete()
        {
            try
            {
                dbConn.nonquery("DELETE FROM kostenstelle WHERE KostenstelleID=" + ID);
            }
            catch (DatabaseLibrary.Base.ZephirConstraintException ex)
            {
                if (Typ == KstKtrTyp.Kostenstelle) throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Kostenstelle kann nicht gelöscht werden, da sie bereits verwendet wird."), ex);
                else throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Kostenträger kann nicht gelöscht werden, da er bereits verwendet wird."), ex);
            }
        }

        public bool NummerExist(int nr)
        {
            // Checks the number only within the current type; a null result from gettext means no
            // row has it.
            string id = dbConn.gettext("SELECT KostenstelleID FROM kostenstelle WHERE Nummer=" + nr + " AND eTyp =" + Typ.ID);
            return id != null;
        }
        #endregion

        /// <summary>
        /// Rolling back a new object deletes the row inserted by its constructor; a loaded object
        /// only loses its modified flag, while its fields keep their values.
        /// </summary>
        public void Reject()
        {
            if (isnew) Delete();
            Modified = false;
        }

        #region Buchungen
        /// <summary>
        /// Nothing happens for a locked period. Otherwise the period status chooses the totals:
        /// current, following and previous period also add to the year, the last month of the
        /// previous year adds to the previous year, and a provisional year-end adds only to the
        /// previous year. Example: Soll 100 in the current period raises the current period, year
        /// and total Soll by 100 each. When no branch matches, only the overall total changes.
        /// </summary>
        public void UmsatzBuchen(FiBuModul.SachKonto konto, decimal UmsatzSoll, decimal UmsatzHaben, BuchungPeriode buchPeriode)
        {
            try
            {
                if (!buchPeriode.Gesperrt)
                {
                    if (buchPeriode.PeriodeStatus == BPStatus.Aktuell)
                    {
                        UmsatzHabenAktPeriode += UmsatzHaben;
                        UmsatzSollAktPeriode += UmsatzSoll;
                        UmsatzHabenJahr += UmsatzHaben;
                        UmsatzSollJahr += UmsatzSoll;
                    }
                    else if (buchPeriode.PeriodeStatus == BPStatus.Folgeperiode)
                    {
                        UmsatzHabenFolgePeriode += UmsatzHaben;
                        UmsatzSollFolgePeriode += UmsatzSoll;
                        UmsatzHabenJahr += UmsatzHaben;
                        UmsatzSollJahr += UmsatzSoll;
                    }
                    else if (buchPeriode.PeriodeStatus == BPStatus.Vorperiode)
                    {
                        UmsatzHabenVorPeriode += UmsatzHaben;
                        UmsatzSollVorPeriode += UmsatzSoll;
                        UmsatzHabenJahr += UmsatzHaben;
                        UmsatzSollJahr += UmsatzSoll;
                    }
                    else if (buchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr)
                    {
                        UmsatzHabenLMVorJahr += UmsatzHaben;
                        UmsatzSollLMVorJahr += UmsatzSoll;
                        UmsatzHabenVorJahr += UmsatzHaben;
                        UmsatzSollVorJahr += UmsatzSoll;
                    }
                    else if (buchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                    {
                        UmsatzHabenVorJahr += UmsatzHaben;
                        UmsatzSollVorJahr += UmsatzSoll;
                    }
                    UmsatzHabenGesamt += UmsatzHaben;
                    UmsatzSollGesamt += UmsatzSoll;
                    // The per-account assignment books the same amounts before this row is saved.
                    KstKontoZuordnung kst = new KstKontoZuordnung(user, this, konto);
                    kst.UmsatzBuchen(UmsatzSoll, UmsatzHaben, buchPeriode);
                    Save();
                }
            }
            catch (ApplicationException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Mirrors UmsatzBuchen with subtraction. The account assignment is reversed before the
        /// lock check, so for a locked period it still changes while this row's totals and Save are
        /// skipped.
        /// </summary>
        public void UmsatzLöschen(FiBuModul.SachKonto konto, decimal UmsatzSoll, decimal UmsatzHaben, BuchungPeriode buchPeriode)
        {
            KstKontoZuordnung kst = new KstKontoZuordnung(user, this, konto);
            kst.UmsatzLöschen(UmsatzSoll, UmsatzHaben, buchPeriode);
            if (!buchPeriode.Gesperrt)
            {
                if (buchPeriode.PeriodeStatus == BPStatus.Aktuell)
                {
                    UmsatzHabenAktPeriode -= UmsatzHaben;
                    UmsatzSollAktPeriode -= UmsatzSoll;
                    UmsatzHabenJahr -= UmsatzHaben;
                    UmsatzSollJahr -= UmsatzSoll;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.Folgeperiode)
                {
                    UmsatzHabenFolgePeriode -= UmsatzHaben;
                    UmsatzSollFolgePeriode -= UmsatzSoll;
                    UmsatzHabenJahr -= UmsatzHaben;
                    UmsatzSollJahr -= UmsatzSoll;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.Vorperiode)
                {
                    UmsatzHabenVorPeriode -= UmsatzHaben;
                    UmsatzSollVorPeriode -= UmsatzSoll;
                    UmsatzHabenJahr -= UmsatzHaben;
                    UmsatzSollJahr -= UmsatzSoll;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr)
                {
                    UmsatzHabenLMVorJahr -= UmsatzHaben;
                    UmsatzSollLMVorJahr -= UmsatzSoll;
                    UmsatzHabenVorJahr -= UmsatzHaben;
                    UmsatzSollVorJahr -= UmsatzSoll;
                }
                else if (buchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                {
                    UmsatzHabenVorJahr -= UmsatzHaben;
                    UmsatzSollVorJahr -= UmsatzSoll;
                }
                UmsatzHabenGesamt -= UmsatzHaben;
                UmsatzSollGesamt -= UmsatzSoll;
                Save();
            }
        }
        #endregion

        #region Perioden- bzw Jahresabschluss
        /// <summary>
        /// Periodenabschluss
        /// </summary>
        static public void PeriodenAbschluss(DB_Connection dbConn)
        {
            // Affects every row, since there is no WHERE clause. Each column is read before it is
            // overwritten in the list, so the result does not depend on whether the database uses
            // old values or updates left to right. Example: current Soll 80 and following Soll 20
            // become previous 80, current 20, following 0.
            dbConn.nonquery("UPDATE kostenstelle SET " +
                "fpUmsatzHabenVorPeriode=fpUmsatzHabenAktPeriode, " +
                "fpUmsatzSollVorPeriode=fpUmsatzSollAktPeriode, " +
                "fpUmsatzHabenAktPeriode=fpUmsatzHabenFolgePeriode, " +
                "fpUmsatzSollAktPeriode=fpUmsatzSollFolgePeriode, " +
                "fpUmsatzHabenFolgePeriode=0, " +
                "fpUmsatzSollFolgePeriode=0, " +
                "VersionHash=VersionHash+1");
            // The per-account assignments get the same shift afterwards, outside any transaction
            // shown here.
            KstKontoZuordnung.PeriodenAbschluss(dbConn);
        }
        /// <summary>
        /// Vorläufiger Jahresabschluss
        /// </summary>
        static public void VorlJahresAbschluss(DB_Connection dbConn)
        {
            // Also affects every row and reads each column before overwriting it. Example: year
            // Soll 500 with following-period Soll 50 gives previous-year Soll 450, and year,
            // current period and following period Soll 50, 50 and 0. The balance is taken from the
            // previous-year values before they are replaced, and the last month of the previous
            // year takes the old current period.
            dbConn.nonquery("UPDATE kostenstelle SET " +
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
            KstKontoZuordnung.VorlJahresAbschluss(dbConn);
        }
        #endregion

        #region Tools
        /// <summary>
        /// When no row has this number and type, it loads ID -1 instead, and the loading
        /// constructor throws unless a row with that ID exists.
        /// </summary>
        static public Kostenstelle KostenstelleLaden(User user, int nummer, KstKtrTyp typ)
        {
            string id = user.Datenbankverbindung.gettext("SELECT KostenstelleID FROM kostenstelle WHERE Nummer=" + nummer + " and eTyp=" + typ.ID);
            if (id == null) return new Kostenstelle(user, -1);
            return new Kostenstelle(user, int.Parse(id));
        }

        /// <summary>
        /// Uses the current user's connection rather than a passed one; a null result gives 0.
        /// </summary>
        static public int ErsteNummer(KstKtrTyp typ)
        {
            string id = User.Current.Datenbankverbindung.gettext("SELECT MIN(Nummer) FROM kostenstelle WHERE eTyp=" + typ.ID);
            if (id == null) return 0;
            return int.Parse(id);
        }

        /// <summary>
        /// Like ErsteNummer, a null result from gettext gives 0.
        /// </summary>
        static public int LetzteNummer(KstKtrTyp typ)
        {
            String id = User.Current.Datenbankverbindung.gettext("SELECT MAX(Nummer) FROM kostenstelle WHERE eTyp=" + typ.ID);
            if (id == null) return 0;
            return int.Parse(id);
        }

        /// <summary>
        /// Shows the number, not the name, wherever the object is turned into text.
        /// </summary>
        public override string ToString()
        {
            return nummer.ToString();
        }

        #endregion

        /// <summary>
        /// Holds the VersionHash read by the loading constructor; objects created by the other
        /// constructors keep 0, and Save does not update it.
        /// </summary>
        public int Version
        {
            get { return version; }
        }
    }
}
