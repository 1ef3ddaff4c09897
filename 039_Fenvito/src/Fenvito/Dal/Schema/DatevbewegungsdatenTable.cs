/*
 * Maps the datevbewegungsdaten table onto 33 readonly TableColumn fields for DatabaseLibrary. The
 * constructor forwards the fixed table name and an optional alias to Table. It then creates every
 * column against this instance, assigns DatevBewegungsdatenID to primaryKey and sets autoInc to
 * true. The strings passed to TableColumn are the column names. The field names are only the
 * handles callers use, and in some cases they differ from those strings.
 */
using Npgsql;
using NpgsqlTypes;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
// ----------------------------------------------------------------------
// Table datevbewegungsdaten
// ----------------------------------------------------------------------
public sealed class DatevbewegungsdatenTable: Table {

   /// <summary>
   /// alias defaults to null and goes to Table unchanged. The table name is always
   /// datevbewegungsdaten.
   /// </summary>
   public DatevbewegungsdatenTable(string alias = null)
      : base("datevbewegungsdaten", alias) {
      DatevBewegungsdatenID = new TableColumn(this, "DatevBewegungsdatenID");
      // primaryKey is assigned only after DatevBewegungsdatenID has been constructed. Moving this
      // line above the column's creation would store null.
      primaryKey = DatevBewegungsdatenID;
      autoInc = true;
      aUmsatzKennzeichen = new TableColumn(this, "aUmsatzKennzeichen");
      fpUmsatz = new TableColumn(this, "fpUmsatz");
      Buchungsschluessel = new TableColumn(this, "Buchungsschluessel");
      // GegenKontoID and Gegenkonto, and likewise KontoID and Konto, are four distinct columns,
      // each built from its own string. Swapping one for its partner would address a different
      // column.
      GegenKontoID = new TableColumn(this, "GegenKontoID");
      Gegenkonto = new TableColumn(this, "Gegenkonto");
      aBelegfeld1 = new TableColumn(this, "aBelegfeld1");
      aBelegfeld2 = new TableColumn(this, "aBelegfeld2");
      dateDatum = new TableColumn(this, "dateDatum");
      KontoID = new TableColumn(this, "KontoID");
      Konto = new TableColumn(this, "Konto");
      // The fields Kost1 and Kost2 receive the strings KOST1 and KOST2, so the field name's casing
      // is not what reaches TableColumn.
      Kost1 = new TableColumn(this, "KOST1");
      Kost2 = new TableColumn(this, "KOST2");
      fpKOSTMenge = new TableColumn(this, "fpKOSTMenge");
      fpSkonto = new TableColumn(this, "fpSkonto");
      aBuchungstext = new TableColumn(this, "aBuchungstext");
      aUStIdentifikationsNr = new TableColumn(this, "aUStIdentifikationsNr");
      fpEUSteuersatz = new TableColumn(this, "fpEUSteuersatz");
      aWaehrungsKZUmsatz = new TableColumn(this, "aWaehrungsKZUmsatz");
      fpBasiswaehrungsbetrag = new TableColumn(this, "fpBasiswaehrungsbetrag");
      aWaehrungsKZBasiswaehrung = new TableColumn(this, "aWaehrungsKZBasiswaehrung");
      fpWaehrungskurs = new TableColumn(this, "fpWaehrungskurs");
      eDatenTyp = new TableColumn(this, "eDatenTyp");
      bAusgelagert = new TableColumn(this, "bAusgelagert");
      VersionHash = new TableColumn(this, "VersionHash");
      SollHabenKennzeichen = new TableColumn(this, "SollHabenKennzeichen");
      BelegID = new TableColumn(this, "BelegID");
      BuchungID = new TableColumn(this, "BuchungID");
      eStapelKennzeichen = new TableColumn(this, "eStapelKennzeichen");
      eSplitbuchung = new TableColumn(this, "eSplitbuchung");
      bFestschreibekennzeichen = new TableColumn(this, "bFestschreibekennzeichen");
      BuchungVorgangID = new TableColumn(this, "BuchungVorgangID");
      PeriodeID = new TableColumn(this, "PeriodeID");
   }

   /// <summary>
   /// Every field here is readonly, so only the constructor can set it. A column the constructor
   /// skipped would stay null for the life of the object.
   /// </summary>
   public readonly TableColumn DatevBewegungsdatenID;

   public readonly TableColumn aUmsatzKennzeichen;

   public readonly TableColumn fpUmsatz;

   public readonly TableColumn Buchungsschluessel;

   public readonly TableColumn GegenKontoID;

   public readonly TableColumn Gegenkonto;

   public readonly TableColumn aBelegfeld1;

   public readonly TableColumn aBelegfeld2;

   public readonly TableColumn dateDatum;

   public readonly TableColumn KontoID;

   public readonly TableColumn Konto;

   public readonly TableColumn Kost1;

   public readonly TableColumn Kost2;

   public readonly TableColumn fpKOSTMenge;

   public readonly TableColumn fpSkonto;

   public readonly TableColumn aBuchungstext;

   public readonly TableColumn aUStIdentifikationsNr;

   public readonly TableColumn fpEUSteuersatz;

   public readonly TableColumn aWaehrungsKZUmsatz;

   public readonly TableColumn fpBasiswaehrungsbetrag;

   public readonly TableColumn aWaehrungsKZBasiswaehrung;

   public readonly TableColumn fpWaehrungskurs;

   public readonly TableColumn eDatenTyp;

   public readonly TableColumn bAusgelagert;

   public readonly TableColumn VersionHash;

   public readonly TableColumn SollHabenKennzeichen;

   public readonly TableColumn BelegID;

   public readonly TableColumn BuchungID;

   public readonly TableColumn eStapelKennzeichen;

   public readonly TableColumn eSplitbuchung;

   public readonly TableColumn bFestschreibekennzeichen;

   public readonly TableColumn BuchungVorgangID;

   public readonly TableColumn PeriodeID;
}

}
