// Stand-in for AxCrystalActiveXReportViewerLib11_5 (the Windows Forms wrapper of the Crystal Reports ActiveX
// viewer, which no registry serves): a plain Windows Forms control that shows the pages of a stand-in
// CRAXDRT.Report (the data the program handed it, as text pages) with paging and zoom.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AxCrystalActiveXReportViewerLib11_5
{
	/// <summary>Daten des Ereignisses "Laden begonnen".</summary>
	public class _ICRViewerEvents_DownloadStartedEvent
	{
		public int loadingType;

		public _ICRViewerEvents_DownloadStartedEvent(int loadingType)
		{
			this.loadingType = loadingType;
		}
	}

	/// <summary>Daten des Ereignisses "Laden beendet".</summary>
	public class _ICRViewerEvents_DownloadFinishedEvent
	{
		public int loadingType;

		public _ICRViewerEvents_DownloadFinishedEvent(int loadingType)
		{
			this.loadingType = loadingType;
		}
	}

	/// <summary>Daten des Ereignisses "Ansicht geändert".</summary>
	public class _ICRViewerEvents_ViewChangedEvent
	{
		public int oldViewIndex;
		public int newViewIndex;

		public _ICRViewerEvents_ViewChangedEvent(int oldViewIndex, int newViewIndex)
		{
			this.oldViewIndex = oldViewIndex;
			this.newViewIndex = newViewIndex;
		}
	}

	/// <summary>Daten des Ereignisses "Zoom geändert".</summary>
	public class _ICRViewerEvents_ZoomLevelChangedEvent
	{
		public short zoomLevel;

		public _ICRViewerEvents_ZoomLevelChangedEvent(short zoomLevel)
		{
			this.zoomLevel = zoomLevel;
		}
	}

	public delegate void _ICRViewerEvents_DownloadStartedEventHandler(object sender, _ICRViewerEvents_DownloadStartedEvent e);
	public delegate void _ICRViewerEvents_DownloadFinishedEventHandler(object sender, _ICRViewerEvents_DownloadFinishedEvent e);
	public delegate void _ICRViewerEvents_ViewChangedEventHandler(object sender, _ICRViewerEvents_ViewChangedEvent e);
	public delegate void _ICRViewerEvents_ZoomLevelChangedEventHandler(object sender, _ICRViewerEvents_ZoomLevelChangedEvent e);

	/// <summary>
	/// Berichtsansicht: zeigt die Seiten eines Berichts, blättert und zoomt.
	/// </summary>
	public class AxCrystalActiveXReportViewer : Control
	{
		/// <summary>Zoomstufe 1: ganze Seite, 2: Seitenbreite, sonst Prozent.</summary>
		private short zoom = 100;
		private int seite = 1;
		private object reportSource;
		private CrystalDecisions.Shared.BerichtSeiten seiten;
		private int seitenzahl = 1;

		public event _ICRViewerEvents_DownloadStartedEventHandler DownloadStarted;
		public event _ICRViewerEvents_DownloadFinishedEventHandler DownloadFinished;
		public event _ICRViewerEvents_ViewChangedEventHandler ViewChanged;
		public event _ICRViewerEvents_ZoomLevelChangedEventHandler ZoomLevelChanged;

		public AxCrystalActiveXReportViewer()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			BackColor = SystemColors.AppWorkspace;
		}

		/// <summary>Gespeicherter Zustand des ActiveX-Steuerelements (wird nicht gebraucht).</summary>
		public AxHost.State OcxState { get; set; }

		/// <summary>Der angezeigte Bericht (CRAXDRT.Report).</summary>
		public object ReportSource
		{
			get { return reportSource; }
			set
			{
				reportSource = value;
				seite = 1;
				seiten = null;
			}
		}

		/// <summary>Baut die Seiten des Berichts auf und zeigt die erste.</summary>
		public void ViewReport()
		{
			if (DownloadStarted != null)
				DownloadStarted(this, new _ICRViewerEvents_DownloadStartedEvent(0));
			Aufbereiten();
			seite = 1;
			Invalidate();
			if (DownloadFinished != null)
				DownloadFinished(this, new _ICRViewerEvents_DownloadFinishedEvent(0));
			if (ViewChanged != null)
				ViewChanged(this, new _ICRViewerEvents_ViewChangedEvent(0, 0));
		}

		/// <summary>Liest die Daten neu und zeigt sie wieder an.</summary>
		public void RefreshEx(bool refreshServerData)
		{
			ViewReport();
		}

		private void Aufbereiten()
		{
			CRAXDRT.Report r = reportSource as CRAXDRT.Report;
			if (r == null)
			{
				seiten = null;
				seitenzahl = 1;
				return;
			}
			seiten = new CrystalDecisions.Shared.BerichtSeiten(r.AktuellerInhalt());
			seitenzahl = seiten.SeitenzahlA4();
		}

		public int GetCurrentPageNumber()
		{
			return seite;
		}

		public void GetLastPageNumber(out int lastPageNumber, out bool lastPageKnown)
		{
			if (seiten == null)
				Aufbereiten();
			lastPageNumber = seitenzahl;
			lastPageKnown = true;
		}

		private void ZeigeSeite(int neueSeite)
		{
			if (seiten == null)
				Aufbereiten();
			neueSeite = Math.Max(1, Math.Min(seitenzahl, neueSeite));
			if (neueSeite == seite)
				return;
			seite = neueSeite;
			Invalidate();
			// Die Ansicht meldet einen Seitenwechsel wie einen Zoomwechsel: die Aufrufer fragen dann die Seite ab.
			if (ZoomLevelChanged != null)
				ZoomLevelChanged(this, new _ICRViewerEvents_ZoomLevelChangedEvent(zoom));
		}

		public void ShowFirstPage()
		{
			ZeigeSeite(1);
		}

		public void ShowLastPage()
		{
			ZeigeSeite(seitenzahl);
		}

		public void ShowNextPage()
		{
			ZeigeSeite(seite + 1);
		}

		public void ShowPreviousPage()
		{
			ZeigeSeite(seite - 1);
		}

		public void ShowNthPage(short pageNumber)
		{
			ZeigeSeite(pageNumber);
		}

		/// <summary>Zoom: 1 ganze Seite, 2 Seitenbreite, 25..400 Prozent.</summary>
		public void Zoom(short zoomLevel)
		{
			zoom = zoomLevel;
			Invalidate();
			if (ZoomLevelChanged != null)
				ZoomLevelChanged(this, new _ICRViewerEvents_ZoomLevelChangedEvent(zoom));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// A4 in 1/100 Zoll: 827 x 1169.
			const float breite = 827f, hoehe = 1169f;
			float faktor;
			if (zoom == 1)
				faktor = Math.Min((ClientSize.Width - 20) / breite, (ClientSize.Height - 20) / hoehe);
			else if (zoom == 2)
				faktor = (ClientSize.Width - 20) / breite;
			else
				faktor = zoom / 100f * e.Graphics.DpiX / 100f;
			if (faktor <= 0)
				return;
			e.Graphics.TranslateTransform(10, 10);
			e.Graphics.ScaleTransform(faktor, faktor);
			e.Graphics.PageUnit = GraphicsUnit.Pixel;
			e.Graphics.FillRectangle(Brushes.White, 0, 0, breite, hoehe);
			e.Graphics.DrawRectangle(Pens.Gray, 0, 0, breite, hoehe);
			if (seiten != null)
				seiten.Zeichne(e.Graphics, new Rectangle(100, 100, (int)breite - 200, (int)hoehe - 200), seite);
		}
	}
}
