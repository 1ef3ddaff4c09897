/*
 * Describes the three-column leffarbtabelle table. The constructor sets neither primaryKey nor
 * autoInc, and all three column strings are lowercase while the fields are capitalized.
 */
namespace Fenvito.Dal.Schema
{
  using DatabaseLibrary.Dal;

  public sealed class LeffarbtabelleTable : Table
  {
    public readonly TableColumn Farbwert;
    public readonly TableColumn Fertigungsauftragid;
    public readonly TableColumn Arbeitsgangid;

    public LeffarbtabelleTable(string alias)
      : base("leffarbtabelle", alias)
    {
      Farbwert = new TableColumn(this, "farbwert");
      Fertigungsauftragid = new TableColumn(this, "fertigungsauftragid");
      Arbeitsgangid = new TableColumn(this, "arbeitsgangid");
    }
  }
}
