/*
 * Imports three tables of a WaWiDataSet into the database: article price rows become rows of the
 * rabatte table through built SQL delete and insert statements, article text rows are handed to
 * SprachtextImporter for the short and long description texts of the article's base article, and
 * document rows are turned into IBeleg objects with business partner, payment terms, payment
 * method, gross or net mode and a delivery address. Each public import opens its own Fehlerdatei
 * log and brackets its loop with ZephirEvents.BeginCacheEvents and EndCacheEvents(null). Each also
 * shows a progress dialog and runs every row that reaches the database in its own transaction on
 * User.Current.Datenbankverbindung, logging a failing row and going on with the next. Each public
 * import returns the name of its log file. The private ImportArtikelVerkaufspreise works on Rabatt
 * objects instead of SQL and adds or reuses a tiered fixed sales price.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using Import.DataSetKlassen.WaWi;
using System.Data;
using DatabaseLibrary.Base;
using FiBuModul.Zahlungsbedingungen;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Belege;

namespace Import.ImportFactorys.WaWi
{
    public partial class WaWiImport
    {
        /// <summary>
        /// importiert Artikelpreise
        /// </summary>
        public static string ImportArtikelpreise(WaWiDataSet WawiDS)
        {
            // MaxRows only feeds the "x von y" text; the loop reads Rows.Count again each time,
            // which stays the same because this method removes no rows.
            int MaxRows = WawiDS.Artikelpreise.Rows.Count;
            // Entries are added with Hinzufügen for every skipped or failed row, and the log is
            // finished with DateiAbschließen before its name is returned.
            Import.ImportFactorys.Fehlerdatei df = new Import.ImportFactorys.Fehlerdatei("Artikelpreise.log");
            // Paired with EndCacheEvents(null) after the loop, so the row imports run between the
            // two calls.
            WindowsControlLibrary.Misc.ZephirEvents.BeginCacheEvents();
            
            WindowsControlLibrary.SpecialControls.ProgressDialoge.TimeProgress dialog = new WindowsControlLibrary.SpecialControls.ProgressDialoge.TimeProgress(true, true, false);
            dialog.SetDescription(Sprachtools.Translate("Bitte warten..."));
            dialog.SetDetailDescription("");
            // The range equals the row count and each row calls Increment(1) once before any skip,
            // so the bar reaches its end after the last row.
            dialog.SetRange(0, WawiDS.Artikelpreise.Rows.Count);
            dialog.TopMost = true;
            dialog.Text = Sprachtools.Translate("Import");
            dialog.Show();
            for (int i = 0; i < WawiDS.Artikelpreise.Rows.Count; i++)
            {
                // This check at the top of the loop is what stops the import after a row that
                // ended in continue, since such rows never reach the check at the bottom.
                if (dialog.IsAborting)
                {
                    dialog.Close();
                    df.Hinzufügen(Sprachtools.Translate("Import durch Nutzer abgebrochen"));
                    break;
                }
                // These defaults are SQL literals that are spliced straight into the statements:
                // the text "NULL" becomes SQL NULL and makes the delete compare with IS NULL, pro
                // 1 gives fpAbMenge '1' when Preis_pro is empty, lagerBevorzugt goes into BelegNr,
                // besttelNummer into aKundenArtikelnummer and währung into WaehrungID.
                int variantenID = 0;
                string kundenID = "NULL";
                decimal pro = 1;
                decimal einzelpr = 0;
                string gültigVon = "NULL";
                string gültigBis = "NULL";
                string lagerBevorzugt = "'0'";
                string besttelNummer = "NULL";
                int währung = 0;
                Import.DataSetKlassen.WaWi.WaWiDataSet.ArtikelpreiseRow Dlg = (Import.DataSetKlassen.WaWi.WaWiDataSet.ArtikelpreiseRow)WawiDS.Artikelpreise.Rows[i];
                dialog.SetDetailDescription(Sprachtools.Translate("Artikelpreise erstellen: {0} von {1}", i + 1, MaxRows));
                // Any exception from the progress bar is swallowed, so a display problem cannot
                // stop the import of the row.
                try { dialog.Increment(1); }
                catch {}
                // A row without an article number is logged with its 1-based row number and
                // skipped before any database access.
                if (Dlg.IsArtikelnummerNull())
                {
                    df.Hinzufügen(Sprachtools.Translate("Zeile {0}: Keine Artikelnummer angegeben", i + 1 ));
                    continue;
                }
                else
                {
                    // The variant is found by its article number, which is escaped with
                    // DbTools.Escape because it is placed inside quotes; only the first match is
                    // read, and the using block disposes the reader even when the row is skipped
                    // with continue.
                    using (IDataReaderEx rdv = User.Current.Datenbankverbindung.getResultReaderEx("SELECT variantenid FROM varianten WHERE aArtikelnummer='" + DbTools.Escape(Dlg.Artikelnummer) + "'"))
                    {
                        if (rdv.Read())
                        {
                            variantenID = rdv.GetInt32("variantenid");
                        }
                        else
                        {
                            df.Hinzufügen(Sprachtools.Translate("Zeile {0}: Artikel {1} nicht gefunden", i + 1, Dlg.Artikelnummer));
                            continue;
                        }
                    }

                    // The converted date is spliced into the SQL without added quotes, so
                    // DateTimeToDBValueApostr has to return a complete literal; an empty date
                    // keeps "NULL".
                    if (!Dlg.IsGültig_vonNull())
                        gültigVon = DbTools.DateTimeToDBValueApostr(Dlg.Gültig_von);
                    if (!Dlg.IsGültig_bisNull())
                        gültigBis = DbTools.DateTimeToDBValueApostr(Dlg.Gültig_bis);
                    if (!Dlg.IsEinzelpreisNull())
                        einzelpr = Dlg.Einzelpreis;
                    if (!Dlg.IsPreis_proNull())
                        pro = Dlg.Preis_pro;
                    // Both statements are built by one of two branches: without a supplier number
                    // the row is a sales price, with one it is a supplier price bound to the
                    // supplier's article master.
                    string loesch = "";
                    string insert = "";
                    // Without Preistyp "K" the sales branch keeps kundenID at "NULL", so the price
                    // is stored with no customer and the delete matches only rows whose KundenID
                    // IS NULL.
                    if (Dlg.IsLieferantennummerNull())
                    {
                        if (!Dlg.IsPreistypNull() && Dlg.Preistyp == "K")
                        {
                            // Customer prices need a Kundennummer of at least 3; for example
                            // Kundennummer 2 or an empty number skips the row without a log entry.
                            if (Dlg.IsKundennummerNull() || Dlg.Kundennummer < 3)
                            {
                                continue;
                            }
                            // Kundennummer is a number, so it is placed unquoted; only partners
                            // with eTyp=1 are searched.
                            using (IDataReaderEx rds = User.Current.Datenbankverbindung.getResultReaderEx("SELECT KundenID FROM kunden WHERE Nummer=" + Dlg.Kundennummer.ToString() + " AND eTyp=1"))
                            {
                                if (!rds.Read())
                                {
                                    df.Hinzufügen(Sprachtools.Translate("Zeile {0}: Artikel {1} nicht gefunden", i + 1, Dlg.Artikelnummer));
                                    continue;
                                }
                                // KundenID is read as text and spliced unquoted into both
                                // statements, so the delete compares KundenID=<value> instead of
                                // IS NULL.
                                kundenID = rds.GetString("KundenID");
                            }
                            // Customer prices differ from general sales prices in three values:
                            // BelegNr gets '-1' instead of '0', aKundenArtikelnummer gets ''
                            // instead of NULL, and WaehrungID comes from the row's currency.
                            lagerBevorzugt = "'-1'";
                            if (!Dlg.IsWährungNull())
                            {
                                // A currency tag that matches no Währung leaves währung at 0,
                                // while an empty tag uses 8.
                                WährungsModul.Währung w = WährungsModul.Währung.GetByTag(Dlg.Währung);
                                if (w != null)
                                {
                                    währung = w.ID;
                                }
                            }
                            else
                            {
                                währung = 8;
                            }
                            besttelNummer = "''";
                        }
                        // The delete removes an existing price with the same key so that importing
                        // a row again replaces it; for variant 12, no customer, no dates and pro 1
                        // it reads "... variantenID=12 ... KundenID IS NULL AND dateVon IS NULL
                        // AND dateBis IS NULL ... fpAbMenge='1' AND eRabattTyp=4 AND LieferantID
                        // IS NULL".
                        loesch = "DELETE FROM rabatte WHERE techposid IS NULL AND variantenID="+variantenID.ToString()+" AND ArtikelKategorieID IS NULL " +
                            "AND KundenID" + (kundenID == "NULL" ? " IS NULL" : "=" + kundenID) + " AND dateVon" + (gültigVon == "NULL" ? " IS NULL" : "=" + (gültigVon)) +
                            " AND dateBis" + (gültigBis == "NULL" ? " IS NULL" : "=" + gültigBis) + " AND LieferantenartikelID IS NULL " +
                            "AND ProjektID IS NULL AND fpAbMenge='" + pro.ToString(System.Globalization.CultureInfo.InvariantCulture)
                            + "' AND eRabattTyp=4"
                            +" AND LieferantID IS NULL";
                        // The values must follow the column list exactly; quantities are written
                        // with the invariant culture, so 2.5 becomes '2.5' and not '2,5' under a
                        // German culture, and this branch stores eWaWiBereich 2 while the supplier
                        // branch stores 1.
                        insert = "INSERT INTO rabatte(techPosID,variantenID,ArtikelKategorieID,KundenID,KundenKategorieID,LieferantID,LieferantenartikelID,HerstellerID,ProjektID,fpAbMenge,dateVon,dateBis,BelegNr,BelegTyp,eWaWiBereich,eRabattTyp,aKundenArtikelnummer,kalkulationsschemaID,WaehrungID,aBemerkung,fpPL1,fpPL2,fpPL3,fpPL4,fpPL5,fpPL6,lieferzeit,lieferzeitWE) VALUES(NULL," + variantenID.ToString() + // variantenID
                                ",NULL,"  //ArtikelKategorieID
                                + kundenID + //KundenID
                                ",NULL,NULL,NULL,NULL,NULL," // alle Leer
                                + "'" + pro.ToString(System.Globalization.CultureInfo.InvariantCulture) + "'," // fpAbMenge
                                + gültigVon + "," //dateVon
                                + gültigBis + "," //dateBis
                                + lagerBevorzugt + ",0,2,4," // BelegNr,BelegTyp,eWaWiBereich,eRabattTyp
                                + besttelNummer + ",0," + währung.ToString() // aKundenArtikelnummer,kalkulationsschemaID,WaehrungID
                                + ",''"; // aBemerkung
                        // The same single price is written into all six price lists fpPL1 to
                        // fpPL6.
                        for (int j = 0; j < 6; j++)
                        {
                            insert += "," + einzelpr.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        }
                        // Closes the statement with lieferzeit 0.0000 and lieferzeitWE 14 after
                        // the six prices, matching the last two columns of the list.
                        insert += ",0.0000,14)"; // lieferzeit,lieferzeitWE
                    }
                    else
                    {
                        // The supplier article is found by joining the article master with the
                        // partner whose number equals Lieferantennummer and whose ID is the
                        // article's supplier, limited to this variant; only the first match is
                        // used.
                        using (IDataReaderEx ridlg = User.Current.Datenbankverbindung.getResultReaderEx("SELECT k.LieferantenArtikelstammID,k.waehrungid,l.kundenid FROM lieferantenartikelstamm k " +
                            " JOIN kunden l ON l.kundenid=k.lieferantid AND l.nummer=" + Dlg.Lieferantennummer.ToString() +
                            " AND k.VariantenID=" + variantenID.ToString()))
                        {

                            if (ridlg.Read())
                            {
                                
                                int LieferartikelID = ridlg.GetInt32("LieferantenArtikelstammID");
                                int kundID = ridlg.GetInt32("kundenid");
                                // In this statement the supplier currency from the article master
                                // goes into WaehrungID.
                                int lieferantWaehrung = ridlg.GetNullsafeInt("waehrungid");
                                // In the supplier statement KundenID stays NULL, LieferantID takes
                                // the partner ID found above, LieferantenartikelID takes the
                                // article master ID, and BelegNr is -1 with eWaWiBereich 1.
                                insert = "INSERT INTO rabatte(techPosID,variantenID,ArtikelKategorieID,KundenID,KundenKategorieID,LieferantID,LieferantenartikelID,HerstellerID,ProjektID,fpAbMenge,dateVon,dateBis,BelegNr,BelegTyp,eWaWiBereich,eRabattTyp,aKundenArtikelnummer,kalkulationsschemaID,WaehrungID,aBemerkung,fpPL1,fpPL2,fpPL3,fpPL4,fpPL5,fpPL6,lieferzeit,lieferzeitWE) VALUES(NULL," + variantenID.ToString() + // variantenID
                                    ",NULL,"  //ArtikelKategorieID
                                    + "NULL," + //KundenID
                                    "NULL,"  //KundenKategorieID
                                    + kundID.ToString() + "," // Lieferant
                                    + LieferartikelID.ToString() + ",NULL,NULL,"  //  LieferantenartikelID,HerstellerID,ProjektID,
                                    + "'" + pro.ToString(System.Globalization.CultureInfo.InvariantCulture) + "'," // fpAbMenge
                                    + gültigVon + "," //dateVon
                                    + gültigBis + "," //dateBis
                                    + "-1," // belegNr
                                    + "0,1," // BelegTyp,eWaWiBereich
                                    + "4," //rabatttyp
                                    + "'',0," + lieferantWaehrung.ToString() // Waehrungsid
                                    + ",''"; // aBemerkung
                                // As in the sales branch, the one price fills all six price lists.
                                for (int j = 0; j < 6; j++)
                                {
                                    insert += "," + einzelpr.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                }
                                insert += ",0.0000,14)"; // lieferzeit,lieferzeitWE
                                // The supplier delete is keyed by variant, supplier article,
                                // fpAbMenge and eRabattTyp 4 only; unlike the sales delete it does
                                // not compare dateVon, dateBis or LieferantID, so it removes
                                // matching rows whatever their validity dates.
                                loesch = "DELETE FROM rabatte WHERE techposid IS NULL AND variantenID=" + variantenID.ToString() + " AND ArtikelKategorieID IS NULL " +
                                    "AND KundenID IS NULL AND LieferantenartikelID=" + LieferartikelID.ToString() +
                                    " AND ProjektID IS NULL AND fpAbMenge='" + pro.ToString(System.Globalization.CultureInfo.InvariantCulture) +
                                    "' AND eRabattTyp=4";
                            }
                            else
                            {
                                // Without a matching supplier article nothing is written; the row
                                // is logged and skipped.
                                df.Hinzufügen(Sprachtools.Translate("Zeile {0}: Lieferantenartikel nicht gefunden.", i + 1));
                                continue;
                            }
                        }
                    }
                    
                    try
                    {
                        // The delete runs before the insert. Both statements share one
                        // transaction, so if the insert fails the old row is kept.
                        User.Current.Datenbankverbindung.BeginTransaction();
                        User.Current.Datenbankverbindung.nonquery(loesch);
                        User.Current.Datenbankverbindung.nonquery(insert);
                        User.Current.Datenbankverbindung.Commit();
                    }
                    catch (Exception exc)
                    {
                        // After the rollback the message is appended directly after the row
                        // number, and continue leaves the abort check to the start of the next
                        // row.
                        User.Current.Datenbankverbindung.Rollback();
                        df.Hinzufügen(Sprachtools.Translate("Zeile ") + (i + 1).ToString() + exc.Message);
                        continue;
                    }
                }
                // Cancelling is checked after a row has been fully handled, and at the start of
                // the next row for rows that end in continue.
                if (dialog.IsAborting)
                {
                    dialog.Close();
                    df.Hinzufügen(Sprachtools.Translate("Import durch Nutzer abgebrochen"));
                    break;
                }
            }
            // Ends the event caching started before the loop, also after a user abort.
            WindowsControlLibrary.Misc.ZephirEvents.EndCacheEvents(null);
            dialog?.Close();
            // Finishes the log before its file name is returned to the caller.
            df.DateiAbschließen();
            return "Artikelpreise.log";
        }

        /// <summary>
        /// Without Überschreiben every valid price in Rabatte whose Menge equals StaffelMenge ends
        /// yesterday by database date and a new FestpreisAbMenge sales price is created; with
        /// Überschreiben the first valid match is reused, and a new one is created only when none
        /// exists. No transaction is opened here, so saves made earlier stay when a later step
        /// throws; the exception is logged with the article number.
        /// </summary>
        private static void ImportArtikelVerkaufspreise(global::WaWi.Artikel.Rabatte.RabattCollection Rabatte, global::WaWi.Artikel.Artikelstamm.Artikel Variante,
            int Preisliste, decimal Staffelpreis, decimal StaffelMenge, Fehlerdatei Fehlerdatei, bool Überschreiben)
        {
            try
            {
                global::WaWi.Artikel.Rabatte.Rabatt DatensatzMitNulldatum = null;
                foreach (global::WaWi.Artikel.Rabatte.Rabatt r in Rabatte.Rabatte)
                {
                    // Only prices with exactly the same quantity are touched; for StaffelMenge 10
                    // a price from 5 stays as it is.
                    if (r.Menge == StaffelMenge)
                    {
                        if (!Überschreiben)
                        {
                            //Die alten nur Ungültig setzen
                            if (r.IsGültig())
                            {
                                // The end date is the database server's date minus one day, so the
                                // old price stops being valid before the new one starts today.
                                r.DateBis = new DatabaseLibrary.ZephirDate(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().AddDays(-1));
                                r.Save();
                            }
                        }
                        else
                        {
                            if (r.IsGültig())
                            {
                                // The loop stops at the first valid match, so further valid prices
                                // with the same quantity are left unchanged.
                                DatensatzMitNulldatum = r;
                                break;
                            }
                        }
                    }
                }
                // A new price is created in this fresh collection r2 and not in the Rabatte
                // collection that was passed in.
                global::WaWi.Artikel.Rabatte.RabattCollection r2 = new global::WaWi.Artikel.Rabatte.RabattCollection();
                global::WaWi.Artikel.Rabatte.Rabatt r3 = null;
                // A new price is built when overwriting is off or when no valid match was found;
                // in the other case the found price is changed in place.
                if (!Überschreiben || DatensatzMitNulldatum == null)
                {
                    r3 = new global::WaWi.Artikel.Rabatte.Rabatt(r2);
                    r3.RabattTyp = global::WaWi.Artikel.Rabatte.RabattTyp.FestpreisAbMenge;
                    r3.WaWiBereich = FiBuModul.Base.WaWiBereich.Verkauf;
                    r3.Artikel = Variante;
                    r3.Menge = StaffelMenge;
                }
                else
                {
                    r3 = DatensatzMitNulldatum;
                }
                // Both reused and new prices start at the database server's current time.
                r3.DateVon = new DatabaseLibrary.ZephirDate(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime());

                // Preisliste -1 writes the price into all six lists and 0 to 5 writes only that
                // list; for example Preisliste 2 sets only Preisliste[2], and any other value sets
                // none.
                for (int j = 0; j < 6; j++)
                {
                    if (Preisliste == -1)
                    {
                        r3.Preisliste[j] = Staffelpreis;
                    }
                    else if (Preisliste == j)
                    {
                        r3.Preisliste[j] = Staffelpreis;
                    }
                }
                r3.SaveNoMultiWarning();
            }
            catch (Exception exc)
            {
                // The article number is logged first, so a failure can be traced to the variant.
                Fehlerdatei.Hinzufügen(Sprachtools.Translate("Artikelnummer: ") + Variante.Artikelnummer + "|" + exc.Message);
            }

        }

        /// <summary>
        /// Importiert die Artikeltexte
        /// </summary>
        public static string ImportArtikeltext(WaWiDataSet WawiDS)
        {
            // Anz is fixed for the progress text, while Nr counts only texts that reached the
            // transaction and is shown before it is raised, so the first text reads "0 von N".
            int Anz = WawiDS.Artikeltext.Rows.Count;
            int Nr = 0;

            Import.ImportFactorys.Fehlerdatei df = new Import.ImportFactorys.Fehlerdatei("Artikeltext.log");
            WindowsControlLibrary.Misc.ZephirEvents.BeginCacheEvents();
            
            WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog3 dialog = new WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog3();
            // The maximum is the full row count, but Increment runs only for rows that reach the
            // transaction, so skipped rows leave the bar short of its end.
            dialog.SetMaximum(Anz);
            dialog.Show();
            
            // Both IDs are set again for every row that finds its article, since the reader
            // assigns both values before they are used.
            int KurzTextID = 0;
            int LangTextID = 0;
            for (int i = 0; i < WawiDS.Artikeltext.Rows.Count; i++)
            {
                Import.DataSetKlassen.WaWi.WaWiDataSet.ArtikeltextRow Dlg = (Import.DataSetKlassen.WaWi.WaWiDataSet.ArtikeltextRow)WawiDS.Artikeltext.Rows[i];
                // Sprache starts at 17 and becomes 20 when the language code is e, en or eng in
                // any letter case.
                int Sprache = 17;
                // Rows without an article number or language code are skipped without a log entry
                // and stay in the table, because only rows that reach the try are removed.
                if (!Dlg.IsArtikelnummer1Null() && !Dlg.IsSpracheNull())
                {
                    if (Dlg.Sprache.ToLower() == "e" || Dlg.Sprache.ToLower() == "en" || Dlg.Sprache.ToLower() == "eng")
                    {
                        Sprache = 20;
                    }

                    string KurzTxt = "";
                    string LangTxt = "";
                    // Non-empty short text lines are joined with a trailing CRLF each; for example
                    // "A" and "B" give "A\r\nB\r\n", and the long text also gets a trailing CRLF.
                    if (!Dlg.IsKurztext1Null() && Dlg.Kurztext1 != "")
                    {
                        KurzTxt += Dlg.Kurztext1 + "\r\n";
                    }
                    if (!Dlg.IsKurztext2Null() && Dlg.Kurztext2 != "")
                    {
                        KurzTxt += Dlg.Kurztext2 + "\r\n";
                    }
                    if (!Dlg.IsLangtextNull() && Dlg.Langtext != "")
                    {
                        LangTxt += Dlg.Langtext + "\r\n";
                    }
                    // A row with neither short nor long text is skipped silently and stays in the
                    // table.
                    if (LangTxt == "" && KurzTxt == "")
                    {
                        continue;
                    }
                    // The text IDs belong to the base article of the variant with this article
                    // number; when no variant matches, the row is skipped without a log entry.
                    using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT ba.kurzBeschrID,ba.langBeschrID FROM basisartikel ba " +
                        "JOIN varianten v ON v.basisartikelid=ba.basisartikelid AND aartikelnummer='" + DbTools.Escape(Dlg.Artikelnummer1) +"'"))
                    {
                        if (rd.Read())
                        {
                            KurzTextID = rd.GetNullsafeInt("kurzBeschrID");
                            LangTextID = rd.GetNullsafeInt("langBeschrID");
                        }
                        else
                        {
                            continue;
                        }
                    }
                    try
                    {
                        // Both texts are written in one transaction and both calls run even when
                        // one of the texts is empty; a failure logs only the exception message,
                        // without a row number, and rolls both back.
                        User.Current.Datenbankverbindung.BeginTransaction();
                        SprachtextImporter.Hinzufügen(KurzTextID, Sprache, KurzTxt);
                        SprachtextImporter.Hinzufügen(LangTextID, Sprache, LangTxt);
                        dialog.Text = Sprachtools.Translate("Artikeltext erstellen: {0} von {1}", Nr, Anz);
                        dialog.Increment(1);
                        dialog.Select();
                        dialog.Refresh();
                        Nr++;
                        User.Current.Datenbankverbindung.Commit();
                    }
                    catch (Exception exc)
                    {
                        df.Hinzufügen(exc.Message);
                        User.Current.Datenbankverbindung.Rollback();
                    }
                    finally
                    {
                        // Removing the row shifts the next row into index i, so i-- makes the loop
                        // visit that row; for example after removing row 3 of 5, the former row 4
                        // is handled next at index 3.
                        WawiDS.Artikeltext.Rows.RemoveAt(i);
                        i--;
                    }
                }
            }
            WindowsControlLibrary.Misc.ZephirEvents.EndCacheEvents(null);
            // Closes the progress dialog once all rows are handled, before the log is finished.
            dialog?.CloseDialog(false);
            df.DateiAbschließen();
            return "Artikeltext.log";
        }

        public static string ImportBelege(WaWiDataSet WawiDS)
        {
            // Anz stays the original count for the progress text while the table shrinks, because
            // every row is removed in the finally block.
            int Anz = WawiDS.Belege.Rows.Count;
            int Nr = 0;

            Import.ImportFactorys.Fehlerdatei df = new Import.ImportFactorys.Fehlerdatei("Belege.log");

            WindowsControlLibrary.Misc.ZephirEvents.BeginCacheEvents();
            WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog3 dialog = new WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog3();
            dialog.SetMaximum(Anz);
            dialog.Show();


            for (int i = 0; i < WawiDS.Belege.Rows.Count; i++)
            {
                Import.DataSetKlassen.WaWi.WaWiDataSet.BelegeRow Scr = (Import.DataSetKlassen.WaWi.WaWiDataSet.BelegeRow)WawiDS.Belege.Rows[i];
                // The counter is shown before it is raised, so the first document reads "0 von N";
                // unlike the text import every row counts, including failing ones.
                dialog.Text = Sprachtools.Translate("Belege erstellen: {0} von {1}", Nr, Anz);
                dialog.Increment(1);
                dialog.Select();
                dialog.Refresh();
                Nr++;

                global::WaWi.Belege.Interfaces.IBeleg Beleg = null;
                Anschrift Ans = null;

                try
                {
                    // The transaction starts before the checks, so a missing type or number throws
                    // into the catch, which logs it and rolls back.
                    User.Current.Datenbankverbindung.BeginTransaction();
                    if (Scr.IsBelegtypNull() || Scr.IsBelegnummer_1Null())
                        throw new ApplicationException(Sprachtools.Translate("Sie müssen einen Belegtyp und eine Belegnummer angeben"));

                    // The address object is filled from the row further down and saved as the
                    // document's delivery address.
                    Ans = new Anschrift(User.Current);

                    // The type text is compared in upper case with the names of the BelegTyp
                    // values, so "rechnung" selects RECHNUNG; text that matches none of them falls
                    // through to a BESTELLUNG.
                    if (Scr.Belegtyp.ToUpper() == WindowsControlLibrary.Belege.BelegTyp.RECHNUNG.ToString().ToUpper())
                        Beleg = global::WaWi.Belege.Base.Belege.BelegErzeugen(WindowsControlLibrary.Belege.BelegTyp.RECHNUNG);

                    else if (Scr.Belegtyp.ToUpper() == WindowsControlLibrary.Belege.BelegTyp.BESTELLUNG.ToString().ToUpper())
                        Beleg = global::WaWi.Belege.Base.Belege.BelegErzeugen(WindowsControlLibrary.Belege.BelegTyp.BESTELLUNG);

                    else if (Scr.Belegtyp.ToUpper() == WindowsControlLibrary.Belege.BelegTyp.WENIGER.ToString().ToUpper())
                        Beleg = global::WaWi.Belege.Base.Belege.BelegErzeugen(WindowsControlLibrary.Belege.BelegTyp.WENIGER);

                    else if (Scr.Belegtyp.ToUpper() == WindowsControlLibrary.Belege.BelegTyp.AUFTRAG.ToString().ToUpper())
                        Beleg = global::WaWi.Belege.Base.Belege.BelegErzeugen(WindowsControlLibrary.Belege.BelegTyp.AUFTRAG);

                    else if (Scr.Belegtyp.ToUpper() == WindowsControlLibrary.Belege.BelegTyp.RÜCKLAGERUNG.ToString().ToUpper())
                        Beleg = global::WaWi.Belege.Base.Belege.BelegErzeugen(WindowsControlLibrary.Belege.BelegTyp.RÜCKLAGERUNG);

                    else if (Scr.Belegtyp.ToUpper() == WindowsControlLibrary.Belege.BelegTyp.ANGEBOT.ToString().ToUpper())
                        Beleg = global::WaWi.Belege.Base.Belege.BelegErzeugen(WindowsControlLibrary.Belege.BelegTyp.ANGEBOT);

                    else if (Scr.Belegtyp.ToUpper() == WindowsControlLibrary.Belege.BelegTyp.ILATERIMANGEBOT.ToString().ToUpper())
                        Beleg = global::WaWi.Belege.Base.Belege.BelegErzeugen(WindowsControlLibrary.Belege.BelegTyp.ILATERIMANGEBOT);

                    else if (Scr.Belegtyp.ToUpper() == WindowsControlLibrary.Belege.BelegTyp.ILATERIMRECHNUNG.ToString().ToUpper())
                        Beleg = global::WaWi.Belege.Base.Belege.BelegErzeugen(WindowsControlLibrary.Belege.BelegTyp.ILATERIMRECHNUNG);

                    else if (Scr.Belegtyp.ToUpper() == WindowsControlLibrary.Belege.BelegTyp.KASSENRECHNUNG.ToString().ToUpper())
                        Beleg = global::WaWi.Belege.Base.Belege.BelegErzeugen(WindowsControlLibrary.Belege.BelegTyp.KASSENRECHNUNG);

                    else if (Scr.Belegtyp.ToUpper() == WindowsControlLibrary.Belege.BelegTyp.ILATERIMGUTSCHRIFT.ToString().ToUpper())
                        Beleg = global::WaWi.Belege.Base.Belege.BelegErzeugen(WindowsControlLibrary.Belege.BelegTyp.ILATERIMGUTSCHRIFT);

                    else if (Scr.Belegtyp.ToUpper() == WindowsControlLibrary.Belege.BelegTyp.ILATERIMKASSENRECHNUNG.ToString().ToUpper())
                        Beleg = global::WaWi.Belege.Base.Belege.BelegErzeugen(WindowsControlLibrary.Belege.BelegTyp.ILATERIMKASSENRECHNUNG);

                    else if (Scr.Belegtyp.ToUpper() == WindowsControlLibrary.Belege.BelegTyp.ILATERIMKASSENGUTSCHRIFT.ToString().ToUpper())
                        Beleg = global::WaWi.Belege.Base.Belege.BelegErzeugen(WindowsControlLibrary.Belege.BelegTyp.ILATERIMKASSENGUTSCHRIFT);

                    else if (Scr.Belegtyp.ToUpper() == WindowsControlLibrary.Belege.BelegTyp.ILATERIMKASSENLIEFERSCHEIN.ToString().ToUpper())
                        Beleg = global::WaWi.Belege.Base.Belege.BelegErzeugen(WindowsControlLibrary.Belege.BelegTyp.ILATERIMKASSENLIEFERSCHEIN);

                    else if (Scr.Belegtyp.ToUpper() == WindowsControlLibrary.Belege.BelegTyp.ILATERIMKASSENANGEBOT.ToString().ToUpper())
                        Beleg = global::WaWi.Belege.Base.Belege.BelegErzeugen(WindowsControlLibrary.Belege.BelegTyp.ILATERIMKASSENANGEBOT);

                    else if (Scr.Belegtyp.ToUpper() == WindowsControlLibrary.Belege.BelegTyp.GUTSCHRIFT.ToString().ToUpper())
                        Beleg = global::WaWi.Belege.Base.Belege.BelegErzeugen(WindowsControlLibrary.Belege.BelegTyp.GUTSCHRIFT);

                    else if (Scr.Belegtyp.ToUpper() == WindowsControlLibrary.Belege.BelegTyp.KASSENBON.ToString().ToUpper())
                        Beleg = global::WaWi.Belege.Base.Belege.BelegErzeugen(WindowsControlLibrary.Belege.BelegTyp.KASSENBON);

                    else if (Scr.Belegtyp.ToUpper() == WindowsControlLibrary.Belege.BelegTyp.PROFORMA.ToString().ToUpper())
                        Beleg = global::WaWi.Belege.Base.Belege.BelegErzeugen(WindowsControlLibrary.Belege.BelegTyp.PROFORMA);

                    else if (Scr.Belegtyp.ToUpper() == WindowsControlLibrary.Belege.BelegTyp.LIEFERSCHEIN.ToString().ToUpper())
                        Beleg = global::WaWi.Belege.Base.Belege.BelegErzeugen(WindowsControlLibrary.Belege.BelegTyp.LIEFERSCHEIN);

                    else
                        Beleg = global::WaWi.Belege.Base.Belege.BelegErzeugen(WindowsControlLibrary.Belege.BelegTyp.BESTELLUNG);
                    
                    // Edit mode is requested before any field is set, and the finally block leaves
                    // it for every row, also after a failure.
                    Beleg.QueryEditmode();
                    Beleg.BelegNummer = Scr.Belegnummer_1;

                    if (!Scr.IsBelegnummer_2Null())
                        Beleg.BelegNummer2 = Scr.Belegnummer_2;

                    // An empty date or DateTime.MinValue leaves the date the new document already
                    // has; the same rule holds for both due dates.
                    if (!Scr.IsBelegdatumNull() && Scr.Belegdatum != DateTime.MinValue)
                        Beleg.BelegDatum = new ZephirDate(Scr.Belegdatum);

                    if (!Scr.IsFälligkeitsdatumNull() && Scr.Fälligkeitsdatum != DateTime.MinValue)
                        Beleg.FälligkeitsDatum = new ZephirDate(Scr.Fälligkeitsdatum);

                    if (!Scr.IsFälligkeitsdatum_2Null() && Scr.Fälligkeitsdatum_2 != DateTime.MinValue)
                        Beleg.FälligkeitsDatum2 = new ZephirDate(Scr.Fälligkeitsdatum_2);

                    if (!Scr.IsKundennummerNull())
                    {
                        // If the partner cannot be loaded or saved, the row fails and is logged and
                        // rolled back. When both a customer and a supplier number are
                        // given, the supplier is set last and replaces the customer.
                        try
                        {
                            // The partner ID comes from KundenIDFinden and the partner object
                            // already held by the document is loaded with it.
                            Beleg.Geschäftspartner.Load(KundenIDFinden(Scr.Kundennummer));
                            Beleg.Geschäftspartner.QueryEditmode();
                            Beleg.Geschäftspartner.Save();
                        }
                        catch(Exception)
                        {
                            throw;
                        }
                        
                        finally
                        {
                            // The partner leaves edit mode even when loading or saving failed,
                            // before the exception reaches the outer catch.
                            Beleg.Geschäftspartner?.LeaveEditmode();
                        }
                    }
                    if (!Scr.IsLieferantennummerNull())
                    {
                        try
                        {
                            // A supplier number replaces the partner object with a new Lieferant,
                            // so it wins over a customer number given in the same row.
                            Beleg.Geschäftspartner = new global::WaWi.Geschäftspartner.Lieferant(LieferantenIDFinden(Scr.Lieferantennummer));
                            Beleg.Geschäftspartner.QueryEditmode();
                            Beleg.Geschäftspartner.Save();
                        }
                        catch(Exception)
                        {
                            throw;

                        }
                        finally
                        {
                            Beleg.Geschäftspartner?.LeaveEditmode();
                        }
                    }
                    if (!Scr.IsMatchcode_der_ZahlungsbedingungNull())
                    {
                        try
                        {
                            // The payment terms are looked up by their matchcode and saved inside
                            // the same transaction as the document.
                            Beleg.Zahlungsbedingung = new Zahlungsbedingung(User.Current, Scr.Matchcode_der_Zahlungsbedingung);
                            Beleg.Zahlungsbedingung.QueryEditmode();
                            Beleg.Zahlungsbedingung.Save();
                        }
                        catch (Exception)
                        {
                            throw;

                        }
                        finally
                        {
                            Beleg.Zahlungsbedingung?.LeaveEditmode();
                        }
                    }
                    if (!Scr.IsZahlungsartNull())
                    {
                        // The payment method is matched in upper case against each method's
                        // Bezeichnung; an unknown text sets ZahlungsArt.Kein instead of keeping
                        // the current value.
                        if (Scr.Zahlungsart.ToUpper() == FiBuModul.Base.ZahlungsArt.Auslandsüberweisung.Bezeichnung.ToUpper())
                            Beleg.Zahlungsart = FiBuModul.Base.ZahlungsArt.Auslandsüberweisung;
                        else if (Scr.Zahlungsart.ToUpper() == FiBuModul.Base.ZahlungsArt.Lastschrift.Bezeichnung.ToUpper())
                            Beleg.Zahlungsart = FiBuModul.Base.ZahlungsArt.Lastschrift;
                        else if (Scr.Zahlungsart.ToUpper() == FiBuModul.Base.ZahlungsArt.Scheck.Bezeichnung.ToUpper())
                            Beleg.Zahlungsart = FiBuModul.Base.ZahlungsArt.Scheck;
                        else if (Scr.Zahlungsart.ToUpper() == FiBuModul.Base.ZahlungsArt.Überweisung.Bezeichnung.ToUpper())
                            Beleg.Zahlungsart = FiBuModul.Base.ZahlungsArt.Überweisung;
                        else
                            Beleg.Zahlungsart = FiBuModul.Base.ZahlungsArt.Kein;
                    }
                    if (!Scr.IsBrutto_oder_NettoNull())
                    {
                        // Unlike the payment method, an unknown gross or net text leaves the
                        // document's current setting unchanged.
                        if (Scr.Brutto_oder_Netto.ToUpper() == WindowsControlLibrary.Belege.BruttoNetto.Brutto.Bezeichnung.ToUpper())
                            Beleg.BruttoNetto = WindowsControlLibrary.Belege.BruttoNetto.Brutto;
                        else if (Scr.Brutto_oder_Netto.ToUpper() == WindowsControlLibrary.Belege.BruttoNetto.Netto.Bezeichnung.ToUpper())
                            Beleg.BruttoNetto = WindowsControlLibrary.Belege.BruttoNetto.Netto;
                    }
                    // Each address field is set only when the row has a value, so empty columns
                    // keep the defaults of the new Anschrift.
                    if (!Scr.IsStraßeNull())
                        Ans.Straße = Scr.Straße;

                    if (!Scr.IsPostleitzahlNull())
                        Ans.Plz = Scr.Postleitzahl;

                    if (!Scr.IsPostfachNull())
                        Ans.Postfach = Scr.Postfach;
                    
                    if (!Scr.IsOrtNull())
                        Ans.Ort = Scr.Ort;
                    
                    if (!Scr.IsBundeslandNull())
                        Ans.Bundesland = Scr.Bundesland;
                    
                    if (!Scr.IsLandNull())
                        Ans.Landname = Scr.Land;
                    
                    // The address is saved first, then the delivery address that links document
                    // and address, then the document, and only after all three succeed is the
                    // transaction committed.
                    Ans.Save();
                    global::WaWi.Belege.Allgemein.Lieferanschrift La = new global::WaWi.Belege.Allgemein.Lieferanschrift(Beleg, Ans);
                    La.Save();
                    Beleg.Save();
                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception exc)
                {
                    // Reading Belegnummer_1 of a typed row throws when the column is empty, which
                    // happens when the row failed for a missing number, so the inner catch logs
                    // the row as having no known number.
                    try
                    {
                        df.Hinzufügen(Sprachtools.Translate("Belegnummer: ") + Scr.Belegnummer_1.ToString() + "|" + exc.Message);
                    }
                    catch(Exception)
                    {
                        df.Hinzufügen(Sprachtools.Translate("Belegnummer nicht bekannt") + "|" + exc.Message);
                    }
                    // The rollback undoes the partner, payment terms, address and document saves
                    // made in this row.
                    User.Current.Datenbankverbindung.Rollback();
                }
                finally
                {
                    Beleg?.LeaveEditmode();
                    // Every row is removed whether it succeeded or failed, and i-- keeps the index
                    // on the row that moved up, so the Belege table is empty when the loop ends.
                    WawiDS.Belege.Rows.RemoveAt(i);
                    i--;
                }
            }
            WindowsControlLibrary.Misc.ZephirEvents.EndCacheEvents(null);
            dialog?.CloseDialog(false);
            df.DateiAbschließen();
            return "Belege.log";
        }
    }
}
