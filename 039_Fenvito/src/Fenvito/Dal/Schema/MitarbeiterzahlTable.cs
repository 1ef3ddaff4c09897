/*
 * Maps the mitarbeiterzahl table to two columns bound to this instance, marking MitarbeiterzahlID
 * as primary key but, unlike the other tables here, never assigning autoInc.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class MitarbeiterzahlTable : Table
	{
		public readonly TableColumn MitarbeiterzahlID;
        public readonly TableColumn aAnzahl;

		public MitarbeiterzahlTable(string alias) : base("mitarbeiterzahl", alias)
		{
			MitarbeiterzahlID = new TableColumn(this, "MitarbeiterzahlID"); primaryKey = MitarbeiterzahlID;
			aAnzahl = new TableColumn(this, "aAnzahl");
		}
	}
}
