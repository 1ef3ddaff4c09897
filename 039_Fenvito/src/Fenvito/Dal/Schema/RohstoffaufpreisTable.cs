/*
 * Declares the rohstoffaufpreis table. The constructor passes name and alias to Table, creates six
 * TableColumn objects bound to this instance, and marks RohstoffAufpreisID as primary key with
 * autoInc.
 */
using System;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class RohstoffaufpreisTable : Table
    {
        public readonly TableColumn RohstoffAufpreisID;

        public readonly TableColumn RohstoffpreisID;

        public readonly TableColumn VariantenID;

        public readonly TableColumn fpGewichtsanteil;

        public readonly TableColumn fpGewichtsmerker;

        public readonly TableColumn fpAnteilBasis;

        public RohstoffaufpreisTable(String alias)
            : base("rohstoffaufpreis", alias)
        {
            RohstoffAufpreisID = new TableColumn(this, "RohstoffAufpreisID");
            primaryKey = RohstoffAufpreisID;
            autoInc = true;
            // RohstoffpreisID uses the same column string as the primary key of
            // RohstoffpreiseTable; no join between the two is declared in this class.
            RohstoffpreisID = new TableColumn(this, "RohstoffpreisID");
            VariantenID = new TableColumn(this, "VariantenID");
            fpGewichtsanteil = new TableColumn(this, "fpGewichtsanteil");
            fpGewichtsmerker = new TableColumn(this, "fpGewichtsmerker");
            fpAnteilBasis = new TableColumn(this, "fpAnteilBasis");
        }
    }
}
