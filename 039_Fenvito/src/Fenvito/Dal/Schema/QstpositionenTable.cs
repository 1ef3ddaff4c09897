/*
 * Describes the qstpositionen table as a set of read-only TableColumn fields. Each is created in
 * the constructor with this table and a column name string that matches the field name exactly.
 * QStID is built first, assigned to primaryKey, and autoInc is set. The remaining eleven columns
 * follow in declaration order.
 */
namespace Fenvito.Dal.Schema
{
    /// <summary>
    ///  Schema definition for the table qstpositionen
    /// </summary>
    public sealed class QstpositionenTable : DatabaseLibrary.Dal.Table
    {
        ///<summary>
        ///Primary key column QStID
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn QStID;
        /// <summary>
        /// QStZeile, QStSpalte and Kennzahl also appear in QstmeldungpositionenTable under the same
        /// column names. QuellenkategorienTable has a QStID column named like this table's key.
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn aBezeichnung;
        public readonly DatabaseLibrary.Dal.TableColumn QStZeile;
        public readonly DatabaseLibrary.Dal.TableColumn QStSpalte;
        public readonly DatabaseLibrary.Dal.TableColumn aDetailliert;
        public readonly DatabaseLibrary.Dal.TableColumn QstPosition;
        public readonly DatabaseLibrary.Dal.TableColumn Kennzahl;
        public readonly DatabaseLibrary.Dal.TableColumn Jahr;
        public readonly DatabaseLibrary.Dal.TableColumn Options;
        public readonly DatabaseLibrary.Dal.TableColumn VersionHash;
        public readonly DatabaseLibrary.Dal.TableColumn eSKR;
        public readonly DatabaseLibrary.Dal.TableColumn OrtID;
        /// <param name="alias">
        /// If set, a different name shall be used for this table.
        /// </param>
        public QstpositionenTable(string alias)
            : base("qstpositionen", alias)
        {
            this.QStID = new DatabaseLibrary.Dal.TableColumn(this, "QStID");
            // Assigning primaryKey right after QStID is constructed keeps it non-null. Placed
            // earlier, it would capture the field's default null.
            this.primaryKey = this.QStID;
            autoInc = true;
            this.aBezeichnung = new DatabaseLibrary.Dal.TableColumn(this, "aBezeichnung");
            this.QStZeile = new DatabaseLibrary.Dal.TableColumn(this, "QStZeile");
            this.QStSpalte = new DatabaseLibrary.Dal.TableColumn(this, "QStSpalte");
            this.aDetailliert = new DatabaseLibrary.Dal.TableColumn(this, "aDetailliert");
            this.QstPosition = new DatabaseLibrary.Dal.TableColumn(this, "QstPosition");
            this.Kennzahl = new DatabaseLibrary.Dal.TableColumn(this, "Kennzahl");
            this.Jahr = new DatabaseLibrary.Dal.TableColumn(this, "Jahr");
            this.Options = new DatabaseLibrary.Dal.TableColumn(this, "Options");
            this.VersionHash = new DatabaseLibrary.Dal.TableColumn(this, "VersionHash");
            this.eSKR = new DatabaseLibrary.Dal.TableColumn(this, "eSKR");
            this.OrtID = new DatabaseLibrary.Dal.TableColumn(this, "OrtID");
        }
    }
}
