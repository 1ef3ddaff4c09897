using DatabaseLibrary.Dal;
using System.Data.Common;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// This class represents a Table in the data base.
    /// </summary>
    public sealed class FlsplantafelTable : Table
    {
        /// <summary>
        /// References the column named <strong><em>FlsID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn FlsID;
        /// <summary>
        /// References the column named <strong><em>VersionHash</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn VersionHash;
        /// <summary>
        /// References the column named <strong><em>UserID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn UserID;

        /// <summary>
        /// Maps flsplantafel. This constructor sets neither primaryKey nor autoInc, so the base
        /// class keeps whatever defaults it has for these.
        /// </summary>
        public FlsplantafelTable(string alias) : base(@"flsplantafel", alias)
        {
            // FlsID, VersionHash and UserID are all ordinary columns here.
            FlsID = new TableColumn(this, @"FlsID");
            VersionHash = new TableColumn(this, @"VersionHash");
            UserID = new TableColumn(this, @"UserID");
        }
    }
}
