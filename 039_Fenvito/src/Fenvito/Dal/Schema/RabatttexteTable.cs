namespace Fenvito.Dal.Schema
{
    /// <summary>
    ///  Schema definition for the table rabatttexte
    /// </summary>
    public sealed class RabatttexteTable : DatabaseLibrary.Dal.Table
    {
        ///<summary>
        ///Primary key column RabattTextID
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn RabattTextID;
        /// <summary>
        /// Only the text column exists besides the key. This class gives no link to the rabatte
        /// table.
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn aRabattText;
        /// <param name="alias">
        /// If set, a different name shall be used for this table.
        /// </param>
        public RabatttexteTable(string alias)
            : base("rabatttexte", alias)
        {
            // The key is flagged auto-increment right after it is assigned.
            this.RabattTextID = new DatabaseLibrary.Dal.TableColumn(this, "RabattTextID");
            this.primaryKey = this.RabattTextID;
            autoInc = true;
            this.aRabattText = new DatabaseLibrary.Dal.TableColumn(this, "aRabattText");
        }
    }
}
