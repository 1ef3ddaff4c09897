/*
 * Describes the lefmaschzeiterfassung table to the DatabaseLibrary data layer. The constructor
 * passes the table name and a caller-chosen alias to the Table base, then builds one TableColumn
 * per column, each bound to this instance. The fields are readonly, so the column set is fixed
 * once the constructor returns.
 */
namespace Fenvito.Dal.Schema
{
    public sealed class LefmaschzeiterfassungTable : DatabaseLibrary.Dal.Table
    {
        public readonly DatabaseLibrary.Dal.TableColumn LEFmaschZeiterfassungID;
        public readonly DatabaseLibrary.Dal.TableColumn FAPagID;
        public readonly DatabaseLibrary.Dal.TableColumn MaschineID;
        public readonly DatabaseLibrary.Dal.TableColumn ArbeitskraftID;
        public readonly DatabaseLibrary.Dal.TableColumn bBearbTyp;
        public readonly DatabaseLibrary.Dal.TableColumn dateStartUTC;
        public readonly DatabaseLibrary.Dal.TableColumn dateEndeUTC;

        public LefmaschzeiterfassungTable(string alias) : base("lefmaschzeiterfassung", alias)
        {
            LEFmaschZeiterfassungID = new DatabaseLibrary.Dal.TableColumn(this, "LEFmaschZeiterfassungID");
            // This must come after the column is created, because until then the field is still
            // null and null would be stored as the key.
            primaryKey = LEFmaschZeiterfassungID;
            autoInc = true;

            FAPagID = new DatabaseLibrary.Dal.TableColumn(this, "FAPagID");
            MaschineID = new DatabaseLibrary.Dal.TableColumn(this, "MaschineID");
            ArbeitskraftID = new DatabaseLibrary.Dal.TableColumn(this, "ArbeitskraftID");
            bBearbTyp = new DatabaseLibrary.Dal.TableColumn(this, "bBearbTyp");
            dateStartUTC = new DatabaseLibrary.Dal.TableColumn(this, "dateStartUTC");
            dateEndeUTC = new DatabaseLibrary.Dal.TableColumn(this, "dateEndeUTC");
        }
    }
}
