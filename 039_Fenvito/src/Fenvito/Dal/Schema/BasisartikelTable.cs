/*
 * Defines the column layout of the "basisartikel" table as seventy-one readonly TableColumn
 * fields. Each field is created once in the constructor, with this instance as owner and a fixed
 * string, after the base constructor has received the table name and alias. BasisArtikelID is
 * created first and set as primaryKey, and autoInc is turned on before the remaining columns.
 * Because every field is readonly, the set of columns is fixed per instance and changes only by
 * editing both the declarations and the constructor.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// The class is sealed, so its column list cannot be extended by subclassing; a different
    /// layout needs its own Table subclass.
    /// </summary>
    public sealed class BasisartikelTable : Table
    {
        /// <summary>
        /// Every field below is public and readonly. Callers read these column objects directly but
        /// cannot replace them after construction, and the class stores only these descriptors, no
        /// row values.
        /// </summary>
        public readonly TableColumn BasisArtikelID;
        public readonly TableColumn DefaultLieferantID;
        public readonly TableColumn DefaultHerstellerID;
        public readonly TableColumn StSchlVkID;
        public readonly TableColumn StSchlEkID;
        public readonly TableColumn KostenkontoID;
        public readonly TableColumn ErloeskontoID;
        public readonly TableColumn KostenstelleID;
        public readonly TableColumn KostentraegerID;
        public readonly TableColumn KurzBeschrID;
        public readonly TableColumn LangbeschrID;
        public readonly TableColumn aMatchCode;
        public readonly TableColumn aZeichnungsnummer;
        public readonly TableColumn aVersion;
        public readonly TableColumn dateVersionVon;
        public readonly TableColumn fpVKMenge;
        public readonly TableColumn fpFaktorVKzuPPS;
        public readonly TableColumn bFaktorPPSzuVK;
        public readonly TableColumn PPSEinheitID;
        public readonly TableColumn VersionHash;
        public readonly TableColumn eSerienNrVerw;
        public readonly TableColumn eChargenNrVerw;
        public readonly TableColumn eZeichnungsNrVerw;
        public readonly TableColumn eEKPSchema;
        public readonly TableColumn bArchiv;
        public readonly TableColumn bLoeschsperre;
        public readonly TableColumn bAendersperre;
        public readonly TableColumn bLoeschmarke;
        public readonly TableColumn bNegativbestandWarnung;
        public readonly TableColumn bNegativbestandZulassen;
        public readonly TableColumn bVerfuegtbestandueberschreitenZulassen;
        public readonly TableColumn bBestandfuehrung;
        public readonly TableColumn bMLFuehrung;
        public readonly TableColumn bLagerplatzfuehrung;
        public readonly TableColumn eBruttoNetto;
        public readonly TableColumn dateAngelegt;
        public readonly TableColumn dateGeaendert;
        public readonly TableColumn dateLtzEinkauf;
        public readonly TableColumn dateLtzVerkauf;
        public readonly TableColumn bArtikelsperreEK;
        public readonly TableColumn bArtikelsperreVK;
        public readonly TableColumn bProvision;
        public readonly TableColumn bPositionsrabatt;
        public readonly TableColumn bSkonto;
        public readonly TableColumn bBoni;
        public readonly TableColumn aFakturahinweis;
        public readonly TableColumn GarantieEK;
        public readonly TableColumn GarantieVK;
        public readonly TableColumn IntraLandID;
        public readonly TableColumn IntraRegionID;
        public readonly TableColumn aWarenNr;
        public readonly TableColumn eArtikelTyp;
        public readonly TableColumn aBauform;
        public readonly TableColumn aLetztesKalkulationsschema;
        public readonly TableColumn aLetztesKalkulationsschemaHerstellkosten;
        public readonly TableColumn aLetztesKalkulationsschemaEinkaufsstaffeln;
        public readonly TableColumn bKalksperre;
        public readonly TableColumn DeziLohnminuten;
        public readonly TableColumn bWebshop;
        public readonly TableColumn aInfofeld;
        public readonly TableColumn bLebenslauf;
        public readonly TableColumn bVerkaufKonsignation;
        public readonly TableColumn bEinkaufKonsignation;
        public readonly TableColumn QStGewinnJurPersID;
        public readonly TableColumn QStGewinnNatPersID;
        public readonly TableColumn SammelkontoEK;
        public readonly TableColumn SammelkontoVK;
        public readonly TableColumn EKFaktorID;
        public readonly TableColumn VkEinheitID;
        public readonly TableColumn eEkEinheitModus;
        public readonly TableColumn eVkEinheitModus;

        /// <summary>
        /// Passing this to each TableColumn ties every column to this instance. Two instances built
        /// with different alias values therefore never share a TableColumn.
        /// </summary>
        public BasisartikelTable(string alias) : base("basisartikel", alias)
        {
            // The key column's string matches the one BasisartikelBilderTable uses for its
            // BasisArtikelID field.
            BasisArtikelID = new TableColumn(this, "BasisArtikelID");
            // primaryKey is assigned right after the key column exists. Moving this assignment
            // above the column creation would store null, because a readonly reference field is
            // null until it is assigned.
            primaryKey = BasisArtikelID;
            // autoInc is set true here. The other columns are then created in the same order as
            // their field declarations.
            autoInc = true;
            DefaultLieferantID = new TableColumn(this, "DefaultLieferantID");
            DefaultHerstellerID = new TableColumn(this, "DefaultHerstellerID");
            StSchlVkID = new TableColumn(this, "StSchlVkID");
            StSchlEkID = new TableColumn(this, "StSchlEkID");
            // From here through "langbeschrID", the strings start in lower case while the fields
            // start in upper case, for example KostenkontoID and "kostenkontoID". The string is
            // passed exactly as written, so any lookup by column text must use that spelling.
            KostenkontoID = new TableColumn(this, "kostenkontoID");
            ErloeskontoID = new TableColumn(this, "erloeskontoID");
            KostenstelleID = new TableColumn(this, "kostenstelleID");
            KostentraegerID = new TableColumn(this, "kostentraegerID");
            KurzBeschrID = new TableColumn(this, "kurzBeschrID");
            LangbeschrID = new TableColumn(this, "langbeschrID");
            aMatchCode = new TableColumn(this, "aMatchCode");
            aZeichnungsnummer = new TableColumn(this, "aZeichnungsnummer");
            aVersion = new TableColumn(this, "aVersion");
            dateVersionVon = new TableColumn(this, "dateVersionVon");
            fpVKMenge = new TableColumn(this, "fpVKMenge");
            fpFaktorVKzuPPS = new TableColumn(this, "fpFaktorVKzuPPS");
            bFaktorPPSzuVK = new TableColumn(this, "bFaktorPPSzuVK");
            PPSEinheitID = new TableColumn(this, "PPSEinheitID");
            // VersionHash uses the same string as the VersionHash column in BarcodeTable.
            VersionHash = new TableColumn(this, "VersionHash");
            eSerienNrVerw = new TableColumn(this, "eSerienNrVerw");
            eChargenNrVerw = new TableColumn(this, "eChargenNrVerw");
            eZeichnungsNrVerw = new TableColumn(this, "eZeichnungsNrVerw");
            eEKPSchema = new TableColumn(this, "eEKPSchema");
            bArchiv = new TableColumn(this, "bArchiv");
            bLoeschsperre = new TableColumn(this, "bLoeschsperre");
            bAendersperre = new TableColumn(this, "bAendersperre");
            bLoeschmarke = new TableColumn(this, "bLoeschmarke");
            bNegativbestandWarnung = new TableColumn(this, "bNegativbestandWarnung");
            bNegativbestandZulassen = new TableColumn(this, "bNegativbestandZulassen");
            bVerfuegtbestandueberschreitenZulassen = new TableColumn(this, "bVerfuegtbestandueberschreitenZulassen");
            bBestandfuehrung = new TableColumn(this, "bBestandfuehrung");
            bMLFuehrung = new TableColumn(this, "bMLFuehrung");
            bLagerplatzfuehrung = new TableColumn(this, "bLagerplatzfuehrung");
            eBruttoNetto = new TableColumn(this, "eBruttoNetto");
            dateAngelegt = new TableColumn(this, "dateAngelegt");
            dateGeaendert = new TableColumn(this, "dateGeaendert");
            dateLtzEinkauf = new TableColumn(this, "dateLtzEinkauf");
            dateLtzVerkauf = new TableColumn(this, "dateLtzVerkauf");
            bArtikelsperreEK = new TableColumn(this, "bArtikelsperreEK");
            bArtikelsperreVK = new TableColumn(this, "bArtikelsperreVK");
            bProvision = new TableColumn(this, "bProvision");
            bPositionsrabatt = new TableColumn(this, "bPositionsrabatt");
            bSkonto = new TableColumn(this, "bSkonto");
            bBoni = new TableColumn(this, "bBoni");
            aFakturahinweis = new TableColumn(this, "aFakturahinweis");
            GarantieEK = new TableColumn(this, "GarantieEK");
            GarantieVK = new TableColumn(this, "GarantieVK");
            IntraLandID = new TableColumn(this, "IntraLandID");
            IntraRegionID = new TableColumn(this, "IntraRegionID");
            aWarenNr = new TableColumn(this, "aWarenNr");
            eArtikelTyp = new TableColumn(this, "eArtikelTyp");
            aBauform = new TableColumn(this, "aBauform");
            aLetztesKalkulationsschema = new TableColumn(this, "aLetztesKalkulationsschema");
            aLetztesKalkulationsschemaHerstellkosten = new TableColumn(this, "aLetztesKalkulationsschemaHerstellkosten");
            aLetztesKalkulationsschemaEinkaufsstaffeln = new TableColumn(this, "aLetztesKalkulationsschemaEinkaufsstaffeln");
            bKalksperre = new TableColumn(this, "bKalksperre");
            // DeziLohnminuten is another field whose string starts in lower case:
            // "deziLohnminuten".
            DeziLohnminuten = new TableColumn(this, "deziLohnminuten");
            bWebshop = new TableColumn(this, "bWebshop");
            aInfofeld = new TableColumn(this, "aInfofeld");
            bLebenslauf = new TableColumn(this, "bLebenslauf");
            bVerkaufKonsignation = new TableColumn(this, "bVerkaufKonsignation");
            bEinkaufKonsignation = new TableColumn(this, "bEinkaufKonsignation");
            QStGewinnJurPersID = new TableColumn(this, "QStGewinnJurPersID");
            QStGewinnNatPersID = new TableColumn(this, "QStGewinnNatPersID");
            SammelkontoEK = new TableColumn(this, "SammelkontoEK");
            SammelkontoVK = new TableColumn(this, "SammelkontoVK");
            EKFaktorID = new TableColumn(this, "EKFaktorID");
            VkEinheitID = new TableColumn(this, "VkEinheitID");
            eEkEinheitModus = new TableColumn(this, "eEkEinheitModus");
            // This is the last column. A column added to the declarations must also get an
            // assignment here; otherwise its readonly field stays null for the life of the
            // instance.
            eVkEinheitModus = new TableColumn(this, "eVkEinheitModus");
        }
    }
}
