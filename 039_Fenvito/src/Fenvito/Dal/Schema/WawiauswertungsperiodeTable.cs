using DatabaseLibrary.Dal;
using System;

namespace Fenvito.Dal.Schema
{

  /// <summary>
  /// Maps the table "wawiauswertungsperiode" to typed columns. Each row is a reporting period given
  /// by start and end month and year.
  /// </summary>
  public sealed class WawiauswertungsperiodeTable : Table
  {
    /// <summary>
    /// aBezeichnung [data_type=varchar]
    /// </summary>
    public readonly TableColumn aBezeichnung;

    /// <summary>
    /// bAbgeschlossen [data_type=tinyint] [signed=signed]
    /// </summary>
    public readonly TableColumn bAbgeschlossen;

    /// <summary>
    /// JahrAnfang [data_type=int]
    /// </summary>
    public readonly TableColumn JahrAnfang;

    /// <summary>
    /// JahrEnde [data_type=int]
    /// </summary>
    public readonly TableColumn JahrEnde;

    /// <summary>
    /// MonatAnfang [data_type=int]
    /// </summary>
    public readonly TableColumn MonatAnfang;

    /// <summary>
    /// MonatEnde [data_type=int]
    /// </summary>
    public readonly TableColumn MonatEnde;

    /// <summary>
    /// VersionHash [data_type=binary]
    /// </summary>
    public readonly TableColumn VersionHash;

    /// <summary>
    /// WaWiAuswertungsPeriodeID [data_type=int] [primary key]
    /// </summary>
    public readonly TableColumn WaWiAuswertungsPeriodeID;

    /// <summary>
    /// Initializes a new instance of the <see cref="WawiauswertungsperiodeTable"/>. 
    /// </summary>
    public WawiauswertungsperiodeTable(String alias) : base("wawiauswertungsperiode", alias){
      WaWiAuswertungsPeriodeID = new TableColumn(this, "WaWiAuswertungsPeriodeID");
      primaryKey = WaWiAuswertungsPeriodeID; // primary key [data_type=int]
      // The database assigns WaWiAuswertungsPeriodeID on insert.
      autoInc = true;
      aBezeichnung = new TableColumn(this, "aBezeichnung");
      // Months and years are stored as separate ints. For example, the span March 2023 to February
      // 2024 is MonatAnfang=3, JahrAnfang=2023, MonatEnde=2, JahrEnde=2024. Nothing here validates
      // the ranges.
      MonatAnfang = new TableColumn(this, "MonatAnfang");
      MonatEnde = new TableColumn(this, "MonatEnde");
      JahrAnfang = new TableColumn(this, "JahrAnfang");
      JahrEnde = new TableColumn(this, "JahrEnde");
      VersionHash = new TableColumn(this, "VersionHash");
      // bAbgeschlossen is a signed tinyint used as a flag, so it reads back as a small integer
      // rather than a bool.
      bAbgeschlossen = new TableColumn(this, "bAbgeschlossen");
    }
  }
}
