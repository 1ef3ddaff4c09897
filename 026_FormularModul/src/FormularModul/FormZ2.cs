/*
 * Holds one form's id, name, codes, version and timestamp, and gives each form its own report
 * document holder; a separate event-args type carries such a holder.
 */
using System;

namespace FormularModul
{
	public class FormZ2
	{
		string name;
		public readonly int id;
		public string formCodes;
		public int version;
		public readonly DateTime timestamp;

		public ReportDocumentHolder RDH;

		public FormZ2(int ID, string Name, string FormCodes, DateTime Timestamp, int Version)
		{
			id = ID;
			name = Name;
			// A null code string is stored as empty, so formCodes is not null right after
			// construction.
			formCodes = FormCodes ?? "";
			timestamp = Timestamp;
			version = Version;
			RDH = new ReportDocumentHolder(CRViewerType.Unknown, null, "", "", ID);
			RDH.PP = new PRINTER_PARAMS2();
		}

		public string Name => name;
	}

	public class ReportDocumentErzeugtEventArgs2 : EventArgs
	{
		public ReportDocumentHolder ReportDocument;
	}
}
