/*
 * Renames a group of tax position rows. The constructor captures the current user's connection,
 * the type, the year, the current position number and description, and the chart of accounts. The
 * caller sets KennzahlNeu and BezeichnungNeu, then Save runs one UPDATE over every matching row.
 * After a successful update, the new values become the current ones. For example, Kennzahl 81 with
 * KennzahlNeu 83 leaves Kennzahl at 83, so a later Save matches rows by 83.
 */
using System;
using FiBuModul.FiBuEinrichtung;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary.Base;
using DatabaseLibrary;

namespace FiBuModul.AuswertungsAufbau.Umsatzsteuer
{
    public class UStHauptPosition : IDatensatz, DatabaseLibrary.IDatabaseRow
    {
        private WindowsControlLibrary.Benutzerverwaltung.User user;

        private DatabaseLibrary.DB_Connection dbConn;
        private SachKontoRahmen skr;

        private bool modified;

        private bool isnew;

        private int id;

        public int Jahr;

        public int Kennzahl;

        /// <summary>
        /// KennzahlNeu and BezeichnungNeu are not set by the constructor and must be assigned
        /// before Save.
        /// </summary>
        public int KennzahlNeu;

        public string Bezeichnung;

        public string BezeichnungNeu;

        public PositionsTyp Typ;        

        public UStHauptPosition(PositionsTyp PosTyp, int Jahr, int Kz, string Bez, SachKontoRahmen SKR)
        {

            this.user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            this.dbConn = this.user.Datenbankverbindung;
            this.Typ = PosTyp;
            this.Jahr = Jahr;
            this.Kennzahl = Kz;
            this.Bezeichnung = Bez;
            this.skr = SKR;
        }     
        public bool IsNew
        {
            get
            {
                return this.isnew;
            }
        }

        public bool Modified
        {
            get
            {
                return this.modified;
            }
        }

        public int ID
        {
            get
            {
                return this.id;
            }
        }

        public void Delete()
        {
        }
        /// <summary>
        /// Only clears the flag; the Neu values and the current values stay as they are.
        /// </summary>
        public void Reject()
        {
        
            this.modified = false;
        }
        public void Save()
        {
            try 
            {
                // Matching uses the old Kennzahl and Bezeichnung together with the year, the type,
                // the SKR and Options -1 or 0. Rows with the same number but a different
                // description are left unchanged.
                dbConn.nonquery("UPDATE UStPositionen u SET u.aBezeichnung ='" + SqlText(this.BezeichnungNeu) + "', u.UstPosition = " + this.KennzahlNeu.ToString() + " WHERE  u.OPTIONS BETWEEN -1 AND 0 AND u.eTyp = " + ((int)this.Typ).ToString() + " AND u.jahr = " + this.Jahr.ToString() + " AND u.UstPosition = " + this.Kennzahl.ToString() + " AND u.aBezeichnung ='" + SqlText(this.Bezeichnung) + "' AND u.eSKR =" + this.skr.ID.ToString());
            }
            catch (Exception e)
            {
                throw (e);
            }
            // Reached only if the update did not throw, so a failed update leaves the current
            // values and the flags unchanged.
            this.Kennzahl = this.KennzahlNeu;
            this.Bezeichnung = this.BezeichnungNeu;
            this.modified = false;
            this.isnew = false;
        }
        public void SetModified()
        {
            this.modified = true;
        }

        /// <summary>
        /// Doubles backslashes and single quotes so the text can sit inside a quoted SQL literal,
        /// for example a'b becomes a''b. A null value is returned unchanged.
        /// </summary>
        private static string SqlText(string text)
        {
            if (text == null)
            {
                return text;
            }
            return text.Replace("\\", "\\\\").Replace("'", "''");
        }
    }
}
