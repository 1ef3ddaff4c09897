/*
 * Static helpers shared by purchase and sales documents (Belege). They copy article master data
 * into positions, expand a position into stock objects per storage place (serial or batch objects,
 * remainders, bills of material), and check delivery capability, credit limits and serial entry.
 * They also compute prices, discounts, weights and statuses and renumber positions.
 * ArtikeldatenInPosÜbernehmen calls SteuerschlüsselZuweisen, which ends in
 * SteuerschlüsselGeändert; the delivery checks and PositionsArtikelIDListe all go through
 * BasisPositionsArtikelIDListe; SerialTest reaches StücklistenSerialTest, which uses the recursive
 * bill-of-materials flattening and the Get…Behandlung rules. Shared state is a lazily cached
 * settings record and the static flag Proformarechnungabfragen, which ProformaRechnungsAbfrage
 * consumes and resets.
 */
namespace WaWi.Belege.Base
{
	using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
    using DatabaseLibrary;
    using DatabaseLibrary.Base;
    using FiBuModul.Base;
    using FiBuModul.FiBuEinrichtung;
    using FiBuModul.Kostenstelle;
    using FiBuModul.Steuerschlüssel;
    using ProjektModul;
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using WaWi.Artikel.Artikelstamm;
    using WaWi.Artikel.Lagerverwaltung;
    using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
    using WaWi.Belege;
    using WaWi.Belege.BaseGUI;
    using WaWi.Belege.Einkauf;
    using WaWi.Belege.Interfaces;
    using WaWi.Belege.Serials;
    using WaWi.Belege.Verkauf;
    using WaWi.Belege.WaWiEinrichtung;
    using WaWi.Geschäftspartner;
    using WaWi.Geschäftspartner.Ansprechpartner;
    using WaWi.Stückliste;
    using WindowsControlLibrary;
    using WindowsControlLibrary.LaufendeNummern;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.Belege;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.Misc;
    using WindowsControlLibrary.SpecialControls;
    using WindowsControlLibrary.SpecialControls.Einheiten;
    using WindowsControlLibrary.ZephirEinrichtung;

    /// <summary>
    /// Holds only static members; the private constructor keeps callers from creating instances, so
    /// every caller uses the class-level methods and the shared settings cache.
    /// </summary>
    public class Belege
    {
        /// <summary>
        /// Number of tax-key slots a document offers; the tax-key methods below index the
        /// document's Steuerschlüssel at 0, 1 and 2, and the cancel path of the selection dialog
        /// refuses a fourth key.
        /// </summary>
        public const int StSchlCount = 3;

        // membervariable
        private static ZephirEinrichtung einr = null;
        public static readonly int Einlagerung = 2;
        public static readonly int Rüstschein = 1;

        //**************************  statische Eigenschaft *********************************

        public static bool Proformarechnungabfragen = true;

        // konstruktoren
        private Belege()
        {
        }

        // eigenschaften
        private static ZephirEinrichtung Einrichtung
        {
            get
            {
                // Lazy load: only the first access calls GetEinrichtung, and every later access
                // returns the same cached object.
                if (einr == null)
                    einr = ZephirEinrichtung.GetEinrichtung();
                return einr;
            }
        }

        /// <summary>
        /// EK-Preis mit soviel Nachkommastellen angeben.
        /// </summary>
        public static int AnzahlEinzelpreisNKS
        {
            get
            {
                // Decimal places that prices are given with, taken from the cached settings record
                // rather than stored in this class.
                return Einrichtung.EinzelpreiseNKS;
            }
        }

        /// <summary>
        /// Anspvorwahl bestimmen.
        /// </summary>
        /// <param name="Typ"></param>
        /// <param name="Firma"></param>
        /// <returns></returns>
        public static Ansprechpartner AnspVorauswahl(WindowsControlLibrary.Belege.BelegTyp Typ, Geschäftspartner Firma)
        {
            // Passes false, so when no contact fits the document type the first non-archived
            // contact is returned even if the partner has several contacts.
            return AnspVorauswahl(Typ, Firma, false);
        }

        /// <summary>
        /// Anspvorwahl bestimmen.
        /// </summary>
        /// <param name="Typ"></param>
        /// <param name="Firma"></param>
        /// <returns></returns>
        public static Ansprechpartner AnspVorauswahl(WindowsControlLibrary.Belege.BelegTyp Typ, Geschäftspartner Firma, bool NurPassendeOderEinziger)
        {
            // A partner with a null or empty contact list yields null before either search pass
            // runs.
            if (null == Firma.Ansprechpartner || 0 == Firma.Ansprechpartner.Count)
                return null;
            // First pass: the first non-archived contact, in the partner's list order, whose role
            // flag fits the document type wins. For example a Lieferschein accepts a contact
            // flagged for VersandInfo or for Lieferschein, and purchase and sales order types both
            // use the Auftrag flag. A matching but archived contact is skipped and the search goes
            // on.
            foreach (Ansprechpartner A in Firma.Ansprechpartner)
            {
                if (Typ == BelegTyp.Preisanfrage && A.Angebot ||
                    Typ == BelegTyp.Bestellung && A.Auftrag ||
                    Typ == BelegTyp.Rahmenbestellung && A.Auftrag ||
                    Typ == BelegTyp.EingangsVKR && A.Rechnung ||
                    Typ == BelegTyp.EingangsRechnung && A.Rechnung ||
                    Typ == BelegTyp.Lieferantengutschrift && A.Gutschrift ||
                    Typ == BelegTyp.Rücksendeschein && A.Rueckgabe ||
                    BelegTypen.IstRückgabeauftrag(Typ) && A.Rueckgabe ||
                    Typ == BelegTyp.Wareneingang && A.Lieferschein ||
                    Typ == BelegTyp.Beistellung && A.Beistellung ||
                    Typ == BelegTyp.Angebot && A.Angebot ||
                    Typ == BelegTyp.Auftrag && A.Auftrag ||
                    Typ == BelegTyp.Rahmenauftrag && A.Auftrag ||
                    Typ == BelegTyp.Lieferschein && A.VersandInfo ||
                    Typ == BelegTyp.Lieferschein && A.Lieferschein ||
                    Typ == BelegTyp.Rechnung && A.Rechnung ||
                    Typ == BelegTyp.VKR && A.Rechnung ||
                    Typ == BelegTyp.Ruecklieferschein && A.Rueckgabe ||
                    BelegTypen.IstRücknahmeauftrag(Typ) && A.Rueckgabe ||
                    Typ == BelegTyp.Gutschrift && A.Gutschrift ||
                    Typ == BelegTyp.Kundenbeistellung && A.Beistellung)
                {
                    if (!A.Archiviert)
                        return A;
                }
            }
            // Strict mode only gives up when there is more than one contact; with exactly one
            // contact the fallback below still returns it if it is not archived.
            if (NurPassendeOderEinziger && Firma.Ansprechpartner.Count > 1)
                return null;
            // Fallback pass: the first non-archived contact regardless of role; null when every
            // contact is archived.
            foreach (Ansprechpartner A in Firma.Ansprechpartner)
            {
                if (!A.Archiviert)
                    return A;
            }
            return null;
        }

        /// <summary>
        /// Artikel an diese Position zuweisen, inkl. aller Einstellungen.
        /// Dies überschreibt eventuell alle eingegebenen Daten!
        /// </summary>
        /// <param name="Artikel"></param>
        /// <param name="Einheitüberschreiben">
        /// Bei Einkaufsbelegen wird die Einheit der Position mit der EK-Einheit überschrieben,
        /// sofern keine Verkaufseinheit ausgewählt ist.
        /// </param>
        /// <param name="IstFolgeartikel">Von dieser Id wurde der Artikel abgeleitet</param>
        public static void ArtikeldatenInPosÜbernehmen(IArtikelPosition Pos, Artikel Artikel, bool IstFolgeartikel, IArtikelPosition OrigPos, bool Einheitüberschreiben)
        {
            // The base article is read once and used for all master-data fields below; a null
            // Artikel fails here with a NullReferenceException before the position is changed.
            BasisArtikel BasisArtikel = Artikel.BasisArtikel;
            Pos.Artikel = Artikel;
            // Purchase documents take the EK unit, the cost account and the EK price quantity,
            // sales documents the VK unit, revenue account and VK quantity. In purchase documents
            // the unit is replaced only if no sales unit was chosen and the caller asked for it;
            // the non-short-circuit & gives the same result here because both operands are plain
            // bools.
            if (BelegTypen.IsEinkaufbeleg(Pos.Beleg.BelegTyp))
            {
                if (!Pos.bVerkaufseinheitAusgewählt & Einheitüberschreiben)
                {
                    Pos.WaWiEinheit = BasisArtikel.EkEinheit;
                }
                Pos.FiBuKonto = BasisArtikel.Kostenkonto;
                Pos.MengeProPreis = BasisArtikel.EKMenge;
            }
            else
            {
                Pos.WaWiEinheit = BasisArtikel.VkEinheit;
                Pos.FiBuKonto = BasisArtikel.Erlöskonto;
                Pos.MengeProPreis = BasisArtikel.VKMenge;
            }

            if (FiBuParameter.GetFibuParameter().SKRKolumbienEingestellt)
            {
                Pos.SammelkontoEK = BasisArtikel.SammelkontoEK;
                Pos.SammelkontoVK = BasisArtikel.SammelkontoVK;
            }
            Pos.SammelkontoEK = BasisArtikel.SammelkontoEK;
            Pos.SammelkontoVK = BasisArtikel.SammelkontoVK;

            // The display factor and its direction flag are copied; price calculations below and
            // in GetEkpFürLager use FaktorEkZuLagerZurBerechnung instead.
            Pos.EinheitUmrechnungsFaktor = BasisArtikel.FaktorEkZuLagerZurAnzeige;
            Pos.bFaktorLagerZuEk = BasisArtikel.bFaktorLagerZuEk;
            Pos.ArtikelNummer = Artikel.QualifizierteNummer;
            Pos.ArtikelNummer2 = Artikel.Artikelnummer2;
            Pos.Bezeichnung1 = Artikel.Bezeichnung;
            Pos.Bezeichnung2 = Artikel.Beschreibung;
            Pos.Bestellnummer = Artikel.Herstellernummer;
            Pos.Zeichnungsnummer = BasisArtikel.Zeichnungsnummer;
            Pos.Version = BasisArtikel.Version;
            // Unit cost: GetEK converts the article's EK into the document's gross or net mode,
            // division by EKMenge makes it per single unit, multiplying by VKMenge rescales it to
            // the sales price quantity, and division by the EK-to-stock factor converts it to
            // stock units. Example: EK 50 for 10 pieces, VKMenge 1, factor 1 gives 5. An EKMenge
            // or factor of 0 throws DivideByZeroException.
            Pos.EKP = FMath.Round(Artikel.GetEK(Artikel.EKP, Pos.Beleg.BruttoNetto) / BasisArtikel.EKMenge * BasisArtikel.VKMenge / BasisArtikel.FaktorEkZuLagerZurBerechnung);

            // The language is chosen from the partner's country and the contact's language ID and
            // ISO code; a missing partner passes country 0, a missing contact passes 0 and an
            // empty code.
            int SpracheID = Sprache.SpracheSuchen((Pos.Beleg.Geschäftspartner == null ? 0 : Pos.Beleg.Geschäftspartner.Anschrift.LandID), (Pos.Beleg.Ansprechpartner != null ? Pos.Beleg.Ansprechpartner.SprachID : 0), (Pos.Beleg.Ansprechpartner != null ? Pos.Beleg.Ansprechpartner.Sprachkürzeliso : ""), Einrichtung, true);

            // Long and short text use the same language and the fallback chain of SprachTextHolen,
            // so either can become null when the article has no text at all.
            Pos.LangText = SprachTextHolen(BasisArtikel.LangBeschreibung, SpracheID, (Pos.Beleg.Ansprechpartner != null ? Pos.Beleg.Ansprechpartner.Sprachkürzeliso : ""), (Pos.Beleg.Ansprechpartner != null ? Pos.Beleg.Ansprechpartner.Sprachkürzelcsv : ""));
            Pos.KurzText = SprachTextHolen(BasisArtikel.KurzBeschreibung, SpracheID, (Pos.Beleg.Ansprechpartner != null ? Pos.Beleg.Ansprechpartner.Sprachkürzeliso : ""), (Pos.Beleg.Ansprechpartner != null ? Pos.Beleg.Ansprechpartner.Sprachkürzelcsv : ""));

            // Language variants of the names are written only when the article has them; otherwise
            // the position keeps whatever it held before.
            if (null != Artikel.ArtikelbezeichnungSprachvarianten)
                Pos.ArtikelbezeichnungSprachvariante = SprachTextHolen(Artikel.ArtikelbezeichnungSprachvarianten, SpracheID, (Pos.Beleg.Ansprechpartner != null ? Pos.Beleg.Ansprechpartner.Sprachkürzeliso : ""), (Pos.Beleg.Ansprechpartner != null ? Pos.Beleg.Ansprechpartner.Sprachkürzelcsv : ""));
            if (null != Artikel.Artikelbezeichnung2Sprachvarianten)
                Pos.Artikelbezeichnung2Sprachvariante = SprachTextHolen(Artikel.Artikelbezeichnung2Sprachvarianten, SpracheID, (Pos.Beleg.Ansprechpartner != null ? Pos.Beleg.Ansprechpartner.Sprachkürzeliso : ""), (Pos.Beleg.Ansprechpartner != null ? Pos.Beleg.Ansprechpartner.Sprachkürzelcsv : ""));

            // Pos.Artikel is the article assigned above, so the base article's default store
            // becomes the target store only when the article itself has no default store;
            // otherwise ZielLager stays unchanged.
            if (Pos.Artikel.DefaultLager == null && BasisArtikel.DefaultLager != null)
                Pos.ZielLager = BasisArtikel.DefaultLager;

            // Must run before the cost-centre lines below: it may open the tax-key dialog, and
            // through SteuerschlüsselGeändert it sets Kostenstelle and Kostenträger to the
            // document defaults for the chosen key. The flag telling whether the FiBu account may
            // be changed is discarded here.
            SteuerschlüsselZuweisen(Pos, Artikel, out _);

            // For a follow article both values are taken from the original position when one is
            // given, otherwise from the base article; for other positions they are filled from the
            // base article only when the document defaults set above left them null.
            if (null == Pos.Kostenstelle || IstFolgeartikel)
                Pos.Kostenstelle = IstFolgeartikel && OrigPos != null ? OrigPos.Kostenstelle : BasisArtikel.Kostenstelle;
            if (null == Pos.Kostenträger || IstFolgeartikel)
                Pos.Kostenträger = IstFolgeartikel && OrigPos != null ? OrigPos.Kostenträger : BasisArtikel.Kostenträger;
        }

        /// <summary>
        /// Diese Methode alle Bestellpositionen suchen, die die alte Artikelnummer enthalten,
        /// und mit der neuen Nummer überschreiben.
        /// </summary>
        public static void ArtikelnummerAktualisieren(string AlteNummer, string NeueNummer)
        {
            // Equal numbers cause no database call. Otherwise one UPDATE rewrites every
            // bestellungartikelpositionen row carrying the old number, with both values passed
            // through DbTools.ValueToDBValue.
            if (AlteNummer != NeueNummer)
            {
                User.Current.Datenbankverbindung.nonquery("UPDATE bestellungartikelpositionen SET aArtikelNummer=" + DbTools.ValueToDBValue(NeueNummer) + " WHERE aArtikelNummer=" + DbTools.ValueToDBValue(AlteNummer));
            }
        }

        /// <summary>
        /// Rounds a positive value up to a whole number by adding 0.99 and truncating: 2.3 becomes
        /// 3.29 and then 3, 2.0 stays 2, but 2.005 becomes 2.995 and then 2, so fractions of 0.01
        /// or less are dropped. Negative values are only truncated toward zero, for example -2.7
        /// gives -2. Callers scale by 100 first, which turns this into rounding up to cents.
        /// </summary>
        private static decimal Aufrunden(decimal A)
        {
            if (A < 0)
                return decimal.Truncate(A);

            return decimal.Truncate(A + 0.99M);
        }

        /// <summary>
        /// Die reine Liste der BasisArtikel ohne Stücklisten
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public static List<ArtikelObjekt> BasisPositionsArtikelIDListe(IArtikelPosition Pos, IDatensatz ArtikelObjekt, decimal Menge)
        {
            // Passes KeineSerials = false.
            return BasisPositionsArtikelIDListe(Pos, ArtikelObjekt, Menge, false);
        }

        /// <summary>
        /// Die reine Liste der BasisArtikel ohne Stücklisten
        /// </summary>
        public static List<ArtikelObjekt> BasisPositionsArtikelIDListe(IArtikelPosition Pos, IDatensatz ArtikelObjekt, decimal Menge, bool KeineSerials)
        {
            // Conversion factor applied to remainder quantities and to bill-of-materials
            // expansion. It is used only for purchase documents, supplier-article positions or
            // positions with a supplier article ID, and only when no sales unit is chosen; every
            // other case uses 1.
            decimal EinheitsFaktor = BelegTypen.IsEinkaufbeleg(Pos.Beleg.BelegTyp) || Pos.PositionsTyp == PositionsTyp.Lieferantenartikel || Pos.LieferantenartikelID > 0 ? (Pos.bVerkaufseinheitAusgewählt ? 1 : Pos.EinheitUmrechnungsFaktorZurBerechnung) : 1;

            // With a sales unit chosen the raw quantity is used; otherwise the quantity is
            // corrected by the EK-to-stock rounding of PositionsToolkit and rounded to the
            // configured maximum decimal places of quantities.
            decimal MengeGerundet = Pos.bVerkaufseinheitAusgewählt ? Menge : Math.Round(PositionsToolkit.RundungsMengeEkZuLagerKorrigiert(Pos, Menge, false, true),
                Einrichtung.MengenAngabenMaxNKS);
            List<ArtikelObjekt> Ret = new();
            #region Artikel und Baugruppen holen
            // Single-article position kinds; each produces at most one ArtikelObjekt per single
            // object plus remainder entries. Bills of material are handled in the second region.
            if (Pos.PositionsTyp == PositionsTyp.Artikel ||
                Pos.PositionsTyp == PositionsTyp.Template ||
                Pos.PositionsTyp == PositionsTyp.Lieferantenartikel ||
                Pos.PositionsTyp == PositionsTyp.FolgeartikelHzE ||
                Pos.PositionsTyp == PositionsTyp.Lagerplanung)
            {
                // Without a stock record these position kinds add nothing, so the list stays
                // empty.
                if (null != ArtikelObjekt)
                {
                    // Direct cast: a record that is not an Artikel throws InvalidCastException
                    // here.
                    Artikel Art = (Artikel)ArtikelObjekt;

                    KeineSerials = false;

                    // Quantity not yet covered by single objects; each object's quantity is
                    // subtracted below, and whatever is left decides whether the general item
                    // further down is created.
                    decimal NochVerbrauchenMenge = MengeGerundet;
                    ArtikelObjekt Item;

                    if (!KeineSerials || Pos.Positionstyp == PositionsTyp.Lagerplanung ||
                        (Pos.VorgängerPosition != null && Pos.VorgängerPosition.VerknuepftePositionID > 0))
                    {
                        // One item per single object (serial or batch entry) with a non-zero rest
                        // quantity; the item takes that object's quantity, article and storage
                        // place, and the object is kept as LagerObjekt.
                        if (Pos.EinzelObjekte.Count > 0)
                        {
                            foreach (IPositionsEinzelObjekt_Ex EO in Pos.EinzelObjekte)
                            {
                                // Objects whose rest quantity is 0 produce no item and are not
                                // subtracted from the uncovered quantity.
                                if (EO.RestMenge != 0)
                                {
                                    NochVerbrauchenMenge = NochVerbrauchenMenge - EO.Menge;
                                    Item = new ArtikelObjekt();
                                    // Sales documents pass on both consignment flags, all other
                                    // documents only the purchase consignment flag; the same rule
                                    // is repeated for every item kind below.
                                    if (BelegTypen.IsVerkaufbeleg(Pos.Beleg.BelegTyp))
                                    {
                                        Item.VerkaufKonsignation = Pos.VerkaufKonsignation;
                                        Item.EinkaufKonsignation = Pos.EinkaufKonsignation;
                                    }
                                    else
                                    {
                                        Item.EinkaufKonsignation = Pos.EinkaufKonsignation;
                                    }
                                    Item.ArtikelID = ArtikelObjekt.ID;
                                    Item.Menge = EO.Menge;
                                    Item.Artikel = EO.Artikel;
                                    Item.LagerObjekt = EO;
                                    // For an object of a follow-article position whose order
                                    // position is in a purchase document and whose target store is
                                    // not an intermediate store, the VorgängerObjekt chain is
                                    // followed until the first plain PositionsEinzelObjekt. That
                                    // object's storage place is used, or the current object's own
                                    // place when the chain ends without one.
                                    if (BelegTypen.IsEinkaufbeleg(Pos.BestellungsPosition.Beleg.BelegTyp) && Pos.PositionsTyp != PositionsTyp.FolgeartikelHzE && EO.Position is FolgeArtikelPosition &&
                                        Pos.ZielLager != null && !Pos.ZielLager.IsZwischenlager)
                                    {
                                        IPositionsEinzelObjekt UrsprungsObjekt = EO.VorgängerObjekt;
                                        while (UrsprungsObjekt != null && UrsprungsObjekt is not PositionsEinzelObjekt)
                                        {
                                            UrsprungsObjekt = UrsprungsObjekt.VorgängerObjekt;
                                            if (UrsprungsObjekt == null)
                                            { break; }
                                        }
                                        Item.LagerPlatz = UrsprungsObjekt != null ? Item.LagerPlatz = UrsprungsObjekt.Lagerplatz : EO.Lagerplatz; //die Ursprungsposition muss im Zwischenlager gelegen haben
                                    }
                                    else
                                    {
                                        Item.LagerPlatz = EO.Lagerplatz;
                                    }
                                    // Cost per stock unit, converted back from the position's
                                    // price by GetEkpFürLager.
                                    Item.EKP = GetEkpFürLager(Pos);
                                    Item.LagerplanungsObjekt = Pos;

                                    // Return delivery note whose predecessor went into the
                                    // supplier consignment store: the stock must be taken from
                                    // that default place, so the predecessor's target becomes the
                                    // source place.
                                    if (Pos.VorgängerPosition != null && Pos.VorgängerPosition.ZielLager == LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager) &&
                                        Pos.Beleg.BelegTyp == BelegTyp.Ruecklieferschein) //Bei Lieferantenkonsi-Belegen muss der Artikel von dort und von keinem anderen Platz entnommen werden
                                    {
                                        Item.UrsprungsLagerPlatz = Pos.VorgängerPosition.ZielLager;
                                    }
                                    Ret.Add(Item);
                                }
                            }

                            // When the single objects cover less than the rounded quantity
                            // (compared by absolute value, so negative quantities work too), one
                            // extra item carries the rest, scaled by EinheitsFaktor. Example:
                            // quantity 5 with 3 serials gives three one-piece items plus one item
                            // of (5 − 3) × factor. The uncovered quantity is set to 0 so the
                            // general item below is not added as well.
                            if (Math.Abs(Pos.EinzelObjekte.GesamtMenge) < Math.Abs(MengeGerundet))
                            {
                                NochVerbrauchenMenge = 0M; //nicht vollständig mit Serialnummern belegt
                                Item = new ArtikelObjekt();
                                if (BelegTypen.IsVerkaufbeleg(Pos.Beleg.BelegTyp))
                                {
                                    Item.EinkaufKonsignation = Pos.EinkaufKonsignation;
                                    Item.VerkaufKonsignation = Pos.VerkaufKonsignation;
                                }
                                else
                                {
                                    Item.EinkaufKonsignation = Pos.EinkaufKonsignation;
                                }
                                Item.ArtikelID = ArtikelObjekt.ID;
                                Item.Menge = (MengeGerundet - Pos.EinzelObjekte.GesamtMenge) * EinheitsFaktor;
                                Item.Artikel = Art;
                                Item.EKP = GetEkpFürLager(Pos);
                                Item.LagerplanungsObjekt = Pos;
                                // The remainder lies in the target store, except for a follow
                                // article of kind FolgeartikelHzE that is not being deleted, which
                                // uses the output store.
                                Item.LagerPlatz = Pos.PositionsTyp != PositionsTyp.FolgeartikelHzE || Pos.WirdGelöscht ? Pos.ZielLager : Pos.Ausgangslager;
                                Ret.Add(Item);
                            }
                        }
                    }
                    // General item for the quantity still uncovered. With no single objects this
                    // is the whole rounded quantity. A quantity of 0 also creates it, so callers
                    // still get an entry with a storage place.
                    if (
                      NochVerbrauchenMenge != 0
                      || Menge == 0)
                    {
                        Item = new ArtikelObjekt();
                        // Only this general item takes the EK factor ID from the order position.
                        Item.EKFaktorID = Pos.BestellungsPosition.EKFaktorID;
                        if (BelegTypen.IsVerkaufbeleg(Pos.Beleg.BelegTyp))
                        {
                            Item.VerkaufKonsignation = Pos.VerkaufKonsignation;
                            Item.EinkaufKonsignation = Pos.EinkaufKonsignation;
                        }
                        else
                        {
                            Item.EinkaufKonsignation = Pos.EinkaufKonsignation;
                        }
                        Item.Artikel = Art;
                        Item.Menge = NochVerbrauchenMenge;
                        Item.EKP = GetEkpFürLager(Pos);
                        Item.LagerplanungsObjekt = Pos;
                        // FolgeartikelHzE outside an assembly order: without a predecessor, or for
                        // an order called off from a framework order, stock moves within the
                        // output store; otherwise it goes to the target store. The source is the
                        // output store when the predecessor is a base article position, else the
                        // predecessor's target store.
                        if (Pos.PositionsTyp == PositionsTyp.FolgeartikelHzE && Pos.Beleg.BelegTyp != BelegTyp.Montageauftrag)
                        {
                            if (Pos.VorgängerPosition == null || (Pos.Beleg.BelegTyp == BelegTyp.Bestellung && Pos.VorgängerPosition.Beleg.BelegTyp == BelegTyp.Rahmenbestellung))
                            {
                                Item.LagerPlatz = Pos.Ausgangslager;
                                Item.UrsprungsLagerPlatz = Pos.Ausgangslager;
                            }
                            else
                            {
                                Item.LagerPlatz = Pos.ZielLager;
                                Item.UrsprungsLagerPlatz = Pos.VorgängerPosition is BasisArtikelPosition ? Pos.Ausgangslager : Pos.VorgängerPosition.ZielLager;
                            }
                        }
                        else if (Pos.VorgängerPosition != null)
                        {
                            // With a predecessor the source place is always the predecessor's
                            // target store. Only a position being deleted whose predecessor is a
                            // base article position or a return order uses the output store, and
                            // then only for FolgeartikelHzE.
                            IArtikelPosition VReferenz = Pos.VorgängerPosition;
                            BelegTyp VReferenzTyp = VReferenz.Beleg.BelegTyp;
                            if (Pos.WirdGelöscht &&
                                (VReferenz is BasisArtikelPosition ||
                                 BelegTypen.IstRetoureauftrag(VReferenzTyp)))
                            {
                                Item.LagerPlatz = Pos.PositionsTyp == PositionsTyp.FolgeartikelHzE ? Pos.Ausgangslager : Pos.ZielLager;
                            }
                            else
                            {
                                Item.LagerPlatz = Pos.ZielLager;
                            }
                            Item.UrsprungsLagerPlatz = VReferenz.ZielLager;
                        }
                        else
                        {
                            // No predecessor: target store, with the output store as source when
                            // one is set.
                            Item.LagerPlatz = Pos.ZielLager;
                            if (Pos.Ausgangslager != null)
                            { Item.UrsprungsLagerPlatz = Pos.Ausgangslager; }
                        }

                        // Stock-managed articles without a place fall back to the article's
                        // temporary default store.
                        if (Item.LagerPlatz == null && Item.BasisArtikel.Bestandführung)
                        {
                            Item.LagerPlatz = Item.Artikel.TempDefaultLager;
                        }

                        // An item still without a place is added only when the list is empty;
                        // otherwise its quantity is added to the first item, which may then hold
                        // more than its own storage place.
                        if (Item.LagerPlatz == null)
                        {
                            if (Ret.Count == 0)
                            {
                                Ret.Add(Item);
                            }
                            else
                            {
                                Ret[0].Menge += Item.Menge;
                            }
                        }
                        else
                        {
                            Ret.Add(Item);
                        }
                    }
                }
            }
            #endregion
            #region Stücklisten holen
            // Bill-of-materials positions: components come from the Stückliste and are multiplied
            // by the position quantity.
            if (Pos.PositionsTyp == PositionsTyp.Stückliste)
            {
                bool PositionsCacheItems = true;
                // The cache flag is cleared before it is read, so both cache branches below are
                // skipped and the components are fetched directly with Menge × EinheitsFaktor.
                Pos.PositionsCache = false;

                BelegTyp belegTyp = Pos.Beleg.BelegTyp;
                // By operator precedence, Rüst, storage and Beistellung documents always set the
                // target store on components. Wareneingang, Ruecklieferschein and
                // Kundenbeistellung set it only when the position creates a storage entry.
                bool LagerZiel = ((BelegTypen.IstRüstbeleg(belegTyp) || BelegTypen.IstEinlagerungsbeleg(belegTyp) ||
                                (belegTyp == BelegTyp.Beistellung) ||
                                ((belegTyp == BelegTyp.Wareneingang) ||
                                (belegTyp == BelegTyp.Ruecklieferschein) ||
                                (belegTyp == BelegTyp.Kundenbeistellung))
                                && Pos.EinlagerungErzeugen));

                // Cached path: copies of the cached per-unit components are scaled by Menge
                // (without EinheitsFaktor) and moved to the target store when LagerZiel holds.
                if (Pos.PositionsCache && Pos.listPositionsCache.Count > 0)
                {
                    //Falls die Items schon einmal Verarbeitet wurden sind diese im Cache gespeichert
                    foreach (ArtikelObjekt ArtikelObjektInListe in Pos.listPositionsCache)
                    {
                        ArtikelObjekt ItemCache;
                        ItemCache = new ArtikelObjekt(ArtikelObjektInListe);
                        ArtikelObjektInListe.EKFaktorID = Pos.BestellungsPosition.EKFaktorID;
                        ItemCache.Menge = ArtikelObjektInListe.Menge * Menge;
                        if (LagerZiel)
                        {
                            ItemCache.LagerPlatz = Pos.ZielLager;
                        }
                        Ret.Add(ItemCache);
                    }
                    PositionsCacheItems = false;
                }
                if (PositionsCacheItems)
                {
                    // A record that is not a Stückliste yields no components.
                    if (ArtikelObjekt is Stückliste Stkl)
                    {
                        if (Pos.PositionsCache)
                        {
                            Pos.listPositionsCache.Clear();
                            // Filling the cache asks for the components of one unit, so the cached
                            // quantities are per unit and are multiplied by Menge when copied.
                            foreach (ArtikelObjekt ArtikelObjektInListe in Stkl.GetStücklistenArtikelPositionen(User.Current, 1, KeineSerials))
                            {
                                Pos.listPositionsCache.Add(ArtikelObjektInListe);
                            }
                            foreach (ArtikelObjekt ArtikelObjektInListe in Pos.listPositionsCache)
                            {
                                ArtikelObjekt ItemCache;
                                ItemCache = new ArtikelObjekt(ArtikelObjektInListe);
                                ArtikelObjektInListe.EKFaktorID = Pos.BestellungsPosition.EKFaktorID;
                                ItemCache.Menge = ArtikelObjektInListe.Menge * Menge;
                                if (LagerZiel)
                                {
                                    // Incoming goods slips take the components from the default
                                    // incoming-goods place.
                                    if (Pos.Beleg.BelegTyp == BelegTyp.Wareneingangsschein)
                                    {
                                        ItemCache.UrsprungsLagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
                                    }
                                    ItemCache.LagerPlatz = Pos.ZielLager;
                                }
                                Ret.Add(ItemCache);
                            }
                        }
                        else
                        {
                            // Direct path: components come back already scaled and with their own
                            // storage places, and are added unchanged.
                            foreach (ArtikelObjekt ArtikelObjektInListe in Stkl.GetStücklistenArtikelPositionen(User.Current, (Menge * EinheitsFaktor), KeineSerials))
                            {
                                Ret.Add(ArtikelObjektInListe);
                            }
                        }
                    }
                }
            }
            #endregion
            // Other position kinds, such as text lines, return an empty list.
            return Ret;
        }

        /// <summary>
        /// Neue Belegdaten anlegen
        /// </summary>
        public static BelegBase BelegErzeugen(WindowsControlLibrary.Belege.BelegTyp Typ)
        {
            // Passes a null controller.
            return BelegErzeugen(Typ, null);
        }

        /// <summary>
        /// Neue Belegdaten anlegen
        /// </summary>
        /// <remarks />
        public static BelegBase BelegErzeugen(WindowsControlLibrary.Belege.BelegTyp Typ, BelegController BC)
        {
            // The purchase check comes first; a type that is neither purchase nor sales throws an
            // ApplicationException with translated text.
            if (BelegTypen.IsEinkaufbeleg(Typ))
            {
                return (new EinkaufsBeleg(Typ, BC));
            }
            else if (BelegTypen.IsVerkaufbeleg(Typ))
            {
                return (new VerkaufsBeleg(Typ, BC));
            }
            else
            {
                throw (new ApplicationException(Sprachtools.Translate("Unbekannter BelegTyp")));
            }
        }

        /// <summary>
        /// Druckansicht der Position aus den Vorgaben des Belegs und des Vorbelegs setzen.
        /// </summary>
        /// <param name="Pos"></param>
        /// <param name="AnsichtVorbeleg"></param>
        public static void DruckFlagsAnpassen(IPosition Pos, ArtikelDruckAnsicht AnsichtVorbeleg)
        {
            // The position's current print view is overwritten with the document default; then a
            // predecessor flag is added only if the document's mask for predecessor flags also
            // contains it. Example: default 0001, mask 0110, predecessor 0011 gives 0001 | (0110 &
            // 0011) = 0011.
            Pos.ArtikelDruckAnsicht = Pos.Beleg.DefaultArtikelDruckAnsicht;
            int Ansicht = (int)Pos.Beleg.DefaultArtikelDruckAnsichtVorbeleg;

            Pos.ArtikelDruckAnsicht |= (ArtikelDruckAnsicht)(Ansicht & (int)AnsichtVorbeleg);
        }

        /// <summary>
        /// Gesamt-EK aus Einzel-EK, Menge und Preismenge berechnen.
        /// </summary>
        /// <param name="EKP"></param>
        /// <param name="Menge"></param>
        /// <param name="VKPreisProMenge"></param>
        /// <returns></returns>
        public static decimal GesamtEkpBerechnen(decimal EKP, decimal Menge, decimal VKPreisProMenge)
        {
            // Total cost = unit price × quantity ÷ price quantity, not rounded. Example: 12 per
            // 100 pieces for 250 pieces gives 30. A price quantity of 0 throws
            // DivideByZeroException.
            return (EKP * Menge) / VKPreisProMenge;
        }

        /// <summary>
        /// Ermittelt den Status eines Belegs.
        /// </summary>
        /// <param name="CurrentDate">Das aktuelle Tagesdatum</param>
        /// <param name="LiefererinnerungTagVorFrist">Anzahl der Tage die dazu gerechnet werden sollen</param>
        /// <param name="DateFällig"></param>
        /// <param name="DateFällig2"></param>
        /// <param name="VorgangAbgeschlossen"></param>
        /// <param name="Bestätigt"></param>
        /// <param name="WareVollständig"></param>
        /// <param name="Lieferfertig"></param>
        /// <param name="LieferfertigIndirekt"></param>
        /// <returns></returns>
        public static BelegStatus GetBelegStatus(DateTime CurrentDate, WindowsControlLibrary.Belege.BelegTyp BelegTyp, int LiefererinnerungTagVorFrist, ZephirDate DateFällig, ZephirDate DateFällig2, bool VorgangAbgeschlossen, bool Bestätigt, bool WareVollständig, bool Lieferfertig, bool LieferfertigIndirekt)
        {
            // Status flags are OR-ed together starting from none. Auftrag and Bestellung are not
            // Angebot, Preisanfrage or Montageauftrag, so besides the confirmation flag of the
            // first block they also go through the final else branch (due, delivery reminder,
            // deliverable).
            BelegStatus ret = 0;
            if (BelegTyp == BelegTyp.Auftrag)
            {
                // The confirmation reminder needs both dates and is raised from the second date on
                // while the order is unconfirmed; purchase orders also must not be complete or
                // closed.
                if (DateFällig != null && DateFällig2 != null)
                {
                    if (CurrentDate >= DateFällig2.Date && !Bestätigt)
                    {
                        ret |= BelegStatus.Auftragsbestätigung;
                    }
                }
            }
            else if (BelegTyp == BelegTyp.Bestellung)
            {
                if (DateFällig != null && DateFällig2 != null)
                {
                    if (CurrentDate >= DateFällig2.Date && !Bestätigt && !WareVollständig && !VorgangAbgeschlossen)
                    {
                        ret |= BelegStatus.Bestellbestätigung;
                    }
                }
            }
            if (BelegTyp == BelegTyp.Angebot)
            {
                if (DateFällig != null)
                {
                    // An offer is valid up to and including its due date while unconfirmed; the
                    // resubmission flag needs both dates and is raised from the second date on.
                    if (CurrentDate <= DateFällig.Date && !Bestätigt)
                    {
                        ret |= BelegStatus.AngebotGültig;
                    }
                }
                if (DateFällig != null && DateFällig2 != null)
                {
                    if (CurrentDate >= DateFällig2.Date && !Bestätigt)
                    {
                        ret |= BelegStatus.Angebotswiedervorlage;
                    }
                }
            }
            else if (BelegTyp == BelegTyp.Preisanfrage)
            {
                if (DateFällig != null)
                {
                    if (CurrentDate <= DateFällig.Date && !Bestätigt)
                    {
                        ret |= BelegStatus.PreisanfrageGültig;
                    }
                }
                if (DateFällig != null && DateFällig2 != null)
                {
                    if (CurrentDate >= DateFällig2.Date && !Bestätigt)
                    {
                        ret |= BelegStatus.Preisanfragewiedervorlage;
                    }
                }
            }
            else if (BelegTyp != BelegTyp.Montageauftrag)
            {
                // Framework documents: due after the first date, expired after the second, both
                // with strict > and only while the process is open.
                if (BelegTyp == BelegTyp.Rahmenbestellung || BelegTyp == BelegTyp.Rahmenauftrag)
                {
                    if (DateFällig != null)
                    {
                        if (CurrentDate > DateFällig.Date && !VorgangAbgeschlossen)
                        {
                            ret |= BelegStatus.Fällig;
                        }
                    }
                    if (DateFällig2 != null)
                    {
                        if (CurrentDate > DateFällig2.Date && !VorgangAbgeschlossen)
                        {
                            ret |= BelegStatus.AblaufterminÜberschritten;
                        }
                    }
                }
                else
                {
                    // Other documents are due once the date has passed. The delivery reminder
                    // fires as soon as today plus the lead days reaches the due date, so overdue
                    // documents carry both flags. Example: due on the 10th, 3 days: on the 7th
                    // only the reminder, on the 11th both.
                    if (DateFällig != null)
                    {
                        if (CurrentDate > DateFällig.Date && !VorgangAbgeschlossen)
                        {
                            ret |= BelegStatus.Fällig;
                        }
                    }
                    if (DateFällig != null)
                    {
                        if (!VorgangAbgeschlossen && Util.AddDays(CurrentDate, LiefererinnerungTagVorFrist) >= DateFällig.Date)
                        {
                            ret |= BelegStatus.Liefererinnerung;
                        }
                    }
                    // Directly deliverable wins over indirectly deliverable; complete goods set
                    // neither.
                    if (!WareVollständig && Lieferfertig)
                    {
                        ret |= BelegStatus.DirektLieferbar;
                    }
                    else if (!WareVollständig && LieferfertigIndirekt)
                    {
                        ret |= BelegStatus.IndirektLieferbar;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Gibt die Behandlung der Chargennummerneingabe zurück.
        /// </summary>
        /// <param name="Typ">Der Belegtyp.</param>
        /// <returns>Behandlung</returns>
        public static ChargenBehandlung GetChargenBehandlung(WindowsControlLibrary.Belege.BelegTyp Typ, ChargenNrVerw ChargenNrVerw, bool EinlagerungErzeugen, bool RüstscheinErzeugen)
        {
            // Entry applies to sales documents with batch tracking Verkauf or LagerPlusVerkauf,
            // and to purchase documents only with LagerPlusVerkauf; everything else gets Keine.
            if (BelegTypen.IsVerkaufbeleg(Typ) &&
                (ChargenNrVerw == ChargenNrVerw.Verkauf ||
                 ChargenNrVerw == ChargenNrVerw.LagerPlusVerkauf) ||
                BelegTypen.IsEinkaufbeleg(Typ) && ChargenNrVerw == ChargenNrVerw.LagerPlusVerkauf)
            {
                // Inside that set, entry is optional (Ja) unless one of three cases holds, which
                // force entry. The type is Rüstschein, Lieferschein or Wareneingangsschein; or it
                // is Wareneingang without a storage entry; or a Rüstschein is created for an
                // Auftrag or Retourenauftrag. Example: Angebot gives Ja, Lieferschein gives
                // EingabeErzwingen.
                if (Typ != BelegTyp.Rüstschein &&
                    Typ != BelegTyp.Lieferschein &&
                    Typ != BelegTyp.Wareneingangsschein)
                {
                    if (EinlagerungErzeugen || Typ != BelegTyp.Wareneingang)
                    {
                        if (!RüstscheinErzeugen ||
                            (Typ != BelegTyp.Auftrag &&
                             Typ != BelegTyp.Retourenauftrag))
                        {
                            return ChargenBehandlung.Ja;
                        }
                    }
                }
                return ChargenBehandlung.EingabeErzwingen;
            }
            return ChargenBehandlung.Keine;
        }

        /// <summary>
        /// Purchase documents use the net single EK directly. Sales prices are converted back: EKP
        /// × EKMenge ÷ VKMenge × EK-to-stock factor, then the overhead surcharge and the article
        /// surcharge are divided out. Example: 11.55 with quantities 1, factor 1, overhead 5 % and
        /// surcharge 10 % gives 11.55 ÷ 1.05 ÷ 1.1 = 10.
        /// </summary>
        private static decimal GetEkpFürLager(IArtikelPosition Pos)
        {
            if (BelegTypen.IsEinkaufbeleg(Pos.Beleg.BelegTyp))
            {
                return Pos.EinzelNettoEKP;
            }
            Artikel art = Pos.Artikel;
            BasisArtikel bArt = art.BasisArtikel;

            return FMath.Round(Pos.EKP * bArt.EKMenge / bArt.VKMenge * bArt.FaktorEkZuLagerZurBerechnung / (1 + LagerEinrichtung.GetEinrichtung().GemeinkostenZuschlag / 100m) / (1 + art.EkZuschlag / 100m));
        }

        /// <summary>
        /// Liste der Folgeartikelpositionen einer Position
        /// </summary>
        /// <param name="Pos"></param>
        /// <returns></returns>
        public static List<BasisArtikelPosition> GetFolgeartikelPositionen(IArtikelPosition Pos)
        {
            // The remaining quantity starts at the position quantity and is reduced as follow
            // positions are assigned; the passes below stop or narrow once it reaches zero.
            int PosNr = (Pos).BelegPosition;
            decimal menge = (Pos).Menge;
            bool IstPositionEineSchlagPosition = false;
            List<BasisArtikelPosition> Ret = new();

            // First pass: follow positions explicitly parented to this position whose order
            // predecessor is a base article position; their quantities are subtracted.
            foreach (IArtikelPosition itAPos in Pos.Beleg.ArtikelPositionen)
            {
                if (itAPos.PositionsTyp == PositionsTyp.FolgeartikelPosition &&
                    itAPos.BestellungsPosition.VorgängerPosition is BasisArtikelPosition &&
                    itAPos.FolgeverarbeitungsParentID == Pos.ID)
                {
                    Ret.Add(itAPos as BasisArtikelPosition);
                    menge -= itAPos.Menge;
                }
            }

            // Fully covered by explicit children: unparented positions are not considered.
            if (menge <= 0)
            {
                return Ret;
            }

            //Folgeartikelpositionen, die keiner Parent-Position zugewiesen wurden, werden hier ermittelt
            foreach (IArtikelPosition itAPos in Pos.Beleg.ArtikelPositionen)
            {
                if (itAPos.PositionsTyp == PositionsTyp.FolgeartikelPosition &&
                    itAPos.BestellungsPosition.VorgängerPosition is BasisArtikelPosition &&
                    itAPos.BestellungsPosition.VorgängerPositionID == Pos.BestellungsPositionID
                    )
                {
                    BasisArtikelPosition FolgeArt = itAPos as BasisArtikelPosition;
                    if (FolgeArt.FolgeverarbeitungsParentID == Pos.ID)
                    {
                        if (!Ret.Contains(FolgeArt))
                        {
                            Ret.Add(FolgeArt);
                        }
                    }
                    else if (FolgeArt.FolgeverarbeitungsParentID == 0)
                    {
                        // A name containing "schlag für" (case-sensitive) marks a surcharge
                        // position; it is taken only if it comes after this position and has
                        // exactly the remaining quantity, which then drops to zero. Example:
                        // quantity 10, explicit child 4, later surcharge of 6 gives remaining 0.
                        if (FolgeArt.Bezeichnung1.IndexOf("schlag für ") > -1)
                        {
                            //es liegt eine Schlagposition vor
                            IstPositionEineSchlagPosition = true;
                            if (FolgeArt.BelegPosition > PosNr && menge == FolgeArt.Menge)
                            {
                                if (!Ret.Contains(FolgeArt))
                                {
                                    Ret.Add(FolgeArt);
                                }
                                menge = 0;
                            }
                        }
                        else if (FolgeArt.BelegPosition > PosNr)
                        {
                            if (!Ret.Contains(FolgeArt))
                            {
                                Ret.Add(FolgeArt);
                            }
                        }
                    }
                }
            }

            // Schlagpositionen vor der Position zuordnen
            if (IstPositionEineSchlagPosition && menge != 0)
            {
                foreach (IArtikelPosition itAPos in Pos.Beleg.ArtikelPositionen)
                {
                    if (itAPos.PositionsTyp == PositionsTyp.FolgeartikelPosition &&
                        itAPos.BestellungsPosition.VorgängerPosition is BasisArtikelPosition &&
                        itAPos.BestellungsPosition.VorgängerPositionID == Pos.BestellungsPositionID
                        )
                    {
                        BasisArtikelPosition SchlagPos = itAPos as BasisArtikelPosition;
                        if (SchlagPos.Bezeichnung1.IndexOf("schlag für ") > -1 && SchlagPos.BelegPosition <= PosNr
                            && menge == SchlagPos.Menge)
                        {
                            if (!Ret.Contains(SchlagPos))
                            {
                                Ret.Add(SchlagPos);
                            }
                            menge = 0;
                            break;
                        }
                    }
                }
            }

            // Last resort: the first surcharge position in document order is taken whatever its
            // quantity, and its quantity is subtracted.
            if (IstPositionEineSchlagPosition && menge != 0)
            {
                foreach (IArtikelPosition itAPos in Pos.Beleg.ArtikelPositionen)
                {
                    if (itAPos.PositionsTyp == PositionsTyp.FolgeartikelPosition &&
                        itAPos.BestellungsPosition.VorgängerPosition is BasisArtikelPosition &&
                        itAPos.BestellungsPosition.VorgängerPositionID == Pos.BestellungsPositionID)
                    {
                        BasisArtikelPosition Schlag = itAPos as BasisArtikelPosition;
                        if (Schlag.Bezeichnung1.IndexOf("schlag für ") > -1)
                        {
                            if (!Ret.Contains(Schlag))
                            {
                                Ret.Add(Schlag);
                            }
                            menge -= Schlag.Menge;
                            break;
                        }
                    }
                }
            }
            return Ret;
        }

        /// <summary>
        /// Gibt den Geschäftspartnertyp an.
        /// </summary>
        public static GeschäftspartnerTyp GetGeschäftspartnerTyp(WindowsControlLibrary.Belege.BelegTyp BelegTyp)
        {
            // Purchase documents belong to suppliers; every other type, including types that are
            // neither purchase nor sales, is treated as a customer document.
            if (BelegTypen.IsEinkaufbeleg(BelegTyp))
                return GeschäftspartnerTyp.Lieferant;

            return GeschäftspartnerTyp.Kunde;
        }

        /// <summary>
        /// Gibt die Behandlung der Seriennummerneingabe zurück.
        /// </summary>
        /// <param name="Typ">Der Belegtyp.</param>
        /// <returns>Behandlung</returns>
        public static SerialBehandlung GetSerialBehandlung(WindowsControlLibrary.Belege.BelegTyp Typ, SerienNrVerw SerienNrVerw, bool EinlagerungErzeugen, bool RüstscheinErzeugen)
        {
            if (BelegTypen.IsVerkaufbeleg(Typ) &&
                (SerienNrVerw == SerienNrVerw.Verkauf ||
                 SerienNrVerw == SerienNrVerw.LagerPlusVerkauf) ||
                BelegTypen.IsEinkaufbeleg(Typ) && SerienNrVerw == SerienNrVerw.LagerPlusVerkauf)
            {
                if (Typ != BelegTyp.Rüstschein &&
                    Typ != BelegTyp.Lieferschein &&
                    Typ != BelegTyp.Wareneingangsschein)
                {
                    if (EinlagerungErzeugen || Typ != BelegTyp.Wareneingang)
                    {
                        if (!RüstscheinErzeugen ||
                            (Typ != BelegTyp.Auftrag &&
                             Typ != BelegTyp.Retourenauftrag))
                        {
                            return SerialBehandlung.Ja;
                        }
                    }
                }
                return SerialBehandlung.EingabeErzwingen;
            }
            return SerialBehandlung.Keine;
        }

        /// <summary>
        /// Alle im Stücklistenbaum gefundenen Stücklisten und Artikel addieren.
        /// Kumuliert bedeutet in diesem Fall insbesondere auch, daß Stücklisten nicht
        /// in einzeln aufgelöste Komponenten zerlegt werden.
        /// </summary>
        public static void GetStücklistenPositionenMitKumulierterMenge(Stückliste Stklst, ref List<StücklistenPosition> Liste, ref List<decimal> Mengen, decimal Menge)
        {
            // Depth-first walk: Liste and Mengen grow in parallel, so index i of one belongs to
            // index i of the other. Lines with quantity 0 are skipped together with their
            // subtrees, and position kinds other than article, template and Stückliste are
            // ignored.
            foreach (StücklistenPosition Pos in Stklst)
            {
                if (Pos.Menge != 0)
                {
                    if (Pos.Art == PositionsTyp.Artikel ||
                        Pos.Art == PositionsTyp.Template)
                    {
                        decimal PosMenge = Menge * Pos.Menge;
                        Liste.Add(Pos);
                        Mengen.Add(PosMenge);
                    }
                    else if (Pos.Art == PositionsTyp.Stückliste)
                    {
                        // A nested bill of materials is loaded from the database by its article ID
                        // and only its components are appended; the nested list itself is not
                        // added.
                        GetStücklistenPositionenMitKumulierterMenge(new Stückliste(User.Current.Datenbankverbindung, Pos.ArtikelID), ref Liste, ref Mengen, Menge * Pos.Menge);
                    }
                }
            }
        }

        /// <summary>
        /// Gibt die Behandlung der Zeichnungsnummerneingabe zurück.
        /// </summary>
        /// <param name="Typ">Der Belegtyp.</param>
        /// <returns>Behandlung</returns>
        public static ZeichnungsnummerBehandlung GetZeichnungsnummerBehandlung(WindowsControlLibrary.Belege.BelegTyp Typ, ZeichnungsNrVerw ZeichnungsNrVerw, bool EinlagerungErzeugen, bool RüstscheinErzeugen)
        {
            if (BelegTypen.IsVerkaufbeleg(Typ) &&
                (ZeichnungsNrVerw == ZeichnungsNrVerw.Verkauf ||
                 ZeichnungsNrVerw == ZeichnungsNrVerw.LagerPlusVerkauf) ||
                BelegTypen.IsEinkaufbeleg(Typ) && ZeichnungsNrVerw == ZeichnungsNrVerw.LagerPlusVerkauf)
            {
                if (Typ != BelegTyp.Rüstschein &&
                    Typ != BelegTyp.Lieferschein &&
                    Typ != BelegTyp.Wareneingangsschein)
                {
                    if (EinlagerungErzeugen || Typ != BelegTyp.Wareneingang)
                    {
                        if (!RüstscheinErzeugen ||
                            (Typ != BelegTyp.Auftrag &&
                             Typ != BelegTyp.Retourenauftrag))
                        {
                            return ZeichnungsnummerBehandlung.Ja;
                        }
                    }
                }
                return ZeichnungsnummerBehandlung.EingabeErzwingen;
            }
            return ZeichnungsnummerBehandlung.Keine;
        }

        /// <summary>
        /// Warnung ausgeben, falls negative Liquidität gegeben
        /// </summary>
        public static void KreditlimitTest(IBeleg Beleg, Geschäftspartner GP)
        {
            // Passes no extra value and no contract run.
            KreditlimitTest(Beleg, GP, 0, false);
        }

        /// <summary>
        /// Warnung ausgeben, falls negative Liquidität gegeben
        /// </summary>
        public static void KreditlimitTest(IBeleg Beleg, Geschäftspartner GP, decimal ZusatzWert, bool VertragDurchlaufen)
        {
            // Cash payments and invoice documents skip every check, including the null check on
            // the partner.
            if (Beleg.Barzahlung)
                return;
            if (BelegTypen.IsRechnungsbeleg(Beleg.BelegTyp))
                return;
            if (GP == null)
            {
                throw (new ZephirIllegalOperationException(Sprachtools.Translate("Es ist kein Geschäftspartner vorhanden.")));
            }
            // Credit sufficiency includes the extra value the caller is about to add.
            bool ok = GP.KreditAusreichend(ZusatzWert);
            string s = null;
            // The messages below overwrite each other, so only the last applicable one is kept, in
            // this order: delivery block, limit block (only for non-main documents with
            // insufficient credit), dunning level, outdated credit inquiry. The flags are read as
            // text and compared with "1".
            string sperre = User.Current.Datenbankverbindung.gettext("SELECT bLiefersperre FROM kunden where KundenID = " + GP.ID.ToString());
            if (sperre == "1")
            {
                s = Sprachtools.Translate("Dieser Kunde hat zur Zeit Liefersperre!");
            }

            string LimitSperre = User.Current.Datenbankverbindung.gettext("SELECT bLiefersperreLimit FROM kunden where KundenID = " + GP.ID.ToString());

            if (LimitSperre == "1" && !ok && !BelegTypen.IsHauptbeleg(Beleg.BelegTyp))
            {
                s = Sprachtools.Translate("Für diesen Kunden dürfen keine Lieferscheine erstellt werden, da das Kreditlimit von {0} erreicht ist!", GP.Bonitaet.Kreditlimit);
            }
            // A dunning threshold of 0 switches this check off.
            if (GP.LiefersperreAbMahnstufe != 0 && GP.MahnStufeID >= GP.LiefersperreAbMahnstufe)
            {
                s = Sprachtools.Translate("Für diesen Kunden dürfen keine Lieferscheine erstellt werden, da die maximale Mahnstufe erreicht ist!");
            }

            BelegTyp typ = Beleg.BelegTyp;
            // An outdated credit inquiry is reported only for delivery notes, non-main documents
            // and orders, and only when the years setting is non-zero; 1 uses the singular
            // wording.
            bool CheckResult = GP.AnfragedatumsPruefung(GP.ID);

            if (!CheckResult)
            {
                if (typ == BelegTyp.Lieferschein || !BelegTypen.IsHauptbeleg(typ) || typ == BelegTyp.Auftrag)
                {
                    if (FiBuParameter.GetFibuParameter().KreditlimitJahre != 0)
                    {
                        if (FiBuParameter.GetFibuParameter().KreditlimitJahre == 1)
                        {
                            s = Sprachtools.Translate("Ihre letzte Bonitätsanfrage ist älter als {0} Jahr. Bitte führen Sie eine erneute Bonitätsprüfung durch.", FiBuParameter.GetFibuParameter().KreditlimitJahre);
                        }
                        else
                        {
                            s = Sprachtools.Translate("Ihre letzte Bonitätsanfrage ist älter als {0} Jahre. Bitte führen Sie eine erneute Bonitätsprüfung durch.", FiBuParameter.GetFibuParameter().KreditlimitJahre);
                        }
                    }
                }
            }
            // The collected message blocks a delivery note, is only shown for Rüstschein and
            // Auftrag (for Auftrag only without order block, which throws below), and is dropped
            // for other types.
            if (s != null)
            {
                if (typ == BelegTyp.Lieferschein)
                {
                    throw (new ZephirIllegalOperationException(s));
                }
                if (typ == BelegTyp.Rüstschein)
                {
                    ZephirEvents.Notification(s);
                }
                else if (typ == BelegTyp.Auftrag && !GP.Auftragssperre)
                {
                    ZephirEvents.Notification(s);
                }
            }
            // An order block throws for orders and is only shown for offers.
            if (GP.Auftragssperre)
            {
                if (typ == BelegTyp.Auftrag)
                {
                    throw (new ZephirIllegalOperationException(Sprachtools.Translate("Dieser Kunde hat zur Zeit Auftragssperre!")));
                }
                else if (typ == BelegTyp.Angebot)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Dieser Kunde hat zur Zeit Auftragssperre!"));
                }
            }
            // The credit-limit dialog covers open sales documents with goods not yet received and
            // insufficient credit, and delivery notes with insufficient credit; sales return
            // documents and partners already marked InfoKreditlimit are excluded.
            if ((BelegTypen.IsVerkaufbeleg(typ) && !(Beleg.Abgeschlossen) && !(Beleg.WareErhalten) && !(ok))
                || (typ == BelegTyp.Lieferschein && !(ok)))
            {
                if (!BelegTypen.IsRetourebelegVK(typ))
                {
                    if (!GP.InfoKreditlimit)
                    {
                        using (ZephirNichtMehrAnzeigenDlg dlg = new (false, Sprachtools.Translate("Kreditlimit wird überschritten! \r\r({0} {1})\r\nKreditlimit: {2}", BelegTypenEnum.GetByID(typ).Bezeichnung, Beleg.BelegNummer, GP.Bonitaet.Kreditlimit),
                            Sprachtools.S_Hinweis, MessageBoxButtons.OK, Sprachtools.Translate("Dialog für diesen Beleg nicht mehr anzeigen"), GP.InfoKreditlimit))
                        {
                            if (!dlg.GetCheckedState())
                            {
                                dlg.ShowDialog(ZephirBaseForm4.MainWindow);
                                // Ticking the box, or running for a contract, sets InfoKreditlimit
                                // on the partner object, which suppresses the dialog for later
                                // calls with the same object.
                                if (dlg.GetCheckedState() || VertragDurchlaufen)
                                {
                                    GP.InfoKreditlimit = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Die Methode prüft, ob die gewünschten Artikel lieferfähig sind.
        /// die Methode ist nötig, da bei zunehmender Menge im Beleg der
        /// Artikel u. U. nicht mehr lieferfähig ist.
        /// einzelne Positionsartikel werden mit BasisPositionsArtikelIDListe
        /// aufgedröselt, falls es sich um Stücklisten handelt.
        /// </summary>
        /// <param name="Pos">Artikel- oder Stücklistenposition (in der DB)</param>
        /// <returns>Artikel lieferfähig: true</returns>
        public static bool LieferfähigkeitPrüfen(IArtikelPosition Pos)
        {
            // Take-back orders and articles without stock management count as deliverable without
            // further checks.
            if (BelegTypen.IstRücknahmeauftrag(Pos.Beleg.BelegTyp))
                return true;
            bool uebergabe = true;

            Artikel artikel = Pos.Artikel;
            BasisArtikel barticle = artikel.BasisArtikel;

            if (!barticle.Bestandführung)
            {
                return true;
            }

            string msg = Sprachtools.Translate("Folgende Stücklistenpositionen sind nicht rechtzeitig lieferbar: \n\nArt.-Nr. \t Bezeichnung \t\t Bestand \t Bestellt \t Verfügt        \n");

            // Components are expanded with serials suppressed; entries with quantity 0 or less are
            // skipped, and only the first entry per storage place is kept, so each store is
            // queried once.
            Dictionary<LagerPlatz, ArtikelObjekt> Plätze = new();
            foreach (ArtikelObjekt aid in BasisPositionsArtikelIDListe(Pos, Pos.LagerführungsDatensatz, Pos.Menge, true))
            {
                if (aid.Menge <= 0)
                {
                    continue;
                }

                if (!Plätze.ContainsKey(aid.LagerPlatz))
                {
                    Plätze.Add(aid.LagerPlatz, aid);
                }
            }

            decimal MengeVerfügbarAnLieferdatum = 0;
            LagerInfo SumInfo = new();
            // Stock figures are summed over the distinct stores for the position's article, and
            // the availability on the due date is summed per place for each entry's article.
            foreach (ArtikelObjekt item in Plätze.Values)
            {
                LagerInfo info = Lagerverwaltung.GetLagerInfo(artikel.ID, item.LagerPlatz.Lager);

                SumInfo.Verfügt += info.Verfügt;
                SumInfo.Bestand += info.Bestand;
                SumInfo.Bestellt += info.Bestellt;
                SumInfo.Reserviert += info.Reserviert;

                MengeVerfügbarAnLieferdatum += Lagerplanung.VerfügbarerLagerbestandAnDatum(item.ArtikelID, item.LagerPlatz, Pos.FälligkeitsDatum.Date, 0, false, item.LagerplanungsObjekt != null ? item.LagerplanungsObjekt.Lagerplanungen : null, null, false, false, true, false);
            }

            // An article lead time is converted to a fixed unit from the unit table and added to
            // the buffer; without one, the default lead time plus buffer is used. The dialog below
            // labels the value in days.
            double vorlaufZeit;
            if (artikel.VorlaufBestellung != null && artikel.VorlaufBestellung.Wert != 0)
            {
                vorlaufZeit = (double)artikel.VorlaufBestellung.Convert(EinheitenTabelle.GetEinheitByID(14)).Wert + WaWiEinrichtung.GetEinrichtung().Lieferpufferzeit;
            }
            else
            {
                vorlaufZeit = WaWiEinrichtung.GetEinrichtung().Liefervorlaufzeit + WaWiEinrichtung.GetEinrichtung().Lieferpufferzeit;
            }

            // Earliest possible date = database server date + lead time. A shortage is reported
            // only if that date lies after the due date; otherwise the goods can still be procured
            // in time. Example: today the 1st, lead 5 days, due on the 10th: no warning.
            DateTime datumPlusVorlaufzeitUndPuffer = Util.AddDays(User.Current.Datenbankverbindung.GetDate(), vorlaufZeit);

            // Bills of material add a line to the collected message, which is shown at the end;
            // single articles compare against the open quantity (quantity minus called-off
            // quantity) and ask at once.
            if (Pos.PositionsTyp == PositionsTyp.Stückliste)
            {
                if (MengeVerfügbarAnLieferdatum < Pos.Menge && datumPlusVorlaufzeitUndPuffer > Pos.FälligkeitsDatum.Date)
                {
                    string AName = artikel.Bezeichnung;
                    // A tab is added to short names so the columns of the message stay aligned.
                    if (AName.Length < 15)
                    {
                        AName += "\t";
                    }
                    msg += Sprachtools.Translate("{0} \t {1} \t {2} \t {3} \t {4}\n", artikel.Artikelnummer, AName, SumInfo.Bestand, SumInfo.Bestellt, SumInfo.Verfügt);
                    uebergabe = false;
                }
            }
            else
            {
                decimal BetroffeneMenge = Pos.Menge - Pos.AbgerufeneMenge;
                if (BetroffeneMenge != 0 && MengeVerfügbarAnLieferdatum < BetroffeneMenge && datumPlusVorlaufzeitUndPuffer > Pos.FälligkeitsDatum.Date)
                {
                    string NichtLieferbarMsg = Sprachtools.Translate("Der Artikel hat weniger Bestand als die aufgeführte Menge. Weitere Informationen siehe Details.\nSoll der Artikel trotzdem gespeichert werden?");
                    string Wo;
                    if (artikel != null)
                    {
                        Wo = artikel.Artikelnummer + " " + artikel.Bezeichnung;
                    }
                    else
                    {
                        Wo = (Pos).ArtikelNummer + " " + Pos.Bezeichnung1;
                    }
                    string Wo2 = Wo;
                    string WHEIT = barticle.VKEinheit;
                    string Detail =
                    Sprachtools.Translate("Der Artikel \"{0}\" kann bis zu dem angegebenen Datum nicht vollständig geliefert werden!", Wo2) + "\r\n\r\n" +
                    Sprachtools.Translate("Bestand") + "\t\t" + SumInfo.Bestand.ToString() + " " + WHEIT + "\r\n" +
                    Sprachtools.Translate("Bestellt") + "\t\t" + SumInfo.Bestellt.ToString() + " " + WHEIT + "\r\n" +
                    Sprachtools.Translate("Verfügt") + "\t\t" + SumInfo.Verfügt.ToString() + " " + WHEIT + "\r\n" +
                    Sprachtools.Translate("Vorlaufzeit") + " \t" + vorlaufZeit.ToString() + " " + Sprachtools.Translate("Tage") + "\r\n" +
                    Sprachtools.Translate("Maximal bis Lieferfrist lieferbar:") + " \t" + (MengeVerfügbarAnLieferdatum < 0 ? "0" : MengeVerfügbarAnLieferdatum.ToString()) + " " + WHEIT;
                    using BelegeModul.ÜberführungLogDlg Bla = new (NichtLieferbarMsg, Detail);
                    // Any answer other than OK rejects the position.
                    if (Bla.ShowDialog(ZephirBaseForm4.MainWindow) != DialogResult.OK)
                    {
                        return false;
                    }
                }
            }

            // The collected message is raised and caught right here only to be shown in a yes/no
            // box; No rejects the position.
            if (!uebergabe)
            {
                try
                {
                    throw (new ZephirIllegalOperationException(msg));
                }
                catch (ZephirIllegalOperationException ex)
                {
                    if (MessageBox.Show(ZephirBaseForm4.MainWindow,
                        Sprachtools.Translate("{0}\r\n\r\nMöchten Sie die Position trotzdem speichern?", ex.Message),
                        Sprachtools.Translate("Achtung - nicht lieferbar"),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.No)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Die Methode prüft, ob die gewünschten Artikel lieferfähig sind.
        /// die Methode ist nötig, da bei zunehmender Menge im Beleg der
        /// Artikel u. U. nicht mehr lieferfähig ist.
        /// einzelne Positionsartikel werden mit BasisPositionsArtikelIDListe
        /// aufgedröselt, falls es sich um Stücklisten handelt.
        /// Gibt eine Fehlermeldung zurück als String zurück falls die Artikel nicht lieferfähig sind.
        /// </summary>
        /// <param name="Pos">Artikel- oder Stücklistenposition (in der DB)</param>
        /// <returns>String mit Artikel oder "" wenn alles lieferfähig ist</returns>
        public static string LieferfähigkeitTesten(IArtikelPosition Pos, DateTime Datum)
        {
            // Unlike LieferfähigkeitPrüfen, entries are not merged per store and no lead time is
            // used: each component is compared with its availability on the given date.
            string s = Sprachtools.Translate("Folgende Positionen stehen aktuell nicht zur Verfügung: \n\nArt.-Nr. \t Bezeichnung \t\t Bestand \t Bestellt \t Verfügt        \n");
            bool ok = true;

            foreach (ArtikelObjekt aid in BasisPositionsArtikelIDListe(Pos, Pos.LagerführungsDatensatz, Pos.Menge, true))
            {
                if (aid.Menge <= 0)
                {
                    continue;
                }

                // Only components whose own base article is stock-managed are checked.
                if (aid.BasisArtikel.Bestandführung)
                {
                    //Menge auf gewünschtem Datum
                    decimal menge = Lagerplanung.VerfügbarerLagerbestandAnDatum(aid.ArtikelID, aid.LagerPlatz, Datum, 0, false, aid.LagerplanungsObjekt != null ? aid.LagerplanungsObjekt.Lagerplanungen : null, null, false, false, true, false);
                    LagerInfo SumInfo = Lagerverwaltung.GetLagerInfo(aid.ArtikelID, aid.LagerPlatz.Lager);
                    if (menge < aid.Menge)  //Artikel ist nicht verfügbar
                    {
                        string name = aid.Artikel.Bezeichnung;
                        // Names under 9 characters get two tabs and names of 9 to 14 get one,
                        // keeping the columns roughly aligned.
                        if (name.Length < 9)
                        {
                            name += "\t";
                        }
                        if (name.Length < 15)
                        {
                            name += "\t";
                        }
                        s += aid.Artikel.Artikelnummer + " \t " + name + " \t " + SumInfo.Bestand.ToString() + " \t " + SumInfo.Bestellt.ToString() + " \t " + SumInfo.Verfügt.ToString() + "\n";
                        ok = false;
                    }
                }
            }
            // An empty string means every checked component is available.
            if (!ok)
            {
                return (s);
            }

            return ("");
        }

        /// <summary>
        /// Die Methode prüft, ob die gewünschten Artikel lieferfähig sind.
        /// die Methode ist nötig, da bei zunehmender Menge im Beleg der
        /// Artikel u. U. nicht mehr lieferfähig ist.
        /// einzelne Positionsartikel werden mit BasisPositionsArtikelIDListe
        /// aufgedröselt, falls es sich um Stücklisten handelt.
        /// Die Listview bekommt die Fehlermeldung übermittelt.
        /// </summary>
        /// <param name="Pos">Artikel- oder Stücklistenposition (in der DB)</param>
        /// <returns></returns>
        public static void LieferfähigkeitTesten(IArtikelPosition Pos, DateTime Datum, ListView LV)
        {
            // Same test per component as the string version, but each shortage becomes a list row
            // with position number, article, stock, ordered, allocated, reserved and in-production
            // quantities.
            foreach (ArtikelObjekt aid in BasisPositionsArtikelIDListe(Pos, Pos.LagerführungsDatensatz, Pos.Menge, true))
            {
                if (aid.Menge <= 0)
                {
                    continue;
                }

                if (aid.BasisArtikel.Bestandführung)
                {
                    decimal menge = Lagerplanung.VerfügbarerLagerbestandAnDatum(aid.ArtikelID, aid.LagerPlatz, Datum, 0, false, aid.LagerplanungsObjekt != null ? aid.LagerplanungsObjekt.Lagerplanungen : null, null, false, false, true, false);
                    LagerInfo SumInfo = Lagerverwaltung.GetLagerInfo(aid.ArtikelID, aid.LagerPlatz.Lager);
                    if (menge < aid.Menge)  //Artikel ist nicht verfügbar
                    {
                        try
                        {
                            ListViewItem lviUebergabe = new (Pos.BelegPositionsNummer);
                            lviUebergabe.SubItems.Add(aid.Artikel.Artikelnummer);
                            lviUebergabe.SubItems.Add(aid.Artikel.Bezeichnung);
                            lviUebergabe.SubItems.Add(SumInfo.Bestand.ToString());
                            lviUebergabe.SubItems.Add(SumInfo.Bestellt.ToString());
                            lviUebergabe.SubItems.Add(SumInfo.Verfügt.ToString());
                            lviUebergabe.SubItems.Add(SumInfo.Reserviert.ToString());
                            lviUebergabe.SubItems.Add(SumInfo.InProduktion.ToString());
                            LV.Items.Add(lviUebergabe);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ZephirBaseForm4.MainWindow, ex.Message);
                        }
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Artikelnummer in bestellungartikelpositionen suchen
        /// </summary>
        /// <param name="AlteNummer"></param>
        /// <param name="NeueNummer"></param>
        /// <returns></returns>
        public static bool NeueArtikelnummerVergeben(int ArtikelID, string AlteNummer, string NeueNummer)
        {
            // True only if another article's position rows already carry the new number; equal
            // numbers return false without a query. The reader is disposed by the using
            // declaration.
            if (AlteNummer != NeueNummer)
            {
                using IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT aArtikelNummer FROM bestellungartikelpositionen"
                    + string.Format(" WHERE aArtikelNummer={0} AND (NOT ArtikelID={1})", DbTools.ValueToDBValue(NeueNummer), ArtikelID)
                    );
                if (rd.Read())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Nummerierung für gesamten Beleg neu aufbauen, nur Positionen mit gesetzem
        /// GetNumAsString()=true werden als Nummern angesehen falls Option auf alle Nummerieren steht.
        /// </summary>
        public static void PositionenNeuNummerieren(IBeleg Beleg, PosNummerierungsOptionen Option)
        {
            // GAEB documents keep their numbering untouched.
            if (Beleg.IstGaebBeleg)
                return;
            WaWiEinrichtung einr = WaWiEinrichtung.GetEinrichtung();
            int Schritt = Beleg.PositionsnummernSchrittweite;
            // BelegPosition is a 1-based running index over every position; the visible number
            // counts in steps (step, 2 × step, …) over numbered positions only. Example: step 10
            // with article, text, article gives indexes 1, 2, 3 and numbers 10, none, 20.
            int LaufendeNummer = Schritt;
            int aktPos = 1;
            bool Modif = false;
            foreach (IPosition pos in Beleg.Positionen)
            {
                IArtikelPosition APos = pos as IArtikelPosition;
                bool Zeile_NummerAngeben = PositionsToolkit.PositionsnummerAnzeigen(pos);
                if (pos.BelegPosition != aktPos || (Zeile_NummerAngeben && APos.BelegPositionsNummer != LaufendeNummer.ToString()))
                {
                    if (Zeile_NummerAngeben)
                    {
                        // With NurNumerisch, numbers containing non-digits such as "10a" are kept,
                        // but the counter still advances, so the following numbers do not shift.
                        if (Option == PosNummerierungsOptionen.Alle ||
                           (Option == PosNummerierungsOptionen.NurNumerisch && !Regex.IsMatch(APos.BelegPositionsNummer, @"[^0-9]")))
                        {
                            APos.BelegPositionsNummer = einr.PositionsnummerFormatieren(LaufendeNummer);
                        }
                    }
                    pos.BelegPosition = aktPos;
                    pos.SetPosition(false);
                    Modif = true;
                }
                aktPos++;
                if (Zeile_NummerAngeben)
                    LaufendeNummer += Schritt;
            }
            // The document is marked modified only when a position changed.
            if (Modif)
            {
                Beleg.SetModified();
            }
        }

        /// <summary>
        /// Nummerierung für gesamten Beleg durchgehen und die nächste
        /// Positionsnummer formatiert zurückgeben.
        /// </summary>
        public static string PositionenNummerHistoriefiltern(IBeleg Beleg, PosNummerierungsOptionen Option)
        {
            // Returns the number the next numbered position would get: step × (numbered positions
            // + 1). Example: step 10 and three numbered positions give 40, then formatted.
            int Schritt = Beleg.PositionsnummernSchrittweite;
            WaWiEinrichtung einr = WaWiEinrichtung.GetEinrichtung();
            int LaufendeNummer = Schritt;
            foreach (IPosition pos in Beleg.Positionen)
            {
                if (PositionsToolkit.PositionsnummerAnzeigen(pos))
                {
                    LaufendeNummer = LaufendeNummer + Schritt;
                }
            }
            return einr.PositionsnummerFormatieren(LaufendeNummer);
        }

        /// <summary>
        /// Die Liste der Artikel in einer Position.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public static List<ArtikelObjekt> PositionsArtikelIDListe(IArtikelPosition Pos)
        {
            // Uses the position's own stock record and quantity and does not suppress serials.
            return BasisPositionsArtikelIDListe(Pos, Pos.LagerführungsDatensatz, Pos.Menge, false);
        }

        /// <summary>
        /// Einzelpreis aus dem Gesamtpreis zurückrechnen.
        /// </summary>
        /// <param name="Gesamtpreis"></param>
        /// <param name="Einzelpreismenge"></param>
        /// <param name="Menge"></param>
        /// <param name="Rabatt"></param>
        /// <param name="RundungsRestRabatt">Rabatt, der sich aus der Rundung des Einzelpreises ergibt</param>
        /// <returns></returns>
        public static decimal PositionsEinzelpreisBerechnen(decimal Gesamtpreis, decimal Einzelpreismenge, decimal Menge, decimal Rabatt, out decimal RundungsRestRabatt, int NKS, bool Verkaufseinheitausgewählt)
        {
            // Undoes the discount: total ÷ (100 − discount) × 100. Example: 90 with 10 % gives
            // 100. A discount of 100 throws DivideByZeroException.
            decimal GPMitRabatt = Gesamtpreis / (100 - Rabatt) * 100;

            // A quantity of 0 is treated as 1, so the division below cannot fail and the
            // recomputed total uses the same value.
            if (Menge == 0) Menge = 1;

            decimal EP;
            // Verkaufseinheit ausgewählt
            if (Verkaufseinheitausgewählt)
            {
                // The unit price is rounded up to two decimals through Aufrunden, independent of
                // NKS. Example: 100 for 3 pieces at price quantity 1 gives 3333.33…, then 3334,
                // then 33.34.
                EP = Aufrunden((GPMitRabatt / Menge) * 100) / 100;
            }
            else
            {
                EP = Aufrunden((GPMitRabatt / Menge) * Einzelpreismenge * 100) / 100;
            }

            // The rounded price is priced again; in the example 33.34 × 3 = 100.02 less 10 % gives
            // 90.018 before rounding to NKS. The gap to the requested total comes back as a
            // discount in RundungsRestRabatt.
            decimal GPohneRabattRundung = PositionsGesamtpreisBerechnen(EP, Einzelpreismenge, Menge, Rabatt, NKS, Verkaufseinheitausgewählt);
            RundungsRestRabatt = FMath.RabattBerechnen(GPohneRabattRundung, Gesamtpreis);

            return EP;
        }

        /// <summary>
        /// Gesamtpreis der Position berechnen.
        /// </summary>
        /// <param name="Einzelpreis"></param>
        /// <param name="Einzelpreismenge"></param>
        /// <param name="Menge"></param>
        /// <param name="Rabatt"></param>
        /// <returns></returns>
        public static decimal PositionsGesamtpreisBerechnen(decimal Einzelpreis, decimal Einzelpreismenge, decimal Menge, decimal Rabatt, int NKS, bool Verkaufseinheitausgewählt)
        {
            decimal GesPreis;
            // Verkaufseinheit ausgewählt
            if (Verkaufseinheitausgewählt)
            {
                // With a sales unit the price applies per piece; otherwise it applies per price
                // quantity. Example: 12.50 per 100 for 250 pieces gives 31.25, and 10 % discount
                // gives 28.125 before rounding to NKS. A price quantity of 0 throws
                // DivideByZeroException.
                GesPreis = Einzelpreis * Menge;
            }
            else
            {
                GesPreis = Einzelpreis * Menge / Einzelpreismenge;
            }
            return FMath.Round(GesPreis - (GesPreis * (Rabatt / 100)), NKS);
        }

        /// <summary>
        /// Berechnetes Gewicht, nur Artikel und Stücklisten werden gezählt
        /// </summary>
        /// <param name="Pos">Position, für die das Gewicht berechnet wird</param>
        /// <param name="Beleg">Beleg der Position</param>
        /// <param name="Menge">Mit welcher Menge haben wir es zu tun?</param>
        /// <returns>Gewicht für die angegebene Menge</returns>
        public static WertEinheit PositionsGewichtBerechnen(IArtikelPosition Pos, IBeleg Beleg, decimal Menge)
        {
            // Starts at a zero weight, which is returned for null positions, other position kinds,
            // article ID 0 or a missing or unitless weight.
            WertEinheit Ret = WertEinheit.GetWertEinheit(0, 19);
            DB_Connection db = User.Current.Datenbankverbindung;

            if (Pos != null)
            {
                if (Pos.PositionsTyp == PositionsTyp.Artikel ||
                    Pos.PositionsTyp == PositionsTyp.Template)
                {
                    //***** ARTIKEL: Gewicht des Artikels aus der DB holen
                    if (Pos.ArtikelID != 0)
                    {
                        using IDataReaderEx Reader = db.getResultReaderEx("SELECT fpGewicht,fpGewichtWE FROM varianten WHERE Variantenid=" + Pos.ArtikelID.ToString());
                        // The variant's stored weight, if it has a unit, is multiplied by the
                        // quantity, and in purchase documents also by the EK-to-stock factor; if
                        // several rows came back, the last one would win.
                        while (Reader.Read())
                        {
                            WertEinheit Stckgewicht = WE.GetWertEinheit(Reader, "fpGewicht");
                            if (Stckgewicht != null)
                            {
                                if (Stckgewicht.AktEinheit != null && Stckgewicht.AktEinheit.ID != 0)
                                {
                                    Stckgewicht *= BelegTypen.IsEinkaufbeleg(Beleg.BelegTyp) ? Pos.Artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung * Menge : Menge;

                                    Ret = Stckgewicht;
                                }
                            }
                        }
                    }
                }
                else if (Pos.PositionsTyp == PositionsTyp.Stückliste)
                {
                    //***** STÜCKLISTE
                    Ret = Pos.BerechneStücklistenGewicht(Pos.Stückliste, Menge);
                }
            }
            return Ret;
        }

        /// <summary>
        /// Ergibt die Rabatt-Formel rückwärts.
        /// </summary>
        /// <param name="Gesamtpreis"></param>
        /// <param name="Einzelpreis"></param>
        /// <param name="Einzelpreismenge"></param>
        /// <param name="Menge"></param>
        /// <returns></returns>
        public static decimal PositionsRabattBerechnen(decimal Gesamtpreis, decimal Einzelpreis, decimal Einzelpreismenge, decimal Menge, bool Verkaufseinheitausgewählt)
        {
            // Inverse of PositionsGesamtpreisBerechnen. Example: 10 × 5 at price quantity 1 gives
            // 50, and a total of 45 gives 10 %. A quantity of 0 counts as 1 and a zero base price
            // gives 0 instead of dividing.
            if (0 == Menge) Menge = 1;
            // Verkaufseinheit ausgewählt
            decimal Brutto = Verkaufseinheitausgewählt ? (Einzelpreis * Menge) : ((Einzelpreis * Menge) / Einzelpreismenge);
            if (Brutto != 0)
            {
                return ((Brutto - Gesamtpreis) / Brutto * 100);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Prüft, ob zu den Hauptbelegen unbezahlte Proformarechnungen existieren, und fragt nach, ob ein Rüstschein erstellt werden soll.
        /// </summary>
        /// <param name="ZielBelegtyp">Um welchen Belegtyp geht es?; Angebot, Auftrag, Lieferschein, Rechnung, etc.</param>
        /// <param name="HauptBelegIDListe">Übergabe der Hauptbelegliste der überzuführenden Belege</param>
        /// <param name="QuellBeleg">Das BelegObjekt des Quellbeleges</param>
        /// <returns> <strong>true</strong> für den Rüstschein, sonst <strong>false</strong></returns>
        public static bool ProformaRechnungsAbfrage(WindowsControlLibrary.Belege.BelegTyp ZielBelegtyp, List<int> HauptBelegIDListe, IBeleg QuellBeleg)
        {
            // One-shot suppression: a caller sets the flag to false to skip the next query; this
            // call resets it to true and reports that no Rüstschein is needed.
            if (!Proformarechnungabfragen)
            {
                Proformarechnungabfragen = true;
                return false;
            }

            bool GibtesProformarechnung = false;
            string BelegIDs = "";
            int c = 0;
            // The main document IDs are joined with commas; with none, the source document's ID is
            // used, so the IN list is never empty.
            if (HauptBelegIDListe != null && HauptBelegIDListe.Count > 0)
            {
                foreach (int HauptBelegID in HauptBelegIDListe)
                {
                    if (c != 0)
                    {
                        BelegIDs = BelegIDs + "," + HauptBelegID.ToString();
                    }
                    else
                    {
                        BelegIDs += HauptBelegID.ToString();
                    }
                    c++;
                }
            }

            if (string.IsNullOrEmpty(BelegIDs))
            {
                BelegIDs += QuellBeleg.ID.ToString();
            }

            // Counts unpaid proforma invoices (type VKR) in the purchase document table whose
            // positions refer to one of the listed orders.
            string select = "SELECT COUNT(b.bBezahlt) FROM einkaufbeleg b " +
                "JOIN einkaufartikelpositionen p ON p.BelegID = b.BelegID " +
                "JOIN bestellungartikelpositionen bap ON bap.BestellungArtikelPositionenID = p.BestellungArtikelPositionenID " +
                "WHERE b.BelegTyp = " + ((int)(BelegTyp.VKR)) + " " +
                "AND b.bBezahlt = 0 " +
                "AND bap.BestellungID IN(" + BelegIDs + ")";

            object result = User.Current.Datenbankverbindung.getScalar(select);

            WindowsControlLibrary.Belege.BelegTyp[] Überführungskette = BelegBase.Überführungskette(QuellBeleg, ZielBelegtyp);
            bool AVinÜberführungskette = false;
            // The last element of the transfer chain is skipped, so a Rüstschein that is itself
            // the target does not count as an intermediate step.
            for (int i = 0; i < Überführungskette.Length - 1; i++)
            {
                if (Überführungskette[i] == BelegTyp.Rüstschein)
                { AVinÜberführungskette = true; break; }
            }

            // With unpaid proformas, a delivery note throws at once if no Rüstschein lies on the
            // way. Otherwise the user is asked whether to create the Rüstschein: No throws, Yes
            // returns true. Without unpaid proformas the result is false.
            if (result != null && Convert.ToInt32(result) > 0)
            {
                if (ZielBelegtyp == BelegTyp.Lieferschein)
                {
                    string errorMessage = Sprachtools.Translate("Es existiert mindestens eine unbezahlte Proformarechnung, die von einem Auftrag erzeugt wurde. Der Lieferschein kann nicht erstellt werden.");

                    if (!AVinÜberführungskette)
                    {
                        throw new ZephirIllegalOperationException(errorMessage);
                    }

                    if (MessageBox.Show(ZephirBaseForm4.MainWindow, errorMessage + Sprachtools.Translate("\nSoll der Rüstschein erstellt werden?"), Sprachtools.S_Achtung,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        throw new ZephirIllegalOperationException(Sprachtools.Translate("Überführung nicht möglich"));
                    }

                    GibtesProformarechnung = true;
                }
                else
                {
                    if (MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Es existiert mindestens eine unbezahlte Proformarechnung, die von einem Auftrag erzeugt wurde.\nSoll der Rüstschein erstellt werden?"),
                       Sprachtools.S_Achtung,
                       MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        throw new ZephirIllegalOperationException(Sprachtools.Translate("Überführung nicht möglich"));
                    }
                    GibtesProformarechnung = true;
                }
            }
            return GibtesProformarechnung;
        }

        /// <summary>
        /// Test ob alle Serials eingegeben wurden.
        /// </summary>
        public static void SerialTest(IArtikelPosition Pos)
        {
            // Object-managed articles validate their single objects first.
            if (Pos.Artikel != null && Pos.BasisArtikel != null)
            {
                if (Pos.BasisArtikel.Objektverwaltung)
                {
                    Pos.EinzelObjekte.Validate();
                }
            }
            // Single articles and stock-planning positions: with object handling, more objects
            // than the converted maximum (by absolute value) is an error. If entry is forced,
            // fewer objects raise PositionIncompleteException, which carries the position so
            // callers can tell an incomplete entry from an invalid one.
            if (Pos.Stückliste == null)
            { //Einfacher Artikel oder Lagerplanungsposition
                if (PositionsToolkit.HatObjektbehandlung(Pos))
                {
                    if (Math.Abs(Pos.EinzelObjekte.GesamtMenge) > Math.Abs(Pos.GetMaximaleObjektMengeUmrechnung()))
                    {
                        throw new ZephirIllegalOperationException(Sprachtools.Translate("Die Menge der Seriennummern darf nicht größer als die Menge der Position sein."));
                    }
                    else if (PositionsToolkit.ObjekteingabeErzwingen(Pos) &&
                            Math.Abs(Pos.EinzelObjekte.GesamtMenge) < Math.Abs(Pos.GetMaximaleObjektMengeUmrechnung()))
                    {
                        throw new PositionIncompleteException(Sprachtools.Translate("Es sind noch nicht alle Seriennummern eingegeben worden."), Pos);
                    }
                }
            }
            else
            { //Stckliste
                // Bills of material check each cumulated component instead.
                StücklistenSerialTest(Pos);
            }
        }

        /// <summary>
        /// Text in der passenden Sprache aus einem mehrsprachigen Text holen.
        /// </summary>
        public static string SprachTextHolen(MehrsprachenText MST, int SprachID, string Sprachkürzeliso, string Sprachkürzelcsv)
        {
            // Fallback order: requested language, base language from the ISO or CSV code, the
            // first available near language, the client's language, and finally the first stored
            // text. A null or empty text collection returns null.
            if (MST is null || MST.Texte.Count == 0)
                return null;

            if (DatensatzToolkit.IsValidID(SprachID) && MST.SpracheVorhanden(SprachID))
                return MST[SprachID];

            int GrundSprachID = MST.GrundSprache(Sprachkürzeliso, Sprachkürzelcsv);
            if (DatensatzToolkit.IsValidID(GrundSprachID) && MST.SpracheVorhanden(GrundSprachID))
                return MST[GrundSprachID];

            List<int> NaheSprachen = MST.Naehesprache(Sprachkürzeliso, Sprachkürzelcsv);
            // SprachelISTEVorhanden overwrites SprachID through its out parameter with the
            // language that was found.
            if (NaheSprachen.Count != 0 && MST.SprachelISTEVorhanden(NaheSprachen, out SprachID))
                return MST[SprachID];

            string Text;
            if (MST.SpracheVorhanden(User.Current.Mandant.SprachID))
                Text = MST[User.Current.Mandant.SprachID];
            else
                Text = MST.Texte[0].Rtf;

            // Only this last step turns an empty text into null; the earlier steps return whatever
            // is stored.
            if (!string.IsNullOrEmpty(Text))
                return Text;
            return null;
        }

        /// <summary>
        /// Kostenstelle und Kostenträger der Position passend zum Steuerschlüssel setzen.
        /// </summary>
        public static void SteuerschlüsselGeändert(IArtikelPosition Pos, Steuerschlüssel StSchl)
        {
            Kostenstelle KSt = null;
            Kostenstelle KTr = null;
            // The key is matched against the document's second and third slots, which select the
            // second and third default cost centre and cost unit. The first slot, or a key in none
            // of the slots, selects the first defaults. Existing values on the position are
            // overwritten.
            if (DatensatzToolkit.Vergleich(StSchl, Pos.Beleg.Steuerschlüssel[1]))
            {
                KSt = Pos.Beleg.DefaultKostenstelle2;
                KTr = Pos.Beleg.DefaultKostenträger2;
            }
            else if (DatensatzToolkit.Vergleich(StSchl, Pos.Beleg.Steuerschlüssel[2]))
            {
                KSt = Pos.Beleg.DefaultKostenstelle3;
                KTr = Pos.Beleg.DefaultKostenträger3;
            }
            else
            {
                KSt = Pos.Beleg.DefaultKostenstelle;
                KTr = Pos.Beleg.DefaultKostenträger;
            }
            Pos.Kostenstelle = KSt;
            Pos.Kostenträger = KTr;
        }

        /// <summary>
        /// Steuerschlüssel der Position aus Artikel und Beleg bestimmen.
        /// Hat der Beleg bereits drei verschiedene Steuerschlüssel, wird ein Auswahldialog angezeigt.
        /// </summary>
        public static Steuerschlüssel SteuerschlüsselZuweisen(IArtikelPosition Pos, Artikel Artikel, out bool FibuKontoÄndern)
        {
            Steuerschlüssel StSchl;
            bool Einkauf = false;
            FibuKontoÄndern = true;
            // The article's EK or VK key is used when an article and a partner exist and either
            // the partner is taxed or the key's rate is 0. Otherwise the document's first key is
            // used, so a tax-free partner does not get a taxed article key.
            if (BelegTypen.IsEinkaufbeleg(Pos.Beleg.BelegTyp))
            {
                Einkauf = true;
                if (Artikel != null && Pos.Beleg.Geschäftspartner != null &&
                    (!MwStBerechungsart.IstOhneSteuern(Pos.Beleg.Geschäftspartner.MwStBerechungsart) ||
                     Artikel.BasisArtikel.SteuerschlüsselEK.Steuersatz == 0))
                {
                    StSchl = Artikel.BasisArtikel.SteuerschlüsselEK;
                }
                else
                {
                    StSchl = Pos.Beleg.Steuerschlüssel[0];
                }
                // A null key or a key with ID 0 is replaced by the standard purchase or sales key
                // of the current user.
                if (StSchl is null || StSchl.ID == 0)
                {
                    StSchl = Steuerschlüssel.GetStandardSchlüsselEK(User.Current);
                }
            }
            else
            {
                if (Artikel != null && Pos.Beleg.Geschäftspartner != null &&
                    (!MwStBerechungsart.IstOhneSteuern(Pos.Beleg.Geschäftspartner.MwStBerechungsart) ||
                     Artikel.BasisArtikel.SteuerschlüsselVK.Steuersatz == 0))
                {
                    StSchl = Artikel.BasisArtikel.SteuerschlüsselVK;
                }
                else
                {
                    StSchl = Pos.Beleg.Steuerschlüssel[0];
                }
                if (StSchl is null || StSchl.ID == 0)
                {
                    StSchl = Steuerschlüssel.GetStandardSchlüsselVK(User.Current);
                }
            }

            try
            {
                // The document checks the key against its slots. An ArgumentOutOfRangeException
                // leads to the selection dialog: OK takes the chosen key and its cost or revenue
                // account and reports that the FiBu account must not be changed again; cancel
                // throws.
                Pos.Steuerschlüssel = Pos.Beleg.SteuerschlüsselTest(StSchl.ID);
                if (Pos.Steuerschlüssel is null)
                {
                    throw new ApplicationException(Sprachtools.Translate("Der Steuerschlüssel darf nicht 'null' sein."));
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                using SteuerschlüsselAuswahlDialog Dlg = new ();
                Dlg.SteuerschlüsselOrg = Einkauf ? Artikel.BasisArtikel.SteuerschlüsselEK : Artikel.BasisArtikel.SteuerschlüsselVK;
                Dlg.Steuerschlüssel1 = Pos.Beleg.Steuerschlüssel[0];
                Dlg.Steuerschlüssel2 = Pos.Beleg.Steuerschlüssel[1];
                Dlg.Steuerschlüssel3 = Pos.Beleg.Steuerschlüssel[2];
                if (Dlg.ShowDialog(ZephirBaseForm4.MainWindow) == DialogResult.OK)
                {
                    Pos.Steuerschlüssel = Dlg.SteuerschlüsselOrg;
                    Pos.FiBuKonto = Einkauf ? Dlg.SteuerschlüsselOrg.Kostenkonto : Dlg.SteuerschlüsselOrg.Erlöskonto;
                    StSchl = Dlg.SteuerschlüsselOrg;
                    FibuKontoÄndern = false;
                }
                else
                {
                    throw new Exception(Sprachtools.Translate("Es dürfen maximal 3 verschiedene Steuerschlüssel vorhanden sein."));
                }
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
            }
            // Unless the dialog was cancelled, cost centre and cost unit are reset to the document
            // defaults for the final key.
            SteuerschlüsselGeändert(Pos, StSchl);
            return StSchl;
        }

        /// <summary>
        /// Test ob alle StücklistenSerials eingegeben wurden.
        /// </summary>
        /// <param name="Pos"></param>
        private static void StücklistenSerialTest(IArtikelPosition Pos)
        {
            List<decimal> Mengen = new ();
            List<StücklistenPosition> StklPosAlle = new ();
            // Flattening fills both lists in step, so Mengen[i] is the cumulated quantity of
            // StklPosAlle[i].
            GetStücklistenPositionenMitKumulierterMenge(Pos.Stückliste, ref StklPosAlle, ref Mengen, Pos.Menge);

            int i = 0;
            foreach (StücklistenPosition Stklpos in StklPosAlle)
            {
                SerialBehandlung SerialBehandlung = GetSerialBehandlung(Pos.Beleg.BelegTyp, Stklpos.SerienNrVerw, Pos.EinlagerungErzeugen, Pos.RüstscheinErzeugen);
                ChargenBehandlung ChargenBehandlung = GetChargenBehandlung(Pos.Beleg.BelegTyp, Stklpos.ChargenNrVerw, Pos.EinlagerungErzeugen, Pos.RüstscheinErzeugen);
                // Components with serial or batch handling must not have more objects than their
                // cumulated quantity. Only forced serial handling also requires valid serial
                // numbers and a complete count; batch handling takes part only in the upper-bound
                // check.
                if (SerialBehandlung != SerialBehandlung.Keine ||
                   ChargenBehandlung != ChargenBehandlung.Keine)
                {
                    if (Stklpos.Objekte != null)
                    {
                        if (Math.Abs(Stklpos.Objekte.GesamtMenge) > Math.Abs(Mengen[i]))
                        {
                            throw new ZephirIllegalOperationException(Sprachtools.Translate("Die Menge der Seriennummern darf nicht größer als die Menge der Position sein."));
                        }
                    }
                    if (SerialBehandlung == SerialBehandlung.EingabeErzwingen &&
                        (Stklpos.Objekte == null ||
                         !Stklpos.Objekte.Teste_SNr_Gültigkeit() ||
                         Math.Abs(Stklpos.Objekte.GesamtMenge) < Math.Abs(Mengen[i])))
                    {
                        throw new PositionIncompleteException(Sprachtools.Translate("Es sind noch nicht alle Seriennummern eingegeben worden."), Pos);
                    }
                }
                i++;
            }
        }

        /// <summary>
        /// Liefert die Belegtypen, aus denen ein Beleg des angegebenen Typs entstehen kann.
        /// </summary>
        public static WindowsControlLibrary.Belege.BelegTyp[] VorgängerBelegTypen(WindowsControlLibrary.Belege.BelegTyp BelegTyp)
        {
            // Source document types a document of the given type may be created from; several
            // types list themselves, which allows creating a document from one of the same type.
            switch (BelegTyp)
            {
                // Angebot and Anfrage share the same source list.
                case BelegTyp.Angebot:
                case BelegTyp.Anfrage:
                    return new BelegTyp[] { BelegTyp.Angebot, BelegTyp.Auftrag, BelegTyp.Bestellung, BelegTyp.Preisanfrage, BelegTyp.Anfrage };
                case BelegTyp.Auftrag:
                    return new BelegTyp[] { BelegTyp.Angebot, BelegTyp.Rahmenauftrag, BelegTyp.Auftrag, BelegTyp.Bestellung, BelegTyp.Preisanfrage, BelegTyp.Anfrage };
                case BelegTyp.Retourenauftrag:
                    return new BelegTyp[] { BelegTyp.Retourenauftrag };
                case BelegTyp.Rahmenauftrag:
                    return new BelegTyp[] { BelegTyp.Rahmenauftrag, BelegTyp.Rahmenbestellung, BelegTyp.Angebot, BelegTyp.Auftrag, BelegTyp.Bestellung, BelegTyp.Preisanfrage };
                case BelegTyp.Preisanfrage:
                    return new BelegTyp[] { BelegTyp.Bestellung, BelegTyp.Preisanfrage, BelegTyp.Angebot, BelegTyp.Auftrag };
                case BelegTyp.Bestellung:
                    return new BelegTyp[] { BelegTyp.Bestellung, BelegTyp.Preisanfrage, BelegTyp.Auftrag, BelegTyp.Bestellvorschlag, BelegTyp.Rahmenbestellung };
                case BelegTyp.Bestellvorschlag:
                    return new BelegTyp[] { BelegTyp.Bestellung, BelegTyp.Preisanfrage, BelegTyp.Auftrag, BelegTyp.Angebot, BelegTyp.Bestellvorschlag };
                case BelegTyp.Rückgabeauftrag:
                    return new BelegTyp[] { BelegTyp.Rückgabeauftrag };
                case BelegTyp.Rahmenbestellung:
                    return new BelegTyp[] { BelegTyp.Rahmenauftrag, BelegTyp.Rahmenbestellung, BelegTyp.Bestellung, BelegTyp.Preisanfrage, BelegTyp.Angebot, BelegTyp.Auftrag };
                case BelegTyp.EingangsVKR:
                    return new BelegTyp[] { BelegTyp.Bestellung };
                case BelegTyp.Wareneingang:
                    return new BelegTyp[] { BelegTyp.Bestellung, BelegTyp.Rücksendeschein, BelegTyp.Beistellung };
                case BelegTyp.EingangsRechnung:
                    return new BelegTyp[] { BelegTyp.Wareneingang, BelegTyp.Wareneingangsschein, BelegTyp.Bestellung, BelegTyp.Beistellung, BelegTyp.Wareneingangsprüfung };
                case BelegTyp.Wareneingangsschein:
                    return new BelegTyp[] { BelegTyp.Wareneingang };
                case BelegTyp.Rücksendeprüfung:
                    return new BelegTyp[] { BelegTyp.Rückgabeauftrag, BelegTyp.Lieferantenreklamation };
                case BelegTyp.Beistellungsanforderung:
                    return new BelegTyp[] { BelegTyp.Bestellung };
                case BelegTyp.Lieferantenreklamation:
                    return new BelegTyp[] { BelegTyp.Wareneingang, BelegTyp.Wareneingangsschein, BelegTyp.Wareneingangsprüfung };
                case BelegTyp.Rücksendeschein:
                    return new BelegTyp[] { BelegTyp.Rückgabeauftrag, BelegTyp.Lieferantenreklamation, BelegTyp.Rücksendeprüfung };
                case BelegTyp.Lieferantengutschrift:
                    return new BelegTyp[] { BelegTyp.Rückgabeauftrag, BelegTyp.Rücksendeschein, BelegTyp.Wareneingang, BelegTyp.Wareneingangsschein };
                case BelegTyp.Beistellung:
                    return new BelegTyp[] { BelegTyp.Bestellung, BelegTyp.Beistellungsanforderung };
                case BelegTyp.Montageauftrag:
                    return new BelegTyp[] { BelegTyp.Beistellung };
                case BelegTyp.Wareneingangsprüfung:
                    return new BelegTyp[] { BelegTyp.Wareneingangsschein, BelegTyp.Wareneingang };
                case BelegTyp.Lieferavis:
                    return new BelegTyp[] { BelegTyp.Rahmenbestellung, BelegTyp.Bestellung, BelegTyp.Rückgabeauftrag };
                case BelegTyp.VKR:
                    return new BelegTyp[] { BelegTyp.Auftrag, BelegTyp.Rahmenauftrag };
                case BelegTyp.Versandavis:
                    return new BelegTyp[] { BelegTyp.Lieferschein };
                case BelegTyp.Lieferschein:
                    return new BelegTyp[] { BelegTyp.Auftrag, BelegTyp.Rüstschein, BelegTyp.Ruecklieferschein, BelegTyp.Retourenprüfung, BelegTyp.Kundenbeistellung, BelegTyp.Fertigungsauftrag };
                case BelegTyp.Rechnung:
                    return new BelegTyp[] { BelegTyp.Lieferschein, BelegTyp.Rüstschein, BelegTyp.Auftrag, BelegTyp.Kundenbeistellung, BelegTyp.Versandavis, BelegTyp.Rechnung };
                case BelegTyp.Rüstschein:
                    return new BelegTyp[] { BelegTyp.Auftrag, BelegTyp.Ruecklieferschein, BelegTyp.Retourenprüfung, BelegTyp.Kundenbeistellung, BelegTyp.Fertigungsauftrag };
                case BelegTyp.Reklamation:
                    return new BelegTyp[] { BelegTyp.Lieferschein, BelegTyp.Versandavis };
                case BelegTyp.Ruecklieferschein:
                    return new BelegTyp[] { BelegTyp.Retourenauftrag, BelegTyp.Reklamation };
                case BelegTyp.Kundenbeistellung:
                    return new BelegTyp[] { BelegTyp.Auftrag };
                case BelegTyp.Retourenprüfung:
                    return new BelegTyp[] { BelegTyp.Ruecklieferschein, BelegTyp.Retourenauftrag, BelegTyp.Reklamation };
                case BelegTyp.Fertigungsauftrag:
                    return new BelegTyp[] { BelegTyp.Kundenbeistellung };
                case BelegTyp.Gutschrift:
                    return new BelegTyp[] { BelegTyp.Retourenauftrag, BelegTyp.Ruecklieferschein, BelegTyp.Retourenprüfung };
                case BelegTyp.Serviceauftrag:
                    return new BelegTyp[] { BelegTyp.Rahmenauftrag, BelegTyp.Auftrag, BelegTyp.Retourenauftrag, BelegTyp.Reklamation };
                case BelegTyp.Beistellungsrücksendung:
                    return new BelegTyp[] { BelegTyp.Kundenbeistellung, BelegTyp.Fertigungsauftrag };
                case BelegTyp.Einlagerung:
                    return new BelegTyp[] { BelegTyp.Wareneingang, BelegTyp.Wareneingangsschein };
                // These four types can only be created from a Bestellung.
                case BelegTyp.Proforma_Rechnung:
                case BelegTyp.Rüstschein_LBS:
                case BelegTyp.Verbrauchsmeldung:
                case BelegTyp.Stornierung:
                    return new BelegTyp[] { BelegTyp.Bestellung };
                case BelegTyp.Beistelllieferschein:
                    return new BelegTyp[] { BelegTyp.Bestellung, BelegTyp.Rüstschein_LBS };
                case BelegTyp.Rüstschein_WR:
                    return new BelegTyp[] { BelegTyp.Rückgabeauftrag };
                case BelegTyp.Warenrückgabe:
                    return new BelegTyp[] { BelegTyp.Rückgabeauftrag, BelegTyp.Rüstschein_WR };
                case BelegTyp.Bestellabruf:
                    return new BelegTyp[] { BelegTyp.Rahmenbestellung };
                case BelegTyp.Lager_Konsignationsverbrauch_Lieferant:
                    return new BelegTyp[] { BelegTyp.Wareneingang };
                // Types not listed throw, so a newly added document type must be entered here.
                default:
                    throw new Exception(Sprachtools.Translate("unbekannter Belegtyp"));
            }
        }

        /// <summary>
        /// Prüft, ob der Vorgang eines Belegs abgeschlossen ist.
        /// </summary>
        public static bool VorgangIsAbgeschlossen(WindowsControlLibrary.Belege.BelegTyp BelegTyp, bool WareKomplett, bool RechnungKomplett, bool WareKomplettMitEinl)
        {
            // && binds tighter than ||, so each line is one complete condition. Invoice documents
            // and both kinds of credit note always count as closed. Main documents need goods
            // complete including storage, delivery notes only need the invoice, and Wareneingang
            // needs storage and invoice, or storage and complete goods when the settings create
            // storage entries. Example: a Lieferschein with a complete invoice but incomplete
            // goods is closed.
            if (BelegTypen.IsRechnungsbeleg(BelegTyp) ||
                BelegTypen.IsHauptbeleg(BelegTyp) && WareKomplettMitEinl && WareKomplett ||
                BelegTyp == BelegTyp.Lieferschein && RechnungKomplett ||
                BelegTyp == BelegTyp.Wareneingang && WareKomplettMitEinl && RechnungKomplett ||
                BelegTyp == BelegTyp.Wareneingang && WareKomplett && WareKomplettMitEinl && WaWiEinrichtung.GetEinrichtung().EinlagerungErzeugen ||
                BelegTyp == BelegTyp.Wareneingangsschein && WareKomplett && RechnungKomplett ||
                BelegTyp == BelegTyp.Lieferantengutschrift ||
                BelegTyp == BelegTyp.Gutschrift)
            {
                return true;
            }

            // Logistics and return documents are closed once the goods are complete, including
            // storage, without an invoice.
            if (WareKomplett && WareKomplettMitEinl &&
                (BelegTyp == BelegTyp.Rüstschein ||
                 BelegTyp == BelegTyp.Kundenbeistellung ||
                 BelegTyp == BelegTyp.Beistellung ||
                 BelegTyp == BelegTyp.Rücksendeprüfung ||
                 BelegTyp == BelegTyp.Ruecklieferschein ||
                 BelegTyp == BelegTyp.Rücksendeschein ||
                 BelegTypen.IsRetourebeleg(BelegTyp)))
            {
                return true;
            }

            // All other types need goods, storage and invoice complete.
            return WareKomplett && RechnungKomplett && WareKomplettMitEinl;
        }
    }
}
