/*
 * Builds the opzahlungzuordnung table: five columns bound to this instance, with OPZahlungID as
 * auto-incrementing primary key, holding ZahlungspositionID and OPID columns.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class OpzahlungzuordnungTable : Table
	{
		public readonly TableColumn OPZahlungID;
        public readonly TableColumn ZahlungspositionID;
        public readonly TableColumn OpID;
        /// <summary>
        /// Both amount columns reuse the strings fpZahlungsBetrag and fpSkontoabzug found in
        /// OffenePostenTable.
        /// </summary>
        public readonly TableColumn fpZahlungsBetrag;
        public readonly TableColumn fpSkontoabzug;

		public OpzahlungzuordnungTable(string alias) : base("opzahlungzuordnung", alias)
		{
			OPZahlungID = new TableColumn(this, "OPZahlungID"); primaryKey = OPZahlungID; autoInc = true;
			ZahlungspositionID = new TableColumn(this, "ZahlungspositionID");
			OpID = new TableColumn(this, "OPID");
			fpZahlungsBetrag = new TableColumn(this, "fpZahlungsBetrag");
			fpSkontoabzug = new TableColumn(this, "fpSkontoabzug");
		}
	}
}
