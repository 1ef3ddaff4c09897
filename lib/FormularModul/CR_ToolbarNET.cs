using System;

namespace FormularModul
{
	/// <summary>
	/// Die Werkzeugleiste für den alten .NET-Viewer (CRViewerType.Obsolete_dotNet): dieselbe Leiste wie
	/// ToolbarBase mit einem NETReportViewer, aber ohne Kernel; gedruckt und exportiert wird direkt
	/// über den ReportDocument, oder (in der Vorschau) vom Formular über CR_TB_Click.
	/// </summary>
	public class CR_ToolbarNET : ToolbarBase
	{
		public CR_ToolbarNET()
		{
			Name = "CR_ToolbarNET";
		}

		/// <summary>Legt den Viewer an.</summary>
		public void Init()
		{
			Init(new NETReportViewer(null), null);
		}
	}
}
