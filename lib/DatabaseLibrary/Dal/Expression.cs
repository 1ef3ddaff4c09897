using System;

namespace DatabaseLibrary.Dal
{
	public enum SortOrder
	{
		None = 0,
		Ascending = 1,
		Descending = 2,
	}

	/// <summary>
	/// A piece of SQL (a column, a function, a condition). Comparing an expression with a value gives
	/// a condition, e.g. t.KundenID == 5 gives "(k.KundenID = 5)"; conditions join with &amp; and |.
	/// Values are written as SQL literals through DbTools.ValueToDBValue, another expression as its
	/// SQL. Comparing with null gives "IS NULL"/"IS NOT NULL"; such a condition also stands for the
	/// plain reference test in an if (e.g. "if (where == null)").
	/// </summary>
	public abstract class Expression
	{
		public abstract string ExpressionString { get; }

		/// <summary>The SQL of the expression, to be put into a statement (as <see cref="ExpressionString"/>).</summary>
		public string ExpressionValue => this.ExpressionString;

		public override string ToString()
		{
			return this.ExpressionString;
		}

		public override bool Equals(object Obj)
		{
			return ReferenceEquals(this, Obj);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		internal static string ValueSql(object Value)
		{
			if (Value is Expression e)
				return e.ExpressionString;
			return DbTools.ValueToDBValue(Value);
		}

		private static Expression Compare(Expression A, string Op, object B)
		{
			return new ComplexExpression("(" + A.ExpressionString + " " + Op + " " + ValueSql(B) + ")");
		}

		public static Expression operator ==(Expression A, object B)
		{
			if (B == null || B is DBNull)
				return new NullTest(A, true);
			return Compare(A, "=", B);
		}

		public static Expression operator !=(Expression A, object B)
		{
			if (B == null || B is DBNull)
				return new NullTest(A, false);
			return Compare(A, "<>", B);
		}

		public static Expression operator <(Expression A, object B) => Compare(A, "<", B);
		public static Expression operator >(Expression A, object B) => Compare(A, ">", B);
		public static Expression operator <=(Expression A, object B) => Compare(A, "<=", B);
		public static Expression operator >=(Expression A, object B) => Compare(A, ">=", B);

		public static Expression operator &(Expression A, Expression B)
		{
			if (ReferenceEquals(A, null)) return B;
			if (ReferenceEquals(B, null)) return A;
			return new ComplexExpression("(" + A.ExpressionString + " AND " + B.ExpressionString + ")");
		}

		public static Expression operator |(Expression A, Expression B)
		{
			if (ReferenceEquals(A, null)) return B;
			if (ReferenceEquals(B, null)) return A;
			return new ComplexExpression("(" + A.ExpressionString + " OR " + B.ExpressionString + ")");
		}

		public static Expression operator !(Expression A)
		{
			return new ComplexExpression("(NOT " + A.ExpressionString + ")");
		}

		public static Expression operator +(Expression A, object B) => new ComplexExpression("(" + A.ExpressionString + " + " + ValueSql(B) + ")");
		public static Expression operator -(Expression A, object B) => new ComplexExpression("(" + A.ExpressionString + " - " + ValueSql(B) + ")");
		public static Expression operator *(Expression A, object B) => new ComplexExpression("(" + A.ExpressionString + " * " + ValueSql(B) + ")");
		public static Expression operator /(Expression A, object B) => new ComplexExpression("(" + A.ExpressionString + " / " + ValueSql(B) + ")");

		/// <summary>
		/// A "== null" test is true when the reference was null; any other expression is true.
		/// </summary>
		public static bool operator true(Expression A)
		{
			if (A is NullTest n) return n.ReferenceResult;
			return !ReferenceEquals(A, null);
		}

		public static bool operator false(Expression A)
		{
			if (A is NullTest n) return !n.ReferenceResult;
			return ReferenceEquals(A, null);
		}

		public Expression Like(string Pattern) => new ComplexExpression("(" + this.ExpressionString + " LIKE " + DbTools.ValueToDBValue(Pattern) + ")");
		public Expression NotLike(string Pattern) => new ComplexExpression("(" + this.ExpressionString + " NOT LIKE " + DbTools.ValueToDBValue(Pattern) + ")");
		public Expression In(System.Collections.IEnumerable Values) => new ComplexExpression("(" + this.ExpressionString + " IN " + DbTools.Tuple2String(Values) + ")");
		public Expression NotIn(System.Collections.IEnumerable Values) => new ComplexExpression("(" + this.ExpressionString + " NOT IN " + DbTools.Tuple2String(Values) + ")");
		public Expression Between(object From, object To) => new ComplexExpression("(" + this.ExpressionString + " BETWEEN " + ValueSql(From) + " AND " + ValueSql(To) + ")");
		public Expression IsNull() => new ComplexExpression("(" + this.ExpressionString + " IS NULL)");
		public Expression IsNotNull() => new ComplexExpression("(" + this.ExpressionString + " IS NOT NULL)");

		/// <summary>
		/// Condition "expr IS [NOT] NULL" that remembers whether the compared reference itself was null.
		/// </summary>
		private sealed class NullTest : Expression
		{
			private readonly Expression expr;
			private readonly bool isNull;

			public NullTest(Expression Expr, bool IsNull)
			{
				this.expr = Expr;
				this.isNull = IsNull;
			}

			public bool ReferenceResult => ReferenceEquals(this.expr, null) == this.isNull;

			public override string ExpressionString
			{
				get { return "(" + this.expr.ExpressionString + (this.isNull ? " IS NULL)" : " IS NOT NULL)"); }
			}
		}
	}

	/// <summary>
	/// A literal SQL text (e.g. a value) as expression.
	/// </summary>
	public class ValueExpression : Expression
	{
		private readonly object value;

		public ValueExpression(object Value)
		{
			this.value = Value;
		}

		public override string ExpressionString => ValueSql(this.value);
	}
}
