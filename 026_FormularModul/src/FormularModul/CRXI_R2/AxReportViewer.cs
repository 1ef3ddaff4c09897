using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Diagnostics;
using CRAXDRT;

namespace FormularModul.CRXI_R2
{
	/// <summary>
	/// Wraps the Crystal ActiveX viewer and turns its download and zoom events into the host's
	/// page-count, navigate, zoom and loaded events.
	/// </summary>
	public class AxReportViewer : UserControl, ICrystalViewer
	{
		CRAXDRT.Report				m_report; 
		/// <summary>Report document holder<p>contains a reference to a real report document and the report file name</summary>
		private ReportDocumentHolder		m_reportDocHolder;

		/// <summary>Kernel (client-application specific access to data)<p>used here for getting current user-account information</summary>
		private KernelAx					kax;
		/// <summary>Document is changed<p>When trying to fill a reportdocument which has been changed, a new reportdocument must be created.<p>For better results, a new report document only is created when there is a changed report document.</summary>
		private bool				bDocChanged;
		/// <summary>Downloading RTF:....</summary>
		private bool				downloadRunning;
		/// <summary>Last page number is known<p>True when control knows, how many report pages are existing</summary>
		private	bool				lastPageKnown;

		/// <summary>Event for known last page number has been raised</summary>
		private	bool				lastPageKnown_Evt;
		/// <summary>Last page number should be located</summary>
		private bool				locateLastPage;
		/// <summary>Current PageNumber</summary>
		private int					currentPageNumber;
		/// <summary>First current LastPageNumber in case of lazy calculation of lastPageNumber</summary>
		private int					lastPageNumber;
		/// <summary>Zoom-Factor, 100 = 100%</summary>
		private	short				currentZoom;
		/// <summary>Zoom-Faktor, special setting: -1=NONE, 1=WHOLE-PAGE, 2=PAGE-WIDTH</summary>
		private short				specZoom;
		/// <summary>The filename of the actual datasource. Only used for preventing use of the same file as datasource and destination for crystal-reports, when changing report.</summary>
		private	string				reportSourceFile;

		private System.ComponentModel.IContainer components = null;
		AxCrystalActiveXReportViewerLib11_5.AxCrystalActiveXReportViewer crystalAXReportViewer;
		

		#region ActiveX
		/// <summary>
		/// Constructor for the designer<p>Objects of this class may not instantiated direct.
		/// </summary>
		[Obsolete("Nur für den Designer")]
		public AxReportViewer()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			User aUser = User.Current;
		}

		/// <summary>ReportViewer<p>Constructor: Be shure to define the context-kernel, this is required for Connection- and User- handling!</summary>
		public AxReportViewer(IKernel Kernel)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Without a current user the constructor stops here. The zoom, page and kernel fields
			// then keep their type defaults, and the inner viewer is not hidden.
			User aUser = User.Current;
			if (aUser == null)
				return;
			// Init-Values
			this.specZoom = -1;
			currentZoom = 100;	// default-value
			currentPageNumber = -1;
			lastPageNumber = -1;
			locateLastPage	= true;
			lastPageKnown = false;
			lastPageKnown_Evt = false;
			downloadRunning = true;

			bDocChanged = false;

			// Save the kernel on the context of a KernelAx Kernel-structure
			kax = Kernel as KernelAx;
			if (kax == null)
			{
				throw new ArgumentException("Parametertyp 'KernelAx' erwartet");
			}
			// Stays hidden until a valid report source is set. The ReportSource setter shows it
			// and docks it to fill.
			crystalAXReportViewer.Hide();				// When report source is set (< !null), report will be shown
			crystalAXReportViewer.Dock = DockStyle.None;
		}
		#endregion

		/// <summary>
		/// The finalizer only traces. Resources are released through Dispose.
		/// </summary>
		~AxReportViewer()
		{
			Trace.WriteLine(".dtor AxCrystal");
		}


		#region ICrystalViewer-Interface
		/// <summary>
		/// Type of the crytalreportviewer.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CRViewerType ViewerType
		{
			get
			{
				return CRViewerType.ActiveX;
			}
		}

		/// <summary>
		/// The property for the crystalreportviewer control to set the current ReportDocumentHolder used for displaying.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ReportDocumentHolder	ReportSource
		{
			get
			{
				return m_reportDocHolder;
			}
			set
			{
				Trace.WriteLine("AxReportViewer::set_ReportSource");
				// Anything that is not a CRAXDRT.Report clears the holder and hides the viewer
				// instead of throwing.
				if (value == null || value.ReportDoc == null || !(value.ReportDoc is CRAXDRT.Report))
				{
					m_reportDocHolder = null;
					this.crystalAXReportViewer.Hide();
					return;
				}

				m_reportDocHolder = value;
				// These flags are reset so the last-page event can fire again for the new
				// document.
				lastPageKnown = false;
				lastPageKnown_Evt = false;
				try
				{
					// Save (report-) filename in local var. Will be used to check wether Dataset and Destination-file
					// are the same (which is not allowed with Crystal Reports by default).
					reportSourceFile = value.FileName;
					if (value != null)
					{
						downloadRunning = true;
						m_report = value.ReportDoc as CRAXDRT.Report;
						Trace.WriteLine("Form Open");
					}
					// The page count is read before the viewer gets the report. If that read
					// fails, GetLPN returns false and DownloadFinished can still find the count
					// later.
					GetLPN();

					this.crystalAXReportViewer.ReportSource = (object)(CRAXDRT.Report)m_report;
					Trace.WriteLine("Form->View");
					crystalAXReportViewer.Show();
					if (this.crystalAXReportViewer.Dock != DockStyle.Fill)
						this.crystalAXReportViewer.Dock = DockStyle.Fill;
				}
				catch(Exception e)
				{
					Trace.WriteLine(e.Message, "EXC::ReportSource3");
					if (e.InnerException != null)
						Trace.WriteLine(e.InnerException.Message, "EXC::ReportSource3");
					m_reportDocHolder = null;
					this.crystalAXReportViewer.Hide();
				}
			}
		}

		/// <summary>
		/// DocChanged
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool DocChanged
		{
			set
			{
				bDocChanged = value;
				Trace.WriteLine("SET DocChanged", "%%%");
			}
			get
			{
				return bDocChanged;
			}
		}

		/// <summary>
		/// Find the last page yes or no.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool LocateLastPage
		{
			get
			{
				return locateLastPage;
			}
			set
			{
				locateLastPage = value;
			}
		}

		/// <summary>
		/// Property for the crystalreportviewer control to determine the current zoom level.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public short ZoomLevel
		{
			get
			{
				return currentZoom;
			}
			set
			{
				Trace.WriteLine("AxRV::ZoomLevel " + value.ToString(), "Prop");
				// Accepts 1 (whole page), 2 (page width) or 25 to 400 percent, and ignores any
				// other value. currentZoom is not set here; it follows the ZoomLevelChanged event.
				if (value == 1 || value == 2 || (value >= 25 && value <= 400))
				{
					if (value == 1 || value == 2)
						specZoom = value;
					else
						specZoom = -1;
					crystalAXReportViewer.Zoom(value);
				}
				Trace.WriteLine("Prop-Zoom: " + value.ToString());
			}
		}
		#endregion

		#region ActiveX-Properties
		/// <summary>
		/// Property for the crystalreportviewer control to determine the current zoom level.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public short ZoomLevel2
		{
			get
			{
				return this.specZoom;
			}
			set
			{
				specZoom = value;
			}
		}

		/// <summary>
		/// Property for the crystalreportviewer control to retrieve the header of the actual report
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ReportTitle
		{
			set
			{
				if (m_report != null)
					m_report.ReportTitle = value;
			}
			get
			{
				if (m_report == null)
					return "";
				return m_report.ReportTitle;
			}
		}
		#endregion

		#region ActiveX-Methods

		/// <summary>
		/// Return the current page number
		/// </summary>
		public int GetCurrentPageNumber()
		{
			return this.crystalAXReportViewer.GetCurrentPageNumber();
		}

		/// <summary>
		/// Returns the last page number when it is known, otherwise 0
		/// </summary>
		public int GetLastPageNumber()
		{
			// Returns 0 while the count is unknown. The value -1 is only used internally.
			if (lastPageKnown)
				return lastPageNumber;
			else
				return 0;
		}

		/// <summary>
		/// Reads the page count from the report's printing status and raises LastPageKnown_EH at
		/// most once per document, guarded by lastPageKnown_Evt. Any exception is swallowed and
		/// false is returned.
		/// </summary>
		private bool GetLPN()
		{
			try
			{
				lastPageNumber = m_report.PrintingStatus.NumberOfPages;
				Trace.WriteLine("NumOfPg: " + lastPageNumber.ToString());
				lastPageKnown = true;
				if (lastPageKnown && LastPageKnown_EH != null && !lastPageKnown_Evt)
				{
					lastPageKnown_Evt = true;
					Trace.WriteLine("Heureka LPN_Event");
					LastPageKnown_EH(EventArgs.Empty);
				}
				return true;
			}
			catch {}
			return false;
		}

		/// <summary>
		/// Refresh the viewer with the specified data
		/// </summary>
		public void RefreshReport(bool RefreshServerData)
		{
			// All page state is reset before RefreshEx so that the refreshed data can raise a new
			// last-page event.
			lastPageNumber = -1;	// Renew, if changed, dependends on filter-change
			currentPageNumber = -1;
			downloadRunning = true;
			lastPageKnown = false;
			lastPageKnown_Evt = false;

			crystalAXReportViewer.RefreshEx(RefreshServerData);
			GetLPN();
		}
		
		/// <summary>
		/// Sets the focus of the crystalreportviewer control
		/// </summary>
		public void SetFocus()
		{
			crystalAXReportViewer.Focus();
		}

		/// <summary>
		/// Show first page
		/// </summary>
		public void ShowFirstPage()
		{
			crystalAXReportViewer.ShowFirstPage();
		}

		/// <summary>
		/// Show previous page
		/// </summary>
		public void ShowPreviousPage()
		{
			crystalAXReportViewer.ShowPreviousPage();
		}

		/// <summary>
		/// Show next page
		/// </summary>
		public void ShowNextPage()
		{
			crystalAXReportViewer.ShowNextPage();
		}

		/// <summary>
		/// Show last page
		/// </summary>
		public void ShowLastPage()
		{
			crystalAXReportViewer.ShowLastPage();
		}

		/// <summary>
		/// Show page with specified number
		/// </summary>
		public void ShowNthPage(int pageNumber)
		{
			// The ActiveX call takes a 16-bit page number.
			crystalAXReportViewer.ShowNthPage((short)pageNumber);
		}

		/// <summary>
		/// View the report
		/// </summary>
		public void ViewReport()
		{
			crystalAXReportViewer.ViewReport();
			crystalAXReportViewer.Focus();
		}
		#endregion

		private void crystalAXReportViewer_DownloadStarted(object sender, AxCrystalActiveXReportViewerLib11_5._ICRViewerEvents_DownloadStartedEvent e)
		{
			downloadRunning = true;
			Trace.WriteLine("DownStart " + e.loadingType.ToString());
		}

		private void crystalAXReportViewer_DownloadFinished(object sender, AxCrystalActiveXReportViewerLib11_5._ICRViewerEvents_DownloadFinishedEvent e)
		{
			downloadRunning = false;
			Trace.WriteLine("DownFinish " + e.loadingType.ToString());

			if (!locateLastPage)
				return;
			// The count is asked for only when LocateLastPage is set. Otherwise it stays at
			// whatever GetLPN found.
			crystalAXReportViewer.GetLastPageNumber(out lastPageNumber, out lastPageKnown);
			Trace.WriteLine(lastPageKnown, "Heureka 1");

			// An unknown count is reported as well, with lastPageNumber set to -1. This path does
			// not set lastPageKnown_Evt, so it can be raised again.
			if (!lastPageKnown)
			{
				lastPageNumber = -1;
				if (LastPageKnown_EH != null)
					LastPageKnown_EH(EventArgs.Empty);
				return;
			}

			if (lastPageKnown && LastPageKnown_EH != null && !lastPageKnown_Evt)
			{
				lastPageKnown_Evt = true;
				Trace.WriteLine("Heureka LPN_Event");
				LastPageKnown_EH(EventArgs.Empty);
			}
		}

		private void crystalAXReportViewer_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// Get locked in keymodifer ctrl
			// Prior = Bl auf
			// Next = Bl ab
			if (e.Modifiers == Keys.Control)
			{
				if (e.KeyCode == Keys.Home)
					crystalAXReportViewer.ShowFirstPage();
				else if (e.KeyCode == Keys.Prior)
					crystalAXReportViewer.ShowPreviousPage();
				else if (e.KeyCode == Keys.Next)
					crystalAXReportViewer.ShowNextPage();
				else if (e.KeyCode == Keys.End)
					crystalAXReportViewer.ShowLastPage();
				else if (e.KeyCode == Keys.Multiply)
					ZoomLevel = 1;
				else if (e.KeyCode == Keys.Divide)
					ZoomLevel = 2;
				else if (e.KeyCode == Keys.Add || e.KeyCode == Keys.Oemplus)
				{
					specZoom = -1;
					// Rounds the current zoom down to a multiple of 5 before stepping by 10, e.g.
					// 123 becomes 120 and then 130. A step above 400 or below 25 is dropped.
					int newZoom = ((int)(currentZoom / 5) * 5) + 10;
					if (newZoom <= 400)
						ZoomLevel = (short)newZoom;
				}
				else if (e.KeyCode == Keys.Subtract || e.KeyCode == Keys.OemMinus)
				{
					specZoom = -1;
					int newZoom = ((int)(currentZoom / 5) * 5) - 10;
					if (newZoom >= 25)
						ZoomLevel = (short)newZoom;
				}
				else
					return;


				// Handled Ctrl keys are marked as input keys. Other Ctrl keys return early and
				// keep their default handling.
				e.IsInputKey = true;
			}
			else
			{
				// F8 without modifiers asks the host to move the focus.
				if (e.KeyData == Keys.F8)
				{
					if (ChangeFocus_EH != null)
						ChangeFocus_EH(EventArgs.Empty);
				}
			}
		}

		private void crystalAXReportViewer_ViewChanged(object sender, AxCrystalActiveXReportViewerLib11_5._ICRViewerEvents_ViewChangedEvent e)
		{
			Trace.WriteLine("ViewChanged");
		}

		private void crystalAXReportViewer_ZoomLevelChanged(object sender, AxCrystalActiveXReportViewerLib11_5._ICRViewerEvents_ZoomLevelChangedEvent e)
		{
			// Zoom events during a download are ignored, so zoom changes made while loading are
			// not reported.
			if(downloadRunning)
				return;
			// Which changes are important for us ?
			// 1. Zoom
			// 2. Page
			// 3. ReportSource
			// 4. Last PageNo
			// 5. new Source
			try
			{
				// Zoom and page are compared with the cached values only once the page count is
				// known. The old values go into the event args before the cache is updated.
				if(lastPageKnown)
				{
					if (currentZoom != e.zoomLevel)
					{
						if (ZoomLevelChanged_EH != null)
						{
							Trace.WriteLine("OZM: " + currentZoom.ToString() + " / CZM: " + e.zoomLevel.ToString(), "CRXI Event [Zoom]");
							ZoomLevelChanged_EH(new Zoom_EventArgs(currentZoom, e.zoomLevel));
							
						}
						currentZoom = e.zoomLevel;
					}
					int newPageNumber = crystalAXReportViewer.GetCurrentPageNumber();
					if (newPageNumber != currentPageNumber)
					{
						if (Navigate_EH != null)
						{
							Trace.WriteLine("OPN: " + currentPageNumber.ToString() + " / CPN: " + newPageNumber.ToString(), "CRXI Event [Navigate]");
							Navigate_EH(new NavigateEventArgs(currentPageNumber, newPageNumber));
						}
						currentPageNumber = newPageNumber;
					}
				}
				// CR_Loaded fires once for each time DocChanged is set, on the first zoom event
				// after the download has finished.
				if (bDocChanged)
				{
					bDocChanged = false;
					if (CR_Loaded != null)
						CR_Loaded(this, new EventArgs());
				}
				Trace.WriteLine(currentPageNumber.ToString() + " / " + lastPageNumber.ToString() + " / " + lastPageKnown.ToString(), "CRXI Page");
			}
			catch(Exception a)
			{
				Trace.WriteLine(a.Message, "CRXI EXC (Z)");
			}
		}

		public event ChangeFocus					ChangeFocus_EH;
		public event CRViewerEvents_Navigate		Navigate_EH;
		public event CRViewerEvents_LastPageKnown	LastPageKnown_EH;
		public event CRViewerEvents_ZoomLevelChanged ZoomLevelChanged_EH;
		public event EventHandler CR_Loaded;
		#region Vom Designer erzeugter Code

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion Vom Designer erzeugter Code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxReportViewer));
			this.crystalAXReportViewer = new AxCrystalActiveXReportViewerLib11_5.AxCrystalActiveXReportViewer();
			((System.ComponentModel.ISupportInitialize)(this.crystalAXReportViewer)).BeginInit();
			this.SuspendLayout();
			// 
			// crystalAXReportViewer
			// 
			this.crystalAXReportViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.crystalAXReportViewer.Enabled = true;
			this.crystalAXReportViewer.Location = new System.Drawing.Point(0, 0);
			this.crystalAXReportViewer.Margin = new System.Windows.Forms.Padding(0);
			this.crystalAXReportViewer.Name = "crystalAXReportViewer";
			this.crystalAXReportViewer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("crystalAXReportViewer.OcxState")));
			this.crystalAXReportViewer.Size = new System.Drawing.Size(545, 312);
			this.crystalAXReportViewer.TabIndex = 1;
			this.crystalAXReportViewer.TabStop = false;
			this.crystalAXReportViewer.UseWaitCursor = true;
			this.crystalAXReportViewer.ViewChanged += new AxCrystalActiveXReportViewerLib11_5._ICRViewerEvents_ViewChangedEventHandler(this.crystalAXReportViewer_ViewChanged);
			this.crystalAXReportViewer.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.crystalAXReportViewer_PreviewKeyDown);
			this.crystalAXReportViewer.DownloadStarted += new AxCrystalActiveXReportViewerLib11_5._ICRViewerEvents_DownloadStartedEventHandler(this.crystalAXReportViewer_DownloadStarted);
			this.crystalAXReportViewer.DownloadFinished += new AxCrystalActiveXReportViewerLib11_5._ICRViewerEvents_DownloadFinishedEventHandler(this.crystalAXReportViewer_DownloadFinished);
			this.crystalAXReportViewer.ZoomLevelChanged += new AxCrystalActiveXReportViewerLib11_5._ICRViewerEvents_ZoomLevelChangedEventHandler(this.crystalAXReportViewer_ZoomLevelChanged);
			// 
			// AxReportViewer
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.crystalAXReportViewer);
			this.Name = "AxReportViewer";
			this.Size = new System.Drawing.Size(545, 312);
			((System.ComponentModel.ISupportInitialize)(this.crystalAXReportViewer)).EndInit();
			this.ResumeLayout(false);

		}

		#region Interface ICrystalViewer

		/// <summary>
		/// The explicit implementation makes the interface's Focus return the result of
		/// Control.Focus.
		/// </summary>
		bool ICrystalViewer.Focus()
		{
			return base.Focus();
		}

		#endregion
	}
}
