/*
 * Describes the projekttagebucheintragtyp table with two columns and ProjektTagebuchEintragTypID
 * as primary key; autoInc is not set here, so it keeps whatever value Table starts it with.
 */
namespace Fenvito.Dal.Schema
{
using DatabaseLibrary.Dal;

public sealed class ProjekttagebucheintragtypTable : Table
{
	public readonly TableColumn ProjektTagebuchEintragTypID;
	public readonly TableColumn aTyp;

	public ProjekttagebucheintragtypTable(string alias)
		: base("projekttagebucheintragtyp", alias)
	{
		ProjektTagebuchEintragTypID = new TableColumn(this, "ProjektTagebuchEintragTypID");
		primaryKey = ProjektTagebuchEintragTypID;

		aTyp = new TableColumn(this, "aTyp");
	}
}
}
