/*
 * Imports supporting master data from the KHK source into the local database: payment terms, stock
 * levels per storage place with their single stock objects, average purchase prices, bank details
 * and contact persons, plus helpers for telephone numbers and the minimum current-account number.
 * Payment terms and stock rows are read through the typed privoTor tables and their table
 * adapters, then written row by row with ZephirDataTable or direct SQL on dbConn. Progress is
 * shown on ww.progressBar1 with Application.DoEvents so the dialog stays responsive. Failures on
 * single rows are reported through ZephirEvents.Notification and the loop goes on, so one bad
 * record does not stop an import.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BankenControls;
using WindowsControlLibrary.BankenControls.KontenControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using DatabaseLibrary;
using FiBuModul.Zahlungsbedingungen;
using Logistik;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel;
using WaWi.Geschäftspartner.Ansprechpartner;
using WaWi.Geschäftspartner;
using WaWi;
namespace Import.KHK_Sage
{
  using Ansprechpartner = WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner;
  public partial class KHKImportDialog : Form
  {
        private short Zahlungskonditionen_Import()
        {
            User current = User.Current;
            // A dbwartung marker row records that payment terms were already imported; in that
            // case nothing is imported again and only the lookup dictionaries are rebuilt from the
            // existing table, keyed by aMatchcode, with the return value -1 telling the caller
            // this run imported nothing.
            if (dbConn.getScalar("SELECT WartungID FROM dbwartung WHERE eTyp=2 AND aVersion='3.2.15' AND aBemerkung='Import Zahlungskonditionen'") != null)
            {
                ZephirDataTable zdt = new ZephirDataTable(dbConn, "SELECT * FROM zahlungsbedingungen");
                zdt.First();
                while (!zdt.EOF)
                {
                    int num = zdt.GetInt32("ZBedID");
                    // Only the first ID per matchcode is kept, and dictZahlungsKond is filled only
                    // together with dictZahlungsKondKHK, so the two dictionaries stay in step.
                    if (!dictZahlungsKondKHK.ContainsKey(zdt.GetString("aMatchcode")))
                    {
                        dictZahlungsKondKHK.Add(zdt.GetString("aMatchcode"), num);
                        dictZahlungsKond.Add(num, new Zahlungsbedingung(current, num));
                    }
                    zdt.Next();
                }
                return -1;
            }
            privoTor.KHKZahlungskonditionenDataTable dataTable = privoTor.KHKZahlungskonditionen;
            kHKZahlungskonditionenTableAdapter.Fill(dataTable);
            // New IDs are assigned by hand from the current maximum because AutoInc is switched
            // off below; with a maximum of 12 the imported rows get 13, 14 and so on.
            int num1 = Convert.ToInt32(dbConn.getScalar("SELECT MAX(ZBedID) FROM zahlungsbedingungen"));
            ZephirDataTable zdt1 = new ZephirDataTable(dbConn, "zahlungsbedingungen", "SELECT * FROM zahlungsbedingungen", null, new string[1]
            {
                    "ZBedID"
            });
            zdt1.AutoInc = false;
            zdt1.First();
            foreach (DataRow row in dataTable.Rows)
            {
                ww.progressBar1.PerformStep();
                System.Windows.Forms.Application.DoEvents();
                try
                {
                    privoTor.KHKZahlungskonditionenRow khkZahlungskonditionenRow = row as privoTor.KHKZahlungskonditionenRow;
                    // These three conversions are done only to throw before AddRow, so a term
                    // whose condition strings lack a numeric second ';' field is reported and
                    // skipped without leaving a half-filled row; for a condition like "a;30" the
                    // day count is 30.
                    Convert.ToInt32(khkZahlungskonditionenRow.Nettobedingung.Split(new char[] { ';' })[1]);
                    Convert.ToInt32(khkZahlungskonditionenRow.Skontobedingung1.Split(new char[] { ';' })[1]);
                    Convert.ToInt32(khkZahlungskonditionenRow.Skontobedingung2.Split(new char[] { ';' })[1]);
                    zdt1.AddRow();
                    // num1 is incremented only for rows that pass the parse checks, so IDs stay
                    // gapless over the imported rows.
                    zdt1["ZBedID"] = num1 = num1 + 1;
                    zdt1["bHidden"] = 0;
                    zdt1["aBezeichnung"] = khkZahlungskonditionenRow.Bezeichnung;
                    zdt1["VersionHash"] = 0;
                    zdt1["NettoTage"] = Convert.ToInt32(khkZahlungskonditionenRow.Nettobedingung.Split(new char[] { ';' })[1]);
                    zdt1["fpSkonto"] = khkZahlungskonditionenRow.Skontoprozent1;
                    zdt1["fpSkonto2"] = khkZahlungskonditionenRow.Skontoprozent2;
                    zdt1["aMatchcode"] = khkZahlungskonditionenRow.Zahlungskond;
                    zdt1["SkontoTage"] = Convert.ToInt32(khkZahlungskonditionenRow.Skontobedingung1.Split(new char[] { ';' })[1]);
                    zdt1["SkontoTage2"] = Convert.ToInt32(khkZahlungskonditionenRow.Skontobedingung2.Split(new char[] { ';' })[1]);
                    zdt1["aBeschreibung"] = "";
                    zdt1.Update();
                    // A second KHK term with the same code is still inserted, but the dictionaries
                    // keep pointing to the first one.
                    if (!this.dictZahlungsKondKHK.ContainsKey(khkZahlungskonditionenRow.Zahlungskond))
                    {
                        int int32 = zdt1.GetInt32("ZBedID");
                        this.dictZahlungsKondKHK.Add(khkZahlungskonditionenRow.Zahlungskond, int32);
                        this.dictZahlungsKond.Add(int32, new Zahlungsbedingung(current, int32));
                    }
                }
                catch (Exception ex)
                {
                    ZephirEvents.Notification(ex.Message);
                    continue;
                }
            }
            // The marker is written after the loop even if some rows failed, so the next run takes
            // the early-return branch.
            dbConn.nonquery("INSERT INTO dbwartung SET eTyp=2,aVersion='3.2.15',aBemerkung='Import Zahlungskonditionen'");
            return 0;
        }

        private void LagerBestand_Import()
        {
            // Every stock level is reset to zero first, so variants that have no KHK stock row end
            // up at zero rather than keeping an old value.
            dbConn.nonquery("UPDATE lagervariante SET fpBestand=0");
            this.dictLagerplatzIDs.Clear();
            // Only KHK place IDs 3, 4 and 5 are mapped, each to the default place of the default
            // area of a warehouse looked up by name; rows with any other place ID are dropped
            // later in UpdateLagerBestand.
            this.dictLagerplatzIDs.Add(3, new Lager(Lager.GetLagerID("Spritzerei")).DefaultBereich.DefaultLagerPlatz.ID);
            this.dictLagerplatzIDs.Add(4, new Lager(Lager.GetLagerID("Werkzeug")).DefaultBereich.DefaultLagerPlatz.ID);
            this.dictLagerplatzIDs.Add(5, new Lager(Lager.GetLagerID("Dosimetrie")).DefaultBereich.DefaultLagerPlatz.ID);
            new ZSortedList<int>();
            privoTor.KHKLagerplatzbestaendeDataTable dataTable = null;
            foreach (DataTable table in this.privoTor.Tables)
            {
                if (table is privoTor.KHKLagerplatzbestaendeDataTable)
                {
                    dataTable = table as privoTor.KHKLagerplatzbestaendeDataTable;
                    break;
                }
            }
            int index1 = 0;
            // Up to three fill attempts are made; errors are swallowed and the loop stops early
            // once more than one row was loaded.
            while (index1 < 3)
            {
                try
                {
                    this.kHKLagerplatzbestaendeTableAdapter.FillBy(this.privoTor.KHKLagerplatzbestaende);
                    if (this.privoTor.KHKLagerplatzbestaende.Count > 1)
                        break;
                }
                catch
                {
                }
                ++index1;
            }
            decimal bestand = 0M;
            int KHKLagerplatzID = -1;
            string Artikelnummer = "";
            int num = 0;
            // With Step 10 and one PerformStep every 10 rows, the bar still advances by one unit
            // per source row on average.
            ww.progressBar1.Step = 10;
            foreach (DataRow row in dataTable.Rows)
            {
                if (++num >= 10)
                {
                    ww.progressBar1.PerformStep();
                    System.Windows.Forms.Application.DoEvents();
                    num = 0;
                }
                try
                {
                    privoTor.KHKLagerplatzbestaendeRow lagerplatzbestaendeRow = row as privoTor.KHKLagerplatzbestaendeRow;
                    // Rows are summed per article and place and each total is written when the key
                    // changes, so the source rows must come grouped by article and place. The loop
                    // re-reads the same row after each key change: for a first row A/3 with 5
                    // units it sets the article, then the place, then adds 5 and breaks.
                    while (true)
                    {
                        if (Artikelnummer == lagerplatzbestaendeRow.Artikelnummer)
                        {
                            if (KHKLagerplatzID == lagerplatzbestaendeRow.PlatzID)
                            {
                                bestand += lagerplatzbestaendeRow.Bestand;
                                break;
                            }
                            // A finished group is flushed only when both an article and a place
                            // are set, which keeps the first pass from writing the initial empty
                            // state.
                            if (Artikelnummer != "" && KHKLagerplatzID != -1)
                                this.UpdateLagerBestand(Artikelnummer, bestand, KHKLagerplatzID);
                            KHKLagerplatzID = lagerplatzbestaendeRow.PlatzID;
                            bestand = 0M;
                        }
                        else
                        {
                            if (Artikelnummer != "" && KHKLagerplatzID != -1)
                                this.UpdateLagerBestand(Artikelnummer, bestand, KHKLagerplatzID);
                            Artikelnummer = lagerplatzbestaendeRow.Artikelnummer;
                            KHKLagerplatzID = -1;
                            bestand = 0M;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ZephirEvents.Notification(ex.Message);
                    continue;
                }
            }
            try
            {
                // The last group is never flushed inside the loop because no later row changes the
                // key, so it is written here.
                if (Artikelnummer != "" && KHKLagerplatzID != -1)
                    this.UpdateLagerBestand(Artikelnummer, bestand, KHKLagerplatzID);
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex.Message);
            }
        }

        /// <summary>Bestand bei Artikelnummer setzen</summary>
        /// <returns>0 = Artikelvariante oder Lagerplatz existiert nicht</returns>
        private int UpdateLagerBestand(string Artikelnummer, decimal Bestand, int KHKLagerplatzID)
        {
            // Returns 0 without writing when the article number has no variant or the KHK place is
            // not one of the mapped ones; otherwise it returns the variant ID.
            object scalar = this.dbConn.getScalar("SELECT VariantenID FROM varianten WHERE aArtikelnummer=" + DbTools.ValueToDBValue(Artikelnummer));
            if (scalar == null)
                return 0;
            int lagerplatzID;
            if (!this.dictLagerplatzIDs.TryGetValue(KHKLagerplatzID, out lagerplatzID))
                return 0;
            int int32 = Convert.ToInt32(scalar);
            ZephirDataTable zephirDataTable = new ZephirDataTable(this.dbConn, "lagervariante", "SELECT * FROM lagervariante WHERE VariantenID=" + int32.ToString() + " AND LagerplatzID=" + lagerplatzID.ToString(), null, new string[1]
            {
                    "LagerVarianteID"
            });
            // A missing stock row for this variant and place is created with all other quantities
            // zero; an existing one is only written when the stored quantity differs.
            if (zephirDataTable.RowCount == 0)
            {
                zephirDataTable.AddRow();
                zephirDataTable["VariantenID"] = int32;
                zephirDataTable["LagerplatzID"] = lagerplatzID;
                zephirDataTable["fpMinBestand"] = 0;
                zephirDataTable["fpMaxBestand"] = 0;
                zephirDataTable["fpNormbestand"] = 0;
                zephirDataTable["fpBestellt"] = 0;
                zephirDataTable["fpVerfuegt"] = 0;
                zephirDataTable["fpInProduktion"] = 0;
                zephirDataTable["fpBestand"] = Bestand;
                zephirDataTable["aBemerkung"] = "";
                zephirDataTable["bInventur"] = false;
                zephirDataTable["bGesperrt"] = false;
                zephirDataTable.Update();
            }
            else
            {
                zephirDataTable.First();
                if (zephirDataTable.GetDecimal("fpBestand") != Bestand)
                {
                    zephirDataTable["fpBestand"] = Bestand;
                    zephirDataTable.Update();
                }
            }
            // All single stock objects of the variant on this place are replaced by one object
            // holding the whole quantity with purchase price 0; the price is set later by
            // _UpdateLagerBewegung.
            this.dbConn.nonquery(string.Format("DELETE FROM lagereinzelobjekte WHERE VariantenID=" + int32.ToString() + " AND LagerPlatzID=" + lagerplatzID.ToString()));
            this.dbConn.nonquery(string.Format("INSERT INTO lagereinzelobjekte (VariantenID,LagerPlatzID,fpMenge,fpEKP,aBezeichnung,dateEinkauf) VALUES ({0},{1},{2},0,'',NOW())", int32, lagerplatzID, DbTools.ValueToDBValue(Bestand)));
            return int32;
        }

        private void UpdateLagerBewegung(string Artikelnummer, int VariantenID)
        {
            try
            {
                // An empty article number is skipped, and any error is reported with the "UpdLgBw:
                // " prefix instead of being thrown to the caller.
                if (string.IsNullOrEmpty(Artikelnummer))
                    return;
                this._UpdateLagerBewegung(Artikelnummer, VariantenID);
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification("UpdLgBw: " + ex.Message);
            }
        }

        private void _UpdateLagerBewegung(string Artikelnummer, int VariantenID)
        {
            // IIF turns zero prices into NULL so AVG ignores them; for prices 0, 10 and 20 the
            // average is 15. GROUP BY on the filtered article yields at most one row.
            SqlCommand command = KHKImportDialog.GetCommand(this.kHKArtikelTableAdapter.Connection, "SELECT AVG(IIF(MEK=0,NULL,MEK))\r\n  FROM KHKLagerplatzbuchungen\r\n  WHERE Artikelnummer=@Artikelnummer\r\n  GROUP BY Artikelnummer");
            command.Parameters.AddWithValue("@Artikelnummer", Artikelnummer);
            using (SqlDataReader sqlDataReader = command.ExecuteReader())
            {
                // The average is written to every single stock object of the variant, on all
                // places, not just one place.
                while (sqlDataReader.Read())
                    this.dbConn.nonquery("UPDATE lagereinzelobjekte SET fpEKP=" + DbTools.ValueToDBValue(sqlDataReader.GetValue(0)) + " WHERE VariantenID=" + VariantenID.ToString());
            }
        }

        public static SqlCommand GetCommand(SqlConnection Conn, string QueryString)
        {
            // The connection is closed whenever it is not already closed and then opened, so each
            // call ends with a freshly opened connection, even if it was open before.
            if (Conn.State != ConnectionState.Closed)
                Conn.Close();
            if (Conn.State != ConnectionState.Open)
                Conn.Open();
            return new SqlCommand(QueryString, Conn);
        }

        private static int MinKontokorrentNummer()
        {
            // Zero marks the cached value as not loaded; the value is 10 raised to eKontonummern
            // from fibuparameter, e.g. 5 gives 100000, and is kept in a static field for later
            // calls.
            if (KHKImportDialog.minKontokorrentID == 0)
                KHKImportDialog.minKontokorrentID = Convert.ToInt32(User.Current.Datenbankverbindung.getScalar("SELECT POW(10,eKontonummern) AS MinKontokorrentNummer FROM fibuparameter"));
            return KHKImportDialog.minKontokorrentID;
        }

        /// <summary>teilt eine Telefonnummer in Vorwahl und Rest</summary>
        /// <returns>Rufnummer ohne Vorwahl, oder die unveränderte Nummer, wenn keine Vorwahl erkannt wird</returns>
        private string Tel_Splitter(string Nr, out string Vorwahl)
        {
            Vorwahl = "";
            // International numbers starting with "+" are returned unchanged with an empty area
            // code.
            if (Nr.StartsWith("+"))
                return Nr;
            List<int> intList = new List<int>();
            intList.Add(Nr.IndexOf(' '));
            intList.Add(Nr.IndexOf('-'));
            intList.Add(Nr.IndexOf('/'));
            // Separators that don't occur give -1 and sort to the front; together with separators
            // before index 3 they are removed, so the first separator at index 3 or later splits
            // the number.
            intList.Sort();
            int num = -1;
            while (intList.Count > 0)
            {
                if (intList[0] < 3)
                    intList.RemoveAt(0);
                else
                {
                    num = intList[0];
                    break;
                }
            }
            // Only numbers starting with 0 are split. "0711 123456" gives area code "0711" and
            // "123456", and "089/12345" gives "089" and "12345" because a leading '-' or '/' is
            // trimmed from the rest.
            if (num == -1 || num < 3 || !Nr.StartsWith("0"))
                return Nr;
            Vorwahl = Nr.Substring(0, num).Trim();
            return Nr.Substring(num).TrimStart('-', '/').Trim();
        }

        private void BankA_Import(Geschäftspartner GP, int AdresseID)
        {
            try
            {
                // Only the first KHK bank row of the address is imported because of the break at
                // the end of the loop body; extra rows are ignored.
                this.kHKBankverbindungenATableAdapter.FillBy(this.privoTor.KHKBankverbindungenA, new int?(AdresseID));
                foreach (privoTor.KHKBankverbindungenARow bankverbindungenARow in this.privoTor.KHKBankverbindungenA)
                {
                    // An empty bankverbindungen record is inserted first to get an ID for the
                    // Bankverbindungen object that is filled and saved below.
                    int _id = this.dbConn.InsertValues_ID("bankverbindungen", new Parameter("BankVerbindungenID", 0));
                    Bankverbindungen bankverbindungen = new Bankverbindungen(User.Current, _id);
                    Bankverbindung bankverbindung = new Bankverbindung(bankverbindungen);
                    bankverbindung.IBAN = bankverbindungenARow.IsNull("IBAN") ? "" : bankverbindungenARow.IBAN;
                    bankverbindung.SWIFT = bankverbindungenARow.IsNull("Swift") ? "" : bankverbindungenARow.Swift;
                    bankverbindung.Kontonummer = bankverbindungenARow.IsNull("Konto") ? "" : bankverbindungenARow.Konto;
                    // The bank is looked up by bank code only when one is present; when the source
                    // has no SWIFT code, the bank's SWIFT code is used instead.
                    if (!bankverbindungenARow.IsNull("BLZ"))
                        bankverbindung.Bank = Bank.LoadByBLZ(this.dbConn, bankverbindungenARow.BLZ, bankverbindungenARow.Institut, "", "", "", "", "", "", bankverbindung.SWIFT);
                    if (bankverbindung.SWIFT == "" && bankverbindung.Bank != null)
                        bankverbindung.SWIFT = bankverbindung.Bank.SWIFT;
                    bankverbindungen.Save();
                    GP.SetBankverbindungen(bankverbindungen);
                    break;
                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex.Message);
            }
        }

        private void BankD_Import(Geschäftspartner GP, int AdresseID)
        {
            try
            {
                // Same steps as BankA_Import, reading from the KHKBankverbindungenD table instead:
                // only the first row is used, and errors are reported without being thrown.
                this.kHKBankverbindungenDTableAdapter.FillBy(this.privoTor.KHKBankverbindungenD, new int?(AdresseID));
                foreach (privoTor.KHKBankverbindungenDRow bankverbindungenDrRow in this.privoTor.KHKBankverbindungenD)
                {
                    int _id = this.dbConn.InsertValues_ID("bankverbindungen", new Parameter("BankVerbindungenID", 0));
                    Bankverbindungen bankverbindungen = new Bankverbindungen(User.Current, _id);
                    Bankverbindung bankverbindung = new Bankverbindung(bankverbindungen);
                    bankverbindung.IBAN = bankverbindungenDrRow.IsNull("IBAN") ? "" : bankverbindungenDrRow.IBAN;
                    bankverbindung.SWIFT = bankverbindungenDrRow.IsNull("Swift") ? "" : bankverbindungenDrRow.Swift;
                    bankverbindung.Kontonummer = bankverbindungenDrRow.IsNull("Konto") ? "" : bankverbindungenDrRow.Konto;
                    if (!bankverbindungenDrRow.IsNull("BLZ"))
                        bankverbindung.Bank = Bank.LoadByBLZ(this.dbConn, bankverbindungenDrRow.BLZ, bankverbindungenDrRow.Institut, "", "", "", "", "", "", bankverbindung.SWIFT);
                    if (bankverbindung.SWIFT == "" && bankverbindung.Bank != null)
                        bankverbindung.SWIFT = bankverbindung.Bank.SWIFT;
                    bankverbindungen.Save();
                    GP.SetBankverbindungen(bankverbindungen);
                    break;
                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex.Message);
            }
        }

        private static bool BeginntMitAnrede(string s, string wort)
        {
            // Matches the word only as a whole word at the start: "Herr Meier" and "Herr" match
            // "Herr", while "Herrmann" and "Herrn" don't.
            return s.StartsWith(wort) && (s.Length == wort.Length || !char.IsLetter(s[wort.Length]));
        }

        /// <summary>
        /// erkennt Ansprechpartner und legt ggf. neu an.
        /// </summary>
        /// <param name="UpdateAP">true ensures a returned value unless the string is empty or starts with a digit</param>
        private Ansprechpartner EJ(string AnsprechpartnerString, string Anrede, Geschäftspartner gp, bool UpdateAP)
        {
            if (AnsprechpartnerString == null)
                return null;
            Ansprechpartner ansprechpartner = null;
            // The salutation table is loaded once into a static field and shared by all later
            // calls.
            if (KHKImportDialog.zdtAnrd == null)
                KHKImportDialog.zdtAnrd = new ZephirDataTable(this.dbConn, "SELECT * FROM anrede WHERE AnredeID>0");
            string Titel = AnsprechpartnerString.Trim();
            if (Titel.Length == 0 || char.IsDigit(Titel[0]))
                return null;
            string AnSiteTitel = null;
            string AnSiteAnrede = null;
            string Vorname = "";
            string Nachname = "";
            if (Titel.StartsWith("Fahrer"))
            {
                // Drops "Fahrer" plus one following character; a string holding nothing more
                // returns null.
                Titel = Titel.Substring(Math.Min(7, Titel.Length));
                if (Titel.Trim().Length == 0)
                    return null;
            }
            // "Dr." is removed wherever it appears in the string and is kept only as a title flag
            // for TitelID.
            if (Titel.Contains("Dr."))
            {
                AnSiteTitel = "Dr.";
                Titel = Titel.Replace("Dr.", "");
            }
            string[] array;
            // "Herrn" needs its own check because BeginntMitAnrede with "Herr" fails when a letter
            // follows, while "Fr." and "Hr." match as plain prefixes.
            if (BeginntMitAnrede(Titel, "Frau") || Titel.StartsWith("Fr.") || (BeginntMitAnrede(Titel, "Herr") || BeginntMitAnrede(Titel, "Herrn") || Titel.StartsWith("Hr.")))
            {
                array = Titel.Split(Import.KHK_Sage.KHKImportDialog.splitChars, 3, StringSplitOptions.RemoveEmptyEntries);
                AnSiteAnrede = array[0];
                // Short and inflected forms are normalised to "Herr" and "Frau" so they can be
                // found in the salutation table.
                if (AnSiteAnrede == "Herrn" || AnSiteAnrede == "Hr.")
                    AnSiteAnrede = "Herr";
                else if (AnSiteAnrede == "Fr.")
                    AnSiteAnrede = "Frau";
                // A comma after the first name token means "Nachname, Vorname" order, so the two
                // tokens are swapped and the comma dropped. With only two parts the comma is just
                // dropped.
                if (array[1].Contains(","))
                {
                    string str = array[1].Replace(",", "");
                    if (array.Length > 2)
                    {
                        array[1] = array[2];
                        array[2] = str;
                    }
                    else
                        array[1] = str;
                }
            }
            else
            {
                // Without a salutation the string is split into at most two parts, and a comma in
                // the first part swaps them in the same way as above.
                array = Titel.Split(Import.KHK_Sage.KHKImportDialog.splitChars, 2, StringSplitOptions.RemoveEmptyEntries);
                if (array[0].Contains(","))
                {
                    string str = array[0].Replace(",", "");
                    array[0] = array[1];
                    array[1] = str;
                }
            }
            if (AnSiteAnrede == null)
            {
                // The passed salutation is used only when the string itself contains none.
                AnSiteAnrede = Anrede ?? "";
                // A first part containing '/' is not taken as a first name; both parts are joined
                // with a space into the last name. Tokens "Herr", "Müller," and "Hans" end up as
                // first name Hans and last name Müller.
                if (array.Length == 1)
                    Nachname = array[0];
                else if (array[0].Contains("/"))
                {
                    Nachname = $"{array[0]} {array[1]}";
                }
                else
                {
                    Vorname = array[0];
                    Nachname = array[1];
                }
            }
            else if (array.Length == 2)
                Nachname = array[1];
            else if (array[1].Contains("/"))
            {
                Nachname = $"{array[1]} {array[2]}";
            }
            else
            {
                Vorname = array[1];
                Nachname = array[2];
            }
            // An existing contact is searched by customer and last name only, and it is reused
            // only when exactly one row matches.
            ZephirDataTable zephirDataTable = new ZephirDataTable(this.dbConn, $"SELECT * FROM ansprechpartner WHERE KundenID={gp.ID} AND aName={DbTools.ValueToDBValue(Nachname)}");
            zephirDataTable.First();
            if (zephirDataTable.RowCount == 1)
            {
                // && binds tighter than ||, so the match holds when the salutation is empty, when
                // the stored AnredeID is 0, or when the salutation is found in the table and its
                // ID equals the stored one.
                if (AnSiteAnrede == "" || zephirDataTable.GetInt32("AnredeID") == 0 || KHKImportDialog.zdtAnrd.Locate("aAnrede", AnSiteAnrede) && zephirDataTable.GetInt32("AnredeID") == KHKImportDialog.zdtAnrd.GetInt32("AnredeID"))
                    ansprechpartner = new Ansprechpartner(gp, zephirDataTable.GetInt32("AnspID"));
            }
            // With UpdateAP false the method returns the matched contact or null and changes
            // nothing; with UpdateAP true a new contact is created when none matched, and the
            // parsed fields overwrite the contact's values.
            if (UpdateAP && ansprechpartner == null)
                ansprechpartner = new Ansprechpartner(gp);
            if (UpdateAP)
            {
                // AnredeID is set only when the salutation text is found in the table, while the
                // Anrede text is always set.
                if (KHKImportDialog.zdtAnrd.Locate("aAnrede", AnSiteAnrede))
                    ansprechpartner.AnredeID = KHKImportDialog.zdtAnrd.GetInt32("AnredeID");
                ansprechpartner.Anrede = AnSiteAnrede;
                ansprechpartner.Vorname = Vorname;
                ansprechpartner.Nachname = Nachname;
                if (AnSiteTitel != null && AnSiteTitel == "Dr.")
                    ansprechpartner.TitelID = 4;
            }
            return ansprechpartner;
        }
  }
}
