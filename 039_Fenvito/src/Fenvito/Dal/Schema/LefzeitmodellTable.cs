/*
 * Maps the lefzeitmodell table under a caller-chosen alias. The constructor creates the key column
 * first, records it as the primary key with autoInc set, then adds the remaining three columns,
 * each bound to this table instance through a readonly field.
 */
namespace Fenvito.Dal.Schema
{
    public sealed class LefzeitmodellTable : DatabaseLibrary.Dal.Table
    {
        public readonly DatabaseLibrary.Dal.TableColumn LEFzeitmodellID;
        public readonly DatabaseLibrary.Dal.TableColumn aBezeichnung;
        public readonly DatabaseLibrary.Dal.TableColumn dateTag;
        public readonly DatabaseLibrary.Dal.TableColumn eTyp;

        public LefzeitmodellTable(string alias) : base("lefzeitmodell", alias)
        {
            LEFzeitmodellID = new DatabaseLibrary.Dal.TableColumn(this, "LEFzeitmodellID");
            primaryKey = LEFzeitmodellID;
            autoInc = true;

            aBezeichnung = new DatabaseLibrary.Dal.TableColumn(this, "aBezeichnung");
            dateTag = new DatabaseLibrary.Dal.TableColumn(this, "dateTag");
            eTyp = new DatabaseLibrary.Dal.TableColumn(this, "eTyp");
        }
    }
}
