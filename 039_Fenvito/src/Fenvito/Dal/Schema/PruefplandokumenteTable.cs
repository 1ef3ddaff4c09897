/*
 * Describes the pruefplandokumente table, whose column strings match PruefauftragdokumenteTable
 * one for one; the constructor passes the name and alias to Table, makes ID the auto-incremented
 * primary key and binds all seventeen columns to this instance.
 */
namespace Fenvito.Dal.Schema
{
using DatabaseLibrary.Dal;

public sealed class PruefplandokumenteTable : Table
{
	public readonly TableColumn Id;
	public readonly TableColumn DokumentenID;
	public readonly TableColumn aPfad;
	public readonly TableColumn aDateiname;
	public readonly TableColumn aVerzeichnis;
	public readonly TableColumn aTyp;
	public readonly TableColumn dateErstellt;
	public readonly TableColumn dateGeaendert;
	public readonly TableColumn fpGroesse;
	public readonly TableColumn bMove;
	public readonly TableColumn aQuelle;
	public readonly TableColumn aBeschreibung;
	public readonly TableColumn dateRunat;
	public readonly TableColumn dateRunto;
	public readonly TableColumn aZielVerzeichnis;
	public readonly TableColumn aPcName;
	public readonly TableColumn aUser;

	public PruefplandokumenteTable(string alias)
		: base("pruefplandokumente", alias)
	{
		// The string ID, not the field name Id, is handed to TableColumn; the key is assigned on
		// the next line, once this object exists.
		Id = new TableColumn(this, "ID");
		primaryKey = Id;
		autoInc = true;

		DokumentenID = new TableColumn(this, "DOKUMENTENID");
		aPfad = new TableColumn(this, "APFAD");
		aDateiname = new TableColumn(this, "ADATEINAME");
		aVerzeichnis = new TableColumn(this, "AVERZEICHNIS");
		aTyp = new TableColumn(this, "ATYP");
		dateErstellt = new TableColumn(this, "DATEERSTELLT");
		dateGeaendert = new TableColumn(this, "DATEGEAENDERT");
		fpGroesse = new TableColumn(this, "FPGROESSE");
		bMove = new TableColumn(this, "BMOVE");
		aQuelle = new TableColumn(this, "AQUELLE");
		aBeschreibung = new TableColumn(this, "ABESCHREIBUNG");
		dateRunat = new TableColumn(this, "DATERUNAT");
		dateRunto = new TableColumn(this, "DATERUNTO");
		// Unlike the upper-case strings above, the last three columns are passed in mixed case,
		// exactly as written.
		aZielVerzeichnis = new TableColumn(this, "aZielVerzeichnis");
		aPcName = new TableColumn(this, "aPcName");
		aUser = new TableColumn(this, "aUser");
	}
}
}
