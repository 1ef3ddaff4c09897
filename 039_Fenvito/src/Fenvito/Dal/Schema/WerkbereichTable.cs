using DatabaseLibrary.Dal;
using System;

namespace Fenvito.Dal.Schema
{

  /// <summary>
  /// Maps the table "werkbereich" to typed columns. Each row is a plant area with a number, a match
  /// code, optional cost centre and cost unit references, and an area cost.
  /// </summary>
  public sealed class WerkbereichTable : Table
  {
    /// <summary>
    /// aBeschreibung [data_type=text]
    /// </summary>
    public readonly TableColumn aBeschreibung;

    /// <summary>
    /// aMatchCode [data_type=varchar]
    /// </summary>
    public readonly TableColumn aMatchCode;

    /// <summary>
    /// aWerkBereichNummer [data_type=varchar]
    /// </summary>
    public readonly TableColumn aWerkBereichNummer;

    /// <summary>
    /// bStandardwerkbereich [data_type=tinyint] [signed=signed]
    /// </summary>
    public readonly TableColumn bStandardwerkbereich;

    /// <summary>
    /// dateErstelltAm [data_type=datetime]
    /// </summary>
    public readonly TableColumn dateErstelltAm;

    /// <summary>
    /// dateLetzteAenderung [data_type=datetime]
    /// </summary>
    public readonly TableColumn dateLetzteAenderung;

    /// <summary>
    /// fpFlaechenKostenProQm [data_type=decimal(18,4)]
    /// </summary>
    public readonly TableColumn fpFlaechenKostenProQm;

    /// <summary>
    /// KostenstelleID [data_type=int] [signed=signed]
    /// </summary>
    public readonly TableColumn KostenstelleID;

    /// <summary>
    /// KostentraegerID [data_type=int] [signed=signed]
    /// </summary>
    public readonly TableColumn KostentraegerID;

    /// <summary>
    /// WerkBereichID [data_type=int] [primary key]
    /// </summary>
    public readonly TableColumn WerkBereichID;

    /// <summary>
    /// Initializes a new instance of the <see cref="WerkbereichTable"/>. 
    /// </summary>
    public WerkbereichTable(String alias) : base("werkbereich", alias){
      WerkBereichID = new TableColumn(this, "WerkBereichID");
      primaryKey = WerkBereichID; // primary key [data_type=int]
      // The database assigns WerkBereichID on insert.
      autoInc = true;
      aWerkBereichNummer = new TableColumn(this, "aWerkBereichNummer");
      aMatchCode = new TableColumn(this, "aMatchCode");
      // KostenstelleID and KostentraegerID are signed ints declared as plain columns. No foreign
      // key is declared in this class.
      KostenstelleID = new TableColumn(this, "KostenstelleID");
      KostentraegerID = new TableColumn(this, "KostentraegerID");
      aBeschreibung = new TableColumn(this, "aBeschreibung");
      dateErstelltAm = new TableColumn(this, "dateErstelltAm");
      dateLetzteAenderung = new TableColumn(this, "dateLetzteAenderung");
      // fpFlaechenKostenProQm is decimal(18,4), so costs per square metre keep four fractional
      // digits. For example, 12.3456 is stored exactly.
      fpFlaechenKostenProQm = new TableColumn(this, "fpFlaechenKostenProQm");
      // bStandardwerkbereich is a signed tinyint flag. Nothing here limits it to a single row.
      bStandardwerkbereich = new TableColumn(this, "bStandardwerkbereich");
    }
  }
}
