/*
 * Describes the vda4905gpzuordnung table with three columns and no primary key assigned, so the
 * base class's own value for it stands.
 */
using DatabaseLibrary.Dal;
namespace Fenvito.Dal.Schema {
    public sealed class Vda4905gpzuordnungTable : Table {
        public readonly TableColumn KundeID;
        public readonly TableColumn KundenNr;
        public readonly TableColumn LieferantenNr;
        public Vda4905gpzuordnungTable(string alias) : base("vda4905gpzuordnung", alias) {
            KundeID = new TableColumn(this, "kundeID");
            KundenNr = new TableColumn(this, "kundenNr");
            LieferantenNr = new TableColumn(this, "lieferantenNr");
        }
    }
}
