/*
 * Declares the stichprobe table. The constructor passes the name and alias to Table, makes
 * stichprobenID the auto-increment key, and then creates four more columns.
 */
namespace Fenvito.Dal.Schema
{
    using DatabaseLibrary.Dal;

    public sealed class StichprobeTable : Table
    {
        public readonly TableColumn StichprobenID;
        public readonly TableColumn AnweisungID;
        public readonly TableColumn aNummer;
        public readonly TableColumn dateDatum;
        public readonly TableColumn PrueferID;

        public StichprobeTable(string alias)
            : base("stichprobe", alias)
        {
            // Three column strings in this table start with a lower-case letter (stichprobenID,
            // anweisungID, prueferID), although their fields are capitalised.
            StichprobenID = new TableColumn(this, "stichprobenID");
            primaryKey = StichprobenID;
            autoInc = true;
            AnweisungID = new TableColumn(this, "anweisungID");
            aNummer= new TableColumn(this, "aNummer");
            dateDatum= new TableColumn(this, "dateDatum");
            PrueferID= new TableColumn(this, "prueferID");
        }
    }
}
