/*
 * Declares the schichtmodellhistoryset table. Name and alias go to the Table base, nine
 * TableColumn objects are bound to this instance, and autoInc is set after
 * SchichtModellHistorySetID is created. SchichtModellSetID and SchichtModellID use the same column
 * strings as the keys of SchichtmodellsetTable and SchichtmodellTable.
 */
using System;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class SchichtmodellhistorysetTable : Table
    {
        public readonly TableColumn SchichtModellHistorySetID;

        public readonly TableColumn SchichtModellSetID;

        public readonly TableColumn SchichtModellID;

        public readonly TableColumn Eintrittsdatum;

        public readonly TableColumn Austrittsdatum;

        public readonly TableColumn DateAenderung;

        public readonly TableColumn AnfangsSchichtID;

        public readonly TableColumn ArbeitsplatzID;

        public readonly TableColumn Color;

        public SchichtmodellhistorysetTable(String alias)
            : base("schichtmodellhistoryset", alias)
        {
            SchichtModellHistorySetID = new TableColumn(this, "SchichtModellHistorySetID");
            primaryKey = SchichtModellHistorySetID;
            autoInc = true;
            SchichtModellSetID = new TableColumn(this, "SchichtModellSetID");
            primaryKey = SchichtModellSetID;
            SchichtModellID = new TableColumn(this, "SchichtModellID");
            primaryKey = SchichtModellID;
            // Eintrittsdatum and Austrittsdatum are independent columns; this class enforces no
            // order between the two dates.
            Eintrittsdatum = new TableColumn(this, "Eintrittsdatum");
            Austrittsdatum = new TableColumn(this, "Austrittsdatum");
            DateAenderung = new TableColumn(this, "DateAenderung");
            AnfangsSchichtID = new TableColumn(this, "AnfangsSchichtID");
            ArbeitsplatzID = new TableColumn(this, "ArbeitsplatzID");
            Color = new TableColumn(this, "Color");
        }
    }
}
