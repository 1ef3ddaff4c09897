/*
 * Loads all tax keys from the database into memory and maps a document's tax key and actual tax
 * rate to a matching key ID, creating an import helper key when no stored key carries that rate.
 * GetSteuerschluessel checks the original key, then helper keys created during this run, then a
 * stored "HS" assignment, and calls Create only when none of them match. Create registers the new
 * key in memory and writes the document key to new ID mapping. Schließen must be called at the end
 * to close the error log and the mapping writer.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.LaufendeNummern;

namespace PrinoZa
{
    public class Steuerschluessel : BasisImport
    {
        /// <summary>
        /// Every row of the Steuerschluessel table, keyed by SteuerschluesselID.
        /// </summary>
        private System.Collections.SortedList StSchl;
        /// <summary>
        /// Helper keys created in this run, keyed by the ID of the key they were derived from.
        /// </summary>
        private System.Collections.SortedList HStSchl;
        private Info i;
        private IdZuordnung hilfssteuerschlüssel;
        /// <summary>
        /// user is assigned before ReadSteuerschluessel because that method opens its connection
        /// through it.
        /// </summary>
        public Steuerschluessel(User user, string MDNr) : base(user, MDNr)
        {

            this.user = user;
            StSchl = new System.Collections.SortedList();
            HStSchl = new System.Collections.SortedList();


            ReadSteuerschluessel();

            error = new ErrorLog("Steuerschlüssel");
            error.ErrologSchreiben("//STEUERSCHLÜSSEL");

            try
            {
                i = base.Zuordnung("HS", null);
            }
            catch
            {
                // If the lookup throws, neuID is set to "NULL", the marker GetSteuerschluessel
                // treats as no assignment.
                i.neuID = "NULL";
            }

            hilfssteuerschlüssel = new IdZuordnung(MDNr, "HilfsSteuerschlüssel", true);


        }
        private void ReadSteuerschluessel()
        {
            Steuer tmpSteuer = new Steuer();
            dbConn = user.Datenbankverbindung;
            // Über alle Steuerschlüssel iterieren...
            using (IDataReaderEx dr = dbConn.getResultReaderEx("select * from Steuerschluessel"))
            {
                while (dr.Read())
                {
                    // int.Parse and decimal.Parse throw on empty or non-numeric values, which
                    // aborts the constructor.
                    tmpSteuer.ID = int.Parse(dr["SteuerschluesselID"].ToString());
                    tmpSteuer.Nummer = int.Parse(dr["Nummer"].ToString());
                    tmpSteuer.bez = (string)dr["aBezeichnung"];
                    tmpSteuer.Steuersatz = decimal.Parse(dr["fpSteuersatz"].ToString());
                    tmpSteuer.eSchlüsselart = dr.GetInt32("eSchluesselart");
                    tmpSteuer.Erloeskonto = dr.GetNullsafeInt("Erloeskonto");
                    tmpSteuer.MwStKonto = dr.GetNullsafeInt("MwStKonto");
                    tmpSteuer.MwStNFKonto = dr.GetNullsafeInt("MwStNFKonto");
                    tmpSteuer.Kostenkonto = dr.GetNullsafeInt("KostenKonto");
                    tmpSteuer.VstKonto = dr.GetNullsafeInt("VStKonto");
                    tmpSteuer.SkontoKonto = dr.GetNullsafeInt("SkontoKonto");
                    tmpSteuer.Datev = dr.GetNullsafeInt("Datev");
                    tmpSteuer.OriginalNummer = new LaufendeNummer(dr["NummerOriginal"].ToString());
                    // SortedList.Add throws on a duplicate ID, so IDs must be unique in the table.
                    StSchl.Add(tmpSteuer.ID, tmpSteuer);
                }
            }
        }
        /// <summary>
        /// Returns the ID of a key whose rate equals Satz, trying StSchl, then HStSchl, then the
        /// stored assignment, and creating a helper key otherwise; any failure is logged and yields
        /// 1.
        /// </summary>
        public int GetSteuerschluessel(int StSchlBeleg, int Satz)
        {
            try
            {
                // Steuersätze von Vorbelegung und tatsächlicher Steuer vergleichen...
                Steuer tmpStSchl = (Steuer)StSchl[StSchlBeleg];
                // Steuersatz is decimal and Satz an int, so only whole-number rates match: 19.00
                // equals 19, but 7.5 never matches any Satz.
                if (tmpStSchl.Steuersatz == Satz)
                {
                    return tmpStSchl.ID;
                }
                try
                {
                    tmpStSchl = (Steuer)HStSchl[StSchlBeleg];
                }
                catch
                {
                    tmpStSchl.Steuersatz = -1;
                }
                if (tmpStSchl.Steuersatz == Satz)
                {
                    return tmpStSchl.ID;
                }
                // STEUERSCHLUESSELERSATZ
                try { i = base.Zuordnung("HS", StSchlBeleg.ToString()); }
                catch
                {
                    return this.Create(tmpStSchl, Satz, StSchlBeleg);
                }
                // An assignment points to an earlier substitute key, so its rate is checked before
                // a new key is created.
                if (i.neuID != "NULL")
                {
                    // Existiert eine Zuordnung, den alten Steuersatz auflösen...
                    try
                    {
                        tmpStSchl = (Steuer)StSchl[int.Parse(i.neuID)];
                    }
                    catch
                    {
                        // The assigned ID may belong to a helper key rather than a table key.
                        tmpStSchl = (Steuer)HStSchl[int.Parse(i.neuID)];
                    }
                    if (tmpStSchl.Steuersatz == Satz)
                    {
                        return tmpStSchl.ID;
                    }
                    else
                    {
                        return this.Create(tmpStSchl, Satz, StSchlBeleg);
                    }
                }
                else
                {
                    return this.Create(tmpStSchl, Satz, StSchlBeleg);
                }
            }
            catch
            {
                // The document key is logged and, where possible, appended to a text file with the
                // rate; file errors are ignored.
                error.ErrologSchreiben("'" + StSchlBeleg.ToString() + "'");
                try
                {
                    using (StreamWriter sw = new StreamWriter(@"d:\import_stschl.txt", true))
                    {
                        sw.Write("Fehler beim Generieren: StSchlBeleg=" + StSchlBeleg + " ; Satz=" + Satz);
                        sw.Flush();
                        sw.Close();
                    }
                }
                catch (IOException)
                {
                }
                catch (System.UnauthorizedAccessException)
                {
                }
                // Callers receive 1 instead of an exception.
                return 1;
            }
        }

        /// <summary>
        /// Creates an import key from s with rate aSatz, caches it under s.ID so a later call for
        /// the same key and rate hits HStSchl, and records StSchlBeleg to new ID.
        /// </summary>
        private int Create(Steuer s, int aSatz, int StSchlBeleg)
        {

            Steuer tmp = s;
            FiBuModul.Steuerschlüssel.Steuerschlüssel HStSchlUnit = FiBuModul.Steuerschlüssel.Steuerschlüssel.CreateImportSchlüssel(s.ID, aSatz);
            tmp.bez = HStSchlUnit.Bezeichnung;
            tmp.ID = HStSchlUnit.ID;
            tmp.Nummer = HStSchlUnit.StSchlNr;
            tmp.Steuersatz = aSatz;

            // An existing entry for s.ID is replaced by the newly created key.
            HStSchl[s.ID] = tmp;

            // Hilfssteuerschlüssel
            hilfssteuerschlüssel.Schreiben_(StSchlBeleg.ToString(), HStSchlUnit.ID.ToString(), "Not use");
            return HStSchlUnit.ID;
        }
        /// <summary>
        /// Closes the error log and the mapping writer.
        /// </summary>
        public void Schließen()
        {
            this.error.SchreibenSchließen();
            hilfssteuerschlüssel.SchreibenSchließen();
        }
    }
}
