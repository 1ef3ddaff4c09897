/*
 * Builds a SQL SELECT statement from chained calls that collect select fields, tables, joins,
 * conditions, grouping, ordering and paging in private lists and fields, then turns them into text
 * in QueryString. Each builder method changes this instance and returns it, so the calls can come
 * in any order; only QueryString fixes the clause order. Building the text needs at least one
 * select field and one FROM table. The dialect-specific pieces, the cache hint and the LIMIT text,
 * come from the Functions of ConnectionHelper.CurrentDBConnection.
 */
using System;
using System.Text;
using System.Collections.Generic;
using DatabaseLibrary.Dal;
using SortOrder = DatabaseLibrary.Dal.SortOrder;
using DatabaseLibrary.Base;
using DatabaseLibrary.Misc;

namespace WindowsControlLibrary.Dal
{
    public class SelectQuery
    {
        private enum JoinType
        {
            Inner,
            Left
        }

        /// <summary>
        /// Holds one JOIN clause; the joins list keeps them in call order, which is also the order
        /// in which they are written out.
        /// </summary>
        private class JoinDefinition
        {
            public Table Table;
            public JoinType JoinType;
            public Expression Condition;

            public JoinDefinition(JoinType type, Table table, Expression condition)
            {
                Table = table;
                JoinType = type;
                Condition = condition;
            }
        }

        /// <summary>
        /// One ORDER BY term; it is written as ASC when Order is SortOrder.Ascending and as DESC
        /// for any other value.
        /// </summary>
        private class OrderByDefinition
        {
            public SortOrder Order;
            public Expression Expr;

            public OrderByDefinition(Expression expr, SortOrder order)
            {
                Order = order;
                Expr = expr;
            }
        }

        private List<Table> fromTables = new List<Table>();
        private List<Expression> groupFields = new List<Expression>();
        private List<Expression> selectFields = new List<Expression>();
        private List<JoinDefinition> joins = new List<JoinDefinition>();
        private List<OrderByDefinition> orderFields = new List<OrderByDefinition>();
        /// <summary>
        /// Zero means no LIMIT clause; Limit rejects zero and negative values, so only a value set
        /// through Limit is nonzero.
        /// </summary>
        private int limit = 0;
        /// <summary>
        /// Written out only when limit is also nonzero, so an offset set without a limit does not
        /// appear in QueryString.
        /// </summary>
        private int offset = 0;
        private bool distinct = false;
        private bool sqlCache = false;
        /// <summary>
        /// Text of the dialect's cache hint with a trailing space, or an empty string when no
        /// connection existed at construction.
        /// </summary>
        private string strSQLCache;
        Functions functions;
        Expression whereClause;
        Expression havingClause;

        public SelectQuery()
        {
            // The connection is read once here, so a later change of the current connection does
            // not change the hint of this query.
            if (strSQLCache == null)
            {
                strSQLCache = ConnectionHelper.CurrentDBConnection != null ?
                    ConnectionHelper.CurrentDBConnection.Functions.SQL_Cache.ExpressionString + " " : "";
            }
        }

        /// <summary>
        /// Die aktuell zum Connector gehoerenden SQL-Funktionen.
        /// </summary>
        public Functions Functions
        {
            get
            {
                // Taken from the current connection on first access and then kept for the lifetime
                // of this query.
                if (functions == null)
                    functions = ConnectionHelper.CurrentDBConnection.Functions;
                return functions;
            }
        }

        public SelectQuery Select(params TableColumn[] SelectFields)
        {
            selectFields.AddRange(SelectFields);
            return this;
        }

        public SelectQuery Select(params Expression[] SelectFields)
        {
            selectFields.AddRange(SelectFields);
            return this;
        }

        /// <summary>
        /// The AliasedExpression wrapper goes into the select list, and the caller receives the
        /// same wrapper.
        /// </summary>
        public Expression Alias(Expression Expr)
        {
            AliasedExpression expr = new AliasedExpression(Expr);
            selectFields.Add(expr);
            return expr;
        }

        public SelectQuery SQL_Cache()
        {
            sqlCache = true;
            return this;
        }

        public SelectQuery Distinct()
        {
            distinct = true;
            return this;
        }

        public SelectQuery From(params Table[] FromTables)
        {
            fromTables.AddRange(FromTables);
            return this;
        }

        public SelectQuery Join(Table Table, Expression Condition)
        {
            joins.Add(new JoinDefinition(JoinType.Inner, Table, Condition));
            return this;
        }

        public SelectQuery LeftJoin(Table Table, Expression Condition)
        {
            joins.Add(new JoinDefinition(JoinType.Left, Table, Condition));
            return this;
        }

        public SelectQuery Where(Expression WhereClause)
        {
            // Repeated calls add up: the first condition is stored as it is, and each later one is
            // combined with the stored clause through the & operator of Expression.
            if (whereClause == null) whereClause = WhereClause;
            else whereClause &= WhereClause;
            return this;
        }

        public SelectQuery GroupBy(Expression GroupBy)
        {
            groupFields.Add(GroupBy);
            return this;
        }

        public SelectQuery Having(Expression HavingClause)
        {
            // Adds up HAVING conditions in the same way that Where adds up WHERE conditions.
            if (havingClause == null) havingClause = HavingClause;
            else havingClause &= HavingClause;
            return this;
        }

        public SelectQuery OrderBy(Expression OrderBy, SortOrder Order)
        {
            orderFields.Add(new OrderByDefinition(OrderBy, Order));
            return this;
        }

        public SelectQuery Limit(int Limit)
        {
            // Zero is rejected because a limit of 0 is the internal marker for no limit.
            if (Limit <= 0) throw new ArgumentOutOfRangeException("LIMIT");
            limit = Limit;
            return this;
        }

        public SelectQuery Offset(int Offset)
        {
            // Zero is allowed and means no offset.
            if (Offset < 0) throw new ArgumentOutOfRangeException("OFFSET");
            offset = Offset;
            return this;
        }

        public string QueryString
        {
            get
            {
                // Both checks run before any text is built, so the trailing-comma replacements in
                // the select and FROM lists always find a comma to overwrite.
                if (selectFields.Count == 0)
                    throw new InvalidOperationException("Es muß mindestens ein Feld selektiert werden.");
                if (fromTables.Count == 0)
                    throw new InvalidOperationException("Es muß mindestens eine Tabelle in die FROM-Klausel genommen werden.");

                StringBuilder sb = new StringBuilder("SELECT ");
                // The hint goes directly after SELECT and before DISTINCT; strSQLCache already
                // carries its own trailing space.
                if (sqlCache)
                {
                    sb.Append(strSQLCache);
                }
                if (distinct) sb.Append("DISTINCT ");
                foreach (Expression expr in selectFields)
                {
                    // Aliased entries are written as expression AS alias, and all others as their
                    // plain expression text.
                    if (expr is AliasedExpression)
                    {
                        AliasedExpression aliasExpr = (AliasedExpression)expr;
                        sb.Append(aliasExpr.ExpressionString).Append(" AS ").Append(aliasExpr.Alias);
                    }
                    else
                    {
                        sb.Append(expr.ExpressionString);
                    }
                    sb.Append(',');
                }
                // Each field is followed by a comma, so the last comma becomes a space; for
                // example, fields a and b give "SELECT a,b ".
                sb[sb.Length - 1] = ' ';

                sb.Append("FROM ");
                // With several tables and at least one join, the table list is put in parentheses;
                // for example, tables A and B plus a join give "FROM (A,B)" followed by the joins.
                if (fromTables.Count > 1)
                    if (joins.Count > 0) sb.Append('(');
                foreach (Table t in fromTables)
                {
                    sb.Append(t.TableName);
                    if (t.Alias != null)
                        sb.Append(" AS ").Append(t.Alias);
                    sb.Append(',');
                }
                // Replaces the trailing comma with the closing parenthesis when one was opened,
                // and with a space otherwise.
                sb[sb.Length - 1] = (fromTables.Count > 1 && joins.Count > 0) ? ')' : ' ';

                // Joins abhandeln
                if (joins.Count > 0)
                    sb.Append("\r\n");
                // Each join ends with CRLF, and a join alias follows its table name after a single
                // space, without AS.
                foreach (JoinDefinition jdef in joins)
                {
                    switch (jdef.JoinType)
                    {
                        case JoinType.Inner: sb.Append("JOIN "); break;
                        case JoinType.Left: sb.Append("LEFT JOIN "); break;
                        default: throw new ZephirIllegalOperationException("Unbekannter JOIN-Typ");
                    }
                    sb.Append(jdef.Table.TableName);
                    if (jdef.Table.Alias != null) sb.Append(' ').Append(jdef.Table.Alias);
                    sb.Append(" ON ").Append(jdef.Condition.ExpressionString).Append("\r\n");
                }

                if (whereClause != null)
                    sb.Append("WHERE ").Append(whereClause.ExpressionString).Append(' ');

                if (groupFields.Count > 0)
                    sb.Append("\r\nGROUP BY ");
                // Group expressions are separated by commas.
                foreach (Expression @field in groupFields)
                    sb.Append(@field.ExpressionString).Append(',');
                sb[sb.Length - 1] = ' ';

                if (havingClause != null)
                    sb.Append("\r\nHAVING ").Append(havingClause.ExpressionString);

                if (orderFields.Count > 0)
                    sb.Append("\r\nORDER BY ");
                // Each term carries its direction and a comma, and the last comma is blanked only
                // when there are terms.
                foreach (OrderByDefinition def in orderFields)
                    sb.Append(def.Expr.ExpressionString).Append(def.Order == SortOrder.Ascending ? " ASC," : " DESC,");
                if (orderFields.Count > 0)
                    sb[sb.Length - 1] = ' ';

                // The two-argument Functions.Limit is used only when both limit and offset are
                // nonzero; a nonzero limit alone uses the one-argument form, and with no limit
                // nothing is written.
                if (limit != 0 && offset != 0)
                    sb.Append("\r\n").Append(Functions.Limit(limit, offset));
                else if (limit != 0)
                    sb.Append("\r\n").Append(Functions.Limit(limit));

                return sb.ToString();
            }
        }
    }
}
