/*
 * Describes the quellenkategorien table through read-only TableColumn fields built in the
 * constructor. Each is bound to this instance under a name string equal to its field name. The
 * constructor passes the table name and alias to the base Table, sets QuellenkategorieID as
 * primaryKey and sets autoInc. It then creates the seven remaining columns.
 */
namespace Fenvito.Dal.Schema
{
    /// <summary>
    ///  Schema definition for the table quellenkategorien
    /// </summary>
    public sealed class QuellenkategorienTable : DatabaseLibrary.Dal.Table
    {
        ///<summary>
        ///Primary key column QuellenkategorieID
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn QuellenkategorieID;
        public readonly DatabaseLibrary.Dal.TableColumn bDienstleistung;
        public readonly DatabaseLibrary.Dal.TableColumn aBezeichnung;
        public readonly DatabaseLibrary.Dal.TableColumn OrtID;
        /// <summary>
        /// QStID is an ordinary column here, with the same name as the key column of
        /// QstpositionenTable. The link is by name only; nothing in this class enforces it.
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn QStID;
        public readonly DatabaseLibrary.Dal.TableColumn Nummer;
        public readonly DatabaseLibrary.Dal.TableColumn ePeriodenintervallQSt;
        public readonly DatabaseLibrary.Dal.TableColumn fpSteuersatz;
        /// <param name="alias">
        /// If set, a different name shall be used for this table.
        /// </param>
        public QuellenkategorienTable(string alias)
            : base("quellenkategorien", alias)
        {
            this.QuellenkategorieID = new DatabaseLibrary.Dal.TableColumn(this, "QuellenkategorieID");
            this.primaryKey = this.QuellenkategorieID;
            autoInc = true;
            this.bDienstleistung = new DatabaseLibrary.Dal.TableColumn(this, "bDienstleistung");
            this.aBezeichnung = new DatabaseLibrary.Dal.TableColumn(this, "aBezeichnung");
            this.OrtID = new DatabaseLibrary.Dal.TableColumn(this, "OrtID");
            this.QStID = new DatabaseLibrary.Dal.TableColumn(this, "QStID");
            this.Nummer = new DatabaseLibrary.Dal.TableColumn(this, "Nummer");
            this.ePeriodenintervallQSt = new DatabaseLibrary.Dal.TableColumn(this, "ePeriodenintervallQSt");
            this.fpSteuersatz = new DatabaseLibrary.Dal.TableColumn(this, "fpSteuersatz");
        }
    }
}
