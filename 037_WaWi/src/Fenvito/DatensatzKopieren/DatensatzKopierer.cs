/*
 * Creates new records by copying field values from an existing employee (Personal), business
 * partner (Geschäftspartner) or contact person (Ansprechpartner) into a newly created one and
 * saving it. The methods call each other. Personal2Geschäftspartner hands off to
 * Personal2Ansprechpartner for the partner's contact, and Geschäftspartner2Geschäftspartner and
 * Ansprechpartner2Geschäftspartner use Ansprechpartner2Ansprechpartner for contacts. Dependent
 * records such as bank accounts, relatives, qualifications and contacts are saved before the final
 * Save call of the new record that owns them. Source records are only read from or passed to
 * constructors.
 */
using System.Windows.Forms;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.KategorienControls;
using DatabaseLibrary;
using PersonalModul;
using GeschäftspartnerModul;
using DatabaseLibrary.Dal;
using Fenvito.Base;
using WindowsControlLibrary.BankenControls.KontenControls;
using DatabaseLibrary.Base;


namespace Fenvito.DatensatzKopieren
{
    /// <summary>
    /// Holds only static copy methods; the private constructor keeps it from being instantiated.
    /// </summary>
    public sealed class DatensatzKopierer
    {
        private DatensatzKopierer()
        { }

        /// <summary>
        /// Ein Personaldatensatz wird in eine Geschäftspartnerdatensatz übertragen.
        /// Die Betreuerid wird dabei beruecksichtigt.
        /// </summary>
        /// <param name="pers">
        /// Der Personaldatensatz mit den Feldinformationen.
        /// </param>
        public static Geschäftspartner Personal2Geschäftspartner(Personal pers, GeschäftspartnerTyp typ)
        {
            Geschäftspartner gp = Geschäftspartner.CreateGeschäftspartner(typ);
            // The company name is built from the person's full name, so a VollName of "Muster"
            // gives "Firma Muster"; the second name line is cleared.
            gp.FirmBez1 = "Firma " + pers.VollName;
            gp.FirmBez2 = "";

            gp.Anschrift.Übernehmen(pers.Anschrift);
            // The source employee becomes the Betreuer of the new partner.
            gp.BetreuerID = pers.ID;
            gp.Email = pers.Email;
            gp.Web = pers.Web;
            gp.Fax = pers.Fax;
            gp.FaxVorw = pers.FaxVorw;
            gp.ImageData = pers.ImageData;
            gp.Mobil = pers.Handy;
            gp.MobilVorw = pers.HandyVorw;
            gp.Telefon = pers.Tel;
            gp.TelefonVorw = pers.Vorw;
            gp.ImageData = pers.ImageData;

            // alle Bankverbindungen:
            Bankverbindung bv;
            // Each copy is constructed against the new partner's Bankverbindungen collection, and
            // the whole collection is saved once after the loop. Standard is copied as is, so the
            // copy of the default account is again the default.
            foreach (Bankverbindung pbv in pers.Bankverbindungen)
            {
                bv = new Bankverbindung(gp.Bankverbindungen);
                bv.Bank = pbv.Bank;
                bv.Bemerkung = pbv.Bemerkung;
                bv.IBAN = pbv.IBAN;
                bv.Kontonummer = pbv.Kontonummer;
                bv.Standard = pbv.Standard;
                bv.SWIFT = pbv.SWIFT;
            }
            gp.Bankverbindungen.Save();

            //Alle Kategorien
            foreach (Kategorie k in pers.KategorienListe.Items)
            {
                // Categories are carried over by id and label only.
                gp.KategorienListe.Add(k.KategorienID, k.Bezeichnung);
            }
            //der Ansprechpartner
            Personal2Ansprechpartner(pers, gp);

            // The contact was already saved inside Personal2Ansprechpartner, so it is stored
            // before the partner's own Save here.
            gp.Save();
            return gp;
        }

        /// <summary>
        /// Ein Personalatensatz wird in eine Ansprechpartner ueberführt.
        /// Die Betreuerid wird dabei beruecksichtigt.
        /// </summary>
        /// <param name="pers">
        /// Der Personaldatensatz mit den Feldinformationen.
        /// </param>
        public static Ansprechpartner Personal2Ansprechpartner(Personal pers, Geschäftspartner gp)
        {
            // The contact is tied to gp through the constructor. Names, address, numbers,
            // salutation, title and birthday come from the employee, and BetreuerID is set to the
            // employee's id, as in Personal2Geschäftspartner.
            Ansprechpartner ap = new Ansprechpartner(gp);
            ap.Vorname = pers.Vorname;
            ap.Nachname = pers.Name;

            //Die Informationen:
            ap.Anschrift.Übernehmen(pers.Anschrift);
            ap.BetreuerID = pers.ID;
            ap.EMail = pers.Email;
            ap.Fax = pers.Fax;
            ap.FaxVorw = pers.FaxVorw;
            ap.ImageData = pers.ImageData;
            ap.Handy = pers.Handy;
            ap.HandyVorw = pers.HandyVorw;
            ap.Telefon = pers.Tel;
            ap.Vorw = pers.Vorw;
            ap.Anrede = pers.Anrede;
            ap.Funktion = pers.Funktion;
            ap.Geburtstag = pers.Geburtstag;
            ap.TitelID = pers.TitelID;
            ap.AnredeID = pers.AnredeID;
            ap.ImageData = pers.ImageData;

            //Alle Kategorien
            foreach (Kategorie k in pers.KategorienListe.Items)
            {
                ap.KategorienListe.Add(k.KategorienID, k.Bezeichnung);
            }

            // Saved immediately, so callers always get a stored contact.
            ap.Save();

            return ap;
        }

        /// <summary>
        /// Ein Personaldatensatz wird in einen neuen Personaldatensatz übernommen.
        /// </summary>
        public static Personal Personal2Personal(Personal pers)
        {
            // Values are copied into a new Personal, including private contact data and payroll
            // fields; the source's ID is never assigned.
            Personal p = new Personal();
            p.Vorname = pers.Vorname;
            p.Name = pers.Name;

            //Anschrift
            p.Anschrift.Übernehmen(pers.Anschrift);

            //Kontaktdaten
            p.Email = pers.Email;
            p.Fax = pers.Fax;
            p.FaxVorw = pers.FaxVorw;
            p.ImageData = pers.ImageData;
            p.Handy = pers.Handy;
            p.HandyVorw = pers.HandyVorw;
            p.Tel = pers.Tel;
            p.Vorw = pers.Vorw;

            p.Anrede = pers.Anrede;
            p.Funktion = pers.Funktion;
            p.Geburtstag = pers.Geburtstag;
            p.TitelID = pers.TitelID;
            p.AnredeID = pers.AnredeID;
            p.ImageData = pers.ImageData;

            //Daten der Arbeitsstelle
            p.Abteilung = pers.Abteilung;
            p.AktKostenstelle = pers.AktKostenstelle;
            p.AktKostenträger = pers.AktKostenträger;
            p.AnzUtage = pers.AnzUtage;
            p.ArbeitskraftPPS = pers.ArbeitskraftPPS;
            p.Bereich = pers.Bereich;
            p.Email = pers.Email;
            p.FaktorVKalk = pers.FaktorVKalk;
            p.Familienstand = pers.Familienstand;
            p.FiBuKonto = pers.FiBuKonto;
            p.Gefahrtarifstelle = pers.Gefahrtarifstelle;
            p.GehaltsGruppe = pers.GehaltsGruppe;
            p.Krankenkasse = pers.Krankenkasse;
            p.LohnGruppe = pers.LohnGruppe;
            p.Lohnkosten_min = pers.Lohnkosten_min;
            p.Matchcode = pers.Matchcode;
            p.MaxÜberstunden = pers.MaxÜberstunden;
            p.Pager = pers.Pager;
            p.PagerVorw = pers.PagerVorw;
            p.Personengruppe = pers.Personengruppe;
            p.RentenversNr = pers.RentenversNr;
            p.SozialversNr = pers.SozialversNr;
            p.SteuerKlasse = pers.SteuerKlasse;
            p.StundenLohn = pers.StundenLohn;
            p.Text = pers.Text;
            p.Verrechnung = pers.Verrechnung;
            p.Vwl_monat = pers.Vwl_monat;
            p.Web = pers.Web;
            p.Zusatzurlaub = pers.Zusatzurlaub;

            //Privat
            p.PrivEmail = pers.PrivEmail;
            p.PrivFax = pers.PrivFax;
            p.PrivFaxVorw = pers.PrivFaxVorw;
            p.PrivHandy = pers.PrivHandy;
            p.PrivHandyVorw = pers.PrivHandyVorw;
            p.PrivPager = pers.PrivPager;
            p.PrivPagerVorw = pers.PrivPagerVorw;
            p.PrivTel = pers.PrivTel;
            p.PrivVorw = pers.PrivVorw;

            // alle Bankverbindungen:
            Bankverbindung bv;
            // Bank accounts follow the same pattern as in Personal2Geschäftspartner: each is built
            // against p's collection and all are saved together after the loop.
            foreach (Bankverbindung pbv in pers.Bankverbindungen)
            {
                bv = new Bankverbindung(p.Bankverbindungen);
                bv.Bank = pbv.Bank;
                bv.Bemerkung = pbv.Bemerkung;
                bv.IBAN = pbv.IBAN;
                bv.Kontonummer = pbv.Kontonummer;
                bv.Standard = pbv.Standard;
                bv.SWIFT = pbv.SWIFT;
            }
            p.Bankverbindungen.Save();

            // alle Angehörigen:
            Angehöriger angn;
            foreach (Angehöriger psangn in pers.Angehörige.AngehörigeListe)
            {
                // Each relative is built from the new owner and the source entry and saved at
                // once, before p itself is saved.
                angn = new Angehöriger(p, psangn);
                angn.Save();
            }

            //Alle Kategorien
            foreach (Kategorie kategorie in pers.KategorienListe.Items)
            {
                p.KategorienListe.Add(kategorie.KategorienID, kategorie.Bezeichnung);
            }

            //Alle Qualifikationen
            Qualifikation quali;
            foreach (Qualifikation psQuali in pers.Qualifikationen.QualiListe)
            {
                // Qualifications are handled the same way as relatives: built from the new owner
                // and the source entry, then saved one by one.
                quali = new Qualifikation(p, psQuali);
                quali.Save();
            }
            // The employee is saved last, after its bank accounts, relatives and qualifications.
            p.Save();
            return p;
        }

        public static Geschäftspartner Geschäftspartner2Geschäftspartner(Geschäftspartner gp, GeschäftspartnerTyp typ)
        {
            // The matchcode given at creation combines the source's type and number, so a Typ that
            // prints as "Kunde" with Nummer 17 gives "Kunde 17"; the MatchCode property is later
            // set to the source's own value.
            string matchcode = gp.Typ.ToString() + " " + gp.Nummer.ToString();
            Geschäftspartner neuerGp = Geschäftspartner.CreateGeschäftspartner(typ, matchcode);
            neuerGp.FirmBez1 = gp.FirmBez1;
            neuerGp.FirmBez2 = gp.FirmBez2;
            neuerGp.Anschrift.Übernehmen(gp.Anschrift);
            neuerGp.BetreuerID = gp.BetreuerID;
            neuerGp.EigeneNummer = gp.EigeneNummer;
            neuerGp.Email = gp.Email;
            neuerGp.Web = gp.Web;
            neuerGp.Fax = gp.Fax;
            neuerGp.FaxVorw = gp.FaxVorw;
            neuerGp.FakturaNotizen = gp.FakturaNotizen;
            neuerGp.ImageData = gp.ImageData;
            neuerGp.Kontaktart = gp.Kontaktart;
            neuerGp.KontaktDate = gp.KontaktDate;
            neuerGp.KostenStelleID = gp.KostenStelleID;
            neuerGp.KostenTraegerID = gp.KostenTraegerID;
            neuerGp.MatchCode = gp.MatchCode;
            neuerGp.Mobil = gp.Mobil;
            neuerGp.MobilVorw = gp.MobilVorw;
            neuerGp.MwStBerechungsart = gp.MwStBerechungsart;
            neuerGp.Notizen = gp.Notizen;
            neuerGp.Telefon = gp.Telefon;
            neuerGp.TelefonVorw = gp.TelefonVorw;
            neuerGp.VerkaufsGebietID = gp.VerkaufsGebietID;
            neuerGp.WaehrungID = gp.WaehrungID;
            neuerGp.Steuernummer = gp.Steuernummer;
            neuerGp.UST = gp.UST;

            //Alle Kategorien
            foreach (Kategorie kategorie in gp.KategorienListe.Items)
            {
                neuerGp.KategorienListe.Add(kategorie.KategorienID, kategorie.Bezeichnung);
            }

            //Alle Ansprechpartner:
            Ansprechpartner neuerAnsp;
            // Each contact is copied and saved by Ansprechpartner2Ansprechpartner, which may carry
            // over its document flags. All eight flags are then set to false and the contact is
            // saved again, so contacts of the new partner never inherit them.
            foreach (Ansprechpartner alterAnsp in gp.Ansprechpartner)
            {
                neuerAnsp = Ansprechpartner2Ansprechpartner(alterAnsp, neuerGp);
                neuerAnsp.VersandInfo = false;
                neuerAnsp.Rueckgabe = false;
                neuerAnsp.Rechnung = false;
                neuerAnsp.Mahnung = false;
                neuerAnsp.Lieferschein = false;
                neuerAnsp.Gutschrift = false;
                neuerAnsp.Angebot = false;
                neuerAnsp.Auftrag = false;
                neuerAnsp.Save();
            }

            // The partner is saved after all its contacts.
            neuerGp.Save();
            return neuerGp;
        }

        /// <summary>
        /// Shorthand that copies categories and saves the new contact.
        /// </summary>
        public static Ansprechpartner Geschäftspartner2Ansprechpartner(Geschäftspartner gp, Geschäftspartner ansprechpartnerHost)
        {
            return Geschäftspartner2Ansprechpartner(gp, ansprechpartnerHost, true, true);
        }

        /// <summary>
        /// Builds a contact under ansprechpartnerHost from a partner's company name, address and
        /// numbers; Mobil maps to Handy and TelefonVorw to Vorw. With autoSave false the returned
        /// contact is unsaved and the caller must save it.
        /// </summary>
        public static Ansprechpartner Geschäftspartner2Ansprechpartner(Geschäftspartner gp, Geschäftspartner ansprechpartnerHost, bool kategorienKopieren, bool autoSave)
        {
            Ansprechpartner ap = new Ansprechpartner(ansprechpartnerHost);
            ap.FirmBez1 = gp.FirmBez1;
            ap.FirmBez2 = gp.FirmBez2;

            //Die Informationen:
            ap.Anschrift.Übernehmen(gp.Anschrift);
            ap.BetreuerID = gp.BetreuerID;
            ap.EMail = gp.Email;
            ap.Fax = gp.Fax;
            ap.FaxVorw = gp.FaxVorw;
            ap.ImageData = gp.ImageData;
            ap.Handy = gp.Mobil;
            ap.HandyVorw = gp.MobilVorw;
            ap.Telefon = gp.Telefon;
            ap.Vorw = gp.TelefonVorw;

            //Alle Kategorien
            if (kategorienKopieren)
            {
                foreach (Kategorie k in gp.KategorienListe.Items)
                {
                    ap.KategorienListe.Add(k.KategorienID, k.Bezeichnung);
                }
            }

            if (autoSave)
            {
                ap.Save();
            }
            return ap;
        }

        /// <summary>
        /// Copies a contact, including categories, to a new one under ansprechpartnerHost and saves
        /// it before returning.
        /// </summary>
        public static Ansprechpartner Ansprechpartner2Ansprechpartner(Ansprechpartner ansp, Geschäftspartner ansprechpartnerHost)
        {
            Ansprechpartner neuAnsprechpartner = new Ansprechpartner(ansprechpartnerHost);
            neuAnsprechpartner.Vorname = ansp.Vorname;
            neuAnsprechpartner.Nachname = ansp.Nachname;
            neuAnsprechpartner.FirmBez1 = ansp.FirmBez1;
            neuAnsprechpartner.FirmBez2 = ansp.FirmBez2;
            neuAnsprechpartner.FirmBez3 = ansp.FirmBez3;
            
            //Die Informationen:
            neuAnsprechpartner.Anschrift.Übernehmen(ansp.Anschrift);
            neuAnsprechpartner.BetreuerID = ansp.BetreuerID;
            neuAnsprechpartner.EMail = ansp.EMail;
            neuAnsprechpartner.Fax = ansp.Fax;
            neuAnsprechpartner.FaxVorw = ansp.FaxVorw;
            neuAnsprechpartner.ImageData = ansp.ImageData;
            neuAnsprechpartner.Handy = ansp.Handy;
            neuAnsprechpartner.HandyVorw = ansp.HandyVorw;
            neuAnsprechpartner.Notizen = ansp.Notizen;
            neuAnsprechpartner.Telefon = ansp.Telefon;
            neuAnsprechpartner.Vorw = ansp.Vorw;
            neuAnsprechpartner.Anrede = ansp.Anrede;
            neuAnsprechpartner.AnredeID = ansp.AnredeID;
            neuAnsprechpartner.Funktion = ansp.Funktion;
            neuAnsprechpartner.Geburtstag = ansp.Geburtstag;
            neuAnsprechpartner.MailSperre = ansp.MailSperre;
            neuAnsprechpartner.PerEmail = ansp.PerEmail;
            neuAnsprechpartner.PerFax = ansp.PerFax;
            neuAnsprechpartner.PostSperre = ansp.PostSperre;
            neuAnsprechpartner.Sprache = ansp.Sprache;
            neuAnsprechpartner.SprachID = ansp.SprachID;
            neuAnsprechpartner.Titel = ansp.Titel;
            neuAnsprechpartner.TitelID = ansp.TitelID;
            neuAnsprechpartner.VersandInfo = ansp.VersandInfo;

            //Alle Kategorien
            foreach (Kategorie k in ansp.KategorienListe.Items)
            {
                neuAnsprechpartner.KategorienListe.Add(k.KategorienID, k.Bezeichnung);
            }

            //wenn die Firmen sich nicht unterscheiden dann kann man noch export funktionen kopieren;
            if (neuAnsprechpartner.Firma.Typ == ansp.Firma.Typ)
            {
                // When the types differ, Rueckgabe through Auftrag keep the values a new
                // Ansprechpartner starts with; VersandInfo is set above in either case.
                neuAnsprechpartner.VersandInfo = ansp.VersandInfo;
                neuAnsprechpartner.Rueckgabe = ansp.Rueckgabe;
                neuAnsprechpartner.Rechnung = ansp.Rechnung;
                neuAnsprechpartner.Mahnung = ansp.Mahnung;
                neuAnsprechpartner.Lieferschein = ansp.Lieferschein;
                neuAnsprechpartner.Gutschrift = ansp.Gutschrift;
                neuAnsprechpartner.Angebot = ansp.Angebot;
                neuAnsprechpartner.Auftrag = ansp.Auftrag;
            }

            neuAnsprechpartner.Save();
            return neuAnsprechpartner;
        }

        /// <summary>
        /// Creates a partner of the given type from a contact; the currency is taken from the
        /// contact's current company.
        /// </summary>
        public static Geschäftspartner Ansprechpartner2Geschäftspartner(Ansprechpartner ansp, GeschäftspartnerTyp typ)
        {
            Geschäftspartner gp = Geschäftspartner.CreateGeschäftspartner(typ);
            gp.FirmBez1 = ansp.FirmBez1;
            gp.FirmBez2 = ansp.FirmBez2;
            //Die Informationen:
            gp.Anschrift.Übernehmen(ansp.Anschrift);
            gp.BetreuerID = ansp.BetreuerID;
            gp.Email = ansp.EMail;
            gp.Fax = ansp.Fax;
            gp.FaxVorw = ansp.FaxVorw;
            gp.ImageData = ansp.ImageData;
            gp.Mobil = ansp.Handy;
            gp.MobilVorw = ansp.HandyVorw;
            gp.Notizen = ansp.Notizen;
            gp.Telefon = ansp.Telefon;
            gp.TelefonVorw = ansp.Vorw;
            gp.WaehrungID = ansp.Firma.WaehrungID;

            //Der Ansprechpartner
            Ansprechpartner neuAnsprechpartner = Ansprechpartner2Ansprechpartner(ansp, gp);
            // Ansprechpartner2Ansprechpartner has already saved this contact, and it is saved once
            // more here, before the partner. Its document flags were copied only if its Firma has
            // the same type as the source contact's company.
            neuAnsprechpartner.Save();

            gp.Save();
            return gp;
        }
    }
}
