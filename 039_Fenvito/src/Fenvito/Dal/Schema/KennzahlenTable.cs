/*
 * Describes the kennzahlen table to the data layer. The constructor passes the table name and
 * alias to Table, creates the KZID key column and stores it in primaryKey, then creates one
 * TableColumn per remaining column. Each column object receives this instance, so every alias gets
 * its own set.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class KennzahlenTable : Table
    {
		public readonly TableColumn KzID;
		public readonly TableColumn KZNr;
		public readonly TableColumn aBezeichnung;
		public readonly TableColumn aDetailliert;
		public readonly TableColumn aText;
		public readonly TableColumn aTextFRE;
		public readonly TableColumn aTextSPA;
		public readonly TableColumn aTextENG;
		public readonly TableColumn aOperand1;
		public readonly TableColumn aOperand2;
		public readonly TableColumn aOperand3;
		public readonly TableColumn aOperand4;
		public readonly TableColumn eBearbeitungsstatus;
 
		public KennzahlenTable(string alias) : base("kennzahlen", alias)
		{
			// The field is KzID, but the column name passed on is KZID.
			KzID = new TableColumn(this, "KZID");
			// Every other schema class in these files also sets autoInc to true, but this
			// constructor never assigns it, so the flag keeps whatever value Table gives it.
			primaryKey = KzID;
			KZNr = new TableColumn(this, "KZNr");
			aBezeichnung = new TableColumn(this, "aBezeichnung");
			aDetailliert = new TableColumn(this, "aDetailliert");
			aText = new TableColumn(this, "aText");
			aTextFRE = new TableColumn(this, "aTextFRE");
			aTextSPA = new TableColumn(this, "aTextSPA");
			aTextENG = new TableColumn(this, "aTextENG");
			aOperand1 = new TableColumn(this, "aOperand1");
			aOperand2 = new TableColumn(this, "aOperand2");
			aOperand3 = new TableColumn(this, "aOperand3");
			aOperand4 = new TableColumn(this, "aOperand4");
			eBearbeitungsstatus = new TableColumn(this, "eBearbeitungsstatus");
		}
	}
}
