/*
 * Describes the qstmeldungpositionen table. The constructor passes the table name and alias to the
 * base Table and builds one TableColumn per column, each bound to this instance. It marks the key
 * column as primaryKey and sets autoInc. QStMeldungID is an ordinary column here, though it has
 * the same name as the primary key of QstmeldungTable.
 */
namespace Fenvito.Dal.Schema
{
    /// <summary>
    ///  Schema definition for the table qstmeldungpositionen
    /// </summary>
    public sealed class QstmeldungpositionenTable : DatabaseLibrary.Dal.Table
    {
        ///<summary>
        ///Primary key column ID
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn Id;
        public readonly DatabaseLibrary.Dal.TableColumn QStMeldungID;
        public readonly DatabaseLibrary.Dal.TableColumn aBezeichnung;
        public readonly DatabaseLibrary.Dal.TableColumn fpBetrag;
        public readonly DatabaseLibrary.Dal.TableColumn QStZeile;
        public readonly DatabaseLibrary.Dal.TableColumn QStSpalte;
        public readonly DatabaseLibrary.Dal.TableColumn Kennzahl;
        /// <param name="alias">
        /// If set, a different name shall be used for this table.
        /// </param>
        public QstmeldungpositionenTable(string alias)
            : base("qstmeldungpositionen", alias)
        {
            // The C# field is Id but the column string is "ID". Only the string, not the field
            // name, reaches the TableColumn, so renaming the field leaves the recorded name as it
            // is.
            this.Id = new DatabaseLibrary.Dal.TableColumn(this, "ID");
            this.primaryKey = this.Id;
            autoInc = true;
            this.QStMeldungID = new DatabaseLibrary.Dal.TableColumn(this, "QStMeldungID");
            this.aBezeichnung = new DatabaseLibrary.Dal.TableColumn(this, "aBezeichnung");
            this.fpBetrag = new DatabaseLibrary.Dal.TableColumn(this, "fpBetrag");
            this.QStZeile = new DatabaseLibrary.Dal.TableColumn(this, "QStZeile");
            this.QStSpalte = new DatabaseLibrary.Dal.TableColumn(this, "QStSpalte");
            this.Kennzahl = new DatabaseLibrary.Dal.TableColumn(this, "Kennzahl");
        }
    }
}
