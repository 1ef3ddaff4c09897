/*
 * Implements ICrystalViewer over the embedded ActiveX viewer and holds the state that the event
 * handlers share. Public events forward add and remove to private delegate fields, which the
 * handlers invoke. Assigning ReportSource loads a report: it resets the page state and reads the
 * page count through GetLPN. It then hands the report to the viewer and shows it. RefreshReport
 * resets the same state before reloading, and ZoomLevel checks values before passing them to the
 * viewer.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using CRAXDRT;

namespace FormularModul
{
	partial class AxReportViewer : ICrystalViewer
	{
		/// <summary>
		/// Each public event stores its handlers in a private delegate field; the viewer handlers
		/// invoke these after a null check.
		/// </summary>
		public event ChangeFocus ChangeFocus_EH
		{
			add { ChangeFocusEvent += value; }
			remove { ChangeFocusEvent -= value; }
		}
		public event CRViewerEvents_Navigate Navigate_EH
		{
			add { NavigateEvent += value; }
			remove { NavigateEvent -= value; }
		}
		public event CRViewerEvents_LastPageKnown LastPageKnown_EH
		{
			add { LastPageKnownEvent += value; }
			remove { LastPageKnownEvent -= value; }
		}
		public event CRViewerEvents_ZoomLevelChanged ZoomLevelChanged_EH
		{
			add { ZoomLevelChangedEvent += value; }
			remove { ZoomLevelChangedEvent -= value; }
		}

		/// <summary>
		/// specZoom is 1 or 2 when one of those values was set last, otherwise -1. currentZoom is
		/// the last zoom reported by the viewer.
		/// </summary>
		short specZoom,
			currentZoom;
		int currentPageNumber,		// wird vom Viewer ermittelt
			lastPageNumber;			// dito
		string reportSourceFile;
		/// <summary>
		/// downloadRunning blocks the zoom handler, locateLastPage turns on the page lookup after
		/// downloads, and bDocChanged requests one CR_Loaded call.
		/// </summary>
		bool downloadRunning,
			locateLastPage,
			bDocChanged;

		ReportDocumentHolder m_reportDocHolder;
		KernelAx kax;
		bool lastPageKnown;         // Wurde die letzte Seite regulär geladen
		bool lastPageKnown_Evt;     // Letzte Seite schon gemeldet ?
		ChangeFocus ChangeFocusEvent = null;
		CRViewerEvents_Navigate NavigateEvent = null;
		CRViewerEvents_LastPageKnown LastPageKnownEvent = null;
		CRViewerEvents_ZoomLevelChanged ZoomLevelChangedEvent = null;
		CRAXDRT.ReportClass m_report;
		EventHandler ch_loaded = null;

		// Desinger hack
		[Obsolete("Nur für den Designer")]
		public AxReportViewer()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Requires a KernelAx kernel; any other type, or null, throws ArgumentException.
		/// </summary>
		public AxReportViewer(IKernel Kernel)
		{
			specZoom = -1;
			currentZoom = 100;
			currentPageNumber = -1;
			lastPageNumber = -1;
			locateLastPage = true;
			lastPageKnown = false;
			lastPageKnown_Evt = false;
			// Starts as true, so zoom events are ignored until the first download finishes.
			downloadRunning = true;
			bDocChanged = false;
			kax = Kernel as KernelAx;
			if (kax == null)
				throw new ArgumentException("Parametertyp 'KernelAx' erwartet");

			InitializeComponent();
			// The viewer stays hidden and undocked until a valid report is assigned through
			// ReportSource.
			crystalAXReportViewer.Hide();
			crystalAXReportViewer.Dock = DockStyle.None;
		}
		~AxReportViewer()
		{
			Trace.WriteLine(".dtor AxCrystal");
		}
		#region ICrystalViewer Members

		public int GetCurrentPageNumber()
		{
			return crystalAXReportViewer.GetCurrentPageNumber();
		}

		/// <summary>
		/// Returns 0 instead of the internal -1 while the page count is unknown.
		/// </summary>
		public int GetLastPageNumber()
		{
			if (lastPageKnown)
				return lastPageNumber;
			return 0;
		}

		public void ShowFirstPage()
		{
			crystalAXReportViewer.ShowFirstPage();
		}

		public void ShowPreviousPage()
		{
			crystalAXReportViewer.ShowPreviousPage();
		}

		public void ShowNextPage()
		{
			crystalAXReportViewer.ShowNextPage();
		}

		public void ShowLastPage()
		{
			crystalAXReportViewer.ShowLastPage();
		}

		public void ShowNthPage(int pageNumber)
		{
			// The page number is narrowed to short, so it must lie within the short range.
			crystalAXReportViewer.ShowNthPage((short)pageNumber);
		}
		public void RefreshReport(bool refreshServerData)
		{
			// Resets all page state before the refresh. GetLPN then tries to read the page count
			// at once; if that fails, the download-finished handler can still fill it.
			lastPageNumber = -1;
			currentPageNumber = -1;
			downloadRunning = true;
			lastPageKnown = false;
			lastPageKnown_Evt = false;
			crystalAXReportViewer.RefreshEx(refreshServerData);
			GetLPN();	// Wer muss die letzte Seite ermitteln
		}

		public void ViewReport()
		{
			crystalAXReportViewer.ViewReport();
			crystalAXReportViewer.Focus();
		}
		public void SetFocus()
		{
			crystalAXReportViewer.Focus();
		}
		#endregion
		/// <summary>
		/// Reads the page count from the report's printing status and raises the known-page event
		/// once. If reading the count throws, nothing changes and false is returned; exceptions
		/// from the event's handlers are swallowed too.
		/// </summary>
		private bool GetLPN()
		{
			try
			{
				lastPageNumber = m_report.PrintingStatus.NumberOfPages;
				Trace.WriteLine("NumOfPg: " + lastPageNumber);
				lastPageKnown = true;
				if ((lastPageKnown) && (LastPageKnownEvent != null) && (!lastPageKnown_Evt))
				{
					lastPageKnown_Evt = true;
					Trace.WriteLine("Heureka LPN_Event");
					LastPageKnownEvent(EventArgs.Empty);
				}
				return true;
			}
			catch
			{
			}
			return false;
		}
		public event EventHandler CR_Loaded
		{
			add { ch_loaded += value; }
			remove { ch_loaded -= value; }
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool DocChanged
		{
			// Setting true makes the next zoom event outside a download raise CR_Loaded once.
			get { return bDocChanged; }
			set
			{
				bDocChanged = value;
				Trace.WriteLine("SET DocChanged", "%%%");
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CRViewerType ViewerType
		{
			get { return CRViewerType.ActiveX; }
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ReportDocumentHolder ReportSource
		{
			get { return m_reportDocHolder; }
			set
			{
				Trace.WriteLine("AxReportViewer::set_ReportSource");
				// A null holder, a missing document or one that is not a CRAXDRT.ReportClass hides
				// the viewer and clears the holder. m_report keeps the previous report, which
				// ReportTitle still uses.
				if ((value == null) || (value.ReportDoc == null) || (!(value.ReportDoc is CRAXDRT.ReportClass)))
				{
					m_reportDocHolder = null;
					crystalAXReportViewer.Hide();
					return;
				}
				m_reportDocHolder = value;
				lastPageKnown = false;
				lastPageKnown_Evt = false;
				CRAXDRT.ReportClass report = null;
				try
				{
					reportSourceFile = value.FileName;
					if (value != null)
					{
						downloadRunning = true;
						report = value.ReportDoc as CRAXDRT.ReportClass;
						m_report = value.ReportDoc as CRAXDRT.ReportClass;
						Trace.WriteLine("Form Open");
					}
					// The page count is read before the report reaches the viewer, so the
					// known-page event can fire before loading starts.
					GetLPN();
					crystalAXReportViewer.ReportSource = report;
					Trace.WriteLine("Form->View");
					crystalAXReportViewer.Show();
					if (crystalAXReportViewer.Dock != DockStyle.Fill)
						crystalAXReportViewer.Dock = DockStyle.Fill;
				}
				catch (Exception exc)
				{
					Trace.WriteLine(exc.Message, "EXC::ReportSource3");
					if (exc.InnerException != null)
						Trace.WriteLine(exc.InnerException.Message, "EXC::ReportSource3");
					// On failure the holder is cleared and the viewer hidden, then the exception
					// is rethrown to the caller.
					m_reportDocHolder = null;
					crystalAXReportViewer.Hide();
					throw;
				}
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool LocateLastPage
		{
			get { return locateLastPage; }
			set { locateLastPage = value; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public string ReportTitle
		{
			// Without a report the title reads as empty and writes are ignored.
			get { return m_report == null ? "" : m_report.ReportTitle; }
			set { if (m_report != null) m_report.ReportTitle = value; }
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public short ZoomLevel
		{
			get { return currentZoom; }
			set
			{
				Trace.WriteLine("AxRV::ZoomLevel " + value, "Prop");
				// Only 1, 2 and 25 to 400 reach the viewer; other values are ignored. currentZoom
				// is set only when the viewer reports the change, so the getter shows the old
				// value until then.
				if ((value == 1) || (value == 2) || ((value >= 25) && (value <= 400)))
				{
					if ((value == 1) || (value == 2))
						specZoom = value;
					else
						specZoom = -1;
					crystalAXReportViewer.Zoom(value);
				}
				Trace.WriteLine("Prop-Zoom: " + value);
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public short ZoomLevel2
		{
			get { return specZoom; }
			// Writes specZoom directly, without the checks that ZoomLevel makes.
			set { specZoom = value; }
		}
	}
}
