using System;

namespace DatabaseLibrary.Dal
{
    /// <summary>
    /// An expression can be aliased so it can be referenced by its alias is resultsets.
    /// </summary>
    public class AliasedExpression : ComplexExpression
    {
        /// <summary>
        /// Holds the alias name only; the expression text comes from the base class.
        /// </summary>
        private string alias;

        /// <summary>
        /// Instantiate a new AliasedExpression
        /// </summary>
        /// <param name="expression"> The expression to be aliased</param>
        public AliasedExpression(Expression expression)
            : this(expression, "Alias" + Guid.NewGuid().ToString().Replace("-", ""))
        {
        }

        /// <summary>
        /// Instantiate a new AliasedExpression
        /// </summary>
        /// <param name="Expression"> The expression to be aliased</param>
        /// <param name="Alias"> The expression alias</param>
        public AliasedExpression(Expression Expression, string Alias) : base(Expression.ExpressionString)
        {
            alias = Alias;
        }

        /// <summary>
        /// Get the alias associated with the current expression
        /// </summary>
        internal string Alias
        {
            get
            {
                return alias;
            }
        }
    }
}
