/*
 * Maps the lieferantenartikelhistoryzuordnung table under a given alias as two readonly columns,
 * HistoryID and LieferantenartikelID; its constructor assigns neither primaryKey nor autoInc.
 */
namespace Fenvito.Dal.Schema
{
    public sealed class LieferantenartikelhistoryzuordnungTable : DatabaseLibrary.Dal.Table
    {
        public readonly DatabaseLibrary.Dal.TableColumn HistoryID;
        public readonly DatabaseLibrary.Dal.TableColumn LieferantenartikelID;

        public LieferantenartikelhistoryzuordnungTable(string alias) : base("lieferantenartikelhistoryzuordnung", alias)
        {
            HistoryID = new DatabaseLibrary.Dal.TableColumn(this, "HistoryID");
            LieferantenartikelID = new DatabaseLibrary.Dal.TableColumn(this, "LieferantenartikelID");
        }
    }
}
