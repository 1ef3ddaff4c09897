/*
 * Reads, writes and deletes one row of the kundenzuschuesse table through the current user's
 * database connection, mapping its 32 columns onto public decimal fields. Constructing with an id
 * loads the row at once through Load, so an instance either holds database values or the
 * constructor throws. The parameterless constructor starts with every field at zero and isNew set.
 * Save turns the 32 fields into named parameters and either inserts, taking the generated key as
 * ID, or updates the row with that ID. Delete removes the row by the same key, and nothing reaches
 * the database until Save or Delete is called.
 */
namespace GeschäftspartnerModul {
    using System;
    using DatabaseLibrary;
    using WindowsControlLibrary.Benutzerverwaltung;

    /// <summary>
    /// Holds one row of kundenzuschuesse: each subsidy kind has a planned and a granted pair of
    /// percentage and amount. isNew decides whether Save inserts or updates.
    /// </summary>
    public class KundenZuschüsse {
        /// <summary>
        /// Both fields are taken from User.Current when the object is built, and every later Load,
        /// Save and Delete call on this instance uses that connection.
        /// </summary>
        DB_Connection dbConn;
        User user;
        /// <summary>
        /// Key of the row and the only value used in the WHERE clauses of Load, Save and Delete; it
        /// stays 0 for a new object until Save inserts.
        /// </summary>
        int id;
        /// <summary>
        /// True only for objects made by the parameterless constructor that have not yet been
        /// saved; the id constructor leaves it at its default of false.
        /// </summary>
        bool isNew;

        /// <summary>
        /// These are plain public fields with no checks. Nothing here limits the ranges, derives an
        /// amount from its percentage, or derives the Gesamt values from the other kinds, so
        /// callers must keep them consistent before calling Save.
        /// </summary>
        public decimal ZuschussGeplantJahrProzent;
        public decimal

        ZuschussGeplantJahr,
        ZuschussGeplantQuartalProzent,

        ZuschussGeplantQuartal,
        ZuschussGeplantKooperationProzent,
        ZuschussGeplantKooperation,
        ZuschussGeplantWerbekostenProzent,
        ZuschussGeplantWerbekosten,
        ZuschussGeplantSonstige1Prozent,
        ZuschussGeplantSonstige1,
        ZuschussGeplantSonstige2Prozent,
        ZuschussGeplantSonstige2,
        ZuschussGeplantSkontiProzent,
        ZuschussGeplantSkonti,
        ZuschussGeplantGesamtProzent,
        ZuschussGeplantGesamt,
        ZuschussGewährtJahrProzent,
        ZuschussGewährtJahr,
        ZuschussGewährtQuartalProzent,
        ZuschussGewährtQuartal,
        ZuschussGewährtKooperationProzent,
        ZuschussGewährtKooperation,
        ZuschussGewährtWerbekostenProzent,
        ZuschussGewährtWerbekosten,
        ZuschussGewährtSonstige1Prozent,
        ZuschussGewährtSonstige1,
        ZuschussGewährtSonstige2Prozent,
        ZuschussGewährtSonstige2,
        ZuschussGewährtSkontiProzent,
        ZuschussGewährtSkonti,
        ZuschussGewährtGesamtProzent,
        ZuschussGewährtGesamt;

        /// <summary>
        /// Callers can only read it; it changes only when Save inserts. For example, new
        /// KundenZuschüsse().ID is 0, and after the first successful Save it holds the generated
        /// key.
        /// </summary>
        public int ID {
            get { return id; }
        }

        /// <summary>
        /// Neue Zuschüsse
        /// </summary>
        public KundenZuschüsse() {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            // Every decimal field starts at 0, so a Save before any assignment inserts a row of 32
            // zeros.
            isNew = true;
        }

        /// <summary>
        /// Zuschüsse die gelesen werden sollen
        /// </summary>
        /// <param name="id"></param>
        public KundenZuschüsse(int id) {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            // id must be set before Load runs, because Load builds its query from it.
            this.id = id;
            // If no row is found through the join, Load throws an ApplicationException and no
            // object is returned. isNew keeps its default of false, so Save on a loaded object
            // updates instead of inserting.
            Load();
        }

        /// <summary>
        /// Called only from the id constructor, and there is no public reload, so later changes in
        /// the database do not reach an object that already exists.
        /// </summary>
        void Load() {
            // The join with kunden means a subsidy row that no customer references counts as not
            // found, even if the row itself exists.
            string sql = "SELECT z.* FROM kundenzuschuesse z, kunden k WHERE z.kundenzuschussID=" + id + " AND k.kundenzuschussID=z.kundenzuschussID";
            // The reader is disposed after the fields are read, whether or not a row was found.
            using (IDataReaderEx df = dbConn.getResultReaderEx(sql))
                if (df.Read() == false)
                    throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Zuschüsse wurden nicht gefunden."));
                else {
                    // Each column goes through ToString and decimal.Parse, so a NULL column or a
                    // value the current culture cannot parse makes Load throw.
                    ZuschussGeplantJahrProzent = decimal.Parse(df["fpZuschussGeplJahrProz"].ToString());
                    // For planned values, each column ending in Proz goes to the matching Prozent
                    // field, and the column without that suffix goes to the amount field.
                    ZuschussGeplantJahr = decimal.Parse(df["fpZuschussGeplJahr"].ToString());
                    ZuschussGeplantQuartalProzent = decimal.Parse(df["fpZuschussGeplQuartalProz"].ToString());
                    ZuschussGeplantQuartal = decimal.Parse(df["fpZuschussGeplQuartal"].ToString());
                    ZuschussGeplantKooperationProzent = decimal.Parse(df["fpZuschussGeplKooperationProz"].ToString());
                    ZuschussGeplantKooperation = decimal.Parse(df["fpZuschussGeplKooperation"].ToString());
                    ZuschussGeplantWerbekostenProzent = decimal.Parse(df["fpZuschussGeplWerbekostenProz"].ToString());
                    ZuschussGeplantWerbekosten = decimal.Parse(df["fpZuschussGeplWerbekosten"].ToString());
                    ZuschussGeplantSonstige1Prozent = decimal.Parse(df["fpZuschussGeplSonstige1Proz"].ToString());
                    ZuschussGeplantSonstige1 = decimal.Parse(df["fpZuschussGeplSonstige1"].ToString());
                    ZuschussGeplantSonstige2Prozent = decimal.Parse(df["fpZuschussGeplSonstige2Proz"].ToString());
                    ZuschussGeplantSonstige2 = decimal.Parse(df["fpZuschussGeplSonstige2"].ToString());
                    ZuschussGeplantSkontiProzent = decimal.Parse(df["fpZuschussGeplSkontiProz"].ToString());
                    ZuschussGeplantSkonti = decimal.Parse(df["fpZuschussGeplSkonti"].ToString());
                    ZuschussGeplantGesamtProzent = decimal.Parse(df["fpZuschussGeplGesamtProz"].ToString());
                    ZuschussGeplantGesamt = decimal.Parse(df["fpZuschussGeplGesamt"].ToString());

                    // Granted values use the same column pattern as the planned ones above, with
                    // Gew in place of Gepl.
                    ZuschussGewährtJahrProzent = decimal.Parse(df["fpZuschussGewJahrProz"].ToString());
                    ZuschussGewährtJahr = decimal.Parse(df["fpZuschussGewJahr"].ToString());
                    ZuschussGewährtQuartalProzent = decimal.Parse(df["fpZuschussGewQuartalProz"].ToString());
                    ZuschussGewährtQuartal = decimal.Parse(df["fpZuschussGewQuartal"].ToString());
                    ZuschussGewährtKooperationProzent = decimal.Parse(df["fpZuschussGewKooperationProz"].ToString());
                    ZuschussGewährtKooperation = decimal.Parse(df["fpZuschussGewKooperation"].ToString());
                    ZuschussGewährtWerbekostenProzent = decimal.Parse(df["fpZuschussGewWerbekostenProz"].ToString());
                    ZuschussGewährtWerbekosten = decimal.Parse(df["fpZuschussGewWerbekosten"].ToString());
                    ZuschussGewährtSonstige1Prozent = decimal.Parse(df["fpZuschussGewSonstige1Proz"].ToString());
                    ZuschussGewährtSonstige1 = decimal.Parse(df["fpZuschussGewSonstige1"].ToString());
                    ZuschussGewährtSonstige2Prozent = decimal.Parse(df["fpZuschussGewSonstige2Proz"].ToString());
                    ZuschussGewährtSonstige2 = decimal.Parse(df["fpZuschussGewSonstige2"].ToString());
                    ZuschussGewährtSkontiProzent = decimal.Parse(df["fpZuschussGewSkontiProz"].ToString());
                    ZuschussGewährtSkonti = decimal.Parse(df["fpZuschussGewSkonti"].ToString());
                    ZuschussGewährtGesamtProzent = decimal.Parse(df["fpZuschussGewGesamtProz"].ToString());
                    ZuschussGewährtGesamt = decimal.Parse(df["fpZuschussGewGesamt"].ToString());
                }
        }

        /// <summary>
        /// Writes all 32 values every time, whether or not they changed.
        /// </summary>
        public void Save() {
            // Parameter names must match the column names read in Load, otherwise values saved
            // here are not read back.
            Parameter[] para = new Parameter[] {
                                        new Parameter("fpZuschussGeplJahrProz", ZuschussGeplantJahrProzent),
                                        new Parameter("fpZuschussGeplJahr", ZuschussGeplantJahr),
                                        new Parameter("fpZuschussGeplQuartalProz", ZuschussGeplantQuartalProzent),
                                        new Parameter("fpZuschussGeplQuartal", ZuschussGeplantQuartal),
                                        new Parameter("fpZuschussGeplKooperationProz", ZuschussGeplantKooperationProzent),
                                        new Parameter("fpZuschussGeplKooperation", ZuschussGeplantKooperation),
                                        new Parameter("fpZuschussGeplWerbekostenProz", ZuschussGeplantWerbekostenProzent),
                                        new Parameter("fpZuschussGeplWerbekosten", ZuschussGeplantWerbekosten),
                                        new Parameter("fpZuschussGeplSonstige1Proz", ZuschussGeplantSonstige1Prozent),
                                        new Parameter("fpZuschussGeplSonstige1", ZuschussGeplantSonstige1),
                                        new Parameter("fpZuschussGeplSonstige2Proz", ZuschussGeplantSonstige2Prozent),
                                        new Parameter("fpZuschussGeplSonstige2", ZuschussGeplantSonstige2),
                                        new Parameter("fpZuschussGeplSkontiProz", ZuschussGeplantSkontiProzent),
                                        new Parameter("fpZuschussGeplSkonti", ZuschussGeplantSkonti),
                                        new Parameter("fpZuschussGeplGesamtProz", ZuschussGeplantGesamtProzent),
                                        new Parameter("fpZuschussGeplGesamt", ZuschussGeplantGesamt),
                                        new Parameter("fpZuschussGewJahrProz", ZuschussGewährtJahrProzent),
                                        new Parameter("fpZuschussGewJahr", ZuschussGewährtJahr),
                                        new Parameter("fpZuschussGewQuartalProz", ZuschussGewährtQuartalProzent),
                                        new Parameter("fpZuschussGewQuartal", ZuschussGewährtQuartal),
                                        new Parameter("fpZuschussGewKooperationProz", ZuschussGewährtKooperationProzent),
                                        new Parameter("fpZuschussGewKooperation", ZuschussGewährtKooperation),
                                        new Parameter("fpZuschussGewWerbekostenProz", ZuschussGewährtWerbekostenProzent),
                                        new Parameter("fpZuschussGewWerbekosten", ZuschussGewährtWerbekosten),
                                        new Parameter("fpZuschussGewSonstige1Proz", ZuschussGewährtSonstige1Prozent),
                                        new Parameter("fpZuschussGewSonstige1", ZuschussGewährtSonstige1),
                                        new Parameter("fpZuschussGewSonstige2Proz", ZuschussGewährtSonstige2Prozent),
                                        new Parameter("fpZuschussGewSonstige2", ZuschussGewährtSonstige2),
                                        new Parameter("fpZuschussGewSkontiProz", ZuschussGewährtSkontiProzent),
                                        new Parameter("fpZuschussGewSkonti", ZuschussGewährtSkonti),
                                        new Parameter("fpZuschussGewGesamtProz", ZuschussGewährtGesamtProzent),
                                        new Parameter("fpZuschussGewGesamt", ZuschussGewährtGesamt)
                         };
            // Both branches pass the same parameter array; only the database call differs and, for
            // updates, the key condition.
            if (isNew) {
                // On insert the generated key becomes the ID, so later Save calls update this row
                // instead of inserting again.
                id = dbConn.InsertValues_ID("kundenzuschuesse", para);
            }
            else {
                // The condition is built from the int id, so an id of 17 gives kundenzuschussID=17
                // and addresses only that row.
                dbConn.UpdateValues("kundenzuschuesse", "kundenzuschussID=" + id, para);
            }
            // Set only after the database call returns; if the insert or update throws, the object
            // keeps its previous state.
            isNew = false;
        }

        /// <summary>
        /// Zuschüsse loeschen
        /// </summary>
        public void Delete() {
            // Deletes by id only; isNew is left unchanged, so a later Save on the same object
            // updates a row that no longer exists.
            try {
                // On an object that was never saved, id is still 0, so the statement targets
                // kundenZuschussID=0.
                dbConn.nonquery("DELETE FROM kundenzuschuesse WHERE kundenZuschussID=" + id);
            }
            catch (System.Exception) {
                throw;
            }
        }

        /// <summary>
        /// Becomes false after a successful Save; objects loaded by id report false from the start.
        /// </summary>
        public bool IsNew {
            get { return isNew; }
        }

        /// <summary>
        /// Always false; this class does not track changes.
        /// </summary>
        public bool Modified {
            get { return false; }
        }

        public void SetModified() {
        }

        public void Reject() {
        }
    }

}
