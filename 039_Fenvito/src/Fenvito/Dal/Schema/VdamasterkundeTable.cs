/*
 * Describes the vdamasterkunde table with two columns.
 */
using DatabaseLibrary.Dal;
namespace Fenvito.Dal.Schema {
    public sealed class VdamasterkundeTable : Table {
        public readonly TableColumn Kundeid;
        public readonly TableColumn Masterid;
        public VdamasterkundeTable(string alias) : base("vdamasterkunde", alias) {
            Kundeid = new TableColumn(this, "kundeid");
            // The primary key is set, but autoInc is left untouched, unlike the tables whose key
            // is marked autoInc.
            primaryKey = Kundeid;
            Masterid = new TableColumn(this, "masterid");
        }
    }
}
