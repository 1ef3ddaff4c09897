/*
 * Maps the datevstammdaten table onto eight readonly TableColumn fields. The constructor forwards
 * the table name and an optional alias to Table and builds each column against this instance. It
 * assigns DatevStammdatenID to primaryKey once that column exists and sets autoInc to true.
 */
using Npgsql;
using NpgsqlTypes;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
// ----------------------------------------------------------------------
// Table datevstammdaten
// ----------------------------------------------------------------------
public sealed class DatevstammdatenTable: Table {

   public DatevstammdatenTable(string alias = null)
      : base("datevstammdaten", alias) {
      DatevStammdatenID = new TableColumn(this, "DatevStammdatenID");
      // The assignment follows the column's creation, because readonly fields start out null.
      primaryKey = DatevStammdatenID;
      autoInc = true;
      KontoID = new TableColumn(this, "KontoID");
      Kennzeichen = new TableColumn(this, "Kennzeichen");
      aKennzeichenBezeichnung = new TableColumn(this, "aKennzeichenBezeichnung");
      aWert = new TableColumn(this, "aWert");
      eDatenTyp = new TableColumn(this, "eDatenTyp");
      bAusgelagert = new TableColumn(this, "bAusgelagert");
      VersionHash = new TableColumn(this, "VersionHash");
   }

   /// <summary>
   /// Readonly fields like this one can be set only in the constructor above.
   /// </summary>
   public readonly TableColumn DatevStammdatenID;

   public readonly TableColumn KontoID;

   public readonly TableColumn Kennzeichen;

   public readonly TableColumn aKennzeichenBezeichnung;

   public readonly TableColumn aWert;

   public readonly TableColumn eDatenTyp;

   public readonly TableColumn bAusgelagert;

   public readonly TableColumn VersionHash;
}

}
