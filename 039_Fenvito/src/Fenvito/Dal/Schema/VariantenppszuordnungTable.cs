/*
 * Describes the variantenppszuordnung table with four columns created in the constructor, each
 * bound to this instance, with the first column set as primary key and autoInc set to true.
 */
using DatabaseLibrary.Dal;
namespace Fenvito.Dal.Schema {
    public sealed class VariantenppszuordnungTable : Table {
        public readonly TableColumn VariantenPPSZuordnungID;
        public readonly TableColumn ArtikelOptionsWerteID;
        public readonly TableColumn PPSObjektID;
        public readonly TableColumn eTyp;
        public VariantenppszuordnungTable(string alias) : base("variantenppszuordnung", alias) {
            VariantenPPSZuordnungID = new TableColumn(this, "VariantenPPSZuordnungID");
            // The primary key takes the object that was just created, so it and the field always
            // refer to the same column.
            primaryKey = VariantenPPSZuordnungID;
            autoInc = true;
            ArtikelOptionsWerteID = new TableColumn(this, "ArtikelOptionsWerteID");
            PPSObjektID = new TableColumn(this, "PPSObjektID");
            // The column string is spelled exactly like the field name, lower-case e included.
            eTyp = new TableColumn(this, "eTyp");
        }
    }
}
