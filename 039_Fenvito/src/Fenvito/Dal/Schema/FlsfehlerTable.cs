using DatabaseLibrary.Dal;
using System.Data.Common;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// This class represents a Table in the data base.
    /// </summary>
    public sealed class FlsfehlerTable : Table
    {
        /// <summary>
        /// References the column named <strong><em>FAPID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn FapID;
        /// <summary>
        /// References the column named <strong><em>Options</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Options;

        /// <summary>
        /// Maps flsfehler. FAPID is the key and is not marked autoInc, so each value is supplied by
        /// the caller.
        /// </summary>
        public FlsfehlerTable(string alias) : base(@"flsfehler", alias)
        {
            FapID = new TableColumn(this, @"FAPID");
            primaryKey = FapID;
            Options = new TableColumn(this, @"Options");
        }
    }
}
