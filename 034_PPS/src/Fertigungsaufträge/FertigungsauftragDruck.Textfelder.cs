/*
 * Builds the DataTables behind the production-order print and fills one header row with
 * merchandise-management data. TextfelderInDataTable writes one row per operation, each followed
 * by rows for that operation's sub-positions. It hands each column group to Get… helper methods,
 * passing null for the columns this table lacks. WaWiDaten_Ermitteln merges all document
 * assignments of the order into the single row passed by ref. WerkbereicheInDataTablePositionen
 * lists the order's own work area first and then each other work area once. pf_FormClosed disposes
 * a preview form when it closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using WindowsControlLibrary.Base;
using DatabaseLibrary;
using PPS.Fertigungsaufträge.ProduktionbedarfListen;
using FormularModul;

namespace PPS.Fertigungsaufträge {
    using WindowsControlLibrary.Globalization;
    using System.Windows.Forms;
    using Einrichtung;
    using PPS.Planung.Kapazitätsplanung.Einplanung;
    using WindowsControlLibrary.Belege;
    using WindowsControlLibrary.Interfaces;
    using PPS.Fertigungsaufträge.Druckoptionen;
    using static PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Ressourcenbelegung;

    #region Druck

    /// <summary>
    /// Basisklasse für alle FertigungsDrucke
    /// </summary>
    public abstract partial class FertigungsauftragDruck {
        #region Methoden

        #region private
        /// <summary>
        /// Produces the operations table; every column is a string except AuftragID and
        /// ArbeitagangID (int) and the six start/end columns (DateTime), and several column names
        /// come from the constants Menge, LohnTS, SerienNr and LohnAusschuss.
        /// </summary>
        private static DataTable TextfelderInDataTable(Fertigungsauftrag FEAuftrag) {
            DataTable dt = new DataTable("Arbeitsgang");
            DataColumn columnArt = new DataColumn("Art", typeof(string));
            DataColumn columnMenge = new DataColumn(Menge, typeof(string));
            DataColumn columnPos = new DataColumn("Positionsnr", typeof(string));
            DataColumn columnNummer = new DataColumn("Nummer", typeof(string));
            DataColumn columnBezeichnung = new DataColumn("Bezeichung", typeof(string));
            DataColumn columnTS = new DataColumn(LohnTS, typeof(string));
            DataColumn columnTP = new DataColumn("TP", typeof(string));
            DataColumn columnKurztext = new DataColumn("Kurztext", typeof(string));
            DataColumn columnLangtext = new DataColumn("Langtext", typeof(string));
            DataColumn columnID = new DataColumn("AuftragID", typeof(int));
            DataColumn columnSerNr = new DataColumn(SerienNr, typeof(string));
            DataColumn columnSollMenge = new DataColumn("Sollmenge", typeof(string));
            DataColumn columnIstMenge = new DataColumn("Istmenge", typeof(string));
            DataColumn columnAussc = new DataColumn(LohnAusschuss, typeof(string));
            DataColumn columnNac = new DataColumn("Nacharbeit", typeof(string));
            DataColumn col_Differenz = new DataColumn("Differenz", typeof(string));
            DataColumn col_RüstenStart = new DataColumn("RüstenStart", typeof(DateTime));
            DataColumn col_RüstenEnde = new DataColumn("RüstenEnde", typeof(DateTime));
            DataColumn col_BearbeitenStart = new DataColumn("BearbeitenStart", typeof(DateTime));
            DataColumn col_BearbeitenEnde = new DataColumn("BearbeitenEnde", typeof(DateTime));
            DataColumn col_Wartezeit = new DataColumn("Wartezeit", typeof(string));
            DataColumn col_Übergangszeit = new DataColumn("Übergangszeit", typeof(string));
            DataColumn col_AnzahlDurchgänge = new DataColumn("Anzahl_Durchgänge", typeof(string));
            DataColumn col_Lagerplatznummer = new DataColumn("LagerplatzNr", typeof(string));
            DataColumn col_Lagerplatzbezeichnung = new DataColumn("LagerplatzBezeichnung", typeof(string));
            DataColumn col_GrobStart = new DataColumn("ArbeitsgangStart", typeof(DateTime));
            DataColumn col_GrobEnde = new DataColumn("ArbeitsgangEnde", typeof(DateTime));
            DataColumn col_ArbeitsgangID = new DataColumn("ArbeitagangID", typeof(int));

            // The add order sets the column order of the table; it differs from the declaration
            // order, since Differenz is added before the Ausschuss and Nacharbeit columns.
            dt.Columns.Add(columnArt);
            dt.Columns.Add(columnMenge);
            dt.Columns.Add(columnPos);
            dt.Columns.Add(columnNummer);
            dt.Columns.Add(columnBezeichnung);
            dt.Columns.Add(columnTS);
            dt.Columns.Add(columnTP);
            dt.Columns.Add(columnKurztext);
            dt.Columns.Add(columnLangtext);
            dt.Columns.Add(columnID);
            dt.Columns.Add(columnSerNr);
            dt.Columns.Add(columnSollMenge);
            dt.Columns.Add(columnIstMenge);
            dt.Columns.Add(col_Differenz);
            dt.Columns.Add(columnAussc);
            dt.Columns.Add(columnNac);
            dt.Columns.Add(col_RüstenStart);
            dt.Columns.Add(col_RüstenEnde);
            dt.Columns.Add(col_BearbeitenStart);
            dt.Columns.Add(col_BearbeitenEnde);
            dt.Columns.Add(col_Wartezeit);
            dt.Columns.Add(col_Übergangszeit);
            dt.Columns.Add(col_AnzahlDurchgänge);
            dt.Columns.Add(col_Lagerplatznummer);
            dt.Columns.Add(col_Lagerplatzbezeichnung);
            dt.Columns.Add(col_GrobStart);
            dt.Columns.Add(col_GrobEnde);
            dt.Columns.Add(col_ArbeitsgangID);

            // Sorting only runs for two or more entries, and the null check keeps Sort off a
            // missing list; the hidden list of the main position is not sorted here.
            if (FEAuftrag.HauptPosition.UnterPositionen != null && FEAuftrag.HauptPosition.UnterPositionen.Count >= 2) {
                FEAuftrag.HauptPosition.UnterPositionen.Sort(new FertigungsauftragPositionComparer());
            }
            // agcount is 0 when the Arbeitsgang print option bit is clear, which yields a table
            // with columns but no rows, and 1 when it is set. It is 2 when AGgelöscht is also set;
            // for example, both bits set gives pass 0 over visible and pass 1 over hidden
            // positions.
            byte agcount = (FEAuftrag.Druckoptionen & (int)FADruckOptionen.Arbeitsgang) != 0 ? (byte)((FEAuftrag.Druckoptionen & (int)FADruckOptionen.AGgelöscht) != 0 ? 2 : 1) : (byte)0;
            for (byte agloop = 0; agloop < agcount; agloop++) {
                // Pass 0 walks the visible sub-positions of the main position and pass 1 the
                // hidden ones, so hidden operations always come after all visible ones.
                foreach (FertigungsauftragPosition ap in (agloop == 0 ? FEAuftrag.HauptPosition.UnterPositionen : FEAuftrag.HauptPosition.VerdeckteUnterPositionen)) {
                    // Only operation positions start a row group; other position types at this
                    // level are skipped, together with anything below them.
                    if (ap.Typ == FAPositionsTyp.Arbeitsgang) {
                        PPS.Planung.Arbeitsgänge.Arbeitsgang ag = null;
                        System.Data.DataRow AGRow = dt.NewRow();
                        // ag stays null for hidden operations, and that later suppresses time data
                        // and texts on their sub-rows.
                        if (!ap.IsHidden) {
                            ag = ap.TechPosition.Arbeitsgang;
                        }
                        GetFertigungsauftragpositionIDs(FEAuftrag, ap, AGRow, null, null, columnID, col_ArbeitsgangID, null);
                        // Only operation rows get Anzahl_Durchgänge; sub-rows pass null for that
                        // column.
                        GetFertigungsauftragspositionAllgemeineDaten(FEAuftrag, ap, AGRow, columnMenge, col_AnzahlDurchgänge, columnBezeichnung, columnNummer, columnArt, columnPos, columnSerNr);

                        GetFertigungsauftragspositionMengenDaten(ap, AGRow, columnSollMenge, null, columnIstMenge, null, col_Differenz, null, columnAussc, null, columnNac, null);
                        //Rüsten und Bearbeiten
                        PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Ressourcenbelegung rb = null;
                        // The setup occupancy fills RüstenStart/RüstenEnde and the run occupancy
                        // fills BearbeitenStart/BearbeitenEnde; when no occupancy is found, those
                        // cells stay empty.
                        rb = GetRessourcenbelegung(PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Bearbeitungstyp.Rüst, ap.TechPosID);
                        if (rb != null) {
                            GetRessourcenbelegungsdaten(rb, AGRow, col_RüstenStart, col_RüstenEnde);
                        }
                        rb = GetRessourcenbelegung(PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf, ap.TechPosID);
                        if (rb != null) {
                            GetRessourcenbelegungsdaten(rb, AGRow, col_BearbeitenStart, col_BearbeitenEnde);
                        }
                        //Grobterminierung

                        if (Einrichtung.PPSEinrichtung.GetEinrichtung().GrobTerminierung && ap.FEAuftrag.Grobterminiert) {
                            // Rough-scheduling dates are read only when the global setup enables
                            // rough scheduling and this order is rough-scheduled; a null result
                            // leaves ArbeitsgangStart/ArbeitsgangEnde empty.
                            PPS.Planung.Kapazitätsplanung.Grobterminierung.grobterminierungPosition grobter = Fertigungsauftrag.getGrobterminierungPosition(ap, FEAuftrag);
                            if (grobter != null) {
                                GetGrobterminierungsdaten(grobter, AGRow, col_GrobStart, col_GrobEnde);
                            }
                        }
                        // Wait and transition times are written only on operation rows; the
                        // sub-row call below passes null for them.
                        GetFertigungsauftragspositionZeitDaten(FEAuftrag, ap, AGRow, columnTS, null, columnTP, null, null, null, null, null, col_Wartezeit, null, col_Übergangszeit, null);
                        GetFertigungsauftragspositionKurzUndLangtext(FEAuftrag, ap, AGRow, columnKurztext, columnLangtext, null, false);
                        // The operation row is added before its sub-rows, so each group reads as
                        // the operation followed by its material and technology lines.
                        dt.Rows.Add(AGRow);
                        if (ap.UnterPositionen != null && ap.UnterPositionen.Count >= 2) {
                            ap.UnterPositionen.Sort(new FertigungsauftragPositionComparer());
                        }
                        if (ap.VerdeckteUnterPositionen != null && ap.VerdeckteUnterPositionen.Count >= 2) {
                            ap.VerdeckteUnterPositionen.Sort(new FertigungsauftragPositionComparer());
                        }
                        // ArrayList.Clone makes a shallow copy, so appending the hidden
                        // sub-positions does not change ap.UnterPositionen; visible sub-positions
                        // come first, then hidden ones, each in its own sorted order.
                        ArrayList unter = (ArrayList)ap.UnterPositionen.Clone();
                        unter.AddRange(ap.VerdeckteUnterPositionen);

                        foreach (FertigungsauftragPosition up in unter) {
                            // Null entries in either list are skipped and produce no row.
                            if (up != null) {
                                System.Data.DataRow UPRow = dt.NewRow();
                                GetFertigungsauftragpositionIDs(FEAuftrag, up, UPRow, null, null, columnID, null, null);
                                GetFertigungsauftragspositionAllgemeineDaten(FEAuftrag, up, UPRow, columnMenge, null, columnBezeichnung, columnNummer, columnArt, columnPos, columnSerNr);
                                // Storage location data is written only on sub-rows, never on the
                                // operation row.
                                GetFertigungsauftragpositionLagerDaten(up, UPRow, col_Lagerplatznummer, col_Lagerplatzbezeichnung);
                                // Quantities are filled only for Material and Technologie
                                // sub-positions; other types get IDs, general data and location
                                // only.
                                if (up.Typ == FAPositionsTyp.Material || up.Typ == FAPositionsTyp.Technologie) {
                                    GetFertigungsauftragspositionMengenDaten(up, UPRow, columnSollMenge, null, columnIstMenge, null, col_Differenz, null, columnAussc, null, columnNac, null);
                                }
                                if (ag != null) {
                                    // The setup and unit times come from the parent operation ap,
                                    // not from up, so every sub-row of a visible operation repeats
                                    // the operation's TS and TP. The texts come from the
                                    // sub-position itself and are called with the flag set to
                                    // true.
                                    GetFertigungsauftragspositionZeitDaten(FEAuftrag, ap, UPRow, columnTS, null, columnTP, null, null, null, null, null, null, null, null, null);
                                    GetFertigungsauftragspositionKurzUndLangtext(FEAuftrag, up, UPRow, columnKurztext, columnLangtext, null, true);
                                }
                                dt.Rows.Add(UPRow);
                            }
                        }
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Does nothing when the collection is null or empty; otherwise it writes into the passed
        /// row. Customer number, name and document number are concatenated over all assignments,
        /// while the other fields come from one assignment or are reduced to a single value.
        /// </summary>
        private static void WaWiDaten_Ermitteln(Fertigungsauftrag FEAuftrag, BelegZuordnungCollection BelegZuoColl, DataColumn DCAuftragKundennr, DataColumn DCAuftragKundenLieferAdresse, DataColumn DCAuftragKundenBez, DataColumn DCAuftragWaWiAuftrNr, DataColumn DCAuftragBestellnummer, DataColumn DCLieferDatum, DataColumn DCBearbeiter, DataColumn DCVersandinfo, DataColumn DCTransportdienst, DataColumn DCTransportart, DataColumn DCArtikelBezWawi, DataColumn DCFix, DataColumn DCAuftragKundenABC, ref DataRow Row) {

            if (BelegZuoColl != null && BelegZuoColl.Count != 0) {
                // DateTime.MaxValue serves as the "no date found yet" value; the check near the
                // end only writes LieferDatum when a smaller date replaced it.
                FenvitoDate LiefTermin = DateTime.MaxValue.Date;
                // An empty ABC means no class has been taken yet, so the first assignment's class
                // is accepted unconditionally.
                string ABC = "";
                // True while the order-number cell ends in a separator comma that no later number
                // followed, so the trailing comma can be removed after the loop.
                bool bestellnummerTrenner = false;

                for (int zähler = 0; zähler < BelegZuoColl.Count; zähler++) {
                    PPS.Fertigungsaufträge.BelegZuordnung row = BelegZuoColl[zähler];
                    string bestellnummer2 = "";

                    // On a fresh row the cell holds DBNull, whose ToString is an empty string, so
                    // the first value starts the list without a leading separator.
                    Row[DCAuftragKundennr] = Row[DCAuftragKundennr]?.ToString() + row.KundenNummer.ToString();
                    Row[DCAuftragKundenBez] = Row[DCAuftragKundenBez] + row.KundenBez;
                    Row[DCAuftragWaWiAuftrNr] = Row[DCAuftragWaWiAuftrNr] + row.BelegNummer.ToString();
                    // The delivery address is overwritten rather than appended; the last
                    // assignment with a non-empty address wins, and only when the column exists
                    // and the KundenLieferAdresse print option is set.
                    if (DCAuftragKundenLieferAdresse != null && !string.IsNullOrEmpty(row.KundenLieferAdresse) && ((FEAuftrag.Druckoptionen & (int)FADruckOptionen.KundenLieferAdresse) != 0)) {
                        Row[DCAuftragKundenLieferAdresse] = row.KundenLieferAdresse;
                    }
                    // The last assignment with a non-null Bearbeiter determines the value.
                    if (row.Beleg.Bearbeiter != null) {
                        Row[DCBearbeiter] = row.Beleg.Bearbeiter;
                    }
                    if (DCAuftragBestellnummer != null) {
                        bestellnummer2 = row.Beleg.BelegNummer2;
                        if (!string.IsNullOrEmpty(bestellnummer2)) {
                            // Empty order numbers are neither appended nor followed by a comma.
                            // For example, "A", "B", "" first gives "A,B,", and the trailing comma
                            // is later removed; "A", "", "B" gives "A,B".
                            Row[DCAuftragBestellnummer] = Row[DCAuftragBestellnummer]?.ToString() + row.Beleg.BelegNummer2;
                            bestellnummerTrenner = false;
                        }
                    }
                    // Keeps the lowest ABC letter: "B" then "A" yields "A", and "A" then "C" stays
                    // "A". Since && binds before ||, the first non-empty class is always taken,
                    // and char.Parse throws a FormatException unless each compared class is
                    // exactly one character.
                    if (string.IsNullOrEmpty(ABC) || !string.IsNullOrEmpty(row.Beleg.Geschäftspartner.ABC) && char.Parse(row.Beleg.Geschäftspartner.ABC) < char.Parse(ABC)) {
                        ABC = row.Beleg.Geschäftspartner.ABC;
                    }
                    // Article description, shipping info, transport data and the fix flag come
                    // only from the first assignment. The first article position whose
                    // BestellungsPositionID matches that assignment is used, and break stops at
                    // it.
                    if (zähler == 0) {
                        foreach (WaWi.Belege.Interfaces.IArtikelPosition item in row.Beleg.ArtikelPositionen) {
                            if (item.PositionsTyp == PositionsTyp.Artikel && item.Artikel != null && item.BestellungsPositionID == row.BestellungArtikelPositionenID) {
                                Row[DCArtikelBezWawi] = item.Bezeichnung1;
                                Row[DCVersandinfo] = item.Lieferanschrift.VersandInfo;

                                // Transport type and service are written only when the delivery
                                // address has a Transportart; otherwise those cells keep their
                                // previous content.
                                if (item.Lieferanschrift.Transportart != null) {
                                    Row[DCTransportart] = item.Lieferanschrift.Transportart.Bezeichnung;
                                    Row[DCTransportdienst] = item.Lieferanschrift.Transportart.Transportdienst.Bezeichnung;

                                }

                                if (DCFix != null) {
                                    Row[DCFix] = item.IstFix;
                                }
                                break;
                            }
                        }
                    }
                    // Separators go only between entries, so the last assignment adds none; the
                    // other fields use ", " while order numbers use "," without a space.
                    if (zähler + 1 < BelegZuoColl.Count) {
                        Row[DCAuftragKundennr] = Row[DCAuftragKundennr]?.ToString() + ", ";
                        Row[DCAuftragKundenBez] = Row[DCAuftragKundenBez]?.ToString() + ", ";
                        Row[DCAuftragWaWiAuftrNr] = Row[DCAuftragWaWiAuftrNr]?.ToString() + ", ";
                        if (DCAuftragBestellnummer != null && !string.IsNullOrEmpty(bestellnummer2)) {
                            Row[DCAuftragBestellnummer] = Row[DCAuftragBestellnummer]?.ToString() + ",";
                            bestellnummerTrenner = true;
                        }
                    }
                    //Lieferfrist (nimmt den kleinsten Liefertermin)
                    if (row.AngebotLieferFrist != null && row.AngebotLieferFrist < LiefTermin) {
                        LiefTermin = row.AngebotLieferFrist.Date;
                    }
                }
                // Removes the one trailing comma left when the last appended number was followed
                // by a separator.
                if (bestellnummerTrenner) {
                    string bestellnummern = Row[DCAuftragBestellnummer].ToString();
                    Row[DCAuftragBestellnummer] = bestellnummern.Substring(0, bestellnummern.Length - 1);
                }
                FenvitoDate temp = LiefTermin;
                // When no assignment had an earlier offer delivery deadline, the LieferDatum cell
                // is left untouched.
                if (temp < DateTime.MaxValue.Date) {
                    Row[DCLieferDatum] = LiefTermin.Date.Date;
                }
                // ABC is always written, even when it is still empty.
                Row[DCAuftragKundenABC] = ABC;
            }
        }

        /// <summary>DataTable für ReportViewer mit der Liste an verschiedenen Werkbereichen
        /// Wenn ein FA keine Positionen hat die auf einem WB sind, wird der Werkbereiche des FA zugewiesen.
        /// </summary>
        private static DataTable WerkbereicheInDataTable(Fertigungsauftrag FEAuftrag) {
            // Only operation positions are collected, because only their technology position
            // carries the work area checked later.
            ArrayList oPositionsTypLoop = new ArrayList();
            oPositionsTypLoop.Add(FAPositionsTyp.Arbeitsgang);
            return WerkbereicheInDataTablePositionen(FEAuftrag, FEAuftrag.GetAllePositionen(oPositionsTypLoop));
        }

        /// <summary>
        /// DataTable mit dem Werkbereich des Fertigungsauftrags und den Werkbereichen der übergebenen Positionen.
        /// </summary>
        private static DataTable WerkbereicheInDataTablePositionen(Fertigungsauftrag FEAuftrag, ArrayList Positionen) {
            // The first row always holds the order's own work area, even when no position uses it.
            // The list records the IDs already added, so each work area appears only once.
            DataTable dt = new DataTable(WerkbereichTable);
            DataColumn columnID = new DataColumn(WerkbereichID, typeof(int));
            DataColumn columnBezeichnung = new DataColumn(WerkbereichBezeichnung, typeof(string));
            dt.Columns.Add(columnID);
            dt.Columns.Add(columnBezeichnung);

            List<int> list = new List<int>();
            DataRow RowNull = dt.NewRow();
            RowNull[columnID] = FEAuftrag.WerkbereichID;
            RowNull[columnBezeichnung] = FEAuftrag.Werkbereich == null ? Sprachtools.Translate("Kein Werkbereich") : FEAuftrag.Werkbereich.Bezeichnung;

            list.Add(FEAuftrag.WerkbereichID);

            dt.Rows.Add(RowNull);

            foreach (FertigungsauftragPosition actPosition in Positionen) {
                if (actPosition.TechPosition != null && actPosition.TechPosition.Arbeitsgang != null) {
                    PPS.Planung.Arbeitsgänge.Arbeitsgang ag = actPosition.TechPosition.Arbeitsgang;
                    // In-house operations add their own work area; all outsourced operations share
                    // one row with ID -1 labelled "Fremdleistung". A position that is neither adds
                    // nothing, and positions without a technology position or operation are
                    // skipped.
                    if (actPosition.IstEigenfertigung) {
                        if (!list.Contains(ag.WerkbereichID)) {
                            RowNull = dt.NewRow();
                            RowNull[columnID] = ag.WerkbereichID;
                            RowNull[columnBezeichnung] = ag.Werkbereich == null ? Sprachtools.Translate("Kein Werkbereich") : ag.Werkbereich.Bezeichnung;

                            list.Add(ag.WerkbereichID);

                            dt.Rows.Add(RowNull);
                        }
                    } else if (actPosition.IstFremdfertigung && !list.Contains(-1)) {
                        RowNull = dt.NewRow();
                        RowNull[columnID] = -1;
                        RowNull[columnBezeichnung] = Sprachtools.Translate("Fremdleistung");

                        list.Add(-1);

                        dt.Rows.Add(RowNull);
                    }
                }
            }
            return dt;
        }
        /// <summary>
        /// The sender must implement IPreviewForm, or the cast throws; the form is disposed as soon
        /// as it closes.
        /// </summary>
        private static void pf_FormClosed(object sender, FormClosedEventArgs e) { ((IPreviewForm)sender).Dispose(); }
        #endregion private

        #endregion Methoden
    }
    #endregion Druck
}
