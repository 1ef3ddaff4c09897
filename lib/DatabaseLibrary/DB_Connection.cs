using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using DatabaseLibrary.Misc;
using MySqlConnector;

namespace DatabaseLibrary
{
	public class DatenbankFehlerEventArgs : EventArgs
	{
		public readonly ZephirException Fehler;
		public readonly string Query;

		public DatenbankFehlerEventArgs(ZephirException Fehler, string Query)
		{
			this.Fehler = Fehler;
			this.Query = Query;
		}
	}

	/// <summary>
	/// The text values of one result column (getSingleColumn); it stands wherever a string[] is asked
	/// for too.
	/// </summary>
	public class DBStringList : List<string>
	{
		public static implicit operator string[](DBStringList L)
		{
			return L == null ? null : L.ToArray();
		}
	}

	/// <summary>
	/// The open connection to a MySQL-type server (MySQL, MariaDB) for one database ("Mandant").
	/// All statements of the program run through one MySqlConnection; readers are read to the end at
	/// once (DataReaderEx), so a caller may run further statements while it walks a result.
	/// Transactions nest: BeginTransaction counts levels and only the outermost Commit commits, while a
	/// Rollback at any level rolls the whole transaction back. A failing statement throws a
	/// ZephirException (ZephirDuplicateEntryException, ZephirConstraintException for those errors);
	/// see ExceptionsStandard and EnableExceptions.
	/// </summary>
	public class DB_Connection : IDisposable, IDatabaseConnection
	{
		public static readonly CultureInfo DBCulture = CultureInfo.InvariantCulture;

		private MySqlConnection connection;
		private MySqlTransaction transaction;
		private int transactionLevel;
		private int transactionNumber;
		private int rollbacks;
		private bool exceptionsEnabled;
		private bool exceptionsSuppressed;
		private bool lenient;
		private string lastCommand = "";
		private string server;
		private uint port;
		private string user;
		private string password;
		private string database;
		private string iface;
		private string serverInfo = "";
		private int maxPacketSize = 1024 * 1024;
		private TimeSpan serverZeitOffset = TimeSpan.Zero;
		private readonly List<Savepoint> savepoints = new List<Savepoint>();
		private static readonly Functions functions = new MySQL_Functions();

		/// <summary>
		/// Opens the connection: database, server (host name or address), port (0 means 3306), user,
		/// password. Throws a ZephirException when the server cannot be reached or refuses the login.
		/// </summary>
		public DB_Connection(string Database, string Server, uint Port, string User, string Password)
			: this("mysql", Database, Server, Port, User, Password)
		{
		}

		/// <summary>
		/// As above; IFace names the client interface the caller asked for ("mysql", "mariadb", ...).
		/// It is kept for getIFace; every interface goes through the MySQL protocol here.
		/// </summary>
		public DB_Connection(string IFace, string Database, string Server, uint Port, string User, string Password)
		{
			this.iface = string.IsNullOrEmpty(IFace) ? "mysql" : IFace;
			this.database = Database ?? "";
			this.server = string.IsNullOrEmpty(Server) ? "127.0.0.1" : Server;
			this.port = Port == 0 ? 3306 : Port;
			this.user = User ?? "";
			this.password = Password ?? "";
			this.Connect();
			// The first connection of the process is the current one for code that has no connection at
			// hand (SelectQuery, LogHelper) until someone sets another (the login sets the user's).
			if (ConnectionHelper.CurrentDBConnection == null)
				ConnectionHelper.CurrentDBConnection = this;
		}

		#region connection

		private void Connect()
		{
			MySqlConnectionStringBuilder b = new MySqlConnectionStringBuilder();
			b.Server = this.server;
			b.Port = this.port;
			b.UserID = this.user;
			b.Password = this.password;
			if (this.database.Length > 0)
				b.Database = this.database;
			b.CharacterSet = "utf8mb4";
			b.AllowUserVariables = true;
			b.ConvertZeroDateTime = true;
			b.TreatTinyAsBoolean = false;
			b.AllowLoadLocalInfile = true;
			b.Pooling = false;
			b.DefaultCommandTimeout = 0;
			try
			{
				this.connection = new MySqlConnection(b.ConnectionString);
				this.connection.Open();
			}
			catch (MySqlException e)
			{
				throw this.Translate(e, "CONNECT " + this.user + "@" + this.server + ":" + this.port + "/" + this.database);
			}
			this.serverInfo = this.connection.ServerVersion ?? "";
			// The first commit's SQL leaves NOT NULL columns without a default out of its inserts and relies on
			// the server filling them (Lageranalyse's tmp tables): the session runs without the strict modes.
			this.ExecuteScalarRaw("SET SESSION sql_mode = REPLACE(REPLACE(@@SESSION.sql_mode, 'STRICT_TRANS_TABLES', ''), 'STRICT_ALL_TABLES', '')", null);
			try
			{
				object mp = this.ExecuteScalarRaw("SELECT @@max_allowed_packet", null);
				if (mp != null)
					this.maxPacketSize = (int)Math.Min(int.MaxValue, Convert.ToInt64(mp));
			}
			catch (ZephirException) { }
			this.ServerZeitAbrufen();
		}

		[ZephirNonSerialisable]
		public MySqlConnection RealConnection
		{
			get { return this.connection; }
		}

		public ConnectionState State
		{
			get { return this.connection == null ? ConnectionState.Closed : this.connection.State; }
		}

		public string Server
		{
			get { return this.server; }
		}

		public uint Port
		{
			get { return this.port; }
		}

		public string User
		{
			get { return this.user; }
		}

		public string Password
		{
			get { return this.password; }
		}

		/// <summary>
		/// The database currently in use (after a USE statement the new one).
		/// </summary>
		public string Database
		{
			get { return this.connection != null && !string.IsNullOrEmpty(this.connection.Database) ? this.connection.Database : this.database; }
		}

		public string Datenbank
		{
			get { return this.Database; }
		}

		public string getIFace
		{
			get { return this.iface; }
		}

		/// <summary>
		/// The kind of client driver: MySQL (the MySQL protocol client, for MySQL and MariaDB servers),
		/// Mariadb_Connector only when the interface was asked for as "mariadb".
		/// </summary>
		public DB_TYPE getDB_Type
		{
			get { return this.iface.StartsWith("mariadb", StringComparison.OrdinalIgnoreCase) ? DB_TYPE.Mariadb_Connector : DB_TYPE.MySQL; }
		}

		public string ServerInfo
		{
			get { return this.serverInfo; }
		}

		/// <summary>
		/// max_allowed_packet of the server: the largest statement it takes.
		/// </summary>
		public int MaxPacketSize
		{
			get { return this.maxPacketSize; }
		}

		/// <summary>
		/// The server's id of this session (CONNECTION_ID()).
		/// </summary>
		public int ConnectionID
		{
			get { return this.connection == null ? 0 : this.connection.ServerThread; }
		}

		public Functions Functions
		{
			get { return functions; }
		}

		/// <summary>
		/// The text of the last statement sent.
		/// </summary>
		public string GetCommandString
		{
			get { return this.lastCommand; }
		}

		public void Close()
		{
			if (this.connection != null)
			{
				this.transaction = null;
				this.transactionLevel = 0;
				this.savepoints.Clear();
				this.connection.Close();
			}
		}

		public void Dispose()
		{
			if (this.connection != null)
			{
				this.Close();
				this.connection.Dispose();
				this.connection = null;
				if (ReferenceEquals(ConnectionHelper.CurrentDBConnection, this))
					ConnectionHelper.CurrentDBConnection = null;
			}
		}

		/// <summary>
		/// True when the server still answers.
		/// </summary>
		public bool Ping()
		{
			return this.connection != null && this.connection.Ping();
		}

		/// <summary>
		/// Ends another session of the server (KILL); returns 1 when it was killed, 0 otherwise.
		/// </summary>
		public int KillConnection(int ID)
		{
			try
			{
				this.nonquery("KILL " + ID.ToString(CultureInfo.InvariantCulture));
				return 1;
			}
			catch (ZephirException)
			{
				return 0;
			}
		}

		#endregion

		#region errors

		/// <summary>
		/// The setting of the connection: true (the default) lets every failing statement throw its
		/// ZephirException; false reports it through DatenbankFehler (and Trace) and lets the call
		/// return an empty result (nonquery -1, getScalar/gettext/getSingleRow null, an empty reader,
		/// InsertValues_ID 0). EnableExceptions and EnableExceptionsPermanent throw regardless.
		/// </summary>
		public bool ExceptionsStandard { get; set; } = true;

		/// <summary>
		/// Raised for a failing statement that does not throw (see ExceptionsStandard).
		/// </summary>
		public event EventHandler<DatenbankFehlerEventArgs> DatenbankFehler;

		/// <summary>
		/// The next statement throws its error to the caller, whatever ExceptionsStandard says; a
		/// getSingleRow then also throws when the query finds more than one row.
		/// </summary>
		public void EnableExceptions()
		{
			this.exceptionsEnabled = true;
		}

		/// <summary>
		/// Like EnableExceptions, for every statement until it is set back to false.
		/// </summary>
		public bool EnableExceptionsPermanent { get; set; }

		/// <summary>
		/// True when the next statement has to throw its error: takes back a one-shot EnableExceptions.
		/// </summary>
		private bool TakeStrict()
		{
			bool strict = this.exceptionsEnabled || this.EnableExceptionsPermanent;
			this.lenient = this.exceptionsSuppressed && !strict;
			this.exceptionsEnabled = false;
			this.exceptionsSuppressed = false;
			return strict;
		}

		/// <summary>
		/// For the next statement: Exceptions true throws its error (EnableExceptions), false reports
		/// it and gives the empty result, whatever ExceptionsStandard says (EnableExceptionsPermanent
		/// still throws).
		/// </summary>
		private void NextExceptions(bool Exceptions)
		{
			if (Exceptions)
				this.exceptionsEnabled = true;
			else
				this.exceptionsSuppressed = true;
		}

		/// <summary>
		/// Throws E when Strict or the setting says so; otherwise reports it and returns.
		/// </summary>
		private void Fail(ZephirException E, bool Strict, string Query)
		{
			if (Strict || this.ExceptionsStandard && !this.lenient)
				throw E;
			Trace.WriteLine("SQL-Fehler " + E.nativeError + ": " + E.Message + "\r\n" + Query, "DB_Connection");
			EventHandler<DatenbankFehlerEventArgs> h = this.DatenbankFehler;
			if (h != null)
				h(this, new DatenbankFehlerEventArgs(E, Query));
		}

		private ZephirException Translate(MySqlException e, string Query)
		{
			int nr = e.Number;
			string msg = e.Message;
			switch (nr)
			{
				case 1062:
				case 1022:
				case 1586:
					return new FenvitoDuplicateEntryException(msg, nr);
				case 1216:
				case 1217:
				case 1451:
				case 1452:
					return new FenvitoConstraintException(msg, nr);
				case 1213:
					return new ZephirDeadLockException(msg, nr);
				case 1100:
					return new ZephirTableNotLockedException(msg, nr);
				case 1205:
					return new ZephirException(msg, nr, DB_EXCEPTIONS.LOCK_TIMEOUT);
				case 1044:
				case 1045:
				case (int)MySQL.ER.TABLEACCESS_DENIED_ERROR:
					return new ZephirException(msg, nr, DB_EXCEPTIONS.ACCESS_DENIED);
				case (int)MySQL.CR.CONNECTION_ERROR:
				case (int)MySQL.CR.CONN_HOST_ERROR:
				case (int)MySQL.CR.CR_IPSOCK_ERROR:
				case (int)MySQL.CR.UNKNOWN_HOST:
				case 1042:
					return new ZephirException(ErrMsg.NOT_CONNECTED + msg, nr, DB_EXCEPTIONS.NOT_CONNECTED);
				case (int)MySQL.CR.SERVER_LOST:
				case 2006:
				case (int)MySQL.ER.SERVER_SHUTDOWN:
					return new ZephirException(msg, nr, DB_EXCEPTIONS.CONNECTION_LOST);
				case 1064:
				case 1054:
				case 1146:
					return new ZephirException(ErrMsg.WRONG_QUERY + msg, nr, DB_EXCEPTIONS.WRONG_QUERY);
				default:
					if (nr == 0 && e.ErrorCode == MySqlErrorCode.UnableToConnectToHost)
						return new ZephirException(ErrMsg.NOT_CONNECTED + msg, (int)MySQL.CR.CONN_HOST_ERROR, DB_EXCEPTIONS.NOT_CONNECTED);
					return new ZephirException(ErrMsg.ERROR + msg, nr, DB_EXCEPTIONS.ERROR);
			}
		}

		#endregion

		#region commands

		/// <summary>
		/// Builds the command for Query: each '?' outside quotes takes the next parameter by position;
		/// the other parameters are bound by name, for "@Name" or "?Name" in the query.
		/// </summary>
		private MySqlCommand CreateCommand(string Query, Parameter[] Parms)
		{
			if (this.connection == null || this.connection.State != ConnectionState.Open)
				throw new ZephirException(ErrMsg.NOT_CONNECTED, 0, DB_EXCEPTIONS.NOT_CONNECTED);
			MySqlCommand cmd = this.connection.CreateCommand();
			cmd.Transaction = this.transaction;
			cmd.CommandTimeout = 0;
			if (Parms == null || Parms.Length == 0)
			{
				cmd.CommandText = Query;
				this.lastCommand = Query;
				return cmd;
			}
			StringBuilder sb = new StringBuilder(Query.Length + 16);
			char quote = '\0';
			int arg = 0;
			for (int i = 0; i < Query.Length; i++)
			{
				char c = Query[i];
				if (quote != '\0')
				{
					sb.Append(c);
					if (c == '\\' && i + 1 < Query.Length)
						sb.Append(Query[++i]);
					else if (c == quote)
						quote = '\0';
					continue;
				}
				if (c == '\'' || c == '"' || c == '`')
				{
					quote = c;
					sb.Append(c);
				}
				else if (c == '?' && i + 1 < Query.Length && (char.IsLetter(Query[i + 1]) || Query[i + 1] == '_'))
				{
					// "?name" is a parameter by name (bound below as @name).
					sb.Append('@');
				}
				else if (c == '?')
				{
					if (arg >= Parms.Length)
						throw new ArgumentOutOfRangeException("Parms", ErrMsg.WRONG_QUERY + Query);
					Parameter p = Parms[arg++];
					if (p.IsSqlText)
						sb.Append(p.Value.ToString());
					else
					{
						string pname = "@__p" + arg.ToString(CultureInfo.InvariantCulture);
						sb.Append(pname);
						cmd.Parameters.AddWithValue(pname, p.DbValue);
					}
				}
				else
					sb.Append(c);
			}
			for (int i = arg; i < Parms.Length; i++)
			{
				Parameter p = Parms[i];
				if (p.ColumnName.Length == 0)
					continue;
				string pname = "@" + p.ColumnName;
				if (!cmd.Parameters.Contains(pname))
					cmd.Parameters.AddWithValue(pname, p.DbValue);
			}
			cmd.CommandText = sb.ToString();
			this.lastCommand = cmd.CommandText;
			return cmd;
		}

		private int ExecuteNonQuery(string Query, Parameter[] Parms, out long InsertID)
		{
			bool strict = this.TakeStrict();
			using (MySqlCommand cmd = this.CreateCommand(Query, Parms))
			{
				try
				{
					int n = cmd.ExecuteNonQuery();
					InsertID = cmd.LastInsertedId;
					return n;
				}
				catch (MySqlException e)
				{
					this.Fail(this.Translate(e, cmd.CommandText), strict, cmd.CommandText);
					InsertID = 0;
					return -1;
				}
			}
		}

		private object ExecuteScalarRaw(string Query, Parameter[] Parms)
		{
			bool strict = this.TakeStrict();
			using (MySqlCommand cmd = this.CreateCommand(Query, Parms))
			{
				try
				{
					object o = cmd.ExecuteScalar();
					return o is DBNull ? null : o;
				}
				catch (MySqlException e)
				{
					this.Fail(this.Translate(e, cmd.CommandText), strict, cmd.CommandText);
					return null;
				}
			}
		}

		/// <summary>
		/// Runs the query and reads its whole result into a DataReaderEx.
		/// </summary>
		private DataReaderEx ExecuteReader(string Query, Parameter[] Parms)
		{
			bool strict = this.TakeStrict();
			using (MySqlCommand cmd = this.CreateCommand(Query, Parms))
			{
				try
				{
					using (MySqlDataReader r = cmd.ExecuteReader())
						return new DataReaderEx(r);
				}
				catch (MySqlException e)
				{
					this.Fail(this.Translate(e, cmd.CommandText), strict, cmd.CommandText);
					return new DataReaderEx(new string[0], new Type[0], new object[0][]);
				}
			}
		}

		/// <summary>
		/// Runs a statement that returns no rows; returns the number of rows it matched.
		/// </summary>
		public int nonquery(string Query, params Parameter[] Parms)
		{
			long id;
			return this.ExecuteNonQuery(Query, Parms, out id);
		}

		/// <summary>
		/// The first column of the first row, or null when there is no row or the value is NULL.
		/// </summary>
		public object getScalar(string Query, params Parameter[] Parms)
		{
			return this.ExecuteScalarRaw(Query, Parms);
		}

		/// <summary>
		/// As getScalar; Exceptions: whether a failing statement throws (true) or gives null (false).
		/// </summary>
		public object getScalar(string Query, bool Exceptions, params Parameter[] Parms)
		{
			this.NextExceptions(Exceptions);
			return this.ExecuteScalarRaw(Query, Parms);
		}

		public object scalar(string Query, params Parameter[] Parms)
		{
			return this.ExecuteScalarRaw(Query, Parms);
		}

		/// <summary>
		/// The first column of the first row as text (dates as yyyy-MM-dd[ HH:mm:ss], a DECIMAL in the user's
		/// culture, other numbers invariant), or null when there is no row or the value is NULL.
		/// </summary>
		public string gettext(string Query, params Parameter[] Parms)
		{
			object o = this.ExecuteScalarRaw(Query, Parms);
			// as the original connector gave it: the callers parse it in the user's culture (decimal.Parse)
			if (o is decimal d)
				return d.ToString(CultureInfo.CurrentCulture);
			return o == null ? null : DbTools.DBValueToString(o);
		}

		public DataReaderEx getResultReaderEx(string Query, params Parameter[] Parms)
		{
			return this.ExecuteReader(Query, Parms);
		}

		public IDataReader getResultReader(string Query, params Parameter[] Parms)
		{
			return this.ExecuteReader(Query, Parms);
		}

		/// <summary>
		/// All rows of the result, each an ArrayList of its raw values (NULL as null).
		/// </summary>
		public ArrayList getmore(string Query, params Parameter[] Parms)
		{
			ArrayList res = new ArrayList();
			using (DataReaderEx r = this.ExecuteReader(Query, Parms))
			{
				while (r.Read())
				{
					ArrayList row = new ArrayList(r.FieldCount);
					for (int i = 0; i < r.FieldCount; i++)
						row.Add(r.IsDBNull(i) ? null : r.GetValue(i));
					res.Add(row);
				}
			}
			return res;
		}

		private DataReaderEx SingleColumnReader(string Query, Parameter[] Parms, string Method)
		{
			DataReaderEx r = this.ExecuteReader(Query, Parms);
			if (r.FieldCount > 1)
			{
				r.Dispose();
				throw new ArgumentException(Sprachtools2.Translate(Method + " darf nicht mehr als eine Spalte zurück liefern."));
			}
			return r;
		}

		/// <summary>
		/// The single column of every row as text (NULL as null).
		/// </summary>
		public DBStringList getSingleColumn(string Query, params Parameter[] Parms)
		{
			DBStringList res = new DBStringList();
			using (DataReaderEx r = this.SingleColumnReader(Query, Parms, "getSingleColumn"))
				while (r.FieldCount == 1 && r.Read())
					res.Add(r.IsDBNull(0) ? null : DbTools.DBValueToString(r.GetValue(0)));
			return res;
		}

		/// <summary>
		/// As getSingleColumn; Exceptions: whether a failing statement throws (true) or gives an empty
		/// list (false).
		/// </summary>
		public DBStringList getSingleColumn(string Query, bool Exceptions, params Parameter[] Parms)
		{
			this.NextExceptions(Exceptions);
			return this.getSingleColumn(Query, Parms);
		}

		/// <summary>
		/// The single column of every row as its raw value (NULL as null).
		/// </summary>
		public ArrayList getSingleColumn_Raw(string Query, params Parameter[] Parms)
		{
			ArrayList res = new ArrayList();
			using (DataReaderEx r = this.SingleColumnReader(Query, Parms, "getSingleColumn_Raw"))
				while (r.FieldCount == 1 && r.Read())
					res.Add(r.IsDBNull(0) ? null : r.GetValue(0));
			return res;
		}

		/// <summary>
		/// The single column of every row as int (NULL as 0).
		/// </summary>
		public List<int> getSingleColumn_Int32(string Query, params Parameter[] Parms)
		{
			List<int> res = new List<int>();
			using (DataReaderEx r = this.SingleColumnReader(Query, Parms, "getSingleColumn_Int32"))
				while (r.FieldCount == 1 && r.Read())
					res.Add(r.IsDBNull(0) ? 0 : Convert.ToInt32(r.GetValue(0), CultureInfo.InvariantCulture));
			return res;
		}

		public List<int> getSingleColumn_Int(string Query, params Parameter[] Parms)
		{
			return this.getSingleColumn_Int32(Query, Parms);
		}

		/// <summary>
		/// With exceptions enabled a single-row query must not find more rows.
		/// </summary>
		private void CheckSingle(DataReaderEx R, bool Strict, string Query)
		{
			if (Strict && R.Rows > 1)
				throw new ZephirException(Sprachtools2.Translate("Es wurde mehr als ein Datensatz gefunden ({0}).", R.Rows) + "\r\n" + Query, 0, DB_EXCEPTIONS.WRONG_QUERY);
		}

		/// <summary>
		/// The first row as text values (NULL as null), or null when there is no row (with exceptions
		/// enabled more than one row throws).
		/// </summary>
		public IList getSingleRow(string Query, params Parameter[] Parms)
		{
			bool strict = this.exceptionsEnabled || this.EnableExceptionsPermanent;
			using (DataReaderEx r = this.ExecuteReader(Query, Parms))
			{
				if (!r.Read())
					return null;
				this.CheckSingle(r, strict, Query);
				string[] res = new string[r.FieldCount];
				for (int i = 0; i < res.Length; i++)
					res[i] = r.IsDBNull(i) ? null : DbTools.DBValueToString(r.GetValue(i));
				return res;
			}
		}

		/// <summary>
		/// The first row as raw values (NULL as null), or null when there is no row.
		/// </summary>
		public IList getSingleRow_Raw(string Query, params Parameter[] Parms)
		{
			bool strict = this.exceptionsEnabled || this.EnableExceptionsPermanent;
			using (DataReaderEx r = this.ExecuteReader(Query, Parms))
			{
				if (!r.Read())
					return null;
				this.CheckSingle(r, strict, Query);
				object[] res = new object[r.FieldCount];
				for (int i = 0; i < res.Length; i++)
					res[i] = r.IsDBNull(i) ? null : r.GetValue(i);
				return res;
			}
		}

		#endregion

		#region insert, update, delete

		private static string QuoteName(string Name)
		{
			// Names with a qualifier or an alias ("LagerVariante lv") or already quoted are written as given.
			if (Name.IndexOf('`') >= 0 || Name.IndexOf('.') >= 0 || Name.IndexOf('(') >= 0 || Name.IndexOf(' ') >= 0)
				return Name;
			return "`" + Name + "`";
		}

		private string ValueSql(Parameter P, MySqlCommand Cmd, ref int Nr)
		{
			if (P.IsSqlText)
				return P.Value.ToString();
			string pname = "@__v" + (Nr++).ToString(CultureInfo.InvariantCulture);
			Cmd.Parameters.AddWithValue(pname, P.DbValue);
			return pname;
		}

		private int RunBuilt(MySqlCommand Cmd, out long InsertID)
		{
			bool strict = this.TakeStrict();
			this.lastCommand = Cmd.CommandText;
			try
			{
				int n = Cmd.ExecuteNonQuery();
				InsertID = Cmd.LastInsertedId;
				return n;
			}
			catch (MySqlException e)
			{
				this.Fail(this.Translate(e, Cmd.CommandText), strict, Cmd.CommandText);
				InsertID = 0;
				return -1;
			}
			finally
			{
				Cmd.Dispose();
			}
		}

		private long Insert(string Table, Parameter[] Values)
		{
			MySqlCommand cmd = this.CreateCommand("", null);
			StringBuilder cols = new StringBuilder();
			StringBuilder vals = new StringBuilder();
			int nr = 0;
			foreach (Parameter p in Values ?? new Parameter[0])
			{
				if (cols.Length > 0)
				{
					cols.Append(',');
					vals.Append(',');
				}
				cols.Append(QuoteName(p.ColumnName));
				vals.Append(this.ValueSql(p, cmd, ref nr));
			}
			cmd.CommandText = "INSERT INTO " + QuoteName(Table) + " (" + cols + ") VALUES (" + vals + ")";
			long id;
			this.RunBuilt(cmd, out id);
			return id;
		}

		/// <summary>
		/// Inserts one row into Table with the given column values.
		/// </summary>
		public void InsertValues(string Table, params Parameter[] Values)
		{
			this.Insert(Table, Values);
		}

		/// <summary>
		/// Inserts one row and returns the id the server gave its AUTO_INCREMENT column.
		/// </summary>
		public int InsertValues_ID(string Table, params Parameter[] Values)
		{
			return checked((int)this.Insert(Table, Values));
		}

		/// <summary>
		/// Sets the given columns on the rows of Table matching Where (SQL text; null or empty: all
		/// rows). Returns the number of rows matched.
		/// </summary>
		public int UpdateValues(string Table, string Where, params Parameter[] Values)
		{
			if (Values == null || Values.Length == 0)
				return 0;
			MySqlCommand cmd = this.CreateCommand("", null);
			StringBuilder sb = new StringBuilder("UPDATE ").Append(QuoteName(Table)).Append(" SET ");
			int nr = 0;
			for (int i = 0; i < Values.Length; i++)
			{
				if (i > 0)
					sb.Append(',');
				sb.Append(QuoteName(Values[i].ColumnName)).Append('=').Append(this.ValueSql(Values[i], cmd, ref nr));
			}
			if (!string.IsNullOrEmpty(Where))
				sb.Append(" WHERE ").Append(Where);
			cmd.CommandText = sb.ToString();
			long id;
			return this.RunBuilt(cmd, out id);
		}

		/// <summary>
		/// Deletes the row of Table that Where (SQL text) names; returns the number of rows deleted.
		/// </summary>
		public int DeleteRow(string Table, string Where)
		{
			if (string.IsNullOrEmpty(Where))
				throw new ArgumentException(ErrMsg.WRONG_QUERY + "DeleteRow " + Table);
			return this.nonquery("DELETE FROM " + QuoteName(Table) + " WHERE " + Where);
		}

		/// <summary>
		/// Deletes every row of Table matching Where (SQL text); returns the number of rows deleted.
		/// </summary>
		public int DeleteMultipleRows(string Table, string Where)
		{
			if (string.IsNullOrEmpty(Where))
				return this.nonquery("DELETE FROM " + QuoteName(Table));
			return this.nonquery("DELETE FROM " + QuoteName(Table) + " WHERE " + Where);
		}

		private long InsertSelectRun(string DestTable, string SrcTable, string Where, Parameter[] Values)
		{
			MySqlCommand cmd = this.CreateCommand("", null);
			StringBuilder cols = new StringBuilder();
			StringBuilder vals = new StringBuilder();
			int nr = 0;
			foreach (Parameter p in Values ?? new Parameter[0])
			{
				if (cols.Length > 0)
				{
					cols.Append(',');
					vals.Append(',');
				}
				cols.Append(QuoteName(p.ColumnName));
				if (p.Value == null)
					vals.Append(QuoteName(p.ColumnName));
				else
					vals.Append(this.ValueSql(p, cmd, ref nr));
			}
			cmd.CommandText = "INSERT INTO " + QuoteName(DestTable) + " (" + cols + ") SELECT " + vals + " FROM " + QuoteName(SrcTable)
				+ (string.IsNullOrEmpty(Where) ? "" : " WHERE " + Where);
			long id;
			this.RunBuilt(cmd, out id);
			return id;
		}

		/// <summary>
		/// Copies the rows of SrcTable matching Where into DestTable. Only the named columns are
		/// written: a parameter with a value sets that value, one with null takes the source row's
		/// column of the same name.
		/// </summary>
		public void InsertSelect(string DestTable, string SrcTable, string Where, params Parameter[] Values)
		{
			this.InsertSelectRun(DestTable, SrcTable, Where, Values);
		}

		/// <summary>
		/// As InsertSelect; returns the AUTO_INCREMENT id of the (first) new row.
		/// </summary>
		public int InsertSelect_ID(string DestTable, string SrcTable, string Where, params Parameter[] Values)
		{
			return checked((int)this.InsertSelectRun(DestTable, SrcTable, Where, Values));
		}

		/// <summary>
		/// The next free value of the ID column: MAX(ID)+1, or 1 for an empty table.
		/// </summary>
		public int NextAvailableID(string Table, string IDColumn)
		{
			object o = this.getScalar("SELECT MAX(" + QuoteName(IDColumn) + ") FROM " + QuoteName(Table));
			return o == null ? 1 : Convert.ToInt32(o, CultureInfo.InvariantCulture) + 1;
		}

		/// <summary>
		/// Reads Column of the row Where (locked FOR UPDATE inside a transaction), adds Delta to it,
		/// writes it back and returns the new value.
		/// </summary>
		public decimal Select_Update(string Column, string Table, string Where, decimal Delta)
		{
			bool own = !this.InTransaction;
			if (own)
				this.BeginTransaction();
			try
			{
				object o = this.getScalar("SELECT " + QuoteName(Column) + " FROM " + QuoteName(Table) + " WHERE " + Where + " FOR UPDATE");
				decimal neu = (o == null ? 0m : Convert.ToDecimal(o, CultureInfo.InvariantCulture)) + Delta;
				this.UpdateValues(Table, Where, new Parameter(Column, neu));
				if (own)
					this.Commit();
				return neu;
			}
			catch
			{
				if (own)
					this.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Adds Delta to Column of the rows Where in one statement (no read first).
		/// </summary>
		public int Select_Update_mit_Differenzwert(string Column, string Table, string Where, decimal Delta)
		{
			return this.nonquery("UPDATE " + QuoteName(Table) + " SET " + QuoteName(Column) + "=IFNULL(" + QuoteName(Column) + ",0)+? WHERE " + Where,
				new Parameter(Column, Delta));
		}

		/// <summary>
		/// LOCK TABLES for one table and lock type ("READ", "WRITE").
		/// </summary>
		public void LockTables(string Table, string LockType)
		{
			this.nonquery("LOCK TABLES " + QuoteName(Table) + " " + LockType);
		}

		public void UnlockTables()
		{
			this.nonquery("UNLOCK TABLES");
		}

		/// <summary>
		/// Reads the blob column of the row whose IDCol is ID, or null when there is none.
		/// </summary>
		public byte[] ReadBlob(string Table, string BlobCol, string IDCol, int ID)
		{
			object o = this.getScalar("SELECT " + QuoteName(BlobCol) + " FROM " + QuoteName(Table) + " WHERE " + QuoteName(IDCol) + "=?",
				new Parameter(IDCol, ID));
			return o as byte[];
		}

		/// <summary>
		/// Writes the blob column of the row whose IDCol is ID, inserting the row when it is missing;
		/// with null Data the row is deleted.
		/// </summary>
		public void WriteBlob(string Table, string BlobCol, string IDCol, int ID, byte[] Data)
		{
			if (Data == null)
			{
				this.DeleteMultipleRows(Table, QuoteName(IDCol) + "=" + ID.ToString(CultureInfo.InvariantCulture));
				return;
			}
			this.nonquery("INSERT INTO " + QuoteName(Table) + " (" + QuoteName(IDCol) + "," + QuoteName(BlobCol) + ") VALUES (?,?) ON DUPLICATE KEY UPDATE "
				+ QuoteName(BlobCol) + "=VALUES(" + QuoteName(BlobCol) + ")",
				new Parameter(IDCol, ID), new Parameter(BlobCol, Data));
		}

		#endregion

		#region transactions

		public bool InTransaction
		{
			get { return this.transaction != null; }
		}

		/// <summary>
		/// Depth of nested BeginTransaction calls; 0 outside a transaction.
		/// </summary>
		public int TransactionLevel
		{
			get { return this.transactionLevel; }
		}

		/// <summary>
		/// Transactions rolled back so far; an import saving each record in a transaction of its own
		/// rolls back each record it did not save (the ASCII import counts its failed records by it).
		/// </summary>
		public int Rollbacks
		{
			get { return this.rollbacks; }
		}

		/// <summary>
		/// Starts a transaction, or one level deeper inside the running one.
		/// </summary>
		public IDbTransaction BeginTransaction()
		{
			return this.BeginTransaction(IsolationLevel.Unspecified);
		}

		public IDbTransaction BeginTransaction(IsolationLevel Level)
		{
			if (this.transaction == null)
			{
				try
				{
					this.transaction = Level == IsolationLevel.Unspecified ? this.connection.BeginTransaction() : this.connection.BeginTransaction(Level);
				}
				catch (MySqlException e)
				{
					throw this.Translate(e, "BEGIN");
				}
				this.transactionLevel = 0;
				this.transactionNumber++;
			}
			this.transactionLevel++;
			return new Transaction(this, this.transactionNumber);
		}

		/// <summary>
		/// Ends one level; the outermost level commits. Without a transaction it does nothing.
		/// </summary>
		public void Commit()
		{
			if (this.transaction == null)
				return;
			if (--this.transactionLevel > 0)
				return;
			MySqlTransaction t = this.transaction;
			this.transaction = null;
			this.transactionLevel = 0;
			this.savepoints.Clear();
			try
			{
				t.Commit();
			}
			catch (MySqlException e)
			{
				throw this.Translate(e, "COMMIT");
			}
			finally
			{
				t.Dispose();
			}
		}

		/// <summary>
		/// Rolls the whole running transaction back, whatever its level. Without a transaction it does
		/// nothing.
		/// </summary>
		public void Rollback()
		{
			if (this.transaction == null)
				return;
			this.rollbacks++;
			MySqlTransaction t = this.transaction;
			this.transaction = null;
			this.transactionLevel = 0;
			this.savepoints.Clear();
			try
			{
				t.Rollback();
			}
			catch (MySqlException e)
			{
				throw this.Translate(e, "ROLLBACK");
			}
			finally
			{
				t.Dispose();
			}
		}

		/// <summary>
		/// Throws when a transaction is still open: every BeginTransaction must have met its Commit or
		/// Rollback. The open transaction is rolled back first.
		/// </summary>
		public void TestTransactionComplete()
		{
			if (this.transaction != null)
			{
				int level = this.transactionLevel;
				this.Rollback();
				throw new ZephirIllegalOperationException(Sprachtools2.Translate("Eine Transaktion wurde nicht abgeschlossen (Ebene {0}).", level));
			}
		}

		/// <summary>
		/// Sets a savepoint in the running transaction.
		/// </summary>
		public Savepoint SetSavepoint()
		{
			if (this.transaction == null)
				throw new ZephirIllegalOperationException(Sprachtools2.Translate("Ein Savepoint braucht eine laufende Transaktion."));
			Savepoint sp = new Savepoint(this.transactionNumber);
			sp.TransactionLevel = this.transactionLevel;
			this.nonquery("SAVEPOINT " + sp.Name);
			this.savepoints.Add(sp);
			return sp;
		}

		public void ReleaseSavepoint(Savepoint Sp)
		{
			if (!this.IsLiveSavepoint(Sp))
				return;
			this.nonquery("RELEASE SAVEPOINT " + Sp.Name);
			this.savepoints.RemoveRange(this.savepoints.IndexOf(Sp), this.savepoints.Count - this.savepoints.IndexOf(Sp));
		}

		/// <summary>
		/// Undoes everything done since the savepoint; the transaction stays open. With Release the
		/// savepoint is dropped too, otherwise it can be rolled back to again.
		/// </summary>
		public void RollbackToSavepoint(Savepoint Sp, bool Release)
		{
			if (!this.IsLiveSavepoint(Sp))
				return;
			this.nonquery("ROLLBACK TO SAVEPOINT " + Sp.Name);
			int idx = this.savepoints.IndexOf(Sp);
			this.savepoints.RemoveRange(idx + 1, this.savepoints.Count - idx - 1);
			this.transactionLevel = Math.Max(1, Sp.TransactionLevel);
			if (Release)
				this.ReleaseSavepoint(Sp);
		}

		/// <summary>
		/// Undoes everything done since the savepoint and drops it: the caller is done with it.
		/// </summary>
		public void RollbackToSavepoint(Savepoint Sp)
		{
			this.RollbackToSavepoint(Sp, true);
		}

		private bool IsLiveSavepoint(Savepoint Sp)
		{
			return Sp != null && this.transaction != null && Sp.TransactionNumber == this.transactionNumber && this.savepoints.Contains(Sp);
		}

		/// <summary>
		/// The IDbTransaction handed out by BeginTransaction: its Commit/Rollback act on the
		/// connection's running transaction, while that one is still the same.
		/// </summary>
		private sealed class Transaction : IDbTransaction
		{
			private readonly DB_Connection conn;
			private readonly int number;
			private bool done;

			public Transaction(DB_Connection Conn, int Number)
			{
				this.conn = Conn;
				this.number = Number;
			}

			public IDbConnection Connection
			{
				get { return this.conn.connection; }
			}

			public IsolationLevel IsolationLevel
			{
				get { return this.conn.transaction != null ? this.conn.transaction.IsolationLevel : IsolationLevel.Unspecified; }
			}

			private bool Live
			{
				get { return !this.done && this.conn.transaction != null && this.conn.transactionNumber == this.number; }
			}

			public void Commit()
			{
				if (this.Live)
				{
					this.done = true;
					this.conn.Commit();
				}
			}

			public void Rollback()
			{
				if (this.Live)
				{
					this.done = true;
					this.conn.Rollback();
				}
			}

			public void Dispose()
			{
				this.Rollback();
			}
		}

		#endregion

		#region server time

		/// <summary>
		/// When true (the default), GetDate/GetDateTime give the server's clock, else the local one.
		/// </summary>
		public bool ServerZeitVerwenden { get; set; } = true;

		/// <summary>
		/// Reads the server's clock once and keeps its distance to the local clock for GetDateTime.
		/// </summary>
		public void ServerZeitAbrufen()
		{
			try
			{
				object o = this.ExecuteScalarRaw("SELECT NOW()", null);
				if (o is DateTime dt)
					this.serverZeitOffset = dt - DateTime.Now;
			}
			catch (ZephirException)
			{
				this.serverZeitOffset = TimeSpan.Zero;
			}
		}

		/// <summary>
		/// Now, by the server's clock (see ServerZeitVerwenden), to the second.
		/// </summary>
		public DateTime GetDateTime()
		{
			DateTime now = this.ServerZeitVerwenden ? DateTime.Now + this.serverZeitOffset : DateTime.Now;
			return new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, now.Kind);
		}

		/// <summary>
		/// Now, to the second; VomServer: asks the server for its clock at once (a round trip, which
		/// also sets the distance GetDateTime() works with anew), else as GetDateTime().
		/// </summary>
		public DateTime GetDateTime(bool VomServer)
		{
			if (!VomServer)
				return this.GetDateTime();
			DateTime dt = this.GetSpecialDateTime();
			this.serverZeitOffset = dt - DateTime.Now;
			return new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, dt.Kind);
		}

		/// <summary>
		/// Today, by the server's clock.
		/// </summary>
		public DateTime GetDate()
		{
			return this.GetDateTime().Date;
		}

		/// <summary>
		/// Asks the server for its time now (a round trip, e.g. to check the connection).
		/// </summary>
		public DateTime GetSpecialDateTime()
		{
			object o = this.ExecuteScalarRaw("SELECT NOW()", null);
			return o is DateTime dt ? dt : Convert.ToDateTime(o, CultureInfo.InvariantCulture);
		}

		#endregion

		#region static converters

		/// <summary>
		/// An ID for a nullable foreign key column: 0 or less becomes NULL.
		/// </summary>
		public static object NullsafeInt(int Value)
		{
			return Value > 0 ? Value : DBNull.Value;
		}

		public static object NullsafeInt(int? Value)
		{
			return Value.HasValue ? NullsafeInt(Value.Value) : DBNull.Value;
		}

		/// <summary>
		/// An int as it is (0 and -1 too: a contact without salutation keeps AnredeID 0, a missing cost centre -1).
		/// </summary>
		public static object IntToDB(int Value)
		{
			return Value;
		}

		public static object IntToDB(int? Value)
		{
			return Value.HasValue ? Value.Value : DBNull.Value;
		}

		/// <summary>
		/// Text for a NOT NULL text column: null becomes "".
		/// </summary>
		public static string NullsafeString(string Value)
		{
			return Value ?? "";
		}

		public static string NullsafeString(object Value)
		{
			return Value == null || Value is DBNull ? "" : Value.ToString();
		}

		/// <summary>
		/// A value read from the database as int: NULL and DBNull give -1 (no record: the callers test
		/// their IDs against -1), "" gives 0.
		/// </summary>
		public static int DBToInt(object Value)
		{
			if (Value == null || Value is DBNull)
				return -1;
			if (Value is string s)
			{
				s = s.Trim();
				if (s.Length == 0)
					return 0;
				return (int)decimal.Parse(s, NumberStyles.Any, CultureInfo.InvariantCulture);
			}
			if (Value is bool b)
				return b ? 1 : 0;
			return Convert.ToInt32(Value, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// "yyyy-MM-dd HH:mm:ss", the server's form of a DATETIME (without quotes); a value at midnight (a
		/// date) as "yyyy-MM-dd", to which callers append the end of the day (" 23:59:59").
		/// </summary>
		public static string DateTimeToDBString(DateTime Value)
		{
			if (Value.TimeOfDay == TimeSpan.Zero)
				return DateToDBString(Value);
			return Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}

		public static string DateTimeToDBString(DateTime? Value)
		{
			return Value.HasValue ? DateTimeToDBString(Value.Value) : "0001-01-01 00:00:00";
		}

		public static string DateTimeToDBString(ZephirDate Value)
		{
			return Value == null ? "0001-01-01 00:00:00" : DateTimeToDBString(Value.Date);
		}

		/// <summary>
		/// "yyyy-MM-dd", the server's form of a DATE (without quotes).
		/// </summary>
		public static string DateToDBString(DateTime Value)
		{
			return Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
		}

		public static string DateToDBString(DateTime? Value)
		{
			return Value.HasValue ? DateToDBString(Value.Value) : "0001-01-01";
		}

		public static string DateToDBString(ZephirDate Value)
		{
			return Value == null ? "0001-01-01" : DateToDBString(Value.Date);
		}

		/// <summary>
		/// A decimal in the server's form: invariant, '.' as separator, no grouping.
		/// </summary>
		public static string DecimalToDBDecimal(decimal Value)
		{
			return Value.ToString(CultureInfo.InvariantCulture);
		}

		public static string DecimalToDBDecimal(object Value)
		{
			if (Value == null || Value is DBNull)
				return "0";
			if (Value is string s)
				return DecimalToDBDecimal(DbTools.ToDecimal(s));
			return DecimalToDBDecimal(Convert.ToDecimal(Value, CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// A DATE/DATETIME text of the server ("yyyy-MM-dd[ HH:mm:ss]") as DateTime; null, "" and zero
		/// dates give DateTime.MinValue.
		/// </summary>
		public static DateTime DBStringToDateTime(string Value)
		{
			if (string.IsNullOrEmpty(Value) || Value.StartsWith("0000-00-00"))
				return DateTime.MinValue;
			DateTime dt;
			if (DateTime.TryParseExact(Value.Trim(), new[] { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd", "yyyy-MM-dd HH:mm" },
				CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
				return dt;
			return DateTime.Parse(Value, CultureInfo.CurrentCulture);
		}

		public static DateTime DBStringToDateTime(object Value)
		{
			if (Value is DateTime dt)
				return dt;
			return DBStringToDateTime(Value == null || Value is DBNull ? null : Value.ToString());
		}

		/// <summary>
		/// As DBStringToDateTime, without the time of day.
		/// </summary>
		public static DateTime DBStringToDate(string Value)
		{
			return DBStringToDateTime(Value).Date;
		}

		public static DateTime DBStringToDate(object Value)
		{
			return DBStringToDateTime(Value).Date;
		}

		/// <summary>
		/// A DATE value read from the database as ZephirDate; NULL gives null.
		/// </summary>
		public static ZephirDate DBStringToZephirDate(object Value)
		{
			if (Value == null || Value is DBNull)
				return null;
			if (Value is ZephirDate zd)
				return zd;
			if (Value is DateTime dt)
				return new ZephirDate(dt);
			string s = Value.ToString();
			if (s.Length == 0)
				return null;
			return new ZephirDate(DBStringToDateTime(s));
		}

		#endregion
	}
}
