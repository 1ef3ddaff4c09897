/*
 * Describes the feldzuordnung table: the base Table gets the fixed name and the caller's alias,
 * and each of the seven readonly fields is filled with a TableColumn bound to this instance.
 * FeldzuordnungsID becomes the auto-incremented primary key.
 */
using DatabaseLibrary.Dal;
namespace Fenvito.Dal.Schema {
  public sealed class FeldzuordnungTable : Table  {

    public readonly TableColumn FeldzuordnungsID;
    public readonly TableColumn SkriptID;
    public readonly TableColumn aQuellfeldname;
    public readonly TableColumn aZielfeldname;
    public readonly TableColumn Quellfeldindex;
    public readonly TableColumn Zielfeldindex;
    public readonly TableColumn Versionhash;

    public FeldzuordnungTable(string alias)
      : base("feldzuordnung", alias) {
    
      FeldzuordnungsID = new TableColumn(this, "FeldzuordnungsID");
      primaryKey = FeldzuordnungsID;
      autoInc = true;
      
      SkriptID = new TableColumn(this, "SkriptID");
      
      // From here on the column strings are all upper-case, unlike the mixed-case field names they
      // back.
      aQuellfeldname = new TableColumn(this, "AQUELLFELDNAME");
      
      aZielfeldname = new TableColumn(this, "AZIELFELDNAME");
      
      Quellfeldindex = new TableColumn(this, "QUELLFELDINDEX");
      
      Zielfeldindex = new TableColumn(this, "ZIELFELDINDEX");
      
      Versionhash = new TableColumn(this, "VERSIONHASH");
      
    }
  }
}
