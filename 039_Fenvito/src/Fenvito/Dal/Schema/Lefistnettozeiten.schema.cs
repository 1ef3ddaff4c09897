/*
 * Describes the lefistnettozeiten table, with six columns bound to this instance.
 * LEFistnettozeitenID is created first and set as primaryKey with autoInc on.
 */
namespace Fenvito.Dal.Schema
{
  using DatabaseLibrary.Dal;

  public sealed class LefistnettozeitenTable : Table
  {
    public readonly TableColumn LEFistnettozeitenID;
    public readonly TableColumn FAPagID;
    public readonly TableColumn MaschineID;
    public readonly TableColumn bBearbTyp;
    public readonly TableColumn dateMonat;
    public readonly TableColumn IstzeitSekunden;

    public LefistnettozeitenTable(string alias)
      : base("lefistnettozeiten", alias)
    {
      LEFistnettozeitenID = new TableColumn(this, "LEFistnettozeitenID");
      this.primaryKey = LEFistnettozeitenID;
      this.autoInc = true;
      FAPagID = new TableColumn(this, "FAPagID");
      MaschineID = new TableColumn(this, "MaschineID");
      bBearbTyp = new TableColumn(this, "bBearbTyp");
      dateMonat = new TableColumn(this, "dateMonat");
      // The field is IstzeitSekunden but the column string starts in lowercase. TableColumn
      // receives the string, not the field name.
      IstzeitSekunden = new TableColumn(this, "istzeitSekunden");
    }
  }
}
