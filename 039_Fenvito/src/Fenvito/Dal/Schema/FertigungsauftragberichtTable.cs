/*
 * Describes the fertigungsauftragbericht table by handing the fixed name and the caller's alias to
 * the base Table and binding six TableColumn fields to this instance.
 */
using DatabaseLibrary.Dal;
namespace Fenvito.Dal.Schema {
  public sealed class FertigungsauftragberichtTable : Table  {

    public readonly TableColumn BerichtID;
    public readonly TableColumn KundenID;
    public readonly TableColumn ArtikelID;
    public readonly TableColumn eZeitspanne;
    public readonly TableColumn DateVon;
    public readonly TableColumn DateBis;

    public FertigungsauftragberichtTable(string alias)
      : base("fertigungsauftragbericht", alias) {
    
      // BerichtID is built like any other column, because this constructor sets neither primaryKey
      // nor autoInc.
      BerichtID = new TableColumn(this, "BerichtID");
      
      KundenID = new TableColumn(this, "KundenID");
      
      ArtikelID = new TableColumn(this, "ArtikelID");
      
      eZeitspanne = new TableColumn(this, "eZeitspanne");
      
      DateVon = new TableColumn(this, "DateVon");
      
      DateBis = new TableColumn(this, "DateBis");
      
    }
  }
}
