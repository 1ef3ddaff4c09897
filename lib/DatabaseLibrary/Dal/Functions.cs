namespace DatabaseLibrary.Dal
{
	/// <summary>
	/// The SQL functions and clauses that differ between servers; DB_Connection.Functions gives the
	/// set of the connected server.
	/// </summary>
	public abstract class Functions
	{
		protected Expression date;
		protected Expression now;
		protected Expression likeCI;
		protected Expression likeCS;
		protected Expression sqlCache;
		protected Expression time;

		protected Functions()
		{
		}

		/// <summary>Today's date on the server.</summary>
		public abstract Expression Date { get; }
		/// <summary>Now on the server.</summary>
		public abstract Expression DateAndTime { get; }
		public abstract Expression Time { get; }
		/// <summary>Case-insensitive LIKE operator.</summary>
		public abstract Expression Like_CI { get; }
		/// <summary>Case-sensitive LIKE operator.</summary>
		public abstract Expression Like_CS { get; }
		/// <summary>The hint that lets the server cache a SELECT.</summary>
		public abstract Expression SQL_Cache { get; }
		public abstract Expression AddTime(string DateExpr, string TimeExpr);
		public abstract Expression Day_Add(string DateTimeExpr, DTInterval Interval, int Value);
		public abstract string Limit(int Limit, int Offset);

		public virtual string Limit(int Limit)
		{
			return this.Limit(Limit, 0);
		}

		public virtual Expression Sum(Expression Expr) => new ComplexExpression("SUM(" + Expr.ExpressionString + ")");
		public virtual Expression Min(Expression Expr) => new ComplexExpression("MIN(" + Expr.ExpressionString + ")");
		public virtual Expression Max(Expression Expr) => new ComplexExpression("MAX(" + Expr.ExpressionString + ")");
		public virtual Expression Avg(Expression Expr) => new ComplexExpression("AVG(" + Expr.ExpressionString + ")");
		public virtual Expression Count() => new ComplexExpression("COUNT(*)");
		public virtual Expression Count(Expression Expr) => new ComplexExpression("COUNT(" + Expr.ExpressionString + ")");
		public virtual Expression CountDistinct(Expression Expr) => new ComplexExpression("COUNT(DISTINCT " + Expr.ExpressionString + ")");
		/// <summary>Condition "expr IS NULL".</summary>
		public virtual Expression IsNull(Expression Expr) => new ComplexExpression("(" + Expr.ExpressionString + " IS NULL)");
		public virtual Expression IsNotNull(Expression Expr) => new ComplexExpression("(" + Expr.ExpressionString + " IS NOT NULL)");
		public virtual Expression Coalesce(Expression Expr, object Default) => new ComplexExpression("COALESCE(" + Expr.ExpressionString + "," + Expression.ValueSql(Default) + ")");
	}

	/// <summary>
	/// Functions of MySQL and MariaDB.
	/// </summary>
	public class MySQL_Functions : Functions
	{
		public override Expression Date => this.date ?? (this.date = new ComplexExpression("CURDATE()"));
		public override Expression DateAndTime => this.now ?? (this.now = new ComplexExpression("NOW()"));
		public override Expression Time => this.time ?? (this.time = new ComplexExpression("CURTIME()"));
		public override Expression Like_CI => this.likeCI ?? (this.likeCI = new ComplexExpression("LIKE"));
		public override Expression Like_CS => this.likeCS ?? (this.likeCS = new ComplexExpression("LIKE BINARY"));
		public override Expression SQL_Cache => this.sqlCache ?? (this.sqlCache = new ComplexExpression("SQL_CACHE"));

		public override Expression AddTime(string DateExpr, string TimeExpr)
		{
			return new ComplexExpression("ADDTIME(" + DateExpr + "," + TimeExpr + ")");
		}

		public override Expression Day_Add(string DateTimeExpr, DTInterval Interval, int Value)
		{
			return new ComplexExpression("DATE_ADD(" + DateTimeExpr + ", INTERVAL " + Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + Interval.ToString().ToUpperInvariant() + ")");
		}

		public override string Limit(int Limit, int Offset)
		{
			if (Offset > 0)
				return "LIMIT " + Offset.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + Limit.ToString(System.Globalization.CultureInfo.InvariantCulture);
			return "LIMIT " + Limit.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
