/*
 * Describes the fehlzeitarten table with five TableColumn fields and FArtID as primary key;
 * FehlzeitTable declares a column with the same name FArtID.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class FehlzeitartenTable : Table
    {
    public readonly TableColumn FArtID;
    public readonly TableColumn aName;
    public readonly TableColumn bBezahlt;
    public readonly TableColumn bEntschuldigt;
    public readonly TableColumn aBemerkungen;

       public FehlzeitartenTable(string alias) : base("fehlzeitarten", alias)
       {

       this.FArtID = new TableColumn(this, "FArtID");
       // The key is stored right after it is created, so primaryKey is not null from this line on.
       this.primaryKey = this.FArtID;

       this.aName = new TableColumn(this, "aName");

       this.bBezahlt = new TableColumn(this, "bBezahlt");

       this.bEntschuldigt = new TableColumn(this, "bEntschuldigt");

       this.aBemerkungen = new TableColumn(this, "aBemerkungen");
       }
    }
}
