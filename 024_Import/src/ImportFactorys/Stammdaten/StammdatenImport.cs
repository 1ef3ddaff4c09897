/*
 * Imports master data from a StammdatenDataSet in four parts, one public method per table: contact
 * addresses, places, raw material prices and appointments. Each method follows the same pattern: a
 * progress dialog over the row count, cached ZephirEvents, and one database transaction per row.
 * On success the transaction commits; on any exception the method writes a line "label|message" to
 * a Fehlerdatei and rolls back. Every processed row is removed from its table whether it succeeded
 * or not, so the table is empty afterwards. Each method returns the name of the log file it wrote,
 * and the place import resolves country and state names to IDs through LandIDFinden and
 * BundesLandIDFinden.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using DatabaseLibrary;
using Import.DataSetKlassen.Stammdaten;
using RohstoffpreiseGlobalType = Stammdaten.Rohstoffpreise.Rohstoffpreis;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using KontaktadressenGlobal = Stammdaten.Kontaktadressen.Kontaktadressen;
using OrteGlobalType = Stammdaten.Orte.Ort;
using TerminGlobal = PIMModul.Termin;
using TermineControlGlobal = PIMModul;

namespace Import.ImportFactorys.Stammdaten
{
    public static class StammdatenImport
    {
        /// <summary>
        /// Returns the BundID of the first bundesland row whose aBundName equals the given name;
        /// the name passes through DbTools.ValueToDBValue before it is joined into the SQL text.
        /// With no match it throws, which in ImportiereOrte fails that row and logs it.
        /// </summary>
        private static int BundesLandIDFinden(string  Bundesland)
        {
            IList  IDs;

            IDs = User.Current.Datenbankverbindung.getSingleColumn_Raw("SELECT BundID FROM bundesland WHERE aBundName=" + DbTools.ValueToDBValue(Bundesland));
            if (IDs.Count > 0)
                return (Convert.ToInt32(IDs[0]));
            else
                throw  new ApplicationException(Sprachtools.Translate("Das angegebene Bundesland konnte nicht gefunden werden."));
        }

        /// <summary>
        /// Each row yields one contact with name, birthday, address, phone numbers and notes;
        /// returns "Kontaktadressen.log".
        /// </summary>
        public static string  ImportiereKontaktadressen(StammdatenDataSet  StammdatenDS)
        {
            int  Anzahl, Zähler;
            Fehlerdatei  fehlerdatei;

            // Anzahl is read before the loop because rows are removed as they are processed.
            // Zähler counts processed rows for the progress text and shows 0 for the first row.
            Anzahl = StammdatenDS.Kontaktadressen.Rows.Count;
            Zähler = 0;
            fehlerdatei = new Fehlerdatei("Kontaktadressen.log");
            ProgressDialog3  pd = new ProgressDialog3();
            pd.SetMaximum(Anzahl);
            pd .Show();
            ZephirEvents.BeginCacheEvents();
            for (int  i = 0;  i < StammdatenDS.Kontaktadressen.Rows.Count; i++)
            {
                pd.Text = Sprachtools.Translate ("Kontaktadressen erstellen: {0} von {1}", new object[] {Zähler, Anzahl});
                pd.Increment(1);
                Zähler++;
                StammdatenDataSet.KontaktadressenRow  Zeile = (StammdatenDataSet.KontaktadressenRow ) StammdatenDS.Kontaktadressen.Rows[i];
                KontaktadressenGlobal  Kontakt = null;
                Anschrift  anschrift = null;
                try
                {
                    // A failure anywhere in this block, including in Save, rolls back only this
                    // contact.
                    User.Current.Datenbankverbindung.BeginTransaction();
                    string [] s = null;
                    Kontakt = new KontaktadressenGlobal(User.Current);
                    // Edit mode is entered before any property is set; the finally leaves it for
                    // every row.
                    Kontakt.QueryEditmode();
                    if ( !Zeile.IsNameNull())
                    {
                        // A name containing a comma or, failing that, a dot is split into surname
                        // and first name, so "Abc,Def" gives Name "Abc" and Vorname "Def". Only
                        // the first two parts are used and no whitespace is trimmed, so "Abc, Def"
                        // gives Vorname " Def", and a name ending in the separator gives an empty
                        // Vorname.
                        if (Zeile.Name.IndexOf(',') >= 0)
                        {
                            s = Zeile.Name.Split(',');
                            Kontakt.Name = s[0];
                            Kontakt.Vorname = s[1];
                        }
                        else if (Zeile.Name.IndexOf('.') >= 0)
                        {
                            s = Zeile.Name.Split('.');
                            Kontakt.Name = s[0];
                            Kontakt.Vorname = s[1];
                        }
                        else
                            Kontakt.Name = Zeile.Name;
                    }


                    if ( !Zeile.IsVornameNull())
                    {
                        // Here the order is reversed: the part before the separator is the first
                        // name and the part after it is the surname. Both overwrite what the Name
                        // column set, so Vorname "Def.Abc" gives Vorname "Def" and Name "Abc".
                        if (Zeile.Vorname.IndexOf(',') >= 0)
                        {
                            s = Zeile.Vorname.Split(',');
                            Kontakt.Name = s[1];
                            Kontakt.Vorname = s[0];
                        }
                        else if (Zeile.Vorname.IndexOf('.') >= 0)
                        {
                            s = Zeile.Vorname.Split('.');
                            Kontakt.Name = s[1];
                            Kontakt.Vorname = s[0];
                        }
                        else
                            Kontakt.Vorname = Zeile.Vorname;
                    }
                    if ( !Zeile.IsGeburtstagNull())
                        Kontakt.Geburtstag = (ZephirDate)Zeile.Geburtstag;

                    // The address is filled here and copied into the contact with Übernehmen; Kontakt.Save
                    // stores it.
                    anschrift = new Anschrift(User.Current);

                    if ( !Zeile.IsStraßeNull())
                        anschrift.Straße = Zeile.Straße;
                    if ( !Zeile.IsPostleitzahlNull())
                        anschrift.Plz = Zeile.Postleitzahl;
                    if ( !Zeile.IsOrtNull())
                        anschrift.Ort = Zeile.Ort;
                    if ( !Zeile.IsBundeslandNull())
                        anschrift.Bundesland = Zeile.Bundesland;
                    if ( !Zeile.IsLandNull())
                        anschrift.Landname = Zeile.Land;
                    if ( !Zeile.IsPostfachNull())
                        anschrift.Postfach = Zeile.Postfach;
                    Kontakt.Anschrift.Übernehmen(anschrift);

                    if ( !Zeile.IsEmailNull())
                        Kontakt.Email = Zeile.Email;
                    if ( !Zeile.IsTelefonvorwahlNull())
                        Kontakt.TelefonVorw = Zeile.Telefonvorwahl;
                    if ( !Zeile.IsTelefonNull())
                        Kontakt.Telefon = Zeile.Telefon;
                    if ( !Zeile.IsMobilVorwahlNull())
                        Kontakt.MobilVorw = Zeile.MobilVorwahl;
                    if ( !Zeile.IsMobilNull())
                        Kontakt.Mobil = Zeile.Mobil;
                    if ( !Zeile.IsFaxvorwahlNull())
                        Kontakt.FaxVorw = Zeile.Faxvorwahl;
                    if ( !Zeile.IsFaxNull())
                        Kontakt.Fax = Zeile.Fax;
                    if ( !Zeile.IsNotizenNull())
                        Kontakt.Notizen = Zeile.Notizen;

                    Kontakt.Save();
                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception fehler)
                {
                    // The log line holds only the record type and the message, not which row
                    // failed.
                    fehlerdatei.Hinzufügen(Sprachtools.Translate("Kontaktadresse") + "|" + fehler.Message);
                    User.Current.Datenbankverbindung.Rollback();
                }
                finally
                {
                    if (Kontakt != null )
                        Kontakt.LeaveEditmode();
                    // Removing the row and stepping i back keeps i at 0, so the loop works from
                    // the front of the table until it is empty; this also happens for failed rows.
                    StammdatenDS.Kontaktadressen.Rows.RemoveAt(i);
                    i--;
                }
            }
            // The log is closed with DateiAbschließen before its name is returned.
            pd?.CloseDialog(false);
            ZephirEvents.EndCacheEvents(null);
            fehlerdatei.DateiAbschließen();
            return ("Kontaktadressen.log");
        }

        /// <summary>
        /// Each row yields one Ort. Ortsname is required, and Land and Bundesland must match
        /// existing names because LandIDFinden and BundesLandIDFinden throw otherwise. Returns
        /// "Orte.log".
        /// </summary>
        public static string  ImportiereOrte(StammdatenDataSet  StammdatenDS)
        {
            int  Anzahl, Zähler;
            Fehlerdatei  fehlerdatei;

            Anzahl = StammdatenDS.Ort.Rows.Count;
            Zähler = 0;
            fehlerdatei = new Fehlerdatei("Orte.log");
            ProgressDialog3  pd = new ProgressDialog3();
            pd.SetMaximum(Anzahl);
            pd .Show();
            ZephirEvents.BeginCacheEvents();
            for (int  i = 0;  i < StammdatenDS .Ort.Rows.Count; i++)
            {
                pd.Text = Sprachtools.Translate ("Orte erstellen: {0} von {1}", new object[] {Zähler, Anzahl});
                pd.Increment(1);
                Zähler++;
                StammdatenDataSet.OrtRow  Ort = (StammdatenDataSet.OrtRow ) StammdatenDS .Ort.Rows[i];
                OrteGlobalType  o = null;
                try
                {
                    User.Current.Datenbankverbindung.BeginTransaction();
                    o = new OrteGlobalType();
                    o.QueryEditmode();
                    //Konvertieren:
                    if (Ort.IsOrtsnameNull())
                        throw  new ApplicationException (Sprachtools.Translate ("Sie müssen wenigstens ein Ortsnamen angeben"));
                    o.Ortsname = Ort.Ortsname;
                    // Postleitzahl and Vorwahl are read without null checks; on a typed DataSet
                    // row, reading a null column throws StrongTypingException, which fails the row
                    // and writes it to the log.
                    o.PLZ = Ort.Postleitzahl;
                    o.Vorwahl = Ort.Vorwahl;
                    // Land is resolved before Bundesland, so a row with both names unknown is
                    // logged with the Land message.
                    o.LandID = LandIDFinden(Ort.Land);
                    o.BundeslandID = BundesLandIDFinden(Ort.Bundesland);
                    o.Save();
                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception fehler)
                {
                    try
                    {
                        // Reading Ort.Ortsname throws when that column is null, so the inner catch
                        // logs a message without the name instead.
                        fehlerdatei.Hinzufügen(Sprachtools.Translate("Ortsname: ") + Ort.Ortsname + "|" + fehler.Message);
                    }
                    catch
                    {
                        fehlerdatei.Hinzufügen(Sprachtools.Translate("Ortsname nicht bekannt") + "|" + fehler.Message);
                    }
                    User.Current.Datenbankverbindung.Rollback();
                }
                finally
                {
                    if (o != null)
                        o.LeaveEditmode();
                    StammdatenDS.Ort.Rows.RemoveAt(i);
                    i--;
                }
            }
            pd?.CloseDialog(false);
            ZephirEvents.EndCacheEvents(null);
            fehlerdatei.DateiAbschließen();
            return ("Orte.log");
        }

        /// <summary>
        /// Each row yields one Rohstoffpreis from Bezeichnung, pro_Kilogramm and Wert, all read
        /// without null checks, so a null column fails that row and writes it to the log. Returns
        /// "Rohstoffpreise.log".
        /// </summary>
        public static string  ImportiereRohstoffpreise(StammdatenDataSet  StammdatenDS)
        {
            int  Anzahl, Zähler;
            Fehlerdatei  fehlerdatei;

            Anzahl = StammdatenDS.Rohstoffpreis.Rows.Count;
            Zähler = 0;
            fehlerdatei = new Fehlerdatei("Rohstoffpreise.log");
            ProgressDialog3  pd = new ProgressDialog3();
            pd.SetMaximum(Anzahl);
            pd.Show();
            ZephirEvents.BeginCacheEvents();
            for (int  i = 0;  i < StammdatenDS.Rohstoffpreis.Rows.Count; i++)
            {
                pd.Text = Sprachtools.Translate ("Rohstoffpreise erstellen: {0} von {1}", new object[] {Zähler, Anzahl});
                pd.Increment(1);
                Zähler++;
                StammdatenDataSet.RohstoffpreisRow  Zeile = (StammdatenDataSet.RohstoffpreisRow ) StammdatenDS .Rohstoffpreis.Rows[i];
                try
                {
                    User.Current.Datenbankverbindung.BeginTransaction();
                    var r = new RohstoffpreiseGlobalType();
                    r.Bezeichnung = Zeile.Bezeichnung;
                    r.ProKilogramm = Zeile.pro_Kilogramm;
                    r.Wert = Zeile.Wert;
                    r.Save();
                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception fehler)
                {
                    fehlerdatei.Hinzufügen(Sprachtools.Translate("Rohstoffpreis") + "|" + fehler.Message);
                    User.Current.Datenbankverbindung.Rollback();
                }
                finally
                {
                    StammdatenDS .Rohstoffpreis.Rows.RemoveAt(i);
                    i--;
                }
            }
            pd?.CloseDialog(false);
            ZephirEvents.EndCacheEvents(null);
            fehlerdatei.DateiAbschließen();
            return ("Rohstoffpreise.log");
        }

        /// <summary>
        /// Each row yields one Termin. Betreff must be present, and the optional columns are copied
        /// only when they are not null. Returns "Termine.log".
        /// </summary>
        public static string  ImportiereTermine( StammdatenDataSet  StammDS)
        {
            Fehlerdatei  fehlerdatei;

            fehlerdatei = new Fehlerdatei("Termine.log");
            //der eigentliche Import:
            int  Anzahl, Zähler;
            Anzahl = StammDS.Termine.Rows.Count;
            Zähler = 0;
            ProgressDialog3  pd = new ProgressDialog3();
            pd.SetMaximum(Anzahl);
            pd.Show();
            ZephirEvents.BeginCacheEvents();
            for (int  i = 0;  i < StammDS.Termine.Rows.Count; i++)
            {
                pd.Text = Sprachtools.Translate ("Termine erstellen: {0} von {1}", new object[] {Zähler, Anzahl});
                pd.Increment(1);
                Zähler++;
                StammdatenDataSet.TermineRow  Zeile = (StammdatenDataSet.TermineRow ) StammDS.Termine.Rows[i];
                TerminGlobal  Ter = null;
                try
                {
                    User.Current.Datenbankverbindung.BeginTransaction();
                    Ter = new TerminGlobal(User.Current);
                    Ter.QueryEditmode();

                    //Konvertieren:
                    if (Zeile.IsBetreffNull())
                        throw  new ApplicationException (Sprachtools.Translate ("Sie müssen einen Betreff angeben"));
                    if ( !Zeile.IsBemerkungNull())
                        Ter.Bemerkungen = Zeile.Bemerkung;
                    // Without a reminder date, the reminder time is set to DateTime.MaxValue.
                    if ( !Zeile.IsDatum_der_ErinnerungNull())
                        Ter.TerminErinnerung = (ZephirDate)Zeile.Datum_der_Erinnerung;
                    else
                        Ter.TerminErinnerung = (ZephirDate)DateTime.MaxValue;
                    if ( !Zeile.IsDringlichkeitNull())
                        Ter.Dringlichkeit = Zeile.Dringlichkeit;
                    if ( !Zeile.IsErinnerungNull())
                        Ter.Erinnerung = Zeile.Erinnerung;
                    if ( !Zeile.IsErledigtNull())
                        Ter.Erledigt = Zeile.Erledigt;
                    if ( !Zeile.IsPeriodischNull())
                        Ter.Periodisch = Zeile.Periodisch;

                    if ( !Zeile.IsPrioritätNull())
                    {
                        // The priority text is matched case-insensitively against the Bezeichnung
                        // of Hoch and Mittel by upper-casing both sides; any other text, including
                        // an empty one, becomes Niedrig. With a null column the Termin keeps its
                        // default priority.
                        if (Zeile.Priorität.ToUpper() == TermineControlGlobal.Priorität.Hoch.Bezeichnung.ToUpper())
                            Ter.Priorität = TermineControlGlobal.Priorität.Hoch;
                        else if (Zeile.Priorität.ToUpper() == TermineControlGlobal.Priorität.Mittel.Bezeichnung.ToUpper())
                            Ter.Priorität = TermineControlGlobal.Priorität.Mittel;
                        else
                            Ter.Priorität = TermineControlGlobal.Priorität.Niedrig;
                    }
                    if ( !Zeile.IsWarnsignal_der_ErinnerungNull())
                        Ter.Sound = Zeile.Warnsignal_der_Erinnerung;

                    if ( !Zeile.IsTeilnehmertypNull())
                    {
                        // The participant type uses the same matching against four types; unknown
                        // text becomes Kein, and a null column leaves the default type.
                        if (Zeile.Teilnehmertyp.ToUpper() == TeilnehmerTyp.PersonalBewerber.Bezeichnung.ToUpper())
                            Ter.TeilnehmerTyp = TeilnehmerTyp.PersonalBewerber;
                        else if (Zeile.Teilnehmertyp.ToUpper() == TeilnehmerTyp.LieferantHersteller.Bezeichnung.ToUpper())
                            Ter.TeilnehmerTyp = TeilnehmerTyp.LieferantHersteller;
                        else if (Zeile.Teilnehmertyp.ToUpper() == TeilnehmerTyp.Leiharbeiter.Bezeichnung.ToUpper())
                            Ter.TeilnehmerTyp = TeilnehmerTyp.Leiharbeiter;
                        else if (Zeile.Teilnehmertyp.ToUpper() == TeilnehmerTyp.KundeInteressent.Bezeichnung.ToUpper())
                            Ter.TeilnehmerTyp = TeilnehmerTyp.KundeInteressent;
                        else
                            Ter.TeilnehmerTyp = TeilnehmerTyp.Kein;
                    }

                    // Begin and end both take the calendar day from Datum and only the time of day
                    // from Uhrzeit and Uhrzeit_Ende, so Uhrzeit 09:30 and Uhrzeit_Ende 11:00 give
                    // begin 09:30 and end 11:00 on the Datum day. These three columns are read
                    // without null checks, so a null one fails the row.
                    Ter.TerminBeginn = Zeile.Datum.Date.Add(Zeile.Uhrzeit.TimeOfDay);
                    Ter.TerminEnde = Zeile.Datum.Date.Add(Zeile.Uhrzeit_Ende.TimeOfDay);
                    Ter.Save();
                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception fehler)
                {
                    try
                    {
                        // Zeile.Betreff throws when the column is null, which is the case that
                        // already failed the row above, so the fallback logs without the subject.
                        fehlerdatei.Hinzufügen(Sprachtools.Translate("Betreff: ") + Zeile.Betreff + "|" + fehler.Message);
                    }
                    catch
                    {
                        fehlerdatei.Hinzufügen(Sprachtools.Translate("Betreff ist nicht bekannt") + "|" + fehler.Message);
                    }

                    User.Current.Datenbankverbindung.Rollback();
                }
                finally
                {
                    if (Ter != null )
                        Ter.LeaveEditmode();
                    StammDS .Termine.Rows.RemoveAt(i);
                    i--;
                }
            }
            pd?.CloseDialog(false);
            ZephirEvents.EndCacheEvents(null);
            fehlerdatei.DateiAbschließen();
            return ("Termine.log");
        }

        /// <summary>
        /// Returns the LandID of the first land row whose aLandname equals the given name; with no
        /// match it throws an ApplicationException.
        /// </summary>
        private static int LandIDFinden(string  Landname)
        {
            IList  IDs;

            IDs = User.Current.Datenbankverbindung.getSingleColumn_Raw("SELECT LandID FROM land WHERE aLandname=" + DbTools.ValueToDBValue(Landname));
            if (IDs.Count > 0)
                return (Convert.ToInt32(IDs[0]));
            else
                throw  new ApplicationException (Sprachtools.Translate ("Das angegebene Land konnte nicht gefunden werden."));
        }
    }
}
