/*
 * Imports article master data, supplier catalogue entries and supplier purchase discounts from the
 * typed KHK tables in privoTor into the article, catalogue and discount objects of the target
 * database. Artikel_Import creates or updates base articles and records each KHK article number
 * with its new IDs in dtArtikel. LieferatenArtikel_Import reads those IDs to link catalogue
 * entries and records each supplier/article pair in dtLfArtikel, which Rabatte_Import then uses to
 * attach discounts, so the three imports must run in that order for the lookups to find their
 * rows. Supplier numbers resolve through the shared dtGP cache. Every import loop advances ww's
 * progress bar, so ww must already be shown, as buGpImport_Click does for the partner import.
 */
namespace Import.KHK_Sage
{
    using DatabaseLibrary;
    using FiBuModul;
    using FiBuModul.Base;
    using PersonalModul;
    using PPS.Planung.Technologien;
    using ReWeModul;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using WaWi.Artikel.Artikelstamm;
    using WaWi.Artikel.Lagerverwaltung;
    using WaWi.Artikel.Lieferantenkatalog;
    using WaWi.Artikel.Rabatte;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.Misc;
    using WindowsControlLibrary.SpecialControls;
    using WindowsControlLibrary.SpecialControls.Einheiten;
    using WindowsControlLibrary.ZephirEinrichtung;

    public partial class KHKImportDialog : Form
    {
        /// <summary>
        /// Rebuilds the article-number index from the database, fills the KHK article and variant
        /// tables, then creates or updates one base article per KHK article of Mandant 1. It copies
        /// flags, texts, supplier, units, drawing number, six sales prices, stock and category.
        /// Failures while saving skip the row without stopping the loop.
        /// </summary>
        private void Artikel_Import()
        {
            // Base language of the current user; the Dimensionstext import writes into the
            // short-description text of this language only.
            int _Sprache = User.Current.Sprache.BasisSprachID;

            // Default storage place of the standard store; all imported stock is booked onto this
            // one place.
            LagerPlatz lp0102 = LagerManager.GetStandardLagerDefaultPlatz();
            // The three units are fetched once before the loop and reused for every row when
            // mapping the sales unit and the weight.
            Einheit kg = EinheitenTabelle.GetEinheitByID(19);
            Einheit stueck = EinheitenTabelle.GetEinheitByID(32);
            Einheit liter = EinheitenTabelle.GetEinheitByID(29);

            // Maps article number to ID for articles already in the database, so a rerun updates
            // instead of duplicating; Add throws if two variants share one number, which ends the
            // import before any row is processed.
            dictArtikelNummer = new Dictionary<string, int>(10000);
            ZephirDataTable dataTable = new ZephirDataTable(dbConn, "SELECT v.aArtikelNummer,b.BasisArtikelID FROM basisartikel b JOIN varianten v ON b.BasisArtikelID=v.BasisArtikelID");
            dataTable.First();
            while (!dataTable.EOF)
            {
                dictArtikelNummer.Add(dataTable.GetString(0), dataTable.GetInt32(1));
                dataTable.Next();
            }

            Kategorien_anlegen();

            // Both adapters load into the typed dataset, whose tables are then found below by
            // their row type rather than by name.
            kHKArtikelVariantenTableAdapter.Fill(privoTor.KHKArtikelVarianten);
            kHKArtikelTableAdapter.Fill(privoTor.KHKArtikel);

            int nRows = privoTor.Tables[0].Rows.Count;

            privoTor.KHKArtikelDataTable dt_KHKArtikel = null;
            privoTor.KHKArtikelVariantenDataTable dt_KHKArtikelVarianten = null;
            foreach (DataTable dt in privoTor.Tables)
            {
                if (dt is privoTor.KHKArtikelDataTable)
                    dt_KHKArtikel = dt as privoTor.KHKArtikelDataTable;
                else if (dt is privoTor.KHKArtikelVariantenDataTable)
                    dt_KHKArtikelVarianten = dt as privoTor.KHKArtikelVariantenDataTable;
            }

            #region nach Artikeln
            // One pass per KHK article; rows of other Mandant values still advance the progress
            // bar but are otherwise ignored.
            foreach (DataRow row in dt_KHKArtikel.Rows)
            {
                ww.progressBar1.PerformStep();
                // Lets the wait window repaint during the long synchronous loop.
                Application.DoEvents();

                privoTor.KHKArtikelRow Artikel = row as privoTor.KHKArtikelRow;
                if (Artikel.Mandant == 1)
                {
                    // Only the first matching variant row is used; the article number is inserted
                    // unquoted into the filter expression.
                    DataRow[] vv = dt_KHKArtikelVarianten.Select("ArtikelNummer=" + Artikel.Artikelnummer);

                    privoTor.KHKArtikelVariantenRow var = (vv != null && vv.Length > 0) ? vv[0] as privoTor.KHKArtikelVariantenRow : null;

                    int vid;
                    BasisArtikel bsa;
                    bool bNew;
                    // A known number reopens the stored article in edit mode; otherwise a new base
                    // article is created and remembered through bNew for indexing after Save.
                    if (dictArtikelNummer.TryGetValue(Artikel.Artikelnummer, out vid))
                    {
                        bsa = new BasisArtikel(User.Current, vid);
                        bsa.QueryEditmode();
                        bNew = false;
                    }
                    else
                    {
                        bsa = new BasisArtikel(User.Current);
                        bNew = true;
                    }

                    WaWi.Artikel.Artikelstamm.Artikel artikel = bsa.DefaultVariante;

                    bool GewichtMap = Artikel.IsGewichtseinheitNull();

                    #region .. Artikel ..
                    bsa.Archiv = Artikel.Aktiv == 0;
                    // Manufacturing flag or any non-zero BOM type gives a production article;
                    // otherwise the one-off flag chooses between one-off and goods article.
                    bsa.ArtikelTyp = (Artikel.IstFertigungsartikel == 1 || Artikel.Stuecklistentyp != 0) ? ArtikelTyp.Produktionsartikel : (Artikel.IstEinmalartikel == 1 ? ArtikelTyp.EinmalArtikel : ArtikelTyp.Warenartikel);
                    bsa.Bestandführung = Artikel.Lagerfuehrung != 0;
                    bsa.ChargenNrVerw = Artikel.Chargenpflicht == 1 ? ChargenNrVerw.LagerPlusVerkauf : ChargenNrVerw.Keine;
                    bsa.EkEinheit = new WaWiEinheit(Artikel.Lagermengeneinheit);
                    bsa.EkpSchema = EkpSchema.EkpManuell;
                    if (!Artikel.IsMemoNull())
                        bsa.Infofeld = Artikel.Memo;
                    // Reuses the short-description entry of the base language if one exists,
                    // otherwise constructs one, and in both cases replaces its RTF with the
                    // converted Dimensionstext.
                    if (!Artikel.IsDimensionstextNull())
                    {
                        SprachText st = null;
                        bool bFound = false;
                        string texum = Artikel.Dimensionstext;
                        foreach (SprachText ttmpx in bsa.KurzBeschreibung.Texte)
                        {
                            if (ttmpx.SprachID == _Sprache)
                            {
                                st = ttmpx;
                                bFound = true;
                                break;
                            }
                        }
                        if (!bFound)
                            st = new SprachText(bsa.KurzBeschreibung, _Sprache, texum);
                        st.Rtf = Converter.ConvertTextToRtf(texum, SchriftartVoreinstellungen.ArtikelTexte);
                    }

                    bsa.LagerplatzFührung = Artikel.Lagerplatzzuordnung != 0;
                    if (!Artikel.IsHauptlieferantNull())
                    {
                        int lfid;
                        // The first character of the supplier number is dropped before the lookup.
                        // A miss queries the kunden table by number and caches the result even
                        // when nothing is found (-1), so later articles with the same supplier
                        // skip the query.
                        string sGp = Artikel.Hauptlieferant.Substring(1);
                        DataRow rGp = dtGP.Rows.Find(sGp);
                        if (rGp != null)
                            lfid = (int)rGp["ZpAvGPID"];
                        else
                        {
                            // A number that does not parse as long is never queried and ends up as
                            // -1.
                            object o = long.TryParse(sGp, out long nGp) ? dbConn.getScalar("SELECT KundenID FROM kunden WHERE eTyp=2 AND Nummer=" + nGp) : null;
                            lfid = (o != null) ? Convert.ToInt32(o) : -1;

                            rGp = dtGP.NewRow();
                            rGp["KHKGPNummer"] = sGp;
                            rGp["Firma1"] = "";
                            rGp["Firma2"] = "";
                            rGp["ZpAvGPID"] = lfid;
                            dtGP.Rows.Add(rGp);
                        }
                        bsa.LieferantID = lfid;
                    }

                    // Stock per storage place follows stock keeping; negative stock is allowed and
                    // raises no warning.
                    bsa.MLFührung = bsa.Bestandführung;
                    bsa.Negativbestandwarnung = false;
                    bsa.NegativbestandZulassen = true;
                    bsa.PositionsRabatt = Artikel.IstRabattfaehig != 0;
                    bsa.Provision = Artikel.IstProvisionierbar != 0;
                    bsa.VkEinheit = new WaWiEinheit(Artikel.Lagermengeneinheit ?? "");

                    // Only "kg" (exact case), "stk" and "l" (any case) set a production unit; any
                    // other sales unit leaves PPSEinheit as it was.
                    if (bsa.VKEinheit == "kg")
                        bsa.PPSEinheit = kg;
                    else if (bsa.VKEinheit.ToLower() == "stk")
                        bsa.PPSEinheit = stueck;
                    else if (bsa.VKEinheit.ToLower() == "l")
                        bsa.PPSEinheit = liter;

                    bsa.Webshop = false;
                    if (!Artikel.IsZeichnungsnummerNull())
                        bsa.Zeichnungsnummer = Artikel.Zeichnungsnummer;
                    #endregion

                    artikel.Artikelnummer = Artikel.Artikelnummer;
                    if (!var.IsEANNummerNull())
                        artikel.Barcode = var.EANNummer;
                    artikel.Bezeichnung = Artikel.Bezeichnung1;
                    if (!Artikel.IsBezeichnung2Null())
                        artikel.Beschreibung = Artikel.Bezeichnung2;

                    // Last purchase price wins; when it is 0 the calculated purchase price is used
                    // instead.
                    decimal dbEKPmanuell = var.LetzterEK;
                    artikel.EKPmanuell = (dbEKPmanuell == 0) ? var.KalkulatorischerEK : dbEKPmanuell;

                    if (GewichtMap)
                        artikel.Gewicht = new WertEinheit(var.Gewicht, kg);

                    if (!Artikel.IsHArtikelnummerNull())
                        artikel.Herstellernummer = Artikel.HArtikelnummer;
                    #region .. Bezeichnung ..
                    // A trailing 15-character drawing number is moved out of the name, e.g. "Welle
                    // 123456-1234-123" gives drawing number "123456-1234-123" and name "Welle"; a
                    // trailing "W" plus seven digits is handled the same way with 8 characters.
                    if (Regex.IsMatch(artikel.Bezeichnung, @"[0-9]{6}-[0-9]{4}-[0-9]{3}$"))
                    {
                        bsa.Zeichnungsnummer = artikel.Bezeichnung.Substring(artikel.Bezeichnung.Length - 15, 15).Trim();
                        artikel.Bezeichnung = artikel.Bezeichnung.Substring(0, artikel.Bezeichnung.Length - 15).Trim();
                    }
                    else if (Regex.IsMatch(artikel.Bezeichnung, @"W[0-9]{7}$"))
                    {
                        bsa.Zeichnungsnummer = artikel.Bezeichnung.Substring(artikel.Bezeichnung.Length - 8, 8).Trim();
                        artikel.Bezeichnung = artikel.Bezeichnung.Substring(0, artikel.Bezeichnung.Length - 8).Trim();
                    }

                    // Only when the name yielded no drawing number is the description searched:
                    // first at its end, then at its start, then anywhere, then for the W form at
                    // end or start.
                    if (bsa.Zeichnungsnummer.Trim() == "" && artikel.Beschreibung.Trim() != "")
                    {
                        if (Regex.IsMatch(artikel.Beschreibung, @"[0-9]{6}-[0-9]{4}-[0-9]{3}$"))
                        {
                            bsa.Zeichnungsnummer = artikel.Beschreibung.Substring(artikel.Beschreibung.Length - 15, 15).Trim();
                            artikel.Beschreibung = artikel.Beschreibung.Substring(0, artikel.Beschreibung.Length - 15).Trim();
                        }
                        else if (Regex.IsMatch(artikel.Beschreibung, @"^[0-9]{6}-[0-9]{4}-[0-9]{3}"))
                        {
                            bsa.Zeichnungsnummer = artikel.Beschreibung.Substring(0, 15).Trim();
                            string tmpbes = artikel.Beschreibung.Substring(15, artikel.Beschreibung.Length - 15);
                            // A suffix glued to the number by "/", "(" or "-" is kept up to the
                            // first space, e.g. "123456-1234-123/A Deckel" gives
                            // "123456-1234-123/A" and description "Deckel".
                            if (tmpbes.StartsWith("/") || tmpbes.StartsWith("(") || tmpbes.StartsWith("-"))
                            {
                                string[] tmpbesA = tmpbes.Split(new char[] { ' ' }, 2);
                                bsa.Zeichnungsnummer += tmpbesA[0];
                                tmpbes = (tmpbesA.Length == 1) ? "" : tmpbesA[1].Trim();
                            }
                            artikel.Beschreibung = tmpbes.Trim();
                        }
                        else if (Regex.IsMatch(artikel.Beschreibung, @"[0-9]{6}-[0-9]{4}-[0-9]{3}"))
                        {
                            Match m = Regex.Match(artikel.Beschreibung, @"[0-9]{6}-[0-9]{4}-[0-9]{3}");
                            bsa.Zeichnungsnummer = artikel.Beschreibung.Substring(m.Index, 15).Trim();
                            string tmpbes1 = artikel.Beschreibung.Substring(0, m.Index).Trim();
                            // A bare "Z.-Nr.:" label in front of the number is dropped so it does
                            // not remain as description text.
                            if (tmpbes1 == "Z.-Nr.:")
                                tmpbes1 = "";
                            string tmpbes2 = artikel.Beschreibung.Substring(m.Index + 15, artikel.Beschreibung.Length - m.Index - 15);
                            if (tmpbes2.StartsWith("/") || tmpbes2.StartsWith("(") || tmpbes2.StartsWith("-"))
                            {
                                string[] tmpbesA = tmpbes2.Split(new char[] { ' ' }, 2);
                                bsa.Zeichnungsnummer += tmpbesA[0];
                                tmpbes2 = (tmpbesA.Length == 1) ? "" : tmpbesA[1].Trim();
                            }
                            artikel.Beschreibung = (tmpbes1 + tmpbes2).Trim();
                        }
                        else if (Regex.IsMatch(artikel.Beschreibung, @"W[0-9]{7}$"))
                        {
                            bsa.Zeichnungsnummer = artikel.Beschreibung.Substring(artikel.Beschreibung.Length - 8, 8).Trim();
                            artikel.Beschreibung = artikel.Beschreibung.Substring(0, artikel.Beschreibung.Length - 8).Trim();
                        }
                        else if (Regex.IsMatch(artikel.Beschreibung, @"^W[0-9]{7}"))
                        {
                            bsa.Zeichnungsnummer = artikel.Beschreibung.Substring(0, 8).Trim();
                            artikel.Beschreibung = artikel.Beschreibung.Substring(8, artikel.Beschreibung.Length - 8).Trim();
                        }
                    }
                    #endregion

                    // Six price levels are marked up from the purchase price by 30, 25, 20, 15, 10
                    // and 5 percent, each rounded by Round_1c; a purchase price of 10.00 gives
                    // 13.00, 12.50, 12.00, 11.50, 11.00 and 10.50. With no purchase price all six
                    // are 0.
                    decimal[] preise = artikel.PreisListe;
                    if (artikel.EKPmanuell == 0)
                    {
                        preise[0] =
                        preise[1] =
                        preise[2] =
                        preise[3] =
                        preise[4] =
                        preise[5] = 0;
                    }
                    else
                    {
                        preise[0] = WindowsControlLibrary.FMath.Round_1c(artikel.EKPmanuell * (decimal)1.30);
                        preise[1] = WindowsControlLibrary.FMath.Round_1c(artikel.EKPmanuell * (decimal)1.25);
                        preise[2] = WindowsControlLibrary.FMath.Round_1c(artikel.EKPmanuell * (decimal)1.20);
                        preise[3] = WindowsControlLibrary.FMath.Round_1c(artikel.EKPmanuell * (decimal)1.15);
                        preise[4] = WindowsControlLibrary.FMath.Round_1c(artikel.EKPmanuell * (decimal)1.10);
                        preise[5] = WindowsControlLibrary.FMath.Round_1c(artikel.EKPmanuell * (decimal)1.05);
                    }

                    artikel.Gebindeverwaltung = false;

                    try
                    {
                        #region .. save & create ..
                        bsa.Save();
                        // New articles are indexed only after a successful save, so a later row
                        // with the same number reopens this article.
                        if (bNew) dictArtikelNummer.Add(artikel.Artikelnummer, bsa.ArtikelID);

                        #region .. Bestand Aufbuchen ..
                        decimal Bestand = var.Lagerbestand;
                        // Stock is booked for stock-kept articles and for any non-zero stock even
                        // when stock keeping is off.
                        if (bsa.Bestandführung || Bestand != 0)
                        {
                            // Values beyond the database range are clamped, and a notification
                            // names the article.
                            if (Bestand < -9999999999.9999m)
                            {
                                Bestand = -999999999.9999m;
                                ZephirEvents.Notification(Sprachtools.Translate("Der Bestand für die Artikel-Nr. '{0}'ist zu klein für die Datenbank und wird auf -999.999.999,9999 begrenzt.", artikel.Artikelnummer));
                            }
                            else if (Bestand > 9999999999.9999m)
                            {
                                Bestand = 999999999.9999m;
                                ZephirEvents.Notification(Sprachtools.Translate("Der Bestand für die Artikel-Nr. '{0}'ist zu groß für die Datenbank und wird auf 999.999.999,9999 begrenzt.", artikel.Artikelnummer));
                            }

                            LagerVariante LagerVar = new LagerVariante(artikel, lp0102);
                            // A rejected quantity or failed booking is ignored, yet the two UPDATE
                            // statements below still write the imported value directly into the
                            // variant and storage variant stock.
                            try
                            {
                                ZephirEinrichtung.GetEinrichtung().TestMengenangabe(Bestand + LagerVar.Bestand);
                                LagerVar.ImportOnly_BestandAnpassen2(Bestand, true);
                            }
                            catch { }
                            string tmpBest = DbTools.ValueToDBValue(Bestand);
                            dbConn.nonquery("UPDATE varianten SET fpBestand=" + tmpBest + " WHERE variantenid=" + artikel.VariantenID);
                            dbConn.nonquery("UPDATE lagervariante SET fpBestand=" + tmpBest + " WHERE LagervarianteID=" + LagerVar.ID);
                        }
                        #endregion

                        // Records KHK number to base article and variant IDs once;
                        // LieferatenArtikel_Import reads this table to link catalogue entries.
                        DataRow rArt = dtArtikel.Rows.Find(Artikel.Artikelnummer);
                        if (rArt == null)
                        {
                            rArt = dtArtikel.NewRow();
                            rArt["KHKArtikelNummer"] = Artikel.Artikelnummer;
                            rArt["ZpAvArtikelID"] = bsa.ID;
                            rArt["ZpAvVariantenID"] = artikel.ID;
                            dtArtikel.Rows.Add(rArt);
                        }

                        #region fp
                        // Production articles without a technology (ID 0 or -1) get a new
                        // Technologie built from the variant; if the variant then has an ID, the
                        // mapping row stores the variant ID. All errors here are swallowed.
                        if (bsa.ArtikelTyp == ArtikelTyp.Produktionsartikel)
                        {
                            try
                            {
                                if (artikel.TechnologieID == 0 || artikel.TechnologieID == -1)
                                {
                                    Technologie tech = new Technologie(artikel);
                                }
                                if (artikel.TechnologieID != 0 && artikel.TechnologieID != -1 && rArt != null)
                                {
                                    try { rArt["ZpAvTechID"] = artikel.ID; }
                                    catch { }
                                }
                            }
                            catch { }
                        }
                        #endregion

                        #region .. Kategorie ..
                        int nKatZP;
                        // Assigns the category only when the article group parses as an integer
                        // and appears in artikelGruppenKHK; REPLACE INTO overwrites an existing
                        // row with the same key, so reruns do not fail on duplicates.
                        if (!Artikel.IsArtikelgruppeNull() && int.TryParse(Artikel.Artikelgruppe, out int nKat) && artikelGruppenKHK.TryGetValue(nKat, out nKatZP))
                        {
                            dbConn.nonquery(string.Format("REPLACE INTO artikelkategorienzuordnung (KategorienID,BasisArtikelID,bStruktur) VALUES ({0},{1},0)", nKatZP, bsa.ID));
                        }
                        #endregion

                        #endregion
                    }
                    catch (Exception ex)
                    {
                        // The message is only kept in a local; the row is skipped and the loop
                        // continues.
                        string Fehler = ex.Message;
                    }
                    finally
                    {
                        // Runs after success and failure alike so the article does not stay in
                        // edit mode; errors from leaving are ignored.
                        try { bsa.LeaveEditmode(); }
                        catch { }
                    }
                }
            }
            #endregion

        }

        #region LieferatenArtikel
        /// <summary>
        /// Creates or updates one supplier catalogue entry per KHK supplier-article row of Mandant
        /// 1 whose supplier starts with "K", using dtArtikel for the article IDs and dtGP for the
        /// supplier ID, and records each pair in dtLfArtikel.
        /// </summary>
        private void LieferatenArtikel_Import()
        {
            int _Sprache = User.Current.Sprache.BasisSprachID;

            LagerPlatz lp0102 = LagerManager.GetStandardLagerDefaultPlatz();
            Einheit kg = EinheitenTabelle.GetEinheitByID(19);
            // Supplier numbers below this value get a trailing "0" before they are looked up in
            // kunden.
            int KundenNrStandard = MinKontokorrentNummer();

            dictArtikelNummer = new Dictionary<string, int>(10000);
            ZephirDataTable dataTable = new ZephirDataTable(dbConn, "SELECT v.aArtikelNummer,b.BasisArtikelID FROM basisartikel b JOIN varianten v ON b.BasisArtikelID=v.BasisArtikelID");
            dataTable.First();
            while (!dataTable.EOF)
            {
                dictArtikelNummer.Add(dataTable.GetString(0), dataTable.GetInt32(1));
                dataTable.Next();
            }

            kHKArtikelLieferantTableAdapter.Fill(privoTor.KHKArtikelLieferant);

            foreach (DataRow row in privoTor.KHKArtikelLieferant.Rows)
            {
                ww.progressBar1.PerformStep();
                Application.DoEvents();

                privoTor.KHKArtikelLieferantRow arel = row as privoTor.KHKArtikelLieferantRow;
                if (arel.Mandant == 1)
                {
                    if (arel.Lieferant.StartsWith("K"))
                    {
                        int ArtikelID = 0;
                        int VariantenID = 0;

                        // Articles missing from dtArtikel leave both IDs at 0, so the entry is
                        // saved without a variant.
                        DataRow rArt = dtArtikel.Rows.Find(arel.Artikelnummer);
                        if (rArt != null)
                        {
                            ArtikelID = (int)rArt["ZpAvArtikelID"];
                            VariantenID = (int)rArt["ZpAvVariantenID"];
                        }

                        #region .. existiert schon ..
                        Lieferantenkatalog lik;
                        string _lnr = arel.Lieferant;
                        // dtLfArtikel is keyed by the full KHK supplier number, prefix included,
                        // plus article number.
                        DataRow rLf = dtLfArtikel.Rows.Find(new object[] { _lnr, arel.Artikelnummer });
                        if (rLf != null)
                        {
                            lik = new Lieferantenkatalog((int)rLf["ZpAvLfArtikelID"]);
                            lik.QueryEditmode();
                        }
                        else
                        {
                            lik = new Lieferantenkatalog();
                            // The variant is set only on new entries; an existing entry keeps its
                            // variant.
                            lik.VariantenID = VariantenID;
                        }
                        #endregion

                        #region .. GP aus Cache lesen oder laden ..
                        // For example, with a limit of 1000, "K123" gives cache key "123" and
                        // query number "1230"; a number that does not parse throws here, outside
                        // the try below.
                        _lnr = _lnr.Substring(1);
                        int LieferantID;
                        string _lnrs = _lnr;
                        if (Convert.ToInt32(_lnr) < KundenNrStandard)
                            _lnrs += "0";

                        // The cache uses the unpadded number while the query uses the padded one.
                        DataRow rGp = dtGP.Rows.Find(_lnr);
                        if (rGp == null)
                        {
                            object o = dbConn.getScalar("SELECT KundenID FROM kunden WHERE eTyp=2 AND Nummer=" + _lnrs);
                            LieferantID = (o != null) ? Convert.ToInt32(o) : -1;
                            rGp = dtGP.NewRow();
                            rGp["KHKGPNummer"] = _lnr;
                            rGp["Firma1"] = "";
                            rGp["Firma2"] = "";
                            rGp["ZpAvGPID"] = LieferantID;
                            dtGP.Rows.Add(rGp);
                        }
                        else
                            LieferantID = (int)rGp["ZpAvGPID"];

                        // A cached 0 or -1, for example left by Artikel_Import, triggers a fresh
                        // query with the padded number.
                        if (LieferantID == 0 || LieferantID == -1)
                        {
                            object o = dbConn.getScalar("SELECT KundenID FROM kunden WHERE eTyp=2 AND Nummer=" + _lnrs);
                            LieferantID = (o != null) ? Convert.ToInt32(o) : -1;
                        }
                        #endregion

                        lik.LieferantenID = LieferantID;
                        if (!arel.IsBestellnummerNull())
                            lik.Bestellnummer = arel.Bestellnummer;

                        #region .. Artikelinfo aus eigenem Stamm laden ..
                        // Catalogue names are copied from the article as stored in the database,
                        // not from the KHK row.
                        Artikel na = Artikel.Load(VariantenID);
                        lik.Bezeichnung1 = na.Bezeichnung;
                        lik.Bezeichnung2 = na.Beschreibung;
                        lik.MinBestellmenge = arel.IsMindestbestellmengeNull() ? 0 : arel.Mindestbestellmenge;
                        #endregion

                        lik.WaWiEinheit = new WaWiEinheit(arel.Einkaufsmengeneinheit);
                        lik.Einkaufspreis = arel.IsEinzelpreisNull() ? 0 : arel.Einzelpreis;
                        // Maps the price unit to a quantity per price as a power of ten: 1 gives
                        // 1, 2 gives 10, 3 gives 100.
                        lik.MengeProPreis = (decimal)Math.Pow(10, arel.PreiseinheitEK - 1);

                        try
                        {
                            lik.Save();

                            // Adds the pair only once, so reruns and duplicate rows do not create
                            // a second mapping row.
                            if (!dtLfArtikel.Rows.Contains(new object[] { arel.Lieferant, arel.Artikelnummer }))
                            {
                                DataRow rLieArt = dtLfArtikel.NewRow();
                                rLieArt["KHKLfNummer"] = arel.Lieferant;
                                rLieArt["KHKArtikelNummer"] = arel.Artikelnummer;
                                rLieArt["KHKBestellnummer"] = lik.Bestellnummer;
                                rLieArt["ZpAvLieferantID"] = lik.LieferantenID;
                                rLieArt["ZpAvLfArtikelID"] = lik.ID;
                                rLieArt["ZpAvArtikelID"] = ArtikelID;
                                rLieArt["ZpAvVariantenID"] = VariantenID;
                                dtLfArtikel.Rows.Add(rLieArt);
                            }
                        }
                        catch (Exception ex)
                        {
                            string Fehler = ex.Message;
                            // A failed save leaves edit mode; the row is not recorded in
                            // dtLfArtikel.
                            try { lik.LeaveEditmode(); }
                            catch { }
                        }

                    }
                }
            }

            // Catalogue entries whose order number is still empty receive the article number of
            // their variant.
            dbConn.nonquery("UPDATE lieferantenartikelstamm,varianten SET lieferantenartikelstamm.aBestellnummer=varianten.aArtikelNummer WHERE lieferantenartikelstamm.VariantenID=varianten.VariantenID AND LENGTH(lieferantenartikelstamm.aBestellnummer)=0");
        }
        #endregion

        /// <summary>
        /// Creates one purchase discount per KHK supplier price row, with its minimum quantity and
        /// unit price. Supplier and catalogue article are resolved through dtGP and dtLfArtikel,
        /// and rows without matches are saved without those links. Nothing here catches errors, so
        /// one failing row ends the import.
        /// </summary>
        private void Rabatte_Import()
        {
            RabattCollection rc = new RabattCollection();

            kHKArtikelLieferantPreise.Fill(privoTor.KHKArtikelLieferantPreise);

            int i = 0;
            // The bar moves by 10 once every 10 rows instead of once per row.
            ww.progressBar1.Step = 10;

            int lfMinNummer = MinKontokorrentNummer();
            foreach (DataRow row in privoTor.KHKArtikelLieferantPreise.Rows)
            {
                if (++i >= 10)
                {
                    ww.progressBar1.PerformStep();
                    Application.DoEvents();
                    i = 0;
                }

                privoTor.KHKArtikelLieferantPreiseRow ap = row as privoTor.KHKArtikelLieferantPreiseRow;
                Rabatt r = new Rabatt(rc);
                r.WaWiBereich = WaWiBereich.Einkauf;
                r.Menge = ap.AbMenge;
                // The padded number (trailing "0" below the limit) is used as the dtGP key here.
                string ln = ap.Lieferant.Substring(1);
                if (Convert.ToInt32(ln) < lfMinNummer)
                    ln += "0";
                DataRow rGp = dtGP.Rows.Find(ln);
                if (rGp != null)
                    r.LieferantID = (int)rGp["ZpAvGPID"];

                // Links the discount to the catalogue entry and sets its article to the variant ID
                // stored for that pair.
                DataRow rLieArt = dtLfArtikel.Rows.Find(new object[] { ap.Lieferant, ap.Artikelnummer });
                if (rLieArt != null)
                {
                    int katid = (int)rLieArt["ZpAvLfArtikelID"];
                    r.ImportOnly_SetKatalogartikelID(katid, dbConn.Database);
                    r.ArtikelID = (int)rLieArt["ZpAvVariantenID"];
                }

                int nx = r.KatalogartikelID;
                // The price source is fixed to -1 and the row's unit price is stored as the value.
                r.PreisQuelle = -1;
                r.Wert = ap.Einzelpreis;
                r.Save(true);
            }
        }

        /// <summary>
        /// After confirmation, shows a wait window and runs the payment terms import and then the
        /// debtor/creditor import while cache events are collected.
        /// </summary>
        private void buGpImport_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, Sprachtools.Translate("Möchten sie den Geschäftspartner-Import starten"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                ww = new WarteWin(Sprachtools.Translate("Geschäftspartner-Import..."), false);
                // Step 1 with maximum 810 sets the bar's scale for the two imports.
                ww.progressBar1.Maximum = 810;
                ww.progressBar1.Step = 1;
                try
                {
                    ww.Show();
                    // Paired with EndCacheEvents in the finally block, so collection ends even
                    // when an import throws.
                    ZephirEvents.BeginCacheEvents();
                    Zahlungskonditionen_Import();
                    Deb_Kred_itor_Import();
                }
                finally
                {
                    // Clears the shared window field after closing so no later loop keeps updating
                    // the closed window.
                    ww.Close();
                    ww = null;
                    ZephirEvents.EndCacheEvents(this);
                }
            }
        }
    }
}
