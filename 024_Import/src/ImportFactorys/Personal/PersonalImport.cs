/*
 * Imports staff records from a typed dataset into the personnel module, one record per database
 * transaction, and reports failures in a log file whose name it returns. ImportPersonal walks the
 * Personal table row by row under a progress dialog and maps each non-null column onto a new
 * PersonalModul.Personal. Some columns (salutation, health insurer, title) are first resolved to
 * IDs in lookup tables, and a new lookup row is inserted when no match exists. A failing row is
 * logged and rolled back without stopping the loop. The event-cache calls bracket the whole loop
 * and must stay paired.
 */
using System;
using System.Text;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using Import.DataSetKlassen.Personal;
using WindowsControlLibrary.Benutzerverwaltung;
using PersonalModul;
using WindowsControlLibrary.Misc;

namespace Import.ImportFactorys.Personal
{
    public class PersonalImport
    {
        /// <summary>
        /// Consumes the table: each row is removed in the finally block whether it was saved or
        /// not, so the table is empty when the loop ends. Returns the name of the error log written
        /// via Fehlerdatei.
        /// </summary>
        public static string ImportPersonal(PersonalDataSet PersonalDS)
        {
            // Captured once before rows start being removed, because Rows.Count shrinks during the
            // loop and cannot serve as the total shown in the progress text.
            int Gesammt = PersonalDS.Personal.Rows.Count;
            int Akt = 0;
            // Collects one line per failed row; the same name is returned to the caller at the
            // end.
            Fehlerdatei fd = new Fehlerdatei("Personal.log");
            ProgressDialog3 p3 = new ProgressDialog3();
            p3.SetMaximum(Gesammt);
            p3.Show();
            // Paired with EndCacheEvents after the loop, so event handling stays cached for the
            // whole import.
            WindowsControlLibrary.Misc.ZephirEvents.BeginCacheEvents();
            // Because the finally block removes row i and then decrements i, i is back at 0 on
            // every pass. The loop always reads the first remaining row and ends once the table is
            // empty.
            for (int i = 0; i < PersonalDS.Personal.Rows.Count; i++)
            {
                // Akt is incremented only after the text is built, so the first row shows "0 von
                // N" and the last shows "N-1 von N".
                p3.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Personal erstellen: {0} von {1}", Akt, Gesammt);
                p3.Increment(1);
                Akt++;
                PersonalDataSet.PersonalRow PersonalRow = (PersonalDataSet.PersonalRow)PersonalDS.Personal.Rows[i];
                PersonalModul.Personal pers = null;
                WindowsControlLibrary.AnschriftControls.Anschrift anschr = null;
                try
                {
                    // Each row gets its own transaction: it is committed after pers.Save, or
                    // rolled back in the catch block so that a bad row leaves no partial data
                    // behind.
                    User.Current.Datenbankverbindung.BeginTransaction();
                    pers = new PersonalModul.Personal();
                    // Puts the new record into edit mode. The matching LeaveEditmode call is in
                    // the finally block, guarded by the null check in case the constructor failed.
                    pers.QueryEditmode();
                    // Personalnummer is the only required column; throwing here sends the row
                    // straight to the catch block, where it is logged and rolled back.
                    if (PersonalRow.IsPersonalnummerNull())
                    {
                        throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Sie müssen mindestens eine Personalnummer angeben"));
                    }
                    pers.Nummer = PersonalRow.Personalnummer;
                    string[] temp = null;
                    if (!PersonalRow.IsNachnameNull())
                    {
                        // A surname column may hold "Name,Vorname" or "Name.Vorname". For example
                        // "Müller,Hans" gives Name "Müller" and Vorname "Hans". Only the first two
                        // parts of the split are used.
                        if (PersonalRow.Nachname.IndexOf(',') >= 0)
                        {
                            temp = PersonalRow.Nachname.Split(',');
                            pers.Name = temp[0];
                            pers.Vorname = temp[1];
                        }
                        else if (PersonalRow.Nachname.IndexOf('.') >= 0)
                        {
                            temp = PersonalRow.Nachname.Split('.');
                            pers.Name = temp[0];
                            pers.Vorname = temp[1];
                        }
                        else
                        {
                            pers.Name = PersonalRow.Nachname;
                        }
                    }
                    if (!PersonalRow.IsVornameNull())
                    {
                        // The first-name column is read the other way round: "Hans,Müller" gives
                        // Vorname "Hans" and Name "Müller". Because it runs after the surname
                        // block, a separator here overwrites both names set from Nachname.
                        if (PersonalRow.Vorname.IndexOf(',') >= 0)
                        {
                            temp = PersonalRow.Vorname.Split(',');
                            pers.Name = temp[1];
                            pers.Vorname = temp[0];
                        }
                        else if (PersonalRow.Vorname.IndexOf('.') >= 0)
                        {
                            temp = PersonalRow.Vorname.Split('.');
                            pers.Name = temp[1];
                            pers.Vorname = temp[0];
                        }
                        else
                        {
                            pers.Vorname = PersonalRow.Vorname;
                        }
                    }
                    if (!PersonalRow.IsAnredeNull())
                    {
                        pers.Anrede = PersonalRow.Anrede;
                        // Salutation lookup is an exact text match, unlike the insurer and title
                        // lookups below, which compare in upper case.
                        string anredequery = "SELECT AnredeID FROM anrede WHERE aAnrede='" + DatabaseLibrary.DbTools.EscapeFullText(PersonalRow.Anrede) + "'";
                        using (System.Data.IDataReader reader = User.Current.Datenbankverbindung.getResultReader(anredequery))
                        if (reader != null && reader.Read())
                        {
                            pers.AnredeID = reader.GetInt32(0);
                        }
                        else
                        {
                            using (System.Data.IDataReader reader2 = User.Current.Datenbankverbindung.getResultReader("SELECT MAX(AnredeID) FROM Anrede"))
                            {
                                if (reader2 != null && reader2.Read())
                                {
                                    // A missing salutation is added with the next ID after the
                                    // current maximum. For example, a maximum of 7 inserts ID 8,
                                    // and that ID is assigned to the record.
                                    int anredeid = reader2.GetInt32(0) + 1;
                                    User.Current.Datenbankverbindung.nonquery("INSERT INTO Anrede(AnredeID,aAnrede) VALUES (" + anredeid.ToString() + ", '" + DatabaseLibrary.DbTools.EscapeFullText(PersonalRow.Anrede) + "')");
                                    pers.AnredeID = anredeid;
                                }
                            }
                        }
                    }
                    // The address is built as its own object and saved before being copied into
                    // the record with Übernehmen. Empty address columns are left at the object's
                    // defaults.
                    anschr = new WindowsControlLibrary.AnschriftControls.Anschrift(User.Current);
                    if (!PersonalRow.IsStraßeNull())
                    {
                        anschr.Straße = PersonalRow.Straße;
                    }
                    if (!PersonalRow.IsOrtNull())
                    {
                        anschr.Ort = PersonalRow.Ort;
                    }
                    if (!PersonalRow.IsPostleitzahlNull())
                    {
                        anschr.Plz = PersonalRow.Postleitzahl;
                    }
                    anschr.Save();
                    pers.Anschrift.Übernehmen(anschr);

                    if (!PersonalRow.IsTelefon_VorwahlNull())
                    {
                        pers.Vorw = PersonalRow.Telefon_Vorwahl;
                    }

                    if (!PersonalRow.IsTelefonNull())
                    {
                        pers.Tel = PersonalRow.Telefon;
                    }

                    if (!PersonalRow.IsGeburtstagNull())
                    {
                        pers.Geburtstag = PersonalRow.Geburtstag;
                    }

                    if (!PersonalRow.IsEintrittNull())
                    {
                        pers.EintrittsDatum = PersonalRow.Eintritt;
                    }

                    if (!PersonalRow.IsAustrittNull())
                    {
                        pers.AustrittsDatum = PersonalRow.Austritt;
                    }

                    if (!PersonalRow.IsRentenversicherungsnummerNull())
                    {
                        pers.RentenversNr = PersonalRow.Rentenversicherungsnummer;
                    }

                    if (!PersonalRow.IsSteuerIDNull())
                    {
                        pers.SteuerID = PersonalRow.SteuerID;
                    }

                    if (!PersonalRow.IsSteuerklasseNull())
                    {
                        pers.SteuerKlasse = PersonalRow.Steuerklasse;
                    }

                    if (!PersonalRow.Is_Lohnkosten_pro_min_Null())
                    {
                        pers.Lohnkosten_min = PersonalRow._Lohnkosten_pro_min_;
                    }

                    if (!PersonalRow.IsStundenlohnNull())
                    {
                        pers.StundenLohn = PersonalRow.Stundenlohn;
                    }

                    if (!PersonalRow.IsMatchcodeNull())
                    {
                        pers.Matchcode = PersonalRow.Matchcode;
                    }

                    if (!PersonalRow.Is_E_MailNull())
                    {
                        pers.Email = PersonalRow._E_Mail;
                    }

                    if (!PersonalRow.IsMobil_Vorwahl_privatNull())
                    {
                        pers.PrivHandyVorw = PersonalRow.Mobil_Vorwahl_privat;
                    }

                    if (!PersonalRow.IsMobil_privatNull())
                    {
                        pers.PrivHandy = PersonalRow.Mobil_privat;
                    }

                    if (!PersonalRow.IsTelefon_Vorwahl_privatNull())
                    {
                        pers.PrivVorw = PersonalRow.Telefon_Vorwahl_privat;
                    }

                    if (!PersonalRow.IsTelefon_PrivatNull())
                    {
                        pers.PrivTel = PersonalRow.Telefon_Privat;
                    }

                    if (!PersonalRow.IsEmail_privatNull())
                    {
                        pers.PrivEmail = PersonalRow.Email_privat;
                    }

                    if (!PersonalRow.IsWeb_privatNull())
                    {
                        pers.Web = PersonalRow.Web_privat;
                    }

                    if (!PersonalRow.IsFax_privatNull())
                    {
                        pers.PrivFax = PersonalRow.Fax_privat;
                    }

                    if (!PersonalRow.IsFax_Vorwahl_privatNull())
                    {
                        pers.PrivFaxVorw = PersonalRow.Fax_Vorwahl_privat;
                    }

                    if (!PersonalRow.IsSozialversicherungsnummerNull())
                    {
                        pers.SozialversNr = PersonalRow.Sozialversicherungsnummer;
                    }

                    if (!PersonalRow.IsGefahrentarifstelleNull())
                    {
                        pers.Gefahrtarifstelle = PersonalRow.Gefahrentarifstelle;
                    }

                    if (!PersonalRow.IsKinderNull())
                    {
                        // Only "*", "J", "1" and "Y" count as yes. Any other value, including "N",
                        // leaves KinderVorhanden at its default rather than setting it to false.
                        switch (PersonalRow.Kinder)
                        {
                            case "*":
                            case "J":
                            case "1":
                            case "Y":
                                pers.KinderVorhanden = true;
                                break;

                            default:
                                break;
                        }

                    }

                    if (!PersonalRow.IsKrankenkasseNull())
                    {
                        // Insurer names are matched case-insensitively by upper-casing both sides.
                        // For example, "aok" in the file matches "AOK" in the table.
                        string krankenkassequery = "SELECT KrankenkasseID FROM Krankenkasse WHERE UPPER(aKrankenkasse)='" + DatabaseLibrary.DbTools.EscapeFullText(PersonalRow.Krankenkasse).ToUpper() + "'";
                        using (System.Data.IDataReader reader = User.Current.Datenbankverbindung.getResultReader(krankenkassequery))
                        if (reader != null && reader.Read())
                        {
                            pers.KrankenkasseID = reader.GetInt32(0);
                        }
                        else
                        {
                            using (System.Data.IDataReader reader2 = User.Current.Datenbankverbindung.getResultReader("SELECT MAX(KrankenkasseID) FROM Krankenkasse"))
                            {
                                if (reader2 != null && reader2.Read())
                                {
                                    int krankenkasseid = reader2.GetInt32(0) + 1;
                                    // This insert lists no column names, so the values must match
                                    // the table's column order: ID, name and the current client's
                                    // LandID.
                                    User.Current.Datenbankverbindung.nonquery("INSERT INTO Krankenkasse Values(" + krankenkasseid.ToString() + ", '" + DatabaseLibrary.DbTools.EscapeFullText(PersonalRow.Krankenkasse) + "', " + User.Current.Mandant.LandID.ToString() + ")");
                                    pers.KrankenkasseID = krankenkasseid;
                                }
                            }
                        }
                    }

                    if (!PersonalRow.IsTitelNull())
                    {
                        // Titles are matched case-insensitively. On a match, the stored spelling
                        // from the table is used instead of the file's spelling.
                        string tquery = "SELECT TitelID, aTitel FROM Titel WHERE UPPER(aTitel)='" + DatabaseLibrary.DbTools.EscapeFullText(PersonalRow.Titel).ToUpper() + "'";
                        using (System.Data.IDataReader reader = User.Current.Datenbankverbindung.getResultReader(tquery))
                        if (reader != null && reader.Read())
                        {
                            pers.TitelID = reader.GetInt32(0);
                            pers.Titel = reader.GetString(1);
                        }
                        else
                        {
                            using (System.Data.IDataReader reader2 = User.Current.Datenbankverbindung.getResultReader("SELECT MAX(TitelID) FROM Titel"))
                            {
                                if (reader2 != null && reader2.Read())
                                {
                                    int titelid = reader2.GetInt32(0) + 1;
                                    User.Current.Datenbankverbindung.nonquery("INSERT INTO Titel(TitelID,aTitel) VALUES (" + titelid.ToString() + ", '" + DatabaseLibrary.DbTools.EscapeFullText(PersonalRow.Titel) + "')");
                                    pers.TitelID = titelid;
                                    // For a newly inserted title, the record takes the spelling
                                    // exactly as it appears in the import file.
                                    pers.Titel = PersonalRow.Titel;
                                }
                            }
                        }
                    }



                    #region ausweisdaten
                    if (!PersonalRow.IsAusweisnummerNull())
                    {
                        pers.DokumentNR = PersonalRow.Ausweisnummer;
                    }

                    if (!PersonalRow.IsAusweistypNull())
                    {
                        // Only document types 0 to 3 are accepted. Any other value is ignored, and
                        // the document type stays unset.
                        if (PersonalRow.Ausweistyp > -1 && PersonalRow.Ausweistyp < 4)
                        {
                            pers.Dokart = WindowsControlLibrary.Belege.DokArt.GetByID(PersonalRow.Ausweistyp);
                        }
                    }
                    #endregion

                    #region bankdaten
                    // A bank connection is created only if there is account data (an account
                    // number that is non-blank after trimming, or a non-empty IBAN) and also bank
                    // identification (a non-blank SWIFT or bank code). If either part is missing,
                    // no bank data is imported.
                    if (!PersonalRow.IsKontonummerNull() || !PersonalRow.IsIBANNull())
                    {
                        string kontonummer = PersonalRow.IsKontonummerNull() ? "" : PersonalRow.Kontonummer;
                        string iban = PersonalRow.IsIBANNull() ? "" : PersonalRow.IBAN;
                        if (kontonummer.Trim() != "" || iban != "")
                        {
                            if (!PersonalRow.IsBankleitzahlNull() || !PersonalRow.IsSWIFTNull())
                            {
                                string swift = PersonalRow.IsSWIFTNull() ? "" : PersonalRow.SWIFT;
                                string bankleitzahl = PersonalRow.IsBankleitzahlNull() ? "" : PersonalRow.Bankleitzahl;
                                if (swift.Trim() != "" || bankleitzahl.Trim() != "")
                                {
                                    // The new Bankverbindung is constructed with the record's
                                    // Bankverbindungen collection. It is not added anywhere else
                                    // in this method.
                                    WindowsControlLibrary.BankenControls.KontenControls.Bankverbindung b = new WindowsControlLibrary.BankenControls.KontenControls.Bankverbindung(pers.Bankverbindungen);
                                    b.Kontonummer = kontonummer ?? "";
                                    b.IBAN = iban ?? "";
                                    if (!PersonalRow.IsKontotypNull())
                                    {
                                        // Account types other than 1 and 2 are ignored, leaving
                                        // the Bankverbindung default in place.
                                        if (PersonalRow.Kontotyp == 1 || PersonalRow.Kontotyp == 2)
                                        {
                                            b.Kontotyp = PersonalRow.Kontotyp;
                                        }
                                    }
                                    // The bank code takes precedence. SWIFT is used to find or
                                    // create the bank only when no bank code is present, and each
                                    // value goes into a different parameter position of
                                    // LadenOderErstellen.
                                    if (!PersonalRow.IsBankleitzahlNull())
                                    {
                                        b.Bank = WindowsControlLibrary.BankenControls.Bank.LadenOderErstellen(PersonalRow.Bankleitzahl, null, null, null, null, null, null, null, null);
                                    }
                                    else if (!PersonalRow.IsSWIFTNull())
                                    {
                                        b.Bank = WindowsControlLibrary.BankenControls.Bank.LadenOderErstellen(null, null, null, null, null, null, null, null, PersonalRow.SWIFT);
                                    }
                                }
                            }
                        }
                    }

                    #endregion
                    if (!PersonalRow.IsArbeitskraft_in_PPSNull())
                    {
                        // Uses the same yes-values as the children flag. Only these values switch
                        // on creation of a PPS worker; anything else leaves the flag unchanged.
                        switch (PersonalRow.Arbeitskraft_in_PPS)
                        {
                            case "*":
                            case "J":
                            case "1":
                            case "Y":
                                pers.PPSArbeitskraftAnlegen = true;
                                break;

                            default:
                                break;
                        }

                    }
                    // Save comes after every field and lookup ID has been set. Commit follows only
                    // if Save did not throw.
                    pers.Save();
                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception ex)
                {
                    try
                    {
                        // The log line has the form "Personalnummer: 4711|message". If the row had
                        // no Personalnummer, reading it throws again here, and the fallback below
                        // logs the row without a number.
                        fd.Hinzufügen(WindowsControlLibrary.Globalization.Sprachtools.Translate("Personalnummer: ") + PersonalRow.Personalnummer.ToString() + "|" + ex.Message);
                    }
                    catch (Exception)
                    {
                        fd.Hinzufügen(WindowsControlLibrary.Globalization.Sprachtools.Translate("Personalnummer nicht bekannt") + "|" + ex.Message);
                    }
                    // Rolls back every write made for this row, including lookup rows inserted
                    // above, before the next row starts.
                    User.Current.Datenbankverbindung.Rollback();
                }
                finally
                {
                    if (pers != null)
                    {
                        pers.LeaveEditmode();
                    }
                    // Removing the row and decrementing i keeps the index on the new first row.
                    // Without the decrement, every second row would be skipped.
                    PersonalDS.Personal.Rows.RemoveAt(i);
                    i--;
                }
            }
            WindowsControlLibrary.Misc.ZephirEvents.EndCacheEvents();
            // p3 is always assigned at the top of the method, so this check passes whenever the
            // loop has finished normally.
            if (p3 != null)
            {
                p3.CloseDialog(false);
            }
            // Finishes the log file after all rows, then returns the same file name that was
            // passed to the Fehlerdatei constructor.
            fd.DateiAbschließen();
            return "Personal.log";
        }
    }
}
