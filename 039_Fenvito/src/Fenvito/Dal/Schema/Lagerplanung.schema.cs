/*
 * Describes the lagerplanung table. The constructor passes the fixed name "lagerplanung" and the
 * given alias to Table and creates a TableColumn for each of the seventeen columns, bound to this
 * instance. LagerplanungID is created first so it can be assigned as primaryKey, and autoInc is
 * set true. Every other column string matches its field name exactly.
 */
namespace Fenvito.Dal.Schema
{
  using DatabaseLibrary.Dal;

  public sealed class LagerplanungTable : Table
  {
    public readonly TableColumn LagerplanungID;
    public readonly TableColumn LagerplatzID;
    public readonly TableColumn VariantenID;
    public readonly TableColumn ePlanungstyp;
    public readonly TableColumn ePrioritaet;
    public readonly TableColumn fpMenge;
    public readonly TableColumn dateErstellt;
    public readonly TableColumn dateTermin;
    public readonly TableColumn aGeschaeftspartner;
    public readonly TableColumn aBelegnummer;
    public readonly TableColumn WaWiBelegID;
    public readonly TableColumn WaWiBelegPosID;
    public readonly TableColumn StklstPosID;
    public readonly TableColumn FertigungsAuftragID;
    public readonly TableColumn MatPosID;
    public readonly TableColumn CheckTag;
    public readonly TableColumn CheckTag2;

    /// <summary>
    /// Each call builds fresh column objects, so two instances made with different aliases do not
    /// share TableColumn objects.
    /// </summary>
    public LagerplanungTable(string alias)
      : base("lagerplanung", alias)
    {
      LagerplanungID = new TableColumn(this, "LagerplanungID");
      // This runs only after LagerplanungID exists. Moving it above the column's creation would
      // store null as the key.
      this.primaryKey = LagerplanungID;
      this.autoInc = true;
      LagerplatzID = new TableColumn(this, "LagerplatzID");
      VariantenID = new TableColumn(this, "VariantenID");
      ePlanungstyp = new TableColumn(this, "ePlanungstyp");
      ePrioritaet = new TableColumn(this, "ePrioritaet");
      fpMenge = new TableColumn(this, "fpMenge");
      dateErstellt = new TableColumn(this, "dateErstellt");
      dateTermin = new TableColumn(this, "dateTermin");
      aGeschaeftspartner = new TableColumn(this, "aGeschaeftspartner");
      aBelegnummer = new TableColumn(this, "aBelegnummer");
      WaWiBelegID = new TableColumn(this, "WaWiBelegID");
      WaWiBelegPosID = new TableColumn(this, "WaWiBelegPosID");
      StklstPosID = new TableColumn(this, "StklstPosID");
      FertigungsAuftragID = new TableColumn(this, "FertigungsAuftragID");
      MatPosID = new TableColumn(this, "MatPosID");
      CheckTag = new TableColumn(this, "CheckTag");
      CheckTag2 = new TableColumn(this, "CheckTag2");
    }
  }
}
