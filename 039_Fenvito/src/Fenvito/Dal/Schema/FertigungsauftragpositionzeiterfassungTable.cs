/*
 * Describes the fertigungsauftragpositionzeiterfassung table: the base Table gets the fixed name
 * and the caller's alias, and the constructor binds thirteen TableColumn fields to this instance,
 * with FapzID as the auto-incremented primary key. Apart from the ID, Mitarbeiter and Maschine
 * columns, the rest are grouped by name into TA, TSLohn and TSMasch sets, each with a
 * datetimeStart, a running and a Sec column.
 */
using DatabaseLibrary.Dal;
namespace Fenvito.Dal.Schema {
  public sealed class FertigungsauftragpositionzeiterfassungTable : Table  {

    public readonly TableColumn FapzID;
    public readonly TableColumn PositionID;
    public readonly TableColumn Mitarbeiter;
    public readonly TableColumn Maschine;
    public readonly TableColumn DatetimeStartTA;
    public readonly TableColumn DatetimeStartTSLohn;
    public readonly TableColumn DatetimeStartTSMaschine;
    public readonly TableColumn bTArunning;
    public readonly TableColumn bTSLohnrunning;
    public readonly TableColumn bTSMaschinerunning;
    public readonly TableColumn TASec;
    public readonly TableColumn TSLohnSec;
    public readonly TableColumn TSMaschSec;

    public FertigungsauftragpositionzeiterfassungTable(string alias)
      : base("fertigungsauftragpositionzeiterfassung", alias) {
    
      // The string is upper-case "FAPZID" while the field is FapzID, and the column is built from
      // the string.
      FapzID = new TableColumn(this, "FAPZID");
      primaryKey = FapzID;
      autoInc = true;
      
      PositionID = new TableColumn(this, "PositionID");
      
      Mitarbeiter = new TableColumn(this, "Mitarbeiter");
      
      Maschine = new TableColumn(this, "Maschine");
      
      // These three column strings start lower-case, unlike the fields that hold them.
      DatetimeStartTA = new TableColumn(this, "datetimeStartTA");
      
      DatetimeStartTSLohn = new TableColumn(this, "datetimeStartTSLohn");
      
      DatetimeStartTSMaschine = new TableColumn(this, "datetimeStartTSMaschine");
      
      bTArunning = new TableColumn(this, "bTArunning");
      
      bTSLohnrunning = new TableColumn(this, "bTSLohnrunning");
      
      bTSMaschinerunning = new TableColumn(this, "bTSMaschinerunning");
      
      TASec = new TableColumn(this, "TASec");
      
      TSLohnSec = new TableColumn(this, "TSLohnSec");
      
      TSMaschSec = new TableColumn(this, "TSMaschSec");
      
    }
  }
}
