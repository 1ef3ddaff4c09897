// Stand-in for ADODB (the ADO COM library's Recordset, as the report code fills it for the ActiveX report
// engine): a small working Recordset over a System.Data.DataTable. Only the members the callers use.
using System;
using System.Data;

namespace ADODB
{
	/// <summary>ADO-Datentypen, die das Programm vergibt.</summary>
	public enum DataTypeEnum
	{
		adEmpty = 0,
		adTinyInt = 16,
		adSmallInt = 2,
		adInteger = 3,
		adBigInt = 20,
		adUnsignedTinyInt = 17,
		adUnsignedSmallInt = 18,
		adUnsignedInt = 19,
		adUnsignedBigInt = 21,
		adSingle = 4,
		adDouble = 5,
		adDecimal = 14,
		adBoolean = 11,
		adDate = 7,
		adChar = 129,
		adWChar = 130,
		adBinary = 128
	}

	/// <summary>Eigenschaften eines Feldes.</summary>
	[Flags]
	public enum FieldAttributeEnum
	{
		adFldUnspecified = -1,
		adFldMayBeNull = 0x40,
		adFldIsNullable = 0x20
	}

	public enum CursorLocationEnum
	{
		adUseServer = 2,
		adUseClient = 3
	}

	public enum CursorTypeEnum
	{
		adOpenForwardOnly = 0,
		adOpenKeyset = 1,
		adOpenDynamic = 2,
		adOpenStatic = 3
	}

	public enum LockTypeEnum
	{
		adLockReadOnly = 1,
		adLockPessimistic = 2,
		adLockOptimistic = 3,
		adLockBatchOptimistic = 4
	}

	/// <summary>Ein Feld des aktuellen Datensatzes.</summary>
	public class Field
	{
		private readonly RecordsetClass recordset;
		private readonly DataColumn spalte;

		internal Field(RecordsetClass recordset, DataColumn spalte)
		{
			this.recordset = recordset;
			this.spalte = spalte;
		}

		public string Name
		{
			get { return spalte.ColumnName; }
		}

		/// <summary>Wert im aktuellen Datensatz (null steht für DBNull).</summary>
		public object Value
		{
			get
			{
				DataRow r = recordset.AktuelleZeile();
				object v = r[spalte];
				return v is DBNull ? null : v;
			}
			set
			{
				DataRow r = recordset.AktuelleZeile();
				r[spalte] = value ?? DBNull.Value;
			}
		}
	}

	/// <summary>Die Felder eines Recordsets.</summary>
	public class Fields
	{
		private readonly RecordsetClass recordset;

		internal Fields(RecordsetClass recordset)
		{
			this.recordset = recordset;
		}

		public int Count
		{
			get { return recordset.Tabelle.Columns.Count; }
		}

		public Field this[int index]
		{
			get { return new Field(recordset, recordset.Tabelle.Columns[index]); }
		}

		public Field this[string name]
		{
			get
			{
				DataColumn c = recordset.Tabelle.Columns[name];
				if (c == null)
					throw new IndexOutOfRangeException("Feld nicht im Recordset: " + name);
				return new Field(recordset, c);
			}
		}

		/// <summary>Fügt ein Feld an (nur vor Open).</summary>
		public void Append(string name, DataTypeEnum type, int definedSize, FieldAttributeEnum attrib, object fieldValue)
		{
			if (recordset.IstOffen)
				throw new InvalidOperationException("Felder können nur vor Open angefügt werden.");
			DataColumn c = recordset.Tabelle.Columns.Add(name, ClrTyp(type));
			c.AllowDBNull = (attrib & (FieldAttributeEnum.adFldMayBeNull | FieldAttributeEnum.adFldIsNullable)) != 0 || attrib == FieldAttributeEnum.adFldUnspecified;
			if (c.DataType == typeof(string) && definedSize > 0)
				c.MaxLength = definedSize;
			if (fieldValue != null)
				c.DefaultValue = fieldValue;
		}

		internal static Type ClrTyp(DataTypeEnum t)
		{
			switch (t)
			{
				case DataTypeEnum.adTinyInt: return typeof(sbyte);
				case DataTypeEnum.adSmallInt: return typeof(short);
				case DataTypeEnum.adInteger: return typeof(int);
				case DataTypeEnum.adBigInt: return typeof(long);
				case DataTypeEnum.adUnsignedTinyInt: return typeof(byte);
				case DataTypeEnum.adUnsignedSmallInt: return typeof(ushort);
				case DataTypeEnum.adUnsignedInt: return typeof(uint);
				case DataTypeEnum.adUnsignedBigInt: return typeof(ulong);
				case DataTypeEnum.adSingle: return typeof(float);
				case DataTypeEnum.adDouble: return typeof(double);
				case DataTypeEnum.adDecimal: return typeof(decimal);
				case DataTypeEnum.adBoolean: return typeof(bool);
				case DataTypeEnum.adDate: return typeof(DateTime);
				case DataTypeEnum.adBinary: return typeof(byte[]);
				default: return typeof(string);
			}
		}
	}

	/// <summary>
	/// Datensatzmenge im Speicher: Felder anfügen, öffnen, Datensätze hinzufügen und füllen.
	/// </summary>
	public class RecordsetClass
	{
		internal readonly DataTable Tabelle = new DataTable();
		private readonly Fields fields;
		internal bool IstOffen;
		private int position = -1;

		public RecordsetClass()
		{
			fields = new Fields(this);
		}

		public CursorLocationEnum CursorLocation { get; set; } = CursorLocationEnum.adUseServer;

		/// <summary>Name der Daten (bei den Berichten der Tabellenname).</summary>
		public string DataMember
		{
			get { return Tabelle.TableName; }
			set { Tabelle.TableName = value ?? ""; }
		}

		public Fields Fields
		{
			get { return fields; }
		}

		public int RecordCount
		{
			get { return Tabelle.Rows.Count; }
		}

		public bool EOF
		{
			get { return position < 0 || position >= Tabelle.Rows.Count; }
		}

		/// <summary>Öffnet die Menge im Speicher (Quelle und Verbindung werden nicht gebraucht).</summary>
		public void Open(object source, object activeConnection, CursorTypeEnum cursorType, LockTypeEnum lockType, int options)
		{
			IstOffen = true;
			position = Tabelle.Rows.Count > 0 ? 0 : -1;
		}

		/// <summary>Hängt einen leeren Datensatz an und macht ihn zum aktuellen.</summary>
		public void AddNew(object fieldList, object values)
		{
			if (!IstOffen)
				throw new InvalidOperationException("Das Recordset ist nicht geöffnet.");
			Tabelle.Rows.Add(Tabelle.NewRow());
			position = Tabelle.Rows.Count - 1;
		}

		public void MoveFirst()
		{
			position = Tabelle.Rows.Count > 0 ? 0 : -1;
		}

		public void MoveNext()
		{
			if (position < Tabelle.Rows.Count)
				position++;
		}

		public void Close()
		{
			IstOffen = false;
			position = -1;
		}

		internal DataRow AktuelleZeile()
		{
			if (EOF)
				throw new InvalidOperationException("Kein aktueller Datensatz.");
			return Tabelle.Rows[position];
		}

		/// <summary>Die Daten als DataTable (für die Berichts-Engine).</summary>
		internal DataTable AlsDataTable()
		{
			return Tabelle;
		}
	}

	/// <summary>Recordset unter dem Namen der Schnittstelle (das COM-Objekt heißt RecordsetClass; beide Namen nehmen es).</summary>
	public class Recordset : RecordsetClass
	{
	}
}
