/*
 * Describes the nine-column provisionsgruppeneintrag table; the constructor passes the name and
 * alias to Table, sets ProvisionsgruppenEintragID as the auto-incremented primary key, then
 * creates the remaining columns in declaration order.
 */
namespace Fenvito.Dal.Schema
{
using DatabaseLibrary.Dal;

public sealed class ProvisionsgruppeneintragTable : Table
{
	public readonly TableColumn ProvisionsgruppenEintragID;
	public readonly TableColumn ProvisionsgruppenID;
	public readonly TableColumn KundengruppenID;
	public readonly TableColumn WarengruppeID;
	public readonly TableColumn eProvisionBasis;
	public readonly TableColumn fpProvisionSatz;
	public readonly TableColumn fpBetragvon;
	public readonly TableColumn fpBetragbis;
	public readonly TableColumn eVerknuepfung;

	public ProvisionsgruppeneintragTable(string alias)
		: base("provisionsgruppeneintrag", alias)
	{
		ProvisionsgruppenEintragID = new TableColumn(this, "ProvisionsgruppenEintragID");
		primaryKey = ProvisionsgruppenEintragID;
		autoInc = true;

		// Uses the same column string as the primary key of ProvisionsgruppenTable; no relation
		// object is built for it here.
		ProvisionsgruppenID = new TableColumn(this, "ProvisionsgruppenID");
		KundengruppenID = new TableColumn(this, "KundengruppenID");
		WarengruppeID = new TableColumn(this, "WarengruppeID");
		eProvisionBasis = new TableColumn(this, "eProvisionBasis");
		fpProvisionSatz = new TableColumn(this, "fpProvisionSatz");
		fpBetragvon = new TableColumn(this, "fpBetragvon");
		fpBetragbis = new TableColumn(this, "fpBetragbis");
		eVerknuepfung = new TableColumn(this, "eVerknuepfung");
	}
}
}
