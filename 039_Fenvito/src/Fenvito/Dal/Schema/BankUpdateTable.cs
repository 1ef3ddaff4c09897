/*
 * Describes the table passed to the base as "bank_update" with twelve columns. The constructor
 * creates each TableColumn bound to this instance after the base constructor has run, sets
 * BankUpdID as primaryKey and turns autoInc on.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class BankUpdateTable : Table
    {
        public readonly TableColumn BankUpdID;
        public readonly TableColumn aBLZ;
        public readonly TableColumn aBankname;
        public readonly TableColumn aPLZ;
        public readonly TableColumn aOrt;
        public readonly TableColumn aSWIFT;
        public readonly TableColumn aNeueBLZ;
        public readonly TableColumn BbID;
        public readonly TableColumn BBFlag;
        public readonly TableColumn Status;
        public readonly TableColumn YearQrt;
        public readonly TableColumn aSPARE;

        public BankUpdateTable(string alias) : base("bank_update", alias)
        {
            BankUpdID = new TableColumn(this, "BankUpdID");
            primaryKey = BankUpdID;
            autoInc = true;
            aBLZ = new TableColumn(this, "aBLZ");
            aBankname = new TableColumn(this, "aBankname");
            aPLZ = new TableColumn(this, "aPLZ");
            aOrt = new TableColumn(this, "aOrt");
            aSWIFT = new TableColumn(this, "aSWIFT");
            aNeueBLZ = new TableColumn(this, "aNeueBLZ");
            // The field is spelled BbID, but the string handed to TableColumn is "BBID". The two
            // differ in case, so renaming the field leaves the column string as it is.
            BbID = new TableColumn(this, "BBID");
            BBFlag = new TableColumn(this, "BBFlag");
            Status = new TableColumn(this, "Status");
            YearQrt = new TableColumn(this, "YearQrt");
            aSPARE = new TableColumn(this, "aSPARE");
        }
    }
}
