/*
 * Loads, creates, deletes and sums profit-and-loss line positions stored in the database, using
 * the connection taken from the user passed to each constructor. The loading constructor fills the
 * fields from one guvpositionen row by ID, and GuVPositionLaden first looks up that ID from a
 * GuVZeile text. WertErmitteln uses the five group IDs as a hierarchy and sums fpWert1 over the
 * matching rows. The IsNew, Modified and Deleted flags record the row's state; Reject relies on
 * IsNew to decide whether to call Delete.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Text;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using Fenvito;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using System.Windows.Forms;
using System.Linq;

namespace FiBuModul
{
    //=============================
    public class GuVPosition : IDatensatz, IDatabaseRow
    //=============================
    {
        //===================
        #region Variablen
        #endregion
        //===================

        private DB_Connection dbConn;
        /// <summary>
        /// Set by both constructors; its Datenbankverbindung becomes dbConn, which every database
        /// call in the class uses.
        /// </summary>
        private Benutzerverwaltung.User user;
        public decimal Betrag;
        public int PeriodeID;
        public string dateBeginn;
        public string GuVZeile;
        public string dateEnde;
        /// <summary>
        /// Key of the loaded row; ID returns it and Delete uses it in its WHERE clause.
        /// </summary>
        public int GuVPositionID;
        public string Bezeichnung;
        public int Periode;
        public int Jahr;

        /// <summary>
        /// State flags: deleted is set by Delete, isNew tells Reject whether to delete, and
        /// modified is cleared by Reject.
        /// </summary>
        private bool deleted;
        private bool isNew;
        private bool modified;

        //===================
        #region Properties
        #endregion
        //===================

        /// <summary>
        /// ID, die für das DB_Row  - Interface benötigt wird.
        /// </summary>
        public int ID
        {
            get
            {
                return GuVPositionID;
            }
        }

        //===============================
        #region IDatensatz Member

        public bool IsNew { get { return isNew; } set { isNew = value; } }


        public void SetModified() { modified = true; }

        public bool Modified { get { return modified; } set { modified = value; } }
        #endregion
        //===============================

        private int gruppeID1;
        /// <summary>
        /// WertErmitteln reads the five group levels in order and treats the first level that is
        /// zero as the end of the hierarchy.
        /// </summary>
        public int GruppeID1
        {
            get {
                    return gruppeID1;
                }
            set {
                     gruppeID1 = value;
                }
        }
        private int gruppeID2;
        public int GruppeID2
        {
            get
            {
                return gruppeID2;
            }
            set
            {
                gruppeID2 = value;
            }
        }
        private int gruppeID3;
        public int GruppeID3
        {
            get
            {
                return gruppeID3;
            }
            set
            {
                gruppeID3 = value;
            }
        }
        private int gruppeID4;
        public int GruppeID4
        {
            get
            {
                return gruppeID4;
            }
            set
            {
                gruppeID4 = value;
            }
        }
        private int gruppeID5;
        public int GruppeID5
        {
            get
            {
                return gruppeID5;
            }
            set
            {
                gruppeID5 = value;
            }
        }

        private decimal wert1;
        /// <summary>
        /// Loaded from fpWert1, summed over positions by WertErmitteln and returned directly when
        /// all five group levels are non-zero.
        /// </summary>
        public decimal Wert1
        {
            get
            {
                return wert1;
            }
            set
            {
                wert1 = value;
            }
        }
        private decimal wert2;
        public decimal Wert2
        {
            get
            {
                return wert2;
            }
            set
            {
                wert2 = value;
            }
        }

public System.Collections.IList GuVPositionenList = new System.Collections.ArrayList();
        public GuVPosition(Benutzerverwaltung.User user)
        {
            this.user = user;
            // The connection must be taken before the insert below, which uses it.
            dbConn = user.Datenbankverbindung;
            //------------------
            isNew = true;
            // Marks the object as new, so a later Reject calls Delete.
            modified = true;
            //------------------
            dbConn.InsertValues("guv",
             new Parameter("fpBetrag",Betrag),
             new Parameter("aBezeichnung",Bezeichnung)
             );
        }
        /// <summary>
        /// Laden des GuVPositions
        /// </summary>
        public GuVPosition(Benutzerverwaltung.User user, int id)
        {
            this.user = user;
            dbConn = user.Datenbankverbindung;
            //------------------
            isNew = false;
            // Stays true after loading; only Reject clears it.
            modified = true;
            GuVPositionID = id;
            // The integer ID is concatenated into the query; the tab separates the table name from
            // WHERE.
            using (IDataReaderEx readerInfo = dbConn.getResultReaderEx("SELECT * FROM guvpositionen" +
                            "\tWHERE GuVPositionID=" + GuVPositionID))
            {
                // Only the first row is read; with no row the constructor throws instead of
                // returning an empty object.
                if (readerInfo.Read())
                {
                    GuVZeile = readerInfo.GetString("aGuVZeile");
                    Bezeichnung = readerInfo.GetString("aBezeichnung");
                    gruppeID1 = readerInfo.GetNullsafeInt("gruppeID1");
                    gruppeID2 = readerInfo.GetNullsafeInt("gruppeID2");
                    gruppeID3 = readerInfo.GetNullsafeInt("gruppeID3");
                    gruppeID4 = readerInfo.GetNullsafeInt("gruppeID4");
                    gruppeID5 = readerInfo.GetNullsafeInt("gruppeID5");
                    wert1 = readerInfo.GetDecimal("fpWert1");
                    wert2 = readerInfo.GetDecimal("fpWert2");
                }
                else
                {
                    // Thrown with a translated message, which also happens for the -1 that
                    // GuVPositionLaden passes when no ID was found, unless a row with that ID
                    // exists.
                    throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die GuV - Position wurde nicht gefunden"));
                }
            }
        }

        //---------------------------
        #region Member-Functions (Public)
        //---------------------------

        public void Delete()
        {
            // Only ApplicationException is caught and turns into deleted = false; other exceptions
            // from nonquery reach the caller and leave deleted unchanged.
            try
            {
                dbConn.nonquery("Delete  from guv" +
                                "  where GuVPositionID=" + ID);
                deleted = true;
            }
            catch (ApplicationException)
            {
                deleted = false;
            }
        }
        /// <summary>
        /// Stellt fest ob die Position gelöscht wurde
        /// </summary>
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
        public void Reject()
        {
            // A new position is deleted on reject. isNew is cleared first, so a second Reject does
            // not delete again.
            if (isNew)
            {
                isNew = false;
                Delete();
            }
            // Cleared in both branches, so after Reject the object counts as unmodified.
            modified = false;
        }
        public void Save()
        {
            // Each call inserts a row through InsertValues with only Betrag and Bezeichnung; the
            // group IDs, values and GuVZeile are not passed.
            dbConn.InsertValues("guv", 
            new Parameter("fpBetrag",Betrag),
             new Parameter("aBezeichnung",Bezeichnung)
             );
        }

        public decimal WertErmitteln()
        {
            // The first group level that is zero sets how much of the hierarchy filters the sum.
            // Example: GruppeID1 = 3, GruppeID2 = 7 and GruppeID3 = 0 sum fpWert1 over all rows
            // with GruppeID1 = 3 and GruppeID2 = 7. Levels after the first zero are ignored.
            if (GruppeID2 == 0)
            {
                // decimal.Parse reads the text returned by gettext using the current culture's
                // number format.
                return decimal.Parse(dbConn.gettext("select sum(fpWert1)" +
                                                   " from GuVPositionen" +
                                                   " where GruppeID1 =" + GruppeID1
                                                   ));
            }
            else
                if (GruppeID3 == 0)
                {
                    return decimal.Parse(dbConn.gettext("select sum(fpWert1)" +
                                                       " from GuVPositionen" +
                                                       " where GruppeID1 =" + GruppeID1 +
                                                       " and  GruppeID2 =" + GruppeID2));
                }
                else
                    if (GruppeID4 == 0)
                    {
                        return decimal.Parse(dbConn.gettext("select sum(fpWert1)" +
                                   " from GuVPositionen" +
                                   " where GruppeID1 =" + GruppeID1 +
                                   " and  GruppeID2 =" + GruppeID2 +
                                   " and  GruppeID3 =" + GruppeID3));
                    }
                    else
                        if (GruppeID5 == 0)
                        {
                            return decimal.Parse(dbConn.gettext("select sum(fpWert1)" +
                                       " from GuVPositionen" +
                                       " where GruppeID1 =" + GruppeID1 +
                                       " and  GruppeID2 =" + GruppeID2 +
                                       " and  GruppeID3 =" + GruppeID3 +
                                       " and  GruppeID4 =" + GruppeID4));
                        }
                        else
                        {
                            // With all five levels set, the position is a leaf, so its own loaded
                            // value is returned without a query.
                            return wert1;
                        }

        }

        public static GuVPosition GuVPositionLaden(Benutzerverwaltung.User user, string nummer)
        {
            // Single quotes in nummer are doubled to keep the SQL literal closed, and a null
            // nummer becomes an empty string.
            string DatentraegerID = user.Datenbankverbindung.gettext("SELECT GuVPositionID " +
                                                       "FROM guvpositionen " +
                                                       "WHERE aGuVZeile='" + (nummer ?? string.Empty).Replace("'", "''") + "'");

            // A null result is treated as no matching GuVZeile and passed on as ID -1.
            if (DatentraegerID == null)
            {
                return new GuVPosition(user, -1);
            }
            else
            {
                // The ID arrives as text and is parsed before loading the full row through the ID
                // constructor.
                return new GuVPosition(user, int.Parse(DatentraegerID));
            }

        }

        //-----------------------------
        #endregion Member-Functions
        //-----------------------------
    }
}
