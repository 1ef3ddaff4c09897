/*
 * Maps the table "stuecklistenkategorienzuordnung" with the columns KategorienID and
 * StuecklistenID, both created in the constructor.
 */
using DatabaseLibrary;
using DatabaseLibrary.Dal;


namespace Fenvito.Dal.Schema
{
    public sealed class StuecklistenkategorienzuordnungTable : Table
    {
        public readonly TableColumn KategorienID;
        public readonly TableColumn StuecklistenID;

        public StuecklistenkategorienzuordnungTable(string alias) : base("stuecklistenkategorienzuordnung", alias)
        {
            this.KategorienID = new TableColumn(this, "KategorienID");
            this.primaryKey = this.KategorienID;
            this.StuecklistenID = new TableColumn(this, "StuecklistenID");
            // This assignment replaces the one made to KategorienID just above, so after
            // construction primaryKey refers to StuecklistenID; swapping the two pairs of lines
            // would change which column it holds.
            this.primaryKey = this.StuecklistenID;
        }
    }
}
