using System;

namespace FormularModul
{
	/// <summary>
	/// Welcher Crystal-Viewer einen Bericht anzeigt. Der Nullwert <see cref="Unknown"/> steht für einen
	/// Bericht, der noch nicht geladen ist; <see cref="NONE"/> ist der alte Name von <see cref="NoViewer"/>.
	/// In der Registrierung steht "A" für <see cref="ActiveX"/>, "N" für <see cref="dotNet"/> und "$" für
	/// <see cref="Obsolete_dotNet"/> (siehe KernelBase.GetViewerType).
	/// </summary>
	public enum CRViewerType
	{
		Unknown,
		ActiveX,
		dotNet,
		Obsolete_dotNet,
		NoViewer,
		NONE = NoViewer
	}

	/// <summary>
	/// Wird gerufen, sobald der Kernel oder die Vorschau das Berichtsdokument erzeugt hat, bevor es mit
	/// Daten gefüllt wird: der Aufrufer kann Sortierung, Formeln usw. am Dokument in <see cref="ReportDocumentErzeugtEventArgs.RDH"/> ändern.
	/// </summary>
	public delegate void ReportDocumentErzeugtHandler(object sender, ReportDocumentErzeugtEventArgs e);

	public class ReportDocumentErzeugtEventArgs : EventArgs
	{
		/// <summary>Das erzeugte Dokument mit seinem Viewer-Typ, Dateinamen und Formular.</summary>
		public ReportDocumentHolder RDH { get; set; }
	}

	/// <summary>
	/// Die Daten eines Unterberichts: der Name des Unterberichts im Berichtsdokument und die Tabelle oder
	/// das DataSet, das ihm als Datenquelle gegeben wird.
	/// </summary>
	public class SubreportDataSource
	{
		private readonly string subReport;
		private readonly object dataSource;

		public SubreportDataSource(string SubReport, object DataSource)
		{
			subReport = SubReport;
			dataSource = DataSource;
		}

		/// <summary>Der Name des Unterberichts (ReportDocument.OpenSubreport).</summary>
		public string SubReport
		{
			get { return subReport; }
		}

		/// <summary>Ein DataSet oder eine DataTable.</summary>
		public object DataSource
		{
			get { return dataSource; }
		}
	}
}
