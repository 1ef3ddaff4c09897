/*
 * Describes the bilanzaufbau table. The constructor hands the table name and alias to Table,
 * builds a TableColumn bound to this instance for each public readonly field, and sets
 * BilanzpositionID as the primary key with autoInc.
 */
namespace Fenvito.Dal.Schema
{
	using DatabaseLibrary.Dal;

	public sealed class BilanzaufbauTable : Table
	{
		public readonly TableColumn BilanzpositionID;
		public readonly TableColumn eSeite;
		public readonly TableColumn aBezeichnung;
		public readonly TableColumn Nummer;
		public readonly TableColumn VersionHash;
		/// <summary>
		/// GruppeID0 through GruppeID3 are four separate columns with one field each. Code that
		/// works on them has to name each field, because the class offers no indexed access.
		/// </summary>
		public readonly TableColumn GruppeID0;
		public readonly TableColumn GruppeID1;
		public readonly TableColumn GruppeID2;
		public readonly TableColumn GruppeID3;
		public readonly TableColumn fpWert1;
		public readonly TableColumn fpWert2;
		public readonly TableColumn SKRNummer;

		public BilanzaufbauTable(string alias)
			: base("bilanzaufbau", alias)
		{
			BilanzpositionID = new TableColumn(this, "BilanzpositionID");
			// Stores the already created key column; this must follow its construction or
			// primaryKey would be null.
			this.primaryKey = BilanzpositionID;
			this.autoInc = true;
			eSeite = new TableColumn(this, "eSeite");
			aBezeichnung = new TableColumn(this, "aBezeichnung");
			Nummer = new TableColumn(this, "Nummer");
			VersionHash = new TableColumn(this, "VersionHash");
			GruppeID0 = new TableColumn(this, "GruppeID0");
			GruppeID1 = new TableColumn(this, "GruppeID1");
			GruppeID2 = new TableColumn(this, "GruppeID2");
			GruppeID3 = new TableColumn(this, "GruppeID3");
			fpWert1 = new TableColumn(this, "fpWert1");
			fpWert2 = new TableColumn(this, "fpWert2");
			SKRNummer = new TableColumn(this, "SKRNummer");
		}
	}
}
