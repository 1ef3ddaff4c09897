/*
 * Imports articles from a DataSet of export tables into this client's database. LadeXML reads the
 * base article, price, article, discount, language text, image and unit tables into keyed maps,
 * emptying each table as it goes. It links prices and discounts to variants and variants to base
 * articles, drops base articles that have no variant, and flags those whose article number already
 * exists. Importieren then saves every selected base article in its own transaction, either as a
 * new one or as an update. The bit masks optionen and preisOptionen decide which fields an update
 * overwrites, and the method returns a text report.
 */
using WindowsControlLibrary.Misc;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS;


using WindowsControlLibrary.Globalization;

using Betriebskalender;

using WindowsControlLibrary.Benutzerverwaltung;

using Stammdaten;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;

using FiBuModul;

using Logistik;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul
{
    /// <summary>
    /// Holds the state of one import run: LadeXML fills the maps once, callers pick entries through
    /// ListBasisArtikel, and Importieren writes the picked ones.
    /// </summary>
    public class ArtikelImport
    {
        // Daten
        private DataSet ds;

        /// <summary>
        /// When IDs repeat, only the first row processed is kept; since rows are read from the end,
        /// that is the last matching row in the table.
        /// </summary>
        private SortedList<Int32, BasisArtikelXML> listBasisArtikel = new SortedList<Int32, BasisArtikelXML>();// basisartikelID, BasisArtikelXML
        /// <summary>
        /// Filled by LadeArtikel; LadeRabatte attaches each discount row to its variant here, and
        /// rows whose variant is missing are dropped.
        /// </summary>
        private SortedList<Int32, ArtikelXML> listArtikel = new SortedList<Int32, ArtikelXML>();// variantenID, ArtikelXML

        /// <summary>
        /// Groups language text rows by TexteID; base articles point into it through KurzBeschrID
        /// and LangBeschrID.
        /// </summary>
        private SortedList<Int32, List<SprachTextXML>> listListSprachtext = new SortedList<Int32, List<SprachTextXML>>();

        /// <summary>
        /// Replaced at the end of LadeXML with the languages set up on this client; AddSprachtext
        /// skips any text whose language is not a key here.
        /// </summary>
        private SortedList<string, Int32> listSprachen = new SortedList<string, Int32>();

        /// <summary>
        /// Maps a unit ID used in the import to the matching local unit; indexing with an ID that
        /// is not mapped throws, and every caller catches that and leaves the target value unset.
        /// </summary>
        private SortedList<Int32, Einheit> listEinheitenNachImportIDs = new SortedList<Int32, Einheit>();// EinheitID, Einheit

        /// <summary>
        /// The four flags are set while prices and discounts load and are only read through the
        /// properties below.
        /// </summary>
        private bool hatEKP = false;
        private bool hatVKP = false;

        private bool hatVKPstaffeln = false;
        private bool hatAktionspreis = false;

        /// <summary>
        /// Set after the first LadeXML call, so later calls skip loading and only report whether
        /// any base articles are left.
        /// </summary>
        private bool geladen = false;

        /// <summary>
        /// Returns the live list, so entries that callers mark as Ausgewählt are the ones
        /// Importieren processes.
        /// </summary>
        public SortedList<Int32, BasisArtikelXML> ListBasisArtikel
        {
            get { return listBasisArtikel; }
        }

        public bool HatEKP
        {
            get { return hatEKP; }
        }

        public bool HatVKP
        {
            get { return hatVKP; }
        }

        public bool HatVKPstaffeln
        {
            get { return hatVKPstaffeln; }
        }

        public bool HatAktionspreis
        {
            get { return hatAktionspreis; }
        }

        public ArtikelImport(DataSet ds)
        {
            this.ds = ds;
        }

        /// <summary>
        /// Reads the version column of the first client row; a non-string value such as DBNull
        /// gives null, and a missing table or an empty one makes the indexer throw.
        /// </summary>
        public string ZephirVersionQuellmandant()
        {
            // Erste Tabelle Mandant, erste Zeile
            DataTable dt = ds.Tables[MandantXML.TableName];
            Object o = dt.Rows[0][dt.Columns[MandantXML.ColName_aZephirVersion]];
            return o as String;
        }

        /// <summary>
        /// Returns true when at least one base article with a variant remains. The load order
        /// matters: base articles must exist before variants link to them, variants before
        /// discounts attach, and the pruning must come before MarkiereVorhandeneArtikel, which
        /// reads each entry's ArtikelXML.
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

                // Walks backwards so that RemoveAt only shifts positions that have already been
                // checked.
                for (int x = listBasisArtikel.Count - 1; x >= 0; x--)
                {
                    if (listBasisArtikel[listBasisArtikel.Keys[x]].ArtikelXML == null)
                    {
                        // BasisArtikel wird nicht gebraucht
                        listBasisArtikel.RemoveAt(x);
                    }
                }


                // Relies on the pruning above, because it reads the article number of each
                // remaining entry's variant.
                MarkiereVorhandeneArtikel();
                // Sprachen, die auf diesem Mandanten angelegt sind
                listSprachen = Sprachauswahl.LadeSprachIDs();

            }
            // Stays true even when nothing loaded; a later call then just returns false again.
            geladen = true;
            return (listBasisArtikel.Count > 0);
        }


        /// <summary>
        /// Flags base articles whose variant's article number already exists in the varianten table
        /// by setting NeuerArtikel to false. It builds one UNION query per batch of up to 50
        /// entries, and each part selects the entry's list key as a constant, so a result row names
        /// the entry whose number was found. Importieren does not read this flag; it checks the
        /// article number again itself.
        /// </summary>
        private void MarkiereVorhandeneArtikel()
        {
            string sql = "";
            for (int i = 0; i < listBasisArtikel.Count; i++)
            {
                // Despite its name, this holds a key of listBasisArtikel, which is a base article
                // ID.
                int varID = listBasisArtikel.Keys[i];
                BasisArtikelXML bAxml = listBasisArtikel[varID];

                if (sql == "")
                {
                    sql = "SELECT " + varID + " AS id FROM varianten WHERE aartikelnummer='" +
                            DbTools.Escape(bAxml.ArtikelXML.aArtikelNummer) + "'";
                }
                else
                {
                    sql += " UNION SELECT " + varID + " AS id FROM varianten WHERE aartikelnummer='" +
                            DbTools.Escape(bAxml.ArtikelXML.aArtikelNummer) + "'";
                }

                // Flushes after every 50th entry and after the last one. With 120 entries, queries
                // run at i = 49, 99 and 119, covering 50, 50 and 20 numbers.
                if (i + 1 == listBasisArtikel.Count || (i + 1) % 50 == 0)
                {
                    using (DataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(sql))
                    {
                        while (r.Read())
                        {
                            // The id comes from the list's own keys, so the indexer always finds
                            // the entry; UNION removes duplicate rows when a number matches
                            // several variants.
                            listBasisArtikel[r.GetInt32("id")].NeuerArtikel = false;
                        }
                    }
                    // Resets the buffer so that the next batch starts a fresh SELECT without a
                    // leading UNION.
                    sql = "";
                }
            }
        }


        /// <summary>
        /// Builds a BasisArtikelXML from each row, from the last row to the first; a missing table
        /// leaves the list empty.
        /// </summary>
        private void LadeBasisArtikel()
        {
            DataTable dt = ds.Tables[BasisArtikelXML.TableName];
            if (dt != null)
            {
                while (dt.Rows.Count > 0)
                {
                    BasisArtikelXML bA = new BasisArtikelXML(dt, dt.Rows.Count - 1);
                    if (!listBasisArtikel.ContainsKey(bA.BasisArtikelID))
                    {
                        listBasisArtikel.Add(bA.BasisArtikelID, bA);
                    }
                    dt.Rows.RemoveAt(dt.Rows.Count - 1);
                }
            }
        }

        /// <summary>
        /// Runs in two passes. Prices are first collected per VariantenID, and every price row also
        /// updates the availability flags, including duplicate rows that are not kept. Then each
        /// article row gets its price, is linked to its base article and is added to listArtikel.
        /// </summary>
        private void LadeArtikel()
        {
            SortedList<Int32, ArtikelPreiseXML> liPXML = new SortedList<Int32, ArtikelPreiseXML>();

            DataTable dt = ds.Tables[ArtikelPreiseXML.TableName];
            if (dt != null)
            {
                while (dt.Rows.Count > 0)
                {
                    ArtikelPreiseXML aPXML = new ArtikelPreiseXML(dt, dt.Rows.Count - 1);
                    if (!liPXML.ContainsKey(aPXML.VariantenID))
                    {
                        liPXML.Add(aPXML.VariantenID, aPXML);
                    }
                    dt.Rows.RemoveAt(dt.Rows.Count - 1);

                    // The flags only record that some row had a positive value; rows with zero or
                    // negative prices change nothing.
                    if (aPXML.fpAktionspreis > 0)
                    {
                        hatAktionspreis = true;
                    }
                    if (aPXML.fpPL1 > 0)
                    {
                        hatVKP = true;
                    }
                    if (aPXML.fpPL2 > 0)
                    {
                        hatVKP = true;
                    }
                    if (aPXML.fpPL3 > 0)
                    {
                        hatVKP = true;
                    }
                    if (aPXML.fpPL4 > 0)
                    {
                        hatVKP = true;
                    }
                    if (aPXML.fpPL5 > 0)
                    {
                        hatVKP = true;
                    }
                    if (aPXML.fpPL6 > 0)
                    {
                        hatVKP = true;
                    }
                    if (aPXML.fpEKPManuell > 0)
                    {
                        hatEKP = true;
                    }
                }
            }

            dt = ds.Tables[ArtikelXML.TableName];
            if (dt != null)
            {
                while (dt.Rows.Count > 0)
                {
                    ArtikelXML aXML = new ArtikelXML(dt, dt.Rows.Count - 1);
                    if (liPXML.ContainsKey(aXML.VariantenID))
                    {
                        aXML.ArtikelPreiseXML = liPXML[aXML.VariantenID];
                    }
                    // Every variant row overwrites the link, so when several variants share a base
                    // article ID, the one processed last stays, which is the first such row in the
                    // table.
                    if (listBasisArtikel.ContainsKey(aXML.BasisArtikelID))
                    {
                        listBasisArtikel[aXML.BasisArtikelID].ArtikelXML = aXML;
                    }
                    if (!listArtikel.ContainsKey(aXML.VariantenID))
                    {
                        listArtikel.Add(aXML.VariantenID, aXML);
                    }
                    dt.Rows.RemoveAt(dt.Rows.Count - 1);
                }
            }
        }

        /// <summary>
        /// Must run after LadeArtikel, because discounts attach only to variants that are already
        /// in listArtikel.
        /// </summary>
        private void LadeRabatte()
        {
            DataTable dt = ds.Tables[ArtikelModul.Rabatte.RabattXML.TableName];
            if (dt != null)
            {
                while (dt.Rows.Count > 0)
                {
                    ArtikelModul.Rabatte.RabattXML rXML = new ArtikelModul.Rabatte.RabattXML(dt, dt.Rows.Count - 1);

                    if (listArtikel.ContainsKey(rXML.VariantenID))
                    {
                        listArtikel[rXML.VariantenID].StaffelPreiseXML.Add(rXML);
                    }
                    dt.Rows.RemoveAt(dt.Rows.Count - 1);
                    // Set for every discount row read, including rows whose variant was not found.
                    hatVKPstaffeln = true;
                }
            }
        }

        /// <summary>
        /// Rows with the same TexteID share one list; because rows are read from the end, each list
        /// is in reverse table order.
        /// </summary>
        private void LadeSprachtext()
        {
            DataTable dt = ds.Tables[SprachTextXML.TableName];
            if (dt != null)
            {
                while (dt.Rows.Count > 0)
                {
                    SprachTextXML sXML = new SprachTextXML(dt, dt.Rows.Count - 1);

                    if (!listListSprachtext.ContainsKey(sXML.TexteID))
                    {
                        List<SprachTextXML> liSXML = new List<SprachTextXML>();
                        listListSprachtext.Add(sXML.TexteID, liSXML);
                    }
                    listListSprachtext[sXML.TexteID].Add(sXML);
                    dt.Rows.RemoveAt(dt.Rows.Count - 1);
                }
            }
        }

        /// <summary>
        /// The last assignment wins, so for a repeated BasisArtikelID the image from the earliest
        /// table row is kept; images for unknown base articles are dropped.
        /// </summary>
        private void LadeBasisartikelImage()
        {
            DataTable dt = ds.Tables[BasisartikelImageXML.TableName];
            if (dt != null)
            {
                while (dt.Rows.Count > 0)
                {
                    BasisartikelImageXML bIXML = new BasisartikelImageXML(dt, dt.Rows.Count - 1);
                    if (listBasisArtikel.ContainsKey(bIXML.BasisArtikelID))
                    {
                        listBasisArtikel[bIXML.BasisArtikelID].BasisartikelImageXML = bIXML;
                    }
                    dt.Rows.RemoveAt(dt.Rows.Count - 1);
                }
            }
        }


        /// <summary>
        /// Resolves each imported unit first by its match code and, failing that, by a local unit
        /// with the same ID. Units found neither way stay unmapped, so values that use them are
        /// skipped later. A repeated import ID keeps the first unit mapped.
        /// </summary>
        private void LadeEinheit()
        {
            DataTable dt = ds.Tables[EinheitXML.TableName];
            if (dt != null)
            {
                while (dt.Rows.Count > 0)
                {
                    EinheitXML eXML = new EinheitXML(dt, dt.Rows.Count - 1);

                    Einheit einheit = EinheitenTabelle.GetEinheitByMatchCodeAndNothingMore(eXML.aMatchCode);
                    if (einheit == null)
                    {
                        einheit = EinheitenTabelle.GetEinheitByID(eXML.EinheitID);
                    }

                    if (einheit != null && !listEinheitenNachImportIDs.ContainsKey(eXML.EinheitID))
                    {
                        listEinheitenNachImportIDs.Add(eXML.EinheitID, einheit);
                    }
                    dt.Rows.RemoveAt(dt.Rows.Count - 1);
                }
            }

        }



        /// <summary>
        /// Imports every selected base article and returns a report. It has a summary line, then
        /// any error lines, then one line per imported article with any unit notes in front. Each
        /// article runs in its own transaction: it is loaded by article number, or created when the
        /// number is not found. A failure rolls back only that article and the loop goes on.
        /// </summary>
        public string Importieren(Int32 optionen, Int32 preisOptionen, bool fortschrittsbalken)
        {
            Int32 importiert = 0;
            Int32 nicht = 0;
            string sFehler = "", sMeldungen = "";
            string sMeldung = "";
            // neu and b are set in each iteration before they are used; nothing is carried over
            // from one article to the next.
            bool neu = false;
            BasisArtikel b = null;

            TimeProgress timeProgress = null;

            if (fortschrittsbalken)
            {
                timeProgress = new TimeProgress(true, true, false);
            }

            try
            {
                if (timeProgress != null)
                {
                    timeProgress.SetDescription(Sprachtools.Translate("Bitte warten..."));
                    timeProgress.SetDetailDescription(Sprachtools.Translate("Importiere Artikel {0}", ""));
                    // The range has one step more than the number of entries, and each entry
                    // advances it by one whether it is selected or not.
                    timeProgress.SetRange(0, listBasisArtikel.Count + 1);
                    timeProgress.Show();
                }

                foreach (BasisArtikelXML baxml in listBasisArtikel.Values)
                {
                    if (timeProgress != null)
                    {
                        timeProgress.Increment(1);
                    }
                    // Unselected entries are counted neither as imported nor as failed.
                    if (baxml.Ausgewählt)
                    {
                        sMeldung = "";

                        if (timeProgress != null)
                        {
                            timeProgress.SetDetailDescription(Sprachtools.Translate("Importiere Artikel {0}", baxml.ArtikelXML.aArtikelNummer));
                        }

                        User.Current.Datenbankverbindung.BeginTransaction();
                        try
                        {
                            // Decides between new and update from the database at this moment,
                            // using the first variant found with that number, and loads that
                            // variant's base article for editing.
                            using (DataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx("SELECT variantenID FROM varianten WHERE aartikelnummer='" +
                                DbTools.Escape(baxml.ArtikelXML.aArtikelNummer) + "'"))
                            {
                                if (r.Read())
                                {
                                    neu = false;
                                    b = Artikel.Load(r.GetInt32("variantenID")).BasisArtikel;
                                    b.QueryEditmode();
                                }
                                else
                                {
                                    neu = true;
                                    b = new BasisArtikel(User.Current);
                                }
                            }

                            // Holds the unit notes from EinheitenZuweisen, which are put in front
                            // of this article's line in the report.
                            sMeldung = ImportiereUndSpeichereBasisartikel(b, baxml, optionen, preisOptionen, neu);
                            b.LeaveEditmode();

                            if (neu)
                            {
                                sMeldungen += sMeldung + Sprachtools.Translate("Artikel") + " " + baxml.ArtikelXML.aArtikelNummer + " " + Sprachtools.Translate("neu angelegt.") + "\r\n";
                            }
                            else
                            {
                                sMeldungen += sMeldung + Sprachtools.Translate("Artikel") + " " + baxml.ArtikelXML.aArtikelNummer + " " + Sprachtools.Translate("aktualisiert.") + "\r\n";
                            }

                            importiert++;
                            User.Current.Datenbankverbindung.Commit();
                        }
                        catch (Exception ex)
                        {
                            // Undoes everything written for this article, including the direct SQL
                            // updates and the discount rows saved inside
                            // ImportiereUndSpeichereBasisartikel.
                            User.Current.Datenbankverbindung.Rollback();
                            sFehler += Sprachtools.Translate("Artikel") + " " + baxml.ArtikelXML.aArtikelNummer + " :" + Sprachtools.Translate("Fehler beim Import") + " :" + ex.Message + "\r\n";
                            nicht++;
                        }

                        // Abort is checked only after a selected article has finished. The abort
                        // text goes in front of the errors, so the report always takes the error
                        // branch below.
                        if (timeProgress != null && timeProgress.IsAborting)
                        {
                            sFehler = Sprachtools.Translate("Abbruch durch Benutzer") + "\r\n" + sFehler;
                            break;
                        }

                    }
                }
            }
            finally
            {
                // Closes the progress dialog even when an exception escapes the loop.
                if (timeProgress != null)
                {
                    timeProgress.Close();
                }
            }

            sMeldung = "";
            // Translate gets each count as the value for {0}. With 3 imported and 1 failed the
            // summary reads "3 erfolgreich, 1 fehlgeschlagen", followed by a blank line and the
            // error lines.
            if (sFehler == "")
            {
                sMeldung = Sprachtools.Translate("{0} erfolgreich", importiert.ToString()) + ", "
                    + Sprachtools.Translate("{0} fehlgeschlagen", nicht.ToString()) + "\r\n";
            }
            else
            {
                sMeldung = Sprachtools.Translate("{0} erfolgreich", importiert.ToString()) + ", "
                    + Sprachtools.Translate("{0} fehlgeschlagen", nicht.ToString()) + "\r\n\r\n" + sFehler;
            }
            if (sMeldungen == "")
            {
                return sMeldung;
            }
            // The per-article lines follow after an empty line, or are left out when no article
            // was processed successfully.
            return sMeldung + "\r\n" + sMeldungen;
        }






        /// <summary>
        /// Copies one imported base article and its default variant onto basisartikel and saves it,
        /// then replaces the discount rows and sets the dates. A new article takes every field
        /// guarded by "neu ||"; an existing one only takes fields whose bit is set in optionen.
        /// Some values are always copied, namely the enum settings, guarantees, goods number, build
        /// form and barcode. The returned text holds unit notes only.
        /// </summary>
        private string ImportiereUndSpeichereBasisartikel(BasisArtikel basisartikel, BasisArtikelXML b, Int32 optionen,
                                                          Int32 preisOptionen, bool neu)
        {
            string sError = "";

            Artikel artikel = basisartikel.DefaultVariante;
            ArtikelXML aXML = b.ArtikelXML;

            List<SprachTextXML> liSXML = null;

            // && binds tighter than ||, so each flag reads (neu and the "Neu" bit) or (not neu and
            // the plain bit). For example, preisOptionen holding only EKNeu copies the purchase
            // price into new articles but never into existing ones.
            bool uebernehmeEKP = neu && (preisOptionen & (Int32)BasisartikelImportPreisLaden.EKNeu) > 0
                    || !neu && (preisOptionen & (Int32)BasisartikelImportPreisLaden.EK) > 0;
            bool uebernehmeVKP = neu && (preisOptionen & (Int32)BasisartikelImportPreisLaden.VKNeu) > 0
                    || !neu && (preisOptionen & (Int32)BasisartikelImportPreisLaden.VK) > 0;
            bool uebernehmeKunden = neu && (preisOptionen & (Int32)BasisartikelImportPreisLaden.KundenNeu) > 0
                    || !neu && (preisOptionen & (Int32)BasisartikelImportPreisLaden.Kunden) > 0;
            bool uebernehmeAktion = neu && (preisOptionen & (Int32)BasisartikelImportPreisLaden.AktionNeu) > 0
                    || !neu && (preisOptionen & (Int32)BasisartikelImportPreisLaden.Aktion) > 0;

            if (neu)
            {
                // Existing articles were found by this number, so it is only written when the
                // article is new.
                artikel.Artikelnummer = aXML.aArtikelNummer;
            }
            if (neu || (optionen & (Int32)BasisartikelImportFelderLaden.Kundenartikelnummer) > 0)
            {
                artikel.Artikelnummer2 = aXML.aArtikelNummer2;
            }
            if (neu || (optionen & (Int32)BasisartikelImportFelderLaden.Bezeichnung) > 0)
            {
                artikel.Bezeichnung = aXML.aBez;
            }
            if (neu || (optionen & (Int32)BasisartikelImportFelderLaden.Beschreibung) > 0)
            {
                artikel.Beschreibung = aXML.aBeschr;
            }
            if (neu || (optionen & (Int32)BasisartikelImportFelderLaden.Sperren) > 0)
            {
                artikel.Löschsperre = aXML.bLoeschsperre;
                basisartikel.Löschsperre = b.bLoeschsperre;
                basisartikel.Änderungssperre = b.bAendersperre;
                basisartikel.Löschmarke = b.bLoeschmarke;
                basisartikel.ArtikelSperre = b.bArtikelsperre;
                basisartikel.Archiv = b.bArchiv;
                basisartikel.Kalkulationssperre = b.bKalksperre;
                basisartikel.Webshop = b.bWebshop;
            }
            if (neu || (optionen & (Int32)BasisartikelImportFelderLaden.Negativbestand) > 0)
            {
                basisartikel.NegativbestandZulassen = b.bNegativbestandZulassen;
                basisartikel.Negativbestandwarnung = b.bNegativbestandWarnung;
                basisartikel.VerfügtbestandüberschreitenZulassen = b.bVerfuegtbestandueberschreitenZulassen;
                basisartikel.Bestandführung = b.bBestandfuehrung;
                basisartikel.MLFührung = b.bMLFuehrung;
                basisartikel.LagerplatzFührung = b.bLagerplatzfuehrung;
                artikel.Reststückverwaltung = aXML.bReststueck;
            }
            if (neu || (optionen & (Int32)BasisartikelImportFelderLaden.ProvisionsRabatt) > 0)
            {
                basisartikel.Provision = b.bProvision;
                basisartikel.PositionsRabatt = b.bPositionsrabatt;
                basisartikel.Skonto = b.bSkonto;
                basisartikel.Boni = b.bBoni;
            }
            if (neu || (optionen & (Int32)BasisartikelImportFelderLaden.Matchcode) > 0)
            {
                basisartikel.Matchcode = b.aMatchCode;
            }
            if (neu || (optionen & (Int32)BasisartikelImportFelderLaden.Zeichnungsnr) > 0)
            {
                basisartikel.Zeichnungsnummer = b.aZeichnungsnummer;
                basisartikel.Version = b.aVersion;
                if (b.dateVersionVon != DateTime.MinValue)
                {
                    basisartikel.VersionVon = new ZephirDate(b.dateVersionVon);
                }
            }

            // Enum IDs are taken only within their known range, 0 to 2 here and 0 to 1 for
            // BruttoNetto; any other value keeps the current setting.
            if (b.eSerienNrVerw >= 0
                && b.eSerienNrVerw <= 2)
            {
                basisartikel.SerienNrVerw = SerienNrVerw.GetByID(b.eSerienNrVerw);
            }
            if (b.eChargenNrVerw >= 0
                && b.eChargenNrVerw <= 2)
            {
                basisartikel.ChargenNrVerw = ChargenNrVerw.GetByID(b.eChargenNrVerw);
            }
            if (b.eZeichnungsNrVerw >= 0
                && b.eZeichnungsNrVerw <= 2)
            {
                basisartikel.ZeichnungsNrVerw = ZeichnungsNrVerw.GetByID(b.eZeichnungsNrVerw);
            }
            if (b.eBruttoNetto >= 0
                && b.eBruttoNetto <= 1)
            {
                basisartikel.BruttoNetto = BruttoNetto.GetByID(b.eBruttoNetto);
            }

            // An empty hint keeps the current one instead of clearing it.
            if (b.aFakturahinweis != "")
            {
                basisartikel.Fakturahinweis = b.aFakturahinweis;
            }

            // The image is replaced only when an image row was imported for this base article.
            if (b.BasisartikelImageXML != null)
            {
                basisartikel.ImageData = b.BasisartikelImageXML.bLobbild;
            }

            basisartikel.GarantieEK = b.GarantieEK;
            basisartikel.GarantieVK = b.GarantieVK;
            basisartikel.WarenNummer = b.aWarenNr;
            basisartikel.Bauform = b.aBauform;


            artikel.Barcode = aXML.aBarcode;

            if (aXML.ArtikelPreiseXML != null)
            {
                // Only a positive purchase price is copied, so zero in the import keeps the
                // current value.
                if (uebernehmeEKP && aXML.ArtikelPreiseXML.fpEKPManuell > 0)
                {
                    artikel.EKPmanuell = aXML.ArtikelPreiseXML.fpEKPManuell;
                }
                if (uebernehmeVKP)
                {
                    // If any of the six lists is positive, all six are written. For example, PL1 =
                    // 10 with the rest 0 sets list 1 to 10 and lists 2 to 6 to 0.
                    if (aXML.ArtikelPreiseXML.fpPL1 > 0
                        || aXML.ArtikelPreiseXML.fpPL2 > 0
                        || aXML.ArtikelPreiseXML.fpPL3 > 0
                        || aXML.ArtikelPreiseXML.fpPL4 > 0
                        || aXML.ArtikelPreiseXML.fpPL5 > 0
                        || aXML.ArtikelPreiseXML.fpPL6 > 0)
                    {
                        artikel.PreisListe[0] = aXML.ArtikelPreiseXML.fpPL1;
                        artikel.PreisListe[1] = aXML.ArtikelPreiseXML.fpPL2;
                        artikel.PreisListe[2] = aXML.ArtikelPreiseXML.fpPL3;
                        artikel.PreisListe[3] = aXML.ArtikelPreiseXML.fpPL4;
                        artikel.PreisListe[4] = aXML.ArtikelPreiseXML.fpPL5;
                        artikel.PreisListe[5] = aXML.ArtikelPreiseXML.fpPL6;
                    }
                }
                if (uebernehmeAktion)
                {
                    if (aXML.ArtikelPreiseXML.fpAktionspreis > 0)
                    {
                        artikel.Aktionspreis = aXML.ArtikelPreiseXML.fpAktionspreis;
                        // A date equal to DateTime.MinValue means it was not set, and the current
                        // validity date stays.
                        if (aXML.ArtikelPreiseXML.dateAPGueltigVon != DateTime.MinValue)
                        {
                            artikel.AktionspreisGültigVon = new ZephirDate(aXML.ArtikelPreiseXML.dateAPGueltigVon);
                        }
                        if (aXML.ArtikelPreiseXML.dateAPGueltigBis != DateTime.MinValue)
                        {
                            artikel.AktionspreisGültigBis = new ZephirDate(aXML.ArtikelPreiseXML.dateAPGueltigBis);
                        }
                    }
                }
            }



            // An ID that GetByID rejects is ignored and the current schema stays.
            try
            {
                basisartikel.EkpSchema = EkpSchema.GetByID(b.eEKPSchema);
            }
            catch
            {
            }

            sError += EinheitenZuweisen(basisartikel, b, optionen, neu);


            // -1 means no purchase tax rate was given. Otherwise the rate is formatted with the
            // invariant culture (19.5 becomes '19.5') and matched against input tax keys other
            // than the current one. The first match replaces the key, and its cost account too
            // when one is set.
            if (b.StSchlEk != -1)
            {
                using (DataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx("SELECT steuerschluesselid,kostenkonto FROM steuerschluessel WHERE " +
                    "eschluesselart=" + (Int32)SchlüsselArt.Vorsteuer +
                    " AND fpsteuersatz='" + DbTools.Escape(b.StSchlEk.ToString(System.Globalization.CultureInfo.InvariantCulture)) + "'" +
                    " AND steuerschluesselid != " + basisartikel.SteuerschlüsselEKID))
                {
                    if (r.Read())
                    {
                        basisartikel.SteuerschlüsselEKID = r.GetInt32("steuerschluesselid");
                        if (!r.IsDBNull("kostenkonto"))
                        {
                            basisartikel.KostenkontoID = r.GetInt32("kostenkonto");
                        }
                    }
                }
            }
            // Works like the purchase side, but uses value-added tax keys and their revenue
            // account.
            if (b.StSchlVk != -1)
            {
                using (DataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx("SELECT steuerschluesselid,erloeskonto FROM steuerschluessel WHERE " +
                    "eschluesselart=" + (Int32)SchlüsselArt.Mehrwertsteuer +
                    " AND fpsteuersatz='" + DbTools.Escape(b.StSchlVk.ToString(System.Globalization.CultureInfo.InvariantCulture)) + "'" +
                    " AND steuerschluesselid != " + basisartikel.SteuerschlüsselVKID))
                {
                    if (r.Read())
                    {
                        basisartikel.SteuerschlüsselVKID = r.GetInt32("steuerschluesselid");
                        if (!r.IsDBNull("erloeskonto"))
                        {
                            basisartikel.ErlöskontoID = r.GetInt32("erloeskonto");
                        }
                    }
                }
            }

            // Each measure needs a unit ID above zero, a non-zero value, a mapped unit and the
            // right unit category. Otherwise it stays null and the current value is kept. A unit
            // missing from the map throws in the indexer, and the empty catch turns that into
            // null.
            if (neu || (optionen & (Int32)BasisartikelImportFelderLaden.Maße) > 0)
            {
                WertEinheit gewicht = null, hoehe = null, laenge = null, breite = null;

                // der im XML eingestellte Wert
                if (aXML.fpGewichtWE > 0
                    && aXML.fpGewicht != 0)
                {
                    try
                    {
                        gewicht = new WertEinheit(aXML.fpGewicht, listEinheitenNachImportIDs[aXML.fpGewichtWE]);
                    }
                    catch
                    {
                    }
                }

                // Einheit muss gewichtsbezogen sein						
                if (gewicht != null
                    && gewicht.AktEinheit.Kategorie != EinheitKategorie.Gewicht)
                {
                    gewicht = null;
                }

                if (aXML.fpHoeheWE > 0
                    && aXML.fpHoehe != 0)
                {
                    try
                    {
                        hoehe = new WertEinheit(aXML.fpHoehe, listEinheitenNachImportIDs[aXML.fpHoeheWE]);
                    }
                    catch
                    {
                    }
                }
                // Einheit muss wegbezogen sein						
                if (hoehe != null
                    && hoehe.AktEinheit.Kategorie != EinheitKategorie.Weg)
                {
                    hoehe = null;
                }
                if (aXML.fpLaengeWE > 0
                    && aXML.fpLaenge != 0)
                {
                    try
                    {
                        laenge = new WertEinheit(aXML.fpLaenge, listEinheitenNachImportIDs[aXML.fpLaengeWE]);
                    }
                    catch
                    {
                    }
                }
                // Einheit muss wegbezogen sein						
                if (laenge != null
                    && laenge.AktEinheit.Kategorie != EinheitKategorie.Weg)
                {
                    laenge = null;
                }

                if (aXML.fpBreiteWE > 0
                    && aXML.fpBreite != 0)
                {
                    try
                    {
                        breite = new WertEinheit(aXML.fpBreite, listEinheitenNachImportIDs[aXML.fpBreiteWE]);
                    }
                    catch
                    {
                    }
                }
                // Einheit muss wegbezogen sein						
                if (breite != null
                    && breite.AktEinheit.Kategorie != EinheitKategorie.Weg)
                {
                    breite = null;
                }


                if (gewicht != null)
                {
                    artikel.Gewicht = gewicht;
                }
                if (laenge != null)
                {
                    artikel.Länge = laenge;
                }
                if (hoehe != null)
                {
                    artikel.Höhe = hoehe;
                }
                if (breite != null)
                {
                    artikel.Breite = breite;
                }
            }
            // Texts are added only when the base article already has a text object, and only under
            // the matching "Neu" or plain option bit. Languages the import lacks keep their
            // current text.
            if (listListSprachtext.TryGetValue(b.KurzBeschrID, out liSXML))
            {
                if (basisartikel.KurzBeschreibung != null)
                {
                    if ((neu && (optionen & (Int32)BasisartikelImportFelderLaden.KurzBeschreibungNeu) > 0) || (!neu && (optionen & (Int32)BasisartikelImportFelderLaden.KurzBeschreibung) > 0))
                    {
                        foreach (SprachTextXML sXML in liSXML)
                        {
                            AddSprachtext(basisartikel.KurzBeschreibung, sXML);
                        }
                    }
                }
            }
            if (listListSprachtext.TryGetValue(b.LangBeschrID, out liSXML))
            {
                if (basisartikel.LangBeschreibung != null)
                {
                    if ((neu && (optionen & (Int32)BasisartikelImportFelderLaden.LangBeschreibungNeu) > 0) || (!neu && (optionen & (Int32)BasisartikelImportFelderLaden.LangBeschreibung) > 0))
                    {
                        foreach (SprachTextXML sXML in liSXML)
                        {
                            AddSprachtext(basisartikel.LangBeschreibung, sXML);
                        }
                    }
                }
            }


            // The discount rows and date updates below use the IDs of the base article and its
            // default variant, so they come after this save.
            basisartikel.Save();





            // Replaces all staggered prices of the default variant with the imported ones. An
            // import without any discount rows for this variant keeps the existing ones.
            if (uebernehmeKunden && aXML.StaffelPreiseXML.Count > 0)
            {
                var rc = ArtikelModul.Rabatte.RabattCollection.VerkaufArtikelStaffelpreise(basisartikel.DefaultVariante);
                foreach (ArtikelModul.Rabatte.Rabatt r in rc.Rabatte)
                {
                    r.Delete();
                }
                foreach (ArtikelModul.Rabatte.RabattXML rXML in aXML.StaffelPreiseXML)
                {
                    var rab = new ArtikelModul.Rabatte.Rabatt(rc);
                    rab.TechnologiePositionsID = rXML.TechposID;
                    try
                    {
                        // If the delivery time unit is not mapped, the lookup throws and the
                        // delivery time is left unset.
                        rab.Lieferzeit = new WertEinheit(rXML.Lieferzeit, listEinheitenNachImportIDs[rXML.LieferzeitWE]);
                    }
                    catch { }
                    rab.VariantenID = basisartikel.DefaultVariante.ID;
                    rab.Preisliste[0] = rXML.fpPL1;
                    rab.Preisliste[1] = rXML.fpPL2;
                    rab.Preisliste[2] = rXML.fpPL3;
                    rab.Preisliste[3] = rXML.fpPL4;
                    rab.Preisliste[4] = rXML.fpPL5;
                    rab.Preisliste[5] = rXML.fpPL6;
                    rab.Menge = rXML.fpAbMenge;
                    rab.Bemerkung = rXML.aBemerkung;
                    if (rXML.dateVon != DateTime.MinValue)
                    {
                        rab.DateVon = new ZephirDate(rXML.dateVon);
                    }
                    if (rXML.dateBis != DateTime.MinValue)
                    {
                        rab.DateBis = new ZephirDate(rXML.dateBis);
                    }
                    rab.WaWiBereich = rXML.eWaWiBereich;
                    // A missing currency is stored as 0.
                    rab.Währung = (rXML.Waehrung == null) ? 0 : rXML.Waehrung.ID;
                    rab.MindestBestellwert = rXML.fpMinBestellwert;
                    rab.Save();
                }
            }




            // Written straight into the table after the save, and only when a real date was
            // imported and the matching option bit is set.
            if (b.dateAngelegt > DateTime.MinValue)
            {
                if (neu && (optionen & (Int32)BasisartikelImportFelderLaden.AnlagedatNeu) > 0
                    || !neu && (optionen & (Int32)BasisartikelImportFelderLaden.Anlagedat) > 0)
                {
                    User.Current.Datenbankverbindung.nonquery("UPDATE basisartikel SET dateAngelegt='" +
                        DbTools.DateTimeToDBValue(b.dateAngelegt) + "' WHERE basisartikelid=" + basisartikel.ID);
                }
            }

            if (b.dateGeaendert > DateTime.MinValue)
            {
                if (neu && (optionen & (Int32)BasisartikelImportFelderLaden.AenderungsdatNeu) > 0
                    || !neu && (optionen & (Int32)BasisartikelImportFelderLaden.Aenderungsdat) > 0)
                {
                    User.Current.Datenbankverbindung.nonquery("UPDATE basisartikel SET dateGeaendert='" +
                        DbTools.DateTimeToDBValue(b.dateGeaendert) + "' WHERE basisartikelid=" + basisartikel.ID);
                }
            }

            return sError;
        }



        /// <summary>
        /// Sets the RTF text for one language. Empty texts and languages not set up on this client
        /// are skipped. An existing entry for the language ID is overwritten; otherwise a new
        /// SprachText is created for it.
        /// </summary>
        private void AddSprachtext(MehrsprachenText msText, SprachTextXML stxml)
        {
            Int32 sID;// kann fehlen

            SprachText st = null;

            if (stxml.aText.Length > 0
                && listSprachen.TryGetValue(stxml.Sprache, out sID))
            {
                foreach (SprachText s in msText.Texte)
                {
                    if (s.SprachID == sID)
                    {
                        st = s;
                        break;
                    }
                }

                if (st == null)
                {
                    st = new SprachText(msText, sID);
                }
                st.Rtf = Converter.ConvertToRtfIfNot(stxml.aText);
            }
        }


        /// <summary>
        /// Sets quantities, units, factors and the PPS unit. Missing values fall back to defaults:
        /// quantities and factors of zero or less become 1, and an empty unit becomes "Stück". New
        /// articles take everything. Existing ones change only what the option bits ask for, and
        /// stock, orders or technology positions can block a change; each blocked change adds a
        /// note to the returned text.
        /// </summary>
        private string EinheitenZuweisen(BasisArtikel basisartikel, BasisArtikelXML b, Int32 optionen, bool neu)
        {
            bool lagerok = true;
            bool bestellok = true;
            bool techok = true;
            string sce = "";

            Artikel artikel = basisartikel.DefaultVariante;

            if (neu)
            {
                // Example: an imported VK quantity of 0 and an empty VK unit give 1 "Stück".
                basisartikel.VKMenge = b.fpVKMenge <= 0 ? 1 : b.fpVKMenge;
                basisartikel.EKMenge = b.fpEKMenge <= 0 ? 1 : b.fpEKMenge;
                basisartikel.VKEinheit = b.aVKEinheit == "" ? "Stück" : b.aVKEinheit;
                basisartikel.EKEinheit = b.aEKEinheit == "" ? "Stück" : b.aEKEinheit;
                basisartikel.FaktorVkZuPPS = b.fpFaktorVKzuPPS <= 0 ? 1 : b.fpFaktorVKzuPPS;
                basisartikel.FaktorEkZuVK = b.fpFaktorEkZuVK <= 0 ? 1 : b.fpFaktorEkZuVK;
                basisartikel.bFaktorVkZuEk = b.bFaktorVkZuEk;
                if (b.PPSEinheitID > 0)
                {
                    try
                    {
                        // An ID missing from the map throws in the indexer, and the catch records
                        // a note instead of failing the article.
                        basisartikel.PPSEinheit = listEinheitenNachImportIDs[b.PPSEinheitID];
                    }
                    catch
                    {
                        sce += Sprachtools.Translate("Artikel") + " " + b.ArtikelXML.aArtikelNummer + ": " +
                               Sprachtools.Translate("PPS-Einheit nicht gefunden.") + "\r\n";
                    }
                }

            }
            else if ((optionen & ((Int32)BasisartikelImportFelderLaden.Verkaufeinheit + (Int32)BasisartikelImportFelderLaden.Einkaufseinheit + (Int32)BasisartikelImportFelderLaden.Faktoren + (Int32)BasisartikelImportFelderLaden.FaktorVkZuPPS + (Int32)BasisartikelImportFelderLaden.PPSEinheit)) > 0)
            {
                // Both row types always come back, since an aggregate without GROUP BY returns
                // one row even with no matches; "wert" is NULL then.
                using (DataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx("SELECT MAX(fpBestellt) AS wert, 1 AS typ FROM lagervariante WHERE " +
                    "variantenid=" + artikel.ID + " AND (fpbestand!=0 OR fpbestellt!=0 OR fpVerfuegt!=0 OR fpReserviert!=0)" +
                    " UNION SELECT MIN(fpMengeVar), 2 FROM techposmatzuordnung WHERE variantenid=" + artikel.ID))
                {
                    while (r.Read())
                    {
                        // A type 1 row with a value means stock rows exist, which blocks the
                        // sales unit change.
                        if (r.GetInt32("typ") == 1 && !r.IsDBNull("wert"))
                        {
                            lagerok = false;
                        }
                        // Any positive largest ordered quantity among those stock rows blocks
                        // changes that depend on orders.
                        if (r.GetInt32("typ") == 1
                            && r.GetNullsafeDecimal("wert") > 0)
                        {
                            bestellok = false;
                        }
                        if (r.GetInt32("typ") == 2 && !r.IsDBNull("wert"))
                        {
                            // Set only if a technology position references the variant.
                            techok = false;
                        }
                    }
                    // Compares with the normalized import value, so an imported factor of 0 counts
                    // as 1 and causes no change when the displayed factor is already 1.
                    if ((optionen & (Int32)BasisartikelImportFelderLaden.Faktoren) > 0)
                    {
                        if (basisartikel.FaktorEkZuVKZurAnzeige != (b.fpFaktorEkZuVK <= 0 ? 1 : b.fpFaktorEkZuVK))
                        {
                            if (bestellok)
                            {
                                basisartikel.FaktorEkZuVK = b.fpFaktorEkZuVK <= 0 ? 1 : b.fpFaktorEkZuVK;
                            }
                            else
                            {
                                sce += Sprachtools.Translate("Artikel") + " " + b.ArtikelXML.aArtikelNummer + ": " +
                                       Sprachtools.Translate("Faktor EK zu KV wegen Bestellungen nicht geändert.") + "\r\n";
                            }
                        }
                    }
                    // Open technology positions that reference the variant keep the factor
                    // unchanged.
                    if ((optionen & (Int32)BasisartikelImportFelderLaden.FaktorVkZuPPS) > 0)
                    {
                        if (basisartikel.FaktorVkZuPPS != (b.fpFaktorVKzuPPS <= 0 ? 1 : b.fpFaktorVKzuPPS))
                        {
                            if (techok)
                            {
                                basisartikel.FaktorVkZuPPS = b.fpFaktorVKzuPPS <= 0 ? 1 : b.fpFaktorVKzuPPS;
                            }
                            else
                            {
                                sce += Sprachtools.Translate("Artikel") + " " + b.ArtikelXML.aArtikelNummer + ": " +
                                       Sprachtools.Translate("Faktor VK zu PPS wegen Technologien nicht geändert.") + "\r\n";
                            }
                        }
                    }
                    // The sales unit and quantity change together and only when no stock rows
                    // exist; a difference in either one triggers the check.
                    if ((optionen & (Int32)BasisartikelImportFelderLaden.Verkaufeinheit) > 0)
                    {
                        if (basisartikel.VKEinheit != (b.aVKEinheit == "" ? "Stück" : b.aVKEinheit) || basisartikel.VKMenge != (b.fpVKMenge <= 0 ? 1 : b.fpVKMenge))
                        {
                            if (lagerok)
                            {
                                basisartikel.VKEinheit = b.aVKEinheit == "" ? "Stück" : b.aVKEinheit;
                                basisartikel.VKMenge = b.fpVKMenge <= 0 ? 1 : b.fpVKMenge;
                            }
                            else
                            {
                                sce += Sprachtools.Translate("Artikel") + " " + b.ArtikelXML.aArtikelNummer + ": " +
                                       Sprachtools.Translate("Lagereinheit wegen Bestand nicht geändert.") + "\r\n";
                            }
                        }
                    }
                    // The purchase unit and quantity change together and are blocked by a positive
                    // ordered quantity.
                    if ((optionen & (Int32)BasisartikelImportFelderLaden.Einkaufseinheit) > 0)
                    {
                        if (basisartikel.EKEinheit != (b.aEKEinheit == "" ? "Stück" : b.aEKEinheit)
                            || basisartikel.EKMenge != (b.fpEKMenge <= 0 ? 1 : b.fpEKMenge))
                        {
                            if (bestellok)
                            {
                                basisartikel.EKEinheit = b.aEKEinheit == "" ? "Stück" : b.aEKEinheit;
                                basisartikel.EKMenge = b.fpEKMenge <= 0 ? 1 : b.fpEKMenge;
                            }
                            else
                            {
                                sce += Sprachtools.Translate("Artikel") + " " + b.ArtikelXML.aArtikelNummer + ": " +
                                       Sprachtools.Translate("Einkaufseinheit wegen Bestellungen nicht geändert.") + "\r\n";
                            }
                        }
                    }
                    // A PPS unit ID of 0 or less leaves the current unit unchanged. A change is
                    // gated by the same order check as the purchase unit.
                    if ((optionen & (Int32)BasisartikelImportFelderLaden.PPSEinheit) > 0)
                    {
                        if (b.PPSEinheitID > 0)
                        {
                            // A PPS unit ID missing from the map enters the branch, where the try
                            // below turns the failed lookup into a note.
                            if (basisartikel.PPSEinheit == null
                                || !listEinheitenNachImportIDs.ContainsKey(b.PPSEinheitID)
                                || listEinheitenNachImportIDs[b.PPSEinheitID].MatchCode != basisartikel.PPSEinheit.MatchCode)
                            {
                                if (bestellok)
                                {
                                    try
                                    {
                                        basisartikel.PPSEinheit = listEinheitenNachImportIDs[b.PPSEinheitID];
                                    }
                                    catch
                                    {
                                        sce += Sprachtools.Translate("Artikel") + " " + b.ArtikelXML.aArtikelNummer + ": " +
                                               Sprachtools.Translate("PPS-Einheit nicht gefunden.") + "\r\n";
                                    }
                                }
                                else
                                {
                                    sce += Sprachtools.Translate("Artikel") + " " + b.ArtikelXML.aArtikelNummer + ": " +
                                           Sprachtools.Translate("PPS-Einheit wegen Technologien nicht geändert.") + "\r\n";
                                }
                            }
                        }
                    }

                }

            }
            // Empty when every requested change was applied.
            return sce;
        }

    }
}
