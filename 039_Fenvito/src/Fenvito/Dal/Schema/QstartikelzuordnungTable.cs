/*
 * Describes the qstartikelzuordnung table, binding its two columns, QStID and BasisArtikelID, to
 * this instance and leaving autoInc unset.
 */
namespace Fenvito.Dal.Schema
{
using DatabaseLibrary.Dal;

public sealed class QstartikelzuordnungTable : Table
{
	public readonly TableColumn QStID;
	public readonly TableColumn BasisArtikelID;

	public QstartikelzuordnungTable(string alias)
		: base("qstartikelzuordnung", alias)
	{
		QStID = new TableColumn(this, "QStID");
		primaryKey = QStID;

		BasisArtikelID = new TableColumn(this, "BasisArtikelID");
		primaryKey = BasisArtikelID;
	}
}
}
