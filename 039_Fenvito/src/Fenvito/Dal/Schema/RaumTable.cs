namespace Fenvito.Dal.Schema
{
    /// <summary>
    ///  Schema definition for the table raum
    /// </summary>
    public sealed class RaumTable : DatabaseLibrary.Dal.Table
    {
        ///<summary>
        ///Primary key column RaumID
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn RaumID;
        /// <summary>
        /// The table has only a key and a description column.
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn aBezeichnung;
        /// <param name="alias">
        /// If set, a different name shall be used for this table.
        /// </param>
        public RaumTable(string alias)
            : base("raum", alias)
        {
            // RaumID is the key and is flagged auto-increment before aBezeichnung is created.
            this.RaumID = new DatabaseLibrary.Dal.TableColumn(this, "RaumID");
            this.primaryKey = this.RaumID;
            autoInc = true;
            this.aBezeichnung = new DatabaseLibrary.Dal.TableColumn(this, "aBezeichnung");
        }
    }
}
