using System;
using CrystalDecisions.CrystalReports.Engine;

namespace FormularModul
{
	/// <summary>
	/// Enthaelt Typ und Report-Document von VNReportViewer
	/// </summary>
	public class ReportDocumentHolder
	{
		/// <summary>
		/// Held as object, so callers must cast it according to Typ.
		/// </summary>
		private object reportDoc;
		private readonly CRViewerType typ;
		private readonly int formID;
		private string fileName, paramName;

		/// <summary>
		/// Form/Flags
		/// </summary>
		private byte formFlags;

		/// <summary>
		/// Parameter des Druckers
		/// </summary>
		public PRINTER_PARAMS2 PP;

		public ReportDocumentHolder(CRViewerType Typ, object ReportDoc, string FileName,
			string ParamName, int FormID)
		{
			typ = Typ;
			formFlags = 0;
			reportDoc = ReportDoc;
			paramName = ParamName;
			fileName = FileName;
			formID = FormID;

			// PP stays null until a caller assigns it, so readers must check for null first.
			PP = null;
		}

		~ReportDocumentHolder()
		{
		}

		public void ClearDocument()
		{
            // Only the document reference is dropped; Typ, FileName, ParamName, FormID and the
            // flags keep their values.
            reportDoc = null;
		}

		/// <summary>
		/// Typ des Reportdokuments
		/// </summary>
		public CRViewerType Typ	{ get {	return typ; } }

		/// <summary>
		/// das Reportdokument selbst
		/// </summary>
		public object ReportDoc	{ get {	return reportDoc; } }

		public string FileName { get {	return fileName; } }

		public string ParamName	{
			get { return paramName; }
			set { paramName = value; }
		}

		public int FormID { get { return formID; } }

		#region FormSettings
		/// <summary>
		/// Form/Flags
		/// </summary>
		public byte FormFlags {
			get { return formFlags; }
			set { formFlags = value; }
		}

		/// <summary>
		/// Bit 0
		/// </summary>
		public bool Gesperrt { 
			// Each flag reads one bit of FormFlags. Setting FormFlags replaces all bits at once: a
			// value of 5 sets Gesperrt and DenyPreview.
			get { return (formFlags & 1) == 1; }
		}

		/// <summary>
		/// Bit 1
		/// </summary>
		public bool LimitDatarecords {
			get { return (formFlags & 2) == 2; }
		}

		/// <summary>
		/// Bit 2
		/// </summary>
		public bool DenyPreview {
			get { return (formFlags & 4) == 4; }
		}
		#endregion
	}
}
