/*
 * Describes the land table. The constructor passes "land" and the alias to Table, creates LandID
 * first, and makes it primaryKey with autoInc on. It then creates seventeen further columns bound
 * to this instance. Several fields differ from their column strings, so the string argument, not
 * the field name, is what must match the database.
 */
namespace Fenvito.Dal.Schema
{
  using DatabaseLibrary.Dal;

  public sealed class LandTable : Table
  {
    public readonly TableColumn LandID;
    public readonly TableColumn SprachID;
    public readonly TableColumn aLandname;
    public readonly TableColumn aLandnameENG;
    public readonly TableColumn aLandnameSPA;
    public readonly TableColumn aLandnameFRE;
    public readonly TableColumn aVorwahl;
    public readonly TableColumn aKrzZeichen;
    public readonly TableColumn WaehrungID;
    public readonly TableColumn LandArtID;
    public readonly TableColumn LandRegionID;
    public readonly TableColumn BundeslandBezeichnungID;
    public readonly TableColumn VersionHash;
    public readonly TableColumn BlobFlagge;
    public readonly TableColumn aIntrastatKrzZeichen;
    public readonly TableColumn Druckflags;
    public readonly TableColumn CsvLangTags;
    public readonly TableColumn aISO3166A3;

    public LandTable(string alias)
      : base("land", alias)
    {
      LandID = new TableColumn(this, "LandID");
      this.primaryKey = LandID;
      this.autoInc = true;
      SprachID = new TableColumn(this, "SprachID");
      aLandname = new TableColumn(this, "aLandname");
      aLandnameENG = new TableColumn(this, "aLandnameENG");
      aLandnameSPA = new TableColumn(this, "aLandnameSPA");
      aLandnameFRE = new TableColumn(this, "aLandnameFRE");
      aVorwahl = new TableColumn(this, "aVorwahl");
      aKrzZeichen = new TableColumn(this, "aKrzZeichen");
      WaehrungID = new TableColumn(this, "WaehrungID");
      LandArtID = new TableColumn(this, "LandArtID");
      LandRegionID = new TableColumn(this, "LandRegionID");
      BundeslandBezeichnungID = new TableColumn(this, "BundeslandBezeichnungID");
      VersionHash = new TableColumn(this, "VersionHash");
      // The field and column differ in case here (BlobFlagge versus blobFlagge), as they do for
      // CsvLangTags.
      BlobFlagge = new TableColumn(this, "blobFlagge");
      aIntrastatKrzZeichen = new TableColumn(this, "aIntrastatKrzZeichen");
      Druckflags = new TableColumn(this, "Druckflags");
      CsvLangTags = new TableColumn(this, "csvLangTags");
      // The field name drops the underscore that the column string aISO3166_A3 contains, so
      // searching for the field name will not find the column name.
      aISO3166A3 = new TableColumn(this, "aISO3166_A3");
    }
  }
}
