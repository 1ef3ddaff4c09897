// ReSharper disable All
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// Sealed schema mapping for the "intrastatmeldungspositionen" table. Each instance is built
    /// for one alias and owns its own column objects, so two aliases of this table in one query do
    /// not share columns.
    /// </summary>
    public sealed class IntrastatmeldungspositionenTable : Table
    {
        /// <summary>
        /// Key column. The constructor also stores it as the table's primaryKey and turns on
        /// autoInc.
        /// </summary>
        public readonly TableColumn MeldungsPositionenID;
        public readonly TableColumn IntraMeldungsID;
        public readonly TableColumn aWarenNummer;
        public readonly TableColumn aWarenBezeichnung;
        public readonly TableColumn VersendungsBestimmungsLandID;
        public readonly TableColumn BestimmungsUrsprungsRegionID;
        public readonly TableColumn UrsprungsLandID;
        public readonly TableColumn GeschaeftsArtID;
        public readonly TableColumn Eigenmasse;
        public readonly TableColumn Menge;
        public readonly TableColumn RechnungsBetrag;
        public readonly TableColumn StatistischerWarenwert;
        public readonly TableColumn BelegTyp;
        public readonly TableColumn VariantenID;
        public readonly TableColumn EinkaufArtikelPositionenID;
        public readonly TableColumn fpGewicht;
        public readonly TableColumn fpGewichtWE;
        public readonly TableColumn InventurLagerbuchungID;
        
        /// <summary>
        /// The fixed table name and the caller's alias go to the base constructor. Every column
        /// below is then created with this instance as its owner.
        /// </summary>
        public IntrastatmeldungspositionenTable(string alias) : base("intrastatmeldungspositionen", alias)
        {
            MeldungsPositionenID = new TableColumn(this, "MeldungsPositionenID");
            // This must come after the column is built, because assigned any earlier, primaryKey
            // would hold null while the field is still unset.
            primaryKey = MeldungsPositionenID;
            autoInc = true;
            // Each remaining column gets a name string equal to its field name. Renaming a field
            // alone leaves it pointing at the old column name until the string is changed too.
            IntraMeldungsID = new TableColumn(this, "IntraMeldungsID");
            aWarenNummer = new TableColumn(this, "aWarenNummer");
            aWarenBezeichnung = new TableColumn(this, "aWarenBezeichnung");
            VersendungsBestimmungsLandID = new TableColumn(this, "VersendungsBestimmungsLandID");
            BestimmungsUrsprungsRegionID = new TableColumn(this, "BestimmungsUrsprungsRegionID");
            UrsprungsLandID = new TableColumn(this, "UrsprungsLandID");
            GeschaeftsArtID = new TableColumn(this, "GeschaeftsArtID");
            Eigenmasse = new TableColumn(this, "Eigenmasse");
            Menge = new TableColumn(this, "Menge");
            RechnungsBetrag = new TableColumn(this, "RechnungsBetrag");
            StatistischerWarenwert = new TableColumn(this, "StatistischerWarenwert");
            BelegTyp = new TableColumn(this, "BelegTyp");
            VariantenID = new TableColumn(this, "VariantenID");
            EinkaufArtikelPositionenID = new TableColumn(this, "EinkaufArtikelPositionenID");
            fpGewicht = new TableColumn(this, "fpGewicht");
            fpGewichtWE = new TableColumn(this, "fpGewichtWE");
            InventurLagerbuchungID = new TableColumn(this, "InventurLagerbuchungID");
        }
    }
}
