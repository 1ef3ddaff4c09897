/*
 * Imports catalog article rows from a WaWiDataSet into supplier catalog entries and records each
 * problem in the log file Katalogartikel.log. For each row, it checks the order number and the
 * supplier number, resolves the supplier and any existing catalog entry with one query, looks up a
 * variant by article number, then saves the entry in its own transaction. A positive promotional
 * price is saved as a fixed price per quantity, either by updating a matching discount or by
 * creating a new one. A progress dialog shows how far the import has got and lets the user cancel
 * it, and the method returns the log file name.
 */
using DatabaseLibrary;
using Import.DataSetKlassen.WaWi;
using System;
using System.Windows.Forms;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Artikel.Rabatte;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WährungsModul;

namespace Import.ImportFactorys.WaWi
{
    public partial class WaWiImport
    {

        /// <summary>
        /// Each row is either skipped with a log entry or committed or rolled back on its own, so
        /// one bad row never undoes rows that were already imported.
        /// </summary>
        public static string ImportKatalogartikel(WaWiDataSet WawiDS)
        {
            int itotal = WawiDS.Katalogartikel.Rows.Count;
            Fehlerdatei fl = new Fehlerdatei("Katalogartikel.log");
            int KundenID, LieferantenartikelstammID, VariantenID;
            string VarietenName;

            // Paired with EndCacheEvents after the loop. Every continue and the cancel break still
            // reach that call.
            ZephirEvents.BeginCacheEvents();

            TimeProgress tp = new TimeProgress(true, true, false);
            tp.SetDescription(Sprachtools.Translate("Bitte warten..."));
            tp.SetDetailDescription("");
            tp.SetRange(0, WawiDS.Katalogartikel.Rows.Count);
            tp.TopMost = true;
            tp.Text = Sprachtools.Translate("Import");
            tp.Show();

            for (int i = 0; i < WawiDS.Katalogartikel.Rows.Count; i++)
            {
                // These per-row values are reset because several paths leave the row early, and a
                // later row must not reuse the supplier, catalog entry or variant of an earlier
                // one.
                KundenID = 0;
                LieferantenartikelstammID = 0;
                VariantenID = 0;
                VarietenName = "";

                WaWiDataSet.KatalogartikelRow kRow = WawiDS.Katalogartikel[i];

                tp.SetDetailDescription(Sprachtools.Translate("Katalogartikel erstellen: {0} von {1}", new object[] { i + 1, itotal }));
                // A failure in the progress display is swallowed so it cannot stop the import.
                try { tp.Increment(1); } catch { }
                // A null order number is rejected here. An empty but non-null one goes on and is
                // handled below with the article number as a fallback.
                if (kRow.IsBestellnummerNull())
                {
                    if (!kRow.IsArtikelnummerNull())
                        fl.Hinzufügen(Sprachtools.Translate("Artikel-Nr.: {0}, Keine Bestellnummer angegeben", new object[] { kRow.Artikelnummer }));
                    else
                        fl.Hinzufügen(Sprachtools.Translate("Zeile {0}: Keine Bestellnummer angegeben", new object[] { i + 1 }));
                }
                else if (kRow.IsLieferantennummerNull() || !int.TryParse(kRow.Lieferantennummer, out KundenID))
                {
                    // TryParse also fills KundenID with the external supplier number. For example,
                    // "1005" yields 1005, which the supplier query below matches against k.nummer.
                    if (!kRow.IsArtikelnummerNull())
                        fl.Hinzufügen(Sprachtools.Translate("Artikel-Nr.: {0}, Keine oder ungültige Lieferantennummer angegeben", new object[] { kRow.Artikelnummer }));
                    else
                        fl.Hinzufügen(Sprachtools.Translate("Zeile {0}: Keine oder ungültige Lieferantennummer angegeben", new object[] { i + 1 }));
                }
                else
                {
                    string Bestellnummer = kRow.Bestellnummer;
                    // An empty order number falls back to the article number. If both are empty,
                    // the row is logged and skipped.
                    if (Bestellnummer == "")
                    {
                        if (kRow.IsArtikelnummerNull() || kRow.Artikelnummer == "")
                        {
                            fl.Hinzufügen(Sprachtools.Translate("Zeile {0}: Keine Bestellnummer angegeben", new object[] { i + 1 }));
                            continue;
                        }
                        Bestellnummer = kRow.Artikelnummer;
                    }
                    // A single query finds the supplier, filtered by etyp=2 and its number, and
                    // left-joins any catalog entry with the same order number. A supplier that
                    // exists without such an entry still returns a row.
                    using (IDataReaderEx rdr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT k.kundenid, l.lieferantenartikelstammid FROM " +
                                                                                                  "kunden k LEFT JOIN lieferantenartikelstamm l ON k.kundenid=l.lieferantid " +
                                                                                                  "AND l.abestellnummer='" + DbTools.Escape(Bestellnummer) + "' " +
                                                                                                  "WHERE k.etyp=2 AND k.nummer=" + KundenID.ToString()))
                    {
                        // No row means the supplier number matched nothing. KundenID still holds
                        // the parsed external number here, so the log shows the number the user
                        // entered.
                        if (!rdr.Read())
                        {
                            fl.Hinzufügen(Sprachtools.Translate("Bestell-Nr.: {0}, Lieferant {1} nicht gefunden", new object[] { Bestellnummer, KundenID }));
                            continue;
                        }
                        else
                        {
                            // KundenID is replaced by the supplier's database key. For example,
                            // number 1005 might become kundenid 37, and all later assignments use
                            // that key.
                            KundenID = rdr.GetInt32("kundenid");
                            LieferantenartikelstammID = rdr.GetNullsafeInt("lieferantenartikelstammid");
                        }
                    }
                    if (!kRow.IsArtikelnummerNull())
                    {
                        // If no variant matches the article number, VariantenID stays 0 and
                        // VarietenName stays empty.
                        using (IDataReaderEx rdr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT variantenid,abez FROM varianten WHERE aartikelnummer='" + DbTools.Escape(kRow.Artikelnummer) + "'"))
                        {
                            if (rdr.Read())
                            {
                                VariantenID = rdr.GetInt32("variantenid");
                                VarietenName = rdr.GetString("abez");
                            }
                        }
                    }
                    Lieferantenkatalog k = null;
                    try
                    {
                        User.Current.Datenbankverbindung.BeginTransaction();
                        // A zero ID, the value from the reset above, creates a new catalog entry;
                        // any other ID loads the existing entry so the import updates it in place.
                        k = LieferantenartikelstammID == 0 ? new Lieferantenkatalog() : new Lieferantenkatalog(LieferantenartikelstammID);
                        k.QueryEditmode();
                        k.VariantenID = VariantenID;
                        k.LieferantenID = KundenID;
                        k.Bestellnummer = Bestellnummer;
                        // Without its own description, the entry takes the variant's name, which
                        // is empty if no variant was found.
                        k.Bezeichnung1 = (kRow.IsBezeichnung1Null() ? VarietenName : kRow.Bezeichnung1);
                        if (!kRow.IsArtikelnummerNull())
                            k.Matchcode = kRow.Artikelnummer;
                        if (!kRow.IsWährungNull())
                        {
                            // An unknown currency tag leaves the entry's currency unchanged
                            // instead of failing the row.
                            Währung wr = Währung.GetByTag(kRow.Währung);
                            if (wr != null)
                                k.Währung = wr;
                        }
                        if (!kRow.IsPreis_EinkaufNull())
                        {
                            k.Einkaufspreis = kRow.Preis_Einkauf;
                        }
                        if (!kRow.IsPreis_proNull())
                        {
                            k.MengeProPreis = kRow.Preis_pro;
                        }
                        if (!kRow.IsEinheitNull())
                        {
                            k.WaWiEinheit = new WaWiEinheit((kRow.Einheit));
                        }
                        if (!kRow.Is_Rabatt__ProzentNull())
                        {
                            k.Rabattgruppe = kRow._Rabatt__Prozent;
                        }
                        if (!kRow.IsLieferfristNull())
                        {
                            k.Lieferzeit = new WertEinheit(kRow.Lieferfrist, EinheitenTabelle.GetEinheitByID(14));
                        }
                        if (!kRow.IsMindestabnahmeNull())
                        {
                            k.MinBestellmenge = kRow.Mindestabnahme;
                        }
                        // A lot size is only noted when it is something other than 0 or 1. For
                        // example, 25 gives "Losgröße: " followed by 25 in the remarks.
                        if (!kRow.IsMenge_PreislisteNull() && kRow.Menge_Preisliste != decimal.Zero && kRow.Menge_Preisliste != decimal.One)
                        {
                            k.Bemerkungen = Sprachtools.Translate("Losgröße: ") + kRow.Menge_Preisliste;
                        }
                        // The entry is saved before the discounts are handled, so the discounts
                        // can refer to it.
                        k.Save();
                        if (!kRow.IsAktionspreisNull() && kRow.Aktionspreis > 0)
                        {
                            RabattCollection rs = RabattCollection.EinkaufKatalogartikelStaffelpreiseQuickLoad(k);

                            // A missing, zero or negative promotional quantity counts as 1. For
                            // example, Aktionspreis_pro = 0 gives iMenge = 1.
                            decimal iMenge = kRow.IsAktionspreis_proNull() ? decimal.One : kRow.Aktionspreis_pro;
                            if (iMenge <= decimal.Zero)
                                iMenge = decimal.One;
                            decimal dAktionspreis = Math.Max(decimal.Zero, kRow.Aktionspreis);
                            bool bFound = false;
                            // Every existing fixed-price discount with the same quantity is
                            // updated, not just the first one. bFound stops a duplicate from being
                            // created below.
                            foreach (Rabatt r in rs.Rabatte)
                            {
                                if (r.RabattTyp == RabattTyp.FestpreisAbMenge && r.Menge == iMenge)
                                {
                                    // All six price list slots get the same promotional price.
                                    for (int j = 0; j < 6; j++)
                                        r.Preisliste[j] = dAktionspreis;
                                    // A missing date is stored as null, which leaves that side of
                                    // the validity period open.
                                    r.DateBis = kRow.IsAktionspreis_bisNull() ? null : new ZephirDate(kRow.Aktionspreis_bis); ;
                                    r.DateVon = kRow.IsAktionspreis_vonNull() ? null : new ZephirDate(kRow.Aktionspreis_von); ;
                                    r.LieferantID = k.LieferantenID;
                                    r.Katalogartikel = k;
                                    r.VariantenID = VariantenID;
                                    r.ImportSave();
                                    bFound = true;
                                }
                            }
                            if (!bFound && dAktionspreis > 0)
                            {
                                // With no matching discount, a new fixed-price discount is built
                                // in the loaded collection for this entry, supplier and variant,
                                // with the same quantity, prices and dates.
                                Rabatt r = new Rabatt(rs);
                                r.LieferantID = k.LieferantenID;
                                r.Katalogartikel = k;
                                r.VariantenID = VariantenID;
                                r.Menge = iMenge;
                                for (int j = 0; j < 6; j++)
                                    r.Preisliste[j] = dAktionspreis;
                                r.DateBis = kRow.IsAktionspreis_bisNull() ? null : new ZephirDate(kRow.Aktionspreis_bis); ;
                                r.DateVon = kRow.IsAktionspreis_vonNull() ? null : new ZephirDate(kRow.Aktionspreis_von); ;
                                r.RabattTyp = RabattTyp.FestpreisAbMenge;
                                r.ImportSave();
                            }
                        }

                        // The commit covers the catalog entry together with all discount saves of
                        // this row.
                        User.Current.Datenbankverbindung.Commit();
                    }
                    catch (Exception ex)
                    {
                        // The log names the row by its order number, then its article number, then
                        // its row number. It uses the raw order number, not the article-number
                        // fallback.
                        if (!kRow.IsBestellnummerNull())
                            fl.Hinzufügen(Sprachtools.Translate("Bestell-Nr.: ") + kRow.Bestellnummer + ", " + ex.Message);
                        else if (!kRow.IsArtikelnummerNull())
                            fl.Hinzufügen(Sprachtools.Translate("Artikel-Nr.: ") + kRow.Artikelnummer + ", " + ex.Message);
                        else
                            fl.Hinzufügen(Sprachtools.Translate("Zeile ") + (i + 1).ToString() + ex.Message);
                        // The rollback drops the entry and any discounts already saved for this
                        // row.
                        User.Current.Datenbankverbindung.Rollback();
                        // Without cancellation the loop goes on with the next row. While the user
                        // is cancelling, control instead passes through finally to the cancel
                        // check below, so the import stops.
                        if (!tp.IsAborting)
                            continue;
                    }
                    finally
                    {
                        // This runs on every exit from the try, including the continue in the
                        // catch, so an entry is never left in edit mode. The null check covers a
                        // failure before k was assigned.
                        if (k?.Editiermodus == true)
                            k.LeaveEditmode();
                    }
                    // Cancellation is checked only after a row has committed or been rolled back,
                    // so it never interrupts a transaction; rows that were skipped go straight to
                    // the next row without this check.
                    if (tp.IsAborting)
                    {
                        // The cancel is logged before leaving the loop, so the log file shows that
                        // the run was cut short.
                        tp.Close();
                        fl.Hinzufügen(Sprachtools.Translate("Import durch Nutzer abgebrochen"));
                        break;
                    }

                }
            }
            ZephirEvents.EndCacheEvents(null);
            tp?.Close();
            // The log is completed on every normal exit: at the end of the rows and after a
            // cancel.
            fl.DateiAbschließen();

            // The returned name is the same one given to the Fehlerdatei constructor, so the
            // caller can open the log that was just written.
            return "Katalogartikel.log";
        }
    }
}
