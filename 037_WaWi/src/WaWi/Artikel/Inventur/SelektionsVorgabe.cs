/*
 * Stores named presets in table selektionsvorgaben: a kind (VorgArt), from/to values with texts, a
 * link mode, and either all Lager or a list of ZuordnungLagerselektionsvorlage rows. Load reads
 * the preset row, then, when AlleLager is false, one assignment object per matching row, and
 * finally derives display texts with ErmittleNamenVonBis. SaveVorgabe inserts the preset, commits,
 * and then inserts each assignment under the new key. user and dbConn are shared with subclasses;
 * with the parameterless constructor they stay null until Load sets them, so other instance
 * methods need the User constructor or a prior Load.
 */
using DatabaseLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.KategorienControls;

namespace WaWi.Artikel.Inventur
{
    public class SelektionsVorgabe
    {
        #region protected members

        /// <summary>
        /// Set by the User constructor or by Load; the static methods take their connection from
        /// the User they are given.
        /// </summary>
        protected User user;
        protected DB_Connection dbConn;

        #endregion protected members

        #region members

        public VorgVerknuepfung vorgVerknuepfung;
        /// <summary>
        /// Defaults to Artikelnummer, the one kind for which ErmittleNamenVonBis changes nothing.
        /// </summary>
        public VorgArt vorgArt = VorgArt.Artikelnummer;
        /// <summary>
        /// Filled with keys by ErmittleSelektVorgabe and never cleared in this class.
        /// </summary>
        public List<int> SelektVorgabeList = new List<int>();
        /// <summary>
        /// After Load, refers to the last assignment added to Lagerliste.
        /// </summary>
        public ZuordnungLagerselektionsvorlage Lagerzuordnung;
        public List<ZuordnungLagerselektionsvorlage> Lagerliste = new List<ZuordnungLagerselektionsvorlage>();
        public bool AlleLager;
        public bool Vorgabeersetzen;
        /// <summary>
        /// Range bounds whose meaning follows vorgArt: keys of a Kunden row or a Kategorie for
        /// Lieferant and Warengruppe, cast to int there, and plain numbers for the other kinds.
        /// </summary>
        public decimal BisID;
        public decimal VonID;
        /// <summary>
        /// Not set in this class; Lagerbuchungselektion.SaveVorgabe fills it with its new key.
        /// </summary>
        public int selektionsvorgabeID;
        /// <summary>
        /// Key of the stored preset, set by SaveVorgabe and handed to each assignment as its
        /// SelektionsvorlageID.
        /// </summary>
        public int ZuordnungsID;
        public string lager;
        public string Name;
        public string NameBis;
        public string NameVon;
        public string LagerVon; // Lagerbezeichnung
        public string LagerBis; // Lagerbezeichnung
        public int LagerVonID;
        public int LagerBisID;

        #endregion members

        #region Konstruktoren

        public SelektionsVorgabe()
        {
        }

        public SelektionsVorgabe(User User)
        {
            user = User;
            dbConn = user.Datenbankverbindung;
        }

        #endregion Konstruktoren

        #region public methods

        /// <summary>
        /// Appends the key of every row named Name to SelektVorgabeList without clearing it; no
        /// match leaves the list unchanged.
        /// </summary>
        public void ErmittleSelektVorgabe(string Name)
        {
            using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT SelektionsvorgabeID " +
                                                      "FROM selektionsvorgaben WHERE aName=" + DbTools.ValueToDBValue(Name)))
            {
                while (dr.Read())
                {
                    SelektVorgabeList.Add(dr.GetInt32("SelektionsvorgabeID"));
                }
            }
        }

        #endregion public methods

        #region private/protected methods

        /// <summary>
        /// Overwrites NameVon and NameBis from VonID and BisID according to vorgArt; for
        /// Artikelnummer no branch runs, so the texts stay as they were, such as aVon and aBis from
        /// Load. For Lieferant the decimal IDs are truncated to int and looked up as Kunden: VonID
        /// 12.0 gives the FirmBez1 of Kunden 12. Warengruppe uses only VonID and empties NameBis.
        /// </summary>
        protected void ErmittleNamenVonBis()
        {
            if (vorgArt == VorgArt.AlleArtikel)
            {
                NameVon = Sprachtools.Translate("alle");
                NameBis = NameVon;
            }
            else if (vorgArt == VorgArt.Lieferant)
            {
                Kunden kunden = new Kunden((int)VonID);
                NameVon = kunden.FirmBez1;
                kunden = new Kunden((int)BisID);
                NameBis = kunden.FirmBez1;
            }
            else if (vorgArt == VorgArt.Mindestmenge)
            {
                NameVon = VonID.ToString();
                NameBis = BisID.ToString();
            }
            else if (vorgArt == VorgArt.Mindestwert)
            {
                NameVon = VonID.ToString();
                NameBis = BisID.ToString();
            }
            else if (vorgArt == VorgArt.Warengruppe)
            {
                Kategorie Warengruppe = new Kategorie(user, (int)VonID);
                NameVon = Warengruppe.Bezeichnung;
                NameBis = "";
            }
            else if (vorgArt == VorgArt.Einlagerungszeitpunkt)
            {
                NameVon = VonID.ToString();
                NameBis = BisID.ToString();
            }
        }

        #endregion private/protected methods

        #region public methods

        /// <summary>
        /// Any failure in the try, including the no-row case, reaches the caller only as one
        /// ApplicationException with the loading message. Lagerliste is not cleared, so loading
        /// twice into one object appends the assignments again.
        /// </summary>
        public void Load(User User, int ID)
        {
            user = User;
            dbConn = user.Datenbankverbindung;
            try
            {
                using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM selektionsvorgaben " +
                                                        "WHERE SelektionsvorgabeID=" + ID.ToString()))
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
                    NameVon = dr.GetString("aVon");
                    NameBis = dr.GetString("aBis");
                    vorgVerknuepfung = (VorgVerknuepfung)dr.GetInt32("eVerknuepfung");
                    AlleLager = dr.GetBoolean("bAlleLager");
                    LagerVon = dr.GetString("aLagerVon");
                    LagerBis = dr.GetString("aLagerBis");
                    LagerVonID = dr.GetInt32("LagerVonID");
                    LagerBisID = dr.GetInt32("LagerBisID");
                }
                // Assignment rows are read only when the preset is not for all Lager; each row's
                // key makes the ZuordnungLagerselektionsvorlage constructor run its own query.
                if (!AlleLager)
                {
                    using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM zuordnunglagerselektionvorlage " +
                                                       "WHERE SelektionsvorlageID=" + ID.ToString()))
                    {
                        while (dr.Read())
                        {
                            Lagerzuordnung = new ZuordnungLagerselektionsvorlage(user, ZuordnungsID, dr.GetInt32("LagerSelektionsVorlageID"));
                            Lagerliste.Add(Lagerzuordnung);
                        }
                    }
                }
            }
            catch
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Daten aus Selectionsvorgaben aufgetreten."));
            }
            // Runs after the reads, so for every kind except Artikelnummer the stored aVon and
            // aBis are replaced by freshly derived texts.
            ErmittleNamenVonBis();
        }

        /// <summary>
        /// The preset is committed before any assignment is written, and each Insert uses its own
        /// transaction, so a failing assignment leaves the preset row and the earlier assignments
        /// stored while the exception goes on to the caller.
        /// </summary>
        public void SaveVorgabe()
        {
            try
            {
                dbConn.BeginTransaction();
                ZuordnungsID = dbConn.InsertValues_ID("selektionsvorgaben", new[] {new Parameter("eArt", (int)vorgArt),
                                                                new Parameter("aName", Name),
                                                                new Parameter("aVon", NameVon),
                                                                new Parameter("fpVon", VonID),
                                                                new Parameter("aBis", NameBis),
                                                                new Parameter("fpBis", BisID),
                                                                new Parameter("eVerknuepfung", (int)vorgVerknuepfung),
                                                                new Parameter("bAlleLager", AlleLager),
                                                                new Parameter("aLagerVon", LagerVon ?? ""),
                                                                new Parameter("aLagerBis", LagerBis ?? ""),
                                                                new Parameter("LagerVonID", LagerVonID),
                                                                new Parameter("LagerBisID", LagerBisID)});
                dbConn.Commit();

                if (Lagerliste != null && Lagerliste.Count != 0 && !AlleLager)
                {
                    foreach (ZuordnungLagerselektionsvorlage item in Lagerliste)
                    {
                        // Needed before Insert: the key becomes the assignment's
                        // SelektionsvorlageID, by which Load finds it again.
                        item.ZuordnungvorlageID = ZuordnungsID;
                        item.Insert();
                    }
                }
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Deletes every preset row with this name in its own transaction; rows in
        /// zuordnunglagerselektionvorlage are not touched by this statement.
        /// </summary>
        public static void LöschenVorgabe(User User,string Name)
        {
            DB_Connection dbConn = User.Datenbankverbindung;
            try
            {
                dbConn.BeginTransaction();
                dbConn.nonquery("DELETE FROM selektionsvorgaben " +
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
        /// Returns true only when no stored aName matches Name exactly; the comparison is ordinal
        /// and case-sensitive and stops at the first hit.
        /// </summary>
        public static bool NamePruefen(User User, string Name)
        {
            using (IDataReaderEx dr = User.Datenbankverbindung.getResultReaderEx("SELECT aName FROM selektionsvorgaben"))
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
