/*
 * Describes the vda4913uenum table with two lower-case columns and no primary key set in the
 * constructor.
 */
using DatabaseLibrary.Dal;
namespace Fenvito.Dal.Schema {
    public sealed class Vda4913uenumTable : Table {
        public readonly TableColumn Kundeid;
        public readonly TableColumn Uenum;
        public Vda4913uenumTable(string alias) : base("vda4913uenum", alias) {
            Kundeid = new TableColumn(this, "kundeid");
            Uenum = new TableColumn(this, "uenum");
        }
    }
}
