/*
 * Declares the "bedarfsliste" table as sixteen TableColumn fields, which the constructor creates
 * in declaration order. BedarfslisteID is set as primaryKey, but unlike most tables in this group
 * the constructor never assigns autoInc, so that flag keeps whatever value the base class gives
 * it.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class BedarfslisteTable : Table
    {
        public readonly TableColumn BedarfslisteID;
        public readonly TableColumn VariantenID;
        public readonly TableColumn LieferantenArtikelstammID;
        public readonly TableColumn LagerplatzID;
        public readonly TableColumn LieferantID;
        /// <summary>
        /// KundenID uses the same string as the KundenID column of BarcodeTable.
        /// </summary>
        public readonly TableColumn KundenID;
        public readonly TableColumn dateLieferfrist;
        public readonly TableColumn aBez1;
        public readonly TableColumn aBez2;
        public readonly TableColumn aEinheit;
        public readonly TableColumn aBemerkungen;
        public readonly TableColumn fpEKP;
        public readonly TableColumn fpMenge;
        public readonly TableColumn fpRabatt;
        public readonly TableColumn bPreisanfrageErstellt;
        public readonly TableColumn Fremdleistungfapid;

        public BedarfslisteTable(string alias) : base("bedarfsliste", alias)
        {
            BedarfslisteID = new TableColumn(this, "BedarfslisteID");
            // Only primaryKey is set for the key column. Whether BedarfslisteID values are
            // generated depends on the base class's default for autoInc, which this constructor
            // leaves untouched.
            primaryKey = BedarfslisteID;
            VariantenID = new TableColumn(this, "VariantenID");
            LieferantenArtikelstammID = new TableColumn(this, "LieferantenArtikelstammID");
            LagerplatzID = new TableColumn(this, "LagerplatzID");
            LieferantID = new TableColumn(this, "LieferantID");
            KundenID = new TableColumn(this, "KundenID");
            dateLieferfrist = new TableColumn(this, "dateLieferfrist");
            aBez1 = new TableColumn(this, "aBez1");
            aBez2 = new TableColumn(this, "aBez2");
            aEinheit = new TableColumn(this, "aEinheit");
            aBemerkungen = new TableColumn(this, "aBemerkungen");
            fpEKP = new TableColumn(this, "fpEKP");
            fpMenge = new TableColumn(this, "fpMenge");
            fpRabatt = new TableColumn(this, "fpRabatt");
            bPreisanfrageErstellt = new TableColumn(this, "bPreisanfrageErstellt");
            // The field Fremdleistungfapid starts in upper case, but its string
            // "fremdleistungfapid" is all lower case.
            Fremdleistungfapid = new TableColumn(this, "fremdleistungfapid");
        }
    }
}
