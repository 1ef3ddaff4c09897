/*
 * Holds one line item of a report identified by QStID (row, column, amount, code number and label)
 * and writes it to the qstmeldungpositionen table through the current user's database connection.
 * Save inserts a row and keeps the value returned by InsertValues_ID in QStPosID, which ID, Delete
 * and Reject then rely on. New objects start flagged as new and modified. Save leaves these flags
 * unchanged, so callers or Reject must reset them.
 */
using System;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PeriodenAbschluss.Quellensteuer
{
    #region QStMeldungPosition 
    public class QStMeldungpositionen : IDatensatz, IDatabaseRow
    {
        #region Member Variables

        /// <summary>
        /// Taken from User.Current when the object is constructed; every query of this item goes
        /// through it.
        /// </summary>
        private DB_Connection dbConn;

        private User user;
        private bool deleted;
        private bool isNew;
        private bool modified;

        public decimal Betrag;
        public int Kennzahl;
        private int options = 0;
        /// <summary>
        /// Key of the stored row; stays 0 until Save assigns it.
        /// </summary>
        public int QStPosID;
        public int QStSpalte = 0;

        /// <summary>
        /// Key of the parent report, written to the QStMeldungID column.
        /// </summary>
        public int QStID;
        public int QStZeile = 0;
        public string Bezeichnung;
        private string qstPositionID;
        #endregion Member Variables
        #region Constructors
        /// <summary>
        /// Row, column and amount keep their defaults of 0 and Bezeichnung stays null until set.
        /// </summary>
        public QStMeldungpositionen(int QStID)
        {
            user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;

            this.QStID = QStID;
            isNew = true;
            modified = true;
        }

        /// <summary>
        /// Bezeichnung is not set here, so it stays null unless assigned before Save.
        /// </summary>
        public QStMeldungpositionen(int QStID, int Zeile, int Spalte, decimal Betrag, int Kennzahl, int Option)
        {
            user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;

            this.QStID = QStID;
            this.QStZeile = Zeile;
            this.QStSpalte = Spalte;
            this.Betrag = Betrag;
            this.Kennzahl = Kennzahl;
            this.options = Option;
            isNew = true;
            modified = true;
        }

        #endregion Constructors
        #region IDatabaseRow Members

        public bool Deleted
        {
            get
            {
                return deleted;
            }
            set
            {
                deleted = value;
            }
        }

        public bool IsNew
        {
            get
            {
                return isNew;
            }
            set
            {
                isNew = value;
            }
        }

        public bool Modified
        {
            get
            {
                return modified;
            }
            set
            {
                modified = value;
            }
        }

        #endregion IDatabaseRow Members
        #region IDatensatz Members

        public int ID
        {
            get
            {
                return QStPosID;
            }
        }

        public string QstPositionID
        {
            get
            {
                return qstPositionID;
            }
            set
            {
                qstPositionID = value;
            }
        }

        /// <summary>
        /// Objekt aus der Datenbank löschen
        /// </summary>
        public void Delete()
        {
            try
            {
                // The ID is an int, so concatenating it adds only digits. No parameters are
                // passed.
                dbConn.nonquery("DELETE FROM qstmeldungpositionen WHERE ID=" + QStPosID.ToString(), new DatabaseLibrary.Parameter[0]);
                deleted = true;
            }
            catch (ApplicationException)
            {
                // Only ApplicationException is caught and reported through the deleted flag; other
                // exceptions reach the caller.
                deleted = false;
            }
        }

        public void Reject()
        {
            // A new item is rolled back by deleting the row stored under QStPosID. isNew is
            // cleared first, so a second Reject does not delete again.
            if (isNew)
            {
                isNew = false;
                this.Delete();
            }
            modified = false;
        }

        /// <summary>
        /// Objekt in die Datenbank speichern
        /// </summary>
        public void Save()
        {
            // Every call inserts a fresh row and replaces QStPosID; an existing row is never
            // updated, so saving twice leaves two rows.
            QStPosID = dbConn.InsertValues_ID("qstmeldungpositionen",
                new Parameter("QStMeldungID", QStID),
                new Parameter("aBezeichnung", Bezeichnung),
                new Parameter("fpBetrag", Betrag),
                new Parameter("Kennzahl", Kennzahl),
                new Parameter("QStZeile", QStZeile),
                new Parameter("QStSpalte", QStSpalte));
        }

        /// <summary>
        /// Setzt den Modified Status
        /// </summary>
        public void SetModified()
        {
            modified = true;
        }

        #endregion IDatensatz Members
    }

    #endregion QStMeldungPosition 
}
