/*
 * Describes the two-column landregion table. LandRegionID is set as primaryKey while autoInc is
 * left untouched, matching the layout of LandartTable.
 */
namespace Fenvito.Dal.Schema
{
  using DatabaseLibrary.Dal;

  public sealed class LandregionTable : Table
  {
    public readonly TableColumn LandRegionID;
    public readonly TableColumn aBezeichnung;

    public LandregionTable(string alias)
      : base("landregion", alias)
    {
      LandRegionID = new TableColumn(this, "LandRegionID");
      this.primaryKey = LandRegionID;
      aBezeichnung = new TableColumn(this, "aBezeichnung");
    }
  }
}
