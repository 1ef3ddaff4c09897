/*
 * Manages the program licenses this workstation holds. At type load it builds a slot table that
 * maps each license type to its main package, and it derives a station key from the system volume,
 * the Windows product ID and the user and machine names. Init_DB opens the license database
 * connection and starts a background worker, and Init binds a user and enables the public calls.
 * OpenLicense opens a main package before any add-on, counts references per type in liz, and holds
 * back retries of a failed type for five seconds. The worker keeps pinging the open license that
 * was pinged least recently.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Data;
using CalteTra;
using Sprachtools = CalteTra.Sprachtools;

namespace CallaTia
{
	/// <summary>
	/// Every member is static, so all license state is shared by the whole process, and the list of
	/// open licenses is guarded by locking typeof(Lizenzen).
	/// </summary>
	public static class Lizenzen
	{
		/// <summary>
		/// Used only by CreateStationKey to read the serial number of the system drive's volume; a
		/// return value other than 1 leaves the fallback serial in place.
		/// </summary>
		[DllImport("kernel32.dll" , SetLastError = true)]
		static extern int GetVolumeInformation(
			string PathName ,
			StringBuilder VolumeNameBuffer ,
			uint VolumeNameSize ,
			ref uint VolumeSerialNumber ,
			ref uint MaximumComponentLength ,
			ref uint FileSystemFlags ,
			StringBuilder FileSystemNameBuffer ,
			uint FileSystemNameSize);

		/// <summary>
		/// Station key used when CreateStationKey throws; both places that persist the key skip the
		/// registry write while it holds this value.
		/// </summary>
		private const string dummyKey = "****************";

		// Die Array-Indexes der Lizenzen bis MinGroupLicNr sind immer gleich HASP-Slot, ab MinGroupLicNr werden die Slines nacheinander gefuellt
		public const int MinGroupLicNr = 97;

		/// <summary>
		/// A type with all of these bits set occupies only its first slot in lo.
		/// </summary>
		public const int GroupMask = 0xF00000;

		/// <summary>
		/// Checked by the LinkDemand on OpenLicense and _OpenLicense, so only directly calling code
		/// signed with the matching strong-name key can link to them.
		/// </summary>
		private const string pubKey =
			"002400000480000094000000060200000024000052534131000400000100010039f085d4def2cc0a1de0f49313d382ab942556f20737943624891965eeaafc4093b27e3ebbf8bc1c68d00531b1335ee7b7428b4c06879a6e78f7ed1876f3af931582eaffcd25832bbf1d54b7077d8acb214e2ffafe88091438e90750c8a9ae8c23adbbbb76c7c7fe70efc1a56c05b0d8119b34de7969bc370f4db5a0b0a137b4";

		/// <summary>
		/// True for rows whose dateAlive is less than 600 seconds old; DATE_ADD and NOW() are MySQL
		/// syntax, which is why Init_DB rejects any other database type.
		/// </summary>
		internal static readonly string aliveCondition = "(DATE_ADD(dateAlive,INTERVAL " + 600 + " SECOND)>NOW())";

		/// <summary>
		/// Set only by Init; while false, most public methods return 0, null, false or an empty
		/// value instead of touching the database.
		/// </summary>
		private static bool bInit = false;

		private static CallaTia.Benutzerverwaltung.I_User user = null;

		/// <summary>
		/// Slot table indexed by the low byte of a license type: column 0 holds the type and column
		/// 1 its main package. Each type fills up to four consecutive slots from its low byte, so a
		/// type with low byte 6 fills 6 to 9.
		/// </summary>
		internal static object[,] lo = new object[113, 2];
		/// <summary>
		/// Open licenses, at most one entry per type as _OpenLicense maintains it; each entry keeps
		/// its own reference count.
		/// </summary>
		private static List<Lizenz> liz;

		/// <summary>
		/// 0 means the dongle has not been checked, 1 means the check passed and -1 means it
		/// failed; any value of 0 or less triggers a new check when the next license is created.
		/// </summary>
		private static int nHASP_Checked = 0;
		/// <summary>
		/// Result of the last open attempt, returned by both HASP_LicenseStatus and LastError.
		/// </summary>
		private static LizenzStatus lic_status = LizenzStatus.InitError;

		/// <summary>
		/// End date captured at the same moment as the dongle check.
		/// </summary>
		private static DateTime dEndDate = DateTime.MinValue;

		/// <summary>
		/// Time of the last failed open per type; _OpenLicense refuses a new attempt for five
		/// seconds after it, and RemoveTimeLock clears the entry on close.
		/// </summary>
		private static SortedList<LizenzTyp , DateTime> slLizReqTimer = new SortedList<LizenzTyp , DateTime>();

		private static Thread thread = null;

		/// <summary>
		/// Connection to the license database, opened with the fixed client account; it is replaced
		/// each time Init_DB runs.
		/// </summary>
		private static DatabaseLibrary.DB_Connection dbc         = null;
		/// <summary>
		/// Cached copy of the lizenzen table ordered by LizenzCode; GetLicenseCount and the lock
		/// methods move its cursor.
		/// </summary>
		private static DatabaseLibrary.ZephirDataTable zdt		 = null;

		internal static string stationKey;

		/// <summary>
		/// Filled by the first Get_LizenzNr call and then returned unchanged.
		/// </summary>
		internal static string lizenzNr      = "";
		internal static ushort masterCounter = 0;

		/// <summary>
		/// Empty until a main license opens successfully; OpenLicense computes it only while it is
		/// still empty.
		/// </summary>
		internal static string FeatureReqCode = "";

		internal static DateTime helperSoftLizenz_ValidTo = DateTime.MinValue;


		private static readonly DateTime XX = new DateTime(2010,4,18);

		/// <summary>
		/// Field initializers run before this body, so user is still null here. When the registry
		/// key opens, the constructor therefore returns right after filling lo and creating liz,
		/// and the connection, station key and worker come from Init_DB.
		/// </summary>
		static Lizenzen()
		{
			foreach (string lz in Enum.GetNames(typeof(LizenzTyp)))
			{
				// Init has no slot and is skipped below.
				LizenzTyp lztp = (LizenzTyp)Enum.Parse(typeof(LizenzTyp),lz);
				if (lztp != LizenzTyp.Init)
				{
					// Statische Lizenzen
					LizenzTyp Master_LizTyp;
					// Types without LizMask bits are main packages and are their own master.
					// Add-on names carry the master's name before the first underscore, so
					// WaWi_EDIFACT maps to WaWi.
					if ((lztp & LizenzTyp.LizMask) == 0)
					{
						Master_LizTyp = lztp;
					}
					else
					{
						Master_LizTyp = (LizenzTyp)Enum.Parse(typeof(LizenzTyp),lz.Split('_')[0]);
					}

					// The low byte is the first slot; up to three following slots get the same
					// pair.
					int i0 = (int)lztp & 0xFF;
					for (int i = 0; i < 4; ++i)
					{
						// A slot past index 112 raises IndexOutOfRangeException, which is only
						// traced, so that slot stays empty.
						try
						{
							lo[i0 + i , 0] = lztp;
							lo[i0 + i , 1] = Master_LizTyp;
						}
						catch (Exception ex)
						{
							Trace.WriteLine(ex.Message , "Lizenz/" + lz);
						}
						// Null and Sprachen fill only their first slot.
						if (lztp == LizenzTyp.Null || lztp == LizenzTyp.Sprachen)
							break;
						if ((lztp & (LizenzTyp)GroupMask) == (LizenzTyp)GroupMask)
							break;
					}
				}
			}
			liz = new List<Lizenz>();

			RegistryKey rk = null;
			try
			{
				// CreateSubKey creates the program's key if it is missing, so rk is null only when
				// the key cannot be created.
				rk = Registry.CurrentUser.CreateSubKey("Software\\Valnefen\\ZEPHIR");
				if (rk != null)
				{
					if (user != null)
					{
						DatabaseLibrary.DB_Connection db0;
						db0 = user.Datenbankverbindung;
						string iface = db0.getIFace;
						string dbname;
						try { dbname = rk.GetValue("Database" , "mandanten").ToString(); }
						catch { dbname = "mandanten"; }
						// For a PostgreSQL main connection the database name gets the "postgres/"
						// prefix unless it already has it.
						if (db0.getDB_Type == DatabaseLibrary.DB_TYPE.DB_TYPE_POSTGRES && !dbname.StartsWith("postgres/"))
							dbname = "postgres/" + dbname;
						string server;
						server = db0.Server;
						uint port;
						port = db0.Port;

						// The previous client connection is closed before it is replaced.
						if (dbc != null)
							dbc.Close();

						dbc = new DatabaseLibrary.DB_Connection(iface , dbname , server , port , "client" , "<db-password>");
					}
					else
					{
						return;
					}
				}
			}
			finally
			{
				if (rk != null)
				{
					rk.Dispose();
				}
			}

			try
			{
				stationKey = CreateStationKey();
			}
			catch (Exception ex)
			{
				string s = ex.Message;
				stationKey = dummyKey;
			}
			try
			{
				// The station key is stored for the current user unless it is the fallback value.
				using (RegistryKey _rk = Registry.CurrentUser.CreateSubKey("Software\\Valnefen\\ZEPHIR"))
				{
					if (stationKey != dummyKey)
						_rk.SetValue("StationKey" , stationKey);
				}
			}
			catch
			{
			}

			if (dbc != null)
			{
				zdt = new DatabaseLibrary.ZephirDataTable(dbc,
					"lizenzen",
					"SELECT * FROM lizenzen ORDER BY LizenzCode",
					new DatabaseLibrary.ColumnDescriptor[]
						{
							new DatabaseLibrary.ColumnDescriptor("Gesperrt")
						},
					new string[] { "LizenzCode", "Programm" });

				if (dbc.getDB_Type != DatabaseLibrary.DB_TYPE.DB_TYPE_MYSQL)
				{
					throw new ArgumentException(Sprachtools.Translate("Bitte den Wert für die 'aliveCondition' überprüfen"));
				}

				thread = new Thread(Worker);
				thread.IsBackground = true;
				thread.Name = "Lizenzen";
				thread.Start();
			}
			thread = new Thread(Worker);
			thread.IsBackground = true;
			thread.Name = "Lizenzen";
			thread.Start();
		}

		/// <summary>
		/// Loops until an abort is requested. Each round it sleeps for a random time, then, under
		/// the lock, pings the open license with the oldest LastPing. Five failed pings in a row
		/// show Dongle.ErrorBox and reset the count. An abort is swallowed through ResetAbort, so
		/// the thread then ends normally. The sixth other exception, counted over the whole run
		/// since exc is never reset, is rethrown out of the thread.
		/// </summary>
		static private void Worker()
		{
			Random ngen = new Random();

			bool dskip = true;
			int err = 0;
			int exc = 0;
			int to = 0;

			try
			{
				Trace.WriteLine(">>> Worker STARTED");

				while (thread.ThreadState != System.Threading.ThreadState.AbortRequested)
				{
					try
					{
						// After a successful ping (and on the first round) the wait is 120000 to
						// 299999 ms; after a failed ping it is 10000 to 29999 ms.
						if (dskip)
							to = ngen.Next(120000, 30000 * 10);
						else
							to = ngen.Next(10000, 30000);

						Trace.WriteLine(">>> Worker ( " + liz.Count + " Lizenzen )");

						int n;
						lock (typeof(Lizenzen))
						{
							n = liz.Count - 1;
						}
						// n is one less than the number of open licenses. With four or more the
						// wait is divided by 3, with exactly three by 2, so for four licenses a
						// draw of 150000 ms becomes 50000 ms.
						if (n >= 3)
							to /= 3;
						else if (n == 2)
							to /= 2;

						// The sleep runs outside the lock, so opening and closing licenses are not
						// blocked while the worker waits.
						Thread.Sleep(to);

						// die älteste auswählen

						Lizenz li = null;

						lock (typeof(Lizenzen))
						{
							foreach (Lizenz l in liz)
							{
								// Entries whose Programm is 0 are never pinged here.
								if (l.Programm == 0)
									continue;

								if (li == null || l.LastPing < li.LastPing)
								{
									li = l;
								}
							}

							if (li != null)
							{
								// The ping runs while holding the lock, so the chosen entry cannot
								// be closed during it; dskip then selects the length of the next
								// wait.
								dskip = li.Ping();
								Trace.WriteLine(">>> Worker " + li.Programm + " / " + dskip.ToString());
								if (!dskip)
								{
									++err;
									Trace.WriteLine(">>> Worker ERROR " + li.Programm);
									if (err >= 5)
									{
										Dongle.ErrorBox();
										err = 0;
									}
								}
								else
								{
									err = 0;
								}
							}
						}
					}
					catch (Exception e)
					{
						// The abort is rethrown so the outer handler can call ResetAbort.
						if (e is ThreadAbortException)
							throw e;
						else
							Trace.WriteLine(">>> Worker Exc: " + e.Message);
						if (++exc > 5)
							throw e;
					}
				}
			}
			catch (ThreadAbortException)
			{
				Trace.WriteLine(">>> Worker ABORTING");
				Thread.ResetAbort();
			}
			catch (Exception e)
			{
				Trace.WriteLine(">>> Worker Exc: " + e.Message + " [EXIT]");
				throw e;
			}
			Trace.WriteLine(">>> Worker EXIT");
		}

		/// <summary>
		/// Returns true only when a user is given and dbc is already open, so Init_DB has to
		/// succeed first for Init to report readiness.
		/// </summary>
		public static bool Init(CallaTia.Benutzerverwaltung.I_User u2)
		{
			user = u2;
			if (user == null)
				bInit = false;
			else
			{
				bInit = dbc != null && dbc.State == ConnectionState.Open;
			}
			return bInit;
		}

		/// <summary>
		/// DEMO selects the separate demo registry key and a default port of 8306 instead of 3306.
		/// With a user bound, only the database name comes from the registry and the interface,
		/// server and port come from the user's connection. The method replaces liz with an empty
		/// list, refuses non-MySQL databases after building zdt, and starts a new worker.
		/// </summary>
		public static void Init_DB(bool DEMO)
		{
			using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(DEMO ? "Software\\Valnefen\\ZEPHIR DEMO" : "Software\\Valnefen\\ZEPHIR"))
			{
				if (rk != null)
				{
					string iface;
					string dbname;
					string server;
					uint port;
					if (user != null)
					{
						DatabaseLibrary.DB_Connection db0;
						db0 = user.Datenbankverbindung;
						iface = db0.getIFace;
						try { dbname = rk.GetValue("Database" , "mandanten").ToString(); }
						catch { dbname = "mandanten"; }
						if (db0.getDB_Type == DatabaseLibrary.DB_TYPE.DB_TYPE_POSTGRES && !dbname.StartsWith("postgres/"))
							dbname = "postgres/" + dbname;
						server = db0.Server;
						port = db0.Port;
					}
					else
					{
						// Without a user these values are read with no fallback, and a non-numeric
						// Port value makes Convert.ToUInt32 throw.
						dbname = rk.GetValue("Database" , "mandanten").ToString();
						server = rk.GetValue("Server" , "127.0.0.1").ToString();
						iface = rk.GetValue("Interface" , "MySQL_Direct").ToString();
						port = DEMO ? Convert.ToUInt32(rk.GetValue("Port" , "8306").ToString())
												: Convert.ToUInt32(rk.GetValue("Port" , "3306").ToString());
					}

					if (dbc != null)
						dbc.Close();

					dbc = new DatabaseLibrary.DB_Connection(iface , dbname , server , port , "client" , "<db-password>");
				}
			}

			try
			{
				stationKey = CreateStationKey();
			}
			catch (Exception ex)
			{
				string s = ex.Message;
				stationKey = dummyKey;
			}
			try
			{
				using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(DEMO ? "Software\\Valnefen\\ZEPHIR DEMO" : "Software\\Valnefen\\ZEPHIR"))
				{
					if (stationKey != dummyKey)
						rk.SetValue("StationKey" , stationKey);
				}
			}
			catch
			{
			}

			if (dbc != null)
			{
				zdt = new DatabaseLibrary.ZephirDataTable(dbc,
					"lizenzen",
					"SELECT * FROM lizenzen ORDER BY LizenzCode",
					new DatabaseLibrary.ColumnDescriptor[]
								{
									new DatabaseLibrary.ColumnDescriptor("Gesperrt")
								},
					new string[] { "LizenzCode", "Programm" });
			}

			liz = new List<Lizenz>();

			// aliveCondition only works on MySQL, so any other database type throws
			// ArgumentException here.
			if (dbc.getDB_Type != DatabaseLibrary.DB_TYPE.DB_TYPE_MYSQL)
			{
				throw new ArgumentException(Sprachtools.Translate("Bitte den Wert für die 'aliveCondition' überprüfen"));
			}

			thread = new Thread(Worker);
			thread.IsBackground = true;
			thread.Name = "Lizenzen";
			thread.Start();
		}

		/// <summary>
		/// Aborts the worker and waits for it at most 50 × 100 ms, then force-closes open licenses
		/// from the end of liz and finally closes dbc, ignoring errors. If the worker has already
		/// stopped, licenses are not closed here and only the connection is closed.
		/// </summary>
		public static void Free()
		{
			if (thread == null)
				return;

			if (thread.ThreadState != System.Threading.ThreadState.Stopped)
			{
				Trace.WriteLine(">>> Worker ABORT REQUEST");

				int c = 0;

				thread.Abort();

				for (; thread.ThreadState != System.Threading.ThreadState.Stopped && c < 50; ++c)
				{
					Thread.Sleep(100);
				}
				Trace.WriteLine(thread.ThreadState == System.Threading.ThreadState.Stopped ? ">>> Worker ABORT DONE" : ">>> Worker ABORT NOT DONE");

				lock (typeof(Lizenzen))
				{
					c = 0;
					// CloseLicense returns false without removing the entry while bInit is false,
					// so the counter caps the loop at 1002 calls.
					while (liz.Count > 0)
					{
						Trace.WriteLine(">>> Liz:" + liz.Count.ToString());
						Lizenz l = liz[liz.Count - 1];
						CloseLicense(l , true);
						if (c > 1000)
							break;
						++c;
					}
				}

				Trace.WriteLine(">>> Worker End");
			}
			try
			{
				if (dbc != null && dbc.State != ConnectionState.Closed)
					dbc.Close();
			}
			catch
			{ }
		}

		/// <summary>
		/// Force-closes licenses from the end of liz until an entry of type 0 is reached; that
		/// entry and everything before it stay open. The same 1002-call cap as in Free applies.
		/// </summary>
		public static void FreeEx()
		{
			lock (typeof(Lizenzen))
			{
				int c = 0;
				while (liz.Count > 0)
				{
					Trace.WriteLine(">>> Liz:" + liz.Count.ToString());
					Lizenz l = liz[liz.Count - 1];
					if (l.Typ == 0)
						break;
					CloseLicense(l , true);
					if (c > 1000)
						break;
					++c;
				}
			}
		}
		/// <summary>
		/// Gibt beim Schließen des Hauptfensters die Benutzerlizenzen (Typ 0, die Liste der angemeldeten Benutzer)
		/// frei, die diese Station hält.
		/// </summary>
		public static void ReleaseUserList()
		{
			lock (typeof(Lizenzen))
			{
				// The loop runs backwards because CloseLicense removes the closed entry, which
				// would shift later indexes in a forward loop.
				for (int i = liz.Count - 1; i >= 0; --i)
					if (liz[i].Typ == 0)
						CloseLicense(liz[i] , true);
			}
		}

		/// <summary>
		/// Force-closes only the first open license of the given type; the break is needed because
		/// the list has just changed.
		/// </summary>
		public static void FreeEx(LizenzTyp LizTyp)
		{
			lock (typeof(Lizenzen))
			{
				for (int i = 0; i < liz.Count; ++i)
				{
					Lizenz l = liz[i];
					if (l.Typ == LizTyp)
					{
						CloseLicense(l , true);
						break;
					}
				}
			}
		}

		/// <summary>
		/// A count of 0 is also returned for a locked or missing code and before Init, and all of
		/// these cases show the "not purchased" text; any other count shows the "no free license"
		/// text.
		/// </summary>
		public static void KeineLizenz_MsgBox(LizenzTyp lztp)
		{
			string lztstr = Lizenzbezeichnung_übersetzen(lztp);

			string msgstr;
			int nglc = GetLicenseCount(lztp);
			if (nglc == 0)
			{
				msgstr = Sprachtools.Translate("Sie haben keine Lizenz für das {0} erworben.\r\n\r\nBitte wenden sie sich an ihren Fachhändler." , lztstr);
			}
			else
			{
				msgstr = Sprachtools.Translate("Es konnte keine freie Lizenz für das {0} gefunden werden.\r\n\r\nBitte prüfen sie, ob sie eventuell zusätzliche Lizenzen benötigen." , lztstr);
			}
			MessageBox.Show(msgstr , Sprachtools.Translate("Lizenzfehler") , MessageBoxButtons.OK , MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Main packages are prefixed with the translated "Hauptpaket" and add-ons with
		/// "Zusatzmodul"; WaWi_Marketing gets the main-package prefix. An unlisted type fails a
		/// Trace.Assert and falls back to "Modul", its enum name and its value.
		/// </summary>
		public static string Lizenzbezeichnung_übersetzen(LizenzTyp lztp)
		{
			string bshp = Sprachtools.Translate("Hauptpaket") + ' ';
			string bzmd = Sprachtools.Translate("Zusatzmodul") + ' ';
			switch (lztp)
			{
				case LizenzTyp.WaWi:
					return bshp + Sprachtools.Translate("Warenwirtschaft");
				case LizenzTyp.WaWi_Marketing:
					return bshp + Sprachtools.Translate("Marketing");
				case LizenzTyp.WaWi_Personal:
					return bzmd + Sprachtools.Translate("Personalwesen");
				case LizenzTyp.WaWi_EDIFACT:
					return bzmd + Sprachtools.Translate("EDIFACT");
				case LizenzTyp.WaWi_Management:
					return bzmd + Sprachtools.Translate("Management");
				case LizenzTyp.WaWi_Logistik:
					return bzmd + Sprachtools.Translate("Logistik");
				case LizenzTyp.WaWi_Intrastat:
					return bzmd + Sprachtools.Translate("Intrastat");
				case LizenzTyp.RW:
					return bshp + Sprachtools.Translate("Rechnungswesen");
				case LizenzTyp.RW_AlgBh:
					return bzmd + Sprachtools.Translate("Anlagenbuchhaltung");
				case LizenzTyp.PPS:
					return bshp + Sprachtools.Translate("Produktion");
				case LizenzTyp.PPS_KpzPlanung:
					return bzmd + Sprachtools.Translate("Kapazitätsplanung");
				case LizenzTyp.Terminal:
					return bshp + Sprachtools.Translate("Terminal");
				case LizenzTyp.WaWi_QMS:
					return bzmd + Sprachtools.Translate("QMS");
				case LizenzTyp.WaWi_VDA:
					return bzmd + Sprachtools.Translate("VDA-Schnittstelle");
				case LizenzTyp.WaWi_Belegautomation:
					return bzmd + Sprachtools.Translate("Belegautomation");
				case LizenzTyp.GAEB_Belegmanagement:
					return bzmd + Sprachtools.Translate("GAEB Belegmanagement");
				case LizenzTyp.Gebindeverwaltung:
					return bzmd + Sprachtools.Translate("Gebindeverwaltung");
				case LizenzTyp.Beistellungen:
					return bzmd + Sprachtools.Translate("Beistellungen");
				case LizenzTyp.Customizing:
					return bzmd + Sprachtools.Translate("Customizing");
				case LizenzTyp.Sprachen:
					return bzmd + Sprachtools.Translate("Sprachen");
				case LizenzTyp.CAD_CAM:
					return bzmd + Sprachtools.Translate("CAD / CAM");
				case LizenzTyp.Tobit_Schnittstelle:
					return bzmd + Sprachtools.Translate("Tobit-Schnittstelle");
				case LizenzTyp.Lizenzverwaltung:
					return bzmd + Sprachtools.Translate("Lizenzverwaltung");
				case LizenzTyp.WaWi_Werkzeuge:
					return bzmd + Sprachtools.Translate("Werkzeuge");
				case LizenzTyp.PPS_Variantenmanagement:
					return bzmd + Sprachtools.Translate("Variantenmanagement");
				case LizenzTyp.Webshop:
					return bzmd + Sprachtools.Translate("Webshop");
				default:
					Trace.Assert(false , Sprachtools.Translate("Bitte in 'Lizenzen.cs' diesen noch fehlenden Lizenztyp eintragen."));
					return "Modul " + Enum.GetName(typeof(LizenzTyp) , (int)lztp) + " (" + lztp.ToString() + ")";
			}
		}



		/// <summary>
		/// The setter accepts only -1 and ignores any other value; setting it forces a new dongle
		/// check when the next license is created.
		/// </summary>
		public static int HASP_CheckStatus
		{
			get { return nHASP_Checked; }
			set { if (value == -1) nHASP_Checked = value; }
		}

		public static LizenzStatus HASP_LicenseStatus
		{
			get { return lic_status; }
			internal set { lic_status = value; }
		}

		public static LizenzStatus LastError
		{
			get { return lic_status; }
		}



		public static string StationKey
		{
			get { return stationKey; }
		}

		public static ushort MasterCounter
		{
			get
			{
				return masterCounter;
			}
		}

		/// <summary>
		/// Returns null and sets lic_status to InitError before Init, except for LizenzTyp.Init. An
		/// add-on first opens its main package, then itself, and keeps the main package in
		/// HauptLizenz so that CloseLicense releases both. TimespanError, DemoEndError and, for the
		/// main package, MandantOffline are kept; other failures become HP_Error or ZM_Error.
		/// </summary>
		[System.Security.Permissions.StrongNameIdentityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand , PublicKey = pubKey)]
		public static Lizenz OpenLicense(LizenzTyp lzt)
		{
			if (!bInit && lzt != LizenzTyp.Init)
			{
				lic_status = LizenzStatus.InitError;
				return null;
			}

			lock (typeof(Lizenzen))
			{
				int nlzt = (int)lzt;

				Lizenz l0 = null;
				lic_status = LizenzStatus.OK;

				// Abhängige Lizenz ?

				if (nlzt > 0 && (nlzt & (int)LizenzTyp.LizMask) != 0)
				{
					// Only indexes 1, 5, …, 109 are checked. A type that filled four consecutive
					// slots always has one of them at such an index; for example, first slot 6 is
					// found at 9.
					for (int i = 1; i <= 112; i += 4)
					{
						object obj = lo[i , 0];
						if (obj != null && (LizenzTyp)obj == lzt)
						{
							l0 = _OpenLicense((LizenzTyp)lo[i , 1]);
							break;
						}
					}
					if (l0 == null)
					{
						if (lic_status != LizenzStatus.TimespanError && lic_status != LizenzStatus.DemoEndError && lic_status != LizenzStatus.MandantOffline)
							lic_status = LizenzStatus.HP_Error;

						return null;
					}

					Lizenz l = _OpenLicense(lzt);

					if (l == null)
					{
						// The main package referenced just above is released again so a failed
						// add-on does not keep it open.
						CloseLicense(l0);
						if (lic_status != LizenzStatus.TimespanError && lic_status != LizenzStatus.DemoEndError)
							lic_status = LizenzStatus.ZM_Error;

						return null;
					}
					l.HauptLizenz = l0;
					return l;
				}

				l0 = _OpenLicense(lzt);
				if (l0 == null && lic_status != LizenzStatus.TimespanError && lic_status != LizenzStatus.DemoEndError && lic_status != LizenzStatus.MandantOffline)
					lic_status = LizenzStatus.HP_Error;

				// Computed once after the first successful open. A 27-character override from the
				// registry is accepted only for one specific ID and NetType. Otherwise lid = ID ×
				// 1000 + NetType (ID 5 with NetType 10 gives 5010), and an HMAC-SHA1 over the
				// bytes of lid is Base64-encoded: its 20 bytes give 28 characters, and with the
				// padding trimmed 27 remain.
				if (FeatureReqCode == "" && l0 != null)
				{
					try
					{
						try
						{
							RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software\\Valnefen\\HASPer");
							if (rk != null)
							{
								string frc = rk.GetValue("Override_FeatureReqCode" , "").ToString();
								if (l0.NetType == 10 && l0.ID == 796139625 && frc.Length == 27)
									FeatureReqCode = frc;
								rk.Close();
							}
						}
						catch
						{
							FeatureReqCode = "";
						}
						if (FeatureReqCode == "" && l0.ID != 0)
						{
							long lid = Convert.ToInt64(l0.ID) * 1000L + l0.NetType;
							byte[] hash = new HMACSHA1(BitConverter.GetBytes(lid * 1398269L)).ComputeHash(BitConverter.GetBytes(lid));
							FeatureReqCode = Convert.ToBase64String(hash).TrimEnd('=').Replace('/' , '-');
						}
					}
					catch (Exception ex)
					{
						Trace.WriteLine(ex.Message , "Lizenzen::FeatureReqCode");
						FeatureReqCode = "";
					}
				}
				return l0;
			}
		}

		/// <summary>
		/// Reads the reference count without changing it: Inc followed by Dec returns the original
		/// count, so a nonzero result means the type is still in use. The list is read without the
		/// lock.
		/// </summary>
		public static bool IsLicenseOpen(LizenzTyp lzt)
		{
			if (lzt != LizenzTyp.Init && (!bInit || GetLicenseCount(lzt) == 0))
				return false;

			foreach (Lizenz l in liz)
			{
				if (l.Typ == lzt)
				{
					l.Inc_RefCount();
					bool b = l.Dec_RefCount() == 0 ? false : true;
					return b;
				}
			}
			return false;
		}

		/// <summary>
		/// Called only from OpenLicense, so the lock is already held. An open entry only gains a
		/// reference. A new Lizenz of type Init without a user is returned without being added to
		/// liz. Each other valid license triggers the dongle check while nHASP_Checked is 0 or
		/// less, where an UnknownError for Lizenzverwaltung neither fails the open nor records the
		/// check.
		/// </summary>
		[System.Security.Permissions.StrongNameIdentityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand , PublicKey = pubKey)]
		private static Lizenz _OpenLicense(LizenzTyp lzt)
		{
			if (lzt != LizenzTyp.Init && (!bInit || GetLicenseCount(lzt) == 0))
				return null;

			foreach (Lizenz l in liz)
			{
				if (l.Typ == lzt)
				{
					l.Inc_RefCount();
					return (Lizenz)l;
				}
			}
			if (slLizReqTimer.ContainsKey(lzt))
			{
				if (DateTime.Now.Subtract(slLizReqTimer[lzt]).TotalSeconds < 5)
				{
					Trace.WriteLine(">>>> TIMESPAN!");
					lic_status = LizenzStatus.TimespanError;
					return null;
				}
			}
			Lizenz l2 = new Lizenz(user , dbc , lzt , stationKey);
			if (lzt == LizenzTyp.Init && user == null)
			{
				if(!l2.bValid)
				{
					return null;
				}
				return l2;
			}
			else if (l2 != null)
			{
				if (l2.bValid)
				{
					if (nHASP_Checked <= 0)
					{
						lic_status = l2.CheckHASP();
						dEndDate = l2.GetEndDate();
						if (lic_status != LizenzStatus.UnknownError || lzt != LizenzTyp.Lizenzverwaltung)
						{
							if (lic_status != LizenzStatus.OK)
							{
								// A failed check releases the new license and returns before the
								// retry timer is set, so the next call checks again at once.
								l2.Release();
								nHASP_Checked = -1;
								return null;
							}
							else
							{
								nHASP_Checked = 1;
							}
						}
					}
					Trace.WriteLine("Request " + l2.Programm,"HASP HL");
					liz.Add(l2);
					return l2;
				}
			}
			// Only an invalid license reaches this point, and its time starts the five-second
			// block.
			if (slLizReqTimer.ContainsKey(lzt))
			{
				slLizReqTimer[lzt] = DateTime.Now;
			}
			else
			{
				slLizReqTimer.Add(lzt , DateTime.Now);
			}
			return null;
		}

		public static bool CloseLicense(Lizenz l)
		{
			return CloseLicense(l , false);
		}

		/// <summary>
		/// Without force, a Programm-0 license only drops a reference and releases with true while
		/// staying in liz. Otherwise the main package is closed first; if that fails, the add-on
		/// stays open. An entry is removed and released when its count reaches zero or bForce is
		/// set, and bForce also releases a license that is not in the list. Nested calls can take
		/// the lock again because Monitor locks are reentrant.
		/// </summary>
		public static bool CloseLicense(Lizenz l , bool bForce)
		{
			if (l.Programm == 0 && !bForce)
			{
				l.Dec_RefCount();
				l.Release(true);
				return true;
			}
			if (!bInit || !l.bValid)
				return false;

			if (l.HauptLizenz != null)
			{
				if (CloseLicense(l.HauptLizenz , bForce))
				{
					l.HauptLizenz = null;
				}
				else
				{
					return false;
				}
			}

			lock (typeof(Lizenzen))
			{
				if (liz.Contains(l))
				{
					if (l.Dec_RefCount() == 0 || bForce)
					{
						Trace.WriteLine("Release " + l.Programm,"HASP HL");
						liz.Remove(l);
						RemoveTimeLock(l.Typ);
						return l.Release();
					}
					return true; // Still open
				}
				else if (bForce)
				{
					Trace.WriteLine("Release " + l.Programm,"HASP HL");
					RemoveTimeLock(l.Typ);
					return l.Release();
				}
				else
				{
					return false;
				}
			}
		}

		public static void RemoveTimeLock(LizenzTyp lztp)
		{
			if (slLizReqTimer.ContainsKey(lztp))
			{
				slLizReqTimer.Remove(lztp);
			}
		}

		/// <summary>
		/// Locates the first row of the code in the cached table, and a locked row gives 0. Below
		/// MinGroupLicNr it adds Lizenzen over that row and the following rows with the same code,
		/// which the ORDER BY keeps together; rows of 10 and 5 give 15. Other codes return the
		/// single row's value. The cursor of zdt is left moved.
		/// </summary>
		public static int GetLicenseCount(LizenzTyp lzt)
		{
			if (!bInit)
				return 0;
			int lztp = (int)lzt;
			
			if (!zdt.Locate("LizenzCode", lztp.ToString()) || zdt.GetBoolean("Gesperrt"))
				return 0;

			if (lztp != 0 && (lztp & 0x7F) < MinGroupLicNr)
			{
				int sum = 0;
				int m = 0;
				while (zdt.GetInt32("LizenzCode") == lztp && !zdt.EOF)
				{
					sum += zdt.GetInt32("Lizenzen");
					++m;
					Trace.WriteLine(zdt.GetString("LizenzCode") + " > " + sum + " > " + m);
					zdt.Next();
				}
				return sum;
			}
			return zdt.GetInt32("Lizenzen");
		}

		/// <summary>
		/// Resolves the database server through DNS and returns an empty array if the lookup fails.
		/// </summary>
		public static IPAddress[] DbServer_IPs
		{
			get
			{
				try
				{
					return Dns.GetHostAddresses(dbc.Server);
				}
				catch
				{
					return new System.Net.IPAddress[0];
				}
			}
		}

		/// <summary>
		/// Asks the first open license; with none open the result is false.
		/// </summary>
		public static bool CheckExtendedFeature(int FeatureID)
		{
			if (liz.Count > 0)
			{
				return liz[0].CheckExtendedFeature(FeatureID);
			}
			return false;
		}

		public static bool CheckExtendedFeature(int FeatureID , string FeatureCode)
		{
			return CheckExtendedFeature(FeatureID , FeatureCode , null);
		}

		/// <summary>
		/// Feature IDs -2 and -3 are checked on the most recently opened license, and all others on
		/// the first one.
		/// </summary>
		public static bool CheckExtendedFeature(int FeatureID , string FeatureCode , string Password)
		{
			int n = liz.Count;
			if (n > 0)
			{
				if (FeatureID == -2 || FeatureID == -3)
					return liz[n - 1].CheckExtendedFeature(FeatureID , FeatureCode , Password);

				return liz[0].CheckExtendedFeature(FeatureID , FeatureCode , Password);
			}
			return false;
		}


		internal static DatabaseLibrary.DB_Connection GetClientDbConn()
		{
			return dbc;
		}

		/// <summary>
		/// Five types have fixed texts. Any other value is translated from its enum name with "_"
		/// turned into " / ", so WaWi_Logistik becomes "WaWi / Logistik". Enum.GetName returns null
		/// for an undefined value, which makes Replace throw.
		/// </summary>
		public static string GetFriendlyName(int nLizenzTyp)
		{
			LizenzTyp lt = (LizenzTyp)Enum.ToObject(typeof(LizenzTyp) , nLizenzTyp);
			string name = Enum.GetName(typeof(LizenzTyp) , nLizenzTyp);
			if (lt.Equals(LizenzTyp.PPS_KpzPlanung))
			{
				return Sprachtools.Translate("PPS / Kapazitätsplanung");
			}
			else if (lt.Equals(LizenzTyp.RW_AlgBh))
			{
				return Sprachtools.Translate("RW / Anlagenbuchhaltung");
			}
			else if (lt.Equals(LizenzTyp.GAEB_Belegmanagement))
			{
				return Sprachtools.Translate("GAEB Belegmanagement");
			}
			else if (lt.Equals(LizenzTyp.WaWi_VDA))
			{
				return Sprachtools.Translate("WaWi / VDA-Schnittstelle");
			}
			else if (lt.Equals(LizenzTyp.Tobit_Schnittstelle))
			{
				return Sprachtools.Translate("Tobit-Schnittstelle");
			}
			else
			{
				return Sprachtools.TranslateVar(name.Replace("_" , " / "));
			}
		}

		/// <summary>
		/// Rewrites mandanten.lizenzen from a map of code to count, using the user's connection
		/// (the local dbc hides the field). All rows are marked inactive first. Wanted rows are
		/// built in a template and merged, codes missing from the map are deleted except code 0,
		/// and on a successful Update the cached zdt is reloaded. The method returns true whether
		/// or not Update succeeds.
		/// </summary>
		public static bool UpdateLicenseDB(SortedList slLizenzen)
		{
			if (!bInit)
				return false;

			Trace.WriteLine(slLizenzen.Count , "STAT_LIZ");
			SortedList slNew = (SortedList)slLizenzen.Clone();
			DatabaseLibrary.ZephirDataTable zdt_new = null;

			DatabaseLibrary.DB_Connection dbc = user.Datenbankverbindung;
			try
			{
				zdt_new = new DatabaseLibrary.ZephirDataTable(dbc,
					"mandanten.lizenzen",
					"SELECT * FROM mandanten.lizenzen ORDER BY LizenzCode,Programm",
					new DatabaseLibrary.ColumnDescriptor[]
								{
									new DatabaseLibrary.ColumnDescriptor("Aktiv")
								},
					new string[] { "LizenzCode", "Programm" });

				zdt_new.First();
				while (!zdt_new.EOF)
				{
					zdt_new["Aktiv"] = false;
					zdt_new.Next();
				}
			}
			catch (Exception e)
			{
				Trace.WriteLine("FAULT: " + e.Message , "STAT_LIZ");
				return false;
			}

			// tol is the count allowed per slot row: 1, or the NetType for a network dongle.
			int tol = 1;
			if (liz.Count > 0)
			{
				if (Get_DongleType(liz[0]).ToUpper().StartsWith("NET"))
				{
					tol = liz[0].NetType;
				}
			}

			DatabaseLibrary.ZephirDataTable zdt_in = (DatabaseLibrary.ZephirDataTable)zdt_new.CreateTemplate(dbc);

			// A key type of "PRO" spreads a code over one slot row, any other type over up to
			// four.
			int BlockTol = liz[0].KeyType == "PRO" ? 1 : 4;

			foreach (int pid in slNew.Keys)
			{
				if (pid < 0)
					continue;

				int pid0 = (pid & 0x7F);
				int nVal = (int)slNew[pid];
				if (nVal > 0)
				{
					// The count is split into rows of at most tol at Programm pid0, pid0+1 and so
					// on. With tol 5 and four slots, 12 becomes 5, 5 and 2; anything beyond four
					// times tol (for example 10 of 30) is not written. Group codes get only one
					// row.
					for (int i = 0; i < BlockTol; ++i)
					{
						zdt_in.AddRow();
						if (nVal > tol)
						{
							zdt_in["Lizenzen"] = tol;
							Trace.WriteLine(pid0 + i + " " + tol + " (+)");
						}
						else
						{
							zdt_in["Lizenzen"] = nVal;
							Trace.WriteLine(pid0 + i + " " + nVal + " (*)");
						}
						zdt_in["LizenzCode"] = pid;
						zdt_in["Programm"] = pid0 + i;
						zdt_in["aBezeichnung"] = GetFriendlyName(pid);
						nVal -= tol;
						if (pid0 >= MinGroupLicNr || nVal <= 0)
							break;
					}
				}
				Trace.WriteLine(pid0 + " " + slNew[pid] + " (=)");
			}

			// Lizenzen
			zdt_in.Last();
			// Each template row updates the count of the matching row or adds a new row, and
			// either way marks it active.
			while (!zdt_in.BOF)
			{
				string[] key = new string[] { zdt_in.GetString("LizenzCode"), zdt_in.GetString("Programm") };
				if (zdt_new.LocateEx(new string[] { "LizenzCode", "Programm" } , key))
				{
					if (zdt_new.GetInt32("Lizenzen") != zdt_in.GetInt32("Lizenzen"))
					{
						zdt_new["Lizenzen"] = zdt_in.GetInt32("Lizenzen");
						Trace.WriteLine(zdt_new.GetString("LizenzCode") + "-" + zdt_new.GetString("Programm") + " >> " + zdt_new.GetString("Lizenzen") , "MOD_LIZ");
					}
				}
				else
				{
					zdt_new.AddRow();
					zdt_new["Lizenzen"] = zdt_in.GetInt32("Lizenzen");
					zdt_new["Programm"] = zdt_in.GetInt32("Programm");
					zdt_new["LizenzCode"] = zdt_in.GetInt32("LizenzCode");
					zdt_new["aBezeichnung"] = zdt_in.GetString("aBezeichnung");
					Trace.WriteLine(zdt_new.GetString("LizenzCode") + "-" + zdt_new.GetString("Programm") + " >> " + zdt_new.GetString("Lizenzen") , "ADD_LIZ");
				}
				zdt_new["Aktiv"] = true;
				zdt_in.DeleteRow();
			}
			// Den Lizenztyp 0 immer aktivieren
			if (zdt_new.Locate("LizenzCode" , "0"))
			{
				zdt_new["Aktiv"] = true;
			}

			// Alle inaktiven löschen
			zdt_new.Last();
			// The cursor moves back only for kept rows; deleted rows are left to DeleteRow's own
			// cursor handling.
			while (!zdt_new.BOF)
			{
				if (zdt_new.GetBoolean("Aktiv"))
				{
					zdt_new.Prior();
				}
				else
				{
					Trace.WriteLine(zdt_new.GetString("LizenzCode") + "-" + zdt_new.GetString("Programm") + " >> " + zdt_new.GetString("Lizenzen") , "DEL_LIZ");
					zdt_new.DeleteRow();
				}
			}

			if (zdt_new.Update())
			{
				// Die Tabelle neu eingelesen werden
				zdt.Resync();
			}

			return true;
		}

		/// <summary>
		/// Changes only the first row of the code in the cached zdt, and only if the code exists.
		/// </summary>
		public static void SetLicenseLock(int lzt , bool Looked)
		{
			if (!bInit)
				return;
			if (zdt.Locate("LizenzCode" , lzt.ToString()))
			{
				zdt["Gesperrt"] = Looked ? 1 : 0;
			}
		}

		/// <summary>
		/// A missing code, and any call before Init, are reported as locked.
		/// </summary>
		public static bool GetLicenseLock(int lzt)
		{
			if (!bInit)
				return true;
			return  !zdt.Locate("LizenzCode" , lzt.ToString()) ||
							zdt.GetInt32("Gesperrt") == 1;
		}

		/// <summary>
		/// The nested query first collects distinct pairs of code and station UID that are still
		/// alive, counts them per code, joins them to the summed purchased counts, and groups once
		/// more. Each row is code, description, purchased count and active count; code 0 is left
		/// out. A database error is traced and the result is null.
		/// </summary>
		public static IList GetLicenseList()
		{
			if (!bInit)
				return null;

            IList iResult = null;

            try
            {

                string stmt_aal = "SELECT Lizenzcode,UID FROM aktive_lizenzen WHERE " + aliveCondition + " AND Lizenzcode<>0 GROUP BY Lizenzcode,UID";
                string stmt_ca = "SELECT s.LizenzCode,COUNT(s.Lizenzcode) AS Akt_Liz FROM (" + stmt_aal + ") s GROUP BY s.Lizenzcode";
                string stmt = "SELECT l.LizenzCode,l.aBezeichnung,SUM(l.Lizenzen) AS Lizenzen,IFNULL(t.Akt_Liz,0) AS Akt_Liz FROM lizenzen l LEFT JOIN (" + stmt_ca + ") t ON l.Lizenzcode=t.Lizenzcode WHERE l.Lizenzen > 0 AND l.Lizenzcode <> 0 GROUP BY l.Lizenzcode";
                stmt = "SELECT x.LizenzCode,x.aBezeichnung,x.Lizenzen,SUM(x.Akt_Liz) FROM (" + stmt + ") x GROUP BY x.Lizenzcode ORDER BY x.Lizenzcode";
                iResult = dbc.getmore(stmt);

            }
            catch (Exception ex)
            {
                string fehler = ex.Message;
                Trace.WriteLine(ex, "SQL");
            }

			if (iResult == null)
				return null;

			// Abbreviated descriptions are written out before they are translated.
			foreach (ArrayList al in iResult)
			{
				string s = (string)al[1];
				s = s.Replace("buchh.", "buchhaltung");
				s = s.Replace("Kapaz.planung", "Kapazitätsplanung");
				s = s.Replace("Schnittst.", "Schnittstelle");
				al[1] = Sprachtools.TranslateVar(s);
			}
			return iResult;
		}



		public static IList GetUserList(LizenzTyp lztp)
		{
			return GetUserList(lztp , null);
		}

		/// <summary>
		/// A type of 0 lists every code except 0. The fourth column is true for rows held by this
		/// station's key, and values are quoted with ValueToDBValue.
		/// </summary>
		public static IList GetUserList(LizenzTyp lztp , string mandant)
		{
			if (!bInit)
				return null;
			string li0 = lztp == 0 ? "<>0" : "=" + (int)lztp;
			return dbc.getmore("SELECT aUser,aMandant,dateAktiviert,(UID = " + DatabaseLibrary.DbTools.ValueToDBValue(stationKey ?? "") + ") FROM aktive_lizenzen WHERE LizenzCode" + li0 +
				(string.IsNullOrEmpty(mandant) ? "" : " AND aMandant=" + DatabaseLibrary.DbTools.ValueToDBValue(mandant)) +
				" AND " + aliveCondition +
				" ORDER BY aUser,aMandant");
		}

		/// <summary>
		/// Lists the live code-0 entries, the logged-in users, of one client.
		/// </summary>
		public static IList GetUserList(string Mandant)
		{
			if (!bInit)
				return null;
			IList iResult = dbc.getmore("SELECT aUser,dateAktiviert,MandConnID,dateAlive FROM aktive_lizenzen WHERE aMandant=" + DatabaseLibrary.DbTools.ValueToDBValue(Mandant ?? "") + " AND LizenzCode=0 AND " + aliveCondition + " ORDER BY aUser,dateAktiviert");
			return iResult;
		}

		/// <summary>
		/// Returns one UserID row per live user entry; the caller counts the rows.
		/// </summary>
		public static IList GetAnzahlAktiverNutzer(string Mandant)
		{
			if (!bInit)
				return null;

			IList iResult = dbc.getmore("SELECT UserID FROM aktive_lizenzen WHERE aMandant=" + DatabaseLibrary.DbTools.ValueToDBValue(Mandant ?? "") + " AND LizenzCode=0 AND " + aliveCondition + " ORDER BY aUser,dateAktiviert");
			return iResult;
		}

		public static string Get_C2V(Lizenz l)
		{
			if (bInit && l != null && l.bValid)
			{
				return l.Get_C2V();
			}
			return "";
		}

		public static bool ProgramLicenseFile(Lizenz l , string Filename)
		{
			return bInit && l != null && l.bValid && l.ProgramLicenseFile(Filename);
		}

		/// <summary>
		/// A local key returns its KeyType, and a network key returns "Net" with NetType as three
		/// digits, so 10 gives "Net010"; UpdateLicenseDB tests for this prefix in upper case.
		/// </summary>
		public static string Get_DongleType(Lizenz l)
		{
			if (!bInit || l == null || !l.bValid)
				return "";
			if (l.NetType == 0)
				return l.KeyType;
			return "Net" + l.NetType.ToString("D3");
		}

		/// <summary>
		/// Built from the license given on the first call and then returned for every later call.
		/// It is the fixed prefix, the ID padded to ten digits, and then either the three-digit
		/// NetType or the upper-case key type.
		/// </summary>
		public static string Get_LizenzNr(Lizenz l)
		{
			if (!bInit || l == null || !l.bValid)
				return "";
			if (lizenzNr == "")
			{
				string ktp = Get_DongleType(l);
				lizenzNr = "ZPAV-" + l.ID.ToString("D10") + '-' + (ktp.StartsWith("Net") ? l.NetType.ToString("D3") : ktp.ToUpper());
			}
			return lizenzNr;
		}

		/// <summary>
		/// Reverses FeatureReqCode with '+' turned into '*', then removes one character at indexes
		/// 3, 7, 13, 17 and 21, each counted in the already shortened string, so 27 characters
		/// become 22. The result is wrapped in brackets, and an empty code gives "[]".
		/// </summary>
		public static string Get_FRCX()
		{
			string s;
			try
			{
				char[] s0 = FeatureReqCode.Replace('+' , '*').ToCharArray();
				Array.Reverse(s0);
				s = new string(s0);
				if (s.Length > 3) s = s.Remove(3 , 1);
				if (s.Length > 7) s = s.Remove(7 , 1);
				if (s.Length > 13) s = s.Remove(13 , 1);
				if (s.Length > 17) s = s.Remove(17 , 1);
				if (s.Length > 21) s = s.Remove(21 , 1);
			}
			catch
			{
				s = "...";
			}
			return '[' + s + ']';
		}

		public static string LizenzNr
		{
			get { return lizenzNr; }
		}
		
		public static int Get_LicCount(Lizenz l , int Liz_Num)
		{
			// Returns -1 before Init; otherwise the license's own count for the given number.
			if (!bInit)
				return -1;
			return l.LicCount(Liz_Num);
		}

		public static DateTime Get_EndDate()
		{
			if (!bInit)
				return DateTime.MinValue;
			return dEndDate;
		}

		/// <summary>
		/// Writes the volume serial, the digits of the Windows product ID plus ExtensionKey read as
		/// one long, the user name with '*' and the machine name with '#' into a stream, and hashes
		/// it with MD5. Fixed fallbacks replace a missing serial, a missing product ID, or digits
		/// that are empty or overflow a long. Any other exception gives '*' plus 15 random GUID hex
		/// digits, which differ on every run.
		/// </summary>
		private static string CreateStationKey()
		{
			uint SerialNumber0 = 0x4A2F8C50;

			string s0 = "";
			long s1;
			string s2;

			try
			{
				uint VolumeSerialNumber = 0;
				uint MaximumComponentLength = 0;
				uint FileSystemFlags = 0;
				StringBuilder VolumeNameBuffer = new StringBuilder(256);
				StringBuilder FileSystemNameBuffer = new StringBuilder(256);
				try
				{
					int rc = GetVolumeInformation(
						Path.GetPathRoot(Environment.SystemDirectory) ,
						VolumeNameBuffer ,
						256 ,
						ref VolumeSerialNumber ,
						ref MaximumComponentLength ,
						ref FileSystemFlags ,
						FileSystemNameBuffer ,
						256);
					if (rc == 1)
						SerialNumber0 = VolumeSerialNumber;
				}
				catch
				{
					SerialNumber0 = 0x4A2F8C50;
				}

				s0 = "";
				RegistryKey rk = null;
				try
				{
					rk = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion");
					if (rk != null)
					{
						// A missing ProductId value makes ToString throw, and the catch leaves s0
						// empty so the fallback below applies.
						s0 = rk.GetValue("ProductId").ToString();
					}
					if (s0 == "")
					{
						rk = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion");
						if (rk != null)
						{
							s0 = rk.GetValue("ProductId").ToString();
						}
					}
				}
				catch
				{ }
				if (String.IsNullOrEmpty(s0))
					s0 = "52200-ABC-1234567-89012";

				try
				{
					rk = Registry.CurrentUser.OpenSubKey("Software\\Valnefen\\ZEPHIR");
					if (rk != null)
					{
						s0+=rk.GetValue("ExtensionKey" , "").ToString();
					}
				}
				catch
				{ }
				if (rk != null)
				{
					rk.Close();
				}

				StringBuilder sb = new StringBuilder(17);
				foreach (char c in s0)
				{
					if (c >= '0' && c <= '9')
						sb.Append(c);
				}
				try
				{
					s1 = Convert.ToInt64(sb.ToString());
				}
				catch
				{
					s1 = 0x69765E7FDC820C28;
				}

				using (MemoryStream ms = new MemoryStream())
				{
					byte[] b = BitConverter.GetBytes(SerialNumber0);
					ms.Write(b , 0 , b.Length);
					b = BitConverter.GetBytes(s1);
					ms.Write(b , 0 , b.Length);
					try
					{
						b = Encoding.Default.GetBytes(Environment.UserName + '*');
						ms.Write(b , 0 , b.Length);
					}
					catch
					{ }
					try
					{
						b = Encoding.Default.GetBytes(Environment.MachineName + '#');
						ms.Write(b , 0 , b.Length);
					}
					catch
					{ }
					ms.Seek(0 , SeekOrigin.Begin);
					using (MD5 md5 = new MD5CryptoServiceProvider())
					{
						byte[] R = md5.ComputeHash(ms);
						int s = 0;
						sb = new StringBuilder(24);
						// Each hash byte modulo 35 becomes one character: 0 to 25 map to 'A' to
						// 'Z' and 26 to 34 map to '1' to '9'. A byte of 210 gives 0 and 'A', and
						// 27 gives '2', so the key has 16 characters.
						for (int i = 0; i < 16; ++i)
						{
							byte bt = (byte)(R[i] % 35);
							s += bt * (i + 1) * 0x141;
							sb.Append((char)((bt < 26 ? 65 : 23) + bt));
						}
					}
					s2 = sb.ToString();
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message , "HASPer");
				return '*' + Guid.NewGuid().ToString().Substring(20).Replace("-" , "").ToUpper();
			}

			return s2;
		}

		/// <summary>
		/// Returns dateAlive of the first Programm-0 row for the given connection and user, or
		/// DateTime.MinValue when the connection is not open or no such row exists.
		/// </summary>
		public static DateTime GetConnAliveTS(int ConnID , int UserID)
		{
			if (dbc.State != System.Data.ConnectionState.Open)
				return DateTime.MinValue;
			using (DatabaseLibrary.DataReaderEx drx = dbc.getResultReaderEx("SELECT dateAlive FROM aktive_lizenzen WHERE Programm=0 AND MandConnID=" + ConnID.ToString() + " AND UserID=" + UserID.ToString()))
			{
				while (drx.Read())
				{
					Trace.WriteLine(drx.GetDateTime(0).ToString() , "IsAlive");
					return drx.GetDateTime(0);
				}
			}

			return DateTime.MinValue;
		}

		/// <summary>
		/// Suspend, Resume and Get_LastError all act through the first open license and do nothing,
		/// or return an empty string, when none is open.
		/// </summary>
		public static void Suspend()
		{
			if (liz.Count > 0)
			{
				liz[0].SuspendAll();
			}
		}

		public static void Resume()
		{
			if (liz.Count > 0)
			{
				liz[0].ResumeAll();
			}
		}



		public static string Get_LastError()
		{
			if (liz.Count <= 0)
				return "";

			return liz[0].GetLastError;
		}

    }
}
