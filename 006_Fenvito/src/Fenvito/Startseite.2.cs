/*
 * Shows a login dialog and prepares the client before it opens: the constructor closes a splash
 * screen, derives numeric version values, ensures required registry values exist (importing
 * zephir.reg if not), loads saved user names from Login.xml and fills a combo box from a client
 * table. In auto-login mode no controls are built, and the table cursor is positioned from the
 * static Pref* fields instead. The cursor of zdtMandanten is shared state that UpdateCheck,
 * UpdaterStarten, the combo handler, buOK_Click and FormClosing all read, so it must point at the
 * intended row before they run. buOK_Click builds a User from that row, loops through error
 * dialogs until a login succeeds, then stores the client name, recent users and a password flag in
 * the registry. Closing writes the user name for the connected client back to Login.xml.
 */
using System;
using WindowsControlLibrary.BugReporterDialoge;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.Reflection;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Threading;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Mandanten;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace Fenvito
{
	/// <summary>
	/// Zusammenfassung für Startseite.
	/// </summary>
	public class Startseite : System.Windows.Forms.Form
	{
		#region Methoden

		#region Konstruktoren, Finalisierer, Freigabe
		/// <summary>
		/// Used by OnLoad to bring the dialog in front of other windows.
		/// </summary>
		[DllImport("USER32.DLL")]
		private static extern bool SetForegroundWindow(IntPtr hWnd);

		/// <summary>
		/// Display form of the assembly version, built with Mandant.VersionFormatString;
		/// batch_version below names the Batch_ files that Batcher looks for.
		/// </summary>
		private string version = "";
		private string batch_version = "";

		/// <summary>
		/// False means auto-login: InitializeComponent is never called, so every control access
		/// must stay behind a bStdLogin check.
		/// </summary>
		private bool bStdLogin = true;

		/// <summary>
		/// The regular font marks an unlocked client in the combo box; the struck-out font marks
		/// one whose bSperre is nonzero.
		/// </summary>
		private Font fntMand_On = new Font("Arial", 12, FontStyle.Regular, GraphicsUnit.Pixel); 
		private Font fntMand_Off = new Font("Arial", 12, FontStyle.Strikeout, GraphicsUnit.Pixel);

		/// <summary>
		/// Holds Login.xml; its "Login" table (dt) maps a client and connection to the last user
		/// name.
		/// </summary>
		private DataSet ds = new DataSet();

		public Startseite(bool bAutoLogin, int SplashID)
		{
            // Runs first so the splash screen is gone before any message box can appear.
            KillSplash(SplashID);

			bStdLogin = !bAutoLogin;
			if (bStdLogin)
			{
				InitializeComponent();
			}

			Version vers = Assembly.GetExecutingAssembly().GetName().Version;
			version = string.Format(WindowsControlLibrary.Mandanten.Mandant.VersionFormatString,vers.Major,vers.Minor,vers.Build);
			batch_version = string.Format("{0}_{1:D2}_{2:D2}", vers.Major, vers.Minor, vers.Build);
            iVersion = vers.Major * 1000000 + vers.Minor * 10000 + vers.Build * 100 + vers.Revision;
            MainWindow.ClientVersion = iVersion;
			MainWindow.ClientVersionString = string.Format("{0}.{1}.{2:D2}.{3}",vers.Major,vers.Minor,vers.Build,vers.Revision);

			if(bStdLogin)
			{
				Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Login (Version "+version+")");
				tbAktuellesDatum.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}, {1}", DateTime.Now.ToLongDateString(), DateTime.Now.ToShortTimeString());
			}

			// Must run before the registry reads below so that missing values are imported first.
			Regschlüssel(); // Registry auf Schlüssel prüfen und fehlende einspielen

			try
			{
				// ReadSchema restores the column types written by FormClosing; any failure, such
				// as a missing or unreadable file, falls to the catch, which builds an empty table
				// with the same six columns.
				ds.ReadXml(System.Windows.Forms.Application.StartupPath + "\\Login.xml",XmlReadMode.ReadSchema);
				dt = ds.Tables["Login"];
			}
			catch
			{
				dt = ds.Tables.Add("Login");
				dt.Columns.Add("Mandant", typeof(System.String));
				dt.Columns.Add("Database", typeof(System.String));
				dt.Columns.Add("Interface", typeof(System.String));
				dt.Columns.Add("Server", typeof(System.String));
				dt.Columns.Add("Port", typeof(System.Int32));
				dt.Columns.Add("User", typeof(System.String));
			}

			// CreateSubKey opens the key or creates it if absent; it stays open until rk.Close at
			// the end of the constructor.
			RegistryKey rk = Registry.CurrentUser.CreateSubKey(zp_keyname + "Mandant");

			if(bStdLogin)
			{
				// Falls back to "user" when no user name has been stored yet.
				tbUser.Text = rk.GetValue("User", "user").ToString();

				try
				{
					// AutoCompleteCustomSource
					string str;
					// User1 to User3 hold the recent logins, newest first, as written by
					// buOK_Click; empty entries are skipped.
					str = rk.GetValue("User1", "").ToString();
					if(str!="") tbUser.AutoCompleteCustomSource.Add(str);
					str = rk.GetValue("User2", "").ToString();
					if(str!="") tbUser.AutoCompleteCustomSource.Add(str);
					str = rk.GetValue("User3", "").ToString();
					if(str!="") tbUser.AutoCompleteCustomSource.Add(str);
				}
				catch
				{
					// If reading the list fails, suggestions are switched off rather than left
					// partly filled.
					tbUser.AutoCompleteMode = AutoCompleteMode.None;
				}

				tbPw.Text = "";
			}

			// A null or empty list leaves the form without clients, and in interactive mode only
			// disables OK.
			zdtMandanten = MandantList.Generate(true,"");
			if(zdtMandanten != null && zdtMandanten.RowCount != 0)
			{
				if (bStdLogin)
				{
					// Items are added in table order, so a combo index equals the table row
					// position; cobMandant_SelectedIndexChanged depends on this when it calls
					// MoveTo.
					zdtMandanten.First();
					while (!zdtMandanten.EOF)
					{
						cobMandant.Items.Add(zdtMandanten.GetString("aName"));
						zdtMandanten.Next();
					}

					// Setting SelectedIndex fires cobMandant_SelectedIndexChanged, which moves the
					// cursor and fills the detail fields; an unknown stored name selects the first
					// entry.
					if (zdtMandanten.Locate("aName", rk.GetValue("Mandant", "").ToString()))
					{
						cobMandant.SelectedIndex = zdtMandanten.Cursor;
					}
					else
					{
						cobMandant.SelectedIndex = 0;
					}
				}
				else
				{
					// Auto-login takes its target from the static Pref* fields; an empty host or a
					// port of 0 (ToString gives "0") is replaced from the registry, with the port
					// defaulting to "3306".
					string[] ParamStrings = new string[] { PrefDatabase, PrefHost, PrefPort.ToString() };
					try
					{
						RegistryKey rk2 = Registry.CurrentUser.CreateSubKey(zp_keyname);
						try
						{
							if (ParamStrings[1] == "")
							{
								ParamStrings[1] = rk2.GetValue("Server", "").ToString();
							}
							if (ParamStrings[2] == "0")
							{
								ParamStrings[2] = rk2.GetValue("Port", "3306").ToString();
							}
						}
						finally
						{
							if (rk2 != null)
								rk2.Dispose();
						}
					}
					catch
					{
					}

					// Searches on database, host and port together; if nothing matches, it falls
					// back to the stored client name, and the cursor stays on whatever row was
					// found for UpdateCheck to read.
					if(!zdtMandanten.LocateEx(new string[] {"aDbName", "aHostname_IP", "Port" },
											  ParamStrings))
					{
						zdtMandanten.Locate("aName", rk.GetValue("Mandant", "").ToString());
					}
				}

				// Any nonzero OverrideModus skips the version check; Batcher still runs whenever
				// clients exist.
				if (OverrideModus == 0)
				{
					UpdateCheck();
				}
				Batcher();
			}
			else if (bStdLogin)
			{
				buOK.Enabled = false;
			}

			// Any stored flag other than "0" means the last login used a password, so focus goes
			// to the password box.
			if (bStdLogin && rk.GetValue("Password", "0").ToString() != "0")
			{
				tbPw.Select();
			}

			rk.Close();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		protected override void OnLoad(EventArgs e)
		{
			SetForegroundWindow(this.Handle);
			base.OnLoad(e);
		}
		/// <summary>
		/// Builds the event name from SplashID, or from the current process id when SplashID is 0,
		/// opens that existing named event and sets it to release whatever waits on it; any
		/// failure, such as no event with that name, is only written to the trace.
		/// </summary>
		private void KillSplash(int SplashID)
		{
			try
			{
				string EventName = "ZephirAvenue_Splash_" + (SplashID == 0 ? Process.GetCurrentProcess().Id : SplashID);
				Trace.WriteLine(EventName, "ZpAv_Splash");
				EventWaitHandle ewh = EventWaitHandle.OpenExisting(EventName, EventWaitHandleRights.Modify);
				if (ewh != null)
				{
					ewh.Set();
					ewh.Close();
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message, "ZpAv_Splash");
			}
		}

		/// <summary>
		/// Imports zephir.reg from the startup folder when the key could not be opened or any of
		/// User, Port, Server, Database or Interface is empty; ImportFile reports a missing file
		/// itself.
		/// </summary>
		public void Regschlüssel()
		{
			// 1.) Prüfe obligatorische Registryschlüssel, Struktur muss vorliegen
			// ggf. zephir.reg importieren
			bool ApplyReg = true;
			using(RegistryKey rk = Registry.CurrentUser.CreateSubKey(zp_keyname))
			{
				if (rk != null)
				{
					ApplyReg = rk.GetValue("User", "").ToString() == "" ||
					           rk.GetValue("Port", "").ToString() == "" ||
					           rk.GetValue("Server", "").ToString() == "" ||
					           rk.GetValue("Database", "").ToString() == "" ||
					           rk.GetValue("Interface", "").ToString() == "";
				}
			}

			if (ApplyReg)
			{
				string RegFile = System.IO.Path.Combine(Application.StartupPath, "zephir.reg");
				RegUtils.ImportFile(RegFile);
			}
		}

		/// <summary>
		/// Returns a list that starts with a section header line, followed by each name from
		/// Schlüssel whose value is absent or empty; a value that is missing inside an existing key
		/// comes back as null, and Convert.ToString turns that into "".
		/// </summary>
		private System.Collections.ArrayList getRegistryeinträgeZephir(System.Collections.ArrayList Schlüssel)
		{
			ArrayList nStrings = new ArrayList();
			nStrings.Add("[" + RegUtils.RegistryRootKeys.HKEY_CURRENT_USER + "\\" + "Software\\Valnefen\\Zephir]"); 

			for(int i = 0; i < Schlüssel.Count; i++)
			{
				string KeyName = Schlüssel[i].ToString();
				// This empty string is returned only when the key itself cannot be opened.
				object vDefault = new object();
				vDefault = "";

				string svalue = Convert.ToString(RegUtils.ReadValue(RegUtils.RegistryRootKeys.HKEY_CURRENT_USER,
					                                                "Software\\Valnefen\\Zephir", KeyName, vDefault));
				if (string.IsNullOrEmpty(svalue))
					nStrings.Add(KeyName);
			}
			return nStrings;
		}

		#region Eine Registry Werte lesen Klasse
		/// <summary>
		/// Static helpers that read, export and import the registry values of the client in a
		/// simplified .reg text format.
		/// </summary>
		public class RegUtils
		{
			public enum RegistryRootKeys : int
			{
				HKEY_CLASSES_ROOT,
				HKEY_CURRENT_CONFIG,
				HKEY_CURRENT_USER,
				HKEY_DYN_DATA,
				HKEY_LOCAL_MACHINE,
				HKEY_PERFORMANCE_DATA,
				HKEY_USERS
			}

			/// <summary>
			/// Get's the Root-Key of a RegistryRootKeys-enum
			/// </summary>
			/// <param name="rootKey">e.g. RootKeys.HKEY_LOCAL_MACHINE</param>
			private static RegistryKey GetRegistryRootKey(RegistryRootKeys rootKey)
			{
				RegistryKey regKey = null;
				switch(rootKey)
				{
					case RegistryRootKeys.HKEY_CLASSES_ROOT:
						regKey = Registry.ClassesRoot;
						break;
					case RegistryRootKeys.HKEY_CURRENT_CONFIG:
						regKey = Registry.CurrentConfig;
						break;
					case RegistryRootKeys.HKEY_CURRENT_USER:
						regKey = Registry.CurrentUser;
						break;
					case RegistryRootKeys.HKEY_DYN_DATA:
						regKey = Registry.DynData;
						break;
					case RegistryRootKeys.HKEY_LOCAL_MACHINE:
						regKey = Registry.LocalMachine;
						break;
					case RegistryRootKeys.HKEY_PERFORMANCE_DATA:
						regKey = Registry.PerformanceData;
						break;
					case RegistryRootKeys.HKEY_USERS:
						regKey = Registry.Users;
						break;
				}

				return regKey;
			}

			/// <summary>
			/// Read a value from the registry.
			/// </summary>
			/// <param name="rootKey">e.g. RootKeys.HKEY_LOCAL_MACHINE</param>
			/// <param name="keyPath">e.g. SOFTWARE\\Whatever\\Test</param>
			/// <param name="valueName">e.g. Version</param>
			/// <param name="defaultValue">The value returned if the key does not exist</param>
			public static object ReadValue(RegistryRootKeys rootKey, string keyPath, string valueName, object defaultValue)
			{
				RegistryKey key = GetRegistryRootKey(rootKey).OpenSubKey(keyPath);
				    
				// The default applies only when the key is missing; for an existing key without
				// the value, GetValue returns null instead.
				object retVal = defaultValue;

				if (key != null)
				{
					retVal = key.GetValue(valueName);
				}
				return retVal;
			}

			/// <summary>
			/// Writes a .reg file in the "Version 5.00" format from the current registry values.
			/// Password, StationKey and Mandant are always written empty, the connection timeout is
			/// fixed and the updater is marked active. The attribute reset first lets a read-only
			/// file be overwritten. Returns false after a message box on any error.
			/// </summary>
			public static bool ExportZephirFile(string Filename)
			{
				try
				{
					if(File.Exists(Filename))
						File.SetAttributes(Filename,FileAttributes.Normal);
				}
				catch
				{
				}

				RegistryKey rk = null;
				StreamWriter sw = null;

				try
				{
					sw = new StreamWriter(Filename, false, Encoding.Default);

					sw.WriteLine("Windows Registry Editor Version 5.00");
					sw.WriteLine();

					rk = Registry.CurrentUser.CreateSubKey(zp_keyname);
					// TrimEnd drops the trailing backslash of zp_keyname for this header; the
					// later headers append subkey names straight after it.
					sw.WriteLine("[HKEY_CURRENT_USER\\" + zp_keyname.TrimEnd('\\') + "]");

					sw.Write("\"User\"=");
					// A missing value makes ToString throw, which ends in the catch and returns
					// false.
					sw.WriteLine("\""+rk.GetValue("User").ToString()+"\"");
					sw.WriteLine("\"Password\"=\"\"");
					sw.Write("\"Port\"=");
					sw.WriteLine("\""+rk.GetValue("Port").ToString()+"\"");
					sw.Write("\"Database\"=");
					sw.WriteLine("\""+rk.GetValue("Database").ToString()+"\"");
					sw.Write("\"Interface\"=");
					sw.WriteLine("\""+rk.GetValue("Interface").ToString()+"\"");
					sw.Write("\"Server\"=");
					sw.WriteLine("\""+rk.GetValue("Server").ToString()+"\"");
					sw.WriteLine("\"StationKey\"=\"\"");
					sw.WriteLine();
					rk.Close();

					sw.WriteLine("[HKEY_CURRENT_USER\\"+zp_keyname+"Mandant]");
					sw.WriteLine("\"Mandant\"=\"\"");
					sw.WriteLine();

					// Direct-Options
					rk = Registry.CurrentUser.CreateSubKey(zp_keyname+"MySQL_Direct");
					sw.WriteLine("[HKEY_CURRENT_USER\\"+zp_keyname+"MySQL_Direct]");
					sw.Write("\"Option\"=dword:");
					// Writes the Option value as an eight-digit hex dword, e.g. 3 gives
					// "00000003"; 0 is used when it is absent.
					sw.WriteLine(Convert.ToUInt32(rk.GetValue("Option",0)).ToString("X8"));
					sw.WriteLine("\"Compress\"=\"\"");
					sw.WriteLine("\"Connection Timeout\"=dword:0000003c");
					sw.WriteLine("\"CR_Driver\"=\"MySQL ODBC 3.51 Driver\"");
					sw.WriteLine();
				
					// Updater aktiv (allgemein)
					sw.WriteLine("[HKEY_CURRENT_USER\\"+zp_keyname+"Updater]");
					sw.WriteLine("\"Aktiv\"=dword:00000001");

					return true;
				}
				catch(Exception ex)
				{
					MessageBox.Show("Fehler beim Schreiben der Datei 'zephir.reg'\r\n" + ex.Message);
					return false;
				}
				finally
				{
					if (rk != null) rk.Close();
					if (sw != null) sw.Close();
				}
			}

			/// <summary>
			/// Parses a simplified .reg file line by line. Only HKEY_CURRENT_USER sections are
			/// applied; any other HKEY section closes the open key so its values are skipped, and
			/// lines before the first section are ignored. Supports quoted strings and dwords only.
			/// </summary>
			public static bool ImportFile(string Filename)
			{
				RegistryKey rk = null;
				StreamReader sr = null;
				string buf;

				if (!File.Exists(Filename))
				{
					MessageBox.Show("Die Datei '" + Filename + "' wurde nicht gefunden!");
					return false;
				}

					try
					{
						sr = new StreamReader(Filename, Encoding.Default);

						while (!sr.EndOfStream)
						{
							buf = sr.ReadLine().Trim();
							if (buf.StartsWith("[HKEY_CURRENT_USER"))
							{
								// Substring(19) removes "[HKEY_CURRENT_USER\" (19 characters),
								// then "]" is removed, e.g. "[HKEY_CURRENT_USER\Software\X]"
								// becomes "Software\X" relative to CurrentUser.
								buf = buf.Substring(19).Replace("]", "");
								if (rk != null) rk.Close();
								rk = Registry.CurrentUser.CreateSubKey(buf);
							}
							else if (buf.StartsWith("[HKEY_"))
							{
								if (rk != null)
								{
									rk.Close();
									rk = null;
								}
							}
							else if (rk != null)
							{
								if (buf.StartsWith("\""))
								{
									// A line with more than one '=' splits into three or more
									// parts and is skipped completely.
									string[] dat = buf.Split('=');
									if (dat.Length == 2)
									{
										dat[0] = dat[0].Replace("\"", "");
										// StationKey is always imported as an empty string,
										// whatever the file holds.
										if (String.Compare(dat[0], "StationKey", true) == 0)
											dat[1] = "\"\"";
										// The dword text is parsed as hex, e.g. "dword:0000003c"
										// gives 60; quoted values lose all quote characters, and
										// other value types are ignored.
										if (dat[1].StartsWith("dword:", StringComparison.OrdinalIgnoreCase))
											rk.SetValue(dat[0], Convert.ToUInt32(dat[1].Substring(6), 16));
										else if (dat[1].StartsWith("\""))
											rk.SetValue(dat[0], dat[1].Replace("\"", ""));
									}
								}
							}
						}

						return true;
					}
					catch (Exception ex)
					{
						MessageBox.Show("Fehler in der Datei 'zephir.reg'.\r\r" + ex.Message);
						return false;
					}
					finally
					{
						if (rk != null) rk.Close();
						if (sr != null) sr.Close();
					}
			}
		}

		/// <summary>
		/// Builds only the controls; none of the registry, version or client setup of the other
		/// constructor runs.
		/// </summary>
		public Startseite()
		{
			InitializeComponent();
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Besides layout, this wires the event handlers; CancelButton is buAbbrechen with
		/// DialogResult Cancel, so Esc or Abbrechen closes the form with Cancel without going
		/// through buOK_Click.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Startseite));
			this.laDatum = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laBenutzer = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laPasswort = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laMandant = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.tbUser = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbPw = new System.Windows.Forms.TextBox();
			this.cobMandant = new System.Windows.Forms.ComboBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel2 = new System.Windows.Forms.StatusBarPanel();
			this.tbAktuellesDatum = new System.Windows.Forms.TextBox();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbMandBeschr = new System.Windows.Forms.TextBox();
			this.tbMandVers = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).BeginInit();
			this.SuspendLayout();
			// 
			// laDatum
			// 
			this.laDatum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.laDatum.Location = new System.Drawing.Point(67, 192);
			this.laDatum.Name = "laDatum";
			this.laDatum.Size = new System.Drawing.Size(45, 21);
			this.laDatum.TabIndex = 0;
			this.laDatum.Text = "Datum";
			this.laDatum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// laBenutzer
			// 
			this.laBenutzer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.laBenutzer.Location = new System.Drawing.Point(54, 275);
			this.laBenutzer.Name = "laBenutzer";
			this.laBenutzer.Size = new System.Drawing.Size(58, 21);
			this.laBenutzer.TabIndex = 7;
			this.laBenutzer.Text = "Benutzer";
			this.laBenutzer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// laPasswort
			// 
			this.laPasswort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.laPasswort.Location = new System.Drawing.Point(45, 302);
			this.laPasswort.Name = "laPasswort";
			this.laPasswort.Size = new System.Drawing.Size(67, 21);
			this.laPasswort.TabIndex = 9;
			this.laPasswort.Text = "Kennwort";
			this.laPasswort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// laMandant
			// 
			this.laMandant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.laMandant.Location = new System.Drawing.Point(54, 219);
			this.laMandant.Name = "laMandant";
			this.laMandant.Size = new System.Drawing.Size(58, 23);
			this.laMandant.TabIndex = 2;
			this.laMandant.Text = "Mandant";
			this.laMandant.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buOK.Location = new System.Drawing.Point(118, 336);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(90, 25);
			this.buOK.TabIndex = 11;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(220, 336);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(90, 25);
			this.buAbbrechen.TabIndex = 12;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// tbUser
			// 
			this.tbUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.tbUser.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.tbUser.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
			this.tbUser.Location = new System.Drawing.Point(118, 275);
			this.tbUser.Name = "tbUser";
			this.tbUser.Size = new System.Drawing.Size(266, 21);
			this.tbUser.TabIndex = 8;
			// 
			// tbPw
			// 
			this.tbPw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.tbPw.Location = new System.Drawing.Point(118, 302);
			this.tbPw.Name = "tbPw";
			this.tbPw.Size = new System.Drawing.Size(266, 21);
			this.tbPw.TabIndex = 10;
			this.tbPw.UseSystemPasswordChar = true;
			this.tbPw.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbPw_KeyDown);
			// 
			// cobMandant
			// 
			this.cobMandant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cobMandant.BackColor = System.Drawing.SystemColors.Window;
			this.cobMandant.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobMandant.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobMandant.Location = new System.Drawing.Point(118, 219);
			this.cobMandant.Name = "cobMandant";
			this.cobMandant.Size = new System.Drawing.Size(192, 23);
			this.cobMandant.TabIndex = 3;
			this.cobMandant.SelectedIndexChanged += new System.EventHandler(this.cobMandant_SelectedIndexChanged);
			this.cobMandant.DropDown += new System.EventHandler(this.cobMandant_DropDown);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(2, 2);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(432, 170);
			this.pictureBox1.TabIndex = 10;
			this.pictureBox1.TabStop = false;
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 374);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.statusBarPanel1,
																						  this.statusBarPanel2});
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = new System.Drawing.Size(436, 22);
			this.statusBar1.SizingGrip = false;
			this.statusBar1.TabIndex = 13;
			this.statusBar1.Text = "statusBar1";
			// 
			// statusBarPanel1
			// 
			this.statusBarPanel1.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.statusBarPanel1.Name = "statusBarPanel1";
			this.statusBarPanel1.Width = 213;
			// 
			// statusBarPanel2
			// 
			this.statusBarPanel2.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.statusBarPanel2.Name = "statusBarPanel2";
			this.statusBarPanel2.Width = 223;
			// 
			// tbAktuellesDatum
			// 
			this.tbAktuellesDatum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.tbAktuellesDatum.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(240)), ((System.Byte)(246)), ((System.Byte)(229)));
			this.tbAktuellesDatum.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAktuellesDatum.Location = new System.Drawing.Point(118, 192);
			this.tbAktuellesDatum.Name = "tbAktuellesDatum";
			this.tbAktuellesDatum.ReadOnly = true;
			this.tbAktuellesDatum.Size = new System.Drawing.Size(266, 21);
			this.tbAktuellesDatum.TabIndex = 1;
			this.tbAktuellesDatum.TabStop = false;
			this.tbAktuellesDatum.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.zephirLabel1.Location = new System.Drawing.Point(32, 248);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(80, 21);
			this.zephirLabel1.TabIndex = 5;
			this.zephirLabel1.Text = "Bezeichnung";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbMandBeschr
			// 
			this.tbMandBeschr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.tbMandBeschr.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(240)), ((System.Byte)(246)), ((System.Byte)(229)));
			this.tbMandBeschr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMandBeschr.Location = new System.Drawing.Point(118, 248);
			this.tbMandBeschr.Name = "tbMandBeschr";
			this.tbMandBeschr.ReadOnly = true;
			this.tbMandBeschr.Size = new System.Drawing.Size(266, 21);
			this.tbMandBeschr.TabIndex = 6;
			this.tbMandBeschr.TabStop = false;
			// 
			// tbMandVers
			// 
			this.tbMandVers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.tbMandVers.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(240)), ((System.Byte)(246)), ((System.Byte)(229)));
			this.tbMandVers.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMandVers.Location = new System.Drawing.Point(316, 219);
			this.tbMandVers.Multiline = true;
			this.tbMandVers.Name = "tbMandVers";
			this.tbMandVers.ReadOnly = true;
			this.tbMandVers.Size = new System.Drawing.Size(68, 23);
			this.tbMandVers.TabIndex = 4;
			this.tbMandVers.TabStop = false;
			this.tbMandVers.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// Startseite
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(436, 396);
			this.Controls.Add(this.tbMandVers);
			this.Controls.Add(this.tbMandBeschr);
			this.Controls.Add(this.zephirLabel1);
			this.Controls.Add(this.tbAktuellesDatum);
			this.Controls.Add(this.statusBar1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.tbUser);
			this.Controls.Add(this.tbPw);
			this.Controls.Add(this.cobMandant);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.laMandant);
			this.Controls.Add(this.laPasswort);
			this.Controls.Add(this.laBenutzer);
			this.Controls.Add(this.laDatum);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Startseite";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Anmeldung";
			this.Load += new System.EventHandler(this.Startseite_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Startseite_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Static, so it is shared across instances; once set, TryLogin and buOK_Click skip their
		/// login loops and reuse it.
		/// </summary>
		private static Benutzerverwaltung.User user = null;

		public Benutzerverwaltung.User User 
		{
			get { return user; }
		}

		/// <summary>
		/// Keeps constructing a User until one succeeds. After each failure it closes any open
		/// connection of User.Current and shows a ConnectionErrorDialog; Cancel ends the process,
		/// otherwise the edited server, port, login, password and database are used for the next
		/// try. A non-numeric port becomes 0.
		/// </summary>
		public static Benutzerverwaltung.User TryLogin (string login, string password, string host, uint port, string iface, string mandant)
		{
			while (user == null)
			{
				try
				{
					// Versuche, User anzumelden
					user = new Benutzerverwaltung.User(mandant, host, port, iface, login, password);
				}
				catch (Exception e)
				{
					try
					{
						if (Benutzerverwaltung.User.Current != null && Benutzerverwaltung.User.Current.Datenbankverbindung != null)
							Benutzerverwaltung.User.Current.Datenbankverbindung.Close();
					}
					catch
					{
					}

					ConnectionErrorDialog error=new ConnectionErrorDialog(e, "zur Mandanten-Datenbank", host, port, login, password, mandant);
					if (error.ShowDialog()==DialogResult.Cancel) 
						Environment.Exit(0);

					host = error.Server;
					try
					{
						port = Convert.ToUInt32(error.Port);
					}
					catch
					{
						port = 0;
					}
					login = error.Login;
					password = error.Password;
					mandant = error.Database;
				}
			}

			return user;
		}

		private static string MandVersValidate( string neueVers, out int iNeueVers )
		{
			string newStr = neueVers;
			string[] mvers = newStr.Split('.');

			if( mvers.Length > 2 )
			{
				int i1;
				int i2;
				int i3;
				int i4;
				string ErrStr;

				try
				{
					i1 = Convert.ToInt32(mvers[0]);
					i2 = Convert.ToInt32(mvers[1]);
					i3 = Convert.ToInt32(mvers[2]);
			
					iNeueVers = i1*1000000 + i2*10000 + i3*100;
					if(mvers.Length>3)
						i4 = Convert.ToInt32(mvers[3]);
					else
						i4 = 1;
					iNeueVers += i4;

					// formatiert zusammenstellen
					ErrStr = string.Format("{0}.{1}.{2:D2}.{3}", i1, i2, i3, i4);
				}
				catch
				{
					iNeueVers = 0;
					return "";
				}

				return ErrStr;
			}
			else
			{
				iNeueVers=0;
				return "";
			}
		}

		/// <summary>
		/// Reads the current cursor row, so the cursor must already point at the chosen client.
		/// Updater\Aktiv values other than "0" or "1" are reset to 1 and written back. When the
		/// row's version is newer than this build, the user is asked whether to update, and Yes
		/// starts UpdaterStarten, which ends the process.
		/// </summary>
		private void UpdateCheck()
		{
			// Prüfe erst, ob Updater aktiviert ist
			string sUpdaterAktiv = "1";

			using (RegistryKey rk_UP = Registry.CurrentUser.CreateSubKey(zp_keyname+"Updater"))
			{
				sUpdaterAktiv = rk_UP.GetValue("Aktiv","").ToString().Trim();
				if(sUpdaterAktiv=="" || (sUpdaterAktiv!="0" && sUpdaterAktiv!="1"))
				{
					sUpdaterAktiv = "1";
					rk_UP.SetValue("Aktiv",1);
				}
			}

			// Updater ausführen
			if(sUpdaterAktiv=="1")
			{
				// parse version
				string mandvers = ((DataRecordEx)zdtMandanten).GetString("aZephirVersion");
				int imVers;

				mandvers = MandVersValidate(mandvers, out imVers);

				string clientvers = ((DataRecordEx)zdtMandanten).GetString("aClientVersion");
				int iClientVers;

				clientvers = MandVersValidate(clientvers, out iClientVers);

				System.Diagnostics.Trace.WriteLine("### " + imVers + " " + iClientVers + " " + iVersion, "START");
				System.Diagnostics.Trace.WriteLine("### " + mandvers + " " + clientvers + " " + MainWindow.ClientVersion, "START");

				// e.g. a row version of 3030001 against an iVersion of 3021507 triggers the
				// prompt; an unparsable row version gives 0 and never does.
				if(imVers > iVersion)
				{
					DialogResult result;

					// A nonzero, newer aClientVersion means this client needs the update: No
					// returns to the login, while in the other branch Cancel ends the program.
					if(iClientVers != 0 && iClientVers > iVersion) // Mandantenbezogenes Client-Update!
					{
						result = MessageBox.Show(
						                         	Sprachtools.Translate("Es ist eine neue ZEPHIR-Version ({0}) verfügbar.\rUm mit dem Mandant '{1}' weiter arbeiten zu können,\rmüssen Sie ihre Version aktualisieren.\r\rSoll die Anwendung automatisch aktualisiert werden?\r\r(Mit 'Nein' zum Anmeldefenster wechseln.)", mandvers, ((DataRecordEx)zdtMandanten).GetString("aName")),
						                         	Sprachtools.Translate("Neue Version verfügbar"),
						                         	MessageBoxButtons.YesNo,
						                         	MessageBoxIcon.Warning);
						if(result==DialogResult.No)
							return;
					}
					else
					{
						result = MessageBox.Show(
						                         	Sprachtools.Translate("Es ist eine neue ZEPHIR-Version ({0}) verfügbar.\r\nUm Probleme zu vermeiden sollten Sie ihre Version aktualisieren.\r\n\r\nSoll die Anwendung automatisch aktualisiert werden ?\r\n( 'Abbrechen' beendet das Programm )", mandvers),
						                         	Sprachtools.Translate("Neue Version verfügbar"),
						                         	MessageBoxButtons.YesNoCancel,
						                         	MessageBoxIcon.Warning);
						if(result==DialogResult.Cancel)
							Environment.Exit(0);
					} 
					if(result==DialogResult.Yes)
						UpdaterStarten(mandvers);
				}
			}
		}

		/// <summary>
		/// Builds the updater arguments: a quoted argument with the target version, then the update
		/// path from the row or else from registry Updater\Pfad, then every command-line argument
		/// starting with '-' joined into one quoted argument, e.g. -a and -b become "-a -b". It
		/// runs the updater from the Updater subfolder and exits; on error it shows a message and
		/// exits too, so it never returns to the caller.
		/// </summary>
		private void UpdaterStarten(string NeueVers)
		{
			try
			{
				string UpdaterPfad = ((DataRecordEx)zdtMandanten).GetString("aUpdatePfad").Trim();
				if(UpdaterPfad == null || UpdaterPfad == "")
				{
					using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(zp_keyname+"Updater"))
					{
						UpdaterPfad = rk.GetValue("Pfad", "").ToString();
					}
				}

				string exepath = "\"ZEPHIR-Avenue " + NeueVers + "\"";
				if(UpdaterPfad!=null && UpdaterPfad!="")
					exepath += " \"" + UpdaterPfad + "\"";

				string[] args = System.Environment.GetCommandLineArgs();
				if(args.Length > 1)
				{
					exepath+=" \"";
					foreach(string arg in args)
					{
						if(arg.StartsWith("-"))
							exepath+=(arg+" ");
					}
					exepath = exepath.TrimEnd();
					exepath += "\"";
				}

				// Ends this thread's message loop and closes its windows before the updater
				// starts.
				Application.ExitThread();

				System.Diagnostics.Trace.WriteLine(exepath, ">>> Update");
				string UpdaterFile = "ZEPHIR_Aktualisierung.exe";
				// Prefers the first executable name and uses the second only when the first is
				// absent from the Updater folder.
				if (!File.Exists(Application.StartupPath + "\\Updater\\" + UpdaterFile))
				{
					UpdaterFile = "ZephirUpdate.exe";
				}

				ProcessStartInfo psi = new ProcessStartInfo(@".\" + UpdaterFile, exepath);
				psi.WorkingDirectory = Application.StartupPath + "\\Updater";
				psi.WindowStyle = ProcessWindowStyle.Normal;
				Process.Start(psi);
				Environment.Exit(0);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,Sprachtools.Translate("Es ist ein Fehler während der Aktualisierung aufgetreten.\r\nBitte wenden Sie sich an ihren Systemadministrator.\r\n\r\n({0})",ex.Message),Sprachtools.Translate("Fehler"),MessageBoxButtons.OK,MessageBoxIcon.Stop);
				Environment.Exit(0);
			}
		}

		/// <summary>
		/// Looks in the startup folder for Batch_&lt;major&gt;_&lt;minor&gt;_&lt;build&gt;.zcd,
		/// e.g. Batch_3_02_05.zcd for 3.2.5. A leftover .cmd is deleted first, with errors ignored;
		/// the .zcd is renamed to .cmd, run and deleted. Because of the rename it runs only once
		/// per file. act_stage records the step for the error message.
		/// </summary>
		private void Batcher()
		{
			string fn_cmd = Application.StartupPath + "\\Batch_" + batch_version;
			string fn_zcd = fn_cmd;
			int act_stage=0;

			try
			{
				fn_zcd += ".zcd";
				fn_cmd += ".cmd";

				Trace.WriteLine(fn_zcd);

				if(File.Exists(fn_cmd))
				{
					try
					{
						File.SetAttributes(fn_cmd,FileAttributes.Normal);
						File.Delete(fn_cmd);
					}
					catch
					{
					}
				}

				if(File.Exists(fn_zcd))
				{
					act_stage=1;
					File.SetAttributes(fn_zcd,FileAttributes.Normal);
					act_stage=2;
					File.Move(fn_zcd,fn_cmd);

					act_stage=3;
					ProcessStartInfo psi = new ProcessStartInfo(fn_cmd, "");
					psi.WorkingDirectory = Application.StartupPath;
					psi.WindowStyle = ProcessWindowStyle.Normal;
					Process tmpProcess = Process.Start(psi);
					act_stage=4;
					// Waits at most 10 seconds; if the script is still running, the delete below
					// can fail and is reported as stage 5.
					tmpProcess.WaitForExit(10000);
					act_stage=5;
					// nach 10 sek die Datei aufräumen
					File.Delete(fn_cmd);
				}

			}
			catch(Exception ex)
			{
				MessageBox.Show(
					Sprachtools.Translate("Es ist während der Aktualisierung ein Fehler (Stufe: {0}) aufgetreten.\r\nBitte wenden Sie sich ggf. an ihren Systemadministrator.\r\n\r\n({1})", act_stage, ex.Message),
					Sprachtools.Translate("Fehler"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
			}
		}
		#endregion

		#region Steuerelementereignisse
		/// <summary>
		/// Moves the cursor to the combo index and shows that row's version, description, database
		/// and server. A locked row (bSperre nonzero) disables user, password and OK and strikes
		/// through the combo font. The user name is then taken from Login.xml for that client name.
		/// If MoveTo fails, the fields are cleared.
		/// </summary>
		private void cobMandant_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(zdtMandanten.MoveTo(cobMandant.SelectedIndex))
			{
				tbMandVers.Text = ((DataRecordEx)zdtMandanten).GetString("aZephirVersion");
				tbMandBeschr.Text = ((DataRecordEx)zdtMandanten).GetString("aBeschreibung");
				statusBar1.Panels[0].Text = ((DataRecordEx)zdtMandanten).GetString("aDbName");
				string ServerText;
				string sIF = ((DataRecordEx)zdtMandanten).GetString("eInterface").ToUpper();
				int Port = ((DataRecordEx)zdtMandanten).GetInt32("Port");
				// The port is left out when it is 0 or equals the port paired with the interface
				// in this test, e.g. MYSQL on 3306 shows "host", while MYSQL on 3307 shows
				// "host:3307".
				if (Port == 0 ||
				    Port == 3306 && sIF.IndexOf("MYSQL") != -1 ||
				    Port == 5432 && sIF.IndexOf("POSTGRE") != -1)
					ServerText = ((DataRecordEx) zdtMandanten).GetString("aHostname_IP");
				else
					ServerText = ((DataRecordEx) zdtMandanten).GetString("aHostname_IP") + ':' + Port;
				statusBar1.Panels[1].Text = ' ' + ServerText;
				if(((DataRecordEx)(zdtMandanten)).GetSByte("bSperre") == 0)
				{
					tbUser.Enabled = true;
					tbPw.Enabled = true;
					buOK.Enabled = true;

					cobMandant.Font = fntMand_On;
				}
				else
				{
					tbUser.Enabled = false;
					tbPw.Enabled = false;
					buOK.Enabled = false;

					cobMandant.Font = fntMand_Off;
				}

				// Userzuordnung
				try
				{
					DataView dv = new DataView(ds.Tables[0]);
					// Single quotes are doubled so that a name containing one does not break the
					// RowFilter expression.
					dv.RowFilter = "Mandant = '"+((DataRecordEx)zdtMandanten).GetString("aName").Replace("'", "''")+"'";
					DataRowCollection drc = dv.ToTable().Rows;
					if (drc.Count>0) tbUser.Text = drc[0]["User"].ToString();
				}
				catch
				{
				}
			}
			else
			{
				tbMandVers.Text = "";
				tbMandBeschr.Text = "";
				statusBar1.Panels[0].Text = "";
				statusBar1.Panels[1].Text = "";
			}
		}


		private void cobMandant_DropDown(object sender, System.EventArgs e)
		{
			// Resets to the regular font while the list is open; the next selection sets the font
			// by lock state again.
			cobMandant.Font = fntMand_On;
		}

		private void Startseite_Load(object sender, System.EventArgs e)
		{
			this.ActiveControl = tbPw;
		}


		private void buOK_Click(object sender, System.EventArgs e)
		{
			// Guards the call from tbPw_KeyDown as well as the button.
			if(!buOK.Enabled) return;

			if(bStdLogin)
			{
				this.Cursor = Cursors.WaitCursor;

				string mandantname = ((DataRecordEx)zdtMandanten).GetString("aName");
				string dbname = ((DataRecordEx)zdtMandanten).GetString("aDbName");
				string server = ((DataRecordEx)zdtMandanten).GetString("aHostname_IP");
				// Port is stored as int in the row and cast to uint for the User constructor.
				uint port = (uint)((DataRecordEx)zdtMandanten).GetInt32("Port");
				string iface = ((DataRecordEx)zdtMandanten).GetString("eInterface");
				string login = tbUser.Text;
				string pass = tbPw.Text;

				bool bValidMand = true;
				bool bSearchNewMand = false;

				RegistryKey rk = null;

				// Loops until a User exists; each branch either returns, ends the process, or
				// changes the connection data for the next try.
				while(user == null)
				{
					try
					{
						// Versuche, User anzumelden
						this.Cursor = Cursors.WaitCursor;
						user = new Benutzerverwaltung.User(dbname, server, port, iface, login, pass);
					}
					catch(WindowsControlLibrary.ZephirWrongVersionException ex)
					{
						this.Cursor = Cursors.Default;
						DialogResult result = MessageBox.Show(
							this,
							Sprachtools.Translate("Möchten sie ihre ZEPHIR Avenue Version aktualisieren?"),
							Sprachtools.Translate(" Falsche ZEPHIR Avenue Version"), 
							System.Windows.Forms.MessageBoxButtons.YesNoCancel, 
							System.Windows.Forms.MessageBoxIcon.Question, 
							System.Windows.Forms.MessageBoxDefaultButton.Button1);

						switch(result)
						{
							case DialogResult.Cancel:
								Environment.Exit(0);
								return;
							case DialogResult.Yes:

								// Mandantenname erzwingen
								try
								{
									rk = Registry.CurrentUser.CreateSubKey(zp_keyname + "Mandant");
									StoreMandantName(mandantname, this.tbUser.Text, rk);
									rk.Close();
								}
								catch
								{
								}

								// Suche Mandant (ggf. mit dieser Version), suche "gleicher" Mandant mit Namen

								bool canUpdate = true; 

								// 1.) Mandant mit dieser Client-Version finden
								try
								{
									// ex.Data carries DbName, Server, Port and Interface of the
									// version mismatch; a row matching them with the same client
									// name is sought first with the host and then without it, and
									// a match starts the updater, which ends the process.
									if(zdtMandanten.LocateEx(new string[] {"aName", "aDbName", "aHostname_IP" , "Port", "eInterface"},
										new string[] {mandantname, ex.Data["DbName"].ToString(), ex.Data["Server"].ToString(),
										ex.Data["Port"].ToString(), ex.Data["Interface"].ToString()}))
									{
										canUpdate = false;
										UpdaterStarten(((DataRecordEx)zdtMandanten).GetString("aZephirVersion"));
									}
									else if(zdtMandanten.LocateEx(new string[] {"aName", "aDbName", "Port", "eInterface"},
										new string[] {mandantname, ex.Data["DbName"].ToString(), ex.Data["Port"].ToString(),
										 ex.Data["Interface"].ToString()}))
									{
										canUpdate = false;
										UpdaterStarten(((DataRecordEx)zdtMandanten).GetString("aZephirVersion"));
									}
								}
								catch
								{

								}

								// 2.) Mandant zum selben Server suchen
								if(canUpdate)
									UpdateCheck();
								break;
							default:

								break;
						}
						// Returns with user still null and the form open, so the user can try
						// again.
						return;
					}
					catch(Exception ex)
					{
						try
						{
							if (Benutzerverwaltung.User.Current != null && Benutzerverwaltung.User.Current.Datenbankverbindung != null)
								Benutzerverwaltung.User.Current.Datenbankverbindung.Close();
						}
						catch
						{
						}

						this.Cursor = Cursors.Default;

						string s = null;
						// An exception marked with HelpLink "#1000" has its own message shown; all
						// others get the generic wrong-credentials text.
						if (ex.HelpLink != null && ex.HelpLink == "#1000")
						{
							s = ex.Message;
						}
						if (s == null)
						{
							s = Sprachtools.Translate("Die Anmeldung ist fehlgeschlagen.\rBitte überprüfen sie ihren Benutzernamen und ihr Kennwort.");
						}
						s += "\r\r" + Sprachtools.Translate("Abbrechen    = Programmende\r\nWiederholen = Zurück zum Startfenster\r\nIgnorieren    = Alternatives Loginfenster");

						DialogResult result = MessageBox.Show(
																this,
																s,
																Sprachtools.Translate(" Fehler bei der Anmeldung"),
																MessageBoxButtons.AbortRetryIgnore,
																MessageBoxIcon.Stop,
																MessageBoxDefaultButton.Button2
															 );

						switch (result)
						{
							case DialogResult.Abort: Environment.Exit(0);
								return;
							// Show is needed because an earlier Ignore may have hidden the form.
							case DialogResult.Retry: base.Show(); tbPw.Select();
								return;
							default:
								this.Hide();

								ConnectionErrorDialog error = new ConnectionErrorDialog(ex, "zur Mandanten-Datenbank", server, port, login, pass, dbname);

								if (error.ShowDialog()==DialogResult.Cancel) 
									Environment.Exit(0);

								server = error.Server;
								try
								{
									port = UInt32.Parse(error.Port);
								}
								catch
								{
									port = 0;
								}
								login = error.Login;
								pass = error.Password;
								dbname = error.Database;
								// The edited connection may not match the selected row, so the
								// client name is only stored once the search below finds a
								// matching row.
								bValidMand = false;
								bSearchNewMand = true;
								break;
						}
					}
				}

				if(bSearchNewMand)
				{
					zdtMandanten.First();
					while(!zdtMandanten.EOF)
					{
						// A row matches on database, host and port; the first match wins and its
						// name replaces mandantname.
						if(((DataRecordEx)zdtMandanten).GetString("aDbName") == dbname &&
							((DataRecordEx)zdtMandanten).GetString("aHostname_IP") == server &&
							((DataRecordEx)zdtMandanten).GetInt32("Port") == (int)port)
						{
							mandantname = ((DataRecordEx)zdtMandanten).GetString("aName");
							bValidMand = true;
							break;
						}
						zdtMandanten.Next();
					}
				}

				rk = Registry.CurrentUser.CreateSubKey(zp_keyname + "Mandant");
				if(bValidMand)
				{
					StoreMandantName(mandantname, login, rk);
				}

				try
				{
					// Keeps the three most recent logins, newest first, e.g. stored [b, a, c] and
					// login a give [a, b, c]; login d gives [d, b, a, c], of which d, b, a are
					// stored.
					AutoCompleteStringCollection ack = tbUser.AutoCompleteCustomSource;
					ArrayList al = new ArrayList();
					if (ack.Count > 0) al.Add(ack[0]);
					if (ack.Count > 1) al.Add(ack[1]);
					if (ack.Count > 2) al.Add(ack[2]);
					if (al.Contains(login)) al.Remove(login);
					al.Insert(0,login);
					rk.SetValue("User1", (al.Count > 0) ? al[0] : "");
					rk.SetValue("User2", (al.Count > 1) ? al[1] : "");
					rk.SetValue("User3", (al.Count > 2) ? al[2] : "");
				}
				catch
				{
				}
				
				try
				{
					// Stores only whether a password was entered (1 or 0), which the constructor
					// uses to choose the focus.
					rk.SetValue("Password", (pass!="")?1:0);
				}
				catch
				{
				}
				rk.Close();

				// For these two login names, the current registry values are exported to
				// zephir.reg, the file that Regschlüssel imports when values are missing.
				if (login == "boss" || login == "admin")
				{
					string RegFile = System.IO.Path.Combine(Application.StartupPath, "zephir.reg");
					RegUtils.ExportZephirFile(RegFile);
				}
				this.Cursor = Cursors.Default;
			}

			// Both modes end here; closing runs Startseite_FormClosing.
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Writes Mandant and User only when they differ from the stored values; write failures are
		/// ignored.
		/// </summary>
		private void StoreMandantName(string MandName, string UserName, RegistryKey RK_Mand)
		{
			if(MandName!=RK_Mand.GetValue("Mandant","").ToString())
			{
				try
				{
					RK_Mand.SetValue("Mandant",MandName);
				}
				catch
				{
				}
			}
			if(UserName!=RK_Mand.GetValue("User","").ToString())
			{
				try
				{
					RK_Mand.SetValue("User",UserName);
				}
				catch
				{
				}
			}
		}

		private void tbPw_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter in the password box acts like OK, but only while OK is enabled.
			if (e.KeyCode == System.Windows.Forms.Keys.Return && buOK.Enabled) buOK_Click(sender, EventArgs.Empty);
		}
		#endregion

		/// <summary>
		/// Runs only when User.Current exists. It looks for a Login.xml row matching the client
		/// name and the live connection's database, server, port and interface, updates its user or
		/// adds a new row from the selected table row, then writes the file with its schema so the
		/// constructor can read it back with ReadSchema.
		/// </summary>
		private void Startseite_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if (Benutzerverwaltung.User.Current != null)
			{
				try
				{
					DB_Connection DBC = Benutzerverwaltung.User.Current.Datenbankverbindung;

					DataView dv = new DataView(ds.Tables["Login"]);
					dv.RowFilter = String.Format("Mandant='{0}' AND Database='{1}' AND Server='{2}' AND Port={3} AND Interface='{4}'",
					                             ((DataRecordEx)zdtMandanten).GetString("aName").Replace("'", "''"), DBC.Database, DBC.Server, DBC.Port, DBC.getIFace);

					if (dv.Count > 0)
					{
						DataRowView drv = dv[0];
						if (drv["User"].ToString() != tbUser.Text) drv["User"] = tbUser.Text;

					}
					else
					{
						DataRow dr = dt.NewRow();
						dr["Mandant"] = ((DataRecordEx) zdtMandanten).GetString("aName");
						dr["Database"] = ((DataRecordEx) zdtMandanten).GetString("aDbName");
						dr["Interface"] = ((DataRecordEx) zdtMandanten).GetString("eInterface").ToUpper();
						dr["Server"] = ((DataRecordEx) zdtMandanten).GetString("aHostname_IP");
						dr["Port"] = ((DataRecordEx) zdtMandanten).GetInt32("Port");
						dr["User"] = tbUser.Text;
						dt.Rows.Add(dr);
					}
					ds.WriteXml(Application.StartupPath + "\\Login.xml", XmlWriteMode.WriteSchema);
				}
				catch
				{
				}
			}
		}

		#region Variablen
		/// <summary>
		/// List of clients; its cursor marks the selected client for every method that reads the
		/// current row.
		/// </summary>
		private DatabaseLibrary.ZephirDataTable zdtMandanten;
		private int iVersion;
		private System.Data.DataTable dt;
		private WindowsControlLibrary.BaseControls.ZephirLabel laDatum;
		private WindowsControlLibrary.BaseControls.ZephirLabel laBenutzer;
		private WindowsControlLibrary.BaseControls.ZephirLabel laPasswort;
		private System.Windows.Forms.Button   buOK;
		private System.Windows.Forms.Button   buAbbrechen;
		private WindowsControlLibrary.BaseControls.ZephirTextBox    tbUser;
		private System.Windows.Forms.TextBox    tbPw;
		private System.Windows.Forms.TextBox tbAktuellesDatum;
		private System.Windows.Forms.ComboBox cobMandant;
		private System.Windows.Forms.PictureBox pictureBox1;

		/// <summary>
		/// Ends in a backslash so subkey names can be appended directly, e.g. zp_keyname +
		/// "Mandant".
		/// </summary>
		private static string zp_keyname = @"Software\Valnefen\ZEPHIR\";

		private WindowsControlLibrary.BaseControls.ZephirLabel laMandant;
		private System.Windows.Forms.StatusBar statusBar1;

		#region Designer
		private System.Windows.Forms.StatusBarPanel statusBarPanel1;
		private System.Windows.Forms.StatusBarPanel statusBarPanel2;
		#endregion

		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private System.Windows.Forms.TextBox tbMandBeschr;
		private System.Windows.Forms.TextBox tbMandVers;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Read by the constructor in auto-login mode to pick the row, so they must be set before
		/// the form is constructed.
		/// </summary>
		public static string PrefDatabase = "";
		public static string PrefHost = "";
		public static uint PrefPort = 0;

		/// <summary>
		/// Any nonzero value makes the constructor skip UpdateCheck.
		/// </summary>
		public static int OverrideModus = 0;
		#endregion
	}
}
