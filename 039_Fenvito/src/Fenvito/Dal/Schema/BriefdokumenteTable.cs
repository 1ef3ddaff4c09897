/*
 * Describes the briefdokumente table for the data layer. The constructor passes the table name and
 * alias to Table and then builds one TableColumn per column, each bound to this instance. It keeps
 * every column in a public readonly field and sets BriefdokumentID as the primary key with
 * autoInc. Because each instance owns its columns, the same table can be used under several
 * aliases at once, each with its own column objects.
 */
namespace Fenvito.Dal.Schema
{
	using DatabaseLibrary.Dal;

	public sealed class BriefdokumenteTable : Table
	{
		public readonly TableColumn BriefdokumentID;
		public readonly TableColumn dateErstellt;
		public readonly TableColumn dateGeaendert;
		public readonly TableColumn Nummer;
		public readonly TableColumn BearbeiterID;
		public readonly TableColumn ProjektID;
		public readonly TableColumn eRecht;
		public readonly TableColumn eAdresstyp;
		public readonly TableColumn EmpfaengerID;
		public readonly TableColumn AnschriftID;
		public readonly TableColumn BrieftypID;
		public readonly TableColumn aBetreff;
		public readonly TableColumn aUnserZeichen;
		public readonly TableColumn aIhrZeichen;
		public readonly TableColumn KontaktID;
		public readonly TableColumn bKontakte;
		public readonly TableColumn PosteintragID;
		public readonly TableColumn VorlageID;
		public readonly TableColumn bArchiv;
		public readonly TableColumn VersionHash;

		public BriefdokumenteTable(string alias)
			: base("briefdokumente", alias)
		{
			// Must be created before the primaryKey assignment below, which copies the field's
			// value at that moment.
			BriefdokumentID = new TableColumn(this, "BriefdokumentID");
			this.primaryKey = BriefdokumentID;
			this.autoInc = true;
			dateErstellt = new TableColumn(this, "dateErstellt");
			dateGeaendert = new TableColumn(this, "dateGeaendert");
			Nummer = new TableColumn(this, "Nummer");
			BearbeiterID = new TableColumn(this, "BearbeiterID");
			ProjektID = new TableColumn(this, "ProjektID");
			eRecht = new TableColumn(this, "eRecht");
			eAdresstyp = new TableColumn(this, "eAdresstyp");
			EmpfaengerID = new TableColumn(this, "EmpfaengerID");
			AnschriftID = new TableColumn(this, "AnschriftID");
			BrieftypID = new TableColumn(this, "BrieftypID");
			// Column names here keep the mixed casing of the field names, for example "aBetreff",
			// unlike the mostly upper-case names in the betriebsmittel table.
			aBetreff = new TableColumn(this, "aBetreff");
			aUnserZeichen = new TableColumn(this, "aUnserZeichen");
			aIhrZeichen = new TableColumn(this, "aIhrZeichen");
			KontaktID = new TableColumn(this, "KontaktID");
			bKontakte = new TableColumn(this, "bKontakte");
			PosteintragID = new TableColumn(this, "PosteintragID");
			VorlageID = new TableColumn(this, "VorlageID");
			bArchiv = new TableColumn(this, "bArchiv");
			VersionHash = new TableColumn(this, "VersionHash");
		}
	}
}
