/*
 * Describes the kundenkategorienzuordnung table for the data layer, creating two column objects
 * bound to this instance and passing the caller's alias to the base table.
 */
namespace Fenvito.Dal.Schema
{
    public sealed class KundenkategorienzuordnungTable : DatabaseLibrary.Dal.Table
    {
        public readonly DatabaseLibrary.Dal.TableColumn KategorienID;

        public readonly DatabaseLibrary.Dal.TableColumn KundenID;

        public KundenkategorienzuordnungTable(string alias) : base("kundenkategorienzuordnung", alias)
        {
            KategorienID = new DatabaseLibrary.Dal.TableColumn(this, "KategorienID");
            primaryKey = KategorienID;
            KundenID = new DatabaseLibrary.Dal.TableColumn(this, "KundenID");
            primaryKey = KundenID;
        }
    }
}
