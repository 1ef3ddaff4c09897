/*
 * Describes the lefmaschinenmonat table, with five columns and no primaryKey or autoInc.
 * LEFmaschineID carries the same column string as the key of LefmaschineTable. fpSollzeit is
 * paired with fpSollzeitWE, as the dimension columns of LagerplatzTable are.
 */
namespace Fenvito.Dal.Schema
{
  using DatabaseLibrary.Dal;

  public sealed class LefmaschinenmonatTable : Table
  {
    public readonly TableColumn LEFmaschineID;
    public readonly TableColumn fpSollzeit;
    public readonly TableColumn fpSollzeitWE;
    public readonly TableColumn fpSollkosten;
    public readonly TableColumn dateMonat;

    public LefmaschinenmonatTable(string alias)
      : base("lefmaschinenmonat", alias)
    {
      LEFmaschineID = new TableColumn(this, "LEFmaschineID");
      fpSollzeit = new TableColumn(this, "fpSollzeit");
      fpSollzeitWE = new TableColumn(this, "fpSollzeitWE");
      fpSollkosten = new TableColumn(this, "fpSollkosten");
      dateMonat = new TableColumn(this, "dateMonat");
    }
  }
}
