/*
 * Builds the monatsabschluss table. The constructor passes the fixed name and the caller's alias
 * to Table, then makes ten columns bound to this instance, with MonatsabschlussID as
 * auto-incrementing primary key.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class MonatsabschlussTable : Table
	{
		public readonly TableColumn MonatsabschlussID;
        public readonly TableColumn SachKontoID;
        public readonly TableColumn PeriodeID;
        public readonly TableColumn dateLtzBuchung;
        public readonly TableColumn fpUmsatzHabenPlan;
        public readonly TableColumn fpUmsatzSollPlan;
        public readonly TableColumn fpUmsatzHabenFakt;
        public readonly TableColumn fpUmsatzSollFakt;
        public readonly TableColumn fpUmsatzHabenJahr;
        public readonly TableColumn fpUmsatzSollJahr;

		public MonatsabschlussTable(string alias) : base("monatsabschluss", alias)
		{
			// primaryKey is assigned only after the column exists, since assigning it first would
			// store null; each table here keeps that order.
			MonatsabschlussID = new TableColumn(this, "MonatsabschlussID"); primaryKey = MonatsabschlussID; autoInc = true;
			SachKontoID = new TableColumn(this, "SachKontoID");
			PeriodeID = new TableColumn(this, "PeriodeID");
			dateLtzBuchung = new TableColumn(this, "dateLtzBuchung");
			// After dateLtzBuchung come six fp columns in Haben/Soll pairs for Plan, Fakt and
			// Jahr, with Haben first in each pair.
			fpUmsatzHabenPlan = new TableColumn(this, "fpUmsatzHabenPlan");
			fpUmsatzSollPlan = new TableColumn(this, "fpUmsatzSollPlan");
			fpUmsatzHabenFakt = new TableColumn(this, "fpUmsatzHabenFakt");
			fpUmsatzSollFakt = new TableColumn(this, "fpUmsatzSollFakt");
			fpUmsatzHabenJahr = new TableColumn(this, "fpUmsatzHabenJahr");
			fpUmsatzSollJahr = new TableColumn(this, "fpUmsatzSollJahr");
		}
	}
}
