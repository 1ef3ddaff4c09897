/*
 * Maps the lefzeitmodelleintrag table under a given alias as four readonly columns; no primaryKey
 * or autoInc is set here.
 */
namespace Fenvito.Dal.Schema
{
    public sealed class LefzeitmodelleintragTable : DatabaseLibrary.Dal.Table
    {
        public readonly DatabaseLibrary.Dal.TableColumn LEFzeitmodellID;
        public readonly DatabaseLibrary.Dal.TableColumn AnfangMinute;
        public readonly DatabaseLibrary.Dal.TableColumn EndeMinute;
        public readonly DatabaseLibrary.Dal.TableColumn Anzahl;

        public LefzeitmodelleintragTable(string alias) : base("lefzeitmodelleintrag", alias)
        {
            // This uses the same column name as the key of LefzeitmodellTable, but here it is an
            // ordinary column because it is never assigned to primaryKey.
            LEFzeitmodellID = new DatabaseLibrary.Dal.TableColumn(this, "LEFzeitmodellID");

            AnfangMinute = new DatabaseLibrary.Dal.TableColumn(this, "anfangMinute");
            EndeMinute = new DatabaseLibrary.Dal.TableColumn(this, "endeMinute");
            Anzahl = new DatabaseLibrary.Dal.TableColumn(this, "anzahl");
        }
    }
}
