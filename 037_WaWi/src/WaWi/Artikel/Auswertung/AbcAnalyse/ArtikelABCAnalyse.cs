/*
 * Runs an ABC classification of article variants over invoice and credit-note positions and stores
 * the result in the MySQL session temporary table ArtikelAbcZuordnung. The caller sets filters and
 * thresholds through the properties and then calls AnalyseDurchführen. It reads each class with
 * GetQuery('A'), GetQuery('B') or GetQuery('C'), can write the classes back with Übernehmen, and
 * must drop the table with DeleteTempTable before another run. Every query is SQL text built from
 * the same filter properties and runs on User.Current.Datenbankverbindung, so the temporary table
 * and the @summe variable exist only on that connection.
 */
using System;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Auswertung.AbcAnalyse
{
    /// <summary>
    /// Holds no stored row of its own: ID is 0, IsNew is false and Delete throws, so an instance
    /// only carries the parameters and totals of one analysis.
    /// </summary>
    public class ArtikelABCAnalyse : IDatensatz
    {
        private AuswertungsArt auswertungsArt;
        private ZephirDate datumBis;
        private ZephirDate datumVon;
        private WindowsControlLibrary.KategorienControls.Kategorie kategorie;
        private WaWiBereich wawiBereich;

        /// <summary>
        /// Chooses between the fixed-bound classification in AnalyseDurchführenEinfachUmsatz and
        /// the cumulative classification, where UntergrenzeA and UntergrenzeB are read as
        /// percentages (Prozent) or as amounts of the total (VomGesamtumsatz).
        /// </summary>
        private BerechnungsArt berechnungsArt;


        private bool modified;
        /// <summary>
        /// When set, the simple path keeps only changed rows when it creates the table, while the
        /// cumulative path keeps all rows and GetQuery and Übernehmen filter on the change instead.
        /// </summary>
        private bool nurGeänderte;
        /// <summary>
        /// When set, the number filter also matches positions whose bill of materials contains an
        /// article entry inside the number range.
        /// </summary>
        private bool stücklistenAuflösen;
        /// <summary>
        /// Both totals are set only by the cumulative path of AnalyseDurchführen; the simple path
        /// leaves their previous values, which start at 0.
        /// </summary>
        private decimal gesamtrohertrag;
        private decimal gesamtumsatz;

        /// <summary>
        /// The meaning depends on BerechnungsArt: an absolute lower bound of the sort value in the
        /// simple path, a percentage of the total for Prozent, and an amount of the total for
        /// VomGesamtumsatz.
        /// </summary>
        private decimal untergrenzeA;
        private decimal untergrenzeB;
        /// <summary>
        /// Article number bounds; null or empty leaves that side of the range open.
        /// </summary>
        private string nummerBis;
        private string nummerVon;

        public ArtikelABCAnalyse()
        {
        }

        public WindowsControlLibrary.KategorienControls.Kategorie Kategorie
        {
            get { return kategorie; }
            set { kategorie = value; }
        }

        public BerechnungsArt BerechnungsArt
        {
            get { return berechnungsArt; }
            set { berechnungsArt = value; }
        }

        public WaWiBereich WaWiBereich
        {
            get { return wawiBereich; }
            set { wawiBereich = value; }
        }


        public AuswertungsArt AuswertungsArt
        {
            get { return auswertungsArt; }
            set { auswertungsArt = value; }
        }

        public ZephirDate DatumBis
        {
            get { return datumBis; }
            set { datumBis = value; }
        }

        public ZephirDate DatumVon
        {
            get { return datumVon; }
            set { datumVon = value; }
        }

        public bool IsNew
        {
            get { return false; }
        }

        /// <summary>
        /// Changed only by SetModified, Save and Reject.
        /// </summary>
        public bool Modified => modified;

        public bool NurGeänderte
        {
            get { return nurGeänderte; }
            set { nurGeänderte = value; }
        }

        public bool StücklistenAuflösen
        {
            get { return stücklistenAuflösen; }
            set { stücklistenAuflösen = value; }
        }

        public decimal Gesamtrohertrag => gesamtrohertrag;

        public decimal Gesamtumsatz => gesamtumsatz;

        public decimal UntergrenzeA
        {
            get { return untergrenzeA; }
            set { untergrenzeA = value; }
        }

        public decimal UntergrenzeB
        {
            get { return untergrenzeB; }
            set { untergrenzeB = value; }
        }

        public int ID => 0;

        public string NummerBis
        {
            get { return nummerBis; }
            set { nummerBis = value; }
        }

        public string NummerVon
        {
            get { return nummerVon; }
            set { nummerVon = value; }
        }

        public void AnalyseDurchführen()
        {

            if (BerechnungsArt == BerechnungsArt.EinfacherUmsatzvergleich)
            {
                AnalyseDurchführenEinfachUmsatz();
                return;
            }
            // Both totals are invoices minus credit notes under the same filters as the
            // per-variant list, so the limits and the rows share one basis.
            gesamtumsatz = GesamtwertErrechnen();
            gesamtrohertrag = GesamtrohertragBerechnen();

            decimal culmulativA;
            decimal culmulativB;
            // mustum is the total of whichever value SortCriteria ranks by.
            decimal mustum = AuswertungsArt == AuswertungsArt.Rohertrag ? gesamtrohertrag : gesamtumsatz;

            if (berechnungsArt == BerechnungsArt.Prozent)
            {
                // Example: UntergrenzeA 80 and UntergrenzeB 15 pass, while 80 and 30 sum to 110
                // and throw; a sum below 100 is accepted and leaves the remainder to C.
                if ((UntergrenzeA + UntergrenzeB) > 100)
                    throw new InvalidOperationException(Sprachtools.Translate(
                                                            "Die Summe Grenze A und Grenze B soll auf 100% kommen."));
                // Example: total 1000 with A 80 and B 15 gives culmulativA 800 and culmulativB
                // 150, so the B limit in the query becomes 800 + 150 = 950.
                culmulativA = mustum * UntergrenzeA / 100;
                culmulativB = mustum * UntergrenzeB / 100;
            }
            else if (BerechnungsArt == BerechnungsArt.VomGesamtumsatz)
            {
                // Here the limits are amounts: with total 1000, A 800 and B 150 give the same
                // limits 800 and 950 as 80 and 15 percent.
                if ((UntergrenzeA + UntergrenzeB) > mustum)
                    throw new InvalidOperationException(Sprachtools.Translate(
                                                            "Die Summe Grenze A und Grenze B soll auf den Gesamtumsatz kommen."));
                culmulativA = UntergrenzeA;
                culmulativB = UntergrenzeB;
            }
            else
            {
                // Reached for any other BerechnungsArt value.
                throw new InvalidOperationException();
            }
            #region neue
            // The running sum is a session user variable, so it must be reset on the same
            // connection right before the statement that accumulates it; a leftover value would
            // shift every class.
            User.Current.Datenbankverbindung.nonquery("SET @summe=0");

            // Example, if @summe already includes the current row when the IF reads it: sorted
            // values 500, 300, 100, 60, 40 with limits 800 and 950 give sums 500, 800, 900, 960,
            // 1000 and classes A, A, B, C, C. The counter column keeps each row's running sum.
            string querystring = "CREATE TEMPORARY TABLE ArtikelAbcZuordnung " +
                                 "SELECT *, @summe:=@summe+" + SortCriteria() + " AS counter," +
                                 "IF (@summe<=" + DbTools.ValueToDBValue(culmulativA) + ", 'A'," +
                                 "IF (@summe<=" + DbTools.ValueToDBValue(culmulativB + culmulativA) + ", 'B', 'C')) AS newAbc " +
                                 "FROM(";

            // Hier beginnt der Inhalt der Umsatzliste
            querystring += "SELECT nummer, aBez, SUM(anzahlPos)AS anzahlPos, SUM(umsatz) AS umsatz," +
                           "SUM(rohgewinn) AS rohgewinn, oldAbc, ArtikelID FROM(";
            // GetQueryEinfach already groups by variant; the outer grouping by artikelID yields
            // one row per ArtikelID in the derived table that is then sorted.
            querystring += GetQueryEinfach();
            querystring += ")AS zusammenfassung GROUP BY artikelID ";
            // The descending order lets the running sum assign A to the largest values first.
            querystring += " ORDER BY " + SortCriteria() + " DESC)AS umsatzliste ";

            User.Current.Datenbankverbindung.nonquery(querystring);
            #endregion
        }

        /// <summary>
        /// Classifies each variant by its own value against fixed bounds: below UntergrenzeB is C,
        /// below UntergrenzeA is B, otherwise A. Example with A 10000 and B 2000: 15000 is A, 5000
        /// is B, exactly 2000 is B, and 500 is C. It validates the number range, the date range and
        /// the bound order first and throws ZephirIllegalOperationException on a violation.
        /// </summary>
        private void AnalyseDurchführenEinfachUmsatz()
        {
            // string.Compare is culture-aware and treats null as the smallest value, so an empty
            // NummerVon passes; "100" sorts below "20", so that range is accepted.
            if (!string.IsNullOrEmpty(NummerBis) && string.Compare(NummerVon, NummerBis) > 0)
            {
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Nummer Von darf nicht größer als Nummer Bis sein"));
            }
            if (DatumVon != null && DatumBis != null && DatumVon > DatumBis)
            {
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Datum Von darf nicht größer als Datum Bis sein"));
            }
            // B is the lower bound, so it may equal A but not exceed it; equal bounds leave class
            // B empty.
            if (UntergrenzeB > UntergrenzeA)
            {
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Untergrenze B darf nicht größer als Untergrenze A sein"));
            }
            string querystring = "CREATE TEMPORARY TABLE ArtikelAbcZuordnung " +
                                 "SELECT nummer, aBez, anzahlPos, SUM(umsatz) AS umsatz, SUM(rohgewinn) AS rohgewinn, oldAbc,ArtikelID," +
                                 "\tIF (" +
                                 SortCriteria() + "<" + DbTools.ValueToDBValue(UntergrenzeB) + ", 'C', IF (" +
                                 SortCriteria() + "<" + DbTools.ValueToDBValue(UntergrenzeA) + ", 'B', 'A')) AS newABC " +
                                 "FROM(";

            // Hier beginnt der Inhalt der Umsatzliste
            querystring += GetQueryEinfach();
            // The outer grouping by artikelID sums umsatz and rohgewinn again over the per-variant
            // rows.
            querystring += ")AS umsatzliste GROUP BY artikelID";
            // Because this path filters when it creates the table, GetQuery and Übernehmen see
            // only changed rows either way.
            if (nurGeänderte) querystring += " HAVING newABC!=oldAbc ";

            User.Current.Datenbankverbindung.nonquery(querystring);
        }

        public void Delete()
        {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Must run before a new analysis in the same session, because CREATE TEMPORARY TABLE fails
        /// if ArtikelAbcZuordnung already exists; IF EXISTS makes the call harmless when no
        /// analysis ran.
        /// </summary>
        public void DeleteTempTable()
        {
            User.Current.Datenbankverbindung.nonquery("DROP TEMPORARY TABLE IF EXISTS ArtikelAbcZuordnung");
        }

        /// <summary>
        /// Builds the per-variant list that both analysis paths use: one row per variant with the
        /// position count, signed revenue, signed gross profit and the current class aABC as
        /// oldAbc. Invoices and credit notes of the selected area are read together, and
        /// credit-note amounts are negated inside the sums, so 100 invoiced and 30 credited give
        /// umsatz 70.
        /// </summary>
        private string GetQueryEinfach()
        {
            BelegTyp einkauf;
            BelegTyp gutschrift;
            // Verkauf reads outgoing invoices and credit notes; every other area reads incoming
            // ones.
            if (wawiBereich == WaWiBereich.Verkauf)
            {
                einkauf = BelegTyp.Ausgangsrechnung;
                gutschrift = BelegTyp.Ausgangsgutschrift;
            }
            else
            {
                einkauf = BelegTyp.Eingangsrechnung;
                gutschrift = BelegTyp.Eingangsgutschrift;
            }

            // ZwischenTest appends the date bounds with the end time 23:59:59, so the whole
            // DatumBis day counts.
            string where = "(eb.belegtyp=" + (int)einkauf + " OR eb.belegtyp=" + (int)gutschrift + ") " +
                           ZwischenTest("eb.dateausgang", DatumVon, DatumBis, true) + " ";

            string summeFpGesamtpreis = " SUM(IF(eb.belegtyp=" + (int)gutschrift +
                                        ", -eap.fpGesamtpreis, eap.fpGesamtpreis)) ";
            string summeRohertrag = " SUM(IF(eb.belegtyp=" + (int)gutschrift +
                                    ", -eap.fpRohertrag,eap.fpRohertrag)) ";

            // Positions reach their variant through the linked order position, so only invoice
            // positions with a bestellungartikelpositionen row appear.
            string querystring = "SELECT  v.aArtikelNummer AS nummer, v.aBez, COUNT(v.VariantenID) AS anzahlPos, " +
                                 summeFpGesamtpreis + " AS umsatz, " +
                                 summeRohertrag + " AS rohgewinn, v.aABC AS oldAbc,v.VariantenID AS ArtikelID FROM einkaufbeleg eb " +
                                 "JOIN einkaufartikelpositionen eap ON eap.BelegID=eb.belegID " +
                                 "JOIN bestellungartikelpositionen bap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID";
            querystring += " JOIN Varianten v ON v.variantenID=bap.ArtikelID ";
            // The bill-of-materials join is a LEFT join so positions with no bill of materials
            // stay in the result.
            if (StücklistenAuflösen)
            {
                // The alias s is needed by the EXISTS test in the number filter, which is added
                // under the same StücklistenAuflösen condition.
                querystring += " LEFT JOIN Stuecklisten s ON bap.StuecklisteID = s.StuecklistenID";
            }
            //join im fall der anzeige von auf kategorien beschraenken aus gewählt
            if (Kategorie != null)
                querystring += " JOIN ArtikelKategorienzuordnung akz ON v.BasisArtikelID=akz.BasisArtikelID " +
                               "JOIN Kategorien kat ON akz.KategorienID=kat.KategorienID AND kat.KategorienID=" +
                               Kategorie.KategorienID;
            querystring += " WHERE " + where;
            // With both bounds this yields AND ((v.aArtikelnummer >= 'X' AND v.aArtikelnummer <=
            // 'Y') OR EXISTS(...)); with one bound only that comparison remains, and the EXISTS
            // part appears only when bills of materials are resolved.
            if (!string.IsNullOrEmpty(NummerVon) || !string.IsNullOrEmpty(NummerBis))
            {
                querystring += " AND ((" +
                               (!string.IsNullOrEmpty(NummerVon) ? "v.aArtikelnummer >='" + SqlText(NummerVon) + "'" : "") +
                               (!string.IsNullOrEmpty(NummerBis)
                                    ? " " + (!string.IsNullOrEmpty(NummerVon) ? " AND " : "") +
                                      "v.aArtikelnummer <='" + SqlText(NummerBis) + "'"
                                    : "");
                querystring += ")";
                if (StücklistenAuflösen)
                {
                    // A position also matches when its bill of materials has an article-type entry
                    // whose number lies in the same range.
                    querystring += " OR EXISTS (SELECT 1 FROM stklst_positionen spos WHERE spos.StuecklistenID = s.StuecklistenID AND spos.art = " + (int)Stklst_position.ArtTypen.Artikel + " ";
                    querystring += "AND (" +
                                   (!string.IsNullOrEmpty(NummerVon) ? "spos.aArtikelnummer >='" + SqlText(NummerVon) + "'" : "") +
                                   (!string.IsNullOrEmpty(NummerBis)
                                        ? " " + (!string.IsNullOrEmpty(NummerVon) ? " AND " : "") +
                                          "spos.aArtikelnummer <='" + SqlText(NummerBis) + "'"
                                        : "");
                    querystring += "))";
                }
                querystring += ")";
            }
            querystring += " GROUP BY v.VariantenID ";
            // Drops groups whose position count is zero.
            querystring += " HAVING anzahlPos!=0";
            return querystring;
        }

        /// <summary>
        /// Sums gross profit per variant for invoices in one subquery and for credit notes in
        /// another, adds each side up and subtracts the credit total; IFNULL turns an empty side
        /// into 0. Example: invoices 400 and credits 50 return 350. The filters match
        /// GetQueryEinfach, but the two document types are queried separately.
        /// </summary>
        private decimal GesamtrohertragBerechnen()
        {
            BelegTyp einkauf;
            BelegTyp gutschrift;
            if (wawiBereich == WaWiBereich.Verkauf)
            {
                einkauf = BelegTyp.Ausgangsrechnung;
                gutschrift = BelegTyp.Ausgangsgutschrift;
            }
            else
            {
                einkauf = BelegTyp.Eingangsrechnung;
                gutschrift = BelegTyp.Eingangsgutschrift;
            }

            // where and gutschriftwhere differ only in alias and document type, because each
            // subquery uses its own alias, b1 or b2.
            string where = "b1.belegtyp=" + (int)einkauf + " " + ZwischenTest("b1.dateausgang", DatumVon, DatumBis, true);
            string gutschriftwhere = "b2.belegtyp=" + (int)gutschrift + " " +
                                     ZwischenTest("b2.dateausgang", DatumVon, DatumBis, true);
            // kat holds the category join and is inserted into both subqueries so invoices and
            // credit notes are filtered alike; it stays empty without a category.
            string kat = "";
            if (Kategorie != null)
                kat += " JOIN ArtikelKategorienzuordnung akz ON v.BasisArtikelID=akz.BasisArtikelID " +
                       "JOIN Kategorien kat ON akz.KategorienID=kat.KategorienID AND kat.KategorienID=" +
                       Kategorie.KategorienID;
            string querystring = "SELECT IFNULL((SELECT SUM(gesamt) FROM (" +
                                 "SELECT SUM(eap.fpRohertrag) AS gesamt " +
                                 " FROM einkaufbeleg b1 JOIN einkaufartikelpositionen eap ON eap.BelegID=b1.belegID " +
                                 "JOIN bestellungartikelpositionen bap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID " +
                                 "JOIN Varianten v ON v.variantenID=bap.ArtikelID " + kat;
            if (StücklistenAuflösen)
            {
                querystring += " LEFT JOIN Stuecklisten s ON bap.StuecklisteID = s.StuecklistenID";
            }
            querystring += " WHERE " + where;
            if (!string.IsNullOrEmpty(NummerVon) || !string.IsNullOrEmpty(NummerBis))
            {
                querystring += " AND ((" +
                               (!string.IsNullOrEmpty(NummerVon) ? "v.aArtikelnummer >='" + SqlText(NummerVon) + "'" : "") +
                               (!string.IsNullOrEmpty(NummerBis)
                                    ? " " + (!string.IsNullOrEmpty(NummerVon) ? " AND " : "") +
                                      "v.aArtikelnummer <='" + SqlText(NummerBis) + "'"
                                    : "");
                querystring += ")";
                if (StücklistenAuflösen)
                {
                    querystring += " OR EXISTS (SELECT 1 FROM stklst_positionen spos WHERE spos.StuecklistenID = s.StuecklistenID AND spos.art = " + (int)Stklst_position.ArtTypen.Artikel + " ";
                    querystring += "AND (" +
                                   (!string.IsNullOrEmpty(NummerVon) ? "spos.aArtikelnummer >='" + SqlText(NummerVon) + "'" : "") +
                                   (!string.IsNullOrEmpty(NummerBis)
                                        ? " " + (!string.IsNullOrEmpty(NummerVon) ? " AND " : "") +
                                          "spos.aArtikelnummer <='" + SqlText(NummerBis) + "'"
                                        : "");
                    querystring += "))";
                }
                querystring += ")";
            }
            querystring += " GROUP BY v.VariantenID) AS liste),0) -" +
                           "\tIFNULL((SELECT SUM(gesamt) FROM (" +
                           " SELECT SUM(eap.fpRohertrag) AS gesamt " +
                           "FROM einkaufbeleg b2 JOIN einkaufartikelpositionen eap ON eap.BelegID=b2.belegID " +
                           "JOIN bestellungartikelpositionen bap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID " +
                           "JOIN Varianten v ON v.variantenID=bap.ArtikelID " + kat;
            if (StücklistenAuflösen)
            {
                querystring += " LEFT JOIN Stuecklisten s ON bap.StuecklisteID = s.StuecklistenID";
            }
            querystring += " WHERE " + gutschriftwhere;
            if (!string.IsNullOrEmpty(NummerVon) || !string.IsNullOrEmpty(NummerBis))
            {
                querystring += " AND ((" +
                               (!string.IsNullOrEmpty(NummerVon) ? "v.aArtikelnummer >='" + SqlText(NummerVon) + "'" : "") +
                               (!string.IsNullOrEmpty(NummerBis)
                                    ? " " + (!string.IsNullOrEmpty(NummerVon) ? " AND " : "") +
                                      "v.aArtikelnummer <='" + SqlText(NummerBis) + "'"
                                    : "");
                querystring += ")";
                if (StücklistenAuflösen)
                {
                    querystring += " OR EXISTS (SELECT 1 FROM stklst_positionen spos WHERE spos.StuecklistenID = s.StuecklistenID AND spos.art = " + (int)Stklst_position.ArtTypen.Artikel + " ";
                    querystring += "AND (" +
                                   (!string.IsNullOrEmpty(NummerVon) ? "spos.aArtikelnummer >='" + SqlText(NummerVon) + "'" : "") +
                                   (!string.IsNullOrEmpty(NummerBis)
                                        ? " " + (!string.IsNullOrEmpty(NummerVon) ? " AND " : "") +
                                          "spos.aArtikelnummer <='" + SqlText(NummerBis) + "'"
                                        : "");
                    querystring += "))";
                }
                querystring += ")";
            }
            querystring += " GROUP BY v.VariantenID) AS liste),0)";

            // A null result from gettext yields 0; any other text is converted with decimal.Parse.
            string tmp = User.Current.Datenbankverbindung.gettext(querystring);
            return tmp != null ? decimal.Parse(tmp) : 0;
        }

        /// <summary>
        /// Same structure as GesamtrohertragBerechnen but sums fpGesamtpreis, giving the revenue
        /// total; for example, invoices 1200 and credits 200 return 1000.
        /// </summary>
        private decimal GesamtwertErrechnen()
        {
            BelegTyp einkauf;
            BelegTyp gutschrift;
            if (wawiBereich == WaWiBereich.Verkauf)
            {
                einkauf = BelegTyp.Ausgangsrechnung;
                gutschrift = BelegTyp.Ausgangsgutschrift;
            }
            else
            {
                einkauf = BelegTyp.Eingangsrechnung;
                gutschrift = BelegTyp.Eingangsgutschrift;
            }

            string where = "b1.belegtyp=" + (int)einkauf + " " +
                           ZwischenTest("b1.dateausgang", DatumVon, DatumBis, true);
            string gutschriftwhere = "b2.belegtyp=" + (int)gutschrift + " " +
                                     ZwischenTest("b2.dateausgang", DatumVon, DatumBis, true);
            string kat = "";
            if (Kategorie != null)
                kat += " JOIN ArtikelKategorienzuordnung akz ON v.BasisArtikelID=akz.BasisArtikelID " +
                       "JOIN Kategorien kat ON akz.KategorienID=kat.KategorienID AND kat.KategorienID=" +
                       Kategorie.KategorienID;
            string querystring = "SELECT IFNULL((SELECT SUM(gesamt) FROM (" +
                                 "SELECT SUM(eap.fpGesamtpreis) AS gesamt " +
                                 " FROM einkaufbeleg b1 JOIN einkaufartikelpositionen eap ON eap.BelegID=b1.belegID " +
                                 "JOIN bestellungartikelpositionen bap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID " +
                                 "JOIN Varianten v ON v.variantenID=bap.ArtikelID " + kat;
            if (StücklistenAuflösen)
            {
                querystring += " LEFT JOIN Stuecklisten s ON bap.StuecklisteID = s.StuecklistenID";
            }
            querystring += " WHERE " + where;
            if (!string.IsNullOrEmpty(NummerVon) || !string.IsNullOrEmpty(NummerBis))
            {
                querystring += " AND ((" +
                               (!string.IsNullOrEmpty(NummerVon) ? "v.aArtikelnummer >='" + SqlText(NummerVon) + "'" : "") +
                               (!string.IsNullOrEmpty(NummerBis)
                                    ? " " + (!string.IsNullOrEmpty(NummerVon) ? " AND " : "") +
                                      "v.aArtikelnummer <='" + SqlText(NummerBis) + "'"
                                    : "");
                querystring += ")";
                if (StücklistenAuflösen)
                {
                    querystring += " OR EXISTS (SELECT 1 FROM stklst_positionen spos WHERE spos.StuecklistenID = s.StuecklistenID AND spos.art = " + (int)Stklst_position.ArtTypen.Artikel + " ";
                    querystring += "AND (" +
                                   (!string.IsNullOrEmpty(NummerVon) ? "spos.aArtikelnummer >='" + SqlText(NummerVon) + "'" : "") +
                                   (!string.IsNullOrEmpty(NummerBis)
                                        ? " " + (!string.IsNullOrEmpty(NummerVon) ? " AND " : "") +
                                          "spos.aArtikelnummer <='" + SqlText(NummerBis) + "'"
                                        : "");
                    querystring += "))";
                }
                querystring += ")";
            }
            querystring += " GROUP BY v.VariantenID) AS liste),0) -" +
                           "\tIFNULL((SELECT SUM(gesamt) FROM (" +
                           " SELECT SUM(eap.fpGesamtpreis) AS gesamt " +
                           "FROM einkaufbeleg b2 JOIN einkaufartikelpositionen eap ON eap.BelegID=b2.belegID " +
                           "JOIN bestellungartikelpositionen bap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID " +
                           "JOIN Varianten v ON v.variantenID=bap.ArtikelID " + kat;
            if (StücklistenAuflösen)
            {
                querystring += " LEFT JOIN Stuecklisten s ON bap.StuecklisteID = s.StuecklistenID";
            }
            querystring += " WHERE " + gutschriftwhere;
            if (!string.IsNullOrEmpty(NummerVon) || !string.IsNullOrEmpty(NummerBis))
            {
                querystring += " AND ((" +
                               (!string.IsNullOrEmpty(NummerVon) ? "v.aArtikelnummer >='" + SqlText(NummerVon) + "'" : "") +
                               (!string.IsNullOrEmpty(NummerBis)
                                    ? " " + (!string.IsNullOrEmpty(NummerVon) ? " AND " : "") +
                                      "v.aArtikelnummer <='" + SqlText(NummerBis) + "'"
                                    : "");
                querystring += ")";
                if (StücklistenAuflösen)
                {
                    querystring += " OR EXISTS (SELECT 1 FROM stklst_positionen spos WHERE spos.StuecklistenID = s.StuecklistenID AND spos.art = " + (int)Stklst_position.ArtTypen.Artikel + " ";
                    querystring += "AND (" +
                                   (!string.IsNullOrEmpty(NummerVon) ? "spos.aArtikelnummer >='" + SqlText(NummerVon) + "'" : "") +
                                   (!string.IsNullOrEmpty(NummerBis)
                                        ? " " + (!string.IsNullOrEmpty(NummerVon) ? " AND " : "") +
                                          "spos.aArtikelnummer <='" + SqlText(NummerBis) + "'"
                                        : "");
                    querystring += "))";
                }
                querystring += ")";
            }
            querystring += " GROUP BY v.VariantenID) AS liste),0)";

            string summe = User.Current.Datenbankverbindung.gettext(querystring);

            return summe != null ? decimal.Parse(summe) : 0;
        }

        /// <summary>
        /// Returns the SELECT for one class of the temporary table, so it works only after
        /// AnalyseDurchführen on the same connection. The number range applies to the variant's own
        /// number only, without the bill-of-materials alternative, and nurGeänderte limits the rows
        /// to changed classes. For example, GetQuery('B') filters on newabc='B'.
        /// </summary>
        public string GetQuery(char ABC)
        {
            string querystring = "SELECT * FROM ArtikelAbcZuordnung kaz JOIN Varianten v " +
                                 "ON v.VariantenID=kaz.ArtikelID ";
            //join im fall der anzeige von auf kategorien beschraenken aus gewählt
            if (Kategorie != null)
                querystring += " JOIN ArtikelKategorienzuordnung akz ON v.BasisArtikelID=akz.BasisArtikelID " +
                               "JOIN Kategorien kat ON akz.KategorienID=kat.KategorienID AND kat.KategorienID=" +
                               Kategorie.KategorienID;
            querystring += " WHERE newabc='" + ABC + "'" + ZwischenTest("v.aArtikelnummer", NummerVon, NummerBis, false);
            if (nurGeänderte)
            {
                querystring += " AND oldABC!=newAbc";
            }
            return querystring;
        }

        /// <summary>
        /// True for null, an empty string or a boxed int 0; a boxed decimal or long zero does not
        /// equal int 0 under Equals.
        /// </summary>
        private bool IsNullOrEmpty(object Obj)
        {
            return Obj == null || Obj.Equals("") || Obj.Equals(0);
        }

        public void Reject()
        {
            modified = false;
        }

        /// <summary>
        /// Save and Reject only clear the modified flag; no data is written or reloaded.
        /// </summary>
        public void Save()
        {
            modified = false;
        }

        public void SetModified()
        {
            modified = true;
        }

        public string SortCriteria()
        {
            return AuswertungsArt == AuswertungsArt.Rohertrag ? "rohgewinn " : "umsatz ";
        }

        public string SortCriteriaColumn()
        {
            // Returns fp-prefixed column names rather than the aliases used in the temporary
            // table.
            return AuswertungsArt == AuswertungsArt.Rohertrag ? "fpRohgewinn " : "fpGesamtwert ";
        }

        /// <summary>
        /// Writes each newABC into Varianten.aABC through a multi-table UPDATE joined on ArtikelID,
        /// so it needs the temporary table of the current session; with nurGeänderte only rows
        /// whose class changed are updated.
        /// </summary>
        public void Übernehmen()
        {
            string querystring = "UPDATE Varianten v, ArtikelAbcZuordnung aaz " +
                                 " SET v.aABC = aaz.newABC " +
                                 " WHERE aaz.ArtikelID=v.VariantenID ";
            if (nurGeänderte)
            {
                querystring += " AND aaz.oldABC!=aaz.newAbc";
            }
            User.Current.Datenbankverbindung.nonquery(querystring);
        }

        /// <summary>
        /// Builds zero, one or two AND conditions for a range; with Datum set, the upper bound gets
        /// 23:59:59 so that a date without a time includes the whole day. Example for text: Von
        /// 'A100' with an empty Bis gives AND v.aArtikelnummer&gt;='A100'.
        /// </summary>
        private string ZwischenTest(string Feldname, object Von, object Bis, bool Datum)
        {
            string ret = "";
            // Dates are left out when null, texts when null or empty.
            if ((Datum && Von != null) || (!Datum && !string.IsNullOrEmpty(Von?.ToString())))
                ret += " AND " + Feldname + ">='" + SqlText(Von) + "'";
            if ((Datum && Bis != null) || (!Datum && !string.IsNullOrEmpty(Bis?.ToString())))
                ret += " AND " + Feldname + "<='" + SqlText(Bis) + (Datum ? " 23:59:59" : "") + "'";
            return ret;
        }

        /// <summary>
        /// Escapes a value for a single-quoted MySQL literal by doubling backslashes and quotes, so
        /// ab'c becomes ab''c; it throws on null, so callers test for null first.
        /// </summary>
        private static string SqlText(object wert)
        {
            return wert.ToString().Replace("\\", "\\\\").Replace("'", "''");
        }
    }
}
