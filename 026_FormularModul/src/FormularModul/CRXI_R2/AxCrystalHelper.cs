using System;
using System.Diagnostics;
using System.Data;
using ADODB;

namespace FormularModul.CRXI_R2
{
	/// <summary>
	/// Helper class for converting from DataTable to ADO Recordset. This enables
	/// a easier interface to the activex control and the non obsolete CRDB_ADO()
	/// method
	/// </summary>
	internal class AxCrystalHelper
	{
		/// <summary>
		/// Converting from a datatable to an ado recordset.
		/// The DataMember of the recordset is set to the tablename of the datatable.
		/// </summary>
		public static ADODB.Recordset ConvertToADORecordSet(DataTable DataTable)
		{
			int DataColumn_MaxLength; 
			DataTypeEnum DataColumn_DataType;
			FieldAttributeEnum FieldAttribute; 
			Recordset Recordset = new Recordset();
			// Uses a client-side cursor so the recordset can be built and filled in memory without
			// a connection.
			Recordset.CursorLocation = CursorLocationEnum.adUseClient;
			Recordset.DataMember = DataTable.TableName;
			foreach (DataColumn DataColumn in DataTable.Columns)
			{
				// A column whose type has no ADO mapping is traced and skipped, so the recordset
				// can end up with fewer fields than the table has columns.
				try
				{
					DataColumn_DataType = ConvertToADOType(DataColumn.DataType);
					if (DataColumn_DataType == DataTypeEnum.adWChar)
					{
						// String columns get a fixed size of 65534. Other types pass -1 and leave
						// the size to ADO.
						DataColumn_MaxLength = 65534;
						FieldAttribute = FieldAttributeEnum.adFldMayBeNull | FieldAttributeEnum.adFldIsNullable;
					}
					else
					{
						DataColumn_MaxLength = -1;
						FieldAttribute = FieldAttributeEnum.adFldMayBeNull | FieldAttributeEnum.adFldIsNullable;
					}
					Recordset.Fields.Append(DataColumn.ColumnName, DataColumn_DataType, DataColumn_MaxLength, FieldAttribute, null);
				}
				catch(Exception ex)
				{
					Trace.WriteLine(DataColumn.ColumnName + " / " + DataColumn.DataType.ToString() + " / " + ex.Message);
				}
			}
			// Fields can only be appended before Open, and rows can only be added after it.
			Recordset.Open(Type.Missing, Type.Missing, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockOptimistic, 0);

			int fieldCount = Recordset.Fields.Count;
			foreach (DataRow rowValues in DataTable.Rows)
			{
				Recordset.AddNew(0, 0);
				// Values are copied by field name, so skipped columns do not shift later fields.
				for (int i = 0; i < fieldCount; i++)
				{
					object value = rowValues[Recordset.Fields[i].Name];
					Recordset.Fields[i].Value = value is TimeSpan ? (object)((TimeSpan)value).Ticks : value;
				}
			}
			return Recordset;
		}
		
		/// <summary>
		/// Converting a DataColumn's DataType to a ADO DataType
		/// </summary>
		public static DataTypeEnum ConvertToADOType(Type DataColumn_DataType)
		{
			if (DataColumn_DataType.Equals(typeof(bool)))
				return DataTypeEnum.adBoolean;

			if (DataColumn_DataType.Equals(typeof(byte)))
				return DataTypeEnum.adUnsignedTinyInt;

			if (DataColumn_DataType.Equals(typeof(char)))
				return DataTypeEnum.adChar;
			
			if (DataColumn_DataType.Equals(typeof(DateTime)))
				return DataTypeEnum.adDate;

			if (DataColumn_DataType.Equals(typeof(decimal)))
				return DataTypeEnum.adDecimal;

			if (DataColumn_DataType.Equals(typeof(double)))
				return DataTypeEnum.adDouble;

			if (DataColumn_DataType.Equals(typeof(short)))
				return DataTypeEnum.adSmallInt;

			if (DataColumn_DataType.Equals(typeof(int)))
				return DataTypeEnum.adInteger;

			if (DataColumn_DataType.Equals(typeof(long)))
				return DataTypeEnum.adBigInt;

			if (DataColumn_DataType.Equals(typeof(sbyte)))
				return DataTypeEnum.adTinyInt;

			if (DataColumn_DataType.Equals(typeof(float)))
				return DataTypeEnum.adSingle;

			if (DataColumn_DataType.Equals(typeof(string)))
				return DataTypeEnum.adWChar;

			// A TimeSpan column becomes a 64-bit integer field.
			if (DataColumn_DataType.Equals(typeof(TimeSpan)))
				return DataTypeEnum.adBigInt;

			if (DataColumn_DataType.Equals(typeof(ushort)))
				return DataTypeEnum.adUnsignedSmallInt;

			if (DataColumn_DataType.Equals(typeof(uint)))
				return DataTypeEnum.adUnsignedInt;

			if (DataColumn_DataType.Equals(typeof(ulong)))
				return DataTypeEnum.adUnsignedBigInt;

			if (DataColumn_DataType.Equals(typeof(byte[])))
				return DataTypeEnum.adBinary;
			
			// Any type not listed above throws. The caller catches this for each column and drops
			// that column.
			throw new InvalidCastException(DataColumn_DataType.ToString());
		}

	}
}
