/*
 * Holds one form's id, name, form codes and timestamp, plus a Crystal Reports document and printer
 * parameters that callers assign and read through public fields.
 */
using System;
using System.Drawing.Printing;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace FormularModul {
	public class FormZ {
		public readonly int id;
		string name;
		public string formCodes;
		public readonly DateTime timestamp;
		/// <summary>
		/// Stays null until a caller assigns it.
		/// </summary>
		public ReportDocument doc;
		public PRINTER_PARAMS2 pp;

		public FormZ(int ID, string Name, string FormCodes, DateTime Timestamp) {
			id = ID;
			name = Name;
			// A null argument is stored as an empty string.
			formCodes = FormCodes == null ? "" : FormCodes;
			timestamp = Timestamp;
			pp = new PRINTER_PARAMS2();
		}

		public string Name { get { return name; } }
	}
}
