/*
 * Builds the opmahnungzuordnung table: thirteen columns bound to this instance, with OPMahnungID
 * as auto-incrementing primary key, plus MahnungID and OPID columns.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class OpmahnungzuordnungTable : Table
	{
		public readonly TableColumn OPMahnungID;
        public readonly TableColumn MahnungID;
        /// <summary>
        /// OpID uses the column string OPID, the same string that OffenePostenTable uses for its
        /// primary key.
        /// </summary>
        public readonly TableColumn OpID;
        public readonly TableColumn eZahlungsart;
        public readonly TableColumn dateBelegDatum;
        public readonly TableColumn aBuchBelegNr;
        public readonly TableColumn dateFaelligohneSK;
        public readonly TableColumn eOPTyp;
        /// <summary>
        /// MahnstufeOP, dateLtzMahnOP, fpBetragOP and fpZinsenOP keep the OP suffix in their
        /// strings, so they are distinct from the MahnStufe, dateLtzMahn and fpZinsen columns of
        /// OffenePostenTable.
        /// </summary>
        public readonly TableColumn MahnstufeOP;
        public readonly TableColumn dateLtzMahnOP;
        public readonly TableColumn fpBetragOP;
        public readonly TableColumn fpZinsenOP;
        /// <summary>
        /// eStatus has the same string as the eStatus column in OffenePostenTable.
        /// </summary>
        public readonly TableColumn eStatus;

		public OpmahnungzuordnungTable(string alias) : base("opmahnungzuordnung", alias)
		{
			OPMahnungID = new TableColumn(this, "OPMahnungID"); primaryKey = OPMahnungID; autoInc = true;
			MahnungID = new TableColumn(this, "MahnungID");
			OpID = new TableColumn(this, "OPID");
			eZahlungsart = new TableColumn(this, "eZahlungsart");
			dateBelegDatum = new TableColumn(this, "dateBelegDatum");
			aBuchBelegNr = new TableColumn(this, "aBuchBelegNr");
			dateFaelligohneSK = new TableColumn(this, "dateFaelligohneSK");
			eOPTyp = new TableColumn(this, "eOPTyp");
			MahnstufeOP = new TableColumn(this, "MahnstufeOP");
			dateLtzMahnOP = new TableColumn(this, "dateLtzMahnOP");
			fpBetragOP = new TableColumn(this, "fpBetragOP");
			fpZinsenOP = new TableColumn(this, "fpZinsenOP");
			eStatus = new TableColumn(this, "eStatus");
		}
	}
}
