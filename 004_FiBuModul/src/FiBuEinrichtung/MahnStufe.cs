/*
 * Represents one dunning level as a row of the mahnstufe table, with its fee, interest rate, grace
 * days, a max-level flag, a description and two multilingual texts referenced by ID. The
 * constructor that takes a number either loads that row or, when it is missing, inserts each level
 * from the current highest number up to the requested one, each built from its predecessor. Save
 * saves both texts and then writes the edited values to the row matched by MahnStufeID. Reject
 * deletes the row only while it is still the unsaved one the constructor inserted, so Save and
 * Reject are alternatives.
 */
using System;
using WindowsControlLibrary;
using DatabaseLibrary;
using WindowsControlLibrary.SpecialControls;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using FiBuModul.FiBuEinrichtung;

namespace FiBuModul.FiBuEinrichtung
{
    public class MahnStufe
    {
        public const string defaultSprache = "Deutsch";

        #region private member
        private MehrsprachenText mahnText;
        private MehrsprachenText mahnstufenText;
        private User user;
        private DB_Connection dbConn;

        /// <summary>
        /// True only while the row was inserted by the constructor and not yet saved; Reject uses
        /// it to decide whether to delete.
        /// </summary>
        private bool isnew;
        private bool maxMahnStufe;
        private bool modified;

        private decimal gebühr;
        private decimal zinssatz;

        private int kulanztage;
        private int mahnStufeID;
        private int mahnStufeNr;
        /// <summary>
        /// Text IDs read from the row; the MahnText and MahnstufenText getters use them to load the
        /// texts lazily.
        /// </summary>
        private int mahnTextID;
        private int mahnStufenTextID;
        private string bezeichnung = "";

        #endregion

        #region public
        public MehrsprachenText MahnText
        {
            get
            {
                // The text is loaded on first access only when the stored ID is valid; otherwise
                // this returns null, or whatever was assigned through the setter.
                if (mahnText == null && DatensatzToolkit.IsValidID(mahnTextID))
                {
                    mahnText = new MehrsprachenText(mahnTextID);
                }
                return mahnText;
            }
            set
            { mahnText = value; }
        }

        public MehrsprachenText MahnstufenText
        {
            get
            {
                if (mahnstufenText == null && DatensatzToolkit.IsValidID(mahnStufenTextID))
                {
                    mahnstufenText = new MehrsprachenText(mahnStufenTextID);
                }
                return mahnstufenText;
            }
            set
            { mahnstufenText = value; }
        }

        public bool Modified
        {
            get { return modified; }
        }

        public string Bezeichnung
        {
            get { return bezeichnung; }
            // Null from the setter is stored as an empty string.
            set { bezeichnung = value ?? ""; }
        }

        public decimal Gebühr
        {
            get { return gebühr; }
            set { gebühr = value; }
        }

        public decimal Zinssatz
        {
            get { return zinssatz; }
            set { zinssatz = value; }
        }

        public int Kulanztage
        {
            get { return kulanztage; }
            set { kulanztage = value; }
        }

        public bool MaxMahnStufe
        {
            get { return maxMahnStufe; }
            set { maxMahnStufe = value; }
        }

        public int MahnStufeID
        {
            get { return mahnStufeID; }
            set { mahnStufeID = value; }
        }

        public int MahnStufeNr
        {
            get { return mahnStufeNr; }
            set { mahnStufeNr = value; }
        }

        /// <summary>
        /// gibt die Nummer der aktuell hoechsten Mahnstufe in der Datenbank zurueck
        /// </summary>
        public int MaxVorhandeneMahnSt
        {
            get
            {
                // MAX over the Nummer column; a null scalar yields -1, which makes the
                // constructor's fill loop start by inserting level 0.
                object objMax = dbConn.getScalar("SELECT MAX(Nummer) FROM mahnstufe");
                if (objMax != null)
                {
                    return Convert.ToInt32(objMax);
                }
                else
                {
                    return -1;
                }
            }
        }

        public void Delete()
        {
        }

        private void DeleteNew()
        {
            // Removes the row by its current ID and, for both texts, the textzuordnung and
            // sprachtext rows keyed by the text's ID; the getters are used, so texts are loaded
            // first if needed.
            dbConn.nonquery("DELETE FROM mahnstufe WHERE MahnStufeID=" + MahnStufeID.ToString());
            dbConn.nonquery("DELETE FROM textzuordnung WHERE TextZuordnungID=" + MahnText.ID.ToString());
            dbConn.nonquery("DELETE FROM sprachtext WHERE TexteID=" + MahnText.ID.ToString());
            dbConn.nonquery("DELETE FROM textzuordnung WHERE TextZuordnungID=" + MahnstufenText.ID.ToString());
            dbConn.nonquery("DELETE FROM sprachtext WHERE TexteID=" + MahnstufenText.ID.ToString());
        }

        public void Reject()
        {
            // After Save, or for a row that was loaded, this does nothing.
            if (isnew)
            {
                DeleteNew();
            }
        }

        public void Save()
        {
            // Nummer and MahnStufeID are not in the update list, so the row keeps its number and
            // key.
            ParameterArray arr = new ParameterArray(new Parameter[] {
                                                    new Parameter("fpGebuehr", Gebühr),
                                                    new Parameter("fpZinssatz", Zinssatz),
                                                    new Parameter("Kulanztage", Kulanztage),
                                                    new Parameter("bMaxMahnstufe", maxMahnStufe),
                                                    new Parameter("aBezeichnung", bezeichnung) });

            // Each text is saved before its ID is added to the list; a null text leaves its column
            // out of the update.
            if (MahnText != null)
            {
                MahnText.Save();
                arr.Add(new Parameter("MahnTextID",DB_Connection.NullsafeInt(mahnText.ID)));
            }
            if (MahnstufenText != null)
            {
                MahnstufenText.Save();
                arr.Add(new Parameter("MahnstufentextID", DB_Connection.NullsafeInt(mahnstufenText.ID)));
            }

            dbConn.UpdateValues("mahnstufe", "MahnStufeID=" + mahnStufeID.ToString(), arr.ToArray());

            // From here on Reject no longer deletes the row.
            isnew = false;
        }

        public void SetModified()
        {
            modified = true;
        }
        #endregion

        /// <summary>
        /// Stores only the user and sets no database connection.
        /// </summary>
        public MahnStufe(User User)
        {
            user = User;
        }

        public MahnStufe(User User, int MahnStNr)
        {
            user = User;
            dbConn = User.Datenbankverbindung;
            MahnStufeNr = MahnStNr;

            // The row is looked up by its level number, not by its ID.
            using (DataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM mahnstufe WHERE Nummer="
                + MahnStufeNr.ToString()))
            {
                if (reader.Read())
                {
                    kulanztage = reader.GetInt32("Kulanztage");
                    maxMahnStufe = reader.GetBoolean("bMaxMahnStufe");
                    mahnStufeID = reader.GetInt32("MahnStufeID");
                    mahnStufenTextID = reader.GetNullsafeInt("MahnstufentextID");
                    mahnTextID = reader.GetNullsafeInt("MahnTextID");
                    bezeichnung = reader.GetNullsafeString("aBezeichnung");

                    zinssatz = reader.GetDecimal("fpZinssatz");
                    gebühr = reader.GetDecimal("fpGebuehr");

                    reader.Close();

                    // Levels below the configured interest level report a zero rate whatever the
                    // row holds; with ZinsenMahnStufe 2, level 1 reports 0.
                    if (MahnStNr < FiBuParameter.GetFibuParameter(User, false).ZinsenMahnStufe)
                    {
                        zinssatz = 0;
                    }
                    isnew = false;
                }
                else
                {
                    reader.Close();

                    // No row has this number, so the missing levels are inserted one after
                    // another.
                    int lastMahnSt = MaxVorhandeneMahnSt;

                    FiBuParameter fibuPar = FiBuParameter.GetFibuParameter(user);
                    // Example: highest existing 2, requested 4: i=2 inserts level 3 built from
                    // level 2, then i=3 inserts level 4 built from the just-inserted level 3, and
                    // the fields end up holding level 4's values. With an empty table lastMahnSt
                    // is -1, so the first pass inserts level 0.
                    for (int i = lastMahnSt; i < MahnStufeNr; i++)
                    {
                        int id = i + 1;
                        if (id > 0)
                        {
                            // Recursive load of the preceding level, which exists either from the
                            // start or from the previous pass.
                            MahnStufe vorherigeMahnstufe = new MahnStufe(user, i);
                            gebühr = vorherigeMahnstufe.Gebühr;
                            kulanztage = vorherigeMahnstufe.Kulanztage;
                            maxMahnStufe = vorherigeMahnstufe.MaxMahnStufe;

                            // Texts are built from the predecessor's texts; the description is not
                            // carried over.
                            MahnText = new MehrsprachenText(vorherigeMahnstufe.MahnText);
                            MahnstufenText = new WindowsControlLibrary.SpecialControls.MehrsprachenText(vorherigeMahnstufe.MahnstufenText);

                            // The rate is the FiBu parameter rate from the interest level upward,
                            // else 0; fee, grace days and flag come from the predecessor
                            // unchanged.
                            zinssatz = id >= fibuPar.ZinsenMahnStufe ? fibuPar.Zinssatz : 0;
                        }
                        else
                        {
                            // Reached only for id 0 when the table was empty; this level gets new
                            // default texts and keeps zero fee, rate and grace days.
                            MahnText = new WindowsControlLibrary.SpecialControls.MehrsprachenText();
                            MahnstufenText = new WindowsControlLibrary.SpecialControls.MehrsprachenText();
                        }

                        MahnText.Save();
                        MahnstufenText.Save();

                        // Each pass takes a new key, so after the loop mahnStufeID belongs to the
                        // requested level.
                        mahnStufeID = dbConn.NextAvailableID("Mahnstufe", "MahnStufeID");

                        dbConn.InsertValues("mahnstufe",
                        new Parameter("MahnStufeID", mahnStufeID),
                        new Parameter("Nummer", id),
                        new Parameter("fpGebuehr", gebühr),
                        new Parameter("fpZinssatz", zinssatz),
                        new Parameter("Kulanztage", kulanztage),
                        new Parameter("bMaxMahnStufe", maxMahnStufe),
                        new Parameter("MahnstufentextID", DB_Connection.NullsafeInt(mahnstufenText.ID)),
                        new Parameter("MahnTextID", DB_Connection.NullsafeInt(mahnText.ID)));
                    }
                    // Lets Reject delete the requested level's row and texts.
                    isnew = true;
                }

            }
        }
    }
}
