/*
 * Names the "buchungsnummern_pool" table with its two columns, Buchungsnummer and Jahr, each
 * assigned to primaryKey right after it is created.
 */
using DatabaseLibrary.Dal;


namespace Fenvito.Dal.Schema
{
    public sealed class BuchungsnummernPoolTable : Table
    {

        public readonly TableColumn Buchungsnummer;
        public readonly TableColumn Jahr;




        public BuchungsnummernPoolTable(string alias) : base("buchungsnummern_pool", alias)
        {


            Buchungsnummer = new TableColumn(this, "Buchungsnummer");
            this.primaryKey = this.Buchungsnummer;
            Jahr = new TableColumn(this, "Jahr");
            // Jahr is created on the line before, so this assignment passes a real column and not
            // null.
            this.primaryKey = this.Jahr;
        }
    }

}
