/*
 * Describes the ansprechpartnerkategorienzuordnung table under the caller's alias, with two
 * TableColumn fields, KategorienID and AnspID, each created in the constructor and bound to this
 * instance.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class AnsprechpartnerkategorienzuordnungTable : Table
    {
        public AnsprechpartnerkategorienzuordnungTable(string alias) : base("ansprechpartnerkategorienzuordnung", alias)
        {
            KategorienID = new TableColumn(this, "KategorienID");
            this.primaryKey = this.KategorienID;
            AnspID = new TableColumn(this, "AnspID");
            this.primaryKey = this.AnspID;
        }
        public readonly TableColumn KategorienID;
        public readonly TableColumn AnspID;
    }
}
