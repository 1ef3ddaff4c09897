/*
 * Wraps a SqlConnection behind the library's IDB_Connection interface. The constructors either
 * read server, user and database from a per-user registry key (optionally showing a
 * ConnectionDialog) or take the values directly, and they hand them to Connect. Connect builds a
 * connection string, opens a new SqlConnection and creates the single SqlCommand that every query
 * method reuses. Each query first passes its text through InsertParameters, which replaces every
 * unquoted ? with the name of the matching Parameter and adds a typed SqlParameter to that shared
 * command, so each call replaces the previous call's text and parameters. ODBC parameter types are
 * translated to SqlDbType through a static table filled once by the static constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using DatabaseLibrary.Dal;
using DatabaseLibrary.Misc;

namespace DatabaseLibrary.MsSQL
{
    public class DB_MsSQLConnection : IDB_Connection
    {
        private SqlConnection connection;
        /// <summary>
        /// Shared by all query methods; it is created in Connect(string) only after Open succeeds,
        /// so it exists only once a connect has worked.
        /// </summary>
        private SqlCommand command;
        /// <summary>
        /// Stays NOT_SUPPORTED until a successful Connect or the explicit IDbConnection.Open sets
        /// MS_SQL_ENTERPRISE.
        /// </summary>
        private SERVER_TYPE server_type = SERVER_TYPE.NOT_SUPPORTED;
        private Encoding encoding = Encoding.GetEncoding(1252);
        /// <summary>
        /// Both statics are shared by every instance and filled once in the static constructor.
        /// </summary>
        private static Functions functions;
        private static ListDictionary type_map;
        /// <summary>
        /// -1 marks "not computed yet"; ClientVers and ServerVers replace it with a value derived
        /// from the info strings on first read.
        /// </summary>
        private long clientVers = -1;
        private long serverVers = -1;
        private string client_info = "";
        private string server = "";
        /// <summary>
        /// Filled only when the Database argument of Connect contains a '/' part, by querying the
        /// server's product version.
        /// </summary>
        private string server_info = "";
        /// <summary>
        /// Set only by the registry constructor; 0 when the stored Port value is missing or not a
        /// number.
        /// </summary>
        private uint port;


        /// <summary>
        /// Leaves an unopened connection and no shared command; a Connect call is needed before any
        /// query method.
        /// </summary>
        public DB_MsSQLConnection()
        {
            this.connection = new SqlConnection();
         
        }


        /// <summary>
        /// Reads the last server, user and database from the registry key, but never a password, so
        /// saved_Pw stays empty in both branches. If the dialog is shown and not confirmed with OK,
        /// no Connect runs and the connection field stays null, which State reports as Closed.
        /// </summary>
        public DB_MsSQLConnection(bool Visible)
        {
            String saved_Server = "";
            String saved_User = "";
            String saved_Pw = "";
            String saved_DB = "";
            bool new_values = false;

            // CreateSubKey opens the key under HKEY_CURRENT_USER, creating it when absent.
            RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Valnefen\Zephir");
            if (key == null)
                throw new ArgumentNullException();

            this.server = key.GetValue("Server", "").ToString();
            // An absent value yields "", which uint.Parse rejects, so the catch turns it into port
            // 0.
            try { this.port = uint.Parse(key.GetValue("Port", "").ToString()); }
            catch { this.port = 0; }
            saved_User = key.GetValue("User", "").ToString();
            saved_DB = key.GetValue("Database", "").ToString();

            new_values = ((server == null) || (saved_User == null) || (saved_DB == null));

            if (Visible)
            {
                using (ConnectionDialog dlg = new ConnectionDialog(this.server, saved_User, saved_Pw, saved_DB))
                {
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // Only server, user and database are compared and written back; port and
                        // password are never stored.
                        new_values = new_values || (dlg.Server != this.server) || (dlg.Login != saved_User) || (dlg.Database != saved_DB);
                        if (new_values)
                        {
                            key.SetValue("Server", dlg.Server);
                            key.SetValue("User", dlg.Login);
                            key.SetValue("Database", dlg.Database);
                        }
                        // The dialog path always passes Winauth false, so the dialog's login and
                        // password are placed in the connection string.
                        this.Connect(dlg.Database, dlg.Server, dlg.Port, dlg.Login, dlg.Password, false);
                    }
                }
            }
            else
                this.Connect(saved_DB, this.server, this.port, saved_User, saved_Pw, false);

            key.Close();
        }


        /// <summary>
        /// This overload ends in Connect with Winauth true, so the connection uses integrated
        /// security and User and Pw never reach the connection string.
        /// </summary>
        public DB_MsSQLConnection(string Db, string Server, uint Port, string User, string Pw)
        {
            this.server = Server;
            this.Connect(Db, Server, Port, User, Pw);
        }


        public DB_MsSQLConnection(string Db, string Server, uint Port, string User, string Pw, bool Winauth)
        {
            this.server = Server;
            this.Connect(Db, Server, Port, User, Pw, Winauth);
        }


        /// <summary>
        /// Returns whichever SqlConnection the last Connect created; each Connect replaces it with
        /// a new object.
        /// </summary>
        public SqlConnection RealConnection
        {
            get
            {
                return this.connection;
            }
        }


        public SERVER_TYPE ServerType
        {
            get
            {
                return this.server_type;
            }
        }


        public Encoding Encoding
        {
            get { return this.encoding; }
        }


        public Functions Functions
        {
            get { return functions; }
        }

        /// <summary>
        /// Runs once before the first use of the type. The table maps each of 24 OdbcType values to
        /// a SqlDbType, and InsertParameters looks types up in it by boxed enum value.
        /// </summary>
        static DB_MsSQLConnection()
        {
          functions = new MsSQL_Functions();
          type_map = new ListDictionary(); 
          type_map.Add(OdbcType.BigInt, SqlDbType.BigInt);
          type_map.Add(OdbcType.Bit, SqlDbType.Bit);
          type_map.Add(OdbcType.Binary, SqlDbType.Binary);
          type_map.Add(OdbcType.Char, SqlDbType.Char);
          type_map.Add(OdbcType.Date, SqlDbType.Date);
          type_map.Add(OdbcType.DateTime, SqlDbType.DateTime);
          type_map.Add(OdbcType.Decimal, SqlDbType.Decimal);
          // ODBC Double maps to SQL Server float, which is the 8-byte floating type.
          type_map.Add(OdbcType.Double, SqlDbType.Float);
          type_map.Add(OdbcType.Image, SqlDbType.Image);
          type_map.Add(OdbcType.Int, SqlDbType.Int);
          type_map.Add(OdbcType.NChar, SqlDbType.NChar);
          type_map.Add(OdbcType.NText, SqlDbType.NText);
          // Numeric maps to Decimal, so numeric parameters keep their precision and range.
          type_map.Add(OdbcType.Numeric, SqlDbType.Decimal);
          type_map.Add(OdbcType.NVarChar, SqlDbType.NVarChar);
          type_map.Add(OdbcType.Real, SqlDbType.Real);
          type_map.Add(OdbcType.SmallDateTime, SqlDbType.SmallDateTime);
          type_map.Add(OdbcType.SmallInt, SqlDbType.SmallInt);
          type_map.Add(OdbcType.Text, SqlDbType.Text);
          type_map.Add(OdbcType.Time, SqlDbType.Time);
          type_map.Add(OdbcType.Timestamp, SqlDbType.Timestamp);
          type_map.Add(OdbcType.TinyInt, SqlDbType.TinyInt);
          type_map.Add(OdbcType.UniqueIdentifier, SqlDbType.UniqueIdentifier);
          type_map.Add(OdbcType.VarBinary, SqlDbType.VarBinary);
          type_map.Add(OdbcType.VarChar, SqlDbType.VarChar);
      }


      /// <summary>
      /// Builds a new empty list on every read; no command history is kept.
      /// </summary>
      public List<string> GetCommandStrings
      {
        get { return new List<string>(); }

      }

      /// <summary>
      /// The null check covers the registry constructor's path where no connection object was ever
      /// created.
      /// </summary>
      public ConnectionState State
      {
          get
          {
              if (this.connection != null)
                  return this.connection.State;
              else
                  return ConnectionState.Closed;
          }
      }


      /// <summary>
      /// Always 1, regardless of the server session.
      /// </summary>
      public int ConnectionID
      {
          get { return 1; }
      }


      public int ConnectionTimeout
        {
            get { return this.connection.ConnectionTimeout; }
        }


        /// <summary>
        /// The first read derives the value from client_info via DbTools.StripVersion with argument
        /// 3 and caches it; later reads return the cached number.
        /// </summary>
        public long ClientVers
        {
            get
            {
                if (this.clientVers == -1)
                    this.clientVers = DbTools.StripVersion(this.client_info, 3);

                return this.clientVers;
            }
        }


        /// <summary>
        /// The result is cached on first read, so a later change to server_info is only picked up
        /// if the cached value is still -1.
        /// </summary>
        public long ServerVers
        {
            get
            {
                if (this.serverVers == -1)
                {
                    this.serverVers = DbTools.StripVersion(this.server_info, 3);
                    Trace.WriteLine("Server_Vers: " + this.serverVers.ToString(), "MsSQL");
                }
                return this.serverVers;
            }
        }


        public string ConnectionString
        {
            get
            {
                if (this.connection != null)
                    return this.connection.ConnectionString;
                else
                    return "";
            }
            set
            {
                if (this.connection != null)
                    this.connection.ConnectionString = value;
            }
        }


        public string ClientInfo
        {
            get
            {
                return this.client_info;
            }
        }


        public string Database
        {
            get
            {
                return this.connection.Database;
            }
        }


        /// <summary>
        /// After a parameterized call this holds the rewritten text, with each ? already replaced
        /// by a parameter name.
        /// </summary>
        public string GetCommandString
        {
            get
            {
                if (this.command != null)
                    return this.command.CommandText;
                else
                    return "";
            }
        }


        public string Server
        {
            get
            {
                return this.server;
            }
        }


        public string ServerInfo
        {
            get
            {
                return this.server_info;
            }
        }


        public uint Port
        {
            get
            {
                return this.port;
            }
        }


        public IDbTransaction BeginTransaction()
        {
            return this.connection.BeginTransaction();
        }


        public IDbTransaction BeginTransaction(IsolationLevel Level)
        {
            return this.connection.BeginTransaction(Level);
        }


        void IDbConnection.ChangeDatabase(string Database)
        {
            this.connection.ChangeDatabase(Database);
        }


        /// <summary>
        /// Only closes the connection; the shared command and the cached fields are kept.
        /// </summary>
        public void Close()
        {
            this.connection.Close();
        }


        /// <summary>
        /// Creates a fresh SqlConnection on every call and builds the shared command from it only
        /// after Open succeeds. If Open throws, server_type and command keep their previous values.
        /// </summary>
        private void Connect(string ConStr)
        {
            try
            {
                this.connection = new SqlConnection(ConStr);
                this.connection.Open();
                this.server_type = SERVER_TYPE.MS_SQL_ENTERPRISE;
                this.command = this.connection.CreateCommand();
            }

            catch (Exception e)
            {
                throw (e);
            }
        }


        /// <summary>
        /// The five-argument form defaults to Windows integrated security.
        /// </summary>
        public void Connect(string Database, string Server, uint Port, string Login, string Password)
        {
            this.Connect(Database, Server, Port, Login, Password, true);
        }


        /// <summary>
        /// Database may carry a suffix after '/': the part before the first '/' becomes the
        /// catalog, and any second part triggers a server-version query once the connection is
        /// open. For example, "Sales/x" opens catalog Sales and fills server_info, while "Sales"
        /// leaves server_info unchanged.
        /// </summary>
        public void Connect(string Database, string Server, uint Port, string Login, string Password, bool Winauth)
        {
            string[] args;
            // The builder is built fresh per call, so the integrated-security branch carries no
            // UserID or Password.
            SqlConnectionStringBuilder cbuilder = new SqlConnectionStringBuilder();
            this.server = Server;

            // Connect(string) either leaves the connection open or throws, which ends the loop in
            // one pass in the normal case.
            while (this.State != ConnectionState.Open)
            {
                args = Database.Split('/');
                if (!Winauth)
                {
                    // DataSource comes from this.server, which is set from the Server argument
                    // above, and Port is never used.
                    cbuilder.DataSource = this.server;
                    cbuilder.InitialCatalog = args[0];
                    cbuilder.UserID = Login;
                    cbuilder.Password = Password;
                }
                else
                {
                    // With integrated security, Login and Password are ignored and only server and
                    // catalog are set.
                    cbuilder.DataSource = this.server;
                    cbuilder.InitialCatalog = args[0];
                    cbuilder.IntegratedSecurity = true;
                }
                  
               
                    this.Connect(cbuilder.ToString());
                    if ((args.Length > 1) && (args[1] != null))
                    {
                    // The query has no placeholders, so InsertParameters returns it unchanged; the
                    // first row's value is cast to string.
                    this.server_info = (string)getSingleColumn_Raw("SELECT serverproperty('productversion')")[0];
                        Trace.WriteLine("Server_Info: " + this.server_info, "MsSQL");


                    }
                  

            }
        }


        /// <summary>
        /// Returns a separate command, not the shared one, so parameters added by InsertParameters
        /// never reach it.
        /// </summary>
        public IDbCommand CreateCommand()
        {

            return this.connection.CreateCommand();
        }
        


        /// <summary>
        /// Disposes the command before the connection it belongs to; each is skipped when it was
        /// never created.
        /// </summary>
        public void Dispose()
        {
            if (this.command != null)
                this.command.Dispose();
            if (this.connection != null)
                this.connection.Dispose();
        }


        public void EnableCmdQueue(bool On)
        {
        }


        public void EnableFileLogging(bool On)
        {
        }


        /// <summary>
        /// @@IDENTITY returns the last identity generated on this connection in any scope, so it
        /// sees an insert made in an earlier batch; Table is ignored. If the value comes back as
        /// DBNull, Convert.ToInt32 throws.
        /// </summary>
        public int GetInsertID(string Table)
        {
            // Clears parameters left by the previous query so they are not sent with this batch.
            this.command.Parameters.Clear();
            this.command.CommandText = "SELECT @@IDENTITY";
            return Convert.ToInt32(this.command.ExecuteScalar());

            
        }


        /// <summary>
        /// The reader stays open on the shared command, and the caller must close it.
        /// </summary>
        public IDataReader getResultReader(string Selectanw, params Parameter[] Parms)
        {
            this.command.CommandText = this.InsertParameters(Selectanw, Parms);

            return this.command.ExecuteReader();
        }


        /// <summary>
        /// Every value is converted with ToString, so a DBNull becomes an empty string; no rows
        /// give an empty list.
        /// </summary>
        public IList getSingleColumn(string Selectanw, params Parameter[] Parms)
        {
            this.command.CommandText = this.InsertParameters(Selectanw, Parms);

            using (SqlDataReader Reader = this.command.ExecuteReader())
            {
                // FieldCount is 0 when the statement produces no result set, such as an UPDATE.
                if (Reader.FieldCount == 0)
                    return new ArrayList(0);

                if (Reader.FieldCount != 1)
                    throw new ArgumentException(Sprachtools2.Translate("getSingleColumn darf nicht mehr als eine Spalte zurück liefern."));

                ArrayList res = new ArrayList();

                while (Reader.Read())
                    res.Add(Reader.GetValue(0).ToString());


                return res;
            }
        }


        public List<int> getSingleColumn_Int32(string Selectanw, params Parameter[] Parms)
        {
            this.command.CommandText = this.InsertParameters(Selectanw, Parms);

            using (SqlDataReader Reader = this.command.ExecuteReader())
            {
                if (Reader.FieldCount == 0)
                    return new List<int>(0);

                if (Reader.FieldCount != 1)
                    throw new ArgumentException(Sprachtools2.Translate("getSingleColumn_Int32 darf nicht mehr als eine Spalte zurück liefern."));

                List<int> res = new List<int>();

                // GetInt32 requires an int column, so a NULL value or another column type throws.
                while (Reader.Read())
                    res.Add(Reader.GetInt32(0));


                return res;
            }
        }


        /// <summary>
        /// Keeps the provider's own value objects, so a NULL arrives as DBNull.Value in the list.
        /// </summary>
        public IList getSingleColumn_Raw(string Selectanw, params Parameter[] Parms)
        {
            this.command.CommandText = this.InsertParameters(Selectanw, Parms);

            using (SqlDataReader Reader = this.command.ExecuteReader())
            {
                if (Reader.FieldCount == 0)
                    return new ArrayList(0);

                if (Reader.FieldCount != 1)
                    throw new ArgumentException(Sprachtools2.Translate("getSingleColumn_Raw darf nicht mehr als eine Spalte zurück liefern."));

                ArrayList res = new ArrayList();

                while (Reader.Read())
                    res.Add(Reader.GetValue(0));


                return res;
            }
        }


        /// <summary>
        /// Returns null when there are no rows; otherwise only the first row is read, with NULL
        /// columns as null and others as strings. Further rows are ignored.
        /// </summary>
        public IList getSingleRow(string Selectanw, params Parameter[] Parms)
        {
            this.command.CommandText = this.InsertParameters(Selectanw, Parms);

            using (SqlDataReader Reader = this.command.ExecuteReader())
            {
                if (!Reader.HasRows)
                    return null;

                string[] res = new string[Reader.FieldCount];

                if (Reader.Read())
                {
                    for (int i = 0; i < Reader.FieldCount; i++)
                        if (Reader.IsDBNull(i))
                            res[i] = null;
                        else
                            res[i] = Reader.GetValue(i).ToString();
                }


                return res;
            }
        }


        /// <summary>
        /// Same as getSingleRow, but non-NULL values keep their provider types instead of being
        /// turned into strings.
        /// </summary>
        public IList getSingleRow_Raw(string Selectanw, params Parameter[] Parms)
        {
            this.command.CommandText = this.InsertParameters(Selectanw, Parms);

            using (SqlDataReader Reader = this.command.ExecuteReader())
            {
                if (!Reader.HasRows)
                    return null;

                object[] res = new object[Reader.FieldCount];

                if (Reader.Read())
                {
                    for (int i = 0; i < Reader.FieldCount; i++)
                        if (Reader.IsDBNull(i))
                            res[i] = null;
                        else
                            res[i] = Reader.GetValue(i);
                }


                return res;
            }
        }


        /// <summary>
        /// Always false; no feature is reported for this connection.
        /// </summary>
        public bool HasFeature(DB_FEATURES Feature)
        {
            return false;
        }


        private string  InsertParameters(string Query, params Parameter[] Parms)
        {
            if ((Parms == null) || (Parms.Length == 0))
                return Query;

            StringBuilder builder = new StringBuilder(128);
            bool inString = false;
            bool inQuote = false;
            int arg = 0;


            // Clearing first ensures that only this query's parameters are sent.
            this.command.Parameters.Clear();  
            for (int i = 0; i < Query.Length; i++)
            {
                char c = Query[i];

                // If we meet a \ outside quotes, just copy it and the next character---we don't
                // want to consider either
                if ((c == '\\') && !inString && !inQuote)
                {
                    // Outside quotes, a backslash copies itself and the next character, so an
                    // escaped quote or '?' does not toggle quoting or count as a placeholder. A
                    // trailing backslash makes Substring throw.
                    builder.Append(Query.Substring(i, 2));
                    ++i;
                    continue;
                }

                // A doubled quote such as '' toggles twice, so the string state after it is
                // unchanged.
                if (c == '\'')
                    inString = !inString;
                else if (c == '"')
                    inQuote = !inQuote;
                else if (c == '?')
                    if (!inString && !inQuote)
                    {
                        // There are more unquoted placeholders than Parameters.
                        if (arg >= Parms.Length)
                            throw new System.ArgumentOutOfRangeException();

                        OdbcParameter opram = Parms[arg].odbcparm;

                        SqlParameter sqlparam = new SqlParameter();
                       
                        sqlparam.ParameterName = opram.ParameterName;

                        // The three binary ODBC types, and any value that is an array, are sent as
                        // SqlDbType.Binary with the value passed unchanged.
                        if  ((opram.OdbcType == OdbcType.Binary) || (opram.OdbcType == OdbcType.Image)  || (opram.OdbcType == OdbcType.VarBinary) || (opram.Value is System.Array))
                        {
                            sqlparam.SqlDbType = SqlDbType.Binary;
                            sqlparam.Value = opram.Value;
                            builder.Append(sqlparam.ParameterName);

                        }
                         else
                        {
                            // ListDictionary compares keys with Equals, so the boxed OdbcType
                            // matches the boxed key added in the static constructor.
                            object typeobj = type_map[opram.OdbcType];

                            if (typeobj == null)
                            {
                                // A type absent from type_map is sent as VarChar, built from the
                                // value's ToString text.
                                sqlparam.SqlDbType = SqlDbType.VarChar;
                                sqlparam.Value = opram.Value.ToString();
                            }
                            else
                            {
                                sqlparam.SqlDbType = (SqlDbType)typeobj;
                                sqlparam.Value =  opram.Value;
                            }

                            builder.Append(sqlparam.ParameterName);
                        }

                        this.command.Parameters.Add(sqlparam);

                        // The index advances only when a placeholder is replaced, so Parameters
                        // are consumed in textual order.
                        ++arg;
                        continue;
                    }

                builder.Append(c);
            }

            return builder.ToString();
        }


        public int KillConnection(int ID)
        {
            return 0;
        }


        /// <summary>
        /// Returns the affected-row count reported by ExecuteNonQuery.
        /// </summary>
        public int nonquery(string Query, params Parameter[] Parms)
        {
            this.command.CommandText = this.InsertParameters(Query, Parms);

            return this.command.ExecuteNonQuery();
        }


        /// <summary>
        /// server_type becomes MS_SQL_ENTERPRISE through this explicit interface Open and through
        /// the Connect paths.
        /// </summary>
        void IDbConnection.Open()
        {
            // server_type is set before Open, so it stays MS_SQL_ENTERPRISE even if Open throws.
            this.server_type = SERVER_TYPE.MS_SQL_ENTERPRISE;
            this.connection.Open();
        }


        /// <summary>
        /// Returns true without contacting the server.
        /// </summary>
        public bool Ping()
        {
            return true;
        }


        /// <summary>
        /// Builds the query by concatenating the table and column names and the numeric ID, then
        /// reads the first column of the first row. It returns null when there is no row, no column
        /// or a NULL value.
        /// </summary>
        public byte[] ReadBlob(string Table, string PicCol, string IDCol, int ID)
        {
            this.command.CommandText =
                "SELECT " + PicCol + " FROM " + Table + " WHERE " + IDCol + "=" + ID.ToString();

            IDataReader reader = this.command.ExecuteReader();

            if (!reader.Read())
            {
                reader.Close();
                return null;
            }

            if (reader.FieldCount < 1)
            {
                Trace.WriteLine("reader.FieldCount < 1");
                reader.Close();
                return null;
            }


            if (reader.IsDBNull(0))
            {
                Trace.WriteLine("reader.IsDBNull(0)");
                reader.Close();
                return null;
            }

            // GetBytes is called with a growing offset until a call returns less than a full
            // chunk. For example, a 25000-byte value reads 10000, 10000 and 5000 bytes; a
            // 20000-byte value needs a third call that returns 0.
            int chunk_size = 10000;
            int n_read = 0;
            int n_read_per_run = 0;
            byte[] chunk = new byte[chunk_size];
            List<byte> truechunk = new List<byte>();

            do
            {
                n_read_per_run = (int)reader.GetBytes(0, n_read, chunk, 0, chunk_size);
                n_read += n_read_per_run;

                for (int i = 0; i < n_read_per_run; ++i)
                    truechunk.Add(chunk[i]);

            } while (n_read_per_run == chunk_size);


            reader.Close();

            // Copies the collected bytes into an array of the exact total length.
            byte[] res = new byte[truechunk.Count];
            for (int i = 0; i < truechunk.Count; ++i)
                res[i] = truechunk[i];

            return res;
        }


        /// <summary>
        /// Replaces the row by deleting it and inserting it again, inside a transaction. The
        /// INSERT relies on the table having exactly two columns, id then data, in that order. When
        /// Data is null, the row is only deleted.
        /// </summary>
        public void WriteBlob(string Table, string PicCol, string IDCol, int ID, byte[] Data)
        {
            SqlTransaction trans = this.connection.BeginTransaction();
            // The shared command must carry the transaction, so that the DELETE run through
            // nonquery and the INSERT both execute inside it.
            this.command.Transaction = trans;
            try
            {
            this.nonquery("DELETE FROM " + Table + " WHERE " + IDCol + "=" + ID.ToString());

            if (Data != null)
            {
                // Clears parameters that earlier queries left on the shared command before @id and
                // @data are added.
                this.command.Parameters.Clear();
                this.command.CommandText =
                    "INSERT INTO " + Table + " VALUES(@id, @data)";

                this.command.Parameters.AddWithValue("@id", ID); 
                this.command.Parameters.AddWithValue("@data", Data);
                this.command.ExecuteNonQuery();
            }
            trans.Commit();
            }
            catch
            {
                // Undoes the DELETE as well when the INSERT fails, then rethrows the original
                // exception.
                trans.Rollback();
                throw;
            }
            finally
            {
                // Detaches the transaction so that later queries on the shared command do not
                // refer to the disposed transaction.
                this.command.Transaction = null;
                trans.Dispose();
            }
        }


        public void WriteFileLogEntry(string Msg)
        {
        }
    }


}
