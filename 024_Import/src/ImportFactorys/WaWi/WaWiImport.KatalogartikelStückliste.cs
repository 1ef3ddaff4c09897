/*
 * Imports the rows of the KatalogartikelStücklistenPositionen table into bills of materials,
 * handling each row in its own database transaction. For each row it picks the target Stückliste:
 * the one passed in, or one found or created from the row's list number. It then resolves the
 * supplier by company name, finds or creates the supplier catalog entry and adds the row's
 * quantity and prices to a position and to the list's totals. Rows are removed from the table as
 * they are handled. Failed rows are rolled back and written to StücklistenPos.log, and that file
 * name is returned.
 */
using Import.DataSetKlassen.WaWi;
using WaWi.Artikel.Lieferantenkatalog;
using DatabaseLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Benutzerverwaltung;
using FiBuModul.Base;
using WindowsControlLibrary.Globalization;
using WaWi.Stückliste;


namespace Import.ImportFactorys.WaWi
{
    public partial class WaWiImport
    {

        #region Katalogartikelstücklistenpositionen importieren

        public static string ImportKatalogartikelStücklistenPositionen(WaWiDataSet WawiDS, Stückliste Stüli)
        {
            // Collects one line per failed row; the file is closed further down, after the outer
            // finally, and only when no exception has left the loop.
            Fehlerdatei mDateiFehler = new Fehlerdatei("StücklistenPos.log");

            DateTime jetzt = DateTime.Now;
            // Counter appended to generated list numbers, so lists created within the same second
            // still get distinct numbers.
            int i = 1;
            int AnzahlImRahmen = WawiDS.KatalogartikelStücklistenPositionen.Rows.Count;
            int AnzahlImportiert = 0;
            // Paired with EndCacheEvents in the outer finally, so caching also ends when the
            // import throws.
            ZephirEvents.BeginCacheEvents();

            // Declared outside the try so the outer finally can close the dialog; it stays null if
            // the constructor throws.
            WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog3 progress = null;
            try
            {
            progress = new WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog3();
            progress.SetMaximum(AnzahlImRahmen);
            progress.Show();

            // Shared across rows: later rows keep adding to the list held here until a row names a
            // different list.
            Stückliste Stücklistenstamm = null;
            Dictionary<int, StücklistenPosition> Position;

            if (Stüli == null)
            {
                Position = new Dictionary<int, StücklistenPosition>();
            }
            else
            {
                // A given list starts from its stored positions, so imported rows add to them
                // instead of duplicating them.
                Position = PositionenLaden(Stüli);
            }

            // Caches catalog entries by ID across rows, so several rows for one article reuse one
            // Lieferantenkatalog instance.
            Dictionary<int, Lieferantenkatalog> Katalog = new Dictionary<int, Lieferantenkatalog>();
            // Count is re-read on every pass; each row is removed in the finally and x is
            // decremented, so the loop always handles row 0 and ends when the table is empty.
            for (int x = 0; x < WawiDS.KatalogartikelStücklistenPositionen.Rows.Count; x++)
            {
                WaWiDataSet.KatalogartikelStücklistenPositionenRow CurrentRow = (WaWiDataSet.KatalogartikelStücklistenPositionenRow)WawiDS.KatalogartikelStücklistenPositionen.Rows[x];
                // AnzahlImportiert is shown before it is incremented, so the first row reads "0
                // von N".
                progress.Text = Sprachtools.Translate("Katalogartikelstücklistenpositionen erstellen: {0} von {1}", AnzahlImportiert, AnzahlImRahmen);
                progress.Increment(1);
                progress.Select();
                progress.Refresh();
                AnzahlImportiert++;
                String q = "";
                try
                {
                    User.Current.Datenbankverbindung.BeginTransaction();

                    #region Stückliste erstellen

                    if (Stüli == null)
                    {
                        int StücklistenIDGefunden = 0;
                        // Rows without a list number stay in the current list and create a new one
                        // only when none exists yet.
                        if (!CurrentRow.IsStücklistennummerNull())
                        {
                            try
                            {
                                // Any lookup failure is swallowed and treated like "not found",
                                // which leads to a new list being created.
                                StücklistenIDGefunden = StücklistenIDFinden(CurrentRow.Stücklistennummer);
                            }
                            catch { }
                            // A new list with the row's number starts with an empty position
                            // dictionary.
                            if (StücklistenIDGefunden == 0)
                            {
                                Stücklistenstamm = new Stückliste(User.Current.Datenbankverbindung);
                                Stücklistenstamm.SL_LangtextID = 0;
                                Stücklistenstamm.SL_Nummer = CurrentRow.Stücklistennummer;
                                Stücklistenstamm.Save();
                                Position = new Dictionary<int, StücklistenPosition>();
                            }
                            else if (Stücklistenstamm == null || Stücklistenstamm.ID != StücklistenIDGefunden)
                            {
                                Stücklistenstamm = new Stückliste(User.Current.Datenbankverbindung, StücklistenIDGefunden);
                                Position = PositionenLaden(Stücklistenstamm);
                            }
                        }
                        else if (Stücklistenstamm == null)
                        {
                            Stücklistenstamm = new Stückliste(User.Current.Datenbankverbindung);
                            Stücklistenstamm.SL_LangtextID = 0;
                            // Example: the second generated list in a run is named "NEUE
                            // STÜCKLISTE " plus the start timestamp plus " 2".
                            Stücklistenstamm.SL_Nummer = "NEUE STÜCKLISTE " + jetzt.ToString() + " " + i++;
                            Stücklistenstamm.Save();
                            Position = new Dictionary<int, StücklistenPosition>();
                        }
                    }
                    else
                    {
                        Stücklistenstamm = Stüli;
                    }

                    #endregion

                    StücklistenPosition CurrentPosition = null;

                    #region Lieferanten-ID bestimmen

                    // These two checks guarantee that the Trim calls below never run on a null
                    // article number or company name.
                    if ((CurrentRow.IsHerstellerartikelnummerNull() || CurrentRow.Herstellerartikelnummer.Trim() == "") && (CurrentRow.IsKatalogbestellnummerNull() || CurrentRow.Katalogbestellnummer.Trim() == ""))

                        throw new ApplicationException(Sprachtools.Translate("Sie müssen eine Herstellerartikelnummer oder eine Katalogbestellnummer angeben."));

                    if ((CurrentRow.IsHerstellerNull() || CurrentRow.Hersteller.Trim() == "") && (CurrentRow.IsLieferantNull() || CurrentRow.Lieferant.Trim() == ""))

                        throw new ApplicationException(Sprachtools.Translate("Sie müssen einen Lieferanten oder Hersteller angeben."));

                    // The supplier name falls back to the manufacturer. A row with only Hersteller
                    // "X" therefore looks up supplier "X", with hst also "X".
                    string lief = (CurrentRow.IsLieferantNull() || CurrentRow.Lieferant.Trim() == "") ? CurrentRow.Hersteller.Trim() : CurrentRow.Lieferant.Trim();
                    string hst = CurrentRow.IsHerstellerNull() ? "" : CurrentRow.Hersteller.Trim();

                    int LieferantenID = 0;
                    LieferantenTyp ltyp = null;

                    q = "SELECT kundenID, eLieferantenTyp FROM kunden WHERE aFirm1 = '" + DbTools.EscapeFullText(lief) + "'";

                    using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(q))
                    {
                        while (r.Read())
                        {
                            // A company name must match exactly one kunden row; a second match or
                            // no match aborts the row.
                            if (LieferantenID != 0)
                                throw new ApplicationException(Sprachtools.Translate("Der Lieferant mit der Bezeichnung '{0}' existiert mehrfach.", lief));
                            LieferantenID = int.Parse(r["kundenID"].ToString());
                            ltyp = LieferantenTyp.GetByID(r.GetInt32("eLieferantenTyp"));
                        }
                        if (LieferantenID == 0)
                            throw new ApplicationException(Sprachtools.Translate("Der Lieferant mit der Bezeichnung '{0}' nicht gefunden.", lief));

                        // Lieferanteneintrag muss gegebenenfalls angepasst werden
                        if (ltyp == LieferantenTyp.Hersteller || ltyp == LieferantenTyp.Lieferant && hst == lief)
                            User.Current.Datenbankverbindung.nonquery("UPDATE kunden SET eLieferantenTyp = " + LieferantenTyp.Beides.ID.ToString() + " WHERE kundenID = " + LieferantenID.ToString());
                    }

                    #endregion

                    #region Eintrag im Lieferantenkatalog bestimmen

                    int LieferantenartikelID = 0;
                    String strBestellnummer = "";
                    String strHerstellernummer = "";
                    // Records which key the lookup used, so the duplicate error names the right
                    // number.
                    bool KatNrMode = false;
                    // Without a catalog order number, the lookup uses the manufacturer number, and
                    // a newly created entry gets "NEUER ARTIKEL: " plus that number as its order
                    // number.
                    if (CurrentRow.IsKatalogbestellnummerNull() || CurrentRow.Katalogbestellnummer.Trim() == "")
                    {
                        strHerstellernummer = CurrentRow.Herstellerartikelnummer.Trim();
                        q = "SELECT LieferantenArtikelstammID FROM lieferantenartikelstamm WHERE aHerstellernummer = '" + DbTools.EscapeFullText(strHerstellernummer) + "' AND LieferantID = " + LieferantenID.ToString();
                        strBestellnummer = "NEUER ARTIKEL: " + strHerstellernummer;
                        KatNrMode = false;
                    }
                    else
                    {
                        strBestellnummer = CurrentRow.Katalogbestellnummer.Trim();
                        q = "SELECT LieferantenArtikelstammID FROM lieferantenartikelstamm WHERE aBestellnummer = '" + DbTools.EscapeFullText(strBestellnummer) + "' AND LieferantID = " + LieferantenID.ToString();
                        KatNrMode = true;
                    }

                    using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(q))
                    {
                        while (r.Read())
                        {
                            // More than one catalog entry for the same number and supplier aborts
                            // the row.
                            if (LieferantenartikelID != 0)
                                if (KatNrMode)
                                    throw new ApplicationException(Sprachtools.Translate("Katalogartikel mit Bestellnr. '{0}' und Lieferant '{1}' existiert mehrfach.", new object[] { strBestellnummer, lief }));
                                else
                                    throw new ApplicationException(Sprachtools.Translate("Katalogartikel mit Hst.-Art.-Nr. '{0}' und Lieferant '{1}' existiert mehrfach.", new object[] { strHerstellernummer, lief }));
                            LieferantenartikelID = r.GetInt32("LieferantenArtikelstammID");
                        }
                    }

                    #endregion

                    Lieferantenkatalog LieferantenArtikel = null;
                    // No entry was found, so a new catalog entry is built from the row's data and
                    // saved.
                    if (LieferantenartikelID == 0)
                    {
                        #region Lieferantenartikelstamm bestimmen/erstellen
                        LieferantenArtikel = new Lieferantenkatalog();
                        LieferantenArtikel.LieferantenID = LieferantenID;
                        LieferantenArtikel.Herstellernummer = strHerstellernummer;
                        LieferantenArtikel.Hersteller = hst;
                        LieferantenArtikel.Bestellnummer = strBestellnummer;
                        if (!CurrentRow.IsLohnminutenNull())
                            LieferantenArtikel.Lohnminuten = CurrentRow.Lohnminuten;
                        if (!CurrentRow.IsBezeichnungNull())
                            LieferantenArtikel.Bezeichnung1 = CurrentRow.Bezeichnung;
                        if (!CurrentRow.IsBeschreibungNull())
                            LieferantenArtikel.Bezeichnung2 = CurrentRow.Beschreibung;

                        if (!CurrentRow.IsEinheitNull())
                            LieferantenArtikel.WaWiEinheit = new WaWiEinheit(CurrentRow.Einheit);

                        decimal Menge;
                        // A null or zero quantity counts as 1 for the unit price calculation,
                        // which also keeps the divisions below from dividing by zero.
                        if (!CurrentRow.IsMengeNull() && CurrentRow.Menge != 0)
                            Menge = CurrentRow.Menge;
                        else
                            Menge = 1;

                        // Example: Gesamtpreis 120 with Menge 4 gives EVP 30; with no
                        // Einkaufspreis given, the purchase price also becomes 30.
                        if (!CurrentRow.IsGesamtpreisNull() && CurrentRow.Gesamtpreis != 0)
                            LieferantenArtikel.EVP = CurrentRow.Gesamtpreis / Menge;
                        else if (!CurrentRow.IsEinzelpreisNull())
                            LieferantenArtikel.EVP = CurrentRow.Einzelpreis;

                        if (!CurrentRow.IsEinkaufspreisNull() && CurrentRow.Einkaufspreis != 0)
                            LieferantenArtikel.Einkaufspreis = CurrentRow.Einkaufspreis;
                        else if (!CurrentRow.IsGesamtpreisNull() && CurrentRow.Gesamtpreis != 0)
                            LieferantenArtikel.Einkaufspreis = CurrentRow.Gesamtpreis / Menge;
                        else
                            LieferantenArtikel.Einkaufspreis = LieferantenArtikel.EVP;

                        // When only a purchase price is known, e.g. Einkaufspreis 10 with no sales
                        // prices, EVP takes 10 as well.
                        if (LieferantenArtikel.EVP == 0 && LieferantenArtikel.Einkaufspreis != 0)
                            LieferantenArtikel.EVP = LieferantenArtikel.Einkaufspreis;

                        // Links the entry to a variant whose base article's default manufacturer
                        // name and variant manufacturer number match the row's untrimmed values.
                        // If several match, the first one read wins.
                        using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx("SELECT variantenID FROM varianten v JOIN basisartikel ba ON ba.BasisartikelID = v.BasisartikelID JOIN kunden l on l.KundenID = ba.DefaultHerstellerID WHERE l.aFirm1 = '" + DbTools.EscapeFullText(CurrentRow.IsHerstellerNull() ? "" : CurrentRow.Hersteller) + "' AND v.aHerstellernummer = '" + DbTools.EscapeFullText(CurrentRow.IsHerstellerartikelnummerNull() ? "" : CurrentRow.Herstellerartikelnummer) + "'"))
                        {
                            if (r.Read())
                                LieferantenArtikel.VariantenID = r.GetInt32("VariantenID");
                        }

                        LieferantenArtikel.Save();
                        LieferantenartikelID = LieferantenArtikel.ID;
                        // Only reached for entries just created in this run; existing IDs go
                        // through the else branch, which checks the cache before loading.
                        Katalog.Add(LieferantenartikelID, LieferantenArtikel);

                        #endregion
                    }
                    else
                    {
                        if (!Katalog.ContainsKey(LieferantenartikelID))
                        {
                            LieferantenArtikel = new Lieferantenkatalog(LieferantenartikelID);
                            Katalog.Add(LieferantenartikelID, LieferantenArtikel);
                        }
                        else
                            LieferantenArtikel = Katalog[LieferantenartikelID];
                    }
                    // Returns the position this row's quantity and prices are added to, based on
                    // the position dictionary and the catalog entry.
                    CurrentPosition = GetStücklistenPosition(CurrentRow, Stücklistenstamm, Position, LieferantenArtikel);

                    #region Stücklisteninfos updaten

                    decimal Anzahl;
                    // Unlike the price calculation above, a negative quantity also falls back to 1
                    // here.
                    if (!CurrentRow.IsMengeNull() && CurrentRow.Menge > 0)
                        Anzahl = CurrentRow.Menge;
                    else
                        Anzahl = 1;
                    // Converts the row's quantity into the base article's units. Example: catalog
                    // factor 1, MengeProPreis 10, base factor 1 turns a quantity of 2 into 20.
                    if (LieferantenArtikel.Artikel != null && LieferantenArtikel.Artikel.BasisArtikel.FaktorEkZuLagerZurAnzeige != 0)
                    {
                        //Bestellmengeperpreis
                        Anzahl *= (LieferantenArtikel.FaktorEkZuLagerZurBerechnung * LieferantenArtikel.MengeProPreis / LieferantenArtikel.Artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung);
                    }

                    /***********************************************************************************/
                    /*  VORSICHT: Wird eine Stückliste mit einem externen System synchronisiert, (z.B. */
                    /*  ASF) muss  das UpdateDatum der WaWi-Stückliste auch aktualisiert werden,       */
                    /*  ansonst wird das Löschen der Stüli beim Exportieren in das externen System     */
                    /*  nicht erkannt (wg. Änderung an Positionen).                                    */
                    /***********************************************************************************/
                    decimal Altpreis = CurrentPosition.Gesamtpreis;
                    // Quantities accumulate, so several rows for the same position add up instead
                    // of overwriting each other.
                    CurrentPosition.Menge += Anzahl;
                    CurrentPosition.Gesamtpreis = CurrentPosition.Einzelpreis * CurrentPosition.Menge;
                    // Rounds the position total to 6 decimal places before it changes the list
                    // totals.
                    CurrentPosition.Gesamtpreis = decimal.Round(CurrentPosition.Gesamtpreis, 6);
                    if (CurrentPosition.Einzelpreis == 0 && CurrentPosition.Gesamtpreis != 0 && CurrentPosition.Menge != 0)
                        CurrentPosition.Einzelpreis = CurrentPosition.Gesamtpreis / CurrentPosition.Menge;
                    // Only the change in the position total is added, so SL_Netto stays the sum of
                    // the position totals when a position is hit again.
                    Stücklistenstamm.SL_Netto += CurrentPosition.Gesamtpreis - Altpreis;
                    // Purchase price and labour minutes are per-unit values, so only the quantity
                    // added by this row is counted.
                    Stücklistenstamm.SL_EkPreis += CurrentPosition.EkPreis * Anzahl;
                    Stücklistenstamm.SL_LohnminutenSumme += CurrentPosition.EzLohnminuten * Anzahl;
                    // Converts minutes to hours before applying the rate. Example: 90 minutes at
                    // rate 40 gives 60.
                    Stücklistenstamm.SL_GsLohnkosten = Stücklistenstamm.SL_LohnminutenSumme / 60 * Stücklistenstamm.SL_Lohnkostensatz;

                    #endregion

                    // The list is saved inside edit mode, so its header totals are committed in
                    // the same transaction as the row's other writes.
                    Stücklistenstamm.QueryEditmode();
                    Stücklistenstamm.Save();
                    Stücklistenstamm.LeaveEditmode();

                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception exc)
                {
                    // Undoes all of this row's writes, including a list or catalog entry created
                    // for it, and the loop continues with the next row.
                    User.Current.Datenbankverbindung.Rollback();
                    try
                    {
                        // The record number and, when present, the manufacturer article number
                        // identify the failed row in the log.
                        string strFehler = Sprachtools.Translate("Datensatz: ") + AnzahlImportiert.ToString();
                        if (!CurrentRow.IsHerstellerartikelnummerNull() && CurrentRow.Herstellerartikelnummer.Trim() != "")
                            strFehler += ", Hst.-Art.-Nr.: " + CurrentRow.Herstellerartikelnummer;
                        mDateiFehler.Hinzufügen(strFehler + " |" + exc.Message);
                    }
                    catch (Exception)
                    {
                        // Fallback when building the detailed message itself throws, so the error
                        // is still logged.
                        mDateiFehler.Hinzufügen(Sprachtools.Translate("Stücklistennummer und Positionsnummer nicht bekannt") + "|" + exc.Message);
                    }
                }
                finally
                {
                    // Runs after both success and failure, so edit mode never stays open on the
                    // shared list for the next row.
                    if (Stücklistenstamm != null)
                        Stücklistenstamm.LeaveEditmode();

                    // The row is removed whether it was imported or failed, so afterwards the
                    // table holds no rows from this run.
                    WawiDS.KatalogartikelStücklistenPositionen.Rows.RemoveAt(x);
                    x--;
                }
            }

            }
            finally
            {
            // Closes the event caching opened before the loop, even when an exception leaves the
            // import.
            ZephirEvents.EndCacheEvents();

            if (progress != null)
                progress.CloseDialog(false);
            }

            // Finishes the error log; the caller gets its file name back instead of a count or a
            // status.
            mDateiFehler.DateiAbschließen();
            return "StücklistenPos.log";
        }

        #endregion
    }
}
