/*
 * Describes the betriebsmittelzuordnung table. The constructor passes the table name and alias to
 * Table, creates a TableColumn bound to this instance for each readonly field, and marks
 * ZuordnungID as the primary key with autoInc set.
 */
namespace Fenvito.Dal.Schema
{
	using DatabaseLibrary.Dal;

	public sealed class BetriebsmittelzuordnungTable : Table
	{
		public readonly TableColumn ZuordnungID;
		public readonly TableColumn MaschinenID;
		public readonly TableColumn fpMengeVar;
		public readonly TableColumn fpMengeFix;
		public readonly TableColumn aBemerkung;
		public readonly TableColumn fpMengeFixWE;
		public readonly TableColumn fpMengeVarWE;
		public readonly TableColumn VariantenID;

		public BetriebsmittelzuordnungTable(string alias)
			: base("betriebsmittelzuordnung", alias)
		{
			// Created first so the field already holds the column when it is stored in primaryKey
			// on the next line.
			ZuordnungID = new TableColumn(this, "ZuordnungID");
			this.primaryKey = ZuordnungID;
			this.autoInc = true;
			MaschinenID = new TableColumn(this, "MaschinenID");
			fpMengeVar = new TableColumn(this, "fpMengeVar");
			fpMengeFix = new TableColumn(this, "fpMengeFix");
			aBemerkung = new TableColumn(this, "aBemerkung");
			fpMengeFixWE = new TableColumn(this, "fpMengeFixWE");
			fpMengeVarWE = new TableColumn(this, "fpMengeVarWE");
			VariantenID = new TableColumn(this, "VariantenID");
		}
	}
}
