namespace Fenvito.Dal.Schema
{
    /// <summary>
    ///  Schema definition for the table qualifikationstyp
    /// </summary>
    public sealed class QualifikationstypTable : DatabaseLibrary.Dal.Table
    {
        /// <summary>
        /// QualiArtID is a plain column here. primaryKey is QualiTypID, set two lines later.
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn QualiArtID;
        ///<summary>
        ///Primary key column QualiTypID
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn QualiTypID;
        public readonly DatabaseLibrary.Dal.TableColumn aTyp;
        /// <param name="alias">
        /// If set, a different name shall be used for this table.
        /// </param>
        public QualifikationstypTable(string alias)
            : base("qualifikationstyp", alias)
        {
            this.QualiArtID = new DatabaseLibrary.Dal.TableColumn(this, "QualiArtID");
            // This key is created and assigned without an auto-increment flag.
            this.QualiTypID = new DatabaseLibrary.Dal.TableColumn(this, "QualiTypID");
            this.primaryKey = this.QualiTypID;
            this.aTyp = new DatabaseLibrary.Dal.TableColumn(this, "aTyp");
        }
    }
}
