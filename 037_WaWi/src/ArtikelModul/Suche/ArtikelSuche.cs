/*
 * Builds SQL query text for the article search from the filter settings held in an ArtikelSuche
 * instance and reads matching base article IDs. VorauswahlTreffen must run before a query method
 * for its ranges to count: it stores the article number, matchcode and date ranges and turns the
 * article number ranges into a list of variant IDs. GetQueryString and
 * GetQueryStringFremdleistungsartikel then build a from/where text containing {0}/{1}
 * placeholders, fill them with String.Format for the category filter, append the search-field and
 * type filters, and put the select list in front. The stored ranges and _customColumns carry over
 * between calls until they are set again, and every build resets ErgebnisAbgeschnitten.
 * LoadBasisArtikelIDs runs the ID-only form of GetQueryString on the current user's database
 * connection.
 */
#region Using statements

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using WindowsControlLibrary;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Globalization;

#endregion

using ArtikelModul.Suche;

namespace WaWi.Artikel.Artikelstamm.Artikelsuche
{
    /// <summary>Höchste Ebene des Artikelsuchsystems, verwaltet die einzelnen Abfragen und entscheidet, welche verwendet werden müssen</summary>
    public class ArtikelSuche
    {

        #region Constructors

        /// <summary>Erstellt eine ASQ mit suchtext="*", um alle Artikel zu suchen</summary>
        public ArtikelSuche(params TableColumn[] resultColumns)
        {
            // A params array is only null when a caller passes null explicitly. An empty array is
            // accepted and yields a select list with no generated columns.
            if (resultColumns == null)
                throw new ArgumentNullException(Sprachtools.Translate("resultColumns"));

            // The array is stored by reference, so later changes to its elements by the caller
            // appear in every query built afterwards.
            this.resultColumns = resultColumns;
        }

        #endregion

        #region Properties

        /// <summary>
        /// "*" means no text restriction. Both query builders also turn an empty Suchtext into "*"
        /// before they use it.
        /// </summary>
        string suchtext = "*";
        /// <summary>Die Nutzereingabe als Suchtext</summary>
        public string Suchtext
        {
            get { return suchtext; }
            // Only null is rejected. An empty string is accepted here and replaced by "*" when the
            // next query is built.
            set { if (value == null) throw new ArgumentNullException(Sprachtools.Translate("suchText")); suchtext = value; }
        }

        /// <summary>
        /// The default of 0 limits results to non-archived articles. Any value other than 0 or 1,
        /// not only 2, adds no archive condition.
        /// </summary>
        int archivierteAnzeigen;
        /// <summary>0: nur nicht archivierte Artikel, 1: nur archivierte, 2: Archivstatus egal (CheckState der Archiv-Checkbox)</summary>
        public int ArchivierteAnzeigen
        {
            get { return archivierteAnzeigen; }
            set { archivierteAnzeigen = value; }
        }

        /// <summary>
        /// When true, only rows with a non-zero bLoeschmarke are returned. When false, the deletion
        /// mark is not checked at all.
        /// </summary>
        bool nurArtikelMitLöschmarkierung;
        /// <summary>Es werden nur Artikel, welche die Löschmarkierung gesetzt haben angezeigt</summary>
        public bool NurArtikelMitLöschmarkierung
        {
            get { return nurArtikelMitLöschmarkierung; }
            set { nurArtikelMitLöschmarkierung = value; }
        }

        /// <summary>
        /// The default false adds an exclusion of the one-time article type to every query. Only
        /// true leaves that type in.
        /// </summary>
        bool einmalartikelAnzeigen;
        /// <summary>Einmalartikel werden in der Suche angezeigt</summary>
        public bool EinmalartikelAnzeigen
        {
            get { return einmalartikelAnzeigen; }
            set { einmalartikelAnzeigen = value; }
        }

        /// <summary>
        /// It is only applied when PPsSuchfilter is neither nurMaterial nor nurTechnologie. Null
        /// adds no type condition.
        /// </summary>
        ArtikelTyp artikelTyp;
        /// <summary>Ist ein Artikeltyp gesetzt, so werden nur Artikel des entsprechenden Artikeltyps gesucht</summary>
        public ArtikelTyp ArtikelTyp
        {
            get { return artikelTyp; }
            set { artikelTyp = value; }
        }

        /// <summary>
        /// This exclusion is added independently of PPsSuchfilter and ArtikelTyp, so it can
        /// contradict a type requested there and empty the result.
        /// </summary>
        bool produktionsartikelAusblenden;
        /// <summary>Produktions-Artikel werden ausgeschlossen</summary>
        public bool ProduktionsartikelAusblenden
        {
            get { return produktionsartikelAusblenden; }
            set { produktionsartikelAusblenden = value; }
        }

        /// <summary>
        /// Each builder maps every known value to its search columns and throws
        /// ZephirIllegalOperationException for any value it does not handle.
        /// </summary>
        ArtikelSuchfelder artikelSuchfelder;
        /// <summary>Richtet sich nach den Enumerations den ArtikelSuchfelder</summary>
        public ArtikelSuchfelder ArtikelSuchfelder
        {
            get { return artikelSuchfelder; }
            set { artikelSuchfelder = value; }
        }

        /// <summary>
        /// Alle adds no PPS condition and lets an explicit ArtikelTyp take effect.
        /// </summary>
        SuchePPSinWaWi ppsSuchfilter = SuchePPSinWaWi.Alle;
        /// <summary>Richtet sich nach Suchen-PPS-Filter-enums, default: alles anzeigne</summary>
        public SuchePPSinWaWi PPsSuchfilter
        {
            get { return ppsSuchfilter; }
            set { ppsSuchfilter = value; }
        }

        /// <summary>
        /// A second spelling of the same property that reads and writes the same field through
        /// PPsSuchfilter.
        /// </summary>
        public SuchePPSinWaWi PpsSuchfilter
        {
            get { return PPsSuchfilter; }
            set { PPsSuchfilter = value; }
        }

        /// <summary>true: die Suche über alle Felder schließt die Kundenartikelnummern ein</summary>
        public bool KundenArtikelSuchOption { get; set; } = true;

        /// <summary>true: die Artikelnummern sind alphanumerisch (die Suchliste sortiert sie dann als Text)</summary>
        public static bool alpahnumerischeArtikelnummer;

        /// <summary>
        /// The category filter uses lft/rgt intervals: an article matches if it is assigned to a
        /// category whose interval lies inside the chosen category's Left..Right. A category equal
        /// to its Root is treated exactly like null and adds no category condition.
        /// </summary>
        Kategorie kategorie;
        /// <summary>null = alle Kategorien zulässig, root kategorie = nur Artikel ohne Kategorie, alle anderen Kategorien = nur Artikel dieser Kategorie</summary>
        public Kategorie Kategorie
        {
            get { return kategorie; }
            set { kategorie = value; }
        }

        /// <summary>
        /// The columns written as "QualifiedName as Alias" into the select list of the full, non-ID
        /// queries.
        /// </summary>
        TableColumn[] resultColumns;

        /// <summary>
        /// Adds "a.fpBestand&gt;0", so articles with zero or negative stock are dropped.
        /// </summary>
        bool nurLieferbare;
        /// <summary>Zeigt nurLieferbare Artikel (die, die einen Bestand größer 0 haben) an</summary>
        public bool NurLieferbareAnzeigen
        {
            get { return nurLieferbare; }
            set { nurLieferbare = value; }
        }

        /// <summary>
        /// Only the query builders change this flag. It stays false when there is no preselection
        /// or the preselection has at most MAX_SELECTED_ROWS IDs.
        /// </summary>
        bool ergebnisAbgeschnitten;
        /// <summary>Gibt an, ob die Vorauswahl bei der letzten Abfrage auf die maximale Anzahl gekürzt wurde</summary>
        public bool ErgebnisAbgeschnitten
        {
            get { return ergebnisAbgeschnitten; }
        }

        #endregion

        #region Funktionalität

        /// <summary>
        /// Caps the IN list built from the preselection. With 4500 IDs, indices 0 to 3999 are
        /// written, that is 4000 IDs, and ErgebnisAbgeschnitten becomes true.
        /// </summary>
        const int MAX_SELECTED_ROWS = 4000;

        /// <summary>
        /// Range bounds stored by VorauswahlTreffen. Null means the bound is open. The matchcode
        /// bounds are applied as SQL conditions, while the article number bounds only act through
        /// _variantenIDVorauswahl.
        /// </summary>
        String _artNrVon, _artNrBis;
        String _artNr2Von, _artNr2Bis;
        String _matchcodeVon, _matchcodeBis;
        /// <summary>
        /// A date bound counts only if it is not null and its Date is later than DateTime.MinValue.
        /// </summary>
        ZephirDate _dateAngelegtVon, _dateAngelegtBis;
        ZephirDate _dateGeändertVon, _dateGeändertBis;
        /// <summary>
        /// Null means no preselection, so no variant ID condition is added. An empty list means the
        /// ranges matched nothing.
        /// </summary>
        List<Int32> _variantenIDVorauswahl;

        /// <summary>Führt eine Suchartikelvorauswahl aus, welche die Suche beschleunigt</summary>
        public void VorauswahlTreffen(String artNrVon, String artNrBis, String artNr2Von, String artNr2Bis, String matchcodeVon, String matchcodeBis, ZephirDate dateAngelegtVon, ZephirDate dateAngelegtBis, ZephirDate dateGeändertVon, ZephirDate dateBearbeitetBis)
        {
            // Empty strings become null so the later checks see "no bound" through a single null
            // test.
            _artNrVon = String.IsNullOrEmpty(artNrVon) ? null : artNrVon;

            _artNrBis = String.IsNullOrEmpty(artNrBis) ? null : artNrBis;

            _artNr2Von = String.IsNullOrEmpty(artNr2Von) ? null : artNr2Von;

            _artNr2Bis = String.IsNullOrEmpty(artNr2Bis) ? null : artNr2Bis;

            _matchcodeVon = String.IsNullOrEmpty(matchcodeVon) ? null : matchcodeVon;

            _matchcodeBis = String.IsNullOrEmpty(matchcodeBis) ? null : matchcodeBis;

            // Dates are stored unchanged. Whether they are open is decided when the query is
            // built.
            _dateAngelegtVon = dateAngelegtVon;

            _dateAngelegtBis = dateAngelegtBis;

            _dateGeändertVon = dateGeändertVon;

            _dateGeändertBis = dateBearbeitetBis;

            // Reset first so that a call without article number bounds removes the preselection
            // left by an earlier call.
            _variantenIDVorauswahl = null;

            // Four cases: both number ranges give one combined lookup over two columns, one range
            // gives a lookup on its column alone, and no range leaves the preselection null.
            if (_artNrVon != null || _artNrBis != null)
            {
                if (_artNr2Von != null || _artNr2Bis != null)
                {
                    // The lower bounds and the upper bounds are passed as parallel arrays in the
                    // same column order. One side of a range may be null when only the other bound
                    // was given.
                    _variantenIDVorauswahl = AlphaNum.SelectFromTill("varianten", new string[] { "aartikelnummer", "aartikelnummer2" }, "variantenid", "", new string[] { _artNrVon, _artNr2Von }, new string[] { _artNrBis, _artNr2Bis });
                }
                else
                {
                    _variantenIDVorauswahl = AlphaNum.SelectFromTill("varianten", new string[] { "aartikelnummer" }, "variantenid", "", new string[] { _artNrVon }, new string[] { _artNrBis });
                }
            }
            else
            {
                if (_artNr2Von != null || _artNr2Bis != null)
                {
                    _variantenIDVorauswahl = AlphaNum.SelectFromTill("varianten", new string[] { "aartikelnummer2" }, "variantenid", "", new string[] { _artNr2Von }, new string[] { _artNr2Bis });
                }
            }
        }

        /// <summary>
        /// Holds extra select text. Because it is placed right before " from" in every query, it
        /// continues the generated select list. It keeps its value until a string overload sets it
        /// again, so the bool overloads and LoadBasisArtikelIDs reuse it.
        /// </summary>
        string _customColumns = "";
        /// <summary>Liefert den SQL-String für die Suche nach Fremdleistungsartikeln</summary>
        public String GetQueryStringFremdleistungsartikel(string customColumns)
        {
            // Stores the extra columns and then builds the full query, not the ID-only one.
            _customColumns = customColumns;
            return GetQueryStringFremdleistungsartikel(false);
        }

        /// <summary>Liefert den SQL-String für die Suche nach Fremdleistungsartikeln. Bei true wird nur die basisArtikelID zurück geliefert</summary>
        public String GetQueryStringFremdleistungsartikel(bool nurIDs)
        {
            // This writes "*" back into the property, so the empty input does not survive the
            // call.
            if (Suchtext == "")
                Suchtext = "*";

            // Two selects are joined by UNION: the first reaches variants through
            // fremdleistungtechposzuo by article number, the second through Fremdleistung and
            // order positions by variant ID. {0} later takes extra tables and {1} extra join
            // conditions.
            String ordersFromPart = _customColumns + " from (fremdleistungtechposzuo fltp, BasisArtikel a, Varianten defv{0})";
            String stockFromPart = _customColumns + " from (Fremdleistung fl, bestellungartikelpositionen bap, BasisArtikel a, Varianten defv{0})";

            ordersFromPart += " left join Kunden l on a.DefaultLieferantID=l.KundenID left join Kunden h on a.DefaultHerstellerID=h.KundenID";
            // The customer article table is joined only when there is real search text. With "*",
            // no kka join is added to this query.
            if(Suchtext != "*")
                ordersFromPart += " left join Kundenartikelstamm kka on kka.VariantenID=defv.VariantenID";
            
            // The where clause ends in "and". Each range condition also ends in "AND", so the
            // chain expects the search-field expression appended after the category step to follow
            // it.
            ordersFromPart += " where fltp.aArtikelnummer = defv.aArtikelnummer AND  a.BasisArtikelID=defv.BasisArtikelID  {1} and";

            stockFromPart += " left join Kunden l on a.DefaultLieferantID=l.KundenID left join Kunden h on a.DefaultHerstellerID=h.KundenID";
            if (Suchtext != "*")
                stockFromPart += " left join Kundenartikelstamm kka on kka.VariantenID=defv.VariantenID";
            
            stockFromPart += " where fl.BAPID = bap.BestellungArtikelPositionenID AND bap.ArtikelID = defv.VariantenID AND a.BasisArtikelID=defv.BasisArtikelID  {1} and";

            // Reset on each build, so the flag always describes the query just built.
            ergebnisAbgeschnitten = false;

            if (_variantenIDVorauswahl != null)
            {
                // An empty preselection is written as a condition on variant ID -1. This keeps the
                // query restricted rather than dropping the range condition as if no range had
                // been given.
                if (_variantenIDVorauswahl.Count == 0)
                {
                    ordersFromPart += " defv.variantenid=-1 AND";
                    stockFromPart += " defv.variantenid=-1 AND";
                }
                else
                {
                    // The first ID is written before the loop so that each later ID can be
                    // prefixed with a comma.
                    ordersFromPart += " defv.variantenid IN(" + _variantenIDVorauswahl[0];
                    stockFromPart += " defv.variantenid IN(" + _variantenIDVorauswahl[0];
                    ergebnisAbgeschnitten = _variantenIDVorauswahl.Count > MAX_SELECTED_ROWS;
                    for (Int32 i = 1; i < _variantenIDVorauswahl.Count && i < MAX_SELECTED_ROWS; i++)
                    {
                        ordersFromPart += "," + _variantenIDVorauswahl[i];
                        stockFromPart += "," + _variantenIDVorauswahl[i];
                    }
                    ordersFromPart += ") AND";
                    stockFromPart += ") AND";
                }
            }

            // The escaped matchcode also has its braces doubled, because the whole text passes
            // through String.Format later. Without that, a brace in the input would break the
            // format step.
            if (!String.IsNullOrEmpty(_matchcodeVon))
            {
                ordersFromPart += " a.amatchcode>='" + FormatMaskieren(DbTools.Escape(_matchcodeVon)) + "' AND";
                stockFromPart += " a.amatchcode>='" + FormatMaskieren(DbTools.Escape(_matchcodeVon)) + "' AND";
            }

            if (!String.IsNullOrEmpty(_matchcodeBis))
            {
                ordersFromPart += " a.amatchcode<='" + FormatMaskieren(DbTools.Escape(_matchcodeBis)) + "' AND";
                stockFromPart += " a.amatchcode<='" + FormatMaskieren(DbTools.Escape(_matchcodeBis)) + "' AND";
            }

            // The date bounds are inclusive and use the database date literal from
            // DbTools.DateTimeToDBValueApostr.
            if (_dateAngelegtVon != null && _dateAngelegtVon.Date > DateTime.MinValue)
            {
                ordersFromPart += " a.dateAngelegt>=" + DbTools.DateTimeToDBValueApostr(_dateAngelegtVon.Date) + " AND";
                stockFromPart += " a.dateAngelegt>=" + DbTools.DateTimeToDBValueApostr(_dateAngelegtVon.Date) + " AND";
            }

            if (_dateAngelegtBis != null && _dateAngelegtBis.Date > DateTime.MinValue)
            {
                ordersFromPart += " a.dateAngelegt<=" + DbTools.DateTimeToDBValueApostr(_dateAngelegtBis.Date) + " AND";
                stockFromPart += " a.dateAngelegt<=" + DbTools.DateTimeToDBValueApostr(_dateAngelegtBis.Date) + " AND";
            }

            if (_dateGeändertVon != null && _dateGeändertVon.Date > DateTime.MinValue)
            {
                ordersFromPart += " a.dateGeaendert>=" + DbTools.DateTimeToDBValueApostr(_dateGeändertVon.Date) + " AND";
                stockFromPart += " a.dateGeaendert>=" + DbTools.DateTimeToDBValueApostr(_dateGeändertVon.Date) + " AND";
            }

            if (_dateGeändertBis != null && _dateGeändertBis.Date > DateTime.MinValue)
            {
                ordersFromPart += " a.dateGeaendert<=" + DbTools.DateTimeToDBValueApostr(_dateGeändertBis.Date) + " AND";
                stockFromPart += " a.dateGeaendert<=" + DbTools.DateTimeToDBValueApostr(_dateGeändertBis.Date) + " AND";
            }

            // Two format passes are needed. The first inserts the category tables and a condition
            // that has its own {0}/{1}, and the second puts Left and Right into them. User text
            // like "a{b" is masked to "a{{{{b", then becomes "a{{b" after the first pass and "a{b"
            // after the second.
            if (this.Kategorie != null && this.Kategorie.KategorienID != this.Kategorie.Root)
            {
                ordersFromPart = String.Format(ordersFromPart, ", ArtikelKategorienzuordnung agz, Kategorien k", "and a.BasisArtikelID=agz.BasisArtikelID and agz.KategorienID=k.KategorienID and k.lft>={0} and k.rgt<={1}");
                ordersFromPart = String.Format(ordersFromPart, this.Kategorie.Left, this.Kategorie.Right);

                stockFromPart = String.Format(stockFromPart, ", ArtikelKategorienzuordnung agz, Kategorien k", "and a.BasisArtikelID=agz.BasisArtikelID and agz.KategorienID=k.KategorienID and k.lft>={0} and k.rgt<={1}");
                stockFromPart = String.Format(stockFromPart, this.Kategorie.Left, this.Kategorie.Right);
            }
            else
            {
                // Without a category filter, one pass removes the placeholders. This matches the
                // single brace doubling FormatMaskieren does in that case.
                ordersFromPart = String.Format(ordersFromPart, "", "");
                stockFromPart = String.Format(stockFromPart, "", "");
            }

            // The search expression is appended after formatting, so braces in it need no masking.
            // Unlike GetQueryString, this method searches the defv columns and always includes the
            // customer article number, whatever KundenArtikelSuchOption says.
            if (this.ArtikelSuchfelder == ArtikelSuchfelder.AlleFelder)
            {
                ordersFromPart += SucheToolkit.GetSuchString(new String[] { "IFNULL(l.aFirm1,'')", "IFNULL(h.aFirm1,'')", "IFNULL(kka.aNummer,'')", "defv.aHERSTELLERNUMMER", "defv.aARTIKELNUMMER", "defv.aARTIKELNUMMER2", "defv.aBEZ", "defv.aBeschr", "defv.aAddon", "a.aMatchcode", "a.aZeichnungsnummer", "a.aBauform", "defv.aBarcode" }, Suchtext);
                stockFromPart += SucheToolkit.GetSuchString(new String[] { "IFNULL(l.aFirm1,'')", "IFNULL(h.aFirm1,'')", "IFNULL(kka.aNummer,'')", "defv.aHERSTELLERNUMMER", "defv.aARTIKELNUMMER", "defv.aARTIKELNUMMER2", "defv.aBEZ", "defv.aBeschr", "defv.aAddon", "a.aMatchcode", "a.aZeichnungsnummer", "a.aBauform", "defv.aBarcode" }, Suchtext);
            }
            else if (this.ArtikelSuchfelder == ArtikelSuchfelder.HerstellerNummer)
            {
                ordersFromPart += SucheToolkit.GetSuchString(new String[] { "defv.aHERSTELLERNUMMER" }, Suchtext);
                stockFromPart += SucheToolkit.GetSuchString(new String[] { "defv.aHERSTELLERNUMMER" }, Suchtext);
            }
            else if (this.ArtikelSuchfelder == ArtikelSuchfelder.Hersteller)
            {
                ordersFromPart += SucheToolkit.GetSuchString(new String[] { "IFNULL(h.aFirm1,'')" }, Suchtext);
                stockFromPart += SucheToolkit.GetSuchString(new String[] { "IFNULL(h.aFirm1,'')" }, Suchtext);
            }
            else if (this.ArtikelSuchfelder == ArtikelSuchfelder.ArtikelNummer)
            {
                ordersFromPart += SucheToolkit.GetSuchString(new String[] { "defv.aARTIKELNUMMER" }, Suchtext);
                stockFromPart += SucheToolkit.GetSuchString(new String[] { "defv.aARTIKELNUMMER" }, Suchtext);
            }
            else if (this.ArtikelSuchfelder == ArtikelSuchfelder.ArtikelNummer2)
            {
                ordersFromPart += SucheToolkit.GetSuchString(new String[] { "defv.aARTIKELNUMMER2" }, Suchtext);
                stockFromPart += SucheToolkit.GetSuchString(new String[] { "defv.aARTIKELNUMMER2" }, Suchtext);
            }
            else if (this.ArtikelSuchfelder == ArtikelSuchfelder.Bezeichnung)
            {
                ordersFromPart += SucheToolkit.GetSuchString(new String[] { "defv.aBEZ" }, Suchtext);
                stockFromPart += SucheToolkit.GetSuchString(new String[] { "defv.aBEZ" }, Suchtext);
            }
            else if (this.ArtikelSuchfelder == ArtikelSuchfelder.Bezeichnung2)
            {
                ordersFromPart += SucheToolkit.GetSuchString(new String[] { "defv.aBeschr" }, Suchtext);
                stockFromPart += SucheToolkit.GetSuchString(new String[] { "defv.aBeschr" }, Suchtext);
            }
            else if (this.ArtikelSuchfelder == ArtikelSuchfelder.Zeichnungsnummer)
            {
                ordersFromPart += SucheToolkit.GetSuchString(new String[] { "a.aZeichnungsnummer" }, Suchtext);
                stockFromPart += SucheToolkit.GetSuchString(new String[] { "a.aZeichnungsnummer" }, Suchtext);
            }
            else if (this.ArtikelSuchfelder == ArtikelSuchfelder.VariantenNummer)
            {
                ordersFromPart += SucheToolkit.GetSuchString(new String[] { "defv.aAddon" }, Suchtext);
                stockFromPart += SucheToolkit.GetSuchString(new String[] { "defv.aAddon" }, Suchtext);
            }
            else if (this.ArtikelSuchfelder == ArtikelSuchfelder.Matchcode)
            {
                ordersFromPart += SucheToolkit.GetSuchString(new String[] { "a.aMatchcode" }, Suchtext);
                stockFromPart += SucheToolkit.GetSuchString(new String[] { "a.aMatchcode" }, Suchtext);
            }
            else if (this.ArtikelSuchfelder == ArtikelSuchfelder.BarCode)
            {
                ordersFromPart += SucheToolkit.GetSuchString(new String[] { "defv.aBarcode" }, Suchtext);
                stockFromPart += SucheToolkit.GetSuchString(new String[] { "defv.aBarcode" }, Suchtext);
            }
            else if (this.ArtikelSuchfelder == ArtikelSuchfelder.Lieferant)
            {
                ordersFromPart += SucheToolkit.GetSuchString(new String[] { "IFNULL(l.aFirm1,'')" }, Suchtext);
                stockFromPart += SucheToolkit.GetSuchString(new String[] { "IFNULL(l.aFirm1,'')" }, Suchtext);
            }
            else if (this.ArtikelSuchfelder == ArtikelSuchfelder.KundenartikelNr)
            {
                ordersFromPart += SucheToolkit.GetSuchString(new String[] { "IFNULL(kka.aNummer,'')" }, Suchtext);
                stockFromPart += SucheToolkit.GetSuchString(new String[] { "IFNULL(kka.aNummer,'')" }, Suchtext);
            }
            else
            {
                // Any search field value not handled above stops the build instead of producing a
                // query without a text condition.
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Unbekanntes suchfeld: {0}", new object[] { this.ArtikelSuchfelder.ToString() }));
            }

            // The archive flag selects only non-archived (0) or only archived (1) articles; 2 leaves
            // the archive status open.
            if (this.ArchivierteAnzeigen == 0)
            {
                ordersFromPart += " and a.bArchiv=0";
                stockFromPart += " and a.bArchiv=0";
            }
            else if (this.ArchivierteAnzeigen == 1)
            {
                ordersFromPart += " and a.bArchiv=1";
                stockFromPart += " and a.bArchiv=1";
            }

            // Only true adds the condition.
            if (this.NurArtikelMitLöschmarkierung == true)
            {
                ordersFromPart += " and a.bLoeschmarke!=0";
                stockFromPart += " and a.bLoeschmarke!=0";
            }

            if (this.NurLieferbareAnzeigen)
            {
                ordersFromPart += " and a.fpBestand>0";
                stockFromPart += " and a.fpBestand>0";
            }

            // This is added alongside the one-time and PPS type conditions, and all of them are
            // combined with "and".
            if (this.ProduktionsartikelAusblenden == true)
            {
                ordersFromPart += " and a.eArtikelTyp!=" + ArtikelTyp.Produktionsartikel.ID;
                stockFromPart += " and a.eArtikelTyp!=" + ArtikelTyp.Produktionsartikel.ID;
            }

            if (this.EinmalartikelAnzeigen == false)
            {
                ordersFromPart += " and a.eArtikelTyp!=" + ArtikelTyp.EinmalArtikel.ID;
                stockFromPart += " and a.eArtikelTyp!=" + ArtikelTyp.EinmalArtikel.ID;

            }

            // The PPS filter takes precedence. With nurMaterial or nurTechnologie, the ArtikelTyp
            // property is ignored, for example an ArtikelTyp set for services has no effect when
            // nurTechnologie is active.
            if (PPsSuchfilter == SuchePPSinWaWi.nurMaterial)
            {
                ordersFromPart += " and (a.eArtikelTyp!=" + ArtikelTyp.Produktionsartikel.ID + " and a.eArtikelTyp !=" + ArtikelTyp.Dienstleistung.ID + ") ";
                stockFromPart += " and (a.eArtikelTyp!=" + ArtikelTyp.Produktionsartikel.ID + " and a.eArtikelTyp !=" + ArtikelTyp.Dienstleistung.ID + ") ";
            }
            else if (PPsSuchfilter == SuchePPSinWaWi.nurTechnologie)
            {
                ordersFromPart += " and (a.eArtikelTyp=" + ArtikelTyp.Produktionsartikel.ID + ") ";
                stockFromPart += " and (a.eArtikelTyp=" + ArtikelTyp.Produktionsartikel.ID + ") ";
            }
            else if (this.ArtikelTyp != null)
            {
                ordersFromPart += " and a.eArtikelTyp =" + this.ArtikelTyp.ID;
                stockFromPart += " and a.eArtikelTyp =" + this.ArtikelTyp.ID;
            }

            // The select list is built last and put in front of the from/where text of each part.
            string result_ordersPart = "select ";
            string result_stockPart = "select ";

            // With nurIDs, only the base article ID is generated, but _customColumns still follows
            // through the from part.
            if (nurIDs)
            {
                result_ordersPart += "a.basisartikelid";
                result_stockPart += "a.basisartikelid";
            }
            else
            {
                foreach (TableColumn tc in resultColumns)
                {
                    result_ordersPart += tc.QualifiedName + " as " + tc.Alias + ",";
                    result_stockPart += tc.QualifiedName + " as " + tc.Alias + ",";
                }
            }
            // Removes the comma left after the last generated column. With nurIDs there is no
            // trailing comma, so nothing is cut.
            if (result_ordersPart.EndsWith(","))
                result_ordersPart = result_ordersPart.Substring(0, result_ordersPart.Length - 1);
            if (result_stockPart.EndsWith(","))
                result_stockPart = result_stockPart.Substring(0, result_stockPart.Length - 1);

            // A plain UNION removes duplicate rows, so an article found through both paths with
            // identical column values appears once.
            return result_ordersPart + ordersFromPart + " UNION " + result_stockPart + stockFromPart;
        }

        /// <summary>Wie GetQueryString(customColumns); Hersteller und Lieferant sind in der Abfrage immer verbunden.</summary>
        public String GetQueryString(string customColumns, bool mitHersteller, bool mitLieferant)
        {
            // mitHersteller and mitLieferant are not used. The result is the same as calling
            // GetQueryString(customColumns).
            return GetQueryString(customColumns);
        }

        /// <summary>Liefert den SQL-String zur aktuellen Suchkonfiguration </summary>
        public String GetQueryString(string customColumns)
        {
            // Stores the extra columns for this build and any later bool-overload builds, then
            // builds the full query.
            _customColumns = customColumns;
            return GetQueryString(false);
        }

        /// <summary>Liefert den SQL-String zur aktuellen Suchkonfiguration </summary>
        public String GetQueryString(bool nurIDs)
        {
            // As in the other builder, this writes "*" back into Suchtext.
            if (Suchtext == "")
                Suchtext = "*";

            // defv is the row returned per article, and the final clause limits it to the variant
            // with an empty aAddon. A second variant alias v is joined only for real search text,
            // so the text can match any variant of the base article.
            String fromPart = _customColumns + " from (BasisArtikel a, Varianten defv{0})";

            if (Suchtext != "" && Suchtext != "*")
                fromPart += " join Varianten v on a.BasisArtikelID=v.BasisArtikelID ";

            // Here the customer article table is always left joined. Because of the left joins,
            // articles without a supplier, manufacturer or customer article number stay in the
            // result.
            fromPart += " left join Kunden l on a.DefaultLieferantID=l.KundenID left join Kunden h on a.DefaultHerstellerID=h.KundenID left join Kundenartikelstamm kka on kka.VariantenID=defv.VariantenID where a.BasisArtikelID=defv.BasisArtikelID  {1} and";


            // Reset on each build, like in the other builder.
            ergebnisAbgeschnitten = false;

            // Same preselection handling as above: -1 for an empty list and an IN list capped at
            // MAX_SELECTED_ROWS.
            if (_variantenIDVorauswahl != null)
            {
                if (_variantenIDVorauswahl.Count == 0)
                {
                    fromPart += " defv.variantenid=-1 AND";
                }
                else
                {
                    fromPart += " defv.variantenid IN(" + _variantenIDVorauswahl[0];
                    ergebnisAbgeschnitten = _variantenIDVorauswahl.Count > MAX_SELECTED_ROWS;
                    for (Int32 i = 1; i < _variantenIDVorauswahl.Count && i < MAX_SELECTED_ROWS; i++)
                    {
                        fromPart += "," + _variantenIDVorauswahl[i];
                    }
                    fromPart += ") AND";
                }
            }

            // The brace doubling here depends on the format passes that follow.
            if (!String.IsNullOrEmpty(_matchcodeVon))
            {
                fromPart += " a.amatchcode>='" + FormatMaskieren(DbTools.Escape(_matchcodeVon)) + "' AND";
            }

            if (!String.IsNullOrEmpty(_matchcodeBis))
            {
                fromPart += " a.amatchcode<='" + FormatMaskieren(DbTools.Escape(_matchcodeBis)) + "' AND";
            }

            if (_dateAngelegtVon != null && _dateAngelegtVon.Date > DateTime.MinValue)
            {
                fromPart += " a.dateAngelegt>=" + DbTools.DateTimeToDBValueApostr(_dateAngelegtVon.Date) + " AND";
            }

            if (_dateAngelegtBis != null && _dateAngelegtBis.Date > DateTime.MinValue)
            {
                fromPart += " a.dateAngelegt<=" + DbTools.DateTimeToDBValueApostr(_dateAngelegtBis.Date) + " AND";
            }

            if (_dateGeändertVon != null && _dateGeändertVon.Date > DateTime.MinValue)
            {
                fromPart += " a.dateGeaendert>=" + DbTools.DateTimeToDBValueApostr(_dateGeändertVon.Date) + " AND";
            }

            if (_dateGeändertBis != null && _dateGeändertBis.Date > DateTime.MinValue)
            {
                fromPart += " a.dateGeaendert<=" + DbTools.DateTimeToDBValueApostr(_dateGeändertBis.Date) + " AND";
            }

            // Same two-pass category formatting as above, with FormatMaskieren using the same
            // condition to choose the number of doublings.
            if (this.Kategorie != null && this.Kategorie.KategorienID != this.Kategorie.Root)
            {
                fromPart = String.Format(fromPart, ", ArtikelKategorienzuordnung agz, Kategorien k", "and a.BasisArtikelID=agz.BasisArtikelID and agz.KategorienID=k.KategorienID and k.lft>={0} and k.rgt<={1}");
                fromPart = String.Format(fromPart, this.Kategorie.Left, this.Kategorie.Right);
            }
            else
            {
                fromPart = String.Format(fromPart, "", "");
            }

            if (this.ArtikelSuchfelder == ArtikelSuchfelder.AlleFelder)
            {
                // If KundenArtikelSuchOption is false, the customer number column is replaced by
                // the empty literal '', so all-field searches ignore customer article numbers.
                fromPart += SucheToolkit.GetSuchString(new String[] { "IFNULL(l.aFirm1,'')", "IFNULL(h.aFirm1,'')", KundenArtikelSuchOption ? "IFNULL(kka.aNummer,'')" : "''", "v.aHERSTELLERNUMMER", "v.aARTIKELNUMMER", "v.aARTIKELNUMMER2", "v.aBEZ", "v.aBeschr", "v.aAddon", "a.aMatchcode", "a.aZeichnungsnummer", "a.aBauform", "v.aBarcode" }, Suchtext);

            }
            else if (this.ArtikelSuchfelder == ArtikelSuchfelder.HerstellerNummer)
            {
                fromPart += SucheToolkit.GetSuchString(new String[] { "v.aHERSTELLERNUMMER" }, Suchtext);
            }
            else if (this.ArtikelSuchfelder == ArtikelSuchfelder.Hersteller)
            {
                fromPart += SucheToolkit.GetSuchString(new String[] { "IFNULL(h.aFirm1,'')" }, Suchtext);
            }
            else if (this.ArtikelSuchfelder == ArtikelSuchfelder.ArtikelNummer)
            {
                fromPart += SucheToolkit.GetSuchString(new String[] { "v.aARTIKELNUMMER" }, Suchtext);
            }
            else if (this.ArtikelSuchfelder == ArtikelSuchfelder.ArtikelNummer2)
            {
                fromPart += SucheToolkit.GetSuchString(new String[] { "v.aARTIKELNUMMER2" }, Suchtext);
            }
            else if (this.ArtikelSuchfelder == ArtikelSuchfelder.Bezeichnung)
            {
                fromPart += SucheToolkit.GetSuchString(new String[] { "v.aBEZ" }, Suchtext);
            }
            else if (this.ArtikelSuchfelder == ArtikelSuchfelder.Bezeichnung2)
            {
                fromPart += SucheToolkit.GetSuchString(new String[] { "v.aBeschr" }, Suchtext);
            }
            else if (this.ArtikelSuchfelder == ArtikelSuchfelder.Zeichnungsnummer)
            {
                fromPart += SucheToolkit.GetSuchString(new String[] { "a.aZeichnungsnummer" }, Suchtext);
            }
            else if (this.ArtikelSuchfelder == ArtikelSuchfelder.VariantenNummer)
            {
                fromPart += SucheToolkit.GetSuchString(new String[] { "v.aAddon" }, Suchtext);
            }
            else if (this.ArtikelSuchfelder == ArtikelSuchfelder.Matchcode)
            {
                fromPart += SucheToolkit.GetSuchString(new String[] { "a.aMatchcode" }, Suchtext);
            }
            else if (this.ArtikelSuchfelder == ArtikelSuchfelder.BarCode)
            {
                fromPart += SucheToolkit.GetSuchString(new String[] { "v.aBarcode" }, Suchtext);
            }
            else if (this.ArtikelSuchfelder == ArtikelSuchfelder.Lieferant)
            {
                fromPart += SucheToolkit.GetSuchString(new String[] { "IFNULL(l.aFirm1,'')" }, Suchtext);
            }
            else if (this.ArtikelSuchfelder == ArtikelSuchfelder.KundenartikelNr)
            {
                fromPart += SucheToolkit.GetSuchString(new String[] { "IFNULL(kka.aNummer,'')" }, Suchtext);
            }
            else
            {
                // Unknown search fields throw before any archive or type filter is added.
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Unbekanntes suchfeld: {0}", new object[] { this.ArtikelSuchfelder.ToString() }));
            }

            if (this.ArchivierteAnzeigen == 0)
            {
                fromPart += " and a.bArchiv=0";
            }
            else if (this.ArchivierteAnzeigen == 1)
            {
                fromPart += " and a.bArchiv=1";
            }

            if (this.NurArtikelMitLöschmarkierung == true)
            {
                fromPart += " and a.bLoeschmarke!=0";
            }

            if (this.NurLieferbareAnzeigen)
            {
                fromPart += " and a.fpBestand>0";
            }

            if (this.ProduktionsartikelAusblenden == true)
            {
                fromPart += " and a.eArtikelTyp!=" + ArtikelTyp.Produktionsartikel.ID;
            }

            if (this.EinmalartikelAnzeigen == false)
            {
                fromPart += " and a.eArtikelTyp!=" + ArtikelTyp.EinmalArtikel.ID;
            }

            // The PPS filter again takes precedence over ArtikelTyp, as in the other builder.
            if (PPsSuchfilter == SuchePPSinWaWi.nurMaterial)
            {
                fromPart += " and (a.eArtikelTyp!=" + ArtikelTyp.Produktionsartikel.ID + " and a.eArtikelTyp !=" + ArtikelTyp.Dienstleistung.ID + ") ";
            }
            else if (PPsSuchfilter == SuchePPSinWaWi.nurTechnologie)
            {
                fromPart += " and (a.eArtikelTyp=" + ArtikelTyp.Produktionsartikel.ID + ") ";
            }
            else if (this.ArtikelTyp != null)
            {
                fromPart += " and a.eArtikelTyp =" + this.ArtikelTyp.ID;
            }

            // nurIDs gives a single column. Otherwise the resultColumns are joined as "name as
            // alias".
            String result = "select ";

            if (nurIDs)
            {
                result += "a.basisartikelid";
            }
            else
            {
                foreach (TableColumn tc in resultColumns)
                {
                    result += tc.QualifiedName + " as " + tc.Alias + ",";
                }
            }
            if (result.EndsWith(","))
                result = result.Substring(0, result.Length - 1);

            // Keeps only default variants (empty aAddon). The group by collapses the several rows
            // produced when the search matches more than one variant v of the same article into
            // one row per default variant.
            return result + fromPart + " and defv.aAddon='' group by defv.variantenID";
        }



        /// <summary>Doubles braces once per String.Format pass that will run over the query text</summary>
        private string FormatMaskieren(string text)
        {
            // The number of doublings must equal the number of String.Format passes in the
            // builders: two with a non-root category, otherwise one. If the category condition
            // changes there, it must change here too.
            int durchläufe = (this.Kategorie != null && this.Kategorie.KategorienID != this.Kategorie.Root) ? 2 : 1;
            for (int i = 0; i < durchläufe; i++)
                text = text.Replace("{", "{{").Replace("}", "}}");
            return text;
        }

        #endregion

        /// <summary>
        /// Runs the ID-only GetQueryString, so all current filters, the preselection and any stored
        /// _customColumns apply. It returns the IDs in ascending order, or an empty list when
        /// nothing matches. The capacity of 1000 is only a starting size.
        /// </summary>
        internal List<int> LoadBasisArtikelIDs()
        {
            List<int> res = new List<int>(1000);

                        // The order clause is appended after the group by the builder produces.
                        // The using block disposes the reader even if reading throws.
                        using (var reader = User.Current.Datenbankverbindung.getResultReaderEx(GetQueryString(true) + " order by a.basisartikelid"))
                        {
                            while (reader.Read())
                            {
                                // Reads by the lower-case column name, which matches the
                                // "a.basisartikelid" select written in ID-only mode.
                                res.Add(reader.GetInt32("basisartikelid"));
                            }
                        }
                    
            

            return res;
        }
    }
}
