/*
 * Describes the kontakte table to the data layer. The constructor passes the table name and alias
 * to Table, creates the KONTAKTID key column and marks it as the auto-increment primary key, then
 * creates seventeen further columns. Each TableColumn receives this instance while the constructor
 * is still running, so fields assigned later are still null at that moment.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class KontakteTable : Table
    {
		public readonly TableColumn KontaktID;
		public readonly TableColumn KontaktartID;
		public readonly TableColumn dateDatum;
		public readonly TableColumn dateUhrzeit;
		public readonly TableColumn aBeleg;
		public readonly TableColumn aBetreff;
		public readonly TableColumn aBemerkungen;
		public readonly TableColumn AnsprechID;
		public readonly TableColumn BearbeiterID;
		public readonly TableColumn TimeDauer;
		public readonly TableColumn eTeilnehmertyp;
		public readonly TableColumn TeilnehmerID;
		public readonly TableColumn ProjektID;
		public readonly TableColumn VersionHash;
		public readonly TableColumn aFirma;
		public readonly TableColumn bGesendet;
		public readonly TableColumn aAnhang;
		public readonly TableColumn aAnsprechpartner;
 
		public KontakteTable(string alias) : base("kontakte", alias)
		{
			// Several names here are written in upper case (KONTAKTID, DATEDATUM, DATEUHRZEIT,
			// ABELEG, ABETREFF, ABEMERKUNGEN, ANSPRECHID) while the fields are mixed case; the
			// string is what names the column.
			KontaktID = new TableColumn(this, "KONTAKTID");
			primaryKey = KontaktID;
			autoInc = true;
			// Same column name as the primary key of KontaktartTable.
			KontaktartID = new TableColumn(this, "KontaktartID");
			dateDatum = new TableColumn(this, "DATEDATUM");
			dateUhrzeit = new TableColumn(this, "DATEUHRZEIT");
			aBeleg = new TableColumn(this, "ABELEG");
			aBetreff = new TableColumn(this, "ABETREFF");
			aBemerkungen = new TableColumn(this, "ABEMERKUNGEN");
			AnsprechID = new TableColumn(this, "ANSPRECHID");
			BearbeiterID = new TableColumn(this, "BearbeiterID");
			// The field is TimeDauer, but the column name passed on starts with a lower-case t.
			TimeDauer = new TableColumn(this, "timeDauer");
			eTeilnehmertyp = new TableColumn(this, "eTeilnehmertyp");
			TeilnehmerID = new TableColumn(this, "TeilnehmerID");
			ProjektID = new TableColumn(this, "ProjektID");
			VersionHash = new TableColumn(this, "VersionHash");
			aFirma = new TableColumn(this, "aFirma");
			bGesendet = new TableColumn(this, "bGesendet");
			aAnhang = new TableColumn(this, "aAnhang");
			aAnsprechpartner = new TableColumn(this, "aAnsprechpartner");
		}
	}
}
