using System;

namespace FormularModul
{
	/// <summary>
	/// Der Berichts-Viewer, den IKernel.CreateViewer liefert (AxReportViewer für den ActiveX-Viewer,
	/// NETReportViewer für den .NET-Viewer). Die Werkzeugleiste steuert ihn über diese Schnittstelle.
	/// </summary>
	public interface ICrystalViewer
	{
		event ChangeFocus ChangeFocus_EH;
		event CRViewerEvents_Navigate Navigate_EH;
		event CRViewerEvents_LastPageKnown LastPageKnown_EH;
		event CRViewerEvents_ZoomLevelChanged ZoomLevelChanged_EH;
		event EventHandler CR_Loaded;

		int GetCurrentPageNumber();
		int GetLastPageNumber();
		void ShowFirstPage();
		void ShowPreviousPage();
		void ShowNextPage();
		void ShowLastPage();
		void ShowNthPage(int pageNumber);
		void RefreshReport(bool refreshServerData);
		void ViewReport();
		void SetFocus();
		bool Focus();

		bool DocChanged { get; set; }
		CRViewerType ViewerType { get; }
		ReportDocumentHolder ReportSource { get; set; }
		bool LocateLastPage { get; set; }
		string ReportTitle { get; set; }
		short ZoomLevel { get; set; }
		short ZoomLevel2 { get; set; }
	}
}
