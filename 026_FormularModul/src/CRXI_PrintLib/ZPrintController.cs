/*
 * Drives a PrintDocument through the Win32 spooler instead of a printer device context.
 * OnStartPrint opens the named printer and starts a RAW document, each page is wrapped in
 * StartPagePrinter and EndPagePrinter, and OnEndPrint ends or aborts the document and closes the
 * handle. Print runs a ZPrintDocument's begin-print event, page loop and end-print event in that
 * order, using nested finally blocks so the end steps still run when the page loop throws. The
 * handle hPrinter is shared state: the RAW helpers OpenRaw, StartRaw, SendBytesToPrinter and
 * CloseRaw use it as well and refuse to act while it is zero.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Reflection;
using System.Drawing.Printing;
using System.Diagnostics;

namespace CRXI_PrintLib {
    internal sealed class ZPrintController : PrintController {

        private static Type t_PrinterSettings = typeof(PrinterSettings);
        /// <summary>
        /// Reflects the non-public PrintDialogDisplayed instance property of PrinterSettings;
        /// CheckSecurity reads it and Print resets it. If the property is not found, GetProperty
        /// returns null and those reads throw NullReferenceException.
        /// </summary>
        private static PropertyInfo pi_DlgDisp = t_PrinterSettings.GetProperty("PrintDialogDisplayed", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Spooler handle from OpenPrinter; zero means no printer is open, which IsValid and the
        /// RAW helpers test for.
        /// </summary>
        private IntPtr hPrinter;
        /// <summary>
        /// DEVMODE handle from GetHdevmode, released with FreeHGlobal in OnEndPrint.
        /// </summary>
        private IntPtr modeHandle;
        /// <summary>
        /// Job id from StartDocPrinter; zero means the document did not start.
        /// </summary>
        private uint printJob;

        /// <summary>
        /// Measurement Graphics created in OnStartPrint, handed to every page and disposed in
        /// OnEndPrint.
        /// </summary>
        internal Graphics graphics;

        public ZPrintController() {
            this.hPrinter = IntPtr.Zero;
            this.modeHandle = IntPtr.Zero;
            this.graphics = null;
            this.printJob = 0;
        }

		/// <summary>
		/// Picks the permission to demand from the dialog flag: SafePrinting once a print dialog
		/// has been shown, otherwise DefaultPrinting for the default printer and AllPrinting for
		/// any other. A failed Demand throws SecurityException before the caller reaches any
		/// spooler call.
		/// </summary>
		private void CheckSecurity(PrintDocument document) {
			if ((bool)pi_DlgDisp.GetValue(document.PrinterSettings, null)) {
				IntSecurity.SafePrinting.Demand();// first time a dialog could be shown to get the printersettings
			}
			else {
				// second and further calls, SafePrinting if default printer is used, AllPrinting if other printer is used
				if (document.PrinterSettings.IsDefaultPrinter) {
					IntSecurity.DefaultPrinting.Demand();
				}
				else {
					IntSecurity.AllPrinting.Demand();
				}
			}
		}

        // This method is called before printing starts.
        // Opens the printer and starts a raw print job.

        public override void OnStartPrint(PrintDocument document, PrintEventArgs e) {
			this.CheckSecurity(document);
            this.graphics = document.PrinterSettings.CreateMeasurementGraphics();
            this.modeHandle = document.PrinterSettings.GetHdevmode(document.DefaultPageSettings);
            // Win32Exception with no argument takes the last Win32 error set by the failed
            // OpenPrinter.
            if (!PrinterSupport.OpenPrinter(document.PrinterSettings.PrinterName, out this.hPrinter, 0)) {
                throw new Win32Exception();
            }
            // The Assert stops the permission stack walk for printing and unmanaged code for the
            // rest of this method, so the spooler calls below succeed for partially trusted
            // callers.
            IntSecurity.AllPrintingAndUnmanagedCode.Assert();
            try {
                if (!document.PrinterSettings.IsValid) {
                    throw new InvalidPrinterException(document.PrinterSettings);
                }
                int cbNeeded;
                // Called with a null buffer and size 0, GetPrinter only reports in cbNeeded how
                // many bytes the level-2 PRINTER_INFO_2 needs.
                PrinterSupport.GetPrinter(this.hPrinter, 2, IntPtr.Zero, 0, out cbNeeded);
                if (cbNeeded <= 0) {
                    throw new Exception("Unable to allocate memory");
                }
                IntPtr pAddr = Marshal.AllocHGlobal(cbNeeded);
                int num2 = 0;
                // The second call fills the buffer; its bool result is turned into an int so that
                // zero means failure.
                int num3 = Convert.ToInt32(PrinterSupport.GetPrinter(this.hPrinter, 2, pAddr, cbNeeded, out num2));
                if (num3 == 0) {
                    int lastWin32Error = Marshal.GetLastWin32Error();
                    throw new Win32Exception(lastWin32Error);
                }
                // The structure is marshaled while the buffer is still allocated, because its
                // string fields point into that buffer.
                PRINTER_INFO_2 printer_info_ = (PRINTER_INFO_2)Marshal.PtrToStructure(pAddr, typeof(PRINTER_INFO_2));
                Marshal.FreeHGlobal(pAddr);
                // num3 is reused as the DOC_INFO level, 1, passed to StartDocPrinter.
                num3 = 1;
                PrinterSupport.DOC_INFO_1 structure = new PrinterSupport.DOC_INFO_1();
                structure.pDocName = document.DocumentName;
                if (document.PrinterSettings.PrintToFile) {
                    // The print file name is sent when printing to file and null otherwise, so
                    // the spooler chooses the destination.
                    structure.pOutputFile = document.PrinterSettings.PrintFileName;
                }
                else {
                    structure.pOutputFile = null;
                }
                structure.pDataType = "RAW";
                this.printJob = PrinterSupport.StartDocPrinter(this.hPrinter, num3, ref structure);
                // printJob is unsigned, so this test only catches a job id of zero.
                if (this.printJob <= 0) {
                    throw new Win32Exception();
                }
            }
            catch {
                // Any failure after OpenPrinter closes and zeroes the handle before rethrowing, so
                // IsValid then reports false and the RAW helpers refuse to write.
                PrinterSupport.ClosePrinter(this.hPrinter);
                this.hPrinter = IntPtr.Zero;
                throw;
            }
        }

        // This method is called at the start of each page.
        // Starts a page on the printer and returns the measurement Graphics object.

        public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e) {
			this.CheckSecurity(document);
			IntSecurity.AllPrintingAndUnmanagedCode.Assert();
            if (!PrinterSupport.StartPagePrinter(this.hPrinter)) {
                throw new Win32Exception();
            }
            // Every page gets the same measurement Graphics that CreatePrintPageEvent already
            // placed in the event arguments.
            return this.graphics;
        }

        // This method is called at the end of each page.

        public override void OnEndPage(PrintDocument document, PrintPageEventArgs e) {
            this.CheckSecurity(document);
            IntSecurity.UnmanagedCode.Assert();
            if (!PrinterSupport.EndPagePrinter(this.hPrinter)) {
                throw new Win32Exception();
            }
            CodeAccessPermission.RevertAssert();
        }

        // This method is called when the document is finished printing or 
        // if there was an exception thrown anywhere in the controller.
        // Used to clean up the state prior to the next print job.

        public override void OnEndPrint(PrintDocument document, PrintEventArgs e) {
			this.CheckSecurity(document);
			IntSecurity.UnmanagedCode.Assert();
            // Graphics and DEVMODE are released before the spooler calls, so they are freed even
            // if AbortPrinter or EndDocPrinter throws.
            if (this.graphics != null) {
                this.graphics.Dispose();
                this.graphics = null;
            }
            if (this.modeHandle != IntPtr.Zero) {
                Marshal.FreeHGlobal(this.modeHandle);
                this.modeHandle = IntPtr.Zero;
            }
            // A cancelled run deletes the spooled job with AbortPrinter; otherwise EndDocPrinter
            // finishes it.
            if (e.Cancel) {
                if (!PrinterSupport.AbortPrinter(this.hPrinter)) {
                    throw new Win32Exception();
                }
            }
            else {
                if (!PrinterSupport.EndDocPrinter(this.hPrinter)) {
                    throw new Win32Exception();
                }
            }

            // The handle is closed after both abort and normal end, and hPrinter is reset to
            // zero here.
            IntPtr closingHandle = this.hPrinter;
            // hPrinter is cleared before ClosePrinter, so even a failing close leaves the
            // controller with no open handle.
            this.hPrinter = IntPtr.Zero;
            if (!PrinterSupport.ClosePrinter(closingHandle)) {
                throw new Win32Exception();
            }
            CodeAccessPermission.RevertAssert();
        }

        internal void Print(ZPrintDocument document) {
            IntSecurity.SafePrinting.Demand();
            PrintEventArgs e = new PrintEventArgs();
            document._OnBeginPrint(e);
            if (!e.Cancel) {
                this.OnStartPrint(document, e);
                // Starts as true so that, if PrintLoop throws before returning, the end step
                // treats the run as cancelled and aborts the job.
                bool flag = true;
                try {
                    flag = this.PrintLoop(document);
                }
                finally {
                    try {
                        try {
                            document._OnEndPrint(e);
                            // A cancel from the page loop or from the end-print handler makes
                            // OnEndPrint take the AbortPrinter branch.
                            e.Cancel = flag | e.Cancel;
                        }
                        finally {
                            this.OnEndPrint(document, e);
                        }
                    }
                    finally {
                        // For callers without AllPrinting the dialog flag is cleared, so the next
                        // CheckSecurity uses the default-printer or other-printer branch.
                        if (!IntSecurity.HasPermission(IntSecurity.AllPrinting)) {
                            IntSecurity.AllPrinting.Assert();
                            pi_DlgDisp.SetValue(document.PrinterSettings, false, null);
                        }
                    }
                }
            }
        }

        private PrintPageEventArgs CreatePrintPageEvent(PageSettings pageSettings) {
            IntSecurity.AllPrintingAndUnmanagedCode.Assert();
            // Page bounds are fixed at 1000 by 1500 whatever paper the page settings name; margins
            // are cut from them, e.g. margins of 100 on every side give Rectangle(100, 100, 800,
            // 1300).
            Rectangle rect = new Rectangle(0, 0, 1000, 1500);
            Rectangle marginBounds = new Rectangle(pageSettings.Margins.Left, pageSettings.Margins.Top, rect.Width - (pageSettings.Margins.Left + pageSettings.Margins.Right), rect.Height - (pageSettings.Margins.Top + pageSettings.Margins.Bottom));
            return new PrintPageEventArgs(this.graphics, marginBounds, rect, pageSettings);
        }

        /// <summary>
        /// Returns true when QueryPageSettings or the page handler cancels, false when HasMorePages
        /// runs out. The same QueryPageSettingsEventArgs is reused for each page, so settings
        /// changed for one page carry into the next, and it starts from a clone so the document's
        /// defaults are not altered.
        /// </summary>
        private bool PrintLoop(ZPrintDocument document) {
            QueryPageSettingsEventArgs e = new QueryPageSettingsEventArgs((PageSettings)document.DefaultPageSettings.Clone() );
            PrintPageEventArgs args;
            do {
                document._OnQueryPageSettings(e);
                if (e.Cancel) {
                    return true;
                }
                args = this.CreatePrintPageEvent(e.PageSettings);
                this.OnStartPage(document, args);
                document._OnPrintPage(args);
                this.OnEndPage(document, args);
                // Cancel is checked only after OnEndPage, so a started page is always ended first.
                if (args.Cancel) {
                    return true;
                }
            }
            while (args.HasMorePages);
            return false;
        }

        // This Function should be called to send data directly to the printer

		internal bool SendBytesToPrinter(byte[] byteArray, int dwCount) {
			// Needs an open handle; otherwise returns false without copying anything.
			if (this.hPrinter == IntPtr.Zero)	
				return false;
			int dwWritten = 0;
			bool success = false;					// Assume failure unless you specifically succeed.
			IntPtr pUnmanagedBytes = Marshal.AllocHGlobal(dwCount);
			// dwCount must not exceed the array length, or Marshal.Copy throws before WritePrinter
			// runs.
			Marshal.Copy(byteArray, 0, pUnmanagedBytes, dwCount);
			success = PrinterSupport.WritePrinter(this.hPrinter, pUnmanagedBytes, dwCount, out dwWritten);
			if (!success) { 
				int dw = Marshal.GetLastWin32Error(); }
			Marshal.FreeHGlobal(pUnmanagedBytes);
			return success;
		}

		public bool IsValid {
			get { return (this.hPrinter != IntPtr.Zero); }
		}

		/// <summary>
		/// First step of the RAW path, followed by StartRaw, any number of SendBytesToPrinter calls
		/// and CloseRaw; returns the OpenPrinter success flag and stores the handle.
		/// </summary>
		public bool OpenRaw(string PrinterName) {
			return PrinterSupport.OpenPrinter(PrinterName, out this.hPrinter, 0);
		}

		internal bool StartRaw(string DocumentName) {
			if (this.hPrinter == IntPtr.Zero)	return false;
			PrinterSupport.DOC_INFO_1 di = new PrinterSupport.DOC_INFO_1();
			di.pDocName = DocumentName;
			di.pOutputFile = null;
			di.pDataType = "RAW";
			// A null output file lets the spooler send the job to the printer's own port, and the
			// page started below is the one CloseRaw ends.
			this.printJob = PrinterSupport.StartDocPrinter(this.hPrinter, 1, ref di);
			if (this.printJob > 0) {
				PrinterSupport.StartPagePrinter(this.hPrinter);
				return true;
			}
			return false;
		}

		public bool CloseRaw(bool Cancel) {
			// Returns true when nothing is open. Otherwise it ends the page and document, or
			// aborts, then closes; any failure is traced and gives false, and hPrinter is zeroed
			// in every case.
			if (this.hPrinter == IntPtr.Zero)	return true;
			try {
				if (Cancel) {
					if (!PrinterSupport.AbortPrinter(this.hPrinter)) {
						throw new Exception("AbortPrinter");
					}
				}
				else {
					PrinterSupport.EndPagePrinter(this.hPrinter);
					if (!PrinterSupport.EndDocPrinter(this.hPrinter)) {
						throw new Exception("EndDocPrinter");
					}
				}
				if (!PrinterSupport.ClosePrinter(this.hPrinter)) {
					throw new Exception("ClosePrinter");
				}
				return true;
			}
			catch (Exception exc) {
			    Trace.WriteLine(exc.Message, "CloseRaw");
				return false;
			}
			finally {
				this.hPrinter = IntPtr.Zero;
			}
		}

	}
}
