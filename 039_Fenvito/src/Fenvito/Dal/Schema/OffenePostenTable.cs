/*
 * Describes the offene_posten table, the widest in this set. The constructor hands the fixed table
 * name and the caller's alias to Table, then creates forty-six columns, each bound to this
 * instance by its column string. OpID is stored as primary key, and autoInc is set before the rest
 * are created. Creation order follows declaration order throughout.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class OffenePostenTable : Table
	{
		/// <summary>
		/// The field is OpID, but its column string is upper-case OPID, the same spelling that the
		/// other tables here use for their OpID columns.
		/// </summary>
		public readonly TableColumn OpID;
        public readonly TableColumn BuchungID;
        public readonly TableColumn KundenID;
        public readonly TableColumn SachKontoID;
        public readonly TableColumn eOPTyp;
        public readonly TableColumn eStatus;
        public readonly TableColumn eZahlungsart;
        public readonly TableColumn eKontoArt;
        /// <summary>
        /// aBelegNr1 and aBelegNr2 are two separate columns with no array behind them, so code that
        /// needs both must read each field.
        /// </summary>
        public readonly TableColumn aBelegNr1;
        public readonly TableColumn aBelegNr2;
        public readonly TableColumn dateBelegDatum;
        public readonly TableColumn dateErzeugt;
        public readonly TableColumn dateAusgleich;
        /// <summary>
        /// The three due-date columns sit side by side, and SK2 comes before SK1 both here and in
        /// fpSkontoBetrag2 before fpSkontoBetrag1, so don't assume numeric order.
        /// </summary>
        public readonly TableColumn dateFaelligmitSK2;
        public readonly TableColumn dateFaelligmitSK1;
        public readonly TableColumn dateFaelligohneSK;
        public readonly TableColumn fpSkontoBetrag2;
        public readonly TableColumn fpSkontoBetrag1;
        /// <summary>
        /// fpUmsatzSoll/Haben and fpRestbetragSoll/Haben come in pairs, and each side is its own
        /// column.
        /// </summary>
        public readonly TableColumn fpUmsatzSoll;
        public readonly TableColumn fpUmsatzHaben;
        public readonly TableColumn fpRestbetragSoll;
        public readonly TableColumn fpRestbetragHaben;
        public readonly TableColumn dateNeuFaellig;
        public readonly TableColumn bMahnStatus;
        public readonly TableColumn MahnStufe;
        public readonly TableColumn dateLtzMahn;
        public readonly TableColumn fpZinsen;
        public readonly TableColumn bMahnVorschlag;
        public readonly TableColumn bStunden;
        public readonly TableColumn bZVEinzel;
        public readonly TableColumn bZVSammel;
        /// <summary>
        /// fpZahlungsBetrag and fpSkontoabzug also appear, with the same column strings, in
        /// OpzahlungzuordnungTable.
        /// </summary>
        public readonly TableColumn fpZahlungsBetrag;
        public readonly TableColumn fpSkontoabzug;
        public readonly TableColumn bZahlungGesperrt;
        public readonly TableColumn bZahlungAusgeblendet;
        public readonly TableColumn bZusammenfassen;
        public readonly TableColumn BankVerbindungID;
        /// <summary>
        /// aVerwZweck1 to aVerwZweck4 are four fixed columns, one field each.
        /// </summary>
        public readonly TableColumn aVerwZweck1;
        public readonly TableColumn aVerwZweck2;
        public readonly TableColumn aVerwZweck3;
        public readonly TableColumn aVerwZweck4;
        public readonly TableColumn fpKurs;
        public readonly TableColumn fpZahlungsKurs;
        public readonly TableColumn WaehrungID;
        /// <summary>
        /// VersionHash also appears in OrtTable under the same column string.
        /// </summary>
        public readonly TableColumn VersionHash;
        public readonly TableColumn SkontoSteuerschluessel;

		/// <summary>
		/// The base call fixes the table name as offene_posten, so only the alias changes between
		/// instances.
		/// </summary>
		public OffenePostenTable(string alias) : base("offene_posten", alias)
		{
			// primaryKey is set only after OpID exists, since assigning it first would store null,
			// and autoInc is set on the same line.
			OpID = new TableColumn(this, "OPID"); primaryKey = OpID; autoInc = true;
			BuchungID = new TableColumn(this, "BuchungID");
			KundenID = new TableColumn(this, "KundenID");
			SachKontoID = new TableColumn(this, "SachKontoID");
			eOPTyp = new TableColumn(this, "eOPTyp");
			eStatus = new TableColumn(this, "eStatus");
			eZahlungsart = new TableColumn(this, "eZahlungsart");
			eKontoArt = new TableColumn(this, "eKontoArt");
			aBelegNr1 = new TableColumn(this, "aBelegNr1");
			aBelegNr2 = new TableColumn(this, "aBelegNr2");
			dateBelegDatum = new TableColumn(this, "dateBelegDatum");
			dateErzeugt = new TableColumn(this, "dateErzeugt");
			dateAusgleich = new TableColumn(this, "dateAusgleich");
			dateFaelligmitSK2 = new TableColumn(this, "dateFaelligmitSK2");
			dateFaelligmitSK1 = new TableColumn(this, "dateFaelligmitSK1");
			dateFaelligohneSK = new TableColumn(this, "dateFaelligohneSK");
			fpSkontoBetrag2 = new TableColumn(this, "fpSkontoBetrag2");
			fpSkontoBetrag1 = new TableColumn(this, "fpSkontoBetrag1");
			fpUmsatzSoll = new TableColumn(this, "fpUmsatzSoll");
			fpUmsatzHaben = new TableColumn(this, "fpUmsatzHaben");
			fpRestbetragSoll = new TableColumn(this, "fpRestbetragSoll");
			fpRestbetragHaben = new TableColumn(this, "fpRestbetragHaben");
			dateNeuFaellig = new TableColumn(this, "dateNeuFaellig");
			bMahnStatus = new TableColumn(this, "bMahnStatus");
			MahnStufe = new TableColumn(this, "MahnStufe");
			dateLtzMahn = new TableColumn(this, "dateLtzMahn");
			fpZinsen = new TableColumn(this, "fpZinsen");
			bMahnVorschlag = new TableColumn(this, "bMahnVorschlag");
			bStunden = new TableColumn(this, "bStunden");
			bZVEinzel = new TableColumn(this, "bZVEinzel");
			bZVSammel = new TableColumn(this, "bZVSammel");
			fpZahlungsBetrag = new TableColumn(this, "fpZahlungsBetrag");
			fpSkontoabzug = new TableColumn(this, "fpSkontoabzug");
			bZahlungGesperrt = new TableColumn(this, "bZahlungGesperrt");
			bZahlungAusgeblendet = new TableColumn(this, "bZahlungAusgeblendet");
			bZusammenfassen = new TableColumn(this, "bZusammenfassen");
			BankVerbindungID = new TableColumn(this, "BankVerbindungID");
			aVerwZweck1 = new TableColumn(this, "aVerwZweck1");
			aVerwZweck2 = new TableColumn(this, "aVerwZweck2");
			aVerwZweck3 = new TableColumn(this, "aVerwZweck3");
			aVerwZweck4 = new TableColumn(this, "aVerwZweck4");
			fpKurs = new TableColumn(this, "fpKurs");
			fpZahlungsKurs = new TableColumn(this, "fpZahlungsKurs");
			WaehrungID = new TableColumn(this, "WaehrungID");
			VersionHash = new TableColumn(this, "VersionHash");
			// SkontoSteuerschluessel is created last, matching its place as the last declared
			// field.
			SkontoSteuerschluessel = new TableColumn(this, "SkontoSteuerschluessel");
		}
	}
}
