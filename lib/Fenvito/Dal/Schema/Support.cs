using System;
using System.Collections.Generic;
using System.Reflection;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	/// <summary>
	/// Helpers over the table classes of the schema.
	/// </summary>
	public static class Support
	{
		/// <summary>
		/// The column names of a table class in declaration order: the names of its public TableColumn fields,
		/// which the schema classes name after their columns.
		/// </summary>
		public static List<string> GetFieldNames(Type TableType)
		{
			List<string> names = new List<string>();
			foreach (FieldInfo fi in TableType.GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (typeof(TableColumn).IsAssignableFrom(fi.FieldType))
					names.Add(fi.Name);
			return names;
		}
	}
}
