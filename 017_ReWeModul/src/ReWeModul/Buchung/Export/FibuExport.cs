/*
 * Reads finance bookings for a month range from the database into in-memory lists, then writes
 * them out as one sectioned, semicolon-separated text or as a DataSet with one table per record
 * kind. AuslesenInitialisierung must run first. One joined query fills bookings, tax keys,
 * business partners and payments row by row, then one query per booking fills its lines and one
 * query per payment fills its positions. ExportCSV, ExportXML and ExportXLS each save copies of
 * the booking and line lists, expand Sammelzahlung, Split and Beleg bookings into one booking per
 * line as the switches ask, write the output, and then put the saved lists back. The boolean
 * switches only steer expansion and which sections are written; reading always fetches everything
 * in the range.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using WaWi.JALRONO;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace ReWeModul.Buchung.Export
{
    public class FibuExport
    {
        #region Felder
        /// <summary>
        /// Upper bound of the month range; null leaves that side of the WHERE clause open. Only
        /// year and month are used, so any day within the month gives the same result.
        /// </summary>
        private ZephirDate zeitraumBis;
        /// <summary>
        /// Lower bound of the month range; null leaves that side open, and with both bounds null
        /// every booking is read.
        /// </summary>
        private ZephirDate zeitraumVon;
        /// <summary>
        /// Target of the XML/XLS path. It is null until ExportXLS or ExportXML creates it, and
        /// while it is null AufbereitenFürXmlExport returns without doing anything.
        /// </summary>
        private DataSet dsFiBuDaten;

        /// <summary>
        /// Copies of the booking list and the line list, taken by UrsprungsListenSpeichern before
        /// expansion and swapped back by UrsprungsListenWiederherstellen. Both are null outside a
        /// running export.
        /// </summary>
        private List<Buchung> SicherListeBuchungen;
        private List<Buchungsvorgang> SicherListeBuchungsvorgänge;
        /// <summary>
        /// Connection of the user who is current when the object is built, taken once. If there was
        /// no user it stays null, and AuslesenInitialisierung then returns without reading or
        /// reporting anything.
        /// </summary>
        private DB_Connection dbconn;

        /// <summary>
        /// Export switches, set by the constructor or by AktualisiereExportParameter.
        /// bSammelzahlungen, bSplitbuchungen and bBelegpositionen choose which bookings
        /// DatensätzeAufbereiten expands; the other five decide which sections or tables are
        /// written. None of them limits what AuslesenInitialisierung reads.
        /// </summary>
        private bool bBelegpositionen;
        private bool bbuchungsvorgänge;
        private bool bgeschäftspartner;
        private bool bSammelzahlungen;
        private bool bSplitbuchungen;
        private bool bsteuerschlüssel;
        private bool bzahlungen;
        private bool bzahlungspositionen;

        /// <summary>
        /// Bookings in read order, which follows the main query's ORDER BY, and unique by id after
        /// reading. During an export it also holds the rows made from expanded bookings, and the
        /// list object itself is replaced when the export restores its copy.
        /// </summary>
        private List<Buchung> listeBuchungen = new List<Buchung>();

        /// <summary>
        /// Lines of every read booking, numbered per booking from 1. Expansion removes each line it
        /// turns into a booking, so an export's line section or table only holds the lines of
        /// bookings that were not expanded.
        /// </summary>
        private List<Buchungsvorgang> listeBuchungsvorgänge = new List<Buchungsvorgang>();

        /// <summary>
        /// Tax keys, unique by id through Datenstruktur equality, filled from the main query's
        /// three tax-key slots and from each booking-line query.
        /// </summary>
        private List<Steuerschlüssel> listeSteuerschlüssel = new List<Steuerschlüssel>();

        /// <summary>
        /// Business partners, unique by id, filled from main-query rows (partner reached through
        /// the receipt) and from line rows (partner whose number equals the line's account).
        /// </summary>
        private List<Geschäftspartner> listeGeschäftspartner = new List<Geschäftspartner>();

        /// <summary>
        /// One entry for each main-query row that carries a ZahlungID, added without a duplicate
        /// check, in the order of the main query.
        /// </summary>
        private List<Zahlung> listeZahlungen = new List<Zahlung>();

        /// <summary>
        /// Positions of each payment in ListeZahlungen, numbered from 1 within their payment.
        /// </summary>
        private List<Zahlungsposition> listeZahlungspositionen = new List<Zahlungsposition>();

        #endregion
        #region Konstruktoren
        /// <summary>
        /// Only stores the switches and the range. Nothing is read until AuslesenInitialisierung is
        /// called, so an export right after construction works on empty lists.
        /// </summary>
        public FibuExport(bool Sammel, bool Split, bool Beleg, bool Buvor, bool Gepa, bool Stschl, bool Za, bool Zapo, ZephirDate Zrvon, ZephirDate Zrbis)
        {
            // Without a logged-in user dbconn stays null, which later turns
            // AuslesenInitialisierung into a no-op.
            if (User.Current != null)
            {
                dbconn = User.Current.Datenbankverbindung;
            }

            // Same assignments as in AktualisiereExportParameter; the two dates go unchanged into
            // the range fields, and null dates are allowed.
            bSammelzahlungen = Sammel;
            bSplitbuchungen = Split;
            bBelegpositionen = Beleg;
            bbuchungsvorgänge = Buvor;
            bgeschäftspartner = Gepa;
            bsteuerschlüssel = Stschl;
            bzahlungen = Za;
            bzahlungspositionen = Zapo;
            zeitraumVon = Zrvon;
            zeitraumBis = Zrbis;
        }
        #endregion
        #region Eigenschaften
        /// <summary>
        /// Returns the field itself, not a copy. Each export swaps the field for its saved copy at
        /// the end, so a reference taken before an export keeps the expanded contents, while the
        /// property afterwards returns the restored list. The other list properties are never
        /// swapped.
        /// </summary>
        public List<Buchung> ListeBuchungen
        {
            get { return listeBuchungen; }
        }

        public List<Steuerschlüssel> ListeSteuerschlüssel
        {
            get { return listeSteuerschlüssel; }
        }

        public List<Geschäftspartner> ListeGeschäftspartner
        {
            get { return listeGeschäftspartner; }
        }

        public List<Zahlung> ListeZahlungen
        {
            get { return listeZahlungen; }
        }

        public List<Buchungsvorgang> ListeBuchungsvorgänge
        {
            get { return listeBuchungsvorgänge; }
        }

        public List<Zahlungsposition> ListeZahlungspositionen
        {
            get { return listeZahlungspositionen; }
        }


        /// <summary>
        /// Read-only; the range is fixed at construction and only WhereErstellen reads it.
        /// </summary>
        public ZephirDate ZeitraumBis
        {
            get { return zeitraumBis; }
        }

        public ZephirDate ZeitraumVon
        {
            get { return zeitraumVon; }
        }

        /// <summary>
        /// Null until ExportXLS or ExportXML has run. Each run replaces it with a new DataSet, so a
        /// reference from an earlier run keeps the old tables.
        /// </summary>
        public DataSet DsFiBuDaten
        {
            get { return dsFiBuDaten; }
        }
        #endregion
        #region Methoden
        /// <summary> 
        /// Aktuallisiert die lokalen Testgrössen des Exports
        /// </summary>
        public void AktualisiereExportParameter(bool Sammel, bool Split, bool Beleg, bool Buvor, bool Gepa, bool Stschl, bool Za, bool Zapo)
        {
            // Reading does not depend on these switches, so a caller can change them and export
            // again without reading the data a second time. The month range cannot be changed
            // here.
            bSammelzahlungen = Sammel;
            bSplitbuchungen = Split;
            bBelegpositionen = Beleg;
            bbuchungsvorgänge = Buvor;
            bgeschäftspartner = Gepa;
            bsteuerschlüssel = Stschl;
            bzahlungen = Za;
            bzahlungspositionen = Zapo;
        }

        /// <summary>
        /// Bereitet die Liste der Exportdaten für die Export-Formate Csv vor, wobei die Reihenfolge der Datensätze wichtig ist
        /// </summary>
        /// <param name="Worker">Zephir-BackgroundWorker zur Kommunikation mit dem StartForm-Formular bzw. StartForm-Destop-Backgroundworker</param>
        /// <param name="CSV">Die StringBuilder-Instanz, an welcher die Exportdaten angehängt werden</param>
        private StringBuilder AufbereitenFürCsvExport(ZephirBackgroundWorker Worker, StringBuilder CSV)
        {
            //Reihenfolge der Aufbereitung ist wichtig!

            CSV = ExportCsvSteuerschlüssel(CSV, Worker);
            // Sections land in the text in call order: tax keys and business partners first, then
            // the bookings and lines that cite their numbers, then payments and their positions. A
            // step that finds its switch off or its list empty adds nothing and hands the builder
            // on unchanged.
            CSV = ExportCsvGeschäftspartner(CSV, Worker);
            CSV = ExportCsvBuchungen(CSV, Worker);
            CSV = ExportCsvBuchungspositionen(CSV, Worker);
            CSV = ExportCsvZahlungen(CSV, Worker);
            CSV = ExportCsvZahlungsPositionen(CSV, Worker);

            // The builder returned is the one passed in, unless a step saw an abort and returned
            // null. ExportCSV does not use this value.
            return CSV;
        }

        /// <summary>
        /// Bereitet die Liste der Exportdaten für die Export-Formate Xml und Xls vor, wobei die Reihenfolge der Datensätze egal ist
        /// </summary>
        /// <param name="Worker">Zephir-BackgroundWorker zur Kommunikation mit dem StartForm-Formular bzw. StartForm-Destop-Backgroundworker</param>
        /// <param name="XLS">Muss für Xlsx-Format true sein, für Xml false</param>
        private void AufbereitenFürXmlExport(ZephirBackgroundWorker Worker, bool XLS)
        {
            // Guards against a call before ExportXLS or ExportXML created the DataSet.
            if (dsFiBuDaten == null)
            {
                return;
            }

            //Reihenfolge der einzelnen Export-Methoden ist (aus theoretischer Sicht) unwichtig

            ExportXmlGeschäftspartner(Worker, XLS);
            // Each step adds its own named table, so the order only decides the order of tables in
            // the DataSet. The XLS argument changes nothing but the wording of the progress text.
            ExportXmlSteuerschlüssel(Worker, XLS);
            ExportXmlBuchungen(Worker, XLS);
            ExportXmlBuchungsvorgänge(Worker, XLS);
            ExportXmlZahlungen(Worker, XLS);
            ExportXmlZahlungspositionen(Worker, XLS);
        }
        /// <summary>
        /// Fills all lists from the database and must run before any export, because the exports
        /// only work on these lists. Nothing is cleared first: on a second call bookings merge by
        /// id, tax keys and partners are skipped by id, while lines, payments and positions are
        /// appended again. Errors are reported through ZephirEvents.Notification and not thrown to
        /// the caller.
        /// </summary>
        public void AuslesenInitialisierung(TimeProgressDialog DLG)
        {
            string cmdString;

            string selectr = this.SelectErstellen();
            string from = this.FromErstellen();
            string where = this.WhereErstellen();
            string orderby = this.OrderByErstellen();

            // One statement made of the SELECT list, the joins, the optional month filter and the
            // ORDER BY. The join and WHERE parts are shared with the count query below, so the
            // progress maximum matches the rows the reader returns.
            cmdString = selectr + from + where + orderby;

            try
            {
                // Checked inside the try and after the SQL text is built. With no connection the
                // method returns with the lists untouched and without any notice.
                if (dbconn == null)
                {
                    return;
                }

                if (DLG != null)
                {
                    // COUNT over the same joins, so a booking joined to two payments counts twice;
                    // the maximum matches the main reader's rows rather than the number of
                    // bookings. int.Parse throws on text that is not a number, and the catch below
                    // reports that.
                    int maximum = int.Parse(dbconn.gettext(("SELECT COUNT(b.BuchungID) " + from + where), new Parameter[] { }));

                    DLG.SetRange(0, maximum);
                    DLG.SetDetailDescription(Sprachtools.Translate("Auslesen der Buchungsdaten läuft..."));
                }

                using (IDataReaderEx RD = dbconn.getResultReaderEx(cmdString, new Parameter[] { }))   // Datenbankabfrage
                {
                    // Every row feeds all four readers. Each reader returns on its own when its
                    // key column is NULL, so a row without a payment still yields its booking, tax
                    // keys and partner.
                    while (RD.Read())
                    {
                        // Breaking here still runs the two follow-up readers below; each of them
                        // tests IsAborting before its first query.
                        if (DLG != null && DLG.IsAborting)
                        {
                            break;
                        }

                        // BuchungAuslesen merges repeated rows of the same booking by id, which
                        // the payment join can produce. The other three readers take what the row
                        // carries independently.
                        this.BuchungAuslesen(RD);
                        this.SteuerschlüsselAuslesen(RD);
                        this.GeschäftspartnerAuslesen(RD);
                        this.ZahlungAuslesen(RD);

                        if (DLG != null)
                        {
                            DLG.Increment(1);
                        }
                    }
                }

                // These run after the main reader is closed. They loop over the bookings and
                // payments just read, with one query per booking and one per payment.
                this.BuchungsvorgangAuslesen(DLG);
                this.ZahlungspositionAuslesen(DLG);
            }
            catch (Exception E)
            {
                // Any failure ends reading at that point. The lists keep what was added so far,
                // and the message goes to ZephirEvents.Notification instead of being thrown.
                ZephirEvents.Notification(E.Message, Sprachtools.Translate("Fehler beim Auslesen der FIBU-Datensätze"));
            }
        }

        /// <summary>
        /// Replaces each Beleg booking in ListeBuchungen with one booking per line, placed where
        /// the original stood, and removes the used lines from ListeBuchungsvorgänge. Soll and
        /// Haben come from the side of the line that carries an amount. A line with umsatzsoll 100
        /// and umsatzhaben 0 on Konto 4400 against Gegenkonto 1200 gives Soll 4400, Haben 1200,
        /// betrag 100. Tax amounts are set to 0 and only the line's single tax key is kept.
        /// </summary>
        private void BelegbuchungenAufbereiten(List<Buchung> Liste)
        {
            foreach (Buchung b in Liste)
            {
                // DatensätzeAufbereiten takes all three candidate lists before any expansion, so a
                // booking may already have been replaced by SammelzahlungenAufbereiten or
                // SplitbuchungenAufbereiten. Skipping it avoids a second expansion and a RemoveAt
                // with index -1.
                if (ListeBuchungen.IndexOf(b) < 0)
                {
                    continue;
                }

                // FindAll returns a separate list, so removing lines from ListeBuchungsvorgänge
                // inside this loop does not disturb the iteration. Lines arrive in the order they
                // were read, which is their vorgangsnr order.
                foreach (Buchungsvorgang vorgang in ListeBuchungsvorgänge.FindAll(delegate (Buchungsvorgang ergebnis) { return ergebnis.buchungid == b.id; }))
                {
                    Buchung buchung = new Buchung();

                    buchung.id = b.id;
                    // The line number becomes a suffix: booking number 17 with its second line
                    // gives "17-2".
                    buchung.nummer = b.nummer + "-" + vorgang.vorgangsnr.ToString();
                    buchung.periode = b.periode;
                    buchung.datum = b.datum;
                    buchung.belegnr = vorgang.belegnr1;
                    buchung.belegnr2 = vorgang.belegnr2;
                    buchung.geschäftspartnernr = vorgang.geschäftspartnernr;
                    buchung.sollkontokennzeichen = vorgang.umsatzsoll != 0 ? vorgang.kontokennzeichen : vorgang.gegenkontokennzeichen;
                    buchung.sollkontonr = vorgang.umsatzsoll != 0 ? vorgang.kontonummer : vorgang.gegenkontonr;
                    buchung.habenkontokennzeichen = vorgang.umsatzhaben != 0 ? vorgang.kontokennzeichen : vorgang.gegenkontokennzeichen;
                    buchung.habenkontonr = vorgang.umsatzhaben != 0 ? vorgang.kontonummer : vorgang.gegenkontonr;
                    // The Soll amount wins when both sides are non-zero. A line with both amounts
                    // 0 gives betrag 0, and both accounts then come from the Gegenkonto.
                    buchung.betrag = vorgang.umsatzsoll != 0 ? vorgang.umsatzsoll : vorgang.umsatzhaben;
                    buchung.steuerbetrag1 = 0;
                    buchung.steuerbetrag2 = 0;
                    buchung.steuerbetrag3 = 0;
                    buchung.buchungstext = vorgang.buchungstext;
                    buchung.steuerschl1 = vorgang.steuerschl;

                    ListeBuchungen.Insert(ListeBuchungen.IndexOf(b), buchung);
                    // Buchungsvorgang equality is by id only, so this removes the first entry with
                    // the line's id.
                    ListeBuchungsvorgänge.RemoveAt(ListeBuchungsvorgänge.IndexOf(vorgang));
                }

                // The original is dropped once all its lines are in. A Beleg booking without any
                // lines is therefore left out of the export entirely.
                ListeBuchungen.RemoveAt(ListeBuchungen.IndexOf(b));
            }
        }

        /// <summary>
        /// Liest Datensatz für Datensatz alle Informationen über die Buchung aus
        /// </summary>
        /// <param name="RD">Datareader mit Zugriff auf die Datensätze</param>
        private void BuchungAuslesen(IDataReaderEx RD)
        {
            Buchung buchung = new Buchung();
            try
            {
                // A row with a NULL booking id adds nothing.
                if (RD.IsDBNull("BuchungID"))
                {
                    return;
                }

                buchung.id = RD.GetInt32("BuchungID");
                buchung.nummer = RD.GetInt32("Buchungsnummer").ToString();
                buchung.periode = Sprachtools.Translate("{0} / {1}", RD.GetString("Monat"), RD.GetString("Jahr"));
                buchung.datum = RD.GetDateTime("dateBelegDatum");
                // -1 marks "no receipt" (NULL UrBelegID) and decides istBelegbuchung below. The
                // same -1 marks a missing partner or tax key, which the exports write as an empty
                // field or leave DBNull.
                buchung.belegid = !RD.IsDBNull("BelegID") ? RD.GetInt32("BelegID") : -1;
                buchung.belegnr = RD.GetString("aBelegNr1");
                buchung.belegnr2 = RD.GetString("aBelegNr2");
                buchung.geschäftspartnernr = !RD.IsDBNull("GeschaeftspartnerNr") ? RD.GetInt32("GeschaeftspartnerNr") : -1;
                // Stored as the KontoArt name of the byte code, not as the code itself; the same
                // holds for the Haben side.
                buchung.sollkontokennzeichen = KontoArt.GetByID(RD.GetByte("eKontoArtSoll")).ToString();
                buchung.sollkontonr = RD.GetInt32("KontoSoll");
                buchung.habenkontokennzeichen = KontoArt.GetByID(RD.GetByte("eKontoArtHaben")).ToString();
                buchung.habenkontonr = RD.GetInt32("KontoHaben");
                buchung.betrag = RD.GetDecimal("fpBetrag");
                buchung.steuerbetrag1 = RD.GetDecimal("fpSteuerBetrag1");
                buchung.steuerbetrag2 = RD.GetDecimal("fpSteuerBetrag2");
                buchung.steuerbetrag3 = RD.GetDecimal("fpSteuerBetrag3");
                buchung.buchungstext = RD.GetString("aBuchungText");
                buchung.steuerschl1 = !RD.IsDBNull("StSchlNr1") ? RD.GetInt32("StSchlNr1") : -1;
                buchung.steuerschl2 = !RD.IsDBNull("StSchlNr2") ? RD.GetInt32("StSchlNr2") : -1;
                buchung.steuerschl3 = !RD.IsDBNull("StSchlNr3") ? RD.GetInt32("StSchlNr3") : -1;

                // A NULL eHerkunft, meaning no joined payment, leaves the flag false.
                if (!RD.IsDBNull("eHerkunft") && RD.GetByte("eHerkunft") == (byte)Herkunft.Sammelzahlung)
                {
                    buchung.istSammelzahlung = true;
                }

                // The main query's payment join can return one booking once per matching payment.
                // Later rows only add the Sammelzahlung flag, so a booking counts as Sammelzahlung
                // if any of its payment rows has that origin; all other values stay as read from
                // the first row.
                Buchung vorhanden = ListeBuchungen.Find(delegate (Buchung ergebnis) { return ergebnis.id == buchung.id; });

                if (vorhanden != null)
                {
                    vorhanden.istSammelzahlung = vorhanden.istSammelzahlung || buchung.istSammelzahlung;
                    return;
                }

                // istBelegbuchung is set after Add, but the list holds this same object, so the
                // flag still applies to the listed booking.
                ListeBuchungen.Add(buchung);

                if (buchung.belegid != -1)
                {
                    buchung.istBelegbuchung = true;
                }
            }
            catch (Exception E)
            {
                // A failing column read skips this row's booking only; the main loop goes on with
                // the next row.
                ZephirEvents.Notification(E.Message, Sprachtools.Translate("Fehler beim Auslesen der Buchungen"));
            }
        }
        /// <summary>
        /// Liest die Datensatzdaten zu den Buchungsvorgängen von allen erfassten Buchungen aus
        /// </summary>
        /// <param name="DLG">TimeProgressDialog, um den Auslesevorgang abbrechen zu können</param>
        private void BuchungsvorgangAuslesen(TimeProgressDialog DLG)
        {
            // Progress restarts at zero, with one step per booking.
            if (DLG != null)
            {
                DLG.SetRange(0, this.ListeBuchungen.Count);
                DLG.Reset();
                DLG.SetDetailDescription(Sprachtools.Translate("Auslesen der Buchungsvorgänge läuft..."));
            }

            // One query per booking. A booking whose query or reading fails is reported, and the
            // loop goes on with the next booking.
            foreach (Buchung b in this.ListeBuchungen)
            {
                try
                {
                    if (DLG != null)
                    {
                        if (DLG.IsAborting)
                        {
                            return;
                        }
                    }

                    // The aliases StSchlID1 to StSchlSteuersatz1 and the partner columns match
                    // what SteuerschlüsselAuslesen and GeschäftspartnerAuslesen read, so both
                    // helpers can take these rows just as they take main-query rows. StSchl is the
                    // key number stored on the line itself.
                    string cbvp = "SELECT bv.*, ss.Nummer AS StSchl, kst.aName AS kst, ktr.aName AS ktr, "
                        + "ku.KundenID AS GeschaeftspartnerID, ku.Nummer AS GeschaeftspartnerNr, aFirm1, aStrasse, aPLZ, aOrt, aBundesland, aLandname "
                        + ", ss.SteuerschluesselID AS StSchlID1, ss.Nummer AS StSchlNr1, ss.aBezeichnung AS StSchlBez1, ss.ErloesKonto AS StSchlErloeskonto1, ss.KostenKonto AS StSchlKostenkonto1, ss.MwStKonto AS StSchlMwStKonto1, ss.VstKonto AS StSchlVstKonto1, "
                        + " ss.MwStNFKonto AS StSchlMwStNFKonto1, ss.SkontoKonto AS StSchlSkontoKonto1, ss.fpSteuersatz AS StSchlSteuersatz1 ";
                    string from = " FROM Buchungsvorgang bv ";

                    from += " LEFT JOIN Steuerschluessel ss ON bv.SteuerschluesselID = ss.SteuerschluesselID ";
                    // A partner is linked when the line's Konto equals a customer number. Lines on
                    // other accounts get NULL partner columns and -1 as partner number.
                    from += " LEFT JOIN Kunden ku ON ku.Nummer = bv.Konto ";
                    from += " LEFT JOIN Anschrift an ON an.AnschriftID = ku.AnschriftID ";
                    from += " LEFT JOIN Land la ON la.LandID = an.LandID ";
                    // The same table is joined twice, once for type Kostenstelle and once for type
                    // Kostenträger, to get the two names separately. A NULL id or a type mismatch
                    // leaves the name NULL.
                    from += " LEFT JOIN Kostenstelle kst ON bv.KostenstelleID = kst.KostenstelleID AND kst.eTyp="
                        + ((int)FiBuModul.Kostenstelle.KstKtrTyp.Kostenstelle);
                    from += " LEFT JOIN Kostenstelle ktr ON bv.KostentraegerID = ktr.KostenstelleID AND ktr.eTyp="
                        + ((int)FiBuModul.Kostenstelle.KstKtrTyp.Kostenträger);

                    // b.id is an int, so only its digits go into the text. The query has no ORDER
                    // BY, so vorgangsnr follows whatever order the database returns.
                    string where = " WHERE BuchungID = " + b.id;

                    string query = cbvp + from + where;

                    // Running number that becomes vorgangsnr, starting at 1 for each booking.
                    int I = 1;

                    using (IDataReaderEx RD2 = dbconn.getResultReaderEx(query, new Parameter[0]))   // Datenbankabfrage
                    {
                        while (RD2.Read())
                        {
                            if (DLG != null)
                            {
                                if (DLG.IsAborting)
                                {
                                    // An abort ends this booking's lines. The Increment below
                                    // still runs, and the next booking then returns at the abort
                                    // check.
                                    break;
                                }
                            }

                            Buchungsvorgang bvo = new Buchungsvorgang();
                            bvo.id = RD2.GetInt32("BuchungvorgangID");
                            bvo.buchungid = b.id;
                            bvo.vorgangsnr = I;
                            bvo.kontokennzeichen = KontoArt.GetByID(RD2.GetByte("eKontoArtKonto")).ToString();
                            bvo.kontonummer = RD2.GetInt32("Konto");
                            bvo.gegenkontokennzeichen = KontoArt.GetByID(RD2.GetByte("eKontoArtGegenKonto")).ToString();
                            bvo.gegenkontonr = RD2.GetInt32("GegenKonto");
                            // NULL amounts and rates read as 0 through the null-safe getters. The
                            // expansion methods take a 0 amount to mean that side of the line is
                            // unused.
                            bvo.umsatzsoll = RD2.GetNullsafeDecimal("fpUmsatzSoll");
                            bvo.umsatzhaben = RD2.GetNullsafeDecimal("fpUmsatzHaben");
                            bvo.steuersatz = RD2.GetNullsafeDecimal("fpSteuersatz");
                            bvo.buchungstext = RD2.GetString("aBuchungsText");
                            bvo.steuerschl = !RD2.IsDBNull("StSchl") ? RD2.GetInt32("StSchl") : -1;
                            bvo.kst = RD2.GetString("kst");
                            bvo.ktr = RD2.GetString("ktr");
                            bvo.belegnr1 = RD2.GetString("aBelegNr1");
                            bvo.belegnr2 = RD2.GetString("aBelegNr2");
                            bvo.geschäftspartnernr = !RD2.IsDBNull("GeschaeftspartnerNr") ? RD2.GetInt32("GeschaeftspartnerNr") : -1;

                            this.ListeBuchungsvorgänge.Add(bvo);

                            //Splitbuchungen festlegen
                            if (b.belegid == -1 && bvo.gegenkontonr == 0)
                            {
                                // A booking becomes a Splitbuchung only if it has no receipt and
                                // its first line has Gegenkonto 0. Any later line with a
                                // Gegenkonto clears the flag again, and a later line cannot set
                                // it. Gegenkonto values 0,0,0 give true; 0,4711 give false; 4711,0
                                // give false.
                                if (bvo.vorgangsnr == 1)
                                {
                                    b.istSplitbuchung = true;
                                }
                            }
                            else
                            {
                                // This branch also runs for every line of a receipt booking, so
                                // such a booking never stays marked as Splitbuchung.
                                b.istSplitbuchung = false;
                            }

                            // Lines can bring partners and tax keys not seen in the main query,
                            // and both helpers skip ids already listed. This query only selects
                            // the tax-key columns with suffix 1, and SteuerschlüsselAuslesen's
                            // inner catch skips any slot it cannot check.
                            this.GeschäftspartnerAuslesen(RD2);
                            this.SteuerschlüsselAuslesen(RD2);

                            I++;
                        }
                    }

                    if (DLG != null)
                    {
                        DLG.Increment(1);
                    }
                }
                catch (Exception E)
                {
                    ZephirEvents.Notification(E.Message, Sprachtools.Translate("Fehler beim Auslesen der Buchungsvorgänge"));
                }
            }
        }

        /// <summary>
        /// Called by every export before writing. It saves the lists, takes the three candidate
        /// lists from the unexpanded bookings, and then expands in the fixed order Sammelzahlung,
        /// Split, Beleg. A booking found in more than one candidate list is expanded by the first
        /// method that reaches it; the Split and Beleg variants skip bookings that are already
        /// gone.
        /// </summary>
        private void DatensätzeAufbereiten()
        {
            // Must come before any change, because UrsprungsListenWiederherstellen can only bring
            // back what these copies hold. The expansions create new Buchung objects and only add
            // or remove list entries, so the saved objects themselves stay as they were.
            UrsprungsListenSpeichern();

            List<Buchung> slz = null;
            List<Buchung> splt = null;
            List<Buchung> blg = null;

            // A kind whose switch is off leaves its list null and is skipped, so those bookings
            // are exported as read.
            if (bSammelzahlungen)
            {
                slz = ListeBuchungen.FindAll(delegate (Buchung ergebnis) { return ergebnis.istSammelzahlung == true; });
            }

            if (bSplitbuchungen)
            {
                splt = ListeBuchungen.FindAll(delegate (Buchung ergebnis) { return ergebnis.istSplitbuchung == true; });
            }

            if (bBelegpositionen)
            {
                blg = ListeBuchungen.FindAll(delegate (Buchung ergebnis) { return ergebnis.istBelegbuchung == true; });
            }

            if (slz != null)
            {
                SammelzahlungenAufbereiten(slz);
            }

            if (splt != null)
            {
                SplitbuchungenAufbereiten(splt);
            }

            if (blg != null)
            {
                BelegbuchungenAufbereiten(blg);
            }
        }

        /// <summary>
        /// exportiert den Datenexport aller Tabellen in die Ziel-csv-Datei
        /// </summary>
        /// <param name="Worker">Zephir-BackgroundWorker zur Kommunikation mit dem StartForm-Formular bzw. StartForm-Destop-Backgroundworker</param>
        /// <param name="CSV">Die StringBuilder-Instanz, an welcher die Exportdaten angehängt werden</param>
        public StringBuilder ExportCSV(ZephirBackgroundWorker Worker, StringBuilder CSV)
        {
            // Expansion, writing and restore run one after another without a finally. An exception
            // thrown while writing skips the restore and leaves the expanded lists and the saved
            // copies in place.
            DatensätzeAufbereiten();
            // The return value is not used. The sections are appended to CSV itself, so the
            // caller's builder holds them, including a partial result after an abort.
            AufbereitenFürCsvExport(Worker, CSV);
            UrsprungsListenWiederherstellen();

            return CSV;
        }

        /// <summary>
        /// Writes the booking section. Unlike the other sections it has no switch and is written
        /// whenever bookings exist; an empty list writes nothing, not even the markers.
        /// </summary>
        private StringBuilder ExportCsvBuchungen(StringBuilder CSV, ZephirBackgroundWorker Worker)
        {
            try
            {
                // On abort it returns null instead of the builder; whatever was appended earlier
                // stays in the caller's builder.
                if (Worker.Aborted)
                {
                    return null;
                }

                if (ListeBuchungen.Count == 0)
                {
                    return CSV;
                }

                int I = 1;

                Worker.SetValue(I);
                Worker.SetMaximum(ListeBuchungen.Count);

                // Each section is framed by a start marker and an end marker with a slash, and
                // begins with a header line of field names separated by semicolons.
                CSV.Append("*-BUCHUNGEN-*\r\n");

                CSV.Append("ID"
                + ";" + "Nummer"
                + ";" + "Buchungsperiode"
                + ";" + "Datum"
                + ";" + "Belegnummer_1"
                + ";" + "Belegnummer_2"
                + ";" + "Geschäftspartnernummer"
                + ";" + "Kennzeichen_Konto_Soll"
                + ";" + "Konto_Nr_Soll"
                + ";" + "Kennzeichen_Konto_Haben"
                + ";" + "Konto_Nr_Haben"
                + ";" + "Betrag"
                + ";" + "Steuerbetrag_1"
                + ";" + "Steuerbetrag_2"
                + ";" + "Steuerbetrag_3"
                + ";" + "Buchungstext"
                + ";" + "Steuerschlüssel1"
                + ";" + "Steuerschlüssel2"
                + ";" + "Steuerschlüssel3"
                + "\r\n");

                foreach (Buchung b in ListeBuchungen)
                {
                    if (Worker.Aborted)
                    {
                        return null;
                    }

                    Worker.SetText(Sprachtools.Translate("Daten werden im CSV-Format exportiert...\n\r\n\rExport Buchungen {0} von {1}",
                                                          I, ListeBuchungen.Count));
                    I++;

                    // Every field is wrapped in double quotes with inner quotes doubled, so the
                    // text Rate "A" is written as "Rate ""A""", and semicolons inside a field stay
                    // part of it. Amounts use the n2 format of the current culture, with group
                    // separators and two decimals: 1234.5 prints as 1.234,50 under German culture.
                    // Dates use the culture's short date.
                    CSV.Append("\"" + b.id.ToString() + "\""
                    + ";" + "\"" + b.nummer.Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + b.periode.Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + b.datum.ToShortDateString().Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + b.belegnr.Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + b.belegnr2.Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + (b.geschäftspartnernr > 0 ? b.geschäftspartnernr.ToString().Replace("\"", "\"\"") : string.Empty) + "\""
                    + ";" + "\"" + b.sollkontokennzeichen.Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + b.sollkontonr.ToString().Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + b.habenkontokennzeichen.Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + b.habenkontonr.ToString().Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + b.betrag.ToString("n2").Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + b.steuerbetrag1.ToString("n2").Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + b.steuerbetrag2.ToString("n2").Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + b.steuerbetrag3.ToString("n2").Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + b.buchungstext.Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + (b.steuerschl1 > -1 ? b.steuerschl1.ToString().Replace("\"", "\"\"") : string.Empty) + "\""
                    + ";" + "\"" + (b.steuerschl2 > -1 ? b.steuerschl2.ToString().Replace("\"", "\"\"") : string.Empty) + "\""
                    + ";" + "\"" + (b.steuerschl3 > -1 ? b.steuerschl3.ToString().Replace("\"", "\"\"") : string.Empty) + "\""
                    + "\r\n");

                    Worker.Increment(1);

                    // Processes pending window messages after each row, so the progress display
                    // keeps updating during a long export.
                    Application.DoEvents();
                }

                CSV.Append("*-/BUCHUNGEN-*\r\n");

                return CSV;
            }
            catch (Exception ex)
            {
                // Only the message text goes into the ApplicationException, after a translated
                // prefix naming the section; the original exception is not attached as inner
                // exception.
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Exportieren der FIBU-Datensätze für Buchungen\n\n\r")
                                               + ex.Message);
            }
        }

        /// <summary>
        /// Writes the line section when bbuchungsvorgänge is set. After expansion the list no
        /// longer holds lines that became bookings, so only lines of bookings that were not
        /// expanded appear here.
        /// </summary>
        private StringBuilder ExportCsvBuchungspositionen(StringBuilder CSV, ZephirBackgroundWorker Worker)
        {
            try
            {
                if (Worker.Aborted)
                {
                    return null;
                }

                if (!bbuchungsvorgänge)
                {
                    return CSV;
                }

                if (ListeBuchungsvorgänge.Count == 0)
                {
                    return CSV;
                }

                int I = 1;

                Worker.SetValue(I);
                Worker.SetMaximum(ListeBuchungsvorgänge.Count);

                CSV.Append("*-BUCHUNGSVORGAENGE-*\r\n");

                CSV.Append("Buchung"
                + ";" + "Vorgangsnummer"
                + ";" + "Kennzeichen_Konto"
                + ";" + "Konto"
                + ";" + "Kennzeichen_Gegenkonto"
                + ";" + "Gegenkonto"
                + ";" + "Umsatz_Soll"
                + ";" + "Umsatz_Haben"
                + ";" + "Steuersatz"
                + ";" + "Buchungstext"
                + ";" + "Steuerschluessel"
                + ";" + "Kostenstelle"
                + ";" + "Kostentraeger"
                + ";" + "Belegnummer"
                + ";" + "Belegnummer2"
                + ";" + "Geschaeftspartnernummer"
                + "\r\n");

                foreach (Buchungsvorgang b in ListeBuchungsvorgänge)
                {
                    if (Worker.Aborted)
                    {
                        return null;
                    }

                    Worker.SetText(Sprachtools.Translate("Daten werden im CSV-Format exportiert...\n\r\n\rExport Buchungsvorgang {0} von {1}",
                                                          I, ListeBuchungsvorgänge.Count));
                    I++;

                    // Each Append closes the previous field's quote, adds the separator and opens
                    // the next field. The first Append opens field one, and the final Append
                    // closes the last field and ends the row, so adding or removing a field means
                    // keeping this pairing of quotes intact.
                    CSV.Append("\"" + b.buchungid.ToString());
                    CSV.Append("\"" + ";" + "\"" + b.vorgangsnr.ToString());
                    CSV.Append("\"" + ";" + "\"" + b.kontokennzeichen.Replace("\"", "\"\""));
                    CSV.Append("\"" + ";" + "\"" + b.kontonummer.ToString().Replace("\"", "\"\""));
                    CSV.Append("\"" + ";" + "\"" + b.gegenkontokennzeichen.Replace("\"", "\"\""));
                    CSV.Append("\"" + ";" + "\"" + b.gegenkontonr.ToString().Replace("\"", "\"\""));
                    CSV.Append("\"" + ";" + "\"" + b.umsatzsoll.ToString("n2").Replace("\"", "\"\""));
                    CSV.Append("\"" + ";" + "\"" + b.umsatzhaben.ToString("n2").Replace("\"", "\"\""));
                    CSV.Append("\"" + ";" + "\"" + b.steuersatz.ToString("n2").Replace("\"", "\"\""));
                    CSV.Append("\"" + ";" + "\"" + b.buchungstext.Replace("\"", "\"\""));
                    CSV.Append("\"" + ";" + "\"" + (b.steuerschl > -1 ? b.steuerschl.ToString().Replace("\"", "\"\"") : string.Empty));
                    // kst and ktr may be null; they become empty fields.
                    CSV.Append("\"" + ";" + "\"" + (b.kst != null ? b.kst.Replace("\"", "\"\"") : ""));
                    CSV.Append("\"" + ";" + "\"" + (b.ktr != null ? b.ktr.Replace("\"", "\"\"") : ""));
                    CSV.Append("\"" + ";" + "\"" + b.belegnr1.Replace("\"", "\"\""));
                    CSV.Append("\"" + ";" + "\"" + b.belegnr2.Replace("\"", "\"\""));
                    CSV.Append("\"" + ";" + "\"" + (b.geschäftspartnernr > 0 ? b.geschäftspartnernr.ToString().Replace("\"", "\"\"") : string.Empty));

                    CSV.Append("\"\r\n");

                    Worker.Increment(1);

                    Application.DoEvents();
                }

                CSV.Append("*-/BUCHUNGSVORGAENGE-*\r\n");

                return CSV;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Exportieren der FIBU-Datensätze für Buchungsvorgänge\n\n\r")
                                               + ex.Message);
            }
        }

        /// <summary>
        /// Writes the partner section when bgeschäftspartner is set, with one row per distinct
        /// partner id, in the order partners were first met while reading.
        /// </summary>
        private StringBuilder ExportCsvGeschäftspartner(StringBuilder CSV, ZephirBackgroundWorker Worker)
        {
            try
            {
                if (Worker.Aborted)
                {
                    return null;
                }

                if (!bgeschäftspartner)
                {
                    return CSV;
                }

                if (ListeGeschäftspartner.Count == 0)
                {
                    return CSV;
                }

                int I = 1;

                Worker.SetValue(I);
                Worker.SetMaximum(ListeGeschäftspartner.Count);

                CSV.Append("*-GESCHÄFTSPARTNER-*\r\n");

                CSV.Append("Nummer"
                + ";" + "Bezeichnung"
                + ";" + "Straße"
                + ";" + "PLZ"
                + ";" + "Ort"
                + ";" + "Bundesland"
                + ";" + "Land"
                + "\r\n");

                foreach (Geschäftspartner g in ListeGeschäftspartner)
                {
                    if (Worker.Aborted)
                    {
                        return null;
                    }

                    Worker.SetText(Sprachtools.Translate("Daten werden im CSV-Format exportiert...\n\r\n\rExport Geschäftspartner {0} von {1}",
                                                          I, ListeGeschäftspartner.Count));
                    I++;

                    // Replace is called on each text field, so every one of them must be non-null
                    // here; the number is the customer number, not the id.
                    CSV.Append("\"" + g.nr.ToString().Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + g.bezeichnung.Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + g.strasse.Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + g.plz.Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + g.ort.Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + g.bundesland.Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + g.land.Replace("\"", "\"\"") + "\""
                    + "\r\n");

                    Worker.Increment(1);

                    Application.DoEvents();
                }

                CSV.Append("*-/GESCHÄFTSPARTNER-*\r\n");

                return CSV;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Exportieren der FIBU-Datensätze für Geschäftspartner\n\n\r")
                                               + ex.Message);
            }
        }

        /// <summary>
        /// Writes the tax-key section when bsteuerschlüssel is set, one row per distinct key id.
        /// </summary>
        private StringBuilder ExportCsvSteuerschlüssel(StringBuilder CSV, ZephirBackgroundWorker Worker)
        {
            try
            {
                if (Worker.Aborted)
                {
                    return null;
                }

                if (!bsteuerschlüssel)
                {
                    return CSV;
                }

                if (ListeSteuerschlüssel.Count == 0)
                {
                    return CSV;
                }

                int I = 1;

                Worker.SetValue(I);
                Worker.SetMaximum(ListeSteuerschlüssel.Count);

                CSV.Append("*-STEUERSCHLÜSSEL-*\r\n");

                CSV.Append("Nummer"
                + ";" + "Bezeichnung"
                + ";" + "Steuersatz"
                + ";" + "Erlöskonto"
                + ";" + "Kostenkonto"
                + ";" + "MwSt-Konto"
                + ";" + "Vst-Konto"
                + ";" + "Skonto-Konto"
                + ";" + "MwStNF-Konto"
                + "\r\n");

                foreach (Steuerschlüssel s in ListeSteuerschlüssel)
                {
                    if (Worker.Aborted)
                    {
                        return null;
                    }

                    Worker.SetText(Sprachtools.Translate("Daten werden im CSV-Format exportiert...\n\r\n\rExport Steuerschlüssel {0} von {1}",
                                                          I, ListeSteuerschlüssel.Count));
                    I++;

                    // Account numbers stored as -1 (0 or NULL in the database, see
                    // SteuerschlüsselAuslesen) fail the > 0 test and are written as empty fields.
                    // The rate uses plain ToString instead of n2, so it keeps the digits of the
                    // decimal as read.
                    CSV.Append("\"" + s.nr.ToString().Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + s.bezeichnung.Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + s.steuersatz.ToString().Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + (s.erlöskonto > 0 ? s.erlöskonto.ToString().Replace("\"", "\"\"") : string.Empty) + "\""
                    + ";" + "\"" + (s.kostenkonto > 0 ? s.kostenkonto.ToString().Replace("\"", "\"\"") : string.Empty) + "\""
                    + ";" + "\"" + (s.mwstkonto > 0 ? s.mwstkonto.ToString().Replace("\"", "\"\"") : string.Empty) + "\""
                    + ";" + "\"" + (s.vstkonto > 0 ? s.vstkonto.ToString().Replace("\"", "\"\"") : string.Empty) + "\""
                    + ";" + "\"" + (s.skontokonto > 0 ? s.skontokonto.ToString().Replace("\"", "\"\"") : string.Empty) + "\""
                    + ";" + "\"" + (s.mwstnfkonto > 0 ? s.mwstnfkonto.ToString().Replace("\"", "\"\"") : string.Empty) + "\""
                    + "\r\n");

                    Worker.Increment(1);

                    Application.DoEvents();
                }

                CSV.Append("*-/STEUERSCHLÜSSEL-*\r\n");

                return CSV;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Exportieren der FIBU-Datensätze für Steuerschlüssel\n\n\r")
                                               + ex.Message);
            }
        }

        /// <summary>
        /// Writes the payment section when bzahlungen is set, one row per entry in ListeZahlungen.
        /// </summary>
        private StringBuilder ExportCsvZahlungen(StringBuilder CSV, ZephirBackgroundWorker Worker)
        {
            try
            {
                if (Worker.Aborted)
                {
                    return null;
                }

                if (!bzahlungen)
                {
                    return CSV;
                }

                if (ListeZahlungen.Count == 0)
                {
                    return CSV;
                }

                int I = 1;

                Worker.SetValue(I);
                Worker.SetMaximum(ListeZahlungen.Count);

                CSV.Append("*-ZAHLUNGEN-*\r\n");

                CSV.Append("ID"
                + ";" + "Buchung"
                + ";" + "Zahlungsnummer"
                + ";" + "Zahlungsart"
                + ";" + "Buchungsnummer"
                + ";" + "Betrag"
                + ";" + "Erstellt_am"
                + ";" + "Typ"
                + ";" + "Kontonummer"
                + ";" + "BLZ"
                + ";" + "Fällig_am"
                + "\r\n");

                foreach (Zahlung z in ListeZahlungen)
                {
                    if (Worker.Aborted)
                    {
                        return null;
                    }

                    Worker.SetText(Sprachtools.Translate("Daten werden im CSV-Format exportiert...\n\r\n\rExport Zahlungen {0} von {1}",
                                                         I, ListeZahlungen.Count));
                    I++;

                    // Account number and bank code are long values written without formatting. The
                    // booking number is that of the main-query row the payment came from.
                    CSV.Append("\"" + z.id.ToString() + "\""
                    + ";" + "\"" + z.buchungid.ToString().Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + z.nummer.Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + z.zahlungsart.Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + z.buchungsnr.ToString().Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + z.betrag.ToString("n2").Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + z.erstelltam.ToShortDateString().Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + z.typ.Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + z.kontonr.ToString().Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + z.blz.ToString().Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + z.fälligam.ToShortDateString().Replace("\"", "\"\"") + "\""
                    + "\r\n");

                    Worker.Increment(1);

                    Application.DoEvents();
                }

                CSV.Append("*-/ZAHLUNGEN-*\r\n");

                return CSV;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Exportieren der FIBU-Datensätze für Zahlungen\n\n\r")
                                               + ex.Message);
            }
        }

        /// <summary>
        /// Needs both bzahlungen and bzahlungspositionen. The emptiness test looks at
        /// ListeZahlungen, so payments without any positions give a section with markers and header
        /// but no rows.
        /// </summary>
        private StringBuilder ExportCsvZahlungsPositionen(StringBuilder CSV, ZephirBackgroundWorker Worker)
        {
            try
            {
                if (Worker.Aborted)
                {
                    return null;
                }

                if (!bzahlungen || !bzahlungspositionen)
                {
                    return CSV;
                }

                if (ListeZahlungen.Count == 0)
                {
                    return CSV;
                }

                int I = 1;

                Worker.SetValue(I);
                // The maximum is the position count, while the skip above depended on the payment
                // count.
                Worker.SetMaximum(ListeZahlungspositionen.Count);

                CSV.Append("*-ZAHLUNGSPOSITIONEN-*\r\n");

                CSV.Append("Zahlung"
                + ";" + "Positionsnummer"
                + ";" + "Betrag"
                + ";" + "Geschäftspartner"
                + ";" + "Kontonummer"
                + ";" + "BLZ"
                + ";" + "Verwendungszweck"
                + "\r\n");

                foreach (Zahlungsposition z in ListeZahlungspositionen)
                {
                    if (Worker.Aborted)
                    {
                        return null;
                    }

                    Worker.SetText(Sprachtools.Translate("Daten werden im CSV-Format exportiert...\n\r\n\rExport Zahlungsposition {0} von {1}",
                                                          I, ListeZahlungspositionen.Count));
                    I++;

                    CSV.Append("\"" + z.zahlungid.ToString() + "\""
                    + ";" + "\"" + z.positionsnummer.ToString().Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + z.betrag.ToString("n2").Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + z.geschäftspartner.Replace("\"", "\"\"") + "\""
                    + ";" + "\"" + z.kontonr.ToString() + "\""
                    + ";" + "\"" + z.blz.ToString() + "\""
                    + ";" + "\"" + z.verwendungszweck.Replace("\"", "\"\"") + "\""
                    + "\r\n");

                    Worker.Increment(1);

                    Application.DoEvents();
                }

                CSV.Append("*-/ZAHLUNGSPOSITIONEN-*\r\n");

                return CSV;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Exportieren der FIBU-Datensätze für Zahlungspositionen\n\n\r")
                                               + ex.Message);
            }
        }


        /// <summary>
        /// Builds the same DataSet as ExportXML; the true argument only changes the progress text.
        /// The method only fills the DataSet, which is then read through DsFiBuDaten.
        /// </summary>
        public void ExportXLS(ZephirBackgroundWorker Worker)
        {
            // A new DataSet on each run, so the table names added below never meet a table of the
            // same name from an earlier run.
            dsFiBuDaten = new DataSet("Exportdaten_Finanzbuchhaltung");

            DatensätzeAufbereiten();
            this.AufbereitenFürXmlExport(Worker, true);
            // As in ExportCSV, an exception while filling skips this restore.
            UrsprungsListenWiederherstellen();
        }

        /// <summary>
        /// Same steps as ExportXLS, with false for the XLS argument.
        /// </summary>
        public void ExportXML(ZephirBackgroundWorker Worker)
        {
            dsFiBuDaten = new DataSet("Exportdaten_Finanzbuchhaltung");

            DatensätzeAufbereiten();
            this.AufbereitenFürXmlExport(Worker, false);
            UrsprungsListenWiederherstellen();

        }

        /// <summary>
        /// Adds table Buchung with typed columns. Like the CSV section it has no switch, but it
        /// adds the table even when there are no bookings.
        /// </summary>
        private void ExportXmlBuchungen(ZephirBackgroundWorker Worker, bool XLS)
        {
            try
            {
                if (Worker.Aborted)
                {
                    return;
                }

                int I = 1;

                Worker.SetValue(I);
                Worker.SetMaximum(ListeBuchungen.Count);

                // Tables.Add with a name creates and returns the table. Some column names differ
                // from the CSV headers, for example "Nr." here and "Nummer" there.
                DataTable dtBuchung = dsFiBuDaten.Tables.Add("Buchung");
                dtBuchung.Columns.Add("ID", typeof(int));
                dtBuchung.Columns.Add("Nr.", typeof(string));
                dtBuchung.Columns.Add("Buchungsperiode", typeof(string));
                dtBuchung.Columns.Add("Datum", typeof(DateTime));
                dtBuchung.Columns.Add("Belegnummer_1", typeof(string));
                dtBuchung.Columns.Add("Belegnummer_2", typeof(string));
                dtBuchung.Columns.Add("Geschäftspartnernr.", typeof(int));
                dtBuchung.Columns.Add("Kennzeichen_Konto_Soll", typeof(string));
                dtBuchung.Columns.Add("Konto_Soll", typeof(int));
                dtBuchung.Columns.Add("Kennzeichen_Konto_Haben", typeof(string));
                dtBuchung.Columns.Add("Konto_Haben", typeof(int));
                dtBuchung.Columns.Add("Betrag", typeof(decimal));
                dtBuchung.Columns.Add("Steuerbetrag_1", typeof(decimal));
                dtBuchung.Columns.Add("Steuerbetrag_2", typeof(decimal));
                dtBuchung.Columns.Add("Steuerbetrag_3", typeof(decimal));
                dtBuchung.Columns.Add("Buchungstext", typeof(string));
                dtBuchung.Columns.Add("Steuerschluessel_1", typeof(int));
                dtBuchung.Columns.Add("Steuerschluessel_2", typeof(int));
                dtBuchung.Columns.Add("Steuerschluessel_3", typeof(int));

                foreach (Buchung b in ListeBuchungen)
                {
                    if (Worker.Aborted)
                    {
                        return;
                    }

                    // Only the wording of the status text depends on XLS; the rows are the same.
                    if (XLS)
                    {
                        Worker.SetText(Sprachtools.Translate("Daten werden im XML/XLS-Format exportiert...\n\r\n\rExport Buchung {0} von {1}",
                                                          I, ListeBuchungen.Count));
                    }
                    else
                    {
                        Worker.SetText(Sprachtools.Translate("Daten werden im XML-Format exportiert...\n\r\n\rExport Buchung {0} von {1}",
                                                               I, ListeBuchungen.Count));
                    }

                    I++;

                    DataRow dtrBUchung = null;

                    // Rows.Add() without values appends a row whose columns hold DBNull until set.
                    // The optional fields below stay DBNull when absent (partner number 0 or less,
                    // tax key -1), where the CSV writes an empty field.
                    dtrBUchung = dtBuchung.Rows.Add();

                    dtrBUchung["ID"] = b.id;
                    dtrBUchung["Nr."] = b.nummer;
                    dtrBUchung["Buchungsperiode"] = b.periode;
                    dtrBUchung["Datum"] = b.datum;
                    dtrBUchung["Belegnummer_1"] = b.belegnr;
                    dtrBUchung["Belegnummer_2"] = b.belegnr2;

                    if (b.geschäftspartnernr > 0)
                    {
                        dtrBUchung["Geschäftspartnernr."] = b.geschäftspartnernr;
                    }
                    dtrBUchung["Kennzeichen_Konto_Soll"] = b.sollkontokennzeichen;
                    dtrBUchung["Konto_Soll"] = b.sollkontonr;
                    dtrBUchung["Kennzeichen_Konto_Haben"] = b.habenkontokennzeichen;
                    dtrBUchung["Konto_Haben"] = b.habenkontonr;
                    dtrBUchung["Betrag"] = b.betrag;
                    dtrBUchung["Steuerbetrag_1"] = b.steuerbetrag1;
                    dtrBUchung["Steuerbetrag_2"] = b.steuerbetrag2;
                    dtrBUchung["Steuerbetrag_3"] = b.steuerbetrag3;
                    dtrBUchung["Buchungstext"] = b.buchungstext;

                    if (b.steuerschl1 > -1)
                    {
                        dtrBUchung["Steuerschluessel_1"] = b.steuerschl1;
                    }

                    if (b.steuerschl2 > -1)
                    {
                        dtrBUchung["Steuerschluessel_2"] = b.steuerschl2;
                    }

                    if (b.steuerschl3 > -1)
                    {
                        dtrBUchung["Steuerschluessel_3"] = b.steuerschl3;
                    }

                    Worker.Increment(1);

                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Exportieren der FIBU-Datensätze für Buchungen und Buchungsvorgänge\n\n\r")
                                                + ex.Message);
            }
        }

        /// <summary>
        /// Adds table Buchungsvorgang when bbuchungsvorgänge is set. As in the CSV path, only lines
        /// left after expansion are present.
        /// </summary>
        private void ExportXmlBuchungsvorgänge(ZephirBackgroundWorker Worker, bool XLS)
        {
            try
            {
                if (Worker.Aborted)
                {
                    return;
                }

                if (!bbuchungsvorgänge)
                {
                    return;
                }

                int I = 1;

                Worker.SetValue(I);
                Worker.SetMaximum(ListeBuchungsvorgänge.Count);

                DataTable dtBVorgang = dsFiBuDaten.Tables.Add("Buchungsvorgang");
                dtBVorgang.Columns.Add("Buchung", typeof(int));
                dtBVorgang.Columns.Add("Vorgangsnummer", typeof(int));
                dtBVorgang.Columns.Add("Kennzeichen_Konto", typeof(string));
                dtBVorgang.Columns.Add("Konto", typeof(int));
                dtBVorgang.Columns.Add("Kennzeichen_Gegenkonto", typeof(string));
                dtBVorgang.Columns.Add("Gegenkonto", typeof(int));
                dtBVorgang.Columns.Add("Umsatz_Soll", typeof(decimal));
                dtBVorgang.Columns.Add("Umsatz_Haben", typeof(decimal));
                dtBVorgang.Columns.Add("Steuersatz", typeof(decimal));
                dtBVorgang.Columns.Add("Buchungstext", typeof(string));
                dtBVorgang.Columns.Add("Steuerschluessel", typeof(int));
                dtBVorgang.Columns.Add("Kostenstelle", typeof(string));
                dtBVorgang.Columns.Add("Kostentraeger", typeof(string));
                dtBVorgang.Columns.Add("Belegnummer", typeof(string));
                dtBVorgang.Columns.Add("Belegnummer2", typeof(string));
                dtBVorgang.Columns.Add("Geschaeftspartnernummer", typeof(int));

                foreach (Buchungsvorgang b in ListeBuchungsvorgänge)
                {
                    if (Worker.Aborted)
                    {
                        return;
                    }

                    if (XLS)
                    {
                        Worker.SetText(Sprachtools.Translate("Daten werden im XML/XLS-Format exportiert...\n\r\n\rExport Buchungsvorgang {0} von {1}",
                                                          I, ListeBuchungsvorgänge.Count));
                    }
                    else
                    {
                        Worker.SetText(Sprachtools.Translate("Daten werden im XML-Format exportiert...\n\r\n\rExport Buchungsvorgang {0} von {1}",
                                                              I, ListeBuchungsvorgänge.Count));
                    }


                    I++;

                    DataRow dtrBvorgang = null;

                    dtrBvorgang = dtBVorgang.Rows.Add();

                    // Buchung holds the booking id, not the booking number, so rows are linked to
                    // the Buchung table through its ID column.
                    dtrBvorgang["Buchung"] = b.buchungid;
                    dtrBvorgang["Vorgangsnummer"] = b.vorgangsnr;
                    dtrBvorgang["Kennzeichen_Konto"] = b.kontokennzeichen;
                    dtrBvorgang["Konto"] = b.kontonummer;
                    dtrBvorgang["Kennzeichen_Gegenkonto"] = b.gegenkontokennzeichen;
                    dtrBvorgang["Gegenkonto"] = b.gegenkontonr;
                    dtrBvorgang["Umsatz_Soll"] = b.umsatzsoll;
                    dtrBvorgang["Umsatz_Haben"] = b.umsatzhaben;
                    dtrBvorgang["Steuersatz"] = b.steuersatz;
                    dtrBvorgang["Buchungstext"] = b.buchungstext;
                    if (b.steuerschl > -1)
                    {
                        dtrBvorgang["Steuerschluessel"] = b.steuerschl;
                    }

                    dtrBvorgang["Kostenstelle"] = b.kst;
                    dtrBvorgang["Kostentraeger"] = b.ktr;
                    dtrBvorgang["Belegnummer"] = b.belegnr1;
                    dtrBvorgang["Belegnummer2"] = b.belegnr2;

                    if (b.geschäftspartnernr > 0)
                    {
                        dtrBvorgang["Geschaeftspartnernummer"] = b.geschäftspartnernr;
                    }

                    Worker.Increment(1);

                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Exportieren der FIBU-Datensätze für Buchungsvorgänge\n\n\r")
                                                + ex.Message);
            }
        }

        /// <summary>
        /// Adds table Geschäftspartner when bgeschäftspartner is set; Nr. holds the customer number
        /// that bookings and lines refer to.
        /// </summary>
        private void ExportXmlGeschäftspartner(ZephirBackgroundWorker Worker, bool XLS)
        {
            try
            {
                if (Worker.Aborted)
                {
                    return;
                }

                if (!bgeschäftspartner)
                {
                    return;
                }

                int I = 1;

                Worker.SetValue(I);
                Worker.SetMaximum(ListeGeschäftspartner.Count);

                DataTable dtGPartner = dsFiBuDaten.Tables.Add("Geschäftspartner");
                dtGPartner.Columns.Add("Nr.", typeof(int));
                dtGPartner.Columns.Add("Bezeichnung", typeof(string));
                dtGPartner.Columns.Add("Straße", typeof(string));
                dtGPartner.Columns.Add("PLZ", typeof(string));
                dtGPartner.Columns.Add("Ort", typeof(string));
                dtGPartner.Columns.Add("Bundesland", typeof(string));
                dtGPartner.Columns.Add("Land", typeof(string));

                foreach (Geschäftspartner g in ListeGeschäftspartner)
                {
                    if (Worker.Aborted)
                    {
                        return;
                    }

                    if (XLS)
                    {
                        Worker.SetText(Sprachtools.Translate("Daten werden im XML/XLS-Format exportiert...\n\r\n\rExport Geschäftspartner {0} von {1}",
                                                          I, ListeGeschäftspartner.Count));
                    }
                    else
                    {
                        Worker.SetText(Sprachtools.Translate("Daten werden im XML-Format exportiert...\n\r\n\rExport Geschäftspartner {0} von {1}",
                                                              I, ListeGeschäftspartner.Count));
                    }

                    I++;

                    DataRow dtrGPartner = null;

                    dtrGPartner = dtGPartner.Rows.Add();

                    // All partner fields are written as read, with no optional columns.
                    dtrGPartner["Nr."] = g.nr;
                    dtrGPartner["Bezeichnung"] = g.bezeichnung;
                    dtrGPartner["Straße"] = g.strasse;
                    dtrGPartner["PLZ"] = g.plz;
                    dtrGPartner["Ort"] = g.ort;
                    dtrGPartner["Bundesland"] = g.bundesland;
                    dtrGPartner["Land"] = g.land;

                    Worker.Increment(1);

                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Exportieren der FIBU-Datensätze für Geschäftspartner:\n\n\r")
                                                + ex.Message);
            }
        }

        /// <summary>
        /// Adds table Steuerschlüssel when bsteuerschlüssel is set, one row per distinct key id.
        /// </summary>
        private void ExportXmlSteuerschlüssel(ZephirBackgroundWorker Worker, bool XLS)
        {
            try
            {
                if (Worker.Aborted)
                {
                    return;
                }

                if (!bsteuerschlüssel)
                {
                    return;
                }

                int I = 1;

                Worker.SetValue(I);
                Worker.SetMaximum(ListeSteuerschlüssel.Count);

                DataTable dtStschl = dsFiBuDaten.Tables.Add("Steuerschlüssel");
                dtStschl.Columns.Add("Nr.", typeof(int));
                dtStschl.Columns.Add("Bezeichnung", typeof(string));
                dtStschl.Columns.Add("Steuersatz", typeof(decimal));
                dtStschl.Columns.Add("Erlöskonto", typeof(int));
                dtStschl.Columns.Add("Kostenkonto", typeof(int));
                dtStschl.Columns.Add("MwSt-Konto", typeof(int));
                dtStschl.Columns.Add("Vst-Konto", typeof(int));
                dtStschl.Columns.Add("Skonto-Konto", typeof(int));
                dtStschl.Columns.Add("MwStNF-Konto", typeof(int));

                foreach (Steuerschlüssel s in ListeSteuerschlüssel)
                {
                    if (Worker.Aborted)
                    {
                        return;
                    }

                    if (XLS)
                    {
                        Worker.SetText(Sprachtools.Translate("Daten werden im XML/XLS-Format exportiert...\n\r\n\rExport Steuerschlüssel {0} von {1}",
                                                          I, ListeSteuerschlüssel.Count));
                    }
                    else
                    {
                        Worker.SetText(Sprachtools.Translate("Daten werden im XML-Format exportiert...\n\r\n\rExport Steuerschlüssel {0} von {1}",
                                                              I, ListeSteuerschlüssel.Count));
                    }

                    I++;

                    DataRow dtrStschl = null;

                    dtrStschl = dtStschl.Rows.Add();

                    dtrStschl["Nr."] = s.nr;
                    dtrStschl["Bezeichnung"] = s.bezeichnung;
                    dtrStschl["Steuersatz"] = s.steuersatz;

                    // Accounts stored as -1 fail the > 0 test and stay DBNull; this holds for all
                    // six account columns.
                    if (s.erlöskonto > 0)
                    {
                        dtrStschl["Erlöskonto"] = s.erlöskonto;
                    }

                    if (s.kostenkonto > 0)
                    {
                        dtrStschl["Kostenkonto"] = s.kostenkonto;
                    }

                    if (s.mwstkonto > 0)
                    {
                        dtrStschl["MwSt-Konto"] = s.mwstkonto;
                    }

                    if (s.vstkonto > 0)
                    {
                        dtrStschl["Vst-Konto"] = s.vstkonto;
                    }

                    if (s.skontokonto > 0)
                    {
                        dtrStschl["Skonto-Konto"] = s.skontokonto;
                    }

                    if (s.mwstnfkonto > 0)
                    {
                        dtrStschl["MwStNF-Konto"] = s.mwstnfkonto;
                    }

                    Worker.Increment(1);

                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Exportieren der FIBU-Datensätze für Steuerschlüssel\n\n\r")
                                                + ex.Message);
            }
        }

        /// <summary>
        /// Adds table Zahlung when bzahlungen is set; every field is written, with Kontonummer and
        /// BLZ as long.
        /// </summary>
        private void ExportXmlZahlungen(ZephirBackgroundWorker Worker, bool XLS)
        {
            try
            {
                if (Worker.Aborted)
                {
                    return;
                }

                if (!bzahlungen)
                {
                    return;
                }

                int I = 1;

                Worker.SetValue(I);
                Worker.SetMaximum(ListeZahlungen.Count);

                DataTable dtZahlungen = dsFiBuDaten.Tables.Add("Zahlung");
                dtZahlungen.Columns.Add("ID", typeof(int));
                dtZahlungen.Columns.Add("Buchung", typeof(int));
                dtZahlungen.Columns.Add("Nr.", typeof(string));
                dtZahlungen.Columns.Add("Zahlungsart", typeof(string));
                dtZahlungen.Columns.Add("Buchungsnr.", typeof(int));
                dtZahlungen.Columns.Add("Betrag", typeof(decimal));
                dtZahlungen.Columns.Add("Erstellt_am", typeof(DateTime));
                dtZahlungen.Columns.Add("Typ", typeof(string));
                dtZahlungen.Columns.Add("Kontonummer", typeof(long));
                dtZahlungen.Columns.Add("BLZ", typeof(long));
                dtZahlungen.Columns.Add("Fällig_am", typeof(DateTime));

                foreach (Zahlung z in ListeZahlungen)
                {
                    if (Worker.Aborted)
                    {
                        return;
                    }

                    if (XLS)
                    {
                        Worker.SetText(Sprachtools.Translate("Daten werden im XML/XLS-Format exportiert...\n\r\n\rExport Zahlung {0} von {1}",
                                                             I, ListeZahlungen.Count));
                    }
                    else
                    {
                        Worker.SetText(Sprachtools.Translate("Daten werden im XML-Format exportiert...\n\r\n\rExport Zahlung {0} von {1}",
                                                               I, ListeZahlungen.Count));
                    }

                    I++;

                    DataRow dtrZahlung = null;

                    dtrZahlung = dtZahlungen.Rows.Add();

                    dtrZahlung["ID"] = z.id;
                    dtrZahlung["Nr."] = z.nummer;
                    dtrZahlung["Zahlungsart"] = z.zahlungsart;
                    dtrZahlung["Buchung"] = z.buchungid;
                    dtrZahlung["Buchungsnr."] = z.buchungsnr;
                    dtrZahlung["Betrag"] = z.betrag;
                    dtrZahlung["Erstellt_am"] = z.erstelltam;
                    dtrZahlung["Typ"] = z.typ;
                    // Account number and bank code keep their long values from the reader.
                    dtrZahlung["Kontonummer"] = z.kontonr;
                    dtrZahlung["BLZ"] = z.blz;
                    dtrZahlung["Fällig_am"] = z.fälligam;

                    Worker.Increment(1);

                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Exportieren der FIBU-Datensätze für Zahlungen\n\n\r")
                                                + ex.Message);
            }
        }

        /// <summary>
        /// Tests only bzahlungspositionen, so unlike the CSV path the positions table is built even
        /// when bzahlungen is off. It still only holds positions read for the payments in
        /// ListeZahlungen.
        /// </summary>
        private void ExportXmlZahlungspositionen(ZephirBackgroundWorker Worker, bool XLS)
        {
            try
            {
                if (Worker.Aborted)
                {
                    return;
                }

                if (!bzahlungspositionen)
                {
                    return;
                }

                int I = 1;

                Worker.SetValue(I);
                Worker.SetMaximum(ListeZahlungspositionen.Count);

                DataTable dtPositionen = dsFiBuDaten.Tables.Add("Zahlungsposition");
                dtPositionen.Columns.Add("Zahlung", typeof(int));
                dtPositionen.Columns.Add("Positionsnummer", typeof(int));
                dtPositionen.Columns.Add("Betrag", typeof(decimal));
                dtPositionen.Columns.Add("Geschäftspartner", typeof(string));
                dtPositionen.Columns.Add("Kontonummer", typeof(long));
                dtPositionen.Columns.Add("BLZ", typeof(int));
                dtPositionen.Columns.Add("Verwendungszweck", typeof(string));

                foreach (Zahlungsposition z in ListeZahlungspositionen)
                {
                    if (Worker.Aborted)
                    {
                        return;
                    }

                    if (XLS)
                    {
                        Worker.SetText(Sprachtools.Translate("Daten werden im XML/XLS-Format exportiert...\n\r\n\rExport Zahlungsposition {0} von {1}",
                                                          I, ListeZahlungspositionen.Count));
                    }
                    else
                    {
                        Worker.SetText(Sprachtools.Translate("Daten werden im XML-Format exportiert...\n\r\n\rExport Zahlungspositionen {0} von {1}",
                                                              I, ListeZahlungspositionen.Count));
                    }

                    I++;

                    DataRow dtrPositionen = null;

                    dtrPositionen = dtPositionen.Rows.Add();

                    dtrPositionen["Zahlung"] = z.zahlungid;
                    dtrPositionen["Positionsnummer"] = z.positionsnummer;
                    dtrPositionen["Betrag"] = z.betrag;
                    dtrPositionen["Geschäftspartner"] = z.geschäftspartner;
                    dtrPositionen["Kontonummer"] = z.kontonr;
                    dtrPositionen["BLZ"] = z.blz;
                    dtrPositionen["Verwendungszweck"] = z.verwendungszweck;

                    Worker.Increment(1);

                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Exportieren der FIBU-Datensätze für Zahlungspositionen\n\n\r")
                                                + ex.Message);
            }
        }

        /// <summary>
        /// Joins Steuerschluessel three times, once per tax-key slot of the booking, then the
        /// session and its period, the purchase receipt and through it the business partner with
        /// address and country, and finally the payments.
        /// </summary>
        private string FromErstellen()
        {
            string from = string.Empty;

            from += " FROM Buchung b";
            from += " LEFT JOIN Steuerschluessel ss ON b.SteuerschluesselID1 = ss.SteuerschluesselID ";
            from += " LEFT JOIN Steuerschluessel ss2 ON b.SteuerschluesselID2 = ss2.SteuerschluesselID ";
            from += " LEFT JOIN Steuerschluessel ss3 ON b.SteuerschluesselID3 = ss3.SteuerschluesselID ";
            from += " LEFT JOIN Sitzung si ON b.SitzungID = si.SitzungID ";
            from += " LEFT JOIN Buchungsperiode bp ON si.PeriodeID = bp.PeriodeID ";
            // The partner is reached only through the receipt, so a booking without UrBelegID has
            // NULL partner columns in this query.
            from += " LEFT JOIN EinkaufBeleg eb ON eb.BelegID = b.UrBelegID ";
            from += " LEFT JOIN Kunden ku ON ku.KundenID = eb.GeschaeftspartnerID ";
            from += " LEFT JOIN Anschrift an ON an.AnschriftID = ku.AnschriftID ";
            from += " LEFT JOIN Land la ON la.LandID = an.LandID ";
            // A payment matches either by its BuchungID or by the booking's ZahlungID, so one
            // booking can yield several rows. BuchungAuslesen merges them, while ZahlungAuslesen
            // adds one payment per row.
            from += " LEFT JOIN Zahlung za ON za.BuchungID = b.BuchungID OR za.ZahlungID = b.ZahlungID";

            return from;
        }

        /// <summary>
        /// Adds the row's partner unless one with the same id is already listed; Contains compares
        /// by id through Datenstruktur. It is used on main-query rows and on line rows, which share
        /// the column aliases.
        /// </summary>
        private void GeschäftspartnerAuslesen(IDataReaderEx RD)
        {
            Geschäftspartner gp = new Geschäftspartner();
            try
            {
                if (RD.IsDBNull("GeschaeftspartnerID"))
                {
                    return;
                }

                gp.id = RD.GetInt32("GeschaeftspartnerID");
                gp.nr = RD.GetInt32("GeschaeftspartnerNr");
                gp.bezeichnung = RD.GetString("aFirm1");
                gp.strasse = RD.GetString("aStrasse");
                gp.plz = RD.GetString("aPLZ");
                gp.ort = RD.GetString("aOrt");
                gp.bundesland = RD.GetString("aBundesland");
                // The country name goes through TranslateVar, so the exported name depends on the
                // active language.
                gp.land = Sprachtools.TranslateVar(RD.GetString("aLandname"));

                if (!ListeGeschäftspartner.Contains(gp))
                {
                    ListeGeschäftspartner.Add(gp);
                }
            }
            catch (Exception E)
            {
                ZephirEvents.Notification(E.Message, Sprachtools.Translate("Fehler beim Auslesen der Geschäftspartner"));
            }
        }

        /// <summary>
        /// Sorting by year, month, booking number and payment number fixes the order of
        /// ListeBuchungen and ListeZahlungen, and with it the order of the export rows.
        /// </summary>
        private string OrderByErstellen()
        {
            string orderby = string.Empty;

            orderby += " ORDER BY Jahr, Monat, Buchungsnummer, LfdNummer";

            return orderby;
        }

        /// <summary>
        /// Teilt die Sammelzahlungsdatensätze auf und versieht sie mit den auszugebenden Informationen.
        /// </summary>
        /// <param name="Liste">Die zu zerschneidende und neu aufzubereitende Datensatz-Liste.</param>
        private void SammelzahlungenAufbereiten(List<Buchung> Liste)
        {
            // Unlike the Split and Beleg variants there is no presence check here. This method
            // runs first in DatensätzeAufbereiten, so every candidate is still in ListeBuchungen.
            foreach (Buchung b in Liste)
            {
                foreach (Buchungsvorgang vorgang in ListeBuchungsvorgänge.FindAll(delegate (Buchungsvorgang ergebnis) { return ergebnis.buchungid == b.id; }))
                {
                    Buchung buchung = new Buchung();

                    buchung.id = b.id;
                    buchung.nummer = b.nummer + "-" + vorgang.vorgangsnr.ToString();
                    buchung.periode = b.periode;
                    buchung.datum = b.datum;
                    buchung.belegnr = vorgang.belegnr1;
                    buchung.belegnr2 = vorgang.belegnr2;
                    buchung.geschäftspartnernr = vorgang.geschäftspartnernr;
                    // The accounts do not depend on the amount side: Soll is always the line's
                    // Gegenkonto and Haben its Konto. A line on Konto 1200 against Gegenkonto 1800
                    // with umsatzhaben 50 gives Soll 1800, Haben 1200, betrag 50.
                    buchung.sollkontokennzeichen = vorgang.gegenkontokennzeichen;
                    buchung.sollkontonr = vorgang.gegenkontonr;
                    buchung.habenkontokennzeichen = vorgang.kontokennzeichen;
                    buchung.habenkontonr = vorgang.kontonummer;
                    buchung.betrag = vorgang.umsatzsoll != 0 ? vorgang.umsatzsoll : vorgang.umsatzhaben;
                    buchung.steuerbetrag1 = 0;
                    buchung.steuerbetrag2 = 0;
                    buchung.steuerbetrag3 = 0;
                    buchung.buchungstext = vorgang.buchungstext;
                    buchung.steuerschl1 = vorgang.steuerschl;

                    // Same insert-before pattern as in BelegbuchungenAufbereiten: the new rows end
                    // up in line order ahead of the original, which is removed afterwards. A
                    // booking without lines simply disappears.
                    ListeBuchungen.Insert(ListeBuchungen.IndexOf(b), buchung);
                    ListeBuchungsvorgänge.RemoveAt(ListeBuchungsvorgänge.IndexOf(vorgang));
                }

                ListeBuchungen.RemoveAt(ListeBuchungen.IndexOf(b));
            }
        }

        /// <summary>
        /// Kreiert den String für den Daten-Abfrage-Befehlsausdruck
        /// </summary>
        private string SelectErstellen()
        {
            // The aliases here are the names the four row readers use: BuchungID, Buchungsnummer
            // and BelegID for BuchungAuslesen, StSchl…1 to …3 for the three tax-key slots,
            // Geschaeftspartner… and the address columns for the partner, and the payment columns
            // for ZahlungAuslesen.
            string select = string.Empty;

            // b.UrBelegID appears twice, the second time as BelegID, which is the name
            // BuchungAuslesen reads.
            select += "SELECT b.BuchungID AS BuchungID, b.UrBelegID, dateBelegDatum, KontoSoll, KontoHaben, aBuchungText, "
                        + " fpBetrag, eKontoArtSoll, eKontoArtHaben, b.UrBelegID AS BelegID, aBelegNr1, aBelegNr2, fpSteuerBetrag1, "
                        + "fpSteuerBetrag2, fpSteuerBetrag3, Monat, Jahr, b.Nummer AS Buchungsnummer ";

            select += ", ss.SteuerschluesselID AS StSchlID1, ss.Nummer AS StSchlNr1, ss.aBezeichnung AS StSchlBez1, ss.ErloesKonto AS StSchlErloeskonto1, ss.KostenKonto AS StSchlKostenkonto1, ss.MwStKonto AS StSchlMwStKonto1, ss.VstKonto AS StSchlVstKonto1, "
                        + " ss.MwStNFKonto AS StSchlMwStNFKonto1, ss.SkontoKonto AS StSchlSkontoKonto1, ss.fpSteuersatz AS StSchlSteuersatz1 ";

            select += ", ss2.SteuerschluesselID AS StSchlID2, ss2.Nummer AS StSchlNr2, ss2.aBezeichnung AS StSchlBez2, ss2.ErloesKonto AS StSchlErloeskonto2, ss2.KostenKonto AS StSchlKostenkonto2, ss2.MwStKonto AS StSchlMwStKonto2, ss2.VstKonto AS StSchlVstKonto2, "
                        + " ss2.MwStNFKonto AS StSchlMwStNFKonto2, ss2.SkontoKonto AS StSchlSkontoKonto2, ss2.fpSteuersatz AS StSchlSteuersatz2 ";

            select += ", ss3.SteuerschluesselID AS StSchlID3, ss3.Nummer AS StSchlNr3, ss3.aBezeichnung AS StSchlBez3, ss3.ErloesKonto AS StSchlErloeskonto3, ss3.KostenKonto AS StSchlKostenkonto3, ss3.MwStKonto AS StSchlMwStKonto3, ss3.VstKonto AS StSchlVstKonto3, "
                        + " ss3.MwStNFKonto AS StSchlMwStNFKonto3, ss3.SkontoKonto AS StSchlSkontoKonto3, ss3.fpSteuersatz AS StSchlSteuersatz3 ";

            select += ", ku.KundenID AS GeschaeftspartnerID, ku.Nummer AS GeschaeftspartnerNr, aFirm1, aStrasse, aPLZ, aOrt, aBundesland, aLandname ";

            // eHerkunft comes from the payment, so it is NULL for bookings without a joined
            // payment. BuchungAuslesen tests IsDBNull before reading it, and ZahlungAuslesen reads
            // it only for rows with a ZahlungID.
            select += ", za.ZahlungID, LfdNummer, za.eZahlungsart AS eZahlungsart, fpGesamtbetrag, dateErstellt, za.eHerkunft AS eHerkunft, Kontonummer, BLZ, za.dateFaellig AS dateFaellig";

            return select;
        }

        /// <summary>
        /// Teilt die Splitbuchungsdatensätze auf und versieht sie mit den auszugebenden Informationen.
        /// </summary>
        /// <param name="Liste">Die zu zerschneidende und neu aufzubereitende Datensatz-Liste.</param>
        private void SplitbuchungenAufbereiten(List<Buchung> Liste)
        {
            // Bookings already replaced as Sammelzahlung are no longer in ListeBuchungen and are
            // skipped by the check below.
            foreach (Buchung b in Liste)
            {
                if (ListeBuchungen.IndexOf(b) < 0)
                {
                    continue;
                }

                foreach (Buchungsvorgang vorgang in ListeBuchungsvorgänge.FindAll(delegate (Buchungsvorgang ergebnis) { return ergebnis.buchungid == b.id; }))
                {
                    Buchung buchung = new Buchung();

                    buchung.id = b.id;
                    buchung.nummer = b.nummer + "-" + "" + vorgang.vorgangsnr.ToString();
                    buchung.periode = b.periode;
                    buchung.datum = b.datum;
                    buchung.belegnr = vorgang.belegnr1;
                    buchung.belegnr2 = vorgang.belegnr2;
                    buchung.geschäftspartnernr = vorgang.geschäftspartnernr;
                    // Only the side with an amount takes the line's Konto; the other side keeps
                    // the original booking's account. A booking Soll 1200 / Haben 8400 with a line
                    // on Konto 8401 and umsatzhaben 60 gives Soll 1200, Haben 8401, betrag 60.
                    buchung.sollkontokennzeichen = (vorgang.umsatzsoll != 0 ? vorgang.kontokennzeichen : b.sollkontokennzeichen);
                    buchung.sollkontonr = (vorgang.umsatzsoll != 0 ? vorgang.kontonummer : b.sollkontonr);
                    buchung.habenkontokennzeichen = (vorgang.umsatzhaben != 0 ? vorgang.kontokennzeichen : b.habenkontokennzeichen);
                    buchung.habenkontonr = (vorgang.umsatzhaben != 0 ? vorgang.kontonummer : b.habenkontonr);
                    buchung.betrag = vorgang.umsatzsoll != 0 ? vorgang.umsatzsoll : vorgang.umsatzhaben;
                    buchung.steuerbetrag1 = 0;
                    buchung.steuerbetrag2 = 0;
                    buchung.steuerbetrag3 = 0;
                    buchung.buchungstext = vorgang.buchungstext;
                    buchung.steuerschl1 = vorgang.steuerschl;

                    ListeBuchungen.Insert(ListeBuchungen.IndexOf(b), buchung);
                    ListeBuchungsvorgänge.RemoveAt(ListeBuchungsvorgänge.IndexOf(vorgang));
                }

                ListeBuchungen.RemoveAt(ListeBuchungen.IndexOf(b));
            }
        }

        /// <summary>
        /// Liest Datensatz für Datensatz alle Informationen über die Steuerschlüssel aus
        /// </summary>
        /// <param name="RD">Datareader mit Zugriff auf die Datensätze</param>
        private void SteuerschlüsselAuslesen(IDataReaderEx RD)
        {
            // Three slots, matching the alias suffixes 1 to 3 of the main query.
            for (int I = 1; I <= 3; I++)
            {
                Steuerschlüssel st = new Steuerschlüssel();

                try
                {
                    // A NULL id means the slot is empty. The inner catch also skips a slot whose
                    // columns the reader cannot check; the line query only selects suffix 1.
                    try
                    {
                        if (RD.IsDBNull("StSchlID" + I.ToString()))
                        {
                            continue;
                        }
                    }
                    catch
                    { continue; }

                    st.id = RD.GetInt32("StSchlID" + I.ToString());
                    st.nr = RD.GetInt32("StSchlNr" + I.ToString());
                    st.bezeichnung = RD.GetString("StSchlBez" + I.ToString());
                    st.steuersatz = RD.GetDecimal("StSchlSteuersatz" + I.ToString());
                    // Both 0 and NULL become -1 through the null-safe getter, so an ErloesKonto of
                    // NULL is stored as -1 and later exported empty. Each getter is called twice,
                    // once for the test and once for the value.
                    st.erlöskonto = (RD.GetNullsafeInt("StSchlErloeskonto" + I.ToString()) != 0) ? RD.GetNullsafeInt("StSchlErloeskonto" + I.ToString()) : -1;
                    st.kostenkonto = (RD.GetNullsafeInt("StSchlKostenkonto" + I.ToString()) != 0) ? RD.GetNullsafeInt("StSchlKostenkonto" + I.ToString()) : -1;
                    st.mwstkonto = (RD.GetNullsafeInt("StSchlMwStKonto" + I.ToString()) != 0) ? RD.GetNullsafeInt("StSchlMwStKonto" + I.ToString()) : -1;
                    st.vstkonto = (RD.GetNullsafeInt("StSchlVstKonto" + I.ToString()) != 0) ? RD.GetNullsafeInt("StSchlVstKonto" + I.ToString()) : -1;
                    st.skontokonto = (RD.GetNullsafeInt("StSchlSkontoKonto" + I.ToString()) != 0) ? RD.GetNullsafeInt("StSchlSkontoKonto" + I.ToString()) : -1;
                    st.mwstnfkonto = (RD.GetNullsafeInt("StSchlMwStNFKonto" + I.ToString()) != 0) ? RD.GetNullsafeInt("StSchlMwStNFKonto" + I.ToString()) : -1;

                    // Deduplication is by id only, so a key that is met again keeps the data from
                    // its first reading.
                    if (!ListeSteuerschlüssel.Contains(st))
                    {
                        ListeSteuerschlüssel.Add(st);
                    }
                }
                catch (Exception E)
                {
                    // A failure in one slot is reported, and the next slot is still tried.
                    ZephirEvents.Notification(E.Message, Sprachtools.Translate("Fehler beim Auslesen der Steuerschlüssel"));
                }
            }
        }

        /// <summary>
        /// Copies only the two lists that expansion changes; tax keys, partners, payments and
        /// positions are never touched by expansion.
        /// </summary>
        private void UrsprungsListenSpeichern()
        {
            // new List<T>(source) copies the entries, not the objects they refer to. That is
            // enough here because expansion does not modify existing entries.
            SicherListeBuchungen = new List<Buchung>(ListeBuchungen);
            SicherListeBuchungsvorgänge = new List<Buchungsvorgang>(ListeBuchungsvorgänge);
        }

        private void UrsprungsListenWiederherstellen()
        {
            // The copies are assigned to the fields instead of being copied back, so the list
            // objects changed during expansion are left behind in their expanded state. Setting
            // the copies to null makes a second call do nothing.
            if (SicherListeBuchungen != null)
            {
                listeBuchungen = SicherListeBuchungen;

                SicherListeBuchungen = null;
            }

            if (SicherListeBuchungsvorgänge != null)
            {
                listeBuchungsvorgänge = SicherListeBuchungsvorgänge;

                SicherListeBuchungsvorgänge = null;
            }
        }

        /// <summary>
        /// A null bound leaves that side open, and with both null there is no WHERE. Year and month
        /// are compared together. Example: from March 2023 gives "(Jahr &gt; '2023' OR (Jahr =
        /// '2023' AND Monat &gt;= '3'))".
        /// </summary>
        private string WhereErstellen()
        {
            string where = string.Empty;

            if (zeitraumVon != null)
            {
                if (string.IsNullOrEmpty(where))
                {
                    where = " WHERE (Jahr > '" + zeitraumVon.Date.Year + "' OR (Jahr = '" + zeitraumVon.Date.Year + "' AND Monat >= '" + zeitraumVon.Date.Month + "'))";
                }
                else
                {
                    where += " AND (Jahr > '" + zeitraumVon.Date.Year + "' OR (Jahr = '" + zeitraumVon.Date.Year + "' AND Monat >= '" + zeitraumVon.Date.Month + "'))";
                }
            }

            // With both bounds set this part is joined with AND: an upper bound of June 2024 adds
            // AND (Jahr < '2024' OR (Jahr = '2024' AND Monat <= '6')). With only this bound it
            // opens the WHERE itself.
            if (zeitraumBis != null)
            {
                if (string.IsNullOrEmpty(where))
                {
                    where = " WHERE (Jahr < '" + zeitraumBis.Date.Year + "' OR (Jahr = '" + zeitraumBis.Date.Year + "' AND Monat <= '" + zeitraumBis.Date.Month + "'))";
                }
                else
                {
                    where += " AND (Jahr < '" + zeitraumBis.Date.Year + "' OR (Jahr = '" + zeitraumBis.Date.Year + "' AND Monat <= '" + zeitraumBis.Date.Month + "'))";
                }
            }

            return where;
        }

        /// <summary>
        /// Liest Datensatz für Datensatz alle Informationen über die Zahlung aus
        /// </summary>
        /// <param name="RD">Datareader mit Zugriff auf die Datensätze</param>
        private void ZahlungAuslesen(IDataReaderEx RD)
        {
            Zahlung zahlung = new Zahlung();
            try
            {
                // A row without a joined payment adds nothing.
                if (RD.IsDBNull("ZahlungID"))
                {
                    return;
                }

                zahlung.id = RD.GetInt32("ZahlungID");
                // BuchungID and Buchungsnummer come from the booking of the current row. With the
                // OR join, a payment linked through the booking's ZahlungID therefore also gets
                // that booking's id.
                zahlung.buchungid = RD.GetInt32("BuchungID");
                zahlung.nummer = RD.GetString("lfdNummer");
                zahlung.zahlungsart = ZahlungsArt.GetByID(RD.GetNullsafeInt("eZahlungsart")).ToString();
                zahlung.buchungsnr = RD.GetInt32("Buchungsnummer");
                zahlung.betrag = RD.GetDecimal("fpGesamtBetrag");
                zahlung.erstelltam = RD.GetDateTime("dateErstellt");
                // Typ is the Herkunft enum name of the origin byte; the same byte marks a
                // Sammelzahlung in BuchungAuslesen.
                zahlung.typ = ((Herkunft)RD.GetByte("eHerkunft")).ToString();
                zahlung.kontonr = RD.GetInt64("Kontonummer");
                zahlung.blz = RD.GetInt64("BLZ");
                zahlung.fälligam = RD.GetDateTime("dateFaellig");

                // No duplicate check: a payment appears once for each main-query row that carries
                // it.
                ListeZahlungen.Add(zahlung);
            }
            catch (Exception E)
            {
                ZephirEvents.Notification(E.Message, Sprachtools.Translate("Fehler beim Auslesen der Zahlungen"));
            }
        }

        /// <summary>
        /// Liest die Datensatzdaten zu den Zahlungspositionen von allen erfassten Zahlungen aus
        /// </summary>
        /// <param name="DLG">TimeProgressDialog, um den Auslesevorgang abbrechen zu können</param>
        private void ZahlungspositionAuslesen(TimeProgressDialog DLG)
        {
            // Progress restarts with one step per payment.
            if (DLG != null)
            {
                DLG.SetDetailDescription(Sprachtools.Translate("Auslesen der Zahlungspositionen läuft..."));
                DLG.SetRange(0, this.ListeZahlungen.Count);
                DLG.Reset();
            }

            foreach (Zahlung z in this.ListeZahlungen)
            {
                try
                {
                    if (DLG != null)
                    {
                        if (DLG.IsAborting)
                        {
                            return;
                        }
                    }

                    // z.id is an int, so the statement differs only in that number; all columns of
                    // the position table are fetched.
                    string cbvp = "SELECT * FROM Zahlungsposition WHERE ZahlungID = " + z.id;
                    // Position numbers restart at 1 for each payment and follow the reader's
                    // order, because the query has no ORDER BY.
                    int I = 1;

                    using (IDataReaderEx RD2 = dbconn.getResultReaderEx(cbvp, new Parameter[0]))   // Datenbankabfrage
                    {
                        while (RD2.Read())
                        {
                            if (DLG != null)
                            {
                                if (DLG.IsAborting)
                                {
                                    break;
                                }
                            }

                            Zahlungsposition zp = new Zahlungsposition();
                            zp.id = RD2.GetInt32("ZahlungspositionID");
                            zp.zahlungid = z.id;
                            zp.positionsnummer = I;
                            zp.betrag = RD2.GetDecimal("fpBetrag");
                            // The two name parts, and below the four purpose lines, are joined
                            // without a separator: parts "Nord" and "bau" give "Nordbau".
                            zp.geschäftspartner = ((RD2.GetString("aFirmenname")) + (RD2.GetString("aFirmenname2")));
                            zp.kontonr = RD2.GetInt64("Kontonummer");
                            zp.blz = RD2.GetInt64("BLZ");
                            zp.verwendungszweck = (RD2.GetString("aVerwZweck1") + RD2.GetString("aVerwZweck2") + RD2.GetString("aVerwZweck3") + RD2.GetString("aVerwZweck4"));

                            this.ListeZahlungspositionen.Add(zp);

                            I++;
                        }
                    }

                    if (DLG != null)
                    {
                        DLG.Increment(1);
                    }
                }
                catch (Exception E)
                {
                    ZephirEvents.Notification(E.Message, Sprachtools.Translate("Fehler beim Auslesen der Zahlungspositionen"));
                }
            }
        }
        #endregion
        #region Datenstrukturen
        /// <summary>
        /// Sammelobjekte für Export-Datenstrukturen
        /// </summary>
        public class Datenstruktur : global::System.Object
        {
            /// <summary>
            /// Identity of every export record. Equals compares only id and GetHashCode returns it,
            /// which is what List.Contains, IndexOf, Find by id and the deduplication in the
            /// readers rely on; Buchung narrows equality further.
            /// </summary>
            public int id;

            public Datenstruktur()
            {
            }

            /// <summary>
            /// Any Datenstruktur with the same id counts as equal here, whatever its subclass. The
            /// subclasses add a type check on their own side.
            /// </summary>
            public override bool Equals(object OBJ)
            {
                if (OBJ == null)
                {
                    return false;
                }

                Datenstruktur DS = OBJ as Datenstruktur;

                if (DS == null)
                {
                    return false;
                }

                return (this.id == DS.id);
            }

            /// <summary>
            /// This overload is chosen when the argument is typed as Datenstruktur or a subclass,
            /// as in base.Equals(DS) in the subclasses. List&lt;T&gt; lookups use Equals(object)
            /// instead, since none of these classes implements IEquatable&lt;T&gt;.
            /// </summary>
            public bool Equals(Datenstruktur DS)
            {
                if (DS == null)
                {
                    return false;
                }

                return this.id == DS.id;
            }

            /// <summary>
            /// Returning id gives equal objects equal hash codes, including Buchung, whose equality
            /// also requires a matching id.
            /// </summary>
            public override int GetHashCode()
            {
                return this.id;
            }
        }

        /// <summary>
        /// One exported booking. The expansion methods create extra Buchung objects that share the
        /// original's id and differ in nummer, which gets a "-n" line suffix.
        /// </summary>
        public class Buchung : FibuExport.Datenstruktur
        {
            public DateTime datum;
            /// <summary>
            /// Set by BuchungAuslesen when a receipt id exists; selects the booking for
            /// BelegbuchungenAufbereiten.
            /// </summary>
            public bool istBelegbuchung;
            /// <summary>
            /// True if any payment row of the booking had origin Sammelzahlung.
            /// </summary>
            public bool istSammelzahlung;
            /// <summary>
            /// Set and cleared by BuchungsvorgangAuslesen from the booking's lines; see the trace
            /// there.
            /// </summary>
            public bool istSplitbuchung = false;
            public decimal betrag;
            public decimal steuerbetrag1;
            public decimal steuerbetrag2;
            public decimal steuerbetrag3;
            /// <summary>
            /// -1 when the booking has no receipt; rows made by expansion leave it at 0.
            /// </summary>
            public int belegid;
            public int geschäftspartnernr;
            public int habenkontonr;
            public int sollkontonr;
            /// <summary>
            /// -1 means no key. Rows made by expansion set only steuerschl1 and leave steuerschl2
            /// and steuerschl3 at 0.
            /// </summary>
            public int steuerschl1;
            public int steuerschl2;
            public int steuerschl3;
            public string belegnr;
            public string belegnr2;
            public string buchungstext;
            public string habenkontokennzeichen;
            public string nummer;
            public string periode;
            public string sollkontokennzeichen;

            public Buchung()
            {
            }

            /// <summary>
            /// Equal only for the same id and identical values in all listed fields. nummer and the
            /// three flags are not compared.
            /// </summary>
            public override bool Equals(object OBJ)
            {
                Buchung TG = OBJ as Buchung;

                if (TG == null)
                {
                    return false;
                }

                return base.Equals(OBJ) && this.periode == TG.periode && this.datum == TG.datum
                    && this.belegid == TG.belegid && this.belegnr == TG.belegnr && this.belegnr2 == TG.belegnr2
                    && this.geschäftspartnernr == TG.geschäftspartnernr && this.sollkontokennzeichen == TG.sollkontokennzeichen
                    && this.sollkontonr == TG.sollkontonr && this.habenkontokennzeichen == TG.habenkontokennzeichen
                    && this.habenkontonr == TG.habenkontonr && this.betrag == TG.betrag && this.steuerbetrag1 == TG.steuerbetrag1
                    && this.steuerbetrag2 == TG.steuerbetrag2 && this.steuerbetrag3 == TG.steuerbetrag3 && this.buchungstext == TG.buchungstext
                    && this.steuerschl1 == TG.steuerschl1 && this.steuerschl2 == TG.steuerschl2 && this.steuerschl3 == TG.steuerschl3;
            }

            /// <summary>
            /// A null DS is handled by the base check, because &amp;&amp; stops before any field of
            /// DS is read.
            /// </summary>
            public bool Equals(Buchung DS)
            {
                return base.Equals(DS)
                    && this.periode == DS.periode && this.datum == DS.datum
                    && this.belegid == DS.belegid && this.belegnr == DS.belegnr && this.belegnr2 == DS.belegnr2
                    && this.geschäftspartnernr == DS.geschäftspartnernr && this.sollkontokennzeichen == DS.sollkontokennzeichen
                    && this.sollkontonr == DS.sollkontonr && this.habenkontokennzeichen == DS.habenkontokennzeichen
                    && this.habenkontonr == DS.habenkontonr && this.betrag == DS.betrag && this.steuerbetrag1 == DS.steuerbetrag1
                    && this.steuerbetrag2 == DS.steuerbetrag2 && this.steuerbetrag3 == DS.steuerbetrag3 && this.buchungstext == DS.buchungstext
                    && this.steuerschl1 == DS.steuerschl1 && this.steuerschl2 == DS.steuerschl2 && this.steuerschl3 == DS.steuerschl3;
            }

            /// <summary>
            /// Hash from id only, consistent with Equals, since equal bookings always share an id.
            /// </summary>
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }

        /// <summary>
        /// Tax key. It is equal by id, and its account fields hold -1 when 0 or NULL in the
        /// database.
        /// </summary>
        public class Steuerschlüssel : FibuExport.Datenstruktur
        {
            public decimal steuersatz;
            public int erlöskonto;
            public int kostenkonto;
            public int mwstkonto;
            public int mwstnfkonto;
            public int nr;
            public int skontokonto;
            public int vstkonto;
            public string bezeichnung;
            public Steuerschlüssel()
            {
            }

            /// <summary>
            /// Requires the other object to be a Steuerschlüssel, then compares id through the
            /// base.
            /// </summary>
            public override bool Equals(object OBJ)
            {
                Steuerschlüssel SS = OBJ as Steuerschlüssel;

                if (SS == null)
                {
                    return false;
                }

                return base.Equals(OBJ);
            }

            public bool Equals(Steuerschlüssel DS)
            {
                return base.Equals(DS);
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }

        /// <summary>
        /// Business partner. id is the customer id, and nr is the customer number that bookings and
        /// lines refer to.
        /// </summary>
        public class Geschäftspartner : FibuExport.Datenstruktur
        {
            public int nr;
            public string bezeichnung;
            public string bundesland;
            public string land;
            public string ort;
            public string plz;
            public string strasse;
            public Geschäftspartner()
            {
            }

            public override bool Equals(object OBJ)
            {
                Geschäftspartner GP = OBJ as Geschäftspartner;

                if (GP == null)
                {
                    return false;
                }

                return base.Equals(OBJ);
            }

            public bool Equals(Geschäftspartner DS)
            {
                return base.Equals(DS);
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }

        /// <summary>
        /// Booking line. It is equal by its own id; buchungid ties it to its booking, and
        /// vorgangsnr is its 1-based place within that booking.
        /// </summary>
        public class Buchungsvorgang : FibuExport.Datenstruktur
        {
            public decimal steuersatz;
            /// <summary>
            /// A non-zero umsatzsoll or umsatzhaben tells the expansion methods which side the line
            /// books.
            /// </summary>
            public decimal umsatzhaben;
            public decimal umsatzsoll;
            public int buchungid;
            public int gegenkontonr;
            public int geschäftspartnernr;
            public int kontonummer;
            public int steuerschl;
            public int vorgangsnr;
            public string belegnr1;
            public string belegnr2;
            public string buchungstext;
            public string gegenkontokennzeichen;
            public string kontokennzeichen;
            public string kst;
            public string ktr;

            public Buchungsvorgang()
            {
            }

            public override bool Equals(object OBJ)
            {
                Buchungsvorgang BV = OBJ as Buchungsvorgang;

                if (BV == null)
                {
                    return false;
                }

                return base.Equals(OBJ);
            }

            public bool Equals(Buchungsvorgang DS)
            {
                return base.Equals(DS);
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }

        /// <summary>
        /// Payment as read from the main query; buchungid and buchungsnr are those of the row's
        /// booking.
        /// </summary>
        public class Zahlung : FibuExport.Datenstruktur
        {
            public DateTime erstelltam;
            public DateTime fälligam;
            public decimal betrag;
            public int buchungid;
            public int buchungsnr;
            public long blz;
            public long kontonr;
            public string nummer;
            public string typ;
            public string zahlungsart;

            public Zahlung()
            {
            }

            public override bool Equals(object OBJ)
            {
                Zahlung ZA = OBJ as Zahlung;

                if (ZA == null)
                {
                    return false;
                }

                return base.Equals(OBJ);
            }

            public bool Equals(Zahlung DS)
            {
                return base.Equals(DS);
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }

        /// <summary>
        /// Payment position; zahlungid links it to its payment, and positionsnummer counts from 1
        /// within that payment.
        /// </summary>
        public class Zahlungsposition : FibuExport.Datenstruktur
        {
            public decimal betrag;
            public int positionsnummer;
            public int zahlungid;
            public long blz;
            public long kontonr;
            public string geschäftspartner;
            public string verwendungszweck;

            public Zahlungsposition()
            {
            }

            public override bool Equals(object OBJ)
            {
                Zahlungsposition ZP = OBJ as Zahlungsposition;

                if (ZP == null)
                {
                    return false;
                }

                return base.Equals(OBJ);
            }

            public bool Equals(Zahlungsposition DS)
            {
                return base.Equals(DS);
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }
        #endregion
    }
}
