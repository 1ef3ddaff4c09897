/*
 * Maps the table "techpositionbedienung" with ten columns built in the constructor, with
 * TPBedienungID as the primary key and autoInc set; every column string equals its field name.
 */
using DatabaseLibrary;
using DatabaseLibrary.Dal;


namespace Fenvito.Dal.Schema
{
    public sealed class TechpositionbedienungTable : Table
    {
        public readonly TableColumn TPBedienungID;
        public readonly TableColumn AktPositionID;
        public readonly TableColumn PositionID;
        public readonly TableColumn BedienungWert;
        public readonly TableColumn BedienungWertWE;
        public readonly TableColumn UebergabeMenge;
        public readonly TableColumn UebergabeMengeWE;
        public readonly TableColumn MaxTransport;
        public readonly TableColumn MaxTransportWE;
        public readonly TableColumn eBedienungsTyp;

        public TechpositionbedienungTable(string alias) : base("techpositionbedienung", alias)
        {
            this.TPBedienungID = new TableColumn(this, "TPBedienungID");
            this.primaryKey = this.TPBedienungID;
            this.autoInc = true;
            // AktPositionID and PositionID are two distinct columns; the class declares no
            // relation between them or to any other table and only maps their names.
            this.AktPositionID = new TableColumn(this, "AktPositionID");
            this.PositionID = new TableColumn(this, "PositionID");
            this.BedienungWert = new TableColumn(this, "BedienungWert");
            // BedienungWert, UebergabeMenge and MaxTransport are each followed by a column whose
            // name adds WE. Each pair is two separate columns, and nothing here ties one to the
            // other.
            this.BedienungWertWE = new TableColumn(this, "BedienungWertWE");
            this.UebergabeMenge = new TableColumn(this, "UebergabeMenge");
            this.UebergabeMengeWE = new TableColumn(this, "UebergabeMengeWE");
            this.MaxTransport = new TableColumn(this, "MaxTransport");
            this.MaxTransportWE = new TableColumn(this, "MaxTransportWE");
            this.eBedienungsTyp = new TableColumn(this, "eBedienungsTyp");
        }
    }
}
