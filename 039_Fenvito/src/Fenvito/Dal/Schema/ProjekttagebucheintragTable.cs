/*
 * Describes the projekttagebucheintrag table, passing its name and the given alias to Table and
 * binding every column to this instance; ProjektTagebuchEintragID is the primary key, and autoInc
 * is switched on for it.
 */
namespace Fenvito.Dal.Schema
{
using DatabaseLibrary.Dal;

public sealed class ProjekttagebucheintragTable : Table
{
	public readonly TableColumn ProjektTagebuchEintragID;
	public readonly TableColumn ProjektTagebuchEintragTypID;
	public readonly TableColumn ProjektID;
	public readonly TableColumn UserID;
	public readonly TableColumn aName;
	public readonly TableColumn aBeschreibung;
	public readonly TableColumn dateDatum;

	public ProjekttagebucheintragTable(string alias)
		: base("projekttagebucheintrag", alias)
	{
		ProjektTagebuchEintragID = new TableColumn(this, "ProjektTagebuchEintragID");
		primaryKey = ProjektTagebuchEintragID;
		autoInc = true;

		// Same column string as the primary key of ProjekttagebucheintragtypTable.
		ProjektTagebuchEintragTypID = new TableColumn(this, "ProjektTagebuchEintragTypID");
		ProjektID = new TableColumn(this, "ProjektID");
		UserID = new TableColumn(this, "UserID");
		aName = new TableColumn(this, "aName");
		aBeschreibung = new TableColumn(this, "aBeschreibung");
		dateDatum = new TableColumn(this, "dateDatum");
	}
}
}
