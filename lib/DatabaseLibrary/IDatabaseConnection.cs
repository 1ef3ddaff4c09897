namespace DatabaseLibrary
{
	/// <summary>
	/// What callers need of a database connection to run a query; <see cref="DB_Connection"/> is one.
	/// </summary>
	public interface IDatabaseConnection
	{
		object getScalar(string Query, params Parameter[] Parms);
	}
}
