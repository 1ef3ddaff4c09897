using System;
using System.Text;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Lagerverwaltung
{
    /// <summary>
    /// Lagerinformationskappselung.
    /// </summary>
    public class LagerInfo
    {
        /// <summary>
        /// Aktueller im Gesamtlager vorhandener Artikelbestand.
        /// </summary>
        public decimal Bestand = 0;
        /// <summary>
        /// Durch ausstehende Bestellungen zu bestellende Artikelmenge,
        /// minus der bisher in diesem Beleg gelieferten Artikelmenge.
        /// </summary>
        public decimal Bestellt;

        /// <summary>
        /// Hinterlegter Artikelmindestbestand.
        /// </summary>
        public decimal Min;

        /// <summary>
        /// Hinterlegter Artikelmaximalbestand.
        /// </summary>
        public decimal Max;

        /// <summary>
        /// Hinterlegter Artikelbestellnormalbestand.
        /// </summary>
        public decimal Norm;

        /// <summary>
        /// Durch ausstehende Arbeitsbelege zu produzierende Artikelmenge,
        /// minus der bisher schon in diesem Beleg produzierten Artikelmenge.
        /// </summary>
        public decimal InProduktion;

        /// <summary>
        /// Durch bereits im System erfasste Lieferungen an
        /// ausstehenden Lieferscheinen zu verkaufende Artikelmenge,
        /// die auch tatsächlich bereits ausgelagert sind,
        /// minus der bisher in all diesen Lieferscheinen insgesamt schon an den Kunden ausgelieferten Artikelmenge.
        /// </summary>
        public decimal Verfügt;

        /// <summary>
        /// Durch Kundenaufträge insgesamt reservierte und bereits ausgelagerte Artikelmenge,
        /// minus der bisher in den Lieferscheinen zu all diesen Kundenaufträgen tatsächlich ausgelieferten Artikelmenge,
        /// (die Verfügt-Menge ist ja bereits in den Lieferscheinen erfasst und muß hier nicht mit reingerechnet werden).
        /// </summary>
        public decimal Reserviert;

        /// <summary>
        /// INTERN, da dieses Datenfeld zur weiteren Verarbeitung dient
        /// und auch nirgends sinnvoll angezeigt werden kann
        /// bzw. bereits nicht-ausgelagert aber dennoch reserviert ist (das ist wichtig)
        /// Zur Einsicht siehe immer den in der vorhandenen Anzeige angezeigten Reserviert-Wert.
        /// 
        /// Berechnet aus: Reserviert - Verfügt
        /// </summary>
        public decimal Rücknahme;

        /// <summary>
        /// Von Kunden als Rücklieferung zurückzuerhaltene bzw. zurückerhaltene Artikelmenge,
        /// Differenz allerdings berechnet nur nach in Frage kommenden ausstehende Lieferscheine.
        /// </summary>
        public decimal Rückgabe;

        /// <summary>
        /// Frei dem Anwender nutzbar.
        /// </summary>
        public object Tag;

        /// <summary>
        /// Ermittelt aus einem bestimmten Artikel 
        /// anhand der angegebenen VerwendungsEinheit oder des PPSEinheites
        /// Bestand und KBS
        /// </summary>
        /// <param name="VariantenID">Welcher Artikel wird verwendet</param>
        /// <param name="PPSEinheit">Welche Verwendungsart soll bevorzugt werden. TRUE=PPSEinheit. FALSE= VerwendungsEinheit</param>
        /// <param name="Bestand">Der aktuelle Lagerbestand des Artikels.</param>
        public static void GetBestandUndKBS(int VariantenID, bool PPSEinheit, ref decimal Bestand, ref decimal KBS, ref string Einheit)
        {
            // Both outputs are reset first, so they stay 0 when no row is found. Einheit keeps the
            // caller's value in that case.
            KBS = 0M;
            Bestand = 0M;
            string ekgSource, einheitEkg;
            if (PPSEinheit)
            {
                ekgSource = "e.aEinheitenzeichen AS eh";
                einheitEkg = " JOIN ppseinheit e ON ba.ppseinheitid=e.EinheitID";
            }
            else
            {
                ekgSource = "IFNULL(ELT(ba.eVkEinheitModus,e.aEinheitenzeichen,e.aBez,e.aBezeichnungMZ),e.aEinheitenzeichen) AS eh";
                einheitEkg = " LEFT JOIN ppseinheit e ON ba.VkEinheitID=e.EinheitID";
            }
            // Two subqueries sum fpBestand over places whose area is of type Normal or
            // Kundenbeistelllager. They are cross-joined with the variant's base article row, so
            // one row carries both sums, the factor and the unit text.
            using (IDataReaderEx readerT1 = User.Current.Datenbankverbindung.getResultReaderEx("SELECT t1.bestand,t2.kbs,ba.fpFaktorVKzuPPS," + ekgSource + " FROM (SELECT SUM(lv.fpBestand) AS bestand FROM lagervariante lv JOIN Lagerplatz lp ON lp.LagerplatzID=lv.LagerplatzID AND lv.variantenid=" + VariantenID + " JOIN Lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID AND lb.eTyp=" + LagerTyp.Normal.ID + ") AS t1,(SELECT SUM(lv.fpBestand) AS kbs FROM lagervariante lv JOIN Lagerplatz lp ON lp.LagerplatzID=lv.LagerplatzID AND lv.variantenid=" + VariantenID + " JOIN Lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID AND lb.eTyp=" + LagerTyp.Kundenbeistelllager.ID + ") AS t2,basisartikel ba JOIN varianten v ON v.basisartikelid=ba.basisartikelid AND v.VariantenID=" + VariantenID + einheitEkg))
            {
                if (readerT1.Read())
                {
                    Bestand = readerT1.GetNullsafeDecimal("bestand");
                    // A sum is NULL when the variant has no place of that type. The null-safe
                    // getter is used so that case is not read as a raw NULL.
                    KBS = readerT1.GetNullsafeDecimal("kbs");
                    if (PPSEinheit)
                    {
                        // In PPS mode both sums are multiplied by fpFaktorVKzuPPS, e.g. a stock of
                        // 10 with a factor of 2.5 gives 25.
                        Bestand *= readerT1.GetNullsafeDecimal("fpFaktorVKzuPPS");
                        KBS *= readerT1.GetNullsafeDecimal("fpFaktorVKzuPPS");
                    }
                    // The unit text is stored as JSON and read in the current user's language.
                    Einheit = new DatabaseLibrary.JSON.ZJson(User.Current.ISO639_2B, readerT1.GetNullsafeString("eh")).GetString();
                }
            }
        }
    }
    /// <summary>
    /// Lagerinformationskappselung für MAC.
    /// </summary>
    public class LagerInfoMAC : LagerInfo
    {
        /// <summary>
        /// Aktueller im Gesamtlager vorhandene Artikeleinkaufspreissumme
        /// in Mandantenwährung,
        /// Preis bereits umgerechnet in Mandantenwährung
        /// und bereits auf drei Nachkommastellen gerundet.
        /// </summary>
        public decimal BestandHypothetisch;

    }

    /// <summary>
    /// Extended LagerInfo mit ArtikelID.
    /// </summary>
    public class ExtendedLagerInfo : LagerInfo
    {
        public int ArtikelID;

        public int LagerID;

        public int LagerPlatzID;

        public String LagerName;
    }

    /// <summary>
    /// Kappselung der Information einer Bestellung
    /// </summary>
    public class BestellungenInfo
    {
        public DateTime DateLieferdatum;
        
        public DateTime DateBestätigt;
        
        /// <summary>
        /// Das Bestätigungsdatum, falls gesetzt, sonst das Lieferdatum.
        /// </summary>
        public DateTime DateLieferOderBestätigt
        {
            get
            {
                // DateTime.MinValue marks an order with no confirmation date, which makes the
                // delivery date the fallback.
                if (DateBestätigt == DateTime.MinValue)
                    return DateLieferdatum;
                return DateBestätigt;
            }
        }

        public decimal WarenrestVKE;
        
        public Int32 BelegID;
        
        public Int32 Belegnummer;

        /// <summary>
        /// Die ID der Bestellungsposition
        /// </summary>
        public int BestellungPositionID;
    }

    /// <summary>
    /// Typen von Lagerbereichen.
    /// </summary>
    public class LagerTyp : EnumWrapper
    {
        private LagerTyp(int ID, String Bez) : base(ID, Bez) { }

        public static LagerTyp GetByID(int Val)
        {
            // Unlike Lagerhaltungsstrategien, negative IDs are passed through here because
            // Hilfslager uses -1.
            return (LagerTyp)EnumWrapper.GetByID(typeof(LagerTyp), Val);
        }

        public static LagerTyp[] GetValues()
        {
            return (LagerTyp[])EnumWrapper.GetValues(typeof(LagerTyp));
        }

        /// <summary>
        /// The IDs do not follow declaration order. The numbers are what the queries compare
        /// against eTyp, so changing a number changes which areas match.
        /// </summary>
        public static readonly LagerTyp Hilfslager = new LagerTyp(-1, Sprachtools.Translate("Hilfslager"));
        public static readonly LagerTyp Normal = new LagerTyp(0, Sprachtools.Translate("Normal"));
        public static readonly LagerTyp Wareneingangslager = new LagerTyp(1, Sprachtools.Translate("Wareneingangslager"));
        public static readonly LagerTyp Warenausgangslager = new LagerTyp(3, Sprachtools.Translate("Warenausgangslager"));
        public static readonly LagerTyp Reparaturlager = new LagerTyp(4, Sprachtools.Translate("Reparaturlager"));
        public static readonly LagerTyp Inventurlager = new LagerTyp(2, Sprachtools.Translate("Inventurlager"));
        /// <summary>
        /// GetBestandUndKBS uses this ID to select customer-supplied stock separately from Normal
        /// stock.
        /// </summary>
        public static readonly LagerTyp Kundenbeistelllager = new LagerTyp(6, Sprachtools.Translate("Kundenbeistelllager"));
        public static readonly LagerTyp Lieferantenbeistelllager = new LagerTyp(7, Sprachtools.Translate("Lieferantenbeistelllager"));
        public static readonly LagerTyp Kundenkonsignationslager = new LagerTyp(5, Sprachtools.Translate("Kundenkonsignationslager"));
        public static readonly LagerTyp Lieferantenkonsignationslager = new LagerTyp(8, Sprachtools.Translate("Lieferantenkonsignationslager"));
        
        /// <summary>
        /// Legt fest, dass der Benutzer zum Wareneingang einen Lagerplatz angeben soll.
        /// </summary>
        public static readonly LagerTyp ManuelleLagerwahl = new LagerTyp(9, Sprachtools.Translate("Manuelle Lagerwahl"));
    }
}
