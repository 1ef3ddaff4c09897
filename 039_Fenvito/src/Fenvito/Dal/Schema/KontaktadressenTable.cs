/*
 * Describes the kontaktadressen table with twenty columns. The constructor passes the table name
 * and alias to Table, creates KontakteID and stores it as the auto-increment primary key, then
 * creates the remaining columns in the order they are declared. Because the fields are readonly,
 * they are set only here and stay bound to this instance for its lifetime.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class KontaktadressenTable : Table
    {
		public readonly TableColumn KontakteID;
		public readonly TableColumn AnschriftID;
		public readonly TableColumn UserID;
		public readonly TableColumn TitelID;
		public readonly TableColumn AnredeID;
		public readonly TableColumn bPrivat;
		public readonly TableColumn aName;
		public readonly TableColumn aVorname;
		public readonly TableColumn aFirma;
		public readonly TableColumn aTelefonVorw;
		public readonly TableColumn aTelefon;
		public readonly TableColumn aFaxVorw;
		public readonly TableColumn aFax;
		public readonly TableColumn aMobilVorw;
		public readonly TableColumn aMobil;
		public readonly TableColumn aEmail;
		public readonly TableColumn aWeb;
		public readonly TableColumn aNotizen;
		public readonly TableColumn VersionHash;
		public readonly TableColumn dateGeburtstag;
 
		public KontaktadressenTable(string alias) : base("kontaktadressen", alias)
		{
			KontakteID = new TableColumn(this, "KontakteID");
			// KontakteID must already be constructed when it is stored in primaryKey; moving this
			// line above the previous one would store null.
			primaryKey = KontakteID;
			autoInc = true;
			AnschriftID = new TableColumn(this, "AnschriftID");
			// KassenbuchuserTable declares a column with the same name, UserID.
			UserID = new TableColumn(this, "UserID");
			TitelID = new TableColumn(this, "TitelID");
			AnredeID = new TableColumn(this, "AnredeID");
			bPrivat = new TableColumn(this, "bPrivat");
			aName = new TableColumn(this, "aName");
			aVorname = new TableColumn(this, "aVorname");
			aFirma = new TableColumn(this, "aFirma");
			aTelefonVorw = new TableColumn(this, "aTelefonVorw");
			aTelefon = new TableColumn(this, "aTelefon");
			aFaxVorw = new TableColumn(this, "aFaxVorw");
			aFax = new TableColumn(this, "aFax");
			aMobilVorw = new TableColumn(this, "aMobilVorw");
			aMobil = new TableColumn(this, "aMobil");
			aEmail = new TableColumn(this, "aEmail");
			aWeb = new TableColumn(this, "aWeb");
			aNotizen = new TableColumn(this, "aNotizen");
			// A VersionHash column is also declared by KassenbuchuserTable, KontakteTable,
			// KontenkategorieTable, KostenbereichTable and KostenstelleTable.
			VersionHash = new TableColumn(this, "VersionHash");
			dateGeburtstag = new TableColumn(this, "dateGeburtstag");
		}
	}
}
