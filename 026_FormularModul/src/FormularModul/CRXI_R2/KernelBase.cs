/*
 * Loads report forms, prepares them and prints them. A form can come from the database, from a
 * local cache of bzip2-compressed report files, from a file on disk or from an in-memory buffer.
 * Every load path ends in the abstract LoadFormularFromFile, which a derived kernel implements for
 * its viewer type, and the printing paths hand the prepared document to the abstract
 * PrintToPrinter. Printer settings are read per form from the DruckerParam table and carried on
 * the ReportDocumentHolder as PP. Some methods talk through instance fields:
 * LoadDataFromCacheEx(int) leaves lastTimestamp and nVersion for LoadFormular, and the
 * LoadPrinterParams methods leave error_code for QuickPrint. CreateKernel reads a registry setting
 * and picks the concrete kernel.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Win32;
using System.Text;
using System.Security.Permissions;

using DatabaseLibrary;

using Fenvito.Mailing;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.ZephirEinrichtung;

namespace FormularModul.CRXI_R2
{
	/// <summary>
	/// Base for the concrete kernels that CreateKernel builds. The static constructor runs before
	/// any use, and an instance constructor reads the column ordinals that the table-writing
	/// loaders need.
	/// </summary>
	public abstract class KernelBase
	{
		protected char[] cc_skip = new char[] { '.', '?', '$', '@' };
		/// <summary>
		/// Result of the last DRUCKERCODE lookup in PrintIt. A non-empty value sends printing down
		/// the dot-matrix path.
		/// </summary>
		string CC_String = "";
        /// <summary>
        /// Wait window shared by QuickPrint, StdPrint and WartefensterAusblenden. It is null when
        /// no window is open, so the finally blocks close it only if WartefensterAusblenden has not
        /// already done so.
        /// </summary>
        protected WarteWin wawi;
		/// <summary>
		/// lastTimestamp is written by LoadDataFromCacheEx(int) and read right after by
		/// LoadFormular(int, out DateTime). tick1 is only stored and returned through StartTick.
		/// </summary>
		DateTime lastTimestamp, tick1;
		protected string warnings = "";
		protected DB_Connection dbConn;
		private readonly User user;
		/// <summary>
		/// Outcome of the last LoadPrinterParams or LoadPrinterParamsQuick call. QuickPrint tells
		/// NO_DATA apart from every other failure to choose its message.
		/// </summary>
		protected EC error_code;
		private readonly CRViewerType crViewerType;
		MailMessage emailHeader;
		
		/// <summary>
		/// Static, so one value holds for the whole process. It is only set to true in the static
		/// constructor, when the fax module license can be opened.
		/// </summary>
		static readonly bool faxLizenz = false;
		
		protected bool loginTableOK = false;

		
		/// <summary>
		/// Static and shared by all kernels. Every instance constructor reloads it through
		/// CheckLoggingMode, so the last kernel created decides whether the WriteLineIf traces
		/// appear.
		/// </summary>
		protected static bool logKernelBase = false;

		/// <summary>
		/// Kernel bound to the formulare table. With a null user the connection, the query prefix
		/// and every ordinal stay unset or zero, and any later database call fails.
		/// </summary>
		internal KernelBase (User User, CRViewerType ViewerType)
		{
			this.user = User;
			crViewerType = ViewerType;
			CheckLoggingMode();
			if (user != null)
			{

				this.dbConn = user.Datenbankverbindung;

				// Prefix that LoadFormularFromDB completes by appending the form ID.
				query = "SELECT * FROM formulare WHERE FormularID=";
				// WHERE FALSE returns no rows but still gives the table schema, so the column
				// ordinals can be looked up without loading any data.
				ZephirDataTable ZDT = new ZephirDataTable(dbConn, @"SELECT * FROM formulare WHERE FALSE");
				iFormularGrpID = ZDT.GetOrdinal("FormularGrpID");
				iFormularID    = ZDT.GetOrdinal("FormularID");
				iMatchcode     = ZDT.GetOrdinal("aMatchcode");
				iBlobDaten     = ZDT.GetOrdinal("blobDaten");
				iTimestamp     = ZDT.GetOrdinal("Timestamp");
				iFilename      = ZDT.GetOrdinal("aFilename");
				iVersion       = ZDT.GetOrdinal("Version");
				iName          = ZDT.GetOrdinal("aName");

			}
		}

		/// <summary>
		/// Kernel bound to formulartor_subrpt. The bool only picks this overload and its value is
		/// never read. SubRptID takes the place of FormularID, so iFormularID points at it.
		/// </summary>
		internal KernelBase (User User, CRViewerType ViewerType, bool BFormulartor)
		{
			this.user = User;
			crViewerType = ViewerType;
			CheckLoggingMode();
			if (user != null)
			{

				this.dbConn = user.Datenbankverbindung;

				query = "SELECT * FROM formulartor_subrpt WHERE SubRptID=";
				ZephirDataTable ZDT = new ZephirDataTable(dbConn, @"SELECT * FROM formulartor_subrpt WHERE FALSE");
				iName = ZDT.GetOrdinal("aName");
				iFilename = ZDT.GetOrdinal("aFilename");
				iBlobDaten = ZDT.GetOrdinal("blobDaten");
				iFormularID = ZDT.GetOrdinal("SubRptID");

				// This table has none of these columns, so the ordinals stay zero. They are used
				// only in the FORMULARE branches of the table-writing loaders, which a
				// formulartor_subrpt table never reaches.
				iFormularGrpID = 0;
				iTimestamp = 0;
				iVersion = 0;

			}
		}

		/// <summary>
		/// Runs once before the type is first used. Static field initializers run before this body,
		/// so cachePath is already set when it is used here.
		/// </summary>
		static KernelBase()
		{
			new FileIOPermission(FileIOPermissionAccess.Read | FileIOPermissionAccess.Write, cachePath);
			// Makes sure the cache folder that LoadDataFromCache and SaveDataToCache use exists.
			if (!Directory.Exists(cachePath))
				Directory.CreateDirectory(cachePath);

			bool allowed = false;
			
			try
			{
				// Aaaaah, es ist ein ganz üble Hack, aber als anderes ist der Kernel beinahe durch das LicSetup unantastbar.
				string Avenue = Path.GetFileNameWithoutExtension(Application.ExecutablePath).Replace("-DEMO","");

				// Looks for the loaded assembly whose name matches the running executable's file
				// name, case-insensitively and without "-DEMO", and checks its public key token.
				foreach (System.Reflection.Assembly Ass in AppDomain.CurrentDomain.GetAssemblies())
				{
					System.Reflection.AssemblyName AN = Ass.GetName();
					if (string.Compare(AN.Name, Avenue, true) == 0)
					{
						// Compares the first 11 characters of the Base64 form of the token with a
						// fixed value. Only an exact match sets allowed, and the loop stops at the
						// first assembly with a matching name.
						allowed = Convert.ToBase64String(AN.GetPublicKeyToken()).Substring(0, 11).CompareTo("xej3iH2Wpj0") == 0;
						break;
					}
				}
			}
			catch
			{
				allowed = false;
			}

			// If no assembly matched or the check threw, the static constructor throws. The
			// runtime then reports a TypeInitializationException for every later use of KernelBase
			// and of every kernel that derives from it.
			if (!allowed)
				throw new BadImageFormatException();

			// Analysieren der Lizenzen
			try
			{
				// A null license or an exception leaves faxLizenz false. Exceptions are only
				// traced, so a missing fax license never stops the type from loading.
				CallaTia.Lizenz L = CallaTia.Lizenzen.OpenLicense(CallaTia.LizenzTyp.ZephirFaxModul);
				if (L != null)
				{
					faxLizenz = true;
					CallaTia.Lizenzen.CloseLicense(L);
				}
			}
			catch (Exception exc)
			{
				System.Diagnostics.Trace.WriteLine(exc.Message, "KernelBase::cctor");
			}
		}

		/// <summary>
		/// StdPrint reads Fax from this header to pre-fill the fax dialog and writes the number the
		/// user entered back into it.
		/// </summary>
		public MailMessage EmailHeader
		{
			get { return emailHeader; }
			set { emailHeader = value; }
		}

		public CRViewerType CRViewerType
		{
			get { return crViewerType; }
		}

		public DateTime StartTick
		{
			get 
			{
				return tick1;
			}
			set 
			{
				tick1 = value;
			}
		}

		public bool FaxLizenz
		{
			get { return faxLizenz; }
		}

		public bool PreviewMode
		{
			get { return previewMode; }
			set { previewMode = value; }
		}

		public string Warnings
		{
			get { return warnings; }
		}

		/// <summary>
		/// Returns the ODBC DSN name for the current connection and creates the matching user DSN
		/// in the registry on first use. After one success the name is cached in user.DSN and
		/// returned at once. On failure it returns an empty string.
		/// </summary>
		public string BuildDSN()
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::BuildDSN", "|\\/|");
			if (user.DSN != null && user.DSN != "")
				// DSN schon einmal ermittelt -> zwischengespeicherten Wert verwenden
				return user.DSN;

			string DSN = "";
			RegistryKey IfaceKey = null;

			try
			{
				string Iface = dbConn.getIFace;
				// The demo marker at the front of the name keeps a demo install's DSN apart from a
				// full install's DSN for the same server.
				string DemoName = User.Current.Demo ? "ZD " : "Z ";
				string SubPath = User.Current.RegistryBasePath + @"\" + Iface;

				// Uses the resolved dotted address when there is one and otherwise the configured
				// server name. For example, server text "db1" with interface "x" gives "Z db1 x"
				// before the 32-character cut.
				string Server = new Resolver(dbConn.Server).DottetAddress(0);
				DSN = DemoName + (Server ?? dbConn.Server) + " " + Iface;

				// zu lange Strings werden vom ODBC-Manager einfach ignoriert, 
				// der Eintrag wird nicht gespeichert ohne dass dies gemeldet wird
				if (DSN.Length > 32)
					DSN = DSN.Remove(32, DSN.Length - 32);

				// CR_Driver aus dem Registry-Zweig der Schnittstelle <Iface> holen
				// Pfad zum CR_Driver von HKEY_CURRENT_USER\Software\ODBC\ODBCINST.INI\<CR_Driver> holen
				// den eigentlichen Driver von HKEY_LOCAL_MACHINE\Software\ODBC\ODBCINST.INI\<CR_DriverPath> holen
				
				RegistryPermission Rp = new RegistryPermission(RegistryPermissionAccess.Read, @"HKEY_CURRENT_USER\"+SubPath);
				// The assert covers only the HKEY_CURRENT_USER interface branch needed for the
				// first read.
				Rp.Assert();
				IfaceKey = Registry.CurrentUser.OpenSubKey(SubPath);
				// A missing key or value makes this throw. The catch below then closes the open key
				// and returns an empty DSN, and user.DSN stays unset, so the next call tries again.
				string CrDriverPath = @"Software\ODBC\ODBCINST.INI\" + IfaceKey.GetValue("CR_Driver").ToString();
				IfaceKey.Close();
				
				// The permission is widened to read the driver entry under HKEY_LOCAL_MACHINE and
				// to fully access the new DSN key. The old assert is reverted and the widened set
				// asserted again, because only one assert can be active per stack frame.
				Rp.AddPathList(RegistryPermissionAccess.Read, @"HKEY_LOCAL_MACHINE\"+CrDriverPath);
				Rp.AddPathList(RegistryPermissionAccess.AllAccess, @"HKEY_CURRENT_USER\Software\ODBC\ODBC.INI\" + DSN);

				RegistryPermission.RevertAssert();

				Rp.Assert();
				IfaceKey = Registry.LocalMachine.OpenSubKey(CrDriverPath);
				string Driver = IfaceKey.GetValue("Driver").ToString();
				IfaceKey.Close();
				
				// neue DSN in HKEY_CURRENT_USER\Software\ODBC\ODBC.INI anlegen
				IfaceKey = Registry.CurrentUser.CreateSubKey(@"Software\ODBC\ODBC.INI\" + DSN);
				// These values make up the user DSN. Server and port come from the live
				// connection, and Driver is the path read from the machine-wide ODBCINST.INI
				// entry.
				IfaceKey.SetValue("Server", dbConn.Server);
				IfaceKey.SetValue("Port", dbConn.Port.ToString());
				IfaceKey.SetValue("Driver", Driver);
				
				IfaceKey.SetValue("Option", "34819");
				IfaceKey.SetValue("Description", "DSN für Zephir Avenue");
				IfaceKey.Close();
				
				// Cached only after every registry write has worked, so a partial failure leaves
				// user.DSN empty and the next call builds the DSN again.
				user.DSN = DSN;

				System.Diagnostics.Trace.WriteLine("DSN = " + DSN, "Form");
			}
			catch (Exception exc)
			{
				string s = exc.Message;
				System.Diagnostics.Trace.WriteLine("KernelBase::BuildDSN - EXCEPTION: " + exc.Message);
				if (IfaceKey != null)
					IfaceKey.Close();
				DSN = "";
			}

			return DSN;
		}

		/// <summary>
		/// Checks a decompressed report buffer and throws ApplicationException on the first
		/// problem: a bzip2 error code, a null buffer, fewer than 4000 bytes, or a missing OLE
		/// storage signature. It returns true whenever it does not throw, so callers see failure
		/// only as an exception.
		/// </summary>
		private bool CheckBuffer (ref Byte[] Buffer_out, int Err)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::CheckBuffer", "|\\/|");
			if (Err != BzipStreamError.BZ_OK)
				throw new ApplicationException(Sprachtools.Translate("Bei der Dekomprimierung der Reportdatei ist ein Fehler aufgetreten:\r\n{0} / {1}.", BzipStreamError.GetErrorText(Err), Err));
			if (Buffer_out == null)
				throw new ApplicationException(Sprachtools.Translate("Die Reportdatei ist leer."));
			else if (Buffer_out.Length < 4000)
				throw new ApplicationException(Sprachtools.Translate("Die Reportdatei ist zu klein (Länge={0}).", Buffer_out.Length));

			if (Buffer_out.Length > 3)
				// Check for OLE Storage signature D0CF 11E0
				if (Buffer_out[0] != 0xD0 || Buffer_out[1] != 0xCF || Buffer_out[2] != 0x11 || Buffer_out[3] != 0xE0)
					throw new ApplicationException(Sprachtools.Translate("Die Reportdatei hat ein ungültiges Format."));

			return true;
		}


		/// <summary>
		/// Turns on trace logging when the registry value under the application base path is "1" or
		/// "true", in any case. CreateSubKey creates the key if it is missing, and any registry
		/// error turns logging off.
		/// </summary>
		void CheckLoggingMode()
		{
			try
			{
				using (RegistryKey RKey = Registry.CurrentUser.CreateSubKey(User.Current.RegistryBasePath))
				{
					string m = RKey.GetValue("!FormKernel_Debug", "false").ToString().ToLower();
					logKernelBase = (m == "1" || m == "true");
				}
			}
			catch
			{
				logKernelBase = false;
			}
		}

		/// <summary>
		/// Does nothing here. QuickPrint calls it to release a document after printing, and a
		/// derived kernel can override it to free its own report object.
		/// </summary>
		public virtual void DisposeDocument (ref ReportDocumentHolder RDH)
		{
		}

		// ein einzelnes, nicht schon an Versionen gebundenes Formular aus dem Cache holen
		public byte[] LoadDataFromCache (String Filename)
		{
			// Reads a whole cached file from the cache folder by name. It returns null for a null
			// name, a missing file or a file that cannot be opened. Read errors after the open are
			// not caught.
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadDataFromCache", "|\\/|");

			if (Filename == null)
				return null;

			Stream s;
			try
			{
				string CFilename = cachePath + Filename;
				if (!File.Exists(CFilename))
					return null;

				s = new FileStream (CFilename, FileMode.Open, FileAccess.Read, FileShare.Read);
				System.Diagnostics.Trace.WriteLine(CFilename, ">>>");
			}
			catch { return null; }
			// The buffer is sized from the stream length and filled by a single Read call.
			byte[] Report = new byte[s.Length];
			s.Read(Report, 0, (int)s.Length);
			s.Close();
			return Report;
		}

		// erweiterte Cache-Schnittstelle -> Ermittlung der letztgültigen Version und des zugehörigen Timestamps
		public byte[] LoadDataFromCacheEx (int FormID)
		{
			// Looks up the form's current Timestamp and Version, then loads by the cache name
			// built from them. It returns null when the form ID has no row. The two values are
			// also kept in lastTimestamp and nVersion for the caller.
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadDataFromCacheEx(1)", "|\\/|");

			using (DataReaderEx DRE = dbConn.getResultReaderEx (string.Format ("SELECT Timestamp,Version FROM formulare WHERE FormularID={0}", FormID)))
			{
				if (DRE.Read())
				{
					lastTimestamp = DRE.GetDateTime(0);
					nVersion = DRE.GetInt32(1);
				}
				else return null;
			}
			return LoadDataFromCacheEx (FormID, lastTimestamp, nVersion);;
		}

		// erweiterte Cache-Schnittstelle -> bereits bekannte Version und Timestamp
		public byte[] LoadDataFromCacheEx (int FormID, DateTime TimeStamp, int Version)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadDataFromCacheEx(2)", "|\\/|");
			// The cache name encodes ID, timestamp and version. For example, form 26 with version
			// 7 gives "0000001A-<8 hex digits of DateTime2Int32>-007.czf", so a change to any of
			// the three misses the old file.
			string Filename = string.Format ("{0:X8}-{1:X8}-{2:D3}.czf", FormID, DateTime2Int32 (TimeStamp), Version);
			byte[] Buffer = LoadDataFromCache (Filename);
			if (Buffer == null)
			{
				// On a cache miss the blob comes from the database, and TimeStamp is replaced by
				// the database value through the ref parameter.
				Buffer = LoadFormularDataFromDB (FormID, ref TimeStamp);
				if (Buffer != null)
				{
					// The name is rebuilt with the database timestamp, so the file is stored under
					// the stamp the blob really has. SaveDataToCache also removes the form's older
					// cache files.
					Filename = string.Format ("{0:X8}-{1:X8}-{2:D3}.czf", FormID, DateTime2Int32 (TimeStamp), Version);
					SaveDataToCache (Filename, Buffer);
				}
			}
			return Buffer;
		}

		// ein einzelnes Formular aus der BD holen
		byte[] LoadFormularDataFromDB (int FormID, ref DateTime TimeStamp)
		{
			// Returns the stored blob of one form and sets TimeStamp to its database timestamp, or
			// returns null if the ID has no row.
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormularDataFromDB", "|\\/|");

			using (DataReaderEx DRE = dbConn.getResultReaderEx (@"SELECT blobDaten,Timestamp FROM formulare WHERE FormularID=" + FormID.ToString()))
			{
				if (DRE.Read())
				{
					TimeStamp = DRE.GetDateTime(1);
					return DRE.GetArray(0);
				}
				else
					return null;
			}
		}

        /// <summary>
        /// Opens a report file as a document and also fills a Formulare with the file name, the
        /// joined form codes and a bzip2-compressed copy of the file. It returns null, after
        /// showing a message, when opening or compressing fails.
        /// </summary>
        public ReportDocumentHolder LoadFormularFromDatei(ref Formulare Formular, string Filename, int FormID)
        {
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormularFromFile(2)", "|\\/|");

			if (Filename == null)
				return null;

			Stream s;
			byte[] Report1;
			byte[] Report2;
            ReportDocumentHolder RDH = null;

			try
			{
				// The document is loaded before the raw stream is opened. FileShare.ReadWrite lets
				// the second open work even if the loader still holds the file.
				RDH = LoadFormularFromFile (Filename, "", FormID);
				s = new FileStream (Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			}
			catch 
			{
                MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Das Formular konnte nicht geöffnet werden."),
                    Sprachtools.Translate("Fehler beim Öffnen der Datei."), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return null;
			}

            // The base ScanReport returns an empty list, so the form codes stay empty unless a
            // derived kernel overrides it.
            SortedList SL = ScanReport(null);
			string EcCodes = "";
			foreach (DictionaryEntry DE in SL)
			{
				EcCodes += DE.Key.ToString() + "|";
			}
			// The keys are joined with '|', so keys "A" and "B" give "A|B" and an empty list gives
			// an empty string.
			EcCodes = EcCodes.TrimEnd('|');

			Report1 = new Byte[s.Length];
			s.Read (Report1, 0, (int) s.Length);
			s.Close();

			// Compression level 9 is the strongest bzip2 level. The stored image starts with
			// "BZh", and that prefix is how the array loaders later know to decompress it.
			Report2 = BzipStream.Compress (Report1, 9);

			if (BzipStream.GetLastError() != BzipStreamError.BZ_OK)
			{
                MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Das Formular konnte nicht komprimiert werden."),
                    Sprachtools.Translate("Fehler bei der Kompression."), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return null;
			}

			// The returned holder is always typed Obsolete_dotNet and wraps the document loaded
			// above, whatever the kernel's own viewer type is.
			ReportDocumentHolder RDH_Result = new ReportDocumentHolder(CRViewerType.Obsolete_dotNet, RDH, Filename, "", FormID);
			// Only a null or new Formular is reset to ID 0 with empty text. An existing one keeps
			// its ID, group and names, and gets only a new file, codes and image.
			if (Formular == null || Formular.IsNew)
			{
				Formular = new Formulare(User.Current);
				Formular.ID = 0;
				Formular.FormularGrpID = 0;
				Formular.Bezeichnung = "";
				Formular.Matchcode = "";
			}

			Formular.Dateiname = Path.GetFileName (Filename);
			Formular.Formcode = EcCodes;
			Formular.Bild = Report2;

			return RDH_Result;
		}

		/// <summary>
		/// Builds a document from the blob column of the first row of ZDT. With Resync the table is
		/// first reloaded for this ID through the query prefix. An empty table gives null.
		/// </summary>
		public ReportDocumentHolder LoadFormularFromDB (ref ZephirDataTable ZDT, int ID, bool Resync)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormularFromDB", "|\\/|");

			if (Resync)
				ZDT.Resync (query + ID.ToString ());
			
			if (ZDT.RowCount == 0)
				return null;

			ZDT.First();

			return LoadFormularFromArray (ZDT.GetArray (iBlobDaten), ID);
		}

		// das erste Überladen fragt nach dem Timestamp des aktuellen Formulars
		public ReportDocumentHolder LoadFormular(int FormID, out DateTime TimeStamp)
		{
			// The timestamp comes from lastTimestamp, which the LoadDataFromCacheEx(int) call just
			// set. It is the database timestamp, not one from a DB fallback. On failure it is
			// DateTime.MinValue.
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormular(1)", "|\\/|");

			byte [] Report = LoadDataFromCacheEx (FormID);
			if (Report != null && Report.Length != 0)
			{
				TimeStamp = lastTimestamp;
				return LoadFormularFromArray (Report, FormID);
			}
			else
			{
				TimeStamp = DateTime.MinValue;
				return null;
			}
		}

		// das zweite Überladen ist für Funktionsaufrufe, bei denen Version und Timestamp bereits bekannt sind
		public ReportDocumentHolder LoadFormular(int FormID, DateTime TimeStamp, int Version)
		{
			// Uses the caller's timestamp and version to build the cache name, so no database
			// lookup happens when the cache file exists.
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormular(2)", "|\\/|");

			byte [] Report = LoadDataFromCacheEx (FormID, TimeStamp, Version);
			if (Report != null && Report.Length != 0)
				return LoadFormularFromArray (Report, FormID);
			else
				return null;
		}

		/// <summary>
		/// Returns the raw report bytes, decompressed if the buffer starts with the bzip2 magic
		/// "BZh" and used as given otherwise. Any failure, including those CheckBuffer throws, is
		/// reported through ZephirEvents and turns into null.
		/// </summary>
		public byte[] LoadFormularDataFromArray(byte[] Buffer_in)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormularDataFromArray", "|\\/|");
			byte[] Buffer = null;
			try
			{
				int Err = -1;
				// prüfen ob die .rpt schon komprimiert ist
				if (Buffer_in.Length > 3 && Buffer_in[0] == 'B' && Buffer_in[1] == 'Z' && Buffer_in[2] == 'h')
				{
					// Err is read right after Decompress so that CheckBuffer sees this call's
					// bzip2 status.
					Buffer = BzipStream.Decompress(Buffer_in);
					Err = BzipStream.GetLastError();
				}
				else
				{
					Buffer = Buffer_in;
					Err = BzipStreamError.BZ_OK;
				}

				// CheckBuffer throws instead of returning false, so the catch below handles bad
				// data.
				if (!CheckBuffer(ref Buffer, Err))
					Buffer = null;
			}
			catch (Exception exc)
			{
				ZephirEvents.Notification (exc, Sprachtools.Translate("Fehler beim Laden des Formulars"));
				Buffer = null;
			}
			return Buffer;
		}

		/// <summary>
		/// Same decompression and check as LoadFormularDataFromArray, then writes the bytes to a
		/// temporary file and loads the document from that file. Errors are reported and give null.
		/// </summary>
		public ReportDocumentHolder LoadFormularFromArray(byte[] Buffer_in, int FormID)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormularFromArray", "|\\/|");

            ReportDocumentHolder RDH = null;
            string TempFile = null;

			try
			{
				int Err = -1;
				// prüfen ob die .rpt schon komprimiert ist
				byte [] Report;
				if (Buffer_in.Length > 3 && Buffer_in[0] == 'B' && Buffer_in[1] == 'Z' && Buffer_in[2] == 'h')
				{
					Report = BzipStream.Decompress(Buffer_in);
					Err = BzipStream.GetLastError();
				}
				else
				{
					Report = Buffer_in;
					Err = BzipStreamError.BZ_OK;
				}

				if (CheckBuffer (ref Report, Err))
				{
					// A GUID with its dashes removed gives every call its own file name, so two
					// loads at the same time never share a temp file.
					TempFile = Path.GetTempPath() + "~" + Guid.NewGuid().ToString().Replace("-","") + ".tmp";

					FileStream Fs = File.Create (TempFile);
					Fs.Write (Report, 0, Report.Length);
					Fs.Close();

					System.Diagnostics.Trace.WriteLine("New Doc");

					System.Diagnostics.Trace.WriteLine("Load Doc +");
					RDH = LoadFormularFromFile (TempFile, "", FormID);
					System.Diagnostics.Trace.WriteLine("Load Doc -");
				}

				return RDH;
			}
			catch (Exception exc)
			{
				ZephirEvents.Notification (exc, Sprachtools.Translate("Fehler beim Laden des Formulars"));
				return null;
			}
			finally
			{
				// The temp file is deleted whether or not a document was created from it.
				if (TempFile != null && File.Exists(TempFile))
					File.Delete (TempFile);
			}
		}

        public ReportDocumentHolder LoadFormularFromFile(ref ZephirDataTable ZDT, bool BNew, string Filename)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormularFromFile(1)", "|\\/|");

			return null;
		}

        /// <summary>
        /// Like LoadFormularFromDatei, but writes the result into ZDT instead of a Formulare. With
        /// BNew, or when the table is empty, a fresh row is added first. The compressed image goes
        /// into blobDaten only for the two known tables.
        /// </summary>
        public ReportDocumentHolder LoadFormularFromFile(ref ZephirDataTable ZDT, bool BNew, string Filename, int FormID)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormularFromFile(2)", "|\\/|");

			if (Filename == null)
				return null;

			Stream s;
			byte[] Report1;
			byte[] Report2;
            ReportDocumentHolder RDH = null;

			try
			{
				RDH = LoadFormularFromFile (Filename, "", FormID);
				s = new FileStream (Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			}
			catch 
			{
                MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Das Formular konnte nicht geöffnet werden."),
                    Sprachtools.Translate("Fehler beim Öffnen der Datei."), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return null;
			}

            SortedList SL = ScanReport(null);
			string EcCodes = "";
			foreach (DictionaryEntry SL_diclist in SL)
			{
				EcCodes += SL_diclist.Key.ToString() + "|";
			}
			EcCodes = EcCodes.TrimEnd('|');

			Report1 = new Byte[s.Length];
			s.Read (Report1, 0, (int) s.Length);
			s.Close();

			Report2 = BzipStream.Compress (Report1, 9);

			if (BzipStream.GetLastError() != BzipStreamError.BZ_OK)
			{
                MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Das Formular konnte nicht komprimiert werden."),
                    Sprachtools.Translate("Fehler bei der Kompression."), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return null;
			}

			// Clearing before the switch means BNew always ends up writing into a single new row.
			if (BNew)
				ZDT.Clear ();

			ReportDocumentHolder RDH_Result = new ReportDocumentHolder(CRViewerType.Obsolete_dotNet, RDH, Filename, "", FormID);

			// The table name decides which columns exist. The FORMULARE branch sets the file name
			// and form codes, while the subreport branch sets only the new row's ID.
			switch (ZDT.TableName.ToUpper())
			{
				case "FORMULARE":
				{
					if (BNew || ZDT.RowCount == 0)
					{
						ZDT.AddRow ();
						ZDT[iFormularID] = 0;
						ZDT[iFormularGrpID] = 0;
						ZDT[iName] = "";
						ZDT[iMatchcode] = "";
					}
					ZDT[iFilename] = Path.GetFileName (Filename);
					ZDT["aFormcodes"] = EcCodes;
					break;
				}

				case "FORMULARTOR_SUBRPT":
				{
					if (BNew || ZDT.RowCount == 0)
					{
						ZDT.AddRow ();
						ZDT["SubRptID"] = 0;
					}
					break;
				}

				default:
				{
					// For any other table the document is returned and ZDT is left untouched,
					// apart from the Clear above when BNew is set.
					return RDH_Result;
				}
			}

			// Written into the current row, which is the added row or, without BNew, the existing
			// first row.
			ZDT[iBlobDaten] = Report2;

			return RDH_Result;
		}

        /// <summary>
        /// Stores a report file's compressed image into ZDT without loading it as a document. RDH
        /// is never assigned, so every path returns null and success shows only in the changed
        /// table.
        /// </summary>
        public ReportDocumentHolder LoadFormularFromFile2ZDT(ref ZephirDataTable ZDT, bool BNew, string Filename)
        {
            System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormularFromFile2ZDT", "|\\/|");

			if (Filename == null)
				return null;

			Stream s;
			byte[] Report1;
			byte[] Report2;
            ReportDocumentHolder RDH = null;

			try
			{
				s = new FileStream (Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			}
			catch 
			{
                MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Das Formular konnte nicht geöffnet werden."),
                    Sprachtools.Translate("Fehler beim Öffnen der Datei."), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return null;
			}

            SortedList SL = ScanReport(null);
			string EcCodes = "";
			foreach (DictionaryEntry DE in SL)
			{
				EcCodes += DE.Key.ToString() + "|";
			}
			EcCodes = EcCodes.TrimEnd('|');

			Report1 = new Byte[s.Length];
			s.Read (Report1, 0, (int) s.Length);
			s.Close();

			Report2 = BzipStream.Compress (Report1, 9);

			if (BzipStream.GetLastError() != BzipStreamError.BZ_OK)
			{
                MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Das Formular konnte nicht komprimiert werden."),
                    Sprachtools.Translate("Fehler bei der Kompression."), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return null;
			}

			if (BNew)
				ZDT.Clear ();

			switch (ZDT.TableName.ToUpper())
			{
				case "FORMULARE":
				{
					if (BNew || ZDT.RowCount == 0)
					{
						ZDT.AddRow ();
						ZDT[iFormularID] = 0;
						ZDT[iFormularGrpID] = 0;
						ZDT[iName] = "";
						ZDT[iMatchcode] = "";
					}
					ZDT[iFilename] = Path.GetFileName (Filename);
					ZDT["aFormcodes"] = EcCodes;
					break;
				}

				case "FORMULARTOR_SUBRPT":
				{
					if (BNew || ZDT.RowCount == 0)
					{
						ZDT.AddRow ();
						ZDT["SubRptID"] = 0;
					}
					break;
				}

				default:
				{
					return RDH;
				}
			}

			ZDT[iBlobDaten] = Report2;

			return RDH;
        }

        /// <summary>
        /// Builds a document from the compressed image held in a Formulare, the same image that
        /// LoadFormularFromDatei fills.
        /// </summary>
        public ReportDocumentHolder LoadFormularFromFormular(Formulare Formular, int ID)
		{
			return LoadFormularFromArray (Formular.Bild, ID);
		}

		public PRINTER_PARAMS2 LoadPrinterParams (ReportDocumentHolder RDH, bool BQuick)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadPrinterParams(1)", "|\\/|");

			PRINTER_PARAMS2 PP = new PRINTER_PARAMS2 ();
            PP.Druckername = "";
            // The out call replaces PP completely, so the result is whatever that overload
            // produced, null included. StdPrint relies on that null to stop.
            LoadPrinterParams(RDH, BQuick, out PP);
            return PP;
        }

        /// <summary>
        /// Reads one DruckerParam row for the document's form and parameter name and fills PP from
        /// it. Quick rows are matched on the masked form ID, for this user or no user. Normal rows
        /// need the exact form ID and this user.
        /// </summary>
        public bool LoadPrinterParams(ReportDocumentHolder RDH, bool BQuick, out PRINTER_PARAMS2 PP)
        {
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadPrinterParams(2)", "|\\/|");

			int FormID = RDH.FormID;
			string ParamName = RDH.ParamName;

            // With BQuick, FormID 1234 gives 1234 & 0x7FFFFC00 = 1024, so every form ID from 1024
            // to 2047 shares the same quick settings row.
            StringBuilder sb = new StringBuilder("SELECT * FROM DruckerParam WHERE ", 1024);
            if (BQuick)    // Anfrage nach Quickparametern
                sb
                    .Append("(FormularID & " + FormularMask.ToString() + ")=" + (FormID & FormularMask).ToString() + " AND bQuick=1 AND (UserID=" + user.UserID.ToString() + " OR UserID IS NULL) AND " +
                    (ParamName == null || ParamName == "" ? "(aParamName IS NULL OR aParamName='')" : "aParamName='" + SqlText(ParamName) + "'") + " ORDER BY UserID DESC");
            else  // Anfrage nach aktuellen Druckerparametern
                sb
                    .Append("FormularID=" + FormID.ToString() + " AND bQuick=0 AND UserID=" + user.UserID.ToString() + " AND " + (ParamName == null || ParamName == "" ? "(aParamName IS NULL OR aParamName='')" : "aParamName='" + SqlText(ParamName) + "'"));

            // Only the first matching row is used. In the quick query that is the first one after
            // ordering by UserID descending.
            sb.Append(" LIMIT 1");

            // Starts as UNKNOWN_ERROR, so an exception from the reader leaves that value behind.
            error_code = EC.UNKNOWN_ERROR;
			using (DataReaderEx DRE = dbConn.getResultReaderEx(sb.ToString()))
			{
				if (DRE.Read())
				{
					// The stored printer name is first mapped to the name it has in this terminal
					// session.
					string PrinterName = PrinterNameTerminal(GetSessionID(), DRE.GetString("aDruckerName"));
					PP = Printers2.GetPrinterParams(PrinterName);
					if (PP == null)
						PP = Printers2.GetPrinterParams(Printers2.StandardPrinterName);

                    if (PP == null)
                        return false;

					// The row's paper, margin, duplex and copy values are copied only for a usable
					// printer. Otherwise UNKNOWN_PRINTER is recorded and PP is set to null.
					if (PP.PrtSet.IsValid)
					{
						PP.Papiername = DRE.GetString("aPapierName");
						PP.Papierquelle = DRE.GetString("aPapierQuelle");
						PP.RandOben = DRE.GetInt32("RandOben");
						PP.RandUnten = DRE.GetInt32("RandUnten");
						PP.RandLinks = DRE.GetInt32("RandLinks");
						PP.RandRechts = DRE.GetInt32("RandRechts");
						PP.Dplx = SafeDuplexFromInt(DRE.GetInt32("eDuplex"));
						PP.Kopien = DRE.GetInt16("Kopien");
						PP.Sortieren = DRE.GetBoolean("bSortierung");
						PP.Querformat = DRE.GetBoolean("bQuerformat");
						PP.Benutzerdef = DRE.GetBoolean("bCustomFormat");
						PP.FormID = DRE.GetInt32("FormularID");
						PP.Parameter = DRE.GetString("aParamName");
						PP.Schnelldruck = DRE.GetBoolean("bQuick");
						PP.Dateidruck = false;

						error_code = EC.OK;
						return true;
					}
					else
						error_code = EC.UNKNOWN_PRINTER;
				}
				else
					error_code = EC.NO_DATA;
			}
			
			PP = null;
            return false;
		}
		
		/// <summary>
		/// Finds quick-print settings for the document and stores them in RDH.PP. Rows are tried in
		/// query order, and the first one whose printer is valid in this session wins.
		/// </summary>
		public bool LoadPrinterParamsQuick (ReportDocumentHolder RDH)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::LoadPrinterParams(3)", "|\\/|");

			int FormID = RDH.FormID;
			string ParamName = RDH.ParamName;

			PRINTER_PARAMS2 PP = null;

            StringBuilder sb = new StringBuilder("SELECT * FROM DruckerParam WHERE bQuick=1", 1024);
            sb
                .Append(" AND (FormularID & " + FormularMask.ToString() + ")=" + (FormID & FormularMask).ToString())
                .Append(" AND (UserID=" + user.UserID.ToString() + " OR UserID IS NULL)")
                .Append(" AND " + (ParamName == null || ParamName == "" ? "(aParamName IS NULL OR aParamName='')" : "aParamName='" + SqlText(RDH.ParamName) + "'"))
                .Append(" ORDER BY UserID DESC");

            error_code = EC.UNKNOWN_ERROR;
			using (DataReaderEx DRE = dbConn.getResultReaderEx(sb.ToString()))
			{
				// A row with an invalid printer sets UNKNOWN_PRINTER and the loop moves on, so a
				// later row for a working printer can still succeed.
				while (DRE.Read())
				{
					PrinterSettings PSettings = new PrinterSettings();
					PP = new PRINTER_PARAMS2 (PSettings);

					string PrinterName = PrinterNameTerminal(GetSessionID(), DRE.GetString("aDruckerName"));
					PSettings.PrinterName = PrinterName;
					if (PSettings.IsValid)
					{
						PP.Druckername = PSettings.PrinterName;
						PP.Papiername = DRE.GetString("aPapierName");
						PP.Papierquelle = DRE.GetString("aPapierQuelle");
						PP.RandOben = DRE.GetInt32("RandOben");
						PP.RandUnten = DRE.GetInt32("RandUnten");
						PP.RandLinks = DRE.GetInt32("RandLinks");
						PP.RandRechts = DRE.GetInt32("RandRechts");
						PP.Dplx = SafeDuplexFromInt(DRE.GetInt32("eDuplex"));
						PP.Kopien = DRE.GetInt16("Kopien");
						PP.Sortieren = DRE.GetBoolean("bSortierung");
						PP.Querformat = DRE.GetBoolean("bQuerformat");
						PP.Benutzerdef = DRE.GetBoolean("bCustomFormat");
						PP.FormID = DRE.GetInt32("FormularID");
						PP.Parameter = DRE.GetString("aParamName");
						PP.Schnelldruck = DRE.GetBoolean("bQuick");
						PP.Dateidruck = false;

						RDH.PP = PP;

						error_code = EC.OK;
						return true;
					}
					else
						error_code = EC.UNKNOWN_PRINTER;
				}

				// With no rows at all the result is NO_DATA. If rows existed but none had a valid
				// printer, UNKNOWN_PRINTER stays.
				if (DRE.Rows == 0)
					error_code = EC.NO_DATA;
			}
			
            return false;
		}


		/// <summary>
		/// Prints a prepared document with RDH.PP. A DRUCKERCODE control code in the report sends
		/// it to the dot-matrix engine, and any other report goes to PrintToPrinter. A null RDH
		/// gives false, and a shown error message also gives false.
		/// </summary>
		private bool PrintIt (ReportDocumentHolder RDH, bool Fax)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::PrintIt", "|\\/|");

			if (RDH == null) return false;

			PRINTER_PARAMS2 PP = RDH.PP;

			// A negative start page becomes 0 and an end page before the start is raised to it.
			// For example, 5 to 3 becomes 5 to 5.
			if (PP.SeiteAnfang < 0)
				PP.SeiteAnfang = 0;
			if (PP.SeiteEnde < PP.SeiteAnfang)
				PP.SeiteEnde = PP.SeiteAnfang;

			// Check rpt for Epson ESC/P codes
            CC_String = SearchControlCode(RDH, "DRUCKERCODE");


            // A control code was found, so the report has to go through ZFormatEngine instead of
            // the normal printer path.
            if (CC_String != "")
			{
                string ErrorMsg = "";
                // These messages do not stop the code below. A later branch can replace the text,
                // and only what is left at the end is shown.
                if (RDH.Typ == CRViewerType.ActiveX)
                {
                    ErrorMsg = Sprachtools.Translate("Das aktuell aktive ActiveX-Druckmodul unterstützt keinen Nadeldruck.\rBitte wählen sie unter 'Datei/Administration/ZEPHIR Einrichtung/Benutzeroberfläche'\rdas .NET-Druckmodul aus.");
                }
                else if (RDH.Typ == default(CRViewerType))
                {
                    ErrorMsg = Sprachtools.Translate("Unbekannter Dokumenttyp für Nadeldruck.");
                }

                // Nadeldruck....
                CrystalDecisions.CrystalReports.Engine.ReportDocument RD = RDH.ReportDoc as CrystalDecisions.CrystalReports.Engine.ReportDocument;
                if (RD != null)
                {
                    // The engine picks a processor for the document's code. Without one the
                    // message names the engine code when it is known.
                    FormularModul.CRXI_PrintLib.ZFormatEngine ZFE = new FormularModul.CRXI_PrintLib.ZFormatEngine(RD);
                    if (ZFE == null || ZFE.Processor == null)
                        ErrorMsg = Sprachtools.Translate("Es wurde kein passender Steuercode {0} gefunden.\rBitte überprüfen sie die Einstellungen in der Nadeldruckerverwaltung.", ZFE == null || ZFE.EngineCode == null ? "" : ("(" + ZFE.EngineCode + ")"));
                    else
                    {
                        System.Collections.ArrayList Printers = FormularModul.CRXI_PrintLib.PrinterSupport.GetAvailablePrinters(ZFE.Processor);
                        if (Printers.Count > 0)
                        {
                            // Existiert der angegebene Drucker?
                            if (!Printers.Contains(RD.PrintOptions.PrinterName))
                            {
                                // When the report's printer is not among the printers that support
                                // the processor, the first of them is used.
                                RD.PrintOptions.NoPrinter = false;
                                RD.PrintOptions.PrinterName = (string) Printers[0];
                            }

                            if (Fax)
                                WartefensterAusblenden();

                            // Uses the copy count, sorting and page range from PP that were
                            // adjusted above.
                            ZFE.PrintToPrinter(PP.Kopien, PP.Sortieren, PP.SeiteAnfang, PP.SeiteEnde);
                        }
                        else
                            ErrorMsg = Sprachtools.Translate("Es wurde kein passender Nadeldrucker gefunden.\rBitte überprüfen sie die Einstellungen in der Nadeldruckerverwaltung.\r(Steuercode: {0})", ZFE.Processor.Name);
                    }
                }

                // Any message left over closes the wait window before the message box appears, so
                // the box is not hidden behind it.
                if (ErrorMsg != "")
                {
					WartefensterAusblenden();
                    MessageBox.Show(ZephirBaseForm4.MainWindow, ErrorMsg, Sprachtools.Translate("Fehler beim Drucken"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
                }
			}
			else
			{
				// normal
				if (Fax)
					WartefensterAusblenden();

				// For faxing the wait window is already closed here, before the derived kernel's
				// print call starts.
				PrintToPrinter (RDH);
			}
			return true;
		}


		/// <summary>
		/// Prints a form without any dialog, using its quick-print settings. The steps are: show
		/// the wait window, read the quick settings, load the form through the cache, prepare it,
		/// apply the printer settings, set the page range and copies, then print. It returns false
		/// with no printer installed or after showing a message.
		/// </summary>
		public bool QuickPrint(int FormID, string FormParam,
            ArrayList DocParams,
            bool DatenbankAnmeldung, bool KomplettesDataset,
            ReportDocumentErzeugtHandler ReportDocumentErzeugt,
            DataSet DataSet, SubreportDataSource[] SubReportDataSources,
            string ReportName
            )
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::QuickPrint", "|\\/|");

			// Nothing is created or shown when the machine has no installed printer.
			if (PrinterSettings.InstalledPrinters.Count == 0)
				return false;

            wawi = null;
            ReportDocumentHolder RDH_Param = null;

            try
            {
                ZephirBaseForm2.PerfLogger(this, 'O');

                string titel = Sprachtools.Translate("Der Druckvorgang läuft...");
				
				wawi = new WarteWin(titel);
				wawi.timer1.Start();
                // The wait window is not shown under a debugger or when the quick-print preview is
                // turned off, but its timer still runs.
                if (!System.Diagnostics.Debugger.IsAttached && !ZephirBaseForm4.SchnelldruckVorschauDisabled)
				{
					wawi.Show();
					Application.DoEvents();
				}

				string ErrMsg = "";
				ReportDocumentHolder RDH = new ReportDocumentHolder(crViewerType, null, "", FormParam, FormID);

				// error_code from LoadPrinterParamsQuick decides the message: NO_DATA means no
				// quick print is set up, and anything else means the printer was not found.
				if (!LoadPrinterParamsQuick(RDH))
				{
					if (error_code == EC.NO_DATA)
						ErrMsg = Sprachtools.Translate("Für dieses Formular wurde noch kein Schnelldruck eingerichtet.");
					else
						ErrMsg = Sprachtools.Translate("Der angegebene Drucker konnte nicht gefunden werden.");
				}
				else
				{
					// The form ID comes from the matched settings row, not from FormID. A masked
					// quick row can therefore print the form stored for that row.
					byte[] Report = LoadDataFromCacheEx (RDH.PP.FormID);

					if (Report == null)
						ErrMsg = Sprachtools.Translate("Das passende Formular konnte nicht gefunden werden.");
					else
					{
						RDH_Param = LoadFormularFromArray (Report, RDH.PP.FormID);
						if (RDH_Param == null)
							ErrMsg = Sprachtools.Translate("Das passende Formular konnte nicht geladen werden.");
						else
						{
							RDH_Param.PP = RDH.PP;
							RDH_Param.ParamName = RDH.ParamName;
							// Filled before the caller's event so that the handler and
							// PrepareReport can see it.
							RDH_Param.aFilialdateiXML = dbConn.getScalar ("SELECT aFilialdateiXML FROM formulare WHERE formulare.FormularID=" + RDH_Param.FormID) as string;
							if (ReportDocumentErzeugt != null)
							{
								ReportDocumentErzeugtEventArgs DE = new ReportDocumentErzeugtEventArgs();
								DE.RDH = RDH_Param;
								ReportDocumentErzeugt(this, DE);
							}
							// Prepares the document with the caller's data and parameters. Its
							// return value is not checked, and only WinToCR's result can stop the
							// print.
							PrepareReport(RDH_Param, DatenbankAnmeldung, KomplettesDataset, null, DataSet, SubReportDataSources, DocParams, ReportName);
							if (!WinToCR(RDH_Param))
								ErrMsg = Sprachtools.Translate("Die Druckparameter konnten nicht gesetzt werden.");
						}
					}
				}

				// Every failure above ends here, and the wait window is closed before the message
				// box so it does not cover it.
				if (ErrMsg != "")
				{
					if (wawi != null)
					{
						wawi.bDenyClosing = false;
						wawi.Close();
						wawi = null;
					}

					ErrMsg += "\r\r" + Sprachtools.Translate("Bitte überprüfen sie ggf. die Einstellungen für den Schnelldruck{0}.", FormParam != null && FormParam != "" ? Sprachtools.Translate(" für den Formulartyp ") + "'" + FormParam + "'" : "");
					ErrMsg += "\r" + Sprachtools.Translate("Sie können diese unter 'Datei/Administration/Schnelldruck' ändern.");
                    MessageBox.Show(ZephirBaseForm4.MainWindow, ErrMsg, Sprachtools.Translate("Schnelldruck"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}

                // The ActiveX viewer gets an explicit range from 1 to 9999. Other viewers get 0 to
                // 0, the same pair StdPrint stores for all pages.
                if (crViewerType == CRViewerType.ActiveX)
                {
                    RDH_Param.PP.SeiteAnfang = 1;
                    RDH_Param.PP.SeiteEnde = 9999;  // muss sein, sonst Laufzeitfehler
                }
                else
                {
                    RDH_Param.PP.SeiteAnfang = 0;
                    RDH_Param.PP.SeiteEnde = 0;
                }

                if (DocParams != null)
                {
                    foreach (FormularModul.FormParam FP in DocParams)
                    {
                        if (FP.sp == FormularModul.FormParam.SpecialParam.Copies)
                        {
                            // The Copies parameter is limited to MaxCopies and negatives become 1.
                            // For example, 250 gives 100, -3 gives 1 and 0 stays 0.
                            long l = Convert.ToInt64(FP.val);
                            if (l > MaxCopies)
                                RDH_Param.PP.Kopien = MaxCopies;
                            else
                                RDH_Param.PP.Kopien = l < 0 ? (short)1 : Convert.ToInt16(l);
                        }
                    }
                }

				bool Result = PrintIt(RDH_Param, false);

				DisposeDocument(ref RDH_Param);
				// Set to null after disposal so the finally block does not dispose it a second
				// time.
				RDH_Param = null;

				return Result;
			}
			catch (Exception exc)
			{
                // handle exception
                throw new ApplicationException(exc.Message);
			}
			finally
			{
                // Runs on every exit, including the rethrow above, and closes the wait window
                // unless WartefensterAusblenden already set wawi to null.
                if (wawi != null)
				{
					wawi.bDenyClosing = false;
					wawi.Close();
				}
                if (RDH_Param != null)
                    DisposeDocument(ref RDH_Param);
                ZephirBaseForm2.PerfLogger(this, 'C');
			}
		}

		/// <summary>
		/// Stores a report buffer in the cache after deleting every cached file of the same form.
		/// It returns false for a null name or when deleting or writing fails.
		/// </summary>
		public bool SaveDataToCache (string Cache_file, byte[] Buffer_in)
		{
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::SaveDataToCache", "|\\/|");
			if (Cache_file != null)
			{
				// The first nine characters are the form ID in hex plus the dash. For example,
				// "0000001A-...-007.czf" gives the filter "0000001A-*.czf", which matches every
				// cached version of that form. A name shorter than nine characters throws here,
				// outside the try.
				string filter = Cache_file.Remove (9) + "*.czf";
				string[] Files = Directory.GetFiles(cachePath, filter);
				try
				{
					// Old versions are removed before the new file is written, so each form has at
					// most one file in the cache.
					foreach (string File in Files)
						System.IO.File.Delete(File);

					FileStream fs = System.IO.File.Create (cachePath + Cache_file);
					fs.Write (Buffer_in, 0, Buffer_in.Length);
					fs.Close();

					System.Diagnostics.Trace.WriteLine(cachePath + Cache_file, ">>>");
					return true;
				}
				catch
				{
                    return false;
                }
			}
			return false;
		}

        /// <summary>
        /// Returns the form codes a report holds as the keys of a sorted list. The base returns an
        /// empty list, and the loaders join its keys into the aFormcodes value.
        /// </summary>
        internal virtual SortedList ScanReport(ReportDocumentHolder RDH)
        {
            System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::ScanReport", "|\\/|");

            SortedList R = new SortedList();
            return R;
        }

		// use this public method to perform normal printing to the spooler
		public bool StdPrint (ReportDocumentHolder RDH, int MaxPage, int CurrPage, bool Fax)
		{
			// Shows the print or fax dialog and then prints with the choices made. Missing
			// settings are loaded for the current user first. It returns false with no printer, no
			// settings or a cancelled dialog.
			System.Diagnostics.Trace.WriteLineIf(logKernelBase, "KernelBase::StdPrint", "|\\/|");

            if (RDH == null || PrinterSettings.InstalledPrinters.Count == 0)
                return false;

			PRINTER_PARAMS2 PP = RDH.PP;
			if (PP == null)
			{
				System.Diagnostics.Trace.WriteLine("PRINTER_PARMS2 == null, lade Standarddrucker", "Kernel::StdPrint");
				// Loads the user's normal settings, not the quick ones. A null result ends the
				// method before any dialog is shown.
				PP = LoadPrinterParams(RDH, false);
				RDH.PP = PP;
			}

            if (PP == null)
                return false;


            // The dialog starts from page 1 to MaxPage with CurrPage preselected and the printer,
            // sorting and copies from PP.
            using (FormularDruck Dlg = new FormularDruck(1, MaxPage, CurrPage, MaxPage, PP.Druckername, PP.Sortieren, PP.Kopien))
			{
				if (Fax)
				{
					string Titel = Sprachtools.Translate("Faxen");
					Dlg.Text = Titel;
					Dlg.btOK.Text = Titel;
					Dlg.ShowFaxnummer();
					// Faxing allows one copy only, and the number field starts with the header's
					// fax number when it has one.
					Dlg.nudExemplare.Maximum = 1;
					if (EmailHeader != null && EmailHeader.Fax != null)
						Dlg.Faxnummer = EmailHeader.Fax;
				}


                if (Dlg.ShowDialog(ZephirBaseForm4.MainWindow) != DialogResult.OK)
					return false;

				// The number entered is written back so the code that sends the fax sees it
				// through EmailHeader.
				if (Fax && EmailHeader != null)
					EmailHeader.Fax = Dlg.Faxnummer;

				// The all-pages choice stores 0 to 0 and sets AlleSeiten, while a chosen range
				// stores its first and last page.
				if (Dlg.allPages)
				{
					// Alle Seiten
					PP.SeiteEnde = 0;
					PP.SeiteAnfang = 0;
					PP.AlleSeiten = true;
				}
				else
				{
					PP.SeiteEnde = Dlg.lastPageSel;
					PP.SeiteAnfang = Dlg.firstPageSel;
					PP.AlleSeiten = false;
				}
				PP.Kopien = Dlg.copies;
			}

			wawi = null;
			try
			{
				wawi = new WarteWin (Fax ? Sprachtools.Translate("Der Faxvorgang läuft...") : Sprachtools.Translate("Der Druckvorgang läuft..."));
				wawi.timer1.Start();
				if (!System.Diagnostics.Debugger.IsAttached)
					wawi.Show();
				Application.DoEvents();

				// Druck starten
				PRINTER_PARAMS2 ppTemp_for_Fax = RDH.PP;
				// PP is put on the holder only for the call, and the previous value is restored
				// afterwards.
				RDH.PP = PP;
				bool retval = PrintIt (RDH, Fax);
				RDH.PP = ppTemp_for_Fax;

				return retval;
			}
			catch (Exception exc)
			{
                // handle exception
                throw new ApplicationException (exc.Message);
			}
			finally
			{
                if (wawi != null)
				{
					wawi.bDenyClosing = false;
					wawi.Close();
				}
			}
		}

		// use this public method if we are printing from a form or a function
		// i.e. when we don't want the print dialog to appear
		public bool StdPrint(int FormID_Dummy, string FormParam_Dummy,
                            ReportDocumentHolder RDH,
                            int MaxPage, int CurrPage,
                            ArrayList DocParams,
                            bool DatenbankAnmeldung_Dummy, bool KomplettesDataset_Dummy,
                            DataSet DataSet_Dummy, SubreportDataSource[] SubReportDataSources_Dummy,
                            bool Fax)
		{
            // Only DocParams and Fax are used from the parameters before RDH. A Copies parameter
            // loads missing settings, then sets the count with the same limits as QuickPrint. If
            // no settings can be loaded the loop stops and the copies stay unset.
            if (DocParams != null)
            {
                foreach (FormParam FP in DocParams)
                {
                    if (FP.sp == FormParam.SpecialParam.Copies)
                    {
                        if (RDH.PP == null)
                            RDH.PP = LoadPrinterParams(RDH, false);
                        if (RDH.PP == null)
                            break;
                        long l = Convert.ToInt64(FP.val);
                        if (l > MaxCopies)
                            RDH.PP.Kopien = MaxCopies;
                        else
                            RDH.PP.Kopien = l < 0 ? (short)1 : Convert.ToInt16(l);
                    }
                }
            }


            // The dialog-based StdPrint still runs, so the copy count set here only fills the
            // dialog's starting value.
            return StdPrint(RDH, MaxPage, CurrPage, Fax);
		}

		/// <summary>
		/// Closes the wait window and clears wawi so that the finally blocks skip it. It needs an
		/// open window, because wawi is not checked for null here.
		/// </summary>
		void WartefensterAusblenden()
		{
			wawi.bDenyClosing = false;
			wawi.Close();
			wawi = null;
		}

		public abstract ReportDocumentHolder LoadFormularFromFile (string FileName, string ParamName, int ID);
		public abstract bool PrepareReport (ReportDocumentHolder RDH,
			bool DatenbankAnmeldung, bool KomplettesDataset,
			ReportDocumentErzeugtHandler ReportDocumentErzeugt,
			DataSet dataSet, SubreportDataSource[] subReportDataSources, ArrayList DocParams, string ReportName);

		protected abstract void PrintToFile(ReportDocumentHolder RDH, string Filename);
		protected abstract void PrintToPrinter(ReportDocumentHolder RDH);

		protected abstract string SearchControlCode (ReportDocumentHolder RDH, string ControlCode);

		public abstract bool WinToCR (ReportDocumentHolder ReportDoc);
		// WinToCr wird benutzt, um den Druckparameter zu setzen.

		public abstract bool WinToCR(ReportDocumentHolder ReportDoc, PRINTER_PARAMS2 PP);


		/// <summary>
		/// Builds the kernel for the viewer type set in the registry. GetViewerType throws on an
		/// unknown setting, and the default branch returns null for a type that has no kernel.
		/// </summary>
		public static IKernel CreateKernel (User User)
		{
			CRViewerType VType = GetViewerType ();
			switch (VType)
			{
				case CRViewerType.ActiveX:
				{
					return new KernelAx (User);
				}
				case CRViewerType.dotNet:
				{
					IKernel Kernel;
					try 
					{
						Kernel = new KernelNET (User);
					}
					catch (Exception exc)
					{
						string m = exc.Message;
						throw;
					}
					return Kernel;
				}
                case CRViewerType.Obsolete_dotNet:
                {
                    return new Kernel(User);
                }
				default:
					return null;
			}
		}

        /// <summary>
        /// Packs a timestamp into bit fields: seconds in bits 0 to 5, minutes 6 to 11, hours 12 to
        /// 16, day 17 to 21, month 22 to 25, and the year minus 2004 from bit 26 up. The shifts are
        /// done in int before the result is widened to long.
        /// </summary>
        public static long DateTime2Int32(DateTime DT)
        {
            return ((DT.Year - 2004) << 26) + (DT.Month << 22) + (DT.Day << 17) + (DT.Hour << 12) + (DT.Minute << 6) + (DT.Second);
        }

		/// <summary>
		/// Deletes only files whose path starts with the temp folder. Null entries are skipped, and
		/// failed deletes are ignored so that the remaining files are still tried.
		/// </summary>
		public static void DeleteTempFiles (List<string> PictureFiles)
		{
			if (PictureFiles != null)
			{
				string tmp_path = Path.GetTempPath();
				foreach (string F in PictureFiles)
				{
					if (F != null && F.StartsWith(tmp_path))
                    {
                        try
                        {
                            System.IO.File.Delete(F);
                        }
                        catch
                        { }
                    }
				}
			}
		}

        public static DateTime GetDatePart(object DT)
        {
            return GetDateTime_Object(DT).Date;
        }


        /// <summary>
        /// A DateTime is returned as it is. Anything Convert.ToDateTime rejects is traced and
        /// becomes DateTime.MinValue, and null also becomes MinValue through Convert.
        /// </summary>
        public static DateTime GetDateTime_Object(Object DT)
        {
            if (DT is DateTime)
                return (DateTime)DT;
            try
            {
                return Convert.ToDateTime(DT);
            }
            catch (Exception exc)
            {
                System.Diagnostics.Trace.WriteLine(exc.Message);
                return DateTime.MinValue;
            }
        }

		/// <summary>
		/// The session ID is worked out once and kept in sessionID. It is 0 outside a terminal
		/// server session and also when the process cannot be queried.
		/// </summary>
		public static int GetSessionID()
		{
			if (sessionID == -1)
			{
				if (SystemInformation.TerminalServerSession)
				{
					try
					{
						// Sessionid ermitteln
						sessionID = System.Diagnostics.Process.GetCurrentProcess().SessionId;
					}
					catch (Exception exc)
					{
						sessionID = 0;	// im Fehlerfall wird Sessionid == 0 angenommen
						System.Diagnostics.Trace.WriteLine(exc.Message, "GetSessionID");
					}
				}
				else
					sessionID = 0;
			}

			return sessionID;
		}

		/// <summary>
		/// Keeps only the time of day, placed on the first day of DateTime's range.
		/// </summary>
		public static DateTime GetTimePart (object DT)
		{
			return new DateTime(GetDateTime_Object(DT).TimeOfDay.Ticks);
		}

		/// <summary>
		/// Maps the registry value to a viewer type: "A" is ActiveX, "N", the default when the
		/// value is missing, is dotNet, and "$" is Obsolete_dotNet. Any other value throws.
		/// </summary>
		public static CRViewerType GetViewerType ()
		{
			using (RegistryKey RKey = Registry.CurrentUser.CreateSubKey(User.Current.RegistryBasePath))
			{
				// "A" falls back to "N" when CheckAxCrystal returns false.
				string PT = RKey.GetValue("!CrystalViewer (A,N,S)", "N").ToString().ToUpper();

				if (PT == "A" && !ZephirEinrichtungFormular.CheckAxCrystal())
					PT = "N";

				if (PT == "A")
					return CRViewerType.ActiveX;
				if (PT == "N")
					return CRViewerType.dotNet;
				if (PT == "$")
					return CRViewerType.Obsolete_dotNet;

				throw new Exception(Sprachtools.Translate("Falscher Registry-Eintrag:") + " '" + PT + "'");
			}
		}
		/// <summary>
		/// -1 marks "not yet worked out" for GetSessionID.
		/// </summary>
		static int sessionID = -1;

		/// <summary>
		/// Maps a stored printer name to the name it has in the current terminal session. A name
		/// without the redirect marker is only trimmed. A null name throws at Trim.
		/// </summary>
		public static string PrinterNameTerminal(int SessionID, string PrinterName)
		{
			string PrinterNameTerminal = PrinterName.Trim();

			// ist der Drucker am Terminalserver instaliert
			int p = PrinterNameTerminal.IndexOf(term);
			if (p > -1)
			{
				// den vom StandardPrinter stammenden Namensteil entfernen
				PrinterNameTerminal = PrinterNameTerminal.Substring(0, p).Trim();

				// ist der Drucker am Terminal mit der selben Sessionid wie der Benutzer angeschlossen
				// (der Drucker stammt nicht vom Terminal und ist durch RDP durchgereicht)
				if (SessionID != 0)
				{
					// With the untranslated marker, "Laser (umgeleitet 3)" in session 5 is cut to
					// "Laser" and "Laser (umgeleitet 5)" is tried. That name is used only if it is
					// a valid printer, and otherwise the bare name stays.
					string TerminalPrinterName = PrinterNameTerminal + term + SessionID.ToString() + ")";

					PrinterSettings Printset = new PrinterSettings();
					Printset.PrinterName = TerminalPrinterName;
					if (Printset.IsValid)
						PrinterNameTerminal = TerminalPrinterName;
				}
			}

			return PrinterNameTerminal;
		}


        /// <summary>
        /// Maps the stored duplex value to the enum. 0 becomes -1, which is Duplex.Default, and
        /// every other value is cast as it is.
        /// </summary>
        public static Duplex SafeDuplexFromInt(int DuplexID)
        {
            try
            {
                return (Duplex)(DuplexID == 0 ? -1 : DuplexID);
            }
            catch 
            {
                return Duplex.Simplex;
            }
        }

		/// <summary>
		/// Doubles backslashes and single quotes so the value can sit inside a quoted SQL literal.
		/// For example, a'b becomes a''b.
		/// </summary>
		static string SqlText(string Value)
		{
			return Value.Replace("\\", "\\\\").Replace("'", "''");
		}

        public static readonly string MandCurrency = "def_MandCurrency";
		public static readonly string MandenWährungNKS = "def_MandCurrency_decimal";

		/// <summary>
		/// Set by the constructor for its table and completed with an ID by LoadFormularFromDB.
		/// </summary>
		private readonly string query;
		/// <summary>
		/// Column ordinals read once in the constructor. For the subreport table, the ones it has
		/// no column for stay 0.
		/// </summary>
		private readonly int iBlobDaten, iFilename, iFormularGrpID, iFormularID, iMatchcode, iName, iTimestamp, iVersion;

		/// <summary>
		/// Version read by LoadDataFromCacheEx(int) and passed straight on to the three-argument
		/// overload.
		/// </summary>
		private int nVersion;

		/// <summary>
		/// Clears the sign bit and the low 10 bits, so quick-print settings are matched per block
		/// of 1024 form IDs.
		/// </summary>
		private const int FormularMask = 0x7FFFFC00;

		/// <summary>
		/// Upper limit for copy counts taken from DocParams in QuickPrint and StdPrint. It is
		/// static and writable, so a change applies to every kernel.
		/// </summary>
		public static short MaxCopies = 100;

		protected readonly static double f_margin = 5.669291338582678374;
		protected readonly static double f_i_mrgn = 1 / f_margin;

		private bool previewMode = false;
		
		/// <summary>
		/// Marker that PrinterNameTerminal looks for in redirected printer names. It is translated
		/// once, when the type initializes.
		/// </summary>
		public static string term = Sprachtools.Translate(" (umgeleitet ");
		public static readonly string UserISOCode = "def_UserISOCode";

		/// <summary>
		/// Folder for cached report files, under the user's application data path. It ends in a
		/// backslash so that file names can be appended directly.
		/// </summary>
		private static readonly string cachePath = User.AppDataPath + @"\Cache\";
	}
}
