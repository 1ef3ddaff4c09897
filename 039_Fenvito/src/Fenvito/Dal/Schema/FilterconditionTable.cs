using DatabaseLibrary.Dal;
using System.Data.Common;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// This class represents a Table in the data base.
    /// </summary>
    public sealed class FilterconditionTable : Table
    {
        /// <summary>
        /// References the column named <strong><em>FilterConditionID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn FilterConditionID;
        /// <summary>
        /// References the column named <strong><em>BenutzerReportID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn BenutzerReportID;
        /// <summary>
        /// References the column named <strong><em>TableID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn TableID;
        /// <summary>
        /// References the column named <strong><em>FieldID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn FieldID;
        /// <summary>
        /// References the column named <strong><em>eConditionType</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn eConditionType;
        /// <summary>
        /// References the column named <strong><em>aWert1</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn aWert1;
        /// <summary>
        /// References the column named <strong><em>aAnzeigeWert1</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn aAnzeigeWert1;
        /// <summary>
        /// References the column named <strong><em>aWert2</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn aWert2;
        /// <summary>
        /// References the column named <strong><em>aAnzeigeWert2</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn aAnzeigeWert2;

        /// <summary>
        /// Maps the filtercondition table. Each row carries two value columns, each paired with a
        /// display column (aWert1 with aAnzeigeWert1, aWert2 with aAnzeigeWert2).
        /// </summary>
        public FilterconditionTable(string alias) : base(@"filtercondition", alias)
        {
            // The key column is created first so that primaryKey can refer to it.
            FilterConditionID = new TableColumn(this, @"FilterConditionID");
            primaryKey = FilterConditionID;
            autoInc = true;
            // BenutzerReportID, TableID and FieldID are plain columns here. No relation to other
            // tables is declared by this map.
            BenutzerReportID = new TableColumn(this, @"BenutzerReportID");
            TableID = new TableColumn(this, @"TableID");
            FieldID = new TableColumn(this, @"FieldID");
            eConditionType = new TableColumn(this, @"eConditionType");
            aWert1 = new TableColumn(this, @"aWert1");
            aAnzeigeWert1 = new TableColumn(this, @"aAnzeigeWert1");
            aWert2 = new TableColumn(this, @"aWert2");
            aAnzeigeWert2 = new TableColumn(this, @"aAnzeigeWert2");
        }
    }
}
