/*
 * Loads Crystal Reports form files that are stored in the database as blobs, which may be
 * bzip2-compressed, keeps a copy in a per-user cache folder, and prints or faxes them through
 * derived kernels that supply the viewer-specific loading, preparation and printing. Data flows
 * from LoadDataFromCacheEx, which prefers a cache file named after form ID, timestamp and version
 * and falls back to the database. It then goes into LoadFormularFromArray, which decompresses and
 * validates the blob and hands a temporary file to the abstract LoadFormularFromFile. StdPrint and
 * QuickPrint collect printer parameters from the DruckerParam table or from a dialog, show a wait
 * window and pass control to PrintIt, which chooses needle-printer output or the derived
 * PrintToPrinter. Load methods leave their outcome in error_code and lastTimestamp for later calls
 * to read, so QuickPrint must run LoadPrinterParamsQuick before it looks at error_code.
 */
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Data;
using System.IO;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using WindowsControlLibrary.Mandanten;
using WindowsControlLibrary;

namespace FormularModul
{
	/// <summary>
	/// Das FormBase kernel. Liest Formularblobs ein, bearbeitet diese und zeigt
	/// sie im AxViewer an.
	/// </summary>
	public abstract partial class KernelBase
	{
		#region Construction and Destruction

		protected static readonly double f_margin = 5.669291338582678;
		/// <summary>
		/// Reciprocal of f_margin, fixed when the type is initialized.
		/// </summary>
		protected static readonly double f_i_mrgn = 1.0/f_margin;

		/// <summary>
		/// Set by CheckLoggingMode in each constructor but static, so the kernel constructed last
		/// decides tracing for all kernels.
		/// </summary>
		protected static bool logKernelBase = false;
		/// <summary>
		/// Passed as the trace category of every method-entry WriteLineIf message.
		/// </summary>
		private const string logSeperator = "|\\/|";
		/// <summary>
		/// Assigned only in the static constructor; stays false when the fax license cannot be
		/// opened or opening it throws.
		/// </summary>
		static readonly bool faxLizenz = false;

		DateTime tick1;
		private bool previewMode;

		/// <summary>
		/// Wait window shown while printing; WartefensterAusblenden sets it to null so the finally
		/// blocks of StdPrint and QuickPrint do not close it a second time.
		/// </summary>
		protected warteWin wawi;

		/// <summary>
		/// May be null; then dbConn, query and the column ordinals stay unset and every database
		/// method here fails on first use.
		/// </summary>
		Benutzerverwaltung.User user;
		/// <summary>
		/// Prefix for LoadFormularFromDB, to which the ID is appended; its table depends on which
		/// constructor ran.
		/// </summary>
		string query;
		protected DB_Connection dbConn;
		protected bool loginTableOK;	
		
		/// <summary>
		/// Per-user cache folder ending in a backslash, so cache file names are appended directly.
		/// </summary>
		private static string cachePath = Benutzerverwaltung.User.AppDataPath + "\\Cache\\";

		#region Parameters
		/// <summary>
		/// Timestamp and version read by LoadDataFromCacheEx(int); LoadFormular with an out
		/// timestamp hands lastTimestamp back to its caller.
		/// </summary>
		DateTime lastTimestamp;
		int nVersion;
		/// <summary>
		/// Column ordinals looked up once in the constructor and used to index rows in
		/// LoadFormularFromDB and the LoadFormularFromFile methods; in the sub-report constructor
		/// several are 0, which is the ordinal of the first column.
		/// </summary>
		int iFormularID;
		int iFormularGrpID;
		int iName;
		int iFilename;
		int iMatchcode;
		int iBlobDaten;
		int iTimestamp;
		int iVersion;
		#endregion Parameters

		/// <summary>
		/// Outcome of the last quick or normal printer-parameter lookup: UNKNOWN_ERROR while it
		/// runs, then OK, NO_DATA or UNKNOWN_PRINTER.
		/// </summary>
		protected FormularModul.EC error_code;
		private FormularModul.CRViewerType crViewerType;


		/// <summary>
		/// Runs once before the type is first used; any exception thrown here, including the
		/// BadImageFormatException below, reaches callers as a TypeInitializationException and the
		/// type stays unusable.
		/// </summary>
		static KernelBase()
		{
			new System.Security.Permissions.FileIOPermission(
				System.Security.Permissions.FileIOPermissionAccess.Read |
				System.Security.Permissions.FileIOPermissionAccess.Write, cachePath);

			// Creates the cache folder so SaveDataToCache can write into it without checking.
			if(!Directory.Exists(cachePath))
				Directory.CreateDirectory(cachePath);

			// wenn dies geändert wird, braucht ein Kunde unbedingt eine neue Lizenz!

			bool valid = false;
			try
			{
				string exeName = Path.GetFileNameWithoutExtension(System.Windows.Forms.Application.ExecutablePath);
				// Looks among the loaded assemblies for the one whose name equals the executable's
				// file name, compared case-insensitively; if none matches, valid stays false.
				foreach(System.Reflection.Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
				{
					System.Reflection.AssemblyName asmName = asm.GetName();
					if(string.Compare(asmName.Name, exeName, true) == 0)
					{
						// Takes the first 11 characters of the Base64 form of the public key token
						// and compares them with a fixed string. An 8-byte token gives 12 Base64
						// characters, so the prefix fits; an assembly without a token makes the
						// conversion or Substring throw, which the catch turns into false.
						valid = (Convert.ToBase64String(asmName.GetPublicKeyToken()).Substring(0, 11).CompareTo("xej3iH2Wpj0") == 0);
						break;
					}
				}
			}
			catch
			{
				valid = false;
			}
			// Stops type initialization when the executable did not pass the check.
			if(!valid)
				throw new System.BadImageFormatException();


			CallaTia.Lizenz mod;
			try
			{
				// Only tests whether the fax license can be opened and closes it at once; the
				// result is kept in faxLizenz.
				mod = CallaTia.Lizenzen.OpenLicense(CallaTia.LizenzTyp.FormularmodulFax);
				if(mod != null)
				{
					faxLizenz = true;
					CallaTia.Lizenzen.CloseLicense(mod);
				}
			}
			catch(Exception exc)
			{
				// License errors are only traced, so a failing fax license lookup does not stop
				// type initialization.
				System.Diagnostics.Trace.WriteLine(exc.Message, "KernelBase::cctor");
			}
		}

		/// <summary>
		/// Returned through Warnings; nothing in this class adds to it.
		/// </summary>
		protected string warnings = "";
		/// <summary>
		/// Holds the control-code string that PrintIt last got from SearchControlCodes.
		/// </summary>
		private string CC_String = "";

		protected char[] cc_skip = new char[] { '.', '?', '$', '@' };

		#endregion

		#region Construction and Destruction

		internal KernelBase(Benutzerverwaltung.User user, FormularModul.CRViewerType ViewerType)
		{
			this.user = user;
			crViewerType = ViewerType;
			CheckLoggingMode();
			if(user != null)
			{
				dbConn = user.Datenbankverbindung;
				query = "SELECT * FROM formulare WHERE FormularID=";

				// WHERE FALSE returns no rows; the table is built only so the column ordinals of
				// formulare can be looked up by name.
				ZephirDataTable ztable = new ZephirDataTable(dbConn, "SELECT * FROM formulare WHERE FALSE");
				iFormularID = ztable.GetOrdinal("FormularID");
				iFormularGrpID = ztable.GetOrdinal("FormularGrpID");
				iName = ztable.GetOrdinal("aName");
				iFilename = ztable.GetOrdinal("aFilename");
				iMatchcode = ztable.GetOrdinal("aMatchcode");
				iBlobDaten = ztable.GetOrdinal("blobDaten");
				iTimestamp = ztable.GetOrdinal("Timestamp");
				iVersion = ztable.GetOrdinal("Version");
			}
		}

		/// <summary>
		/// Overload for sub-report storage; bFormulartor only selects it and is never read.
		/// Ordinals come from formulartor_subrpt, and the group, timestamp, version and matchcode
		/// ordinals are left at 0.
		/// </summary>
		internal KernelBase(Benutzerverwaltung.User user, FormularModul.CRViewerType ViewerType, bool bFormulartor)
		{
			this.user = user;
			crViewerType = ViewerType;
			CheckLoggingMode();
			if(user != null)
			{
				dbConn = user.Datenbankverbindung;
				query = "SELECT * FROM formulartor_subrpt WHERE SubRptID=";

				ZephirDataTable ztable = new ZephirDataTable(dbConn, "SELECT * FROM formulartor_subrpt WHERE FALSE");
				iFormularID = ztable.GetOrdinal("SubRptID");
				iFormularGrpID = 0;
				iName = ztable.GetOrdinal("aName");
				iFilename = ztable.GetOrdinal("aFilename");
				iBlobDaten = ztable.GetOrdinal("blobDaten");
				iTimestamp = 0;
				iVersion = 0;
			}
		}

		/// <summary>
		/// Turns on entry tracing when the registry value is "1" or "true" in any letter case;
		/// CreateSubKey creates the key when it is missing, and any registry failure turns tracing
		/// off.
		/// </summary>
		private void CheckLoggingMode()
		{
			try
			{
				using(Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Valnefen\ZEPHIR"))
				{
					string s = key.GetValue("!FormKernel_Debug", "false").ToString().ToLower();
					logKernelBase = s == "1" || s == "true";
				}
			}
			catch
			{
				logKernelBase = false;
			}
		}

		#endregion Construction and Destruction

		/// <summary>
		/// Builds the kernel for the configured viewer: ActiveX gives KernelAx, dotNet gives
		/// KernelNET and Obsolete_dotNet gives Kernel; exceptions from GetViewerType pass through.
		/// </summary>
		public static IKernel CreateKernel(Benutzerverwaltung.User User)
		{
			CRViewerType crViewerType = GetViewerType();

			if(crViewerType == FormularModul.CRViewerType.ActiveX)
				return new KernelAx(User);

			if(crViewerType == FormularModul.CRViewerType.dotNet)
				return new KernelNET(User);

			if(crViewerType == FormularModul.CRViewerType.Obsolete_dotNet)
				return new Kernel(User);

			return null;
		}

		/// <summary>
		/// Reads the viewer letter, which defaults to N when the value is absent. A is demoted to N
		/// when the ActiveX viewer check fails, $ selects the obsolete viewer, and any other letter
		/// throws with the value in the message.
		/// </summary>
		public static CRViewerType GetViewerType()
		{
			using(Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Valnefen\ZEPHIR"))
			{
				string s_typ = key.GetValue("!CrystalViewer (A,N,S)", "N").ToString().ToUpper();

				if(s_typ == "A" && !WindowsControlLibrary.Mandanten.ZephirEinrichtungFormular.CheckAxCrystal())
					s_typ = "N";

				if(s_typ == "A")
					return CRViewerType.ActiveX;
				else if(s_typ == "N")
					return CRViewerType.dotNet;
				else if(s_typ == "$")
					return CRViewerType.Obsolete_dotNet;

				throw new Exception("Falscher Reg.Eintrag: '" + s_typ + "'");
			}
		}

		/// <summary>
		/// Returns DateTime values unchanged and converts all others; null gives DateTime.MinValue
		/// through Convert, and values that fail to convert, such as DBNull, are traced and also
		/// give MinValue.
		/// </summary>
		public static DateTime GetDateTime_Object(object DT)
		{
			if(DT is DateTime)
				return (DateTime)DT;

			try
			{
				return Convert.ToDateTime(DT);
			}
			catch(Exception exc)
			{
				System.Diagnostics.Trace.WriteLine(exc.Message);
				return DateTime.MinValue;
			}
		}

		public static DateTime GetDatePart(object DT)
		{
			return GetDateTime_Object(DT).Date;
		}

		public static DateTime GetTimePart(object DT)
		{
			// Keeps only the time of day on the first day of year 1; 14:30:00 on any date becomes
			// 0001-01-01 14:30:00.
			return new DateTime(GetDateTime_Object(DT).TimeOfDay.Ticks);
		}

		/// <summary>
		/// Only RDH, MaxPage, CurrPage and Fax reach the four-argument overload; the other
		/// parameters are not used.
		/// </summary>
		public bool StdPrint(
			int FormID,
			string FormParam,
			ReportDocumentHolder RDH,
			int MaxPage,
			int CurrPage,
			ArrayList DocParams,
			bool DatenbankAnmeldung,
			bool KomplettesDataset,
			DataSet dataSet,
			SubreportDataSource[] subReportDataSources,
			bool Fax)
		{
			return StdPrint(RDH, MaxPage, CurrPage, Fax);
		}

		/// <summary>
		/// Shows the print dialog filled from the stored printer parameters, copies the chosen page
		/// range and copy count into them, and prints through PrintIt while a wait window is open.
		/// Returns false without printing when RDH is null, no printer is installed, no parameters
		/// can be loaded or the dialog is cancelled.
		/// </summary>
		public bool StdPrint(ReportDocumentHolder RDH, int MaxPage, int CurrPage, bool Fax)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::StdPrint", logSeperator);
			if(RDH == null || (1 > System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count))
				return false;

			PRINTER_PARAMS2 PP1 = RDH.PP;
			if(PP1 == null)
			{
				System.Diagnostics.Trace.WriteLine
					("PRINTER_PARMS2 == null, lade Standarddrucker", "Kernel::StdPrint");
				// Without parameters on the holder, the user's normal (non-quick) DruckerParam row
				// is loaded and kept on RDH for later calls.
				PP1 = LoadPrinterParams(RDH, false);
				RDH.PP = PP1;
			}

			if(PP1 == null)
				return false;

			// The dialog starts with the page range 1 to MaxPage, the current page, and the stored
			// printer, collation and copy count.
			FormularDruck frmDr = new FormularDruck(1, MaxPage, CurrPage, MaxPage, PP1.Druckername, PP1.Sortieren, PP1.Kopien);
			if(Fax)
			{
				string check = Sprachtools.Translate("Faxen");
				frmDr.Text = check;
				frmDr.btOK.Text = check;

				frmDr.ShowFaxnummer();
				// A fax is sent once, so the copy count is capped at 1, and the number is
				// prefilled from the mail header when one is set.
				frmDr.nudExemplare.Maximum = 1;
				if(this.emailHeader != null && this.emailHeader.Fax != null)
					frmDr.Faxnummer = this.emailHeader.Fax;
			}

			if(frmDr.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				return false;

			// The number the user entered is written back to the mail header for the fax run.
			if(Fax && this.emailHeader != null)
				this.emailHeader.Fax = frmDr.Faxnummer;

			// Example: with MaxPage 7, choosing all pages sets 1 to 7; otherwise the dialog's
			// selection, such as 2 to 4, is used.
			if(frmDr.allPages)
			{
				PP1.SeiteAnfang = 1;
				PP1.SeiteEnde = MaxPage;
			}
			else
			{
				PP1.SeiteAnfang = frmDr.firstPageSel;
				PP1.SeiteEnde = frmDr.lastPageSel;
			}

			PP1.Kopien = frmDr.copies;

			wawi = null;

			try
			{
				// Wartefenster öffnen
				if(Fax)
				{
					wawi = new warteWin("Der Faxvorgang läuft...");
				}
				else
				{
					wawi = new warteWin("Der Druckvorgang läuft...");
				}
				wawi.timer1.Start();
				// Under an attached debugger the window is created and its timer started, but it
				// is not shown.
				if(!System.Diagnostics.Debugger.IsAttached)
					wawi.Show();
				// Lets the wait window paint before the blocking print call starts.
				System.Windows.Forms.Application.DoEvents();

				// am RDH die PRINTER_PARAMS2 austauschen, und wieder zurücksetzen
				PRINTER_PARAMS2 dummyPP = RDH.PP;
				RDH.PP = PP1;

				bool bResult = PrintIt(RDH, Fax);

				RDH.PP = dummyPP;

				return bResult;
			}
			catch(Exception exc)
			{
				// Any failure is rethrown as an ApplicationException that carries only the
				// original message.
				throw new ApplicationException(exc.Message);
			}
			finally
			{
				// Closes the wait window unless PrintIt already closed it, in which case wawi is
				// null.
				if(wawi != null)
				{
					wawi.bDenyClosing = false;
					wawi.Close();
				}
			}
		}

		/// <summary>
		/// Prints a form without a dialog, using the quick-print row of DruckerParam for FormID and
		/// FormParam. A failure before printing shows one message box that points the user to the
		/// quick-print settings and returns false.
		/// </summary>
		public bool QuickPrint(
			int FormID,
			string FormParam,
			ArrayList DocParams,
			bool DatenbankAnmeldung,
			bool KomplettesDataset,
			ReportDocumentErzeugtHandler ReportDocumentErzeugt,
			DataSet dataSet,
			SubreportDataSource[] subReportDataSources,
			string ReportName)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::QuickPrint", logSeperator);
			if(1 > System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count)
				return false;

			wawi = null;

			try
			{
				// Wartefenster öffnen
				string Title = "Der Druckvorgang läuft...";
				wawi = new warteWin(Title);
				wawi.timer1.Start();
				if(!System.Diagnostics.Debugger.IsAttached)
					wawi.Show();
				System.Windows.Forms.Application.DoEvents();

				string sError = "";
				ReportDocumentHolder RDH = null;
				// This holder carries only FormID and FormParam, so LoadPrinterParamsQuick can
				// build its query; the real document is loaded afterwards.
				ReportDocumentHolder dummyRDH = new ReportDocumentHolder(crViewerType, null, "", FormParam, FormID);

				// für das aktuell angemeldete Formular den S-Druck-Eintrag holen.
				if(!LoadPrinterParamsQuick(dummyRDH))
				{
					// error_code was set by LoadPrinterParamsQuick: NO_DATA means no row matched,
					// and any other value is reported as a missing printer.
					if(error_code == EC.NO_DATA)
						sError = "Für dieses Formular wurde noch kein Schnelldruck eingerichtet.";
					else
						sError = "Der angegebene Drucker konnte nicht gefunden werden.";
				}
				else
				{
					// hole Formulardaten
					byte[] blobbuff = LoadDataFromCacheEx(dummyRDH.PP.FormID);

					// The blob comes from the FormularID stored in the matched printer row, which
					// can differ from FormID because the quick query compares only the bits above
					// the lowest ten.
					if(blobbuff == null)
					{
						sError = "Das passende Formular konnte nicht gefunden werden.";
					}
					else
					{
						// erstelle ReportDocumentHolder aus den Formulardaten
						RDH = LoadFormularFromArray(blobbuff, dummyRDH.PP.FormID);

						if(RDH == null)
						{
							sError = "Das passende Formular konnte nicht geladen werden.";
						}
						else
						{
							// setze die Druckparameter
							RDH.PP = dummyRDH.PP;
							// Printer parameters and parameter name move from the lookup holder to
							// the loaded one.
							RDH.ParamName = dummyRDH.ParamName;

							// The handler sees the loaded holder before PrepareReport runs, and
							// PrepareReport receives null instead of the handler, so the event is
							// raised only here.
							if(ReportDocumentErzeugt != null)
							{
								ReportDocumentErzeugtEventArgs ev = new ReportDocumentErzeugtEventArgs();
								ev.RDH = RDH;
								ReportDocumentErzeugt(this, ev);
							}
							PrepareReport(RDH, DatenbankAnmeldung, KomplettesDataset, null, dataSet, subReportDataSources,
								DocParams, ReportName);

							// WinToCR applies the stored printer parameters to the report; false
							// turns into an error message.
							if(!WinToCR(RDH))
								sError = "Die Druckparameter konnten nicht gesetzt werden.";
						}
					}
				}

				if(sError != "")
				{
					// The wait window is closed and cleared before the message box, so the finally
					// block does not close it again.
					if(wawi != null)
					{
						wawi.bDenyClosing = false;
						wawi.Close();
						wawi = null;
					}

					// For a FormParam of Rechnung, the text names that form type in quotes before
					// pointing to the settings menu.
					string qP = sError +
						"\r\r" +
						"Bitte überprüfen sie ggf. die Einstellungen für den Schnelldruck";
					if(FormParam != null && FormParam != "")
						qP += " für den Formulartyp '" + FormParam + '\'';
					qP += ".\r" +
						"Sie können diese unter 'Datei/Administration/Schnelldruck' ändern.";

					System.Windows.Forms.MessageBox.Show(
						WindowsControlLibrary.ZephirBaseForm.MainWindow,
						qP,
						Sprachtools.Translate("Schnelldruck"),
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Error);

					return false;
				}

				if(crViewerType == CRViewerType.ActiveX)
				{
					// hierdurch wird im AxViewer bei WinToCR mitgeteilt, dass nichts vom Viewer ausgelesen werden soll.
					RDH.PP.SeiteAnfang = 1;
					RDH.PP.SeiteEnde = 9999;
				}
				else
				{
					// hier wird alles gedruckt; diese Parameter werden von .NET-Viewern nicht verwendet.
					RDH.PP.SeiteAnfang = 0;
					RDH.PP.SeiteEnde = 0;
				}

				// Quick print never faxes.
				return PrintIt(RDH, false);
			}
			catch(Exception exc)
			{
				throw new ApplicationException(exc.Message);
			}
			finally
			{
				if(wawi != null)
				{
					wawi.bDenyClosing = false;
					wawi.Close();
				}
			}
		}

		#region Printing
		/// <summary>
		/// Clamps the page range, then uses needle printing when SearchControlCodes finds control
		/// codes and the derived PrintToPrinter otherwise. Returns false only for a null holder or
		/// after an error text was shown.
		/// </summary>
		private bool PrintIt(ReportDocumentHolder RDH, bool Fax)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::PrintIt", logSeperator);
			if(RDH == null)
				return false;

			PRINTER_PARAMS2 PP = RDH.PP;
			// Example: a range of -2 to -5 becomes 0 to 0, and 3 to 1 becomes 3 to 3.
			if(PP.SeiteAnfang < 0)
				PP.SeiteAnfang = 0;
			if(PP.SeiteEnde < PP.SeiteAnfang)
				PP.SeiteEnde = PP.SeiteAnfang;

			this.CC_String = SearchControlCodes(RDH);
			if(CC_String != "")
			{
				// Nadeldruck

				// Fehlertext
				string sError = "";
				if(RDH.Typ == CRViewerType.ActiveX)
					sError = "Das aktuell aktive ActiveX-Druckmodul unterstützt keinen Nadeldruck.\r" +
						"Bitte wählen sie unter 'Datei/Administration/ZEPHIR Einrichtung/Benutzeroberfläche'\r" +
						"das .NET-Druckmodul aus.";
				else if(RDH.Typ == CRViewerType.Unknown)
					sError = "Unbekannter Dokumenttyp für Nadeldruck.";

				// The needle path works only with a Crystal ReportDocument; any other document
				// skips the format engine.
				ReportDocument CRDoc = RDH.ReportDoc as ReportDocument;
				if(CRDoc != null)
				{
					global::CRXI_PrintLib.ZFormatEngine FEng = new global::CRXI_PrintLib.ZFormatEngine(CRDoc);

					if(FEng == null || FEng.Processor == null)
						sError = "Es wurde kein passender Steuercode " +
							(FEng == null || FEng.EngineCode == null ? "" : ("(" + FEng.EngineCode + ")")) +
							" gefunden.\r" +
							"Bitte überprüfen sie die Einstellungen in der Nadeldruckerverwaltung.";
					else
					{
						ArrayList SupportedPrinters =
							global::CRXI_PrintLib.PrinterSupport.GetAvailablePrinters(FEng.Processor);
						if(SupportedPrinters.Count > 0)
						{
							// If the report's printer is not among the printers that support the
							// control codes, the first supported needle printer is used instead.
							if(!SupportedPrinters.Contains(CRDoc.PrintOptions.PrinterName))
								CRDoc.PrintOptions.PrinterName = (string)SupportedPrinters[0];
							// For a fax the wait window is closed before printing starts.
							if(Fax)
								WartefensterAusblenden();
							FEng.PrintToPrinter(PP.Kopien, PP.Sortieren, PP.SeiteAnfang, PP.SeiteEnde);
						}
						else
							sError = "Es wurde kein passender Nadeldrucker gefunden.\r" +
								"Bitte überprüfen sie die Einstellungen in der Nadeldruckerverwaltung.\r" +
								"(Steuercode: " + FEng.Processor.Name + ")";
					}
				}

				if(sError != "")
				{
					// Closes the wait window before the error box is shown; this needs wawi to
					// still be set.
					WartefensterAusblenden();
					System.Windows.Forms.MessageBox.Show(
						WindowsControlLibrary.ZephirBaseForm.MainWindow,
						sError,
						Sprachtools.Translate(" Fehler beim Drucken"),
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Hand);

					return false;
				}
			}
			else
			{
				if(Fax)
					WartefensterAusblenden();
				PrintToPrinter(RDH);
			}
			return true;
		}

		/// <summary>
		/// Expects wawi to be non-null; setting it to null tells the finally blocks of the callers
		/// that the window is already gone.
		/// </summary>
		private void WartefensterAusblenden()
		{
			wawi.bDenyClosing = false;
			wawi.Close();
			wawi = null;
		}
		#endregion

		/// <summary>
		/// Returns the ODBC data source name cached on the user, or creates one in the current
		/// user's ODBC.INI and caches it. On any failure the error is traced, an open key is
		/// closed, and an empty string is returned without caching.
		/// </summary>
		public string BuildDSN()
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::BuildDSN", logSeperator);
			#region buildDSN
			if(user.DSN != null && user.DSN != "")
				return user.DSN;

			string dsn = "";
			Microsoft.Win32.RegistryKey r = null;

			try
			{
				string iface = dbConn.getIFace;
				string BaseKey = "Software\\Valnefen\\Zephir\\" + iface;

				string dsnPrefix = "Z ";

				// The name is built from the server's first resolved address, or from the server
				// name when resolution gives null, followed by the interface name.
				string dottetIP = new DatabaseLibrary.Resolver(dbConn.Server).DottetAddress(0);

				if(dottetIP != null)
					dsn = dsnPrefix + dottetIP + ' ' + iface;
				else
					dsn = dsnPrefix + dbConn.Server + ' ' + iface;

				// Names over 32 characters are cut to their first 32, so a 40-character name loses
				// its last 8.
				if(dsn.Length > 32)
					dsn = dsn.Remove(32, dsn.Length-32);

				System.Security.Permissions.RegistryPermission register_right =
					new  System.Security.Permissions.RegistryPermission(
					System.Security.Permissions.RegistryPermissionAccess.Read,
					@"HKEY_CURRENT_USER\" + BaseKey);
				register_right.Assert();

				r = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(BaseKey);
				// CR_Driver under the interface key names the ODBCINST.INI entry whose Driver
				// value gives the driver to use.
				string path2alias = @"Software\ODBC\ODBCINST.INI\" + r.GetValue("CR_Driver").ToString();

				r.Close();

				register_right.AddPathList(
					System.Security.Permissions.RegistryPermissionAccess.Read,
					@"HKEY_LOCAL_MACHINE\" + path2alias);

				register_right.AddPathList(
					System.Security.Permissions.RegistryPermissionAccess.AllAccess,
					@"HKEY_CURRENT_USER\Software\ODBC\ODBC.INI\" + dsn);

				// Code access security allows only one active assert per stack frame, so the first
				// assert is reverted before the widened permission set is asserted again.
				System.Security.CodeAccessPermission.RevertAssert();
				register_right.Assert();

				r = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path2alias);

				string ODBCdriverName = r.GetValue("Driver").ToString();

				r.Close();

				// CreateSubKey opens the entry if it already exists, so its values are
				// overwritten.
				r = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\ODBC\ODBC.INI\" + dsn);

				r.SetValue("Server", dbConn.Server);
				r.SetValue("Port", dbConn.Port.ToString());
				r.SetValue("Driver", ODBCdriverName);
				r.SetValue("Option", "34819");
				r.SetValue("Description", "DSN für Zephir Avenue");

				r.Close();
				// Caching the name on the user makes later calls return at the first check.
				user.DSN = dsn;
				System.Diagnostics.Trace.WriteLine("DSN = " + dsn, "Form");
			}
			catch(Exception exc)
			{
				string check = exc.Message;
				System.Diagnostics.Trace.WriteLine(check, "KernelBase::BuildDSN");
				if(r != null)
					r.Close();
				dsn = "";
			}
			return dsn;
			#endregion
		}

		/// <summary>
		/// Packs a time into one number: years since 2004 from bit 26, month from bit 22, day from
		/// bit 17, hour from bit 12, minute from bit 6 and seconds in the low six bits. Example:
		/// 2005-03-04 05:06:07 gives 0x04C85187, which cache file names print as 04C85187.
		/// </summary>
		public static long DateTime2Int32(DateTime dt)
		{
			return 
				((dt.Year - 2004) << 26) +
				(dt.Month	<< 22) +
				(dt.Day		<< 17) +
				(dt.Hour	<< 12) +
				(dt.Minute	<<  6) +
				 dt.Second;
		}

		/// <summary>
		/// Loads by a known timestamp and version; gives null when neither cache nor database
		/// returns data.
		/// </summary>
		public ReportDocumentHolder LoadFormular(int FormID, DateTime TimeStamp, int Version)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormular(2)", logSeperator);
			byte[] buff = LoadDataFromCacheEx(FormID, TimeStamp, Version);
			if(buff != null && buff.Length > 0)
				return LoadFormularFromArray(buff, FormID);
			return null;
		}

		/// <summary>
		/// Reads timestamp and version from formulare first; the out value is that stored
		/// timestamp, or MinValue when the form does not exist or has no data.
		/// </summary>
		public ReportDocumentHolder LoadFormular(int FormID, out DateTime TimeStamp)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormular(1)", logSeperator);
			byte[] buff = LoadDataFromCacheEx(FormID);
			if(buff != null && buff.Length > 0)
			{
				TimeStamp = this.lastTimestamp;
				return LoadFormularFromArray(buff, FormID);
			}
			TimeStamp = DateTime.MinValue;
			return null;
		}

		public byte[] LoadDataFromCacheEx(int FormID, DateTime TimeStamp, int Version)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadDataFromCacheEx(2)", logSeperator);
			// Cache names are the form ID and packed timestamp in eight hex digits each and the
			// version in three decimals; form 26, version 2, at the example time above gives
			// 0000001A-04C85187-002.czf.
			string file = string.Format("{0:X8}-{1:X8}-{2:D3}.czf", FormID, DateTime2Int32(TimeStamp), Version);

			byte[] b;
			b = LoadDataFromCache(file);
			if(b == null)
			{
				// On a cache miss the blob is read from the database; the timestamp found there
				// replaces the passed one in the file name, while the version stays the caller's.
				b = LoadFormularDataFromDB(FormID, ref TimeStamp);
				if(b != null)
				{
					file =  string.Format("{0:X8}-{1:X8}-{2:D3}.czf", FormID, DateTime2Int32(TimeStamp), Version);
					SaveDataToCache(file, b);
				}
			}
			return b;
		}

		/// <summary>
		/// Returns null without touching the cache when no formulare row has this ID.
		/// </summary>
		public byte[] LoadDataFromCacheEx(int FormID)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadDataFromCacheEx(1)", logSeperator);
			using(DataReaderEx r = dbConn.getResultReaderEx(
				"SELECT Timestamp,Version FROM formulare WHERE FormularID=" + FormID))
			{
				if(r.Read())
				{
					this.lastTimestamp = r.GetDateTime(0);
					this.nVersion = r.GetInt32(1);
				}
				else return null;
			}
			return LoadDataFromCacheEx(FormID, this.lastTimestamp, this.nVersion);
		}

		/// <summary>
		/// Gives the raw report bytes after optional decompression and checks; any failure is
		/// reported to the user and yields null.
		/// </summary>
		public byte[] LoadFormularDataFromArray(byte[] buffer_in)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormularDataFromArray", logSeperator);
			byte[] tmp = null;
			try
			{
				// wenn die Datei mit "BZh" (=bzip2-Magic-Bytes) anfängt, wird sie vor dem Export/Druck dekomprimiert
				int err = -1;
				if(buffer_in.Length > 3 && buffer_in[0] == 'B' && buffer_in[1] == 'Z' && buffer_in[2] == 'h')
				{
					tmp = WindowsControlLibrary.Bzip2.BzipStream.Decompress(buffer_in);
					err = WindowsControlLibrary.Bzip2.BzipStream.GetLastError();
				}
				else
				{
					tmp = buffer_in;
					err = 0;
				}

				if(!CheckBuffer(ref tmp, err))
					tmp = null;
			}
			catch(Exception exc)
			{
				tmp = null;
				ZephirEvents.Notification(exc, Sprachtools.Translate("Fehler beim Laden des Formulars"));
			}
			return tmp;
		}

		/// <summary>
		/// Never returns false: each failed rule throws, and callers rely on their own catch
		/// blocks. The decompression error code must be 0, and the buffer must be non-null, at
		/// least 4000 bytes long and start with a fixed four-byte signature.
		/// </summary>
		private bool CheckBuffer(ref byte[] buffer_out , int err)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::CheckBuffer", logSeperator);
			if(err != 0)
			{
				throw new ApplicationException("Bei der Dekomprimierung der Reportdatei ist ein Fehler aufgetreten (FehlerNr. " + err + ").");
			}

			if(buffer_out == null)
			{
				throw new ApplicationException("Die Reportdatei ist leer.");
			}

			if(buffer_out.Length < 4000)
			{
				throw new ApplicationException("Die Reportdatei ist zu klein (Länge=" + buffer_out.Length + ").");
			}

			if(	buffer_out[0] != 0xD0 ||
				buffer_out[1] != 0xCF ||
				buffer_out[2] != 0x11 ||
				buffer_out[3] != 0xE0)
			{
				throw new ApplicationException("Die Reportdatei hat ein ungültiges Format.");
			}
			return true;
		}

		/// <summary>
		/// With resync the table is reloaded with query plus ID, so the table must match the
		/// constructor used; the blob of the first row is loaded, and an empty table gives null.
		/// </summary>
		public ReportDocumentHolder LoadFormularFromDB(ref ZephirDataTable zdt, int ID, bool resync)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormularFromDB", logSeperator);
			if(resync)
				zdt.Resync(query + ID.ToString());
			if(zdt.RowCount == 0)
				return null;

			zdt.First();

			return LoadFormularFromArray(zdt.GetArray(iBlobDaten), ID);
		}

		/// <summary>
		/// The timestamp is written only when a row is found; otherwise null is returned and the
		/// timestamp keeps its passed value.
		/// </summary>
		private byte[] LoadFormularDataFromDB(int FormID, ref DateTime TimeStamp)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormularDataFromDB", logSeperator);
			using(DataReaderEx r = dbConn.getResultReaderEx(
				"SELECT blobDaten,Timestamp FROM formulare WHERE FormularID=" + FormID))
			{
				if(r.Read())
				{
					TimeStamp = r.GetDateTime(1);
					return r.GetArray(0);
				}
				return null;
			}
		}

		/// <summary>
		/// Returns null for a null name, a missing file or a failure to open; read errors after
		/// opening are not caught here.
		/// </summary>
		public byte[] LoadDataFromCache(string filename)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadDataFromCache", logSeperator);
			if(filename == null)
				return null;

			FileStream f;

			byte[] ret = null;

			try
			{
				string filepath = cachePath + filename;
				if(!File.Exists(filepath))
					return null;
				f = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.Read);
				System.Diagnostics.Trace.WriteLine(filepath, ">>>");
			}
			catch
			{
				return null;
			}
			// The whole file is read with one Read call into a buffer of the file's length.
			ret = new byte[f.Length];
			f.Read(ret, 0, (int)f.Length);
			f.Close();
			return ret;
		}

		/// <summary>
		/// Removes every cached version of the same form before writing. The first nine characters
		/// of the name are the form ID and the dash, so writing 0000001A-04C85187-002.czf deletes
		/// all 0000001A-*.czf files first. Names must have at least nine characters, because
		/// Remove(9) and the folder scan run outside the try.
		/// </summary>
		public bool SaveDataToCache(string cache_file, byte[] buffer_in)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::SaveDataToCache", logSeperator);
			if(cache_file != null)
			{
				string m = cache_file.Remove(9) + "*.czf";
				string[] oldCacheFiles = Directory.GetFiles(cachePath, m);

				try
				{
					foreach(string oldCacheFile in oldCacheFiles)
						File.Delete(oldCacheFile);

					FileStream w = File.Create(cachePath + cache_file);
					w.Write(buffer_in, 0, buffer_in.Length);
					w.Close();

					System.Diagnostics.Trace.WriteLine(cachePath + cache_file, ">>>");
					return true;
				}
				catch
				{
				}
			}
			// Reached for a null name or a failed write; files deleted before the failure stay
			// deleted.
			return false;
		}

		/// <summary>
		/// Decompresses and checks the blob, writes it to a uniquely named temporary file and lets
		/// the derived LoadFormularFromFile build the holder. The temporary file is deleted in
		/// finally, so the derived loader must not need it after it returns. Errors are reported to
		/// the user and give null.
		/// </summary>
		public ReportDocumentHolder LoadFormularFromArray(byte[] buffer_in, int FormID)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormularFromArray", logSeperator);
			ReportDocumentHolder report = null;
			string tmpName = null;

			try
			{
				// wenn die Datei mit "BZh" (=bzip2-Magic-Bytes) anfängt, wird sie vor dem Export/Druck dekomprimiert
				int err = -1;
				byte[] tmp;
				if(buffer_in.Length > 3 && buffer_in[0] == 'B' && buffer_in[1] == 'Z' && buffer_in[2] == 'h')
				{
					tmp = WindowsControlLibrary.Bzip2.BzipStream.Decompress(buffer_in);
					err = WindowsControlLibrary.Bzip2.BzipStream.GetLastError();
				}
				else
				{
					tmp = buffer_in;
					err = 0;
				}

				if(!CheckBuffer(ref tmp, err))
					return null;

				// write tmp to temp
				tmpName = Path.GetTempPath() + "~" + Guid.NewGuid().ToString().Replace("-", "") + ".tmp";
				// The temporary name is the temp folder, a tilde, a GUID without dashes and .tmp,
				// so concurrent loads do not collide.
				FileStream report_in = File.Create(tmpName);
				report_in.Write(tmp, 0, tmp.Length);
				report_in.Close();
				System.Diagnostics.Trace.WriteLine("New Doc");
				System.Diagnostics.Trace.WriteLine("Load Doc +");
				report = LoadFormularFromFile(tmpName, "", FormID);
				System.Diagnostics.Trace.WriteLine("Load Doc -");
			}
			catch(Exception exc)
			{
				ZephirEvents.Notification(exc, Sprachtools.Translate("Fehler beim Laden des Formulars"));
			}
			finally
			{
				// delete temp
				if(tmpName != null)
					if(File.Exists(tmpName))
						File.Delete(tmpName);
			}
			return report;
		}

		/// <summary>
		/// Loads the report from the file and stores the file bytes, bzip2-compressed at level 9,
		/// and the sub-report codes in the current row of zdt. The table name decides which columns
		/// are written, and any table other than formulare or formulartor_subrpt gets nothing
		/// stored. The column ordinals come from the constructor, so the kernel must be built for
		/// the same table.
		/// </summary>
		public ReportDocumentHolder LoadFormularFromFile(
			ref ZephirDataTable zdt, bool bNew, string filename, int FormID)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormularFromFile(2)", logSeperator);
			if(filename == null)
				return null;

			FileStream f;
			ReportDocumentHolder report = null;

			byte[] b2;
			try
			{
				{
					report = LoadFormularFromFile(filename, "", FormID);
					// The file is opened after the report loader has read it; if either step
					// fails, the user sees a message and null is returned.
					f = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				}
			}
			catch
			{
				System.Windows.Forms.MessageBox.Show(
					WindowsControlLibrary.ZephirBaseForm.MainWindow,
					Sprachtools.Translate("Das Formular konnte nicht geöffnet werden."),
					Sprachtools.Translate("Fehler beim Öffnen der Datei."),
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Exclamation);
				return null;
			}

			// The base ScanReport returns an empty list, so the form codes stay empty unless a
			// derived kernel overrides it; keys A and B would give A|B.
			SortedList subreports = this.ScanReport(null);

			string formcodes = "";
			foreach(DictionaryEntry de in subreports)
				formcodes += de.Key.ToString() + '|';
			formcodes = formcodes.TrimEnd('|');

			b2 = new byte[f.Length];
			f.Read(b2, 0, (int)f.Length);
			f.Close();


			byte[] buff = WindowsControlLibrary.Bzip2.BzipStream.Compress(b2, 9);
			if(WindowsControlLibrary.Bzip2.BzipStream.GetLastError() != 0)
			{
				System.Windows.Forms.MessageBox.Show(
					WindowsControlLibrary.ZephirBaseForm.MainWindow,
					Sprachtools.Translate("Das Formular konnte nicht komprimiert werden."),
					Sprachtools.Translate("Fehler bei der Kompression."),
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Exclamation);
				return null;
			}

			if(bNew)
				zdt.Clear();

			// The holder is typed Obsolete_dotNet here, whatever viewer this kernel uses.
			ReportDocumentHolder RDH = new ReportDocumentHolder(FormularModul.CRViewerType.Obsolete_dotNet, report, filename, "", FormID);

			switch(zdt.TableName.ToUpper())
			{
				case "FORMULARE":

					// A new row gets ID and group 0 and an empty name and matchcode; an existing
					// row keeps these, and only the file name and codes change.
					if(bNew || zdt.RowCount == 0)
					{
						zdt.AddRow();

						zdt[iFormularID] = 0;
						zdt[iFormularGrpID] = 0;
						zdt[iName] = "";
						zdt[iMatchcode] = "";
					}

					// Only the file name without its folder is stored.
					zdt[iFilename] = Path.GetFileName(filename);
					zdt["aFormcodes"] = formcodes;

					break;

				case "FORMULARTOR_SUBRPT":
					if(bNew || zdt.RowCount == 0)
					{
						zdt.AddRow();
						zdt["SubRptID"] = 0;
					}
					break;

				default:
					return RDH;
			}

			zdt[iBlobDaten] = buff;

			return RDH;
		}	// _____ end of LoadFormularFromFile _____  

		public ReportDocumentHolder LoadFormularFromFile(
			ref ZephirDataTable zdt, bool bNew, string filename)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormularFromFile(1)", logSeperator);
			return null;
		}

		/// <summary>
		/// Stores a file in zdt with the same table rules as LoadFormularFromFile above, but
		/// without loading the report through the derived loader.
		/// </summary>
		public ReportDocumentHolder LoadFormularFromFile2ZDT(
			ref ZephirDataTable zdt, bool bNew, string filename)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormularFromFile2ZDT", logSeperator);
			if(filename == null)
				return null;

			FileStream f;
			ReportDocumentHolder report = null;

			byte[] b2;
			try
			{
				{
					f = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				}
			}
			catch
			{
				System.Windows.Forms.MessageBox.Show(
					WindowsControlLibrary.ZephirBaseForm.MainWindow,
					Sprachtools.Translate("Das Formular konnte nicht geöffnet werden."),
					Sprachtools.Translate("Fehler beim Öffnen der Datei."),
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Exclamation);
				return null;
			}

			SortedList subreports = this.ScanReport(null);

			string formcodes = "";
			foreach(DictionaryEntry de in subreports)
				formcodes += de.Key.ToString() + '|';
			formcodes = formcodes.TrimEnd('|');

			b2 = new byte[f.Length];
			f.Read(b2, 0, (int)f.Length);
			f.Close();


			byte[] buff = WindowsControlLibrary.Bzip2.BzipStream.Compress(b2, 9);
			if(WindowsControlLibrary.Bzip2.BzipStream.GetLastError() != 0)
			{
				System.Windows.Forms.MessageBox.Show(
					WindowsControlLibrary.ZephirBaseForm.MainWindow,
					Sprachtools.Translate("Das Formular konnte nicht komprimiert werden."),
					Sprachtools.Translate("Fehler bei der Kompression."),
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Exclamation);
				return null;
			}

			if(bNew)
				zdt.Clear();

			switch(zdt.TableName.ToUpper())
			{
				case "FORMULARE":

					if(bNew || zdt.RowCount == 0)
					{
						zdt.AddRow();

						zdt[iFormularID] = 0;
						zdt[iFormularGrpID] = 0;
						zdt[iName] = "";
						zdt[iMatchcode] = "";
					}

					zdt[iFilename] = Path.GetFileName(filename);
					zdt["aFormcodes"] = formcodes;

					break;

				case "FORMULARTOR_SUBRPT":
					if(bNew || zdt.RowCount == 0)
					{
						zdt.AddRow();
						zdt["SubRptID"] = 0;
					}
					break;

				default:
					return report;
			}

			zdt[iBlobDaten] = buff;

			return report;
		}

		/// <summary>
		/// Wraps the out overload; returns null when no usable row or printer is found.
		/// </summary>
		public PRINTER_PARAMS2 LoadPrinterParams(
			ReportDocumentHolder RDH, bool bQuick)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadPrinterParams(1)", logSeperator);
			PRINTER_PARAMS2 pp = new PRINTER_PARAMS2();
			pp.Druckername = "";
			LoadPrinterParams(RDH, bQuick, out pp);
			return pp;
		}

		/// <summary>
		/// Doubles backslashes and single quotes so the value can be embedded in a quoted SQL
		/// literal.
		/// </summary>
		private static string EscapeSqlString(string value)
		{
			return value.Replace("\\", "\\\\").Replace("'", "''");
		}

		/// <summary>
		/// Finds the quick-print row for the holder's form and parameter name, builds
		/// PRINTER_PARAMS2 from it and stores the result on RDH. Sets error_code to OK, to NO_DATA
		/// when no row matches, or to UNKNOWN_PRINTER when the stored printer name is not valid;
		/// returns true only for OK.
		/// </summary>
		public bool LoadPrinterParamsQuick(ReportDocumentHolder RDH)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadPrinterParams(3)", logSeperator);

			int id = RDH.FormID;
			string p = RDH.ParamName;

			PRINTER_PARAMS2 pp;

			System.Text.StringBuilder queryString =
				new System.Text.StringBuilder("SELECT * FROM DruckerParam WHERE ", 1024);

			// The mask drops the lowest ten bits of the ID, so every ID in the same block of 1024
			// matches; IDs 5123 and 5120 both compare as 5120. Rows for this user or for no user
			// qualify, and an empty parameter name matches NULL or empty.
			queryString.Append("(FormularID & " + 0x7FFFFC00 + ")=" + (id & 0x7FFFFC00) +
				" AND bQuick=1 AND (UserID=" + user.UserID + " OR UserID IS NULL) AND " + 
				(string.IsNullOrEmpty(RDH.ParamName) ? "(aParamName IS NULL OR aParamName='')" :
				"aParamName='" + EscapeSqlString(RDH.ParamName) + '\'') + " ORDER BY UserID DESC");

			// Only the first row after sorting by UserID in descending order is used.
			queryString.Append(" LIMIT 1");

			error_code = EC.UNKNOWN_ERROR;

			using(DataReaderEx r = dbConn.getResultReaderEx(queryString.ToString(), null))
			{
				if(r.Read())
				{

					System.Drawing.Printing.PrinterSettings prtSet = new System.Drawing.Printing.PrinterSettings();

					pp = new PRINTER_PARAMS2(prtSet);

					prtSet.PrinterName = r.GetString("aDruckerName");

					if(!prtSet.IsValid)
						error_code = EC.UNKNOWN_PRINTER;
					else
					{
						pp.Druckername = prtSet.PrinterName;
						pp.Papiername = r.GetString("aPapierName");
						pp.Papierquelle = r.GetString("aPapierQuelle");
						pp.RandOben = r.GetInt32("RandOben");
						pp.RandUnten = r.GetInt32("RandUnten");
						pp.RandLinks	= r.GetInt32("RandLinks");
						pp.RandRechts = r.GetInt32("RandRechts");
						int tmpI = r.GetInt32("eDuplex");
						// Duplex values of 0 or below become 1, which is Duplex.Simplex.
						pp.Dplx = (System.Drawing.Printing.Duplex)(tmpI>0 ? tmpI : 1);
						pp.Kopien = r.GetInt16("Kopien");
						pp.Sortieren = r.GetBoolean("bSortierung");
						pp.Querformat = r.GetBoolean("bQuerformat");
						pp.Benutzerdef = r.GetBoolean("bCustomFormat");
						pp.FormID = r.GetInt32("FormularID");
						pp.Parameter = r.GetString("aParamName");
						pp.Schnelldruck = r.GetBoolean("bQuick");
						pp.Dateidruck = false;

						RDH.PP = pp;
						error_code = EC.OK;
						return true;
					}
				}
				else
					error_code = EC.NO_DATA;
			}

			return false;
		}

		/// <summary>
		/// Looks up the quick or normal row and fills the printer parameters from the printer list.
		/// The normal query needs the exact form ID and the current user's own row, with no
		/// fallback to rows without a user. An unknown printer falls back to the standard printer;
		/// if that is missing too, false is returned and error_code stays UNKNOWN_ERROR.
		/// </summary>
		public bool LoadPrinterParams(
			ReportDocumentHolder RDH, bool bQuick, out PRINTER_PARAMS2 pp)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadPrinterParams(2)", logSeperator);

			int id = RDH.FormID;
			string p = RDH.ParamName;

			System.Text.StringBuilder queryString =
				new System.Text.StringBuilder("SELECT * FROM DruckerParam WHERE ", 1024);

			if(bQuick)
				queryString.Append("(FormularID & " + 0x7FFFFC00 + ")=" + (id & 0x7FFFFC00) +
					" AND bQuick=1 AND (UserID=" + user.UserID + " OR UserID IS NULL) AND " + 
					(string.IsNullOrEmpty(RDH.ParamName) ? "(aParamName IS NULL OR aParamName='')" :
						"aParamName='" + EscapeSqlString(RDH.ParamName) + '\'') + " ORDER BY UserID DESC");
			else
				queryString.Append("FormularID=" + id + " AND bQuick=0 AND UserID=" + user.UserID + " AND " + 
					(string.IsNullOrEmpty(RDH.ParamName) ? "(aParamName IS NULL OR aParamName='')" :
						"aParamName='" + EscapeSqlString(RDH.ParamName) + '\''));

			queryString.Append(" LIMIT 1");

			error_code = EC.UNKNOWN_ERROR;

			using(DataReaderEx r = dbConn.getResultReaderEx(queryString.ToString(), null))
			{
				if(r.Read())
				{
					string PrinterName = r.GetString("aDruckerName");
					pp = Printers2.GetPrinterParams(PrinterName);

					if(pp == null)
						pp = Printers2.GetPrinterParams(Printers2.StandardPrinterName);

					if(pp == null)
						return false;


					System.Drawing.Printing.PrinterSettings prtSet = pp.PrtSet;

					// A printer that is found but not valid sets UNKNOWN_PRINTER and ends with pp
					// set to null.
					if(!prtSet.IsValid)
						error_code = EC.UNKNOWN_PRINTER;
					else
					{
						pp.Papiername = r.GetString("aPapierName");
						pp.Papierquelle = r.GetString("aPapierQuelle");
						pp.RandOben = r.GetInt32("RandOben");
						pp.RandUnten = r.GetInt32("RandUnten");
						pp.RandLinks	= r.GetInt32("RandLinks");
						pp.RandRechts = r.GetInt32("RandRechts");
						int tmpI = r.GetInt32("eDuplex");
						pp.Dplx = (System.Drawing.Printing.Duplex)(tmpI>0 ? tmpI : 1);
						pp.Kopien = r.GetInt16("Kopien");
						pp.Sortieren = r.GetBoolean("bSortierung");
						pp.Querformat = r.GetBoolean("bQuerformat");
						pp.Benutzerdef = r.GetBoolean("bCustomFormat");
						pp.FormID = r.GetInt32("FormularID");
						pp.Parameter = r.GetString("aParamName");
						pp.Schnelldruck = r.GetBoolean("bQuick");
						pp.Dateidruck = false;

						error_code = EC.OK;
						return true;
					}
				}
				else
					error_code = EC.NO_DATA;
			}

			pp = null;
			return false;
		}

		public CRViewerType CRViewerType
		{
			get
			{
				return this.crViewerType;
			}
		}

		public DateTime StartTick
		{
			get { return this.tick1; }
			set { this.tick1 = value; }
		}

		public bool PreviewMode
		{
			get
			{
				return this.previewMode;
			}
			set
			{
				this.previewMode = value;
			}
		}

		/// <summary>
		/// The same value for every kernel, decided in the static constructor.
		/// </summary>
		public bool FaxLizenz
		{
			get
			{
				return faxLizenz;
			}
		}

		public string Warnings
		{
			get
			{
				return this.warnings;
			}
		}

		private Fenvito.Mailing.MailMessage emailHeader;
		/// <summary>
		/// StdPrint reads the fax number from this header and writes the number the user entered
		/// back to it.
		/// </summary>
		public Fenvito.Mailing.MailMessage EmailHeader
		{
			get
			{
				return this.emailHeader;
			}
			set
			{
				this.emailHeader = value;
			}
		}

		#region scan
		/// <summary>
		/// The base version returns an empty list, which leaves the stored form codes empty.
		/// </summary>
		internal virtual SortedList ScanReport(ReportDocumentHolder RDH)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::ScanReport", logSeperator);
			SortedList subreports = new SortedList();
			return subreports;
		}
		#endregion

		/// <summary>
		/// Called by LoadFormularFromArray with a temporary file that is deleted right after this
		/// returns.
		/// </summary>
		public abstract ReportDocumentHolder LoadFormularFromFile(string FileName, string ParamName, int ID);

		/// <summary>
		/// QuickPrint treats false as printer parameters that could not be applied.
		/// </summary>
		public abstract bool WinToCR(ReportDocumentHolder ReportDoc);

		public abstract bool WinToCR(ReportDocumentHolder ReportDoc, PRINTER_PARAMS2 PP);

		/// <summary>
		/// QuickPrint calls this with a null handler after raising the event itself, and ignores
		/// the result.
		/// </summary>
		public abstract bool PrepareReport(
			ReportDocumentHolder RDH,
			bool DatenbankAnmeldung,
			bool KomplettesDataset,
			ReportDocumentErzeugtHandler ReportDocumentErzeugt,
			DataSet dataSet,
			SubreportDataSource[] subReportDataSources,
			ArrayList DocParams,
			string ReportName);

		/// <summary>
		/// A non-empty result makes PrintIt take the needle-printer path.
		/// </summary>
		protected abstract string SearchControlCodes(ReportDocumentHolder RDH);

		protected abstract void PrintToFile(ReportDocumentHolder RDH, string Filename);

		/// <summary>
		/// Used by PrintIt when no control codes are found.
		/// </summary>
		protected abstract void PrintToPrinter(ReportDocumentHolder RDH);
	}


}
