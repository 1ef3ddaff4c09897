/*
 * Describes the pvortragsdaten table with PVortragsdatenID as primary key; this constructor never
 * sets autoInc, so autoInc keeps whatever value Table starts it with.
 */
namespace Fenvito.Dal.Schema
{
using DatabaseLibrary.Dal;

public sealed class PvortragsdatenTable : Table
{
	public readonly TableColumn PVortragsdatenID;
	public readonly TableColumn PersID;
	public readonly TableColumn LeihArbID;
	public readonly TableColumn fpUrlaubsvortrag;
	public readonly TableColumn fpStundenvortrag;
	public readonly TableColumn fpKrankvortrag;

	public PvortragsdatenTable(string alias)
		: base("pvortragsdaten", alias)
	{
		PVortragsdatenID = new TableColumn(this, "PVortragsdatenID");
		primaryKey = PVortragsdatenID;

		// PersID and LeihArbID use the same column strings as in ProjektressourcenTable.
		PersID = new TableColumn(this, "PersID");
		LeihArbID = new TableColumn(this, "LeihArbID");
		fpUrlaubsvortrag = new TableColumn(this, "fpUrlaubsvortrag");
		fpStundenvortrag = new TableColumn(this, "fpStundenvortrag");
		fpKrankvortrag = new TableColumn(this, "fpKrankvortrag");
	}
}
}
