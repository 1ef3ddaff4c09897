using System;
using System.Collections.Generic;
using System.Reflection;

namespace DatabaseLibrary.Dal
{
	/// <summary>
	/// A database table as the query builder sees it: its name, an alias (null: none), the columns
	/// a subclass declares as TableColumn fields, the primary key and whether that key is an
	/// AUTO_INCREMENT column.
	/// </summary>
	public abstract class Table
	{
		protected string tableName;
		protected string alias;
		protected TableColumn primaryKey;
		protected bool autoInc;
		private List<TableColumn> columns;

		protected Table(string TableName, string Alias)
		{
			this.tableName = TableName;
			this.alias = string.IsNullOrEmpty(Alias) ? null : Alias;
		}

		protected Table(string TableName) : this(TableName, null)
		{
		}

		public virtual string TableName => this.tableName;
		public virtual string Alias => this.alias;

		/// <summary>
		/// Gives the table another alias (e.g. the one of the join it is used in); null: none.
		/// </summary>
		public void OverrideAlias(string Alias)
		{
			this.alias = string.IsNullOrEmpty(Alias) ? null : Alias;
		}
		public TableColumn PrimaryKey => this.primaryKey;
		public bool AutoInc => this.autoInc;

		/// <summary>
		/// The same table under another alias, as its own object (of the same class) whose columns
		/// belong to it, so one table can appear several times in a query.
		/// </summary>
		public Table CreateAlias(string Alias)
		{
			Table t = (Table)this.MemberwiseClone();
			t.alias = string.IsNullOrEmpty(Alias) ? null : Alias;
			t.columns = null;
			Dictionary<TableColumn, TableColumn> neu = new Dictionary<TableColumn, TableColumn>();
			for (Type type = this.GetType(); type != null && type != typeof(object); type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if (f.FieldType == typeof(TableColumn) && f.GetValue(this) is TableColumn c && c.Table == this)
					{
						TableColumn n;
						if (!neu.TryGetValue(c, out n))
							neu.Add(c, n = new TableColumn(t, c.ColumnName));
						f.SetValue(t, n);
					}
			return t;
		}

		/// <summary>
		/// All TableColumn fields of the table class, in declaration order.
		/// </summary>
		public IList<TableColumn> Columns
		{
			get
			{
				if (this.columns == null)
				{
					List<TableColumn> list = new List<TableColumn>();
					foreach (FieldInfo f in this.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
						if (typeof(TableColumn).IsAssignableFrom(f.FieldType) && f.GetValue(this) is TableColumn c && c.Table == this && !list.Contains(c))
							list.Add(c);
					this.columns = list;
				}
				return this.columns;
			}
		}

		/// <summary>
		/// The column of that name (case-insensitive), or null.
		/// </summary>
		public TableColumn GetColumn(string ColumnName)
		{
			foreach (TableColumn c in this.Columns)
				if (string.Equals(c.ColumnName, ColumnName, StringComparison.OrdinalIgnoreCase))
					return c;
			return null;
		}

		/// <summary>
		/// All columns, "alias.*" or "table.*".
		/// </summary>
		public Expression All => new ComplexExpression((this.Alias ?? this.TableName) + ".*");

		public override string ToString()
		{
			return this.Alias == null ? this.TableName : this.TableName + " AS " + this.Alias;
		}
	}
}
