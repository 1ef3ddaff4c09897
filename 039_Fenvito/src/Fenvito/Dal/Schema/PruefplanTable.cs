/*
 * Describes the fourteen-column pruefplan table; the name and alias go to Table, PruefplanID
 * becomes the auto-incremented primary key, and every other column is created afterwards against
 * this instance.
 */
namespace Fenvito.Dal.Schema
{
using DatabaseLibrary.Dal;

public sealed class PruefplanTable : Table
{
	public readonly TableColumn PruefplanID;
	public readonly TableColumn KopienNummer;
	public readonly TableColumn Versionhash;
	public readonly TableColumn aBezeichnung;
	public readonly TableColumn dateAngelegtAm;
	public readonly TableColumn dateGeaendertAm;
	public readonly TableColumn dateGueltigVon;
	public readonly TableColumn dateGueltigBis;
	public readonly TableColumn eStatus;
	public readonly TableColumn Vers;
	public readonly TableColumn Bearbeiter;
	public readonly TableColumn aPruefplanNummer;
	public readonly TableColumn fpPpmRate;
	public readonly TableColumn KurzBeschrID;

	public PruefplanTable(string alias)
		: base("pruefplan", alias)
	{
		PruefplanID = new TableColumn(this, "PruefplanID");
		// Set after the key column is created, because before that the field is still null.
		primaryKey = PruefplanID;
		autoInc = true;

		KopienNummer = new TableColumn(this, "KopienNummer");
		Versionhash = new TableColumn(this, "Versionhash");
		aBezeichnung = new TableColumn(this, "aBezeichnung");
		dateAngelegtAm = new TableColumn(this, "dateAngelegtAm");
		dateGeaendertAm = new TableColumn(this, "dateGeaendertAm");
		dateGueltigVon = new TableColumn(this, "dateGueltigVon");
		dateGueltigBis = new TableColumn(this, "dateGueltigBis");
		eStatus = new TableColumn(this, "eStatus");
		// Vers and Bearbeiter keep capitalised strings here, whereas PruefauftragTable maps the
		// same fields to vers and bearbeiter.
		Vers = new TableColumn(this, "Vers");
		Bearbeiter = new TableColumn(this, "Bearbeiter");
		aPruefplanNummer = new TableColumn(this, "aPruefplanNummer");
		fpPpmRate = new TableColumn(this, "fpPpmRate");
		// The column string kurzBeschrID is shared with PruefauftragTable and PruefmittelTable.
		KurzBeschrID = new TableColumn(this, "kurzBeschrID");
	}
}
}
