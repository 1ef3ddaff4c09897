/*
 * Builds, loads and stores a report of production orders in status Eingesteuert, filtered by
 * customer, article and a delivery-date range. A report either starts from filter values or is
 * read back by report ID from fertigungsauftragbericht. FertigungsaufträgeInfos runs one joined
 * query, turns each row into a LightWeightFertigungsauftragÜbersicht, appends direct sub-orders
 * with header data copied from the parent, and collects everything in faListe. For orders with an
 * outside-processing position, fremdleistungadten derives hand-over and return dates from the
 * linked purchase order. SaveReport, Update and DeleteReport write the settings and the list
 * view's tagged rows to the two report tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Berichtsgenerator.SpezialBerichte;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;
using System.Drawing;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Strukturen;
using Belege = WindowsControlLibrary.Belege;
using BELEGEABSTRACT = WaWi.Belege.Base.BelegController;

namespace PPS.Berichte
{
    /// <summary>
    /// Report of type FertigungsaufträgeBericht; dbConn, id and Typ come from SpezialBericht.
    /// </summary>
    class BerichtAuftrag : SpezialBericht
    {       
        public ZephirDate DateVon;
        public ZephirDate DateBis;
        public Kunden kunde;
        public Artikel artikel;
        /// <summary>
        /// Day count stored with the report in column eZeitspanne; null filters are stored as 0 and
        /// read back as null.
        /// </summary>
        public int kriZeitspanne;
        /// <summary>
        /// List view whose item Tags must each be a LightWeightFertigungsauftragÜbersicht;
        /// SaveReport and Update read their rows from here, not from faListe.
        /// </summary>
        public ZephirListView LVFAÜbersicht; 
        /// <summary>
        /// Filled by FertigungsaufträgeInfos; nothing in this class clears it, so each further call
        /// appends the same orders again.
        /// </summary>
        List<LightWeightFertigungsauftragÜbersicht> faListe = new List<LightWeightFertigungsauftragÜbersicht>();

        /// <summary>
        /// Creates a new report from filter values; a null customer or article means no filter on
        /// it. LVFAÜbersicht stays null and must be set before SaveReport.
        /// </summary>
        public BerichtAuftrag(Kunden kunde, Artikel artikel, ZephirDate von, ZephirDate bis, int zeitspanne)
            : base(SpezialBerichtTyp.FertigungsaufträgeBericht)
        {
            DateVon = von;
            DateBis = bis;
            this.kunde = kunde;
            this.artikel = artikel;
            this.kriZeitspanne = zeitspanne;
        }

        /// <summary>
        /// Loads stored filter settings for an existing report; the base constructor reads the
        /// report header and sets Typ.
        /// </summary>
        public BerichtAuftrag(int berichtID, AuftragübersichtListView lvFAÜbersicht)
        : base(berichtID)
        {
            if (lvFAÜbersicht == null)
                throw new ApplicationException("Listview nicht initialisiert.");

            if (this.Typ != SpezialBerichtTyp.FertigungsaufträgeBericht)
                throw new ApplicationException("Flascher Berichtstyp.");

            this.LVFAÜbersicht = lvFAÜbersicht;

            string sql = "SELECT * FROM fertigungsauftragbericht WHERE BerichtID = " + berichtID;

           
            // found starts true, meaning no row seen yet, and any row clears it; with several rows
            // the last one's values win.
            using (IDataReaderEx myReader = dbConn.getResultReaderEx(sql))
            {
                bool found = true;

                while (myReader.Read())
                {
                    int kundenID = myReader.GetInt32("KundenID");
                    
                    // A stored 0 stands for no customer filter, matching the 0 that SaveReport and
                    // Update write for null.
                    this.kunde = kundenID != 0 ? new Kunden(kundenID) : null;

                    int artikelID = myReader.GetInt32("ArtikelID");

                    this.artikel = artikelID != 0 ? Artikel.Load(artikelID) : null;

                    // A null date column leaves the field null, which FertigungsaufträgeInfos
                    // treats as an open bound.
                    if (!myReader.IsDBNull("DateVon"))
                        this.DateVon = (ZephirDate)myReader.GetDateTime("DateVon");

                    if (!myReader.IsDBNull("DateBis"))
                        this.DateBis = (ZephirDate)myReader.GetDateTime("DateBis");
                    
                    this.kriZeitspanne = myReader.GetInt32("eZeitspanne");

                    found = false;
                }
                if (found)
                    throw new ApplicationException("Datensatz nicht gefunden.");
            }
        }
        
        /// <summary>
        /// Fills faListe; when suche is true, the delivery-date range DateVon to DateBis is applied
        /// as well.
        /// </summary>
        public void FertigungsaufträgeInfos(bool suche)
        {
            
            // Liefertermin uses the position's datefaellig2 for quotation and BestellungAG
            // documents, falling back to dateLieferfrist when datefaellig2 is null or zero; other
            // types use the document's due date. LEFT JOINs keep orders without an assigned
            // document, with those columns null. Initials are built from first and last name, e.g.
            // "Paul" and "Lang" give "P. L."; a null part is skipped. CONCAT_WS drops a null
            // transport service, giving just the transport type.
            string sqlstrg = "SELECT fa.auftragid AS auftrag, " +
                                    "IF(eb.BelegTyp=" + BelegTyp.AngebotVK.GetHashCode() + " OR eb.BelegTyp=" + BelegTyp.AngebotEK.GetHashCode() + 
                                        " OR eb.BelegTyp=" + BelegTyp.BestellungAG.GetHashCode() + ", IF(bap.datefaellig2, bap.datefaellig2 ,bap.dateLieferfrist), eb.datefaellig) AS Liefertermin," +
                                    "eb.belegnummer, eb.BelegTyp," +
                                    "kd.Nummer AS kunde," +
                                    "kd.aFirm1 AS Firma," +
                                    "bap.artikelid, bap.aartikelnummer, bap.abez1,bap.akurztext, bap.fpMenge AS belegsollmenge, bap.bfix, eb.belegID, " +
                                    "CONCAT_WS('-',ta.abezeichnung, td.abezeichnung) AS Versandart, " +
                                    "CONCAT(IF(p.aVName IS NULL,'',CONCAT(SUBSTRING(p.aVName,1,1),'. ')), IF(p.aName IS NULL,'',CONCAT(SUBSTRING(p.aName, 1,1),'.'))) AS Verkäufer, " +
                                    "CONCAT(IF(u.aVName IS NULL,'',CONCAT(SUBSTRING(u.aVName, 1,1),'. ')),IF(u.aName IS NULL,'',CONCAT(SUBSTRING(u.aName,1,1),'.'))) AS Bearbeiter, " +
                                    "bla.aVersandinfo AS info " +
                            "FROM fertigungsauftrag fa " +
                            "LEFT JOIN feauftragbelegzuordnung fabz ON fabz.feauftragid = fa.auftragid " +
                            "LEFT JOIN bestellungArtikelPositionen bap ON bap.BestellungArtikelPositionenID=fabz.BestellungArtikelPositionenID " +
                            "LEFT JOIN einkaufbeleg eb ON fabz.wawibelegid=eb.belegID " +
                            "LEFT JOIN personal p ON eb.BetreuerID = p.PersID " +
                            "LEFT JOIN user u ON u.userid = eb.BearbeiterID " +
                            "LEFT JOIN kunden kd ON eb.geschaeftspartnerID=kd.kundenID " +
                            "LEFT JOIN bestellunglieferanschriften bla ON bla.BestellungLieferanschriftenID = bap.LieferanschriftID " +
                            "LEFT JOIN transportarten ta ON ta.gltransportartenid = bla.transportartid " +
                            "LEFT JOIN transportdienste td ON td.gltransportdienstid = ta.gltransportdienstid " +
                            "WHERE fa.eStatus = " + FertigungsauftragStatus.Eingesteuert.GetHashCode() + " AND fa.eArt != 2 ";
            

            // The same Liefertermin expression is repeated here because an SQL alias cannot be
            // used in WHERE. A missing bound becomes DateTime.MinValue or MaxValue, so only one
            // side limits; rows with a null Liefertermin fail the comparison and drop out.
            if (suche)
            {
                sqlstrg += " AND (IF(eb.BelegTyp=" + BelegTyp.AngebotVK.GetHashCode() + " OR eb.BelegTyp=" + BelegTyp.AngebotEK.GetHashCode() + 
                                   " OR eb.BelegTyp=" + BelegTyp.BestellungAG.GetHashCode() + ", IF(bap.datefaellig2, bap.datefaellig2 ,bap.dateLieferfrist), eb.datefaellig) >= ";
                if (this.DateVon != null)
                    sqlstrg += DbTools.ValueToDBValue(this.DateVon);
                else
                    sqlstrg += DbTools.ValueToDBValue(DateTime.MinValue);
                
                sqlstrg += " AND IF(eb.BelegTyp=" + BelegTyp.AngebotVK.GetHashCode() + " OR eb.BelegTyp=" + BelegTyp.AngebotEK.GetHashCode() + 
                                   " OR eb.BelegTyp=" + BelegTyp.BestellungAG.GetHashCode() + ", IF(bap.datefaellig2, bap.datefaellig2 ,bap.dateLieferfrist), eb.datefaellig) <= ";
                if (this.DateBis != null)
                    sqlstrg += DbTools.ValueToDBValue(this.DateBis);
                else
                    sqlstrg += DbTools.ValueToDBValue(DateTime.MaxValue);
                
                sqlstrg += " )";

            }

            // Both filters test columns of the assignment table, so orders without an assignment
            // row are excluded once a customer or article is set.
            if (this.kunde != null)
                sqlstrg += " AND fabz.KundenID = " + this.kunde.ID;

            if (this.artikel != null)
                sqlstrg += " AND fabz.VariantenID = " + artikel.VariantenID;

           
            using (DataReaderEx myReader = dbConn.getResultReaderEx(sqlstrg))
            {
                while (myReader.Read())
                {


                    // A null order ID ends the whole method, so rows after it are not read.
                    if (myReader.IsDBNull("auftrag"))
                        return;

                    LightWeightFertigungsauftragÜbersicht faÜbersicht = new LightWeightFertigungsauftragÜbersicht(myReader.GetInt32("auftrag"));

                    faÜbersicht.Verkäufer = myReader.GetString("Verkäufer");
                       
                    if (!myReader.IsDBNull("Liefertermin"))
                        faÜbersicht.Liefertermin = (ZephirDate)myReader.GetDateTime("Liefertermin");

                    faÜbersicht.VersandArt = myReader.GetString("Versandart");

                    faÜbersicht.VersandInfo = myReader.GetString("info");

                    // Prefixes the number with the document type's short sign; without a document
                    // BelegNummer stays null.
                    if (!myReader.IsDBNull("BelegTyp"))
                        faÜbersicht.BelegNummer = BelegeToolkit.BelegTypKurzzeichen((Belege.BelegTyp)myReader.GetInt32("BelegTyp")) + " " + myReader.GetString("belegnummer");


                    faÜbersicht.KundenNummer = myReader.GetString("kunde");
                    // Without a customer firm the tenant's short company name is shown instead.
                    if (myReader.IsDBNull("Firma"))
                        faÜbersicht.KundenBez = User.Current.Mandant.Firmenkurzbez;
                    else
                        faÜbersicht.KundenBez = myReader.GetString("Firma");

                    faÜbersicht.Bearbeiter = myReader.GetString("Bearbeiter");

					// Orders without a document position fall back to the number and name of the
					// order's technology.
					faÜbersicht.ArtNummer = myReader.IsDBNull("aartikelnummer") ? faÜbersicht.fa.Technologie.Nummer : myReader.GetString("aartikelnummer");
                    faÜbersicht.ArtBez = myReader.IsDBNull("abez1") ? faÜbersicht.fa.Technologie.Bezeichnung : myReader.GetString("abez1");
                    faÜbersicht.kurztext = myReader.GetString("akurztext");
                    // A null bfix counts as not fixed; any non-zero smallint counts as fixed.
                    faÜbersicht.istFix = !myReader.IsDBNull("bfix") && Convert.ToBoolean(myReader.GetInt16("bfix"));



                    if (!myReader.IsDBNull("belegsollmenge"))
                        faÜbersicht.sollMengeBeleg = myReader.GetDecimal("belegsollmenge");

                    
                    faÜbersicht.belegID = myReader.GetString("belegid");
                    // Sold quantity is the open-document total for the article, shown in the unit
                    // of the order's actual quantity.
                    if (!myReader.IsDBNull("artikelid"))
                        faÜbersicht.verkauft = new WertEinheit(this.GetVerkaufteMenge(myReader.GetInt32("artikelid")), faÜbersicht.istMenge.AktEinheit);



                    // Only orders with an outside-processing position get hand-over and return
                    // dates.
                    if (faÜbersicht.fapFremd != null)
                        fremdleistungadten(ref faÜbersicht);

                    // The parent is added before its sub-orders, so each parent row is followed by
                    // its own children.
                    this.faListe.Add(faÜbersicht);

                    // Only direct sub-orders in status Eingesteuert are added; their own
                    // sub-orders are not visited.
                    if (faÜbersicht.fa.UnterAufträge.Count != 0)
                    {
                        foreach(PPS.Fertigungsaufträge.Fertigungsauftrag fa in faÜbersicht.fa.UnterAufträge)
                        {
                            if(fa.Status == FertigungsauftragStatus.Eingesteuert)
                            {
                                // Sub-orders have no document row of their own, so header fields
                                // are copied from the parent; VersandInfo and sollMengeBeleg are
                                // not copied and keep their defaults.
                                LightWeightFertigungsauftragÜbersicht ufaÜbersicht = new LightWeightFertigungsauftragÜbersicht(fa.ID);

                                ufaÜbersicht.VersandArt = faÜbersicht.VersandArt;
                                ufaÜbersicht.Liefertermin = faÜbersicht.Liefertermin;
                                ufaÜbersicht.BelegNummer = faÜbersicht.BelegNummer;
                                ufaÜbersicht.KundenNummer = faÜbersicht.KundenNummer;
                                ufaÜbersicht.KundenBez = faÜbersicht.KundenBez;
                                ufaÜbersicht.Bearbeiter = faÜbersicht.Bearbeiter;
                                ufaÜbersicht.Verkäufer = faÜbersicht.Verkäufer;
                                    
                                ufaÜbersicht.istFix = faÜbersicht.istFix;
                                ufaÜbersicht.belegID = faÜbersicht.belegID;
                                    
                                // Article data comes from the first variant of the technology's
                                // base article, so at least one variant must exist.
                                Artikel ufaArtikel = Artikel.Load(ufaÜbersicht.fa.Technologie.BasisArtikel.Varianten[0].ID);
                                    
                                ufaÜbersicht.ArtBez = ufaArtikel.Bezeichnung;
                                ufaÜbersicht.ArtNummer = ufaArtikel.Nummer;
                                ufaÜbersicht.kurztext = ufaArtikel.BasisArtikel.KurzBeschreibung.Texte[0].Rtf;
                                // Unlike the parent, the sold quantity here uses the article's
                                // sales unit.
                                ufaÜbersicht.verkauft = new WertEinheit(this.GetVerkaufteMenge(ufaArtikel.ID), ufaArtikel.VKeinheit);

                                if (ufaÜbersicht.fapFremd != null)
                                    fremdleistungadten(ref ufaÜbersicht);

                                this.faListe.Add(ufaÜbersicht);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets abgabetermin and rückgabetermin for an order with an outside-processing position,
        /// using the first fremdleistung row of that position and the purchase order it names.
        /// </summary>
        private void fremdleistungadten(ref LightWeightFertigungsauftragÜbersicht übersicht)
        {
            string fremdleistungsql = "SELECT fl.bestellbelegid , b.bestellungartikelpositionenid, b.ePositionsTyp, b.dateFaellig2, b.dateLieferFrist " +
                                                     "FROM fremdleistung fl " +
                                                     "JOIN bestellungartikelpositionen b ON b.bestellungartikelpositionenid = fl.BAPID " +
                                                     "WHERE fl.FAPID =  " + übersicht.fapFremd.ID;


            using (IDataReaderEx myReader2 = User.Current.Datenbankverbindung.getResultReaderEx(fremdleistungsql))
            {
                if (myReader2.Read())
                {
                    // Sentinels: any earlier due date replaces MaxValue, any later return date
                    // replaces MinValue.
                    ZephirDate abholung = (ZephirDate)DateTime.MaxValue;
                    ZephirDate ruckgabe = (ZephirDate)DateTime.MinValue;

                    IBeleg bestellung = BelegController.BelegLaden(myReader2.GetInt32("bestellbelegid"));
                    List<IArtikelPosition> bpList = this.BelegBeistellungen(bestellung);

                    // With Beistellung positions, hand-over is their earliest due date; return is
                    // the latest goods-receipt document date, else the latest confirmed position
                    // due date, else the order's confirmed or plain due date.
                    if (bpList.Count != 0)
                    {
                        ArrayList bapID = new ArrayList();
                        ArrayList bestellungdateFaelligkeit = new ArrayList();

                        foreach (IArtikelPosition bp in bpList)
                        {
                            bapID.Add(bp.ID);

                            if (bp.FälligkeitsDatum < abholung)
                                abholung = bp.FälligkeitsDatum;

                            if (bp.bestFälligkeitsDatum != null)
                                bestellungdateFaelligkeit.Add(bp.bestFälligkeitsDatum);
                       }

                        // The goods-receipt list is built once for the test and again for the
                        // loop.
                        if (Wareneingänge(bapID).Count != 0)
                        {
                            foreach (FolgeArtikelPosition wep in this.Wareneingänge(bapID))
                            {
                                if (wep.Beleg.BelegDatum > ruckgabe)
                                    ruckgabe = wep.Beleg.BelegDatum;
                            }
                        }
                        else if (bestellungdateFaelligkeit.Count != 0)
                        {
                            // All Beistellung positions are compared here, including those without
                            // a confirmed due date.
                            foreach (IArtikelPosition bp in bpList)
                            {
                                if (bp.bestFälligkeitsDatum > ruckgabe)
                                    ruckgabe = bp.bestFälligkeitsDatum;
                            }
                        }
                        else
                            ruckgabe = ((ZephirDate)(bestellung.FälligkeitsDatumBestätigt == null ? bestellung.FälligkeitsDatum.Date : bestellung.FälligkeitsDatumBestätigt.Date));
                    }
                    else
                    {
                        // Without Beistellung positions, hand-over is the order date and return
                        // starts as the order's confirmed date, or its due date if none is
                        // confirmed.
                        abholung = bestellung.BelegDatum;
                        ruckgabe = ((ZephirDate)(bestellung.FälligkeitsDatumBestätigt == null ? bestellung.FälligkeitsDatum.Date : bestellung.FälligkeitsDatumBestätigt.Date));

                        if (übersicht.fapFremd.Fremdleistung != null)
                        {
                            // Each follow-up position overwrites the return date, so the last one
                            // in the list wins.
                            foreach (FolgeArtikelPosition fap in übersicht.fapFremd.Fremdleistung.FolgeArtikelPositionen)
                            {
                                ZephirDate zephirDate;
                                fap.BelegBelegNummerQuickLoad(out zephirDate);

                                ruckgabe = ((ZephirDate)(zephirDate.Date));
                            }
                        }
                    }
                    // Both dates are stored without time of day.
                    übersicht.abgabetermin = ((ZephirDate)(abholung.Date));
                    übersicht.rückgabetermin = ((ZephirDate)(ruckgabe.Date));
                }
            }
        }

        /// <summary>
        /// Returns the order's positions of type Beistellung in their original order; the list is
        /// empty if there are none.
        /// </summary>
        public List<IArtikelPosition> BelegBeistellungen(IBeleg bestellung)
        {
            List<IArtikelPosition> temp = new List<IArtikelPosition>();

            foreach (IArtikelPosition ap in bestellung.ArtikelPositionen)
            {
                if (ap.PositionsTyp == PositionsTyp.Beistellung)
                    temp.Add(ap);
            }

            return temp;
        }

        /// <summary>
        /// Collects goods-receipt follow-up positions for each position ID. foreach casts each
        /// element to int, so the ArrayList must hold boxed ints or the cast throws.
        /// </summary>
        public List<FolgeArtikelPosition> Wareneingänge(ArrayList bap)
        {
            List<FolgeArtikelPosition> wareneingänge = new List<FolgeArtikelPosition>();

            foreach (int ap in bap)
            {
                List<FolgeArtikelPosition> eb = new List<FolgeArtikelPosition>();

                eb = BelegSuche.FolgeBelegPositionenFinden(ap, BelegTyp.Wareneingang);

                // A null or empty result for one position is skipped rather than ending the
                // search.
                if (eb != null && eb.Count !=0)
                {
                    foreach (FolgeArtikelPosition fabp in eb)
                        wareneingänge.Add(fabp);
                }
            }

            return wareneingänge;
        }

        /// <summary>
        /// Sums fpMenge of positions in documents of type Offen that link to order positions of the
        /// given article. SUM returns NULL when nothing matches, which is returned as zero.
        /// </summary>
        public decimal GetVerkaufteMenge(int artikelid)
        {
            string verkauftesql = "SELECT SUM(eap.fpMenge) AS menge " +
                                  "FROM EinkaufBeleg b  " +
                                  "JOIN EinkaufArtikelPositionen eap ON b.BelegID=eap.BelegID " +
                                  "JOIN BestellungArtikelPositionen bap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID " +
                                  "WHERE b.BelegTyp=" + BelegTyp.Offen.GetHashCode() + " " +
                                    "AND bap.ArtikelID= " + artikelid;

          	using (IDataReaderEx myReader2 = User.Current.Datenbankverbindung.getResultReaderEx(verkauftesql))
            {
                if (myReader2.Read() && !myReader2.IsDBNull("menge"))
                {
                    return myReader2.GetDecimal("menge");
                }
            }

            return decimal.Zero;

        }

        /// <summary>
        /// Colour for a due date relative to the database's current date. With today the 10th and
        /// zeitspanne 3: the 10th or earlier is red, the 11th to 13th yellow, the 14th on light
        /// green. With zeitspanne 0 only red or green result.
        /// </summary>
        public static Color anzeigeFarbe(DateTime date, int zeitspanne)
        {
            DateTime heute = User.Current.Datenbankverbindung.GetDate();

      

            if (date.Date <= heute.Date)
            {
                return Color.Red;
            }
            if (heute.AddDays(zeitspanne) >= date.Date)
            {
                return Color.Yellow;
            }
            return Color.LightGreen;
        }

        /// <summary>
        /// Returns the internal list itself, so changes by callers affect this report.
        /// </summary>
        public List<LightWeightFertigungsauftragÜbersicht> LightWeightFertigungsauftragÜbersicht
        {
            get {  return this.faListe; }         
        }

        /// <summary>
        /// Removes the settings row and all list rows of this report.
        /// </summary>
        protected override void DeleteReport()
        {
            string deleteBericht = "DELETE FROM fertigungsauftragbericht WHERE BerichtID = " + this.id;
            this.dbConn.nonquery(deleteBericht);

            string deleteFaListe = "DELETE FROM fertigungsauftragberichtListe WHERE BerichtID = " + this.id;
            this.dbConn.nonquery(deleteFaListe);
        }

        /// <summary>
        /// Writes the settings and one list row per list-view item. The INSERTs name no columns, so
        /// their value order must match the tables' column order.
        /// </summary>
        protected override void SaveReport()
        {
            if (this.LVFAÜbersicht == null)
                throw new ApplicationException("Listview nicht an Bericht übergeben.");

            // A missing customer or article is stored as 0, which the loading constructor reads
            // back as null.
            int kundenid = kunde != null ? kunde.ID : 0;
            int artikelid = artikel != null ? this.artikel.ID : 0;
           
            string insert = "INSERT INTO fertigungsauftragbericht VALUES (" + this.id + ", " + kundenid + ", " + artikelid + ", " + this.kriZeitspanne + ", "
                             + DbTools.ValueToDBValue(this.DateVon) + ", " + DbTools.ValueToDBValue(this.DateBis) + ")";

            this.dbConn.nonquery(insert);

            foreach (ListViewItem lvItem in LVFAÜbersicht.Items)
            {
                LightWeightFertigungsauftragÜbersicht fa = (LightWeightFertigungsauftragÜbersicht)lvItem.Tag;

                // The outside-processing flag is written as the character 1 or 0.
                insert = "INSERT INTO FertigungsauftragBerichtListe Values (" + this.id + ", " + fa.id + ", " + DbTools.ValueToDBValue(fa.belegID) + ", " + DbTools.ValueToDBValue(fa.abgabetermin) + ", " +
                         DbTools.ValueToDBValue(fa.rückgabetermin) + ", " + (fa.fapFremd != null ? '1' : '0') + ", " + fa.termineeingegeben + ")";
                this.dbConn.nonquery(insert);
            }
            
        }

        /// <summary>
        /// Settings and list rows are written in one transaction. Existing list rows are
        /// deleted first and replaced by the current items.
        /// </summary>
        public void Update()
        { 
            // Unlike SaveReport, this does not check LVFAÜbersicht for null before reading its
            // items.
            int kundenid = kunde != null ? kunde.ID : 0;
            int artikelid = artikel != null ? this.artikel.ID : 0;

            this.dbConn.BeginTransaction();

            string update = "UPDATE fertigungsauftragBericht SET KundenID =" + kundenid + ", ArtikelID= " + artikelid + " ,eZeitspanne= " + kriZeitspanne
                              + ",DateVon= " + DbTools.ValueToDBValue(this.DateVon) + ",DateBis= " + DbTools.ValueToDBValue(this.DateBis) + " WHERE BerichtID=" + this.ID;

            this.dbConn.nonquery(update);

            // Existing list rows are removed so the inserts below do not duplicate them.
            this.dbConn.nonquery("DELETE FROM fertigungsauftragberichtListe WHERE BerichtID = ?p0", new Parameter("p0", DbType.Int32, this.id));

            foreach (ListViewItem lvItem in LVFAÜbersicht.Items)
            {
                LightWeightFertigungsauftragÜbersicht fa = (LightWeightFertigungsauftragÜbersicht)lvItem.Tag;

                // termineeingegeben is converted with Convert.ToInt16, so it is stored as 0 or 1.
                update = "INSERT INTO FertigungsauftragBerichtListe Values (" + this.id + ", " + fa.id + ", " + DbTools.ValueToDBValue(fa.belegID) + ", " + DbTools.ValueToDBValue(fa.abgabetermin) + ", " +
                         DbTools.ValueToDBValue(fa.rückgabetermin) + ", "  + (fa.fapFremd != null ? '1' : '0') + ", " + Convert.ToInt16(fa.termineeingegeben) + ")"; 
                this.dbConn.nonquery(update);
            }

            // The temporary table is dropped inside the transaction, before the commit, if it
            // exists in this connection's session.
            this.dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS temTerminen");

            this.dbConn.Commit();
        }
    }


    /// <summary>
    /// One report row: loads its production order on construction and precomputes flags and
    /// per-category target and actual times.
    /// </summary>
    public class LightWeightFertigungsauftragÜbersicht
    {
        /// <summary>
        /// Common unit all time values are converted to before summing.
        /// </summary>
        Einheit minute = EinheitenTabelle.GetEinheitByID(12);

        public int id;
        public PPS.Fertigungsaufträge.Fertigungsauftrag fa;
        /// <summary>
        /// First direct position done as outside processing, or null.
        /// </summary>
        public PPS.Fertigungsaufträge.FertigungsauftragPosition fapFremd;
        /// <summary>
        /// True once any in-house direct position has a non-zero actual quantity or actual time.
        /// </summary>
        public bool begonnen;
        public WertEinheit istMenge;
        
        public ZephirDate Liefertermin;

        public string BelegNummer;
        public string KundenNummer;
        public string KundenBez;
        public string ArtNummer;
        public string ArtBez;
        public string kurztext;
        public string VersandArt;
        public string VersandInfo;
        public string Verkäufer;
        public string Bearbeiter;
        public decimal sollMengeBeleg;
        public string belegID;
        public bool istFix;
        public ZephirDate abgabetermin;
        public ZephirDate rückgabetermin;
        public bool termineeingegeben;
        public WertEinheit verkauft;

        /// <summary>
        /// Keyed by StrukturID; values are summed times in the unit held by minute.
        /// </summary>
        public Dictionary<int, decimal> kategorienSollZeit = new Dictionary<int, decimal>();
        public Dictionary<int, decimal> kategorienIstZeit = new Dictionary<int, decimal>(); 

        /// <summary>
        /// Loading the order and walking its direct positions several times happens for each row,
        /// including each sub-order row.
        /// </summary>
        public LightWeightFertigungsauftragÜbersicht(int faID)
        {
            id = faID;
            fa = new PPS.Fertigungsaufträge.Fertigungsauftrag(faID);

            istMenge = fa.HauptPosition.IstMenge;
            
            fapFremd = enthältFremdLeistung();
            
            foreach (PPS.Fertigungsaufträge.FertigungsauftragPosition fap in fa.GetDirekteAGPositionen())
            {
                if (fap.IstEigenfertigung)
                {
                    if (fap.IstMenge.Wert != decimal.Zero || fap.IstZeit.Wert != decimal.Zero)
                    {
                        begonnen = true;
                        break;
                    }
                }
            }

            // One entry per operation-type structure; Dictionary.Add throws if the list repeats a
            // StrukturID.
            foreach(Struktur s in Struktur.GetListe(2,StrukturTyp.Arbeitsgang, User.Current))
            {
                kategorienSollZeit.Add(s.StrukturID, GetSollZeit(s));
                kategorienIstZeit.Add(s.StrukturID, GetIstZeit(s));
            }
        }

        /// <summary>
        /// Sums target times of direct positions whose operation subtype is the structure itself or
        /// nested inside it (Left and Right strictly within). Each match adds setup time plus the
        /// larger of machine and personnel time, e.g. setup 15, SollZeit 40, SollZeitMaschine 60
        /// gives 75.
        /// </summary>
        public decimal GetSollZeit(Struktur s)
        {
            decimal sollzeit;

            sollzeit = 0;
            foreach (PPS.Fertigungsaufträge.FertigungsauftragPosition fpg in fa.GetDirekteAGPositionen())
            {
                PPS.Planung.Arbeitsgänge.Arbeitsgang arbeitsgang = fpg.TechPosition.Arbeitsgang;
                if (arbeitsgang.UnterTyp != null)
                {
                    // Positions whose operation has no subtype never count toward any category.
                    if (arbeitsgang.UnterTyp.StrukturID == s.StrukturID || (arbeitsgang.UnterTyp.Left > s.Left && arbeitsgang.UnterTyp.Right < s.Right))
                    {
                        sollzeit += fpg.RüstzeitSoll.Convert(minute).Wert;

                        if (fpg.SollZeitMaschine.Convert(minute).Wert > fpg.SollZeit.Convert(minute).Wert)
                            sollzeit += fpg.SollZeitMaschine.Convert(minute).Wert;
                        else
                            sollzeit += fpg.SollZeit.Convert(minute).Wert;
                    }

                }
            }
            return sollzeit;
        }

        /// <summary>
        /// Same matching as GetSollZeit, summing actual setup time plus one actual time.
        /// </summary>
        public decimal GetIstZeit(Struktur s)
        {
            decimal abweichungistMenge;

            abweichungistMenge = 0;
            foreach (PPS.Fertigungsaufträge.FertigungsauftragPosition fpg in fa.GetDirekteAGPositionen())
            {
                PPS.Planung.Arbeitsgänge.Arbeitsgang arbeitsgang = fpg.TechPosition.Arbeitsgang;
                if (arbeitsgang.UnterTyp != null)
                {
                    if (arbeitsgang.UnterTyp.StrukturID == s.StrukturID || (arbeitsgang.UnterTyp.Left > s.Left && arbeitsgang.UnterTyp.Right < s.Right))
                    {
                        abweichungistMenge += fpg.RüstzeitIst.Convert(minute).Wert;

                        // The choice follows the target times: with SollZeitMaschine 60 above
                        // SollZeit 40, IstZeitMaschine is added even when IstZeit is larger.
                        if (fpg.SollZeitMaschine.Convert(minute).Wert > fpg.SollZeit.Convert(minute).Wert)
                            abweichungistMenge += fpg.IstZeitMaschine.Convert(minute).Wert;
                        else
                            abweichungistMenge += fpg.IstZeit.Convert(minute).Wert;
                    }
                }
            }
            return abweichungistMenge;
        }

        /// <summary>
        /// Returns the first direct position flagged IstFremdfertigung, or null when there is none.
        /// </summary>
        public PPS.Fertigungsaufträge.FertigungsauftragPosition enthältFremdLeistung()
        {
            PPS.Fertigungsaufträge.FertigungsauftragPosition fap = null;

            foreach (PPS.Fertigungsaufträge.FertigungsauftragPosition fabp in fa.GetDirekteAGPositionen())
            {
                if (fabp.IstFremdfertigung)
                {
                    fap = fabp;
                    break;
                }
            }

            return fap;
        }
    }
}
