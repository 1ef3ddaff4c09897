/*
 * Describes the lagervariante table. The constructor gives Table the name "lagervariante" plus the
 * alias, then creates sixteen TableColumn objects bound to this instance and exposes them as
 * public readonly fields. LagerVarianteID is built first and set as primaryKey with autoInc true.
 * VariantenID and LagerplatzID use the same column strings as the fields of those names in
 * LagerplanungTable and LagerplatzTable.
 */
namespace Fenvito.Dal.Schema
{
  using DatabaseLibrary.Dal;

  public sealed class LagervarianteTable : Table
  {
    public readonly TableColumn LagerVarianteID;
    public readonly TableColumn VariantenID;
    public readonly TableColumn LagerplatzID;
    public readonly TableColumn fpMinbestand;
    public readonly TableColumn fpNormbestand;
    public readonly TableColumn fpMaxbestand;
    public readonly TableColumn fpBestand;
    public readonly TableColumn aBemerkung;
    public readonly TableColumn bInventur;
    public readonly TableColumn fpBestellt;
    public readonly TableColumn fpVerfuegt;
    public readonly TableColumn fpInProduktion;
    public readonly TableColumn fpReserviert;
    public readonly TableColumn fpRetoureEK;
    public readonly TableColumn fpRetoureVK;
    public readonly TableColumn bGesperrt;

    public LagervarianteTable(string alias)
      : base("lagervariante", alias)
    {
      LagerVarianteID = new TableColumn(this, "LagerVarianteID");
      // The key must be assigned after LagerVarianteID is created, since before that the readonly
      // field holds null.
      this.primaryKey = LagerVarianteID;
      this.autoInc = true;
      VariantenID = new TableColumn(this, "VariantenID");
      LagerplatzID = new TableColumn(this, "LagerplatzID");
      fpMinbestand = new TableColumn(this, "fpMinbestand");
      fpNormbestand = new TableColumn(this, "fpNormbestand");
      fpMaxbestand = new TableColumn(this, "fpMaxbestand");
      fpBestand = new TableColumn(this, "fpBestand");
      aBemerkung = new TableColumn(this, "aBemerkung");
      bInventur = new TableColumn(this, "bInventur");
      fpBestellt = new TableColumn(this, "fpBestellt");
      fpVerfuegt = new TableColumn(this, "fpVerfuegt");
      fpInProduktion = new TableColumn(this, "fpInProduktion");
      fpReserviert = new TableColumn(this, "fpReserviert");
      fpRetoureEK = new TableColumn(this, "fpRetoureEK");
      fpRetoureVK = new TableColumn(this, "fpRetoureVK");
      bGesperrt = new TableColumn(this, "bGesperrt");
    }
  }
}
