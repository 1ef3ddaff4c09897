/*
 * Describes the pruefanweisung table, the widest schema in this group with eighteen columns. The
 * constructor passes the name and alias to Table, makes pruefAnwID the auto-incremented primary
 * key and then creates each remaining column bound to this instance. The column strings start in
 * lowercase while the fields are capitalised or prefixed, so renaming a field leaves the mapped
 * column name unchanged.
 */
namespace Fenvito.Dal.Schema
{
using DatabaseLibrary.Dal;

public sealed class PruefanweisungTable : Table
{
	public readonly TableColumn PruefAnwID;
	public readonly TableColumn PruefplanID;
	public readonly TableColumn Posnummer;
	public readonly TableColumn aPruefmerkmal;
	public readonly TableColumn Einheit;
	public readonly TableColumn bAttributiv;
	public readonly TableColumn fpPruefUmfang;
	public readonly TableColumn fpSollwert;
	public readonly TableColumn fpToleranzMin;
	public readonly TableColumn fpToleranzMax;
	public readonly TableColumn fpUGW;
	public readonly TableColumn fpOGW;
	public readonly TableColumn Frequenz;
	public readonly TableColumn PruefmittelID;
	public readonly TableColumn DokuArtID;
	public readonly TableColumn aSollwertAttr;
	public readonly TableColumn PruefortID;
	public readonly TableColumn aKurztext;

	public PruefanweisungTable(string alias)
		: base("pruefanweisung", alias)
	{
		// Same string as PruefanwBildTable.PruefAnwID, so both classes map a column of the same
		// name.
		PruefAnwID = new TableColumn(this, "pruefAnwID");
		primaryKey = PruefAnwID;
		autoInc = true;

		// The column name matches the key of PruefplanTable apart from the case of its first
		// letter.
		PruefplanID = new TableColumn(this, "pruefplanID");
		Posnummer = new TableColumn(this, "posnummer");
		aPruefmerkmal = new TableColumn(this, "aPruefmerkmal");
		Einheit = new TableColumn(this, "einheit");
		bAttributiv = new TableColumn(this, "bAttributiv");
		fpPruefUmfang = new TableColumn(this, "fpPruefUmfang");
		fpSollwert = new TableColumn(this, "fpSollwert");
		fpToleranzMin = new TableColumn(this, "fpToleranzMin");
		fpToleranzMax = new TableColumn(this, "fpToleranzMax");
		fpUGW = new TableColumn(this, "fpUGW");
		fpOGW = new TableColumn(this, "fpOGW");
		Frequenz = new TableColumn(this, "frequenz");
		PruefmittelID = new TableColumn(this, "pruefmittelID");
		DokuArtID = new TableColumn(this, "dokuArtID");
		aSollwertAttr = new TableColumn(this, "aSollwertAttr");
		PruefortID = new TableColumn(this, "pruefortID");
		aKurztext = new TableColumn(this, "aKurztext");
	}
}
}
