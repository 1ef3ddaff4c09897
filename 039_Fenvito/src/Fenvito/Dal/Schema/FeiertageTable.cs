/*
 * Describes the feiertage table: the constructor hands the fixed table name and the caller's alias
 * to the base Table, then fills each readonly field with a TableColumn bound to this instance.
 * FeiertagID is the auto-incremented primary key; the other twelve columns carry no key settings.
 */
using DatabaseLibrary.Dal;
namespace Fenvito.Dal.Schema {
  public sealed class FeiertageTable : Table  {

    public readonly TableColumn FeiertagID;
    public readonly TableColumn BLandID;
    public readonly TableColumn aFeiertage;
    public readonly TableColumn dateFeiertag;
    public readonly TableColumn bBenutzerdef;
    public readonly TableColumn Tage;
    public readonly TableColumn bJaehrlich;
    public readonly TableColumn bBasiertauf;
    public readonly TableColumn BasiertFeiertagID;
    public readonly TableColumn BasiertBeweglFeiertagID;
    public readonly TableColumn BeweglFeiertagID;
    public readonly TableColumn eWochentag;
    public readonly TableColumn eStatus;

    public FeiertageTable(string alias)
      : base("feiertage", alias) {
    
      FeiertagID = new TableColumn(this, "FeiertagID");
      // primaryKey can only refer to the column once it exists, so this assignment must come after
      // FeiertagID is built.
      primaryKey = FeiertagID;
      autoInc = true;
      
      BLandID = new TableColumn(this, "BLandID");
      
      aFeiertage = new TableColumn(this, "aFeiertage");
      
      dateFeiertag = new TableColumn(this, "dateFeiertag");
      
      bBenutzerdef = new TableColumn(this, "bBenutzerdef");
      
      Tage = new TableColumn(this, "Tage");
      
      bJaehrlich = new TableColumn(this, "bJaehrlich");
      
      bBasiertauf = new TableColumn(this, "bBasiertauf");
      
      // Here and in the next column the string starts lower-case, unlike the field; the column is
      // built from the string, not from the field name.
      BasiertFeiertagID = new TableColumn(this, "basiertFeiertagID");
      
      BasiertBeweglFeiertagID = new TableColumn(this, "basiertBeweglFeiertagID");
      
      BeweglFeiertagID = new TableColumn(this, "BeweglFeiertagID");
      
      eWochentag = new TableColumn(this, "eWochentag");
      
      eStatus = new TableColumn(this, "eStatus");
      
    }
  }
}
