/*
 * Loads the stock counts of one article's latest inventory and exposes them as a list of
 * per-storage rows plus two totals. The constructor checks the article, takes the current user's
 * database connection and calls Load at once, so all data is read once during construction. Load
 * builds a single SQL query. The query keeps only rows of the inventory with the latest start date
 * for this article, groups them by storage place or storage area, and sums target and actual
 * quantities per group.
 */
using System;
using System.Collections.Generic;
using System.Text;

using DatabaseLibrary;
using DatabaseLibrary.Dal;

using Fenvito.Dal.Schema;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using System.Collections;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.Artikel.Lagerverwaltung;

namespace WaWi.Artikel.Artikelstamm
{
    /// <summary>
    /// Stellt das Inventurdatenobjekt für einen Artikel dar. Enthält Listen mit den durchgeführten Inventuren und Lagerbereichen mit den zugehörigen Werten.
    /// </summary>
    public class ArtikelInventurdaten
    {
        public DateTime Time = new DateTime();

        private Artikel artikel;
        private DB_Connection dbConn;
        /// <summary>
        /// Holds one ArtikelInventurdatenProLagerbereich per result row of Load, and stays empty
        /// when the query returns no rows.
        /// </summary>
        public IList InventurDaten;
        /// <summary>
        /// Sum of IstBestand over all rows read by Load.
        /// </summary>
        public decimal Gesamtbestand;
        /// <summary>
        /// Sum of fpIstWert times IstBestand over all rows, divided by the base article's VKMenge.
        /// </summary>
        public decimal Gesamtwert;

        /// <summary>
        /// Konstruktor der Klasse ArtikelInventurdaten. Initialisiert das Artikelobjekt und ruft die Methode Load auf, welche sich um das Laden aller anfallenden Daten kümmert.
        /// </summary>
        public ArtikelInventurdaten(Artikel Artikel)
        {
            // Rejects a missing article before any field is set or any query runs.
            if (Artikel == null)
                throw new ArgumentNullException(Sprachtools.Translate("Artikel"), Sprachtools.Translate("Artikel darf nicht null sein."));

            artikel = Artikel;
            dbConn = User.Current.Datenbankverbindung;
            InventurDaten = new ArrayList();
            // Must come after InventurDaten is created, because Load adds rows to that list.
            Load();
        }

        /// <summary>
        /// Schreibt die Inventurdaten in eine ArrayList und macht die erforderlichen Rechnungen.
        /// </summary>
        private void Load()
        {
            try
            {
                // The four placeholders take the select list, the joined tables, the filter
                // condition and the GROUP BY clause.
                string sql = "SELECT DISTINCT {0} FROM {1} WHERE {2} {3}";
                // Has no placeholders, so the Format call returns the concatenated column list
                // unchanged. Completion dates before 1900-01-01 are returned as NULL.
                string sel = string.Format(
                    "iv.aLagerortBezeichnung," +
                    "iv.aLagerbereich," +
                    "iv.Lagerplatznummer," +
                    "iv.aLagerplatzBezeichnung," +
                    "i.dateStart," +
                    "IF(i.dateAbschluss<'1900-01-01',NULL,i.dateAbschluss) AS dateAbschluss," +
                    "SUM(iv.fpSollMenge) AS SollBestand," +
                    "SUM(iv.fpIstMenge) AS IstBestand," +
                    "i.eArt," +
                    "i.eStatus," +
                    "i.aNummer," +
                    "iv.fpIstWert," +
                    " iv.aLagerortNummer AS LagerOrtNummer," +
                    " iv.aLagerbereichNummer AS LagerBereichNummer"
                );
                string from = "inventur i JOIN inventurvariante iv ON i.InventurID=iv.InventurID";
                // The {0} placeholder is filled with the subquery below, so only rows whose
                // inventory started at the latest start date are read.
                string where = "iv.VariantenID=" + artikel.ID + " AND i.dateStart = ({0})";
                // Finds the latest start date among all inventories that contain this variant.
                string sub = "SELECT MAX(i.dateStart) FROM inventur i JOIN inventurvariante iv ON i.InventurID=iv.InventurID WHERE iv.variantenID=" + artikel.ID;
                // With LagerplatzFührung enabled, quantities are summed per storage place.
                // Otherwise they are summed per storage area.
                string groupBy = "GROUP BY " + (artikel.BasisArtikel.LagerplatzFührung ? "iv.LagerplatzID" : "iv.LagerbereichID");

                where = string.Format(where, sub);

                // Reset so the totals hold only the rows of this load.
                Gesamtbestand = 0;
                Gesamtwert = 0;
                using (IDataReaderEx dataReader = dbConn.getResultReaderEx(string.Format(sql, sel, from, where, groupBy)))
                {
                    while (dataReader.Read())
                    {
                        ArtikelInventurdatenProLagerbereich ArtInvDat = new ArtikelInventurdatenProLagerbereich();

                        // A place number of "0" is treated as none: the place number and place
                        // description are then passed as empty strings to the label builders.
                        string Lagerplatznummer = dataReader.GetString("Lagerplatznummer");
                        string aLagerplatzBezeichnung = dataReader.GetString("aLagerplatzBezeichnung");
                        ArtInvDat.LagerNummer = Lager.GetLagerNummerString(
                            dataReader.GetString("LagerOrtNummer"),
                            dataReader.GetString("LagerBereichNummer"),
                            (Lagerplatznummer != "0" ? Lagerplatznummer : "")
                        );
                        ArtInvDat.Lager = Lager.GetLagerBezString(
                            dataReader.GetString("aLagerortBezeichnung"),
                            dataReader.GetString("aLagerbereich"),
                            (Lagerplatznummer != "0" ? aLagerplatzBezeichnung : "")
                        );
                        // NULL sums are read as 0 so the arithmetic below stays numeric.
                        ArtInvDat.SollBestand = dataReader.IsDBNull("SollBestand") ? 0 : dataReader.GetDecimal("SollBestand");
                        ArtInvDat.IstBestand = dataReader.IsDBNull("IstBestand") ? 0 : dataReader.GetDecimal("IstBestand");
                        ArtInvDat.DateStart = dataReader.GetZephirDate("dateStart");
                        ArtInvDat.DateEnde = dataReader.GetZephirDate("dateAbschluss");
                        // The type is resolved through GenericEnumWrapper.GetByID, while the
                        // status below is cast directly from the integer.
                        ArtInvDat.Inventurart = WindowsControlLibrary.Base.GenericEnumWrapper<WaWi.Artikel.Inventur.Art>.GetByID(dataReader.GetInt32("eArt"));
                        ArtInvDat.Inventurstatus = (WaWi.Artikel.Inventur.StatusTyp)dataReader.GetInt32("eStatus");
                        ArtInvDat.Inventurnummer = dataReader.GetInt32("aNummer");

                        InventurDaten.Add(ArtInvDat);

                        Gesamtbestand += ArtInvDat.IstBestand;
                        // Weights the value by the actual quantity. Example: rows of 10 at 2.00
                        // and 5 at 4.00 add up to 40.
                        Gesamtwert += (dataReader.GetDecimal("fpIstWert") * ArtInvDat.IstBestand);
                    }
                    // Applied once to the summed value. With the example total of 40 and a VKMenge
                    // of 10, the result is 4.
                    Gesamtwert = Gesamtwert / artikel.BasisArtikel.VKMenge;
                }
            }
            catch (Exception)
            {
                // Any failure while querying or reading is replaced by this translated
                // ApplicationException, so the caller sees only that message.
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Inventurdaten"));
            }
        }
    }
}
