namespace DatabaseLibrary
{
	/// <summary>
	/// Kind of server/client pair behind a DB_Connection. This build talks to MySQL and MariaDB through
	/// MySqlConnector, so a connection reports MySQL or Mariadb_Connector.
	/// </summary>
	public enum DB_TYPE
	{
		MySQL = 0,
		DB_TYPE_MYSQL = MySQL,
		Mariadb_Connector = 1,
		DB_TYPE_POSTGRES = 2,
		MsSQL = 3,
	}

	public enum SERVER_TYPE
	{
		NOT_SUPPORTED = 0,
		MYSQL,
		MARIADB,
		MS_SQL_ENTERPRISE,
	}

	public enum DB_FEATURES
	{
		TRANSACTIONS,
		SAVEPOINTS,
		SUBSELECTS,
	}

	/// <summary>
	/// What went wrong in a failed statement, read from the server's error number.
	/// </summary>
	public enum DB_EXCEPTIONS
	{
		NONE = 0,
		ERROR,
		NOT_CONNECTED,
		CONNECTION_LOST,
		DUPLICATE_ENTRY,
		CONSTRAINT,
		ACCESS_DENIED,
		DEADLOCK,
		LOCK_TIMEOUT,
		WRONG_QUERY,
	}

	public enum DTInterval
	{
		Second,
		Minute,
		Hour,
		Day,
		Week,
		Month,
		Quarter,
		Year,
	}
}
