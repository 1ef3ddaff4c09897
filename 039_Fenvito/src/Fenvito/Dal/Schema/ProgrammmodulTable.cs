/*
 * Describes the programmmodul table with two columns; ProgrammModulID is primaryKey and autoInc is
 * set to true.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class ProgrammmodulTable : Table
    {
        public readonly TableColumn ProgrammModulID;
        public readonly TableColumn aModul;

        public ProgrammmodulTable(string alias) : base("programmmodul", alias)
        {
            this.ProgrammModulID = new TableColumn(this, "ProgrammModulID");
            this.primaryKey = this.ProgrammModulID;
            this.autoInc = true;
            this.aModul = new TableColumn(this, "aModul");
        }
    }
}
