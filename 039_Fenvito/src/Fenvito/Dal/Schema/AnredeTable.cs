/*
 * Describes the table "anrede" with six columns, AnredeID as primaryKey and no autoInc assignment
 * in the constructor.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class AnredeTable : Table
    {
        public readonly TableColumn AnredeID;
        public readonly TableColumn aAnrede;
        public readonly TableColumn eGeschlecht;
        public readonly TableColumn aBriefanrede;
        public readonly TableColumn aTextanrede;
        public readonly TableColumn VersionHash;

        public AnredeTable(string alias) : base("anrede", alias)
        {
            AnredeID = new TableColumn(this, "AnredeID");
            // No autoInc assignment follows the key here, so the inherited value is left as the
            // base sets it.
            primaryKey = AnredeID;
            aAnrede = new TableColumn(this, "aAnrede");
            eGeschlecht = new TableColumn(this, "eGeschlecht");
            aBriefanrede = new TableColumn(this, "aBriefanrede");
            aTextanrede = new TableColumn(this, "aTextanrede");
            VersionHash = new TableColumn(this, "VersionHash");
        }
    }
}
