using System;

namespace DatabaseLibrary
{
	/// <summary>
	/// Names the table a record class is stored in and the columns of its primary key. The third value of
	/// the callers (a flag) is kept as given in <see cref="Flag"/>; the callers do not say what it means.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class TableAttribute : Attribute
	{
		public TableAttribute(string tableName, string[] keyColumns, bool flag)
		{
			TableName = tableName;
			KeyColumns = keyColumns ?? new string[0];
			Flag = flag;
		}

		public string TableName { get; }

		public string[] KeyColumns { get; }

		public bool Flag { get; }
	}

	/// <summary>
	/// A foreign key of the record's table: the columns <see cref="Columns"/> refer to the columns
	/// <see cref="ReferencedColumns"/> of the table of the record class <see cref="ReferencedType"/>.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class TableFKReferenceAttribute : Attribute
	{
		public TableFKReferenceAttribute(string[] columns, Type referencedType, string[] referencedColumns)
		{
			Columns = columns ?? new string[0];
			ReferencedType = referencedType;
			ReferencedColumns = referencedColumns ?? new string[0];
		}

		public string[] Columns { get; }

		public Type ReferencedType { get; }

		public string[] ReferencedColumns { get; }

		/// <summary>
		/// A condition on the referenced rows (SQL), empty when all rows count.
		/// </summary>
		public string Where { get; set; } = "";
	}

	/// <summary>
	/// A foreign key like <see cref="TableFKReferenceAttribute"/> whose referenced rows are only read,
	/// never written through this record.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class TableFKReference_ReadonlyAttribute : TableFKReferenceAttribute
	{
		public TableFKReference_ReadonlyAttribute(string[] columns, Type referencedType, string[] referencedColumns)
			: base(columns, referencedType, referencedColumns)
		{
		}
	}
}
