using DatabaseLibrary.Dal;
using System.Data.Common;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// This class represents a Table in the data base.
    /// </summary>
    public sealed class FlsfeinterminiertTable : Table
    {
        /// <summary>
        /// References the column named <strong><em>FLSfeinID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn FLSfeinID;
        /// <summary>
        /// References the column named <strong><em>RessBelegungID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn RessBelegungID;
        /// <summary>
        /// References the column named <strong><em>FLSDateVon</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn FLSDateVon;
        /// <summary>
        /// References the column named <strong><em>FLSDateBis</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn FLSDateBis;
        /// <summary>
        /// References the column named <strong><em>aBezeichnung</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn aBezeichnung;
        /// <summary>
        /// References the column named <strong><em>eStatus</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn eStatus;
        /// <summary>
        /// References the column named <strong><em>aKommentar</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn aKommentar;
        /// <summary>
        /// References the column named <strong><em>dauerNettoAG</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn DauerNettoAG;
        /// <summary>
        /// References the column named <strong><em>eBearbeitungstyp</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn eBearbeitungstyp;
        /// <summary>
        /// References the column named <strong><em>RessourcenheaderID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn RessourcenheaderID;

        /// <summary>
        /// Maps flsfeinterminiert. FLSfeinID is the auto-increment key. RessBelegungID and
        /// RessourcenheaderID are plain columns in this map.
        /// </summary>
        public FlsfeinterminiertTable(string alias) : base(@"flsfeinterminiert", alias)
        {
            // The key column is created before primaryKey refers to it.
            FLSfeinID = new TableColumn(this, @"FLSfeinID");
            primaryKey = FLSfeinID;
            autoInc = true;
            RessBelegungID = new TableColumn(this, @"RessBelegungID");
            FLSDateVon = new TableColumn(this, @"FLSDateVon");
            FLSDateBis = new TableColumn(this, @"FLSDateBis");
            aBezeichnung = new TableColumn(this, @"aBezeichnung");
            eStatus = new TableColumn(this, @"eStatus");
            aKommentar = new TableColumn(this, @"aKommentar");
            // The field is DauerNettoAG, but the column string is "dauerNettoAG" with a lower-case
            // d.
            DauerNettoAG = new TableColumn(this, @"dauerNettoAG");
            eBearbeitungstyp = new TableColumn(this, @"eBearbeitungstyp");
            RessourcenheaderID = new TableColumn(this, @"RessourcenheaderID");
        }
    }
}
