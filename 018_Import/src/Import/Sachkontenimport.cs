/*
 * Imports general-ledger accounts from the transfer data held in the base class's list into the
 * database. The constructor opens an ID mapping for "Sachkontenstamm" and shows a status dialog.
 * Datenbanktransaktion takes only the rows of the current client. For each one it looks up an
 * account with the same number in the active chart of accounts and creates the account if none
 * exists. In both cases it records the source number and the resulting database ID in the mapping.
 * AllesSchließen must be called afterwards to close the mapping file and the dialog.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using WindowsControlLibrary;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Sachkonto;
using WindowsControlLibrary.Globalization;

namespace Import
{
    /// <summary>
    /// Datenbanktransaktionsklasse fuer den Import der Sachkonten
    /// </summary>
    public class Sachkontenimport : BasisImport
    {
        IdZuordnung idzuordnung;
        /// <summary>
        /// Counts only accounts created by the import. Rows whose account already existed are
        /// mapped but not counted.
        /// </summary>
        public int anzahl;

        #region Konstruktoren
        /// <summary>
        /// Datenbanktransaktionsklasse fuer den Import der Sachkonten
        /// </summary>
        public Sachkontenimport(Benutzerverwaltung.User user, string Transferdatei, string mdnr, string struk)
            : base(user, mdnr, Transferdatei,struk)
        {
            this.idzuordnung = new IdZuordnung(MDNr, "Sachkontenstamm", true);
            this.anzahl = 0;
            this.stat = new Statusdialog();
            stat.Show();
            stat.UpdateTextBox("Sachkontenstamm");
            // The progress bar is advanced by one step for each row that matches the client in
            // Datenbanktransaktion.
            this.stat.ProgressbarWerteSetzen(Transferdatei, "SA");
        }
        #endregion

        #region Methoden
        public override void AllesSchließen()
        {
            this.idzuordnung.SchreibenSchließen();
            this.stat.Close();
        }

        protected override void Datenbanktransaktion()
        {
            try
            {
                string getKtoidSKRallgemein;

                for (int counter = 0; counter < anzdatensaetze; counter++)
                {
                    // Column 18 holds the client number. Rows for other clients are skipped
                    // without mapping or progress.
                    if (list[counter, 18] == MDNr.ToString())
                    {
                        // Doubling single quotes keeps the number valid inside the SQL string
                        // literal. A null number is concatenated as an empty string.
                        string nummer = list[counter, 1] == null ? null : list[counter, 1].Replace("'", "''");
                        getKtoidSKRallgemein = dbConn.gettext("select sachkontoid from sachkonto where Nummer='" + nummer + "' and SKRNummer='" + FiBuParameter.GetFibuParameter().SKR.ID +"'"); 

                        // A null result means that no account with this number exists in the
                        // current chart of accounts. Otherwise the existing ID is reused and
                        // nothing is created.
                        if (getKtoidSKRallgemein == null)
                        {
                            SachKonto nkonto = new SachKonto();

                            // The parse calls throw on non-numeric fields, and the catch below
                            // then rolls back the whole transaction.
                            nkonto.KontoNr = Int32.Parse(list[counter, 1]);
                            nkonto.Bezeichnung = list[counter, 2];
                            nkonto.Bilanz1ID = Int32.Parse(list[counter, 3]);  
                            nkonto.Bilanz2ID = Int32.Parse(list[counter, 39]);
                            nkonto.GuVID = 0;                            
                            nkonto.PlanJahr = Decimal.Parse(list[counter, 34]);
                            // Every value other than "N", including null, counts as yes. Columns
                            // 63 and 94 follow the same rule.
                            if (list[counter, 60] == "N")
                            {
                                nkonto.Kassekonto = false;
                            }
                            else
                            {
                                nkonto.Kassekonto = true;
                            }
                            if (list[counter, 63] == "N")
                            {
                                nkonto.KSTRechnung = false;
                            }
                            else
                            {
                                nkonto.KSTRechnung = true;
                            }
                            // Column 89 maps "*", "M", "V" and "S" to function IDs 0, 1, 2 and 4.
                            // Any other value leaves Funktion unassigned here.
                            if (list[counter, 89] == "*")
                            {
                                nkonto.Funktion = KontoFunktion.GetByID(0);
                            }
                            else if (list[counter, 89] == "M")
                            {
                                nkonto.Funktion = KontoFunktion.GetByID(1);
                            }
                            else if (list[counter, 89] == "V")
                            {
                                nkonto.Funktion = KontoFunktion.GetByID(2);
                            }
                            else if (list[counter, 89] == "S")
                            {
                                nkonto.Funktion = KontoFunktion.GetByID(4);
                            }
                            if (list[counter, 94] == "N")
                            {
                               nkonto.OPKonto = false;
                            }
                            else
                            {
                                nkonto.OPKonto = true;
                            }
                            nkonto.Save();
                            // The ID is read only after Save, so that the mapping receives the key
                            // of the new record.
                            getKtoidSKRallgemein = nkonto.ID.ToString();
                            anzahl++;
                            idzuordnung.Schreiben_(list[counter, 1], getKtoidSKRallgemein, list[counter, 59]);
                        }
                        else
                        {
                            // Accounts that already exist are mapped with "Not use" in place of
                            // the value from column 59.
                            idzuordnung.Schreiben_(list[counter, 1], getKtoidSKRallgemein, "Not use");
                        }
                        stat.Schritt(1, 0);
                    }
                }
            }
            catch (Exception x)
            {
                dbConn.Rollback();
                throw x;
            }
        }
        #endregion
    }
}
