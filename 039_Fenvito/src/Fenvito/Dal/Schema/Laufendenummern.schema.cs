/*
 * Describes the laufendenummern table, with nine columns bound to this instance. The constructor
 * sets no autoInc and uses aBez, the first column created, as primaryKey.
 */
namespace Fenvito.Dal.Schema
{
  using DatabaseLibrary.Dal;

  public sealed class LaufendenummernTable : Table
  {
    public readonly TableColumn aBez;
    public readonly TableColumn aBeschreibung;
    public readonly TableColumn aWert;
    public readonly TableColumn bAlpha;
    public readonly TableColumn bAllowAlpha;
    public readonly TableColumn Maxlen;
    public readonly TableColumn eTyp;
    public readonly TableColumn eKategorie;
    public readonly TableColumn Nummernindex;

    public LaufendenummernTable(string alias)
      : base("laufendenummern", alias)
    {
      aBez = new TableColumn(this, "aBez");
      // The key here is aBez rather than an ID column. It must be created before this assignment,
      // or primaryKey would be null.
      this.primaryKey = aBez;
      aBeschreibung = new TableColumn(this, "aBeschreibung");
      aWert = new TableColumn(this, "aWert");
      bAlpha = new TableColumn(this, "bAlpha");
      bAllowAlpha = new TableColumn(this, "bAllowAlpha");
      Maxlen = new TableColumn(this, "maxlen");
      eTyp = new TableColumn(this, "eTyp");
      eKategorie = new TableColumn(this, "eKategorie");
      Nummernindex = new TableColumn(this, "nummernindex");
    }
  }
}
