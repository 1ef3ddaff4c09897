using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using DatabaseLibrary.Base;

namespace DatabaseLibrary
{
	/// <summary>
	/// An extra column of a ZephirDataTable that the query does not deliver and that is never written
	/// back; one named "object" or "Objekt" (any case, whatever its type name) holds the program object of
	/// each row (ObjektIndex). Type names: "object" (default),
	/// "string", "int", "Int32", "decimal", "bool", "Byte", "DateTime", ... or a full type name.
	/// </summary>
	public class ColumnDescriptor
	{
		public readonly string Name;
		public readonly Type Type;

		public ColumnDescriptor(string Name) : this(Name, "object")
		{
		}

		public ColumnDescriptor(string Name, string TypeName)
		{
			this.Name = Name;
			this.Type = ResolveType(TypeName);
		}

		public ColumnDescriptor(string Name, Type Type)
		{
			this.Name = Name;
			this.Type = Type ?? typeof(object);
		}

		private static Type ResolveType(string TypeName)
		{
			switch ((TypeName ?? "object").Trim().ToLowerInvariant())
			{
				case "object": return typeof(object);
				case "string": return typeof(string);
				case "int": case "int32": case "integer": return typeof(int);
				case "long": case "int64": return typeof(long);
				case "short": case "int16": return typeof(short);
				case "byte": return typeof(byte);
				case "sbyte": return typeof(sbyte);
				case "bool": case "boolean": return typeof(bool);
				case "decimal": return typeof(decimal);
				case "double": return typeof(double);
				case "float": case "single": return typeof(float);
				case "datetime": case "date": return typeof(DateTime);
				case "byte[]": return typeof(byte[]);
			}
			return Type.GetType(TypeName, false, true) ?? Type.GetType("System." + TypeName, false, true) ?? typeof(object);
		}
	}

	/// <summary>
	/// The rows of a query held in memory with a cursor (First/Next/EOF, Locate, MoveTo). Values of
	/// the current row are read through the DataRecordEx getters and set through the indexers. With a
	/// table name and its key columns, Update writes the changes back: new rows are inserted (with
	/// AutoInc the server's new id is put into the key column), changed rows updated and deleted rows
	/// deleted. Extra columns (ColumnDescriptor), Hilfsfelder and columns the table does not have are
	/// never written.
	/// </summary>
	public class ZephirDataTable : DataRecordEx, IEnumerable
	{
		protected DB_Connection dbConn;
		private string tableName;
		private string sql;
		private string[] keys;
		private readonly ColumnDescriptor[] extra;
		private DataTable dataTable;
		internal List<DataRow> table = new List<DataRow>();
		private List<DataRow> deletedRows = new List<DataRow>();
		private readonly Dictionary<string, int> ordinals = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
		private List<string> hilfsfelder = new List<string>();
		private HashSet<string> tableColumns;
		private int cursor;
		private bool readStarted;
		internal int ref_count;
		private bool? autoInc;

		public ZephirDataTable(DB_Connection DbConn, string Sql) : this(DbConn, null, Sql, null, null)
		{
		}

		public ZephirDataTable(DB_Connection DbConn, string Sql, ColumnDescriptor[] ExtraColumns) : this(DbConn, null, Sql, ExtraColumns, null)
		{
		}

		public ZephirDataTable(DB_Connection DbConn, string TableName, string Sql) : this(DbConn, TableName, Sql, null, null)
		{
		}

		public ZephirDataTable(DB_Connection DbConn, string TableName, string Sql, ColumnDescriptor[] ExtraColumns, params string[] KeyColumns)
		{
			this.dbConn = DbConn;
			this.tableName = TableName;
			this.sql = Sql;
			this.extra = ExtraColumns ?? new ColumnDescriptor[0];
			this.keys = KeyColumns ?? new string[0];
			this.Load();
		}

		/// <summary>
		/// As above; AutoInc says whether the key column is AUTO_INCREMENT (see AutoInc) instead of asking the server.
		/// </summary>
		public ZephirDataTable(DB_Connection DbConn, string TableName, string Sql, ColumnDescriptor[] ExtraColumns, bool AutoInc, params string[] KeyColumns)
			: this(DbConn, TableName, Sql, ExtraColumns, KeyColumns)
		{
			this.autoInc = AutoInc;
		}

		/// <summary>
		/// All rows of a table or view (e.g. "schema.view") on the current connection
		/// (ConnectionHelper.CurrentDBConnection), or null when there is no connection or no such
		/// table.
		/// </summary>
		public static ZephirDataTable GetZdt(string TableOrView)
		{
			DB_Connection conn = Misc.ConnectionHelper.CurrentDBConnection;
			if (conn == null || string.IsNullOrEmpty(TableOrView))
				return null;
			try
			{
				conn.EnableExceptions();
				return new ZephirDataTable(conn, "SELECT * FROM " + TableOrView);
			}
			catch (ZephirException)
			{
				return null;
			}
		}

		#region loading

		private void Load()
		{
			this.dataTable = new DataTable(this.tableName ?? "query");
			this.dataTable.Locale = CultureInfo.InvariantCulture;
			this.table.Clear();
			this.deletedRows.Clear();
			this.ordinals.Clear();
			using (DataReaderEx r = this.dbConn.getResultReaderEx(this.sql))
			{
				for (int i = 0; i < r.FieldCount; i++)
					this.AddColumn(r.GetName(i), r.GetFieldType(i) ?? typeof(object));
				foreach (ColumnDescriptor cd in this.extra)
					this.AddColumn(cd.Name, IstObjektSpalte(cd.Name) ? typeof(object) : cd.Type);
				this.dataTable.BeginLoadData();
				int n = r.FieldCount;
				object[] values = new object[this.dataTable.Columns.Count];
				while (r.Read())
				{
					for (int i = 0; i < values.Length; i++)
						values[i] = i < n ? r.GetValue(i) : DBNull.Value;
					this.table.Add(this.dataTable.LoadDataRow(values, true));
				}
				this.dataTable.EndLoadData();
			}
			this.cursor = 0;
			this.readStarted = false;
			this.ref_count++;
		}

		private void AddColumn(string Name, Type Type)
		{
			string name = Name;
			for (int k = 1; this.dataTable.Columns.Contains(name); k++)
				name = Name + k.ToString(CultureInfo.InvariantCulture);
			DataColumn c = this.dataTable.Columns.Add(name, Type);
			c.AllowDBNull = true;
			if (!this.ordinals.ContainsKey(Name))
				this.ordinals.Add(Name, c.Ordinal);
			if (!this.ordinals.ContainsKey(name))
				this.ordinals.Add(name, c.Ordinal);
		}

		/// <summary>
		/// Reads the rows again with the same query; pending changes are dropped.
		/// </summary>
		public void Resync()
		{
			this.Load();
		}

		/// <summary>
		/// Reads the rows with a new query (same columns expected).
		/// </summary>
		public void Resync(string Sql)
		{
			this.sql = Sql;
			this.Load();
		}

		#endregion

		#region properties

		public DB_Connection Connection => this.dbConn;
		public string TableName => this.tableName;
		public string Sql => this.sql;
		public string[] KeyColumns => this.keys;

		/// <summary>
		/// True when the (single) key column is AUTO_INCREMENT: Update leaves it out of an INSERT when
		/// it is empty and puts the new id into it. Unless a caller sets it, the server's table
		/// definition says so (asked once, when first needed).
		/// </summary>
		public bool AutoInc
		{
			get
			{
				if (this.autoInc == null)
					this.autoInc = this.KeyIsAutoIncrement();
				return this.autoInc.Value;
			}
			set { this.autoInc = value; }
		}

		private bool KeyIsAutoIncrement()
		{
			if (string.IsNullOrEmpty(this.tableName) || this.keys.Length != 1 || this.dbConn == null)
				return false;
			string name = this.tableName.Replace("`", "").Trim();
			string schema = null;
			int dot = name.LastIndexOf('.');
			if (dot > 0)
			{
				schema = name.Substring(0, dot);
				name = name.Substring(dot + 1);
			}
			object n = this.dbConn.getScalar("SELECT COUNT(*) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA=COALESCE(?, DATABASE())"
				+ " AND LOWER(TABLE_NAME)=LOWER(?) AND LOWER(COLUMN_NAME)=LOWER(?) AND EXTRA LIKE '%auto_increment%'",
				new Parameter("TABLE_SCHEMA", schema), new Parameter("TABLE_NAME", name), new Parameter("COLUMN_NAME", this.keys[0]));
			return n != null && Convert.ToInt64(n, CultureInfo.InvariantCulture) > 0;
		}

		public string[] PrimaryKey
		{
			get { return this.keys; }
			set { this.keys = value ?? new string[0]; }
		}

		public int RowCount => this.table.Count;
		public List<DataRow> Rows => this.table;
		public DataColumnCollection Columns => this.dataTable.Columns;
		public DataTable DataTable => this.dataTable;
		public override int FieldCount => this.dataTable.Columns.Count;
		public int ColumnCount => this.dataTable.Columns.Count;

		/// <summary>
		/// Index of the extra column "object" or "Objekt" (the program object of the row), or -1.
		/// </summary>
		public int ObjektIndex
		{
			get
			{
				foreach (ColumnDescriptor cd in this.extra)
					if (IstObjektSpalte(cd.Name))
						return this.ordinals[cd.Name];
				return -1;
			}
		}

		private static bool IstObjektSpalte(string Name) => string.Equals(Name, "object", StringComparison.OrdinalIgnoreCase) || string.Equals(Name, "Objekt", StringComparison.OrdinalIgnoreCase);

		/// <summary>
		/// Columns the query delivers that are not written back (from joined tables).
		/// </summary>
		public List<string> Hilfsfelder => this.hilfsfelder;

		public void SetHilfsfelder(IEnumerable<string> Felder)
		{
			List<string> list = new List<string>();
			if (Felder != null)
				list.AddRange(Felder);
			this.hilfsfelder = list;
		}

		#endregion

		#region cursor

		public int Cursor => this.cursor;
		public bool EOF => this.cursor >= this.table.Count;
		public bool BOF => this.cursor < 0 || this.table.Count == 0;

		public void First()
		{
			this.cursor = 0;
			this.readStarted = false;
		}

		public void Last()
		{
			this.cursor = this.table.Count - 1;
			this.readStarted = true;
		}

		public override bool Next()
		{
			if (this.cursor < this.table.Count)
				this.cursor++;
			this.readStarted = true;
			return !this.EOF;
		}

		public bool Prior()
		{
			if (this.cursor >= 0)
				this.cursor--;
			return this.cursor >= 0;
		}

		/// <summary>
		/// Reader style walk: the first call stays on the first row, each later call moves on.
		/// </summary>
		public bool Read()
		{
			if (!this.readStarted)
			{
				this.readStarted = true;
				return !this.EOF && this.cursor >= 0;
			}
			return this.Next();
		}

		/// <summary>
		/// Moves to row Index; false (cursor unchanged) when there is no such row.
		/// </summary>
		public bool MoveTo(int Index)
		{
			if (Index < 0 || Index >= this.table.Count)
				return false;
			this.cursor = Index;
			this.readStarted = true;
			return true;
		}

		private static bool Same(object A, string B)
		{
			if (A == null || A is DBNull)
				return B == null;
			return string.Equals(DbTools.DBValueToString(A), B, StringComparison.OrdinalIgnoreCase);
		}

		private static string Text(object V) => V == null || V is DBNull ? null : DbTools.DBValueToString(V);

		private int Find(int From, string[] Cols, object[] Values)
		{
			int[] idx = new int[Cols.Length];
			for (int k = 0; k < Cols.Length; k++)
				idx[k] = this.GetOrdinal(Cols[k]);
			for (int i = Math.Max(0, From); i < this.table.Count; i++)
			{
				bool ok = true;
				for (int k = 0; k < idx.Length && ok; k++)
					ok = Same(this.table[i][idx[k]], Text(Values[k]));
				if (ok)
					return i;
			}
			return -1;
		}

		private bool LocateFrom(int From, string[] Cols, object[] Values)
		{
			int i = this.Find(From, Cols, Values);
			if (i < 0)
				return false;
			this.cursor = i;
			this.readStarted = true;
			return true;
		}

		/// <summary>
		/// Moves to the first row whose column has the value (compared as text, case-insensitive);
		/// false, cursor unchanged, when there is none.
		/// </summary>
		public bool Locate(string Column, object Value) => this.LocateFrom(0, new[] { Column }, new[] { Value });

		/// <summary>
		/// As Locate, searching after the current row.
		/// </summary>
		public bool LocateNext(string Column, object Value) => this.LocateFrom(this.cursor + 1, new[] { Column }, new[] { Value });

		/// <summary>
		/// As Locate, with several columns that must all match.
		/// </summary>
		public bool LocateEx(string[] Columns, object[] Values) => this.LocateFrom(0, Columns, Values);

		/// <summary>
		/// As LocateEx with one column (the same as Locate).
		/// </summary>
		public bool LocateEx(string Column, object Value) => this.LocateFrom(0, new[] { Column }, new[] { Value });

		#endregion

		#region values

		private DataRow CurrentRow
		{
			get
			{
				if (this.cursor < 0 || this.cursor >= this.table.Count)
					throw new InvalidOperationException(ErrMsg.WRONG_INDEX + " (Cursor " + this.cursor + ", " + this.table.Count + " Zeilen)");
				return this.table[this.cursor];
			}
		}

		public override string GetName(int I) => this.dataTable.Columns[I].ColumnName;
		public override Type GetFieldType(int I) => this.dataTable.Columns[I].DataType;

		public override int GetOrdinal(string Name)
		{
			int i;
			if (this.ordinals.TryGetValue(Name, out i))
				return i;
			int dot = Name.LastIndexOf('.');
			if (dot >= 0 && this.ordinals.TryGetValue(Name.Substring(dot + 1), out i))
				return i;
			throw new IndexOutOfRangeException(ErrMsg.WRONG_INDEX + " " + Name);
		}

		public override bool HasField(string Name) => this.ordinals.ContainsKey(Name);

		public override object GetValue(int I) => this.CurrentRow[I];

		public override object this[int I]
		{
			get { return this.CurrentRow[I]; }
			set { SetValue(this.CurrentRow, I, value); }
		}

		public override object this[string Name]
		{
			get { return this.CurrentRow[this.GetOrdinal(Name)]; }
			set { SetValue(this.CurrentRow, this.GetOrdinal(Name), value); }
		}

		/// <summary>The value in row Row, column Column (independent of the cursor).</summary>
		public object this[int Row, int Column] => this.table[Row][Column];

		/// <summary>
		/// Sets a value, converted to the column's type (null: NULL, ZephirDate: its date, enum: its
		/// number). The row counts as changed only when the value differs.
		/// </summary>
		internal static void SetValue(DataRow Row, int I, object Value)
		{
			DataColumn c = Row.Table.Columns[I];
			object v = Value;
			if (v == null)
				v = DBNull.Value;
			else if (v is ZephirDate z)
				v = z.Date;
			if (!(v is DBNull) && c.DataType != typeof(object) && !c.DataType.IsInstanceOfType(v))
			{
				if (v is Enum)
					v = Convert.ToInt64(v, CultureInfo.InvariantCulture);
				if (c.DataType == typeof(string))
					v = DbTools.DBValueToString(v);
				else if (v is string s && (c.DataType == typeof(decimal) || c.DataType == typeof(double) || c.DataType == typeof(float)))
					v = Convert.ChangeType(DbTools.ToDecimal(s), c.DataType, CultureInfo.InvariantCulture);
				else if (v is IConvertible)
					v = Convert.ChangeType(v, c.DataType, CultureInfo.InvariantCulture);
			}
			object old = Row[I];
			if (old.Equals(v))
				return;
			Row[I] = v;
		}

		public bool IsNull_or_DBNull(int I) => this.IsDBNull(I);

		/// <summary>
		/// True when row Index is new (not yet in the database).
		/// </summary>
		public bool IsNew(int Index) => this.table[Index].RowState == DataRowState.Added;

		/// <summary>
		/// Whether the current row was added and not saved yet.
		/// </summary>
		public bool IsNew() => this.IsNew(this.cursor);

		/// <summary>
		/// Only a diagnostic switch: when set, callers may save although a check reported a problem.
		/// </summary>
		public bool Fehlerdiagnose_SpeichernErlauben { get; set; }

		public ZephirDataRow CurrentDataRow => new ZephirDataRow(this, this.CurrentRow);

		public ZephirDataRow GetDataRow(int Index) => new ZephirDataRow(this, this.table[Index]);

		internal int IndexOf(DataRow Row) => this.table.IndexOf(Row);

		#endregion

		#region rows

		/// <summary>
		/// Appends an empty row and moves the cursor to it; Update inserts it.
		/// </summary>
		public void AddRow()
		{
			DataRow r = this.dataTable.NewRow();
			this.dataTable.Rows.Add(r);
			this.table.Add(r);
			this.cursor = this.table.Count - 1;
			this.readStarted = true;
			this.ref_count++;
		}

		/// <summary>
		/// Inserts an empty row at position Index (0 = first; past the end appends) and moves the
		/// cursor to it; Update inserts it.
		/// </summary>
		public void InsertRow(int Index)
		{
			DataRow r = this.dataTable.NewRow();
			this.dataTable.Rows.Add(r);
			Index = Math.Max(0, Math.Min(Index, this.table.Count));
			this.table.Insert(Index, r);
			this.cursor = Index;
			this.readStarted = true;
			this.ref_count++;
		}

		/// <summary>
		/// As AddRow; returns the new row.
		/// </summary>
		public ZephirDataRow AddDataRow()
		{
			this.AddRow();
			return this.CurrentDataRow;
		}

		/// <summary>
		/// Appends a row with the values of Row (e.g. a row of this table moved to the end) and moves the
		/// cursor to it; returns the new row.
		/// </summary>
		public ZephirDataRow AddDataRow(ZephirDataRow Row)
		{
			object[] werte = Row.Row.ItemArray;
			this.AddRow();
			this.CurrentRow.ItemArray = werte;
			return this.CurrentDataRow;
		}

		/// <summary>
		/// Inserts a copy of the current row (as a new row) right after it and moves the cursor to the
		/// copy.
		/// </summary>
		public void DuplicateRow()
		{
			DataRow src = this.CurrentRow;
			DataRow r = this.dataTable.NewRow();
			r.ItemArray = src.ItemArray;
			this.dataTable.Rows.Add(r);
			this.table.Insert(this.cursor + 1, r);
			this.cursor++;
			this.readStarted = true;
			this.ref_count++;
		}

		/// <summary>
		/// A copy with the same query, table, keys and rows (values and row states) and the cursor on
		/// the first row.
		/// </summary>
		public ZephirDataTable Clone()
		{
			ZephirDataTable c = (ZephirDataTable)this.MemberwiseClone();
			c.dataTable = this.dataTable.Clone();
			c.table = new List<DataRow>();
			c.hilfsfelder = new List<string>(this.hilfsfelder);
			c.deletedRows = new List<DataRow>();
			foreach (DataRow r in this.table)
			{
				c.dataTable.ImportRow(r);
				c.table.Add(c.dataTable.Rows[c.dataTable.Rows.Count - 1]);
			}
			foreach (DataRow r in this.deletedRows)
			{
				c.dataTable.ImportRow(r);
				c.deletedRows.Add(c.dataTable.Rows[c.dataTable.Rows.Count - 1]);
			}
			c.cursor = 0;
			c.readStarted = false;
			return c;
		}

		/// <summary>
		/// An empty table of the same columns, table and keys on the given connection; rows added to it
		/// are inserted by Update.
		/// </summary>
		public ZephirDataTable CreateTemplate(DB_Connection DbConn)
		{
			ZephirDataTable c = this.Clone();
			c.dbConn = DbConn ?? this.dbConn;
			c.Clear();
			c.tableColumns = null;
			return c;
		}

		/// <summary>
		/// Marks the current row deleted: it leaves the table and Update deletes it in the database.
		/// </summary>
		public void DeleteRow()
		{
			this.DeleteRow(this.cursor);
		}

		public void DeleteRow(int Index)
		{
			DataRow r = this.table[Index];
			this.table.RemoveAt(Index);
			if (r.RowState == DataRowState.Added)
				this.dataTable.Rows.Remove(r);
			else
			{
				r.Delete();
				this.deletedRows.Add(r);
			}
			if (this.cursor > Index || this.cursor >= this.table.Count)
				this.cursor--;
			if (this.cursor < 0 && this.table.Count > 0)
				this.cursor = 0;
			this.ref_count++;
		}

		internal void DeleteRow(DataRow Row)
		{
			int i = this.table.IndexOf(Row);
			if (i >= 0)
				this.DeleteRow(i);
		}

		public void DeleteAllRows()
		{
			while (this.table.Count > 0)
				this.DeleteRow(this.table.Count - 1);
			this.cursor = 0;
		}

		/// <summary>
		/// Takes the current row out of the table without touching the database.
		/// </summary>
		public void RemoveRow()
		{
			this.RemoveRow(this.cursor);
		}

		public void RemoveRow(int Index)
		{
			DataRow r = this.table[Index];
			this.table.RemoveAt(Index);
			this.dataTable.Rows.Remove(r);
			if (this.cursor > Index)
				this.cursor--;
			if (this.cursor < 0 && this.table.Count > 0)
				this.cursor = 0;
			this.ref_count++;
		}

		/// <summary>
		/// Empties the table in memory (the database is not touched).
		/// </summary>
		public void Clear()
		{
			this.table.Clear();
			this.deletedRows.Clear();
			this.dataTable.Rows.Clear();
			this.cursor = 0;
			this.readStarted = false;
			this.ref_count++;
		}

		/// <summary>
		/// Moves a row to another place in the order.
		/// </summary>
		public void MoveRow(int From, int To)
		{
			DataRow r = this.table[From];
			this.table.RemoveAt(From);
			if (To > this.table.Count)
				To = this.table.Count;
			if (To > From)
				To--;
			this.table.Insert(Math.Max(0, To), r);
			this.ref_count++;
		}

		public bool IsTableModified()
		{
			if (this.deletedRows.Count > 0)
				return true;
			foreach (DataRow r in this.table)
				if (r.RowState != DataRowState.Unchanged)
					return true;
			return false;
		}

		public IEnumerator GetEnumerator() => new ZDT_Enumerator(this);

		#endregion

		#region update

		private bool Writable(DataColumn C)
		{
			foreach (ColumnDescriptor cd in this.extra)
				if (string.Equals(cd.Name, C.ColumnName, StringComparison.OrdinalIgnoreCase))
					return false;
			foreach (string h in this.hilfsfelder)
				if (string.Equals(h, C.ColumnName, StringComparison.OrdinalIgnoreCase))
					return false;
			if (this.tableColumns == null)
			{
				this.tableColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
				using (DataReaderEx r = this.dbConn.getResultReaderEx("SELECT * FROM " + this.tableName + " WHERE FALSE"))
					for (int i = 0; i < r.FieldCount; i++)
						this.tableColumns.Add(r.GetName(i));
			}
			return this.tableColumns.Contains(C.ColumnName);
		}

		private string KeyWhere(DataRow Row, List<Parameter> Parms)
		{
			StringBuilder sb = new StringBuilder();
			foreach (string k in this.keys)
			{
				if (sb.Length > 0)
					sb.Append(" AND ");
				object v = Row[this.GetOrdinal(k), Row.RowState == DataRowState.Deleted || Row.HasVersion(DataRowVersion.Original) ? DataRowVersion.Original : DataRowVersion.Current];
				if (v is DBNull)
					sb.Append('`').Append(k).Append("` IS NULL");
				else
				{
					sb.Append('`').Append(k).Append("`=?");
					Parms.Add(new Parameter(k, v));
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Writes the changes in its own transaction (nested in a running one); false when there was
		/// nothing to write.
		/// </summary>
		public bool Update()
		{
			return this.Update(true);
		}

		/// <summary>
		/// Writes the changes to the table; with Transaktion they go in one transaction (nested in a
		/// running one), without, each statement on its own (or in the caller's transaction). False
		/// when there was nothing to write (no row added, changed or deleted).
		/// </summary>
		public bool Update(bool Transaktion)
		{
			if (!this.IsTableModified())
				return false;
			if (string.IsNullOrEmpty(this.tableName) || this.keys.Length == 0)
				throw new ZephirIllegalOperationException(Misc.Sprachtools2.Translate("Die Tabelle kann ohne Tabellenname und Schlüssel nicht gespeichert werden."));
			if (Transaktion)
				this.dbConn.BeginTransaction();
			try
			{
				foreach (DataRow r in this.deletedRows)
				{
					List<Parameter> p = new List<Parameter>();
					string where = this.KeyWhere(r, p);
					this.dbConn.nonquery("DELETE FROM " + this.tableName + " WHERE " + where, p.ToArray());
				}
				foreach (DataRow r in this.table)
				{
					if (r.RowState == DataRowState.Added)
						this.Insert(r);
					else if (r.RowState == DataRowState.Modified)
					{
						List<Parameter> set = new List<Parameter>();
						foreach (DataColumn c in this.dataTable.Columns)
							if (!Equals(r[c, DataRowVersion.Original], r[c, DataRowVersion.Current]) && this.Writable(c))
								set.Add(new Parameter(c.ColumnName, r[c]));
						if (set.Count == 0)
							continue;
						List<Parameter> kp = new List<Parameter>();
						string where = this.KeyWhere(r, kp);
						StringBuilder sb = new StringBuilder("UPDATE " + this.tableName + " SET ");
						for (int i = 0; i < set.Count; i++)
							sb.Append(i > 0 ? "," : "").Append('`').Append(set[i].Name).Append("`=?");
						set.AddRange(kp);
						this.dbConn.nonquery(sb.Append(" WHERE ").Append(where).ToString(), set.ToArray());
					}
				}
				if (Transaktion)
					this.dbConn.Commit();
			}
			catch
			{
				if (Transaktion)
					this.dbConn.Rollback();
				throw;
			}
			this.deletedRows.Clear();
			this.dataTable.AcceptChanges();
			return true;
		}

		private void Insert(DataRow R)
		{
			List<Parameter> values = new List<Parameter>();
			string autoKey = this.keys.Length == 1 && this.AutoInc ? this.keys[0] : null;
			foreach (DataColumn c in this.dataTable.Columns)
			{
				if (!this.Writable(c))
					continue;
				object v = R[c];
				if (autoKey != null && string.Equals(c.ColumnName, autoKey, StringComparison.OrdinalIgnoreCase)
					&& (v is DBNull || Convert.ToInt64(v, CultureInfo.InvariantCulture) == 0))
					continue;
				if (v is DBNull)
					continue;
				values.Add(new Parameter(c.ColumnName, v));
			}
			if (values.Count == 0)
			{
				this.dbConn.nonquery("INSERT INTO " + this.tableName + " () VALUES ()");
				if (autoKey != null)
					R[this.GetOrdinal(autoKey)] = Convert.ChangeType(this.dbConn.getScalar("SELECT LAST_INSERT_ID()"), this.GetFieldType(this.GetOrdinal(autoKey)), CultureInfo.InvariantCulture);
				return;
			}
			int id = this.dbConn.InsertValues_ID(this.tableName, values.ToArray());
			if (autoKey != null && id != 0)
			{
				int k = this.GetOrdinal(autoKey);
				R[k] = Convert.ChangeType(id, this.GetFieldType(k) == typeof(object) ? typeof(int) : this.GetFieldType(k), CultureInfo.InvariantCulture);
			}
		}

		#endregion
	}

	/// <summary>
	/// A ZephirDataTable from the newer parts of the program.
	/// </summary>
	public class FenvitoDataTable : ZephirDataTable
	{
		public FenvitoDataTable(DB_Connection DbConn, string Sql) : base(DbConn, Sql) { }
		public FenvitoDataTable(DB_Connection DbConn, string Sql, ColumnDescriptor[] ExtraColumns) : base(DbConn, Sql, ExtraColumns) { }
		public FenvitoDataTable(DB_Connection DbConn, string TableName, string Sql) : base(DbConn, TableName, Sql) { }
		public FenvitoDataTable(DB_Connection DbConn, string TableName, string Sql, ColumnDescriptor[] ExtraColumns, params string[] KeyColumns)
			: base(DbConn, TableName, Sql, ExtraColumns, KeyColumns) { }
	}

	/// <summary>
	/// One row of a ZephirDataTable, independent of the table's cursor.
	/// </summary>
	public class ZephirDataRow : DataRecordEx
	{
		private readonly ZephirDataTable zdt;
		private readonly DataRow row;

		public ZephirDataRow(ZephirDataTable Table, DataRow Row)
		{
			this.zdt = Table;
			this.row = Row;
		}

		public ZephirDataTable Table => this.zdt;
		public DataRow Row => this.row;

		/// <summary>
		/// The row's place in the table (-1 once it left the table).
		/// </summary>
		public int Cursor => this.zdt.IndexOf(this.row);

		public int ObjektIndex => this.zdt.ObjektIndex;
		public bool IsNew => this.row.RowState == DataRowState.Added || this.row.RowState == DataRowState.Detached;

		public override int FieldCount => this.zdt.FieldCount;
		public override string GetName(int I) => this.zdt.GetName(I);
		public override Type GetFieldType(int I) => this.zdt.GetFieldType(I);
		public override int GetOrdinal(string Name) => this.zdt.GetOrdinal(Name);
		public override bool HasField(string Name) => this.zdt.HasField(Name);
		public override object GetValue(int I) => this.row[I];

		public override object this[int I]
		{
			get { return this.row[I]; }
			set { ZephirDataTable.SetValue(this.row, I, value); }
		}

		public override object this[string Name]
		{
			get { return this.row[this.GetOrdinal(Name)]; }
			set { ZephirDataTable.SetValue(this.row, this.GetOrdinal(Name), value); }
		}

		/// <summary>
		/// Takes back the row's changes mark: Update will not write it (values stay as they are).
		/// </summary>
		public void SetRowUnmodified()
		{
			this.row.AcceptChanges();
		}

		/// <summary>
		/// Marks the row deleted in its table (Update deletes it in the database).
		/// </summary>
		public void Delete()
		{
			this.zdt.DeleteRow(this.row);
		}
	}
}
