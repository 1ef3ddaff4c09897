/*
 * Supplies the SQL Server spelling of the library's SQL fragments to the Functions base. Each
 * property builds its ComplexExpression on first read and keeps it in a field inherited from the
 * base, so later reads return the same object. The methods build a new expression or clause on
 * every call.
 */
using DatabaseLibrary.Dal;

namespace DatabaseLibrary.MsSQL
{
    public class MsSQL_Functions : Functions
    {
        public MsSQL_Functions()
            : base() { }


        public override Expression Date
        {
            get
            {
                // Converting to date drops the time-of-day part of the current timestamp.
                if (date == null)
                    date = new ComplexExpression("CONVERT (date, CURRENT_TIMESTAMP)");
                return date;
            }
        }


        public override Expression DateAndTime
        {
            get
            {
                if (now == null)
                    now = new ComplexExpression("CURRENT_TIMESTAMP");
                return now;
            }
        }


        /// <summary>
        /// case insensitive
        /// </summary>
        public override Expression Like_CI
        {
            get
            {
                if (likeCI == null)
                    likeCI = new ComplexExpression("LIKE");
                return likeCI;
            }
        }


        /// <summary>
        /// case sensitive
        /// </summary>
        public override Expression Like_CS
        {
            // Both Like properties produce plain LIKE, so whether a match ignores case depends on
            // the collation of the compared column.
            get
            {

                if (likeCS == null)
                    likeCS = new ComplexExpression("LIKE");
                return likeCS;
            }
        }


        public override Expression SQL_Cache
        {
            get
            {
                // The fragment is empty, so placing it in a query adds no text.
                if (sqlCache == null)
                    sqlCache = new ComplexExpression("");
                return sqlCache;
            }
        }


        public override Expression Time
        {
            get
            {
                // Converting to time keeps only the time-of-day part of the current timestamp.
                if (time == null)
                    time = new ComplexExpression("CONVERT (time, CURRENT_TIMESTAMP)");
                return time;
            }
        }


        public override Expression AddTime(string DateExpr, string TimeExpr)
        {
            // Throws NotImplementedException on every call.
            throw new System.NotImplementedException("TODO: Methode: AddTime");
        }


        /// <summary>
        /// DateTimeExpr and Value are pasted into the text unchanged, and the enum member's name is
        /// used as the DATEADD datepart.
        /// </summary>
        public  override Expression Day_Add(string DateTimeExpr, DTInterval Interval, int Value)
        {
             // Builds "DATEADD(Day, 5, X)" from the enum name, for example
             // Value 5.
             return new ComplexExpression("DATEADD(" + System.Enum.GetName(typeof(DTInterval), Interval) + ", " + Value.ToString() + ", " + DateTimeExpr + ")");

            

            
            
        }


        public override string  Limit(int Limit, int Offset)
        {
            // Offset is not used: Limit(10, 20) gives "TOP 10".
            return "TOP "  + Limit.ToString();
        }


    }
}
