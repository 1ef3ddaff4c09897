namespace Fenvito.Dal.Schema
{
    /// <summary>
    ///  Schema definition for the table qstkontozuordnung
    /// </summary>
    public sealed class QstkontozuordnungTable : DatabaseLibrary.Dal.Table
    {
        ///<summary>
        ///Primary key column UStid
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn UStID;
        ///<summary>
        ///Primary key column skid
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn SkID;
        /// <param name="alias">
        /// If set, a different name shall be used for this table.
        /// </param>
        public QstkontozuordnungTable(string alias)
            : base("qstkontozuordnung", alias)
        {
            // Each TableColumn is built with this table as owner, so the columns belong to this
            // instance and its alias. The string is the column name in the database.
            this.UStID = new DatabaseLibrary.Dal.TableColumn(this, "UStID");
            this.primaryKey = this.UStID;
            this.SkID = new DatabaseLibrary.Dal.TableColumn(this, "SkID");
            this.primaryKey = this.SkID;
        }
    }
}
