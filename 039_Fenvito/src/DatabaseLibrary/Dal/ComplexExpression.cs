namespace DatabaseLibrary.Dal
{
    /// <summary>
    /// This kind of expression is complex than a basic TableColumn.
    /// E.g aggregate functions, row expressions and so on...
    /// </summary>
    public class ComplexExpression : Expression
    {
        /// <summary>
        /// The SQL text is used exactly as passed in.
        /// </summary>
        string xprssnString;

        /// <summary>
        /// Instantiate a new ComplexExpression
        /// </summary>
        /// <param name="expressionString"> The sql statement as a string</param>
        internal ComplexExpression(string expressionString)
        {
            this.xprssnString = expressionString;
        }

        /// <summary>
        /// Returns the stored text unchanged.
        /// </summary>
        public override string ExpressionString
        {
            get
            {
                return xprssnString;
            }
        }
    }
}
