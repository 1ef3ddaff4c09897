/*
 * Exports either booking entries or purchase document positions into a text file in a target
 * folder, then writes a DTD file and an index.xml that lists every exported table. GDPdUExport is
 * the entry point: it may ask whether to overwrite or append to an existing export, fills the
 * temporary table tempidtable with the distinct IDs from the caller's query, and hands off to
 * GDPdUExportBuchungen or GDPdUExportBelegpositionen. Those two join against tempidtable and read
 * the result in pages. They share the lastFileName field, so error messages name the file being
 * written, and dateFormat, set per call, controls how GetDatum formats dates. Their status codes
 * ALLESOK, ABBRUCH and KEINEDS come back to GDPdUExport, which turns them into return strings.
 */
namespace Fenvito.Berichtsgenerator.GDPdU
{
    using WindowsControlLibrary.FenvitoEinrichtung;
    using System;
    using System.Collections;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using WindowsControlLibrary.Benutzerverwaltung;
    using DatabaseLibrary;
    using FiBuModul;
    using WindowsControlLibrary;
using FiBuModul.Base;

    /// <summary>
    /// Keeps per-export state in dateFormat and lastFileName, which every GDPdUExport call
    /// overwrites.
    /// </summary>
    internal class GDPdUExporter
    {
        /// <summary>
        /// Values for the dateFormat parameter; GetDatum uses year-month-day only for YYYYMMDD, and
        /// any other value gives day.month.year.
        /// </summary>
        public const int YYYYMMDD = 0;
        public const int DDMMYYYY = 1;
        /// <summary>
        /// Status codes from the writer methods: ALLESOK means the loop finished, ABBRUCH means the
        /// user aborted through the progress dialog, and KEINEDS means the count query found no
        /// rows, so no file was created.
        /// </summary>
        public const int ALLESOK = 0;
        public const int ABBRUCH = 1;
        public const int KEINEDS = 2;
        private int dateFormat = DDMMYYYY;
        /// <summary>
        /// German number formatting for all amounts, e.g. 1234.5 with "n2" becomes "1.234,50".
        /// </summary>
        private CultureInfo info = new CultureInfo("de-DE");
        /// <summary>
        /// Name of the file currently being written; the write-access message in GDPdUExport
        /// reports it, so it is set before each file is opened.
        /// </summary>
        private string lastFileName = "";

        public GDPdUExporter()
        {
        }

        /// <summary>
        /// Writes one line per booking entry whose ID is in tempidtable to pfad + zeile.URL, header
        /// first, and returns a status code. zeile is reused as a row buffer: ResetValues clears
        /// it, the Row properties are filled, and zeile.Row gives the finished line.
        /// </summary>
        private int GDPdUExportBuchungen(GDPdUTabelleBuchungen zeile, WindowsControlLibrary.SpecialControls.ProgressDialoge.TimeProgress progressDlg, string pfad)
        {
            bool abort = false;
            this.lastFileName = zeile.URL;
            StreamWriter file = null;
            try
            {
                // Rows are fetched in pages of this size through LIMIT offset,count.
                int blockSize = 2000;
                // No ORDER BY or LIMIT here, so the same text can be wrapped in a COUNT(*)
                // subquery and extended per page. The trailing space lets the appended ORDER BY
                // join correctly.
                string initQuery = "SELECT DISTINCT bv.buchungvorgangid, b.Nummer, b.dateBelegDatum, "
                                   + "w.aWaehrung, bv.eKontoArtKonto, bv.Konto, bv.eKontoArtGegenKonto, bv.GegenKonto, "
                                   +
                                   "bv.fpUmsatzHaben, bv.fpUmsatzSoll, bv.aBuchungstext, s.fpSteuersatz, s.aBezeichnung AS aSteuerschluessel, "
                                   + "bp.aBezeichnung AS aPeriode, bp.Jahr, bp.Monat, bp.Quartal, bp.eStatus AS eBPStatus, "
                                   + "j.dateBeginn, j.dateEnde, bp.dateAbschluss "
                                   + "FROM buchungsvorgang bv "
                                   + "JOIN tempidtable tidt1 ON tidt1.tempid = bv.buchungvorgangID "
                                   + "JOIN buchung b ON bv.BuchungID = b.BuchungID "
                                   + "JOIN buchungsperiode bp ON bp.PeriodeID = b.PeriodeID "
                                   + "JOIN waehrung w ON w.WaehrungID = b.WaehrungID "
                                   + "JOIN steuerschluessel s ON s.steuerschluesselID = bv.steuerschluesselID "
                                   + "JOIN geschaeftsjahr j ON j.JahrID = bp.JahrID ";
                // Running 1-based line number across all pages, not a database key.
                int rowID = 1;
                int start = 0;
                int read;
                int opsSinceProgressIncrement = 0;
                // Rows per progress step, so that about 100 steps fill the dialog's 0–100 range:
                // 4500 rows give 1 + 45 = 46 rows per step, about 97 steps. Starting at 1 means
                // fewer than 100 rows advance one step per row.
                int opsPerProgressIncrement = 1;
                int totalopsequalsnonsense = 0;
                using (IDataReaderEx calc =
                    User.Current.Datenbankverbindung.getResultReaderEx("SELECT COUNT(*) AS CNT FROM (" + initQuery
                                                                       + ") AS temptab"))
                {
                    if (calc.Read()) // Anzahl ermitteln
                    {
                        opsPerProgressIncrement += calc.GetInt32("CNT")/100;
                        totalopsequalsnonsense += calc.GetInt32("CNT");
                    }
                }
                // Returning before the StreamWriter is created leaves no header-only file behind,
                // and GDPdUExport then writes no DTD or index.
                if (totalopsequalsnonsense == 0)
                    return KEINEDS;
                // pfad is concatenated directly, so it must end with a directory separator. The
                // file is overwritten and written in the system default encoding.
                file = new StreamWriter(pfad + lastFileName, false, Encoding.Default);
                file.AutoFlush = false;
                file.WriteLine(zeile.Header);
                // "n" -> break decimal digits, "2" -> two digits, "0" -> no break
                string format = "n" + Math.Min(2, FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS);
                // The loop ends when a page returns fewer than blockSize rows or abort is set. If
                // the total is an exact multiple of 2000, one extra query returns no rows.
                do
                {
                    // A fixed sort order keeps consecutive LIMIT pages from overlapping or
                    // skipping rows.
                    string query = initQuery + "ORDER BY Nummer, buchungvorgangid" + " LIMIT " + start + "," + blockSize;
                    read = 0;
                    using (
                        IDataReaderEx myread = User.Current.Datenbankverbindung.getResultReaderEx(query))
                    {
                        while (myread.Read())
                        {
                            read++;
                            zeile.ResetValues();
                            zeile.RowID = rowID.ToString();
                            zeile.RowBuchungsnummer = myread.GetNullsafeInt("Nummer").ToString();
                            zeile.RowBelegdatum = GetDatum(myread, "dateBelegDatum");
                            zeile.RowWährung = myread.GetNullsafeString("aWaehrung");
                            // Account and contra account are prefixed with the string form of the
                            // account kind returned by KontoArt.GetByID.
                            zeile.RowKonto = KontoArt.GetByID(myread.GetInt32("eKontoArtKonto")) +
                                             myread.GetString("Konto");
                            zeile.RowGegenkonto = KontoArt.GetByID(myread.GetInt32("eKontoArtGegenKonto")) +
                                                  myread.GetString("GegenKonto");
                            zeile.RowUmsatzHaben = myread.GetDecimal("fpUmsatzHaben").ToString(format, this.info);
                            zeile.RowUmsatzSoll = myread.GetDecimal("fpUmsatzSoll").ToString(format, this.info);
                            zeile.RowBuchungstext = myread.GetNullsafeString("aBuchungstext");
                            // The tax rate always gets two decimals, whatever the format setting,
                            // plus " %", e.g. 19 becomes "19,00 %".
                            zeile.RowSteuersatz = myread.GetDecimal("fpSteuersatz").ToString("n2", this.info) + " %";
                            zeile.RowSteuerschlüssel = myread.GetNullsafeString("aSteuerschluessel");
                            zeile.RowBuchungsperiode = myread.GetNullsafeString("aPeriode");
                            zeile.RowBPJahr = myread.GetNullsafeInt("Jahr").ToString();
                            zeile.RowBPMonat = myread.GetNullsafeInt("Monat").ToString();
                            zeile.RowBPQuartal = myread.GetNullsafeInt("Quartal").ToString();
                            zeile.RowBPStatus = BPStatus.GetByID(myread.GetNullsafeInt("eBPStatus")).Bezeichnung;
                            zeile.RowBPAbgeschlossen = GetDatum(myread, "dateAbschluss");
                            zeile.RowGeschäftsjahrVon = GetDatum(myread, "dateBeginn");
                            zeile.RowGeschäftsjahrBis = GetDatum(myread, "dateEnde");
                            file.WriteLine(zeile.Row);
                            opsSinceProgressIncrement++;
                            // Progress and abort are checked only when a step completes; without a
                            // dialog the export cannot be aborted.
                            if (opsSinceProgressIncrement == opsPerProgressIncrement && progressDlg != null)
                            {
                                opsSinceProgressIncrement = 0;
                                // Errors from the progress display are swallowed so they cannot
                                // stop the export.
                                try
                                {
                                    progressDlg.Increment(1);
                                }
                                catch
                                {
                                }
                                // The abort takes effect only after the current page has been
                                // fully written, because the while condition is tested once per
                                // page.
                                if (progressDlg.IsAborting) abort = true;
                            }
                            rowID++;
                        }
                    }
                    // AutoFlush is off, so each page is pushed to disk here.
                    file.Flush();
                    start += blockSize;
                } while (read >= blockSize && !abort);
            }
            catch (Exception excep)
            {
                // Passes the exception on to GDPdUExport, which maps its type to a message; the
                // finally block still closes the file.
                throw excep;
            }
            finally
            {
                try
                {
                    // Errors while closing are swallowed so they do not replace an exception
                    // already being thrown.
                    if (file != null) file.Close();
                }
                catch
                {
                }
            }

            // On abort the partly written file stays on disk.
            if (abort) return ABBRUCH;
            return ALLESOK;
        }

        /// <summary>
        /// Writes purchase document positions in two phases into one file: first rows from
        /// initQueryIn, with IDs prefixed "H", then rows from initQueryOut, with IDs prefixed "F".
        /// Both phases use the same row buffer, caches and progress counter.
        /// </summary>
        private int GDPdUExportBelegpositionen(GDPdUTabelleBelegpositionen zeile, WindowsControlLibrary.SpecialControls.ProgressDialoge.TimeProgress progressDlg,
                                               string pfad)
        {
            bool abort = false;
            this.lastFileName = zeile.URL;
            StreamWriter file = null;
            try
            {
                // Page size for both phases.
                int blockSize = 1500;
                // Positions linked directly to the document through bestellungid; only positions
                // with steuerschluesselid > 0 are included.
                string initQueryIn =
                    "SELECT DISTINCT b.belegid, p.bestellungartikelpositionenid AS id, b.belegtyp, b.belegnummer, b.bbezahlt, b.bverbucht, b.ebruttonetto, "
                    + "p.aartikelnummer, p.abelegpositionsnummer, p.abez1, p.abez2, p.fpMenge, ek.aekeinheit, p.fpGesamtpreis, "
                    +
                    "p.steuerschluesselid, p.kostenkontoID, p.kostenstelleID, p.kostentraegerID, p.fpeinzelpreis, p.fprabatt, "
                    + "p.datelieferfrist, k.afirm1, an.apostfach, an.aplz, an.aort, an.astrasse, land.alandname, b.dateausgang "
                    + "FROM einkaufbeleg b "
                    + "JOIN tempidtable tidt1 ON tidt1.tempid = b.belegID "
                    + "JOIN bestellungartikelpositionen p ON p.bestellungid = b.belegID AND p.steuerschluesselid > 0 "
                    + "JOIN einkauffaktor ek ON ek.ekfaktorid = p.ekfaktorid "
                    + "JOIN bestellunglieferanschriften la ON la.bestellunglieferanschriftenid = p.lieferanschriftid "
                    + "JOIN anschrift an ON an.anschriftid = la.anschriftid "
                    + "JOIN land land ON land.landid = an.landid "
                    + "JOIN kunden k ON k.kundenid = b.geschaeftspartnerid ";
                // Same columns and aliases as initQueryIn, so the row loop reads both alike. Here
                // quantity, total, unit price and discount come from einkaufartikelpositionen, and
                // the other position data comes from the linked bestellungartikelpositionen row.
                string initQueryOut =
                    "SELECT DISTINCT b.belegid, e.einkaufartikelpositionenid AS id, b.belegtyp, b.belegnummer, b.bbezahlt, b.bverbucht, b.ebruttonetto, "
                    + "p.aartikelnummer, p.abelegpositionsnummer, p.abez1, p.abez2, e.fpMenge, ek.aekeinheit, e.fpGesamtpreis, "
                    +
                    "p.steuerschluesselid, p.kostenkontoID, p.kostenstelleID, p.kostentraegerID, e.fpeinzelpreis, e.fprabatt, "
                    + "p.datelieferfrist, k.afirm1, an.apostfach, an.aplz, an.aort, an.astrasse, land.alandname, b.dateausgang "
                    + "FROM einkaufbeleg b "
                    + "JOIN tempidtable tidt2 ON tidt2.tempid = b.belegID "
                    + "JOIN einkaufartikelpositionen e ON e.belegID = b.belegID "
                    +
                    "JOIN bestellungartikelpositionen p ON e.bestellungartikelpositionenid = p.bestellungartikelpositionenid AND p.steuerschluesselid > 0 "
                    + "JOIN einkauffaktor ek ON ek.ekfaktorid = p.ekfaktorid "
                    + "JOIN bestellunglieferanschriften la ON la.bestellunglieferanschriftenid = p.lieferanschriftid "
                    + "JOIN anschrift an ON an.anschriftid = la.anschriftid "
                    + "JOIN land land ON land.landid = an.landid "
                    + "JOIN kunden k ON k.kundenid = b.geschaeftspartnerid ";
                int start = 0;
                int read = 0;
                // True during the first phase (initQueryIn) and false once the loop has switched
                // to initQueryOut.
                bool inEmpty = true;
                int opsSinceProgressIncrement = 0;
                // Both counts are added separately with integer division: 150 and 250 rows give 1
                // + 1 + 2 = 4 rows per step.
                int opsPerProgressIncrement = 1;
                int totalopsequalsnonsense = 0;
                using (IDataReaderEx calc =
                    User.Current.Datenbankverbindung.getResultReaderEx("SELECT COUNT(*) AS CNT FROM (" + initQueryIn
                                                                       + ") AS temptab"))
                {
                    if (calc.Read()) // Anzahl ermitteln
                    {
                        opsPerProgressIncrement += calc.GetInt32("CNT")/100;
                        totalopsequalsnonsense += calc.GetInt32("CNT");
                    }
                }
                using (IDataReaderEx calc =
                    User.Current.Datenbankverbindung.getResultReaderEx("SELECT COUNT(*) AS CNT FROM (" + initQueryOut
                                                                       + ") AS temptab"))
                {
                    if (calc.Read()) // Anzahl ermitteln
                    {
                        opsPerProgressIncrement += calc.GetInt32("CNT")/100;
                        totalopsequalsnonsense += calc.GetInt32("CNT");
                    }
                }
                // No file is created only when both queries return no rows.
                if (totalopsequalsnonsense == 0) return KEINEDS;

                file = new StreamWriter(pfad + this.lastFileName, false, Encoding.Default);
                file.AutoFlush = false;
                file.WriteLine(zeile.Header);

                // "n" -> break decimal digits, "2" -> two digits, "0" -> no break
                string format = "n" + Math.Min(2, FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS);
                // Caches keyed by ID, so each tax key, ledger account and cost centre is loaded
                // once per export. htKostenstellen serves both kostenstelleID and kostentraegerID,
                // so one ID found in either column shares one object.
                Hashtable htSteuerschlüssel = new Hashtable();
                Hashtable htSachkonten = new Hashtable();
                Hashtable htKostenstellen = new Hashtable();

                do
                {
                    // start is reset to 0 whenever the phase changes, so each query is paged from
                    // its beginning.
                    string query = inEmpty ? initQueryIn : initQueryOut;
                    // Sorting by type, number and position id keeps LIMIT pages stable.
                    query += "ORDER BY belegtyp, belegnummer, id" + " LIMIT " + start + "," + blockSize;
                    read = 0;
                    using (IDataReaderEx myread = User.Current.Datenbankverbindung.getResultReaderEx(query))
                    {
                        while (myread.Read())
                        {
                            read++;
                            zeile.ResetValues();
                            // The Hashtable indexer returns null for a missing key, which triggers
                            // the load below; the object is stored under its own ID.
                            Steuerschlüssel ssch =
                                (Steuerschlüssel) htSteuerschlüssel[myread.GetInt32("steuerschluesselid")];
                            if (ssch == null)
                            {
                                ssch = new Steuerschlüssel(User.Current, myread.GetInt32("steuerschluesselid"));
                                htSteuerschlüssel.Add(ssch.ID, ssch);
                            }
                            decimal bruttoBrutto;
                            decimal bruttoNetto;
                            // With ebruttonetto == 1, stored prices are net: the net factor is 1
                            // and the gross factor is 1 + rate/100. Otherwise they are gross: the
                            // net factor is 1/(1 + rate/100). At 19 %, a gross total of 119 gives
                            // a net total of 100, and the tax is 119 − 100 = 19.
                            if (myread.GetInt16("ebruttonetto") == 1)
                            {
                                // Einzelpreis wird als Netto behandelt
                                bruttoBrutto = 1 + 0.01m*ssch.Steuersatz;
                                bruttoNetto = 1;
                            }
                            else
                            {
                                // Einzelpreis wird als Brutto behandelt
                                bruttoBrutto = 1;
                                bruttoNetto = 1/(1 + 0.01m*ssch.Steuersatz);
                            }
                            decimal prEinzelpreis = myread.GetDecimal("fpEinzelpreis") * bruttoNetto;
                            decimal prGesamtpreis = myread.GetDecimal("fpGesamtpreis") * bruttoNetto;
                            // Tax share is the gross total minus the net total; for a net total of
                            // 100 at 19 % it is 100 × 1.19 − 100 = 19.
                            decimal prSteuer = myread.GetDecimal("fpGesamtpreis")*bruttoBrutto - prGesamtpreis;
                            // Only positive IDs are loaded; otherwise RowKonto keeps the value
                            // left by ResetValues.
                            SachKonto kst = (SachKonto) htSachkonten[myread.GetNullsafeInt("kostenkontoID")];
                            if (kst == null && myread.GetNullsafeInt("kostenkontoID") > 0)
                            {
                                kst = new SachKonto(myread.GetNullsafeInt("kostenkontoID"));
                                htSachkonten.Add(kst.ID, kst);
                            }
                            if (kst != null)
                                zeile.RowKonto = kst.ToString();
                            Kostenstelle cstl = (Kostenstelle) htKostenstellen[myread.GetNullsafeInt("kostenstelleID")];
                            if (cstl == null && myread.GetNullsafeInt("kostenstelleID") > 0)
                            {
                                cstl = new Kostenstelle(User.Current, myread.GetNullsafeInt("kostenstelleID"));
                                htKostenstellen.Add(cstl.ID, cstl);
                            }
                            if (cstl != null)
                                zeile.RowKostenstelle = cstl.Nummer.ToString();
                            // The cost bearer reuses the cost-centre cache and the cstl variable.
                            cstl = (Kostenstelle) htKostenstellen[myread.GetNullsafeInt("kostentraegerID")];
                            if (cstl == null && myread.GetNullsafeInt("kostentraegerID") > 0)
                            {
                                cstl = new Kostenstelle(User.Current, myread.GetNullsafeInt("kostentraegerID"));
                                htKostenstellen.Add(cstl.ID, cstl);
                            }
                            if (cstl != null)
                                zeile.RowKostenträger = cstl.Nummer.ToString();
                            // The prefix tells the phases apart, because the id column comes from
                            // a different table in each.
                            zeile.RowID = inEmpty
                                              ? ("H" + myread.GetInt32("id"))
                                              : ("F" + myread.GetInt32("id"));
                            zeile.RowBelegTyp =
                                (BelegeModul.BelegTypWrapper.GetWrapperBezeichner(myread.GetInt32("belegtyp")));
                            zeile.RowBelegnummer = myread.GetInt64("belegnummer").ToString();
                            // Flag columns are written as "J" or "N"; any value other than 1 gives
                            // "N".
                            zeile.RowBezahlt = myread.GetInt32("bbezahlt") == 1 ? "J" : "N";
                            zeile.RowVerbucht = myread.GetInt32("bverbucht") == 1 ? "J" : "N";
                            zeile.RowArtikelnummer = myread.GetString("aartikelnummer");
                            zeile.RowBezeichnung1 = myread.GetString("abez1");
                            zeile.RowBezeichnung2 = myread.GetString("abez2");
                            // Quantity uses the default numeric format in de-DE, with the unit
                            // appended when present.
                            zeile.RowMenge = myread.GetDecimal("fpMenge").ToString(this.info);
                            if (!myread.IsDBNull("aekeinheit"))
                                zeile.RowMenge += " " + myread.GetString("aekeinheit");
                            zeile.RowEinzelpreis = prEinzelpreis.ToString(format, this.info);
                            zeile.RowGesamtpreis = prGesamtpreis.ToString(format, this.info);
                            zeile.RowAnteilSteuer = prSteuer.ToString(format, this.info);
                            zeile.RowSteuerschlüssel = ssch.Bezeichnung;
                            // Discount is written unrounded, with " %" appended.
                            zeile.RowRabatt = myread.GetDecimal("fprabatt").ToString(this.info) + " %";
                            zeile.RowGeschäftspartner = myread.GetNullsafeString("aFirm1");

                            zeile.RowLieferadresseStraße = myread.GetNullsafeString("astrasse");
                            zeile.RowLieferadresseLand = myread.GetNullsafeString("alandname");
                            zeile.RowLieferdatum = GetDatum(myread, "datelieferfrist");
                            zeile.RowBelegdatum = GetDatum(myread, "dateausgang");

                            // Postcode and town are joined with ", " only when both are present;
                            // otherwise whichever exists is used, or an empty string.
                            if (myread.GetNullsafeString("aplz") != "" && myread.GetNullsafeString("aort") != "")
                            {
                                zeile.RowLieferadresseOrt = myread.GetNullsafeString("aplz") + ", " +
                                                            myread.GetNullsafeString("aort");
                            }
                            else
                            {
                                zeile.RowLieferadresseOrt = myread.GetNullsafeString("aplz") +
                                                            myread.GetNullsafeString("aort");
                            }
                            // A post-office box goes in front, e.g. "Postfach 1020, 12345, Town".
                            if (myread.GetNullsafeString("apostfach") != "")
                            {
                                zeile.RowLieferadresseOrt = "Postfach " + myread.GetNullsafeString("apostfach") + ", " +
                                                            zeile.RowLieferadresseOrt;
                            }

                            file.WriteLine(zeile.Row);
                            opsSinceProgressIncrement++;
                            // Same progress stepping and abort check as in GDPdUExportBuchungen.
                            if (opsSinceProgressIncrement == opsPerProgressIncrement && progressDlg != null)
                            {
                                opsSinceProgressIncrement = 0;
                                try
                                {
                                    progressDlg.Increment(1);
                                }
                                catch
                                {
                                }
                                if (progressDlg.IsAborting) abort = true;
                            }
                        }
                    }
                    file.Flush();
                    start += blockSize;
                    // A short page in the first phase sets read to blockSize, so the while
                    // condition holds and the second phase starts at offset 0. A short page in the
                    // second phase ends the loop. Abort ends either phase.
                    if (read < blockSize)
                    {
                        if (inEmpty)
                        {
                            read = blockSize;
                            inEmpty = false;
                            start = 0;
                        }
                    }
                } while (read >= blockSize && !abort);
            }
            catch (Exception excep)
            {
                // Passes the exception on to GDPdUExport; the file is closed in finally.
                throw excep;
            }
            finally
            {
                try
                {
                    if (file != null) file.Close();
                }
                catch
                {
                }
            }

            if (abort) return ABBRUCH;
            return ALLESOK;
        }

        /// <summary>
        /// Formats a date column (row is a column name). NULL and any date in or before 1970 give
        /// an empty string; otherwise the result is year-month-day or day.month.year according to
        /// dateFormat.
        /// </summary>
        private string GetDatum(IDataReaderEx dr, string row)
        {
            if (dr.IsDBNull(row)) return "";
            DateTime dateTime = dr.GetDateTime(row);
            if (dateTime.Year > 1970)
            {
                if (this.dateFormat == YYYYMMDD)
                {
                    return dateTime.ToString("yyyy-MM-dd");
                }
                return dateTime.ToString("dd.MM.yyyy");
            }
            return "";
        }

        /// <summary>
        /// When appending, renames tab if any table already in the index has the same URL. The
        /// extension is cut at the last dot, then "_" plus the current yyyyMMddHHmmss time and
        /// ".csv" are appended, e.g. "buchungen.txt" becomes "buchungen_&lt;timestamp&gt;.csv". The
        /// change is made on the table object that later goes into the index.
        /// </summary>
        private void EindeutigerDateiname(GDPdUTabelle tab, GDPdUTabelle[] tabs)
        {
            if (tabs == null) return;
            bool found = false;
            foreach (GDPdUTabelle zeile in tabs)
            {
                if (zeile.URL == tab.URL)
                {
                    found = true;
                    break;
                }
            }
            if (!found) return;
            string newName = tab.URL;
            // pos > 0 keeps a name that starts with its only dot whole before the suffix is added.
            int pos = tab.URL.LastIndexOf('.');
            if (pos > 0 && pos < tab.URL.Length)
            {
                newName = tab.URL.Substring(0, pos);
            }
            newName = newName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv";

            tab.URL = newName;
        }

        /// <summary>
        /// Returns an empty string on success, one space when the user cancels or aborts, two
        /// spaces when there were no rows, or a translated error text. beiKonfliktFragen controls
        /// whether an existing index.xml in pfad is read and the user is asked about it.
        /// </summary>
        public string GDPdUExport(string pfad, string originalQuery, string idfield, int dateFormat, GDPdUTyp typ,
                                  string version, string firma, string adresse,
                                  string beschreibung, string progressMsg, bool beiKonfliktFragen)
        {
            int exportStatus = KEINEDS;
            this.dateFormat = dateFormat;
            GDPdUTabelle[] oldtabs = null;
            if (beiKonfliktFragen)
            {
                // Yes discards the old tables so the index lists only the new ones, No keeps them
                // so the new table is appended, and Cancel returns before the database is touched.
                oldtabs = GDPdUXML.LadeXml("index.xml", pfad);
                if (oldtabs != null && oldtabs.Length > 0)
                {
                    DialogResult res =
                        MessageBox.Show(
                            WindowsControlLibrary.Globalization.Sprachtools.Translate(
                                "Im Verzeichnis '{0}' existiert bereits ein GDPdU-Export.\r\nMöchten Sie diesen überschreiben? (Wählen Sie Nein zum Anfügen)",
                                pfad), WindowsControlLibrary.Globalization.Sprachtools.Translate("GDPdU-Export"),
                            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (res == DialogResult.Yes) oldtabs = null;
                    if (res == DialogResult.Cancel) return " ";
                }
            }

            // The drop comes first so a table left on this connection cannot make CREATE fail. The
            // temporary table exists only on this connection, so the writers must query through
            // the same User.Current.Datenbankverbindung.
            User.Current.Datenbankverbindung.nonquery("DROP TEMPORARY TABLE IF EXISTS tempidtable");
            User.Current.Datenbankverbindung.nonquery("CREATE TEMPORARY TABLE tempidtable (tempid int not null)");
            // idfield and originalQuery are inserted into the SQL text, with the caller's query
            // wrapped as a subquery; DISTINCT stores each ID once.
            User.Current.Datenbankverbindung.nonquery("INSERT INTO tempidtable SELECT DISTINCT " + idfield +
                                                      " FROM (" + originalQuery + ") AS temptab");

            WindowsControlLibrary.SpecialControls.ProgressDialoge.TimeProgress progressDlg = null;
            // An empty progressMsg means no dialog; both writers accept a null dialog.
            if (progressMsg != "")
            {
                progressDlg = new WindowsControlLibrary.SpecialControls.ProgressDialoge.TimeProgress(true, true, false);
                progressDlg.SetDescription(progressMsg);
                progressDlg.SetDetailDescription(" ");
                // The 0–100 range matches the roughly 100 steps the writers compute.
                progressDlg.SetRange(0, 100);
            }
            try
            {
                if (progressDlg != null) progressDlg.Show();
                // Only the first table of typ is written; any other type leaves exportStatus at
                // KEINEDS, so nothing further is written.
                if (typ.Typ == GDPdUTyp.BELEGPOSITIONEN)
                {
                    EindeutigerDateiname(typ.Tabellen[0], oldtabs);
                    exportStatus = GDPdUExportBelegpositionen((GDPdUTabelleBelegpositionen) typ.Tabellen[0],
                                                              progressDlg, pfad);
                }
                else if (typ.Typ == GDPdUTyp.BUCHUNGEN)
                {
                    EindeutigerDateiname(typ.Tabellen[0], oldtabs);
                    exportStatus = GDPdUExportBuchungen((GDPdUTabelleBuchungen) typ.Tabellen[0], progressDlg, pfad);
                }
                // The DTD and index are also written after an abort, since only KEINEDS skips
                // them.
                if (exportStatus != KEINEDS)
                {
                    // lastFileName is updated before each write so the write-access message names
                    // the right file.
                    this.lastFileName = "gdpdu-01-08-2002.dtd";
                    GDPdUXML.WriteDTD(this.lastFileName, pfad);
                    this.lastFileName = "index.xml";

                    // Merges the kept old tables, or none when overwriting, with the new ones so
                    // the index lists them all.
                    oldtabs = GDPdUTabelle.Concat(oldtabs, typ.Tabellen);

                    XmlDocument xml = GDPdUXML.ErzeugeXml(version, firma, adresse, beschreibung, oldtabs);
                    GDPdUXML.WriteXml(xml, this.lastFileName, pfad);
                }
            }
            catch (Exception ex)
            {
                // Exception types are tested in this order; DirectoryNotFoundException and
                // PathTooLongException are IOException subtypes and get their own message only
                // here. Other exceptions, such as database errors, return their own message.
                if (ex is UnauthorizedAccessException)
                    return WindowsControlLibrary.Globalization.Sprachtools.Translate("'{0}' - Schreibzugriff nicht möglich.",
                                                                      this.lastFileName);
                if (ex is ArgumentException)
                    return
                        WindowsControlLibrary.Globalization.Sprachtools.Translate(
                            "Pfad ist leer oder enthält Namen eines Systemgerätes.");
                if (ex is DirectoryNotFoundException)
                    return WindowsControlLibrary.Globalization.Sprachtools.Translate("Das Zielverzeichnis '{0}' wurde nicht gefunden.",
                                                                      pfad);
                if (ex is IOException || ex is PathTooLongException)
                    return WindowsControlLibrary.Globalization.Sprachtools.Translate("Pfad '{0}' ist ungültig", pfad);
                return ex.Message;
            }
            finally
            {
                if (progressDlg != null) progressDlg.Close();
                // Runs after every path through the try, including the error returns above, so the
                // temporary table never outlives the call.
                User.Current.Datenbankverbindung.nonquery("DROP TEMPORARY TABLE IF EXISTS tempidtable");
            }

            // Status codes become the space-only return values described at the method.
            if (exportStatus == KEINEDS) return "  ";
            if (exportStatus == ABBRUCH) return " ";
            return "";
        }
    }
}
