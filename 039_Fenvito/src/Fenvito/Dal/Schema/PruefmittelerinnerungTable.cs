/*
 * Describes the pruefmittelerinnerung table: the constructor passes the name and alias to Table,
 * makes PruefmittelErinnerungID the auto-incremented primary key and creates five more columns
 * bound to this instance.
 */
namespace Fenvito.Dal.Schema
{
using DatabaseLibrary.Dal;

public sealed class PruefmittelerinnerungTable : Table
{
	public readonly TableColumn PruefmittelErinnerungID;
	public readonly TableColumn PruefmittelID;
	public readonly TableColumn aErinnerung;
	public readonly TableColumn dateErinnerungsdatum;
	public readonly TableColumn bAnzeigen;
	public readonly TableColumn eArt;

	public PruefmittelerinnerungTable(string alias)
		: base("pruefmittelerinnerung", alias)
	{
		PruefmittelErinnerungID = new TableColumn(this, "PruefmittelErinnerungID");
		primaryKey = PruefmittelErinnerungID;
		autoInc = true;

		// Same column string as the primary key of PruefmittelTable and as
		// PruefmittelereignisTable.PruefmittelID.
		PruefmittelID = new TableColumn(this, "PruefmittelID");
		aErinnerung = new TableColumn(this, "aErinnerung");
		dateErinnerungsdatum = new TableColumn(this, "dateErinnerungsdatum");
		bAnzeigen = new TableColumn(this, "bAnzeigen");
		eArt = new TableColumn(this, "eArt");
	}
}
}
