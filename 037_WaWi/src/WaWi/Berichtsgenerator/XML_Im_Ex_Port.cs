/*
 * Supplies the in-memory model of an XBR report file that the import and export classes share.
 * CreateDataTables builds a DataSet named CustomReport with Header, Tables, Fields, JoinTables and
 * Conditions tables, their keys and the relations between their ID columns. With
 * EnforceConstraints on, a file whose IDs do not line up fails when it is read. The class also
 * holds the column handles that callers use to reach key columns, the schema objects that supply
 * database column names for inserts, the file dialogs and the last error text.
 */
using System.Windows.Forms;

using Fenvito.Dal.Schema;


namespace WaWi.Berichtsgenerator;
using System.Data;

using WindowsControlLibrary.Base;


/// <summary>
/// Basisclassen für Import und Export
/// </summary>
public class XML_Im_Ex_Port
{
  /// <summary>
  /// Tables, Fields, DataRelations XBR-DataSet
  /// </summary>
  protected internal DataSet ds;
  /// <summary>
  /// Holds a separate DataSet used only for the preliminary read of the file header.
  /// </summary>
  protected internal DataSet? ds2;

  // Zusätzliche Datastrukturen

  protected internal DataTable dtConditions;
  protected internal DataTable dtFields;
  protected internal DataTable dtHeader;
  protected internal DataTable dtJoinTables;
  protected internal DataTable dtTables;

  /// <summary>
  /// Scratch reference, reassigned to each newly added column while CreateDataTables sets it up.
  /// </summary>
  protected internal DataColumn dc;

  /// <summary>
  /// Kept as fields so that derived classes can read the ID columns of rows directly, for example
  /// when building ID maps during import.
  /// </summary>
  protected internal DataColumn dcCnd_FldID, dcCnd_TblJnID;
  protected internal DataColumn dcFld_FldID;
  protected internal DataColumn dcFld_TblID;
  protected internal DataColumn dcJnTbl_JnClmID;
  protected internal DataColumn dcJnTbl_JnTblID;
  protected internal DataColumn dcJnTbl_TblID;
  protected internal DataColumn dcJnTbl_TblJnID;
  protected internal DataColumn dcTbl_TblID;
  protected internal const int FormatVersion = 2;
  protected internal OpenFileDialog? openFileDlg;
  protected internal SaveFileDialog? saveFileDlg;


  #region Datatables

  protected internal void CreateDataTables(int Version)
  {
    // Each call replaces the DataSet, dropping any data and references from an earlier call. The
    // DataSet name becomes the root element of the XML file.
    ds = new DataSet("CustomReport");
    
    //
    // Allgemeine Berichtsinformationen
    //

    this.dtHeader = this.ds.Tables.Add("Header");
    this.dc = this.dtHeader.Columns.Add("FormatVersion", typeof(int));
    // Attribute mapping stores the value as an XML attribute of the Header element instead of as a
    // child element.
    this.dc.ColumnMapping = MappingType.Attribute;
    this.dc.AllowDBNull = false;

    this.dc = this.dtHeader.Columns.Add("Name");
    this.dc.ColumnMapping = MappingType.Attribute;
    this.dc.AllowDBNull = false;

    this.dc = this.dtHeader.Columns.Add("Comment");

    this.dc = this.dtHeader.Columns.Add("ModulID", typeof(int));
    this.dc.AllowDBNull = false;

    this.dc = this.dtHeader.Columns.Add("FormName");

    this.dc = this.dtHeader.Columns.Add("FormID", typeof(int));

    this.dc = this.dtHeader.Columns.Add("ZEPHIR_Version");
    this.dc.ColumnMapping = MappingType.Attribute;
    this.dc.AllowDBNull = false;

    this.dc = this.dtHeader.Columns.Add("Optimize", typeof(bool));
    this.dc.AllowDBNull = false;

    // Default values apply when a row is added without a value; AllowDBNull false rejects an
    // explicit null.
    this.dc = this.dtHeader.Columns.Add("PrivateFlag", typeof(bool));
    this.dc.AllowDBNull = false;
    this.dc.DefaultValue = true;

    this.dc = this.dtHeader.Columns.Add("UniqueResults", typeof(bool));
    this.dc.AllowDBNull = false;
    this.dc.DefaultValue = false;

    this.dc = this.dtHeader.Columns.Add("LimitResults", typeof(bool));
    this.dc.AllowDBNull = false;
    this.dc.DefaultValue = false;

    this.dc = this.dtHeader.Columns.Add("BerichtDefinitionDrucken", typeof(bool));
    this.dc.AllowDBNull = false;
    this.dc.DefaultValue = false;

    //
    // Tabellen & Felder & Tabellen-Joins & Filter
    //

    this.dtTables = this.ds.Tables.Add("Tables");

    this.dc = this.dtTables.Columns.Add("Name");
    this.dc.AllowDBNull = false;

    this.dcTbl_TblID = this.dtTables.Columns.Add("TableID", typeof(int));
    this.dcTbl_TblID.ColumnMapping = MappingType.Attribute;
    this.dcTbl_TblID.AllowDBNull = false;

    // Primary keys on TableID, FieldID and TableJoinID reject duplicate IDs within one file.
    this.dtTables.PrimaryKey = new DataColumn[1] { this.dcTbl_TblID };

    this.dtFields = this.ds.Tables.Add("Fields");

    this.dc = this.dtFields.Columns.Add("Name");
    this.dc.AllowDBNull = false;

    this.dcFld_FldID = this.dtFields.Columns.Add("FieldID", typeof(int));
    this.dcFld_FldID.ColumnMapping = MappingType.Attribute;
    this.dcFld_FldID.AllowDBNull = false;

    this.dcFld_TblID = this.dtFields.Columns.Add("TableID", typeof(int));
    this.dcFld_TblID.ColumnMapping = MappingType.Attribute;
    this.dcFld_TblID.AllowDBNull = false;

    this.dc = this.dtFields.Columns.Add("Descr"); // Bezeichnung
    this.dc.AllowDBNull = false;

    this.dc = this.dtFields.Columns.Add("Type", typeof(int));
    this.dc.AllowDBNull = false;

    this.dtFields.PrimaryKey = new DataColumn[1] { this.dcFld_FldID };

    this.dtJoinTables = this.ds.Tables.Add("JoinTables");

    this.dcJnTbl_TblJnID = this.dtJoinTables.Columns.Add("TableJoinID", typeof(int));
    this.dcJnTbl_TblJnID.ColumnMapping = MappingType.Attribute;
    this.dcJnTbl_TblJnID.AllowDBNull = false;

    this.dcJnTbl_TblID = this.dtJoinTables.Columns.Add("TableID", typeof(int));
    this.dcJnTbl_TblID.ColumnMapping = MappingType.Attribute;
    this.dcJnTbl_TblID.AllowDBNull = false;

    this.dc = this.dtJoinTables.Columns.Add("Alias");
    this.dc.ColumnMapping = MappingType.Attribute;
    this.dc.AllowDBNull = false;

    this.dc = this.dtJoinTables.Columns.Add("JoinType", typeof(byte));
    this.dc.AllowDBNull = false;

    this.dcJnTbl_JnTblID = this.dtJoinTables.Columns.Add("JoinTableID", typeof(int));
    this.dcJnTbl_JnClmID = this.dtJoinTables.Columns.Add("JoinColumnID", typeof(int));

    this.dtJoinTables.PrimaryKey = new DataColumn[1] { this.dcJnTbl_TblJnID };

    this.dtConditions = this.ds.Tables.Add("Conditions");

    this.dcCnd_TblJnID = this.dtConditions.Columns.Add("TableJoinID", typeof(int));
    this.dcCnd_TblJnID.ColumnMapping = MappingType.Attribute;
    this.dcCnd_TblJnID.AllowDBNull = false;

    this.dcCnd_FldID = this.dtConditions.Columns.Add("FieldID", typeof(int));
    this.dcCnd_FldID.ColumnMapping = MappingType.Attribute;
    this.dcCnd_FldID.AllowDBNull = false;

    this.dc = this.dtConditions.Columns.Add("Condition", typeof(sbyte));
    this.dc.AllowDBNull = false;

    this.dc = this.dtConditions.Columns.Add("Value1");
    this.dc.AllowDBNull = false;

    this.dc = this.dtConditions.Columns.Add("DisplayValue1");
    this.dc.AllowDBNull = false;

    this.dc = this.dtConditions.Columns.Add("Value2");
    this.dc = this.dtConditions.Columns.Add("DisplayValue2");

    // Each relation adds a unique constraint on the parent column and a foreign key on the child
    // column. For example, every Fields.TableID must exist in Tables.TableID.
    this.ds.Relations.Add("Tables_Fields", this.dcTbl_TblID, this.dcFld_TblID).ParentKeyConstraint
      .ConstraintName = "PK_Tables_TableID";
    this.ds.Relations.Add("Tables_JoinTable", this.dcTbl_TblID, this.dcJnTbl_TblID);
    // Self-relation: JoinTableID refers to another join's TableJoinID. The column allows null, so
    // a join without a parent leaves it empty.
    this.ds.Relations.Add("JoinTables_JoinTables",
      this.dcJnTbl_TblJnID, this.dcJnTbl_JnTblID).ParentKeyConstraint.ConstraintName = "PK_JoinTables_TableJoinID";
    this.ds.Relations.Add("JoinTables_Condition", this.dcJnTbl_TblJnID, this.dcCnd_TblJnID);
    // JoinColumnID and Conditions.FieldID must both refer to an existing Fields.FieldID.
    this.ds.Relations.Add("Fields_JoinColumnID",
      this.dcFld_FldID, this.dcJnTbl_JnClmID).ParentKeyConstraint.ConstraintName = "PK_Fields_FieldID";
    this.ds.Relations.Add("Fields_CondFieldID", this.dcFld_FldID, this.dcCnd_FldID);

    // With constraints enforced, a row that breaks a key or relation throws during loading.
    this.ds.EnforceConstraints = true;
  }

  #endregion

  #region Tablestructures 

  /// <summary>
  /// Schema objects whose column names are used as parameter names when the imported rows are
  /// inserted.
  /// </summary>
  protected internal TabelleTable tbt = new TabelleTable("t");
  protected internal TablejoinTable tjt = new TablejoinTable("tj");
  protected internal BenutzerreportTable brt = new BenutzerreportTable("br");
  protected internal DatenbankfelderTable dft = new DatenbankfelderTable("df");
  protected internal FilterconditionTable fct = new FilterconditionTable("fc");
  /// <summary>
  /// Holds the message of the last failure; the import clears it at the start of each run.
  /// </summary>
  public string ExceptionMessage = "";
  #endregion
}
