/*
 * Describes the vdapackplanposition table with six columns and no primary key or autoInc assigned.
 */
using DatabaseLibrary.Dal;
namespace Fenvito.Dal.Schema {
    public sealed class VdapackplanpositionTable : Table {
        public readonly TableColumn Vdapackplanid;
        public readonly TableColumn Variantenid;
        public readonly TableColumn Fpmenge;
        public readonly TableColumn Elabel1;
        public readonly TableColumn Elabel2;
        public readonly TableColumn Position;
        public VdapackplanpositionTable(string alias) : base("vdapackplanposition", alias) {
            // This column object belongs to this table instance; it is a separate object from the
            // same-named column in VdapackplanTable.
            Vdapackplanid = new TableColumn(this, "vdapackplanid");
            Variantenid = new TableColumn(this, "variantenid");
            Fpmenge = new TableColumn(this, "fpmenge");
            Elabel1 = new TableColumn(this, "elabel1");
            Elabel2 = new TableColumn(this, "elabel2");
            // The field named Position maps to the lower-case column string "position", like every
            // other column in this class.
            Position = new TableColumn(this, "position");
        }
    }
}
