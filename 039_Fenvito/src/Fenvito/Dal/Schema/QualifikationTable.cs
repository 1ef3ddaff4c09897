/*
 * Describes the qualifikation table. The constructor forwards the table name and alias to the base
 * Table and creates one TableColumn per public read-only field. Each column is bound to this
 * instance under a name string identical to the field name. QualifikationID becomes primaryKey.
 * Unlike QstmeldungTable, QuellenkategorienTable and RabatteTable, the constructor never sets
 * autoInc.
 */
namespace Fenvito.Dal.Schema
{
    /// <summary>
    ///  Schema definition for the table qualifikation
    /// </summary>
    public sealed class QualifikationTable : DatabaseLibrary.Dal.Table
    {
        ///<summary>
        ///Primary key column QualifikationID
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn QualifikationID;
        /// <summary>
        /// PersID, LeihArbID and SpracheID are plain columns. No relation to other tables is
        /// declared here; only the column names are recorded.
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn PersID;
        public readonly DatabaseLibrary.Dal.TableColumn LeihArbID;
        public readonly DatabaseLibrary.Dal.TableColumn aQualifikationsart;
        public readonly DatabaseLibrary.Dal.TableColumn aQualifikationstyp;
        public readonly DatabaseLibrary.Dal.TableColumn aBezeichnung;
        public readonly DatabaseLibrary.Dal.TableColumn aAbschluss;
        public readonly DatabaseLibrary.Dal.TableColumn dateVon;
        public readonly DatabaseLibrary.Dal.TableColumn dateBis;
        public readonly DatabaseLibrary.Dal.TableColumn aDauer;
        public readonly DatabaseLibrary.Dal.TableColumn aBewertung;
        public readonly DatabaseLibrary.Dal.TableColumn aBemerkung;
        public readonly DatabaseLibrary.Dal.TableColumn SpracheID;
        /// <param name="alias">
        /// If set, a different name shall be used for this table.
        /// </param>
        public QualifikationTable(string alias)
            : base("qualifikation", alias)
        {
            this.QualifikationID = new DatabaseLibrary.Dal.TableColumn(this, "QualifikationID");
            // primaryKey is set after QualifikationID exists, so it holds that column object
            // rather than null. No autoInc assignment follows, so the inherited flag keeps
            // whatever value the base Table gives it.
            this.primaryKey = this.QualifikationID;
            this.PersID = new DatabaseLibrary.Dal.TableColumn(this, "PersID");
            this.LeihArbID = new DatabaseLibrary.Dal.TableColumn(this, "LeihArbID");
            this.aQualifikationsart = new DatabaseLibrary.Dal.TableColumn(this, "aQualifikationsart");
            this.aQualifikationstyp = new DatabaseLibrary.Dal.TableColumn(this, "aQualifikationstyp");
            this.aBezeichnung = new DatabaseLibrary.Dal.TableColumn(this, "aBezeichnung");
            this.aAbschluss = new DatabaseLibrary.Dal.TableColumn(this, "aAbschluss");
            this.dateVon = new DatabaseLibrary.Dal.TableColumn(this, "dateVon");
            this.dateBis = new DatabaseLibrary.Dal.TableColumn(this, "dateBis");
            this.aDauer = new DatabaseLibrary.Dal.TableColumn(this, "aDauer");
            this.aBewertung = new DatabaseLibrary.Dal.TableColumn(this, "aBewertung");
            this.aBemerkung = new DatabaseLibrary.Dal.TableColumn(this, "aBemerkung");
            this.SpracheID = new DatabaseLibrary.Dal.TableColumn(this, "SpracheID");
        }
    }
}
