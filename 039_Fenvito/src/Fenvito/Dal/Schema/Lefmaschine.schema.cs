/*
 * Describes the lefmaschine table. The constructor passes "lefmaschine" and the alias to Table,
 * then creates seven columns bound to this instance, with LEFmaschineID first as the
 * auto-incremented primaryKey.
 */
namespace Fenvito.Dal.Schema
{
  using DatabaseLibrary.Dal;

  public sealed class LefmaschineTable : Table
  {
    public readonly TableColumn LEFmaschineID;
    public readonly TableColumn MaschineID;
    public readonly TableColumn RessourcenHeaderID;
    public readonly TableColumn Position;
    public readonly TableColumn aBeschreibung;
    public readonly TableColumn eSichtbarAdmin;
    public readonly TableColumn eSichtbarReadonly;

    public LefmaschineTable(string alias)
      : base("lefmaschine", alias)
    {
      LEFmaschineID = new TableColumn(this, "LEFmaschineID");
      this.primaryKey = LEFmaschineID;
      this.autoInc = true;
      // MaschineID uses the same column string as the field of that name in
      // LefistnettozeitenTable.
      MaschineID = new TableColumn(this, "MaschineID");
      RessourcenHeaderID = new TableColumn(this, "RessourcenHeaderID");
      Position = new TableColumn(this, "Position");
      aBeschreibung = new TableColumn(this, "aBeschreibung");
      eSichtbarAdmin = new TableColumn(this, "eSichtbarAdmin");
      eSichtbarReadonly = new TableColumn(this, "eSichtbarReadonly");
    }
  }
}
