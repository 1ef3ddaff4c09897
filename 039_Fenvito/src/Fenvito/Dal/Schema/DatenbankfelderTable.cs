/*
 * Describes the datenbankfelder table for DatabaseLibrary. The constructor passes the table name
 * and an optional alias to Table, builds one TableColumn per column against this instance, then
 * assigns DatenbankfeldID to primaryKey and sets autoInc to true.
 */
using Npgsql;
using NpgsqlTypes;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
// ----------------------------------------------------------------------
// Table datenbankfelder
// ----------------------------------------------------------------------
public sealed class DatenbankfelderTable: Table {

   public DatenbankfelderTable(string alias = null)
      : base("datenbankfelder", alias) {
      DatenbankfeldID = new TableColumn(this, "DatenbankfeldID");
      // This has to come after DatenbankfeldID is built, because a field assigned earlier would
      // still hold null.
      primaryKey = DatenbankfeldID;
      autoInc = true;
      TabelleID = new TableColumn(this, "TabelleID");
      eTyp = new TableColumn(this, "eTyp");
      aFeld = new TableColumn(this, "aFeld");
      aBezeichnung = new TableColumn(this, "aBezeichnung");
   }

   public readonly TableColumn DatenbankfeldID;

   public readonly TableColumn TabelleID;

   public readonly TableColumn eTyp;

   public readonly TableColumn aFeld;

   public readonly TableColumn aBezeichnung;
}

}
