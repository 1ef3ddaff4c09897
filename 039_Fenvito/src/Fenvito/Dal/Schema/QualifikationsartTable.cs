namespace Fenvito.Dal.Schema
{
    /// <summary>
    ///  Schema definition for the table qualifikationsart
    /// </summary>
    public sealed class QualifikationsartTable : DatabaseLibrary.Dal.Table
    {
        ///<summary>
        ///Primary key column QualiArtID
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn QualiArtID;
        public readonly DatabaseLibrary.Dal.TableColumn aArt;
        /// <param name="alias">
        /// If set, a different name shall be used for this table.
        /// </param>
        public QualifikationsartTable(string alias)
            : base("qualifikationsart", alias)
        {
            // This table has no autoInc, so its key is not flagged as auto-increment. The other
            // lookup tables carry QualiArtID as a plain column.
            this.QualiArtID = new DatabaseLibrary.Dal.TableColumn(this, "QualiArtID");
            this.primaryKey = this.QualiArtID;
            this.aArt = new DatabaseLibrary.Dal.TableColumn(this, "aArt");
        }
    }
}
