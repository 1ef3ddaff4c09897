/*
 * Writes log entries either to a text file or as rows in the Perflog table, and compares two
 * objects recursively while building a text trail of their differences. AddDatabaseLog reads the
 * shared connection and user ID from ConnectionHelper, so these must be set first or nothing is
 * written. Both loggers catch exceptions and report the outcome only as true or false.
 */
using Fenvito.Dal.Schema;
using System;
using System.Collections;
using System.IO;

namespace DatabaseLibrary.Misc
{
    public static class LogHelper
    {
        public static bool AddFileLog(string Entry, string logPath)
        {
            try
            {
                // Nothing is written when the path is null or its directory does not exist;
                // StreamWriter opens in append mode and creates the file if needed.
                if (logPath != null && Directory.Exists(Path.GetDirectoryName(logPath)))
                {
                    using (StreamWriter sw = new StreamWriter(logPath, true))
                    {
                        sw.WriteLine(Entry);
                    }
                    return true;
                }
                else
                    return false;
            }
            catch (Exception) { }
            return false;
        }

        public static bool AddDatabaseLog(string eGroup, DateTime Time, string aText, string aSpare1, string aSpare2)
        {
            try
            {
                if (ConnectionHelper.CurrentDBConnection != null)
                {
                    // The millisecond part of Time is stored in its own column, e.g. 10:15:30.250
                    // stores 250.
                    ConnectionHelper.CurrentDBConnection.InsertValues_ID(Tables.Perflog.TableName,
                        new Parameter(Tables.Perflog.UserID, ConnectionHelper.CurrentUserID),
                        new Parameter("eGroup", eGroup),
                        new Parameter(Tables.Perflog.dateZeitstempel, Time),
                        new Parameter(Tables.Perflog.aText, aText),
                        new Parameter(Tables.Perflog.aSpare1, aSpare1),
                        new Parameter(Tables.Perflog.aSpare2, aSpare2),
                        new Parameter("Milliseconds", Time.Millisecond)
                    );
                    return true;
                }
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Lists of different lengths fail at once; lists of equal length are compared element by
        /// element, with Level as nesting depth and Index as position.
        /// </summary>
        public static bool ObjectEquals(object vCached, object vNew, ref string Log, int Level = 0, int Index = 0)
        {
            if (vCached is IList i1 && vNew is IList i2)
            {
                if (i1.Count != i2.Count)
                {
                    Log += string.Format(" L{0}.{1}#{2}:{3}#{4}:{5}", Level, Index, i1.GetType().Name, i1.Count, i2.GetType().Name, i2.Count);
                    return false;
                }
                Log += string.Format(" L{0}.{1}#{2}:{3}", Level, Index, i1.GetType().Name, i1.Count);
                bool ret = true;
                for (int t = 0; t < i1.Count; t++)
                {
                    // The loop goes on after a mismatch so that Log records every differing
                    // element.
                    if (ObjectEquals(i1[t], i2[t], ref Log, Level + 1, t) == false)
                        ret = false;
                }
                return ret;
            }
            if (vCached == null && vNew == null)
                return true;
            if (vCached != null && vCached.Equals(vNew))
                return true;
            // Appends a token such as " V1.2#Int32:5#Int32:6".
            Log += string.Format(" V{0}.{1}#{2}:{3}#{4}:{5}", Level, Index, vCached?.GetType().Name ?? "nullType", vCached, vNew?.GetType().Name ?? "nullType", vNew);
            return false;
        }
    }
}
