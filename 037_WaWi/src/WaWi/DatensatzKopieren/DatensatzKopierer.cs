/*
 * Creates new contact (Ansprechpartner), business partner (Geschäftspartner) and staff (Personal)
 * records as copies of existing ones. Each method creates the target object and assigns its fields
 * one by one from the source. Most methods also re-add the source's categories by ID and label,
 * and most of them save the result; one overload leaves saving to the caller. Copies that produce
 * a business partner also create a contact under it by calling this class's contact-copy methods
 * with the new partner as host, before the partner itself is saved.
 * Geschäftspartner2Geschäftspartner returns null when the license check refuses a new partner.
 */
using System;
using FiBuModul.Base;
using PersonalModul;
using WindowsControlLibrary.BankenControls.KontenControls;
using WindowsControlLibrary.KategorienControls;

namespace WaWi.DatensatzKopieren
{
    using WaWi.Geschäftspartner.Ansprechpartner;
    using WaWi.Geschäftspartner;

    /// <summary>
    /// Diese Klasse stellt Methoden zur Verfügung, die nach dem Prinzip des 
    /// Ableitens oder Übergebens Kopierten Datensätze erstellen
    /// </summary>
    public sealed class DatensatzKopierer
    {
        #region Konstruktor
        /// <summary>
        /// The constructor is private and every member is static, so the class is never
        /// instantiated and callers use the copy methods directly.
        /// </summary>
        private DatensatzKopierer()
        { }
        #endregion

        #region Methoden
        #region Ansprechpartner
        #region Ansprechpartner zu Ansprechpartner
        /// <summary>
        /// erstellt einen neuen Ansprechpartner, dessen Daten von einem bestehenden Ansprachpartner übernommen werden
        /// </summary>
        /// <param name="Ansp">der bestehende Ansprechpartner, der kopiert werden soll</param>
        /// <param name="AnsprechpartnerHost">der Ansprechpartner-Host des Ansprechpartners, zu dem kopiert wird</param>
        /// <returns>einen Ansprechpartner</returns>
        public static Ansprechpartner Ansprechpartner2Ansprechpartner(Ansprechpartner Ansp, Geschäftspartner AnsprechpartnerHost)
        {
            // Ansprechpartner erstellen
            Ansprechpartner a = new Ansprechpartner(AnsprechpartnerHost);

            // Daten kopieren
            // Personen-Daten
            a.Vorname = Ansp.Vorname;
            a.Nachname = Ansp.Nachname;
            // eventuell veraltete Firmendaten sind im Ansprechpartner gespeichert und müssen entsprechend kopiert werden
            a.FirmBez1 = Ansp.FirmBez1;
            a.FirmBez2 = Ansp.FirmBez2;
            a.FirmBez3 = Ansp.FirmBez3;

            // Anschrift kopieren
            a.Anschrift.Übernehmen(Ansp.Anschrift);
            #region Kommunikationsdaten
            // BetreuerID is carried over unchanged, so the copy keeps the same assigned staff
            // member as the source contact.
            a.BetreuerID = Ansp.BetreuerID;
            a.EMail = Ansp.EMail;
            a.Fax = Ansp.Fax;
            a.FaxVorw = Ansp.FaxVorw;
            a.ImageData = Ansp.ImageData;

            a.Handy = Ansp.Handy;
            a.HandyVorw = Ansp.HandyVorw;
            a.Notizen = Ansp.Notizen;
            a.Telefon = Ansp.Telefon;
            a.Vorw = Ansp.Vorw;
            #endregion
            #region Ansprechpartnerdaten

            // Salutation, language and title are copied both as display values and as their IDs,
            // so each pair stays as it is in the source.
            a.Anrede = Ansp.Anrede;
            a.AnredeID = Ansp.AnredeID;
            a.Funktion = Ansp.Funktion;
            a.Geburtstag = Ansp.Geburtstag;
            a.MailSperre = Ansp.MailSperre;
            a.PerEmail = Ansp.PerEmail;
            a.PerFax = Ansp.PerFax;
            a.PostSperre = Ansp.PostSperre;
            a.Sprache = Ansp.Sprache;
            a.SprachID = Ansp.SprachID;
            a.Titel = Ansp.Titel;
            a.TitelID = Ansp.TitelID;

            //versand

            if (a.Firma.Typ == Ansp.Firma.Typ)
                a.VersandInfo = Ansp.VersandInfo;

            #endregion
            #region Kategorien
            // Kategorien übernehmen
            foreach (Kategorie k in Ansp.KategorienListe.Items)
            {
                // Categories are re-added through Add with the source's ID and label, not by
                // sharing the Kategorie objects, so the new record gets its own list entries. A
                // source with no categories leaves the list as the constructor created it.
                a.KategorienListe.Add(k.KategorienID, k.Bezeichnung);
            }
            #endregion

            // wenn bei a das Geschäftspartners-Typ gleich dem des zu kopierenden Ansprechpartners dann übernehmen
            if (a.Firma.Typ == Ansp.Firma.Typ)
            {
                #region Versanditems
                // The dispatch flags are taken over only when the new contact's Firma has the same
                // Typ as the source contact's Firma. If the two Typ values differ, the flags keep
                // whatever the new Ansprechpartner starts with.
                a.VersandInfo = Ansp.VersandInfo;
                a.Rueckgabe = Ansp.Rueckgabe;
                a.Rechnung = Ansp.Rechnung;
                a.Mahnung = Ansp.Mahnung;
                a.Lieferschein = Ansp.Lieferschein;
                a.Gutschrift = Ansp.Gutschrift;
                a.Angebot = Ansp.Angebot;
                a.Auftrag = Ansp.Auftrag;
                a.Beistellung = Ansp.Beistellung;
                #endregion
            }

            // speichern
            a.Save();

            // The returned contact is already saved. Geschäftspartner2Geschäftspartner relies on
            // this: it changes the flags afterwards and saves the contact again.
            return a;
        }
        #endregion
        #region Ansprechpartner zu Geschäftspartner
        /// <summary>
        /// erstellt einen neuen Geschäftspartner, dessen Daten von einer bestehenden Ansprechpartner übernommen werden
        /// </summary>
        /// <param name="Ansp">der bestehende Ansprechpartner, der kopiert werden soll</param>
        /// <returns>einen Geschäftspartner</returns>
        public static Geschäftspartner Ansprechpartner2Geschäftspartner(Ansprechpartner Ansp, GeschäftspartnerTyp Typ)
        {
            // Geschäftspartner erstellen
            // Typ ist übergeben worden
            Geschäftspartner g = Geschäftspartner.CreateGeschäftspartner(Typ);

            // Daten kopieren
            // Personen-Daten
            g.FirmBez1 = Ansp.FirmBez1;
            g.FirmBez2 = Ansp.FirmBez2;
            g.FirmBez3 = Ansp.FirmBez3;
            // Anschrift kopieren
            g.Anschrift.Übernehmen(Ansp.Anschrift);
            #region Kommunikationsdaten
            // Field names differ between the two types. The contact's EMail, Handy, HandyVorw and
            // Vorw go to the partner's Email, Mobil, MobilVorw and TelefonVorw.
            g.BetreuerID = Ansp.BetreuerID;
            g.Email = Ansp.EMail;
            g.Fax = Ansp.Fax;
            g.FaxVorw = Ansp.FaxVorw;
            g.ImageData = Ansp.ImageData;

            g.Mobil = Ansp.Handy;
            g.MobilVorw = Ansp.HandyVorw;
            g.Notizen = Ansp.Notizen;
            g.Telefon = Ansp.Telefon;
            g.TelefonVorw = Ansp.Vorw;
            #endregion
            // The currency comes from the partner that owns the source contact (Ansp.Firma), not
            // from the contact itself.
            g.WaehrungID = Ansp.Firma.WaehrungID;

            // den Ansprechpartner des Geschäftspartners kopieren
            Ansprechpartner2Ansprechpartner(Ansp, g).Save();
            // The contact copy is created with g as its host before g is saved. This puts the
            // person's Vorname and Nachname, which are not assigned to the partner, on that
            // contact.
            g.Save();

            return g;

        }
        #endregion
        #region Geschäftspartner zu Ansprechpartner

        /// <summary>
        /// erstellt einen neuen Ansprechpartner, dessen Daten von einem bestehenden Geschäftspartner übernommen werden
        /// </summary>
        /// <param name="GP">der bestehende Geschäftspartner, der kopiert werden soll</param>
        /// <returns>einen Ansprechpartner</returns>
        /// <param name="AnsprechpartnerHost">der Ansprechpartner-Host des Ansprechpartners, zu dem kopiert werden soll</param>
        public static Ansprechpartner Geschäftspartner2Ansprechpartner(Geschäftspartner GP, Geschäftspartner AnsprechpartnerHost)
        {
            // Copies categories and saves the contact, the same as calling the longer overload
            // with both flags true.
            return Geschäftspartner2Ansprechpartner(GP, AnsprechpartnerHost, true, true);
        }

        /// <summary>
        /// With AutoSave false, the contact is returned unsaved and the caller must call Save. With
        /// KategorienKopieren false, its category list stays as the constructor created it. No
        /// names, notes or dispatch flags are copied here.
        /// </summary>
        public static Ansprechpartner Geschäftspartner2Ansprechpartner(Geschäftspartner GP, Geschäftspartner AnsprechpartnerHost, bool KategorienKopieren, bool AutoSave)
        {
            // Ansprechpartner erstellen
            Ansprechpartner a = new Ansprechpartner(AnsprechpartnerHost);

            // Daten kopieren
            // Personen-Daten
            a.FirmBez1 = GP.FirmBez1;
            a.FirmBez2 = GP.FirmBez2;
            a.FirmBez3 = GP.FirmBez3;
            // Anschrift kopieren
            a.Anschrift.Übernehmen(GP.Anschrift);
            #region Kommunikationsdaten
            // Partner field names map back to contact names: Email to EMail, Mobil to Handy,
            // MobilVorw to HandyVorw and TelefonVorw to Vorw.
            a.BetreuerID = GP.BetreuerID;
            a.EMail = GP.Email;
            a.Fax = GP.Fax;
            a.FaxVorw = GP.FaxVorw;
            a.ImageData = GP.ImageData;

            a.Handy = GP.Mobil;
            a.HandyVorw = GP.MobilVorw;
            a.Telefon = GP.Telefon;
            a.Vorw = GP.TelefonVorw;
            #endregion
            #region Kategorien
            // Kategorien übernehmen
            if (KategorienKopieren)
            {
                foreach (Kategorie k in GP.KategorienListe.Items)
                {
                    a.KategorienListe.Add(k.KategorienID, k.Bezeichnung);
                }
            }
            #endregion

            if (AutoSave)
            {
                // speichern
                a.Save();
            }

            return a;
        }

        /// <summary>
        /// erstellt einen neuen Geschäftspartner, dessen Daten von einem bestehenden Geschäftspartner übernommen werden
        /// </summary>
        /// <param name="GP">der bestehende Geschäftspartner, der kopiert werden soll</param>
        /// <returns>einen Geschäftspartner</returns>
        /// <remarks>Der anuell die Anlage von Geschäftspartner überprüft, wird hier auch auf Überschreiten der Höchstgrenze geprüft!</remarks>
        public static Geschäftspartner Geschäftspartner2Geschäftspartner(Geschäftspartner GP, GeschäftspartnerTyp Typ)
        {
            // es darf keine Anlage stattfinden, wenn der User es seinen Lizenz-Einschränkungen nicht erlaubt
            if (GeschäftspartnerFormular.CheckDemoConstraints(Typ))
                return null;

            // Execution only gets here when CheckDemoConstraints returned false; otherwise the
            // method has already returned null, so callers must handle a null result. The source's
            // Typ and Nummer, joined by a space, are passed to CreateGeschäftspartner. For a Typ
            // that prints as X and a Nummer of 1001, the string is "X 1001".
            String Num = GP.Typ + " " + GP.Nummer;

            Geschäftspartner g = Geschäftspartner.CreateGeschäftspartner(Typ, Num);
            #region kopieren der Daten

            // Firmendaten
            g.FirmBez1 = GP.FirmBez1;
            g.FirmBez2 = GP.FirmBez2;
            g.FirmBez3 = GP.FirmBez3;
            // Anschrift kopieren
            g.Anschrift.Übernehmen(GP.Anschrift);
            // Betreuer
            g.BetreuerID = GP.BetreuerID;
            // Eigene Nummer
            g.EigeneNummer = GP.EigeneNummer;
            // Kommunikationsdaten
            g.Email = GP.Email;
            g.Web = GP.Web;
            g.Fax = GP.Fax;
            g.FaxVorw = GP.FaxVorw;
            // Billing notes, contact kind and date, cost centre and cost unit, matchcode, VAT
            // calculation mode, sales region and EigeneNummer are copied only in this
            // partner-to-partner method.
            g.FakturaNotizen = GP.FakturaNotizen;
            g.ImageData = GP.ImageData;
            g.Kontaktart = GP.Kontaktart;
            g.KontaktDate = GP.KontaktDate;
            // Kostenstelle und kostenträger
            g.KostenStelleID = GP.KostenStelleID;
            g.KostenTraegerID = GP.KostenTraegerID;
            g.MatchCode = GP.MatchCode;
            g.Mobil = GP.Mobil;
            g.MobilVorw = GP.MobilVorw;
            // mwst Berechnung übernehmen
            g.MwStBerechungsart = GP.MwStBerechungsart;
            g.Notizen = GP.Notizen;
            g.Telefon = GP.Telefon;
            g.TelefonVorw = GP.TelefonVorw;
            // Verkaufsgebiet, Währung
            g.VerkaufsGebietID = GP.VerkaufsGebietID;
            g.WaehrungID = GP.WaehrungID;

            #endregion
            #region Kategorien
            // Kategorien übernehmen
            foreach (Kategorie k in GP.KategorienListe.Items)
            {
                g.KategorienListe.Add(k.KategorienID, k.Bezeichnung);
            }
            #endregion
            // Ansprechpartner übernehmen
            foreach (Ansprechpartner a in GP.Ansprechpartner)
            {
                #region Ansprechpartner
                // Each source contact is copied under the new partner g while g is still unsaved.
                // That call saves the contact and may copy the dispatch flags if the Typ values
                // match. An empty Ansprechpartner collection adds no contacts.
                Ansprechpartner neueransp = Ansprechpartner2Ansprechpartner(a, g);
                // Versandanzeige der Ansp muß rausgenommen werden
                // es soll nur der Haupt-Ansprechpartner die Infos bekommen
                neueransp.VersandInfo = false;
                // All nine dispatch flags are cleared on every copied contact, whatever
                // Ansprechpartner2Ansprechpartner set before.
                neueransp.Rueckgabe = false;
                neueransp.Rechnung = false;
                neueransp.Mahnung = false;
                neueransp.Lieferschein = false;
                neueransp.Gutschrift = false;
                neueransp.Angebot = false;
                neueransp.Auftrag = false;
                neueransp.Beistellung = false;
                // der speicher Befehl muß erfolgen, da diese Änderung sonst beim Partner speichern rausgeschrieben werden
                neueransp.Save();
                #endregion
            }

            // The partner is saved last, after all of its copied contacts have been saved against
            // it.
            g.Save();
            return g;
        }
        #endregion

        #region Personal zu Ansprechpartner
        /// <summary>
        /// Creates and saves a contact under GP from an employee record. The employee's own ID
        /// becomes the contact's BetreuerID, so the copy is assigned to the person it was made
        /// from.
        /// </summary>
        public static Ansprechpartner Personal2Ansprechpartner(Personal Pers, Geschäftspartner GP)
        {
            // Ansprechpartner erstellen
            Ansprechpartner a = new Ansprechpartner(GP);

            // Daten kopieren
            // Personen-Daten
            a.Vorname = Pers.Vorname;
            // Personal keeps the surname in Name, which goes to the contact's Nachname.
            a.Nachname = Pers.Name;

            // Anschrift kopieren
            a.Anschrift.Übernehmen(Pers.Anschrift);
            #region Kommunikationsdaten
            a.BetreuerID = Pers.ID;
            a.EMail = Pers.Email;
            a.Fax = Pers.Fax;
            a.FaxVorw = Pers.FaxVorw;
            a.ImageData = Pers.ImageData;

            a.Handy = Pers.Handy;
            a.HandyVorw = Pers.HandyVorw;
            a.Telefon = Pers.Tel;
            a.Vorw = Pers.Vorw;

            #endregion
            #region generelle Persönliche-Daten

            // Salutation is copied as both Anrede and AnredeID, while the title is copied only as
            // TitelID.
            a.Anrede = Pers.Anrede;
            a.Funktion = Pers.Funktion;
            a.Geburtstag = Pers.Geburtstag;
            a.TitelID = Pers.TitelID;
            a.AnredeID = Pers.AnredeID;

            //bildangabe kommt vermutlich aus PersoBaseClass
            a.ImageData = Pers.ImageData;
            #endregion
            #region Kategorien
            // Kategorien übernehmen
            foreach (Kategorie k in Pers.KategorienListe.Items)
            {
                a.KategorienListe.Add(k.KategorienID, k.Bezeichnung);
            }
            #endregion

            // speichern
            a.Save();

            // Personal2Geschäftspartner ignores this return value and relies on the Save call
            // above.
            return a;
        }
        #endregion
        #region Personal zu Geschäftspartner

        /// <summary>
        /// Turns an employee into a business partner of the given type, with bank accounts,
        /// categories and a contact for the same person, and then saves it.
        /// </summary>
        public static Geschäftspartner Personal2Geschäftspartner(Personal Pers, GeschäftspartnerTyp Typ)
        {
            // Geschäftspartner erstellen
            // Typ ist übergeben worden
            Geschäftspartner g = Geschäftspartner.CreateGeschäftspartner(Typ);

            // Daten kopieren
            // Personen-Daten
            // da der Personaleigene Datensatz keine Firmenadresse hat, muss ein entsprechender Text generiert werden.
            g.FirmBez1 = "Firma " + Pers.VollName;
            // FirmBez1 is built from the full name: for a VollName of "A B" it becomes "Firma A
            // B". The other two name lines are set to empty strings.
            g.FirmBez2 = "";
            g.FirmBez3 = "";


            // Anschrift kopieren
            g.Anschrift.Übernehmen(Pers.Anschrift);
            #region Kommunikationsdaten
            // As in the contact copy, the employee's own ID is stored as BetreuerID.
            g.BetreuerID = Pers.ID;
            g.Email = Pers.Email;
            g.Web = Pers.Web;
            g.Fax = Pers.Fax;
            g.FaxVorw = Pers.FaxVorw;
            g.ImageData = Pers.ImageData;

            g.Mobil = Pers.Handy;
            g.MobilVorw = Pers.HandyVorw;
            g.Telefon = Pers.Tel;
            g.TelefonVorw = Pers.Vorw;

            //bildangabe kommt vermutlich aus PersoBaseClass
            g.ImageData = Pers.ImageData;

            #endregion



            // Bankverbindungen kopieren
            foreach (Bankverbindung item in Pers.Bankverbindungen)
            {
                // Each new account is constructed against g.Bankverbindungen and filled field by
                // field. Standard is included, so an account marked as the default in the source
                // stays marked in the copy. No account is saved on its own.
                Bankverbindung neu = new Bankverbindung(g.Bankverbindungen);
                #region bankdaten
                neu.Bank = item.Bank;
                neu.Bemerkung = item.Bemerkung;
                neu.IBAN = item.IBAN;
                neu.Kontonummer = item.Kontonummer;
                neu.Standard = item.Standard;
                neu.SWIFT = item.SWIFT;
                #endregion
            }
            // The collection is saved once after the loop, before the partner itself is saved.
            g.Bankverbindungen.Save();

            #region Kategorien

            // Kategorien übernehmen
            foreach (Kategorie k in Pers.KategorienListe.Items)
            {
                g.KategorienListe.Add(k.KategorienID, k.Bezeichnung);
            }
            #endregion

            // den Ansprechpartner des Geschäftspartners kopieren
            Personal2Ansprechpartner(Pers, g);

            // speichern
            g.Save();

            // By this point, the contact made from the same person has been saved with g as host,
            // and g has been saved after it.
            return g;
        }
        #endregion

        #region Personal zu Personal

        /// <summary>
        /// Creates a full duplicate of an employee record and saves it. The copy includes personal,
        /// payroll and private contact fields, bank accounts, dependants, categories and
        /// qualifications.
        /// </summary>
        public static Personal Personal2Personal(Personal Pers)
        {
            // The duplicate starts as a new Personal. Its ID is not copied; only the fields
            // assigned below are taken over.
            Personal g = new Personal();

            // Daten kopieren
            // Personen-Daten
            g.Vorname = Pers.Vorname;
            g.Name = Pers.Name;

            // Anschrift kopieren
            g.Anschrift.Übernehmen(Pers.Anschrift);
            #region Kommunikationsdaten
            g.Email = Pers.Email;
            g.Fax = Pers.Fax;
            g.FaxVorw = Pers.FaxVorw;
            g.ImageData = Pers.ImageData;

            g.Handy = Pers.Handy;
            g.HandyVorw = Pers.HandyVorw;
            g.Tel = Pers.Tel;
            g.Vorw = Pers.Vorw;

            #endregion
            #region generelle Persönliche-Daten

            g.Anrede = Pers.Anrede;
            g.Funktion = Pers.Funktion;
            g.Geburtstag = Pers.Geburtstag;
            g.TitelID = Pers.TitelID;
            g.AnredeID = Pers.AnredeID;

            //bildangabe kommt vermutlich aus PersoBaseClass
            g.ImageData = Pers.ImageData;
            // Employment and payroll fields such as tax class, social insurance and pension
            // numbers, wage and salary groups and hourly wage are copied unchanged. The duplicate
            // therefore carries the same identifiers as the source.
            g.Abteilung = Pers.Abteilung;
            g.AktKostenstelle = Pers.AktKostenstelle;
            g.AktKostenträger = Pers.AktKostenträger;
            g.AnzUtage = Pers.AnzUtage;
            g.ArbeitskraftPPS = Pers.ArbeitskraftPPS;
            g.Bereich = Pers.Bereich;
            g.Email = Pers.Email;
            g.FaktorVKalk = Pers.FaktorVKalk;
            g.Familienstand = Pers.Familienstand;
            g.FiBuKonto = Pers.FiBuKonto;
            g.Gefahrtarifstelle = Pers.Gefahrtarifstelle;
            g.GehaltsGruppe = Pers.GehaltsGruppe;
            g.KrankenkasseID = Pers.KrankenkasseID;
            g.LohnGruppe = Pers.LohnGruppe;
            g.Lohnkosten_min = Pers.Lohnkosten_min;
            g.Matchcode = Pers.Matchcode;
            g.MaxÜberstunden = Pers.MaxÜberstunden;
            g.Pager = Pers.Pager;
            g.PagerVorw = Pers.PagerVorw;
            g.Personengruppe = Pers.Personengruppe;
            g.RentenversNr = Pers.RentenversNr;
            g.SozialversNr = Pers.SozialversNr;
            g.SteuerID = Pers.SteuerID;
            g.SteuerKlasse = Pers.SteuerKlasse;
            g.StundenLohn = Pers.StundenLohn;
            g.Text = Pers.Text;
            g.Verrechnung = Pers.Verrechnung;
            g.Vwl_monat = Pers.Vwl_monat;
            g.Web = Pers.Web;
            g.Zusatzurlaub = Pers.Zusatzurlaub;
            g.PrivEmail = Pers.PrivEmail;
            g.PrivFax = Pers.PrivFax;
            g.PrivFaxVorw = Pers.PrivFaxVorw;
            g.PrivHandy = Pers.PrivHandy;
            g.PrivHandyVorw = Pers.PrivHandyVorw;
            g.PrivPager = Pers.PrivPager;
            g.PrivPagerVorw = Pers.PrivPagerVorw;
            g.PrivTel = Pers.PrivTel;
            g.PrivVorw = Pers.PrivVorw;

            #endregion
            // Bankverbindungen kopieren
            foreach (Bankverbindung item in Pers.Bankverbindungen)
            {
                // Bank accounts are copied the same way as in Personal2Geschäftspartner and
                // written with one Save on the collection.
                Bankverbindung neu = new Bankverbindung(g.Bankverbindungen);
                #region bankdaten
                neu.Bank = item.Bank;
                neu.Bemerkung = item.Bemerkung;
                neu.IBAN = item.IBAN;
                neu.Kontonummer = item.Kontonummer;
                neu.Standard = item.Standard;
                neu.SWIFT = item.SWIFT;
                #endregion
            }
            g.Bankverbindungen.Save();

            // Qualifikationen und Angehörige übernehmen
            foreach (Angehöriger item in Pers.Angehörige.AngehörigeListe)
            {
                // Each dependant is built from the new employee g and the source entry, then saved
                // at once, before g.Save runs. An empty AngehörigeListe adds no dependants.
                new Angehöriger(g, item).Save();
            }
            #region Kategorien

            // Kategorien übernehmen
            foreach (Kategorie k in Pers.KategorienListe.Items)
            {
                g.KategorienListe.Add(k.KategorienID, k.Bezeichnung);
            }
            #endregion

            foreach (Qualifikation item in Pers.Qualifikationen.QualiListe)
            {
                // Qualifications follow the same pattern as dependants: one new Qualifikation per
                // source entry, tied to g and saved immediately.
                new Qualifikation(g, item).Save();
            }

            // speichern
            g.Save();

            // g is saved only after all of its dependants and qualifications have been saved
            // against it.
            return g;
        }
        #endregion
        #endregion
    }
    #endregion
}
