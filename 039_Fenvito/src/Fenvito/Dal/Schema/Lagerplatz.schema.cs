/*
 * Describes the lagerplatz table. The constructor hands "lagerplatz" and the alias to Table,
 * creates the key column LagerplatzID, and records it as primaryKey with autoInc on. It then
 * creates the other fifteen columns, bound to this instance. The dimension columns come in pairs,
 * each fpX column followed by an fpXWE column with its own name.
 */
namespace Fenvito.Dal.Schema
{
  using DatabaseLibrary.Dal;

  public sealed class LagerplatzTable : Table
  {
    public readonly TableColumn LagerplatzID;
    public readonly TableColumn LagerbereichID;
    public readonly TableColumn VariantenID;
    public readonly TableColumn LagerortID;
    public readonly TableColumn Nummer;
    public readonly TableColumn aBez;
    public readonly TableColumn Kapazitaet;
    public readonly TableColumn fpTragkraft;
    public readonly TableColumn fpTragkraftWE;
    public readonly TableColumn fpLaenge;
    public readonly TableColumn fpLaengeWE;
    public readonly TableColumn fpBreite;
    public readonly TableColumn fpBreiteWE;
    public readonly TableColumn fpHoehe;
    public readonly TableColumn fpHoeheWE;
    public readonly TableColumn bDefault;

    public LagerplatzTable(string alias)
      : base("lagerplatz", alias)
    {
      LagerplatzID = new TableColumn(this, "LagerplatzID");
      this.primaryKey = LagerplatzID;
      this.autoInc = true;
      LagerbereichID = new TableColumn(this, "LagerbereichID");
      VariantenID = new TableColumn(this, "VariantenID");
      LagerortID = new TableColumn(this, "LagerortID");
      Nummer = new TableColumn(this, "Nummer");
      aBez = new TableColumn(this, "aBez");
      // The field is Kapazitaet but the column string is lowercase kapazitaet. TableColumn
      // receives the string passed here, not the field name.
      Kapazitaet = new TableColumn(this, "kapazitaet");
      fpTragkraft = new TableColumn(this, "fpTragkraft");
      fpTragkraftWE = new TableColumn(this, "fpTragkraftWE");
      fpLaenge = new TableColumn(this, "fpLaenge");
      fpLaengeWE = new TableColumn(this, "fpLaengeWE");
      fpBreite = new TableColumn(this, "fpBreite");
      fpBreiteWE = new TableColumn(this, "fpBreiteWE");
      fpHoehe = new TableColumn(this, "fpHoehe");
      fpHoeheWE = new TableColumn(this, "fpHoeheWE");
      bDefault = new TableColumn(this, "bDefault");
    }
  }
}
