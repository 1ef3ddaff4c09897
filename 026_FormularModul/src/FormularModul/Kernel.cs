/*
 * Loads report layouts stored as blobs in the database, which may be compressed, and keeps a file
 * cache of them. It prepares Crystal Reports documents with data, logon details and parameter
 * values, then prints them with stored or dialog-chosen printer settings. A form's bytes go from
 * LoadDataFromCacheEx (cache file, else database blob) through LoadFormularFromArray (decompress,
 * check, temp file, load) into a ReportDocumentHolder, which PrepareReport readies and StdPrint or
 * QuickPrint hand to PrintIt. FullRefresh opens a reader that DoIt consumes on a progress dialog's
 * thread, applying layout rows to each form's subreports and writing the forms back. State such as
 * docParams, error_code and lastTimestamp is set by one call and read by the next, so those calls
 * depend on their order.
 */
namespace FormularModul {
	using System;
	using System.Collections;
	using System.Data;
	using System.Diagnostics;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.IO;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Security;
	using System.Security.Permissions;
	using System.Text;
	using System.Windows.Forms;

	using DatabaseLibrary;

	using CRXI_R2;

	using CrystalDecisions.CrystalReports.Engine;
	using CrystalDecisions.Shared;

	using global::CRXI_PrintLib;

	using WindowsControlLibrary;
	using WindowsControlLibrary.Base;
	using WindowsControlLibrary.Bzip2;
	using WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary.Globalization;
	using WindowsControlLibrary.Misc;
	using Fenvito.Mailing;
	using WindowsControlLibrary.SpecialControls;
	using WindowsControlLibrary.SpecialControls.ProgressDialoge;

	using ISCRBoxObject = CrystalDecisions.ReportAppServer.ReportDefModel.ISCRBoxObject;
	using ISCRDrawingObject = CrystalDecisions.ReportAppServer.ReportDefModel.ISCRDrawingObject;
	using PaperSize = System.Drawing.Printing.PaperSize;
	using PaperSource = System.Drawing.Printing.PaperSource;

	public class Kernel : IKernel {
		/// <summary>
		/// Outcome of the last LoadPrinterParams call; QuickPrint reads it to choose its message
		/// when no printer name came back.
		/// </summary>
		private enum	EC : int {
			OK = 0,
			NO_USER = 1,
			UNKNOWN_PRINTER = 2,
			UNKNOWN_ERROR = 3
		}

		/// <summary>
		/// Reflection handles set once by the static constructor. fiPSrcKind is the non-public
		/// instance field named "kind" of System.Drawing.Printing.PaperSource; its value is
		/// compared with, or copied into, Crystal paper source numbers in CRToWin and WinToCR.
		/// </summary>
		private static Type _PaperSource;
		private static FieldInfo fiPSrcKind;

		/// <summary>
		/// Per-run cache mapping a subreport form code to its formulartor_obj rows, filled lazily
		/// by DoIt and emptied by FullRefresh; codes with no rows are not stored and are queried
		/// again each time.
		/// </summary>
		private SortedList slZDT = new SortedList();

		/// <summary>
		/// Both set by the constructor; dbConn is the user's connection and serves every query in
		/// this class.
		/// </summary>
		private User user;
		private DB_Connection dbConn;
		private MailMessage	emailHeader   = null;
		/// <summary>
		/// FormParam list stored by PrepareReport and read by the SetParameter overloads; null or
		/// empty means every parameter falls back to its defaults.
		/// </summary>
		private ArrayList docParams;
		/// <summary>
		/// Every non-public instance property of DrawingObject; SetData searches it for the one
		/// typed ISCRDrawingObject to move line objects.
		/// </summary>
		private static Type _DrwObj;
		private static PropertyInfo[] piDrwObj;

		private static Type _BoxObj;
		/// <summary>
		/// First non-public property of BoxObject whose type is ISCRBoxObject, or null if there is
		/// none; SetData uses it to set box corners and corner ellipses.
		/// </summary>
		private static PropertyInfo piBoxObj;

		/// <summary>
		/// Gates the entry trace lines that several methods write.
		/// </summary>
		protected bool logKernelBase = true;

		/// <summary>
		/// A parameter whose ReportName is non-empty and whose name starts with "Pm-" is skipped by
		/// SetParameter if that name holds any of these characters.
		/// </summary>
		private char[] cc_skip = new char[] { '.', '?', '$' };
		/// <summary>
		/// Upper-cased text of the DRUCKERCODE object, set by PrintIt for the report being printed.
		/// </summary>
		private string CC_String = "";

		private EC error_code;

		/// <summary>
		/// Timestamp of the form last read by LoadDataFromCacheEx(int); LoadFormular hands it out
		/// as its out value.
		/// </summary>
		private DateTime lastTimestamp;
		private DateTime tick1;
		/// <summary>
		/// Server clock minus local clock, measured by FullRefresh and added to DateTime.Now when
		/// DoIt stamps rewritten forms.
		/// </summary>
		private TimeSpan tspan;
		/// <summary>
		/// Reader over the FormularIDs to rebuild; FullRefresh opens it before showing the progress
		/// dialog, and DoIt, started from that dialog, reads it to the end.
		/// </summary>
		private DataReaderEx drx = null;
		/// <summary>
		/// Formulare table that DoIt resyncs to each form in turn and writes back through Update.
		/// </summary>
		private ZephirDataTable zdt_form = null;

		private bool previewMode = false;

		/// <summary>
		/// Column ordinals looked up once by the constructor for the bound table;
		/// LoadFormularFromDB and LoadFormularFromFile index rows with them.
		/// </summary>
		private int iBlobDaten;
		private int iFilename;
		private int iFormularID;
		private int iFormularGrpID;
		private int iMatchcode;
		private int iName;
		private int iTimestamp;
		/// <summary>
		/// Version of the form last read by LoadDataFromCacheEx(int); it becomes part of the cache
		/// file name.
		/// </summary>
		private int nVersion = 0;

		/// <summary>
		/// Runs once before first use: caches the reflection handles, creates the cache folder
		/// under User.AppDataPath, then runs a check that throws on failure. Because the exception
		/// leaves a static constructor, the runtime reports it as a TypeInitializationException at
		/// the first use of Kernel, and every later use fails the same way.
		/// </summary>
		static Kernel() {
			_PaperSource = typeof(PaperSource);
			fiPSrcKind = _PaperSource.GetField("kind", BindingFlags.NonPublic | BindingFlags.Instance);

			_DrwObj = typeof(DrawingObject);
			piDrwObj = _DrwObj.GetProperties(BindingFlags.Instance | BindingFlags.NonPublic);

			_BoxObj = typeof(BoxObject);
			piBoxObj = null;
			// The path ends in a backslash so cache file names can be appended directly.
			cachePath = User.AppDataPath + @"\Cache\";
			new FileIOPermission(FileIOPermissionAccess.Read | FileIOPermissionAccess.Write, cachePath);
			if (!Directory.Exists(cachePath)) {
				Directory.CreateDirectory(cachePath);
			}
			// Takes the first matching property only; if none has type ISCRBoxObject, piBoxObj
			// stays null.
			foreach (PropertyInfo pi in _BoxObj.GetProperties(BindingFlags.Instance | BindingFlags.NonPublic)) {
				if (pi.PropertyType.Equals(typeof(ISCRBoxObject))) {
					piBoxObj = pi;
					break;
				}
			}

			// Versionscheck:
			bool bAsmOK = false;
			// Looks for the loaded assembly whose simple name equals the executable's file name
			// with "-DEMO" removed, compared without case. It then compares the first 11
			// characters of the Base64 form of that assembly's public key token with a fixed
			// string. No matching assembly leaves bAsmOK false; an empty token gives an empty
			// Base64 string, so Substring throws and the catch turns that into false as well.
			try {
				string aname = Path.GetFileNameWithoutExtension(Application.ExecutablePath).Replace("-DEMO", "");
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
					AssemblyName an = a.GetName();
					if (string.Compare(an.Name, aname, true) == 0) {
						bAsmOK = Convert.ToBase64String(an.GetPublicKeyToken()).Substring(0, 11).CompareTo("xej3iH2Wpj0") == 0;
						break;
					}
				}
			} catch {
				bAsmOK = false;
			}
			// Any failed check throws here, so no Kernel can be built.
			if (!bAsmOK) {
				throw new BadImageFormatException();
			}
		}

		/// <summary>
		/// Binds the instance to the formulare table. query becomes the prefix that
		/// LoadFormularFromDB completes with an ID, and the ordinals come from a query that returns
		/// no rows, which yields the column layout without reading data.
		/// </summary>
		internal Kernel(User user) {
			Trace.WriteLineIf(logKernelBase, "Kernel::.ctor(1)", "|\\/|");
			this.user = user;
			this.dbConn = user.Datenbankverbindung;

			this.query = "SELECT * FROM formulare WHERE FormularID=";
			ZephirDataTable zdt = new ZephirDataTable(dbConn, "SELECT * FROM formulare WHERE FALSE");
			this.iFormularID = zdt.GetOrdinal("FormularID");
			this.iFormularGrpID = zdt.GetOrdinal("FormularGrpID");
			this.iName = zdt.GetOrdinal("aName");
			this.iFilename = zdt.GetOrdinal("aFilename");
			this.iMatchcode = zdt.GetOrdinal("aMatchcode");
			this.iBlobDaten = zdt.GetOrdinal("blobDaten");
			this.iTimestamp = zdt.GetOrdinal("Timestamp");
		}

		/// <summary>
		/// Same set-up for the formulartor_subrpt table, with SubRptID as the ID column;
		/// iFormularGrpID and iTimestamp are set to 0 and iMatchcode keeps its default 0.
		/// </summary>
		public Kernel(User user, bool bFormulartor) {
			Trace.WriteLineIf(logKernelBase, "Kernel::.ctor(2)", "|\\/|");
			this.user = user;
			this.dbConn = user.Datenbankverbindung;

			this.query = "SELECT * FROM formulartor_subrpt WHERE SubRptID=";
			ZephirDataTable zdt = new ZephirDataTable(dbConn, "SELECT * FROM formulartor_subrpt WHERE FALSE");
			this.iFormularID = zdt.GetOrdinal("SubRptID");
			this.iFormularGrpID = 0;
			this.iName = zdt.GetOrdinal("aName");
			this.iFilename = zdt.GetOrdinal("aFilename");
			this.iBlobDaten = zdt.GetOrdinal("blobDaten");
			this.iTimestamp = 0;
		}

		#region IKernel Members

		#region --- properties ---

		public MailMessage EmailHeader {
			get { return emailHeader; }
			set { emailHeader = value; }
		}

		/// <summary>
		/// Fixed value; every holder this class creates is tagged with the same viewer type.
		/// </summary>
		public CRViewerType CRViewerType {
			get { return CRViewerType.Obsolete_dotNet; }
		}

		public DateTime LastTimestamp {
			get { return lastTimestamp; }
		}

		public DateTime StartTick {
			set { tick1 = value; }
			get { return tick1; }
		}

		public bool FaxLizenz {
			get {
				return false;
			}
		}

		public bool PreviewMode {
			set { previewMode = value; }
			get { return previewMode; }
		}

		/// <summary>
		/// Folder set by the static constructor, ending in a backslash.
		/// </summary>
		public string CachePath {
			get { return cachePath; }
		}

		public string Warnings {
			get { return ""; }
		}
		#endregion

		/// <summary>
		/// Returns the DSN cached in user.DSN, or else registers a per-user ODBC data source and
		/// caches its name. The name is "Z " or, for a demo user, "ZD ", then the server's first
		/// resolved address (the server name if none resolves), a space and the instance name, cut
		/// to 32 characters: a 40-character result keeps its first 32. On any exception, such as a
		/// missing registry key leaving rk null, it returns "" and leaves user.DSN unset, so the
		/// next call tries again.
		/// </summary>
		public string BuildDSN() {
			if (user.DSN != null && user.DSN != "") {
				return user.DSN;
			}
			string dsn = "";
			Microsoft.Win32.RegistryKey rk = null;

			try {
				string instanceName = dbConn.getIFace;
				string id_prefix = User.Current.Demo ? "ZD " : "Z ";
				string registryPath = User.Current.RegistryBasePath + @"\" + instanceName;

				string ip = new Resolver(dbConn.Server).DottetAddress(0);
				dsn = id_prefix + (ip == null ? dbConn.Server : ip) + " " + instanceName;
				if (dsn.Length > 32) {
					dsn = dsn.Remove(32, dsn.Length - 32);
				}

				// Asserts read access to the instance's key only, which is enough to read the
				// CR_Driver name below.
				RegistryPermission rp = new RegistryPermission(RegistryPermissionAccess.Read, @"HKEY_CURRENT_USER\" + registryPath);
				rp.Assert();
				rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(registryPath);
				string driver_key = "Software\\ODBC\\ODBCINST.INI\\" + rk.GetValue("CR_Driver").ToString();
				rk.Close();

				// RevertAssert comes before the second Assert because a stack frame may have only
				// one active assert. The widened set adds read access on the driver's ODBCINST.INI
				// key and full access on the DSN's ODBC.INI key.
				rp.AddPathList(RegistryPermissionAccess.Read, @"HKEY_LOCAL_MACHINE\" + driver_key);
				rp.AddPathList(RegistryPermissionAccess.AllAccess, @"HKEY_CURRENT_USER\Software\ODBC\ODBC.INI\" + dsn);
				CodeAccessPermission.RevertAssert();
				rp.Assert();


				// The driver entry's Driver value is copied into the DSN, so the DSN names the
				// driver library directly.
				rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(driver_key);
				string driver_name = rk.GetValue("Driver").ToString();
				rk.Close();

				// CreateSubKey opens the key if it already exists, so a repeat run overwrites
				// these values.
				rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\ODBC\\ODBC.INI\\" + dsn);
				rk.SetValue("Server", dbConn.Server);
				rk.SetValue("Port", dbConn.Port.ToString());
				rk.SetValue("Driver", driver_name);
				rk.SetValue("Option", "34819");
				rk.SetValue("Description", "DSN für Zephir Avenue");
				rk.Close();
				user.DSN = dsn;
				Trace.WriteLine("DSN = " + dsn, "Form");
			}
			catch (Exception e) {
				string stx = e.Message;
				if (rk != null) {
					rk.Close();
				}
				dsn = "";
			}
			return dsn;
		}

		/// <summary>
		/// Validates a report buffer after optional decompression and either returns true or throws
		/// ApplicationException with a translated message. It throws for a non-zero Bzip error
		/// code, a null buffer, fewer than 4000 bytes, or first four bytes that differ from the
		/// fixed signature; it never returns false. Example: a 3999-byte buffer fails the size test
		/// before its signature is read.
		/// </summary>
		private bool CheckBuffer(ref byte[] buffer_out, int err) {
			if (err != 0) {
				throw new ApplicationException(Sprachtools.Translate("Bei der Dekomprimierung der Reportdatei ist ein Fehler aufgetreten:\r\n{0} / {1}.", BzipStreamError.GetErrorText(err), err));
			}
			if (buffer_out == null) {
				throw new ApplicationException(Sprachtools.Translate("Die Reportdatei ist leer."));
			}
			if (buffer_out.Length < 4000) {
				throw new ApplicationException(Sprachtools.Translate("Die Reportdatei ist zu klein (Länge={0}).", buffer_out.Length));
			}
			if (buffer_out.Length > 3) {
				if (buffer_out[0] != 208 || buffer_out[1] != 207 || buffer_out[2] != 17 || buffer_out[3] != 224) {
					throw new ApplicationException(Sprachtools.Translate("Die Reportdatei hat ein ungültiges Format."));
				}
			}
			return true;
		}

		/// <summary>
		/// Returns no viewer control.
		/// </summary>
		public System.Windows.Forms.Control CreateViewer() {
			Trace.WriteLineIf(logKernelBase, "Kernel::CreateViewer", "|\\/|");
			return null;
		}

		public bool CRToWin(ReportDocumentHolder RDH, out PRINTER_PARAMS2 pp) {
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Copies a report's print options into pp. The report's printer name is tried on a fresh
		/// PrinterSettings; if Windows reports it invalid, the default printer's name is restored.
		/// pp.Druckername is only written when the report names a printer.
		/// </summary>
		internal void CRToWin(PRINTER_PARAMS2 pp, ReportDocument docu) {
			PrinterSettings printerset = new PrinterSettings();
			PageSettings pgset = printerset.DefaultPageSettings;
			PrintOptions options = docu.PrintOptions;
			PageMargins margins = options.PageMargins;

			if (options.PrinterName != "") {
				string sx = printerset.PrinterName;
				printerset.PrinterName = options.PrinterName;
				if (!printerset.IsValid) {
					printerset.PrinterName = sx;
				}
				pp.Druckername = printerset.PrinterName;
			}
			// UseDefault becomes Simplex; any other PrinterDuplex is cast by number to
			// System.Drawing's Duplex.
			pp.Dplx = (options.PrinterDuplex == PrinterDuplex.UseDefault ? Duplex.Simplex : (Duplex)options.PrinterDuplex);

			// Margins are copied only when all four are non-negative, each scaled by 0.175 and
			// rounded by Convert.ToInt32: 1000 becomes 175.
			if (margins.topMargin >= 0 && margins.bottomMargin >= 0 && margins.leftMargin >= 0 && margins.rightMargin >= 0) {
				pp.RandOben = Convert.ToInt32(margins.topMargin * 0.175);
				pp.RandLinks = Convert.ToInt32(margins.leftMargin * 0.175);
				pp.RandRechts = Convert.ToInt32(margins.rightMargin * 0.175);
				pp.RandUnten = Convert.ToInt32(margins.bottomMargin * 0.175);
			}
			pp.Querformat = (options.PaperOrientation == PaperOrientation.Landscape);

			// The report's paper size number is matched against the printer's PaperSize.Kind
			// values; a number of zero or below, or no match, falls back to the printer's default
			// paper name.
			int k = (int)options.PaperSize;
			pp.Papiername = "";
			if (k > 0) {
				foreach (PaperSize paperSize in printerset.PaperSizes) {
					if ((int)paperSize.Kind == k) {
						k = -1;
						pp.Papiername = paperSize.PaperName;
						break;
					}
				}
			}
			if (pp.Papiername == "") {
				pp.Papiername = printerset.DefaultPageSettings.PaperSize.PaperName;
			}

			// Crystal's paper source number minus one is compared with each printer source's
			// private kind field, so Crystal source 2 matches kind 1. If reading that field
			// throws, a warning box is shown and pp.Papierquelle stays empty.
			try {
				k = (int)options.PaperSource - 1;
				pp.Papierquelle = "";
				foreach (PaperSource paperSource in printerset.PaperSources) {
					if (Convert.ToInt32(fiPSrcKind.GetValue(paperSource)) == k) {
						pp.Papierquelle = paperSource.SourceName;
						break;
					}
				}
				if (pp.Papierquelle == "") {
					pp.Papierquelle = printerset.DefaultPageSettings.PaperSource.SourceName;
				}
			}
			catch {
				MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Der gewünschte Papiereinzug konnte nicht ermittelt werden.\nEs wird der Standardeinzug verwendet. (#RFLPREM)"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Applies the same mapping as the PRINTER_PARAMS2 overload, but writes to printerset and
		/// to the page settings object taken from its DefaultPageSettings at entry. Unlike that
		/// overload, nothing is substituted when no paper size or source matches; the page settings
		/// keep their previous values.
		/// </summary>
		internal void CRToWin(PrinterSettings printerset, ReportDocument docu) {
			PageSettings pgset = printerset.DefaultPageSettings;
			PrintOptions options = docu.PrintOptions;
			PageMargins margins = options.PageMargins;

			if (options.PrinterName != "") {
				string sx = printerset.PrinterName;
				printerset.PrinterName = options.PrinterName;
				if (!printerset.IsValid) {
					printerset.PrinterName = sx;
				}
			}
			printerset.Duplex = (options.PrinterDuplex == PrinterDuplex.UseDefault ? Duplex.Simplex : (Duplex)options.PrinterDuplex);

			if (margins.topMargin >= 0 && margins.bottomMargin >= 0 && margins.leftMargin >= 0 && margins.rightMargin >= 0) {
				pgset.Margins.Top = Convert.ToInt32(margins.topMargin * 0.175);
				pgset.Margins.Left = Convert.ToInt32(margins.leftMargin * 0.175);
				pgset.Margins.Right = Convert.ToInt32(margins.rightMargin * 0.175);
				pgset.Margins.Bottom = Convert.ToInt32(margins.bottomMargin * 0.175);
			}
			pgset.Landscape = (options.PaperOrientation == PaperOrientation.Landscape);

			int k = (int)options.PaperSize;
			if (k > 0) {
				foreach (PaperSize paperSize in printerset.PaperSizes) {
					if ((int)paperSize.Kind == k) {
						k = -1;
						pgset.PaperSize = paperSize;
						break;
					}
				}
			}
			try {
				k = (int)options.PaperSource - 1;
				foreach (PaperSource paperSource in printerset.PaperSources) {
					if (Convert.ToInt32(fiPSrcKind.GetValue(paperSource)) == k) {
						pgset.PaperSource = paperSource;
						break;
					}
				}
			}
			catch {
				MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Der gewünschte Papiereinzug konnte nicht ermittelt werden.\nEs wird der Standardeinzug verwendet. (#RFLPREM)"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Packs a time into bit fields: seconds in bits 0-5, minutes 6-11, hours 12-16, day 17-21,
		/// month 22-25, and years since 2004 from bit 26. Example: year offset 1, month 3, day 4,
		/// 05:06:07 gives 0x4000000 + 0xC00000 + 0x80000 + 0x5000 + 0x180 + 7 = 0x04C85187. The sum
		/// is computed in int before widening to long, so years before 2004 give negative values
		/// and a year offset of 32 or more exceeds the int range.
		/// </summary>
		public static long DateTime2Int32(DateTime dt) {
			return ((dt.Year - 2004) << 26) + (dt.Month << 22) + (dt.Day << 17) + (dt.Hour << 12) + (dt.Minute << 6) + dt.Second;
		}

		/// <summary>
		/// Drives the document's use count to zero before clearing the holder: IncUseCount returns
		/// the raised count, then DecUseCount is called until it reports 0. Example: a count of 2
		/// rises to 3, then falls to 2, 1 and 0. Any exception is swallowed, in which case
		/// ClearDocument may not run.
		/// </summary>
		public void DisposeDocument(ref ReportDocumentHolder RDH) {
			Trace.WriteLineIf(logKernelBase, "Kernel::DisposeDocument", "|\\/|");
			if (RDH != null && RDH.ReportDoc != null) {
				try {
					ReportDocument doc = RDH.ReportDoc as ReportDocument;
					int n = doc.IncUseCount();
					while (n > 0) {
						n = doc.DecUseCount();
					}
					RDH.ClearDocument();
				}
				catch {
				}
			}
		}

		/// <summary>
		/// Prepares a value for a single-quoted SQL literal by doubling backslashes and single
		/// quotes: a\b'c becomes a\\b''c.
		/// </summary>
		private static string EscapeSql(string value) {
			return value.Replace("\\", "\\\\").Replace("'", "''");
		}

		/// <summary>
		/// Rebuilds every form listed by the reader drx, running on the progress dialog's thread
		/// with the timer thread paused until the finally block. For each FormularID the form is
		/// reloaded into zdt_form, and ScanReport lists its printer codes and coded subreports.
		/// Each subreport with rows in formulartor_obj gets those rows applied by SetData. If any
		/// code was found, the modified report is saved to a temporary .rpt file and read back
		/// through LoadFormularFromFile, which puts a fresh compressed blob into the current row
		/// before Update.
		/// </summary>
		private void DoIt(IProgressDialog ipd) {
			try {
				TimerThreadManager.DisableTimer();
				// Returns early only when the reader field is null; the dialog is closed with true
				// here and with false after the loop.
				if (drx == null) {
					if (ipd != null) {
						ipd.CloseDialog(true);
					}
					return;
				}
				if (ipd != null) {
					ipd.SetMaximum(drx.Rows);
					if (drx.Rows == 1) {
						ipd.SetText(Sprachtools.Translate("Es wird 1 Formular aktualisiert ..."));
					}
					else {
						ipd.SetText(Sprachtools.Translate("Es werden {0} Formulare aktualisiert ...", drx.Rows));
					}
				}

				string ck, tmp_k, tmp_fn;
				ReportDocument reportdoc = null;
				new EnvironmentPermission(PermissionState.Unrestricted);
				string tp = Path.GetTempPath();
				new FileIOPermission(FileIOPermissionAccess.AllAccess, tp);
				ZephirDataTable zdt;
				while (drx.Read()) {
					try {
						// A load failure is reported and the form is skipped; the loop goes on
						// with the next ID.
						reportdoc = LoadFormularFromDB(ref zdt_form, drx.GetInt32(0), true).ReportDoc as ReportDocument;
					}
					catch (Exception ex) {
						string s = ex.Message;
						ZephirEvents.Notification(ex, Sprachtools.Translate("Formulartor"));
						reportdoc = null;
					}

					if (reportdoc == null) {
						Trace.WriteLine("Kaputt:" + drx.GetString(0), "Formulartor");
					}
					else {
						ck = "";
						foreach (DictionaryEntry de in ScanReport(reportdoc)) {
							// ScanReport's printer-code keys already carry braces, so here they
							// gain a second pair: key {X} adds {{X}} to the code list.
							if (de.Value == null) {		// == img
								tmp_k = de.Key.ToString();
								ck = ck + "{" + tmp_k + "}|";
								continue;
							}
							tmp_k = de.Key.ToString();
							ck = ck + tmp_k + "|";
							// Codes with no matching rows are skipped and not cached; the
							// subreport then keeps its layout, although its code was already added
							// to the list.
							if (slZDT.IndexOfKey(tmp_k) == -1) {
								zdt = new ZephirDataTable(dbConn, "SELECT o.* FROM formulartor_obj o,formulartor_subrpt s WHERE s.aName='" + EscapeSql(tmp_k) + "' and s.SubRptID=o.SubRptID");
								if (zdt.RowCount <= 0) {
									continue;
								}
								slZDT.Add(tmp_k, zdt);
							}
							ReportDocument reportdoc1 = de.Value as ReportDocument;
							SetData(ref reportdoc1, slZDT[tmp_k] as ZephirDataTable);
							reportdoc1.Close();
						}
						ck = ck.TrimEnd('|');
						if (ck != "") {
							// The stored code list is compared first, so the column is only
							// written when it differs.
							string where = "FormularID=" + drx.GetString(0);
							if (dbConn.gettext("SELECT aFormcodes FROM Formulare WHERE " + where) != ck) {
								dbConn.UpdateValues("Formulare", where, new Parameter("aFormcodes", ck));
							}
							// The round trip uses a new GUID-named file in the temp folder, which
							// is deleted afterwards even when saving or reloading fails.
							tmp_fn = tp + "{" + Guid.NewGuid().ToString() + "}.rpt";
							try {
								reportdoc.SaveAs(tmp_fn);
								reportdoc.Close();
								LoadFormularFromFile(ref zdt_form, false, tmp_fn, drx.GetInt32(0));
							}
							catch (Exception ex) {
								Trace.WriteLine(ex.Message, "Formulartor");
							}
							// Stamps the row with server time, estimated as local time plus the
							// offset FullRefresh measured.
							zdt_form["Timestamp"] = DateTime.Now.Add(tspan);
							try {
								File.Delete(tmp_fn);
							}
							catch {
							}
							zdt_form.Update();
						}
					}
					if (reportdoc != null) {
						reportdoc.Close();
					}
					// Aborting through the dialog stops the run after the current form.
					ipd.Increment(1);
					if (ipd.Aborted) {
						break;
					}
				}
				if (ipd != null) {
					ipd.CloseDialog(false);
				}
			}
			finally {
				TimerThreadManager.EnableTimer();
			}
		}

		/// <summary>
		/// Casts the format enum by number to Crystal's ExportFormatType and exports. Returns false
		/// for an empty holder, or after a notification when the export throws.
		/// </summary>
		public bool ExportToDisk(ReportDocumentHolder RDH, ExportFormatType2 Format, string Filename) {
			try {
				if (RDH != null && RDH.ReportDoc != null) {
					(RDH.ReportDoc as ReportDocument).ExportToDisk((ExportFormatType)Format, Filename);
					return true;
				}
				else
					return false;
			}
			catch (Exception ex) {
				ZephirEvents.Notification(ex);
				return false;
			}
		}

		/// <summary>
		/// This and the three extractors below return null without looking at their argument.
		/// </summary>
		public System.Collections.Generic.List<string> ExtractGroupFieldNames(object Report) {
			return null;
		}

		public System.Collections.Generic.List<string> ExtractParamFieldNames(object Report) {
			return null;
		}

		public System.Collections.Generic.List<string> ExtractTableFieldNames(object Table) {
			return null;
		}

		public ArrayList ExtractTables(object Report) {
			return null;
		}

		/// <summary>
		/// Starts a bulk rebuild: measures the clock offset, opens an empty Formulare table keyed
		/// on FormularID for DoIt to resync and update, clears the subreport row cache and opens a
		/// reader over the IDs to process. With bAllForms false, only forms with a non-empty
		/// aFormcodes are listed. The reader must be in drx before the dialog starts, because
		/// PrepDoIt runs DoIt from the dialog's StartThread event and DoIt reads that field. No
		/// dialog is shown when there are no rows.
		/// </summary>
		internal void FullRefresh(bool bAllForms) {
			this.tspan = dbConn.GetDateTime() - DateTime.Now;
			zdt_form = new ZephirDataTable(dbConn, "Formulare", "SELECT * FROM Formulare WHERE FALSE", null, false, new string[] {"FormularID"});
			slZDT.Clear();

			string sql = "SELECT FormularID FROM Formulare";
			if (!bAllForms) {
				sql += " WHERE (aFormcodes IS NOT NULL) AND (aFormcodes != '')";
			}
			using (drx = dbConn.getResultReaderEx(sql)) {
				if (drx.Rows > 0) {
					using (var progressDialog = new ProgressDialog(Sprachtools.Translate(" Die Formulare werden aktualisiert ..."))) {
						progressDialog.StartThread += new ProgressDialog.OnStartThread(PrepDoIt);
						progressDialog.ShowDialog(ZephirBaseForm4.MainWindow);
					}
				}
			}
		}

		/// <summary>
		/// Never returns null: an empty holder, a non-Crystal document and missing keywords all
		/// give an empty string.
		/// </summary>
		public string GetKeywordsInReport(ReportDocumentHolder RDH) {
			Trace.WriteLineIf(logKernelBase, "Kernel::GetKeywordsInReport", "|\\/|");
			String keywords = null;
			if (RDH != null && RDH.ReportDoc != null) {
				ReportDocument doc = RDH.ReportDoc as ReportDocument;
				if (doc != null) {
					keywords = doc.SummaryInfo.KeywordsInReport;
				}
			}
			if (keywords != null) {
				return keywords;
			}
			return "";
		}

		public ReportDocument GetReportDocument(ReportDocumentHolder RDH) {
			return (RDH != null && RDH.ReportDoc != null) ? (RDH.ReportDoc as ReportDocument) : null;
		}

		public bool InitPrinterSettings(ReportDocumentHolder RDH) {
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Reads a whole cache file, with the name taken relative to cachePath. A null name, a
		/// missing file or a failure to open gives null; errors while reading, after the open, are
		/// not caught. The buffer is filled by a single Read call sized to the file length.
		/// </summary>
		public byte[] LoadDataFromCache(string filename) {
			if (filename == null) {
				return null;
			}
			Stream f;
			byte[] buffer = null;
			try {
				string fn = cachePath + filename;
				if (!File.Exists(fn)) {
					return null;
				}
				f = new FileStream(fn, FileMode.Open, FileAccess.Read, FileShare.Read);
			}
			catch {
				return null;
			}
			buffer = new byte[f.Length];
			f.Read(buffer, 0, (int)f.Length);
			f.Close();
			return buffer;
		}

		/// <summary>
		/// Looks up the form's current Timestamp and Version, stores them in lastTimestamp and
		/// nVersion, then fetches the bytes keyed on them. A missing row returns null and leaves
		/// both fields unchanged.
		/// </summary>
		public byte[] LoadDataFromCacheEx(int id) {
			using (var drx = dbConn.getResultReaderEx("SELECT Timestamp,Version FROM formulare WHERE FormularID=" + id.ToString())) {
				if (drx.Read()) {
					this.lastTimestamp = drx.GetDateTime(0);
					this.nVersion = drx.GetInt32(1);
				}
				else {
					return null;
				}
			}
			return LoadDataFromCacheEx(id, lastTimestamp, nVersion);
		}

		/// <summary>
		/// A cache file name is the ID as eight hex digits, the packed timestamp as eight hex
		/// digits and the version as three decimal digits: ID 42, a time packing to 0x04C85187 and
		/// version 3 give 0000002A-04C85187-003.czf. A new timestamp or version changes the name,
		/// so the old file is missed, the blob is read from the database and SaveDataToCache
		/// replaces every older file of that ID. A missing row returns null.
		/// </summary>
		public byte[] LoadDataFromCacheEx(int id, DateTime timestamp, int Version) {
			string temp = DateTime2Int32(timestamp).ToString("X8");
			string fn = id.ToString("X8") + "-" + temp + "-" + Version.ToString("D3") + ".czf";

			byte[] bl = LoadDataFromCache(fn);
			if (bl == null) {
				using (var drx = dbConn.getResultReaderEx("SELECT blobDaten FROM formulare WHERE FormularID=" + id)) {
					if (drx.Read()) {
						bl = drx.GetArray(0);
						SaveDataToCache(fn, bl);
					}
				}
			}
			return bl;
		}

		/// <summary>
		/// Returns null with DateTime.MinValue for a missing or empty blob; otherwise the timestamp
		/// comes from lastTimestamp, which LoadDataFromCacheEx(int) has just set.
		/// </summary>
		public ReportDocumentHolder LoadFormular(int FormID, out DateTime TimeStamp) {
			Trace.WriteLineIf(true, "Kernel::LoadFormular(1)", "|\\/|");
			byte[] bl = LoadDataFromCacheEx(FormID);
			if (bl == null || bl.Length == 0) {
				TimeStamp = DateTime.MinValue;
				return null;
			}
			TimeStamp = this.lastTimestamp;
			return LoadFormularFromArray(bl, FormID);
		}

		public ReportDocumentHolder LoadFormular(int FormID, DateTime TimeStamp, int Version) {
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Turns stored bytes into a loaded ReportDocument. A buffer starting with the three bytes
		/// the code treats as marking compressed data is decompressed; any other buffer is used as
		/// it is. After CheckBuffer, the bytes go to a uniquely named temporary file because
		/// ReportDocument.Load takes a path, and the finally block deletes that file on every path.
		/// Exceptions, including those from CheckBuffer and from a null buffer, are shown through
		/// ZephirEvents and not rethrown.
		/// </summary>
		public ReportDocument LoadFormularFromArray(byte[] buffer_in) {
			ReportDocument reportdoc = null;
			string fn_tmp = null;

			try {
				int err = -1;
				byte[] buffer_out;
				if (buffer_in.Length > 3 && buffer_in[0] == 66 && buffer_in[1] == 90 && buffer_in[2] == 104) {
					buffer_out = BzipStream.Decompress(buffer_in);
					err = BzipStream.GetLastError();
				}
				else {
					buffer_out = buffer_in;
					err = 0;
				}
				if (CheckBuffer(ref buffer_out, err)) {
					fn_tmp = Path.GetTempPath() + "~" + Guid.NewGuid().ToString().Replace("-", "") + ".tmp";
					FileStream f = File.Create(fn_tmp);
					f.Write(buffer_out, 0, buffer_out.Length);
					f.Close();
					Trace.WriteLine("New Doc");
					reportdoc = new ReportDocument();
					Trace.WriteLine("Load Doc +");
					reportdoc.Load(fn_tmp);
					Trace.WriteLine("Load Doc -");
				}
			}
			catch (Exception e) {
				ZephirEvents.Notification(e, Sprachtools.Translate("Fehler beim Laden des Formulars"));
			}
			finally {
				if (fn_tmp != null && File.Exists(fn_tmp)) {
					File.Delete(fn_tmp);
				}
			}
			return reportdoc;
		}

		/// <summary>Lädt die Daten des Formulars aus einem Array. Wenn das Array komprimiert ist, wird dieses vorher entpackt.</summary>
		public byte[] LoadFormularDataFromArray(byte[] buffer_in) {
			// Shares the decompress-and-check steps of LoadFormularFromArray but returns the
			// checked bytes instead of a document; any failure is reported and yields null.
			byte[] buffer_out = null;
			try {
				int err = -1;
				if (buffer_in.Length > 3 && buffer_in[0] == 66 && buffer_in[1] == 90 && buffer_in[2] == 104) {
					buffer_out = BzipStream.Decompress(buffer_in);
					err = BzipStream.GetLastError();
				}
				else {
					buffer_out = buffer_in;
					err = 0;
				}
				if (!CheckBuffer(ref buffer_out, err)) {
					buffer_out = null;
				}
			}
			catch (Exception e) {
				buffer_out = null;
				ZephirEvents.Notification(e, Sprachtools.Translate("Fehler beim Laden des Formulars"));
			}
			return buffer_out;
		}

		/// <summary>
		/// The holder is built even when loading failed, so its document may be null.
		/// </summary>
		public ReportDocumentHolder LoadFormularFromArray(byte[] buffer_in, int FormID) {
			return new ReportDocumentHolder(CRViewerType.Obsolete_dotNet, LoadFormularFromArray(buffer_in), null, null, FormID);
		}

		/// <summary>
		/// Imports a report file into a Formulare object. The file is first loaded as a
		/// ReportDocument to prove it opens, then read whole and compressed into Formular.Bild.
		/// ScanReport's keys, joined with | in the list's sorted order, become Formcode: keys A1
		/// and B2 give A1|B2. A null or new Formular is replaced by a fresh one with ID and group 0
		/// and empty texts, while an existing one keeps those values. Open or compression failures
		/// show a message and return null.
		/// </summary>
		public ReportDocumentHolder LoadFormularFromDatei(ref Formulare Formular, string filename, int FormID) {
			if (filename == null) {
				return null;
			}
			Stream f;
			byte[] buffer_in, buffer_out;
			ReportDocument doc = null;
			try {
				doc = new ReportDocument();
				doc.Load(filename);
				// FileShare.ReadWrite lets this open succeed even when another handle has the file
				// open for writing.
				f = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			}
			catch {
				MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Das Formular konnte nicht geöffnet werden."), Sprachtools.Translate("Fehler beim Öffnen der Datei."), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return null;
			}

			SortedList sl = ScanReport(doc);

			string ck = "";
			foreach (DictionaryEntry de in sl) {
				ck += de.Key.ToString() + "|";
			}
			ck = ck.TrimEnd('|');

			buffer_in = new byte[f.Length];
			f.Read(buffer_in, 0, (int)f.Length);
			f.Close();

			// Compression level 9 is passed; any non-zero error code afterwards aborts the import.
			buffer_out = BzipStream.Compress(buffer_in, 9);
			if (BzipStream.GetLastError() != 0) {
				MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Das Formular konnte nicht komprimiert werden."), Sprachtools.Translate("Fehler bei der Kompression."), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return null;
			}

			ReportDocumentHolder RDH = new ReportDocumentHolder(CRViewerType.Obsolete_dotNet, doc, filename, "", FormID);
			if (Formular == null || Formular.IsNew) {
				Formular = new Formulare(User.Current);
				Formular.ID = 0;
				Formular.FormularGrpID = 0;
				Formular.Bezeichnung = "";
				Formular.Matchcode = "";
			}
			Formular.Dateiname = Path.GetFileName(filename);
			Formular.Formcode = ck;
			Formular.Bild = buffer_out;
			return RDH;
		}

		/// <summary>
		/// With Resync, the table is re-queried with the constructor's query prefix plus the ID, so
		/// it holds only that row; without it, the current contents are used as they are. An empty
		/// table gives null; otherwise the blob of the first row goes through
		/// LoadFormularFromArray. Zdt must not be null.
		/// </summary>
		public ReportDocumentHolder LoadFormularFromDB(ref ZephirDataTable Zdt, int ID, bool Resync) {
			if (Resync) {
				Zdt.Resync(query + ID.ToString());
			}
			if (Zdt.RowCount == 0) {
				return null;
			}
			Zdt.First();
			ReportDocument doc = LoadFormularFromArray(Zdt.GetArray(iBlobDaten));
			return new ReportDocumentHolder(CRViewerType.Obsolete_dotNet, doc, "", "", ID);
		}

		public ReportDocumentHolder LoadFormularFromFile(string FileName, string ParamName, int FormID) {
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Does the same import as LoadFormularFromDatei, but into the current row of zdt, with the
		/// branch chosen by table name without case. For FORMULARE, a row with zeroed ID and group
		/// and empty name and matchcode is added when bNew is set or the table is empty, then the
		/// file name and code list are written. For FORMULARTOR_SUBRPT, only a row with SubRptID 0
		/// is added in the same cases. Any other table gets nothing written and just the holder
		/// back.
		/// </summary>
		public ReportDocumentHolder LoadFormularFromFile(ref ZephirDataTable zdt, bool bNew, string filename, int FormID) {
			if (filename == null) {
				return null;
			}
			Stream f;
			byte[] buffer_in, buffer_out;
			ReportDocument doc = null;
			try {
				doc = new ReportDocument();
				doc.Load(filename);
				f = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			}
			catch {
				MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Das Formular konnte nicht geöffnet werden."), Sprachtools.Translate("Fehler beim Öffnen der Datei."), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return null;
			}

			SortedList sl = ScanReport(doc);

			string ck = "";
			foreach (DictionaryEntry de in sl) {
				ck += de.Key.ToString() + "|";
			}
			ck = ck.TrimEnd('|');

			buffer_in = new byte[f.Length];
			f.Read(buffer_in, 0, (int)f.Length);
			f.Close();

			buffer_out = BzipStream.Compress(buffer_in, 9);
			if (BzipStream.GetLastError() != 0) {
				MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Das Formular konnte nicht komprimiert werden."), Sprachtools.Translate("Fehler bei der Kompression."), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return null;
			}

			// Clearing first makes the row added below the table's only row.
			if (bNew) {
				zdt.Clear();
			}

			ReportDocumentHolder RDH = new ReportDocumentHolder(CRViewerType.Obsolete_dotNet, doc, filename, "", FormID);
			switch (zdt.TableName.ToUpper()) {
				case "FORMULARE":
					if (bNew || zdt.RowCount == 0) {
						zdt.AddRow();
						zdt[iFormularID] = 0;
						zdt[iFormularGrpID] = 0;
						zdt[iName] = "";
						zdt[iMatchcode] = "";
					}
					zdt[iFilename] = Path.GetFileName(filename);
					zdt["aFormcodes"] = ck;
					break;
				case "FORMULARTOR_SUBRPT":
					if (bNew || zdt.RowCount == 0) {
						zdt.AddRow();
						zdt["SubRptID"] = 0;
					}
					break;
				default:
					return RDH;
			}
			// The compressed file goes into the blob column of the current row for both known
			// tables; the database only changes when the caller updates the table.
			zdt[iBlobDaten] = buffer_out;
			return RDH;
		}

		/// <summary>
		/// Formular.Bild holds the stored bytes, compressed or not, as LoadFormularFromArray
		/// accepts both.
		/// </summary>
		public ReportDocumentHolder LoadFormularFromFormular(Formulare Formular, int ID) {
			ReportDocument doc = LoadFormularFromArray(Formular.Bild);
			return new ReportDocumentHolder(CRViewerType.Obsolete_dotNet, doc, "", "", ID);
		}

		/// <summary>
		/// Falls back to the standard printer's parameters when no stored row matches or its
		/// printer is unknown.
		/// </summary>
		public PRINTER_PARAMS2 LoadPrinterParams(ReportDocumentHolder RDH, bool bQuick) {
			PRINTER_PARAMS2 PP;
			if (!LoadPrinterParams(RDH, bQuick, out PP)) {
				PP = Printers2.GetPrinterParams(Printers2.StandardPrinterName);
			}
			return PP;
		}

		/// <summary>
		/// Reads one stored printer row for the form into a new PP and sets error_code: NO_USER
		/// when no row matches, UNKNOWN_PRINTER when the stored printer is not valid on this
		/// machine, and OK on success. On failure, PP is the fresh default object and false is
		/// returned.
		/// </summary>
		public bool LoadPrinterParams(ReportDocumentHolder RDH, bool bQuick, out PRINTER_PARAMS2 PP) {
			PP = new PRINTER_PARAMS2();
			StringBuilder sql = new StringBuilder("SELECT * FROM DruckerParam WHERE ", 1024);
			// Quick-print rows match on FormularID masked with 2147482624, which clears the low
			// ten bits and the sign bit, so form 1030 compares as 1024. Rows for this user and
			// rows with no user both qualify, and ORDER BY UserID DESC with LIMIT 1 keeps one of
			// them. A null or empty ParamName matches rows whose aParamName is null or empty.
			if (bQuick) {
				sql.Append(
					"(FormularID & " + 2147482624.ToString()
					+ ")=" + (RDH.FormID & 2147482624)
					+ " AND bQuick=1"
					+ " AND (UserID=" + user.UserID
					+ " OR UserID IS NULL)"
					+ " AND " + (String.IsNullOrEmpty(RDH.ParamName) ? "(aParamName IS NULL OR aParamName='')" : "aParamName='" + EscapeSql(RDH.ParamName) + "'")
					+ " ORDER BY UserID DESC"
				);
			}
			else {
				// Normal rows need the exact form ID, bQuick=0 and this user's ID; rows without a
				// user do not qualify.
				sql.Append("FormularID=" + RDH.FormID
					+ " AND bQuick=0"
					+ " AND UserID=" + user.UserID
					+ " AND " + (String.IsNullOrEmpty(RDH.ParamName) ? "(aParamName IS NULL OR aParamName='')" : "aParamName='" + EscapeSql(RDH.ParamName) + "'"));
			}
			sql.Append(" LIMIT 1");

			error_code = EC.UNKNOWN_ERROR;

			using (var drx = dbConn.getResultReaderEx(sql.ToString())) {
				if (drx.Read()) {
					PrinterSettings prs = new PrinterSettings();
					prs.PrinterName = drx.GetString("aDruckerName");
					// Setting PrinterName and then checking IsValid tests whether the stored
					// printer exists on this machine.
					if (prs.IsValid) {
						PP.Druckername = prs.PrinterName;
						PP.Papiername = drx.GetString("aPapierName");
						PP.Papierquelle = drx.GetString("aPapierQuelle");
						PP.RandOben = drx.GetInt32("RandOben");
						PP.RandUnten = drx.GetInt32("RandUnten");
						PP.RandLinks = drx.GetInt32("RandLinks");
						PP.RandRechts = drx.GetInt32("RandRechts");
						int tmp = drx.GetInt32("eDuplex");
						// Stored values of 0 or below become 1, which is Duplex.Simplex.
						PP.Dplx = (Duplex)((tmp > 0) ? tmp : 1);
						PP.Kopien = drx.GetInt16("Kopien");
						PP.Sortieren = drx.GetBoolean("bSortierung");
						PP.Querformat = drx.GetBoolean("bQuerformat");
						PP.Benutzerdef = drx.GetBoolean("bCustomFormat");
						PP.FormID = drx.GetInt32("FormularID");
						PP.Parameter = drx.GetString("aParamName");
						PP.Schnelldruck = drx.GetBoolean("bQuick");
						PP.Dateidruck = false;
						error_code = EC.OK;
						return true;
					}
					else {
						error_code = EC.UNKNOWN_PRINTER;
					}
				}
				else {
					error_code = EC.NO_USER;
				}
			}
			return false;
		}

		/// <summary>
		/// Readies a loaded report before printing. The optional handler sees the document first,
		/// through a new holder with FormID 0. Then DataSet tables are bound, database logon is
		/// applied if requested and subreport sources are set. Last, docParams is stored and
		/// parameters are filled with print values preferred. Returns false only for an empty
		/// holder.
		/// </summary>
		public bool PrepareReport(ReportDocumentHolder RDH, bool DatenbankAnmeldung, bool KomplettesDataset, ReportDocumentErzeugtHandler ReportDocumentErzeugt, DataSet dataSet, SubreportDataSource[] subReportDataSources, ArrayList DocParams, string ReportName) {
			Trace.WriteLine("Prepare+");
			if (RDH == null || RDH.ReportDoc == null) {
				return false;
			}
			ReportDocument reportdoc = (RDH.ReportDoc as ReportDocument);
			if (ReportDocumentErzeugt != null) {
				ReportDocumentErzeugtEventArgs args = new ReportDocumentErzeugtEventArgs();
				args.RDH = new ReportDocumentHolder(CRViewerType.Obsolete_dotNet, reportdoc, null, null, 0);
				ReportDocumentErzeugt(this, args);
			}

			int rowcount = 0;		// always 0 if not else
			// Each DataSet table is bound to the first report table whose connection has no
			// attributes or uses one of the two listed DLLs, and whose name matches either the
			// table name or DataSetName_TableName with '-' turned into '_'. Example: dataset
			// Rech-Daten with table Pos also matches Rech_Daten_Pos. With a single report table,
			// every dataset table matches it in turn, so the last one stays bound.
			if (dataSet != null && dataSet.Tables != null && dataSet.Tables.Count > 0) {
				string tablename, tablename_ext;
				ConnectionInfo Connection;
				Database db = reportdoc.Database;
				for (int ix = 0; ix < dataSet.Tables.Count; ix++) {
					tablename = dataSet.Tables[ix].TableName;
					tablename_ext = dataSet.DataSetName.Replace('-', '_') + "_" + dataSet.Tables[ix].TableName;
					for (int jx = 0; jx < db.Tables.Count; jx++) {
						try {
							Connection = db.Tables[jx].LogOnInfo.ConnectionInfo;
							// Tables using other connection DLLs are left for SetLogOnInfo; an
							// attribute lookup that throws also skips the table.
							if (Connection.Attributes.Collection.Count > 0) {
								string dll = Connection.Attributes.Collection.Lookup("Database DLL").ToString();
								if (dll != "crdb_fielddef.dll" && dll != "crdb_adoplus.dll") {
									continue;
								}
							}
						}
						catch {
							continue;
						}
						if (string.Compare(db.Tables[jx].Name, tablename, true) == 0
							|| string.Compare(db.Tables[jx].Name, tablename_ext, true) == 0
							|| db.Tables.Count == 1)
						{
							db.Tables[jx].SetDataSource(dataSet.Tables[ix]);
							rowcount++;
							break;
						}
					}
				}
			}
			if (DatenbankAnmeldung) {
				SetLogOnInfo(ref RDH, dbConn.User, dbConn.Password);
			}

			// A source naming a subreport is bound to that subreport. A source with no name, or
			// whose subreport comes back null, is bound to every subreport, but only when it is
			// the sole source.
			if (subReportDataSources != null) {
				ReportDocument subdoc;
				foreach (SubreportDataSource s in subReportDataSources) {
					if (s.SubReport != null && s.SubReport != "") {
						subdoc = reportdoc.OpenSubreport(s.SubReport);
						if (subdoc != null) {
							subdoc.SetDataSource(s.DataSource);
							continue;
						}
					}
					if (subReportDataSources.Length == 1) {
						foreach (ReportDocument subd in reportdoc.Subreports) {
							subd.SetDataSource(s.DataSource);
						}
						break;
					}
				}
			}

			// docParams must be set before SetParameter, which reads it; passing true makes print
			// values win over display values.
			docParams = DocParams;
			SetParameter(true, reportdoc);

			Trace.WriteLine("Prepare-");
			return true;
		}

		/// <summary>
		/// Lets the progress dialog's start event run DoIt with the dialog's progress interface.
		/// </summary>
		private void PrepDoIt(object sender, ProgressDialogStartEvent pdse) {
			DoIt(pdse.IProgressDialog);
		}

		/// <summary>
		/// Prints a prepared report. A report holding a text object named DRUCKERCODE goes through
		/// ZFormatEngine; any other goes through Crystal's PrintToPrinter. Returns false for a null
		/// report, or when the engine path finds no processor or no suitable printer, after hiding
		/// the waiting window and showing the reason.
		/// </summary>
		private bool PrintIt(ReportDocument reportdoc, PRINTER_PARAMS2 pp, bool Fax, ref WarteWin WaWin) {
			if (reportdoc == null) {
				return false;
			}
			// Normalises the page range: a negative start becomes 0 and an end before the start is
			// raised to it, so start 3 with end 1 becomes 3 to 3.
			if (pp.SeiteAnfang < 0) {
				pp.SeiteAnfang = 0;
			}
			if (pp.SeiteEnde < pp.SeiteAnfang) {
				pp.SeiteEnde = pp.SeiteAnfang;
			}

			bool bIsCCReport = false;
			CC_String = "";
			foreach (ReportObject ro in reportdoc.ReportDefinition.ReportObjects) {
				// The name test ignores case through ToUpper; only the first such object counts.
				if (ro.Kind == ReportObjectKind.TextObject && ro.Name.ToUpper() == "DRUCKERCODE") {
					bIsCCReport = true;
					CC_String = ((TextObject)ro).Text.ToUpper();
					break;
				}
			}


			if (bIsCCReport) {
				string ok = "";
				ZFormatEngine zfx = new ZFormatEngine(reportdoc);
				if (zfx == null || zfx.Processor == null) {
					ok = Sprachtools.Translate("Es wurde kein passender Steuercode {0} gefunden.\rBitte überprüfen sie die Einstellungen in der Nadeldruckerverwaltung.", zfx == null || zfx.EngineCode == null ? "" : "(" + zfx.EngineCode + ")");
				}
				else {
					// When the report's printer is not among the printers offered for the
					// processor, the first offered printer is used instead.
					ArrayList pol = PrinterSupport.GetAvailablePrinters(zfx.Processor);
					if (pol.Count > 0) {
						if (!pol.Contains(reportdoc.PrintOptions.PrinterName)) {
							reportdoc.PrintOptions.NoPrinter = false;
							reportdoc.PrintOptions.PrinterName = (string)pol[0];
						}

						// For a fax, the waiting window is closed before printing and the caller's
						// reference cleared, so the caller's finally block skips it.
						if (Fax) {
							WaWin.bDenyClosing = false;
							WaWin.Close();
							WaWin = null;
						}
						zfx.PrintToPrinter(pp.Kopien, pp.Sortieren, pp.SeiteAnfang, pp.SeiteEnde);
					}
					else {
						ok = Sprachtools.Translate("Es wurde kein passender Nadeldrucker gefunden.\rBitte überprüfen sie die Einstellungen in der Nadeldruckerverwaltung.\r(Steuercode: ") + zfx.Processor.Name + ")";
					}
				}
				// On every error path the window is still open, since it is only closed early on
				// the printing branch.
				if (ok != "") {
					WartefensterAusblenden(ref WaWin);
					MessageBox.Show(ZephirBaseForm4.MainWindow, ok, Sprachtools.Translate("Fehler beim Drucken"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
			else {
				if (Fax) {
					WartefensterAusblenden(ref WaWin);
				}
				reportdoc.PrintToPrinter(pp.Kopien, pp.Sortieren, pp.SeiteAnfang, pp.SeiteEnde);
			}

			return true;
		}

		/// <summary>
		/// Prints a form at once with its stored quick-print settings, without a dialog. It shows a
		/// waiting window (not while a debugger is attached), pumps messages once so the window
		/// paints, then loads the quick printer row, the form bytes through the cache and the
		/// document. It then fires ReportDocumentErzeugt, prepares the report and applies the
		/// printer parameters. A failed step ends in one message box naming the form type and the
		/// settings menu, and returns false; exceptions are rethrown as ApplicationException with
		/// only the message kept.
		/// </summary>
		public bool QuickPrint(int id, string FormParam, System.Collections.ArrayList DocParams, bool DatenbankAnmeldung, bool KomplettesDataset, ReportDocumentErzeugtHandler ReportDocumentErzeugt, DataSet dataSet, SubreportDataSource[] subReportDataSources, string ReportName) {
			if (PrinterSettings.InstalledPrinters.Count == 0) {
				return false;
			}

			// --------------------------------------------------
			WarteWin WaWin = null;
			try {
				// --------------------------------------------------
				WaWin = new WarteWin(Sprachtools.Translate("Der Druckvorgang läuft ..."));
				WaWin.timer1.Start();
				if (!Debugger.IsAttached) {
					WaWin.Show();
				}
				Application.DoEvents();
				// --------------------------------------------------

				string ok = "";
				PRINTER_PARAMS2 pp;
				ReportDocument reportdoc = null;
				ReportDocumentHolder RDH = null;
				RDH = new ReportDocumentHolder(CRViewerType.Obsolete_dotNet, null, null, ReportName, id);
				// This holder has no document; LoadPrinterParams only reads its FormID and
				// ParamName. An empty printer name afterwards means no usable row, and error_code
				// tells which case applies.
				pp = LoadPrinterParams(RDH, true);
				if (pp.Druckername == "") {
					if (error_code == EC.NO_USER) {
						ok = Sprachtools.Translate("Für dieses Formular wurde noch kein Schnelldruck eingerichtet.");
					}
					else {
						ok = Sprachtools.Translate("Der angegebene Drucker konnte nicht gefunden werden.");
					}
				}
				else {
					byte[] bl;
					bl = LoadDataFromCacheEx(id);
					if (bl == null) {
						ok = Sprachtools.Translate("Das passende Formular konnte nicht gefunden werden.");
					}
					else {
						reportdoc = LoadFormularFromArray(bl);
						if (reportdoc == null) {
							ok = Sprachtools.Translate("Das passende Formular konnte nicht geladen werden.");
						}
						else {
							//--------------------------------						
							RDH = new ReportDocumentHolder(CRViewerType.Obsolete_dotNet, reportdoc, null, ReportName, id);
							if (ReportDocumentErzeugt != null) {
								ReportDocumentErzeugtEventArgs args = new ReportDocumentErzeugtEventArgs();
								args.RDH = RDH;
								ReportDocumentErzeugt.Invoke(this, args);
							}
							// The handler was already called above, so null is passed here to
							// avoid a second call.
							PrepareReport(RDH, DatenbankAnmeldung, KomplettesDataset, null, dataSet, subReportDataSources, DocParams, "");
							//--------------------------------
							if (!WinToCR(reportdoc, pp)) {
								ok = Sprachtools.Translate("Die Druckparameter konnten nicht gesetzt werden.");
							}
						}
					}
				}
				// Each failure closes the waiting window and clears the reference before the
				// message box is shown.
				if (ok != "") {
						if (WaWin != null) {
							WaWin.bDenyClosing = false;
							WaWin.Close();
							WaWin = null;
						}
					string ok1 = ok + "\r\r" + Sprachtools.Translate("Bitte überprüfen sie ggf. die Einstellungen für den Schnelldruck");
					if (FormParam != null && FormParam != "") {
						ok1 += Sprachtools.Translate(" für den Formulartyp ") + "'" + FormParam + "'.";
					}
					else {
						ok1 += ".";
					}
					ok1 = ok1 + "\r" + Sprachtools.Translate("Sie können diese unter 'Datei/Administration/Schnelldruck' ändern.");
					MessageBox.Show(ZephirBaseForm4.MainWindow, ok1, Sprachtools.Translate("Schnelldruck"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}

				// Quick print always prints every page.
				pp.SeiteAnfang = 0;
				pp.SeiteEnde = 0;        // Minimum:SeiteAnfang, Maximum:Seitenanzahl, 0 = Alle Seiten drucken
				return PrintIt(reportdoc, pp, false, ref WaWin);
			}
			catch (Exception ex) {
				throw new ApplicationException(ex.Message);
			}
			finally {
				// Closes the window unless an earlier step already closed it and cleared the
				// reference.
				if (WaWin != null) {
					WaWin.bDenyClosing = false;
					WaWin.Close();
				}
			}
		}

		/// <summary>
		/// Writes a form's bytes to the cache after deleting every cached file whose name shares
		/// the first nine characters; for names from LoadDataFromCacheEx, those are the hex ID and
		/// its dash. Example: writing 0000002A-04C85187-003.czf first removes all 0000002A-*.czf
		/// files. Listing the folder happens outside the try, so its errors reach the caller;
		/// deletion and write failures return false, as does a null name.
		/// </summary>
		public bool SaveDataToCache(string cache_file, byte[] buffer_in) {
			if (cache_file != null) {
				string delpattern = cache_file.Remove(9) + "*.czf";
				string[] fnl = Directory.GetFiles(cachePath, delpattern);
				try {
					foreach (string fn in fnl) {
						File.Delete(fn);
					}
					FileStream f = File.Create(cachePath + cache_file);
					f.Write(buffer_in, 0, buffer_in.Length);
					f.Close();
					return true;
				}
				catch {
				}
			}
			return false;
		}

		/// <summary>
		/// Collects a report's form codes into a SortedList. A top-level text object named
		/// DruckerCode (any case) has |, { and } removed, is trimmed and wrapped in braces, and is
		/// stored with a null value: text ab|c gives {abc}. A top-level subreport contributes the
		/// first word of its first text object named FormCode, with | removed, stored with the
		/// opened subreport as value: RE01 Rechnung gives RE01. A duplicate key makes Add throw,
		/// and the catch ends the scan with the keys found so far.
		/// </summary>
		internal SortedList ScanReport(ReportDocument docu) {
			string t;
			string tk = "";
			SortedList sl = new SortedList();

			try {
				foreach (ReportObject ro in docu.ReportDefinition.ReportObjects) {
					if (ro is TextObject && string.Compare(ro.Name, "DruckerCode", true) == 0) {
						t = (ro as TextObject).Text.Replace("|", "").Replace("{", "").Replace("}", "");
						t = "{" + t.Trim() + "}";
						tk = tk + t.Trim() + "|";
						sl.Add(t, null);
					}
					else if (ro is SubreportObject) {
						SubreportObject sro = (SubreportObject)ro;
						ReportDocument rd = sro.OpenSubreport(sro.SubreportName);
						foreach (ReportObject subro in rd.ReportDefinition.ReportObjects) {
							if (subro is TextObject && string.Compare(subro.Name, "FormCode", true) == 0) {
								t = (subro as TextObject).Text.Split(' ')[0].Replace("|", "");
								tk = tk + t.Trim() + "|";
								sl.Add(t, rd);
								break;
							}
						}
					}
				}
			}
			catch (Exception e) {
				string stx = e.Message;
			}
			tk = tk.TrimEnd('|');
			Trace.WriteLine(tk, "ScanRpt");
			return sl;
		}

		/// <summary>
		/// Applies layout rows to every object of a subreport. An object whose upper-cased name is
		/// found in zdt's aName column gets geometry, format, border and kind-specific values, read
		/// in sequence from that row's blobFormat stream. An object without a row is suppressed.
		/// Returns true whenever it does not throw.
		/// </summary>
		internal bool SetData(ref ReportDocument docu, ZephirDataTable zdt) {
			foreach (ReportObject ro in docu.ReportDefinition.ReportObjects) {
				if (zdt.Locate("aName", ro.Name.ToUpper())) {
					MemoryStreamEx ms = new MemoryStreamEx(zdt.GetStream("blobFormat"));
					try {
						// Line geometry is written to the reflected inner drawing object. A line
						// with non-zero width is treated as horizontal, getting Right from left
						// plus width and Bottom equal to top; otherwise it gets Bottom from top
						// plus height and Right equal to left.
						if (ro.Kind == ReportObjectKind.LineObject) {
							foreach (PropertyInfo pi in piDrwObj) {
								if (pi.PropertyType.Equals(typeof(ISCRDrawingObject))) {
									DrawingObject dro = ro as DrawingObject;
									ISCRDrawingObject iscr_drwobj = (ISCRDrawingObject)pi.GetValue(dro, null);
									int top = ms.ReadInt32();
									int left = ms.ReadInt32();
									int width = ms.ReadInt32();
									int height = ms.ReadInt32();

									iscr_drwobj.Top = top;
									iscr_drwobj.Left = left;
									iscr_drwobj.Width = width;
									iscr_drwobj.Height = height;
									if (width != 0) {
										iscr_drwobj.Right = left + width;
										dro.Bottom = top;
									}
									else {
										iscr_drwobj.Bottom = top + height;
										dro.Right = left;
									}
									break;
								}
							}
						}
						else if (ro.Kind == ReportObjectKind.BoxObject) {
							// Boxes store top, left, width and height, which become corner
							// coordinates: top 100, left 50, width 200 and height 80 give right
							// 250 and bottom 180.
							ISCRBoxObject iscr_boxobj = (ISCRBoxObject)piBoxObj.GetValue(ro, null);
							int top = ms.ReadInt32();
							int left = ms.ReadInt32();

							iscr_boxobj.Top = top;
							iscr_boxobj.Left = left;
							iscr_boxobj.Right = left + ms.ReadInt32();
							iscr_boxobj.Bottom = top + ms.ReadInt32();
							ro.Left = left;
						}
						else {
							// Other objects take the four values directly.
							ro.Top = ms.ReadInt32();
							ro.Left = ms.ReadInt32();
							ro.Width = ms.ReadInt32();
							ro.Height = ms.ReadInt32();
						}
					}
					catch (Exception ex) {
						string s = ex.Message;
						// If geometry fails, the stream moves to offset 16, just past the four
						// 4-byte values, so the format fields after them are still read from the
						// right place.
						ms.Seek(16L, SeekOrigin.Begin);
					}
					// In the flag byte, bits 0x10, 0x20, 0x40 and 0x80 switch can-grow, suppress,
					// keep-together and close-at-page-break, and the low four bits give the
					// horizontal alignment: 0x32 means can-grow, suppress and alignment 2.
					int flags = ms.ReadByte();
					ObjectFormat objectFormat = ro.ObjectFormat;
					objectFormat.EnableCanGrow		= (flags & (0x10)) != 0;
					objectFormat.EnableSuppress		= (flags & (0x20)) != 0;
					objectFormat.EnableKeepTogether	= (flags & (0x40)) != 0;
					objectFormat.EnableCloseAtPageBreak = (flags & (0x80)) != 0;
					objectFormat.HorizontalAlignment = (Alignment)(flags & 15);
					Border border = ro.Border;
					// Colours are 32-bit ARGB values. After them come one shadow byte (1 means on)
					// and line-style bytes for bottom, right, left and top, so the kind-specific
					// part starts at offset 30.
					border.BackgroundColor = Color.FromArgb(ms.ReadInt32());
					border.BorderColor = Color.FromArgb(ms.ReadInt32());
					border.HasDropShadow	= (ms.ReadByte() == 1);
					border.BottomLineStyle	= (LineStyle)ms.ReadByte();
					border.RightLineStyle	= (LineStyle)ms.ReadByte();
					border.LeftLineStyle	= (LineStyle)ms.ReadByte();
					border.TopLineStyle		= (LineStyle)ms.ReadByte();
					switch (ro.Kind) {
						case ReportObjectKind.BoxObject:
							BoxObject bro = (BoxObject)ro;
							// The single corner radius sets both the ellipse width and the ellipse
							// height.
							int rxy = ms.ReadInt32();
							ISCRBoxObject iscr_bro = (ISCRBoxObject)piBoxObj.GetValue(bro, null);
							iscr_bro.CornerEllipseHeight = rxy;
							iscr_bro.CornerEllipseWidth = rxy;
							bro.FillColor = Color.FromArgb(ms.ReadInt32());
							bro.LineColor = Color.FromArgb(ms.ReadInt32());
							bro.LineThickness = ms.ReadInt32();
							bro.LineStyle = (LineStyle)ms.ReadByte();
							break;

						case ReportObjectKind.LineObject:
							LineObject lro = (LineObject)ro;
							lro.LineColor = Color.FromArgb(ms.ReadInt32());
							lro.LineThickness = ms.ReadInt32();
							lro.LineStyle = (LineStyle)ms.ReadByte();
							break;

						case ReportObjectKind.TextObject:
							TextObject txto = (TextObject)ro;
							txto.Color = Color.FromArgb(ms.ReadInt32());
							// The text comes from the row's blobDaten column as UTF-8, not from
							// the format stream.
							txto.Text = Encoding.UTF8.GetString(zdt.GetArray("blobDaten"));
							// Font fields rely on C#'s left-to-right argument evaluation: a length
							// byte, that many name bytes in the system default encoding, the size
							// as an int in thousandths truncated by integer division (10500 gives
							// 10), then a style byte.
							txto.ApplyFont(new Font(
								Encoding.Default.GetString(ms.ReadBytes(ms.ReadByte())),
								ms.ReadInt32() / 1000,
								(FontStyle)ms.ReadByte()
								));
							break;

						case ReportObjectKind.FieldObject:
							FieldObject fldO = (FieldObject)ro;
							fldO.Color = Color.FromArgb(ms.ReadInt32());
							FormulaFieldDefinition ffd = fldO.DataSource as FormulaFieldDefinition;
							if (ffd != null) {
								// Only formula fields take the row's text, as their formula; other
								// fields still read their colour and font.
								ffd.Text = Encoding.UTF8.GetString(zdt.GetArray("blobDaten"));
							}
							fldO.ApplyFont(new Font(
								Encoding.Default.GetString(ms.ReadBytes(ms.ReadByte())),
								ms.ReadInt32() / 1000,
								(FontStyle)ms.ReadByte()
								));
							break;
					}
					ms.Close();
				}
				else {
					ro.ObjectFormat.EnableSuppress = true;
				}
			}
			return true;
		}

		/// <summary>
		/// Points every database-backed table at the ODBC DSN from BuildDSN, with the given user
		/// and password and the connection's database name. It handles each top-level subreport's
		/// tables first, then the main report's. Tables using one of the two listed DLLs are
		/// skipped, since PrepareReport binds those to DataSets; if the attribute lookup throws,
		/// the table is traced and treated as database-backed. Failures for a single table are only
		/// traced.
		/// </summary>
		public void SetLogOnInfo(ref ReportDocumentHolder RDH, string user, string password) {
			ReportDocument reportdoc = RDH.ReportDoc as ReportDocument;
			ReportDocument.EnableEventLog(EventLogLevel.LogCQIErrors);
			string DSN = BuildDSN();

			foreach (ReportObject ro in reportdoc.ReportDefinition.ReportObjects) {
				if (ro is SubreportObject) {
					foreach (Table tab1 in (ro as SubreportObject).OpenSubreport((ro as SubreportObject).SubreportName).Database.Tables) {
						TableLogOnInfo tbInfo;
						try {
							tbInfo = tab1.LogOnInfo;
							ConnectionInfo ci = tbInfo.ConnectionInfo;
							try {
								if (ci.Attributes.Collection.Count > 0) {
									string dll = ci.Attributes.Collection.Lookup("Database DLL").ToString();
									if (dll == "crdb_fielddef.dll" || dll == "crdb_adoplus.dll") {
										continue;
									}
								}
							}
							catch (Exception ex) {
								string exs = ex.Message;
								Trace.WriteLine(ex.Message, "FormView Lookup");
							}
							ci.UserID = user;
							ci.Password = password;
							ci.ServerName = DSN;
							ci.DatabaseName = dbConn.Database;
							tab1.ApplyLogOnInfo(tbInfo);
						}
						catch (Exception ex) {
							string exs = ex.Message;
							Trace.WriteLine(ex.Message, "FormView Apply");
						}
					}
				}
			}
			bool tc_ok = false;
			foreach (Table tab in reportdoc.Database.Tables) {
				TableLogOnInfo tbInfo;
				try {
					tbInfo = tab.LogOnInfo;
					ConnectionInfo ci = tbInfo.ConnectionInfo;
					try {
						if (ci.Attributes.Collection.Count > 0) {
							string dll = ci.Attributes.Collection.Lookup("Database DLL").ToString();
							if (dll == "crdb_fielddef.dll" || dll == "crdb_adoplus.dll") {
								continue;
							}
						}
					}
					catch (Exception ex) {
						string exs = ex.Message;
						Trace.WriteLine(ex.Message, "FormView Lookup");
					}
					ci.UserID = user;
					ci.Password = password;
					ci.ServerName = DSN;
					ci.DatabaseName = dbConn.Database;
					tab.ApplyLogOnInfo(tbInfo);
				}
				catch (Exception ex) {
					string exs = ex.Message;
					Trace.WriteLine("Tabelle: " + tab.Name + " / Exception: " + ex.Message, "FormView");
				}
				// Connectivity is tested on tables with a known connection type until one test
				// succeeds.
				if (tab.LogOnInfo.ConnectionInfo.Type != ConnectionInfoType.Unknown && tc_ok==false) {
					tc_ok = tab.TestConnectivity();
				}
			}
		}

		/// <summary>
		/// Fills the main report's parameters by index, then those of each top-level subreport
		/// through the subreport overload, which sets them on the main document by name and
		/// subreport name. A null report does nothing.
		/// </summary>
		internal void SetParameter(bool bPrinting, ReportDocument rpd)
		{
			if (rpd == null) {
				return;
			}
			Trace.WriteLine("SP+ b,r");
			SetParameter(rpd, bPrinting);
			foreach (ReportObject ro in rpd.ReportDefinition.ReportObjects) {
				if (ro is SubreportObject) {
					SubreportObject so = (ro as SubreportObject);
					Trace.WriteLine(so.SubreportName, "SubRpt");
					SetParameter(so.OpenSubreport(so.SubreportName), bPrinting, rpd, so.SubreportName);
				}
			}
			Trace.WriteLine("SP- b,r");
		}

		/// <summary>
		/// Gives every parameter of rpd a value by index. A parameter is skipped when its
		/// ReportName is non-empty and its name starts with "Pm-" and contains '.', '?' or '$'.
		/// Otherwise the first FormParam whose name equals ParameterFieldName supplies the value,
		/// with print_val winning when bPrinting is set and it is non-null. Without a value, the
		/// first default value is used, or else false, 0, the current time or "" by kind. An error
		/// on one parameter shows a box and the loop goes on.
		/// </summary>
		internal void SetParameter(ReportDocument rpd, bool bPrinting)
		{
			Trace.WriteLine("SP+ r,b");
			int count = rpd.DataDefinition.ParameterFields.Count;
			for (int ix = 0; ix < count; ix++) {
				ParameterFieldDefinition pv = rpd.DataDefinition.ParameterFields[ix];
				if (pv.ReportName != "") {
					if (pv.Name.StartsWith("Pm-")) {
						if (pv.Name.IndexOfAny(cc_skip) != -1) {
							continue;
						}
					}
					Trace.WriteLine("Cont: " + pv.Name, "FrmScan");
				}
				try {
					object val = null;
					bool found;
					if (docParams != null && docParams.Count > 0) {
						found = false;
						string s = pv.ParameterFieldName;
						foreach (FormParam fp in docParams) {
							if (fp.name == s) {
								object o;
								if (bPrinting && fp.print_val != null) {
									o = fp.print_val;
								}
								else {
									o = fp.val;
								}
								// A discrete parameter turns a list into several discrete values
								// and takes anything else as one value. A range parameter accepts
								// only a list of two-element lists giving start and end; other
								// items are dropped, and a non-list leaves no value. A mixed
								// parameter takes both: a list holding [1, 5] and 7 gives the
								// range 1 to 5 plus the value 7.
								if (pv.DiscreteOrRangeKind == DiscreteOrRangeKind.DiscreteValue) {
									if (o is ArrayList) {
										ParameterValues pvxs = new ParameterValues();
										foreach (object oo in (o as ArrayList)) {
											ParameterDiscreteValue pdvx = new ParameterDiscreteValue();
											pdvx.Value = oo;
											pvxs.Add(pdvx);
										}
										val = pvxs;
									}
									else {
										val = o;
									}
								}
								else if (pv.DiscreteOrRangeKind == DiscreteOrRangeKind.RangeValue) {
									if (o is ArrayList) {
										ParameterValues pvxr = new ParameterValues();
										foreach (object oo in (o as ArrayList)) {
											if (oo is ArrayList) {
												ParameterRangeValue prv = new ParameterRangeValue();
												prv.StartValue = (oo as ArrayList)[0];
												prv.EndValue = (oo as ArrayList)[1];
												pvxr.Add(prv);
											}
										}
										val = pvxr;
									}
									else {
										Trace.WriteLine("Nix1", "FrmScan");
									}
								}
								else {
									if (o is ArrayList) {
										ParameterValues pvxrd = new ParameterValues();
										foreach (object oo in (o as ArrayList)) {
											if (oo is ArrayList) {
												ParameterRangeValue prv = new ParameterRangeValue();
												prv.StartValue = (oo as ArrayList)[0];
												prv.EndValue = (oo as ArrayList)[1];
												pvxrd.Add(prv);
											}
											else {
												ParameterDiscreteValue pdv = new ParameterDiscreteValue();
												pdv.Value = oo;
												pvxrd.Add(pdv);
											}
										}
										val = pvxrd;
									}
									else {
										Trace.WriteLine("Nix2", "FrmScan");
									}
								}
								found = true;
								break;
							}
						}
						if (!found) {
							Trace.WriteLine("Nix3: " + s, "FrmScan");
						}
					}
					// A value built from an empty list is still set, as an empty collection.
					if (val != null) {
						rpd.SetParameterValue(ix, val);
					}
					else if (pv.DefaultValues.Count > 0) {
						rpd.SetParameterValue(ix, pv.DefaultValues[0]);
					}
					else {
						// Kinds not listed leave val null, so such a parameter stays unset.
						switch (pv.ParameterValueKind) {
							case ParameterValueKind.BooleanParameter:
								val = false;
								break;
							case ParameterValueKind.NumberParameter:
							case ParameterValueKind.CurrencyParameter:
								val = 0d;
								break;
							case ParameterValueKind.DateParameter:
							case ParameterValueKind.DateTimeParameter:
							case ParameterValueKind.TimeParameter:
								val = DateTime.Now;
								break;
							case ParameterValueKind.StringParameter:
								val = "";
								break;
						}
						if (val != null) {
							rpd.SetParameterValue(ix, val);
						}
					}
				}
				catch (Exception e) {
					MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Fehler beim Setzen des {0}. Parameters ({1}) aufgetreten.\r{2}", ix + 1, pv.Name, e.Message), Sprachtools.Translate(" FormularModul"));
				}
			}
			Trace.WriteLine("SP- r,b");
		}

		public void SetParameter(bool bPrinting, ReportDocumentHolder RDH) {
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Uses the same matching and fallbacks as the two-argument overload, but sets values on
		/// basedoc by parameter name and subreport name, and applies a type default only when
		/// ParameterFieldName has no '?'.
		/// </summary>
		private void SetParameter(ReportDocument rpd, bool bPrinting, ReportDocument basedoc, string sr_name)
		{
			Trace.WriteLine("SP+ r,b,r,s");
			int count = rpd.DataDefinition.ParameterFields.Count;
			for (int ix = 0; ix < count; ix++) {
				ParameterFieldDefinition pv = rpd.DataDefinition.ParameterFields[ix];
				if (pv.ReportName != "") {
					if (pv.Name.StartsWith("Pm-")) {
						if (pv.Name.IndexOfAny(cc_skip) != -1) {
							continue;
						}
					}
					Trace.WriteLine("Cont: " + pv.Name, "FrmScan");
				}
				try {
					object val = null;
					bool found;
					if (docParams != null && docParams.Count > 0) {
						found = false;
						string s = pv.ParameterFieldName;
						foreach (FormParam fp in docParams) {
							if (fp.name == s) {
								object o;
								if (bPrinting && fp.print_val != null) {
									o = fp.print_val;
								}
								else {
									o = fp.val;
								}
								if (pv.DiscreteOrRangeKind == DiscreteOrRangeKind.DiscreteValue) {
									if (o is ArrayList) {
										ParameterValues pvxs = new ParameterValues();
										foreach (object oo in (o as ArrayList)) {
											ParameterDiscreteValue pdvx = new ParameterDiscreteValue();
											pdvx.Value = oo;
											pvxs.Add(pdvx);
										}
										val = pvxs;
									}
									else {
										val = o;
									}
								}
								else if (pv.DiscreteOrRangeKind == DiscreteOrRangeKind.RangeValue) {
									if (o is ArrayList) {
										ParameterValues pvxr = new ParameterValues();
										foreach (object oo in (o as ArrayList)) {
											if (oo is ArrayList) {
												ParameterRangeValue prv = new ParameterRangeValue();
												prv.StartValue = (oo as ArrayList)[0];
												prv.EndValue = (oo as ArrayList)[1];
												pvxr.Add(prv);
											}
										}
										val = pvxr;
									}
									else {
										Trace.WriteLine("Nix1", "FrmScan");
									}
								}
								else {
									if (o is ArrayList) {
										ParameterValues pvxrd = new ParameterValues();
										foreach (object oo in (o as ArrayList)) {
											if (oo is ArrayList) {
												ParameterRangeValue prv = new ParameterRangeValue();
												prv.StartValue = (oo as ArrayList)[0];
												prv.EndValue = (oo as ArrayList)[1];
												pvxrd.Add(prv);
											}
											else {
												ParameterDiscreteValue pdv = new ParameterDiscreteValue();
												pdv.Value = oo;
												pvxrd.Add(pdv);
											}
										}
										val = pvxrd;
									}
									else {
										Trace.WriteLine("Nix2", "FrmScan");
									}
								}
								found = true;
								break;
							}
						}
						if (!found) {
							Trace.WriteLine("Nix3: " + s, "FrmScan");
						}
					}
					if (val != null) {
						basedoc.SetParameterValue(rpd.DataDefinition.ParameterFields[ix].Name, val, sr_name);
					}
					else if (pv.DefaultValues.Count > 0) {
						basedoc.SetParameterValue(rpd.DataDefinition.ParameterFields[ix].Name, pv.DefaultValues[0], sr_name);
					}
					else {
						switch (pv.ParameterValueKind) {
							case ParameterValueKind.BooleanParameter:
								val = false;
								break;
							case ParameterValueKind.NumberParameter:
							case ParameterValueKind.CurrencyParameter:
								val = 0d;
								break;
							case ParameterValueKind.DateParameter:
							case ParameterValueKind.DateTimeParameter:
							case ParameterValueKind.TimeParameter:
								val = DateTime.Now;
								break;
							case ParameterValueKind.StringParameter:
								val = "";
								break;
						}
						if (val != null && pv.ParameterFieldName.IndexOf('?') == -1) {
							basedoc.SetParameterValue(rpd.DataDefinition.ParameterFields[ix].Name, val, sr_name);
						}
					}
				}
				catch (Exception e) {
					MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Fehler beim Setzen des {0}. Parameters ({1}) aufgetreten.\r{2}", ix + 1, pv.Name, e.Message), Sprachtools.Translate(" FormularModul"));
				}
			}
			Trace.WriteLine("SP- r,b,r,s");
		}

		/// <summary>
		/// Prints after a page-range dialog. Printer parameters come from RDH.PP or, if that is
		/// null, from the user's stored row (falling back to the standard printer), and are kept in
		/// RDH.PP for the next call. The dialog opens with pages 1 to MaxPage, CurrPage, the
		/// printer name, the collate flag and the copy count; for a fax its title and button read
		/// Faxen. Cancel returns false; OK writes the page range and copy count into pp.
		/// </summary>
		public bool StdPrint(ReportDocumentHolder RDH, int MaxPage, int CurrPage, bool Fax) {
			if (PrinterSettings.InstalledPrinters.Count == 0 || RDH == null) {
				return false;
			}
			ReportDocument reportdoc = RDH.ReportDoc as ReportDocument;
			if (reportdoc == null) {
				return false;
			}
			PRINTER_PARAMS2 pp = RDH.PP;
			if (pp == null) {
				Trace.WriteLine("PRINTER_PARMS2 == null, lade Standardrucker", "Kernel::StdPrint");
				pp = LoadPrinterParams(RDH, false);
				RDH.PP = pp;
			}
			if (pp == null) {
				return false;
			}
			//--------------------------------
			using (FormularDruck fd = new FormularDruck(1, MaxPage, CurrPage, MaxPage, pp.Druckername, pp.Sortieren, pp.Kopien)) {
				if (Fax) {
					fd.Text = Sprachtools.Translate("Faxen");
					fd.btOK.Text = Sprachtools.Translate("Faxen");
				}

				if (fd.ShowDialog(ZephirBaseForm4.MainWindow) != DialogResult.OK) {
					// Anwender hat abgebrochen
					return false;
				}
				else {
					// All pages is encoded as 0 to 0; otherwise the page numbers chosen in the
					// dialog are used.
					if (fd.allPages) {
						pp.SeiteAnfang = 0;
						pp.SeiteEnde = 0;
					}
					else {
						pp.SeiteAnfang = fd.firstPageSel;               // Nicht CrystalSeite (0-basiert), Benutzerseite
						pp.SeiteEnde = fd.lastPageSel;                  // Damit können wir auch <Alle> bestimmen
					}
					pp.Kopien = fd.copies;
				}
			}
			//--------------------------------

			// --------------------------------------------------
			WarteWin WaWin = null;
			try {
				// --------------------------------------------------
				if (Fax) {
					WaWin = new WarteWin(Sprachtools.Translate("Das Faxen läuft ..."));
				}
				else {
					WaWin = new WarteWin(Sprachtools.Translate("Der Druckvorgang läuft ..."));
				}
				WaWin.timer1.Start();
				if (!Debugger.IsAttached) {
					WaWin.Show();
				}
				Application.DoEvents();
				// --------------------------------------------------

				return PrintIt(reportdoc, pp, Fax, ref WaWin);

			}
			catch (Exception ex) {
				throw new ApplicationException(ex.Message);
			}
			finally {
				if (WaWin != null) {
					WaWin.bDenyClosing = false;
					WaWin.Close();
				}
			}
		}

		/// <summary>
		/// Delegates to the four-argument StdPrint with RDH, MaxPage, CurrPage and Fax.
		/// </summary>
		public bool StdPrint(int FormID, string FormParam, ReportDocumentHolder RDH, int MaxPage, int CurrPage, System.Collections.ArrayList DocParams, bool DatenbankAnmeldung, bool KomplettesDataset, System.Data.DataSet dataSet, SubreportDataSource[] subReportDataSources, bool Fax) {
			return StdPrint(RDH, MaxPage, CurrPage, Fax);
		}

		/// <summary>
		/// Clears bDenyClosing before Close, as every closing path here does, and nulls the
		/// caller's reference so later finally blocks skip the window. The window must not be null.
		/// </summary>
		private void WartefensterAusblenden(ref WarteWin wawi) {
			wawi.bDenyClosing = false;
			wawi.Close();
			wawi = null;
		}

		public bool WinToCR(ReportDocumentHolder RDH) {
			throw new Exception("The method or operation is not implemented.");
		}

		public bool WinToCR(ReportDocumentHolder RDH, PRINTER_PARAMS2 pp) {
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Copies pp onto the report's print options. Returns false only when the named printer is
		/// not valid. Other failures, including Crystal COM errors, are reported through
		/// ZephirEvents and still return true, keeping the options set before the failing step.
		/// </summary>
		internal bool WinToCR(ReportDocument reportdoc, PRINTER_PARAMS2 pp) {

			PrinterSettings printerset = Printers2.GetPrinterSettings(pp.Druckername);
			if (printerset == null || !printerset.IsValid) {
				return false;
			}

			try {
				PrintOptions options = reportdoc.PrintOptions;
				options.NoPrinter = false;
				options.PrinterName = pp.Druckername;					// alter Name
				// A duplex value that Crystal rejects is replaced by UseDefault.
				try {
					options.PrinterDuplex = pp.Dplx;
				}
				catch {
					options.PrinterDuplex = PrinterDuplex.UseDefault;
				}
				options.PaperOrientation = (pp.Querformat ? PaperOrientation.Landscape : PaperOrientation.Portrait);
				options.PaperSize = Printers2.GetPaperSize(printerset, pp.Papiername).Kind;
				int k;
				// The paper source number is the private kind field of the printer's matching
				// PaperSource; if it cannot be read, a warning is shown and the fixed value 15 is
				// used.
				try {
					k = Convert.ToInt32(fiPSrcKind.GetValue(Printers2.GetPaperSource(printerset, pp.Papierquelle)));
				}
				catch {
					MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Der gewünschte Papiereinzug konnte nicht ermittelt werden.\nEs wird der Standardeinzug verwendet. (#RFLPREM)"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					k = 15;
				}
				options.PaperSource = (CrystalDecisions.Shared.PaperSource)k;

				// For a custom format the stored margins are rescaled. The report's full page
				// extent (content plus both margins) is divided by the paper dimension times 2.54,
				// with width and height swapped in landscape, and each margin is multiplied by
				// that ratio. Example: an extent of 10500 and a paper width of 1000 give 10500 /
				// 2540 ≈ 4.134, so RandLinks 50 becomes 207.
				if (pp.Benutzerdef) {
					PageMargins pm = options.PageMargins;
					PageSettings psx = printerset.DefaultPageSettings;

					double OhneRand_X_berichtemm = pm.leftMargin + pm.rightMargin + options.PageContentWidth;
					double OhneRand_Y_berichtemm = pm.topMargin + pm.bottomMargin + options.PageContentHeight;

					if (options.PaperOrientation == PaperOrientation.Landscape) {
						OhneRand_X_berichtemm /= psx.PaperSize.Height * 2.54;
						OhneRand_Y_berichtemm /= psx.PaperSize.Width * 2.54;
					}
					else {
						OhneRand_X_berichtemm /= psx.PaperSize.Width * 2.54;
						OhneRand_Y_berichtemm /= psx.PaperSize.Height * 2.54;
					}

					PageMargins pmNeu = new PageMargins();
					pmNeu.topMargin = Convert.ToInt32(OhneRand_Y_berichtemm * pp.RandOben);
					pmNeu.leftMargin = Convert.ToInt32(OhneRand_X_berichtemm * pp.RandLinks);
					pmNeu.rightMargin = Convert.ToInt32(OhneRand_X_berichtemm * pp.RandRechts);
					pmNeu.bottomMargin = Convert.ToInt32(OhneRand_Y_berichtemm * pp.RandUnten);

					options.ApplyPageMargins(pmNeu);
				}
			}
			catch (Exception ex) {
				string wt;
				if (ex is System.Runtime.InteropServices.COMException) {
					wt = Sprachtools.Translate("externer Fehler im Crystal Reports");
				}
				else {
					wt = Sprachtools.Translate("Fehler");
				}
				ZephirEvents.Notification(Sprachtools.Translate("Es ist beim Setzen der Druckparameter ein {0} aufgetreten:\r\r{1}\r\rDie geänderten Einstellungen wurden nicht übernommen.", wt, ex.Message));
			}
			return true;
		}

		#endregion

		/// <summary>
		/// Builds parameters from the report alone, without asking a printer: paper name and source
		/// are the Crystal enum names, margins use the same 0.175 scaling as CRToWin, and
		/// UseDefault duplex becomes Simplex. Other fields keep the defaults of a new
		/// PRINTER_PARAMS2.
		/// </summary>
		public static PRINTER_PARAMS2 GetParamsFromReport(ReportDocument doc) {
			PRINTER_PARAMS2 pp = new PRINTER_PARAMS2();
			PrintOptions o = doc.PrintOptions;
			pp.Druckername = o.PrinterName;
			pp.Papiername = o.PaperSize.ToString();
			pp.Papierquelle = o.PaperSource.ToString();
			PageMargins m = o.PageMargins;
			pp.Querformat = (o.PaperOrientation == PaperOrientation.Landscape);
			pp.RandOben = Convert.ToInt32(m.topMargin * 0.175);
			pp.RandLinks = Convert.ToInt32(m.leftMargin * 0.175);
			pp.RandRechts = Convert.ToInt32(m.rightMargin * 0.175);
			pp.RandUnten = Convert.ToInt32(m.bottomMargin * 0.175);
			pp.Dplx = (o.PrinterDuplex == PrinterDuplex.UseDefault ? Duplex.Simplex : (Duplex)o.PrinterDuplex);
			return pp;
		}


		/// <summary>
		/// Set once by the static constructor and shared by all instances.
		/// </summary>
		static string cachePath;

		/// <summary>
		/// Per-table SELECT prefix chosen by the constructor and completed by appending an ID.
		/// </summary>
		string query;

	}
}
