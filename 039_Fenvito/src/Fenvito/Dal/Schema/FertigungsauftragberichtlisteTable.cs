/*
 * Describes the fertigungsauftragberichtliste table: the base Table receives the fixed name and
 * the caller's alias, and the constructor fills seven readonly fields with TableColumns bound to
 * this instance.
 */
using DatabaseLibrary.Dal;
namespace Fenvito.Dal.Schema {
  public sealed class FertigungsauftragberichtlisteTable : Table  {

    public readonly TableColumn BerichtID;
    public readonly TableColumn AuftragID;
    public readonly TableColumn BelegID;
    public readonly TableColumn dateAbgabe;
    public readonly TableColumn dateRueckgabe;
    public readonly TableColumn bFremdLeistung;
    public readonly TableColumn bTerminEingegeben;

    public FertigungsauftragberichtlisteTable(string alias)
      : base("fertigungsauftragberichtliste", alias) {
    
      // No primaryKey or autoInc is assigned, so these ID columns stay ordinary columns and the
      // key settings keep the base Table's values.
      BerichtID = new TableColumn(this, "BerichtID");
      
      AuftragID = new TableColumn(this, "AuftragID");
      
      BelegID = new TableColumn(this, "BelegID");
      
      dateAbgabe = new TableColumn(this, "dateAbgabe");
      
      dateRueckgabe = new TableColumn(this, "dateRueckgabe");
      
      bFremdLeistung = new TableColumn(this, "bFremdLeistung");
      
      bTerminEingegeben = new TableColumn(this, "bTerminEingegeben");
      
    }
  }
}
