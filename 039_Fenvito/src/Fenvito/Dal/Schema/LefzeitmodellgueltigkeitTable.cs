/*
 * Maps the lefzeitmodellgueltigkeit table under a given alias as three readonly columns, each
 * created with this instance as owner; the constructor sets no primaryKey or autoInc.
 */
namespace Fenvito.Dal.Schema
{
    public sealed class LefzeitmodellgueltigkeitTable : DatabaseLibrary.Dal.Table
    {
        public readonly DatabaseLibrary.Dal.TableColumn aLEFzeitmodellBezeichnung;
        public readonly DatabaseLibrary.Dal.TableColumn dateVon;
        public readonly DatabaseLibrary.Dal.TableColumn dateBis;

        public LefzeitmodellgueltigkeitTable(string alias) : base("lefzeitmodellgueltigkeit", alias)
        {
            // The field names match their column strings exactly, case included.
            aLEFzeitmodellBezeichnung = new DatabaseLibrary.Dal.TableColumn(this, "aLEFzeitmodellBezeichnung");
            dateVon = new DatabaseLibrary.Dal.TableColumn(this, "dateVon");
            dateBis = new DatabaseLibrary.Dal.TableColumn(this, "dateBis");
        }
    }
}
