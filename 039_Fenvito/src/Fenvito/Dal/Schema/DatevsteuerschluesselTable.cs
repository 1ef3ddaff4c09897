/*
 * Describes the datevsteuerschluessel table with six readonly TableColumn fields. The constructor
 * forwards the table name and optional alias to Table and creates the columns against this
 * instance. It then assigns DatevStSchlID to primaryKey and sets autoInc to true.
 */
using Npgsql;
using NpgsqlTypes;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
// ----------------------------------------------------------------------
// Table datevsteuerschluessel
// ----------------------------------------------------------------------
public sealed class DatevsteuerschluesselTable: Table {

   public DatevsteuerschluesselTable(string alias = null)
      : base("datevsteuerschluessel", alias) {
      DatevStSchlID = new TableColumn(this, "DatevStSchlID");
      // primaryKey refers to DatevStSchlID only because that column was constructed on the line
      // before.
      primaryKey = DatevStSchlID;
      autoInc = true;
      Nummer = new TableColumn(this, "Nummer");
      aBezeichnung = new TableColumn(this, "aBezeichnung");
      fpSteuersatz = new TableColumn(this, "fpSteuersatz");
      bAktiv = new TableColumn(this, "bAktiv");
      bBerichtigung = new TableColumn(this, "bBerichtigung");
   }

   public readonly TableColumn DatevStSchlID;

   public readonly TableColumn Nummer;

   public readonly TableColumn aBezeichnung;

   public readonly TableColumn fpSteuersatz;

   public readonly TableColumn bAktiv;

   public readonly TableColumn bBerichtigung;
}

}
