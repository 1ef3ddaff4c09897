/*
 * Defines fixed sets of named, numbered values on EnumWrapper: account categories in a two-level
 * tree, account-number layouts with customer and supplier ranges, merchandise work areas, account
 * kinds, the letter setting for account kinds, and the frequency of VAT returns. Every class has a
 * private constructor, public static instances, and typed GetByID and GetValues methods that pass
 * the class's own type to the base and cast the result. KontoArt ties into KennzeichenEinstellung
 * by reading the FiBu parameters of the current user whenever a customer or supplier letter is
 * requested.
 */
using WindowsControlLibrary.Base;
using System;
using DatabaseLibrary.Base;
using FiBuModul;

namespace WindowsControlLibrary
{
    /// <summary>
    /// Die Arten von Bestandskonten
    /// </summary>
    public class KontenKategorie : EnumWrapper
    {
        /// <summary>
        /// Top-level entries carry their own ID as ParentID; sub-entries point to their group's ID,
        /// e.g. 222 points to 220.
        /// </summary>
        public readonly int ParentID;

        private KontenKategorie(int id, string bez, int parentID) : base(id, bez)
        {
             ParentID = parentID;
        }
        new public static KontenKategorie GetByID(int val) { return (KontenKategorie)GetByID(typeof(KontenKategorie), val); }
        new public static KontenKategorie[] GetValues() { return (KontenKategorie[])GetValues(typeof(KontenKategorie)); }

        public string VollBezeichnung
        {
            get
            {
                // Only one parent level is looked up: 222 gives "Forderungen / Laufzeit 1 bis 5
                // Jahre", while 220 gives just "Forderungen". Every ParentID used below names an
                // entry defined in this class, so the parent lookup finds a value. The separator
                // here is " / ", whereas the table-based Kontenkategorie1 uses a backslash.
                if(ID == ParentID)
                    return Bezeichnung;
                else
                    return GetByID(ParentID).Bezeichnung + " / " + Bezeichnung;
            }
        }

        //Umlauf- und Anlagevermögen (Aktiva)
        public static readonly KontenKategorie AustehendeEinlagen = new KontenKategorie(50, "Austehende Einlagen", 50);

        //Ingangsetzungsaufwand
        public static readonly KontenKategorie Ingangsetzungsaufwand = new KontenKategorie(70, "Ingangsetzungsaufwand", 70);

        //Anlagevermögen
        public static readonly KontenKategorie Anlagevermögen = new KontenKategorie(100, "Anlagevermögen", 100);
        public static readonly KontenKategorie Anlagevermögen_GeschäftsOderFirmenwert = new KontenKategorie(101, "Geschäfts- oder Firmenwert", 100);
        public static readonly KontenKategorie Anlagevermögen_Sachanlagen = new KontenKategorie(102, "Sachanlagen", 100);
        public static readonly KontenKategorie Anlagevermögen_Finanzanlagen = new KontenKategorie(103, "Finanzanlagen", 100);
        public static readonly KontenKategorie Anlagevermögen_Sonstige = new KontenKategorie(104, "Sonstige", 100);

        //Vorräte
        public static readonly KontenKategorie Vorräte = new KontenKategorie(200, "Vorräte", 200);

        //Forderungen
        public static readonly KontenKategorie Forderungen = new KontenKategorie(220, "Forderungen", 220);
        public static readonly KontenKategorie Forderungen_LaufzeitBis1Jahr = new KontenKategorie(221, "Laufzeit bis 1 Jahr", 220);
        public static readonly KontenKategorie Forderungen_Laufzeit1Bis5Jahre = new KontenKategorie(222, "Laufzeit 1 bis 5 Jahre", 220);
        public static readonly KontenKategorie Forderungen_LaufzeitÜber5Jahre = new KontenKategorie(223, "Laufzeit über 5 Jahre", 220);
        public static readonly KontenKategorie Forderungen_Sonstige = new KontenKategorie(224, "Sonstige", 220);

        // Vorsteuer und USt Vorauszahlung (Diese Konten spielen im normalen Kontorahmen keine Rolle, muss extra angelegt werden)
        public static readonly KontenKategorie Vorsteuer = new KontenKategorie(225, "Vorsteuer", 220);
        public static readonly KontenKategorie Umsatzsteuervorauszahlung = new KontenKategorie(226, "Umsatzsteuervorauszahlung", 220);

        //Wertpapiere
        public static readonly KontenKategorie Wertpapiere = new KontenKategorie(230, "Wertpapiere", 230);
        public static readonly KontenKategorie Wertpapiere_Anteile = new KontenKategorie(231, "Anteile an verbundenen Unternehmen", 230);
        public static readonly KontenKategorie Wertpapiere_EigeneAnteile = new KontenKategorie(232, "Eigene Anteile", 230);
        public static readonly KontenKategorie Wertpapiere_Sonstige = new KontenKategorie(233, "Sonstige Wertpapiere", 230);

        //Finanzkonten
        public static readonly KontenKategorie Finanzkonten = new KontenKategorie(240, "Finanzkonten", 240);

        //Aktive Rechnungsabgrenzungsposten
        public static readonly KontenKategorie ARAP = new KontenKategorie(250, "Aktive Rechnungsabgrenzungsposten", 250);
        public static readonly KontenKategorie ARAP_Disagio = new KontenKategorie(251, "Disagio", 250);
        public static readonly KontenKategorie ARAP_Sonstige = new KontenKategorie(252, "Sonstige", 250);


        //Kapital (Passiva)
        public static readonly KontenKategorie Kapital = new KontenKategorie(300, "Kapital", 300);
        public static readonly KontenKategorie Kapital_GezeichnetesKapital = new KontenKategorie(301, "Gezeichnetes Kapital", 300);
        public static readonly KontenKategorie Kapital_GesetzlicheRücklagen = new KontenKategorie(302, "Gesetzliche Rücklagen", 300);
        public static readonly KontenKategorie Kapital_FreieRücklagen = new KontenKategorie(303, "Freie Rücklagen", 300);
        public static readonly KontenKategorie Kapital_Gewinnrücklagen = new KontenKategorie(304, "Gewinnrücklagen", 300);
        public static readonly KontenKategorie Kapital_GewinnUndVerlustvortrag = new KontenKategorie(305, "Gewinn- und Verlustvortrag", 300);

        //Erträge (Aufwendungen gehen in die Gegenrichtung als Kosten)
        public static readonly KontenKategorie Erträge = new KontenKategorie(400, "Erträge", 400);
        public static readonly KontenKategorie Erträge_Umsatzerlöse = new KontenKategorie(401, "Umsatzerlöse", 400);
        public static readonly KontenKategorie Erträge_Bestandsveränderungen = new KontenKategorie(402, "Bestandsveränderungen", 400);
        public static readonly KontenKategorie Erträge_Eigenleistungen = new KontenKategorie(403, "Andere aktivierte Eigenleistungen", 400);
        public static readonly KontenKategorie Erträge_Sonstige = new KontenKategorie(404, "Sonstige betriebliche Erträge", 400);
        public static readonly KontenKategorie Erträge_Wertpapiere = new KontenKategorie(405, "Aus anderen Wertpapieren und Ausleihungen des FAVs", 400);
        public static readonly KontenKategorie Erträge_Zinserträge = new KontenKategorie(406, "Zinserträge", 400);
        public static readonly KontenKategorie Erträge_AußerordentlicheErträge = new KontenKategorie(407, "Außerordentliche Erträge", 400);
        public static readonly KontenKategorie Erträge_PeriodenfremdeErträge = new KontenKategorie(408, "Periodenfremde Erträge", 400);

        //Aufwendungen
        public static readonly KontenKategorie Aufwendungen = new KontenKategorie(500, "Aufwendungen", 500);
        public static readonly KontenKategorie Aufwendungen_Materialaufwand = new KontenKategorie(501, "Materialaufwand", 500);
        public static readonly KontenKategorie Aufwendungen_Personalaufwand = new KontenKategorie(502, "Personalaufwand", 500);
        public static readonly KontenKategorie Aufwendungen_Sonstige = new KontenKategorie(503, "Sonstige", 500);
        public static readonly KontenKategorie Aufwendungen_Zinsen = new KontenKategorie(504, "Zinsen", 500);
        public static readonly KontenKategorie Aufwendungen_betrieblicheSteuern = new KontenKategorie(505, "Betriebliche Steuern", 500);
        public static readonly KontenKategorie Aufwendungen_AußerordentlicheAufwendung = new KontenKategorie(506, "Außerordentliche Aufwendungen", 500);
        public static readonly KontenKategorie Aufwendungen_PeriodenfremdeAufwendung = new KontenKategorie(507, "Periodenfremde Aufwendungen", 500);
        public static readonly KontenKategorie Aufwendungen_Verlustübernahme = new KontenKategorie(508, "Aufwendungen aus Verlustübernahme", 500);

        //Abschreibungen
        public static readonly KontenKategorie Abschreibungen = new KontenKategorie(600, "Abschreibungen", 600);
        public static readonly KontenKategorie Abschreibungen_Sachanlagen = new KontenKategorie(601, "Immat.Vermögensgegenstände und Sachanlagen", 600);
        public static readonly KontenKategorie Abschreibungen_Umlaufvermögen = new KontenKategorie(602, "Umlaufvermögen", 600);
        public static readonly KontenKategorie Abschreibungen_Finanzanlagen = new KontenKategorie(603, "Finanzanlagen", 600);
        public static readonly KontenKategorie Abschreibungen_Außerplanmäßige = new KontenKategorie(604, "Außerplanmäßige Abschreibungen", 600);
        public static readonly KontenKategorie Abschreibungen_Steuerliche = new KontenKategorie(605, "Steuerliche Abschreibungen", 600);

        //Rückstellungen
        public static readonly KontenKategorie Rückstellungen = new KontenKategorie(700, "Rückstellungen", 700);
        public static readonly KontenKategorie Rückstellungen_Pensionsrückstellungen = new KontenKategorie(701, "Pensionsrückstellungen", 700);
        public static readonly KontenKategorie Rückstellungen_Steuerrückstellungen = new KontenKategorie(702, "Steuerrückstellungen", 700);
        public static readonly KontenKategorie Rückstellungen_Sonstige = new KontenKategorie(703, "Sonstige", 700);


        //Verbindlichkeiten
        public static readonly KontenKategorie Verbindlichkeiten = new KontenKategorie(800, "Verbindlichkeiten", 800);
        public static readonly KontenKategorie Verbindlichkeiten_LaufzeitBis1Jahr = new KontenKategorie(801, "Verbindlichkeiten (Laufzeit bis 1 Jahr)", 800);
        public static readonly KontenKategorie Verbindlichkeiten_Laufzeit1Bis5Jahre = new KontenKategorie(802, "Verbindlichkeiten (Laufzeit 1 bis 5 Jahre)", 800);
        public static readonly KontenKategorie Verbindlichkeiten_LaufzeitÜber5Jahre = new KontenKategorie(803, "Verbindlichkeiten (Laufzeit über 5 Jahre)", 800);
        /// <summary>
        /// Umsatzsteuer is filed under the liabilities group 800, so its full name is
        /// "Verbindlichkeiten / Umsatzsteuer".
        /// </summary>
        public static readonly KontenKategorie Umsatzsteuer = new KontenKategorie(804, "Umsatzsteuer", 800);

        //Passive Rechnungsabgrenzungsposten
        public static readonly KontenKategorie PRAP = new KontenKategorie(900, "Passive Rechnungsabgrenzungsposten", 900);

        //Saldovortrag (Wird in der Bilanz hinzugefügt)
        public static readonly KontenKategorie Saldovortrag = new KontenKategorie(1000, "Saldovortrag", 1000);

        //Interimskonten
        public static readonly KontenKategorie Interimskonto = new KontenKategorie(1100, "Interimskonten", 1100);

        //Privatkonto
        public static readonly KontenKategorie Privatkonten = new KontenKategorie(1200, "Privatkonten", 1200);

    }

    /// <summary>
    /// Die Art von Nummernkreis / Kontonummer.
    /// Kann aktuell generiert erzeugt werden. Gibt min und Max Werte für Kunden und Lieferanten, soll später um eigene NK erweitert werden können.
    /// </summary>
    public class Kontonummern : EnumWrapper
    {
        /// <summary>
        /// Minimale Größe der Kundennummer
        /// </summary>
        public readonly long MinKuNr;
        /// <summary>
        /// Maximale Größe der Kundennummer
        /// </summary>
        public readonly long MaxKuNr;
        /// <summary>
        /// Minimale Größe der Lieferantennummer
        /// </summary>
        public readonly long MinLiNr;
        /// <summary>
        /// Maximale Größe der Lieferantennummer
        /// </summary>
        public readonly long MaxLiNr;


        private Kontonummern(int id, string bez, long minKuNr, long maxKuNr, long minLiNr, long maxLiNr) : base(id, bez)
        {
            // The four bounds fix one layout's customer and supplier number ranges; they are
            // inclusive going by the values below.
            MinKuNr = minKuNr;
            MaxKuNr = maxKuNr;
            MinLiNr = minLiNr;
            MaxLiNr = maxLiNr;
        }
        new public static Kontonummern GetByID(int val) { return (Kontonummern)GetByID(typeof(Kontonummern), val); }
        new public static Kontonummern[] GetValues() { return (Kontonummern[])GetValues(typeof(Kontonummern)); }


        /// <summary>
        /// Ranges grow by a factor of ten per step. S4P5 gives customers 10000 to 69999 and
        /// suppliers 70000 to 99999, so both kinds of personal account have five digits and the
        /// customer maximum plus one is always the supplier minimum. In each entry the ID equals
        /// the ledger digit count in its label.
        /// </summary>
        public static readonly Kontonummern S4P5 = new Kontonummern(4, "4-stellige Sach-/ 5-stellige Personenkonten", 10000, 69999, 70000, 99999);
        public static readonly Kontonummern S5P6 = new Kontonummern(5, "5-stellige Sach-/ 6-stellige Personenkonten", 100000, 699999, 700000, 999999);
        public static readonly Kontonummern S6P7 = new Kontonummern(6, "6-stellige Sach-/ 7-stellige Personenkonten", 1000000, 6999999, 7000000, 9999999);
        public static readonly Kontonummern S7P8 = new Kontonummern(7, "7-stellige Sach-/ 8-stellige Personenkonten", 10000000, 69999999, 70000000, 99999999);
        public static readonly Kontonummern S8P9 = new Kontonummern(8, "8-stellige Sach-/ 9-stellige Personenkonten", 100000000, 699999999, 700000000, 999999999);
    }


    /// <summary>
    /// Benötigt für die Einstellung des Wawi Arbeitsbereiches
    /// </summary>
    public class WaWiBereich : EnumWrapper
    {
        private WaWiBereich(int id, string bez)
            : base(id, bez)
        {
        }
        new public static WaWiBereich GetByID(int val) { return (WaWiBereich)GetByID(typeof(WaWiBereich), val); }
        new public static WaWiBereich[] GetValues() { return (WaWiBereich[])GetValues(typeof(WaWiBereich)); }

        /// <summary>
        /// IDs run from 1 to 3, and no entry uses 0; ID 3 is labelled as purchasing and sales
        /// together.
        /// </summary>
        public static readonly WaWiBereich Einkauf = new WaWiBereich(1, "Einkauf");
        public static readonly WaWiBereich Verkauf = new WaWiBereich(2, "Verkauf");
        public static readonly WaWiBereich EinkaufUndVerkauf = new WaWiBereich(3, "Ein- und Verkauf");
    }

    /// <summary>
    /// Die Arten von Konten
    /// </summary>
    public class KontoArt : EnumWrapper
    {

        /// <summary>
        /// Für Fibu Programn ist das Kennzeichen bei Lieferanten K und bei Kunden D, wenn DebitorKreditor Kennzeichen eingestellt ist.
        /// </summary>
        private static string FibuKennzeichenLieferant
        {
            // Falls back to "L" when there is no current user, and also if the
            // parameters cannot be read.
            get
            {
                try
                {
                    // The setting is read through FiBuParameter for the current user on every
                    // call. Only ApplicationException is caught; other exceptions reach the
                    // caller.
                    if (Benutzerverwaltung.User.Current != null && FiBuParameter.GetFibuParameter(Benutzerverwaltung.User.Current).KennzeichenEinstellung == KennzeichenEinstellung.DebitorKreditor)
                        return "K";
                    else
                        return "L";
                }
                catch (ApplicationException)
                {
                    return "L";
                }
            }
        }

        /// <summary>
        /// Für Fibu Programn ist das Kennzeichen bei Lieferanten K und bei Kunden D, wenn DebitorKreditor Kennzeichen eingestellt ist.
        /// </summary>
        private static string FibuKennzeichenKunde
        {
            get
            {
                try
                {
                    // This mirrors the supplier letter: D under DebitorKreditor, otherwise K, so K
                    // means supplier under one setting and customer under the other. Without a
                    // current user, or on an ApplicationException, it falls back to K.
                    if (Benutzerverwaltung.User.Current != null && FiBuParameter.GetFibuParameter(Benutzerverwaltung.User.Current).KennzeichenEinstellung == KennzeichenEinstellung.DebitorKreditor)
                        return "D";
                    else
                        return "K";
                }
                catch (ApplicationException)
                {
                    return "K";
                }
            }
        }

        private KontoArt(int id, string bez)
            : base(id, bez)
        {
        }

        /// <summary>
        /// The letters of customers and suppliers are read each time, so they follow the user and setting in effect.
        /// </summary>
        public override string Bezeichnung
        {
            // For IDs 1 and 2 the stored text is ignored on read, so neither a value set here nor
            // the one captured at type initialization shows; all other IDs return the stored text.
            get { return ID == 1 ? FibuKennzeichenKunde : ID == 2 ? FibuKennzeichenLieferant : base.Bezeichnung; }
            set { base.Bezeichnung = value; }
        }

        new public static KontoArt GetByID(int val) { return (KontoArt)GetByID(typeof(KontoArt), val); }
        new public static KontoArt[] GetValues() { return (KontoArt[])GetValues(typeof(KontoArt)); }

        public static readonly KontoArt Sachkonto = new KontoArt(0, "S");
        /// <summary>
        /// The letter passed here is read once when the type is initialized, possibly before any
        /// user exists; Bezeichnung computes it again on every read.
        /// </summary>
        public static readonly KontoArt Kunde = new KontoArt(1, FibuKennzeichenKunde);
        public static readonly KontoArt Lieferant = new KontoArt(2, FibuKennzeichenLieferant);
        public static readonly KontoArt Kein = new KontoArt(3, " ");
    }


    /// <summary>
    /// Art des Kennzeichen im Fibuprogram
    /// </summary>
    public class KennzeichenEinstellung : EnumWrapper
    {
        private KennzeichenEinstellung(int id, string bez)
            : base(id, bez)
        {
        }
        new public static KennzeichenEinstellung GetByID(int val) { return (KennzeichenEinstellung)GetByID(typeof(KennzeichenEinstellung), val); }
        new public static KennzeichenEinstellung[] GetValues() { return (KennzeichenEinstellung[])GetValues(typeof(KennzeichenEinstellung)); }

        /// <summary>
        /// ID 0 is the only setting under which KontoArt yields D for customers and K for
        /// suppliers; any other setting, including ID 1, yields K and L.
        /// </summary>
        public static readonly KennzeichenEinstellung DebitorKreditor = new KennzeichenEinstellung(0, "D = Debitor, K = Kreditor, S = Sachkonto");
        public static readonly KennzeichenEinstellung KundeLieferant = new KennzeichenEinstellung(1, "K = Kunde, L = Lieferant, S = Sachkonto");
    }

    /// <summary>
    /// Die verschiedenen UStVAnmeldungsarten
    /// </summary>
    public class UStVoranmeldungArt : EnumWrapper
    {
        private UStVoranmeldungArt(int id, string bez)
            : base(id, bez)
        {
        }
        new public static UStVoranmeldungArt GetByID(int val) { return (UStVoranmeldungArt)GetByID(typeof(UStVoranmeldungArt), val); }
        new public static UStVoranmeldungArt[] GetValues() { return (UStVoranmeldungArt[])GetValues(typeof(UStVoranmeldungArt)); }

        /// <summary>
        /// IDs 0 to 2 stand for monthly, quarterly and yearly VAT returns respectively.
        /// </summary>
        public static UStVoranmeldungArt Monatliche = new UStVoranmeldungArt(0, "Monatlich");
        public static UStVoranmeldungArt Vierteljährliche = new UStVoranmeldungArt(1, "Vierteljährlich");
        public static UStVoranmeldungArt Jährliche = new UStVoranmeldungArt(2, "Jährlich");
    }
}
