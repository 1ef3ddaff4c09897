/*
 * Maps the lefzuordnungtag table under a given alias. LEFzuordnungTagID is created first and set
 * as the auto-increment primary key, then four further readonly columns follow, each bound to this
 * instance.
 */
namespace Fenvito.Dal.Schema
{
    public sealed class LefzuordnungtagTable : DatabaseLibrary.Dal.Table
    {
        public readonly DatabaseLibrary.Dal.TableColumn LEFzuordnungTagID;
        public readonly DatabaseLibrary.Dal.TableColumn LEFzuordnungID;
        public readonly DatabaseLibrary.Dal.TableColumn NettoMinutenProTag;
        public readonly DatabaseLibrary.Dal.TableColumn dateDatum;
        public readonly DatabaseLibrary.Dal.TableColumn bWarnungAnzeigen;

        public LefzuordnungtagTable(string alias) : base("lefzuordnungtag", alias)
        {
            LEFzuordnungTagID = new DatabaseLibrary.Dal.TableColumn(this, "LEFzuordnungTagID");
            primaryKey = LEFzuordnungTagID;
            autoInc = true;

            // This has the same column name as the primary key of LefzuordnungTable, but here it
            // is a plain column and not the key.
            LEFzuordnungID = new DatabaseLibrary.Dal.TableColumn(this, "LEFzuordnungID");
            NettoMinutenProTag = new DatabaseLibrary.Dal.TableColumn(this, "nettoMinutenProTag");
            dateDatum = new DatabaseLibrary.Dal.TableColumn(this, "dateDatum");
            bWarnungAnzeigen = new DatabaseLibrary.Dal.TableColumn(this, "bWarnungAnzeigen");
        }
    }
}
