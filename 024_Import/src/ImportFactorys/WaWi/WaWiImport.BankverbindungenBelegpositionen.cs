/*
 * Imports three tables from a WaWiDataSet into the database: bank connections for business
 * partners, document positions added to existing documents, and follow-up article links between
 * article variants. Each method walks its table row by row, writes per-row failures to a
 * Fehlerdatei log, and returns that log's file name after closing it. Each run is bracketed by
 * ZephirEvents.BeginCacheEvents and EndCacheEvents and shows a progress dialog. The first two
 * methods remove each handled row in a finally block and step the index back, so the next row is
 * read at the same index. ImportFolgeartikel leaves its table untouched and advances the index
 * normally.
 */
using System;
using System.Data;
using System.Globalization;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Kostenstelle;
using FiBuModul.Steuerschlüssel;
using Import.DataSetKlassen.WaWi;
using ProjektModul;
using WaWi.Artikel.Artikelstamm;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using ApplicationException = System.ApplicationException;

// ReSharper disable once CheckNamespace
namespace Import.ImportFactorys.WaWi
{
    public partial class WaWiImport
    {
        /// <summary>
        /// Handles each row that has a partner number and either an account number with a bank code
        /// or an IBAN of at least 8 characters. For such a row it finds the customer by number and
        /// gives it a bankverbindungen group if it has none. It then resolves or creates the bank
        /// by its code and inserts a bankverbindung row, unless that bank is already in the group.
        /// Each row runs in its own transaction, and any exception is logged by message and rolled
        /// back.
        /// </summary>
        public static String ImportBankverbindungenGP(WaWiDataSet WawiDS)
        {
            // The total is taken before the loop because handled rows are removed during it, so
            // the progress text keeps showing the original count.
            int anz = WawiDS.Bankverbindungen.Rows.Count;
            var batz = 0;

            Fehlerdatei Fehler = new Fehlerdatei("BankverbindungenGP.log");
            ZephirEvents.BeginCacheEvents();
            ProgressDialog3 nf = new ProgressDialog3();
            nf.SetMaximum(anz);
            nf.Show();

            for (int index = 0; index < WawiDS.Bankverbindungen.Rows.Count; index++)
            {
                var row = (WaWiDataSet.BankverbindungenRow)WawiDS.Bankverbindungen.Rows[index];
                // This skip happens before the try, so the finally does not run. The row stays in
                // the table, the index moves past it, and nothing is logged.
                if (row.IsGeschäftspartnernummerNull())
                    continue;
                // When the account number or the bank code is missing, the row is kept only if the
                // trimmed IBAN has at least 8 characters. That length is what the Substring(4, 4)
                // further down needs.
                if ((row.IsKontonummerNull() || row.Kontonummer == "") || (row.IsBankleitzahlNull() || row.Bankleitzahl == ""))
                {
                    if (row.IsIBANNull() == false && row.IBAN.Trim().Length >= 8)
                    {
                        //ok
                    }
                    else
                    {
                        continue;
                    }
                }

                // Partner numbers of 0 or below are clamped to 1, so a row with number 0 is
                // attached to customer number 1.
                var gp = Math.Max(1, row.Geschäftspartnernummer);

                try
                {
                    User.Current.Datenbankverbindung.BeginTransaction();
                    var genericID = 0;
                    int kundenid;
                    int bankverbindungenid;
                    // If no kunden row has this number, the exception is caught below, logged and
                    // rolled back, and the finally still removes the row.
                    using (IDataReaderEx dbReader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT " + "kundenid,bankverbindungenid" + " FROM kunden " + "WHERE " + "nummer=" + gp))
                    {
                        if (!dbReader.Read())
                        {
                            throw new ApplicationException(Sprachtools.Translate("Geschäftspartner {0} nicht gefunden", gp));
                        }

                        kundenid = dbReader.GetInt32("kundenid");
                        // A null group id reads as 0, which the next branch treats as "customer
                        // has no group yet".
                        bankverbindungenid = dbReader.GetNullsafeInt("bankverbindungenid");
                    }
                    if (bankverbindungenid == 0)
                    {
                        // InsertValues_ID creates an empty bankverbindungen row and returns its
                        // id. The assignment inside the expression keeps that id in
                        // bankverbindungenid for the insert further down. genericID stays 0, so
                        // the new connection becomes the standard one.
                        User.Current.Datenbankverbindung.nonquery("UPDATE kunden SET bankverbindungenid=" + (bankverbindungenid = User.Current.Datenbankverbindung.InsertValues_ID("bankverbindungen")) + " WHERE kundenid=" + kundenid);
                    }
                    else
                    {
                        // For an existing group, the current standard connection is looked up. If
                        // one is found, genericID becomes non-zero and the new connection is
                        // inserted with bstandard=0.
                        using (IDataReaderEx dbReader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT " + "bankverbindungid" + " FROM bankverbindung" + " WHERE bstandard=1 " + "AND bankverbindungenid=" + bankverbindungenid))
                        {
                            if (dbReader.Read())
                            {
                                genericID = dbReader.GetInt32("bankverbindungid");
                            }
                        }
                    }

                    var konto = "";
                    var blz = "";
                    String swift = "";
                    int bankid = 0;

                    // Only digits are kept, at most 19 of them, and "1" is used when nothing is
                    // left. For example "DE 12-34" becomes "1234", while "abc" or an empty column
                    // becomes "1".
                    if (row.IsKontonummerNull() || row.Kontonummer == "")
                        konto = "1";
                    else
                    {
                        var s = row.Kontonummer;
                        foreach (char c in s)
                        {
                            if (c >= '0' && c <= '9')
                                konto += c;
                        }
                        if (konto.Length > 19)
                            konto = konto.Substring(0, 19);
                        if (konto.Length == 0)
                            konto = "1"; //was quark
                    }
                    // Without a bank code, characters 5 to 8 of the trimmed IBAN are used. For
                    // "DE89370400440532013000" that gives "3704". A given bank code is cut to 20
                    // characters.
                    if (row.IsBankleitzahlNull() || row.Bankleitzahl == "")
                        blz = row.IBAN.Trim().Substring(4, 4);
                    else
                    {
                        blz = row.Bankleitzahl;
                        if (blz.Length > 20)
                            blz = blz.Substring(0, 20);
                    }
                    // This continue is inside the try, so unlike the skips above, the finally
                    // still removes the row.
                    if (blz == "")
                        continue;

                    // The bank is matched on ablz. Its stored SWIFT code is copied into the new
                    // connection, and an empty string is used when there is none.
                    using (IDataReaderEx dbReader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT bankid,aswift FROM bank WHERE ablz='" + DbTools.Escape(blz) + "'"))
                    {
                        if (dbReader.Read())
                        {
                            bankid = dbReader.GetInt32("bankid");
                            swift = dbReader.GetNullsafeString("aswift");
                        }
                    }

                    // An unknown bank code creates a new Bank record. A few fixed codes get fixed
                    // names, and every other code gets "IMPORT" plus the object's ID. SWIFT is
                    // left empty and the saved ID is used for the connection.
                    if (bankid == 0)
                    {
                        //anlegen
                        var b = new WindowsControlLibrary.BankenControls.Bank();
                        if (blz == "LOYDGB2LXXX")
                            b.Name = "Lloyds TSB Bank PLC";
                        else if (blz == "10070848")
                            b.Name = "Berliner Bank Niederlassung der Deutsche Bank PGK (Berlin)";
                        else if (blz == "30070024")
                            b.Name = "Deutsche Bank Privat- und Geschäftskunden";
                        else if (blz == "87070024")
                            b.Name = "Deutsche Bank Privat- und Geschäftskunden";
                        else if (blz == "61370024")
                            b.Name = "Deutsche Bank Privat- und Geschäftskunden";
                        else if (blz == "86070024")
                            b.Name = "Deutsche Bank Privat- und Geschäftskunden";
                        else if (blz == "82070024")
                            b.Name = "Deutsche Bank Privat- und Geschäftskunden";
                        else if (blz == "50021000")
                            b.Name = "ING Bank Frankfurt am Main";
                        else if (blz == "BARC")
                            b.Name = "Barclays Bank PLC";
                        else if (blz == "ABN0")
                            b.Name = "ABN Amro NL";
                        else if (blz == "15000")
                            b.Name = "Oberbank";
                        else if (blz == "20320")
                            b.Name = "Allgemeine Sparkasse Oberösterreich";
                        else if (blz == "32000")
                            b.Name = "Raiffeisenlandesbank Niederösterreich";
                        else
                            b.Name = "IMPORT" + b.ID;
                        b.SWIFT = "";
                        b.BLZ = blz;
                        b.Save();
                        bankid = b.ID;
                    }
                    // Duplicates are checked only by bank and group. If the group already has a
                    // connection to this bank, nothing is inserted, even when the account number
                    // or IBAN differs.
                    using (IDataReaderEx dbReader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT bankid FROM bankverbindung WHERE bankid=" + bankid + " AND bankverbindungenid=" + bankverbindungenid))
                    {
                        if (!dbReader.Read())
                        {
                            // bstandard is 1 only when the group had no standard connection
                            // (genericID 0). A null IBAN is stored as an empty string. konto is
                            // not escaped, but it holds only digits or "1".
                            User.Current.Datenbankverbindung.nonquery("INSERT INTO bankverbindung" +
                                                                      " (bankid,bankverbindungenid,akontonummer,bstandard,aswift,aiban)" +
                                                                      " VALUES (" + bankid + "," +
                                                                      bankverbindungenid + ",'" + konto + (genericID == 0 ? "',1,'" : "',0,'") + DbTools.Escape(swift) + (row.IsIBANNull() ? "','')" : "','" + DbTools.Escape(row.IBAN) + "')"));
                        }
                    }
                    // Progress is advanced only for rows that get this far. batz is shown before
                    // it is incremented, so the first row displays 0.
                    nf.Text = Sprachtools.Translate("Bankverbindungen zu GP erstellen: {0} von {1}", batz, anz);
                    nf.Increment(1);
                    nf.Select();
                    nf.Refresh();
                    batz++;
                    // The commit comes last, so a failure in the progress update also rolls back
                    // the row's inserts.
                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception exp)
                {
                    // Only the exception message is logged. The partner number is included only
                    // where the message itself contains it, as in the not-found case.
                    Fehler.Hinzufügen(exp.Message);
                    User.Current.Datenbankverbindung.Rollback();
                }
                finally
                {
                    // Removing the row and stepping the index back makes the next iteration read
                    // the row that moved into this slot.
                    WawiDS.Bankverbindungen.Rows.RemoveAt(index);
                    index--;
                }
            }

            ZephirEvents.EndCacheEvents(null);
            nf?.CloseDialog(false);
            Fehler.DateiAbschließen();
            return "BankverbindungenGP.log";
        }

        /// <summary>
        /// For each row, the method loads the document by its Belegnummer and puts it in edit mode.
        /// It creates an article or a text position according to Positionstyp and copies every
        /// non-null column onto that position. It then saves the position, books its Lagerplanung
        /// (article positions only), adds it to the document and saves the document. Failures are
        /// logged with the Belegnummer and rolled back. The finally leaves edit mode and removes
        /// the row.
        /// </summary>
        public static String ImportBelegpositionen(WaWiDataSet WawiDS)
        {
            int anz = 0;
            int batz = 0;
            ProgressDialog3 nf = null;
            Fehlerdatei Fehler = new Fehlerdatei("Belegposition.log");

            // This block catches only OutOfMemoryException. It logs the error, runs GC.Collect and
            // DoEvents, and the loop still starts.
            try
            {
                anz = WawiDS.Belegpositionen.Rows.Count;

                ZephirEvents.BeginCacheEvents();
                nf = new ProgressDialog3();
                nf.SetMaximum(anz);
                nf.Show();
            }
            catch (OutOfMemoryException)
            {
                Fehler.Hinzufügen(Sprachtools.Translate("Am Anfang der ImportFactory|System OutofMemoryException"));
                GC.Collect();
                System.Windows.Forms.Application.DoEvents();
            }

            for (int index = 0; index < WawiDS.Belegpositionen.Rows.Count; index++)
            {
                // Progress is advanced before the row is processed, so rows that fail later are
                // counted too.
                try
                {
                    nf.Text = Sprachtools.Translate("Belegposition erstellen: {0} von {1}", batz, anz);
                    nf.Increment(1);
                    nf.Select();
                    nf.Refresh();
                    batz++;
                }
                catch (OutOfMemoryException)
                {
                    Fehler.Hinzufügen(Sprachtools.Translate("Am Schleifenanfang in der ImportFactory|System OutofMemoryException"));
                    GC.Collect();
                    System.Windows.Forms.Application.DoEvents();
                }

                WaWiDataSet.BelegpositionenRow row = null;
                IBeleg beleg = null;
                IArtikelPosition p = null;
                ITextPosition tp = null;
                try
                {
                    row = (WaWiDataSet.BelegpositionenRow) WawiDS.Belegpositionen.Rows[index];
                    // A missing Belegnummer throws and is handled by the outer catch. Its log call
                    // on row.Belegnummer then throws as well, so the fallback message is used.
                    if (row.IsBelegnummerNull())
                    {
                        throw new ApplicationException(Sprachtools.Translate("Sie müssen eine Belegnummer angeben"));
                    }
                    // BelegIDFinden turns the number into a document id. QueryEditmode must come
                    // before any change, and the finally pairs it with LeaveEditmode.
                    beleg = global::WaWi.Belege.Base.BelegController.BelegLaden(BelegIDFinden(row.Belegnummer));
                    beleg.QueryEditmode();

                    // The type is compared case-insensitively against the enum names, so "einkauf"
                    // yields an Einkauf position and "TEXT" a text position. Any other value,
                    // including an empty one, falls back to Verkauf.
                    if (row.Positionstyp.ToUpper() == PositionsTyp.Verkauf.ToString().ToUpper())
                    {
                        p = new BasisArtikelPosition(beleg, PositionsTyp.Verkauf);
                    } 
                    else if (row.Positionstyp.ToUpper() ==PositionsTyp.Einkauf.ToString().ToUpper())
                    {
                        p = new BasisArtikelPosition(beleg, PositionsTyp.Einkauf);
                    }
                    else if (row.Positionstyp.ToUpper() == PositionsTyp.Fertigung.ToString().ToUpper())
                    {
                        p = new BasisArtikelPosition(beleg, PositionsTyp.Fertigung);
                    }
                    else if(row.Positionstyp.ToUpper() == PositionsTyp.Text.ToString().ToUpper())
                    {
                        tp = new BestellungTextPosition(beleg);
                    }
                    else
                    {
                        p = new BasisArtikelPosition(beleg, PositionsTyp.Verkauf);
                    }
                    
                    // Article positions take the number as text. Text positions parse it as an
                    // int, so a non-numeric value throws and the whole row is logged as failed.
                    if (!row.IsPositionsnummerNull())
                    {
                        if (p != null)
                        {
                            p.BelegPositionsNummer = row.Positionsnummer;
                        }
                        else if (tp != null)
                        {
                            tp.BelegPosition = int.Parse(row.Positionsnummer);
                        }
                    }

                    if (p != null && !row.IsArtikelnummerNull())
                    {
                        // Only an ApplicationException from the article lookup is tolerated. It is
                        // logged with a hint to add the article by hand, and the position is still
                        // saved without an article. Other exceptions abort the row.
                        try
                        {
                            BasisArtikel ba = new BasisArtikel(global::WindowsControlLibrary.Benutzerverwaltung.User.Current, BasisartikelIDFinden(row.Artikelnummer));
                            p.Artikel = new Artikel(ba,ba.DefaultVariante.ID);
                        }
                        catch (ApplicationException e)
                        {
                            Fehler.Hinzufügen(Sprachtools.Translate("Belegnummer: {0}|{1}Bitte fügen Sie später den gewünschten Artikel manuell hinzu", row.Belegnummer, e.Message));
                        }
                    }
                    // Each of the following fields is set only when its column is non-null, so
                    // null columns leave the position's own defaults in place.
                    if (p != null && !row.IsMengeNull())
                    {
                        p.Menge = row.Menge;
                    }
                    if (p != null && !row.IsEinzelpreisNull())
                    {
                        p.EinzelPreis = row.Einzelpreis;
                    }
                    if (p != null && !row.IsEinheitNull())
                    {
                        p.WaWiEinheit = new WaWiEinheit(row.Einheit);
                    }
                    // The first description goes to Bezeichnung1 of an article position or to
                    // Bezeichnung of a text position. Only article positions take the second one.
                    if (!row.IsBezeichnung_1Null())
                    {
                        if (p != null)
                        {
                            p.Bezeichnung1 = row.Bezeichnung_1;
                        }
                        else if (tp != null)
                        {
                            tp.Bezeichnung = row.Bezeichnung_1;
                        }
                    }
                    if (p != null && !row.IsBezeichnung_2Null())
                    {
                            p.Bezeichnung2 = row.Bezeichnung_2;
                    }
                    if (p != null && !row.IsRabattNull())
                    {
                        p.Rabatt = row.Rabatt;
                    }
                    if (p != null && !row.IsEinkaufspreisNull())
                    {
                        p.EKP = row.Einkaufspreis;
                    }
                    if (p != null && !row.IsSteuerschlüsselnummerNull())
                    {
                        // Unlike cost centres, a failed tax key lookup is not caught, so it aborts
                        // the whole row.
                        p.Steuerschlüssel = new Steuerschlüssel(global::WindowsControlLibrary.Benutzerverwaltung.User.Current, SteuerschlüsselIDFinden(row.Steuerschlüsselnummer));
                    }
                    if (p != null && !row.IsKostenstellennummerNull())
                    {
                        // A cost centre that cannot be resolved is ignored, and the position is
                        // saved without one.
                        try
                        {
                            p.Kostenstelle = new Kostenstelle(global::WindowsControlLibrary.Benutzerverwaltung.User.Current, KostenstelleIDFinden(row.Kostenstellennummer));
                        }
                        catch (Exception) { /*bleibt leer*/ }
                    }
                    if (p != null && !row.IsKostenträgernummerNull())
                    {
                        try
                        {
                            // The cost unit is resolved through the same Kostenstelle type and
                            // KostenstelleIDFinden lookup. Failures are ignored in the same way.
                            p.Kostenträger = new Kostenstelle(global::WindowsControlLibrary.Benutzerverwaltung.User.Current, KostenstelleIDFinden(row.Kostenträgernummer));
                        }
                        catch (Exception) { /*bleibt leer*/ }
                    }
                    if (p != null && !row.IsSkontierbarNull())
                    {
                        p.Skontierbar = row.Skontierbar;
                    }
                    if (p != null && !row.IsEinkaufbedarfslisteNull())
                    {
                        p.Einkaufbedarfsliste = row.Einkaufbedarfsliste;
                    }
                    //Text Element
                    if (tp != null && !row.IsTextpositionstextNull())
                    {
                        // The text column is assigned as RTF content of the text position.
                        tp.Rtf = row.Textpositionstext;
                    }
                    //Artikel Element
                    if (p != null && !row.IsBestellnummerNull())
                    {
                        p.Bestellnummer = row.Bestellnummer;
                    }
                    if (p != null && !row.IsEinkaufsmengeNull())
                    {
                        p.MengeProPreis = row.Einkaufsmenge;
                    }
                    if (p != null && !row.IsFälligkeitsdatumNull() && p.FälligkeitsDatum != DateTime.MinValue)
                    {
                        p.FälligkeitsDatum = (ZephirDate)row.Fälligkeitsdatum;
                    }
                    if (p != null && !row.IsKurztextNull())
                    {
                        p.KurzText = row.Kurztext;
                    }
                    if (p != null && !row.IsLangtextNull())
                    {
                        p.LangText = row.Langtext;
                    }
                    if (p != null && !row.IsMaximale_MengeNull())
                    {
                        p.MaxMenge = row.Maximale_Menge;
                    }
                    if (p != null && !row.IsNotizenNull())
                    {
                        p.Notizen = row.Notizen;
                    }
                    if (p != null && !row.IsEinheitumrechungsfaktorNull())
                    {
                        p.EinheitUmrechnungsFaktor = row.Einheitumrechungsfaktor;
                    }

                    if (p != null && !row.IsProjektnummerNull())
                    {
                        p.Projekt = new Projekt(ProjektIDFinden(row.Projektnummer));
                    }
                    // The position is saved before its Lagerplanung is booked and before it is
                    // added to the document. The document itself is saved last.
                    if (p != null)
                    {
                        p.Save();
                        p.Lagerplanung_buchen(true);
                        beleg.Positionen.Add(p);
                    }
                    else if (tp != null)
                    {
                        tp.Save();
                        beleg.Positionen.Add(tp);
                    }

                    beleg.Save();
                }
                catch (Exception ex)
                {
                    // The nested try covers a failed log call on row.Belegnummer, for example when
                    // the Belegnummer column is null or the row was never assigned. It logs
                    // "Belegnummer nicht bekannt" instead.
                    try
                    {
                        Fehler.Hinzufügen(Sprachtools.Translate("Belegnummer: ") + row.Belegnummer + "|" + ex.Message);
                    }
                    catch (Exception)
                    {
                        Fehler.Hinzufügen(Sprachtools.Translate("Belegnummer nicht bekannt") + "|" + ex.Message);
                    }
                    User.Current.Datenbankverbindung.Rollback();
                }
                finally
                {
                    // LeaveEditmode runs only when the document was loaded, and it runs on success
                    // as well as on failure.
                    beleg?.LeaveEditmode();
                    WawiDS.Belegpositionen.Rows.RemoveAt(index);
                    index--;
                }
            }

            ZephirEvents.EndCacheEvents(null);
            nf?.CloseDialog(false);
            Fehler.DateiAbschließen();
            return "Belegposition.log";
        }

        /// <summary>
        /// For each row, both article numbers are resolved to variant ids through
        /// varianten.aartikelnummer. A folgeartikel row is then inserted that links them with a
        /// quantity and an insert mode. There is no transaction, and rows are not removed from the
        /// dataset. A user abort is checked before and after each row.
        /// </summary>
        public static String ImportFolgeartikel(WaWiDataSet WawiDS)
        {
            int anz = WawiDS.Folgeartikel.Rows.Count;

            Fehlerdatei Fehler = new Fehlerdatei("Folgeartikel.log");
            ZephirEvents.BeginCacheEvents();
            WindowsControlLibrary.SpecialControls.ProgressDialoge.TimeProgress progressDialog = new WindowsControlLibrary.SpecialControls.ProgressDialoge.TimeProgress(true, true,false);
            progressDialog.SetDescription(Sprachtools.Translate("Bitte warten..."));
            progressDialog.SetDetailDescription("");
            // The range equals the row count, which stays fixed because this method removes no
            // rows.
            progressDialog.SetRange(0, WawiDS.Folgeartikel.Rows.Count);
            progressDialog.TopMost = true;
            progressDialog.Text = Sprachtools.Translate("Import");
            progressDialog.Show();

            for (int index = 0; index < WawiDS.Folgeartikel.Rows.Count; index++)
            {
                // When an abort is requested, the dialog is closed, the abort is logged and the
                // loop ends before the current row is touched.
                if (progressDialog.IsAborting)
                {
                    progressDialog.Close();
                    Fehler.Hinzufügen(Sprachtools.Translate("Import durch Nutzer abgebrochen"));
                    break;
                }
                int varFa = 0;
                int varFaFa = 0;
                Decimal mg = Decimal.One;
                int eimode = 0;

                WaWiDataSet.FolgeartikelRow row = (WaWiDataSet.FolgeartikelRow)WawiDS.Folgeartikel.Rows[index];
                progressDialog.SetDetailDescription(Sprachtools.Translate("Folgeartikel erstellen: {0} von {1}", index+1, anz));
                // Failures of the progress increment are ignored so that they cannot stop the
                // import.
                try
                {
                    progressDialog.Increment(1);
                }
                catch { }
                // Logged row numbers are 1-based, so the first table row is reported as row 1.
                if (row.IsArtikelnummerNull() || row.IsFolgeartikelnummerNull())
                {
                    Fehler.Hinzufügen(Sprachtools.Translate("Zeile {0}: Keine Artikelnummer angegeben", index + 1));
                    continue;
                }
                // The first variant with this article number is used. An unknown number is logged
                // and the row is skipped.
                using (var dbReader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT variantenid FROM varianten WHERE aartikelnummer='" + DbTools.Escape(row.Artikelnummer) + "'"))
                {
                    if (dbReader.Read())
                    {
                        varFa = dbReader.GetInt32("variantenid");
                    }
                    else
                    {
                        Fehler.Hinzufügen(Sprachtools.Translate("Zeile {0}: Artikel {1} nicht gefunden", index + 1, row.Artikelnummer));
                        continue;
                    }
                }
                using (var dbReader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT variantenid FROM varianten WHERE aartikelnummer='" + DbTools.Escape(row.Folgeartikelnummer) + "'"))
                {
                    if (dbReader.Read())
                    {
                        varFaFa = dbReader.GetInt32("variantenid");
                    }
                    else
                    {
                        Fehler.Hinzufügen(Sprachtools.Translate("Zeile {0}: Artikel {1} nicht gefunden", index + 1, row.Folgeartikelnummer));
                        continue;
                    }
                }
                if (!row.IsMengeNull())
                {
                    // Without a quantity column the quantity stays 1.
                    mg = ParseAusText(row.Menge);
                    if (mg == Decimal.Zero) // Damit nicht schön aussehende aber inhaltslose Folge-Artikel entstehen
                    {
                        mg = Decimal.One;  // Könnte ein Fehler sein
                    }
                }
                // Only "1" and "2" are recognised. Any other value leaves the mode at 0, which is
                // written to evorschlagen.
                if (!row.IsEinfügemodusNull())
                {
                    if (row.Einfügemodus == "2")
                    {
                        eimode = 2;
                    }
                    else if (row.Einfügemodus == "1")
                    {
                        eimode = 1;
                    }
                }
                try
                {
                    // The quantity is formatted with the invariant culture, so a value of one and
                    // a half is written as "1.5" whatever the UI culture. The unit price is fixed
                    // at '0.0', etyp at 1, ewawibereich at 3, and the three flags at 0.
                    User.Current.Datenbankverbindung.nonquery("INSERT INTO " + "folgeartikel" + " (artikelid,folgeartikelid,fpmenge,fpeinzelpreis,etyp,evorschlagen,ewawibereich,bskontierbar,bmengefixiert,blistenpreis)" + " VALUES" + " (" + varFa + "," + varFaFa + ",'" + mg.ToString(CultureInfo.InvariantCulture) + "','0.0',1," + eimode + ",3,0,0,0)");
                }
                catch (Exception exp)
                {
                    // A failed insert is logged with its row number and the loop moves on to the
                    // next row.
                    Fehler.Hinzufügen(Sprachtools.Translate("Zeile ") + (index + 1) + exp.Message);
                    continue;
                }
                // Cancellation is also checked after a row has been handled, so the current row is
                // already inserted when the import stops.
                if (progressDialog.IsAborting)
                {
                    progressDialog.Close();
                    Fehler.Hinzufügen(Sprachtools.Translate("Import durch Nutzer abgebrochen"));
                    break;
                }
            }

            ZephirEvents.EndCacheEvents(null);
            // This Close also runs after an abort has already closed the dialog.
            progressDialog?.Close();
            Fehler.DateiAbschließen();
            return "Folgeartikel.log";
        }
    }
}
