using DatabaseLibrary.Dal;
using System;

namespace Fenvito.Dal.Schema
{

  /// <summary>
  /// Maps the link table "waehrunghistoryzuordnung", which pairs a HistoryID with a WaehrungID.
  /// </summary>
  public sealed class WaehrunghistoryzuordnungTable : Table
  {
    /// <summary>
    /// HistoryID [data_type=int] [primary key]
    /// </summary>
    public readonly TableColumn HistoryID;

    /// <summary>
    /// WaehrungID [data_type=int] [primary key]
    /// </summary>
    public readonly TableColumn WaehrungID;

    /// <summary>
    /// Initializes a new instance of the <see cref="WaehrunghistoryzuordnungTable"/>. 
    /// </summary>
    public WaehrunghistoryzuordnungTable(String alias) : base("waehrunghistoryzuordnung", alias){
      // Both summaries say primary key, but this constructor assigns neither primaryKey nor
      // autoInc. Both columns are plain columns as far as this class is concerned.
      HistoryID = new TableColumn(this, "HistoryID");
      WaehrungID = new TableColumn(this, "WaehrungID");
    }
  }
}
