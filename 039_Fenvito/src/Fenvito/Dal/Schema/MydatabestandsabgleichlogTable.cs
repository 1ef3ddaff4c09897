/*
 * Maps the mydatabestandsabgleichlog table to eight columns bound to this instance, with LoggingID
 * as auto-incrementing primary key.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class MydatabestandsabgleichlogTable : Table
	{
		public readonly TableColumn LoggingID;
        public readonly TableColumn ZeitpunktStart;
        public readonly TableColumn ZeitpunktEnde;
        public readonly TableColumn UserID;
        public readonly TableColumn Etyp;
        public readonly TableColumn AnzahlDatensaetze;
        public readonly TableColumn eStatus;
        public readonly TableColumn AMeldung;

		public MydatabestandsabgleichlogTable(string alias) : base("mydatabestandsabgleichlog", alias)
		{
			LoggingID = new TableColumn(this, "LoggingID"); primaryKey = LoggingID; autoInc = true;
			ZeitpunktStart = new TableColumn(this, "ZeitpunktStart");
			ZeitpunktEnde = new TableColumn(this, "ZeitpunktEnde");
			UserID = new TableColumn(this, "UserID");
			// The field is named Etyp, but the column is created with lower-case etyp, and that
			// string is what the column object is given.
			Etyp = new TableColumn(this, "etyp");
			AnzahlDatensaetze = new TableColumn(this, "AnzahlDatensaetze");
			// eStatus keeps its lower-case prefix in both the field and the string.
			eStatus = new TableColumn(this, "eStatus");
			AMeldung = new TableColumn(this, "AMeldung");
		}
	}
}
