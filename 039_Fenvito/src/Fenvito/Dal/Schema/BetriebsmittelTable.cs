/*
 * Describes the betriebsmittel table for the DatabaseLibrary data layer. The constructor passes
 * the table name and the caller's alias to the Table base, then builds one TableColumn per column,
 * each bound to this instance. It stores each column in a public readonly field and marks
 * BetriebsmittelID as the primary key with the autoInc flag set. Callers can read the columns
 * through the fields but cannot replace them after construction, and the class is sealed, so this
 * constructor alone fixes the column set.
 */
namespace Fenvito.Dal.Schema
{
	using DatabaseLibrary.Dal;

	public sealed class BetriebsmittelTable : Table
	{
		/// <summary>
		/// Key column; the base class's primaryKey refers to this same object once the constructor
		/// has run.
		/// </summary>
		public readonly TableColumn BetriebsmittelID;
		public readonly TableColumn VariantenID;
		public readonly TableColumn TypID;
		public readonly TableColumn RoottypID;
		public readonly TableColumn AlternativeID;
		public readonly TableColumn EinheitIDVK;
		public readonly TableColumn EinsatzbereichID;
		public readonly TableColumn aBetriebsmittelnummer;
		public readonly TableColumn KopieNummer;
		public readonly TableColumn aBezeichnung;
		public readonly TableColumn aMatchcode;
		public readonly TableColumn aBemerkung;
		public readonly TableColumn dateAngelegtam;
		public readonly TableColumn dateLetzteaenderung;
		/// <summary>
		/// Versionhash and Version are two distinct columns, mapped to "VERSIONHASH" and "VERSION",
		/// so a change to one field does not touch the other.
		/// </summary>
		public readonly TableColumn Versionhash;
		public readonly TableColumn aBemerkunghistory;
		public readonly TableColumn fpFaktorumrechnung;
		public readonly TableColumn dateGueltigvon;
		public readonly TableColumn dateGueltigbis;
		public readonly TableColumn bIsbaugruppe;
		public readonly TableColumn GewichteID;
		public readonly TableColumn LaengeeID;
		public readonly TableColumn HoeheeID;
		public readonly TableColumn BreiteeID;
		public readonly TableColumn fpGewicht;
		public readonly TableColumn fpLaenge;
		public readonly TableColumn fpHoehe;
		public readonly TableColumn fpBreite;
		public readonly TableColumn Version;
		public readonly TableColumn fpKostenfix;
		public readonly TableColumn fpKostenlagerung;
		public readonly TableColumn fpKostennutzung;
		public readonly TableColumn fpKostenbeschaffung;
		public readonly TableColumn fpVorlaufbestellungzeit;
		public readonly TableColumn fpVorlaufbereitstellungzeit;
		public readonly TableColumn fpVorlaufentsorgungzeit;
		public readonly TableColumn VorlaufbestellungzeiteID;
		public readonly TableColumn VorlaufbereitstellungzeiteID;
		public readonly TableColumn VorlaufentsorgungzeiteID;
		public readonly TableColumn eStatus;
		public readonly TableColumn KostenstelleID;
		public readonly TableColumn KostentraegerID;

		/// <summary>
		/// Every instance creates fresh TableColumn objects and hands them this. Two instances
		/// built with aliases such as "b1" and "b2" therefore hold separate column sets, each tied
		/// to its own Table instance. The alias is forwarded to the base unchanged.
		/// </summary>
		public BetriebsmittelTable(string alias)
			: base("betriebsmittel", alias)
		{
			// The key column is created before the primaryKey assignment on the next line. That
			// line stores the field's current value, so moving the assignment above this one would
			// store null.
			BetriebsmittelID = new TableColumn(this, "BETRIEBSMITTELID");
			this.primaryKey = BetriebsmittelID;
			// Sets the base class's autoInc flag for this table, as every other table here except
			// briefdokumenttyp also does.
			this.autoInc = true;
			// The string, not the field name, is the column name handed to TableColumn, and its
			// casing varies, for example "VariantenID" here against "TYPID" on the next line.
			// Renaming a field leaves its mapped column name unchanged.
			VariantenID = new TableColumn(this, "VariantenID");
			TypID = new TableColumn(this, "TYPID");
			RoottypID = new TableColumn(this, "RoottypID");
			AlternativeID = new TableColumn(this, "ALTERNATIVEID");
			EinheitIDVK = new TableColumn(this, "EinheitIDVK");
			EinsatzbereichID = new TableColumn(this, "EINSATZBEREICHID");
			aBetriebsmittelnummer = new TableColumn(this, "ABETRIEBSMITTELNUMMER");
			KopieNummer = new TableColumn(this, "KopieNummer");
			aBezeichnung = new TableColumn(this, "ABEZEICHNUNG");
			aMatchcode = new TableColumn(this, "AMATCHCODE");
			aBemerkung = new TableColumn(this, "ABEMERKUNG");
			dateAngelegtam = new TableColumn(this, "DATEANGELEGTAM");
			dateLetzteaenderung = new TableColumn(this, "DATELETZTEAENDERUNG");
			Versionhash = new TableColumn(this, "VERSIONHASH");
			aBemerkunghistory = new TableColumn(this, "ABEMERKUNGHISTORY");
			fpFaktorumrechnung = new TableColumn(this, "FPFAKTORUMRECHNUNG");
			dateGueltigvon = new TableColumn(this, "DATEGUELTIGVON");
			dateGueltigbis = new TableColumn(this, "DATEGUELTIGBIS");
			bIsbaugruppe = new TableColumn(this, "BISBAUGRUPPE");
			GewichteID = new TableColumn(this, "GEWICHTEID");
			LaengeeID = new TableColumn(this, "LAENGEEID");
			HoeheeID = new TableColumn(this, "HOEHEEID");
			BreiteeID = new TableColumn(this, "BREITEEID");
			fpGewicht = new TableColumn(this, "FPGEWICHT");
			fpLaenge = new TableColumn(this, "FPLAENGE");
			fpHoehe = new TableColumn(this, "FPHOEHE");
			fpBreite = new TableColumn(this, "FPBREITE");
			Version = new TableColumn(this, "VERSION");
			fpKostenfix = new TableColumn(this, "FPKOSTENFIX");
			fpKostenlagerung = new TableColumn(this, "FPKOSTENLAGERUNG");
			fpKostennutzung = new TableColumn(this, "FPKOSTENNUTZUNG");
			fpKostenbeschaffung = new TableColumn(this, "FPKOSTENBESCHAFFUNG");
			fpVorlaufbestellungzeit = new TableColumn(this, "FPVORLAUFBESTELLUNGZEIT");
			fpVorlaufbereitstellungzeit = new TableColumn(this, "FPVORLAUFBEREITSTELLUNGZEIT");
			fpVorlaufentsorgungzeit = new TableColumn(this, "FPVORLAUFENTSORGUNGZEIT");
			VorlaufbestellungzeiteID = new TableColumn(this, "VORLAUFBESTELLUNGZEITEID");
			VorlaufbereitstellungzeiteID = new TableColumn(this, "VORLAUFBEREITSTELLUNGZEITEID");
			VorlaufentsorgungzeiteID = new TableColumn(this, "VORLAUFENTSORGUNGZEITEID");
			eStatus = new TableColumn(this, "eStatus");
			KostenstelleID = new TableColumn(this, "KostenstelleID");
			KostentraegerID = new TableColumn(this, "KostentraegerID");
		}
	}
}
