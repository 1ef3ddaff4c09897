/*
 * Represents one evaluation period, running from a start month and year to an end month and year,
 * with a name and a closed flag, stored as one row of WaWiAuswertungsPeriode. The (user, id)
 * constructor reads the row at once, while the (user) constructor starts a new record that gets
 * its ID and row lock only in Save. Edits are guarded by a DataRowLocker: QueryEditmode takes the
 * lock and reloads the row, and LeaveEditmode releases it. Abschliessen closes the period, creates
 * the following one with the same length and makes it the current period of the settings.
 */
using System;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using BelegeModul;
using System.Data;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace WaWiVerbuchen
{
    public class WaWiAuswertungsPeriode : ILockableDatensatz, IDatabaseRow
    {
        private int id;
        private int monatAnfang;
        private int monatEnde;
        private int jahrAnfang;
        private int jahrEnde;
        private string bezeichnung;
        private bool abgeschlossen;
        private User user;
        private DB_Connection dbConn;
        private bool isNew;
        private bool isModified;
        private bool isDeleted;
        /// <summary>
        /// Null for a record made with the (user) constructor until its first Save, so Editiermodus
        /// and QueryEditmode need a loaded or saved record.
        /// </summary>
        private DataRowLocker rowVersionInfo;

        public int ID
        {
            get { return id; }
        }

        public int MonatAnfang
        {
            get { return monatAnfang; }
            set { monatAnfang = value; }
        }

        public int MonatEnde
        {
            get { return monatEnde; }
            set { monatEnde = value; }
        }

        public int JahrAnfang
        {
            get { return jahrAnfang; }
            set { jahrAnfang = value; }
        }

        public int JahrEnde
        {
            get { return jahrEnde; }
            set { jahrEnde = value; }
        }

        public string Bezeichnung
        {
            get { return bezeichnung; }
            set { bezeichnung = value; }
        }

        public bool Abgeschlossen
        {
            get { return abgeschlossen; }
            set { abgeschlossen = value; }
        }

        public User User
        {
            get { return user; }
        }

        public bool IsNew
        {
            get { return isNew; }
        }

        public bool IsDeleted
        {
            get { return isDeleted; }
        }

        public bool Modified
        {
            get { return isModified; }
        }

        public bool Editiermodus
        {
            get { return rowVersionInfo.Editiermodus; }
        }

        public void SetModified()
        {
            isModified = true;
        }

        public WaWiAuswertungsPeriode(User user)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;

            isNew = true;
            isModified = true;
            abgeschlossen = false;
        }

        public WaWiAuswertungsPeriode(User user, int id)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            this.id = id;
            this.rowVersionInfo = CreateDataRowLocker();
            Load();
        }

        private void Load()
        {
            string query = "SELECT * FROM WaWiAuswertungsPeriode WHERE WaWiAuswertungsPeriodeID = " + id;
            // A missing row raises a translated ApplicationException, so the (user, id)
            // constructor fails for an unknown ID.
            using (IDataReaderEx rd = dbConn.getResultReaderEx(query))
            {
                if (!rd.Read())
                    throw new ApplicationException(
                        "Die gesuchte Auswertungsperiode konnte nicht gefunden werden.".Translate());

                bezeichnung = rd.GetString("aBezeichnung");
                monatAnfang = rd.GetInt32("monatAnfang");
                monatEnde = rd.GetInt32("monatEnde");
                jahrAnfang = rd.GetInt32("jahrAnfang");
                jahrEnde = rd.GetInt32("jahrEnde");
                abgeschlossen = rd.GetBoolean("bAbgeschlossen");
            }
        }

        public void Save()
        {
            try
            {
                // Without a name, the row is stored as "M/Y - M/Y" built from the four numbers.
                // The field itself stays null, so every Save derives the name again.
                string bezeichnung = this.bezeichnung ?? MonatAnfang + "/" + JahrAnfang + " - " +
                                     MonatEnde + "/" + JahrEnde;
                Parameter[] p = new[]
                {
                    new Parameter("aBezeichnung", bezeichnung),
                    new Parameter("monatAnfang", MonatAnfang),
                    new Parameter("monatEnde", MonatEnde),
                    new Parameter("jahrAnfang", JahrAnfang),
                    new Parameter("jahrEnde", JahrEnde),
                    new Parameter("bAbgeschlossen", abgeschlossen)
                };
                if (isNew)
                {
                    // Only after the insert returns the new key can the lock be created;
                    // QueryEditmode then takes it and reloads the row just inserted.
                    id = dbConn.InsertValues_ID("WaWiAuswertungsPeriode", p);
                    rowVersionInfo = CreateDataRowLocker();
                    QueryEditmode();
                }
                else
                {
                    dbConn.UpdateValues("WaWiAuswertungsPeriode",
                                        "WaWiAuswertungsPeriodeID=" + id, p);
                }
                rowVersionInfo.Modify();
                isNew = false;
                isModified = false;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void Delete()
        {
            try
            {
                dbConn.DeleteRow("WaWiAuswertungsPeriode",
                                 "WaWiAuswertungsPeriodeID=" + id);
                isDeleted = true;
                isModified = false;
            }
            catch (Exception)
            {
                // Any failure of the delete is replaced by this message, and the original
                // exception is not passed on.
                throw new ApplicationException("Die gewählte Auswertungsperiode konnte nicht gelöscht werden.".Translate());
            }
        }

        /// <summary>
        /// Drops only the modified flag and releases the lock; field values changed in memory are
        /// not restored.
        /// </summary>
        public void Reject()
        {
            isModified = false;
            LeaveEditmode();
        }

        public WaWiAuswertungsPeriode Abschliessen()
        {
            // The check uses the in-memory values, but QueryEditmode below reloads the row, so the
            // new period is computed from the stored values.
            if (!PeriodeOK())
            {
                throw new ApplicationException(
                    "Bitte überprüfen Sie die Datumsangaben. Es wurde entweder kein gültiges Datum angegeben oder das Enddatum liegt vor dem Anfangsdatum."
                        .Translate());
            }
            // Its result is not checked here; a lock held by another user surfaces as the
            // ApplicationException thrown by QueryEditmode.
            QueryEditmode();
            try
            {
                WaWiAuswertungsPeriode neuePeriode = new WaWiAuswertungsPeriode(user);
                DateTime startDatum = new DateTime(jahrAnfang, monatAnfang, 1);
                DateTime endDatum = new DateTime(jahrEnde, monatEnde, 1);
                // Month difference between start and end, e.g. 1/Y to 12/Y gives 11. The new
                // period starts the month after the end and spans the same difference, here
                // 1/(Y+1) to 12/(Y+1); a one-month period gives 0 and a following one-month
                // period.
                int monateAnzahl = (endDatum.Year - startDatum.Year)*12 + (endDatum.Month - startDatum.Month);
                DateTime startDatumNeu = endDatum.AddMonths(1);
                DateTime endDatumNeu = startDatumNeu.AddMonths(monateAnzahl);
                neuePeriode.monatAnfang = startDatumNeu.Month;
                neuePeriode.jahrAnfang = startDatumNeu.Year;
                neuePeriode.monatEnde = endDatumNeu.Month;
                neuePeriode.jahrEnde = endDatumNeu.Year;
                // The new period is saved first, then this one is closed, then the settings point
                // to the new one. An exception between these steps leaves the earlier ones saved,
                // and finally still releases the lock.
                neuePeriode.Save();

                this.abgeschlossen = true;
                this.Save();

                WaWiEinrichtung currEinrichtung = WaWiEinrichtung.GetEinrichtung();
                currEinrichtung.AktAuswertungsPeriode = neuePeriode;
                currEinrichtung.Save();

                return neuePeriode;
            }
            finally
            {
                LeaveEditmode();
            }
        }

        public static WaWiAuswertungsPeriode GetLetzteAuswertungsPeriode()
        {
            // The period with the latest end year and month is chosen, and LIMIT 1 keeps only its
            // ID; with no stored period null is returned.
            string query = "SELECT wawiAuswertungsPeriodeID FROM wawiAuswertungsPeriode ORDER BY jahrEnde DESC, monatEnde DESC LIMIT 1";
            string isValid = User.Current.Datenbankverbindung.gettext(query);
            if (isValid == null)
                return null;
            return new WaWiAuswertungsPeriode(User.Current, Int32.Parse(isValid));
        }

        public bool PeriodeOK()
        {
            try
            {
                DateTime DatumAnfang = new DateTime(JahrAnfang, MonatAnfang, 1);
                // The end is the last day of the end month, so equal start and end months pass. A
                // month outside 1 to 12 or an invalid year makes the DateTime constructor throw,
                // and the method returns false.
                DateTime DatumEnde = new DateTime(JahrEnde, MonatEnde, DateTime.DaysInMonth(JahrEnde, MonatEnde));
                return DatumEnde > DatumAnfang;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void LeaveEditmode()
        {
            if (rowVersionInfo != null)
                rowVersionInfo.LeaveEditmode();
        }

        public bool QueryEditmode()
        {
            try
            {
                // On success the row is reloaded, overwriting unsaved field values; false comes
                // back when the lock's QueryEditmode returns false without throwing.
                if (rowVersionInfo.QueryEditmode())
                {
                    Load();
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException ex)
            {
                throw new ApplicationException("Diese AuswertungsPeriode kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird".Translate(ex.User.VollName));
            }
        }

        private DataRowLocker CreateDataRowLocker()
        {
            return new DataRowLocker(user, "WaWiAuswertungsPeriode", "WaWiAuswertungsPeriodeID", id);
        }
    }
}
