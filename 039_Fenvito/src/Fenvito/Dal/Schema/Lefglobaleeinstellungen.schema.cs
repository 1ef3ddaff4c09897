/*
 * Describes the lefglobaleeinstellungen table, with two columns, optionen and timer. The
 * constructor sets no primaryKey and no autoInc.
 */
namespace Fenvito.Dal.Schema
{
  using DatabaseLibrary.Dal;

  public sealed class LefglobaleeinstellungenTable : Table
  {
    public readonly TableColumn Optionen;
    public readonly TableColumn Timer;

    public LefglobaleeinstellungenTable(string alias)
      : base("lefglobaleeinstellungen", alias)
    {
      Optionen = new TableColumn(this, "optionen");
      Timer = new TableColumn(this, "timer");
    }
  }
}
