using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace DatabaseLibrary
{
	/// <summary>
	/// One row of a result, its columns read by index or name. The Nullsafe getters give a default
	/// (0, "", 0m) for NULL, and so do GetDecimal and GetInt32 (a new row's unset amount or number); GetZephirDate
	/// gives null for NULL and for the empty date.
	/// </summary>
	public interface IDataRecordEx : IDataRecord
	{
		bool IsDBNull(string Name);
		object GetValue(string Name);
		string GetString(string Name);
		int GetInt32(string Name);
		short GetInt16(string Name);
		long GetInt64(string Name);
		byte GetByte(string Name);
		sbyte GetSByte(int I);
		sbyte GetSByte(string Name);
		bool GetBoolean(string Name);
		decimal GetDecimal(string Name);
		double GetDouble(string Name);
		float GetFloat(string Name);
		char GetChar(string Name);
		DateTime GetDateTime(string Name);
		ZephirDate GetZephirDate(int I);
		ZephirDate GetZephirDate(string Name);
		FenvitoDate GetFenvitoDate(int I);
		FenvitoDate GetFenvitoDate(string Name);
		int GetNullsafeInt(int I);
		int GetNullsafeInt(string Name);
		int GetNullsafeInt(string Name, int Default);
		int? GetNullableInt(string Name);
		string GetNullsafeString(int I);
		string GetNullsafeString(string Name);
		decimal GetNullsafeDecimal(int I);
		decimal GetNullsafeDecimal(string Name);
		double GetNullsafeDouble(string Name);
		bool GetNullsafeBoolean(string Name);
		DateTime GetNullsafeDateTime(string Name);
		DateTime GetNullsafeDateTime(string Name, DateTime Default);
		byte[] GetBytes(string Name);
		bool HasField(string Name);
		int TryGetOrdinal(string Name);
		byte[] GetArray(int I);
		byte[] GetArray(string Name);
		System.IO.MemoryStream GetStream(int I);
		System.IO.MemoryStream GetStream(string Name);
	}

	public interface IDataReaderEx : IDataReader, IDataRecordEx
	{
		/// <summary>
		/// Number of rows of the result.
		/// </summary>
		int Rows { get; }
		bool HasRows { get; }
	}

	/// <summary>
	/// A current row: its columns and raw values (the base of DataRecordEx).
	/// </summary>
	public abstract class DataRecord
	{
		public abstract int FieldCount { get; }
		public abstract string GetName(int I);
		public abstract Type GetFieldType(int I);
		public abstract int GetOrdinal(string Name);
		public abstract bool HasField(string Name);
		public abstract object GetValue(int I);
		/// <summary>
		/// The value as text (NULL as null).
		/// </summary>
		public abstract string GetString(int I);
		public abstract int GetInt32(int I);

		/// <summary>
		/// The value of a column; only records that hold their rows (ZephirDataTable) take values.
		/// </summary>
		public virtual object this[int I]
		{
			get { return this.GetValue(I); }
			set { throw new NotSupportedException(ErrMsg.OP_NOT_SUPPORTED); }
		}

		public virtual object this[string Name]
		{
			get { return this.GetValue(this.GetOrdinal(Name)); }
			set { throw new NotSupportedException(ErrMsg.OP_NOT_SUPPORTED); }
		}
	}

	/// <summary>
	/// The typed and null-safe getters over a current row; a subclass gives the raw values
	/// (GetValue), the column names and the ordinals.
	/// </summary>
	public abstract class DataRecordEx : DataRecord, IDataRecordEx
	{
		protected static readonly CultureInfo inv = CultureInfo.InvariantCulture;

		public virtual string GetDataTypeName(int I) => this.GetFieldType(I).Name;
		public object GetValue(string Name) => this.GetValue(this.GetOrdinal(Name));

		public int GetValues(object[] Values)
		{
			int n = Math.Min(Values.Length, this.FieldCount);
			for (int i = 0; i < n; i++)
				Values[i] = this.GetValue(i);
			return n;
		}

		public bool IsDBNull(int I)
		{
			object o = this.GetValue(I);
			return o is DBNull || o == null;
		}

		public bool IsDBNull(string Name) => this.IsDBNull(this.GetOrdinal(Name));

		public override string GetString(int I)
		{
			object o = this.GetValue(I);
			// a number as the user writes it (2,5 rather than 2.500000), as the original connector gave it
			if (o is decimal d)
				return d.ToString(CultureInfo.CurrentCulture);
			return o is DBNull || o == null ? null : DbTools.DBValueToString(o);
		}

		public bool GetBoolean(int I)
		{
			object o = this.GetValue(I);
			if (o is bool b) return b;
			if (o is string s) return s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase) || string.Equals(s, "Y", StringComparison.OrdinalIgnoreCase);
			if (o is DBNull || o == null) return false;
			if (o is byte[] bytes) return bytes.Length > 0 && bytes[0] != 0;
			return Convert.ToInt64(o, inv) != 0;
		}

		public byte GetByte(int I) => Convert.ToByte(this.Num(I), inv);
		public sbyte GetSByte(int I) => Convert.ToSByte(this.Num(I), inv);
		public char GetChar(int I) => Convert.ToChar(this.GetValue(I), inv);
		public short GetInt16(int I) => Convert.ToInt16(this.Num(I), inv);
		public override int GetInt32(int I) => this.IsDBNull(I) ? 0 : Convert.ToInt32(this.Num(I), inv);
		public long GetInt64(int I) => Convert.ToInt64(this.Num(I), inv);
		public float GetFloat(int I) => Convert.ToSingle(this.Num(I), inv);
		public double GetDouble(int I) => Convert.ToDouble(this.Num(I), inv);
		public decimal GetDecimal(int I) => this.IsDBNull(I) ? 0m : Convert.ToDecimal(this.Num(I), inv);
		public Guid GetGuid(int I) => this.GetValue(I) is Guid g ? g : new Guid(this.GetValue(I).ToString());

		private object Num(int I)
		{
			object o = this.GetValue(I);
			if (o is bool b) return b ? 1 : 0;
			if (o is string s) return s.Trim().Length == 0 ? (object)0 : decimal.Parse(s, NumberStyles.Any, inv);
			if (o is byte[] bytes)
			{
				ulong v = 0;
				foreach (byte x in bytes) v = (v << 8) | x;
				return v;
			}
			return o;
		}

		public DateTime GetDateTime(int I)
		{
			object o = this.GetValue(I);
			if (o is DateTime d) return d;
			if (o is DBNull || o == null) return DateTime.MinValue;
			if (o is ZephirDate z) return z.Date;
			if (o is TimeSpan ts) return DateTime.MinValue + ts;
			return DB_Connection.DBStringToDateTime(o.ToString());
		}

		public long GetBytes(int I, long FieldOffset, byte[] Buffer, int BufferOffset, int Length)
		{
			byte[] data = this.GetValue(I) as byte[] ?? new byte[0];
			if (Buffer == null) return data.Length;
			int n = (int)Math.Max(0, Math.Min(Length, data.Length - FieldOffset));
			Array.Copy(data, FieldOffset, Buffer, BufferOffset, n);
			return n;
		}

		public long GetChars(int I, long FieldOffset, char[] Buffer, int BufferOffset, int Length)
		{
			string s = this.GetString(I) ?? "";
			if (Buffer == null) return s.Length;
			int n = (int)Math.Max(0, Math.Min(Length, s.Length - FieldOffset));
			s.CopyTo((int)FieldOffset, Buffer, BufferOffset, n);
			return n;
		}

		public IDataReader GetData(int I) => throw new NotSupportedException(ErrMsg.OP_NOT_SUPPORTED);

		/// <summary>
		/// The ordinal of the column, or -1 when the result has no such column.
		/// </summary>
		public int TryGetOrdinal(string Name) => this.HasField(Name) ? this.GetOrdinal(Name) : -1;

		public uint GetUInt32(int I) => Convert.ToUInt32(this.Num(I), inv);
		public uint GetUInt32(string Name) => this.GetUInt32(this.GetOrdinal(Name));

		/// <summary>
		/// A blob column as byte array (null for NULL).
		/// </summary>
		public byte[] GetArray(int I) => this.GetValue(I) as byte[];
		public byte[] GetArray(string Name) => this.GetValue(Name) as byte[];

		/// <summary>
		/// A blob (or text) column as readable stream; NULL gives an empty stream.
		/// </summary>
		public System.IO.MemoryStream GetStream(int I)
		{
			object o = this.GetValue(I);
			byte[] data = o as byte[] ?? (o is string s ? System.Text.Encoding.UTF8.GetBytes(s) : new byte[0]);
			return new System.IO.MemoryStream(data, false);
		}

		public System.IO.MemoryStream GetStream(string Name) => this.GetStream(this.GetOrdinal(Name));

		public string GetString(string Name) => this.GetString(this.GetOrdinal(Name));
		public int GetInt32(string Name) => this.GetInt32(this.GetOrdinal(Name));
		public short GetInt16(string Name) => this.GetInt16(this.GetOrdinal(Name));
		public long GetInt64(string Name) => this.GetInt64(this.GetOrdinal(Name));
		public byte GetByte(string Name) => this.GetByte(this.GetOrdinal(Name));
		public sbyte GetSByte(string Name) => this.GetSByte(this.GetOrdinal(Name));
		public char GetChar(string Name) => this.GetChar(this.GetOrdinal(Name));
		public bool GetBoolean(string Name) => this.GetBoolean(this.GetOrdinal(Name));
		public decimal GetDecimal(string Name) => this.GetDecimal(this.GetOrdinal(Name));
		public double GetDouble(string Name) => this.GetDouble(this.GetOrdinal(Name));
		public float GetFloat(string Name) => this.GetFloat(this.GetOrdinal(Name));
		public DateTime GetDateTime(string Name) => this.GetDateTime(this.GetOrdinal(Name));
		public byte[] GetBytes(string Name) => this.GetValue(Name) as byte[];

		public ZephirDate GetZephirDate(int I)
		{
			if (this.IsDBNull(I)) return null;
			DateTime d = this.GetDateTime(I);
			return d == DateTime.MinValue ? null : new ZephirDate(d);
		}

		public ZephirDate GetZephirDate(string Name) => this.GetZephirDate(this.GetOrdinal(Name));

		public FenvitoDate GetFenvitoDate(int I)
		{
			ZephirDate z = this.GetZephirDate(I);
			return z == null ? null : new FenvitoDate(z.Date);
		}

		public FenvitoDate GetFenvitoDate(string Name) => this.GetFenvitoDate(this.GetOrdinal(Name));

		public int GetNullsafeInt(int I) => this.IsDBNull(I) ? 0 : this.GetInt32(I);
		public int GetNullsafeInt(string Name) => this.GetNullsafeInt(this.GetOrdinal(Name));
		public int GetNullsafeInt(string Name, int Default)
		{
			int i = this.GetOrdinal(Name);
			return this.IsDBNull(i) ? Default : this.GetInt32(i);
		}

		public int? GetNullableInt(string Name)
		{
			int i = this.GetOrdinal(Name);
			return this.IsDBNull(i) ? null : this.GetInt32(i);
		}

		/// <summary>
		/// Sets Value to the column's value (null for NULL).
		/// </summary>
		public void GetNullableInt(string Name, ref int? Value) => Value = this.GetNullableInt(Name);

		public string GetNullsafeString(int I) => this.IsDBNull(I) ? "" : this.GetString(I);
		public string GetNullsafeString(string Name) => this.GetNullsafeString(this.GetOrdinal(Name));
		public decimal GetNullsafeDecimal(int I) => this.IsDBNull(I) ? 0m : this.GetDecimal(I);
		public decimal GetNullsafeDecimal(string Name) => this.GetNullsafeDecimal(this.GetOrdinal(Name));

		public double GetNullsafeDouble(string Name)
		{
			int i = this.GetOrdinal(Name);
			return this.IsDBNull(i) ? 0d : this.GetDouble(i);
		}

		public bool GetNullsafeBoolean(string Name)
		{
			int i = this.GetOrdinal(Name);
			return !this.IsDBNull(i) && this.GetBoolean(i);
		}

		public DateTime GetNullsafeDateTime(string Name)
		{
			int i = this.GetOrdinal(Name);
			return this.IsDBNull(i) ? DateTime.MinValue : this.GetDateTime(i);
		}

		/// <summary>The date of column Name, or Default where it is NULL.</summary>
		public DateTime GetNullsafeDateTime(string Name, DateTime Default)
		{
			int i = this.GetOrdinal(Name);
			return this.IsDBNull(i) ? Default : this.GetDateTime(i);
		}

		/// <summary>
		/// A quantity with its unit: the value of column Name and the unit ID of column Name + "WE"
		/// (e.g. fpSollMenge and fpSollMengeWE); NULL gives 0 or no unit.
		/// </summary>
		public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit GetWertEinheit(string Name)
		{
			return WindowsControlLibrary.Misc.WE.GetWertEinheit(this, Name);
		}

		/// <summary>
		/// Moves to the next row; false at the end. Only records that walk rows (a reader, a
		/// ZephirDataTable) can.
		/// </summary>
		public virtual bool Next()
		{
			throw new NotSupportedException(ErrMsg.OP_NOT_SUPPORTED);
		}
	}

	/// <summary>
	/// A result read completely into memory when the query ran, so the connection is free for other
	/// statements while the caller walks it. Values are the client library's types (int, long, decimal,
	/// string, DateTime, byte[], ...), NULL as DBNull.
	/// </summary>
	public class DataReaderEx : DataRecordEx, IDataReaderEx, IEnumerable
	{
		private readonly string[] names;
		private readonly Type[] types;
		private readonly string[] typeNames;
		private readonly Dictionary<string, int> ordinals = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
		private readonly List<object[]> rows = new List<object[]>();
		private readonly int recordsAffected;
		private int cursor = -1;
		private bool closed;

		public DataReaderEx(DbDataReader Reader)
		{
			int n = Reader.FieldCount;
			this.names = new string[n];
			this.types = new Type[n];
			this.typeNames = new string[n];
			for (int i = 0; i < n; i++)
			{
				this.names[i] = Reader.GetName(i);
				this.types[i] = Reader.GetFieldType(i);
				this.typeNames[i] = Reader.GetDataTypeName(i);
				if (!this.ordinals.ContainsKey(this.names[i]))
					this.ordinals.Add(this.names[i], i);
			}
			while (Reader.Read())
			{
				object[] row = new object[n];
				for (int i = 0; i < n; i++)
				{
					try
					{
						row[i] = Reader.GetValue(i);
						// a DECIMAL(18,6) comes with its six places (19.000000); kept as the value itself (19)
						if (row[i] is decimal d)
							row[i] = d / 1.0000000000000000000000000000m;
					}
					catch (InvalidCastException)
					{
						// Dates the client cannot hold (e.g. 2024-00-00) are kept as the empty date.
						row[i] = DateTime.MinValue;
					}
				}
				this.rows.Add(row);
			}
			while (Reader.NextResult()) { }
			this.recordsAffected = Reader.RecordsAffected;
		}

		/// <summary>
		/// A result made of given rows (e.g. from a ZephirDataTable).
		/// </summary>
		public DataReaderEx(string[] Names, Type[] Types, IEnumerable<object[]> Rows)
		{
			this.names = Names;
			this.types = Types;
			this.typeNames = new string[Names.Length];
			for (int i = 0; i < Names.Length; i++)
			{
				this.typeNames[i] = Types[i].Name;
				if (!this.ordinals.ContainsKey(Names[i]))
					this.ordinals.Add(Names[i], i);
			}
			this.rows.AddRange(Rows);
		}

		#region IDataReader

		public int Rows => this.rows.Count;
		public int RowCount => this.rows.Count;
		public bool HasRows => this.rows.Count > 0;
		public int Depth => 0;
		public bool IsClosed => this.closed;
		public int RecordsAffected => this.recordsAffected;
		public override int FieldCount => this.names.Length;

		/// <summary>
		/// True when the cursor stands past the last row.
		/// </summary>
		public bool EOF => this.cursor >= this.rows.Count;

		public bool Read()
		{
			if (this.closed)
				return false;
			if (this.cursor < this.rows.Count)
				this.cursor++;
			return this.cursor < this.rows.Count;
		}

		/// <summary>
		/// Same as Read.
		/// </summary>
		public override bool Next() => this.Read();

		public bool NextResult() => false;

		public void Close()
		{
			this.closed = true;
		}

		public void Dispose()
		{
			this.closed = true;
		}

		public DataTable GetSchemaTable()
		{
			DataTable t = new DataTable("Schema");
			t.Columns.Add("ColumnName", typeof(string));
			t.Columns.Add("ColumnOrdinal", typeof(int));
			t.Columns.Add("DataType", typeof(Type));
			for (int i = 0; i < this.names.Length; i++)
				t.Rows.Add(this.names[i], i, this.types[i]);
			return t;
		}

		/// <summary>
		/// The whole result as a DataTable.
		/// </summary>
		public DataTable ToDataTable()
		{
			DataTable t = new DataTable();
			for (int i = 0; i < this.names.Length; i++)
			{
				string name = this.names[i];
				while (t.Columns.Contains(name))
					name += "_";
				t.Columns.Add(name, this.types[i]);
			}
			t.BeginLoadData();
			foreach (object[] row in this.rows)
				t.LoadDataRow(row, true);
			t.EndLoadData();
			return t;
		}

		public IEnumerator GetEnumerator()
		{
			while (this.Read())
				yield return this;
		}

		#endregion

		#region current row

		private object[] Current
		{
			get
			{
				if (this.cursor < 0 || this.cursor >= this.rows.Count)
					throw new InvalidOperationException(ErrMsg.WRONG_INDEX + " (keine aktuelle Zeile)");
				return this.rows[this.cursor];
			}
		}

		public override string GetName(int I) => this.names[I];
		public override string GetDataTypeName(int I) => this.typeNames[I];
		public override Type GetFieldType(int I) => this.types[I];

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

		public override object GetValue(int I) => this.Current[I];

		#endregion
	}
}
