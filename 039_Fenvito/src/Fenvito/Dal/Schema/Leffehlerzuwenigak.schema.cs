/*
 * Describes the leffehlerzuwenigak table, with one column, dateValue, and no primaryKey or
 * autoInc.
 */
namespace Fenvito.Dal.Schema
{
  using DatabaseLibrary.Dal;

  public sealed class LeffehlerzuwenigakTable : Table
  {
    public readonly TableColumn dateValue;

    public LeffehlerzuwenigakTable(string alias)
      : base("leffehlerzuwenigak", alias)
    {
      dateValue = new TableColumn(this, "dateValue");
    }
  }
}
