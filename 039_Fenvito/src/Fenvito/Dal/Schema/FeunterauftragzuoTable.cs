/*
 * Describes the feunterauftragzuo table with four columns: UnterauftragZuoID is created first and
 * made the auto-increment primary key, then AuftragID, PositionID and RootAuftragID are built
 * under names equal to their fields.
 */
using DatabaseLibrary.Dal;
using Fenvito.Dal.Schema;

namespace Fenvito.Dal.Schema
{
    public sealed class FeunterauftragzuoTable : Table
    {
        public readonly TableColumn UnterauftragZuoID;
        public readonly TableColumn AuftragID;
        public readonly TableColumn PositionID;
        public readonly TableColumn RootAuftragID;

        public FeunterauftragzuoTable(string alias)
            : base("feunterauftragzuo", alias)
        {
            UnterauftragZuoID = new TableColumn(this, "UnterauftragZuoID");
            primaryKey = UnterauftragZuoID;
            autoInc = true;
            AuftragID = new TableColumn(this, "AuftragID");
            PositionID = new TableColumn(this, "PositionID");
            RootAuftragID = new TableColumn(this, "RootAuftragID");
        }
    }
}
