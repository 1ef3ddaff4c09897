/*
 * Describes the vda4913snum table with three columns, all named in lower case, and assigns neither
 * primaryKey nor autoInc.
 */
using DatabaseLibrary.Dal;
namespace Fenvito.Dal.Schema {
    public sealed class Vda4913snumTable : Table {
        public readonly TableColumn KundeID;
        public readonly TableColumn Jahr;
        public readonly TableColumn Sendung;
        public Vda4913snumTable(string alias) : base("vda4913snum", alias) {
            KundeID = new TableColumn(this, "kundeID");
            Jahr = new TableColumn(this, "jahr");
            Sendung = new TableColumn(this, "sendung");
        }
    }
}
