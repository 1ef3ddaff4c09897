/*
 * Describes the vdapackplanzuordnung table with three lower-case columns and no primary key
 * assigned in its constructor.
 */
using DatabaseLibrary.Dal;
namespace Fenvito.Dal.Schema {
    public sealed class VdapackplanzuordnungTable : Table {
        public readonly TableColumn Variantenid;
        public readonly TableColumn Vdapackplanid;
        public readonly TableColumn Fpmenge;
        public VdapackplanzuordnungTable(string alias) : base("vdapackplanzuordnung", alias) {
            Variantenid = new TableColumn(this, "variantenid");
            Vdapackplanid = new TableColumn(this, "vdapackplanid");
            Fpmenge = new TableColumn(this, "fpmenge");
        }
    }
}
