/*
 * Describes the pruefmittelereignis table, with PruefmittelEreignisID as the auto-incremented
 * primary key and each column bound to this instance.
 */
namespace Fenvito.Dal.Schema
{
using DatabaseLibrary.Dal;

public sealed class PruefmittelereignisTable : Table
{
	public readonly TableColumn PruefmittelEreignisID;
	public readonly TableColumn PruefmittelID;
	public readonly TableColumn DatetimeDatum;
	public readonly TableColumn aBezeichnung;
	public readonly TableColumn aBearbeiterName;
	public readonly TableColumn aBearbeiterVorname;

	public PruefmittelereignisTable(string alias)
		: base("pruefmittelereignis", alias)
	{
		PruefmittelEreignisID = new TableColumn(this, "PruefmittelEreignisID");
		primaryKey = PruefmittelEreignisID;
		autoInc = true;

		// Same column string as the primary key of PruefmittelTable.
		PruefmittelID = new TableColumn(this, "PruefmittelID");
		// The field DatetimeDatum maps to the string datetimeDatum, which starts in lowercase.
		DatetimeDatum = new TableColumn(this, "datetimeDatum");
		aBezeichnung = new TableColumn(this, "aBezeichnung");
		aBearbeiterName = new TableColumn(this, "aBearbeiterName");
		aBearbeiterVorname = new TableColumn(this, "aBearbeiterVorname");
	}
}
}
