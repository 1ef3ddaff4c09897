using DatabaseLibrary.Dal;
using System.Data.Common;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// This class represents a Table in the data base.
    /// </summary>
    public sealed class FlsfeinzuordnungTable : Table
    {
        /// <summary>
        /// References the column named <strong><em>FEINID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn FeinID;
        /// <summary>
        /// References the column named <strong><em>RESSOURCENHEADERID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn RessourcenheaderID;

        /// <summary>
        /// Maps flsfeinzuordnung. No autoInc is set.
        /// </summary>
        public FlsfeinzuordnungTable(string alias) : base(@"flsfeinzuordnung", alias)
        {
            FeinID = new TableColumn(this, @"FEINID");
            // primaryKey is assigned twice in this constructor. The later assignment replaces this
            // one, so after construction primaryKey refers to RESSOURCENHEADERID only.
            primaryKey = FeinID;
            // The column strings are upper case while the fields use mixed case.
            RessourcenheaderID = new TableColumn(this, @"RESSOURCENHEADERID");
            primaryKey = RessourcenheaderID;
        }
    }
}
