/*
 * Imports supplier rows and customer-article rows from a WaWiDataSet into the tenant database,
 * committing each row in its own transaction and writing failures to a log file whose name is
 * returned. Both import methods run between ZephirEvents.BeginCacheEvents and EndCacheEvents, show
 * a progress dialog, and remove each handled row from its dataset table in a finally block,
 * decrementing the loop index so the next row moves into the same position. A failed row is rolled
 * back and logged, and the loop moves on to the next row. The supplier import checks the number,
 * builds the address, and resolves the Betreuer, price list, payment terms, bank account, cost
 * centre and contact person before saving the supplier without history.
 */
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.Zahlungsbedingungen;
using Import.DataSetKlassen.WaWi;
using Logistik.Lieferbedingungen;
using System;
using System.Collections.Generic;
using System.Data;
using WaWi.Artikel.Kundenkatalog;
using WaWi.DatensatzKopieren;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;
using WindowsControlLibrary.BankenControls;
using WindowsControlLibrary.BankenControls.KontenControls;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WährungsModul;

// Class: WaWiImport  WaWi_WaWiImport
// Funktion: Import eines DataSets in die Mandantendatenbank
// Beschreibung: Der Import wird direkt in die Mandantendatenbank geschrieben und auch sofort committed
// Rückgabewert: Pfad und Name der aufgrund von Fehlern im Import erstellten Importfehler-Datei

namespace Import.ImportFactorys.WaWi
{
	using Ansprechpartner = global::WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner;
    public partial class WaWiImport
    {
        /// <summary>
        /// Importiert Lieferanten in die Datenbank
        /// </summary>
        /// <param name="WawiDS"></param>
        /// <returns>Fehlerdatei</returns>
        public static string ImportLieferanten(WaWiDataSet WawiDS)
        {
            // i2 holds the row count taken before any rows are removed, and i1 counts handled
            // rows, so the progress text can show a fixed total while the table shrinks.
            int i2 = WawiDS.Lieferanten.Rows.Count, i1 = 0;
            // Every error message for this run goes into this log, which is only finished by
            // DateiAbschließen after the loop; the method returns the same file name as its
            // result.
            Fehlerdatei Fehlerdateien = new Fehlerdatei("Lieferanten.log");

            //****Variable zum zwischenspeichern von Ländern
            SortedList<int, global::Stammdaten.Länder.Land> LandSortedList = new SortedList<int, global::Stammdaten.Länder.Land>();

            // Events zwischenspeichern
            ZephirEvents.BeginCacheEvents();

            // ******************
            // *Progressbar laden*
            // ******************
            TimeProgress Tro;
            // The progress range is set to the starting row count, and each loop pass increments
            // it by one.
            Tro = new TimeProgress(true, true, false);
            Tro.SetDescription(Sprachtools.Translate("Bitte warten..."));
            Tro.SetDetailDescription("");
            Tro.SetRange(0, WawiDS.Lieferanten.Rows.Count);
            Tro.TopMost = true;
            Tro.Text = Sprachtools.Translate("Import");
            Tro.Show();
            // *****************

            for (var i = 0; i < WawiDS.Lieferanten.Rows.Count; i++)
            {
                // i1 is increased only after this text is set, so with 5 rows the first pass shows
                // "0 von 5" and the last shows "4 von 5".
                Tro.SetDetailDescription(Sprachtools.Translate("Lieferanten erstellen: {0} von {1}", i1, i2));
                try
                {
                    // Any exception from updating the progress bar is swallowed, so a display
                    // problem cannot stop the import.
                    Tro.Increment(1);
                }
                catch
                {
                }

                i1 += 1;

                // Because the finally block removes the handled row and decrements i, this read
                // always gets the first row still left in the table.
                WaWiDataSet.LieferantenRow row = (WaWiDataSet.LieferantenRow)WawiDS.Lieferanten.Rows[i];
                // li is declared outside the try so that the finally block can take it out of edit
                // mode, whether the row succeeded or failed.
                Lieferant li = null;

                WindowsControlLibrary.AnschriftControls.Anschrift Anschrift = null;

                try
                {
                    // Transaktion starten
                    User.Current.Datenbankverbindung.BeginTransaction();

                    // A fresh supplier object is created for each row with history disabled and
                    // put into edit mode; LeaveEditmode in the finally block ends that mode.
                    li = new Lieferant();
                    li.History.Enabled = false;
                    li.QueryEditmode();

                    // Import LNr
                    int lNr = row.Nummer;

                    //Nummernbereichsprüfung
                    var Par = FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().Kontonummern;
                    // Both bounds are inclusive: with MinLiNr 70000 and MaxLiNr 79999, 70000 and
                    // 79999 pass, but 69999 throws the out-of-range exception below.
                    if (lNr <= Par.MaxLiNr && lNr >= Par.MinLiNr)
                    {
                        li.Nummer = lNr;

                        // Looks in the kunden table for another record with the same number,
                        // excluding this object's own ID; a null reader counts as no match, so the
                        // row goes on.
                        if (User.Current.Datenbankverbindung.getResultReader(string.Format("SELECT kundenid FROM kunden WHERE nummer={0} AND NOT KundenID={1}", lNr, li.ID), null)?.Read() ?? false)
                        {
                            // The exception goes to the catch block, which logs the number, rolls
                            // back the row's transaction and moves on to the next row.
                            throw new ApplicationException(Sprachtools.Translate("Lieferantennummer {0} bereits vergeben.", lNr));
                        }
                    }
                    else
                    {
                        // An out-of-range number aborts only this row, in the same way as a
                        // duplicate number.
                        throw new ApplicationException(Sprachtools.Translate("Lieferantennummer {0} außerhalb des gültigen Bereichs.", row.Nummer));
                    }

                    // Matchcode
                    if (row.IsMatchcodeNull() == false)
                        li.MatchCode = row.Matchcode;

                    // Firmenbezeichnung1
                    li.FirmBez1 = row.Firma_1;

                    // Firmenbezeichnung2
                    if (row.IsFirma_2Null() == false)
                        li.FirmBez2 = row.Firma_2;

                    // Zahlungsart
                    if (!row.IsZahlungsartNull())
                    {
                        // A Zahlungsart that cannot be converted, or that is negative, only adds a
                        // log entry. The supplier is still imported, keeping whatever payment type
                        // the new object already had.
                        try
                        {
                            int CountedZA = Convert.ToInt32(row.Zahlungsart);
                            if (CountedZA >= 0)
                            {
                                li.ZahlungsArt = ZahlungsArt.GetByID(CountedZA);
                            }
                            else
                            {
                                Fehlerdateien.Hinzufügen(Sprachtools.Translate("Fehlerhafte Angabe: die Zahlungsart wurde nicht gefunden."));
                            }
                        }
                        catch
                        {
                            Fehlerdateien.Hinzufügen(Sprachtools.Translate("Fehlerhafte Angabe: die Zahlungsart wurde nicht gefunden."));
                        }
                    }
                    else
                    {
                        // A missing Zahlungsart is set explicitly to ZahlungsArt.Kein instead of
                        // keeping the object's default.
                        li.ZahlungsArt = ZahlungsArt.Kein;
                    }

                    // Anschrift initialisieren
                    Anschrift = new WindowsControlLibrary.AnschriftControls.Anschrift(User.Current);

                    // Bundesland
                    if (row.IsBundeslandNull() == false)
                        Anschrift.Bundesland = row.Bundesland;

                    // Land
                    if (row.IsLandNull() == false && string.IsNullOrEmpty(row.Land) == false)
                    {
                        // The raw country text is stored first. It is kept when the lookup below
                        // finds nothing, and replaced by the stored country name when a match is
                        // found.
                        Anschrift.Landname = row.Land;

                        // The input is compared with the German, English, Spanish and French names
                        // and with the country code, so "Deutschland", "Germany" or a matching
                        // code all resolve to the same landid; each use is escaped with
                        // DbTools.Escape.
                        string sql = "SELECT landid FROM land WHERE alandname='" + DbTools.Escape(row.Land) + "' OR aLandnameENG='" + DbTools.Escape(row.Land) + "' OR aLandnameSPA='" + DbTools.Escape(row.Land) + "' OR aLandnameFRE='" + DbTools.Escape(row.Land) + "' OR akrzzeichen='" + DbTools.Escape(row.Land) + "'";
                        IDataReader reader = User.Current.Datenbankverbindung.getResultReader(sql, null);
                        if (reader != null && reader.Read())
                        {
                            global::Stammdaten.Länder.Land collaborator;
                            // Only the first row of the reader is used. Its landid serves as the
                            // cache key, so a country found again reuses the Land object created
                            // earlier.
                            if (LandSortedList.ContainsKey(reader.GetInt32(0)))
                            {
                                collaborator = LandSortedList[reader.GetInt32(0)];
                            }
                            else
                            {
                                collaborator = new global::Stammdaten.Länder.Land(reader.GetInt32(0));
                                LandSortedList.Add(reader.GetInt32(0), collaborator);
                            }

                            Anschrift.Landname = collaborator.Ländername;
                        }
                    }

                    // Ort
                    if (row.IsOrtNull() == false)
                        Anschrift.Ort = row.Ort;

                    // Postleitzahl
                    if (row.IsPostleitzahlNull() == false)
                        Anschrift.Plz = row.Postleitzahl;

                    // Postfach
                    if (row.IsPostfachNull() == false)
                        Anschrift.Postfach = row.Postfach;

                    // Straße
                    if (row.IsStraßeNull() == false)
                        Anschrift.Straße = row.Straße;

                    // Anschrift speichern
                    try
                    {
                        // A failed address save is logged with the supplier number but does not
                        // abort the row; the country name is then cleared before the address is
                        // copied into the supplier.
                        Anschrift.Save();
                    }
                    catch (Exception ex)
                    {
                        Fehlerdateien.Hinzufügen(Sprachtools.Translate("Lieferantennummer: {0}|{1} Adresse nicht gespeichert.", row.Nummer.ToString(), ex.Message));
                        Anschrift.Landname = "";
                    }

                    // The Betreuer is looked up step by step: by Personalnummer (only values above
                    // 1), then by first and last name, then by full name. If all of these fail,
                    // new personnel are created; each later step runs only while BetreuerID is
                    // still 0.
                    if (row.IsBetreuer_PersonalnummerNull() == false && row.Betreuer_Personalnummer > 1)
                    {
                        string lol = "SELECT PersID FROM personal WHERE Nummer=" + row.Betreuer_Personalnummer;
                        IDataReader r = User.Current.Datenbankverbindung.getResultReader(lol, null);
                        if (r != null && r.Read())
                        {
                            li.BetreuerID = r.GetInt32(0);
                        }
                    }

                    // Both name columns must be non-null, but only one needs text. The search
                    // string is vorname + " " + nachname, so a first name of "A" and an empty last
                    // name is searched as "A ".
                    if (li.BetreuerID == 0 && row.IsBetreuernachnameNull() == false && row.IsBetreuervornameNull() == false && (row.Betreuernachname != "" || row.Betreuervorname != ""))
                    {
                        string s = row.Betreuervorname + " " + row.Betreuernachname;
                        // The database side builds avname + ' ' + aname, so a match needs exactly
                        // one space between the parts and the same spelling.
                        string r = "SELECT PersID FROM personal WHERE CONCAT(avname, CONCAT(' ',aname)) ='" + DbTools.Escape(s) + "'";

                        IDataReader r2 = User.Current.Datenbankverbindung.getResultReader(r, null);
                        if (r2 != null && r2.Read())
                        {
                            li.BetreuerID = r2.GetInt32(0);
                        }
                    }
                    // The full-name column is compared against the same avname-space-aname
                    // concatenation, with the value escaped.
                    if (li.BetreuerID == 0 && row.IsBetreuervollnameNull() == false && row.Betreuervollname != "")
                    {
                        string r = "SELECT PersID FROM personal WHERE CONCAT(avname, CONCAT(' ',aname)) ='" + DbTools.Escape(row.Betreuervollname) + "'";
                        IDataReader r2 = User.Current.Datenbankverbindung.getResultReader(r, null);
                        if (r2 != null && r2.Read())
                        {
                            li.BetreuerID = r2.GetInt32(0);
                        }
                    }

                    // A new personnel record is created only when both first and last name are
                    // non-empty and no earlier lookup found a match; its PersID becomes the
                    // supplier's Betreuer.
                    if (li.BetreuerID == 0 && row.IsBetreuernachnameNull() == false && row.IsBetreuervornameNull() == false && row.Betreuernachname != "" && row.Betreuervorname != "")
                    {
                        // Personal selbst erzeugen
                        PersonalModul.Personal p = new PersonalModul.Personal();
                        p.Name = row.Betreuernachname;
                        p.Vorname = row.Betreuervorname;
                        p.Save();

                        li.BetreuerID = p.PersID;
                    }

                    // Preisliste
                    if (row.IsPreislisteNull() == false)
                    {
                        // The price list ID is assigned only if that ID exists in the Preisliste
                        // table, but the note below is written either way.
                        string sql = "SELECT PreisListeID FROM Preisliste where PreisListeID=" + row.Preisliste + ";";
                        IDataReader reader = User.Current.Datenbankverbindung.getResultReader(sql, null);
                        if (reader?.Read() ?? false)
                        {
                            li.Preisliste = row.Preisliste;
                        }

                        // The notes taken from row.Notizen further down are placed in front of
                        // this note, so the preislist note is kept.
                        if (li.Notizen == "")
                        {
                            // An empty note gets no leading line break; otherwise the price list
                            // line is appended on a new line.
                            li.Notizen += Sprachtools.Translate("PreislisteID: ") + row.Preisliste;
                        }
                        else
                        {
                            li.Notizen += Sprachtools.Translate("\r\nPreislisteID: ") + row.Preisliste;
                        }
                    }

                    // !!!Setze alle Importwerte!!!
                    // Transaktionen und Verbindungsaufbau möglichst sparen
                    li.Anschrift.Übernehmen(Anschrift);

                    // Notizen
                    if (!row.IsNotizenNull())
                    {
                        // The row's own notes are put in front of any existing note, and the line
                        // break is added only when both parts are non-empty: "X" plus
                        // "PreislisteID: 3" gives "X\r\nPreislisteID: 3".
                        li.Notizen = row.Notizen + (row.Notizen != "" && !string.IsNullOrEmpty(li.Notizen) ? "\r\n" : "") + li.Notizen;
                    }
                    else
                    {
                        // Turns a null note into an empty string, so the == "" checks that follow
                        // can decide whether a line break is needed.
                        li.Notizen = li.Notizen ?? "";
                    }

                    // Zusatzinfo1 ist eigentlich nicht im waWiModul, kommt jedoch mit den Daten des DATEV scripts.
                    // Soll in die Notizen geschrieben werden.
                    if (!row.IsZusatzinfo_1Null())
                        if (row.Zusatzinfo_1 != "")
                        {
                            if (li.Notizen == "")
                            {
                                // Uses the same pattern as the price list note: no line break when
                                // the note is empty, otherwise a new "Gruppe" line.
                                li.Notizen += Sprachtools.Translate("Gruppe: ") + row.Zusatzinfo_1;
                            }
                            else
                            {
                                li.Notizen += Sprachtools.Translate("\r\nGruppe: ") + row.Zusatzinfo_1;
                            }
                        }

                    // Ansprechpartner ist eigentlich nicht im waWiModul, kommt jedoch mit den Daten des DATEV scripts.
                    // Soll in die Notizen geschrieben werden.
                    if (!row.IsAnsprechpartner_IDNull() && row.Ansprechpartner_ID > 0)
                        if (li.Notizen == "")
                        {
                            // Only IDs greater than zero are written; the line is appended with or
                            // without a leading line break, in the same way as the notes above.
                            li.Notizen += Sprachtools.Translate("Ansprechpartner-ID: ") + row.Ansprechpartner_ID;
                        }
                        else
                        {
                            li.Notizen += Sprachtools.Translate("\r\nAnsprechpartner-ID: ") + row.Ansprechpartner_ID;
                        }

                    // Kreditlimit
                    if (!row.IsKreditlimitNull())
                        li.Bonitaet.Kreditlimit = row.Kreditlimit;

                    // Mindestbestellwert ist eigentlich nicht im waWiModul.
                    // Soll in die Notizen geschrieben werden.
                    if (!row.IsMindestbestellwertNull())
                    {
                        // The minimum order value replaces FakturaNotizen completely and is
                        // formatted with two decimals. The currency shown is the tenant's WKZ, or
                        // its Kurzbez when WKZ is empty; for example, 50 gives "50.00" or "50,00"
                        // depending on the culture, followed by the code.
                        li.FakturaNotizen =
                            Sprachtools.Translate("Mindestbestellwert: {0} {1}",
                                row.Mindestbestellwert.ToString("n2"),
                                User.Current.Mandant.Währung.WKZ != "" ? User.Current.Mandant.Währung.WKZ : User.Current.Mandant.Währung.Kurzbez);
                    }
                    // Mindestbestellwert wurde zu FakturaNotizen geändert

                    // EMail
                    if (!row.Is_E_MailNull())
                        li.Email = row._E_Mail;

                    // Lieferbedingung laden/erstellen
                    if (!row.IsLieferbedingungNull())
                    {
                        if (row.Lieferbedingung != "")
                        {
                            // Delivery terms are matched by their text, and a new entry is created
                            // when none exists; empty text leaves the supplier's terms unchanged.
                            li.Lieferbedingung = Lieferbedingung.LadenOderErstellen(User.Current, row.Lieferbedingung);
                        }
                    }

                    // Prüfen ob es die ZBED schon gibt
                    if (!row.IsNull("Zahlungsbedingung") && row.Zahlungsbedingung.Trim() != "")
                    {
                        string zBedM = row.Zahlungsbedingung.Trim();
                        // Matches the trimmed matchcode either as given or with a leading "0", so
                        // "14" also finds "014". When several match, the highest ZbedID is taken.
                        string sql = "SELECT ZbedID FROM zahlungsbedingungen WHERE aMatchcode=" + DbTools.ValueToDBValue(zBedM) + " OR aMatchcode=" + DbTools.ValueToDBValue("0" + zBedM) + " ORDER BY ZbedID DESC";
                        IDataReader reader = User.Current.Datenbankverbindung.getResultReader(sql, null);
                        Zahlungsbedingung zbed = null;
                        if (reader != null && reader.Read())
                        {
                            try
                            {
                                // If loading the found payment terms throws, zbed stays null and
                                // the code falls through to LadenOderErstellen below.
                                zbed = new Zahlungsbedingung(User.Current, reader.GetInt32(0));
                            }
                            catch
                            {
                            }
                        }

                        // Before the terms are loaded or created, every null days or discount
                        // value is set to "0" on the dataset row itself, so no null argument is
                        // passed.
                        if (zbed == null)
                        {
                            if (row.IsNetto_TageNull())
                            {
                                row.Netto_Tage = "0";
                            }

                            if (row.IsSkonto_Satz_1Null())
                            {
                                row.Skonto_Satz_1 = "0";
                            }

                            if (row.IsSkonto_Satz_2Null())
                            {
                                row.Skonto_Satz_2 = "0";
                            }

                            if (row.IsSkonto_Tage_1Null())
                            {
                                row.Skonto_Tage_1 = "0";
                            }

                            if (row.IsSkonto_Tage_2Null())
                            {
                                row.Skonto_Tage_2 = "0";
                            }

                            // The final false argument and the untrimmed matchcode are passed to
                            // LadenOderErstellen; the result is assigned even if it is null.
                            zbed = Zahlungsbedingung.LadenOderErstellen(User.Current, row.Zahlungsbedingung, row.Netto_Tage, row.Skonto_Satz_1, row.Skonto_Tage_1, row.Skonto_Satz_2, row.Skonto_Tage_2, false);
                        }
                        li.Zahlungsbedingung = zbed;
                    }

                    // Fax
                    if (!row.IsFax_VorwahlNull())
                        li.FaxVorw = row.Fax_Vorwahl;

                    if (!row.IsFaxNull())
                        li.Fax = row.Fax;


                    // Telefon
                    if (!row.IsTelefon_VorwahlNull())
                        li.TelefonVorw = row.Telefon_Vorwahl;

                    if (!row.IsTelefonNull())
                        li.Telefon = row.Telefon;

                    // Mobil
                    if (!row.IsMobil_VorwahlNull())
                        li.MobilVorw = row.Mobil_Vorwahl;

                    if (!row.IsMobilNull())
                        li.Mobil = row.Mobil;

                    // Lieferzeit
                    if (!row.IsLieferzeitNull())
                        li.Lieferzeit = row.Lieferzeit;

                    // Eigene Nummer bei Lieferant
                    if (!row.Is_Eigene_Nr__bei_LieferantNull())
                        li.EigeneNummer = row._Eigene_Nr__bei_Lieferant;

                    // Währung
                    if (!row.IsWährungNull())
                    {
                        // "EUR" is skipped, so the supplier keeps its default currency. Any other
                        // code is looked up by tag, and an unknown tag also leaves WaehrungID
                        // unchanged.
                        if (row.Währung != "EUR")
                        {
                            Währung wk = Währung.GetByTag(row.Währung);
                            if (wk != null)
                            {
                                li.WaehrungID = wk.ID;
                            }
                        }
                    }

                    // UStIdArt und UST
                    sbyte Art;
                    // The value must parse as an sbyte between 0 and 5 inclusive; anything else
                    // leaves UStIDArt unchanged without a log entry.
                    if (!row.IsTyp_IdentifikationNull() && sbyte.TryParse(row.Typ_Identifikation, out Art) && Art >= 0 && Art <= 5)
                    {
                        li.UStIDArt = UmsatzsteuerIDArt.GetByID(Art);
                    }

                    if (!row.IsID_InternationalNull())
                    {
                        string ID_International = "";

                        // Removes every space character from the ID, so "DE 123 456" becomes
                        // "DE123456"; tabs and other whitespace are kept.
                        for (int p = 0; p < row.ID_International.Length; p++)
                            if (row.ID_International[p] != ' ')
                                ID_International += row.ID_International[p];
                        // This check uses the UStIDArt just set above, so the Typ_Identifikation
                        // column decides whether NitZusammenstellen is applied.
                        if (li.UStIDArt == UmsatzsteuerIDArt.NIT)
                        {
                            ID_International = NitZusammenstellen(ID_International);
                        }

                        li.UST = ID_International;
                    }

                    // SteuerNrArt und Steuernr
                    sbyte Typ;
                    // Only 0 and 1 are accepted as tax number types; other or non-numeric values
                    // are ignored.
                    if ((!row.IsTyp_SteuernummerNull()) && sbyte.TryParse(row.Typ_Steuernummer, out Typ) && (Typ >= 0) && (Typ <= 1))
                    {
                        li.SteuerNrArt = SteuerNrArt.GetByID(Typ);
                    }
                    if (!row.IsSteuernummerNull())
                        li.Steuernummer = row.Steuernummer;

                    // Bankverbindung
                    if (!row.IsKontonummerNull() || !row.IsIBANNull())
                    {
                        // A bank account is created only when the account number or IBAN has text
                        // and the Bankleitzahl or BIC has text; otherwise no bank data is stored
                        // and nothing is logged.
                        if ((!row.IsKontonummerNull() && row.Kontonummer.Trim() != "") || (!row.IsIBANNull() && row.IBAN != ""))
                        {
                            if (!row.IsBankleitzahlNull() || !row.Is_SWIFT_BICNull())
                            {
                                if ((!row.Is_SWIFT_BICNull() && row._SWIFT_BIC.Trim() != "") || (!row.IsBankleitzahlNull() && row.Bankleitzahl.Trim() != ""))
                                {
                                    // The new account is built with the supplier's
                                    // Bankverbindungen; missing account number or IBAN values
                                    // become empty strings.
                                    Bankverbindung b = new Bankverbindung(li.Bankverbindungen);
                                    b.Kontonummer = row.IsKontonummerNull() ? "" : row.Kontonummer;
                                    b.IBAN = row.IsIBANNull() ? "" : row.IBAN;

                                    if (!row.IsKontotypNull())
                                    {
                                        // Only account types 1 and 2 are taken over; any other
                                        // value leaves the Bankverbindung's own default.
                                        if (row.Kontotyp == 1 || row.Kontotyp == 2)
                                            b.Kontotyp = row.Kontotyp;
                                    }

                                    if (!row.IsBankleitzahlNull())
                                    {
                                        // The Bankleitzahl takes priority whenever its column is
                                        // non-null, and the BIC is used only when the Bankleitzahl
                                        // column is null.
                                        b.Bank = Bank.LadenOderErstellen(row.Bankleitzahl);
                                    }
                                    else if (!row.Is_SWIFT_BICNull())
                                    {
                                        b.Bank = Bank.LadenOderErstellen(null, null, null, null, null, null, null, null, row._SWIFT_BIC);
                                    }
                                    
                                }
                            }
                        }
                    }

                    // Kostenstelle
                    if (!row.IsKostenstelleNull() && row.Kostenstelle != "")
                    {
                        // The cost centre is resolved by its name, and a new one is created if
                        // none exists; the returned value is stored as KostenStelleID.
                        li.KostenStelleID = FiBuModul.Kostenstelle.Kostenstelle.LadenOderErstellen(User.Current, row.Kostenstelle);
                    }

                    // Ansrechpartner erstellen
                    if ((!row.IsAnsprechpartner_NachnameNull() && string.IsNullOrEmpty(row.Ansprechpartner_Nachname) == false) || (!row.IsAnsprechpartner_VornameNull() && string.IsNullOrEmpty(row.Ansprechpartner_Vorname) == false))
                    {
                        // The contact person starts as a copy of the supplier's data, and the
                        // fields below overwrite it. This happens after Anschrift, phone and
                        // Betreuer have been set, so the copy already contains them.
                        Ansprechpartner id = DatensatzKopierer.Geschäftspartner2Ansprechpartner(li, li, false, false);
                        id.Nachname = row.IsAnsprechpartner_NachnameNull() == false ? row.Ansprechpartner_Nachname : "";
                        id.Vorname = row.IsAnsprechpartner_VornameNull() == false ? row.Ansprechpartner_Vorname : "";
                        id.Vorw = row.IsAnsprechpartner_Telefon_VorwahlNull() == false ? row.Ansprechpartner_Telefon_Vorwahl : "";
                        id.Telefon = row.IsAnsprechpartner_TelefonNull() == false ? row.Ansprechpartner_Telefon : "";
                        id.HandyVorw = row.IsAnsprechpartner_Mobil_VorwahlNull() == false ? row.Ansprechpartner_Mobil_Vorwahl : "";
                        id.Handy = row.IsAnsprechpartner_MobilNull() == false ? row.Ansprechpartner_Mobil : "";
                        id.EMail = row.IsAnsprechpartner_EmailNull() == false ? row.Ansprechpartner_Email : "";
                        // Passes the supplier's Betreuer to the contact person, or 0 when none was
                        // found or created.
                        id.BetreuerID = li.BetreuerID != 0 ? li.BetreuerID : 0;

                        // Fracht
                        if (!row.IsHausnummer_CodeNull())
                            id.FrachtHausNR = row.Hausnummer_Code;

                        // The freight postcode comes from the supplier's own Postleitzahl column,
                        // not from a separate contact field.
                        if (!row.IsPostleitzahlNull())
                            id.FrachtPLZ = row.Postleitzahl;

                        if (!row.IsStraße_CodeNull())
                            id.FrachtStraße = row.Straße_Code;

                        // Ansprechpartner-Notiz
                        if (!row.IsAnsprechpartner_NotizenNull())
                            id.Notizen = row.Ansprechpartner_Notizen;

                        // Anrede
                        if (!row.IsAnsprechpartner_AnredeNull())
                        {
                            string s = row.Ansprechpartner_Anrede.Trim();
                            // The exact, case-sensitive trimmed text decides the code: "Herr"
                            // gives 1, "Frau" 2, "Firma" 3, and anything else, such as "herr",
                            // gives 0.
                            id.AnredeID = ((s == "Herr") ? 1 : ((s == "Frau") ? 2 : ((s == "Firma") ? 3 : 0)));
                        }

                        // The contact person is saved before the supplier itself, inside the same
                        // row transaction that is committed or rolled back below.
                        id.Save();
                    }

                    // VersandInfo
                    if (!row.IsVersandinfoNull())
                        if (row.Versandinfo != "")
                        {
                            li.VersandInfo = row.Versandinfo;
                        }

                    // Web
                    if (!row.IsWebNull())
                        li.Web = row.Web;

                    // Speichern ohne History
                    li.SpeichernOhneHistorie();

                    // Transaktion abschließen
                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception ex)
                {
                    // The log line has the form "Lieferantennummer: 123|message", so each failure
                    // can be traced to its source row.
                    Fehlerdateien.Hinzufügen(Sprachtools.Translate("Lieferantennummer: ") + row.Nummer + "|" + ex.Message);
                    // Undoes everything this row wrote, including a created address, personnel
                    // record or contact person, as long as they used the same connection
                    // transaction.
                    User.Current.Datenbankverbindung.Rollback();
                    // Jumping to the next row here skips the cancellation check below, unless the
                    // user has cancelled.
                    if (!Tro.IsAborting)
                        continue;
                }
                finally
                {
                    // The finally block also runs on the continue above, so edit mode always ends
                    // and the row is removed even after an error.
                    if (li != null)
                        li.LeaveEditmode();

                    // Removing the row and decrementing i keeps the loop on index 0. With 3 rows,
                    // i goes 0 to -1 to 0 while Count drops to 2, until the table is empty.
                    WawiDS.Lieferanten.Rows.RemoveAt(i);
                    i--;
                }

                // Abbrechcheck
                if (Tro.IsAborting)
                {
                    // On cancellation the dialog is closed and the cancellation is logged. The
                    // break skips all rows still left, which stay in the dataset table.
                    Tro.Close();
                    Fehlerdateien.Hinzufügen(Sprachtools.Translate("Import durch Nutzer abgebrochen"));
                    break;
                }
            }

            // Events feuern
            ZephirEvents.EndCacheEvents();

            Tro?.Close();

            // Finishes the log, which contains every per-row error and any cancellation message
            // from this run.
            Fehlerdateien.DateiAbschließen();

            // Returns the same file name that was given to the Fehlerdatei constructor.
            return "Lieferanten.log";
        }

        /// <summary>
        /// Importiert Kundenartikel in die Datenbank
        /// </summary>
        /// <param name="WawiDS"></param>
        /// <returns>Fehlerdatei</returns>
        public static string ImportKundenArtikel(WaWiDataSet WawiDS)
        {
            // KundenartikelZaehler1 holds the starting row count for the progress text, while
            // KundenartikelZaehler counts handled rows and is increased after the text is set.
            int KundenartikelZaehler1 = WawiDS.KundeArtikel.Rows.Count, KundenartikelZaehler = 0;
            Fehlerdatei Fehlerdateien = new Fehlerdatei("Kundeartikel.log");

            // Events zwischenspeichern
            ZephirEvents.BeginCacheEvents();

            // Progressbalken
            ProgressDialog3 Tro;
            // The dialog maximum is the starting row count, and each row increments it by one,
            // including rows that are skipped.
            Tro = new ProgressDialog3();
            Tro.SetMaximum(KundenartikelZaehler1);
            Tro.Show();

            for (var i = 0; i < WawiDS.KundeArtikel.Rows.Count; i++)
            {
                WaWiDataSet.KundeArtikelRow row = (WaWiDataSet.KundeArtikelRow)WawiDS.KundeArtikel.Rows[i];
                // Because the counter is increased after this text, the first row shows "0 von N".
                Tro.Text = Sprachtools.Translate("Kundeartikel erstellen: {0} von {1}", KundenartikelZaehler, KundenartikelZaehler1);
                // Progressbalken weittersetzen
                Tro.Increment(1);

                // Fenster aufhorchen lassen
                Tro.Select();
                // Selecting and refreshing the dialog on each row forces a repaint while the loop
                // keeps the thread busy.
                Tro.Refresh();

                KundenartikelZaehler = KundenartikelZaehler + 1;
                Kundenkatalog k = null;
                try
                {
                    // dem Import übergebene Felder prüfen
                    if (row.IsKundenArtikelNummerNull() || row.IsKundenNummerNull() || row.IsBezeichnung1Null() || row.IsStammArtikelNummerNull() || row.KundenArtikelNummer.Trim() == "")
                    {
                        // Rows missing a customer article number, customer number, Bezeichnung1 or
                        // master article number, or with a blank article number, are skipped
                        // without a log entry and before any transaction starts; the finally block
                        // still removes them.
                        continue;
                    }

                    // Transaktion starten
                    User.Current.Datenbankverbindung.BeginTransaction();

                    // A new catalogue entry is created for each row and put into edit mode; the
                    // finally block leaves edit mode only if the object was created.
                    k = new Kundenkatalog();
                    k.QueryEditmode();

                    if (row.IsBezeichnung1Null())
                    {
                        throw new ApplicationException(Sprachtools.Translate("Sie müssen eine Bezeichnung1 angeben"));
                    }

                    if (row.IsStammArtikelNummerNull())
                    {
                        throw new ApplicationException(Sprachtools.Translate("Sie müssen eine Stammartikelnummer angeben"));
                    }

                    k.Nummer = row.KundenArtikelNummer;
                    k.Bezeichnung1 = row.Bezeichnung1;
                    k.Bezeichnung2 = (row.IsBezeichnung2Null() ? "" : row.Bezeichnung2);
                    // The customer number from the row is turned into an ID by KundenIDFinden
                    // before the entry is saved.
                    k.KundenID = KundenIDFinden(row.KundenNummer);
                    // The article is loaded by the master article number through TryLoad, and the
                    // result is stored as is before Save.
                    k.Artikel = global::WaWi.Artikel.Artikelstamm.Artikel.TryLoad(row.StammArtikelNummer);
                    // Saving and the commit below happen inside this row's transaction, so an
                    // exception in Save is rolled back in the catch block.
                    k.Save();

                    // Transaktion abschließen
                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception ex)
                {
                    try
                    {
                        // Reading StammArtikelNummer from a typed row throws when the column is
                        // DBNull; in that case the inner catch logs a generic "not known" text
                        // with the original message instead.
                        Fehlerdateien.Hinzufügen(Sprachtools.Translate("Artikelnummer: ") + row.StammArtikelNummer + "|" + ex.Message);
                    }
                    catch (Exception)
                    {
                        Fehlerdateien.Hinzufügen(Sprachtools.Translate("Artikelnummer nicht bekannt") + "|" + ex.Message);
                    }
                    // Rolls back the row's transaction after the error has been logged.
                    User.Current.Datenbankverbindung.Rollback();
                }
                finally
                {
                    if (k != null)
                        k.LeaveEditmode();
                    // As in the supplier import, the handled row is removed and i is decremented,
                    // so the next row is read from the same index.
                    WawiDS.KundeArtikel.Rows.RemoveAt(i);
                    i--;
                }
            }

            // Events feuern
            ZephirEvents.EndCacheEvents();

            // Closes the progress dialog after the event cache has been flushed.
            Tro?.CloseDialog(false);

            // Finishes the customer-article log before its name is returned.
            Fehlerdateien.DateiAbschließen();

            // Returns the file name that was given to the Fehlerdatei constructor at the start of
            // the method.
            return "Kundeartikel.log";
        }
    }
}
