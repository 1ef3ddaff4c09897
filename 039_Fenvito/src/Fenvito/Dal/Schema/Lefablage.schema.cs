/*
 * Describes the lefablage table. The constructor passes "lefablage" and the alias to Table and
 * creates seven columns bound to this instance, with LEFablageID as the auto-incremented
 * primaryKey.
 */
namespace Fenvito.Dal.Schema
{
  using DatabaseLibrary.Dal;

  public sealed class LefablageTable : Table
  {
    public readonly TableColumn LEFablageID;
    public readonly TableColumn aBezeichnung;
    public readonly TableColumn aKommentar;
    public readonly TableColumn eTyp;
    public readonly TableColumn eSichtbarAdmin;
    public readonly TableColumn eSichtbarReadonly;
    public readonly TableColumn Position;

    public LefablageTable(string alias)
      : base("lefablage", alias)
    {
      LEFablageID = new TableColumn(this, "LEFablageID");
      // This is set only once LEFablageID exists, because the readonly field is null until the
      // line above runs.
      this.primaryKey = LEFablageID;
      this.autoInc = true;
      aBezeichnung = new TableColumn(this, "aBezeichnung");
      aKommentar = new TableColumn(this, "aKommentar");
      eTyp = new TableColumn(this, "eTyp");
      eSichtbarAdmin = new TableColumn(this, "eSichtbarAdmin");
      eSichtbarReadonly = new TableColumn(this, "eSichtbarReadonly");
      Position = new TableColumn(this, "Position");
    }
  }
}
