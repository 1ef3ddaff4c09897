/*
 * Declares the columns of the table passed to the base as "bank_aktualisierung". The constructor
 * body runs after the base constructor has the table name and alias, creates three TableColumn
 * objects bound to this instance, and marks PIdx as primaryKey with autoInc on.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class BankAktualisierungTable : Table
    {
        public readonly TableColumn PIdx;
        public readonly TableColumn YearQrt;
        public readonly TableColumn dateAktualisierung;

        public BankAktualisierungTable(string alias) : base("bank_aktualisierung", alias)
        {
            PIdx = new TableColumn(this, "PIdx");
            primaryKey = PIdx;
            autoInc = true;
            YearQrt = new TableColumn(this, "YearQrt");
            dateAktualisierung = new TableColumn(this, "dateAktualisierung");
        }
    }
}
