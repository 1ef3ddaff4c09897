/*
 * Describes the three-column leffehler table. No primaryKey or autoInc is set, and only Optionen
 * has a column string (optionen) that differs from its field name.
 */
namespace Fenvito.Dal.Schema
{
  using DatabaseLibrary.Dal;

  public sealed class LeffehlerTable : Table
  {
    public readonly TableColumn FAPagID;
    public readonly TableColumn BestellungArtikelPositionID;
    public readonly TableColumn Optionen;

    public LeffehlerTable(string alias)
      : base("leffehler", alias)
    {
      FAPagID = new TableColumn(this, "FAPagID");
      BestellungArtikelPositionID =
        new TableColumn(this, "BestellungArtikelPositionID");
      Optionen = new TableColumn(this, "optionen");
    }
  }
}
