using DatabaseLibrary.Dal;
using System.Data.Common;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// This class represents a Table in the data base.
    /// </summary>
    public sealed class FlsmaschzeiterfassungTable : Table
    {
        /// <summary>
        /// References the column named <strong><em>FLSmaschZeitErfassungID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn FLSmaschZeitErfassungID;
        /// <summary>
        /// References the column named <strong><em>FAPosID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn FAPosID;
        /// <summary>
        /// References the column named <strong><em>MaschineID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn MaschineID;
        /// <summary>
        /// References the column named <strong><em>MitarbeiterID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn MitarbeiterID;
        /// <summary>
        /// References the column named <strong><em>bBearbeiTyp</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn bBearbeiTyp;
        /// <summary>
        /// References the column named <strong><em>DateStart</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn DateStart;
        /// <summary>
        /// References the column named <strong><em>DateEnde</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn DateEnde;

        /// <summary>
        /// Maps flsmaschzeiterfassung. FLSmaschZeitErfassungID is the auto-increment key. Each row
        /// holds FAPosID, MaschineID, MitarbeiterID, a bBearbeiTyp value and a DateStart/DateEnde
        /// pair.
        /// </summary>
        public FlsmaschzeiterfassungTable(string alias) : base(@"flsmaschzeiterfassung", alias)
        {
            // The key is created before primaryKey and autoInc are set.
            FLSmaschZeitErfassungID = new TableColumn(this, @"FLSmaschZeitErfassungID");
            primaryKey = FLSmaschZeitErfassungID;
            autoInc = true;
            FAPosID = new TableColumn(this, @"FAPosID");
            MaschineID = new TableColumn(this, @"MaschineID");
            MitarbeiterID = new TableColumn(this, @"MitarbeiterID");
            bBearbeiTyp = new TableColumn(this, @"bBearbeiTyp");
            DateStart = new TableColumn(this, @"DateStart");
            DateEnde = new TableColumn(this, @"DateEnde");
        }
    }
}
