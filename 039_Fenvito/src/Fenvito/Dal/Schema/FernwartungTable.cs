/*
 * Describes the fernwartung table: the fixed name and the caller's alias go to the base Table, and
 * each readonly field gets a TableColumn bound to this instance.
 */
using DatabaseLibrary.Dal;
namespace Fenvito.Dal.Schema {
  public sealed class FernwartungTable : Table  {

    public readonly TableColumn KundenID;
    public readonly TableColumn aTyp;
    public readonly TableColumn aServer;
    public readonly TableColumn aParameter;
    public readonly TableColumn dateBegin;
    public readonly TableColumn dateEnd;
    public readonly TableColumn aUser;
    public readonly TableColumn aPassword;

    public FernwartungTable(string alias)
      : base("fernwartung", alias) {
    
      KundenID = new TableColumn(this, "KundenID");
      // KundenID is the primary key. Unlike the auto-increment tables, autoInc is not set here, so
      // it keeps the base Table's value.
      primaryKey = KundenID;
      
      aTyp = new TableColumn(this, "aTyp");
      
      aServer = new TableColumn(this, "aServer");
      
      aParameter = new TableColumn(this, "aParameter");
      
      dateBegin = new TableColumn(this, "dateBegin");
      
      dateEnd = new TableColumn(this, "dateEnd");
      
      aUser = new TableColumn(this, "aUser");
      
      aPassword = new TableColumn(this, "aPassword");
      
    }
  }
}
