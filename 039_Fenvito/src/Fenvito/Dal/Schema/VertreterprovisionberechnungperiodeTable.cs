using Fenvito.Dal;
using DatabaseLibrary.Dal;
using System;

namespace Fenvito.Dal.Schema
{

  /// <summary>
  /// Maps the table "vertreterprovisionberechnungperiode" to typed columns. Each instance carries
  /// the alias it was built with, so one table can appear twice in a query under different aliases.
  /// </summary>
  public sealed class VertreterprovisionberechnungperiodeTable : Table
  {
    /// <summary>
    /// aBezeichnung [data_type=varchar]
    /// </summary>
    public readonly TableColumn aBezeichnung;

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
    /// provisionberechnungperiodeID [data_type=int] [primary key]
    /// </summary>
    public readonly TableColumn ProvisionberechnungperiodeID;

    /// <summary>
    /// Initializes a new instance of the <see cref="VertreterprovisionberechnungperiodeTable"/>. 
    /// </summary>
    public VertreterprovisionberechnungperiodeTable(String alias) : base("vertreterprovisionberechnungperiode", alias){
      // The key column is created first so that primaryKey can refer to it on the next line.
      ProvisionberechnungperiodeID = new TableColumn(this, "provisionberechnungperiodeID");
      primaryKey = ProvisionberechnungperiodeID; // primary key [data_type=int]
      // The key is marked auto-increment, so new rows get their ID from the database rather than
      // from the caller.
      autoInc = true;
      // The period bounds are kept as separate month and year integers. No check here keeps months
      // within 1 to 12 or the end after the start.
      aBezeichnung = new TableColumn(this, "aBezeichnung");
      MonatAnfang = new TableColumn(this, "MonatAnfang");
      MonatEnde = new TableColumn(this, "MonatEnde");
      JahrAnfang = new TableColumn(this, "JahrAnfang");
      JahrEnde = new TableColumn(this, "JahrEnde");
    }
  }
}
