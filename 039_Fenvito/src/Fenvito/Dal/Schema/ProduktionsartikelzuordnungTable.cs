/*
 * Describes the produktionsartikelzuordnung table with two columns, VariantenID and
 * bPPSArtikelInProduktionsliste. Neither primaryKey nor autoInc is assigned.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class ProduktionsartikelzuordnungTable : Table
    {
        public readonly TableColumn VariantenID;
        public readonly TableColumn bPPSArtikelInProduktionsliste;

        public ProduktionsartikelzuordnungTable(string alias) : base("produktionsartikelzuordnung", alias)
        {
            this.VariantenID = new TableColumn(this, "VariantenID");
            this.bPPSArtikelInProduktionsliste = new TableColumn(this, "bPPSArtikelInProduktionsliste");
        }
    }
}
