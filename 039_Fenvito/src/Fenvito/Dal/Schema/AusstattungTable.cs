/*
 * Describes the ausstattung table under a given alias as eight column objects. AusstattungID is
 * the primaryKey, and autoInc is not set in this constructor.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class AusstattungTable : Table
	{
		public readonly TableColumn AusstattungID;
		public readonly TableColumn aInventarnummer;
		public readonly TableColumn aSeriennummer;
		public readonly TableColumn aBezeichnung;
		public readonly TableColumn fpGesamtmenge;
		public readonly TableColumn aBeschreibung;
		public readonly TableColumn dateKauf;
		public readonly TableColumn VersionHash;

		public AusstattungTable(string alias) : base("ausstattung", alias)
		{
			AusstattungID = new TableColumn(this, "AusstattungID");
			this.primaryKey = AusstattungID;

			aInventarnummer = new TableColumn(this, "aInventarnummer");

			aSeriennummer = new TableColumn(this, "aSeriennummer");

			aBezeichnung = new TableColumn(this, "aBezeichnung");

			// This fpGesamtmenge is a column of ausstattung, separate from the same-named column
			// in AusleiheTable. Each one is bound to its own table instance.
			fpGesamtmenge = new TableColumn(this, "fpGesamtmenge");

			aBeschreibung = new TableColumn(this, "aBeschreibung");

			dateKauf = new TableColumn(this, "dateKauf");

			VersionHash = new TableColumn(this, "VersionHash");
		}
	}
}
