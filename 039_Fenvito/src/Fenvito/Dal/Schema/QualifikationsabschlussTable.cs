namespace Fenvito.Dal.Schema
{
    /// <summary>
    ///  Schema definition for the table qualifikationsabschluss
    /// </summary>
    public sealed class QualifikationsabschlussTable : DatabaseLibrary.Dal.Table
    {
        /// <summary>
        /// QualiArtID is declared before the key but is not the key. Declaration order does not
        /// decide which column is primaryKey.
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn QualiArtID;
        ///<summary>
        ///Primary key column QualiAbschlussID
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn QualiAbschlussID;
        public readonly DatabaseLibrary.Dal.TableColumn aAbschluss;
        /// <param name="alias">
        /// If set, a different name shall be used for this table.
        /// </param>
        public QualifikationsabschlussTable(string alias)
            : base("qualifikationsabschluss", alias)
        {
            this.QualiArtID = new DatabaseLibrary.Dal.TableColumn(this, "QualiArtID");
            // The key is assigned only after both columns exist. No auto-increment flag is set for
            // this table.
            this.QualiAbschlussID = new DatabaseLibrary.Dal.TableColumn(this, "QualiAbschlussID");
            this.primaryKey = this.QualiAbschlussID;
            this.aAbschluss = new DatabaseLibrary.Dal.TableColumn(this, "aAbschluss");
        }
    }
}
