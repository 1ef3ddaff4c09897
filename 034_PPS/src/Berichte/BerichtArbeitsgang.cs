/*
 * Keeps an operations cost report: a saved report, or a new one built from operations, a cost
 * centre and a date range, that is stored, reloaded and printed. The loading constructor reads the
 * header rows and the table rows of a saved report and rebuilds a flat overview list and a
 * two-level tree from them. SaveReport writes both views back in the same row layout, and Drucken
 * turns them into data tables for a print preview. The public fields DtVon, DtBis, Arbeitsgang,
 * Arbeitsgänge and Kostenstelle select which production orders the LightWeightFertigungsaufträge
 * cache loads. Both list views must be set before SaveReport or Drucken is called, and that cache
 * must be loaded before FertigungsaufrägeBehalten is called.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using DatabaseLibrary;
using FormularModul;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;
using WindowsControlLibrary;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WaWi.Berichtsgenerator.SpezialBerichte;
using FiBuModul.Kostenstelle;
using System.Windows.Forms;

namespace PPS.Berichte
{
    /// <summary>
    /// A report is either built in memory by the first constructor or loaded by ID through the
    /// second; only the second one fills LvÜbersicht and TlvEinzelpositionen.
    /// </summary>
    internal class BerichtArbeitsgang : SpezialBericht
    {
        /// <summary>
        /// Values stored in the Formatierung column: 1 and 2 mark overview rows, and any other
        /// value is read back as a tree row. Rows marked 2 or 4 are bold, and 5 makes only the
        /// Spalte4 cell bold.
        /// </summary>
        public const int TABELLE1_NORMAL = 1;
        public const int TABELLE1_FETT = 2;
        public const int TABELLE2_NORMAL = 3;
        public const int TABELLE2_FETT = 4;
        public const int TABELLE2_HERVORHEBEN = 5;

        /// <summary>
        /// Values for the modus parameter of Drucken; with the first one only the summary table is
        /// filled.
        /// </summary>
        public const int DRUCKEN_NUR_ÜBERSICHT = 0;
        public const int DRUCKEN_MIT_FA = 1;
        public const int DRUCKEN_FA_DETAILLIERT = 2;

        /// <summary>
        /// The loading constructor shows this text in place of the "------" placeholder, and
        /// SaveReport turns it back into "------" before writing, so the stored rows never contain
        /// it.
        /// </summary>
        public static string VORKALKULATION_NICHT_GEFUNDEN = "Vorkalkulation nicht gefunden"; // Beim Ändern dieser Text muss dieser auch im Berichtsdruck (Crystal Report) geändert werden!
        public static string MATERIAL_NICHT_BERÜCKSICHTIGT = "Material/Baugruppen nicht berücksichtigt"; // Beim Ändern dieser Text muss dieser auch im Berichtsdruck (Crystal Report) geändert werden!

        /// <summary>
        /// Used as the single operation filter when Arbeitsgänge is null or empty, and written by
        /// SaveReport when the list has fewer than two entries.
        /// </summary>
        public Arbeitsgang Arbeitsgang;

        private List<Arbeitsgang> arbeitsgänge = null;
        /// <summary>
        /// Arbeitsgänge, die mit dem Bericht verbunden sind. Liste kann auch leer sein. Wenn eine Liste übergeben wird, hat ein zusätzlich in Arbeitsgang gesetzter Wert keine Bedeutung
        /// </summary>
        public List<Arbeitsgang> Arbeitsgänge
        {
            get { return arbeitsgänge; }
        }

        /// <summary>
        /// When set, FertigungsauftragInfoNeuLaden keeps only positions worked by staff of this
        /// cost centre, and tree children whose Spalte3 equals its Nummer get highlighted.
        /// </summary>
        public Kostenstelle Kostenstelle;
        /// <summary>
        /// FertigungsauftragInfoNeuLaden filters on dateFertiggestellt between DtVon and DtBis,
        /// both ends included; DtBis at DateTime.MinValue means no upper bound.
        /// </summary>
        public DateTime DtVon;
        public DateTime DtBis;
        /// <summary>
        /// Only stored as eignorefix (1 or 0) and read back in this class.
        /// </summary>
        public bool FixeKostenIgnorieren = true;

        /// <summary>
        /// The flat overview list. SaveReport and Drucken throw if it or TlvEinzelpositionen is
        /// null, so a report made by the first constructor needs both fields set by hand.
        /// </summary>
        public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView LvÜbersicht;
        public PPSComponentTreeView TlvEinzelpositionen;

        /// <summary>
        /// Cache behind LightWeightFertigungsaufträge; it stays null until the first load.
        /// </summary>
        private LightWeightFertigungsauftrag[] faInfos = null;

        /// <summary>
        /// Builds a report in memory for saving or printing; nothing is read from the database
        /// here.
        /// </summary>
        public BerichtArbeitsgang(Arbeitsgang ag, Kostenstelle kst, List<Arbeitsgang> ags, DateTime von, DateTime bis) : base(SpezialBerichtTyp.ArbeitsgangBericht)
        {
            Arbeitsgang = ag;
            arbeitsgänge = ags;
            Kostenstelle = kst;
            this.DtVon = von;
            this.DtBis = bis;
        }

        /// <summary>
        /// Loads a saved report. It first reads its header rows from ArbeitsgangBericht, then its
        /// table rows in LaufendeNummer order, adding each one to the overview or to the tree.
        /// </summary>
        public BerichtArbeitsgang(int SpezialBerichtID, WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvÜbersicht, PPSComponentTreeView tlvEinzelpositionen, Font fontBold)
            : base(SpezialBerichtID)
        {
            // Both views are filled below, so neither may be null.
            if (lvÜbersicht == null || tlvEinzelpositionen == null) throw new ApplicationException("Listviews nicht initialisiert.");

            // typ is set by the base constructor from the stored report, so this rejects an ID
            // that belongs to another kind of report.
            if (typ != SpezialBerichtTyp.ArbeitsgangBericht) throw new ApplicationException("Falscher Berichtstyp.");

            LvÜbersicht = lvÜbersicht;
            TlvEinzelpositionen = tlvEinzelpositionen;

            // Both views are emptied first, so the tree nesting below starts clean and the loaded
            // rows are not added to old ones.
            lvÜbersicht.Items.Clear();
            tlvEinzelpositionen.Items.Clear();

            string query = "SELECT * FROM ArbeitsgangBericht WHERE PPSBerichtID = " + SpezialBerichtID.ToString();
            using (var reader = User.Current.Datenbankverbindung.getResultReaderEx(query))
            {
                var ags = new List<Arbeitsgang>();
                bool hasSetArgs = false;
                // A report with several operations has one header row per operation; dates, flag
                // and cost centre are read again from each row and the values of the last row
                // remain.
                while (reader.Read())
                {
                    DtVon = reader.GetDateTime("dateVon");
                    DtBis = reader.GetDateTime("dateBis");
                    FixeKostenIgnorieren = reader.GetInt16("eignorefix") == 1;
                    // An ArbeitsgangID of 0 marks a report without an operation, so nothing is
                    // added for it.
                    if (reader.GetInt32("ArbeitsgangID") != 0)
                        ags.Add(new Arbeitsgang(reader.GetInt32("ArbeitsgangID")));
                    int kostenStelleId = reader.GetInt32("KostenstelleID");
                    if (kostenStelleId != 0)
                        Kostenstelle = new Kostenstelle(User.Current, kostenStelleId);
                    hasSetArgs = true;
                }
                // No header row at all means the report ID has no record.
                if (hasSetArgs == false)
                    throw new ApplicationException("Datensatz nicht gefunden.");

                // This reverses SaveReport: two or more rows fill the list, a single row sets only
                // the Arbeitsgang field, and with none both stay unset.
                if (ags.Count > 1)
                {
                    this.arbeitsgänge = ags;
                }
                else if (ags.Count == 1)
                {
                    this.Arbeitsgang = ags[0];
                }
            }

            // LaufendeNummer was counted on across both tables when saving, so this order puts
            // every tree child after its parent.
            query = "SELECT * FROM ArbeitsgangBerichtTabelle WHERE PPSBerichtID = " + SpezialBerichtID.ToString() + " ORDER BY LaufendeNummer ASC";

            using (var reader = User.Current.Datenbankverbindung.getResultReaderEx(query))
            {
                while (reader.Read())
                {
                    // The Formatierung value alone decides the target view: 1 or 2 go to the
                    // overview and everything else goes to the tree.
                    int formatierung = reader.GetInt16("Formatierung");
                    if (formatierung == TABELLE1_FETT || formatierung == TABELLE1_NORMAL)
                    {
                        // The array is sized to the column count of the view, so every column
                        // index used below must exist in LvÜbersicht.
                        string[] items = new string[lvÜbersicht.Columns.Count];
                        items[(int)ColumnTabelle1.Spalte1] = reader.GetString("aSpalte1");
                        items[(int)ColumnTabelle1.Spalte2] = reader.GetString("aSpalte2");

                        decimal wert = reader.GetDecimal("Wert");
                        decimal wert2 = -1;

                        //Sollwert aus der Spalte 3
                        string spaltenText = reader.GetString("aSpalte3");
                        // aSpalte3 holds the actual text, optionally followed by '/', the target
                        // text, a backslash and the target value in invariant culture. Without a
                        // '/' the target column stays empty.
                        int pos = spaltenText.IndexOf('/');
                        if (pos == -1)
                        {
                            //Normalfall: Kein SollWert vorhanden
                            items[(int)ColumnTabelle1.Spalte3] = spaltenText;
                            items[(int)ColumnTabelle1.Spalte4] = "";
                        }
                        else
                        {
                            // Example: "120/100\100.5" gives pos 3, so Spalte3 is "120". The
                            // backslash is at 7, so Spalte4 is Substring(4, 7-1-3) = "100", and
                            // wert2 parses Substring(8, 5) = "100.5".
                            items[(int)ColumnTabelle1.Spalte3] = spaltenText.Substring(0, pos);

                            //Sollwert für zweite Spalte
                            int posrest = spaltenText.IndexOf('\\', pos);
                            if (posrest > -1)
                            {
                                //Die zweite Spalte auch gleich im Übersichtsreport füllen
                                items[(int)ColumnTabelle1.Spalte4] = spaltenText.Substring(pos + 1, posrest - 1 - pos);
                                System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
                                // Invariant culture matches the way SaveReport wrote wert2, so a
                                // decimal point parses the same under every UI culture. Text that
                                // is not a number makes decimal.Parse throw and stops the load.
                                wert2 = decimal.Parse(spaltenText.Substring(posrest + 1, spaltenText.Length - 1 - posrest), culture);
                            }
                            else
                            {
                                items[(int)ColumnTabelle1.Spalte4] = spaltenText.Substring(pos + 1, spaltenText.Length - 1 - pos);
                            }
                        }

                        ListViewItem item = new ListViewItem(items);
                        // The raw Wert is kept on the Wert cell, where SaveReport reads it back as
                        // the value to store.
                        item.SubItems[(int)ColumnTabelle1.Wert].Tag = reader.GetDecimal("Wert");

                        if (formatierung == TABELLE1_FETT)
                        {
                            item.SubItems[(int)ColumnTabelle1.Spalte1].Font = fontBold;
                            item.SubItems[(int)ColumnTabelle1.Spalte2].Font = fontBold;
                            item.SubItems[(int)ColumnTabelle1.Spalte3].Font = fontBold;
                            item.SubItems[(int)ColumnTabelle1.Spalte4].Font = fontBold;
                        }

                        // -1 serves as the "no value" marker, so a stored value of exactly -1 is
                        // not attached as a Tag.
                        if (wert != -1)
                            item.SubItems[(int)ColumnTabelle1.Spalte3].Tag = wert;
                        if (wert2 != -1)
                            item.SubItems[(int)ColumnTabelle1.Spalte4].Tag = wert2;

                        LvÜbersicht.Items.Add(item);
                    }
                    else
                    {
                        // The last top-level node is taken before the new item is added; a
                        // non-bold row becomes its child. This gives the tree only two levels.
                        TreeListViewItem lastItem = null;
                        if (tlvEinzelpositionen.Items.Count > 0)
                            lastItem = tlvEinzelpositionen.Items[tlvEinzelpositionen.Items.Count - 1];

                        // All cells are created empty at the column count of the tree, so the text
                        // assignments below never index past the subitems.
                        TreeListViewItem item = new TreeListViewItem(new string[tlvEinzelpositionen.Columns.Count], false);

                        item.SubItems[0].Text = reader.GetString("aSpalte1");
                        //erste Zeile als normalen Text
                        //eventuell mehrere Zeilen: nach der ersten Zeile ein \n und den Rest als Tag für Tooltip
                        string spaltenText = reader.GetString("aSpalte2");
                        string ersteZeile = "";
                        string weitereZeilen = null;
                        // Only the first line of aSpalte2 is shown; the text after the first
                        // newline goes into the Tag, where it is used as tooltip text and, in
                        // Drucken, as the print text.
                        if (spaltenText.IndexOf("\n") > -1)
                        {
                            ersteZeile = spaltenText.Substring(0, spaltenText.IndexOf("\n"));
                            // Example: "Drehen\nMaschine 2" shows "Drehen" and keeps "Maschine 2"
                            // in the Tag.
                            weitereZeilen = spaltenText.Substring(spaltenText.IndexOf("\n") + 1, spaltenText.Length - (spaltenText.IndexOf("\n") + 1));
                        }
                        else
                        {
                            ersteZeile = spaltenText;
                        }

                        item.SubItems[(int)ColumnTabelle2.Spalte2].Text = ersteZeile;
                        if (weitereZeilen != null)
                        {
                            item.SubItems[(int)ColumnTabelle2.Spalte2].Tag = weitereZeilen;
                        }

                        item.SubItems[(int)ColumnTabelle2.Spalte3].Text = reader.GetString("aSpalte3");

                        decimal wert = reader.GetDecimal("Wert");
                        decimal wert2 = -1;

                        //Sollwert aus der Spalte 4
                        spaltenText = reader.GetString("aSpalte4");
                        // The same actual/target/value layout as the overview, shifted by one
                        // column: aSpalte4 feeds Spalte4, Spalte5 and wert2.
                        int pos = spaltenText.IndexOf('/');
                        if (pos == -1)
                        {
                            //Normalfall: Kein SollWert vorhanden
                            item.SubItems[(int)ColumnTabelle2.Spalte4].Text = spaltenText;
                            item.SubItems[(int)ColumnTabelle2.Spalte5].Text = "";
                        }
                        else
                        {
                            // Uses the same offsets as the overview case, with the target text
                            // going to Spalte5.
                            item.SubItems[(int)ColumnTabelle2.Spalte4].Text = spaltenText.Substring(0, pos);

                            //Sollwert für fünfte Spalte
                            int posrest = spaltenText.IndexOf('\\', pos);
                            if (posrest > -1)
                            {
                                item.SubItems[(int)ColumnTabelle2.Spalte5].Text = spaltenText.Substring(pos + 1, posrest - 1 - pos);
                                System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
                                wert2 = decimal.Parse(spaltenText.Substring(posrest + 1, spaltenText.Length - 1 - posrest), culture);
                            }
                            else
                            {
                                item.SubItems[(int)ColumnTabelle2.Spalte5].Text = spaltenText.Substring(pos + 1, spaltenText.Length - 1 - pos);
                            }
                        }

                        // SaveReport writes this Spalte4 Tag back to Wert and the Spalte5 Tag into
                        // the value part of aSpalte4.
                        if (wert != -1)
                            item.SubItems[(int)ColumnTabelle2.Spalte4].Tag = wert;
                        if (wert2 != -1)
                            item.SubItems[(int)ColumnTabelle2.Spalte5].Tag = wert2;

                        if (formatierung == TABELLE2_FETT)
                        {
                            item.SubItems[(int)ColumnTabelle2.Spalte1].Font = fontBold;
                            item.SubItems[(int)ColumnTabelle2.Spalte2].Font = fontBold;
                            item.SubItems[(int)ColumnTabelle2.Spalte3].Font = fontBold;
                            item.SubItems[(int)ColumnTabelle2.Spalte4].Font = fontBold;
                            item.SubItems[(int)ColumnTabelle2.Spalte5].Font = fontBold;
                        }
                        else if (formatierung == TABELLE2_HERVORHEBEN)
                        {
                            item.SubItems[(int)ColumnTabelle2.Spalte4].Font = fontBold;
                        }

                        // A bold row, or any row that arrives while the tree is still empty,
                        // becomes a top-level node; every other row hangs under the most recent
                        // top-level node.
                        if (lastItem == null || formatierung == TABELLE2_FETT)
                        {
                            tlvEinzelpositionen.Items.Add(item);
                        }
                        else
                        {
                            lastItem.Items.Add(item);
                        }

                        // "------" or the given text in Spalte1 marks a position without a
                        // pre-calculation. The whole row turns red, and Drucken later skips such
                        // child rows by the red Spalte2.
                        if (item.SubItems[(int)ColumnTabelle2.Spalte1].Text == "Fertigungsauftrag wurde nicht kalkuliert" || item.SubItems[(int)ColumnTabelle2.Spalte1].Text == "------")
                        {
                            item.SubItems[(int)ColumnTabelle2.Spalte1].Text = VORKALKULATION_NICHT_GEFUNDEN;
                            item.SubItems[(int)ColumnTabelle2.Spalte2].Text = MATERIAL_NICHT_BERÜCKSICHTIGT;

                            for (int n = 0; n < item.SubItems.Count; n++)
                                item.SubItems[n].ForeColor = Color.Red;
                        }
                        else if (item.SubItems[(int)ColumnTabelle2.Spalte5].Text == "------")
                        {
                            // If only the target column is missing, just that cell gets the text
                            // and the red colour.
                            item.SubItems[(int)ColumnTabelle2.Spalte5].Text = VORKALKULATION_NICHT_GEFUNDEN;
                            item.SubItems[(int)ColumnTabelle2.Spalte5].ForeColor = Color.Red;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loaded on first access; later reads return the cached array, including a filtered one,
        /// until FertigungsauftragInfoNeuLaden is called again.
        /// </summary>
        public LightWeightFertigungsauftrag[] LightWeightFertigungsaufträge
        {
            get
            {
                if (faInfos == null)
                    FertigungsauftragInfoNeuLaden();

                return faInfos;
            }
        }

        /// <summary>
        /// Entfernt alle FAs aus der Liste LightWeightFertigungsaufträge, die nicht in den Parameter enthalten sind
        /// Mit leerer Liste können alle FAs entfernt werden ohne eine Neuladen zu erzwingen
        /// </summary>
        /// <param name="ids">Liste mit IDs, die behalten werden sollen.</param>
        public void FertigungsaufrägeBehalten(List<int> ids)
        {
            // The cache must already be loaded here, since faInfos is read directly and is null
            // before the first load. An empty ids list leaves an empty array, which is not null,
            // so the getter does not reload.
            List<LightWeightFertigungsauftrag> behalteneFAs = new List<LightWeightFertigungsauftrag>();

            // Entries keep their current order, and a duplicate ID in ids keeps an entry only once
            // because of the break.
            foreach (LightWeightFertigungsauftrag faInfo in faInfos)
            {
                foreach (int id in ids)
                {
                    if (id == faInfo.ID)
                    {
                        behalteneFAs.Add(faInfo);
                        break;
                    }
                }
            }

            faInfos = behalteneFAs.ToArray();
        }

        /// <summary>
        /// Replaces the cache with one entry per result row, so an order with several matching
        /// positions shows up once per position.
        /// </summary>
        public void FertigungsauftragInfoNeuLaden()
        {
            DateTime dtBis;

            // An unset end date becomes a far-future end date, so the upper bound lets every
            // completion date through.
            if (DtBis == DateTime.MinValue)
                dtBis = new DateTime(9999, 12, 31);
            else
                dtBis = DtBis;

            // The self-join on aArbeitsgangnummer widens each selected operation to all operations
            // that share its number; the positions are then matched through KomponentenID to those
            // operations.
            string query = @"
SELECT DISTINCT
    ag.ArbeitsgangID,
    fa.aAuftragNummer,
    fa.AuftragID,
    fa.TechnologieID,
    fa.eArt,
    fap.PositionID,
    fap.fpIstMenge,
    fap.fpIstMengeWE,
    fap.fpSollMenge,
    fap.fpSollMengeWE,
    fap.fpMehrarbeit,
    fap.fpMehrarbeitWE,
    fap.fpNacharbeit,
    fap.fpNacharbeitWE,
    fap.fpAusschuss,
    fap.fpAusschussWE,
    fap.fpMengeAGSoll,
    fap.aPositionsNummer,
    f.FLID,
    fa.dateFertiggestellt,
    fa.dateWunschStart,
    fa.dateEingesteuert,
    fa.vorkalkulationID,
    fap.TechPosID,
    fap.TechPosMatID
FROM Arbeitsgang basisAG
JOIN Arbeitsgang ag ON basisag.aArbeitsgangnummer = ag.aArbeitsgangnummer
JOIN fertigungsauftragsposition fap ON ag.ArbeitsgangID = fap.KomponentenID
    AND fap.eTyp = 1
JOIN fertigungsauftrag fa ON fa.AuftragID = fap.AuftragID ";

            // The status join is added only with a cost centre, because the ArbeitskraftID filter
            // below is its only use.
            if (Kostenstelle != null)
                query += "JOIN Arbeitsgangstatus ast ON ast.PositionID = fap.PositionID ";

            query += "LEFT JOIN Fremdleistung f ON fap.PositionID = f.FAPID ";

            // The bounds are written from their numeric parts without zero padding, as
            // year-month-day hour:minute:second, and both ends are included.
            query += "WHERE fa.dateFertiggestellt >= '" + DtVon.Year.ToString() + "-" + DtVon.Month.ToString() + "-" + DtVon.Day.ToString() + " " + DtVon.Hour.ToString() + ":" + DtVon.Minute.ToString() + ":" + DtVon.Second.ToString() + @"'
                AND fa.dateFertiggestellt <= '" + dtBis.Year.ToString() + "-" + dtBis.Month.ToString() + "-" + dtBis.Day.ToString() + " " + dtBis.Hour.ToString() + ":" + dtBis.Minute.ToString() + ":" + dtBis.Second.ToString() + "'";
            // A non-empty list wins over the single Arbeitsgang. With neither set, no operation
            // filter is added and all operations in the date range come back.
            if (arbeitsgänge != null && arbeitsgänge.Count > 0)
            {
                query += " AND (basisag.ArbeitsgangID = " + arbeitsgänge[0].ID.ToString();
                for (int n = 1; n < arbeitsgänge.Count; n++)
                {
                    query += " OR basisag.ArbeitsgangID = " + arbeitsgänge[n].ID.ToString();
                }
                query += ")";
            }
            else if (Arbeitsgang != null)
                query += " AND basisag.ArbeitsgangID = " + Arbeitsgang.ID.ToString();


            // Keeps only positions whose status rows name a worker whose staff record belongs to
            // the selected cost centre.
            if (Kostenstelle != null)
                query += " AND ast.ArbeitskraftID IN (SELECT a.Arbeitskraftid FROM arbeitskraft a JOIN personal p ON p.PersID = a.PersID WHERE p.KostenStelleID = " + Kostenstelle.ID.ToString() + ")";

            // Sorting by base operation and then by order number gives the array that order.
            query += " ORDER BY basisag.ArbeitsgangID, fa.aAuftragNummer";

            List<LightWeightFertigungsauftrag> geleseneFAs = new List<LightWeightFertigungsauftrag>();

            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(query))
            {
                while (reader.Read())
                {
                    // Each row gets its own order object and its own single position in AGFap,
                    // even when the order number repeats.
                    LightWeightFertigungsauftrag faInfo = new LightWeightFertigungsauftrag(reader.GetInt32("AuftragID"));
                    faInfo.Technologie = new Technologie(reader.GetInt32("TechnologieID"));
                    faInfo.VorkalkulationID = reader.GetNullsafeInt("vorkalkulationID");
                    faInfo.Nummer = reader.GetString("aAuftragNummer");

                    LightWeightFertigungsauftragPosition faPosInfo = new LightWeightFertigungsauftragPosition(faInfo);
                    faPosInfo.ID = reader.GetInt32("PositionID");
                    faPosInfo.Typ = FAPositionsTyp.Arbeitsgang;
                    faPosInfo.IstMenge = WE.GetWertEinheit(reader, "fpIstMenge");
                    faPosInfo.SollMenge = WE.GetWertEinheit(reader, "fpSollMenge");
                    faPosInfo.Nacharbeit = WE.GetWertEinheit(reader, "fpNacharbeit");
                    faPosInfo.Mehrarbeit = WE.GetWertEinheit(reader, "fpMehrarbeit");
                    faPosInfo.Ausschuss = WE.GetWertEinheit(reader, "fpAusschuss");
                    // Both KomponentenID and AG take the matched operation ag, not the selected
                    // base operation, so they can differ from the IDs in Arbeitsgänge.
                    faPosInfo.KomponentenID = reader.GetInt32("ArbeitsgangID");
                    faPosInfo.MengeAGSoll = reader.GetDecimal("fpMengeAGSoll");
                    faPosInfo.PositionsNummer = reader.GetString("aPositionsNummer");
                    faPosInfo.TechPosMatZuordnungID = reader.GetInt32("TechPosMatID");

                    // FLID comes from the left join and is null when no external service is
                    // linked, so the null-safe reader is needed.
                    faPosInfo.FremdleistungID = reader.GetNullsafeInt("FLID");

                    if (!reader.IsDBNull("TechPosID"))
                        faPosInfo.TechPosID = reader.GetInt32("TechPosID");

                    faInfo.AGFap = faPosInfo;
                    faInfo.AG = new Arbeitsgang(reader.GetInt32("ArbeitsgangID"));

                    // eArt 0 maps to Kundenauftrag, 1 to Lagerauftrag, and any other value to
                    // Unterauftrag.
                    if (reader.GetInt16("eArt") == 0)
                        faInfo.Kürzel = FertigungsauftragArt.Kundenauftrag.Kürzel;
                    else if (reader.GetInt16("eArt") == 1)
                        faInfo.Kürzel = FertigungsauftragArt.Lagerauftrag.Kürzel;
                    else
                        faInfo.Kürzel = FertigungsauftragArt.Unterauftrag.Kürzel;

                    // The start is the earlier of the release and requested start dates, or
                    // whichever one is present. If both are null, start and end are both the
                    // completion date.
                    if (!reader.IsDBNull("dateEingesteuert") && !reader.IsDBNull("dateWunschStart"))
                    {
                        DateTime eingesteuert = reader.GetDateTime("dateEingesteuert");
                        DateTime wunschStart = reader.GetDateTime("dateWunschStart");
                        faInfo.Von = eingesteuert < wunschStart ? eingesteuert : wunschStart;
                    }
                    else if (reader.IsDBNull("dateEingesteuert") && !reader.IsDBNull("dateWunschStart"))
                    {
                        faInfo.Von = reader.GetDateTime("dateWunschStart");
                    }
                    else if (!reader.IsDBNull("dateEingesteuert") && reader.IsDBNull("dateWunschStart"))
                    {
                        faInfo.Von = reader.GetDateTime("dateEingesteuert");
                    }
                    else if (reader.IsDBNull("dateEingesteuert") && reader.IsDBNull("dateWunschStart"))
                    {
                        faInfo.Von = reader.GetDateTime("dateFertiggestellt");
                    }

                    // The end is always the completion date, which is also the column the query
                    // filters on.
                    faInfo.Bis = reader.GetDateTime("dateFertiggestellt");

                    geleseneFAs.Add(faInfo);
                }
            }

            // Copies the list into a new array, which replaces any earlier or filtered cache.
            faInfos = new LightWeightFertigungsauftrag[geleseneFAs.Count];

            for (int n = 0; n < geleseneFAs.Count; n++)
            {
                faInfos[n] = geleseneFAs[n];
            }
        }


        /// <summary>
        /// Writes the header rows, then every overview row, then each tree node followed by its
        /// children, with one running LaufendeNummer; the loading constructor relies on that order
        /// to rebuild the nesting.
        /// </summary>
        protected override void SaveReport()
        {
            if (TlvEinzelpositionen == null || LvÜbersicht == null)
                throw new ApplicationException("Listviews nicht an Bericht übergeben.");

            // 0 stands for "no cost centre", the value the loading constructor ignores.
            int kstID = Kostenstelle != null ? Kostenstelle.ID : 0;
            int kstNummer;


            string sql;

            // With fewer than two listed operations, a single header row with Arbeitsgang (or 0)
            // is written, so a one-entry list stores the Arbeitsgang field and not the list entry.
            if (arbeitsgänge == null || arbeitsgänge.Count < 2)
            {
                int agIdInsert = Arbeitsgang != null ? Arbeitsgang.ID : 0;
                sql = "INSERT INTO ArbeitsgangBericht (PPSBerichtID,ArbeitsgangID,KostenstelleID,dateVon,dateBis,eignorefix) VALUES (" + id.ToString() + ", " + agIdInsert.ToString() + ", " + kstID.ToString()
                                 + "," + DbTools.DateTimeToDBValueApostr(DtVon) + "," + DbTools.DateTimeToDBValueApostr(DtBis) + (FixeKostenIgnorieren ? ",1" : ",0") + ")";
                User.Current.Datenbankverbindung.nonquery(sql);
            }
            else
            {
                foreach (Arbeitsgang ag in arbeitsgänge)
                {
                    sql = "INSERT INTO ArbeitsgangBericht (PPSBerichtID,ArbeitsgangID,KostenstelleID,dateVon,dateBis,eignorefix) VALUES (" + id.ToString() + ", " + ag.ID.ToString() + ", " + kstID.ToString()
                                 + "," + DbTools.DateTimeToDBValueApostr(DtVon) + "," + DbTools.DateTimeToDBValueApostr(DtBis) + (FixeKostenIgnorieren ? ",1" : ",0") + ")";
                    User.Current.Datenbankverbindung.nonquery(sql);
                }
            }

            // The counter is not reset between the two loops, so the tree rows continue after the
            // last overview row.
            int laufendeNummer = 0;

            bool erste = true;
            foreach (ListViewItem item in LvÜbersicht.Items)
            {
                laufendeNummer++;

                // A missing Tag is stored as 0, so on reload the value is attached rather than
                // left out as -1.
                decimal wert = new decimal(0.00);
                if (item.SubItems[(int)ColumnTabelle1.Wert].Tag != null)
                    wert = (decimal)item.SubItems[(int)ColumnTabelle1.Wert].Tag;

                decimal wert2 = new decimal(0.00);
                if (item.SubItems[(int)ColumnTabelle1.Spalte4].Tag != null)
                    wert2 = (decimal)item.SubItems[(int)ColumnTabelle1.Spalte4].Tag;

                // The first row, and any row right after a row whose first three columns are
                // empty, is stored as bold. Formatting is derived from this layout, not from the
                // fonts on screen.
                int formatierung = erste ? TABELLE1_FETT : TABELLE1_NORMAL;
                erste = item.SubItems[(int)ColumnTabelle1.Spalte1].Text == "" && item.SubItems[(int)ColumnTabelle1.Spalte2].Text == "" && item.SubItems[(int)ColumnTabelle1.Spalte3].Text == "";

                // Spalte3 and Spalte4 are joined with '/', followed by a backslash sequence and
                // wert2 in invariant culture, into aSpalte3. aSpalte4 stays empty for overview
                // rows.
                sql = "INSERT INTO ArbeitsgangBerichtTabelle (PPSBerichtID, LaufendeNummer, Formatierung, aSpalte1, aSpalte2, aSpalte3, aSpalte4, Wert) VALUES ("
                    + id.ToString() + ", " + laufendeNummer.ToString() + ", " + formatierung.ToString()
                    + ", '" + DbTools.EscapeFullText(item.SubItems[(int)ColumnTabelle1.Spalte1].Text) + "', '" + DbTools.EscapeFullText(item.SubItems[(int)ColumnTabelle1.Spalte2].Text) + "', '"
                    + DbTools.EscapeFullText(item.SubItems[(int)ColumnTabelle1.Spalte3].Text) + "/" + DbTools.EscapeFullText(item.SubItems[(int)ColumnTabelle1.Spalte4].Text)
                    + "\\\\" + wert2.ToString(CultureInfo.InvariantCulture) + "', '', '" + wert.ToString(CultureInfo.InvariantCulture) + "')";

                User.Current.Datenbankverbindung.nonquery(sql);
            }

            // Only top-level nodes are walked here; their children are written in the inner loop
            // right after each node, which keeps every parent in front of its children.
            foreach (TreeListViewItem item in TlvEinzelpositionen.Items)
            {
                laufendeNummer++;

                decimal wert = new decimal(0.00);
                if (item.SubItems[(int)ColumnTabelle2.Spalte4].Tag != null)
                    wert = (decimal)item.SubItems[(int)ColumnTabelle2.Spalte4].Tag;

                decimal wert2 = new decimal(0.00);
                if (item.SubItems[(int)ColumnTabelle2.Spalte5].Tag != null)
                    wert2 = (decimal)item.SubItems[(int)ColumnTabelle2.Spalte5].Tag;

                string spalte1 = item.SubItems[(int)ColumnTabelle2.Spalte1].Text;
                string spalte2 = item.SubItems[(int)ColumnTabelle2.Spalte2].Text;
                string spalte3 = item.SubItems[(int)ColumnTabelle2.Spalte3].Text;
                string spalte4 = item.SubItems[(int)ColumnTabelle2.Spalte4].Text;
                string spalte5 = item.SubItems[(int)ColumnTabelle2.Spalte5].Text;

                // The display texts go back to the "------" placeholder that the loading
                // constructor looks for.
                if (spalte1 == VORKALKULATION_NICHT_GEFUNDEN)
                    spalte1 = @"------";
                if (spalte2 == MATERIAL_NICHT_BERÜCKSICHTIGT)
                    spalte2 = @"------";
                if (spalte5 == VORKALKULATION_NICHT_GEFUNDEN)
                    spalte5 = @"------";

                // Every top-level node is stored as TABELLE2_FETT, the value that makes it
                // top-level again on reload.
                sql = "INSERT INTO ArbeitsgangBerichtTabelle (PPSBerichtID, LaufendeNummer, Formatierung, aSpalte1, aSpalte2, aSpalte3, aSpalte4, Wert) VALUES ("
                    + id.ToString() + ", " + laufendeNummer.ToString() + ", " + TABELLE2_FETT.ToString()
                    + ", '" + DbTools.EscapeFullText(spalte1) + "', '" + DbTools.EscapeFullText(spalte2) + "', '"
                    + DbTools.EscapeFullText(spalte3) + "', '" + DbTools.EscapeFullText(spalte4)
                    + "/" + DbTools.EscapeFullText(spalte5) + "\\\\" + wert2.ToString(CultureInfo.InvariantCulture) + "', '" + wert.ToString(CultureInfo.InvariantCulture) + "')";

                User.Current.Datenbankverbindung.nonquery(sql);

                foreach (TreeListViewItem child in item.Items)
                {
                    laufendeNummer++;

                    //Spalten 2 und mögliche Tooltipdaten hinzufügen - bei Überschreitungen \n kennzeichnen
                    int formatierung = TABELLE2_NORMAL;
                    // Children on the selected cost centre are stored as highlighted and are shown
                    // with a bold Spalte4 on reload.
                    if (Kostenstelle != null)
                    {
                        kstNummer = Kostenstelle.Nummer;
                        if (kstNummer.ToString() == child.SubItems[(int)ColumnTabelle2.Spalte3].Text)
                            formatierung = TABELLE2_HERVORHEBEN;
                    }

                    // Only child rows carry tooltip text: it is appended after a \n marker to the
                    // escaped Spalte2 text.
                    string spalte2Erweitert = "";
                    if (child.SubItems[(int)ColumnTabelle2.Spalte2].Tag != null && child.SubItems[(int)ColumnTabelle2.Spalte2].Tag is string)
                    {
                        spalte2Erweitert = @"\n" + DbTools.EscapeFullText((string)child.SubItems[(int)ColumnTabelle2.Spalte2].Tag);
                    }

                    //Werte ändern
                    wert = new decimal(0.00);
                    // Both values start at 0, so a Tag that is missing, or not a decimal and makes
                    // the cast throw, is stored as 0.
                    wert2 = new decimal(0.00);
                    try
                    {
                        if (child.SubItems[(int)ColumnTabelle2.Spalte4].Tag != null)
                            wert = (decimal)child.SubItems[(int)ColumnTabelle2.Spalte4].Tag;
                        if (child.SubItems[(int)ColumnTabelle2.Spalte5].Tag != null)
                            wert2 = (decimal)child.SubItems[(int)ColumnTabelle2.Spalte5].Tag;
                    }
                    catch (Exception)
                    {
                        //Schade drum...
                    }

                    string childSpalte1 = child.SubItems[(int)ColumnTabelle2.Spalte1].Text;
                    string childSpalte2 = child.SubItems[(int)ColumnTabelle2.Spalte2].Text;
                    string childSpalte5 = child.SubItems[(int)ColumnTabelle2.Spalte5].Text;
                    if (childSpalte1 == VORKALKULATION_NICHT_GEFUNDEN)
                        childSpalte1 = @"------";
                    if (childSpalte2 == MATERIAL_NICHT_BERÜCKSICHTIGT)
                        childSpalte2 = @"------";
                    if (childSpalte5 == VORKALKULATION_NICHT_GEFUNDEN)
                        childSpalte5 = @"------";

                    // Child rows use the same column packing as the top-level rows, with the
                    // tooltip part joined onto aSpalte2.
                    sql = "INSERT INTO ArbeitsgangBerichtTabelle (PPSBerichtID, LaufendeNummer, Formatierung, aSpalte1, aSpalte2, aSpalte3, aSpalte4, Wert) VALUES ("
                        + id.ToString() + ", " + laufendeNummer.ToString() + ", " + formatierung.ToString()
                        + ", '" + DbTools.EscapeFullText(childSpalte1) + "', '" + DbTools.EscapeFullText(childSpalte2) + spalte2Erweitert + "', '"
                        + DbTools.EscapeFullText(child.SubItems[(int)ColumnTabelle2.Spalte3].Text) + "', '" + DbTools.EscapeFullText(child.SubItems[(int)ColumnTabelle2.Spalte4].Text)
                        + "/" + DbTools.EscapeFullText(childSpalte5) + "\\\\" + wert2.ToString(CultureInfo.InvariantCulture) + "', '" + wert.ToString(CultureInfo.InvariantCulture) + "')";
                    User.Current.Datenbankverbindung.nonquery(sql);
                }

            }
        }

        /// <summary>
        /// Removes both the header rows and the table rows of this report ID.
        /// </summary>
        protected override void DeleteReport()
        {
            User.Current.Datenbankverbindung.nonquery("DELETE FROM ArbeitsgangBericht WHERE PPSBerichtID = " + id.ToString());
            User.Current.Datenbankverbindung.nonquery("DELETE FROM ArbeitsgangBerichtTabelle WHERE PPSBerichtID = " + id.ToString());
        }

        /// <summary>
        /// Turns the views into three tables: the summary for the Zusammenfassung subreport,
        /// top-level nodes for the main report, and child rows for the Details subreport. It then
        /// opens a preview.
        /// </summary>
        public void Drucken(int modus)
        {
            if (TlvEinzelpositionen == null || LvÜbersicht == null)
                throw new ApplicationException("Listviews nicht an Bericht übergeben.");

            //Datasets für Berichtshauptteil füllen
            DataTable datasetZusammenfassung = new DataTable("ArbeitsgangBerichtZusammenfassung");
            // Every column is a string here, unlike the detail tables, whose aZeilentypMetadatum
            // holds an int line number.
            datasetZusammenfassung.Columns.Add("aZeilentypMetadatum", typeof(string));
            datasetZusammenfassung.Columns.Add("aPosition", typeof(string));
            datasetZusammenfassung.Columns.Add("aBezeichnung", typeof(string));
            datasetZusammenfassung.Columns.Add("aKosten", typeof(string));
            datasetZusammenfassung.Columns.Add("aKostenSoll", typeof(string));

            DataTable datasetDetailsHaupt = new DataTable("ArbeitsgangBerichtDetailsHauptpositionen");
            datasetDetailsHaupt.Columns.Add("aZeilentypMetadatum", typeof(int));
            datasetDetailsHaupt.Columns.Add("aPosition", typeof(string));
            datasetDetailsHaupt.Columns.Add("aBezeichnung", typeof(string));
            datasetDetailsHaupt.Columns.Add("aKostenstelle", typeof(string));
            datasetDetailsHaupt.Columns.Add("aKosten", typeof(string));
            datasetDetailsHaupt.Columns.Add("aKostenSoll", typeof(string));
            DataTable datasetDetailsUnter = new DataTable("ArbeitsgangBerichtDetailsUnterpositionen");
            datasetDetailsUnter.Columns.Add("aZeilentypMetadatum", typeof(int));
            datasetDetailsUnter.Columns.Add("aPosition", typeof(string));
            datasetDetailsUnter.Columns.Add("aBezeichnung", typeof(string));
            datasetDetailsUnter.Columns.Add("aKostenstelle", typeof(string));
            datasetDetailsUnter.Columns.Add("aKosten", typeof(string));
            datasetDetailsUnter.Columns.Add("aKostenSoll", typeof(string));
            //Datasets für Berichtshauptteil füllen

            if (TlvEinzelpositionen == null || LvÜbersicht == null) throw new ApplicationException("Listviews nicht an Bericht übergeben.");

            int kstID = Kostenstelle != null ? Kostenstelle.ID : 0;
            int agID = Arbeitsgang != null ? Arbeitsgang.ID : 0;
            // The title marker depends only on the single Arbeitsgang field, so a report built
            // from an operations list gets the cost centre title.
            datasetZusammenfassung.Rows.Add("", agID == 0 ? "[BERICHT_KOSTENSTELLE]" : "[BERICHT_ARBEITSGANG]", "", "", "");
            // erste marks the next row as emphasised; letzteZeileLeer makes a single blank line
            // vanish, while a second blank line in a row is printed.
            bool erste = true;
            bool letzteZeileLeer = false;

            string agLine1 = "";
            foreach (ListViewItem item in LvÜbersicht.Items)
            {
                string zeilentyp = erste ? "[ZUS_HERVORHEBEN]" : "[ZUS_NORMAL]";

                // A row is emphasised when the row before it had an empty Spalte1, so headings
                // that follow a blank line stand out.
                erste = item.SubItems[(int)ColumnTabelle1.Spalte1].Text == "";

                if (item.SubItems[(int)ColumnTabelle1.Spalte1].Text == "" && item.SubItems[(int)ColumnTabelle1.Spalte2].Text == "")
                    zeilentyp = "[ZUS_LEERZEILE]";

                object[] zeile = new object[] { zeilentyp, item.SubItems[(int)ColumnTabelle1.Spalte1].Text, item.SubItems[(int)ColumnTabelle1.Spalte2].Text, item.SubItems[(int)ColumnTabelle1.Spalte3].Text, item.SubItems[(int)ColumnTabelle1.Spalte4].Text };

                // Example: the rows "Arbeitsgang | Drehen" and "Kosten | …" print one row whose
                // description is "Arbeitsgang: Drehen". The operation row itself is not printed,
                // and a "Kosten" row with no operation row before it gets an empty description.
                if (zeilentyp != "[ZUS_LEERZEILE]")
                {
                    if (item.SubItems[(int)ColumnTabelle1.Spalte1].Text == "Kosten")
                        zeile[2] = agLine1;
                    if (item.SubItems[(int)ColumnTabelle1.Spalte1].Text != "Arbeitsgang")
                        datasetZusammenfassung.Rows.Add(zeile);
                    else
                        agLine1 = "Arbeitsgang: " + item.SubItems[(int)ColumnTabelle1.Spalte2].Text;
                    letzteZeileLeer = false;
                }
                else
                {
                    // With two blank lines in a row, only the second is printed, and its text
                    // cells are filled with spaces.
                    if (letzteZeileLeer == true)
                    {
                        zeile[1] = " ";
                        zeile[2] = " ";
                        datasetZusammenfassung.Rows.Add(zeile);
                    }

                    letzteZeileLeer = true;
                }
            }

            int lineCount = 0;
            // In DRUCKEN_NUR_ÜBERSICHT mode both detail tables stay empty.
            if (modus == DRUCKEN_MIT_FA || modus == DRUCKEN_FA_DETAILLIERT)
            {
                foreach (TreeListViewItem item in TlvEinzelpositionen.Items)
                {
                    // A node whose Spalte1 Tag is "noprint" is skipped together with all its
                    // children.
                    if (item.SubItems[(int)ColumnTabelle2.Spalte1].Tag != null && (string)item.SubItems[(int)ColumnTabelle2.Spalte1].Tag == "noprint") continue;

                    // lineCount numbers the printed top-level rows and is stored as
                    // aZeilentypMetadatum on each child, which ties the children to their parent
                    // row.
                    lineCount++;
                    datasetDetailsHaupt.Rows.Add(lineCount, item.SubItems[(int)ColumnTabelle2.Spalte1].Text, item.SubItems[(int)ColumnTabelle2.Spalte2].Text, item.SubItems[(int)ColumnTabelle2.Spalte3].Text, item.SubItems[(int)ColumnTabelle2.Spalte4].Text, item.SubItems[(int)ColumnTabelle2.Spalte5].Text);

                    foreach (TreeListViewItem child in item.Items)
                    {
                        // Red Spalte2 is set on load for rows without a pre-calculation, so those
                        // child rows are left out of the print.
                        if (child.SubItems[(int)ColumnTabelle2.Spalte2].ForeColor == Color.Red) continue;

                        string formatierung = "[DETAILS_UNTERPOS]";
                        if (Kostenstelle != null)
                        {
                            if (Kostenstelle.Nummer.ToString() == child.SubItems[(int)ColumnTabelle2.Spalte3].Text)
                                formatierung = "[DETAILS_UNTERPOS_HERVORHEBEN]";
                        }

                        bool zeileHervorgehoben = formatierung == "[DETAILS_UNTERPOS_HERVORHEBEN]";

                        object[] newRow = new object[6];
                        newRow[(int)ColumnDetailsUnterpositionen.Spaltenmarkierung] = null;
                        // In DRUCKEN_MIT_FA mode a child with tooltip text prints that text in
                        // place of the shown line, with empty cost columns, and is always kept.
                        if (modus == DRUCKEN_MIT_FA && child.SubItems[(int)ColumnTabelle2.Spalte2].Tag != null && child.SubItems[(int)ColumnTabelle2.Spalte2].Tag is string)
                        {
                            newRow[(int)ColumnDetailsUnterpositionen.Spaltenmarkierung] = child.SubItems[(int)ColumnTabelle2.Spalte1].Text;
                            newRow[(int)ColumnDetailsUnterpositionen.Spalte1] = child.SubItems[(int)ColumnTabelle2.Spalte2].Tag;
                            newRow[(int)ColumnDetailsUnterpositionen.Spalte2] = child.SubItems[(int)ColumnTabelle2.Spalte3].Text;
                            newRow[(int)ColumnDetailsUnterpositionen.Spalte3] = "";
                            newRow[(int)ColumnDetailsUnterpositionen.Spalte4] = "";
                            zeileHervorgehoben = true;
                        }
                        // Without tooltip handling the child row prints its visible cells as they
                        // are.
                        if (newRow[(int)ColumnDetailsUnterpositionen.Spaltenmarkierung] == null)
                        {
                            newRow[(int)ColumnDetailsUnterpositionen.Spaltenmarkierung] = child.SubItems[(int)ColumnTabelle2.Spalte1].Text;
                            newRow[(int)ColumnDetailsUnterpositionen.Spalte1] = child.SubItems[(int)ColumnTabelle2.Spalte2].Text;
                            newRow[(int)ColumnDetailsUnterpositionen.Spalte2] = child.SubItems[(int)ColumnTabelle2.Spalte3].Text;
                            newRow[(int)ColumnDetailsUnterpositionen.Spalte3] = child.SubItems[(int)ColumnTabelle2.Spalte4].Text;
                            newRow[(int)ColumnDetailsUnterpositionen.Spalte4] = child.SubItems[(int)ColumnTabelle2.Spalte5].Text;
                        }
                        newRow[(int)ColumnDetailsUnterpositionen.Zeilentyp] = lineCount;

                        // Detailed mode prints every child; DRUCKEN_MIT_FA prints only children
                        // that match the cost centre or carry tooltip text.
                        if (zeileHervorgehoben || modus == DRUCKEN_FA_DETAILLIERT)
                            datasetDetailsUnter.Rows.Add(newRow);
                    }
                }
            }

            // Each table goes into its own named DataSet; the main report gets the top-level rows,
            // and the summary and child rows go to the two named subreports.
            DataSet datasetFertigungsauftraegees = new DataSet("ArbeitsgangBericht");
            datasetFertigungsauftraegees.Tables.Add(datasetDetailsHaupt);
            DataSet datasetSub = new DataSet("ArbeitsgangBerichtSub");
            datasetSub.Tables.Add(datasetZusammenfassung);
            DataSet datasetDetails = new DataSet("Details");
            datasetDetails.Tables.Add(datasetDetailsUnter);
            //Datasets für Berichtshauptteil füllen

            //Bericht anzeigen..

            try
            {
                // The preview gets the main data set and the two subreports by name.
                PreviewForm vorschau = new
                PreviewForm(User.Current, ModulNummer.PPSModul, Formular.Maske.Produktionssteuerung, Formular.SubMaske.s7, 0, null, datasetFertigungsauftraegees, null, true, null, -1, new SubreportDataSource("Zusammenfassung", datasetSub), new SubreportDataSource("Details", datasetDetails));
                // A preview not in quick-print mode is opened as a child window.
                if (vorschau.Schnelldruck == false)
                    MdiHelper.AddChild(vorschau);
            }
            catch (Exception ex)
            {
                // Any failure while building or opening the preview is passed to the notification
                // helper and not thrown on to the caller.
                ZephirEvents.Notification(ex);
            }
        }
    }
}
