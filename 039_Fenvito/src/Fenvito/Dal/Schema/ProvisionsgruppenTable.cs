/*
 * Describes the provisionsgruppen table: the name and alias go to Table, ProvisionsgruppenID
 * becomes the auto-incremented primary key, and the other three columns are plain TableColumn
 * objects bound to this instance.
 */
namespace Fenvito.Dal.Schema
{
using DatabaseLibrary.Dal;

public sealed class ProvisionsgruppenTable : Table
{
	public readonly TableColumn ProvisionsgruppenID;
	public readonly TableColumn aBezeichnung;
	public readonly TableColumn Nummer;
	public readonly TableColumn VersionHash;

	public ProvisionsgruppenTable(string alias)
		: base("provisionsgruppen", alias)
	{
		ProvisionsgruppenID = new TableColumn(this, "ProvisionsgruppenID");
		primaryKey = ProvisionsgruppenID;
		autoInc = true;

		aBezeichnung = new TableColumn(this, "aBezeichnung");
		Nummer = new TableColumn(this, "Nummer");
		VersionHash = new TableColumn(this, "VersionHash");
	}
}
}
