using System;
using System.Data.Odbc;
using DatabaseLibrary.Dal;

namespace DatabaseLibrary
{
	/// <summary>
	/// One named value for a statement: a column of InsertValues/UpdateValues/InsertSelect, or a
	/// placeholder ("?" by position, "@Name" by name) of a query. The value is sent to the server as a
	/// parameter, never pasted into the SQL text; only DBValue (verbatim SQL) and DBDefaultValue (the
	/// keyword DEFAULT) are written into the statement.
	/// </summary>
	public class Parameter
	{
		private string name;
		private object value;
		private OdbcType type;
		private bool hasType;

		public Parameter(string Name, object Value)
		{
			this.name = Name ?? "";
			this.value = Value;
		}

		public Parameter(string Name, object Value, OdbcType Type) : this(Name, Value)
		{
			this.type = Type;
			this.hasType = true;
		}

		public Parameter(TableColumn Column, object Value) : this(Column.ColumnName, Value)
		{
		}

		public Parameter(TableColumn Column, object Value, OdbcType Type) : this(Column.ColumnName, Value, Type)
		{
		}

		/// <summary>
		/// The column or placeholder name as given (a leading '@' is kept).
		/// </summary>
		public string Name
		{
			get { return name; }
			set { name = value ?? ""; }
		}

		/// <summary>
		/// The name without a leading '@', i.e. the column name.
		/// </summary>
		public string ColumnName
		{
			get { return name.StartsWith("@") ? name.Substring(1) : name; }
		}

		public object Value
		{
			get { return value; }
			set { this.value = value; }
		}

		public OdbcType Type
		{
			get { return type; }
		}

		public bool HasType
		{
			get { return hasType; }
		}

		/// <summary>
		/// True when the value is SQL text (DBValue, DBDefaultValue) rather than data.
		/// </summary>
		internal bool IsSqlText
		{
			get { return value is DBValue || value is DBDefaultValue; }
		}

		/// <summary>
		/// The value as the client library takes it: null becomes DBNull, ZephirDate its DateTime, an
		/// enum its number, and an OdbcType given with the parameter is applied.
		/// </summary>
		internal object DbValue
		{
			get
			{
				object v = value;
				if (v == null || v is DBNull)
					return DBNull.Value;
				if (v is ZephirDate zd)
					v = zd.IsNull ? (object)DBNull.Value : zd.Date;
				else if (v is Enum)
					v = Convert.ToInt32(v);
				if (v is DBNull || !hasType)
					return v;
				switch (type)
				{
					case OdbcType.Int: return Convert.ToInt32(v);
					case OdbcType.BigInt: return Convert.ToInt64(v);
					case OdbcType.SmallInt: return Convert.ToInt16(v);
					case OdbcType.TinyInt: return Convert.ToByte(v);
					case OdbcType.Bit: return Convert.ToBoolean(v) ? 1 : 0;
					case OdbcType.Decimal:
					case OdbcType.Numeric: return Convert.ToDecimal(v);
					case OdbcType.Double: return Convert.ToDouble(v);
					case OdbcType.Real: return Convert.ToSingle(v);
					case OdbcType.Date:
					case OdbcType.DateTime:
					case OdbcType.SmallDateTime:
					case OdbcType.Timestamp: return v is DateTime ? v : Convert.ToDateTime(v);
					case OdbcType.Char:
					case OdbcType.NChar:
					case OdbcType.VarChar:
					case OdbcType.NVarChar:
					case OdbcType.Text:
					case OdbcType.NText: return v is string ? v : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
					default: return v;
				}
			}
		}

		public override string ToString()
		{
			return name + "=" + (value ?? "NULL");
		}
	}
}
