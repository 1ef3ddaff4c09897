/*
 * Describes the dateveinrichtung table as 16 readonly TableColumn fields for DatabaseLibrary. The
 * constructor forwards the table name and an optional alias to Table and creates each column
 * against this instance. It then assigns DatevEinrichtungID to primaryKey and sets autoInc to
 * true. Range columns come in pairs named Von and Bis, both for dates and for period IDs.
 */
using Npgsql;
using NpgsqlTypes;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
// ----------------------------------------------------------------------
// Table dateveinrichtung
// ----------------------------------------------------------------------
public sealed class DateveinrichtungTable: Table {

   /// <summary>
   /// A null alias is the default and is handed to Table as is.
   /// </summary>
   public DateveinrichtungTable(string alias = null)
      : base("dateveinrichtung", alias) {
      DatevEinrichtungID = new TableColumn(this, "DatevEinrichtungID");
      // This runs after DatevEinrichtungID exists, so primaryKey receives a constructed column
      // rather than null.
      primaryKey = DatevEinrichtungID;
      autoInc = true;
      aDFVKennzeichen = new TableColumn(this, "aDFVKennzeichen");
      aBeraterName = new TableColumn(this, "aBeraterName");
      BeraterNr = new TableColumn(this, "BeraterNr");
      eKontonummern = new TableColumn(this, "eKontonummern");
      MandantenNr = new TableColumn(this, "MandantenNr");
      // dateDatumVon and dateDatumBis are separate columns. Nothing here checks or enforces an
      // order between them.
      dateDatumVon = new TableColumn(this, "dateDatumVon");
      dateDatumBis = new TableColumn(this, "dateDatumBis");
      Jahr = new TableColumn(this, "Jahr");
      aDokumentenPfad = new TableColumn(this, "aDokumentenPfad");
      VersionHash = new TableColumn(this, "VersionHash");
      DatevFormatKz = new TableColumn(this, "DatevFormatKz");
      VersionsNummer = new TableColumn(this, "VersionsNummer");
      FormatVersion = new TableColumn(this, "FormatVersion");
      // PeriodeIDVon and PeriodeIDBis are likewise two independent columns declared side by side.
      PeriodeIDVon = new TableColumn(this, "PeriodeIDVon");
      PeriodeIDBis = new TableColumn(this, "PeriodeIDBis");
   }

   public readonly TableColumn DatevEinrichtungID;

   public readonly TableColumn aDFVKennzeichen;

   public readonly TableColumn aBeraterName;

   public readonly TableColumn BeraterNr;

   public readonly TableColumn eKontonummern;

   public readonly TableColumn MandantenNr;

   public readonly TableColumn dateDatumVon;

   public readonly TableColumn dateDatumBis;

   public readonly TableColumn Jahr;

   public readonly TableColumn aDokumentenPfad;

   public readonly TableColumn VersionHash;

   public readonly TableColumn DatevFormatKz;

   public readonly TableColumn VersionsNummer;

   public readonly TableColumn FormatVersion;

   public readonly TableColumn PeriodeIDVon;

   public readonly TableColumn PeriodeIDBis;
}

}
