/*
 * Describes the pruefmittel table: the name and alias go to Table, PruefmittelID becomes the
 * auto-incremented primary key, and ten further columns are created against this instance.
 */
namespace Fenvito.Dal.Schema
{
using DatabaseLibrary.Dal;

public sealed class PruefmittelTable : Table
{
	public readonly TableColumn PruefmittelID;
	public readonly TableColumn Versionhash;
	public readonly TableColumn aNummer;
	public readonly TableColumn aBez;
	public readonly TableColumn aZeichnNummer;
	public readonly TableColumn TypID;
	public readonly TableColumn RessID;
	public readonly TableColumn dateAngelegtAm;
	public readonly TableColumn dateGeaendertAm;
	public readonly TableColumn PruefplanID;
	public readonly TableColumn KurzBeschrID;

	public PruefmittelTable(string alias)
		: base("pruefmittel", alias)
	{
		PruefmittelID = new TableColumn(this, "PruefmittelID");
		primaryKey = PruefmittelID;
		autoInc = true;

		// Same capitalised string as PruefplanTable.Versionhash.
		Versionhash = new TableColumn(this, "Versionhash");
		aNummer = new TableColumn(this, "aNummer");
		aBez = new TableColumn(this, "aBez");
		aZeichnNummer = new TableColumn(this, "aZeichnNummer");
		TypID = new TableColumn(this, "TypID");
		RessID = new TableColumn(this, "RessID");
		dateAngelegtAm = new TableColumn(this, "dateAngelegtAm");
		dateGeaendertAm = new TableColumn(this, "dateGeaendertAm");
		// The last two column strings start in lowercase, unlike the capitalised strings above
		// them; each string is passed to TableColumn unchanged.
		PruefplanID = new TableColumn(this, "pruefplanID");
		KurzBeschrID = new TableColumn(this, "kurzBeschrID");
	}
}
}
