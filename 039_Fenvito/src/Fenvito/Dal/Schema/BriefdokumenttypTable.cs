/*
 * Describes the briefdokumenttyp table with two columns, making BriefdokumenttypID the primary
 * key. Unlike the other tables here, it leaves autoInc at the base class's value.
 */
namespace Fenvito.Dal.Schema
{
	using DatabaseLibrary.Dal;

	public sealed class BriefdokumenttypTable : Table
	{
		public readonly TableColumn BriefdokumenttypID;
		public readonly TableColumn aBezeichnung;

		public BriefdokumenttypTable(string alias)
			: base("briefdokumenttyp", alias)
		{
			BriefdokumenttypID = new TableColumn(this, "BriefdokumenttypID");
			this.primaryKey = BriefdokumenttypID;
			aBezeichnung = new TableColumn(this, "aBezeichnung");
		}
	}
}
