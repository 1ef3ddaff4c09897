/*
 * Turns a DataSet of exported article tables into local base articles and then imports a
 * user-chosen subset into the database. LadeXML consumes the tables row by row into keyed lists,
 * links articles, prices, discounts, texts, images and units to their base article, and flags base
 * articles whose article number already exists. Importieren then walks the list and, in one
 * transaction per selected article, loads or creates the base article and hands it to
 * ImportiereUndSpeichereBasisartikel, which copies fields according to the option bit masks.
 * LadeXML must run first, because the import works only on the lists it fills.
 */
using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;
using WaWi.Artikel.Rabatte;
using WindowsControlLibrary.Globalization;
using System.Data;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Mandanten;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using FiBuModul.FiBuEinrichtung;
using WindowsControlLibrary.Misc;
using System.Globalization;

namespace WaWi.Artikel.Artikelstamm.ImportExportXML
{
    public class ArtikelImport
    {
        /// <summary>
        /// Source data; the Lade methods remove each row after reading it, so after loading the
        /// tables in this DataSet are empty.
        /// </summary>
        private DataSet ds;
        public SortedList<int, BasisArtikelXML> ListBasisArtikel { get => listBasisArtikel; }

        /// <summary>
        /// The four Hat flags are set during loading when any imported price row (or any discount
        /// row, for staffel prices) carries a value above zero; they are never reset.
        /// </summary>
        private bool hatEKP;
        public bool HatEKP { get => hatEKP; }
        private bool hatVKP;
        public bool HatVKP { get => hatVKP; }
        private bool hatVKPstaffeln;
        public bool HatVKPstaffeln { get => hatVKPstaffeln; }
        private bool hatAktionspreis;
        public bool HatAktionspreis { get => hatAktionspreis; }

        /// <summary>
        /// Base articles keyed by their exported ID; after LadeXML it holds only entries that have
        /// an ArtikelXML attached.
        /// </summary>
        private SortedList<int, BasisArtikelXML> listBasisArtikel = new SortedList<int, BasisArtikelXML>();
        /// <summary>
        /// Articles keyed by exported variant ID, used to attach discount rows to their article.
        /// </summary>
        private SortedList<int, ArtikelXML> listArtikel = new SortedList<int, ArtikelXML>();
        /// <summary>
        /// Language texts grouped by exported text ID; one ID can hold texts in several languages.
        /// </summary>
        private SortedList<int, List<SprachTextXML>> listListSprachtext = new SortedList<int, List<SprachTextXML>>();
        /// <summary>
        /// Maps a language code to the local language ID; filled at the end of LadeXML and read by
        /// AddSprachtext.
        /// </summary>
        private SortedList<string, int> listSprachen = new SortedList<string, int>();

        /// <summary>
        /// Maps exported unit IDs to local units; an exported ID with no local match is absent, so
        /// indexing with it throws KeyNotFoundException, which the callers catch.
        /// </summary>
        private SortedList<int, Einheit> listEinheitenNachImportIDs = new SortedList<int, Einheit>();

        public ArtikelImport(DataSet ds)
        {
            this.ds = ds;
        }

        /// <summary>
        /// Reads the version string from the first row of the mandant table; throws if the table is
        /// missing or empty, and returns null when the cell is DBNull.
        /// </summary>
        public string ZephirVersionQuellmandant()
        {
            DataTable dt = ds.Tables[MandantXML.TableName];
            return dt.Rows[0][dt.Columns[MandantXML.ColName_aZephirVersion]] as string;
        }

        /// <summary>
        /// Guards LadeXML so the loading runs once; a second pass would find the already emptied
        /// tables anyway.
        /// </summary>
        private bool geladen = false;
        /// <summary>
        /// The load order matters: articles attach to base articles, discounts attach to articles,
        /// and images attach to base articles, so base articles and articles must load before the
        /// rest. Returns true when at least one importable base article remains.
        /// </summary>
        public bool LadeXML()
        {
            if (!geladen)
            {
                LadeBasisArtikel();
                LadeArtikel();
                LadeRabatte();
                LadeSprachtext();
                LadeBasisartikelImage();
                LadeEinheit();
                // Walks backwards so RemoveAt does not shift the indexes still to be visited;
                // drops base articles without an article row, which keeps ArtikelXML non-null for
                // every later use.
                for (int i = listBasisArtikel.Count - 1; i >= 0; i--)
                {
                    if (listBasisArtikel[listBasisArtikel.Keys[i]].ArtikelXML == null)
                        listBasisArtikel.RemoveAt(i);
                }
                MarkiereVorhandeneArtikel();
                listSprachen = Sprachauswahl.LadeSprachIDs();
            }
            geladen = true;
            return listBasisArtikel.Count > 0;
        }

        /// <summary>
        /// Sets NeuerArtikel to false for each base article whose article number already exists in
        /// varianten. The key is selected as a constant column so each hit can be mapped back to
        /// its list entry.
        /// </summary>
        private void MarkiereVorhandeneArtikel()
        {
            string sql = "";
            for (int i = 0; i < listBasisArtikel.Count; i++)
            {
                int key = listBasisArtikel.Keys[i];
                BasisArtikelXML basisartikelXML = listBasisArtikel[key];
                if (sql == "")
                    sql = "SELECT " + key + " AS id FROM varianten WHERE aartikelnummer='" + DbTools.Escape(basisartikelXML.ArtikelXML.aArtikelNummer) + "'";
                else
                    sql += " UNION SELECT " + key + " AS id FROM varianten WHERE aartikelnummer='" + DbTools.Escape(basisartikelXML.ArtikelXML.aArtikelNummer) + "'";
                // Sends the UNION query every 50 entries and after the last one; with 120 entries
                // it runs after indexes 49, 99 and 119, i.e. three queries of 50, 50 and 20 parts.
                if (i + 1 == listBasisArtikel.Count || (i + 1) % 50 == 0)
                {
                    using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql))
                    {
                        while (dr.Read())
                        {
                            listBasisArtikel[dr.GetInt32("id")].NeuerArtikel = false;
                        }
                    }
                    sql = "";
                }
            }
        }

        /// <summary>
        /// Reads from the last row upwards and skips IDs already seen, so with duplicate IDs the
        /// row nearest the bottom of the table wins.
        /// </summary>
        private void LadeBasisArtikel()
        {
            DataTable dt = ds.Tables[BasisArtikelXML.TableName];
            if (dt != null)
            {
                while (dt.Rows.Count > 0)
                {
                    BasisArtikelXML b = new BasisArtikelXML(dt, dt.Rows.Count - 1);
                    if (!listBasisArtikel.ContainsKey(b.BasisArtikelID))
                        listBasisArtikel.Add(b.BasisArtikelID, b);
                    dt.Rows.RemoveAt(dt.Rows.Count - 1);
                }
            }
        }

        /// <summary>
        /// First collects price rows by variant ID, then builds articles and attaches the price row
        /// with the same variant ID. Price rows must be read first because each article looks up
        /// its prices as it is created.
        /// </summary>
        private void LadeArtikel()
        {
            SortedList<int, ArtikelPreiseXML> listArtikelPreise = new SortedList<int, ArtikelPreiseXML>();
            DataTable dt = ds.Tables[ArtikelPreiseXML.TableName];
            if (dt != null)
            {
                while (dt.Rows.Count > 0)
                {
                    ArtikelPreiseXML ap = new ArtikelPreiseXML(dt, dt.Rows.Count - 1);
                    if (!listArtikelPreise.ContainsKey(ap.VariantenID))
                        listArtikelPreise.Add(ap.VariantenID, ap);
                    dt.Rows.RemoveAt(dt.Rows.Count - 1);
                    // The flags are set for every price row read, including duplicate variant IDs
                    // that were not kept in the list.
                    if (ap.fpAktionspreis > 0) hatAktionspreis = true;
                    if (ap.fpPL1 > 0) hatVKP = true;
                    if (ap.fpPL2 > 0) hatVKP = true;
                    if (ap.fpPL3 > 0) hatVKP = true;
                    if (ap.fpPL4 > 0) hatVKP = true;
                    if (ap.fpPL5 > 0) hatVKP = true;
                    if (ap.fpPL6 > 0) hatVKP = true;
                    if (ap.fpEKPManuell > 0) hatEKP = true;
                }
            }

            dt = ds.Tables[ArtikelXML.TableName];
            if (dt != null)
            {
                while (dt.Rows.Count > 0)
                {
                    ArtikelXML a = new ArtikelXML(dt, dt.Rows.Count - 1);
                    if (listArtikelPreise.ContainsKey(a.VariantenID))
                        a.ArtikelPreiseXML = listArtikelPreise[a.VariantenID];
                    // Several articles may share one base article ID; each assignment overwrites
                    // the previous one, so the article nearest the top of the table ends up
                    // attached.
                    if (listBasisArtikel.ContainsKey(a.BasisArtikelID))
                        listBasisArtikel[a.BasisArtikelID].ArtikelXML = a;
                    if (!listArtikel.ContainsKey(a.VariantenID))
                        listArtikel.Add(a.VariantenID, a);
                    dt.Rows.RemoveAt(dt.Rows.Count - 1);
                }
            }
        }

        /// <summary>
        /// Attaches each discount row to its article's staffel price list; rows for unknown
        /// variants are dropped, yet any row at all sets hatVKPstaffeln.
        /// </summary>
        private void LadeRabatte()
        {
            DataTable dt = ds.Tables[RabattXML.TableName];
            if (dt != null)
            {
                while (dt.Rows.Count > 0)
                {
                    RabattXML r = new RabattXML(dt, dt.Rows.Count - 1);
                    if (listArtikel.ContainsKey(r.VariantenID))
                        listArtikel[r.VariantenID].StaffelPreiseXML.Add(r);
                    dt.Rows.RemoveAt(dt.Rows.Count - 1);
                    hatVKPstaffeln = true;
                }
            }
        }

        /// <summary>
        /// Groups texts by text ID, creating the list on first sight of an ID; rows are added in
        /// reverse table order.
        /// </summary>
        private void LadeSprachtext()
        {
            DataTable dt = ds.Tables[SprachTextXML.TableName];
            if (dt != null)
            {
                while (dt.Rows.Count > 0)
                {
                    SprachTextXML st = new SprachTextXML(dt, dt.Rows.Count - 1);
                    if (!listListSprachtext.ContainsKey(st.TexteID))
                    {
                        List<SprachTextXML> list = new List<SprachTextXML>();
                        listListSprachtext.Add(st.TexteID, list);
                    }
                    listListSprachtext[st.TexteID].Add(st);
                    dt.Rows.RemoveAt(dt.Rows.Count - 1);
                }
            }
        }

        /// <summary>
        /// Attaches at most one image to each known base article; with several rows for one ID the
        /// row nearest the top wins, and images for unknown IDs are dropped.
        /// </summary>
        private void LadeBasisartikelImage()
        {
            DataTable dt = ds.Tables[BasisartikelImageXML.TableName];
            if (dt != null)
            {
                while (dt.Rows.Count > 0)
                {
                    BasisartikelImageXML b = new BasisartikelImageXML(dt, dt.Rows.Count - 1);
                    if (listBasisArtikel.ContainsKey(b.BasisArtikelID))
                    {
                        listBasisArtikel[b.BasisArtikelID].BasisartikelImageXML = b;
                    }
                    dt.Rows.RemoveAt(dt.Rows.Count - 1);
                }
            }
        }

        /// <summary>
        /// Resolves each exported unit to a local one, first by its unit symbol and, failing that,
        /// by the same numeric ID. Units that resolve to nothing are left out of the map.
        /// </summary>
        private void LadeEinheit()
        {
            DataTable dt = ds.Tables[EinheitXML.TableName];
            if (dt != null)
            {
                while (dt.Rows.Count > 0)
                {
                    EinheitXML e = new EinheitXML(dt, dt.Rows.Count - 1);
                    Einheit einheit = EinheitenTabelle.GetEinheitByMatchCodeAndNothingMore(e.aEinheitenzeichen);
                    if (einheit == null)
                        einheit = EinheitenTabelle.GetEinheitByID(e.EinheitID);
                    if (einheit != null)
                    {
                        if (!listEinheitenNachImportIDs.ContainsKey(e.EinheitID))
                            listEinheitenNachImportIDs.Add(e.EinheitID, einheit);
                    }
                    dt.Rows.RemoveAt(dt.Rows.Count - 1);
                }
            }
        }

        /// <summary>
        /// Imports every selected base article and returns a report: a summary line with success
        /// and failure counts, then error lines after a blank line, then the per-article success
        /// lines. A failing article is rolled back and counted, and the loop continues with the
        /// next one.
        /// </summary>
        public string Importieren(int optionen, int preisOptionen, bool fortschrittsbalken)
        {
            int zaehlerOK = 0;
            int zaehlerNichtOK = 0;
            string result = "";
            string resultOK = "";
            string hinweise = "";
            bool neu = false;
            BasisArtikel basisartikel = null;

            // The progress range is the list count plus one, and it advances once per list entry
            // whether or not that entry is selected.
            TimeProgress progress = fortschrittsbalken ? new TimeProgress(true, true, false) : null;
            try
            {
                if (progress != null)
                {
                    progress.SetDescription(Sprachtools.Translate("Bitte warten..."));
                    progress.SetDetailDescription(Sprachtools.Translate("Importiere Artikel {0}", ""));
                    progress.SetRange(0, listBasisArtikel.Count + 1);
                    progress.Show();
                }

                foreach (BasisArtikelXML basisartikelXML in listBasisArtikel.Values)
                {
                    if (progress != null)
                        progress.Increment(1);
                    if (basisartikelXML.Ausgewählt)
                    {
                        hinweise = "";
                        if (progress != null)
                            progress.SetDetailDescription(Sprachtools.Translate("Importiere Artikel {0}", basisartikelXML.ArtikelXML.aArtikelNummer));
                        User.Current.Datenbankverbindung.BeginTransaction();
                        try
                        {
                            // An existing article is found by article number; if found, its base
                            // article is loaded through the variant ID and switched to edit mode,
                            // otherwise a new base article is created and neu is set.
                            using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT variantenID FROM varianten WHERE aartikelnummer='" + DbTools.Escape(basisartikelXML.ArtikelXML.aArtikelNummer) + "'"))
                            {
                                if (dr.Read())
                                {
                                    neu = false;
                                    basisartikel = Artikel.Load(dr.GetInt32("variantenID")).BasisArtikel;
                                    basisartikel.QueryEditmode();
                                }
                                else
                                {
                                    neu = true;
                                    basisartikel = new BasisArtikel(User.Current);
                                }
                            }
                            hinweise = ImportiereUndSpeichereBasisartikel(basisartikel, basisartikelXML, optionen, preisOptionen, neu);
                            // Leaves edit mode before the commit; if any step above throws, the
                            // catch rolls back the whole article, including every save made inside
                            // ImportiereUndSpeichereBasisartikel.
                            basisartikel.LeaveEditmode();
                            if (neu)
                                resultOK += hinweise + Sprachtools.Translate("Artikel") + " " + basisartikelXML.ArtikelXML.aArtikelNummer + " " + Sprachtools.Translate("neu angelegt.") + "\r\n";
                            else
                                resultOK += hinweise + Sprachtools.Translate("Artikel") + " " + basisartikelXML.ArtikelXML.aArtikelNummer + " " + Sprachtools.Translate("aktualisiert.") + "\r\n";
                            zaehlerOK++;
                            User.Current.Datenbankverbindung.Commit();
                        }
                        catch (Exception ex)
                        {
                            User.Current.Datenbankverbindung.Rollback();
                            result += Sprachtools.Translate("Artikel") + " " + basisartikelXML.ArtikelXML.aArtikelNummer + " :" + Sprachtools.Translate("Fehler beim Import") + " :" + ex.Message + "\r\n";
                            zaehlerNichtOK++;
                        }

                        // The abort request is checked only after a selected article has been
                        // processed, so the running article always finishes or rolls back first.
                        if (progress != null && progress.IsAborting)
                        {
                            result = Sprachtools.Translate("Abbruch durch Benutzer") + "\r\n" + result;
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (progress != null)
                    progress.Close();
            }

            // The counts always lead the report; error lines are added only when there were
            // errors.
            if (result == "")
                result = Sprachtools.Translate("{0} erfolgreich", zaehlerOK.ToString()) + ", " + Sprachtools.Translate("{0} fehlgeschlagen", zaehlerNichtOK.ToString()) + "\r\n";
            else
                result = Sprachtools.Translate("{0} erfolgreich", zaehlerOK.ToString()) + ", " + Sprachtools.Translate("{0} fehlgeschlagen", zaehlerNichtOK.ToString()) + "\r\n\r\n" + result;

            if (resultOK == "")
                return result;
            else
                return result + "\r\n" + resultOK;
        }

        /// <summary>
        /// Copies one exported base article onto basisartikel and its default variant, saves it and
        /// then writes staffel prices and creation and change dates. Returns notes about unit
        /// fields that were left unchanged.
        /// </summary>
        private string ImportiereUndSpeichereBasisartikel(BasisArtikel basisartikel, BasisArtikelXML b, int optionen, int preisOptionen, bool neu)
        {
            string hinweise = "";
            Artikel artikel = basisartikel.DefaultVariante;
            ArtikelXML a = b.ArtikelXML;

            List<SprachTextXML> kurzbeschreibungsTexte = null;
            List<SprachTextXML> langbeschreibungsTexte = null;

            // New articles read bits 16, 32, 64 and 128 of preisOptionen, existing ones bits 1, 2,
            // 4 and 8; && binds tighter than ||. With preisOptionen 33, a new article gets price
            // lists but no manual EKP, while an existing one gets the manual EKP but no price
            // lists.
            bool ekpManuell = neu && (preisOptionen & 16) != 0 || !neu && (preisOptionen & 1) != 0;
            bool preislisten = neu && (preisOptionen & 32) != 0 || !neu && (preisOptionen & 2) != 0;
            bool staffelpreise = neu && (preisOptionen & 64) != 0 || !neu && (preisOptionen & 4) != 0;
            bool aktionspreis = neu && (preisOptionen & 128) != 0 || !neu && (preisOptionen & 8) != 0;


            // The article number is written only for new articles, since existing articles were
            // found by this very number. For existing articles, each field group below is updated
            // only when its bit in optionen is set.
            if (neu)
                artikel.Artikelnummer = a.aArtikelNummer;
            if (neu || (optionen & 131072) != 0)
                artikel.Artikelnummer2 = a.aArtikelNummer2;
            if (neu || (optionen & 65536) != 0)
                artikel.Bezeichnung = a.aBez;
            if (neu || (optionen & 32768) != 0)
                artikel.Beschreibung = a.aBeschr;

            // Bit 1024 covers the lock, deletion mark, archive and webshop flags.
            if (neu || (optionen & 1024) != 0)
            {
                artikel.Löschsperre = a.bLoeschsperre;
                basisartikel.Löschsperre = b.bLoeschsperre;
                basisartikel.Änderungssperre = b.bAendersperre;
                basisartikel.Löschmarke = b.bLoeschmarke;
                basisartikel.ArtikelSperreEK = b.bArtikelsperreEK;
                basisartikel.ArtikelSperreVK = b.bArtikelsperreVK;
                basisartikel.Archiv = b.bArchiv;
                basisartikel.Kalkulationssperre = b.bKalksperre;
                basisartikel.Webshop = b.bWebshop;
            }
            // Bit 256 covers stock-keeping flags and package handling.
            if (neu || (optionen & 256) != 0)
            {
                basisartikel.NegativbestandZulassen = b.bNegativbestandZulassen;
                basisartikel.Negativbestandwarnung = b.bNegativbestandWarnung;
                basisartikel.VerfügtbestandüberschreitenZulassen = b.bVerfuegtbestandueberschreitenZulassen;
                basisartikel.Bestandführung = b.bBestandfuehrung;
                basisartikel.MLFührung = b.bMLFuehrung;
                basisartikel.LagerplatzFührung = b.bLagerplatzfuehrung;
                artikel.Gebindeverwaltung = a.bGebinde;
            }
            // Bit 512 covers commission, line discount, cash discount and bonus flags.
            if (neu || (optionen & 512) != 0)
            {
                basisartikel.Provision = b.bProvision;
                basisartikel.PositionsRabatt = b.bPositionsrabatt;
                basisartikel.Skonto = b.bSkonto;
                basisartikel.Boni = b.bBoni;
            }
            if (neu || (optionen & 8192) != 0)
                basisartikel.Matchcode = b.aMatchCode;
            // Bit 4096 covers drawing number and version; an unset version date
            // (DateTime.MinValue) leaves the stored date as it is.
            if (neu || (optionen & 4096) != 0)
            {
                basisartikel.Zeichnungsnummer = b.aZeichnungsnummer;
                basisartikel.Version = b.aVersion;
                if (b.dateVersionVon != DateTime.MinValue)
                    basisartikel.VersionVon = new ZephirDate(b.dateVersionVon);
            }
            // The three management modes accept only IDs 0 to 2 and gross/net only 0 or 1;
            // out-of-range values keep the current setting. These and the following fields do not
            // depend on optionen.
            if (b.eSerienNrVerw >= 0 && b.eSerienNrVerw <= 2)
                basisartikel.SerienNrVerw = SerienNrVerw.GetByID(b.eSerienNrVerw);
            if (b.eChargenNrVerw >= 0 && b.eChargenNrVerw <= 2)
                basisartikel.ChargenNrVerw = ChargenNrVerw.GetByID(b.eChargenNrVerw);
            if (b.eZeichnungsNrVerw >= 0 && b.eZeichnungsNrVerw <= 2)
                basisartikel.ZeichnungsNrVerw = ZeichnungsNrVerw.GetByID(b.eZeichnungsNrVerw);
            if (b.eBruttoNetto >= 0 && b.eBruttoNetto <= 1)
                basisartikel.BruttoNetto = BruttoNetto.GetByID(b.eBruttoNetto);
            // An empty billing note keeps the current one, and a missing image keeps the current
            // image.
            if (b.aFakturahinweis != "")
                basisartikel.Fakturahinweis = b.aFakturahinweis;
            if (b.BasisartikelImageXML != null)
                basisartikel.ImageData = b.BasisartikelImageXML.bLobbild;
            // Warranties, goods number, form and barcode are always overwritten, even with empty
            // values.
            basisartikel.GarantieEK = b.GarantieEK;
            basisartikel.GarantieVK = b.GarantieVK;
            basisartikel.WarenNummer = b.aWarenNr;
            basisartikel.Bauform = b.aBauform;
            artikel.Barcode = a.aBarcode;

            if (a.ArtikelPreiseXML != null)
            {
                if (ekpManuell)
                {
                    // Prices of zero or less never overwrite the current manual EKP or promotion
                    // price.
                    if (a.ArtikelPreiseXML.fpEKPManuell > 0)
                        artikel.EKPmanuell = a.ArtikelPreiseXML.fpEKPManuell;
                }
                if (preislisten)
                {
                    // All six lists are written as soon as one of them is above zero, so zeros
                    // overwrite too: PL1 = 10 with the rest 0 gives 10, 0, 0, 0, 0, 0.
                    if (a.ArtikelPreiseXML.fpPL1 > 0 || a.ArtikelPreiseXML.fpPL2 > 0 || a.ArtikelPreiseXML.fpPL3 > 0 || a.ArtikelPreiseXML.fpPL4 > 0 || a.ArtikelPreiseXML.fpPL5 > 0 || a.ArtikelPreiseXML.fpPL6 > 0)
                    {
                        artikel.PreisListe[0] = a.ArtikelPreiseXML.fpPL1;
                        artikel.PreisListe[1] = a.ArtikelPreiseXML.fpPL2;
                        artikel.PreisListe[2] = a.ArtikelPreiseXML.fpPL3;
                        artikel.PreisListe[3] = a.ArtikelPreiseXML.fpPL4;
                        artikel.PreisListe[4] = a.ArtikelPreiseXML.fpPL5;
                        artikel.PreisListe[5] = a.ArtikelPreiseXML.fpPL6;
                    }
                }
                if (aktionspreis)
                {
                    if (a.ArtikelPreiseXML.fpAktionspreis > 0)
                    {
                        artikel.Aktionspreis = a.ArtikelPreiseXML.fpAktionspreis;
                        if (a.ArtikelPreiseXML.dateAPGueltigVon != DateTime.MinValue)
                            artikel.AktionspreisGültigVon = new ZephirDate(a.ArtikelPreiseXML.dateAPGueltigVon);
                        if (a.ArtikelPreiseXML.dateAPGueltigBis != DateTime.MinValue)
                            artikel.AktionspreisGültigBis = new ZephirDate(a.ArtikelPreiseXML.dateAPGueltigBis);
                    }
                }
            }
            // An EKP schema ID that GetByID rejects is ignored and the current schema stays.
            try
            {
                basisartikel.EkpSchema = EkpSchema.GetByID(b.eEKPSchema);
            }
            catch { }

            hinweise += EinheitenZuweisen(basisartikel, b, optionen, neu);

            // -1 means no tax rate was exported. The query looks for a tax key of the same kind,
            // rate and account frame that differs from the current key and takes the first one
            // found; the rate is formatted with the invariant culture so it uses a decimal point.
            // The linked account is taken only when it is not NULL.
            if (b.StSchlEk != -1)
            {
                using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT steuerschluesselid,kostenkonto FROM steuerschluessel WHERE eschluesselart=" + (SchlüsselArt.Vorsteuer.ID).ToString() + " AND fpsteuersatz='" + b.StSchlEk.ToString(CultureInfo.InvariantCulture) + "' AND steuerschluesselid != " + basisartikel.SteuerschlüsselEKID.ToString() + " AND SKRNummer =" + FiBuParameter.GetFibuParameter().SKR.ID))
                {
                    if (dr.Read())
                    {
                        basisartikel.SteuerschlüsselEKID = dr.GetInt32("steuerschluesselid");
                        if (!dr.IsDBNull("kostenkonto"))
                            basisartikel.KostenkontoID = dr.GetInt32("kostenkonto");
                    }
                }
            }
            if (b.StSchlVk != -1)
            {
                using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT steuerschluesselid,erloeskonto FROM steuerschluessel WHERE eschluesselart=" + (SchlüsselArt.Mehrwertsteuer.ID).ToString() + " AND fpsteuersatz='" + b.StSchlVk.ToString(CultureInfo.InvariantCulture) + "' AND steuerschluesselid != " + basisartikel.SteuerschlüsselVKID.ToString() + " AND SKRNummer =" + FiBuParameter.GetFibuParameter().SKR.ID))
                {
                    if (dr.Read())
                    {
                        basisartikel.SteuerschlüsselVKID = dr.GetInt32("steuerschluesselid");
                        if (!dr.IsDBNull("erloeskonto"))
                            basisartikel.ErlöskontoID = dr.GetInt32("erloeskonto");
                    }
                }
            }

            // Bit 16384 covers weight and dimensions. A value is built only when both unit ID and
            // amount are set, and a unit missing from the map ends in the catch; weight needs a
            // weight unit and the three dimensions need a length unit, otherwise the value is
            // discarded. Only non-null values overwrite the article's values.
            if (neu || (optionen & 16384) != 0)
            {
                WertEinheit gewicht = null;
                WertEinheit höhe = null;
                WertEinheit länge = null;
                WertEinheit breite = null;
                if (a.fpGewichtWE > 0 && a.fpGewicht != 0)
                    try
                    {
                        gewicht = new WertEinheit(a.fpGewicht, listEinheitenNachImportIDs[a.fpGewichtWE]);
                    }
                    catch { }
                if (gewicht != null && gewicht.AktEinheit.Kategorie != EinheitKategorie.Gewicht)
                    gewicht = null;
                if (a.fpHoeheWE > 0 && a.fpHoehe != 0)
                    try
                    {
                        höhe = new WertEinheit(a.fpHoehe, listEinheitenNachImportIDs[a.fpHoeheWE]);
                    }
                    catch { }
                if (höhe != null && höhe.AktEinheit.Kategorie != EinheitKategorie.Länge)
                    höhe = null;
                if (a.fpLaengeWE > 0 && a.fpLaenge != 0)
                    try
                    {
                        länge = new WertEinheit(a.fpLaenge, listEinheitenNachImportIDs[a.fpLaengeWE]);
                    }
                    catch { }
                if (länge != null && länge.AktEinheit.Kategorie != EinheitKategorie.Länge)
                    länge = null;
                if (a.fpBreiteWE > 0 && a.fpBreite != 0)
                    try
                    {
                        breite = new WertEinheit(a.fpBreite, listEinheitenNachImportIDs[a.fpBreiteWE]);
                    }
                    catch { }
                if (breite != null && breite.AktEinheit.Kategorie != EinheitKategorie.Länge)
                    breite = null;
                if (gewicht != null)
                    artikel.Gewicht = gewicht;
                if (länge != null)
                    artikel.Länge = länge;
                if (höhe != null)
                    artikel.Höhe = höhe;
                if (breite != null)
                    artikel.Breite = breite;
            }

            // Texts are merged only when both an imported text list and the target text object
            // exist; short texts use bit 2097152 for new articles and bit 4 for existing ones.
            if (listListSprachtext.TryGetValue(b.KurzBeschrID, out kurzbeschreibungsTexte) && basisartikel.KurzBeschreibung != null)
            {
                if (neu && (optionen & 2097152) != 0 || !neu && (optionen & 4) != 0)
                {
                    foreach (SprachTextXML stxml in kurzbeschreibungsTexte)
                    {
                        AddSprachtext(basisartikel.KurzBeschreibung, stxml);
                    }
                }
            }
            if (listListSprachtext.TryGetValue(b.LangBeschrID, out langbeschreibungsTexte) && basisartikel.LangBeschreibung != null)
            {
                // Long texts use bit 1048576 for new articles and bit 2 for existing ones.
                if (neu && (optionen & 1048576) != 0 || !neu && (optionen & 2) != 0)
                {
                    foreach (SprachTextXML stxml in langbeschreibungsTexte)
                    {
                        AddSprachtext(basisartikel.LangBeschreibung, stxml);
                    }
                }
            }
            // Saved before the staffel prices, which are created for the saved default variant and
            // take its ID.
            basisartikel.Save();

            // Existing sales staffel prices are deleted and replaced only when the export carries
            // at least one; otherwise they remain untouched.
            if (staffelpreise && a.StaffelPreiseXML.Count > 0)
            {
                RabattCollection rabatte = RabattCollection.VerkaufArtikelStaffelpreise(basisartikel.DefaultVariante);
                foreach (Rabatt rabatt in rabatte.Rabatte)
                {
                    rabatt.Delete();
                }
                foreach (RabattXML rabattXML in a.StaffelPreiseXML)
                {
                    Rabatt r = new Rabatt(rabatte);
                    r.TechnologiePositionsID = rabattXML.TechposID;
                    try
                    {
                        // A delivery time whose unit is not in the map is skipped, leaving the
                        // discount's default.
                        r.Lieferzeit = new WertEinheit(rabattXML.Lieferzeit, listEinheitenNachImportIDs[rabattXML.LieferzeitWE]);
                    }
                    catch { }
                    r.VariantenID = basisartikel.DefaultVariante.ID;
                    r.Preisliste[0] = rabattXML.fpPL1;
                    r.Preisliste[1] = rabattXML.fpPL2;
                    r.Preisliste[2] = rabattXML.fpPL3;
                    r.Preisliste[3] = rabattXML.fpPL4;
                    r.Preisliste[4] = rabattXML.fpPL5;
                    r.Preisliste[5] = rabattXML.fpPL6;
                    r.Menge = rabattXML.fpAbMenge;
                    r.Bemerkung = rabattXML.aBemerkung;
                    if (rabattXML.dateVon != DateTime.MinValue)
                        r.DateVon = new ZephirDate(rabattXML.dateVon);
                    if (rabattXML.dateBis != DateTime.MinValue)
                        r.DateBis = new ZephirDate(rabattXML.dateBis);
                    r.WaWiBereich = rabattXML.eWaWiBereich;
                    // A discount without currency gets currency ID 0.
                    r.WährungID = rabattXML.Waehrung == null ? 0 : rabattXML.Waehrung.ID;
                    r.MindestBestellwert = rabattXML.fpMinBestellwert;
                    r.Save();
                }
            }
            // The dates are written by direct SQL after Save, as the last writes to the row in
            // this method. The creation date uses bit 524288 for new and 8388608 for existing
            // articles; the change date below uses 262144 and 4194304.
            if (b.dateAngelegt > DateTime.MinValue)
            {
                if (neu && (optionen & 524288) != 0 || !neu && (optionen & 8388608) != 0)
                {
                    User.Current.Datenbankverbindung.nonquery("UPDATE basisartikel SET dateAngelegt='" + DbTools.DateTimeToDBValue(b.dateAngelegt) + "' WHERE basisartikelid=" + basisartikel.ID.ToString());
                }
            }
            if (b.dateGeaendert > DateTime.MinValue)
            {
                if (neu && (optionen & 262144) != 0 || !neu && (optionen & 4194304) != 0)
                {
                    User.Current.Datenbankverbindung.nonquery("UPDATE basisartikel SET dateGeaendert='" + DbTools.DateTimeToDBValue(b.dateGeaendert) + "' WHERE basisartikelid=" + basisartikel.ID.ToString());
                }
            }
            return hinweise;
        }

        /// <summary>
        /// Writes one imported text into the multilingual text, reusing the entry for the same
        /// language or creating one. Empty texts and language codes without a local language ID are
        /// skipped, and the text is stored as RTF.
        /// </summary>
        private void AddSprachtext(MehrsprachenText msText, SprachTextXML stxml)
        {
            int sprachID = 0;
            if (stxml.aText.Length > 0 && listSprachen.TryGetValue(stxml.Sprache, out sprachID))
            {
                SprachText sptext = null;
                foreach (SprachText st in msText.Texte)
                {
                    if (st.SprachID == sprachID)
                    {
                        sptext = st;
                        break;
                    }
                }

                if (sptext == null)
                    sptext = new SprachText(msText, sprachID);
                sptext.Rtf = Converter.ConvertToRtfIfNot(stxml.aText);
            }
        }

        /// <summary>
        /// Sets units, quantities and factors. New articles take all values directly, while
        /// existing ones change only the parts selected by bits 8 to 128 (mask 248) and only when
        /// current stock, orders or technology use do not block the change.
        /// </summary>
        private string EinheitenZuweisen(BasisArtikel basisartikel, BasisArtikelXML b, int optionen, bool neu)
        {
            bool keineBestellterEK = true;
            bool keineBestellterVK = true;
            bool keineTechpos = true;
            string hinweise = "";
            Artikel artikel = basisartikel.DefaultVariante;

            if (neu)
            {
                // Quantities and factors of zero or less become 1, and empty unit names become the
                // piece unit. The imported factor named EK-to-VK feeds FaktorEkZuLager, and
                // VK-to-PPS feeds FaktorLagerZuPPS.
                basisartikel.EKMenge = b.fpEKMenge <= 0 ? 1 : b.fpEKMenge;
                basisartikel.VKMenge = b.fpVKMenge <= 0 ? 1 : b.fpVKMenge;
                basisartikel.EkEinheit = b.aEKEinheit == "" ? WaWiEinheit.StückEinheit : new WaWiEinheit(b.aEKEinheit);
                basisartikel.VkEinheit = b.aVKEinheit == "" ? WaWiEinheit.StückEinheit : new WaWiEinheit(b.aVKEinheit);
                basisartikel.FaktorLagerZuPPS = b.fpFaktorVkZuPPS <= 0 ? 1 : b.fpFaktorVkZuPPS;
                basisartikel.FaktorEkZuLager = b.fpFaktorEkZuVk <= 0 ? 1 : b.fpFaktorEkZuVk;
                basisartikel.bFaktorLagerZuEk = b.bFaktorLagerZuEk;
                // A PPS unit ID not present in the map yields a note instead of an error, and the
                // unit stays unset.
                if (b.PPSEinheitID > 0)
                    try
                    {
                        basisartikel.PPSEinheit = listEinheitenNachImportIDs[b.PPSEinheitID];
                    }
                    catch
                    {
                        hinweise += Sprachtools.Translate("Artikel") + " " + b.ArtikelXML.aArtikelNummer + ": " + Sprachtools.Translate("PPS-Einheit nicht gefunden.") + "\r\n";
                    }
            }
            else if ((optionen & 248) != 0)
            {
                // Two result kinds share one reader: typ 1 means stock rows exist (and "wert" is
                // the largest ordered quantity), typ 2 means the variant is used in a technology
                // position. The aggregates always return both rows; "wert" is NULL when nothing
                // matches, and only a typ 1 row with a value blocks the sales unit change.
                using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT MAX(fpBestellt) AS wert, 1 AS typ FROM lagervariante WHERE variantenid=" + artikel.ID.ToString() + " AND (fpbestand!=0 OR fpbestellt!=0 OR fpVerfuegt!=0 OR fpReserviert!=0) UNION SELECT MIN(fpMengeVar), 2 FROM techposmatzuordnung WHERE variantenid=" + artikel.ID.ToString()))
                {
                    while (dr.Read())
                    {
                        // keineBestellterEK becomes false when any stock row has a non-zero
                        // quantity, and keineBestellterVK only when the largest ordered quantity
                        // is above zero.
                        if (dr.GetInt32("typ") == 1 && !dr.IsDBNull("wert"))
                            keineBestellterEK = false;
                        if (dr.GetInt32("typ") == 1 && dr.GetNullsafeDecimal("wert") > 0)
                            keineBestellterVK = false;
                        if (dr.GetInt32("typ") == 2 && !dr.IsDBNull("wert"))
                            keineTechpos = false;
                    }

                    // Each block compares the current value with the normalized imported value, so
                    // equal values neither change nor produce a note: an exported factor of 0
                    // counts as 1 and leaves a current factor of 1 alone. Bit 16 changes the EK
                    // factor only if keineBestellterVK holds.
                    if ((optionen & 16) != 0)
                    {
                        if (basisartikel.FaktorEkZuLagerZurAnzeige != (b.fpFaktorEkZuVk <= 0 ? 1 : b.fpFaktorEkZuVk))
                        {
                            if (keineBestellterVK)
                                basisartikel.FaktorEkZuLager = b.fpFaktorEkZuVk <= 0 ? 1 : b.fpFaktorEkZuVk;
                            else
                                hinweise += Sprachtools.Translate("Artikel") + " " + b.ArtikelXML.aArtikelNummer + ": " + Sprachtools.Translate("Faktor EK zu VK wegen Bestellungen nicht geändert.") + "\r\n";
                        }
                    }
                    // Bit 8 changes the PPS factor only if the variant is not used in a technology
                    // position.
                    if ((optionen & 8) != 0)
                    {
                        if (basisartikel.FaktorLagerZuPPS != (b.fpFaktorVkZuPPS <= 0 ? 1 : b.fpFaktorVkZuPPS))
                        {
                            if (keineTechpos)
                                basisartikel.FaktorLagerZuPPS = b.fpFaktorVkZuPPS <= 0 ? 1 : b.fpFaktorVkZuPPS;
                            else
                                hinweise += Sprachtools.Translate("Artikel") + " " + b.ArtikelXML.aArtikelNummer + ": " + Sprachtools.Translate("Faktor VK zu PPS wegen Technologien nicht geändert.") + "\r\n";
                        }
                    }
                    // Bit 64 compares unit name and quantity and changes both only if
                    // keineBestellterEK holds, i.e. no stock row has any quantity.
                    if ((optionen & 64) != 0)
                    {
                        if (basisartikel.VKEinheit != (b.aVKEinheit == "" ? WaWiEinheit.StückEinheit.Bezeichnung : b.aVKEinheit) || basisartikel.VKMenge != (b.fpVKMenge <= 0 ? 1 : b.fpVKMenge))
                            if (keineBestellterEK)
                            {
                                basisartikel.VkEinheit = b.aVKEinheit == "" ? WaWiEinheit.StückEinheit : new WaWiEinheit(b.aVKEinheit);
                                basisartikel.VKMenge = b.fpVKMenge <= 0 ? 1 : b.fpVKMenge;
                            }
                            else
                                hinweise += Sprachtools.Translate("Artikel") + " " + b.ArtikelXML.aArtikelNummer + ": " + Sprachtools.Translate("Lagereinheit wegen Bestand nicht geändert.") + "\r\n";
                    }
                    // Bit 128 changes the EK unit and quantity only if keineBestellterVK holds,
                    // i.e. nothing is on order.
                    if ((optionen & 128) != 0)
                    {
                        if (basisartikel.EKEinheit != (b.aEKEinheit == "" ? WaWiEinheit.StückEinheit.Bezeichnung : b.aEKEinheit) || basisartikel.EKMenge != (b.fpEKMenge <= 0 ? 1 : b.fpEKMenge))
                            if (keineBestellterVK)
                            {
                                basisartikel.EkEinheit = b.aEKEinheit == "" ? WaWiEinheit.StückEinheit : new WaWiEinheit(b.aEKEinheit);
                                basisartikel.EKMenge = b.fpEKMenge <= 0 ? 1 : b.fpEKMenge;
                            }
                            else
                                hinweise += Sprachtools.Translate("Artikel") + " " + b.ArtikelXML.aArtikelNummer + ": " + Sprachtools.Translate("Einkaufseinheit wegen Bestellungen nicht geändert.") + "\r\n";
                    }
                    // Bit 32 applies only when the export names a PPS unit ID above zero;
                    // otherwise the current PPS unit stays.
                    if ((optionen & 32) != 0 && b.PPSEinheitID > 0)
                    {
                        // An unresolved exported PPS unit ID enters the branch, where the try
                        // below turns the failed lookup into a note.
                        if (basisartikel.PPSEinheit == null || !listEinheitenNachImportIDs.ContainsKey(b.PPSEinheitID) || listEinheitenNachImportIDs[b.PPSEinheitID].Einheitenzeichen != basisartikel.PPSEinheit.Einheitenzeichen)
                            if (keineTechpos)
                                try
                                {
                                    basisartikel.PPSEinheit = listEinheitenNachImportIDs[b.PPSEinheitID];
                                }
                                catch
                                {
                                    hinweise += Sprachtools.Translate("Artikel") + " " + b.ArtikelXML.aArtikelNummer + ": " + Sprachtools.Translate("PPS-Einheit nicht gefunden.") + "\r\n";
                                }
                            else
                                hinweise += Sprachtools.Translate("Artikel") + " " + b.ArtikelXML.aArtikelNummer + ": " + Sprachtools.Translate("PPS-Einheit wegen Technologien nicht geändert.") + "\r\n";
                    }
                }
            }
            // Empty when nothing was blocked or missing; each note ends with a line break so
            // Importieren can put it in front of the article's success line.
            return hinweise;
        }
    }
}
