/*
 * Maps the lieferantenartikelkategorienzuordnung table under a given alias as two readonly
 * columns, each created with this table instance as owner.
 */
namespace Fenvito.Dal.Schema
{
    public sealed class LieferantenartikelkategorienzuordnungTable : DatabaseLibrary.Dal.Table
    {
        /// <summary>
        /// Both fields are readonly and assigned only in the constructor, so each keeps referring
        /// to the same column object for the table's lifetime.
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn KategorienID;
        public readonly DatabaseLibrary.Dal.TableColumn LieferantenArtikelstammID;

        public LieferantenartikelkategorienzuordnungTable(string alias) : base("lieferantenartikelkategorienzuordnung", alias)
        {
            KategorienID = new DatabaseLibrary.Dal.TableColumn(this, "KategorienID");
            primaryKey = KategorienID;

            LieferantenArtikelstammID = new DatabaseLibrary.Dal.TableColumn(this, "LieferantenArtikelstammID");
            primaryKey = LieferantenArtikelstammID;
        }
    }
}
