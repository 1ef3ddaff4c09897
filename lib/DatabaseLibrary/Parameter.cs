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
		/// <summary>
		/// Name, value and (when given) type of the parameter.
		/// </summary>
		public readonly OdbcParameter odbcparm;
		private bool hasType;
		private bool nullable;

		public Parameter(string Name, object value)
		{
			this.odbcparm = new OdbcParameter();
			this.odbcparm.ParameterName = Name ?? "";
			this.odbcparm.Value = value;
		}

		/// <summary>
		/// A column without a value: InsertSelect takes it from the source row.
		/// </summary>
		public Parameter(string Name) : this(Name, null)
		{
		}

		public Parameter(string Name, System.Data.DbType Type, object Value) : this(Name, Value, ToOdbcType(Type))
		{
		}

		private static OdbcType ToOdbcType(System.Data.DbType Type)
		{
			switch (Type)
			{
				case System.Data.DbType.Int16: return OdbcType.SmallInt;
				case System.Data.DbType.Int32: return OdbcType.Int;
				case System.Data.DbType.Int64: return OdbcType.BigInt;
				case System.Data.DbType.Byte: return OdbcType.TinyInt;
				case System.Data.DbType.Boolean: return OdbcType.Bit;
				case System.Data.DbType.Decimal:
				case System.Data.DbType.Currency: return OdbcType.Decimal;
				case System.Data.DbType.Double: return OdbcType.Double;
				case System.Data.DbType.Single: return OdbcType.Real;
				case System.Data.DbType.Date: return OdbcType.Date;
				case System.Data.DbType.DateTime:
				case System.Data.DbType.DateTime2: return OdbcType.DateTime;
				case System.Data.DbType.Time: return OdbcType.Time;
				case System.Data.DbType.Binary: return OdbcType.VarBinary;
				case System.Data.DbType.Guid: return OdbcType.UniqueIdentifier;
				default: return OdbcType.NVarChar;
			}
		}

		public Parameter(string Name, object Value, OdbcType Type) : this(Name, Value)
		{
			this.odbcparm.OdbcType = Type;
			this.odbcparm.Value = Value;
			this.hasType = true;
		}

		/// <summary>
		/// With Nullable the column takes NULL, so 0 or DBNull go as NULL.
		/// </summary>
		public Parameter(string Name, object Value, OdbcType Type, bool Nullable) : this(Name, Value, Type)
		{
			this.nullable = Nullable;
			this.odbcparm.IsNullable = Nullable;
		}

		public Parameter(TableColumn Column, object Value) : this(Column.ColumnName, Value)
		{
		}

		public Parameter(TableColumn Column, object Value, OdbcType Type) : this(Column.ColumnName, Value, Type)
		{
		}

		public Parameter(TableColumn Column, object Value, OdbcType Type, bool Nullable) : this(Column.ColumnName, Value, Type, Nullable)
		{
		}

		private string name => this.odbcparm.ParameterName ?? "";
		private object value => this.odbcparm.Value;

		/// <summary>
		/// The column or placeholder name as given (a leading '@' is kept).
		/// </summary>
		public string Name
		{
			get { return name; }
			set { this.odbcparm.ParameterName = value ?? ""; }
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
			get { return this.odbcparm.Value; }
			set { this.odbcparm.Value = value; }
		}

		public OdbcType Type
		{
			get { return this.odbcparm.OdbcType; }
		}

		public bool Nullable
		{
			get { return nullable; }
		}

		public bool HasType
		{
			get { return hasType; }
		}

		/// <summary>
		/// True when the value is SQL text (DBValue, DBDefaultValue, a Dal expression such as
		/// Functions.DateAndTime) rather than data.
		/// </summary>
		internal bool IsSqlText
		{
			get { return value is DBValue || value is DBDefaultValue || value is Dal.Expression; }
		}

		/// <summary>
		/// The value as the client library takes it: null becomes DBNull, ZephirDate its DateTime (its date for a column that is no time column), an
		/// enum or an EnumWrapper value (e.g. DatevSchema for eDatenTyp) its number, a data record (IDatabaseRow, e.g. a Kostenstelle passed for KostenstelleID) a MehrsprachenText (passed for TextID) or a unit (Einheit, passed for …WE/…EID) its ID,
		/// and an OdbcType given with the parameter is applied.
		/// </summary>
		private bool Zeitspalte
		{
			get
			{
				string name = this.odbcparm.ParameterName.TrimStart('@', '?');
				return name.StartsWith("time", StringComparison.OrdinalIgnoreCase) || name.StartsWith("datetime", StringComparison.OrdinalIgnoreCase)
					|| name.IndexOf("zeit", StringComparison.OrdinalIgnoreCase) >= 0 || Array.Exists(Zeitpunkte, z => z.Equals(name, StringComparison.OrdinalIgnoreCase));
			}
		}

		/// <summary>
		/// Date columns of a moment the code takes from the clock or the user and shows with its time or orders by: a BDE booking's or a
		/// withdrawal's entry, a calculation's last run (the newest is taken), a session's end (Beendet am …), a cash book's opening and
		/// closing, a vehicle's reminder.
		/// </summary>
		private static readonly string[] Zeitpunkte = { "dateEintrag", "dateLetzteKalk", "dateEnde", "dateEroeffnet", "dateAbgeschlossen", "dateErinnerungsdatum" };

		internal object DbValue
		{
			get
			{
				object v = value;
				if (v == null || v is DBNull)
					return DBNull.Value;
				// a ZephirDate keeps the time it was made from: a time column (time…, datetime…, …zeit…, e.g. dateErinnerungUhrzeit, or a moment's) takes it, a date column its date
				if (v is ZephirDate zd)
					v = zd.IsNull ? DBNull.Value : Zeitspalte ? zd.Date : zd.Date.Date;
				else if (v is Enum)
					v = Convert.ToInt32(v);
				else if (v is WindowsControlLibrary.Base.EnumWrapper ew)
					v = ew.ID;
				else if (v is IDatabaseRow row)
					v = row.ID;
				else if (v is WindowsControlLibrary.SpecialControls.MehrsprachenText text)
					v = text.ID;
				else if (v is WindowsControlLibrary.SpecialControls.Einheiten.Einheit einheit)
					v = einheit.ID;
				else if (v is WindowsControlLibrary.Base.EnumWrapper wert)
					v = wert.ID;
				else if (v is WindowsControlLibrary.LaufendeNummern.LaufendeNummer nr)
					v = nr.Nummer;
				if (nullable && !(v is DBNull) && !(v is string) && IsZero(v))
					return DBNull.Value;
				if (v is DBNull || !hasType)
					return v;
				switch (this.odbcparm.OdbcType)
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

		private static bool IsZero(object V)
		{
			try
			{
				return V is IConvertible && !(V is DateTime) && Convert.ToDecimal(V, System.Globalization.CultureInfo.InvariantCulture) == 0m;
			}
			catch (FormatException) { return false; }
			catch (InvalidCastException) { return false; }
		}

		public override string ToString()
		{
			return name + "=" + (value ?? "NULL");
		}
	}
}

namespace DatabaseLibrary
{
	/// <summary>
	/// A growing list of parameters for InsertValues/UpdateValues; it stands wherever a Parameter[]
	/// is asked for.
	/// </summary>
	public class ParameterArray : System.Collections.Generic.List<Parameter>
	{
		public ParameterArray()
		{
		}

		public ParameterArray(params Parameter[] Parameters) : base(Parameters ?? new Parameter[0])
		{
		}

		/// <summary>Nimmt einen Parameter auf; null (nichts zu schreiben, z. B. ein leerer Text) wird übergangen.</summary>
		public new void Add(Parameter P) { if (P != null) base.Add(P); }

		public void AddRange(params Parameter[] Parameters)
		{
			if (Parameters != null)
				base.AddRange(Parameters);
		}

		public static implicit operator Parameter[](ParameterArray A)
		{
			return A == null ? null : A.ToArray();
		}
	}
}
