namespace Fenvito.Dal.Schema
{
    /// <summary>
    ///  Schema definition for the table qualifikationsbewertung
    /// </summary>
    public sealed class QualifikationsbewertungTable : DatabaseLibrary.Dal.Table
    {
        ///<summary>
        ///Primary key column QualiBewertungID
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn QualiBewertungID;
        public readonly DatabaseLibrary.Dal.TableColumn aBewertung;
        /// <param name="alias">
        /// If set, a different name shall be used for this table.
        /// </param>
        public QualifikationsbewertungTable(string alias)
            : base("qualifikationsbewertung", alias)
        {
            // The key is not flagged as auto-increment here, unlike the qst and rabatt tables.
            this.QualiBewertungID = new DatabaseLibrary.Dal.TableColumn(this, "QualiBewertungID");
            this.primaryKey = this.QualiBewertungID;
            this.aBewertung = new DatabaseLibrary.Dal.TableColumn(this, "aBewertung");
        }
    }
}
