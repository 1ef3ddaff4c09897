/*
 * Describes the projektplanung table with five columns. ProjektPlanungID is assigned to
 * primaryKey, but autoInc is not set, unlike ProjekteTable. ProjektID here is an ordinary column.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class ProjektplanungTable : Table
    {
        public readonly TableColumn ProjektPlanungID;
        public readonly TableColumn ProjektID;
        public readonly TableColumn fpMaterialkosten;
        public readonly TableColumn fpPersonalkosten;
        public readonly TableColumn Jahr;

        public ProjektplanungTable(string alias) : base("projektplanung", alias)
        {
            this.ProjektPlanungID = new TableColumn(this, "ProjektPlanungID");
            // Only primaryKey is set for this table. The constructor leaves autoInc at whatever
            // value the base holds.
            this.primaryKey = this.ProjektPlanungID;
            this.ProjektID = new TableColumn(this, "ProjektID");
            this.fpMaterialkosten = new TableColumn(this, "fpMaterialkosten");
            this.fpPersonalkosten = new TableColumn(this, "fpPersonalkosten");
            this.Jahr = new TableColumn(this, "Jahr");
        }
    }
}
