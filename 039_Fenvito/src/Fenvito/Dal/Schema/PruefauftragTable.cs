/*
 * Describes the sixteen-column pruefauftrag table: the name and alias go to Table, pruefauftragID
 * becomes the auto-incremented primary key, and every other column is created afterwards against
 * this instance. The column strings, not the capitalised or prefixed field names, decide the
 * mapped names, and most of them begin in lowercase.
 */
namespace Fenvito.Dal.Schema
{
using DatabaseLibrary.Dal;

public sealed class PruefauftragTable : Table
{
	public readonly TableColumn PruefauftragID;
	public readonly TableColumn PruefplanID;
	/// <summary>
	/// The field Versionhash maps to versionhash here, while PruefplanTable and PruefmittelTable
	/// map the capitalised Versionhash; each string is passed as written.
	/// </summary>
	public readonly TableColumn Versionhash;
	public readonly TableColumn aPruefauftragNummer;
	public readonly TableColumn aBezeichnung;
	public readonly TableColumn dateAngelegtAm;
	public readonly TableColumn dateGeaendertAm;
	public readonly TableColumn dateGueltigVon;
	public readonly TableColumn dateGueltigBis;
	public readonly TableColumn eStatus;
	public readonly TableColumn eTyp;
	public readonly TableColumn Vers;
	public readonly TableColumn Bearbeiter;
	public readonly TableColumn PrueflingID;
	public readonly TableColumn PrueferID;
	public readonly TableColumn KurzBeschrID;

	public PruefauftragTable(string alias)
		: base("pruefauftrag", alias)
	{
		PruefauftragID = new TableColumn(this, "pruefauftragID");
		primaryKey = PruefauftragID;
		autoInc = true;

		// Same column string as PruefmittelTable.PruefplanID.
		PruefplanID = new TableColumn(this, "pruefplanID");
		Versionhash = new TableColumn(this, "versionhash");
		aPruefauftragNummer = new TableColumn(this, "aPruefauftragNummer");
		aBezeichnung = new TableColumn(this, "aBezeichnung");
		dateAngelegtAm = new TableColumn(this, "dateAngelegtAm");
		dateGeaendertAm = new TableColumn(this, "dateGeaendertAm");
		dateGueltigVon = new TableColumn(this, "dateGueltigVon");
		dateGueltigBis = new TableColumn(this, "dateGueltigBis");
		eStatus = new TableColumn(this, "eStatus");
		eTyp = new TableColumn(this, "eTyp");
		Vers = new TableColumn(this, "vers");
		Bearbeiter = new TableColumn(this, "bearbeiter");
		PrueflingID = new TableColumn(this, "prueflingID");
		PrueferID = new TableColumn(this, "prueferID");
		KurzBeschrID = new TableColumn(this, "kurzBeschrID");
	}
}
}
