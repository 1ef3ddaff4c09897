/*
 * Maps the "bwaaufbau" table: the constructor makes BWApositionID the autoInc primary key and then
 * creates the eleven other columns, each bound to this instance and its alias.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{

    public sealed class BwaaufbauTable : Table
    {

        public readonly TableColumn BWApositionID;
        public readonly TableColumn eSeite;
        public readonly TableColumn aBezeichnung;
        public readonly TableColumn Nummer;
        /// <summary>
        /// GruppeID1 to GruppeID5 are five fixed columns rather than a collection, so code that
        /// handles all of them has to name each field.
        /// </summary>
        public readonly TableColumn GruppeID1;
        public readonly TableColumn GruppeID2;
        public readonly TableColumn GruppeID3;
        public readonly TableColumn GruppeID4;
        public readonly TableColumn GruppeID5;
        public readonly TableColumn fpWert1;
        public readonly TableColumn fpWert2;
        public readonly TableColumn VersionHash;




        public BwaaufbauTable(string alias) : base("bwaaufbau", alias)
        {


            // The field name and the column string match in casing, and primaryKey is set only
            // once this column exists.
            BWApositionID = new TableColumn(this, "BWApositionID");
            this.primaryKey = this.BWApositionID;
            this.autoInc = true;

            eSeite = new TableColumn(this, "eSeite");
            aBezeichnung = new TableColumn(this, "aBezeichnung");
            Nummer = new TableColumn(this, "Nummer");
            GruppeID1 = new TableColumn(this, "GruppeID1");
            GruppeID2 = new TableColumn(this, "GruppeID2");
            GruppeID3 = new TableColumn(this, "GruppeID3");
            GruppeID4 = new TableColumn(this, "GruppeID4");
            GruppeID5 = new TableColumn(this, "GruppeID5");
            fpWert1 = new TableColumn(this, "fpWert1");
            fpWert2 = new TableColumn(this, "fpWert2");
            VersionHash = new TableColumn(this, "VersionHash");
        }
    }

}
