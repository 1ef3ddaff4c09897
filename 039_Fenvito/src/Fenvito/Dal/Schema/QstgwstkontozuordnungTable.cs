/*
 * Describes the qstgwstkontozuordnung table with two columns, QStID and SkID, each bound to this
 * instance; autoInc is not set here.
 */
namespace Fenvito.Dal.Schema
{
using DatabaseLibrary.Dal;

public sealed class QstgwstkontozuordnungTable : Table
{
	public readonly TableColumn QStID;
	public readonly TableColumn SkID;

	public QstgwstkontozuordnungTable(string alias)
		: base("qstgwstkontozuordnung", alias)
	{
		QStID = new TableColumn(this, "QStID");
		primaryKey = QStID;

		SkID = new TableColumn(this, "SkID");
		primaryKey = SkID;
	}
}
}
