/*
 * Declares the steuerrestriktionen table. The constructor passes the name and alias to Table,
 * makes SteuerrestriktionenID the auto-increment key, and then creates five more columns.
 */
namespace Fenvito.Dal.Schema
{
    using DatabaseLibrary.Dal;

    public sealed class SteuerrestriktionenTable : Table
    {
        public readonly TableColumn SteuerrestriktionenID;
        public readonly TableColumn eSchluesselart;
        public readonly TableColumn eSteuerregelungKunde;
        public readonly TableColumn eSteuerregelungLieferant;
        public readonly TableColumn bQStBefreitLieferant;
        public readonly TableColumn QStSchlID;

        public SteuerrestriktionenTable(string alias)
            : base("steuerrestriktionen", alias)
        {
            SteuerrestriktionenID = new TableColumn(this, "SteuerrestriktionenID");
            primaryKey = SteuerrestriktionenID;
            autoInc = true;
            // eSchluesselart has the same column string as a column in SteuerschluesselTable. Each
            // table still creates its own TableColumn for it.
            eSchluesselart = new TableColumn(this, "eSchluesselart");
            eSteuerregelungKunde= new TableColumn(this, "eSteuerregelungKunde");
            eSteuerregelungLieferant= new TableColumn(this, "eSteuerregelungLieferant");
            bQStBefreitLieferant= new TableColumn(this, "bQStBefreitLieferant");
            // Every readonly field must be assigned before the constructor returns; a field left
            // out here would stay null for the whole life of the instance.
            QStSchlID= new TableColumn(this, "QStSchlID");
        }
    }
}
