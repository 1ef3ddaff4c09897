/*
 * Describes the dbwartung table as five readonly TableColumn fields. The constructor forwards the
 * table name and optional alias to Table, creates the columns against this instance, assigns
 * WartungID to primaryKey and sets autoInc to true.
 */
using Npgsql;
using NpgsqlTypes;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
// ----------------------------------------------------------------------
// Table dbwartung
// ----------------------------------------------------------------------
public sealed class DbwartungTable: Table {

   public DbwartungTable(string alias = null)
      : base("dbwartung", alias) {
      WartungID = new TableColumn(this, "WartungID");
      // The assignment follows WartungID's construction, since the field is null until then.
      primaryKey = WartungID;
      autoInc = true;
      Zeitpunkt = new TableColumn(this, "Zeitpunkt");
      eTyp = new TableColumn(this, "eTyp");
      aVersion = new TableColumn(this, "aVersion");
      aBemerkung = new TableColumn(this, "aBemerkung");
   }

   public readonly TableColumn WartungID;

   public readonly TableColumn Zeitpunkt;

   public readonly TableColumn eTyp;

   public readonly TableColumn aVersion;

   public readonly TableColumn aBemerkung;
}

}
