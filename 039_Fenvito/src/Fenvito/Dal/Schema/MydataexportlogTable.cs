/*
 * Builds the mydataexportlog table: eight columns bound to this instance, with ExportLogID as
 * auto-incrementing primary key. Each field name matches its column string exactly.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class MydataexportlogTable : Table
	{
		public readonly TableColumn ExportLogID;
        public readonly TableColumn VariantenID;
        public readonly TableColumn aArtikelNummer;
        public readonly TableColumn aChargenNummer;
        public readonly TableColumn fpMenge;
        public readonly TableColumn dateExport;
        public readonly TableColumn BearbeiterID;
        public readonly TableColumn aBemerkung;

		/// <summary>
		/// Only the alias varies per instance, and the table name mydataexportlog is fixed in the
		/// base call.
		/// </summary>
		public MydataexportlogTable(string alias) : base("mydataexportlog", alias)
		{
			// The key and the autoInc flag are both set before the remaining seven columns are
			// created.
			ExportLogID = new TableColumn(this, "ExportLogID"); primaryKey = ExportLogID; autoInc = true;
			VariantenID = new TableColumn(this, "VariantenID");
			aArtikelNummer = new TableColumn(this, "aArtikelNummer");
			aChargenNummer = new TableColumn(this, "aChargenNummer");
			fpMenge = new TableColumn(this, "fpMenge");
			dateExport = new TableColumn(this, "dateExport");
			BearbeiterID = new TableColumn(this, "BearbeiterID");
			aBemerkung = new TableColumn(this, "aBemerkung");
		}
	}
}
