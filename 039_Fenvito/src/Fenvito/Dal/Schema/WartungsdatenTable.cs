using DatabaseLibrary.Dal;
using System;

namespace Fenvito.Dal.Schema
{

  /// <summary>
  /// Maps the table "wartungsdaten" to typed columns, covering three cycles: inspection, test run
  /// and maintenance. Each cycle has a last date, a "Bis" date, a next date, and intervals by
  /// quantity and by weeks.
  /// </summary>
  public sealed class WartungsdatenTable : Table
  {
    /// <summary>
    /// ABEANSTANDUNGINSPEKTION [data_type=longblob]
    /// </summary>
    public readonly TableColumn aBeanstandunginspektion;

    /// <summary>
    /// ABEANSTANDUNGPRUEFLAUF [data_type=longblob]
    /// </summary>
    public readonly TableColumn aBeanstandungprueflauf;

    /// <summary>
    /// AWARTUNGTEXT [data_type=longblob]
    /// </summary>
    public readonly TableColumn aWartungtext;

    /// <summary>
    /// WARTUNGID [data_type=int] [primary key]
    /// </summary>
    public readonly TableColumn WartungID;

    /// <summary>
    /// datelastInspektionBis [data_type=datetime(26)]
    /// </summary>
    public readonly TableColumn DatelastInspektionBis;

    /// <summary>
    /// datelastPrueflaufBis [data_type=datetime(26)]
    /// </summary>
    public readonly TableColumn DatelastPrueflaufBis;

    /// <summary>
    /// datelastWartungBis [data_type=datetime(26)]
    /// </summary>
    public readonly TableColumn DatelastWartungBis;

    /// <summary>
    /// dateLastinspektion [data_type=datetime]
    /// </summary>
    public readonly TableColumn dateLastinspektion;

    /// <summary>
    /// dateLastprueflauf [data_type=datetime]
    /// </summary>
    public readonly TableColumn dateLastprueflauf;

    /// <summary>
    /// dateLastwartung [data_type=datetime]
    /// </summary>
    public readonly TableColumn dateLastwartung;

    /// <summary>
    /// dateNextinspektion [data_type=datetime]
    /// </summary>
    public readonly TableColumn dateNextinspektion;

    /// <summary>
    /// dateNextprueflauf [data_type=datetime]
    /// </summary>
    public readonly TableColumn dateNextprueflauf;

    /// <summary>
    /// dateNextwartung [data_type=datetime]
    /// </summary>
    public readonly TableColumn dateNextwartung;

    /// <summary>
    /// fpInspektnachmenge [data_type=decimal(18,3)]
    /// </summary>
    public readonly TableColumn fpInspektnachmenge;

    /// <summary>
    /// fpInspektnachwochen [data_type=decimal(18,3)]
    /// </summary>
    public readonly TableColumn fpInspektnachwochen;

    /// <summary>
    /// fpPruefnachmenge [data_type=decimal(18,3)]
    /// </summary>
    public readonly TableColumn fpPruefnachmenge;

    /// <summary>
    /// fpPruefnachwochen [data_type=decimal(18,3)]
    /// </summary>
    public readonly TableColumn fpPruefnachwochen;

    /// <summary>
    /// fpWartnachmenge [data_type=decimal(18,3)]
    /// </summary>
    public readonly TableColumn fpWartnachmenge;

    /// <summary>
    /// fpWartnachwochen [data_type=decimal(18,3)]
    /// </summary>
    public readonly TableColumn fpWartnachwochen;

    /// <summary>
    /// Initializes a new instance of the <see cref="WartungsdatenTable"/>. 
    /// </summary>
    public WartungsdatenTable(String alias) : base("wartungsdaten", alias){
      // The column name strings here are mostly upper case, while the fields use mixed case. The
      // strings, not the field names, are what reach the database, so change a string only to
      // match the actual column name.
      WartungID = new TableColumn(this, "WARTUNGID");
      primaryKey = WartungID; // primary key [data_type=int]
      // The database generates WARTUNGID on insert.
      autoInc = true;
      dateLastinspektion = new TableColumn(this, "DATELASTINSPEKTION");
      // The three "Bis" columns keep mixed-case name strings, unlike their upper-case neighbours,
      // and their summaries give datetime(26).
      DatelastInspektionBis = new TableColumn(this, "datelastInspektionBis");
      dateNextinspektion = new TableColumn(this, "DATENEXTINSPEKTION");
      dateLastprueflauf = new TableColumn(this, "DATELASTPRUEFLAUF");
      DatelastPrueflaufBis = new TableColumn(this, "datelastPrueflaufBis");
      dateNextprueflauf = new TableColumn(this, "DATENEXTPRUEFLAUF");
      dateLastwartung = new TableColumn(this, "DATELASTWARTUNG");
      DatelastWartungBis = new TableColumn(this, "datelastWartungBis");
      dateNextwartung = new TableColumn(this, "DATENEXTWARTUNG");
      // The interval columns are decimal(18,3), so intervals hold up to three fractional digits.
      // For example, 2.5 weeks is stored as 2.500.
      fpInspektnachmenge = new TableColumn(this, "FPINSPEKTNACHMENGE");
      fpInspektnachwochen = new TableColumn(this, "FPINSPEKTNACHWOCHEN");
      fpPruefnachmenge = new TableColumn(this, "FPPRUEFNACHMENGE");
      fpPruefnachwochen = new TableColumn(this, "FPPRUEFNACHWOCHEN");
      fpWartnachmenge = new TableColumn(this, "FPWARTNACHMENGE");
      fpWartnachwochen = new TableColumn(this, "FPWARTNACHWOCHEN");
      // The complaint and text columns are longblob in the summaries, not text, so callers handle
      // their contents as binary.
      aBeanstandungprueflauf = new TableColumn(this, "ABEANSTANDUNGPRUEFLAUF");
      aBeanstandunginspektion = new TableColumn(this, "ABEANSTANDUNGINSPEKTION");
      aWartungtext = new TableColumn(this, "AWARTUNGTEXT");
    }
  }
}
