/*
 * Maps the dbverbindungen table onto twelve readonly TableColumn fields for DatabaseLibrary. The
 * constructor passes the table name and an optional alias to Table. It creates each column against
 * this instance, assigns ConnID to primaryKey and sets autoInc to true. dateLogin and dateLogout
 * are distinct columns declared side by side.
 */
using Npgsql;
using NpgsqlTypes;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
// ----------------------------------------------------------------------
// Table dbverbindungen
// ----------------------------------------------------------------------
public sealed class DbverbindungenTable: Table {

   /// <summary>
   /// alias is optional and forwarded to Table unchanged alongside the fixed name dbverbindungen.
   /// </summary>
   public DbverbindungenTable(string alias = null)
      : base("dbverbindungen", alias) {
      ConnID = new TableColumn(this, "ConnID");
      // ConnID is built first so that primaryKey is assigned a real column instead of null.
      primaryKey = ConnID;
      autoInc = true;
      UserID = new TableColumn(this, "UserID");
      aUserName = new TableColumn(this, "aUserName");
      ThreadID = new TableColumn(this, "ThreadID");
      aIP = new TableColumn(this, "aIP");
      aHost = new TableColumn(this, "aHost");
      Ticks = new TableColumn(this, "Ticks");
      dateLogin = new TableColumn(this, "dateLogin");
      dateLogout = new TableColumn(this, "dateLogout");
      // UID, UserID and ThreadID each get their own string and are three distinct columns.
      UID = new TableColumn(this, "UID");
      aComment = new TableColumn(this, "aComment");
      MandantenspracheID = new TableColumn(this, "MandantenspracheID");
   }

   public readonly TableColumn ConnID;

   public readonly TableColumn UserID;

   public readonly TableColumn aUserName;

   public readonly TableColumn ThreadID;

   public readonly TableColumn aIP;

   public readonly TableColumn aHost;

   public readonly TableColumn Ticks;

   public readonly TableColumn dateLogin;

   public readonly TableColumn dateLogout;

   public readonly TableColumn UID;

   public readonly TableColumn aComment;

   public readonly TableColumn MandantenspracheID;
}

}
