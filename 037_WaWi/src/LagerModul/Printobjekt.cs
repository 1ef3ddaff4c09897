/*
 * Gathers label or stock-card print data for one search result or a list of them, fills a
 * single-table DataSet and sends it to a preview form or straight to the printer. Each object
 * keeps the article data in private fields, either copied from a SuchergebnisObjekt in the
 * constructor or, in list mode, copied item by item in Create_MultiPrint. SQL_query then adds the
 * remaining values from the current user's database connection: version date, variant, purchase
 * and production dates, supplier, manufacturer, expiry date, remarks, currency and six sales
 * prices. Print runs that query first, then Get_Print_DataSet turns the fields into rows for the
 * chosen output path. DruckArt is the two-valued choice between label and object card.
 */
using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Text;
using System.Data;
using WindowsControlLibrary;

namespace LagerModul
{
    /// <summary>
    /// Holds one print record in its fields; in list mode the same fields are overwritten once per
    /// list entry while the rows are being built.
    /// </summary>
    class Printobjekt
    {
        /// <summary>
        /// Set from the search result's ArtikelID and used both as the BasisartikelID filter in
        /// every query and as the ArtikelID cell.
        /// </summary>
        private int Artikelid;
        private string Artikelbezeichnung;
        private string Artnummer;
        private string Serial;
        private string Charge;
        private string Zeichnung;
        private string Version;
        /// <summary>
        /// Stays DateTime.MinValue unless SQL_query finds a non-null dateVersionVon.
        /// </summary>
        private DateTime Version_von;
        /// <summary>
        /// Six sales price slots, index 0 to 5, filled from the columns fpPL1 to fpPL6; slots whose
        /// column is null keep their previous content.
        /// </summary>
        private string[] VKPreis = new string[6];
        private string Variante;
        private string barcode;
        private DateTime Herstellungsdatum;
        /// <summary>
        /// Expiry date; SQL_query assigns it only when the search result is a LagerObjekt.
        /// </summary>
        private DateTime MHD;
        private string Bemerkung;
        private string EKPreis;
        /// <summary>
        /// Holds the currency code of the current user's client, not a unit of measure, and is
        /// written to the Waehrung column.
        /// </summary>
        private string Einheit;
        private string Hersteller;
        private string Lieferant;
        private DateTime EKDate;
        /// <summary>
        /// Chooses label or card output; stays null when one of the constructors without a DruckArt
        /// argument is used.
        /// </summary>
        private DruckArt Art;
        private string Herstellernr;
        private string Liferantennr;

        /// <summary>
        /// The search result behind the single record; SQL_query casts it to LagerObjekt to reach
        /// the stock entry.
        /// </summary>
        private SuchergebnisObjekt SuchObjekt;
        private DatabaseLibrary.DB_Connection dbconn;

        /// <summary>
        /// When true, Get_Print_DataSet builds one row per entry of PrintArray instead of one row
        /// from the fields.
        /// </summary>
        private bool MultiPrint = false;
        private List<SuchergebnisObjekt> PrintArray;

        /// <summary>
        /// The table is added to this DataSet only when the print data is requested, after its
        /// columns and rows exist.
        /// </summary>
        private DataSet DS = new DataSet("PrintDataSet");
        private DataTable DT = new DataTable("PrintTable");
        /// <summary>
        /// These column references are assigned by SET_DataTable and then used as row indexers in
        /// Get_DataRow, so that method must run first on the same table.
        /// </summary>
        private DataColumn dcArtikelID;
        private DataColumn dcArtikelbez;
        private DataColumn dcArtikeln;
        private DataColumn dcSerial;
        private DataColumn dcCharge;
        private DataColumn dcZeichnung;
        private DataColumn dcVersion;
        private DataColumn dcVersion_Von;
        private DataColumn dcVariante;
        private DataColumn dcbarcode;
        private DataColumn dcHerstellungsDate;
        private DataColumn dcMHD;
        private DataColumn dcBemerkungen;
        private DataColumn dcEKP;
        private DataColumn dcVKP1;
        private DataColumn dcVKP2;
        private DataColumn dcVKP3;
        private DataColumn dcVKP4;
        private DataColumn dcVKP5;
        private DataColumn dcVKP6;
        private DataColumn dcWährung;
        private DataColumn dcHerstellername;
        private DataColumn dcLieferant;
        private DataColumn dcEKDate;
        private DataColumn dcHerstellernr;
        private DataColumn dcLieferantennr;
        
        
        public Printobjekt()
        {}

        /// <summary>
        /// Copies only the values the search result carries; the remaining fields stay at their
        /// defaults until SQL_query runs.
        /// </summary>
        public Printobjekt(SuchergebnisObjekt suchergObjekt, DruckArt art)
        {
            Artikelid = suchergObjekt.ArtikelID;
            Artikelbezeichnung = suchergObjekt.Artikel.Bezeichnung;
            Artnummer = suchergObjekt.Artikel.Artikelnummer;
            Serial = suchergObjekt.Serial;
            Charge = suchergObjekt.Charge;
            Zeichnung = suchergObjekt.Zeichnungsnummer;
            Version = suchergObjekt.Version;
            barcode = suchergObjekt.Artikel.Barcode;
            EKPreis = suchergObjekt.Artikel.EKP.ToString();

            Art = art;
            SuchObjekt = suchergObjekt;
        }

        /// <summary>
        /// List mode copies no article values here; Create_MultiPrint takes them from each list
        /// entry while building rows.
        /// </summary>
        public Printobjekt(List<SuchergebnisObjekt> realPrint, DruckArt art)
        {
            MultiPrint = true;
            PrintArray = realPrint;
            Art = art;
        }

        /// <summary>
        /// Without a DruckArt, Art stays null, so Print(Art) and the QuickPrint fallback both take
        /// the Karte branch, because null is never the Label instance.
        /// </summary>
        public Printobjekt(SuchergebnisObjekt suchergObjekt)
        {
            Artikelid = suchergObjekt.ArtikelID;
            Artikelbezeichnung = suchergObjekt.Artikel.Bezeichnung;
            Artnummer = suchergObjekt.Artikel.Artikelnummer;
            Serial = suchergObjekt.Serial;
            Charge = suchergObjekt.Charge;
            Zeichnung = suchergObjekt.Zeichnungsnummer;
            Version = suchergObjekt.Version;
            barcode = suchergObjekt.Artikel.Barcode;
            EKPreis = suchergObjekt.Artikel.EKP.ToString();


            SuchObjekt = suchergObjekt;
        }

        /// <summary>
        /// List mode without a DruckArt; output falls back to the card form for the same reason as
        /// the single-object constructor without one.
        /// </summary>
        public Printobjekt(List<SuchergebnisObjekt> realPrint)
        {
            MultiPrint = true;
            PrintArray = realPrint;
        }

        public int ArtikelID
        {
            get
            {
                return this.Artikelid;
            }
            set
            {
                // Zero and negative values are ignored, so setting -5 leaves the previous id in
                // place.
                if (value > 0)
                {
                    this.Artikelid = value;
                }
            }
        }

        public string Artikelname
        {
            get
            {
                return this.Artikelbezeichnung;
            }
            set
            {
                this.Artikelbezeichnung = value;
            }
        }

        public string Artikelnummer
        {
            get
            {
                return this.Artnummer;
            }
            set
            {
                this.Artnummer = value;
            }
        }

        public string Seriennummer
        {
            get
            {
                return this.Serial;
            }
            set
            {
                this.Serial = value;
            }
        }

        public string Chargennummer
        {
            get
            {
                return this.Charge;
            }
            set
            {
                this.Charge = value;
            }
        }

        public string Zeichnungsnummer
        {
            get
            {
                return this.Zeichnung;
            }
            set
            {
                this.Zeichnung = value;
            }
        }

        public string Versionsnummer
        {
            get
            {
                return this.Version;
            }
            set
            {
                this.Version = value;
            }
        }

        public DateTime Versionsdatum
        {
            get
            {
                return this.Version_von;
            }
            set
            {
                this.Version_von = value;
            }
        }

        public string Variantennummer
        {
            get
            {
                return this.Variante;
            }
            set
            {
                this.Variante = value;
            }
        }

        public string Barcode
        {
            get
            {
                return this.barcode;
            }
            set
            {
                this.barcode = value;
            }
        }

        public DateTime Haldbarkeitsdatum
        {
            get
            {
                return this.MHD;
            }
            set
            {
                this.MHD = value;
            }
        }

        public string Bemerkungen
        {
            get
            {
                return this.Bemerkung;
            }
            set
            {
                this.Bemerkung = value;
            }
        }

        public DateTime Herstellt
        {
            get
            {
                return this.Herstellungsdatum;
            }
            set
            {
                this.Herstellungsdatum = value;
            }
        }

        public string EKP
        {
            get
            {
                return this.EKPreis;
            }
            set
            {
                this.EKPreis = value;
            }
        }

        /// <summary>
        /// Returns and replaces the array itself, so changes made through the returned array show
        /// up in the printed row.
        /// </summary>
        public string[] VKP
        {
            get
            {
                return this.VKPreis;
            }
            set
            {
                this.VKPreis = value;
            }
        }

        /// <summary>
        /// Reads and writes the currency code field, which SQL_query overwrites from the current
        /// client on every run.
        /// </summary>
        public string Währung
        {
            get
            {
                return this.Einheit;
            }
            set
            {
                this.Einheit = value;
            }
        }

        public string Herstellername
        {
            get
            {
                return this.Hersteller;
            }
            set
            {
                this.Hersteller = value;
            }
        }

        public string Lieferantenname
        {
            get
            {
                return this.Lieferant;
            }
            set
            {
                this.Lieferant = value;
            }
        }

        public DateTime EKDatum
        {
            get
            {
                return this.EKDate;
            }
            set
            {
                this.EKDate = value;
            }
        }

        public DruckArt Drucken_Als
        {
            get
            {
                return this.Art;
            }
            set
            {
                this.Art = value;
            }
        }

        public string Herstellernummer
        {
            get
            {
                return this.Herstellernr;
            }
            set
            {
                this.Herstellernr = value;
            }
        }

        public string Lieferantennummer
        {
            get
            {
                return this.Liferantennr;
            }
            set
            {
                this.Liferantennr = value;
            }
        }

        /// <summary>
        /// Fills the fields that the search result does not carry, using Serial, Charge, Zeichnung
        /// and Artikelid as the filter in both queries. Fields whose database value is null keep
        /// what they held before the call, so callers that reuse the object must reset them first,
        /// as Create_MultiPrint does.
        /// </summary>
        public void SQL_query()
        {
            // Taken from the current user on every call, so the query runs on whatever connection
            // is logged in at that moment.
            dbconn = Benutzerverwaltung.User.Current.Datenbankverbindung;

            String sqlString;

            // Only a LagerObjekt carries a stock object id; any other search result, or a null
            // one, gets an empty remark and leaves MHD unchanged.
            LagerObjekt check = SuchObjekt as LagerObjekt;
            if (check != null)
            {
                LagerEinzelobjekt tempobjekt = new LagerEinzelobjekt(check.LagerObjektID);
                // Only the date part of the expiry is kept, so a stored time of day does not reach
                // the label.
                if (tempobjekt.VerfallsDatum != null)
                {
                    MHD = tempobjekt.VerfallsDatum.Date;
                }
                else
                {
                    MHD = DateTime.MinValue;
                }
                Bemerkung = tempobjekt.Bemerkungen;
            }
            else
            {
                Bemerkung = "";
            }

            // The currency follows the current user's client, not the article.
            WährungsModul.Währung tempWKZ = Benutzerverwaltung.User.Current.Mandant.Währung;
            Einheit = tempWKZ.WKZ.ToString();



            // The outer query joins base article, variants and stock movements filtered by serial,
            // charge, article id and drawing number, and returns the version date and the variant
            // suffix of the first match. Each sub-select repeats that filter and restricts to
            // movement type 1. EKDate is the earliest such movement with a BelegID, and Lieferant
            // and LieferantNummer are the name and number of the partner on that purchase
            // document. Hersteller and HerstellerNummer come from the article's
            // DefaultHerstellerID, and Herstellungsdatum is the earliest movement with an
            // FEAuftragID. String filters go through DbTools.Escape, while the integer id is
            // appended as it is.
            sqlString =
				"SELECT ba.dateVersionVon, (v.aAddon) AS Variante, " +

						"(SELECT min(lbw2.dateBewegdatum) " +
						"FROM Basisartikel ba2 " +
						"LEFT JOIN Varianten v2 ON (ba2.BasisartikelID = v2.BasisartikelID) " +
						"LEFT JOIN lagerbewegung lbw2 ON (v2.VariantenID = lbw2.VariantenID) " +
						"WHERE (lbw2.aSeriennummer='" + DatabaseLibrary.DbTools.Escape(Serial) + "') AND (lbw2.aChargennummer='" + DatabaseLibrary.DbTools.Escape(Charge) + "') " +
						"AND (ba2.BasisartikelID = " + Artikelid + ") AND (ba2.aZeichnungsnummer = '" + DatabaseLibrary.DbTools.Escape(Zeichnung) + "') " +
						"AND(lbw2.bbewegungtyp=1) AND (lbw2.BelegID is not null) " +
                        "LIMIT 1) AS EKDate, " +

						"(SELECT k.aFirm1 " +
						"FROM Basisartikel ba3 " +
						"LEFT JOIN Varianten v3 ON (ba3.BasisartikelID = v3.BasisartikelID) " +
						"LEFT JOIN lagerbewegung lbw3 ON (v3.VariantenID = lbw3.VariantenID) " +
						"LEFT JOIN Einkaufbeleg ekb ON (lbw3.BelegID=ekb.BelegID) " +
						"LEFT JOIN Kunden k ON (ekb.GeschaeftspartnerID=k.KundenID) " +
						"WHERE (lbw3.aSeriennummer='" + DatabaseLibrary.DbTools.Escape(Serial) + "') AND (lbw3.aChargennummer='" + DatabaseLibrary.DbTools.Escape(Charge) + "') " +
						"AND (ba3.BasisartikelID = " + Artikelid + ") AND (ba3.aZeichnungsnummer = '" + DatabaseLibrary.DbTools.Escape(Zeichnung) + "') " +
						"AND(lbw3.bbewegungtyp=1) AND (lbw3.BelegID is not null) " +
                        "LIMIT 1) AS Lieferant, " +

						"(SELECT k.Nummer " +
						"FROM Basisartikel ba3 " +
						"LEFT JOIN Varianten v3 ON (ba3.BasisartikelID = v3.BasisartikelID) " +
						"LEFT JOIN lagerbewegung lbw3 ON (v3.VariantenID = lbw3.VariantenID) " +
						"LEFT JOIN Einkaufbeleg ekb ON (lbw3.BelegID=ekb.BelegID) " +
						"LEFT JOIN Kunden k ON (ekb.GeschaeftspartnerID=k.KundenID) " +
						"WHERE (lbw3.aSeriennummer='" + DatabaseLibrary.DbTools.Escape(Serial) + "') AND (lbw3.aChargennummer='" + DatabaseLibrary.DbTools.Escape(Charge) + "') " +
						"AND (ba3.BasisartikelID = " + Artikelid + ") AND (ba3.aZeichnungsnummer = '" + DatabaseLibrary.DbTools.Escape(Zeichnung) + "') " +
						"AND(lbw3.bbewegungtyp=1) AND (lbw3.BelegID is not null) " +
                        "LIMIT 1) AS LieferantNummer, " +

						"(SELECT k.aFirm1 " +
						"FROM Basisartikel ba3 " +
						"LEFT JOIN Varianten v3 ON (ba3.BasisartikelID = v3.BasisartikelID) " +
						"LEFT JOIN lagerbewegung lbw3 ON (v3.VariantenID = lbw3.VariantenID) " +
						"LEFT JOIN Kunden k ON (ba3.DefaultHerstellerID=k.KundenID) " +
						"WHERE (lbw3.aSeriennummer='" + DatabaseLibrary.DbTools.Escape(Serial) + "') AND (lbw3.aChargennummer='" + DatabaseLibrary.DbTools.Escape(Charge) + "') " +
						"AND (ba3.BasisartikelID = " + Artikelid + ") AND (ba3.aZeichnungsnummer = '" + DatabaseLibrary.DbTools.Escape(Zeichnung) + "') " +
						"AND(lbw3.bbewegungtyp=1) AND (lbw3.BelegID is not null) " +
                        "LIMIT 1) AS Hersteller, " +

						"(SELECT k.Nummer " +
						"FROM Basisartikel ba3 " +
						"LEFT JOIN Varianten v3 ON (ba3.BasisartikelID = v3.BasisartikelID) " +
						"LEFT JOIN lagerbewegung lbw3 ON (v3.VariantenID = lbw3.VariantenID) " +
						"LEFT JOIN Kunden k ON (ba3.DefaultHerstellerID=k.KundenID) " +
						"WHERE (lbw3.aSeriennummer='" + DatabaseLibrary.DbTools.Escape(Serial) + "') AND (lbw3.aChargennummer='" + DatabaseLibrary.DbTools.Escape(Charge) + "') " +
						"AND (ba3.BasisartikelID = " + Artikelid + ") AND (ba3.aZeichnungsnummer = '" + DatabaseLibrary.DbTools.Escape(Zeichnung) + "') " +
						"AND(lbw3.bbewegungtyp=1) AND (lbw3.BelegID is not null) " +
                        "LIMIT 1) AS HerstellerNummer, " +

						"(SELECT min(lbw2.dateBewegdatum) " +
						"FROM Basisartikel ba2 " +
						"LEFT JOIN Varianten v2 ON (ba2.BasisartikelID = v2.BasisartikelID) " +
						"LEFT JOIN lagerbewegung lbw2 ON (v2.VariantenID = lbw2.VariantenID) " +
						"WHERE (lbw2.aSeriennummer='" + DatabaseLibrary.DbTools.Escape(Serial) + "') AND (lbw2.aChargennummer='" + DatabaseLibrary.DbTools.Escape(Charge) + "') " +
						"AND (ba2.BasisartikelID = " + Artikelid + ") AND (ba2.aZeichnungsnummer = '" + DatabaseLibrary.DbTools.Escape(Zeichnung) + "') " +
						"AND (lbw2.bbewegungtyp=1) AND (lbw2.FEAuftragID is not null) " +
                        "LIMIT 1) AS Herstellungsdatum "+

				"FROM Basisartikel ba " +
				"LEFT JOIN Varianten v ON (ba.BasisartikelID = v.BasisartikelID) " +
				"LEFT JOIN lagerbewegung lbw ON (v.VariantenID = lbw.VariantenID) " +
						"WHERE (lbw.aSeriennummer='" + DatabaseLibrary.DbTools.Escape(Serial) + "') AND (lbw.aChargennummer='" + DatabaseLibrary.DbTools.Escape(Charge) + "') " +
						"AND (ba.BasisartikelID = " + Artikelid + ") AND (ba.aZeichnungsnummer = '" + DatabaseLibrary.DbTools.Escape(Zeichnung) + "') " +
                        " LIMIT 1;";



            // LIMIT 1 means the loop body runs at most once; with no matching movement, no field
            // below is touched.
            using (DatabaseLibrary.DataReaderEx dr = dbconn.getResultReaderEx(sqlString))
            {
                while (dr.Read())
                {
                    if (!dr.IsDBNull("dateVersionVon"))
                    {
                        Version_von = dr.GetDateTime("dateVersionVon");
                    }
                    // Read without a null check, unlike the other columns; whatever GetString
                    // returns for a null variant suffix lands in the field.
                    Variante = dr.GetString("Variante");
                    if (!dr.IsDBNull("EKDate"))
                    {
                        EKDate = dr.GetDateTime("EKDate");
                    }

                    // Supplier and manufacturer texts fall back to an empty string when null,
                    // while the date fields below simply keep their previous value.
                    if (!dr.IsDBNull("Lieferant"))
                    {
                        Lieferant = dr.GetString("Lieferant");
                    }
                    else
                    {
                        Lieferant = "";
                    }
                    if (!dr.IsDBNull("LieferantNummer"))
                    {
                        Liferantennr = dr.GetString("LieferantNummer");
                    }
                    else
                    {
                        Liferantennr = "";
                    }
                    if (!dr.IsDBNull("Hersteller"))
                    {
                        Hersteller = dr.GetString("Hersteller");
                    }
                    else
                    {
                        Hersteller = "";
                    }
                    if (!dr.IsDBNull("HerstellerNummer"))
                    {
                        Herstellernr = dr.GetString("HerstellerNummer");
                    }
                    else
                    {
                        Herstellernr = "";
                    }
                    if (!dr.IsDBNull("Herstellungsdatum"))
                    {
                        Herstellungsdatum = dr.GetDateTime("Herstellungsdatum");
                    }

                }
            }

            // The serial and charge conditions sit in the ON clause of the movement join, not in
            // the WHERE clause. The base article and its variant are therefore found by drawing
            // number and id alone, even when no movement matches, so prices appear for items with
            // no stock history.
            using (DatabaseLibrary.DataReaderEx dr = dbconn.getResultReaderEx("SELECT v.fpPL1, v.fpPL2, v.fpPL3, v.fpPL4, v.fpPL5, v.fpPL6 " +
					"FROM Basisartikel ba LEFT JOIN Varianten v ON ba.BasisartikelID=v.BasisartikelID " +
					"LEFT JOIN Lagerbewegung lbw ON v.VariantenID=lbw.VariantenID " +
					"AND (lbw.aSeriennummer='" + DatabaseLibrary.DbTools.Escape(Serial) + "') AND (lbw.aChargennummer='" + DatabaseLibrary.DbTools.Escape(Charge) + "') " +
					"WHERE (ba.aZeichnungsnummer = '" + DatabaseLibrary.DbTools.Escape(Zeichnung) + "') AND (ba.BasisartikelID=" + Artikelid + ") LIMIT 1"))
            {
                // Each non-null price column overwrites its slot. For example, if only fpPL1 and
                // fpPL3 have values, slots 0 and 2 change and slots 1, 3, 4 and 5 keep their old
                // content.
                while (dr.Read())
                {
                    if (!dr.IsDBNull("fpPL1"))
                    {
                        VKPreis[0] = dr.GetString("fpPL1").ToString();
                    }
                    if (!dr.IsDBNull("fpPL2"))
                    {
                        VKPreis[1] = dr.GetString("fpPL2").ToString();
                    }
                    if (!dr.IsDBNull("fpPL3"))
                    {
                        VKPreis[2] = dr.GetString("fpPL3").ToString();
                    }
                    if (!dr.IsDBNull("fpPL4"))
                    {
                        VKPreis[3] = dr.GetString("fpPL4").ToString();
                    }
                    if (!dr.IsDBNull("fpPL5"))
                    {
                        VKPreis[4] = dr.GetString("fpPL5").ToString();
                    }
                    if (!dr.IsDBNull("fpPL6"))
                    {
                        VKPreis[5] = dr.GetString("fpPL6").ToString();
                    }
                }
            }
        }

        /// <summary>
        /// SQL_query always runs before output. In list mode it runs once with the single-object
        /// fields, and the per-item values are queried again while Create_MultiPrint builds the
        /// rows.
        /// </summary>
        public void Print(bool quick)
        {
            SQL_query();

            // The quick path sends the data straight to the printer with the user's stored form,
            // while the normal path opens a preview with the form chosen by Art.
            if (quick)
            {
                QuickPrint();
                return;
            }

            Print(Art);
        }

        /// <summary>
        /// Opens a non-modal preview as an MDI child with the full print DataSet. The form type is
        /// Etikett for Label and Karte for every other value, including null.
        /// </summary>
        private void Print(DruckArt druckart)
        {
            FormularModul.PreviewForm previewForm = new FormularModul.PreviewForm();
            previewForm.DataSet = Get_Print_DataSet();
            previewForm.DatenbankAnmeldung = true;
            previewForm.KomplettesDataSet = true;

            // Compared by reference against the static Label instance, so only that exact object
            // selects the label form.
            if ((object)druckart == (object)DruckArt.Label)
            {
                previewForm.Laden(FormularModul.ModulNummer.Lagermodul,
                                  2,
                                  FormularModul.FormularArt.Etikett,
                                  0,
                                  null);
            }
            else
            {
                previewForm.Laden(FormularModul.ModulNummer.Lagermodul,
                                  2,
                                  FormularModul.FormularArt.Karte,
                                  0,
                                  null);
            }

            MdiHelper.AddChild(previewForm, null);
        }

        /// <summary>
        /// Looks up a stored form for the current user and prints directly with it, falling back to
        /// a form type derived from Art.
        /// </summary>
        private void QuickPrint()
        {
            // The out parameters receive the decoded parts of each stored FormularID; GPNr is read
            // but not used when the id is encoded again.
            int ModulNummer, ArtID = 0, FormPayload = 0, GPNr;
            bool gefunden = false;
            // Every Druckerparam row of the current user is decoded in turn until one matches.
            using (DatabaseLibrary.DataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT FormularID FROM Druckerparam WHERE UserID=" + Benutzerverwaltung.User.Current.ID))
            {
                while (dr.Read())
                {
                    FormularModul.Tools.DecodeID(
                    dr.GetNullsafeInt("FormularID"),
                    out ModulNummer, out ArtID,
                    out FormPayload, out GPNr);

                    // A stored form matches only when it belongs to the stock module, has ArtID 2
                    // and is either a label or a card. The stored choice wins over Art: with Art
                    // set to Label but a stored card form, the card form is printed.
                    if (ModulNummer == (int)FormularModul.ModulNummer.Lagermodul &&
                        ArtID == 2 &&
						(FormPayload == (int)FormularModul.FormularArt.Etikett ||
                         FormPayload == (int)FormularModul.FormularArt.Karte))
                    {
                        gefunden = true;
                        break;
                    }
                }
            }

            // Without a match, the out variables still hold the parts of the last decoded row, so
            // ArtID and FormPayload are set again explicitly here.
            if (!gefunden)
            {
                ArtID = 2;
                FormPayload = (object)Art == (object)DruckArt.Label ? (int)FormularModul.FormularArt.Etikett : (int)FormularModul.FormularArt.Karte;
            }

            // The module number is always passed as Lagermodul, so the id refers to the stock
            // module's form whichever branch chose ArtID and FormPayload.
            int FormularID = FormularModul.Tools.EncodeID(
                (int)FormularModul.ModulNummer.Lagermodul,
                ArtID,
                FormPayload);

            FormularModul.KernelBase Kernel = FormularModul.KernelBase.CreateKernel(Benutzerverwaltung.User.Current);
            // Builds the DataSet the same way as the preview path, so both outputs receive the
            // same columns.
            Kernel.QuickPrint(FormularID, null, null, true, true, null, Get_Print_DataSet(), null, "");
        }

        /// <summary>
        /// Fills DT and attaches it to DS. In list mode, Create_MultiPrint adds the columns and one
        /// row per entry; otherwise the columns and a single row come from the current fields. The
        /// columns are added to DT itself, so a second call on the same object would try to add
        /// them again and to re-attach a table that already belongs to DS.
        /// </summary>
        private DataSet Get_Print_DataSet()
        {
            if (MultiPrint)
            {
                Create_MultiPrint();
                DS.Tables.Add(DT);
                return DS;
            }
            else
            {
                SET_DataTable();
                DT = Get_DataRow(DT);
                DS.Tables.Add(DT);
            }
            return DS;
        }

        private DataTable GET_DataTable()
        {
            return DT;
        }

        /// <summary>
        /// Defines the table layout that the print forms read by column name; VersionVon,
        /// Herstellungsdatum and EKDatum are typed DateTime, while MHD is typed String.
        /// </summary>
        private void SET_DataTable()
        {
            //ArtikelID
            dcArtikelID = DT.Columns.Add("ArtikelID", typeof(String));
            dcArtikelbez = DT.Columns.Add("ArtikelBezeichnung", typeof(String));
            dcArtikeln = DT.Columns.Add("Artikelnummer", typeof(String));
            dcSerial = DT.Columns.Add("Seriennummer", typeof(String));
            dcCharge = DT.Columns.Add("Chargennummer", typeof(String));
            dcZeichnung = DT.Columns.Add("Zeichnungsnummer", typeof(String));
            dcVersion = DT.Columns.Add("Version", typeof(String));
            dcVersion_Von = DT.Columns.Add("VersionVon", typeof(DateTime));
            dcVariante = DT.Columns.Add("Variante", typeof(String));
            dcbarcode = DT.Columns.Add("Barcode", typeof(String));
            dcHerstellungsDate = DT.Columns.Add("Herstellungsdatum", typeof(DateTime));
            dcMHD = DT.Columns.Add("MHD", typeof(String));
            dcBemerkungen = DT.Columns.Add("Bemerkungen", typeof(String));
            dcEKP = DT.Columns.Add("EKP", typeof(String));
            dcVKP1 = DT.Columns.Add("VKP1", typeof(String));
            dcVKP2 = DT.Columns.Add("VKP2", typeof(String));
            dcVKP3 = DT.Columns.Add("VKP3", typeof(String));
            dcVKP4 = DT.Columns.Add("VKP4", typeof(String));
            dcVKP5 = DT.Columns.Add("VKP5", typeof(String));
            dcVKP6 = DT.Columns.Add("VKP6", typeof(String));
            dcWährung = DT.Columns.Add("Waehrung", typeof(String));
            dcHerstellername = DT.Columns.Add("Herstellername", typeof(String));
            dcLieferant = DT.Columns.Add("Lieferant", typeof(String));
            dcEKDate = DT.Columns.Add("EKDatum", typeof(DateTime));
            dcHerstellernr = DT.Columns.Add("Herstellernummer", typeof(String));
            dcLieferantennr = DT.Columns.Add("Lieferantennummer", typeof(String));
        }

        /// <summary>
        /// Appends one row built from the current field values; ArtikelID is an int placed in a
        /// String column and is converted by the DataRow. VKPreis must be a six-element array at
        /// this point, because indexes 0 to 5 are read.
        /// </summary>
        private DataTable Get_DataRow(DataTable dt)
        {

            DataRow dr = dt.NewRow();
            dr[dcArtikelID] = Artikelid;
            dr[dcArtikelbez] = Artikelbezeichnung;
            dr[dcArtikeln] = Artnummer;
            dr[dcSerial] = Serial;
            dr[dcCharge] = Charge;
            dr[dcZeichnung] = Zeichnung;
            dr[dcVersion] = Version;
            dr[dcVersion_Von] = Version_von;
            dr[dcVariante] = Variante;
            dr[dcbarcode] = barcode;
            dr[dcHerstellungsDate] = Herstellungsdatum;
            dr[dcMHD] = MHD;
            dr[dcBemerkungen] = Bemerkung;
            dr[dcEKP] = EKPreis;
            dr[dcVKP1] = VKPreis[0];
            dr[dcVKP2] = VKPreis[1];
            dr[dcVKP3] = VKPreis[2];
            dr[dcVKP4] = VKPreis[3];
            dr[dcVKP5] = VKPreis[4];
            dr[dcVKP6] = VKPreis[5];
            dr[dcWährung] = Einheit;
            dr[dcHerstellername] = Hersteller;
            dr[dcLieferant] = Lieferant;
            dr[dcEKDate] = EKDate;
            dr[dcHerstellernr] = Herstellernr;
            dr[dcLieferantennr] = Liferantennr;

            // The row exists only after it is added here; NewRow alone only gives it the table's
            // schema.
            dt.Rows.Add(dr);
            return dt;
        }

        /// <summary>
        /// Adds the columns once, then for each list entry copies the entry's values into the
        /// fields, runs SQL_query and appends a row. The number of rows therefore equals the number
        /// of list entries, and an empty list gives a table with columns but no rows.
        /// </summary>
        private void Create_MultiPrint()
        {
            SET_DataTable();

            foreach (SuchergebnisObjekt iPrint in PrintArray)
            {
                Artikelid = iPrint.ArtikelID;
                Artikelbezeichnung = iPrint.Artikel.Bezeichnung;
                Artnummer = iPrint.Artikel.Artikelnummer;
                Serial = iPrint.Serial;
                Charge = iPrint.Charge;
                Zeichnung = iPrint.Zeichnungsnummer;
                Version = iPrint.Version;
                barcode = iPrint.Artikel.Barcode;
                EKPreis = iPrint.Artikel.EKP.ToString();
                SuchObjekt = iPrint;
                // These three dates and the price array are reset for each entry because SQL_query
                // leaves them untouched on null or missing data, which would otherwise carry the
                // previous entry's values into this row.
                Version_von = DateTime.MinValue;
                EKDate = DateTime.MinValue;
                Herstellungsdatum = DateTime.MinValue;
                VKPreis = new string[6];

                // Runs two queries per entry, so printing n entries costs 2n database round trips.
                SQL_query();
                DT = Get_DataRow(DT);
            }
        }

        /// <summary>
        /// Resets the article fields to empty strings and DateTime.MinValue; Art, SuchObjekt,
        /// MultiPrint, PrintArray and the table are kept. VKPreis becomes null, so VKP must be
        /// given a new six-element array before another row is built.
        /// </summary>
        public void Clear()
        {
            this.Artikelid = 0;
            this.Artikelbezeichnung = "";
            this.Artnummer = "";
            this.Serial = "";
            this.Charge = "";
            this.Zeichnung = "";
            this.Version = "";
            this.Version_von = DateTime.MinValue;
            this.Variante = "";
            this.barcode = "";
            this.Herstellungsdatum = DateTime.MinValue;
            this.MHD = DateTime.MinValue;
            this.Bemerkung = "";
            this.EKPreis = "";
            this.VKPreis = null;
            this.Einheit = "";
            this.Hersteller = "";
            this.Lieferant = "";
            this.EKDate = DateTime.MinValue;
            this.Liferantennr = "";
            this.Herstellernr = "";
        }
    }

    /// <summary>
    /// Enum-style type whose values are the static instances below; output code compares against
    /// them by reference.
    /// </summary>
    public class DruckArt : WindowsControlLibrary.Base.EnumWrapper
    {
        /// <summary>
        /// The private constructor means new values can only be declared inside this class, here
        /// the two static fields.
        /// </summary>
        private DruckArt(int id, string bez)
            : base(id, bez)
        { }
        /// <summary>
        /// Gibt ein Objekt passend zur ID zurück
        /// </summary>
        /// <param name="val">int ID der gewünschten Einheit</param>
        /// <returns>DruckArt</returns>
        public static new DruckArt GetByID(int val)
        {
            // Forwards to the base lookup with this type, so an id is resolved among the DruckArt
            // instances, for example 0 to Label and 1 to Objektkarte.
            return (DruckArt)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(DruckArt), val);
        }
        /// <summary>
        /// gibt eine Array von Objekten des Typs DruckArt zurück
        /// </summary>
        /// <returns>ein Array von DruckArt</returns>
        public static new DruckArt[] GetValues()
        {
            // Forwards to the base with typeof(DruckArt) and casts the result to a DruckArt array.
            return (DruckArt[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(DruckArt));
        }

        /// <summary>
        /// Id 0; the only value that selects the Etikett form in Print and in the QuickPrint
        /// fallback.
        /// </summary>
        public static readonly DruckArt Label = new DruckArt(0, "Label");

        /// <summary>
        /// Id 1; printed with the Karte form, like every value other than Label.
        /// </summary>
        public static readonly DruckArt Objektkarte = new DruckArt(1, "Objektkarte");

    }
}
