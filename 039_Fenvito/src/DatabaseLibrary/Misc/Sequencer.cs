/*
 * Keeps named counters in the sequencers table, one row per Name with separate 32-bit and 64-bit
 * value columns. GetNextValue_* increments a row inside a transaction, locks it with FOR UPDATE,
 * and creates the row on first use. GetValue_*, HasKey and SetValue_* read or write without
 * opening a transaction. Keys go through DbTools.ValueToDBValue before being placed in SQL text.
 */
using System;
using DatabaseLibrary.Base;

namespace DatabaseLibrary.Misc
{
    public static class Sequencer
    {
        public static readonly string S_WaWi_DruckBelegSessionID = "WaWi.DruckBelegSessionID";

        /// <summary>
        /// With a stored 41, the SELECT yields 42, the row is set to 42 and 42 is returned. A
        /// missing row is inserted with 1, and 1 is returned. Any exception rolls back and is
        /// rethrown.
        /// </summary>
        public static int GetNextValue_Int32(DB_Connection DbConn, string Key)
        {
            bool Retry = true;
            try
            {
                DbConn.BeginTransaction();
                int Value;
                while (true)
                {
                    var Dummy = DbConn.getSingleRow_Raw("SELECT ID,Value_I32+1 FROM sequencers WHERE Name=" + DbTools.ValueToDBValue(Key) + " FOR UPDATE");
                    // If another connection inserts the same name first, one duplicate is caught
                    // and the loop rereads the row; a second duplicate is rethrown.
                    if (Dummy == null || Dummy.Count == 0)
                    {
                        try
                        {
                            Value = 1;
                            InsertValue_Int32(DbConn, Key, Value);
                            break;
                        }
                        catch (ZephirDuplicateEntryException)
                        {
                            if (Retry)
                            {
                                Retry = false;
                                continue;
                            }
                            throw;
                        }

                    }
                    // Dummy[0] is the row ID, and Dummy[1] is the value the database already
                    // incremented.
                    Value = Convert.ToInt32(Dummy[1]);
                    DbConn.nonquery("UPDATE sequencers SET Value_I32=" + Value.ToString() + " WHERE ID=" + Dummy[0].ToString());
                    break;
                }
                DbConn.Commit();
                return Value;
            }
            catch
            {
                DbConn.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Same steps as the 32-bit version, applied to Value_I64.
        /// </summary>
        public static long GetNextValue_Int64(DB_Connection DbConn, string Key)
        {
            bool Retry = true;
            try
            {
                DbConn.BeginTransaction();
                long Value;
                while (true)
                {
                    var Dummy = DbConn.getSingleRow_Raw("SELECT ID,Value_I64+1 FROM sequencers WHERE Name=" + DbTools.ValueToDBValue(Key) + " FOR UPDATE");
                    if (Dummy == null || Dummy.Count == 0)
                    {
                        try
                        {
                            Value = 1;
                            InsertValue_Int64(DbConn, Key, Value);
                            break;
                        }
                        catch (ZephirDuplicateEntryException)
                        {
                            if (Retry)
                            {
                                Retry = false;
                                continue;
                            }
                            throw;
                        }
                    }
                    Value = Convert.ToInt64(Dummy[1]);
                    DbConn.nonquery("UPDATE sequencers SET Value_I64=" + Value.ToString() + " WHERE ID=" + Dummy[0].ToString());
                    break;
                }
                DbConn.Commit();
                return Value;
            }
            catch
            {
                DbConn.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Convert.ToInt32 turns a null scalar into 0, so 0 can also mean no value.
        /// </summary>
        public static int GetValue_Int32(DB_Connection DbConn, string Key)
        {
            return Convert.ToInt32(DbConn.getScalar("SELECT Value_I32 FROM sequencers WHERE Name=" + DbTools.ValueToDBValue(Key)));
        }

        public static long GetValue_Int64(DB_Connection DbConn, string Key)
        {
            return Convert.ToInt64(DbConn.getScalar("SELECT Value_I64 FROM sequencers WHERE Name=" + DbTools.ValueToDBValue(Key)));
        }

        public static bool HasKey(DB_Connection DbConn, string Key)
        {
            // The key counts as present when its row ID is non-zero.
            return Convert.ToInt32(DbConn.getScalar("SELECT ID FROM sequencers WHERE Name=" + DbTools.ValueToDBValue(Key))) != 0;
        }

        private static void InsertValue_Int32(DB_Connection DbConn, string Key, int Value)
        {
            // Callers depend on a duplicate Name surfacing here as ZephirDuplicateEntryException.
            DbConn.EnableExceptions();
            DbConn.InsertValues("sequencers", new Parameter("ID", DBNull.Value), new Parameter("Name", Key), new Parameter("Value_I32", Value));
        }

        private static void InsertValue_Int64(DB_Connection DbConn, string Key, long Value)
        {
            DbConn.EnableExceptions();
            DbConn.InsertValues("sequencers", new Parameter("ID", DBNull.Value), new Parameter("Name", Key), new Parameter("Value_I64", Value));
        }

        /// <summary>
        /// Tries an insert when the value reads as 0. If that insert hits a duplicate, for example
        /// a row holding 0, it falls back to an UPDATE by name. Returns true after an insert, and
        /// otherwise whether the UPDATE changed any rows.
        /// </summary>
        public static bool SetValue_Int32(DB_Connection DbConn, string Key, int Value)
        {
            if (GetValue_Int32(DbConn, Key) == 0)
            {
                try
                {
                    InsertValue_Int32(DbConn, Key, Value);
                    return true;
                }
                catch (ZephirDuplicateEntryException)
                {
                }
            }
            return DbConn.nonquery("UPDATE sequencers SET Value_I32=" + Value.ToString() + " WHERE Name=" + DbTools.ValueToDBValue(Key)) != 0;
        }

        public static bool SetValue_Int64(DB_Connection DbConn, string Key, long Value)
        {
            if (GetValue_Int64(DbConn, Key) == 0)
            {
                try
                {
                    InsertValue_Int64(DbConn, Key, Value);
                    return true;
                }
                catch (ZephirDuplicateEntryException)
                {
                }
            }
            return DbConn.nonquery("UPDATE sequencers SET Value_I64=" + Value.ToString() + " WHERE Name=" + DbTools.ValueToDBValue(Key)) != 0;
        }
    }
}
