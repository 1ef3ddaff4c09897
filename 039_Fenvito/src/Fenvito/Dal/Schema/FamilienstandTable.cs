/*
 * Describes the familienstand table with two columns, FamID as primary key and aFamilienstand, as
 * TableColumn objects bound to this instance.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class FamilienstandTable : Table
    {
    public readonly TableColumn FamID;
    public readonly TableColumn aFamilienstand;

       public FamilienstandTable(string alias) : base("familienstand", alias)
       {

       this.FamID = new TableColumn(this, "FamID");
       this.primaryKey = this.FamID;

       this.aFamilienstand = new TableColumn(this, "aFamilienstand");
       }
    }
}
