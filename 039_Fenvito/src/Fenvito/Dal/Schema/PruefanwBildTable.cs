/*
 * Describes the pruefanw_bild table with bildID as the auto-incremented primary key; TableColumn
 * receives the strings that start in lowercase, not the field names.
 */
namespace Fenvito.Dal.Schema
{
using DatabaseLibrary.Dal;

public sealed class PruefanwBildTable : Table
{
	public readonly TableColumn BildID;
	public readonly TableColumn BlobBild;
	public readonly TableColumn PruefAnwID;

	public PruefanwBildTable(string alias)
		: base("pruefanw_bild", alias)
	{
		BildID = new TableColumn(this, "bildID");
		primaryKey = BildID;
		autoInc = true;

		BlobBild = new TableColumn(this, "blobBild");
		PruefAnwID = new TableColumn(this, "pruefAnwID");
	}
}
}
