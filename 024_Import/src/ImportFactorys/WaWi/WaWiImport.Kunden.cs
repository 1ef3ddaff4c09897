/*
 * Imports customer rows from a WaWiDataSet into Kunden records, using one database transaction per
 * row, and returns the name of the log file that collects per-row errors. ImportKunden walks the
 * Kunden table while a TimeProgress dialog is shown. For each row it checks and maps the customer
 * number, saves an address, finds or creates the account manager, builds the notes, and attaches a
 * contact person, tax IDs, bank data, and payment and delivery terms before saving. A failed row
 * is logged and rolled back without stopping the loop. Every handled row is removed from the
 * table, and the user can abort between rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using Import.DataSetKlassen.WaWi;
using FiBuModul.Base;
using FiBuModul;
using FiBuModul.Kostenstelle;
using FiBuModul.Zahlungsbedingungen;
using Logistik.Lieferbedingungen;
using PersonalModul;
using ProjektModul;
using ReWeModul;
using Stammdaten.Länder;
using WaWi.DatensatzKopieren;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.BankenControls;
using WindowsControlLibrary.BankenControls.KontenControls;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using IDataReader = System.Data.IDataReader;

namespace Import.ImportFactorys.WaWi
{
	using Personal = global::PersonalModul.Personal;
	using Ansprechpartner = global::WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner;
  public partial class WaWiImport
  {
    /// <summary>
    /// Consumes WawiDS.Kunden: each row is removed from the table once processed, whether it
    /// succeeded or failed. On return the table holds only rows not reached before an abort. The
    /// returned string is the file name given to the Fehlerdatei.
    /// </summary>
    public static string ImportKunden(WaWiDataSet WawiDS)
    {
      // Captured before the loop because rows are removed while iterating, so Rows.Count shrinks
      // and cannot serve as the total in the progress text.
      int count = WawiDS.Kunden.Rows.Count;
      int num = 0;
      // Cache of loaded Land objects keyed by landid, shared across all rows so each country is
      // constructed at most once per import.
      SortedList<int, Land> sortedList = new SortedList<int, Land>();
      Fehlerdatei fehlerdatei = new Fehlerdatei("Kunden.log");
      // Event caching is opened for the whole import and closed by EndCacheEvents after the loop,
      // including after an abort.
      ZephirEvents.BeginCacheEvents();
      TimeProgress timeProgress = new TimeProgress(true, true, false);
      timeProgress.SetDescription(Sprachtools.Translate("Bitte warten..."));
      timeProgress.SetDetailDescription("");
      timeProgress.SetRange(0, WawiDS.Kunden.Rows.Count);
      timeProgress.TopMost = true;
      timeProgress.Text = Sprachtools.Translate("Import");
      timeProgress.Show();
      // Because the finally block removes the current row and decrements index, index returns to 0
      // on every pass. The condition re-reads the shrinking Count, so the loop ends when the table
      // is empty.
      for (int index = 0; index < WawiDS.Kunden.Rows.Count; ++index)
      {
        WaWiDataSet.KundenRow kundenRow = (WaWiDataSet.KundenRow) WawiDS.Kunden.Rows[index];
        // num is shown before it is incremented, so the first row reads "0 von N".
        timeProgress.SetDetailDescription(Sprachtools.Translate("Kunden erstellen: {0} von {1}", num, count));
        // Progress update failures are swallowed so that the dialog cannot stop the import.
        try
        {
          timeProgress.Increment(1);
        }
        catch
        {
        }
        ++num;
        Kunden kunden = null;
        Anschrift anschrift = null;
        try
        {
          // Everything saved for this row, including address, contact person, new personnel and
          // the customer itself, shares this transaction. It is committed after
          // SpeichernOhneHistorie or rolled back in the catch.
          User.Current.Datenbankverbindung.BeginTransaction();
          kunden = new Kunden();
          // Paired with LeaveEditmode in the finally block, which runs even when the row fails.
          kunden.QueryEditmode();
          int num1 = kundenRow.Nummer;
          // Numbers below the configured minimum are shifted into range and the customer becomes
          // an Interessent. For example, with MinKuNr 10000, number 5 becomes 5 + 10000 + 2000 =
          // 12005. The shifted value must still pass the MaxKuNr check below.
          if (num1 < (int) FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().Kontonummern.MinKuNr)
          {
            num1 += (int) FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().Kontonummern.MinKuNr + 2000;
            kunden.Status = GeschäftspartnerStatus.Interessent;
          }
          if (num1 <= (int) FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().Kontonummern.MaxKuNr)
          {
            kunden.Nummer = num1;
            // Duplicate check that ignores the record's own ID. A null reader counts as no match,
            // so only an existing row with this number raises the exception.
            if (User.Current.Datenbankverbindung.getResultReader("SELECT kundenid FROM kunden WHERE nummer=" + num1.ToString() + " AND NOT kundenid=" + kunden.ID.ToString())?.Read() ?? false)
              throw new ApplicationException(Sprachtools.Translate("Kundennummer {0} bereits vergeben.", num1));
          }
          else
            throw new ApplicationException(Sprachtools.Translate("Kundennummer {0} außerhalb des gültigen Bereichs.", kundenRow.Nummer));
          anschrift = new Anschrift(User.Current);
          if (!kundenRow.IsStraßeNull())
            anschrift.Straße = kundenRow.Straße;
          if (!kundenRow.IsPLZNull())
            anschrift.Plz = kundenRow.PLZ;
          if (!kundenRow.IsOrtNull())
            anschrift.Ort = kundenRow.Ort;
          if (!kundenRow.IsBundeslandNull())
            anschrift.Bundesland = kundenRow.Bundesland;
          // The country text is matched against the German, English, Spanish and French name
          // columns and the country code. On a hit, the canonical Ländername replaces the imported
          // text. Without a hit, the raw imported text stays as Landname.
          if (!kundenRow.IsLandNull() && !string.IsNullOrEmpty(kundenRow.Land))
          {
            anschrift.Landname = kundenRow.Land;
            string str = "SELECT landid FROM land WHERE alandname='" + DbTools.Escape(kundenRow.Land) + "' OR aLandnameENG='" + DbTools.Escape(kundenRow.Land) + "' OR aLandnameSPA='" + DbTools.Escape(kundenRow.Land) + "' OR aLandnameFRE='" + DbTools.Escape(kundenRow.Land) + "' OR akrzzeichen='" + DbTools.Escape(kundenRow.Land) + "'";
            IDataReader resultReader = User.Current.Datenbankverbindung.getResultReader(str);
            if (resultReader != null && resultReader.Read())
            {
              Land land;
              if (sortedList.ContainsKey(resultReader.GetInt32(0)))
                land = sortedList[resultReader.GetInt32(0)];
              else
                sortedList.Add(resultReader.GetInt32(0), land = new Land(resultReader.GetInt32(0)));
              anschrift.Landname = land.Ländername;
            }
          }
          // A failed address save is logged and its Landname cleared, but the customer import
          // continues. The address is still handed to the customer below.
          try
          {
            anschrift.Save();
          }
          catch (Exception ex)
          {
            fehlerdatei.Hinzufügen(Sprachtools.Translate("Lieferantennummer: {0}|{1} Adresse nicht gespeichert.", kundenRow.Nummer.ToString(), ex.Message));
            anschrift.Landname = "";
          }
          kunden.Anschrift.Übernehmen(anschrift);
          if (!kundenRow.Is_E_MailNull())
            kunden.Email = kundenRow._E_Mail;
          kunden.FirmBez1 = kundenRow.Firma_1;
          if (!kundenRow.IsFirma_2Null())
            kunden.FirmBez2 = kundenRow.Firma_2;
          if (!kundenRow.IsFirma_3Null())
            kunden.FirmBez3 = kundenRow.Firma_3;
          // The account manager is resolved in order: personnel number, then first plus last name,
          // then full name, and finally by creating new personnel. Each later step runs only while
          // BetreuerID is still 0. Personnel numbers 0 and 1 are not looked up.
          if (!kundenRow.IsBetreuerpersonalnummerNull() && kundenRow.Betreuerpersonalnummer > 1)
          {
            IDataReader resultReader = User.Current.Datenbankverbindung.getResultReader("SELECT PersID FROM personal WHERE Nummer=" + kundenRow.Betreuerpersonalnummer.ToString());
            if (resultReader != null && resultReader.Read())
              kunden.BetreuerID = resultReader.GetInt32(0);
          }
          if (kunden.BetreuerID == 0 && !kundenRow.IsBetreuernachnameNull() && !kundenRow.IsBetreuervornameNull() && (kundenRow.Betreuernachname != "" || kundenRow.Betreuervorname != ""))
          {
            // Built as "Vorname Nachname" to match the SQL CONCAT(avname, ' ', aname). With only
            // one part given, the string has a leading or trailing space.
            string str = kundenRow.Betreuervorname + " " + kundenRow.Betreuernachname;
            IDataReader resultReader = User.Current.Datenbankverbindung.getResultReader("SELECT PersID FROM personal WHERE CONCAT(avname, CONCAT(' ',aname))='" + DbTools.Escape(str) + "'");
            if (resultReader != null && resultReader.Read())
              kunden.BetreuerID = resultReader.GetInt32(0);
          }
          if (kunden.BetreuerID == 0 && !kundenRow.IsBetreuervollnameNull() && kundenRow.Betreuervollname != "")
          {
            IDataReader resultReader = User.Current.Datenbankverbindung.getResultReader("SELECT PersID FROM personal WHERE CONCAT(avname, CONCAT(' ',aname))='" + DbTools.Escape(kundenRow.Betreuervollname) + "'");
            if (resultReader != null && resultReader.Read())
              kunden.BetreuerID = resultReader.GetInt32(0);
          }
          // New personnel is created only when both name parts are non-empty. The step above also
          // accepts a single part for the lookup.
          if (kunden.BetreuerID == 0 && !kundenRow.IsBetreuernachnameNull() && !kundenRow.IsBetreuervornameNull() && kundenRow.Betreuernachname != "" && kundenRow.Betreuervorname != "")
          {
            Personal personal = new Personal();
            personal.Name = kundenRow.Betreuernachname;
            personal.Vorname = kundenRow.Betreuervorname;
            personal.Save();
            kunden.BetreuerID = personal.PersID;
          }
          // Notes are assembled line by line. Each extra entry is prefixed with a line break only
          // when the notes already contain text, so the first entry never starts with an empty
          // line.
          kunden.Notizen = "";
          if (!kundenRow.IsTextNull() && kundenRow.Text != "")
            kunden.Notizen = kundenRow.Text;
          if (!kundenRow.IsRabattgruppeNull() && kundenRow.Rabattgruppe != "")
          {
            if (kunden.Notizen == "")
              kunden.Notizen = kunden.Notizen + Sprachtools.Translate("Rabattgruppe: ") + kundenRow.Rabattgruppe;
            else
              kunden.Notizen = kunden.Notizen + Sprachtools.Translate("\r\nRabattgruppe: ") + kundenRow.Rabattgruppe;
          }
          if (!kundenRow.IsZusatzinfo_1Null() && kundenRow.Zusatzinfo_1 != "")
          {
            if (kunden.Notizen == "")
              kunden.Notizen = kunden.Notizen + Sprachtools.Translate("Zusatzinfo 1: ") + kundenRow.Zusatzinfo_1;
            else
              kunden.Notizen = kunden.Notizen + Sprachtools.Translate("\r\nZusatzinfo 1: ") + kundenRow.Zusatzinfo_1;
          }
          if (!kundenRow.IsAnsprechpartner_IDNull() && kundenRow.Ansprechpartner_ID > 0)
          {
            if (kunden.Notizen == "")
              kunden.Notizen = kunden.Notizen + Sprachtools.Translate("Ansprechpartner-ID: ") + kundenRow.Ansprechpartner_ID.ToString();
            else
              kunden.Notizen = kunden.Notizen + Sprachtools.Translate("\r\nAnsprechpartner-ID: ") + kundenRow.Ansprechpartner_ID.ToString();
          }
          if (!kundenRow.IsPreislisteNull())
          {
            // The price list is assigned only if its ID exists; otherwise the row is logged. In
            // both cases the ID is still appended to the notes.
            if (User.Current.Datenbankverbindung.getResultReader("SELECT PreisListeID FROM Preisliste WHERE PreisListeID=" + kundenRow.Preisliste.ToString())?.Read() ?? false)
              kunden.Preisliste = kundenRow.Preisliste;
            else
              fehlerdatei.Hinzufügen(Sprachtools.Translate("Kundennummer: {0}|Preisliste existiert nicht", kundenRow.Nummer.ToString()));
            if (string.IsNullOrEmpty(kunden.Notizen))
              kunden.Notizen = kunden.Notizen + Sprachtools.Translate("Preisliste-ID: ") + kundenRow.Preisliste.ToString();
            else
              kunden.Notizen = kunden.Notizen + Sprachtools.Translate("\r\nPreisliste-ID: ") + kundenRow.Preisliste.ToString();
          }
          if (!kundenRow.IsFaxvorwahlNull())
            kunden.FaxVorw = kundenRow.Faxvorwahl;
          if (!kundenRow.IsFaxNull())
            kunden.Fax = kundenRow.Fax;
          if (!kundenRow.IsTelefonvorwahlNull())
            kunden.TelefonVorw = kundenRow.Telefonvorwahl;
          if (!kundenRow.IsTelefonNull())
            kunden.Telefon = kundenRow.Telefon;
          if (!kundenRow.IsMobilNull())
            kunden.Mobil = kundenRow.Mobil;
          if (!kundenRow.IsMobil_VorwahlNull())
            kunden.MobilVorw = kundenRow.Mobil_Vorwahl;
          if (!kundenRow.IsMatchcodeNull())
            kunden.MatchCode = kundenRow.Matchcode;
          if (!kundenRow.IsAnsprechpartner_NachnameNull() && !string.IsNullOrEmpty(kundenRow.Ansprechpartner_Nachname))
          {
            // The contact person is copied from the customer's own data and saved immediately,
            // before the customer itself is saved at the end of the row. Missing contact fields
            // are set to empty strings.
            Ansprechpartner ansprechpartner = DatensatzKopierer.Geschäftspartner2Ansprechpartner(kunden, kunden, false, false);
            ansprechpartner.Nachname = kundenRow.Ansprechpartner_Nachname;
            ansprechpartner.Vorname = !kundenRow.IsAnsprechpartner_VornameNull() ? kundenRow.Ansprechpartner_Vorname : "";
            ansprechpartner.Vorw = !kundenRow.IsAnsprechpartner_TelefonvorwahlNull() ? kundenRow.Ansprechpartner_Telefonvorwahl : "";
            ansprechpartner.Telefon = !kundenRow.IsAnsprechpartner_TelefonNull() ? kundenRow.Ansprechpartner_Telefon : "";
            ansprechpartner.Handy = !kundenRow.IsAnsprechpartner_MobilNull() ? kundenRow.Ansprechpartner_Mobil : "";
            ansprechpartner.HandyVorw = !kundenRow.Is_Ansprechpartner_Mobil_VorwahlNull() ? kundenRow._Ansprechpartner_Mobil_Vorwahl : "";
            ansprechpartner.EMail = !kundenRow.Is_Ansprechpartner_E_MailNull() ? kundenRow._Ansprechpartner_E_Mail : "";
            ansprechpartner.Notizen = !kundenRow.IsAnsprechpartner_NotizenNull() ? kundenRow.Ansprechpartner_Notizen : "";
            if (!kundenRow.IsAnsprechpartner_AnredeNull())
            {
              string str = kundenRow.Ansprechpartner_Anrede.Trim();
              // Trimmed salutation mapping: "Herr" gives 1, "Frau" 2, "Firma" 3, and any other
              // text 0.
              ansprechpartner.AnredeID = !(str == "Herr") ? (!(str == "Frau") ? (!(str == "Firma") ? 0 : 3) : 2) : 1;
            }
            ansprechpartner.Save();
          }
          if (!kundenRow.IsWebNull())
            kunden.Web = kundenRow.Web;
          if (!kundenRow.Is_Eigene_Nr__bei_KundeNull())
            kunden.EigeneNummer = kundenRow._Eigene_Nr__bei_Kunde;
          if (!kundenRow.IsKostenstelleNull() && kundenRow.Kostenstelle != "")
            kunden.KostenStelleID = Kostenstelle.LadenOderErstellen(User.Current, kundenRow.Kostenstelle);
          if (!kundenRow.IsKreditlimitNull())
            kunden.Bonitaet.Kreditlimit = Convert.ToDecimal(kundenRow.Kreditlimit);
          sbyte result1;
          // Only type codes 0 to 5 that parse as a number are accepted; anything else leaves
          // UStIDArt unchanged.
          if (!kundenRow.IsTyp_IdentifikationNull() && sbyte.TryParse(kundenRow.Typ_Identifikation, out result1) && result1 >= 0 && result1 <= 5)
            kunden.UStIDArt = UmsatzsteuerIDArt.GetByID(result1);
          if (!kundenRow.IsID_InternationalNull())
          {
            // Copies the ID with every space removed. For example, "DE 123 456" becomes
            // "DE123456".
            string str1 = "";
            for (int index1 = 0; index1 < kundenRow.ID_International.Length; ++index1)
            {
              if (kundenRow.ID_International[index1] != ' ')
              {
                string str2 = str1;
                char ch = kundenRow.ID_International[index1];
                string str3 = ch.ToString();
                str1 = str2 + str3;
              }
            }
            // Depends on UStIDArt having been set just above, so the NIT formatting follows the
            // imported type.
            if (kunden.UStIDArt == UmsatzsteuerIDArt.NIT)
              str1 = NitZusammenstellen(str1);
            kunden.UST = str1;
          }
          sbyte result2;
          // Only tax number types 0 and 1 are accepted.
          if (!kundenRow.IsTyp_SteuernummerNull() && sbyte.TryParse(kundenRow.Typ_Steuernummer, out result2) && result2 >= 0 && result2 <= 1)
            kunden.SteuerNrArt = SteuerNrArt.GetByID(result2);
          if (!kundenRow.IsSteuernummerNull())
            kunden.Steuernummer = kundenRow.Steuernummer;
          if (!kundenRow.IsFakturahinweisNull())
            kunden.FakturaNotizen = kundenRow.Fakturahinweis;
          // A bank account is created only when an account identifier (Kontonummer or IBAN) and a
          // bank identifier (BLZ or SWIFT/BIC) are both present. Kontotyp is taken only when it is
          // 1 or 2.
          if (((!kundenRow.IsKontonummerNull() && kundenRow.Kontonummer.Trim() != "") || (!kundenRow.IsIBANNull() && kundenRow.IBAN != "")) && ((!kundenRow.IsBLZNull() && kundenRow.BLZ.Trim() != "") || (!kundenRow.Is_SWIFT_BICNull() && kundenRow._SWIFT_BIC.Trim() != "")))
          {
            Bankverbindung bankverbindung = new Bankverbindung(kunden.Bankverbindungen);
            bankverbindung.Kontonummer = !kundenRow.IsKontonummerNull() ? kundenRow.Kontonummer : "";
            bankverbindung.IBAN = !kundenRow.IsIBANNull() ? kundenRow.IBAN : "";
            if (!kundenRow.IsKontotypNull() && (kundenRow.Kontotyp == 1 || kundenRow.Kontotyp == 2))
              bankverbindung.Kontotyp = kundenRow.Kontotyp;
            // When the BLZ column is not null, the bank is found by BLZ; the SWIFT/BIC is used
            // only when BLZ is null.
            if (!kundenRow.IsBLZNull())
              bankverbindung.Bank = Bank.LadenOderErstellen(kundenRow.BLZ, null, null, null, null, null, null, null, null);
            else if (!kundenRow.Is_SWIFT_BICNull())
              bankverbindung.Bank = Bank.LadenOderErstellen(null, null, null, null, null, null, null, null, kundenRow._SWIFT_BIC);
          }
          if (!kundenRow.IsNull("Zahlungsbedingung") && kundenRow.Zahlungsbedingung.Trim() != "")
          {
            string s = kundenRow.Zahlungsbedingung.Trim();
            // Matches the matchcode as given or with a leading "0". For example, "14" also finds
            // "014". Descending order means the highest ZbedID wins when several match.
            IDataReader resultReader = User.Current.Datenbankverbindung.getResultReader("SELECT ZbedID FROM zahlungsbedingungen WHERE aMatchcode=" + DbTools.ValueToDBValue(s) + " OR aMatchcode=" + DbTools.ValueToDBValue("0" + s) + " ORDER BY ZbedID DESC");
            Zahlungsbedingung zahlungsbedingung = null;
            if (resultReader != null && resultReader.Read())
            {
              // A failure to load the found condition is ignored, leaving zahlungsbedingung null
              // so the fallback below runs.
              try
              {
                zahlungsbedingung = new Zahlungsbedingung(User.Current, resultReader.GetInt32(0));
              }
              catch
              {
              }
            }
            if (zahlungsbedingung == null)
            {
              // Null payment fields are written back into the row as "0" or false so that
              // LadenOderErstellen receives non-null values. The row itself is removed afterwards.
              if (kundenRow.IsNetto_TageNull())
                kundenRow.Netto_Tage = "0";
              if (kundenRow.IsSkonto_Satz_1Null())
                kundenRow.Skonto_Satz_1 = "0";
              if (kundenRow.IsSkonto_Satz_2Null())
                kundenRow.Skonto_Satz_2 = "0";
              if (kundenRow.IsSkonto_Tage_1Null())
                kundenRow.Skonto_Tage_1 = "0";
              if (kundenRow.IsSkonto_Tage_2Null())
                kundenRow.Skonto_Tage_2 = "0";
              if (kundenRow.IsVorkasseNull())
                kundenRow.Vorkasse = false;
              zahlungsbedingung = Zahlungsbedingung.LadenOderErstellen(User.Current, kundenRow.Zahlungsbedingung, kundenRow.Netto_Tage, kundenRow.Skonto_Satz_1, kundenRow.Skonto_Tage_1, kundenRow.Skonto_Satz_2, kundenRow.Skonto_Tage_2, kundenRow.Vorkasse);
            }
            kunden.Zahlungsbedingung = zahlungsbedingung;
          }
          if (!kundenRow.IsLieferbedingungNull() && kundenRow.Lieferbedingung != "")
            kunden.Lieferbedingung = Lieferbedingung.LadenOderErstellen(User.Current, kundenRow.Lieferbedingung);
          // Saves the customer without a history entry, and the commit follows only if this save
          // succeeds.
          kunden.SpeichernOhneHistorie();
          User.Current.Datenbankverbindung.Commit();
        }
        catch (Exception ex)
        {
          // Any exception in the row is logged with the original row number, and the whole row
          // transaction is rolled back.
          fehlerdatei.Hinzufügen(Sprachtools.Translate("Kundennummer: ") + kundenRow["Nummer"].ToString() + "|" + ex.Message);
          User.Current.Datenbankverbindung.Rollback();
          // Without an abort, continue moves to the next row; the finally block still runs first
          // and removes this row.
          if (!timeProgress.IsAborting)
            continue;
        }
        finally
        {
          ((Geschäftspartner) kunden)?.LeaveEditmode();
          // Removing the handled row and stepping index back keeps the loop on position 0 of the
          // shrinking table.
          WawiDS.Kunden.Rows.RemoveAt(index);
          --index;
        }
        // Abort is checked only between rows, after the current row has been committed or rolled
        // back and removed.
        if (timeProgress.IsAborting)
        {
          timeProgress.Close();
          fehlerdatei.Hinzufügen(Sprachtools.Translate("Import durch Nutzer abgebrochen"));
          break;
        }
      }
      ZephirEvents.EndCacheEvents(null);
      timeProgress?.Close();
      // Finishes the log file whose name is returned below, which the caller can then open.
      fehlerdatei.DateiAbschließen();
      return "Kunden.log";
    }
  }
}
