/*
 * Imports article master data from the rows of a typed data set into the merchandise system, one
 * database transaction per row. Each row either loads the existing base article whose variant has
 * the same article number or creates a new one. It then maps type, accounts, flags, units, prices,
 * suppliers, construction form, graduated sales prices and a short description onto it and
 * commits. A failing row is written to the log file "Artikel.log" and rolled back, and the import
 * goes on with the next row. Every processed row is removed from the input table, so the table is
 * empty afterwards.
 */
using DatabaseLibrary;
using Import.DataSetKlassen.WaWi;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using static WindowsControlLibrary.Globalization.Sprachtools;

namespace Import.ImportFactorys.WaWi
{
    #region Datenbank Imports
    public partial class WaWiImport
    {
        #region Public static string ImportArtikel

        /// <summary>
        /// Runs the whole import synchronously with a progress dialog and returns the name of the
        /// log file it wrote. Rows are always read at index n, which is reset after each removal,
        /// so index 0 is read every time. Per-row failures do not stop the loop.
        /// </summary>
        public static string ImportArtikel(WaWiDataSet WawiDS)
        {
            // The total is taken before the loop because rows are removed while the loop runs, and
            // Rows.Count shrinks with each one.
            int maxrows = WawiDS.Artikel.Rows.Count;
            int progress = 0;
            int sknummer;
            // Einheiten die im als String kommen oder fest gezogen werden müssen
            Einheit einheitStck;
            // The chart-of-accounts ID from the accounting parameters limits the revenue and cost
            // account lookups below to accounts of that chart.
            sknummer = FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().SKR.ID;
            // The client's language ID is read once; it is the language under which each article
            // description is stored.
            int SprachID = User.Current.Mandant.SprachID;
            int konto;

            // This unit is loaded once and attached to every imported length, width and height
            // value.
            einheitStck = EinheitenTabelle.GetEinheitByID(3);

            // Fehlerdatei anlegen
            Fehlerdatei errorfile = new Fehlerdatei("Artikel.log");

            // Event caching starts here and ends with EndCacheEvents after the loop, so events
            // raised while the articles are saved fall inside that bracket.
            ZephirEvents.BeginCacheEvents();

            #region Progressdialoge und Rahmen für die Bearbeitung
            // progress control offen lassen
            ProgressDialog3 form = new ProgressDialog3();
            // progressbar initialisieren
            form.SetMaximum(maxrows);
            // The dialog is shown modeless; Select and Refresh on each row keep it repainted,
            // because the loop runs on the UI thread without returning to the message loop.
            form.Show();
            // Passed unchanged to every category lookup in the loop.
            IList kategorienListe = null;

            // für jede Zeile in xxx was importiert wird
            for (int n = 0; n < WawiDS.Artikel.Rows.Count; n++)
            {
                // Because of the RemoveAt(n) and n-- in the finally block, n is 0 each time this
                // line runs, and this always reads the next unprocessed row.
                WaWiDataSet.ArtikelRow Artikel = (WaWiDataSet.ArtikelRow)WawiDS.Artikel.Rows[n];
                // The text uses the counter before it is incremented, so for 3 rows it shows "0
                // von 3", "1 von 3" and "2 von 3".
                form.Text = Translate("Artikel erstellen: {0} von {1}", progress, maxrows);
                // progressbar um 1 incrementieren
                form.Increment(1);
                form.Select();
                form.Refresh();
                progress++;
                // Declared outside the try so the finally block can leave edit mode on whatever
                // article was loaded, even when the row failed.
                BasisArtikel ba = null;

                // Everything a row writes happens inside one transaction. Exceptions that reach
                // the outer catch roll the whole row back, while errors caught in the supplier
                // blocks are only logged and the row still commits.
                try
                {
                    // The transaction is started on the shared connection of the current user, so
                    // every query and nonquery below joins it.
                    WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
                    // The static import flag is set for the duration of one row and reset in the
                    // finally block on success and on failure.
                    BasisArtikel.ASCII_IMPORT = true;

                    #region Artikel Datensatz anlegen und freigeben
                    // Article anlegen und freigeben                      
                    ba = null;

                    // An empty primary article number aborts the row. The exception goes to the
                    // outer catch, which logs it and rolls back.
                    if (Artikel._Art__Nr__1 == "")
                    {
                        throw new ApplicationException(Translate("Sie müssen eine _Art__Nr__1 angeben!"));
                    }

                    // Looks up an existing base article through its variant's article number. The
                    // number is escaped before it is put into the SQL text.
                    using (IDataReaderEx dataReaderEx = User.Current.Datenbankverbindung.getResultReaderEx("SELECT ba.basisartikelid FROM basisartikel ba JOIN varianten v ON v.basisartikelid=ba.basisartikelid AND aArtikelnummer='" + DbTools.Escape(Artikel._Art__Nr__1) + "'"))
                    {
                        // If a match is found, that article is loaded and updated in place;
                        // otherwise a new, empty article is created. Fields whose column is null
                        // in the row therefore keep their stored values for existing articles.
                        ba = dataReaderEx.Read() ? new BasisArtikel(User.Current, dataReaderEx.GetInt32("basisartikelid")) : new BasisArtikel(User.Current);
                    }

                    // Edit mode must be entered before any property is set. It is left again in
                    // the finally block.
                    ba.QueryEditmode();
                    ba.DefaultVariante.Artikelnummer = Artikel._Art__Nr__1.Trim();
                    ba.DefaultVariante.Bezeichnung = Artikel._Bez_1; // (Bez 1 = Bezeichnung)
                    ba.NegativbestandZulassen = true;
                    ba.Negativbestandwarnung = false;

                    #endregion
                    #region Alle Felder zu Article laden

                    #region Artikel Typ
                    // Artikeltyp (ZEILENUMRUCH)
                    if (!Artikel.IsArtikeltypNull())
                    {
                        // The type text is trimmed and lowercased and compared with the lowercased
                        // display names of the article types. For example, " P " becomes "p" and
                        // selects a production article.
                        string Atype = Artikel.Artikeltyp.Trim().ToLower();
                        // Besides the full name, the single letter "p" is also accepted for
                        // production articles.
                        if (Atype == global::WaWi.Artikel.Artikelstamm.ArtikelTyp.Produktionsartikel.Bezeichnung.ToLower() || Atype == "p")
                        {
                            ba.ArtikelTyp = global::WaWi.Artikel.Artikelstamm.ArtikelTyp.Produktionsartikel;
                        }
                        else if (Atype == global::WaWi.Artikel.Artikelstamm.ArtikelTyp.EinmalArtikel.Bezeichnung.ToLower())
                        {
                            ba.ArtikelTyp = global::WaWi.Artikel.Artikelstamm.ArtikelTyp.EinmalArtikel;
                        }
                        else if (Atype == global::WaWi.Artikel.Artikelstamm.ArtikelTyp.Dienstleistung.Bezeichnung.ToLower())
                        {
                            ba.ArtikelTyp = global::WaWi.Artikel.Artikelstamm.ArtikelTyp.Dienstleistung;
                        }
                        else if (Atype == global::WaWi.Artikel.Artikelstamm.ArtikelTyp.Warenartikel.Bezeichnung.ToLower())
                        {
                            ba.ArtikelTyp = global::WaWi.Artikel.Artikelstamm.ArtikelTyp.Warenartikel;
                        }

                    }
                    else
                    {
                        // Only a null type column forces a goods article. A non-null value that
                        // matches no type name leaves the article's current type as it is.
                        ba.ArtikelTyp = global::WaWi.Artikel.Artikelstamm.ArtikelTyp.Warenartikel;
                    }
                    // This check runs on the final type, so it also covers existing production
                    // articles whose type was not changed by this row.
                    if (ba.ArtikelTyp == global::WaWi.Artikel.Artikelstamm.ArtikelTyp.Produktionsartikel)
                    {
                        if (ba.DefaultVariante.TechnologieID <= 0)
                        {
                            // A production article needs a technology. If the default variant has
                            // none (ID <= 0), a new one is built for the variant and its ID is
                            // stored.
                            global::PPS.Planung.Technologien.Technologie tech = new global::PPS.Planung.Technologien.Technologie(ba.DefaultVariante);
                            ba.DefaultVariante.TechnologieID = tech.ID;
                        }
                    }

                    #endregion
                    #region _Art__Nr__2
                    if (!Artikel.Is_Art__Nr__2Null())
                    {
                        ba.DefaultVariante.Artikelnummer2 = Artikel._Art__Nr__2.Trim();
                    }

                    #endregion
                    #region Bez_2
                    if (!Artikel.Is_Bez_2Null())
                    {
                        ba.DefaultVariante.Beschreibung = Artikel._Bez_2;
                    }
                    #endregion
                    #region Konto_VK
                    // Konto_VK
                    if (!Artikel.IsKonto_VKNull() && Artikel.Konto_VK != "")
                    {
                        // The account is only looked up if the text parses as an integer, so a
                        // non-numeric value such as "40A" is never put into the query and leaves
                        // the account unset.
                        if (int.TryParse(Artikel.Konto_VK, out konto))
                        {
                            // Restricted to accounts of the chart selected above and to top-level
                            // accounts (no sub-account reference). If nothing matches, the article
                            // keeps its previous account ID.
                            string query = "select sachkontoid from sachkonto where SubSachKontoID IS NULL and skrnummer=" + sknummer.ToString() + " and nummer=" + Artikel.Konto_VK;
                            using (IDataReaderEx dataReaderEx = User.Current.Datenbankverbindung.getResultReaderEx(query))
                            {
                                if (dataReaderEx.Read())
                                {
                                    ba.ErlöskontoID = dataReaderEx.GetInt32("sachkontoid");
                                }
                            }
                        }
                    }
                    // Hier wird ein Fehler geloggt, wenn kein Erlöskonto gefunden wurde
                    if (ba.ErlöskontoID == 0)
                    {
                        errorfile.Hinzufügen(Translate("Erlöskonto {0} nicht gefunden.", Artikel.Konto_VK));
                    }
                    #endregion
                    #region Konto_EK
                    if (!Artikel.IsKonto_EKNull() && Artikel.Konto_EK != "")
                    {
                        // Same rules as the revenue account: only integer text is looked up, and
                        // only in the current chart, among top-level accounts.
                        if (int.TryParse(Artikel.Konto_EK, out konto))
                        {
                            string query = "select sachkontoid from sachkonto where SubSachKontoID IS NULL and skrnummer=" + sknummer.ToString() + " and nummer=" + Artikel.Konto_EK;
                            using (IDataReaderEx dataReaderEx = User.Current.Datenbankverbindung.getResultReaderEx(query))
                            {
                                if (dataReaderEx.Read())
                                {
                                    ba.KostenkontoID = dataReaderEx.GetInt32("sachkontoid");
                                }
                            }
                        }
                    }
                    // As above, this only logs when the article still has no cost account after
                    // the lookup.
                    if (ba.KostenkontoID == 0)
                    {
                        errorfile.Hinzufügen(Translate("Kostenkonto {0} nicht gefunden.", Artikel.Konto_EK));
                    }
                    #endregion
                    #region Seriennummern
                    if (!Artikel.IsSeriennummernNull())
                    {
                        // The comparison is case-insensitive: "s" or "S" selects serial numbers in
                        // stock and in sales, and "v" or "V" selects sales only. Any other value
                        // leaves the setting unchanged.
                        if (Artikel.Seriennummern.ToLower() == "s")
                        {
                            ba.SerienNrVerw = global::WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf;
                        }
                        if (Artikel.Seriennummern.ToLower() == "v")
                        {
                            ba.SerienNrVerw = global::WaWi.Artikel.Artikelstamm.SerienNrVerw.Verkauf;
                        }
                    }
                    #endregion

                    #region Matchcode
                    if (!Artikel.IsMatchcodeNull())
                    {
                        ba.Matchcode = Artikel.Matchcode;
                    }
                    #endregion
                    #region Artikelsperre_VK
                    // Artikelsperre VK (ZEILENUMRUCH)
                    if (!Artikel.IsArtikelsperre_VKNull())
                    {
                        // The flag columns accept "*", "J", "1" or "Y". This comparison is
                        // case-sensitive, so "j" does not lock the article. Other values leave an
                        // existing lock in place rather than clearing it.
                        if (Artikel.Artikelsperre_VK == "*" || Artikel.Artikelsperre_VK == "J" || Artikel.Artikelsperre_VK == "1" || Artikel.Artikelsperre_VK == "Y")
                        {
                            ba.ArtikelSperreVK = true;
                        }
                    }
                    #endregion
                    #region Artikelsperre EK
                    // Artikelsperre EK (ZEILENUMRUCH)
                    if (!Artikel.IsArtikelsperre__EKNull())
                    {
                        // The same four case-sensitive values as the sales lock. Nothing here
                        // clears the purchase lock.
                        if (Artikel.Artikelsperre__EK == "*" || Artikel.Artikelsperre__EK == "J" || Artikel.Artikelsperre__EK == "1" || Artikel.Artikelsperre__EK == "Y")
                        {
                            ba.ArtikelSperreEK = true;
                        }
                    }
                    #endregion
                    #region Lagerführung
                    // Lagerführung (ZEILENUMRUCH)
                    if (!Artikel.IsLagerführungNull())
                    {
                        // Unlike the locks, any non-null value other than the four yes-values
                        // switches stock keeping off. Both stock flags are always switched
                        // together.
                        if (Artikel.Lagerführung == "*" || Artikel.Lagerführung == "J" || Artikel.Lagerführung == "1" || Artikel.Lagerführung == "Y")
                        {
                            ba.Bestandführung = true;
                            ba.MLFührung = true; //ML Führung auch immer wenn Lagerführung angehakt ist 
                        }
                        else
                        {
                            ba.Bestandführung = false;
                            ba.MLFührung = false;//ML Führung auch immer ausschalten wenn Lagerführung nicht angehakt ist
                        }
                    }
                    #endregion
                    #region Artikelkategorien
                    // Artikelkategorien die Kategorie kommt mit " und der Artikelkatgorienname mit ", Kat-Feld zerlegen und dann in die Kategorie und einzelnen Artikelkatgorien aufteilen
                    if (!Artikel.IsArtikelkategorienNull())
                    {
                        // The category field is split into tokens on commas. Each token becomes
                        // one category entry on the article.
                        string[] artikelKatStrings = stringTokenizer(Artikel.Artikelkategorien, ',', true);

                        for (int i = 0; i < artikelKatStrings.Length; i++)
                        {
                            // Each token is resolved to an article category with
                            // LadeOderErstelleKategorie and added to the article's category list
                            // together with the token text itself.
                            ba.KategorienListe.Add(LadeOderErstelleKategorie(kategorienListe, artikelKatStrings[i], WindowsControlLibrary.KategorienControls.KategorienTyp.ArtikelKategorien), artikelKatStrings[i]);
                        }
                    }
                    #endregion
                    #region Einheit
                    // Einheiten (ZEILENUMRUCH)
                    if (!Artikel.IsEinheitNull())
                    {
                        // The unit text is lowercased and trimmed before matching, so " KG "
                        // matches "kg".
                        string Einheit = Artikel.Einheit.ToLower().Trim();

                        // A single trailing dot is removed, so abbreviations such as "Std." match
                        // as "std" and "St." as "st".
                        if (Einheit.EndsWith("."))
                        {
                            Einheit = Einheit.Substring(0, Einheit.Length - 1);
                        }

                        bool einheitGefunden = false;

                        if (Einheit == "kg")
                        {
                            ba.PPSEinheit = EinheitenTabelle.GetEinheitByID(19);
                            einheitGefunden = true;
                        }
                        else if (Einheit == "g" || Einheit == "gr")
                        {
                            ba.PPSEinheit = EinheitenTabelle.GetEinheitByID(18);
                            einheitGefunden = true;

                        }
                        else if (Einheit == "m")
                        {
                            ba.PPSEinheit = EinheitenTabelle.GetEinheitByID(6);
                            einheitGefunden = true;
                        }
                        else if (Einheit == "dm²" || Einheit == "dm2")
                        {
                            ba.PPSEinheit = EinheitenTabelle.GetEinheitByID(23);
                            // Only the square decimetre unit also sets a stock-to-production
                            // factor of 0.01. The other units leave the factor unchanged.
                            ba.FaktorLagerZuPPS = 0.01m;
                            einheitGefunden = true;
                        }
                        else if (Einheit == "tag" || Einheit == "tage" || Einheit == "d")
                        {
                            // The day spellings "tag", "tage" and "d" all select the same unit by
                            // ID. The check below also makes sure a unit row named 'Tage' exists.
                            ba.PPSEinheit = EinheitenTabelle.GetEinheitByID(14);
                            einheitGefunden = true;

                            using (IDataReaderEx dataReaderEx = User.Current.Datenbankverbindung.getResultReaderEx("SELECT EinheitID FROM einheit WHERE aBez='Tage'"))
                            {

                                if (!dataReaderEx.Read())
                                {
                                   
                                    // The unit row is inserted inside the current transaction, so
                                    // it is rolled back along with the article if the row fails
                                    // later.
                                    User.Current.Datenbankverbindung.nonquery("INSERT INTO einheit(aBez) VALUES('Tage')");

                                }
                            }
                        }
                        else if (Einheit == "stunde" || Einheit == "stunden" || Einheit == "std" || Einheit == "h")
                        {
                            ba.PPSEinheit = EinheitenTabelle.GetEinheitByID(13);
                            einheitGefunden = true;

                        }
                        else if (Einheit == "stück" || Einheit == "Stück" || Einheit == "st" || Einheit == "\"stück\"")
                        {
                            // Besides the plain spellings, a quoted "stück" is also matched, for
                            // values that keep their surrounding double quotes.
                            ba.PPSEinheit = EinheitenTabelle.GetEinheitByID(32);
                            einheitGefunden = true;
                        }

                        // Purchase and sales units are set only when the text matched one of the
                        // known units. An unrecognised unit leaves all unit settings of the
                        // article unchanged.
                        if (einheitGefunden)
                        {
                            // The purchase unit is built from the production unit, so production,
                            // purchase and sales all use the same unit.
                            ba.EkEinheit = new WaWiEinheit(ba.PPSEinheit);
                            decimal EK_Menge = decimal.One;
                            // A null quantity keeps 1. A value that does not parse is set back to
                            // 1, because a failed TryParse leaves the out variable at 0.
                            if (!Artikel.IsEK_MengeNull() && !decimal.TryParse(Artikel.EK_Menge, out EK_Menge))
                            {
                                EK_Menge = decimal.One;
                            }
                            // The purchase factor is built from the quantity, a second value of 1
                            // and the production unit's ID.
                            ba.Set_EKFaktor(global::WaWi.Artikel.Artikelstamm.EinkaufsFaktor.GetEinkaufsFaktor(EK_Menge, decimal.One, ba.PPSEinheit.ID, false));
                            ba.VkEinheit = new WaWiEinheit(ba.PPSEinheit);
                            // The sales quantity is set to the same value as the purchase
                            // quantity.
                            ba.VKMenge = EK_Menge;
                        }
                    }
                    #endregion
                    #region Längenmaße
                    if (!Artikel.IsLängeNull())
                    {
                        // Length, width and height are stored with the unit loaded once before the
                        // loop, not with the unit column of the row.
                        ba.DefaultVariante.Länge = new WertEinheit(Artikel.Länge, einheitStck);
                    }

                    if (!Artikel.IsBreiteNull())
                    {
                        ba.DefaultVariante.Breite = new WertEinheit(Artikel.Breite, einheitStck);
                    }
                    if (!Artikel.IsHöheNull())
                    {
                        ba.DefaultVariante.Höhe = new WertEinheit(Artikel.Höhe, einheitStck);
                    }
                    #endregion
                    // Verkaufspreis
                    decimal vP = 0;
                    if (!Artikel.IsVerkaufspreisNull())
                    {
                        // The single sales price is copied into six entries of the variant's price
                        // list, indexes 0 to 5. These are the same six indexes accepted for
                        // VKP_Preisliste further down.
                        for (int j = 0; j < 6; j++)
                        {
                            ba.DefaultVariante.PreisListe[j] = Artikel.Verkaufspreis;
                        }
                        // The price is kept so that the supplier catalog entries below can use it
                        // as their end-consumer price. It stays 0 when the column is null.
                        vP = Artikel.Verkaufspreis;
                    }
                    #region Provision
                    // Provision
                    if (!Artikel.IsProvisionNull())
                    {
                        // Unlike the lock flags, "y" and "j" are matched here in either case,
                        // together with "*" and "1". Any other non-null value sets commission off.
                        ba.Provision = Artikel.Provision.ToLower() == "y" || Artikel.Provision.ToLower() == "j" || Artikel.Provision == "*" || Artikel.Provision == "1";
                    }
                    #endregion
                    #region Positionsrabatt
                    // Positionsrabatt
                    if (!Artikel.IsPositionsrabattNull())
                    {
                        ba.PositionsRabatt = Artikel.Positionsrabatt.ToLower() == "y" || Artikel.Positionsrabatt.ToLower() == "j" || Artikel.Positionsrabatt == "*" || Artikel.Positionsrabatt == "1";
                    }
                    #endregion
                    #region Skonto
                    // Skonto
                    if (!Artikel.IsPositionsrabattNull())
                    {
                        // The discount setting is read from the Positionsrabatt column using the
                        // same yes-values.
                        ba.Skonto = Artikel.Positionsrabatt.ToLower() == "y" || Artikel.Positionsrabatt.ToLower() == "j" || Artikel.Positionsrabatt == "*" || Artikel.Positionsrabatt == "1";
                    }
                    #endregion
                    #region Negativbestandwarnung
                    // Negativbestandwarnung?
                    ba.Negativbestandwarnung = false;
                    ba.NegativbestandZulassen = true;
                    #endregion
                    #region Aktionspreis
                    // Aktionspreis
                    if (!Artikel.IsAktionspreisNull())
                    {
                        // The promotional price and its period come from the lowercase gültig_von
                        // and gültig_bis columns. The capitalised Gültig_von and Gültig_bis
                        // further down set the variant's own validity.
                        ba.DefaultVariante.Aktionspreis = Artikel.Aktionspreis;
                    }
                    if (!Artikel.Isgültig_bisNull())
                    {
                        ba.DefaultVariante.AktionspreisGültigBis = Artikel.gültig_bis;
                    }
                    if (!Artikel.Isgültig_vonNull())
                    {
                        ba.DefaultVariante.AktionspreisGültigVon = Artikel.gültig_von;
                    }
                    #endregion
                    #region Barcode
                    // Barcode
                    if (!Artikel.Is_EAN___BarcodeNull())
                    {
                        ba.DefaultVariante.Barcode = Artikel._EAN___Barcode;
                    }
                    #endregion
                    #region Letzter_EK
                    // Letzter_EK
                    if (!Artikel.IsLetzter_EKNull())
                    {
                        ba.LetzterEinkauf = Artikel.Letzter_EK;
                    }
                    #endregion
                    #region Letzter_VK
                    // Letzter_VK
                    if (!Artikel.IsLetzter_VKNull())
                    {
                        ba.LetzterVerkauf = Artikel.Letzter_VK;
                    }
                    #endregion
                    #region Letzte_Inv
                    // Letzte_Inv
                    if (!Artikel.IsLetzte_InvNull())
                    {
                        ba.DefaultVariante.InventurAbschluss = Artikel.Letzte_Inv;
                    }
                    #endregion
                    #region Gewicht
                    // Gewicht
                    if (!Artikel.IsGewichtNull())
                    {
                        // The weight uses the same unit ID that the unit mapping above selects for
                        // "kg".
                        Einheit Gewicht = EinheitenTabelle.GetEinheitByID(19); // kg
                        ba.DefaultVariante.Gewicht = new WertEinheit(Artikel.Gewicht, Gewicht);
                    }
                    #endregion
                    #region Gültigkeit_sdaten
                    // Gültigkeit_sdaten

                    if (!Artikel.IsGültig_vonNull() && Artikel.Gültig_von != DateTime.MinValue)
                    {
                        ba.DefaultVariante.GültigAb = Artikel.Gültig_von;
                    }
                    // DateTime.MaxValue is treated as "no end date" in the same way.
                    if (!Artikel.IsGültig_bisNull() && Artikel.Gültig_bis != DateTime.MaxValue)
                    {
                        ba.DefaultVariante.GültigBis = Artikel.Gültig_bis;
                    }
                    #endregion
                    #region Lieferantendaten
                    // Lieferantendaten (ZEILENUMRUCH)
                    // Artikel muss Lieferant zugewiesen werden mit allen Lierantendaten

                    if (!Artikel.IsVorlaufBestNull() && Artikel.VorlaufBest > 0)
                    {
                        ba.DefaultVariante.VorlaufBestellung = new WertEinheit(Artikel.VorlaufBest, EinheitenTabelle.GetEinheitByID(14));
                    }

                    // EKP
                    if (!Artikel.IsLieferant_1Null() && Artikel.Is_EK_PreisNull() && !Artikel.IsLieferant_1_EKPNull() && !Artikel.IsLieferant_1_EKP_proNull() && Artikel.Lieferant_1_EKP_pro > 0)
                    {
                        ba.DefaultVariante.EKPmanuell = Artikel.Lieferant_1_EKP;
                        ba.EkpSchema = global::WaWi.Artikel.Artikelstamm.EkpSchema.EkpManuell;
                        ba.EKMenge = Artikel.Lieferant_1_EKP_pro;
                    }

                    // A general purchase price always wins. Because the block above only runs when
                    // this column is null, the two blocks never both run for one row.
                    if (!Artikel.Is_EK_PreisNull())
                    {
                        ba.DefaultVariante.EKPmanuell = Artikel._EK_Preis;
                        ba.EkpSchema = global::WaWi.Artikel.Artikelstamm.EkpSchema.EkpManuell;
                    }
                    #endregion
                    #region Herstellernummer
                    // Herstellernummer
                    if (!Artikel.IsHerstellernummerNull())
                    {
                        // This can be overwritten a few lines below by the first supplier's order
                        // number.
                        ba.DefaultVariante.Herstellernummer = Artikel.Herstellernummer;
                    }
                    #endregion



                    #region Lieferanten
                    // Lieferanten
                    // 1. Lieferant

                    if (!Artikel.IsLieferant_1Null() && Artikel.Lieferant_1 > 2)
                    {
                        try
                        {
                            int lnr = Artikel.Lieferant_1;
                            if (!Artikel.IsLieferant_1_BSNNull())
                            {
                                // When present, the first supplier's order number replaces the
                                // manufacturer number taken from the Herstellernummer column.
                                ba.DefaultVariante.Herstellernummer = Artikel.Lieferant_1_BSN;
                            }
                            // Lieferant
                            int taggen = 0;
                            string bestellnummer = "";
                            decimal ekp = 0;
                            decimal mengeproprice = 1;
                            // Only the first supplier becomes the article's main supplier. The
                            // second supplier only gets a catalog entry.
                            global::WaWi.Geschäftspartner.Lieferant lf = global::WaWi.Geschäftspartner.Lieferant.LieferantLaden(lnr);
                            ba.Lieferant = lf;

                            if (!Artikel.IsLieferant_1_BSNNull())
                            {
                                bestellnummer = Artikel.Lieferant_1_BSN;
                            }
                            if (!Artikel.IsLieferant_1_LZNull())
                            {
                                taggen = Artikel.Lieferant_1_LZ;
                            }
                            if (!Artikel.IsLieferant_1_EKPNull())
                            {
                                ekp = Artikel.Lieferant_1_EKP;
                            }
                            if (!Artikel.IsLieferant_1_EKP_proNull())
                            {
                                // The price quantity is at least 1, so the graduated quantity
                                // below is never divided by zero. For example, 0 becomes 1.
                                mengeproprice = Math.Max(1, Artikel.Lieferant_1_EKP_pro);
                            }
                            // A catalog entry for the first supplier is only created when it has a
                            // non-blank order number. The second supplier's entry further down is
                            // created without this check.
                            if (!String.IsNullOrWhiteSpace(bestellnummer))
                            {
                                // The catalog entry takes its supplier, variant, consignment
                                // flags, texts and units from the article as it is at this point,
                                // with lead time in days from the LZ column.
                                global::WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog lfk = new global::WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog();
                                lfk.Lieferant = lf;
                                lfk.Bestellnummer = bestellnummer;
                                lfk.Artikel = ba.DefaultVariante;
                                lfk.EinkaufKonsignation = ba.EinkaufKonsignation;
                                lfk.VerkaufKonsignation = ba.VerkaufKonsignation;
                                lfk.Bezeichnung1 = ba.DefaultVariante.Bezeichnung;
                                lfk.Bezeichnung2 = ba.DefaultVariante.Beschreibung;

                                lfk.Einkaufspreis = ekp;
                                lfk.MengeProPreis = mengeproprice;
                                lfk.WaWiEinheit = ba.EkEinheit;
                                lfk.EVP = vP;
                                lfk.Lieferzeit = new WertEinheit(taggen, EinheitenTabelle.GetEinheitByID(14));
                                // The catalog entry is saved and leaves edit mode before the
                                // graduated price below refers to it.
                                lfk.Save();
                                lfk.LeaveEditmode();
                                if (!Artikel.IsLieferant_1_MengeNull())
                                {
                                    // A supplier quantity column adds a purchase rule of the
                                    // fixed-price-from-quantity type, linked to the catalog entry
                                    // just saved.
                                    global::WaWi.Artikel.Rabatte.Rabatt rb = new global::WaWi.Artikel.Rabatte.Rabatt(new global::WaWi.Artikel.Rabatte.RabattCollection());

                                    try
                                    {
                                        // If loading the supplier again fails, the error is
                                        // ignored and the rule is saved without a supplier.
                                        rb.Lieferant = global::WaWi.Geschäftspartner.Lieferant.LieferantLaden(Artikel.Lieferant_1);
                                    }
                                    catch { }
                                    rb.RabattTyp = global::WaWi.Artikel.Rabatte.RabattTyp.FestpreisAbMenge;
                                    rb.WaWiBereich = FiBuModul.Base.WaWiBereich.Einkauf;
                                    rb.Artikel = ba.DefaultVariante;
                                    rb.Wert = ekp;
                                    // The quantity is converted into price units. For example,
                                    // Menge 100 with a price per 10 pieces gives 10.
                                    rb.Menge = Artikel.Lieferant_1_Menge / mengeproprice;
                                    rb.Lieferzeit = new WertEinheit(taggen, EinheitenTabelle.GetEinheitByID(14));
                                    rb.Katalogartikel = lfk;
                                    rb.Save();
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Lieferant_1 Feherinfo
                            errorfile.Hinzufügen(Translate("Artikelnummer: ") + Artikel._Art__Nr__1 + "|" + e.Message);
                        }
                    }
                    // 2. Lieferant
                    if (!Artikel.IsLieferant_2Null() && Artikel.Lieferant_2 > 2)
                    {
                        try
                        {
                            int lnr = Artikel.Lieferant_2;

                            // Lieferant

                            int taggen = 0;
                            string bestellnummer = "";
                            decimal ekp = 0;
                            decimal mengeproprice = 1;
                            if (!Artikel.IsLieferant_2_BSNNull())
                            {
                                bestellnummer = Artikel.Lieferant_2_BSN;
                            }
                            if (!Artikel.IsLieferant_2_LZNull())
                            {
                                taggen = Artikel.Lieferant_2_LZ;
                            }
                            if (!Artikel.IsLieferant_2_EKPNull())
                            {
                                ekp = Artikel.Lieferant_2_EKP;
                            }
                            if (!Artikel.IsLieferant_2_EKP_proNull())
                            {
                                // At least 1 here too, so the division in the graduated quantity
                                // below always has a non-zero divisor.
                                mengeproprice = Math.Max(1, Artikel.Lieferant_2_EKP_pro);
                            }
                            global::WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog lfk = new global::WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog();
                            // A failing load of the second supplier aborts this block before
                            // anything is saved for it. The error is logged by the catch below.
                            lfk.Lieferant = global::WaWi.Geschäftspartner.Lieferant.LieferantLaden(lnr);
                            lfk.Bestellnummer = bestellnummer;
                            lfk.Artikel = ba.DefaultVariante;
                            lfk.EinkaufKonsignation = ba.EinkaufKonsignation;
                            lfk.VerkaufKonsignation = ba.VerkaufKonsignation;
                            lfk.Bezeichnung1 = ba.DefaultVariante.Bezeichnung;
                            lfk.Bezeichnung2 = ba.DefaultVariante.Beschreibung;
                            lfk.Einkaufspreis = ekp;
                            lfk.MengeProPreis = mengeproprice;
                            lfk.WaWiEinheit = ba.EkEinheit;
                            lfk.EVP = vP;
                            lfk.Lieferzeit = new WertEinheit(taggen, EinheitenTabelle.GetEinheitByID(14));
                            lfk.Save();
                            lfk.LeaveEditmode();

                            if (!Artikel.IsLieferant_2_MengeNull())
                            {
                                global::WaWi.Artikel.Rabatte.Rabatt rb = new global::WaWi.Artikel.Rabatte.Rabatt(new global::WaWi.Artikel.Rabatte.RabattCollection());

                                try
                                {
                                    rb.Lieferant = global::WaWi.Geschäftspartner.Lieferant.LieferantLaden(Artikel.Lieferant_2);
                                }
                                catch { }
                                rb.RabattTyp = global::WaWi.Artikel.Rabatte.RabattTyp.FestpreisAbMenge;
                                rb.WaWiBereich = FiBuModul.Base.WaWiBereich.Einkauf;
                                rb.Artikel = ba.DefaultVariante;
                                rb.Wert = ekp;
                                // The same conversion into price units as for the first supplier.
                                rb.Menge = Artikel.Lieferant_2_Menge / mengeproprice;
                                rb.Lieferzeit = new WertEinheit(taggen, EinheitenTabelle.GetEinheitByID(14));
                                rb.Katalogartikel = lfk;
                                rb.Save();
                            }

                        }
                        catch (Exception e)
                        {
                            // Lieferant_2 Fehlerinfo

                            errorfile.Hinzufügen(Translate("Artikelnummer: ") + Artikel._Art__Nr__1 + "|" + e.Message);
                        }
                    }
                    #endregion
                    // The default variant is saved after all variant fields, including the
                    // supplier-derived manufacturer number, have been set, and before the base
                    // article itself is saved.
                    ba.DefaultVariante.Save();
                    #region Bauform & Pins
                    // Bauform & Pins(ZEILENUMRUCH)
                    if (!Artikel.IsBauformNull() && !String.IsNullOrEmpty(Artikel.Bauform))
                    {
                        // The construction form text is built as the trimmed form, optionally
                        // followed by " á " and the trimmed pin count. For example, "SOT23" with
                        // pins "5" gives "SOT23 á 5".
                        string bstr = null;
                        string b = Artikel.Bauform.Trim();
                        if (!String.IsNullOrEmpty(b))
                        {
                            bstr = b;
                            // Pins are only appended to a non-empty construction form. A pin count
                            // alone does not set a construction form.
                            if (!Artikel.IsPinsNull() && Artikel.Pins != "")
                            {
                                string p = Artikel.Pins.Trim();
                                if (!String.IsNullOrEmpty(p))
                                {
                                    bstr += " á " + p;
                                }
                            }
                            if (!String.IsNullOrWhiteSpace(bstr))
                            {
                                ba.Bauform = bstr;
                            }
                        }
                    }
                    #endregion

                    // The base article is saved before the graduated prices and the description,
                    // because the description update below uses its ID, which a new article only
                    // has after saving.
                    ba.Save();

                    #region Preisliste & Staffelpreise
                    // Preisliste & Staffelpreise
                    int preisliste = -1;
                    // Only price list numbers 0 to 5 are accepted. Anything else, or a null
                    // column, passes -1 to the price import.
                    if (!Artikel.IsVKP_PreislisteNull() && Artikel.VKP_Preisliste >= 0 && Artikel.VKP_Preisliste <= 5)
                    {
                        preisliste = Artikel.VKP_Preisliste;
                    }

                    global::WaWi.Artikel.Rabatte.RabattCollection rbColl = null;
                    // The collection of existing graduated sales prices is only loaded when at
                    // least one tier column is set. Each import call below requires its tier
                    // column to be non-null, so none of them receives a null collection.
                    if (!Artikel.IsVKP_Staffel_1Null() || !Artikel.IsVKP_Staffel_2Null() || !Artikel.IsVKP_Staffel_3Null())
                    {
                        rbColl = global::WaWi.Artikel.Rabatte.RabattCollection.VerkaufArtikelStaffelpreise(ba.DefaultVariante);

                    }

                    // True when the column is null or false, and false only when
                    // VKP_Preisliste_Neu is explicitly true.
                    bool preislistenNeu = Artikel.IsVKP_Preisliste_NeuNull() || !Artikel.VKP_Preisliste_Neu;
                    // Staffelpreise
                    if (!Artikel.IsVKP_Staffel_1Null() && Artikel.VKP_Staffel_1 > 0 && !Artikel.IsVK_Staffelmenge_1Null() && Artikel.VK_Staffelmenge_1 >= 0)
                    {
                        ImportArtikelVerkaufspreise(rbColl, ba.DefaultVariante, preisliste, Artikel.VKP_Staffel_1, Artikel.VK_Staffelmenge_1, errorfile, preislistenNeu);
                    }
                    if (!Artikel.IsVKP_Staffel_2Null() && Artikel.VKP_Staffel_2 > 0 && !Artikel.IsVK_Staffelmenge_2Null() && Artikel.VK_Staffelmenge_2 >= 0)
                    {
                        ImportArtikelVerkaufspreise(rbColl, ba.DefaultVariante, preisliste, Artikel.VKP_Staffel_2, Artikel.VK_Staffelmenge_2, errorfile, preislistenNeu);
                    }
                    if (!Artikel.IsVKP_Staffel_3Null() && Artikel.VKP_Staffel_3 > 0 && !Artikel.IsVK_Staffelmenge_3Null() && Artikel.VK_Staffelmenge_3 >= 0)
                    {
                        ImportArtikelVerkaufspreise(rbColl, ba.DefaultVariante, preisliste, Artikel.VKP_Staffel_3, Artikel.VK_Staffelmenge_3, errorfile, preislistenNeu);
                    }
                    #endregion

                    #region Artikelbeschreibung
                    // Artikelbeschreibung
                    if(!Artikel.IsBeschreibungNull() && Artikel.Beschreibung != "")
                    {                           
                        // The new key is max+1 inside this row's transaction. On an empty table,
                        // max is NULL and the key stays 1.
                        int New_txtzuordnKey = 1;
                        using (IDataReaderEx dataReaderEx = User.Current.Datenbankverbindung.getResultReaderEx("select max(TextzuordnungID) as ID from textzuordnung"))
                        {
                            // A NULL maximum means the table is empty, and the key stays 1.
                            if (dataReaderEx.Read() && !(dataReaderEx["ID"] is DBNull))
                            {
                                // The maximum is read as text and parsed, so an ID of 41 gives the
                                // new key 42.
                                New_txtzuordnKey = 1 + int.Parse(dataReaderEx["ID"].ToString());
                            }
                        }
                        
                        // The text-assignment row, the language text and the article's
                        // short-description reference are written in this order, so the article
                        // only points to a key whose text already exists.
                        User.Current.Datenbankverbindung.nonquery("insert into textzuordnung values ("
                                                                    + New_txtzuordnKey + ")");
                        // The text is stored under the SprachID of the current client.
                        User.Current.Datenbankverbindung.nonquery("insert into sprachtext (TexteID, SprachID, aText) values ("
                                                                    + New_txtzuordnKey + ", " + SprachID + ", '" + DbTools.Escape(Artikel.Beschreibung) + "')");
                        // This links the new text to the article as its short description. The
                        // saved ID is used, which also covers articles created in this row.
                        User.Current.Datenbankverbindung.nonquery("update basisartikel set kurzbeschrid = "
                                                                    + New_txtzuordnKey + " where basisartikelid = " + ba.ID);
                    }
                    #endregion
                    #endregion
                    // Commit is reached only if no exception reached the outer catch. Errors that
                    // were logged in the supplier blocks still end in a commit.
                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception e)
                {
                    // Artikelnummer Fehlerinfo
                    errorfile.Hinzufügen(Translate("Artikelnummer: ") + Artikel._Art__Nr__1 + "|" + e.Message);
                    // Rolling back undoes everything this row wrote, including any 'Tage' unit
                    // row, catalog entries and graduated prices.
                    User.Current.Datenbankverbindung.Rollback();
                    // The finally block still runs before the next iteration, so the failed row is
                    // removed from the table as well.
                    continue;
                }
                finally
                {
                    // Resets the static flag whether the row committed or failed.
                    BasisArtikel.ASCII_IMPORT = false;
                    // The null-conditional call covers rows that failed before an article was
                    // loaded, such as an empty article number.
                    ba?.LeaveEditmode();
                    // The processed row is removed and n is moved back by one, so the n++ of the
                    // loop brings n back to 0, where the next row now sits.
                    WawiDS.Artikel.Rows.RemoveAt(n);
                    n--;
                }
            }
            // Ends the event caching started before the loop, once every row has been processed.
            ZephirEvents.EndCacheEvents(null);
            #endregion
            form?.CloseDialog(false);
            // The log file is finished after all rows, so it contains the entries of every row.
            errorfile.DateiAbschließen();
            // The returned name is the same file name that was passed to the log file at the
            // start.
            return "Artikel.log";
        }
        #endregion
    }
    #endregion
}
