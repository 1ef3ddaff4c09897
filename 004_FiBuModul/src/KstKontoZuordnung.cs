/*
 * Keeps the link row between one cost centre and one ledger account in the kstkontozuordnung
 * table, together with its turnover buckets. The constructor finds or creates that row, and the
 * inherited KontoBase2 members hold the turnover amounts. UmsatzBuchen and UmsatzLöschen add or
 * remove an amount in the buckets chosen by the booking period and then write through Save. Save
 * lets the base append column assignments to a single UPDATE keyed by KostenstelleKontoID. Two
 * static methods roll the buckets of every row forward at period end and at the preliminary year
 * end.
 */
using System.Windows.Forms;
using FiBuModul.Buchungsperiode;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using WindowsControlLibrary;
using FiBuModul.Base;
using FiBuModul.Sachkonto;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using System.Text;

namespace FiBuModul.Kostenstelle
{
    /// <summary>
    /// Zuordnung eines Sachkontos zu einer Kostenstelle.
    /// </summary>
    public class KstKontoZuordnung : KontoBase2, DatabaseLibrary.Base.IDatensatz, DatabaseLibrary.IDatabaseRow
    {
        private DatabaseLibrary.DB_Connection dbConn;
        private Benutzerverwaltung.User user;

        // Flag, ob Datensatz neu ist
        private bool isnew = false;
        // Flag, ob Datensatz noch nicht gespeichert wurde
        private bool modified = false;
        // ID vom Konto und der KstKontozuordnung
        private int kontoID;
        private int kstKontoID;
        private int kostenstelleID;

        /// <summary>
        /// The pair is looked up first and inserted only when absent. If the insert reports a
        /// duplicate entry, the row created in the meantime is loaded instead and isnew stays
        /// false, so Reject will not delete a row this instance did not create.
        /// </summary>
        public KstKontoZuordnung(Benutzerverwaltung.User user, Kostenstelle KST, SachKonto KTO)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            this.kostenstelleID = KST.ID;
            this.kontoID = KTO.ID;

            if (!Load(kostenstelleID, kontoID))
            {
                try
                {
                    // Exceptions are enabled on the connection before the insert; the catch below
                    // relies on this to see a duplicate entry.
                    dbConn.EnableExceptions();
                    this.kstKontoID = dbConn.InsertValues_ID("kstkontozuordnung", new DatabaseLibrary.Parameter("KostenstelleID", kostenstelleID), new DatabaseLibrary.Parameter("SachkontoID", kontoID));
                    // Only a row inserted here is marked new. Its amounts are not read back, so
                    // the inherited fields keep their initial values.
                    isnew = true;
                }
                catch (FenvitoDuplicateEntryException)
                {
                    Load(kostenstelleID, kontoID);
                }
            }
        }

        /// <summary>
        /// Returns false when the pair has no row. Otherwise the inherited Load(r) reads the row,
        /// and the link's own key is taken from KostenstelleKontoID.
        /// </summary>
        private bool Load(int KostenstelleID, int KontoID)
        {
            using (IDataReaderEx r = dbConn.getResultReaderEx(
                "SELECT * FROM kstkontozuordnung WHERE "
                    + "KostenstelleID=" + KostenstelleID
                    + " AND SachkontoID=" + KontoID))
            {
                if (!r.Read())
                {
                    return false;
                }

                this.Load(r);
                this.kstKontoID = r.GetInt32("KostenstelleKontoID");
            }
            return true;
        }

        #region Base

        /// <summary>
        /// Gibt an ob der Datensatz noch nicht gespeichert werden wurde.
        /// </summary>
        public bool Modified
        {
            get { return modified; }
            set { modified = value; }
        }
        /// <summary>
        /// Setzt den Datensatz als geändert.
        /// </summary>
        public void SetModified()
        {
            modified = true;
        }

        /// <summary>
        /// Gibt an ob der Datensatz noch nicht in der DB existiert.
        /// </summary>
        public bool IsNew
        {
            get { return isnew; }
            set { isnew = value; }
        }

        /// <summary>
        /// Gibt die ID des KostenstellenKonten Datensatzes zurück.
        /// </summary>
        public int ID
        {
            get { return kstKontoID; }
        }

        public void Save()
        {
            // pos marks the end of "SET", so growth past it shows whether base.PreSave appended
            // anything.
            StringBuilder sql = new StringBuilder("UPDATE kstkontozuordnung SET");
            int pos = sql.Length;
            base.PreSave(ref sql);

            // If nothing was appended, no UPDATE is sent at all. Otherwise one trailing comma is
            // cut, e.g. "SET a=5," becomes "SET a=5" followed by the WHERE clause. PostSave runs
            // in both cases.
            if (sql.Length > pos)
            {
                if (sql[sql.Length - 1] == ',') sql.Length -= 1;

                dbConn.nonquery(sql.Append("\r\n WHERE KostenstelleKontoID=" + this.kstKontoID).ToString());
            }

            base.PostSave();
        }
        public void Reject()
        {
            // The row is deleted only if this instance inserted it; isnew itself is not cleared
            // afterwards.
            if (isnew) Delete();
            Modified = false;
        }

        public void Delete()
        {
            // Deletes by the link key only; the object's own fields keep their values.
            dbConn.nonquery("DELETE FROM kstkontozuordnung WHERE KostenstelleKontoID=" + this.ID);
        }

        public void UmsatzBuchen(decimal UmsatzSoll, decimal UmsatzHaben, BuchungPeriode buchPeriode)
        {
            // A locked period adds nothing and saves nothing. Current, following and previous
            // periods each add to their own bucket and to the year. The last month of the prior
            // year adds to its bucket and to the prior-year total. Any other status adds to the
            // prior year only when the year end is preliminary. Every unlocked booking then adds
            // to the overall total and is saved at once, e.g. Soll 100 in the current period
            // raises AktPeriode, Jahr and Gesamt Soll by 100 each.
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
                else if (buchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr)
                {
                    UmsatzHabenLMVorJahr += UmsatzHaben;
                    UmsatzSollLMVorJahr += UmsatzSoll;
                    UmsatzHabenVorJahr += UmsatzHaben;
                    UmsatzSollVorJahr += UmsatzSoll;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.Vorperiode)
                {
                    UmsatzHabenVorPeriode += UmsatzHaben;
                    UmsatzSollVorPeriode += UmsatzSoll;
                    UmsatzHabenJahr += UmsatzHaben;
                    UmsatzSollJahr += UmsatzSoll;
                }
                else if (buchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                {
                    UmsatzHabenVorJahr += UmsatzHaben;
                    UmsatzSollVorJahr += UmsatzSoll;
                }

                UmsatzHabenGesamt += UmsatzHaben;
                UmsatzSollGesamt += UmsatzSoll;

                Save();
            }
        }

        public void UmsatzLöschen(decimal UmsatzSoll, decimal UmsatzHaben, BuchungPeriode buchPeriode)
        {
            // Subtracts through the same buckets that UmsatzBuchen fills for the same amounts and
            // period, so removing a booking in an unchanged period restores the earlier values. A
            // locked period again changes and saves nothing.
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

        public static void PeriodenAbschluss(DatabaseLibrary.DB_Connection dbConn)
        {
            // Applies to every row at once: the current period moves to the previous one, the
            // following period moves to the current one, and the following period is zeroed, e.g.
            // Akt 50 and Folge 20 become Vor 50, Akt 20 and Folge 0. Year buckets stay as they
            // are. Each column is read before a later assignment in the list overwrites it, so the
            // shift also holds where assignments run left to right.
            dbConn.nonquery("UPDATE kstkontozuordnung SET "
                        + " fpUmsatzSollVorPeriode=fpUmsatzSollAktPeriode, "
                        + " fpUmsatzHabenVorPeriode=fpUmsatzHabenAktPeriode, "
                        + " fpUmsatzSollAktPeriode=fpUmsatzSollFolgePeriode, "
                        + " fpUmsatzHabenAktPeriode=fpUmsatzHabenFolgePeriode, "
                        + " fpUmsatzSollFolgePeriode=0, "
                        + " fpUmsatzHabenFolgePeriode=0");
        }

        public static void VorlJahresAbschluss(DatabaseLibrary.DB_Connection dbConn)
        {
            // Saldo2VorJahr takes the old prior-year Haben minus Soll before those columns are
            // replaced. The prior year becomes this year's totals less the following period, which
            // carries into the new year, e.g. SollJahr 1000 with SollFolge 200 gives SollVorJahr
            // 800 and SollJahr 200. The current period becomes the prior year's last month, the
            // following period becomes current, and the previous and following periods are zeroed.
            // The order again reads each column before overwriting it.
            dbConn.nonquery("UPDATE kstkontozuordnung SET "
                        + " fpSaldo2VorJahr=fpUmsatzHabenVorJahr-fpUmsatzSollVorJahr, "
                        + " fpUmsatzSollVorJahr=fpUmsatzSollJahr-fpUmsatzSollFolgePeriode, "
                        + " fpUmsatzHabenVorJahr=fpUmsatzHabenJahr-fpUmsatzHabenFolgePeriode, "
                        + " fpUmsatzSollJahr=fpUmsatzSollFolgePeriode, "
                        + " fpUmsatzHabenJahr=fpUmsatzHabenFolgePeriode, "
                        + " fpUmsatzSollVorPeriode=0, "
                        + " fpUmsatzHabenVorPeriode=0, "
                        + " fpUmsatzSollLMVorjahr=fpUmsatzSollAktPeriode, "
                        + " fpUmsatzHabenLMVorjahr=fpUmsatzHabenAktPeriode, "
                        + " fpUmsatzSollAktPeriode=fpUmsatzSollFolgePeriode, "
                        + " fpUmsatzHabenAktPeriode=fpUmsatzHabenFolgePeriode, "
                        + " fpUmsatzSollFolgePeriode=0, "
                        + " fpUmsatzHabenFolgePeriode=0");
        }
    }
}
