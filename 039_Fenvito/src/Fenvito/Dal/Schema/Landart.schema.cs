/*
 * Describes the two-column landart table. LandArtID becomes primaryKey, but the constructor never
 * sets autoInc.
 */
namespace Fenvito.Dal.Schema
{
  using DatabaseLibrary.Dal;

  public sealed class LandartTable : Table
  {
    public readonly TableColumn LandArtID;
    public readonly TableColumn aBezeichnung;

    public LandartTable(string alias)
      : base("landart", alias)
    {
      LandArtID = new TableColumn(this, "LandArtID");
      this.primaryKey = LandArtID;
      aBezeichnung = new TableColumn(this, "aBezeichnung");
    }
  }
}
