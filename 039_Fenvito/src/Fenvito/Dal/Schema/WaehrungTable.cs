using DatabaseLibrary.Dal;
using System;

namespace Fenvito.Dal.Schema
{

  /// <summary>
  /// Maps the table "waehrung" to typed columns, holding one row per currency with its rate and
  /// number of decimal places.
  /// </summary>
  public sealed class WaehrungTable : Table
  {
    /// <summary>
    /// aKuerzel [data_type=varchar]
    /// </summary>
    public readonly TableColumn aKuerzel;

    /// <summary>
    /// aWKZ [data_type=varchar]
    /// </summary>
    public readonly TableColumn aWKZ;

    /// <summary>
    /// aWaehrung [data_type=varchar]
    /// </summary>
    public readonly TableColumn aWaehrung;

    /// <summary>
    /// dateAktDatum [data_type=datetime]
    /// </summary>
    public readonly TableColumn dateAktDatum;

    /// <summary>
    /// dateRefDatum [data_type=varchar]
    /// </summary>
    public readonly TableColumn dateRefDatum;

    /// <summary>
    /// fpKurs [data_type=float]
    /// </summary>
    public readonly TableColumn fpKurs;

    /// <summary>
    /// NachkommaStellen [data_type=int]
    /// </summary>
    public readonly TableColumn NachkommaStellen;

    /// <summary>
    /// WaehrungID [data_type=int] [primary key]
    /// </summary>
    public readonly TableColumn WaehrungID;

    /// <summary>
    /// Initializes a new instance of the <see cref="WaehrungTable"/>. 
    /// </summary>
    public WaehrungTable(String alias) : base("waehrung", alias){
      WaehrungID = new TableColumn(this, "WaehrungID");
      // Unlike most tables here, autoInc is not set. WaehrungID is therefore not marked
      // auto-increment, and inserts go without that flag.
      primaryKey = WaehrungID; // primary key [data_type=int]
      aWaehrung = new TableColumn(this, "aWaehrung");
      aKuerzel = new TableColumn(this, "aKuerzel");
      // The rate fpKurs is a float column, so stored values are approximate rather than exact
      // decimals.
      fpKurs = new TableColumn(this, "fpKurs");
      NachkommaStellen = new TableColumn(this, "NachkommaStellen");
      dateAktDatum = new TableColumn(this, "dateAktDatum");
      // The summary gives dateRefDatum as varchar despite its date prefix. Values read from it
      // come back as text.
      dateRefDatum = new TableColumn(this, "dateRefDatum");
      aWKZ = new TableColumn(this, "aWKZ");
    }
  }
}
