/*
 * Describes the diagrammauswahl table with three readonly TableColumn fields: PeriodeID,
 * dateBeginn and dateEnde.
 */
using Npgsql;
using NpgsqlTypes;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
// ----------------------------------------------------------------------
// Table diagrammauswahl
// ----------------------------------------------------------------------
public sealed class DiagrammauswahlTable: Table {

   /// <summary>
   /// Unlike the other tables, this constructor assigns neither primaryKey nor autoInc. Whatever
   /// Table holds for them stays in effect.
   /// </summary>
   public DiagrammauswahlTable(string alias = null)
      : base("diagrammauswahl", alias) {
      PeriodeID = new TableColumn(this, "PeriodeID");
      dateBeginn = new TableColumn(this, "dateBeginn");
      dateEnde = new TableColumn(this, "dateEnde");
   }

   public readonly TableColumn PeriodeID;

   public readonly TableColumn dateBeginn;

   public readonly TableColumn dateEnde;
}

}
