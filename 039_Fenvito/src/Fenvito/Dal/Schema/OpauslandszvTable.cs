/*
 * Maps the opauslandszv table to eleven columns bound to this instance, with OPAuslandsZVID as
 * auto-incrementing primary key and an OPID column that uses the same string as the key of
 * OffenePostenTable.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class OpauslandszvTable : Table
	{
		public readonly TableColumn OPAuslandsZVID;
        /// <summary>
        /// OpID holds the OPID column string, but it is not this table's key, which is
        /// OPAuslandsZVID.
        /// </summary>
        public readonly TableColumn OpID;
        public readonly TableColumn WeisungsSchluessel;
        public readonly TableColumn eKostenverrechnung;
        public readonly TableColumn aZusatzInfo;
        public readonly TableColumn bAngabenBeschraenken;
        public readonly TableColumn bZahlungspflichtig;
        public readonly TableColumn aAnsprechpartner;
        public readonly TableColumn aBundesland;
        public readonly TableColumn aFirmennummer;
        public readonly TableColumn aZahlungsartschluessel;

		public OpauslandszvTable(string alias) : base("opauslandszv", alias)
		{
			// The key keeps the upper-case OP prefix in both field and string, unlike the OpID
			// field.
			OPAuslandsZVID = new TableColumn(this, "OPAuslandsZVID"); primaryKey = OPAuslandsZVID; autoInc = true;
			OpID = new TableColumn(this, "OPID");
			WeisungsSchluessel = new TableColumn(this, "WeisungsSchluessel");
			eKostenverrechnung = new TableColumn(this, "eKostenverrechnung");
			aZusatzInfo = new TableColumn(this, "aZusatzInfo");
			bAngabenBeschraenken = new TableColumn(this, "bAngabenBeschraenken");
			bZahlungspflichtig = new TableColumn(this, "bZahlungspflichtig");
			aAnsprechpartner = new TableColumn(this, "aAnsprechpartner");
			aBundesland = new TableColumn(this, "aBundesland");
			aFirmennummer = new TableColumn(this, "aFirmennummer");
			aZahlungsartschluessel = new TableColumn(this, "aZahlungsartschluessel");
		}
	}
}
