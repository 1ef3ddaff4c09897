using System;
using System.Diagnostics;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;

namespace FormularModul
{
	/// <summary>
	/// Der Viewer des .NET-Crystal-Viewers (KernelNET.CreateViewer): ein CrystalReportViewer, der den
	/// ReportDocument eines ReportDocumentHolder zeigt, über ICrystalViewer von der Werkzeugleiste
	/// gesteuert. Blättern meldet Navigate_EH, Zoomen ZoomLevelChanged_EH, ein neuer Bericht CR_Loaded
	/// und (sobald die Seitenzahl feststeht) LastPageKnown_EH.
	/// </summary>
	public class NETReportViewer : UserControl, ICrystalViewer
	{
		private CrystalReportViewer crystalReportViewer;
		private readonly IKernel kernel;
		private ReportDocumentHolder reportDocHolder;
		private bool docChanged;
		private bool locateLastPage = true;
		private short zoomLevel = 100;
		private short zoomLevel2 = -1;

		private ChangeFocus changeFocusEvent;
		private CRViewerEvents_Navigate navigateEvent;
		private CRViewerEvents_LastPageKnown lastPageKnownEvent;
		private CRViewerEvents_ZoomLevelChanged zoomLevelChangedEvent;

		public event ChangeFocus ChangeFocus_EH
		{
			add { changeFocusEvent += value; }
			remove { changeFocusEvent -= value; }
		}
		public event CRViewerEvents_Navigate Navigate_EH
		{
			add { navigateEvent += value; }
			remove { navigateEvent -= value; }
		}
		public event CRViewerEvents_LastPageKnown LastPageKnown_EH
		{
			add { lastPageKnownEvent += value; }
			remove { lastPageKnownEvent -= value; }
		}
		public event CRViewerEvents_ZoomLevelChanged ZoomLevelChanged_EH
		{
			add { zoomLevelChangedEvent += value; }
			remove { zoomLevelChangedEvent -= value; }
		}
		public event EventHandler CR_Loaded;

		public NETReportViewer(IKernel Kernel)
		{
			kernel = Kernel;
			crystalReportViewer = new CrystalReportViewer();
			crystalReportViewer.Dock = DockStyle.Fill;
			crystalReportViewer.Name = "crystalReportViewer";
			crystalReportViewer.PreviewKeyDown += new PreviewKeyDownEventHandler(crystalReportViewer_PreviewKeyDown);
			Controls.Add(crystalReportViewer);
			Name = "NETReportViewer";
		}

		/// <summary>Der Kernel, der diesen Viewer erzeugt hat (null beim alten .NET-Viewer).</summary>
		public IKernel Kernel
		{
			get { return kernel; }
		}

		private void crystalReportViewer_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// F8 springt zwischen Viewer und Formularauswahl der Vorschau hin und her.
			if (e.KeyData == Keys.F8 && changeFocusEvent != null)
				changeFocusEvent(EventArgs.Empty);
		}

		private void Navigiere(Action blättern)
		{
			int alt = crystalReportViewer.GetCurrentPageNumber();
			blättern();
			int neu = crystalReportViewer.GetCurrentPageNumber();
			if (alt != neu && navigateEvent != null)
				navigateEvent(new NavigateEventArgs(alt, neu));
		}

		public int GetCurrentPageNumber()
		{
			return crystalReportViewer.GetCurrentPageNumber();
		}

		/// <summary>Die Seitenzahl: der Viewer blättert ans Ende und zurück auf die aktuelle Seite.</summary>
		public int GetLastPageNumber()
		{
			if (reportDocHolder == null || crystalReportViewer.ReportSource == null)
				return 0;
			int aktuell = crystalReportViewer.GetCurrentPageNumber();
			crystalReportViewer.ShowLastPage();
			int letzte = crystalReportViewer.GetCurrentPageNumber();
			crystalReportViewer.ShowNthPage(aktuell);
			return letzte;
		}

		public void ShowFirstPage()
		{
			Navigiere(crystalReportViewer.ShowFirstPage);
		}

		public void ShowPreviousPage()
		{
			Navigiere(crystalReportViewer.ShowPreviousPage);
		}

		public void ShowNextPage()
		{
			Navigiere(crystalReportViewer.ShowNextPage);
		}

		public void ShowLastPage()
		{
			Navigiere(crystalReportViewer.ShowLastPage);
		}

		public void ShowNthPage(int pageNumber)
		{
			Navigiere(delegate { crystalReportViewer.ShowNthPage(pageNumber); });
		}

		public void RefreshReport(bool refreshServerData)
		{
			ReportDocument rd = crystalReportViewer.ReportSource as ReportDocument;
			if (rd != null && refreshServerData)
				rd.Refresh();
			crystalReportViewer.RefreshReport();
			Geladen();
		}

		public void ViewReport()
		{
			crystalReportViewer.RefreshReport();
			crystalReportViewer.Focus();
			Geladen();
		}

		public void SetFocus()
		{
			crystalReportViewer.Focus();
		}

		bool ICrystalViewer.Focus()
		{
			return crystalReportViewer.Focus();
		}

		private void Geladen()
		{
			if (CR_Loaded != null)
				CR_Loaded(this, EventArgs.Empty);
			// Der Bericht liegt ganz vor, die Seitenzahl ist also sofort bekannt.
			if (lastPageKnownEvent != null)
				lastPageKnownEvent(EventArgs.Empty);
		}

		public bool DocChanged
		{
			get { return docChanged; }
			set { docChanged = value; }
		}

		public CRViewerType ViewerType
		{
			get { return CRViewerType.dotNet; }
		}

		/// <summary>Der angezeigte Bericht; null leert den Viewer.</summary>
		public ReportDocumentHolder ReportSource
		{
			get { return reportDocHolder; }
			set
			{
				Trace.WriteLine("NETReportViewer::set_ReportSource");
				reportDocHolder = value;
				docChanged = true;
				crystalReportViewer.ReportSource = value == null ? null : value.ReportDoc as ReportDocument;
				if (value != null && locateLastPage)
					GetLastPageNumber();
				Geladen();
			}
		}

		public bool LocateLastPage
		{
			get { return locateLastPage; }
			set { locateLastPage = value; }
		}

		public string ReportTitle
		{
			get
			{
				ReportDocument rd = crystalReportViewer.ReportSource as ReportDocument;
				return rd == null || rd.SummaryInfo == null ? "" : rd.SummaryInfo.ReportTitle;
			}
			set
			{
				ReportDocument rd = crystalReportViewer.ReportSource as ReportDocument;
				if (rd != null && rd.SummaryInfo != null)
					rd.SummaryInfo.ReportTitle = value;
			}
		}

		/// <summary>Zoom in Prozent.</summary>
		public short ZoomLevel
		{
			get { return zoomLevel; }
			set
			{
				if (value == zoomLevel)
					return;
				short alt = zoomLevel;
				zoomLevel = value;
				if (zoomLevelChangedEvent != null)
					zoomLevelChangedEvent(new ZoomEventArgs(alt, value));
				crystalReportViewer.Invalidate();
			}
		}

		/// <summary>Besonderer Zoom: 1 = Seitenbreite, 2 = ganze Seite, -1 = keiner.</summary>
		public short ZoomLevel2
		{
			get { return zoomLevel2; }
			set { zoomLevel2 = value; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && crystalReportViewer != null)
			{
				crystalReportViewer.ReportSource = null;
				crystalReportViewer.Dispose();
				crystalReportViewer = null;
			}
			base.Dispose(disposing);
		}
	}
}
