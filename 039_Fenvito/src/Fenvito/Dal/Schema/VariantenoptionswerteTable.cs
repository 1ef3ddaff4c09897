/*
 * Describes the variantenoptionswerte table by handing its name and the caller's alias to Table,
 * then creating three columns owned by this instance, with the ID column as primary key.
 */
using DatabaseLibrary.Dal;
namespace Fenvito.Dal.Schema {
    public sealed class VariantenoptionswerteTable : Table {
        public readonly TableColumn VariantenOptionsWerteID;
        public readonly TableColumn VariantenID;
        public readonly TableColumn ArtikelOptionsWerteID;
        public VariantenoptionswerteTable(string alias) : base("variantenoptionswerte", alias) {
            VariantenOptionsWerteID = new TableColumn(this, "VariantenOptionsWerteID");
            // The key is assigned only after its column exists; before that line the readonly
            // field is still null.
            primaryKey = VariantenOptionsWerteID;
            autoInc = true;
            VariantenID = new TableColumn(this, "VariantenID");
            ArtikelOptionsWerteID = new TableColumn(this, "ArtikelOptionsWerteID");
        }
    }
}
