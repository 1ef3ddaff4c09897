/*
 * Describes the kwterminierungposition table: the constructor creates seven column objects bound
 * to this instance, chooses kwPositionID as primary key and sets autoInc. Callers supply the
 * alias.
 */
namespace Fenvito.Dal.Schema
{
    public sealed class KwterminierungpositionTable : DatabaseLibrary.Dal.Table
    {
        public readonly DatabaseLibrary.Dal.TableColumn KwPositionID;
        public readonly DatabaseLibrary.Dal.TableColumn AuftragID;

        public readonly DatabaseLibrary.Dal.TableColumn FapID;

        public readonly DatabaseLibrary.Dal.TableColumn Kw;

        public readonly DatabaseLibrary.Dal.TableColumn DateStart;

        public readonly DatabaseLibrary.Dal.TableColumn DateEnde;

        public readonly DatabaseLibrary.Dal.TableColumn bManuell;

        public KwterminierungpositionTable(string alias) : base("kwterminierungposition", alias)
        {
            // The string, not the field name, names the database column, so kwPositionID keeps its
            // lower-case spelling here.
            KwPositionID = new DatabaseLibrary.Dal.TableColumn(this, "kwPositionID");
            primaryKey = KwPositionID;
            // autoInc is set only in this constructor, after the single primaryKey assignment.
            autoInc = true;
            AuftragID = new DatabaseLibrary.Dal.TableColumn(this, "auftragID");
            FapID = new DatabaseLibrary.Dal.TableColumn(this, "fapID");
            Kw = new DatabaseLibrary.Dal.TableColumn(this, "kw");
            DateStart = new DatabaseLibrary.Dal.TableColumn(this, "DateStart");
            DateEnde = new DatabaseLibrary.Dal.TableColumn(this, "DateEnde");
            bManuell = new DatabaseLibrary.Dal.TableColumn(this, "bManuell");
        }
    }
}
