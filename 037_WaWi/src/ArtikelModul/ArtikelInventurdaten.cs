/*
 * Loads, for one article variant, the results of its most recent inventory, one entry per storage
 * area, and totals them. The constructor stores the article, takes the database connection of the
 * current user, creates an empty list and calls Load at once, so the public fields are filled when
 * construction returns. Load builds a single query. A subselect finds the latest start date among
 * the inventories that contain this variant, and the outer query keeps only inventories with that
 * start date, grouped by storage area. Each row becomes an ArtikelInventurdatenProLagerbereich in
 * InventurDaten while Gesamtbestand and Gesamtwert accumulate.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Data;
using System.Text;
using DatabaseLibrary;
using InventurModul;
using ArtikelModul;
using LagerModul;
using WindowsControlLibrary.Globalization;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul
    {
    /// <summary>
    /// Liefert die Inventurdaten eines Artikels
    /// Usage:
    /// - Construct ArtikelInventurdaten for an Artikel (loads the data)
    /// - Access to ArtikelInventurdaten fields
    /// </summary>
    public class ArtikelInventurdaten
        {
        #region "Fields"

        //The Artikel
        private Artikel artikel;

        //Datenbankverbindung
        private DatabaseLibrary.DB_Connection dbConn;

        //Inventurdaten
        public decimal Gesamtbestand;
        /// <summary>
        /// Sum over all storage areas of fpIstWert times that area's actual quantity, divided
        /// afterwards by the base article's VKMenge.
        /// </summary>
        public decimal Gesamtwert;
        public DateTime Time;
        /// <summary>
        /// Holds ArtikelInventurdatenProLagerbereich objects in reader order; it stays empty when
        /// the variant has no inventory rows.
        /// </summary>
        public System.Collections.IList InventurDaten;

        #endregion "Fields"

        #region "Ctor"

        /// <summary>
        /// Default Ctor
        /// </summary>
        /// <param name="artikel"></param>
        public ArtikelInventurdaten(Artikel artikel)
            {
            if (artikel == null)
                throw new ArgumentNullException(Sprachtools.Translate("artikel"), Sprachtools.Translate("Artikel darf nicht null sein."));

            this.artikel = artikel;
            // The connection belongs to the logged-in user, so a current user with a database
            // connection must exist before construction.
            dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
            InventurDaten = new ArrayList();
            // Loading runs inside the constructor, so a failed load means no object is returned.
            Load();
            }

        #endregion "Ctor"

        #region "Methods"

        /// <summary>
        /// Lädt die Daten der letzten Inventur des Artikels je Lagerbereich.
        /// </summary>
        private void Load()
            {
            try
                {
                string queryString;
                // Dates before 1900-01-01 in dateAbschluss are turned into NULL and are read as no
                // end date.
                string Felder = "iv.aLagerortBezeichnung,iv.aLagerbereich,iv.Lagerplatznummer,i.dateStart,"
                    + "IF(i.dateAbschluss<'1900-01-01',NULL,i.dateAbschluss) AS dateAbschluss,"
                    + "SUM(iv.fpSollMenge) AS SollBestand,SUM(iv.fpIstMenge) AS IstBestand,i.eArt,i.eStatus,iv.fpIstWert";
                string Tabellen = "inventur i JOIN inventurvariante iv ON i.InventurID=iv.InventurID";
                string Where = "iv.VariantenID=" + artikel.ID
                    + " AND i.dateStart = ({0})";
                // Columns that are not aggregated, such as fpIstWert and the location names, take
                // their value from one row of each group.
                string Zusatz = "GROUP BY iv.LagerbereichID";

                //For the subselect i.dateStart = (SELECT MAX(i.dateStart..
                string selmax = "SELECT MAX(i.dateStart) "
                    + " FROM inventur i JOIN inventurvariante iv ON i.InventurID=iv.InventurID"
                    + " WHERE iv.variantenID=" + artikel.ID;

                // With ID 42 the condition reads "iv.VariantenID=42 AND i.dateStart = (SELECT
                // MAX(i.dateStart) ... WHERE iv.variantenID=42)", so several inventories that
                // started on that same latest date are all counted.
                Where = String.Format(Where, selmax);

                queryString = String.Format("SELECT DISTINCT "
                    + "{0} "
                    + "FROM {1} "
                    + "WHERE {2} {3}"
                    , Felder, Tabellen, Where, Zusatz);

                // Totals are reset before reading.
                Gesamtbestand = new decimal(0);
                Gesamtwert = new decimal(0);

                using (IDataReaderEx r = dbConn.getResultReaderEx(queryString))
                    {
                    while (r.Read())
                        {
                        ArtikelInventurdatenProLagerbereich iv = new ArtikelInventurdatenProLagerbereich();
                        // A place number of "0" is passed on as an empty string, so the label
                        // shows no storage place.
                        string plnr = r.GetString("Lagerplatznummer");
                        iv.Lager = Lager.GetLagerBezString(
                            r.GetString("aLagerortBezeichnung"),
                            r.GetString("aLagerbereich"),
                            (plnr != "0") ? plnr : ""
                        );
                        // A NULL sum counts as 0.
                        iv.SollBestand = r.IsDBNull("SollBestand") ? new decimal(0) : r.GetDecimal("SollBestand");
                        iv.IstBestand = r.IsDBNull("IstBestand") ? new decimal(0) : r.GetDecimal("IstBestand");
                        iv.DateStart = r.GetFenvitoDate("dateStart");
                        iv.DateEnde = r.GetFenvitoDate("dateAbschluss");
                        iv.Inventurart = (Art)r.GetInt32("eArt");
                        iv.Inventurstatus = (StatusTyp)r.GetInt32("eStatus");

                        InventurDaten.Add(iv);

                        Gesamtbestand += iv.IstBestand;
                        // fpIstWert 2.50 with IstBestand 4 adds 10.00.
                        Gesamtwert += r.GetDecimal("fpIstWert") * iv.IstBestand;
                        }
                    // The division runs once, after all rows have been read. Totals of 10.00 with
                    // VKMenge 2 give 5.00, and it also runs when no rows were read.
                    Gesamtwert /= artikel.BasisArtikel.VKMenge;
                    }
                }
            catch (Exception)
                {
                // Any failure in building, querying or reading is reported as this single
                // translated ApplicationException.
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Inventurdaten"));
                }
            }//end void Load

        #endregion "Methods"
        } //end of class ArtikelInventurdaten

    /// <summary>
    /// Klasse zur Lieferung von Artikelinventurdaten (nach Lagerbereich sortiert)
    /// </summary>
    public class ArtikelInventurdatenProLagerbereich
        {
        #region "Fields"

        /// <summary>
        /// Display label built from location, area and, if not "0", the storage place number.
        /// </summary>
        public string Lager;
        public DatabaseLibrary.FenvitoDate DateStart;
        public DatabaseLibrary.FenvitoDate DateEnde;
        public decimal IstBestand;
        public decimal SollBestand;
        public InventurModul.Art Inventurart;
        public InventurModul.StatusTyp Inventurstatus;

        #endregion "Fields"
        } //end of class ArtikelInventurdatenProLagerbereich
    }//end of namespace
