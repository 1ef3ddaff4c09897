/*
 * Declares the "bankverbindungen" table with one column, BankVerbindungenID, set as primaryKey
 * with autoInc on; BankverbindungTable declares a column with the same string.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class BankverbindungenTable : Table
    {
        public readonly TableColumn BankVerbindungenID;

        public BankverbindungenTable(string alias) : base("bankverbindungen", alias)
        {
            BankVerbindungenID = new TableColumn(this, "BankVerbindungenID");
            primaryKey = BankVerbindungenID;
            autoInc = true;
        }
    }
}
