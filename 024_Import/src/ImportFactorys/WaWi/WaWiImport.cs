/*
 * Imports contact persons from a WaWi data set into the database and builds parts-list positions
 * from imported catalog rows. ImportAnsprechpartner walks the Ansprechpartner table one row at a
 * time, each row in its own transaction. For each row it finds the business partner and resolves
 * salutation, title, country, mobile prefix and language, inserting lookup rows that are missing.
 * Failed rows are logged to "Ansprechpartner.log", and that file name is returned. The ID helpers
 * throw when a number is not found, and GetStücklistenPosition caches the positions it builds by
 * catalog ID in a dictionary the caller supplies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Import.DataSetKlassen.WaWi;
using Stammdaten.Länder;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;
using WaWi.Stückliste;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace Import.ImportFactorys.WaWi
{
	using Ansprechpartner = global::WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner;
    public partial class WaWiImport
    {
        private static int ArtikelIDFinden(string ArtikelNummer)
        {
            return 0;
        }
        /// <summary>
        /// Reads BasisArtikelID from the varianten table for the given article number and parses
        /// the first value's string form; when no row matches it throws an ApplicationException
        /// with a translated message, so a caller that can live with a missing number has to catch
        /// it.
        /// </summary>
        private static int BasisartikelIDFinden(string ArtikelNummer)
        {
            IList Ergebnisliste = null;
            Ergebnisliste =
                User.Current.Datenbankverbindung.getSingleColumn_Raw(
                    "SELECT BasisArtikelID FROM varianten WHERE aArtikelNummer=" +
                    DbTools.ValueToDBValue(ArtikelNummer));

            // Only the first returned row counts, so if several variants share the number the
            // others are ignored.
            if (Ergebnisliste.Count > 0)
                return Int32.Parse(Ergebnisliste[0].ToString());

            throw new System.ApplicationException(
                Sprachtools.Translate("Die angegebene Artikelnummer konnte nicht gefunden werden"));
        }
        /// <summary>
        /// Works like BasisartikelIDFinden but against einkaufbeleg by BelegNummer: it returns the
        /// first BelegID or throws a translated ApplicationException when nothing matches.
        /// </summary>
        private static int BelegIDFinden(string BelegNummer)
        {
            IList Ergebnisliste = null;
            Ergebnisliste =
                User.Current.Datenbankverbindung.getSingleColumn_Raw(
                    "Select BelegID from einkaufbeleg where BelegNummer=" + DbTools.ValueToDBValue(BelegNummer));

            if (Ergebnisliste.Count > 0)
                return Int32.Parse(Ergebnisliste[0].ToString());

            throw new ApplicationException(
                Sprachtools.Translate("Die angegebene Belegnummer konnte nicht gefunden werden"));
        }

        /// <summary>
        /// Builds a parts-list position for one imported row. If the catalog entry has a linked
        /// Artikel, the values come from that article; otherwise they come from the catalog entry,
        /// with the imported row filling gaps or overriding. When Dict is not null, a position
        /// already built for the same catalog ID is returned as it is, and the new row's values are
        /// not applied to it.
        /// </summary>
        private static StücklistenPosition GetStücklistenPosition(WaWiDataSet.KatalogartikelStücklistenPositionenRow StückPosRow, Stückliste Stückliste, Dictionary<int, StücklistenPosition> Dict, Lieferantenkatalog Katalogartikel)
        {
            // A null Dict turns caching off, so every call then creates a new position.
            if(Dict != null) { 
                if (Dict.ContainsKey(Katalogartikel.ID))
                {
                    return Dict[Katalogartikel.ID];
                }
            }
            // The position is created against the given Stückliste, but this method never adds it
            // to the list; it only reads the existing entries to find the next free number.
            StücklistenPosition Stückpos = new StücklistenPosition(Stückliste);
            Stückpos.SetInitValues(false);
            // The highest existing position number is the base for the fallback numbering. For
            // example, existing positions 1, 3 and 7 give 8 when the row has no Positionsnummer.
            int HöchstePos = 0;
            foreach (StücklistenPosition Pos in Stückliste)
            {
                if (Pos.Position > HöchstePos) HöchstePos = Pos.Position;
            }

            // The quantity starts at zero whether the position is new or cached; no code here
            // raises it.
            Stückpos.Menge = 0;
            Stückpos.Position = (!StückPosRow.IsPositionsnummerNull()) ? StückPosRow.Positionsnummer : (++HöchstePos);

            Lieferantenkatalog r = Katalogartikel;
            Artikel Artikel = r.Artikel;
            // Without a linked article the position is typed as a catalog article, and ArtikelID
            // holds the catalog entry's own ID rather than an article ID.
            if (Artikel == null)
            {
                Stückpos.Art = PositionsTyp.Katalogartikel;
                Stückpos.ArtikelID = r.ID;
                Stückpos.WaWiEinheit = r.WaWiEinheit;
                Stückpos.Einzelpreis = r.Einkaufspreis;
                Stückpos.Artikelnummer = r.Bestellnummer;
                Stückpos.EkPreis = r.Einkaufspreis;
                Stückpos.MengeProPreis = r.MengeProPreis;
                Stückpos.SerialChargenType = 0;
                Stückpos.ZeichnungsNummer = "";
                Stückpos.ZeichnungsVersion = "";
                Stückpos.ZeichnungsDatum = null;

                // The catalog's Bezeichnung1 wins; the row's Bezeichnung is used only when that is
                // empty.
                if (r.Bezeichnung1 != "") Stückpos.Bezeichnung = r.Bezeichnung1;
                else if (!StückPosRow.IsBezeichnungNull())
                    Stückpos.Bezeichnung = StückPosRow.Bezeichnung;

                // A non-empty Bezeichnung2 is set first, but the row's Beschreibung, when present,
                // replaces it on the next line.
                if (r.Bezeichnung2 != "") Stückpos.Beschreibung = r.Bezeichnung2;
                if (!StückPosRow.IsBeschreibungNull()) Stückpos.Beschreibung = StückPosRow.Beschreibung;

                // Minutes from the row are taken only when the catalog entry has none (zero);
                // otherwise the catalog value stands.
                if (!StückPosRow.IsLohnminutenNull() && r.Lohnminuten == 0)
                    Stückpos.EzLohnminuten = StückPosRow.Lohnminuten;
                else
                    Stückpos.EzLohnminuten = r.Lohnminuten;


                // EkPreis is turned into a price per single unit. For example, Einkaufspreis 120,
                // factor 2 and MengeProPreis 10 give 120 / 2 / 10 = 6. A factor or MengeProPreis
                // of zero or less is skipped, which avoids dividing by zero.
                Stückpos.EkPreis = r.Einkaufspreis;
                if (r.FaktorEkZuLagerZurBerechnung > 0)
                {
                    Stückpos.EkPreis /= r.FaktorEkZuLagerZurBerechnung;
                }
                if (r.MengeProPreis > 0)
                {
                    Stückpos.EkPreis /= r.MengeProPreis;
                }
                // The row's purchase price is used only when the catalog price works out to zero.
                if (Stückpos.EkPreis == 0 && !StückPosRow.IsEinkaufspreisNull() && StückPosRow.Einkaufspreis != 0) Stückpos.EkPreis = StückPosRow.Einkaufspreis;

                // The row's Einzelpreis is preferred; otherwise a non-zero Gesamtpreis is spread
                // over the quantity. For example, Gesamtpreis 50 with Menge 4 gives 12.5, and a
                // missing or non-positive Menge counts as 1.
                if (!StückPosRow.IsEinzelpreisNull() && StückPosRow.Einzelpreis != 0) Stückpos.Einzelpreis = StückPosRow.Einzelpreis;
                else if (!StückPosRow.IsGesamtpreisNull() && StückPosRow.Gesamtpreis != 0)
                {
                    decimal Menge = (!StückPosRow.IsMengeNull() && StückPosRow.Menge > 0) ? StückPosRow.Menge : 1;
                    Stückpos.Einzelpreis = StückPosRow.Gesamtpreis / Menge;
                }
                if (!StückPosRow.IsEinzelpreisNull()) Stückpos.Einzelpreis = StückPosRow.Einzelpreis;
            }
            else
            {
                // With a linked article, the unit, price, drawing data and minutes come from the
                // article and its base article, and MengeProPreis is fixed at 1.
                Stückpos.Art = PositionsTyp.Artikel;
                Stückpos.ArtikelID = Artikel.ID;
                Stückpos.WaWiEinheit = Artikel.BasisArtikel.VkEinheit;
                // The selling price comes from the article's price list, indexed by the parts
                // list's price list ID.
                Stückpos.Einzelpreis = Artikel.PreisListe[Stückliste.SL_PreislisteID];
                Stückpos.Artikelnummer = Artikel.Artikelnummer;
                Stückpos.EkPreis = Artikel.EKP;
                Stückpos.MengeProPreis = 1;
                Stückpos.SerialChargenType = 0;
                Stückpos.ZeichnungsNummer = Artikel.BasisArtikel.Zeichnungsnummer;
                Stückpos.ZeichnungsVersion = Artikel.BasisArtikel.Version;
                Stückpos.ZeichnungsDatum = Artikel.BasisArtikel.VersionVon;

                // The same naming rule as the catalog branch applies: the article's Bezeichnung
                // first, then the row's Bezeichnung.
                if (Artikel.Bezeichnung != "") Stückpos.Bezeichnung = Artikel.Bezeichnung;
                else if (!StückPosRow.IsBezeichnungNull())
                    Stückpos.Bezeichnung = StückPosRow.Bezeichnung;

                if (Artikel.Beschreibung != "") Stückpos.Beschreibung = Artikel.Beschreibung;
                if (!StückPosRow.IsBeschreibungNull())
                    Stückpos.Beschreibung = StückPosRow.Beschreibung;

                // Row minutes are used only when the base article has zero minutes.
                if (!StückPosRow.IsLohnminutenNull() && Artikel.BasisArtikel.Lohnminuten == 0)
                    Stückpos.EzLohnminuten = StückPosRow.Lohnminuten;
                else
                    Stückpos.EzLohnminuten = Artikel.BasisArtikel.Lohnminuten;

                if (Stückpos.EkPreis == 0 && !StückPosRow.IsEinkaufspreisNull() && StückPosRow.Einkaufspreis != 0) Stückpos.EkPreis = StückPosRow.Einkaufspreis;
                // Prices from the row are considered only when the price list gave zero. The
                // else-if binds to the inner if, so the Gesamtpreis fallback also sits under this
                // zero check.
                if (Stückpos.Einzelpreis == 0)
                    if (!StückPosRow.IsEinzelpreisNull() && StückPosRow.Einzelpreis != 0) Stückpos.Einzelpreis = StückPosRow.Einzelpreis;
                    else if (!StückPosRow.IsGesamtpreisNull() && StückPosRow.Gesamtpreis != 0)
                    {
                        decimal Menge = (!StückPosRow.IsMengeNull() && StückPosRow.Menge > 0) ? StückPosRow.Menge : 1;
                        Stückpos.Einzelpreis = StückPosRow.Gesamtpreis / Menge;
                    }
            }

            // The remaining settings apply to both branches, so row values for rich text, unit and
            // discount override whatever each branch set.
            Stückpos.DSZ = 0;
            if (!StückPosRow.IsBeschreibung_2Null()) Stückpos.RichText = StückPosRow.Beschreibung_2;

            // When no selling price could be found, the position falls back to the per-unit
            // purchase price, so a priced item does not end up at zero.
            if (Stückpos.Einzelpreis == 0) Stückpos.Einzelpreis = Stückpos.EkPreis;

            // A unit given in the row replaces the unit taken from the catalog entry or article.
            if (!StückPosRow.IsEinheitNull()) Stückpos.WaWiEinheit = new WindowsControlLibrary.SpecialControls.Einheiten.WaWiEinheit(StückPosRow.Einheit);
            if (!StückPosRow.IsRabattNull()) Stückpos.Rabatt = StückPosRow.Rabatt;

            // A cost centre number that cannot be resolved is ignored, and KostenstelleID keeps
            // its initial value instead of stopping the import.
            try
            {
                if (!StückPosRow.IsKostenstellennummerNull()) Stückpos.KostenstelleID = KostenstelleIDFinden(StückPosRow.Kostenstellennummer);
            }
            catch (Exception) { }

            try
            {
                // Failures here are swallowed the same way, leaving KostentraegerID at its initial
                // value.
                if (!StückPosRow.IsKostenträgernummerNull()) Stückpos.KostentraegerID = KostenstelleIDFinden(StückPosRow.Kostenträgernummer);
            }
            catch (Exception) { }

            if (!StückPosRow.IsSteuerschlüssel_VerkaufNull()) Stückpos.StSchl_VK = StückPosRow.Steuerschlüssel_Verkauf;

            // The position is cached only after it is fully filled. The ContainsKey check at the
            // top means Add cannot hit a duplicate key for a dictionary used only by this method.
            Dict?.Add(Katalogartikel.ID, Stückpos);
            return Stückpos;
        }
        /// <summary>
        /// Shows a progress dialog while it imports each Ansprechpartner row. Per-row failures are
        /// written to the log file instead of being thrown, and the user can stop the import
        /// through the dialog. The method returns the log file name so the caller can open it.
        /// </summary>
        public static string ImportAnsprechpartner(WaWiDataSet WawiDS)
        {
            // The row count is read once for the progress range and the "x von y" text.
            int MaxElement = WawiDS.Ansprechpartner.Rows.Count;
            int Aktuell = 0;

            // These caches live for one import run and keep each partner and country to one loaded
            // object, even when many rows point to it.
            Dictionary<int, Geschäftspartner> GeschPartnerNrDict = new Dictionary<int, Geschäftspartner>();
            SortedList<int, Land> LandDict = new SortedList<int, Land>();
            // These lists stay null here and are passed as they are to LadeOderErstelleKategorie,
            // split by partner kind.
            IList MailingListeKatsLieferant = null;
            IList MailingListeKatsInteressent = null;
            IList MailingListeKatsKunde = null;

            // Every row error and a user abort are appended to this file, which is closed after
            // the loop.
            Fehlerdatei Datei = new Fehlerdatei("Ansprechpartner.log");

            // Event caching starts here and is ended by EndCacheEvents after the loop, so the two
            // calls must stay paired around the whole import.
            ZephirEvents.BeginCacheEvents();
            TimeProgress Progress = new TimeProgress(true, true, false);
            Progress.SetDescription(Sprachtools.Translate("Bitte warten..."));
            Progress.SetDetailDescription("");
            Progress.SetRange(0, MaxElement);
            Progress.TopMost = true;
            Progress.Text = Sprachtools.Translate("Import");
            Progress.Show();



            for (int i = 0; i < WawiDS.Ansprechpartner.Rows.Count; i++)
            {
                WaWiDataSet.AnsprechpartnerRow ZeileAP = (WaWiDataSet.AnsprechpartnerRow)WawiDS.Ansprechpartner.Rows[i];
                // The counter is shown before it is raised, so the first row reads "0 von N" and
                // the last reads "N-1 von N".
                Progress.SetDetailDescription(Sprachtools.Translate("Ansprechpartner erstellen: {0} von {1}", Aktuell, MaxElement));
                try
                {
                    // A failure to advance the progress bar is swallowed so that it cannot stop
                    // the import.
                    Progress.Increment(1);
                }
                catch { }
                Aktuell++;
                Geschäftspartner GP = null;
                try
                {
                    // Each row gets its own transaction. A failure rolls back only that row's
                    // inserts and updates, and earlier rows stay committed.
                    User.Current.Datenbankverbindung.BeginTransaction();

                    // The first lookup uses the partner number. Rows in kunden with Nummer of 2 or
                    // less are excluded from both lookups.
                    if (!ZeileAP.IsGeschäftspartnernummerNull()) //Suche über Geschäftspartnernummer
                    {
                        int Nummer = ZeileAP.Geschäftspartnernummer;
                        string SQL = "SELECT KundenID FROM kunden WHERE Nummer > 2 AND Nummer=" + Nummer.ToString();
                        using (IDataReader Reader = User.Current.Datenbankverbindung.getResultReader(SQL))
                        {
                            if (Reader != null && Reader.Read())
                            {
                                // Only the first matching KundenID is used, and a cached partner
                                // object is reused so that changes made to it carry across rows.
                                if (GeschPartnerNrDict.ContainsKey(Reader.GetInt32(0)))
                                {
                                    GP = GeschPartnerNrDict[Reader.GetInt32(0)];
                                }
                                else
                                {
                                    GP = Geschäftspartner.CreateGeschäftspartner(Reader.GetInt32(0));
                                    GeschPartnerNrDict.Add(Reader.GetInt32(0), GP);
                                }
                            }
                        }
                    }
                    // The fallback lookup by company name runs only when the number gave no
                    // partner and Firma_1 is not empty.
                    if (GP == null && !ZeileAP.IsFirma_1Null() && ZeileAP.Firma_1 != "") //Suche über FA-Firma-Name
                    {
                        string SQL = "SELECT KundenID FROM kunden WHERE Nummer > 2 AND aFirm1='" + DbTools.EscapeFullText(ZeileAP.Firma_1) + "'";
                        // When Firma_2 is present it narrows the match, and both names must then
                        // be equal to the stored values.
                        if (!ZeileAP.IsFirma_2Null() && ZeileAP.Firma_2 != "") SQL += " AND aFirm2='" + DbTools.EscapeFullText(ZeileAP.Firma_2) + "'";
                        using (IDataReader Reader = User.Current.Datenbankverbindung.getResultReader(SQL))
                        {
                            if (Reader != null && Reader.Read())
                            {
                                if (GeschPartnerNrDict.ContainsKey(Reader.GetInt32(0)))
                                {
                                    GP = GeschPartnerNrDict[Reader.GetInt32(0)];
                                }
                                else
                                {
                                    GP = Geschäftspartner.CreateGeschäftspartner(Reader.GetInt32(0));
                                    GeschPartnerNrDict.Add(Reader.GetInt32(0), GP);
                                }
                            }
                        }
                    }
                    // A row without a partner is thrown into the catch below, which logs the
                    // contact's first and last name and rolls back.
                    if (GP == null)
                    {
                        throw new ApplicationException(Sprachtools.Translate("Geschäftspartner nicht gefunden, AP: {0} {1}", ZeileAP.IsVornameNull() ? "" : ZeileAP.Vorname, ZeileAP.IsNachnameNull() ? "" : ZeileAP.Nachname));
                    }

                    // AnredeID and TitelID stay 0 when the row has no value.
                    int AnredeID = 0;
                    if (!ZeileAP.IsAnredeNull())
                    {
                        // The short forms "Ms", "Mrs" and "Mr" are matched after escaping and
                        // turned into the dotted forms before the lookup, so "Mr" finds or creates
                        // "Mr.".
                        string Anrede = DbTools.EscapeFullText(ZeileAP.Anrede);
                        if (Anrede == "Ms") Anrede = "Ms.";
                        if (Anrede == "Mrs") Anrede = "Mrs.";
                        if (Anrede == "Mr") Anrede = "Mr.";
                        string Sql = "SELECT AnredeID FROM Anrede WHERE aAnrede='" + Anrede + "'";

                        using (IDataReader Reader = User.Current.Datenbankverbindung.getResultReader(Sql))
                        {
                            if (Reader != null && Reader.Read())
                                AnredeID = Reader.GetInt32(0);
                            else
                            {
                                // A missing salutation is inserted with the highest existing ID
                                // plus one, inside the row's transaction. The title, mobile prefix
                                // and language lookups below follow the same pattern.
                                using (IDataReader Reader2 = User.Current.Datenbankverbindung.getResultReader("SELECT MAX(AnredeID) FROM anrede"))
                                {
                                    if (Reader2 != null && Reader2.Read())
                                    {
                                        int NeueAnredeID = Reader2.GetInt32(0) + 1;
                                        User.Current.Datenbankverbindung.nonquery("INSERT INTO anrede (AnredeID,aAnrede) VALUES (" + NeueAnredeID.ToString() + ", '" + Anrede + "')");
                                        AnredeID = NeueAnredeID;
                                    }
                                }
                            }
                        }
                    }

                    // Titles are compared in upper case, so "dr." matches a stored "Dr."; a new
                    // title is stored with its original casing.
                    int TitelID = 0;
                    if (!ZeileAP.IsTitelNull())
                    {
                        string Sql = "SELECT TitelID FROM titel WHERE UPPER(aTitel)='" + DbTools.EscapeFullText(ZeileAP.Titel).ToUpper() + "'";

                        using (IDataReader Reader = User.Current.Datenbankverbindung.getResultReader(Sql))
                        {
                            if (Reader != null && Reader.Read())
                                TitelID = Reader.GetInt32(0);
                            else
                            {
                                using (IDataReader Reader2 = User.Current.Datenbankverbindung.getResultReader("SELECT MAX(TitelID) FROM titel"))
                                {
                                    if (Reader2 != null && Reader2.Read())
                                    {
                                        int NeueTitelID = Reader2.GetInt32(0) + 1;
                                        User.Current.Datenbankverbindung.nonquery("INSERT INTO titel (TitelID,aTitel) VALUES (" + NeueTitelID.ToString() + ", '" + DbTools.EscapeFullText(ZeileAP.Titel) + "')");
                                        TitelID = NeueTitelID;
                                    }
                                }
                            }
                        }
                    }

                    //Suchen des Ansprechpartners
                    Ansprechpartner AP = null;

                    // An existing contact is searched for only when a last name is present, and
                    // the search includes partner, salutation and title. Otherwise a new contact
                    // is created under the partner.
                    if (!ZeileAP.IsNachnameNull()) AP = Ansprechpartner.Finde(ZeileAP.IsVornameNull() ? "" : ZeileAP.Vorname, ZeileAP.Nachname, GP, AnredeID, TitelID);
                    if (AP == null)
                    {
                        AP = new Ansprechpartner(GP);
                        AP.Vorname = ZeileAP.IsVornameNull() ? "" : ZeileAP.Vorname;
                        AP.Nachname = ZeileAP.IsNachnameNull() ? "" : ZeileAP.Nachname;
                        AP.AnredeID = AnredeID;
                        AP.TitelID = TitelID;
                    }

                    // Address fields are set only for values present in the row, so an existing
                    // contact keeps any values the row leaves empty.
                    if (!ZeileAP.IsStraßeNull())
                        AP.Anschrift.Straße = ZeileAP.Straße;

                    if (!ZeileAP.IsPostleitzahlNull())
                        AP.Anschrift.Plz = ZeileAP.Postleitzahl;

                    if (!ZeileAP.IsOrtNull())
                        AP.Anschrift.Ort = ZeileAP.Ort;

                    if (!ZeileAP.IsBundeslandNull())
                        AP.Anschrift.Bundesland = ZeileAP.Bundesland;

                    if (!ZeileAP.IsLandNull())
                    {
                        AP.Anschrift.Landname = ZeileAP.Land;
                        // The country text may match the country name in any of four name columns
                        // or the short code in akrzzeichen; only the first hit is used.
                        string Befehl = "SELECT LandID FROM land WHERE alandname='" + DbTools.Escape(ZeileAP.Land) + "' OR aLandnameENG='" + DbTools.Escape(ZeileAP.Land) + "' OR aLandnameSPA='" + DbTools.Escape(ZeileAP.Land) + "' OR aLandnameFRE='" + DbTools.Escape(ZeileAP.Land) + "' OR akrzzeichen='" + DbTools.Escape(ZeileAP.Land) + "'";

                        using (IDataReader Reader = User.Current.Datenbankverbindung.getResultReader(Befehl))
                        if (Reader != null && Reader.Read())
                        {
                            // A recognised country replaces the raw text with the stored country
                            // name and saves the address at once. An unrecognised country keeps
                            // the raw text from the row.
                            Land Land;
                            if (LandDict.ContainsKey(Reader.GetInt32(0)))
                            {
                                Land = LandDict[Reader.GetInt32(0)];
                            }
                            else
                            {
                                Land = new Land(Reader.GetInt32(0));
                                LandDict.Add(Reader.GetInt32(0), Land);
                            }
                            AP.Anschrift.Landname = Land.Ländername;
                            AP.Anschrift.Save();
                        }
                    }

                    // For a contact found by Finde, names from the row are written again; for a
                    // new contact this repeats the values set above.
                    if (!ZeileAP.IsNachnameNull())
                        AP.Nachname = ZeileAP.Nachname;

                    if (!ZeileAP.IsVornameNull())
                        AP.Vorname = ZeileAP.Vorname;

                    if (!ZeileAP.IsTelefonvorwahlNull())
                        AP.Vorw = ZeileAP.Telefonvorwahl;

                    if (!ZeileAP.IsTelefonNull())
                        AP.Telefon = ZeileAP.Telefon;

                    // The mobile prefix is registered in the handy table if it is not there yet,
                    // and the contact is given the prefix text either way.
                    if (!ZeileAP.IsMobilvorwahlNull())
                    {
                        string Command = "SELECT handyid FROM handy WHERE avorwahl='" + DbTools.EscapeFullText(ZeileAP.Mobilvorwahl) + "'";
                        bool? Gefunden;
                        using (IDataReader Reader = User.Current.Datenbankverbindung.getResultReader(Command))
                            Gefunden = Reader?.Read();
                        // Gefunden is null when no reader came back, so a prefix is inserted only
                        // when a query ran and found nothing.
                        if (Gefunden == false)
                        {
                            using (IDataReader Reader2 = User.Current.Datenbankverbindung.getResultReader("SELECT MAX(handyid) FROM handy"))
                            {
                                if (Reader2 != null && Reader2.Read())
                                {
                                    int NeueHandyid = Reader2.GetInt32(0) + 1;
                                    User.Current.Datenbankverbindung.nonquery("INSERT INTO handy (handyid,avorwahl) VALUES (" + NeueHandyid.ToString() + ", '" + DbTools.EscapeFullText(ZeileAP.Mobilvorwahl) + "')");
                                }
                            }
                        }
                        AP.HandyVorw = ZeileAP.Mobilvorwahl;
                    }

                    if (!ZeileAP.IsMobilNull())
                        AP.Handy = ZeileAP.Mobil;

                    if (!ZeileAP.IsFaxNull())
                        AP.Fax = ZeileAP.Fax;

                    if (!ZeileAP.IsFirma_1Null())
                        AP.FirmBez1 = ZeileAP.Firma_1;

                    if (!ZeileAP.IsFirma_2Null())
                        AP.FirmBez2 = ZeileAP.Firma_2;

                    if (!ZeileAP.IsFirma_3Null())
                        AP.FirmBez3 = ZeileAP.Firma_3;

                    if (!ZeileAP.Is_E_MailNull())
                        AP.EMail = ZeileAP._E_Mail;

                    if (!ZeileAP.IsFunktionNull())
                        AP.Funktion = ZeileAP.Funktion;

                    if (!ZeileAP.IsNotizenNull())
                        AP.Notizen = ZeileAP.Notizen;

                    // Only the value "1" marks the contact for the mailing list. The category type
                    // follows the partner: an Interessent customer, another customer, or any other
                    // type, which is treated as a supplier.
                    if (!ZeileAP.Is_Mailing_ListeNull() && ZeileAP._Mailing_Liste == "1")
                    {
                        if (GP.Typ == FiBuModul.Base.GeschäftspartnerTyp.Kunde && GP.Status == FiBuModul.Base.GeschäftspartnerStatus.Interessent)//Kunde ist Interessent
                        {
                            AP.KategorienListe.Add(LadeOderErstelleKategorie(MailingListeKatsInteressent, Sprachtools.Translate("Mailingliste"), KategorienTyp.InteressentenKategorien), Sprachtools.Translate("Mailingliste"));
                        }
                        else if (GP.Typ == FiBuModul.Base.GeschäftspartnerTyp.Kunde)//Kunde
                        {
                            AP.KategorienListe.Add(LadeOderErstelleKategorie(MailingListeKatsKunde, Sprachtools.Translate("Mailingliste"), KategorienTyp.KundenKategorien), Sprachtools.Translate("Mailingliste"));
                        }
                        else//Lieferant
                        {
                            AP.KategorienListe.Add(LadeOderErstelleKategorie(MailingListeKatsLieferant, Sprachtools.Translate("Mailingliste"), KategorienTyp.LieferantenKategorien), Sprachtools.Translate("Mailingliste"));
                        }
                    }

                    // The language is matched case-insensitively and inserted with the highest ID
                    // plus one when missing; either way SprachID is set from it.
                    if (!ZeileAP.IsSpracheNull())
                    {
                        string Sql = "SELECT glSprachID FROM Sprache WHERE UPPER(aSprache)='" + DbTools.EscapeFullText(ZeileAP.Sprache).ToUpper() + "'";

                        using (IDataReader Reader = User.Current.Datenbankverbindung.getResultReader(Sql))
                        if (Reader != null && Reader.Read())
                            AP.SprachID = Reader.GetInt32(0);
                        else
                        {

                            using (IDataReader Reader2 = User.Current.Datenbankverbindung.getResultReader("SELECT MAX(glSprachID) FROM sprache"))
                            {
                                if (Reader2 != null && Reader2.Read())
                                {
                                    int NeueSprachID = Reader2.GetInt32(0) + 1;
                                    User.Current.Datenbankverbindung.nonquery("INSERT INTO sprache (glSprachID,aSprache) VALUES (" + NeueSprachID.ToString() + ", '" + DbTools.EscapeFullText(ZeileAP.Sprache) + "')");
                                    AP.SprachID = NeueSprachID;
                                }
                            }
                        }
                    }

                    // Immer Deutsch setzen:
                    AP.SprachID = 17;

                    // Errors in this block, such as a failed notes update or a parse, are
                    // swallowed, so the contact is still saved.
                    try
                    {
                        // Any LandID other than 0, 38, 37, 39 and 4 changes the fixed SprachID to
                        // 20.
                        if (AP.Anschrift.LandID != 0 && AP.Anschrift.LandID != 38
                            && AP.Anschrift.LandID != 37 && AP.Anschrift.LandID != 39
                            && AP.Anschrift.LandID != 4)
                            AP.SprachID = 20;

                        // The marker "Ansprechpartner-ID: " is 20 characters long, which is why
                        // the digit scan starts at id + 20.
                        int id = GP.Notizen.IndexOf("Ansprechpartner-ID: ");

                        if (id >= 0 && !ZeileAP.IsAnsprechpartner_IDNull())
                        {
                            string APIDStr = "0";
                            // Digits after the marker are gathered behind a leading "0", so no
                            // digits parse as 0. For example, Notizen "x Ansprechpartner-ID: 42 y"
                            // yields "042", which parses to 42.
                            for (int i2 = 20 + id; i2 < GP.Notizen.Length; i2++)
                            {
                                if (GP.Notizen[i2] > '9' || GP.Notizen[i2] < '0') break;
                                APIDStr += GP.Notizen[i2].ToString();
                            }

                            // When the row's ID matches the ID in the notes, the contact is
                            // switched on for every document type, and the marker and all text
                            // after it are cut from the partner's notes in the kunden table.
                            if (ZeileAP.Ansprechpartner_ID == Int32.Parse(APIDStr))
                            {
                                AP.Auftrag = true;
                                AP.Angebot = true;
                                AP.Rechnung = true;
                                AP.Rueckgabe = true;
                                AP.Lieferschein = true;
                                AP.Gutschrift = true;
                                AP.Beistellung = true;
                                AP.VersandInfo = true;
                                AP.Mahnung = true;
                                AP.Post = true;

                                User.Current.Datenbankverbindung.nonquery("UPDATE kunden SET aNotizen='" + DbTools.Escape(GP.Notizen.Substring(0, id)) + "' WHERE KundenID=" + GP.ID.ToString());
                            }
                        }
                    }
                    catch { }

                    // The contact is saved and the transaction committed only after every field is
                    // set, so a failure before this point leaves no partial contact behind.
                    AP.Save();
                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception ex)
                {
                    // The error goes to the log and the row is rolled back. The loop moves to the
                    // next row unless the user is aborting, in which case it falls through to the
                    // abort check below.
                    Datei.Hinzufügen(Sprachtools.Translate("Ansprechpartner Fehler: ") + ex.Message);
                    User.Current.Datenbankverbindung.Rollback();
                    if (!Progress.IsAborting)
                        continue;
                }
                
                // The abort check runs after each row, whether it succeeded or failed, and it logs
                // the abort before leaving the loop.
                if (Progress.IsAborting)
                {
                    Progress.Close();
                    Datei.Hinzufügen(Sprachtools.Translate("Import durch Nutzer abgebrochen"));
                    break;
                }
            }
            
            // The dialog is closed again here on every path, including after an abort.
            Progress?.Close();
            ZephirEvents.EndCacheEvents(null);
            
            // The log is finished before its name is returned, so the caller gets a complete file.
            Datei.DateiAbschließen();

            return "Ansprechpartner.log";
        }
    }
}
