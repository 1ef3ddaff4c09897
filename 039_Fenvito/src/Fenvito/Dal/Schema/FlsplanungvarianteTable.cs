using DatabaseLibrary.Dal;
using System.Data.Common;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// This class represents a Table in the data base.
    /// </summary>
    public sealed class FlsplanungvarianteTable : Table
    {
        /// <summary>
        /// References the column named <strong><em>varianteID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn VarianteID;
        /// <summary>
        /// References the column named <strong><em>aBezeichnung</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn aBezeichnung;
        /// <summary>
        /// References the column named <strong><em>Von</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Von;
        /// <summary>
        /// References the column named <strong><em>Bis</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Bis;
        /// <summary>
        /// References the column named <strong><em>belegung</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Belegung;
        /// <summary>
        /// References the column named <strong><em>Nummer</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Nummer;

        /// <summary>
        /// Maps flsplanungvariante. varianteID is the auto-increment key. Each row holds a Von/Bis
        /// pair, belegung and Nummer.
        /// </summary>
        public FlsplanungvarianteTable(string alias) : base(@"flsplanungvariante", alias)
        {
            // The field VarianteID maps the lower-case-initial column "varianteID".
            VarianteID = new TableColumn(this, @"varianteID");
            primaryKey = VarianteID;
            autoInc = true;
            aBezeichnung = new TableColumn(this, @"aBezeichnung");
            Von = new TableColumn(this, @"Von");
            Bis = new TableColumn(this, @"Bis");
            // The field Belegung maps the column "belegung".
            Belegung = new TableColumn(this, @"belegung");
            Nummer = new TableColumn(this, @"Nummer");
        }
    }
}
