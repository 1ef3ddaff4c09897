using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;

namespace FormularModul
{
	/// <summary>
	/// Exportformate des Kernels. Die Werte entsprechen denen von CrystalDecisions.Shared.ExportFormatType,
	/// so dass die Vorschau sie mit Enum.ToObject umsetzen kann.
	/// </summary>
	public enum ExportFormatType2
	{
		NoFormat = 0,
		CrystalReport = 1,
		RichText = 2,
		WordForWindows = 3,
		Excel = 4,
		PortableDocFormat = 5,
		HTML32 = 6,
		HTML40 = 7,
		ExcelRecord = 8,
		EditableRTF = 9,
		Text = 10,
		CharacterSeparatedValues = 11,
		TabSeperatedText = 12,
		Xml = 13,
		ExcelWorkbook = 14
	}

	/// <summary>
	/// Fehlercode des Kernels beim Laden der Druckerparameter und beim Schnelldruck.
	/// </summary>
	public enum EC : int
	{
		OK = 0,
		NO_USER = 1,
		UNKNOWN_PRINTER = 2,
		UNKNOWN_ERROR = 3,
		NO_DATA = 4
	}

	/// <summary>Klick auf einen Knopf der Formular-Werkzeugleiste (e.Button.Tag ist der Name, z.B. "tbDrucken").</summary>
	public delegate void ToolBarButtonEventHandler(object sender, ToolBarButtonClickEventArgs e);

	/// <summary>Die letzte Seite des Berichts ist bekannt (Seitenzahl jetzt gültig).</summary>
	public delegate void CRViewerEvents_LastPageKnown(EventArgs e);

	/// <summary>Der Viewer hat den Zoom geändert.</summary>
	public delegate void CRViewerEvents_ZoomLevelChanged(ZoomEventArgs e);

	/// <summary>
	/// Eine Druckvorschau (PreviewForm1/2, Formularansicht/2): das Formular, das ein Formular des
	/// Formularmoduls mit Daten füllt, zeigt, druckt, faxt oder als E-Mail versendet.
	/// </summary>
	public interface IPreviewForm : IDisposable
	{
		bool IsEmail { get; set; }
		bool Schnelldruck { get; }
		bool Ausgedruckt { get; }
		/// <summary>Nur ansehen (der Datensatz ist anderswo gesperrt): Drucken und Weitergeben gesperrt.</summary>
		bool NurAnsichtMöglich { get; set; }
		string Caption { get; set; }
		Fenvito.Mailing.MailMessage MailMessage { get; set; }
		DataSet DataSet { get; set; }
		bool KomplettesDataSet { get; set; }
		bool DatenbankAnmeldung { get; set; }
		string Parameter { get; set; }
		Fenvito.Mailing.EMailAdresse EMailAbsender { get; set; }
		Fenvito.Mailing.EMailAdresse EMailEmpfänger { get; set; }
		/// <summary>Die Werkzeugleiste des Fensters (null ohne Viewer).</summary>
		ToolbarBase ToolbarBase { get; }

		void Show();
		DialogResult ShowDialog();
		DialogResult ShowDialog(IWin32Window owner);
		void Close();
		bool ExportToDisk(ExportFormatType formatType, string fileName);

		event FormClosedEventHandler FormClosed;
		event ReportDocumentErzeugtHandler ReportDocumentErzeugt;
	}

	/// <summary>
	/// Der Formular-Kernel: lädt Formulare aus der Datenbank (mit Cache), bereitet sie mit Daten und
	/// Parametern auf, druckt, exportiert und setzt die Druckereinstellungen. KernelBase.CreateKernel
	/// liefert je nach Viewer-Typ KernelAx, KernelNET oder Kernel.
	/// </summary>
	public interface IKernel
	{
		CRViewerType CRViewerType { get; }
		DateTime StartTick { get; set; }
		bool PreviewMode { get; set; }
		bool FaxLizenz { get; }
		string Warnings { get; }
		Fenvito.Mailing.MailMessage EmailHeader { get; set; }

		Control CreateViewer();

		ReportDocumentHolder LoadFormular(int FormID, DateTime TimeStamp, int Version);
		ReportDocumentHolder LoadFormular(int FormID, out DateTime TimeStamp);
		ReportDocumentHolder LoadFormularFromFile(string FileName, string ParamName, int FormID);
		byte[] LoadDataFromCacheEx(int FormID);

		bool PrepareReport(ReportDocumentHolder RDH, bool DatenbankAnmeldung, bool KomplettesDataset,
			ReportDocumentErzeugtHandler ReportDocumentErzeugt, DataSet dataSet,
			SubreportDataSource[] subReportDataSources, ArrayList DocParams, string ReportName);

		bool QuickPrint(int FormID, string FormParam, ArrayList DocParams, bool DatenbankAnmeldung, bool KomplettesDataset,
			ReportDocumentErzeugtHandler ReportDocumentErzeugt, DataSet dataSet,
			SubreportDataSource[] subReportDataSources, string ReportName);

		bool StdPrint(ReportDocumentHolder RDH, int MaxPage, int CurrPage, bool Fax);
		bool StdPrint(int FormID, string FormParam, ReportDocumentHolder RDH, int MaxPage, int CurrPage,
			ArrayList DocParams, bool DatenbankAnmeldung, bool KomplettesDataset, DataSet dataSet,
			SubreportDataSource[] subReportDataSources, bool Fax);

		bool ExportToDisk(ReportDocumentHolder RDH, ExportFormatType2 Format, string Filename);
		void DisposeDocument(ref ReportDocumentHolder RDH);

		bool CRToWin(ReportDocumentHolder RDH, out PRINTER_PARAMS2 pp);
		bool WinToCR(ReportDocumentHolder RDH);
		bool WinToCR(ReportDocumentHolder RDH, PRINTER_PARAMS2 PP);
		bool InitPrinterSettings(ReportDocumentHolder RDH);
		void SetLogOnInfo(ref ReportDocumentHolder RDH, string User, string Password);
		void SetParameter(bool bPrinting, ReportDocumentHolder RDH);
		string GetKeywordsInReport(ReportDocumentHolder RDH);

		ArrayList ExtractTables(object Report);
		List<string> ExtractTableFieldNames(object Table);
		List<string> ExtractGroupFieldNames(object Report);
		List<string> ExtractParamFieldNames(object Report);
	}

	/// <summary>
	/// Die Werkzeugleiste der Formularansicht mit ihrem Viewer (ToolbarBase, CR_ToolbarNET; CR_Toolbar
	/// wählt je nach Viewer-Typ eine davon und reicht alles an sie weiter).
	/// </summary>
	public interface ICR_Toolbar : IDisposable
	{
		event ToolBarButtonEventHandler CR_TB_Click;

		IKernel Kernel { get; }
		ArrayList DocParams { get; set; }
		string FormCodes { get; set; }
		Fenvito.Mailing.MailMessage EmailHeader { get; set; }
		Control Control { get; }
		PRINTER_PARAMS2 PP { get; set; }
		bool AutoZoom { get; set; }
		Point Location { get; set; }
		Size Size { get; set; }
		string Name { get; set; }
		int TabIndex { get; set; }
		DockStyle Dock { get; set; }
		int FormID { get; set; }
		DateTime FormDate { get; set; }
		int Pages { get; }
		int CurrentPage { get; }
		Benutzerverwaltung.User User { get; set; }
		bool ShowLoadButton { get; set; }
		bool ShowExitButton { get; set; }
		bool ShowInfoButton { get; set; }
		bool ShowWarningButton { get; set; }
		ReportDocumentHolder Document { get; set; }
		short Zoom { get; set; }
		bool Ausgedruckt { get; set; }
		string Parameter { get; set; }

		void SetCRToolbar_RptExport(bool enabled);
		void SetCRToolbarStatus(sbyte Status);
		void SetRDH4Export(ReportDocumentHolder value);
		void RefreshReport();
		void RefreshReport(ReportDocument Value);
		void Do_Print();
		void Do_Fax();
		void Do_EMailPDF();
		void Do_PrintSetup();
		void ExportCrystalRPT();
		bool ExportToDisk(ExportFormatType formatType, string fileName);
	}
}
