namespace DatabaseLibrary.Dal
{
    /// <summary>
    /// One column in a given table
    /// </summary>
    public sealed class TableColumn : Expression
    {
        private Table table;
        private string columnname;

        /// <summary>
        /// Instantiate a new TableColumn
        /// </summary>
        /// <param name="Table">The table containing the column</param>
        /// <param name="Columnname">The name of the column</param>
        public TableColumn(Table Table, string Columnname)
        {
            // The table is not checked for null, so Alias and QualifiedName will throw if it is
            // null.
            this.table = Table;
            this.columnname = Columnname;
        }

        /// <summary>
        /// Get the table
        /// </summary>
        public Table Table
        {
            get
            {
                return table;
            }
        }

        /// <summary>
        /// Gets the alias of the column
        /// </summary>
        public string Alias
        {
            get
            {
                // With a table alias, "t" and "Name" give the result alias t_Name.
                if (table.Alias != null)
                    return table.Alias + "_" + this.ColumnName;
                else
                    return this.ColumnName;
            }
        }

        /// <summary>
        /// Get the column name of this column instance
        /// </summary>
        public string ColumnName
        {
            get
            {
                return columnname;
            }
        }

        public override string ExpressionString
        {
            get { return QualifiedName; }
        }

        public string QualifiedName
        {
            get
            {
                // Prefers the table alias so the column is named the same way as its table in the
                // FROM clause.
                if (this.Table.Alias != null)
                    return this.Table.Alias + "." + ColumnName;
                else
                    return this.Table.TableName + "." + ColumnName;
            }
        }

        public override string ToString()
        {
            return this.Alias;
        }
    }
}
