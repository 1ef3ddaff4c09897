/*
 * String utilities for hashing, null-safe display and shortening SQL text. Each SQL helper catches
 * any exception, including one from a null argument, and returns an empty string.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace DatabaseLibrary.Misc
{
    public static class StringHelper
    {
        /// <summary>
        /// Gibt den Hashcode eines Wortes als Long zurück 
        /// </summary>
        /// <param name="Value">Das zu hashende Wort</param>
        public static long GetLongHashCode(string Value)
        {
            Int64 HashCode = (Int64)Value.GetHashCode() << 32;
            char[] MyChars = Value.ToCharArray();
            Array.Reverse(MyChars);
            return HashCode + new string(MyChars).GetHashCode();
        }

        /// <summary>
        /// Gibt einen Null-sicher formatierten string zurück
        /// <para>NULL-Werte werden als "" (leerer string) wiedergegeben</para>
        /// </summary>
        /// <param name="O">object</param>
        public static string NullSafe_ToString(object O)
        {
            if ((O == null) || ((O) is DBNull)) return ""; 
            else return O.ToString(); 
        }

        /// <summary>
        /// Collects the token after each FROM or JOIN, case-insensitive. Example: "SELECT a FROM t1
        /// JOIN t2 ON x" gives "t1, t2". Only spaces split tokens, so commas stay attached and
        /// keywords next to line breaks are missed.
        /// </summary>
        public static string ExtractSqlTables(string Query)
        {
            try
            {
                var ay = Query.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                var lst = new System.Collections.Generic.List<string>();
                for (int i = 0; i < ay.Length - 1; i++)
                {
                    var s = ay[i];
                    if (s.ToLower() == "from" || s.ToLower() == "join")
                    {
                        lst.Add(ay[i + 1]);
                    }
                }
                return string.Join(", ", lst);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public static string CompressSql(string Query)
        {
            try
            {
                // The padding lets keywords at the start or end match. Example: "select * from t
                // where x=1" becomes "#S * #F t #W x=1".
                Query = " " + Query + " ";
                Query = Regex.Replace(Query, " select ", " #S ", RegexOptions.IgnoreCase);
                Query = Regex.Replace(Query, " from ", " #F ", RegexOptions.IgnoreCase);
                Query = Regex.Replace(Query, " join ", " #J ", RegexOptions.IgnoreCase);
                Query = Regex.Replace(Query, " insert into ", " #I ", RegexOptions.IgnoreCase);
                Query = Regex.Replace(Query, " update ", " #U ", RegexOptions.IgnoreCase);
                Query = Regex.Replace(Query, " delete ", " #D ", RegexOptions.IgnoreCase);
                Query = Regex.Replace(Query, " where ", " #W ", RegexOptions.IgnoreCase);
                Query = Regex.Replace(Query, " order by ", " #O ", RegexOptions.IgnoreCase);
                Query = Regex.Replace(Query, " limit ", " #L ", RegexOptions.IgnoreCase);
                return Query.Trim();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Encodes Actual against Previous as {prefix length}, the differing middle, then {suffix
        /// length}. Shared runs of 3 characters or fewer stay literal. Example: "SELECT a FROM t1"
        /// after "SELECT b FROM t1"... that is, Previous "SELECT a FROM t1" and Actual "SELECT b
        /// FROM t1" give "{7}b{8}". The suffix scan stops at the prefix, so the two never overlap.
        /// </summary>
        public static string CompressString(string Previous, string Actual)
        {
            try
            {
                int lengthA = Math.Min(Previous.Length, Actual.Length);
                int indexA = 0;
                while (indexA < lengthA && Previous[indexA] == Actual[indexA])
                {
                    indexA++;
                }
                if (indexA <= 3) indexA = 0;

                int indexZ = 0;
                while (indexZ < (lengthA - indexA) && Previous[Previous.Length - 1 - indexZ] == Actual[Actual.Length - 1 - indexZ])
                {
                    indexZ++;
                }
                if (indexZ <= 3) indexZ = 0;

                // If the parts fail to rebuild Actual, the thrown exception yields an empty
                // string.
                if (Actual != Previous.Substring(0, indexA) + Actual.Substring(indexA, Actual.Length - indexA - indexZ) + Previous.Substring(Previous.Length - indexZ, indexZ)) throw new Exception();
                return (indexA == 0 ? null : "{" + indexA.ToString() + "}")
                + Actual.Substring(indexA, Actual.Length - indexA - indexZ)
                + (indexZ == 0 ? null : "{" + indexZ.ToString() + "}");
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
