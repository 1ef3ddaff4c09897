/*
 * Turns events of the ActiveX Crystal viewer into this control's own notifications, and handles
 * keys for paging and zoom. Download start and finish toggle downloadRunning. After a download,
 * the page count is read when lastPageKnown lookup is on. Later zoom events are where zoom and
 * page changes are compared with the stored values and reported. A pending DocChanged request is
 * turned into one CR_Loaded call there too. The key handler pages and zooms through the same
 * viewer and the ZoomLevel property.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using CRAXDRT;
using AxCrystalActiveXReportViewerLib11_5;

namespace FormularModul
{
	/// <summary>
	/// Signature of the focus notification, which the key handler raises when F8 is pressed.
	/// </summary>
	public delegate void ChangeFocus(System.EventArgs e);

	/// <summary>
	/// Signature of the page-change notification; its argument carries the previous and the new
	/// page number.
	/// </summary>
	public delegate void CRViewerEvents_Navigate(NavigateEventArgs oEvent);
	partial class AxReportViewer
	{
		#region Viewer Events
		/// <summary>
		/// Marks a download as running, so the zoom handler drops viewer events until it finishes.
		/// </summary>
		private void crystalAXReportViewer_DownloadStarted(object sender, _ICRViewerEvents_DownloadStartedEvent e)
		{
			downloadRunning = true;
			Trace.WriteLine("DownStart " + e.loadingType.ToString());
		}
		private void crystalAXReportViewer_DownloadFinished(object sender, _ICRViewerEvents_DownloadFinishedEvent e)
		{
			downloadRunning = false;
			Trace.WriteLine("DownFinish " + e.loadingType.ToString());
			// Only when LocateLastPage is on (the kernel constructor turns it on) is the viewer
			// asked for the last page after each download.
			if (locateLastPage)
			{
				crystalAXReportViewer.GetLastPageNumber(out lastPageNumber, out lastPageKnown);
				Trace.WriteLine(lastPageKnown, "Heureka 1");
				if (!lastPageKnown)
				{
					// An unknown last page is stored as -1 and reported on every finished
					// download, without setting the once-only flag.
					lastPageNumber = -1;
					if (LastPageKnownEvent != null)
						LastPageKnownEvent(EventArgs.Empty);
					return;
				}
				// lastPageKnown_Evt makes the known-page notification fire once per loaded report;
				// RefreshReport and the ReportSource setter clear it again.
				if ((lastPageKnown) && (LastPageKnownEvent != null) && (!lastPageKnown_Evt))
				{
					lastPageKnown_Evt = true;
					Trace.WriteLine("Heureka LPN_Event");
					LastPageKnownEvent(EventArgs.Empty);
				}
			}
		}
        private void crystalAXReportViewer_ZoomLevelChanged(object sender, _ICRViewerEvents_ZoomLevelChangedEvent e)
        {
            // Zoom events that arrive during a download are dropped entirely, including the
            // CR_Loaded check below.
            if (downloadRunning)
                return;
			try
			{
				// Zoom and page are tracked only once the page count is known. Each change is
				// reported with the stored old value and the new one, then stored, so a repeat
				// with equal values raises nothing.
				if (lastPageKnown)
				{
					if (currentZoom != e.zoomLevel)
					{
						if (ZoomLevelChangedEvent != null)
						{
							Trace.WriteLine("OZM: " + currentZoom + " / CZM: " + e.zoomLevel, "CRXI Event [Zoom]");
							ZoomLevelChangedEvent(new ZoomEventArgs(currentZoom, e.zoomLevel));
						}
						currentZoom = e.zoomLevel;
					}

					// Page changes are found by reading the viewer's current page, so a navigation
					// is reported only when this handler runs.
					int temp = crystalAXReportViewer.GetCurrentPageNumber();
					if (temp != currentPageNumber)
					{
						if (NavigateEvent != null)
						{
							Trace.WriteLine("OPN: " + currentPageNumber + " / CPN: " + temp, "CRXI Event [Navigate]");
							NavigateEvent(new NavigateEventArgs(currentPageNumber, temp));
						}
						currentPageNumber = temp;
					}
				}
				// The flag is cleared before CR_Loaded is raised, so each DocChanged request gives
				// one call.
				if (bDocChanged)
				{
					bDocChanged = false;
					if (ch_loaded != null)
						ch_loaded(this, new EventArgs());
				}
				Trace.WriteLine(currentPageNumber + " / " + lastPageNumber + " / " + lastPageKnown, "CRXI Page");
			}
			catch( Exception exc)
			{
				Trace.WriteLine(exc.Message, "CRXI EXC (Z)");
			}
        }

        private void crystalAXReportViewer_ViewChanged(object sender, _ICRViewerEvents_ViewChangedEvent e)
        {
            Trace.WriteLine("ViewChanged");
        }
		#endregion
		#region KeyDown - Ersatzimplementierung von CR
		/// <summary>
		/// Behandelt Strg-Tastenkombinationen zum Blättern und Zoomen sowie die Taste F8.
		/// </summary>
		private void crystalAXReportViewer_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// Only plain Ctrl combinations match; Ctrl together with Shift or Alt is not handled
			// here.
			if ((e.Modifiers == Keys.Control))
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
				else if ((e.KeyCode == Keys.Add) || (e.KeyCode == Keys.Oemplus))
				{
					specZoom = -1;
					// Rounds the current zoom down to a multiple of 5 and steps by 10: 103 becomes
					// 110 on plus and 90 on minus. A step beyond 400 or below 25 is ignored.
					int zm = currentZoom / 5 * 5 + 10;
					if (zm <= 400)
						ZoomLevel = (short)zm;
				}
				else if ((e.KeyCode == Keys.Subtract) || (e.KeyCode == Keys.OemMinus))
				{
					specZoom = -1;
					int zm = currentZoom / 5 * 5 - 10;
					if (zm >= 25)
						ZoomLevel = (short)zm;
				}
				else
					return;
				// Marks the handled key as input for the control; other Ctrl keys returned above
				// and stay unmarked.
				e.IsInputKey = true;
			}
			// Only F8 with no modifier raises ChangeFocus_EH.
			if ((e.KeyData == Keys.F8) && (ChangeFocusEvent != null))
				ChangeFocusEvent(EventArgs.Empty);
		}
		#endregion
		#region Reset der Basisimplementierung aus den IKernel-Methoden...
		/// <summary>
		/// The interface's Focus focuses this control itself, while SetFocus focuses the inner
		/// viewer.
		/// </summary>
		bool ICrystalViewer.Focus()
		{
			return base.Focus();
		}
		#endregion
	}
}
