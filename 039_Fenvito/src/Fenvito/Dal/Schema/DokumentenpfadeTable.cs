/*
 * Maps the dokumentenpfade table onto 24 readonly TableColumn fields for DatabaseLibrary. The
 * constructor forwards the table name and an optional alias to Table and builds each column
 * against this instance. It then assigns Id to primaryKey and sets autoInc to true. Several field
 * names drop the underscore or change the case of the column string they are built from, so the
 * string passed to TableColumn is the one to match against the database.
 */
using Npgsql;
using NpgsqlTypes;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
// ----------------------------------------------------------------------
// Table dokumentenpfade
// ----------------------------------------------------------------------
public sealed class DokumentenpfadeTable: Table {

   public DokumentenpfadeTable(string alias = null)
      : base("dokumentenpfade", alias) {
      // The field is named Id, but the string passed to TableColumn is ID.
      Id = new TableColumn(this, "ID");
      // primaryKey can point to Id only after the line above has constructed it.
      primaryKey = Id;
      autoInc = true;
      Allgemein = new TableColumn(this, "Allgemein");
      Kunden = new TableColumn(this, "Kunden");
      Lieferanten = new TableColumn(this, "Lieferanten");
      Mandanten = new TableColumn(this, "Mandanten");
      Personal = new TableColumn(this, "Personal");
      Leiharbeiter = new TableColumn(this, "Leiharbeiter");
      Artikel = new TableColumn(this, "Artikel");
      Projekte = new TableColumn(this, "Projekte");
      Planung = new TableColumn(this, "Planung");
      Postbuch = new TableColumn(this, "Postbuch");
      Technologie = new TableColumn(this, "Technologie");
      Briefe = new TableColumn(this, "Briefe");
      Aktionen = new TableColumn(this, "Aktionen");
      // The field PPSRessourcen is built from PPS_Ressourcen, and the field PpsAg from PPS_AG. The
      // field names drop the underscores, and PpsAg also changes the case.
      PPSRessourcen = new TableColumn(this, "PPS_Ressourcen");
      Import = new TableColumn(this, "Import");
      PpsAg = new TableColumn(this, "PPS_AG");
      Anlagengut = new TableColumn(this, "Anlagengut");
      // VertraegeEinkauf and VertraegeVerkauf are built from Vertraege_Einkauf and
      // Vertraege_Verkauf, and PPSFertigung is built from PPS_Fertigung.
      VertraegeEinkauf = new TableColumn(this, "Vertraege_Einkauf");
      VertraegeVerkauf = new TableColumn(this, "Vertraege_Verkauf");
      PPSFertigung = new TableColumn(this, "PPS_Fertigung");
      Pruefauftraege = new TableColumn(this, "Pruefauftraege");
      Pruefplaene = new TableColumn(this, "Pruefplaene");
      Rechnungswesen = new TableColumn(this, "Rechnungswesen");
   }

   /// <summary>
   /// All fields below are readonly and set only by the constructor. A column left out there would
   /// remain null.
   /// </summary>
   public readonly TableColumn Id;

   public readonly TableColumn Allgemein;

   public readonly TableColumn Kunden;

   public readonly TableColumn Lieferanten;

   public readonly TableColumn Mandanten;

   public readonly TableColumn Personal;

   public readonly TableColumn Leiharbeiter;

   public readonly TableColumn Artikel;

   public readonly TableColumn Projekte;

   public readonly TableColumn Planung;

   public readonly TableColumn Postbuch;

   public readonly TableColumn Technologie;

   public readonly TableColumn Briefe;

   public readonly TableColumn Aktionen;

   public readonly TableColumn PPSRessourcen;

   public readonly TableColumn Import;

   public readonly TableColumn PpsAg;

   public readonly TableColumn Anlagengut;

   public readonly TableColumn VertraegeEinkauf;

   public readonly TableColumn VertraegeVerkauf;

   public readonly TableColumn PPSFertigung;

   public readonly TableColumn Pruefauftraege;

   public readonly TableColumn Pruefplaene;

   public readonly TableColumn Rechnungswesen;
}

}
