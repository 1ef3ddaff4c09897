using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DatabaseLibrary.Dal;

namespace DatabaseLibrary
{
	/// <summary>
	/// The query API of a connection to another kind of server (DB_MsSQLConnection): the same calls as
	/// DB_Connection, on top of IDbConnection.
	/// </summary>
	public interface IDB_Connection : IDbConnection
	{
		SERVER_TYPE ServerType { get; }
		Encoding Encoding { get; }
		Functions Functions { get; }
		List<string> GetCommandStrings { get; }
		int ConnectionID { get; }
		long ClientVers { get; }
		long ServerVers { get; }
		string ClientInfo { get; }
		string GetCommandString { get; }
		string Server { get; }
		string ServerInfo { get; }
		uint Port { get; }
		void Connect(string Database, string Server, uint Port, string Login, string Password);
		void EnableCmdQueue(bool On);
		void EnableFileLogging(bool On);
		int GetInsertID(string Table);
		IDataReader getResultReader(string Selectanw, params Parameter[] Parms);
		IList getSingleColumn(string Selectanw, params Parameter[] Parms);
		List<int> getSingleColumn_Int32(string Selectanw, params Parameter[] Parms);
		IList getSingleColumn_Raw(string Selectanw, params Parameter[] Parms);
		IList getSingleRow(string Selectanw, params Parameter[] Parms);
		IList getSingleRow_Raw(string Selectanw, params Parameter[] Parms);
		bool HasFeature(DB_FEATURES Feature);
		int KillConnection(int ID);
		int nonquery(string Query, params Parameter[] Parms);
		bool Ping();
		byte[] ReadBlob(string Table, string PicCol, string IDCol, int ID);
		void WriteBlob(string Table, string PicCol, string IDCol, int ID, byte[] Data);
		void WriteFileLogEntry(string Msg);
	}
}
