/*
 * Describes the opmeldedatensatz table: twenty columns bound to this instance, with
 * OPMeldedatensatzID as auto-incrementing primary key and an OPID column. Several fields come in
 * pairs ending in 1/2 or E/V, and each member of a pair is a separate column.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class OpmeldedatensatzTable : Table
	{
		public readonly TableColumn OPMeldedatensatzID;
        public readonly TableColumn OpID;
        public readonly TableColumn bTransithandel;
        public readonly TableColumn aWarenbezeichnungE;
        /// <summary>
        /// KapitelNrE pairs with KapitelNrV further down, as aWarenbezeichnungE pairs with
        /// aWarenbezeichnungV.
        /// </summary>
        public readonly TableColumn KapitelNrE;
        /// <summary>
        /// aLand1 and aLaenderschluessel1 pair with aLand2 and aLaenderschluessel2 further down.
        /// </summary>
        public readonly TableColumn aLand1;
        public readonly TableColumn aLaenderschluessel1;
        public readonly TableColumn fpBetrag;
        public readonly TableColumn bVerkaufAnFremde;
        public readonly TableColumn bVerkaufAnAnsaessige;
        public readonly TableColumn bLagerAusland;
        public readonly TableColumn aWarenbezeichnungV;
        public readonly TableColumn KapitelNrV;
        /// <summary>
        /// The column string is dateFallig, spelled exactly as here, unlike the dateFaellig columns
        /// in OffenePostenTable.
        /// </summary>
        public readonly TableColumn dateFallig;
        public readonly TableColumn aLand2;
        public readonly TableColumn aLaenderschluessel2;
        public readonly TableColumn fpVerkaufspreis;
        public readonly TableColumn aAngaben;
        public readonly TableColumn eBelegart;
        /// <summary>
        /// Kennzahl is created last, after eBelegart, so creation order matches declaration order.
        /// </summary>
        public readonly TableColumn Kennzahl;

		public OpmeldedatensatzTable(string alias) : base("opmeldedatensatz", alias)
		{
			// The key is created first and then OPID, so primaryKey is never assigned a column
			// that doesn't yet exist.
			OPMeldedatensatzID = new TableColumn(this, "OPMeldedatensatzID"); primaryKey = OPMeldedatensatzID; autoInc = true;
			OpID = new TableColumn(this, "OPID");
			bTransithandel = new TableColumn(this, "bTransithandel");
			aWarenbezeichnungE = new TableColumn(this, "aWarenbezeichnungE");
			KapitelNrE = new TableColumn(this, "KapitelNrE");
			aLand1 = new TableColumn(this, "aLand1");
			aLaenderschluessel1 = new TableColumn(this, "aLaenderschluessel1");
			fpBetrag = new TableColumn(this, "fpBetrag");
			bVerkaufAnFremde = new TableColumn(this, "bVerkaufAnFremde");
			bVerkaufAnAnsaessige = new TableColumn(this, "bVerkaufAnAnsaessige");
			bLagerAusland = new TableColumn(this, "bLagerAusland");
			aWarenbezeichnungV = new TableColumn(this, "aWarenbezeichnungV");
			KapitelNrV = new TableColumn(this, "KapitelNrV");
			dateFallig = new TableColumn(this, "dateFallig");
			aLand2 = new TableColumn(this, "aLand2");
			aLaenderschluessel2 = new TableColumn(this, "aLaenderschluessel2");
			fpVerkaufspreis = new TableColumn(this, "fpVerkaufspreis");
			aAngaben = new TableColumn(this, "aAngaben");
			eBelegart = new TableColumn(this, "eBelegart");
			Kennzahl = new TableColumn(this, "Kennzahl");
		}
	}
}
