/*
 * Stores named presets in table lagerbuchungselektion: the inherited kind, name, from/to values
 * and link mode, plus IDs of a source and a target Lager, Lagerbereich and place. Load reads one
 * row by key, then derives display texts through the inherited ErmittleNamenVonBis and through
 * ErmittleLagernamen. SaveVorgabe inserts a new row and keeps its key, and Update writes back to
 * the row named by ZuordnungsID, so it needs Load or SaveVorgabe first. The static LöschenVorgabe
 * and NamePruefen work by name without an instance. The base's same-named methods are not virtual,
 * so these members hide them, and a call through a SelektionsVorgabe reference runs the base
 * version against selektionsvorgaben.
 */
using DatabaseLibrary;
using System;
using System.Data;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.KategorienControls;

namespace WaWi.Artikel.Inventur
{
    public class Lagerbuchungselektion : SelektionsVorgabe
    {
        #region Konstruktoren

        /// <summary>
        /// Filled by Load from the row and written back by SaveVorgabe and Update;
        /// ErmittleLagernamen turns the Lager and Lagerbereich IDs into the text fields below.
        /// </summary>
        public int ausgangsLagerOrtID;
        public int ausgangsLOBereichID;
        public int ausgangsLOPlatzID;
        public int zielLagerOrtID;
        public int zielLOBereichID;
        public int zielLOPlatzID;
        public string ausgangsLagerOrt;
        public string ausgangsLOBereich;
        public string ausgangsLOPlatz;
        public string zielLagerOrt;
        public string zielLOBereich;
        public string zielLOPlatz;

        /// <summary>
        /// The base constructor takes the User and its Datenbankverbindung, which
        /// ErmittleSelektVorgabe, SaveVorgabe and Update then use.
        /// </summary>
        public Lagerbuchungselektion(User User) : base(User)
        {
        }

        public Lagerbuchungselektion(User User, int ID) : this(User)
        {
            // user is the field the chained constructor has just set from User; Load assigns it
            // again and reads row ID.
            Load(user, ID);
        }

        #endregion 

        #region public methods
        /// <summary>
        /// Builds a Lager and a LagerBereich for each side from the stored IDs and copies their
        /// Bezeichnung values, so it depends on Load having set those IDs first.
        /// </summary>
        private void ErmittleLagernamen()
        {
            LagerBereich Ausgangslagerbereich = new LagerBereich(new Lager(ausgangsLagerOrtID), ausgangsLOBereichID);
            ausgangsLagerOrt = Ausgangslagerbereich.Lager.Bezeichnung;
            ausgangsLOBereich = Ausgangslagerbereich.Bezeichnung;
            LagerBereich ZielLagerbereich = new LagerBereich(new Lager(zielLagerOrtID), zielLOBereichID);
            zielLagerOrt = ZielLagerbereich.Lager.Bezeichnung;
            zielLOBereich = ZielLagerbereich.Bezeichnung;
        }

        /// <summary>
        /// Appends the key of every row whose aName equals Name to the inherited SelektVorgabeList
        /// without clearing it, so repeated calls pile up entries and several rows with one name
        /// give several keys; no match leaves the list as it was.
        /// </summary>
        public void ErmittleSelektVorgabe(string Name)
        {
            using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT LagerbuchungselektionID " +
                                                      "FROM lagerbuchungselektion WHERE aName=" + DbTools.ValueToDBValue(Name)))
            {
                while (dr.Read())
                {
                    SelektVorgabeList.Add(dr.GetInt32("LagerbuchungselektionID"));
                }
            }
        }

        /// <summary>
        /// Any failure inside the try, including the no-row case thrown just below, reaches the
        /// caller as one ApplicationException with the loading message; the name lookups at the end
        /// run outside the try and pass their own exceptions through.
        /// </summary>
        public void Load(User User, int ID)
        {
            user = User;
            dbConn = user.Datenbankverbindung;
            try
            {
                using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM lagerbuchungselektion " +
                                                         "WHERE LagerbuchungselektionID=" + ID.ToString()))
                {
                    if (!dr.Read())
                    {
                        throw new ApplicationException(Sprachtools.Translate(
                            "Fehler beim Lesen der Daten aus Selectionsvorgaben aufgetreten."));
                    }
                    vorgArt = VorgArt.GetByID(dr.GetInt32("eArt"));
                    Name = dr.GetString("aName");
                    VonID = dr.GetDecimal("fpVon");
                    BisID = dr.GetDecimal("fpBis");
                    // A plain enum cast, so any stored integer becomes a VorgVerknuepfung value
                    // without a range check.
                    vorgVerknuepfung = (VorgVerknuepfung)dr.GetInt32("eVerknuepfung");
                    ausgangsLagerOrtID = dr.GetInt32("AusgangsLagerOrtID");
                    ausgangsLOBereichID = dr.GetInt32("AusgangsLOBereichID");
                    ausgangsLOPlatzID = dr.GetInt32("AusgangsLOPlatzID");
                    zielLagerOrtID = dr.GetInt32("ZiellagerOrtID");
                    zielLOBereichID = dr.GetInt32("ZielLOBereichID");
                    zielLOPlatzID = dr.GetInt32("ZielLOPlatzID");
                    // Records the loaded key so that a later Update targets this same row.
                    ZuordnungsID = ID;
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Sprachtools.Translate(
                        "Fehler beim Laden der Daten aus Selectionsvorgaben aufgetreten."));
            }
            // Runs last because both lookups read vorgArt, VonID, BisID and the Lager IDs set
            // above.
            ErmittleNamenVonBis();
            ErmittleLagernamen();
        }

        /// <summary>
        /// Inserts all fields in one transaction; a failure rolls it back and the exception goes on
        /// to the caller. Name uniqueness is not tested here; NamePruefen is the separate check.
        /// </summary>
        public void SaveVorgabe()
        {
            try
            {
                dbConn.BeginTransaction();
                // The new ID goes into selektionsvorgabeID and into ZuordnungsID, on which Update
                // keys.
                selektionsvorgabeID = dbConn.InsertValues_ID("lagerbuchungselektion", new[] {new Parameter("eArt", (int)vorgArt),
                                                                new Parameter("aName", Name),
                                                                new Parameter("fpVon", VonID),
                                                                new Parameter("fpBis", BisID),
                                                                new Parameter("eVerknuepfung", (int)vorgVerknuepfung),
                                                                new Parameter("AusgangsLagerOrtID", ausgangsLagerOrtID),
                                                                new Parameter("AusgangsLOBereichID", ausgangsLOBereichID),
                                                                new Parameter("AusgangsLOPlatzID", ausgangsLOPlatzID),
                                                                new Parameter("ZiellagerOrtID", zielLagerOrtID),
                                                                new Parameter("ZielLOBereichID", zielLOBereichID),
                                                                new Parameter("ZielLOPlatzID", zielLOPlatzID)});
                ZuordnungsID = selektionsvorgabeID;
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Writes the current fields to the row whose key is ZuordnungsID inside one transaction;
        /// aName is not among the columns, so the stored name stays unchanged.
        /// </summary>
        public void Update()
        {
            try
            {
                dbConn.BeginTransaction();
                dbConn.UpdateValues("lagerbuchungselektion","LagerbuchungselektionID="+ZuordnungsID, new[] {new Parameter("eArt", (int)vorgArt),
                                                                new Parameter("eVerknuepfung", (int)vorgVerknuepfung),
                                                                new Parameter("AusgangsLagerOrtID", ausgangsLagerOrtID),
                                                                new Parameter("AusgangsLOBereichID", ausgangsLOBereichID),
                                                                new Parameter("AusgangsLOPlatzID", ausgangsLOPlatzID),
                                                                new Parameter("ZiellagerOrtID", zielLagerOrtID),
                                                                new Parameter("ZielLOBereichID", zielLOBereichID),
                                                                new Parameter("ZielLOPlatzID", zielLOPlatzID),
                                                                new Parameter("fpVon", VonID),
                                                                new Parameter("fpBis", BisID)});
                    dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Deletes every row with this name inside its own transaction on the User's connection, so
        /// with duplicate names all of them go.
        /// </summary>
        public static void LöschenVorgabe(User User, string Name)
        {
            DB_Connection dbConn = User.Datenbankverbindung;
            try
            {
                dbConn.BeginTransaction();
                dbConn.nonquery("DELETE FROM lagerbuchungselektion " +
                                "WHERE aName=" + DbTools.ValueToDBValue(Name));
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Returns false at the first stored aName equal to Name and true when there is none;
        /// string == is ordinal and case-sensitive, so with "Lager A" stored, "lager a" gives true.
        /// </summary>
        public static bool NamePruefen(User User, string Name)
        {
            using (IDataReaderEx dr = User.Datenbankverbindung.getResultReaderEx("SELECT aName FROM lagerbuchungselektion"))
            {
                while (dr.Read())
                {
                    if (dr.GetString("aName") == Name)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        #endregion public methods
    }
}
