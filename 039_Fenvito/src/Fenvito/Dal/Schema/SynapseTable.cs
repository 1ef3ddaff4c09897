/*
 * Maps the table "synapse". The constructor hands that name and the alias to the base and creates
 * ten TableColumn objects, one per field, with SynapseID set as the primary key and autoInc turned
 * on.
 */
using DatabaseLibrary;
using DatabaseLibrary.Dal;


namespace Fenvito.Dal.Schema
{
    public sealed class SynapseTable : Table
    {
        public readonly TableColumn SynapseID;
        public readonly TableColumn aModul;
        public readonly TableColumn aFormular;
        public readonly TableColumn aMethode;
        public readonly TableColumn aPfad;
        public readonly TableColumn aKlasse;
        public readonly TableColumn aBeschreibung;
        public readonly TableColumn aNecessaryInterface;
        public readonly TableColumn bEnabled;
        public readonly TableColumn VersionHash;

        public SynapseTable(string alias) : base("synapse", alias)
        {
            // Every column string in this table is identical to its field name, so the C# field
            // and the database column can be found by the same text.
            this.SynapseID = new TableColumn(this, "SynapseID");
            this.primaryKey = this.SynapseID;
            this.autoInc = true;
            this.aModul = new TableColumn(this, "aModul");
            this.aFormular = new TableColumn(this, "aFormular");
            this.aMethode = new TableColumn(this, "aMethode");
            this.aPfad = new TableColumn(this, "aPfad");
            this.aKlasse = new TableColumn(this, "aKlasse");
            this.aBeschreibung = new TableColumn(this, "aBeschreibung");
            this.aNecessaryInterface = new TableColumn(this, "aNecessaryInterface");
            this.bEnabled = new TableColumn(this, "bEnabled");
            this.VersionHash = new TableColumn(this, "VersionHash");
        }
    }
}
