/*
 * Imports the rows of the Katalogartikelpreise table as tiered purchase prices for supplier
 * catalog articles. Up to three categories on a row, plus an optional supplier number, choose the
 * catalog articles, and that choice carries over to the following rows. A row with a thickness
 * supplies up to three price tiers, and tier N is applied to the articles of category N whose
 * thickness matches. For each such article it sets the base price, reuses or creates fixed-price
 * entries per quantity level and ends all other entries on the day before. After all rows it ends
 * the open entries of articles that were chosen but never priced, and it returns the name of the
 * log file that collected every problem.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Import.DataSetKlassen.WaWi;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WaWi.Artikel.Rabatte;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Geschäftspartner;

namespace Import.ImportFactorys.WaWi
{
    public partial class WaWiImport
    {
        public static String ImportKatalogartikelpreise(WaWiDataSet WawiDS)
        {
            // The article cache stays switched on for the whole import and is switched off again
            // in the finally block, whether the import succeeds or throws.
            global::WaWi.Artikel.Artikelstamm.Artikel.CacheDataFromDB = true;
            // Every catalog article that any price tier looked at, keyed by its ID so each is
            // stored once. The first object added for an ID is the one kept.
            SortedList<int, Lieferantenkatalog> ListeAllerKatalogartikel = new SortedList<int, Lieferantenkatalog>();
            // IDs of catalog articles that received at least one price. After the row loop, the
            // articles in ListeAllerKatalogartikel but not here get their open entries ended.
            SortedList<int, int> ListeBenutzteKatalogartikel = new SortedList<int, int>();

            DB_Connection dbc = User.Current.Datenbankverbindung;
            // Starts as the dummy transaction, so t always holds an object even before the first
            // row opens a real one.
            IDbTransaction t = DatabaseLibrary.DummyTransaction.Instance;
            Fehlerdatei fe = null;
            ProgressDialog3 pdg = null;
            // Set only after BeginCacheEvents has returned, so the finally block calls
            // EndCacheEvents only when the begin call actually took place.
            bool cacheEventsAktiv = false;
            try
            {
                // The same name is returned at the end, so the caller can locate this log.
                fe = new Fehlerdatei("Katalogartikelpreiselog");

                ZephirEvents.BeginCacheEvents();
                cacheEventsAktiv = true;

                pdg = new ProgressDialog3();
                pdg.SetMaximum(WawiDS.Katalogartikelpreise.Rows.Count);
                pdg.Show();
                int i = 0;
                // Read once from the database, so every row uses the same valid-from date and the
                // same "day before" cutoff, even if the import runs past midnight.
                DateTime datum = User.Current.Datenbankverbindung.GetDate();
                // All three selections start empty and without a supplier, so price rows that come
                // before any category row find no articles.
                WaWiImport.ArtikelAusKategorien ka1 = new WaWiImport.ArtikelAusKategorien(new List<int>(), null, fe);
                WaWiImport.ArtikelAusKategorien ka2 = new WaWiImport.ArtikelAusKategorien(new List<int>(), null, fe);
                WaWiImport.ArtikelAusKategorien ka3 = new WaWiImport.ArtikelAusKategorien(new List<int>(), null, fe);
                global::WaWi.Geschäftspartner.Lieferant l = null;
                // These nine values are loaded again for each of the three tiers. The "Bis" values
                // are never used as prices, only as the Menge thresholds of the entries.
                decimal pI_I_Einzelpl1, pI_I_HalbePAl1, pI_I_HalbePAlBis1, pI_I_PAl1, pI_I_PAl1Bis, pI_I_GPAl1, pI_I_GPAl1Bis, pI_I_SuperPAl1, pI_I_SuperPAl1Bis;
                // Holds the previous row's state when the next row starts, which lets the code
                // spot the step from a thickness row to a row without a thickness.
                bool preiseEnthalten = false;
                // Records whether the current block has named a usable category so far. It stays
                // set across rows until a new block resets it.
                bool artikelGefunden = false;
                // A header line for the CSV-style lines written for price rows that set no price.
                // The column order matches the interpolated line written further down.
                fe.Hinzufügen("LieferantenNummer,Kategorie1,Stärke,KostenProEinzelplatte1,KostenProPalette1,KostenProPalette1Bis,KostenProHalbePalette1,KostenProHalbePalette1Bis");
                // The progress text and the "Zeile" number in the log count from 1, one ahead of
                // the row index s.
                for (int s = 0; s < WawiDS.Katalogartikelpreise.Rows.Count; s++)
                {
                    i++;
                    DataSetKlassen.WaWi.WaWiDataSet.KatalogartikelpreiseRow rK = (DataSetKlassen.WaWi.WaWiDataSet.KatalogartikelpreiseRow)WawiDS.Katalogartikelpreise.Rows[s];
                    pdg.Text = Sprachtools.Translate("Katalogartikelpreisliste Zeile {0} von {1}", i, WawiDS.Katalogartikelpreise.Rows.Count);
                    pdg.Increment(1);
                    pdg.Select();
                    pdg.Refresh();

                    int lieferantennummer = 0;
                    bool kategorieGefunden = false;

                    // These lists are new for each row and stay empty unless the row names that
                    // category. An empty list leaves that tier's previous selection unchanged.
                    List<int> katArtikelIDsKategorie1 = new List<int>();
                    List<int> katArtikelIDsKategorie2 = new List<int>();
                    List<int> katArtikelIDsKategorie3 = new List<int>();

                    // A row counts as a price row only when Stärke is present and parses above
                    // zero. A missing thickness, zero or a negative thickness all make it a
                    // non-price row.
                    bool neuesDickenFeld = preiseEnthalten;
                    preiseEnthalten = !rK.IsStärkeNull() && Parse(rK.Stärke) > 0 ? true : false;
                    // A non-price row that follows a price row starts a new block. All three
                    // selections are emptied and the block's "article found" state is cleared, so
                    // old articles never receive the next block's prices.
                    if (neuesDickenFeld && !preiseEnthalten)
                    {
                        ka1 = new ArtikelAusKategorien(katArtikelIDsKategorie1, null, fe);
                        ka2 = new ArtikelAusKategorien(katArtikelIDsKategorie2, null, fe);
                        ka3 = new ArtikelAusKategorien(katArtikelIDsKategorie3, null, fe);
                        artikelGefunden = false;
                    }

                    // The three category columns are handled the same way, each filling its own
                    // list of IDs.
                    if (!rK.IsKategorie_1Null())
                    {
                        // A name is treated as a category when it starts with "Einkauf" or when
                        // the lookup returns IDs. Only the first case can be a category that does
                        // not exist, and that case is the one logged as not found.
                        bool artikelKategorie = rK.Kategorie_1.StartsWith("Einkauf");
                        katArtikelIDsKategorie1 = Kategorie.GetListeIDs(rK.Kategorie_1, KategorienTyp.None);
                        artikelKategorie |= katArtikelIDsKategorie1.Count > 0;
                        // This test is true only for a name starting with "Einkauf" whose lookup
                        // returned nothing. Any other name that returns nothing is passed over
                        // without a log line.
                        if (artikelKategorie && katArtikelIDsKategorie1.Count == 0)
                        {
                            fe.Hinzufügen(Sprachtools.Translate("Preisliste Meldung: Kategorie {0} nicht gefunden.", rK.Kategorie_1));
                        }
                        // The row counts as having a category even if the "Einkauf" lookup came
                        // back empty. In that case the block is marked as found, but no articles
                        // are added.
                        kategorieGefunden |= artikelKategorie;
                    }

                    if (!rK.IsKategorie_2Null())
                    {
                        bool artikelKategorie = rK.Kategorie_2.StartsWith("Einkauf");
                        katArtikelIDsKategorie2 = Kategorie.GetListeIDs(rK.Kategorie_2, KategorienTyp.None);
                        artikelKategorie |= katArtikelIDsKategorie2.Count > 0;
                        if (artikelKategorie && katArtikelIDsKategorie2.Count == 0)
                        {
                            fe.Hinzufügen(Sprachtools.Translate("Preisliste Meldung: Kategorie {0} nicht gefunden.", rK.Kategorie_2));
                        }
                        kategorieGefunden |= artikelKategorie;
                    }

                    if (!rK.IsKategorie_3Null())
                    {
                        bool artikelKategorie = rK.Kategorie_3.StartsWith("Einkauf");
                        katArtikelIDsKategorie3 = Kategorie.GetListeIDs(rK.Kategorie_3, KategorienTyp.None);
                        artikelKategorie |= katArtikelIDsKategorie3.Count > 0;
                        if (artikelKategorie && katArtikelIDsKategorie3.Count == 0)
                        {
                            fe.Hinzufügen(Sprachtools.Translate("Preisliste Meldung: Kategorie {0} nicht gefunden.", rK.Kategorie_3));
                        }
                        kategorieGefunden |= artikelKategorie;
                    }

                    // Any ID from any of the three columns marks the row as having found a
                    // category.
                    if (katArtikelIDsKategorie1.Count + katArtikelIDsKategorie2.Count + katArtikelIDsKategorie3.Count > 0)
                    {
                        kategorieGefunden = true;
                    }
                    // The flag is OR-ed, not assigned, so later price rows in the same block that
                    // name no category still count as having found articles.
                    artikelGefunden |= kategorieGefunden;

                    // The supplier is looked up only on a row that has a category and a supplier
                    // number that parses as a positive integer. Any other row, including a plain
                    // price row, clears the supplier, but selections already built keep the
                    // supplier they were built with.
                    if (!rK.IsLieferantenNummerNull() & kategorieGefunden && Int32.TryParse(rK.LieferantenNummer.Trim(), out lieferantennummer) && lieferantennummer > 0)
                    {
                        // The supplier object is reused while consecutive rows carry the same
                        // number, which saves a query per row. If the lookup finds no row or fails,
                        // the row is logged and skipped, and the selections are emptied so the rows
                        // below it do not price the previous block's articles.
                        if (l == null || lieferantennummer != l.Nummer)
                        {
                            try
                            {
                                // lieferantennummer was parsed as a positive int above, so only
                                // digits are inserted into the SQL text.
                                using (IDataReaderEx dbdrE = User.Current.Datenbankverbindung.getResultReaderEx("SELECT KundenID FROM kunden WHERE KundenID>2 AND Nummer=" + lieferantennummer.ToString()))
                                {
                                    if (dbdrE.Read())
                                    {
                                        // Only the first matching row is read.
                                        l = new global::WaWi.Geschäftspartner.Lieferant(dbdrE.GetInt32("KundenID"));
                                    }
                                    else
                                    {
                                        l = null;
                                        fe.Hinzufügen(Sprachtools.Translate("Preisliste Meldung: Lieferant {0} nicht gefunden.", lieferantennummer));
                                        ka1 = ka2 = ka3 = new ArtikelAusKategorien(new List<int>(), null, fe);
                                        continue;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                l = null;
                                fe.Hinzufügen(Sprachtools.Translate("Preisliste Meldung: ") + ex.Message);
                                ka1 = ka2 = ka3 = new ArtikelAusKategorien(new List<int>(), null, fe);
                                continue;
                            }
                        }
                    }
                    else
                    {
                        // A row without a valid supplier number builds its selections with a null
                        // supplier.
                        l = null;
                    }

                    // A selection is rebuilt only for a category column that produced IDs.
                    // Otherwise the previous selection for that tier stays in use, which is how
                    // one category row serves the price rows below it.
                    if (katArtikelIDsKategorie1.Count > 0)
                    {
                        ka1 = new ArtikelAusKategorien(katArtikelIDsKategorie1, l, fe);
                        // The categories exist, but no catalog articles were found for them with
                        // the current supplier. The selection is still replaced, so this tier now
                        // prices nothing.
                        if (katArtikelIDsKategorie1.Count > 0 && ka1.KatalogArtikelListe.Count == 0)
                        {
                            fe.Hinzufügen(Sprachtools.Translate("Preisliste Meldung: Keine Katalogartikel zu Kategorie {0} gefunden.", rK.Kategorie_1));
                        }
                    }

                    if (katArtikelIDsKategorie2.Count > 0)
                    {
                        ka2 = new ArtikelAusKategorien(katArtikelIDsKategorie2, l, fe);
                        if (katArtikelIDsKategorie2.Count > 0 && ka2.KatalogArtikelListe.Count == 0)
                        {
                            fe.Hinzufügen(Sprachtools.Translate("Preisliste Meldung: Keine Katalogartikel zu Kategorie {0} gefunden.", rK.Kategorie_2));
                        }
                    }

                    if (katArtikelIDsKategorie3.Count > 0)
                    {
                        ka3 = new ArtikelAusKategorien(katArtikelIDsKategorie3, l, fe);
                        if (katArtikelIDsKategorie3.Count > 0 && ka3.KatalogArtikelListe.Count == 0)
                        {
                            fe.Hinzufügen(Sprachtools.Translate("Preisliste Meldung: Keine Katalogartikel zu Kategorie {0} gefunden.", rK.Kategorie_3));
                        }
                    }

                    // Only price rows write anything. Rows without a thickness just update the
                    // selections and the supplier.
                    if (preiseEnthalten)
                    {
                        // The row number logged is i, the same 1-based number shown in the
                        // progress dialog.
                        if (!artikelGefunden)
                        {
                            fe.Hinzufügen(Sprachtools.Translate("Preisliste Meldung: Preise ohne Kategorie wurden nicht importiert, Zeile ") + i.ToString());
                        }
                        else
                        {
                            // A failure anywhere in the three tiers of this row is caught below.
                            // The row's transaction is rolled back, the message is logged and the
                            // loop goes on with the next row.
                            try
                            {
                                // Set only when this row is the first to price some article. It
                                // decides whether the row is written to the log as unpriced.
                                bool preisEingetragen = false;
                                t = dbc.BeginTransaction();
                                // Tier 1 uses the "_1" price columns with the category 1 articles,
                                // tier 2 uses "_2" with category 2, and tier 3 uses "_3" with
                                // category 3. A null price column counts as 0, which means "no
                                // price for this level".
                                for (int staffel = 1; staffel <= 3; staffel++)
                                {
                                    List<Lieferantenkatalog> artikelliste = null;
                                    if (staffel == 1)
                                    {
                                        pI_I_Einzelpl1 = rK.IsKosten_pro_Einzelplatte_1Null() ? 0 : Parse(rK.Kosten_pro_Einzelplatte_1);
                                        pI_I_HalbePAl1 = rK.IsKosten_pro_halbe_Palette_1Null() ? 0 : Parse(rK.Kosten_pro_halbe_Palette_1);
                                        pI_I_HalbePAlBis1 = rK.IsKosten_pro_halbe_Palette_1_bisNull() ? 0 : Parse(rK.Kosten_pro_halbe_Palette_1_bis);
                                        pI_I_PAl1 = rK.IsKosten_pro_Palette_1Null() ? 0 : Parse(rK.Kosten_pro_Palette_1);
                                        pI_I_PAl1Bis = rK.IsKosten_pro_Palette_1_bisNull() ? 0 : Parse(rK.Kosten_pro_Palette_1_bis);
                                        pI_I_GPAl1 = rK.IsKosten_pro_Großpalette_1Null() ? 0 : Parse(rK.Kosten_pro_Großpalette_1);
                                        pI_I_GPAl1Bis = rK.IsKosten_pro_Großpalette_1_bisNull() ? 0 : Parse(rK.Kosten_pro_Großpalette_1_bis);
                                        pI_I_SuperPAl1 = rK.IsKosten_pro_Superpalette_1Null() ? 0 : Parse(rK.Kosten_pro_Superpalette_1);
                                        pI_I_SuperPAl1Bis = rK.IsKosten_pro_Superpalette_1_bisNull() ? 0 : Parse(rK.Kosten_pro_Superpalette_1_bis);
                                        artikelliste = ka1.KatalogArtikelListe;
                                    }
                                    else if (staffel == 2)
                                    {
                                        pI_I_Einzelpl1 = rK.IsKosten_pro_Einzelplatte_2Null() ? 0 : Parse(rK.Kosten_pro_Einzelplatte_2);
                                        pI_I_HalbePAl1 = rK.IsKosten_pro_halbe_Palette_2Null() ? 0 : Parse(rK.Kosten_pro_halbe_Palette_2);
                                        pI_I_HalbePAlBis1 = rK.IsKosten_pro_halbe_Palette_2_bisNull() ? 0 : Parse(rK.Kosten_pro_halbe_Palette_2_bis);
                                        pI_I_PAl1 = rK.IsKosten_pro_Palette_2Null() ? 0 : Parse(rK.Kosten_pro_Palette_2);
                                        pI_I_PAl1Bis = rK.IsKosten_pro_Palette_2_bisNull() ? 0 : Parse(rK.Kosten_pro_Palette_2_bis);
                                        pI_I_GPAl1 = rK.IsKosten_pro_Großpalette_2Null() ? 0 : Parse(rK.Kosten_pro_Großpalette_2);
                                        pI_I_GPAl1Bis = rK.IsKosten_pro_Großpalette_2_bisNull() ? 0 : Parse(rK.Kosten_pro_Großpalette_2_bis);
                                        pI_I_SuperPAl1 = rK.IsKosten_pro_Superpalette_2Null() ? 0 : Parse(rK.Kosten_pro_Superpalette_2);
                                        pI_I_SuperPAl1Bis = rK.IsKosten_pro_Superpalette_2_bisNull() ? 0 : Parse(rK.Kosten_pro_Superpalette_2_bis);
                                        artikelliste = ka2.KatalogArtikelListe;
                                    }
                                    else
                                    {
                                        pI_I_Einzelpl1 = rK.IsKosten_pro_Einzelplatte_3Null() ? 0 : Parse(rK.Kosten_pro_Einzelplatte_3);
                                        pI_I_HalbePAl1 = rK.IsKosten_pro_halbe_Palette_3Null() ? 0 : Parse(rK.Kosten_pro_halbe_Palette_3);
                                        pI_I_HalbePAlBis1 = rK.IsKosten_pro_halbe_Palette_3_bisNull() ? 0 : Parse(rK.Kosten_pro_halbe_Palette_3_bis);
                                        pI_I_PAl1 = rK.IsKosten_pro_Palette_3Null() ? 0 : Parse(rK.Kosten_pro_Palette_3);
                                        pI_I_PAl1Bis = rK.IsKosten_pro_Palette_3_bisNull() ? 0 : Parse(rK.Kosten_pro_Palette_3_bis);
                                        pI_I_GPAl1 = rK.IsKosten_pro_Großpalette_3Null() ? 0 : Parse(rK.Kosten_pro_Großpalette_3);
                                        pI_I_GPAl1Bis = rK.IsKosten_pro_Großpalette_3_bisNull() ? 0 : Parse(rK.Kosten_pro_Großpalette_3_bis);
                                        pI_I_SuperPAl1 = rK.IsKosten_pro_Superpalette_3Null() ? 0 : Parse(rK.Kosten_pro_Superpalette_3);
                                        pI_I_SuperPAl1Bis = rK.IsKosten_pro_Superpalette_3_bisNull() ? 0 : Parse(rK.Kosten_pro_Superpalette_3_bis);
                                        artikelliste = ka3.KatalogArtikelListe;
                                    }
                                    // Every article a tier looks at is recorded before any
                                    // filtering, so articles that fail the thickness test are
                                    // still closed out after the loop.
                                    foreach (Lieferantenkatalog k in artikelliste)
                                    {
                                        if (!ListeAllerKatalogartikel.ContainsKey(k.ID))
                                        {
                                            ListeAllerKatalogartikel.Add(k.ID, k);
                                        }
                                    }

                                    foreach (Lieferantenkatalog k in artikelliste)
                                    {
                                        // Articles with no linked article, or with an article ID
                                        // of 1 or less, are skipped. The null-conditional
                                        // comparison yields false when Artikel is null.
                                        if (k.Artikel?.ID > 1)
                                        {
                                            // A tier needs at least one price above zero at a
                                            // quantity level. Rows whose prices for this tier are
                                            // all empty or zero are skipped for every article.
                                            if (pI_I_Einzelpl1 > 0 || pI_I_PAl1 > 0 || pI_I_HalbePAl1 > 0 || pI_I_GPAl1 > 0 || pI_I_SuperPAl1 > 0)
                                            {
                                                // The first thickness test is on the name. For
                                                // example, Stärke "18" matches a name containing "
                                                // 18mm" or " 18 mm".
                                                if (!k.ArtikelBezeichnung.Contains(" " + rK.Stärke + "mm") && !k.ArtikelBezeichnung.Contains(" " + rK.Stärke + " mm"))
                                                {
                                                    // If the name has no match, the article stays only
                                                    // when its height has a unit in the length category
                                                    // and equals Stärke in unit 3. An article with no
                                                    // height unit is skipped.
                                                    if (k.Artikel.Höhe?.AktEinheit == null ||
                                                        k.Artikel.Höhe.AktEinheit.Kategorie != WindowsControlLibrary.SpecialControls.Einheiten.EinheitKategorie.Länge ||
                                                        !k.Artikel.Höhe.IsIdentical(new WertEinheit(Parse(rK.Stärke), EinheitenTabelle.GetEinheitByID(3)))) continue;
                                                }
                                                // Loads the existing supplier tier entries of this
                                                // catalog article, which are then updated, closed or
                                                // added to below.
                                                RabattCollection rabatte =
                                                    RabattCollection.EinkaufKatalogartikelStaffelpreiseQuickLoad(k);
                                                // The base price is the largest of the single-plate,
                                                // half-pallet and pallet prices. For example, 12.50,
                                                // 0 and 11.00 give 12.50. The large-pallet and
                                                // super-pallet prices are not used here.
                                                decimal preis = Math.Max(pI_I_Einzelpl1, Math.Max(pI_I_HalbePAl1, pI_I_PAl1));
                                                if (preis > 0)
                                                {
                                                    // The base price and its valid-from date are written
                                                    // only when that maximum is above zero. With only
                                                    // large-pallet or super-pallet prices, the base
                                                    // price stays as it was.
                                                    dbc.UpdateValues("lieferantenartikelstamm",
                                                        "LieferantenArtikelstammID=" + k.ID.ToString(),
                                                        new Parameter("fpPreis", preis),
                                                        new Parameter("datevon", new ZephirDate(datum)));
                                                }

                                                // One flag per quantity level. It records whether an
                                                // existing entry was reused for that level, so only
                                                // the levels still missing get a new entry
                                                // afterwards.
                                                bool eingefügt = false;
                                                bool eingefügtHalbe = false;
                                                bool eingefügtPal = false;
                                                bool eingefügtGPal = false;
                                                bool eingefügtSPal = false;
                                                // Each existing entry takes at most one level, in
                                                // the order of this else-if chain. An entry that
                                                // matches no level is ended on the day before the
                                                // import date.
                                                foreach (Rabatt ra in rabatte.Rabatte)
                                                {
                                                    // The single-plate level reuses either a from-0
                                                    // entry or an up-to-half-pallet entry. Either way it
                                                    // becomes "fixed price up to the half-pallet
                                                    // threshold". Example: half-pallet bis 20 turns a
                                                    // from-0 entry into an up-to-20 entry, and the same
                                                    // entry is matched again on the next import.
                                                    if (pI_I_Einzelpl1 > 0 &&
                                                        ((ra.RabattTyp == RabattTyp.FestpreisAbMenge && ra.Menge == 0)
                                                         ||(ra.RabattTyp == RabattTyp.FestpreisBisMenge && ra.Menge == pI_I_HalbePAlBis1)))
                                                    {
                                                        for (int p = 0; p < 6; p++)
                                                        {
                                                            ra.Preisliste[p] = pI_I_Einzelpl1;
                                                        }

                                                        ra.DateBis = null;
                                                        ra.DateVon = new ZephirDate(datum);
                                                        ra.RabattTyp = RabattTyp.FestpreisBisMenge;
                                                        ra.Menge = pI_I_HalbePAlBis1;
                                                        eingefügt = true;
                                                    }
                                                    else if (pI_I_HalbePAl1 > 0 &&
                                                             ra.RabattTyp == RabattTyp.FestpreisAbMenge &&
                                                             ra.Menge == pI_I_HalbePAlBis1)
                                                    {
                                                        // The price is written into all six slots of the
                                                        // price list, and the entry becomes valid from the
                                                        // import date with no end.
                                                        for (int p = 0; p < 6; p++)
                                                        {
                                                            ra.Preisliste[p] = pI_I_HalbePAl1;
                                                        }

                                                        ra.DateBis = null;
                                                        ra.DateVon = new ZephirDate(datum);
                                                        eingefügtHalbe = true;
                                                    }
                                                    else if (pI_I_PAl1 > 0 && ra.RabattTyp == RabattTyp.FestpreisAbMenge &&
                                                             ra.Menge == pI_I_PAl1Bis)
                                                    {
                                                        for (int p = 0; p < 6; p++)
                                                        {
                                                            ra.Preisliste[p] = pI_I_PAl1;
                                                        }

                                                        ra.DateBis = null;
                                                        ra.DateVon = new ZephirDate(datum);
                                                        eingefügtPal = true;
                                                    }
                                                    else if (pI_I_GPAl1 > 0 && ra.RabattTyp == RabattTyp.FestpreisAbMenge &&
                                                             ra.Menge == pI_I_GPAl1Bis)
                                                    {
                                                        for (int p = 0; p < 6; p++)
                                                        {
                                                            ra.Preisliste[p] = pI_I_GPAl1;
                                                        }

                                                        ra.DateBis = null;
                                                        ra.DateVon = new ZephirDate(datum);
                                                        eingefügtGPal = true;
                                                    }
                                                    else if (pI_I_SuperPAl1 > 0 &&
                                                             ra.RabattTyp == RabattTyp.FestpreisAbMenge &&
                                                             ra.Menge == pI_I_SuperPAl1Bis)
                                                    {
                                                        for (int p = 0; p < 6; p++)
                                                        {
                                                            ra.Preisliste[p] = pI_I_SuperPAl1;
                                                        }

                                                        ra.DateBis = null;
                                                        ra.DateVon = new ZephirDate(datum);
                                                        eingefügtSPal = true;
                                                    }
                                                    else
                                                    {
                                                        // An entry that no level claims is moved into the
                                                        // past. If its valid-from date is on or after the
                                                        // import date, that date moves to the day before, so
                                                        // the entry never ends before it begins.
                                                        if (ra.DateVon != null)
                                                        {
                                                            var den = ra.DateVon.Date;
                                                            if (den.Date >= datum.Date)
                                                            {
                                                                ra.DateVon = new ZephirDate(datum.AddDays(-1));
                                                            }
                                                        }

                                                        // An open-ended entry, or one ending on or after the
                                                        // import date, is made to end on the day before. For
                                                        // example, with an import date of the 10th, an entry
                                                        // ending on the 15th now ends on the 9th.
                                                        if (ra.DateBis == null || ra.DateBis.Date.Date >= datum.Date)
                                                        {
                                                            ra.DateBis = new ZephirDate(datum.AddDays(-1));
                                                        }
                                                    }
                                                    // Every entry, whether reused or ended, is linked
                                                    // again to this supplier, catalog article and
                                                    // article, and then saved.
                                                    ra.LieferantID = k.LieferantenID;
                                                    ra.Katalogartikel = k;
                                                    ra.Artikel = k.Artikel;
                                                    ra.ImportSave();
                                                }

                                                // The three calls are chained, and each call starts
                                                // from the date the previous one returned. Older
                                                // entries are removed only when all three return a
                                                // date, and then only the entries before the third
                                                // date.
                                                ZephirDate lR = rabatte.GetLetztesRabattDatumAb(DateTime.MaxValue);
                                                ZephirDate lR2 = null;
                                                ZephirDate lR3 = null;
                                                if (lR != null)
                                                {
                                                    lR2 = rabatte.GetLetztesRabattDatumAb(lR);
                                                }

                                                if (lR2 != null)
                                                {
                                                    lR3 = rabatte.GetLetztesRabattDatumAb(lR2);
                                                }

                                                if (lR3 != null)
                                                {
                                                    rabatte.LöscheRabatteVorDatum(lR3);
                                                }

                                                // A level with a price that found no entry to reuse
                                                // gets a new one. The single-plate level is created
                                                // as a from-0 entry, which the matching rule above
                                                // recognises on the next run.
                                                if (pI_I_Einzelpl1 > 0)
                                                {
                                                    if (!eingefügt)
                                                    {
                                                        // New entries are created after the loop over
                                                        // rabatte.Rabatte, so they are never handled by the
                                                        // closing branch in that loop.
                                                        Rabatt re = new Rabatt(rabatte);
                                                        re.Katalogartikel = k;
                                                        re.Artikel = k.Artikel;
                                                        re.LieferantID = k.LieferantenID;
                                                        re.Menge = 0;
                                                        for (int p = 0; p < 6; p++)
                                                        {
                                                            re.Preisliste[p] = pI_I_Einzelpl1;
                                                        }

                                                        re.DateBis = null;
                                                        re.DateVon = new ZephirDate(datum);
                                                        re.RabattTyp = RabattTyp.FestpreisAbMenge;
                                                        re.Katalogartikel = k;
                                                        re.ImportSave();
                                                        eingefügt = true;
                                                    }
                                                }

                                                // The new half-pallet entry starts at its "Bis"
                                                // quantity, valid from the import date with no end.
                                                // The pallet, large-pallet and super-pallet blocks
                                                // below follow the same pattern with their own
                                                // thresholds.
                                                if (pI_I_HalbePAl1 > 0)
                                                {
                                                    if (!eingefügtHalbe)
                                                    {
                                                        Rabatt re = new Rabatt(rabatte);
                                                        re.Katalogartikel = k;
                                                        re.Artikel = k.Artikel;
                                                        re.LieferantID = k.LieferantenID;
                                                        re.Menge = pI_I_HalbePAlBis1;
                                                        for (int p = 0; p < 6; p++)
                                                        {
                                                            re.Preisliste[p] = pI_I_HalbePAl1;
                                                        }

                                                        re.DateBis = null;
                                                        re.DateVon = new ZephirDate(datum);
                                                        re.RabattTyp = RabattTyp.FestpreisAbMenge;
                                                        re.ImportSave();
                                                        eingefügtHalbe = true;
                                                    }
                                                }

                                                if (pI_I_PAl1 > 0)
                                                {
                                                    if (!eingefügtPal)
                                                    {
                                                        Rabatt re = new Rabatt(rabatte);
                                                        re.Katalogartikel = k;
                                                        re.Artikel = k.Artikel;
                                                        re.LieferantID = k.LieferantenID;
                                                        re.Menge = pI_I_PAl1Bis;
                                                        for (int p = 0; p < 6; p++)
                                                        {
                                                            re.Preisliste[p] = pI_I_PAl1;
                                                        }

                                                        re.DateBis = null;
                                                        re.DateVon = new ZephirDate(datum);
                                                        re.RabattTyp = RabattTyp.FestpreisAbMenge;
                                                        re.ImportSave();
                                                        eingefügtPal = true;
                                                    }
                                                }

                                                if (pI_I_GPAl1 > 0)
                                                {
                                                    if (!eingefügtGPal)
                                                    {
                                                        Rabatt re = new Rabatt(rabatte);
                                                        re.Katalogartikel = k;
                                                        re.Artikel = k.Artikel;
                                                        re.LieferantID = k.LieferantenID;
                                                        re.Menge = pI_I_GPAl1Bis;
                                                        for (int p = 0; p < 6; p++)
                                                        {
                                                            re.Preisliste[p] = pI_I_GPAl1;
                                                        }

                                                        re.DateBis = null;
                                                        re.DateVon = new ZephirDate(datum);
                                                        re.RabattTyp = RabattTyp.FestpreisAbMenge;
                                                        re.ImportSave();
                                                        eingefügtGPal = true;
                                                    }
                                                }

                                                if (pI_I_SuperPAl1 > 0)
                                                {
                                                    if (!eingefügtSPal)
                                                    {
                                                        Rabatt re = new Rabatt(rabatte);
                                                        re.Katalogartikel = k;
                                                        re.Artikel = k.Artikel;
                                                        re.LieferantID = k.LieferantenID;
                                                        re.Menge = pI_I_SuperPAl1Bis;
                                                        for (int p = 0; p < 6; p++)
                                                        {
                                                            re.Preisliste[p] = pI_I_SuperPAl1;
                                                        }

                                                        re.DateBis = null;
                                                        re.DateVon = new ZephirDate(datum);
                                                        re.RabattTyp = RabattTyp.FestpreisAbMenge;
                                                        re.ImportSave();
                                                        eingefügtSPal = true;
                                                    }
                                                }

                                                // The guard above needs at least one level with a
                                                // price above zero, and every such level ends with
                                                // its flag set. So the first half of this test
                                                // always holds here, and the result depends on
                                                // whether the article was already counted.
                                                if ((eingefügt | eingefügtHalbe | eingefügtPal | eingefügtGPal |
                                                    eingefügtSPal) && !ListeBenutzteKatalogartikel.ContainsKey(k.ID))
                                                {
                                                    // An article already counted by an earlier row does
                                                    // not set preisEingetragen for this row.
                                                    ListeBenutzteKatalogartikel.Add(k.ID, k.ID);
                                                    preisEingetragen = true;
                                                }

                                                // The variant's height is set to Stärke in unit 3
                                                // only where no height unit is stored yet. A height
                                                // that already has a unit is left as it is.
                                                dbc.UpdateValues("varianten",
                                                    "VariantenID=" + k.VariantenID.ToString() + " AND fpHoeheWE IS NULL",
                                                    new Parameter("fpHoehe", Parse(rK.Stärke)),
                                                    new Parameter("fpHoeheWE", 3));
                                            }
                                        }
                                    }
                                }

                                // A price row that counted no new article is written to the log in
                                // the column order of the header line. Only the tier 1 price
                                // columns are included, and null fields are left empty.
                                if (!preisEingetragen)
                                {
                                    fe.Hinzufügen($"{(rK.IsLieferantenNummerNull() ? string.Empty : rK.LieferantenNummer)},{(rK.IsKategorie_1Null() ? string.Empty : rK.Kategorie_1)},{rK.Stärke},{(rK.IsKosten_pro_Einzelplatte_1Null() ? string.Empty : rK.Kosten_pro_Einzelplatte_1)},{(rK.IsKosten_pro_Palette_1Null() ? string.Empty : rK.Kosten_pro_Palette_1)},{(rK.IsKosten_pro_Palette_1_bisNull() ? string.Empty : rK.Kosten_pro_Palette_1_bis)},{(rK.IsKosten_pro_halbe_Palette_1Null() ? string.Empty : rK.Kosten_pro_halbe_Palette_1)},{(rK.IsKosten_pro_halbe_Palette_1_bisNull() ? string.Empty : rK.Kosten_pro_halbe_Palette_1_bis)}");
                                }
                                // A single commit covers the row's transaction across all three
                                // tiers.
                                t.Commit();
                            }
                            catch (Exception ex)
                            {
                                // The exception message is logged without translation, while the
                                // other row messages pass through Sprachtools.Translate.
                                t.Rollback();
                                fe.Hinzufügen("Preisliste Meldung: " + ex.Message);
                            }
                        }
                    }
                }

                // t goes back to the dummy, so the catch below never rolls back the last row's
                // transaction, which has already been committed.
                t = DatabaseLibrary.DummyTransaction.Instance;
                // Articles that some tier looked at but none priced get their open entries ended
                // as of the day before the import date.
                foreach (KeyValuePair<int, Lieferantenkatalog> kp in ListeAllerKatalogartikel)
                {
                    if (!ListeBenutzteKatalogartikel.ContainsKey(kp.Key))
                    {
                        try
                        {
                            RabattCollection rabatte =
                                RabattCollection.EinkaufKatalogartikelStaffelpreiseQuickLoad(kp.Value);
                            foreach (Rabatt ra in rabatte.Rabatte)
                            {
                                // Entries that already end before the import date are left as they
                                // are. Open-ended entries and entries ending on or after that date
                                // are changed.
                                if (ra.DateBis != null)
                                {
                                    var den = ra.DateBis.Date;
                                    if (!(den.Date >= datum.Date))
                                    {
                                        continue;
                                    }
                                }

                                // Example: with an import date of the 10th, an entry ending on the
                                // 20th or with no end now ends on the 9th.
                                ra.DateBis = new ZephirDate(datum.AddDays(-1));

                                // If the entry would now begin after its new end, for example a
                                // start on the 12th against an end on the 9th, the start also
                                // moves to the 9th.
                                if (ra.DateVon != null && ra.DateVon.Date > ra.DateBis.Date)
                                {
                                    ra.DateVon = new ZephirDate(datum.AddDays(-1));
                                }

                                ra.LieferantID = kp.Value.LieferantenID;
                                ra.Katalogartikel = kp.Value;
                                ra.Artikel = kp.Value.Artikel;
                                // Each changed entry is saved in its own transaction. The dummy is
                                // set back after every commit, so a later failure outside a
                                // transaction rolls back only the dummy.
                                t = dbc.BeginTransaction();
                                ra.ImportSave();
                                t.Commit();
                                t = DatabaseLibrary.DummyTransaction.Instance;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure ends the work on this article, so its remaining entries
                            // stay unchanged, but the loop moves on to the next article.
                            fe.Hinzufügen(Sprachtools.Translate("Preisliste Meldung: ") + ex.Message);
                            t.Rollback();
                        }
                    }
                }

                // The returned name is the one the log file was created with.
                return "Katalogartikelpreiselog";
            }
            finally
            {
                // Each cleanup step is guarded against setup that never happened. The dialog and
                // the log may still be null if an early constructor threw.
                pdg?.CloseDialog(false);

                if (cacheEventsAktiv)
                {
                    ZephirEvents.EndCacheEvents();
                }

                fe?.DateiAbschließen();

                // Switched off on every exit path, matching the switch-on before the try block.
                global::WaWi.Artikel.Artikelstamm.Artikel.CacheDataFromDB = false;
            }
        }
    }
}
