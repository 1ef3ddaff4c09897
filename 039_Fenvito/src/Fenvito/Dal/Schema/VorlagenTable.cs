using DatabaseLibrary.Dal;
using System;

namespace Fenvito.Dal.Schema
{

  /// <summary>
  /// Maps the table "vorlagen" to typed columns. Each row holds a named file with its binary
  /// content, a timestamp and a version hash.
  /// </summary>
  public sealed class VorlagenTable : Table
  {
    /// <summary>
    /// blobDaten [data_type=longblob]
    /// </summary>
    public readonly TableColumn BlobDaten;

    /// <summary>
    /// aFilename [data_type=String]
    /// </summary>
    public readonly TableColumn aFilename;

    /// <summary>
    /// aName [data_type=String]
    /// </summary>
    public readonly TableColumn aName;

    /// <summary>
    /// Timestamp [data_type=datetime]
    /// </summary>
    public readonly TableColumn Timestamp;

    /// <summary>
    /// VersionHash [data_type=binary]
    /// </summary>
    public readonly TableColumn VersionHash;

    /// <summary>
    /// VorlageID [data_type=int] [primary key]
    /// </summary>
    public readonly TableColumn VorlageID;

    /// <summary>
    /// Initializes a new instance of the <see cref="VorlagenTable"/>. 
    /// </summary>
    public VorlagenTable(String alias) : base("vorlagen", alias){
      // The key column is built before primaryKey is assigned, because the assignment needs the
      // instance.
      VorlageID = new TableColumn(this, "VorlageID");
      primaryKey = VorlageID; // primary key [data_type=int]
      // The database assigns VorlageID on insert.
      autoInc = true;
      aName = new TableColumn(this, "aName");
      aFilename = new TableColumn(this, "aFilename");
      Timestamp = new TableColumn(this, "Timestamp");
      // The field is named BlobDaten, but the database column string is "blobDaten". Only the
      // string passed to TableColumn is used as the column name.
      BlobDaten = new TableColumn(this, "blobDaten");
      VersionHash = new TableColumn(this, "VersionHash");
    }
  }
}
