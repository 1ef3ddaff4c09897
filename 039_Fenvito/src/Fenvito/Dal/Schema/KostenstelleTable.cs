/*
 * Describes the kostenstelle table, the widest in these files with twenty-eight columns. The
 * constructor passes the table name and alias to Table, creates KostenstelleID and stores it as
 * the auto-increment primary key, then creates one TableColumn per remaining column. Most of the
 * columns are fp-prefixed, paired Soll and Haben columns that differ only in their period suffix.
 * Each column object receives this instance, so a second instance created with another alias gets
 * its own separate column objects.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class KostenstelleTable : Table
    {
		public readonly TableColumn KostenstelleID;
		public readonly TableColumn aName;
		public readonly TableColumn aBeschreibung;
		public readonly TableColumn eTyp;
		public readonly TableColumn bAktiv;
		public readonly TableColumn Nummer;
		public readonly TableColumn fpPlanaktJahr;
		public readonly TableColumn fpPlanGesamt;
		public readonly TableColumn fpPlanVorjahr;
		public readonly TableColumn fpUmsatzSollAktPeriode;
		public readonly TableColumn fpUmsatzHabenAktPeriode;
		public readonly TableColumn fpSaldo2Vorjahr;
		public readonly TableColumn fpUmsatzSollFolgeperiode;
		public readonly TableColumn fpUmsatzHabenFolgeperiode;
		public readonly TableColumn fpUmsatzSollVorperiode;
		public readonly TableColumn fpUmsatzHabenVorperiode;
		public readonly TableColumn fpUmsatzSollLMVorjahr;
		public readonly TableColumn fpUmsatzHabenLMVorjahr;
		public readonly TableColumn fpUmsatzSollJahr;
		public readonly TableColumn fpUmsatzHabenJahr;
		public readonly TableColumn fpUmsatzHabenVorjahr;
		public readonly TableColumn fpUmsatzSollVorjahr;
		public readonly TableColumn fpUmsatzHabenGesamt;
		public readonly TableColumn fpUmsatzSollGesamt;
		public readonly TableColumn fpEroeffnungsWert;
		public readonly TableColumn fpLohnkostenZuschlagsSatz;
		public readonly TableColumn KostenbereichID;
		public readonly TableColumn VersionHash;
 
		public KostenstelleTable(string alias) : base("kostenstelle", alias)
		{
			// This column must be constructed before the next line stores it in primaryKey.
			KostenstelleID = new TableColumn(this, "KostenstelleID");
			primaryKey = KostenstelleID;
			// autoInc is set in the constructor along with primaryKey, so every instance of this
			// class carries both settings from the start.
			autoInc = true;
			aName = new TableColumn(this, "aName");
			aBeschreibung = new TableColumn(this, "aBeschreibung");
			eTyp = new TableColumn(this, "eTyp");
			bAktiv = new TableColumn(this, "bAktiv");
			Nummer = new TableColumn(this, "Nummer");
			// Each field name matches its column name exactly; renaming a field changes only the
			// C# member, while changing the string changes the column this object refers to.
			fpPlanaktJahr = new TableColumn(this, "fpPlanaktJahr");
			fpPlanGesamt = new TableColumn(this, "fpPlanGesamt");
			fpPlanVorjahr = new TableColumn(this, "fpPlanVorjahr");
			fpUmsatzSollAktPeriode = new TableColumn(this, "fpUmsatzSollAktPeriode");
			fpUmsatzHabenAktPeriode = new TableColumn(this, "fpUmsatzHabenAktPeriode");
			fpSaldo2Vorjahr = new TableColumn(this, "fpSaldo2Vorjahr");
			fpUmsatzSollFolgeperiode = new TableColumn(this, "fpUmsatzSollFolgeperiode");
			fpUmsatzHabenFolgeperiode = new TableColumn(this, "fpUmsatzHabenFolgeperiode");
			fpUmsatzSollVorperiode = new TableColumn(this, "fpUmsatzSollVorperiode");
			fpUmsatzHabenVorperiode = new TableColumn(this, "fpUmsatzHabenVorperiode");
			fpUmsatzSollLMVorjahr = new TableColumn(this, "fpUmsatzSollLMVorjahr");
			fpUmsatzHabenLMVorjahr = new TableColumn(this, "fpUmsatzHabenLMVorjahr");
			fpUmsatzSollJahr = new TableColumn(this, "fpUmsatzSollJahr");
			fpUmsatzHabenJahr = new TableColumn(this, "fpUmsatzHabenJahr");
			fpUmsatzHabenVorjahr = new TableColumn(this, "fpUmsatzHabenVorjahr");
			fpUmsatzSollVorjahr = new TableColumn(this, "fpUmsatzSollVorjahr");
			fpUmsatzHabenGesamt = new TableColumn(this, "fpUmsatzHabenGesamt");
			fpUmsatzSollGesamt = new TableColumn(this, "fpUmsatzSollGesamt");
			fpEroeffnungsWert = new TableColumn(this, "fpEroeffnungsWert");
			fpLohnkostenZuschlagsSatz = new TableColumn(this, "fpLohnkostenZuschlagsSatz");
			// Same column name as the primary key of KostenbereichTable.
			KostenbereichID = new TableColumn(this, "KostenbereichID");
			VersionHash = new TableColumn(this, "VersionHash");
		}
	}
}
