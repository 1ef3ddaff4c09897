/*
 * Reads fixed-name ASC export files through a TechnologieReader, copies chosen positional fields
 * of each record into typed DataSet rows, and hands each filled DataSet to its import factory.
 * Every method follows the same sequence: Init on the file, set the phase name on the Ladebalken,
 * then for each record advance the progress form by the record count, split the line and add a
 * row. Text fields are guarded by a Count check, while numeric fields are converted directly. The
 * technology import also shares state with MandantenDatenBereich: its excluded-technology list is
 * filled while headers are read, checked while positions are read, and then cleared.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.IO;

using Import;
using Import.DataSetKlassen.PPS;
using Import.DataSetKlassen.WaWi;
using Import.ZephirProjektTechnologieImport;

using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;

namespace Import.FenvitoProjektTechnologieImport
{
    public class TechImportController{

        /// <summary>
        /// D600 - Technologie-Kopfdaten
        /// </summary>
        private const string TechnologieKopfDatei = "D600.ASC";
        /// <summary>
        /// D601 - Technologie-Positions-Daten
        /// </summary>
        private const string TechnologiePositionsDatei = "D601.ASC";

        /// <summary>
        /// D605 - Kalkulationsvorgaben
        /// </summary>
        private const string KalkulationsvorgabenDatei = "D605.ASC";
        /// <summary>
        /// D610 - Arbeitsgangstamm
        /// </summary>
        private const string ArbeitsgangDatei = "D610.ASC";
        /// <summary>
        /// D620 - Maschinenstamm
        /// </summary>
        private const string MaschinenDatei = "D620.ASC";
        /// <summary>
        /// D621 - Werkzeugstamm
        /// </summary>
        private const string WerkzeugDatei = "D621.ASC";
        /// <summary>
        /// D997 - Mandantenstamm
        /// </summary>
        private const string MandantenstammDatei = "D997.ASC";

        /// <summary>
        /// D016 - Personalstamm
        /// </summary>
        private const string PersonalstammDatei = "D016.ASC";

        /// <summary>
        /// D002 - Artikelstamm
        /// </summary>
        private const string ArtikelstammDatei = "D002.ASC";

        #region Technologie Imports
        /// <summary>
        /// Works in two passes: headers go into Technologie, long texts come in through the reader,
        /// then positions go into TechnologiePosition. ImportTech runs afterwards even if the
        /// reading block failed, with whatever rows were added before the failure.
        /// </summary>
        public static void TechnologienImportieren(TechnologieDataSet techDS, TechnologieReader reader, Ladebalken ladebalken, MandantenDatenBereich mDBereich)
        {
            try
            {
                reader.Init(TechnologieKopfDatei);
                ladebalken.Aktion = Sprachtools.Translate("Importiere Technologieköpfe");

                // Loops over every entry of DateiZeilen except the last. Passing the same count to
                // EinzelInkrementieren makes the final iteration complete the phase, which
                // advances the upper bar once.
                for (int i = 0; i < reader.DateiZeilen.Length - 1; i++)
                {
                    // Advancing before the filters means skipped records still count toward the
                    // phase.
                    ladebalken.EinzelInkrementieren(reader.DateiZeilen.Length - 1);

                    List<string> techKopfDaten = reader.DateiReader(TechImportController.TechnologieKopfDatei, i);

                    //Wenn Technologie nicht gültig ist oder Mandant ausgeschlossen ist
                    if (techKopfDaten[6] != "0" ||
                        mDBereich.IstMandantAusgeschlossen(techKopfDaten[0]))
                    {
                        continue;
                    }

                    // Only date exclusions are recorded for the positions pass; headers rejected
                    // by field 6 or by client are not added to the list.
                    if (mDBereich.IstDatumAusgeschlossen(techKopfDaten[91]))
                    {
                        //Technologienummer für die Positionen merken, die ausgeschlossen werden sollen.
                        mDBereich.AusgeschlosseneTechnologien.Add(techKopfDaten[1]);
                        continue;
                    }

                    TechnologieDataSet.TechnologieRow row = techDS.Technologie.NewTechnologieRow();
                    // Count guards make short records give null instead of throwing; index 0,
                    // which is checked against the client exclusion, is not stored.
                    row.Nummer = techKopfDaten.Count > 1 ? techKopfDaten[1] : null;
                    row.Matchcode = techKopfDaten.Count > 2 ? techKopfDaten[2] : null;
                    row.Bezeichnung = techKopfDaten.Count > 3 ? techKopfDaten[3] : null;
                    row.Losgröße_Einheit = techKopfDaten.Count > 5 ? techKopfDaten[5] : null;
                    row.Bearbeiternummer = techKopfDaten.Count > 67 ? techKopfDaten[67] : null;
                    row.Bemerkung = techKopfDaten.Count > 69 ? techKopfDaten[69] : null;
                    techDS.Technologie.Rows.Add(row);
                }

                // Runs between the two passes, after all header rows exist in techDS.
                reader.AlleLangtexteInsDataSetSchreiben(techDS, ladebalken);

                StreamReader reader1 = null;
                // Positions are streamed: Init opens reader1 and returns the line count, and each
                // iteration consumes one ReadLine, so the loop index and the file position stay in
                // step.
                int dateiZeilen = reader.Init(TechnologiePositionsDatei, ref reader1);

                int konflikt = 0;
                try
                {
                ladebalken.Aktion = Sprachtools.Translate("Importiere Technologiepositionen");
                for (int i = 0; i < dateiZeilen - 1; i++)
                {
                    ladebalken.EinzelInkrementieren(dateiZeilen - 1);
                    List<String> s = reader.ZeileAuslesen(reader1.ReadLine());


                    // Only records whose field 3 is exactly "5" pass this test.
                    if (s[3] == "3" || s[3] != "5") continue;

                    // Field 33 must equal "0". Indexes 3 and 33 have no Count guard, so a short
                    // record throws and ends the whole pass through the outer catch.
                    if (s[33] != "0") continue;

                    //Mandanten ausschließen
                    if (mDBereich.IstMandantAusgeschlossen(s[0])) continue;

                    // Drops positions whose header was excluded by date in the first pass.
                    if (mDBereich.IstTechnologieNummerAusgeschlossen(s[1])) continue;

                    TechnologieDataSet.TechnologiePositionRow row = techDS.TechnologiePosition.NewTechnologiePositionRow();
                    row.Technologienummer = s.Count > 1 ? s[1] : null;
                    // Menge is converted without the count guard, with the dot-to-comma swap
                    // the other files use.
                    row.Menge = Convert.ToDecimal(s[4].Replace(".", ","));
                    row.Nummer = s.Count > 5 ? s[5] : null;
                    row.Bezeichnung = s.Count > 6 ? s[6] : null;
                    row.Einheit = s.Count > 24 ? s[24] : null;
                    row.Bemerkung = s.Count > 60 ? s[60] : null;

                    try
                    {
                        // A row that the table rejects with InvalidConstraintException is counted
                        // and skipped, so one unmatched position does not stop the pass; other
                        // exceptions still abort it.
                        techDS.TechnologiePosition.Rows.Add(row);
                    }
                    catch (System.Data.InvalidConstraintException)
                    {
                        konflikt++;
                    }
                }
                }
                finally
                {
                    // The finally block closes the file even when a record fails to parse.
                    if (reader1 != null) reader1.Close();
                }
                //Ausgeschlossene Technologien entfernen
                mDBereich.AusgeschlosseneTechnologien.Clear();

                // Conflicts are reported once after the pass, not per row.
                if (konflikt != 0)
                    MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("{0} nicht zuordenbare Technologiepositionen!", konflikt));
            }
            catch (Exception ex)
            {
                // Any exception stops reading at that record; rows already added stay in techDS.
                MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Fehler!!!!!!!!!! {0}",ex.Message));
            }
            try
            {
                // Runs in its own try, so a reading failure still imports the rows gathered before
                // it.
                Import.ImportFactorys.PPS.TechnologieImport.ImportTech(techDS);
            }
            catch (Exception ex)
            {
                MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Fehler!!!!!!!!!! {0}",ex.Message));
            }
        }
        #endregion

        #region Arbeitsgang Import
        /// <summary>
        /// Each record becomes one Arbeitsgang row. The time and cost fields are parsed from fixed
        /// indexes without Count guards, so a short or non-numeric record ends the loop, and the
        /// rows read so far still go to ImportAG.
        /// </summary>
        public static void StammArbeitsgängeImportieren(ArbeitsgangDataSet agDS, TechnologieReader reader, Ladebalken ladebalken)
        {
            try
            {
                reader.Init(TechImportController.ArbeitsgangDatei);
                ladebalken.Aktion = Sprachtools.Translate("Importiere Arbeitsgänge");
                for (int i = 0; i < reader.DateiZeilen.Length - 1; i++)
                {
                    ladebalken.EinzelInkrementieren(reader.DateiZeilen.Length - 1);
                    List<String> s = reader.DateiReader(TechImportController.ArbeitsgangDatei, i);
                    ArbeitsgangDataSet.ArbeitsgangRow row = agDS.Arbeitsgang.NewArbeitsgangRow();
                    row.Nummer = s.Count > 1 ? s[1] : null;
                    row.Bezeichnung = s.Count > 2 ? s[2] : null;
                    // The dot becomes a comma before Convert.ToDecimal, which parses with the
                    // current culture. Under a culture that uses a comma as decimal separator,
                    // "12.50" becomes "12,50" and then 12.5.
                    row.TS = Convert.ToDecimal(s[3].Replace(".", ","));
                    row.TP_Lohn = Convert.ToDecimal(s[14].Replace(".", ","));
                    row.TP_Maschine = Convert.ToDecimal(s[4].Replace(".", ","));
                    row.Ausbringeinheit = s.Count > 13 ? s[13] : null;
                    row.Maschinennummer = s.Count > 9 ? s[9] : null;
                    row._Maschinenkosten_TP__min = Convert.ToDecimal(s[10].Replace(".", ","));
                    row._Maschinenkosten_TS__min = Convert.ToDecimal(s[11].Replace(".", ","));
                    row.Maschinenkosten_Fix = Convert.ToDecimal(s[15].Replace(".", ","));
                    row.Personalnummer = s.Count > 5 ? s[5] : null;
                    row._Lohnkosten__min = Convert.ToDecimal(s[7].Replace(".", ","));
                    agDS.Arbeitsgang.Rows.Add(row);
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Fehler!!!!!!!!!! {0}",ex.Message));
            }

            try
            {
                Import.ImportFactorys.PPS.ArbeitsgangImport.ImportAG(agDS);
            }
            catch (Exception ex)
            {
                MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Fehler!!!!!!!!!! {0}",ex.Message));
            }
        }
        #endregion

        #region Maschine Import
        /// <summary>
        /// Same pattern as the other imports: indexes 3 and 4 are parsed as decimals, and fixed
        /// costs are not read from the file.
        /// </summary>
        public static void MaschinenImportieren(MaschineDataSet maDS, TechnologieReader reader, Ladebalken ladebalken)
        {
            try
            {
                reader.Init(MaschinenDatei);
                ladebalken.Aktion = Sprachtools.Translate("Importiere Maschine");
                for (int i = 0; i < reader.DateiZeilen.Length - 1; i++)
                {
                    ladebalken.EinzelInkrementieren(reader.DateiZeilen.Length - 1);
                    List<String> s = reader.DateiReader(MaschinenDatei, i);
                    MaschineDataSet.MaschineRow row = maDS.Maschine.NewMaschineRow();
                    row.Nummer = s.Count > 1 ? s[1] : null;
                    row.Bezeichnung = s.Count > 2 ? s[2] : null;
                    row._Kosten_Bearbeiten__TMP_ = Convert.ToDecimal(s[3].Replace(".", ","));
                    row._Kosten_Rüsten__TS__ = Convert.ToDecimal(s[4].Replace(".", ","));
                    // Always zero here; no field of the record is mapped to it.
                    row.Fixe_Kosten = decimal.Zero;
                    row.Seriennummer = s.Count > 8 ? s[8] : null;
                    row.Matchcode = s.Count > 7 ? s[7] : null;
                    maDS.Maschine.Rows.Add(row);
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Fehler!!!!!!!!!! {0}",ex.Message));
            }

            try
            {
                Import.ImportFactorys.PPS.MaschineImport.ImportMaschine(maDS);
            }
            catch (Exception ex)
            {
                MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Fehler!!!!!!!!!! {0}",ex.Message));
            }
        }
        #endregion

        #region Werkzeug Import
        /// <summary>
        /// Same pattern as the other imports; only index 5 is parsed as a number.
        /// </summary>
        public static void WerkzeugeImportieren(WerkzeugDataSet wzDS, TechnologieReader reader, Ladebalken ladebalken)
        {
            try
            {
                reader.Init(WerkzeugDatei);
                ladebalken.Aktion = Sprachtools.Translate("Importiere Werkzeuge");
                for (int i = 0; i < reader.DateiZeilen.Length - 1; i++)
                {
                    ladebalken.EinzelInkrementieren(reader.DateiZeilen.Length - 1);
                    List<String> s = reader.DateiReader(TechImportController.WerkzeugDatei, i);
                    WerkzeugDataSet.WerkzeugRow row = wzDS.Werkzeug.NewWerkzeugRow();
                    row.Nummer = s.Count > 1 ? s[1] : null;
                    row.Bezeichnung = s.Count > 2 ? s[2] : null;
                    row.Kosten = Convert.ToDecimal(s[5].Replace(".", ","));
                    row.Notiz = s.Count > 6 ? s[6] : null;
                    wzDS.Werkzeug.AddWerkzeugRow(row);
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Fehler!!!!!!!!!! {0}",ex.Message));
            }

            try
            {
                Import.ImportFactorys.PPS.WerkzeugImport.ImportWerkzeug(wzDS);
            }
            catch (Exception ex)
            {
                MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Fehler!!!!!!!!!! {0}",ex.Message));
            }
        }
        #endregion

        #region Personalstamm importieren
        /// <summary>
        /// Maps each record to a Personal row. A non-numeric index 1, or a bad value at index 173
        /// or 19, ends the loop at that record, and the earlier rows are still passed to
        /// ImportPersonal.
        /// </summary>
        public static void PersonalstammImportieren(Import.DataSetKlassen.Personal.PersonalDataSet psDS, TechnologieReader reader, Ladebalken ladebalken)
        {
            try
            {
                reader.Init(PersonalstammDatei);
                ladebalken.Aktion = Sprachtools.Translate("Importiere Personalstamm");
                for (int i = 0; i < reader.DateiZeilen.Length - 1; i++)
                {
                    ladebalken.EinzelInkrementieren(reader.DateiZeilen.Length - 1);
                    List<string> psDaten = reader.DateiReader(PersonalstammDatei, i);
                    Import.DataSetKlassen.Personal.PersonalDataSet.PersonalRow row = psDS.Personal.NewPersonalRow();
                    row.Personalnummer = Convert.ToInt32(psDaten[1]);
                    // Index 2 holds "surname, first name", so the text before the first comma is
                    // the surname.
                    row.Nachname = psDaten[2].Split(new Char[] { ',' })[0];
                    try
                    {
                        // The part after the comma loses its first character, the expected space,
                        // so "X, Y" gives "Y". With no comma, or nothing after it, the indexing or
                        // Remove throws and the first name becomes empty.
                        row.Vorname = (psDaten[2].Split(new Char[] { ',' })[1]).Remove(0, 1);
                    }
                    catch
                    {
                        row.Vorname = "";
                    }
                    row.Anrede = psDaten.Count > 3 ? psDaten[3] : null;
                    row.Straße = psDaten.Count > 6 ? psDaten[6] : null;
                    row.Ort = psDaten.Count > 7 ? psDaten[7] : null;
                    row.Postleitzahl = psDaten.Count > 170 ? psDaten[170] : null;
                    row.Telefon_Vorwahl = psDaten.Count > 9 ? psDaten[9] : null;
                    row.Telefon = psDaten.Count > 10 ? psDaten[10] : null;
                    try
                    {
                        // An empty or unparseable date leaves the column unassigned instead of
                        // failing the whole record.
                        row.Geburtstag = Convert.ToDateTime(psDaten[14]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        row.Eintritt = Convert.ToDateTime(psDaten[16]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        row.Austritt = Convert.ToDateTime(psDaten[18]);
                    }
                    catch
                    {
                    }
                    row.Rentenversicherungsnummer = psDaten.Count > 42 ? psDaten[42] : null;
                    row.SteuerID = psDaten.Count > 40 ? psDaten[40] : null;
                    row.Steuerklasse = psDaten.Count > 41 ? psDaten[41] : null;
                    // Index 173 is read without a Count guard, unlike the text fields around it.
                    row._Lohnkosten_pro_min_ = Convert.ToDecimal(psDaten[173].Replace(".", ","));
                    row.Stundenlohn = Convert.ToDecimal(psDaten[19].Replace(".", ","));
                    psDS.Personal.Rows.Add(row);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(FenvitoBaseForm4.MainWindow,Sprachtools.Translate("Fehler!!!!!!!!!! {0}",ex.Message));
            }

            try
            {
                Import.ImportFactorys.Personal.PersonalImport.ImportPersonal(psDS);
            }
            catch (Exception ex)
            {
                MessageBox.Show(FenvitoBaseForm4.MainWindow,Sprachtools.Translate("Fehler!!!!!!!!!! {0}",ex.Message));
            }
        }
        #endregion

        #region Basisartikelmodul
        /// <summary>
        /// Unlike the other imports, errors are collected per record and returned as one
        /// newline-separated string. The result stays null when nothing failed, because += on a
        /// null string starts from empty. Init runs outside any try, so a failure there reaches the
        /// caller.
        /// </summary>
        public static string BasisArtikelImportieren(WaWiDataSet wawiDS, TechnologieReader reader, Ladebalken ladebalken) {
            reader.Init(ArtikelstammDatei);

            string Fehlerliste = null;

            ladebalken.Aktion = Sprachtools.Translate("Importiere BasisArtikel");
            for (int i = 0; i < reader.DateiZeilen.Length - 1; i++)
            {
                try
                {
                    ladebalken.EinzelInkrementieren(reader.DateiZeilen.Length - 1);
                    List<string> psDaten = reader.DateiReader(ArtikelstammDatei, i);
                    WaWiDataSet.ArtikelRow row = wawiDS.Artikel.NewArtikelRow();

                    // Records with an empty or "0" key are skipped; the row created above is never
                    // added, so it does not enter the table.
                    if (psDaten[0] == "0" || psDaten[0] == "") continue;

                    row._Art__Nr__1 = psDaten.Count > 0 ? psDaten[0] : null;
                    row._Art__Nr__2 = psDaten.Count > 185 ? psDaten[185] : null;
                    row._Bez_1 = psDaten.Count > 1 ? psDaten[1] : null;
                    row._Bez_2 = psDaten.Count > 93 ? psDaten[93] : null;
                    // A duplicate key raises ConstraintException, which the first catch handles.
                    wawiDS.Artikel.Rows.Add(row);
                }
                catch (System.Data.ConstraintException)
                {
                    //Wenn das Constraint verletzt wird, dann dann WaWi Art-Nr gleich Studio Art-Nr
                    //ist.
                    //Das ist der Normalfall und wird hier ignoriert
                }
                catch (Exception ex)
                {
                    // Any other failure skips only this record and the loop goes on, unlike the
                    // single try around the loops of the other imports.
                    Fehlerliste += ex.Message + "\n";
                }
            }

            try
            {
                // Runs even when some records failed; an error here is appended to the same list.
                Import.ImportFactorys.WaWi.WaWiImport.ImportArtikel(wawiDS);
            }
            catch (Exception ex)
            {
                Fehlerliste += ex.Message + "\n";
            }

            return Fehlerliste;
        }
        #endregion
    }
}
