/*
 * Builds an in-memory DataSet named CustomReport that describes a report definition in five
 * tables: one Header row of settings, the database Tables and their Fields, the JoinTables that
 * link tables, and filter Conditions for each join. CreateDataTables creates everything fresh and
 * stores the set, its tables and its key columns in protected internal fields, so subclasses and
 * code in the same assembly can fill and read it afterwards. When the set is serialized, columns
 * set to MappingType.Attribute become XML attributes of their row element and the rest become
 * child elements. Relations tie the tables together by their ID columns, and constraints are
 * enforced.
 */
namespace Fenvito.Berichtsgenerator
{
	using System;
	using System.Data;
	using System.Windows.Forms;
	using Fenvito.Dal.Schema;

	public class XML_Im_Ex_Port
	{
		/// <summary>
		/// Fixed value 2, visible to subclasses; the Header table built below has a non-null
		/// FormatVersion column with the same name.
		/// </summary>
		protected internal const int FormatVersion = 2;

		/// <summary>
		/// Replaced on every CreateDataTables call, so the table and column fields below always
		/// point into the most recent set.
		/// </summary>
		protected internal DataSet ds;
		protected internal DataSet ds2;

		/// <summary>
		/// Set by CreateDataTables and null until it has run.
		/// </summary>
		protected internal DataTable dtHeader;
		protected internal DataTable dtTables;
		protected internal DataTable dtFields;
		protected internal DataTable dtJoinTables;
		protected internal DataTable dtConditions;

		/// <summary>
		/// Scratch reference reused while columns are configured; after CreateDataTables it holds
		/// only the last column added, Conditions.DisplayValue2.
		/// </summary>
		protected internal DataColumn dc;
		/// <summary>
		/// Key columns are kept by reference because the primary keys and relations at the end of
		/// CreateDataTables are built from them.
		/// </summary>
		protected internal DataColumn dcTbl_TblID;
		protected internal DataColumn dcFld_FldID;
		protected internal DataColumn dcFld_TblID;
		protected internal DataColumn dcCnd_TblJnID;
		protected internal DataColumn dcCnd_FldID;
		protected internal DataColumn dcJnTbl_TblID;
		protected internal DataColumn dcJnTbl_TblJnID;
		protected internal DataColumn dcJnTbl_JnClmID;
		protected internal DataColumn dcJnTbl_JnTblID;

		protected internal OpenFileDialog openFileDlg;
		protected internal SaveFileDialog saveFileDlg;

		/// <summary>
		/// Builds the five tables, then their primary keys, then six relations; a relation can only
		/// be added once both tables and their columns exist. Calling it again discards the
		/// previous DataSet and all its rows.
		/// </summary>
		protected internal void CreateDataTables(int Version)
		{
			// Erste DataTable - Header
			this.ds = new DataSet("CustomReport");
			this.dtHeader = this.ds.Tables.Add("Header");

			// FormatVersion, Name and the version column further down are attributes of the Header
			// element; Comment, ModulID and the remaining columns become child elements.
			this.dc = this.dtHeader.Columns.Add("FormatVersion", typeof(int));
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

			// Optimize has no default, so a Header row must set it before being added, or the
			// non-null rule throws NoNullAllowedException; the flags below all have defaults.
			this.dc = this.dtHeader.Columns.Add("Optimize", typeof(bool));
			this.dc.AllowDBNull = false;

			// PrivateFlag defaults to true, while UniqueResults, LimitResults and
			// BerichtDefinitionDrucken default to false.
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

			// Zweite DataTable - Tables
			this.dtTables = this.ds.Tables.Add("Tables");

			this.dc = this.dtTables.Columns.Add("Name");
			this.dc.AllowDBNull = false;

			this.dcTbl_TblID = this.dtTables.Columns.Add("TableID", typeof(int));
			this.dcTbl_TblID.ColumnMapping = MappingType.Attribute;
			this.dcTbl_TblID.AllowDBNull = false;

			// The primary key adds a unique constraint, so adding a second row with an existing
			// TableID throws a ConstraintException.
			this.dtTables.PrimaryKey = new DataColumn[] { this.dcTbl_TblID };

			// Dritte DataTable - Fields
			this.dtFields = this.ds.Tables.Add("Fields");

			this.dc = this.dtFields.Columns.Add("Name");
			this.dc.AllowDBNull = false;

			this.dcFld_FldID = this.dtFields.Columns.Add("FieldID", typeof(int));
			this.dcFld_FldID.ColumnMapping = MappingType.Attribute;
			this.dcFld_FldID.AllowDBNull = false;

			// Child side of the Tables_Fields relation: each field row must name a TableID that
			// already exists in Tables.
			this.dcFld_TblID = this.dtFields.Columns.Add("TableID", typeof(int));
			this.dcFld_TblID.ColumnMapping = MappingType.Attribute;
			this.dcFld_TblID.AllowDBNull = false;

			this.dc = this.dtFields.Columns.Add("Descr");
			this.dc.AllowDBNull = false;

			this.dc = this.dtFields.Columns.Add("Type", typeof(int));
			this.dc.AllowDBNull = false;

			this.dtFields.PrimaryKey = new DataColumn[] { this.dcFld_FldID };

			// Vierte DataTable - JoinTables
			this.dtJoinTables = this.ds.Tables.Add("JoinTables");

			this.dcJnTbl_TblJnID = this.dtJoinTables.Columns.Add("TableJoinID", typeof(int));
			this.dcJnTbl_TblJnID.ColumnMapping = MappingType.Attribute;
			this.dcJnTbl_TblJnID.AllowDBNull = false;

			this.dcJnTbl_TblID = this.dtJoinTables.Columns.Add("TableID", typeof(int));
			this.dcJnTbl_TblID.ColumnMapping = MappingType.Attribute;
			this.dcJnTbl_TblID.AllowDBNull = false;

			// Alias is required and stored as an attribute, next to the two ID attributes.
			this.dc = this.dtJoinTables.Columns.Add("Alias");
			this.dc.ColumnMapping = MappingType.Attribute;
			this.dc.AllowDBNull = false;

			this.dc = this.dtJoinTables.Columns.Add("JoinType", typeof(byte));
			this.dc.AllowDBNull = false;

			// JoinTableID and JoinColumnID may be null; foreign keys skip null child values, so a
			// join row with no parent join or join column still passes the constraints.
			this.dcJnTbl_JnTblID = this.dtJoinTables.Columns.Add("JoinTableID", typeof(int));
			this.dcJnTbl_JnClmID = this.dtJoinTables.Columns.Add("JoinColumnID", typeof(int));

			this.dtJoinTables.PrimaryKey = new DataColumn[] { this.dcJnTbl_TblJnID };

			// Fünfte DataTable - Conditions
			this.dtConditions = this.ds.Tables.Add("Conditions");

			this.dcCnd_TblJnID = this.dtConditions.Columns.Add("TableJoinID", typeof(int));
			this.dcCnd_TblJnID.ColumnMapping = MappingType.Attribute;
			this.dcCnd_TblJnID.AllowDBNull = false;

			this.dcCnd_FldID = this.dtConditions.Columns.Add("FieldID", typeof(int));
			this.dcCnd_FldID.ColumnMapping = MappingType.Attribute;
			this.dcCnd_FldID.AllowDBNull = false;

			// Condition holds a signed byte, so only values from -128 to 127 fit; JoinType above
			// is unsigned, from 0 to 255.
			this.dc = this.dtConditions.Columns.Add("Condition", typeof(sbyte));
			this.dc.AllowDBNull = false;

			this.dc = this.dtConditions.Columns.Add("Value1");
			this.dc.AllowDBNull = false;

			this.dc = this.dtConditions.Columns.Add("DisplayValue1");
			this.dc.AllowDBNull = false;

			// Value2 and DisplayValue2 are optional, unlike Value1 and DisplayValue1.
			this.dc = this.dtConditions.Columns.Add("Value2");
			this.dc = this.dtConditions.Columns.Add("DisplayValue2");

			// Relationen der DataTables

			// 'Tables' mit 'Fields'
			DataRelation dTables_Fields;
			// Each relation also puts a unique constraint on the parent column and a foreign key
			// on the child column. Where the parent already has a unique constraint from its
			// primary key, that constraint is reused, and the next line gives it a readable name.
			dTables_Fields = this.ds.Relations.Add("Tables_Fields", this.dcTbl_TblID, this.dcFld_TblID);
			dTables_Fields.ParentKeyConstraint.ConstraintName = "PK_Tables_TableID";

			// 'Tables' mit 'JoinTable'
			this.ds.Relations.Add("Tables_JoinTable", this.dcTbl_TblID, this.dcJnTbl_TblID);

			// 'JoinTables' mit 'JoinTables'
			DataRelation dJoinTables_JoinTables;
			// Self-relation: the JoinTableID of one join row refers to the TableJoinID of another,
			// so joins can chain; the parent join row must be added before its child.
			dJoinTables_JoinTables = this.ds.Relations.Add("JoinTables_JoinTables", this.dcJnTbl_TblJnID, this.dcJnTbl_JnTblID);
			dJoinTables_JoinTables.ParentKeyConstraint.ConstraintName = "PK_JoinTables_TableJoinID";

			// 'JoinTables' mit 'Conditions'
			this.ds.Relations.Add("JoinTables_Condition", this.dcJnTbl_TblJnID, this.dcCnd_TblJnID);

			// 'Fields' mit 'JoinTables' über JoinColumnID
			DataRelation dFields_JoinColumnID;
			// When JoinColumnID is set, it must refer to an existing FieldID.
			dFields_JoinColumnID = this.ds.Relations.Add("Fields_JoinColumnID", this.dcFld_FldID, this.dcJnTbl_JnClmID);
			dFields_JoinColumnID.ParentKeyConstraint.ConstraintName = "PK_Fields_FieldID";
            
			// 'Fields' mit 'Conditions' über FieldID
			this.ds.Relations.Add("Fields_CondFieldID", this.dcFld_FldID, this.dcCnd_FldID);

			// With enforcement on, adding rows out of order throws an InvalidConstraintException;
			// for example, adding a Fields row before its Tables row.
			this.ds.EnforceConstraints = true;
		}

		/// <summary>
		/// Five schema table objects, each constructed with a short string argument and created
		/// once per instance of this class.
		/// </summary>
		protected internal TabelleTable tbt = new TabelleTable("t");
		protected internal TablejoinTable tjt = new TablejoinTable("tj");
		protected internal BenutzerreportTable brt = new BenutzerreportTable("br");
		protected internal DatenbankfelderTable dft = new DatenbankfelderTable("df");
		protected internal FilterconditionTable fct = new FilterconditionTable("fc");

		/// <summary>
		/// Starts empty; any caller can read or set this public field.
		/// </summary>
		public string ExceptionMessage = "";
	}
}
