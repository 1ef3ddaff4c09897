/*
 * Describes the fertigungsauftragbewertungbericht table, passing the fixed name and the caller's
 * alias to the base Table and binding five TableColumn fields to this instance.
 */
using DatabaseLibrary.Dal;
namespace Fenvito.Dal.Schema {
  public sealed class FertigungsauftragbewertungberichtTable : Table  {

    public readonly TableColumn BerichtID;
    public readonly TableColumn FertigungsauftragID;
    public readonly TableColumn MitarbeiterID;
    public readonly TableColumn DateVon;
    public readonly TableColumn DateBis;

    public FertigungsauftragbewertungberichtTable(string alias)
      : base("fertigungsauftragbewertungbericht", alias) {
    
      BerichtID = new TableColumn(this, "BerichtID");
      // BerichtID is the primary key, but autoInc is left unset, so this constructor asks for no
      // auto-incremented key.
      primaryKey = BerichtID;
      
      FertigungsauftragID = new TableColumn(this, "FertigungsauftragID");
      
      MitarbeiterID = new TableColumn(this, "MitarbeiterID");
      
      DateVon = new TableColumn(this, "DateVon");
      
      DateBis = new TableColumn(this, "DateBis");
      
    }
  }
}
