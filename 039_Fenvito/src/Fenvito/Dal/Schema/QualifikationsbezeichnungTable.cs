namespace Fenvito.Dal.Schema
{
    /// <summary>
    ///  Schema definition for the table qualifikationsbezeichnung
    /// </summary>
    public sealed class QualifikationsbezeichnungTable : DatabaseLibrary.Dal.Table
    {
        /// <summary>
        /// QualiArtID comes first but stays an ordinary column. Only QualiBezID is stored as
        /// primaryKey.
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn QualiArtID;
        ///<summary>
        ///Primary key column QualiBezID
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn QualiBezID;
        public readonly DatabaseLibrary.Dal.TableColumn aBezeichnung;
        /// <param name="alias">
        /// If set, a different name shall be used for this table.
        /// </param>
        public QualifikationsbezeichnungTable(string alias)
            : base("qualifikationsbezeichnung", alias)
        {
            this.QualiArtID = new DatabaseLibrary.Dal.TableColumn(this, "QualiArtID");
            // No autoInc is set, so the key QualiBezID is not flagged as auto-increment.
            this.QualiBezID = new DatabaseLibrary.Dal.TableColumn(this, "QualiBezID");
            this.primaryKey = this.QualiBezID;
            this.aBezeichnung = new DatabaseLibrary.Dal.TableColumn(this, "aBezeichnung");
        }
    }
}
