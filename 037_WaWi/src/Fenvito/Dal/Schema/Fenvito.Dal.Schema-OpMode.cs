using System.Data.OleDb;


namespace Fenvito.Dal.Schema
{
	/// <summary>
	/// Chooses whether the schema code designs, creates or only views a database.
	/// </summary>
	public enum OpMode
	{
		Design,  //design entire database
		Create,  //create new database
		Query    //view existing
	}
}
