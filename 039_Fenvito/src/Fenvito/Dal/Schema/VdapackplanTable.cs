/*
 * Describes the vdapackplan table with four columns, all lower-case, and vdapackplanid as primary
 * key with autoInc set to true.
 */
using DatabaseLibrary.Dal;
namespace Fenvito.Dal.Schema {
    public sealed class VdapackplanTable : Table {
        public readonly TableColumn Vdapackplanid;
        public readonly TableColumn Nummer;
        public readonly TableColumn Versionhash;
        public readonly TableColumn Abez;
        public VdapackplanTable(string alias) : base("vdapackplan", alias) {
            Vdapackplanid = new TableColumn(this, "vdapackplanid");
            // The key is assigned right after its column is built, because the readonly field is
            // null until then.
            primaryKey = Vdapackplanid;
            autoInc = true;
            Nummer = new TableColumn(this, "nummer");
            Versionhash = new TableColumn(this, "versionhash");
            Abez = new TableColumn(this, "abez");
        }
    }
}
