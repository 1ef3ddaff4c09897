/*
 * Describes the three-column lefarbeitskraft table. LEFarbeitskraftID is created first and set as
 * primaryKey with autoInc on, while ArbeitskraftID and eSichtbar are plain columns.
 */
namespace Fenvito.Dal.Schema
{
  using DatabaseLibrary.Dal;

  public sealed class LefarbeitskraftTable : Table
  {
    public readonly TableColumn LEFarbeitskraftID;
    public readonly TableColumn ArbeitskraftID;
    public readonly TableColumn eSichtbar;

    public LefarbeitskraftTable(string alias)
      : base("lefarbeitskraft", alias)
    {
      LEFarbeitskraftID = new TableColumn(this, "LEFarbeitskraftID");
      this.primaryKey = LEFarbeitskraftID;
      this.autoInc = true;
      ArbeitskraftID = new TableColumn(this, "ArbeitskraftID");
      eSichtbar = new TableColumn(this, "eSichtbar");
    }
  }
}
