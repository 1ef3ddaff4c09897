/*
 * Drives the login dialog of the desktop client. It picks a tenant ("Mandant") from a list built
 * by MandantList, opens a database connection as a User, and stores the last choices in the
 * current-user registry and in Login.xml. The constructor prepares settings, checks the tenant's
 * required client version and may hand off to an external updater or run a pending batch file. On
 * OK, buOK_Click connects, retries through dialogs and saves the choice, and FormClosing then
 * records the user per connection. The static user field is shared by buOK_Click, TryLogin and the
 * User property. Once it is set, every later login loop is skipped. RegUtils reads the registry
 * and imports and exports the .reg settings file.
 */
using WindowsControlLibrary.Misc;
using System;
using WindowsControlLibrary.BugReporterDialoge;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Threading;
using System.Windows.Forms;

using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary.Mandanten;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;


namespace Fenvito
{
	/// <summary>
	/// Login form. When built for auto-login, no controls are created, and only the version,
	/// settings and update steps of the constructor run.
	/// </summary>
	public class StartSeite : Form
	{
		/// <summary>
		/// Tenant rows. The combo box items are added in this table's row order, so a combo index
		/// and a row cursor refer to the same tenant.
		/// </summary>
		private ZephirDataTable zdtMandanten;
		/// <summary>
		/// Auto-login targets: database name, host and port used to locate the tenant row. An empty
		/// host or a port of 0 falls back to the Server and Port registry values.
		/// </summary>
		public static string PrefDatabase = "";
		public static string PrefHost = "";
		public static uint PrefPort = 0;
		/// <summary>
		/// Any value other than 0 skips UpdateCheck in the constructor.
		/// </summary>
		public static int OverrideModus = 0;
		/// <summary>
		/// Static, so one successful login is kept for the whole process. The login loops below run
		/// only while it is null.
		/// </summary>
		private static User user = null;

		private string version = "";
		private string batch_version = "";
		/// <summary>
		/// Packed version number: Major*1000000 + Minor*10000 + Build*100 + Revision. Tenant
		/// versions are compared against it in UpdateCheck.
		/// </summary>
		private int iVersion;

		/// <summary>
		/// Base registry path under HKEY_CURRENT_USER. The Mandant and Updater subkeys are appended
		/// to it, and the ending backslash is needed for that.
		/// </summary>
		private static string zp_keyname = "Software\\Valnefen\\ZEPHIR\\";

		private bool bStdLogin = true;

		/// <summary>
		/// Regular font for a tenant that is open for login, and struck-out font for a locked
		/// tenant (bSperre nonzero).
		/// </summary>
		private System.Drawing.Font fntMand_On = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		private System.Drawing.Font fntMand_Off = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Strikeout, System.Drawing.GraphicsUnit.Pixel);
		/// <summary>
		/// Holds the Login table loaded from Login.xml in the startup folder. It remembers the last
		/// user name per tenant connection.
		/// </summary>
		private System.Data.DataSet ds = new System.Data.DataSet();
		private System.Data.DataTable dt;
		private System.ComponentModel.IContainer components;

		private WindowsControlLibrary.BaseControls.ZephirLabel laDatum;
		private WindowsControlLibrary.BaseControls.ZephirLabel laBenutzer;
		private WindowsControlLibrary.BaseControls.ZephirLabel laPasswort;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbUser;
		private System.Windows.Forms.TextBox tbPw;
		private System.Windows.Forms.TextBox tbAktuellesDatum;
		private System.Windows.Forms.ComboBox cobMandant;
		private System.Windows.Forms.PictureBox pictureBox1;
		private WindowsControlLibrary.BaseControls.ZephirLabel laMandant;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.StatusBarPanel statusBarPanel1;
		private System.Windows.Forms.StatusBarPanel statusBarPanel2;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private System.Windows.Forms.TextBox tbMandBeschr;
		private System.Windows.Forms.TextBox tbMandVers;

		#region Steuerelementkonstruktor
		/// <summary>
		/// Order matters. The splash is closed first, the registry defaults are imported before any
		/// value is read, and MandantList.Generate must have rows before the combo box, the update
		/// check or the batch step can use them. With bAutoLogin true, no control is created, so
		/// every UI step is guarded by bStdLogin.
		/// </summary>
		public StartSeite( bool bAutoLogin, int SplashID, bool DEMO = false )
		{
			KillSplash( SplashID );

			bStdLogin = !bAutoLogin;

			if( bStdLogin )
				InitializeComponent();

			Version AppVersion = Assembly.GetExecutingAssembly().GetName().Version;
			version = String.Format( Mandant.VersionFormatString, AppVersion.Major, AppVersion.Minor, AppVersion.Build );
			batch_version = String.Format( "{0}_{1:D2}_{2:D2}", AppVersion.Major, AppVersion.Minor, AppVersion.Build );
			iVersion = AppVersion.Major * 1000000 + AppVersion.Minor * 10000 + AppVersion.Build * 100 + AppVersion.Revision;
			MainWindow.ClientVersion = iVersion;
			MainWindow.ClientVersionString = String.Format( "{0}.{1}.{2:D2}.{3}", AppVersion.Major, AppVersion.Minor, AppVersion.Build, AppVersion.Revision );

			if( bStdLogin )
			{
				this.Text = Sprachtools.Translate( "Login (Version " + version + ")" );
				tbAktuellesDatum.Text = Sprachtools.Translate( "{0}, {1}", System.DateTime.Now.ToLongDateString(), System.DateTime.Now.ToShortTimeString() );
			}

			// Ensures the connection values exist in the registry before the tenant list is built,
			// importing the .reg file otherwise.
			Regschlüssel();

			try
			{
				// If Login.xml is missing or unreadable, the catch builds an empty Login table
				// with the same columns, so later filters and writes still work.
				ds.ReadXml( Application.StartupPath + "\\Login.xml", System.Data.XmlReadMode.ReadSchema );
				dt = ds.Tables["Login"];
			}
			catch
			{
				dt = ds.Tables.Add( "Login" );
				dt.Columns.Add( "Mandant", typeof( System.String ) );
				dt.Columns.Add( "Database", typeof( System.String ) );
				dt.Columns.Add( "Interface", typeof( System.String ) );
				dt.Columns.Add( "Server", typeof( System.String ) );
				dt.Columns.Add( "Port", typeof( System.Int32 ) );
				dt.Columns.Add( "User", typeof( System.String ) );
			}

			// CreateSubKey opens the Mandant subkey or creates it, so the reads below get their
			// defaults instead of failing on a first start.
			Microsoft.Win32.RegistryKey RK1 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( zp_keyname + "Mandant" );

			if( bStdLogin )
			{
				// Fills the auto-complete list from up to three stored names (User1 to User3).
				// buOK_Click keeps that list with the most recent name first.
				tbUser.Text = RK1.GetValue( "User", "user" ).ToString();
				try
				{
					string test;
					test = RK1.GetValue( "User1", "" ).ToString();
					if( test != "" ) tbUser.AutoCompleteCustomSource.Add( test );
					test = RK1.GetValue( "User2", "" ).ToString();
					if( test != "" ) tbUser.AutoCompleteCustomSource.Add( test );
					test = RK1.GetValue( "User3", "" ).ToString();
					if( test != "" ) tbUser.AutoCompleteCustomSource.Add( test );
				}
				catch
				{
					// Any failure while filling the list turns auto-complete off rather than
					// aborting the login form.
					tbUser.AutoCompleteMode = AutoCompleteMode.None;
				}
				tbPw.Text = "";
			}

			zdtMandanten = MandantList.Generate( true, "" );

			// Only with tenant rows is the form usable. With none, standard login disables OK and
			// the update and batch steps are skipped.
			if( zdtMandanten != null && zdtMandanten.RowCount != 0 ) //Die Datenbank ist auf dem angegebenen MySQL-Server erreichbar
			{
				if( bStdLogin )
				{
					zdtMandanten.First();
					while( !zdtMandanten.EOF )
					{
						cobMandant.Items.Add( zdtMandanten.GetString( "aName" ) );
						zdtMandanten.Next();
					}
					// Setting SelectedIndex fires cobMandant_SelectedIndexChanged, which moves the
					// row cursor and fills the detail fields. The cursor found by Locate is used
					// as the index because of the shared ordering.
					if( zdtMandanten.Locate( "aName", RK1.GetValue( "Mandant", "" ).ToString() ) )
					{
						cobMandant.SelectedIndex = zdtMandanten.Cursor;
					}
					else
						cobMandant.SelectedIndex = 0;
				}
				else
				{
					// Auto-login path: the tenant row is found by database, host and port, filled
					// from registry values where the statics were left empty.
					string[] Pref = new string[]{PrefDatabase, PrefHost, PrefPort.ToString()};

					try
					{
						Microsoft.Win32.RegistryKey RK2 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( zp_keyname );
						using( RK2 )
						{
							// Example: PrefHost "" and PrefPort 0 with no registry values give
							// host "" and port "3306".
							if( Pref[1] == "" )
								Pref[1] = RK2.GetValue( "Server", "" ).ToString();
							if( Pref[2] == "0" )
								Pref[2] = RK2.GetValue( "Port", "3306" ).ToString();
						}
					}
					catch {}

					// If no row matches all three fields, the tenant last stored in the registry
					// is tried by name.
					if( !zdtMandanten.LocateEx( new string[]{ "aDbName", "aHostname_IP", "Port" }, Pref ) )
						zdtMandanten.Locate( "aName", RK1.GetValue( "Mandant", "" ).ToString() );
				}

				// UpdateCheck reads the row at the current cursor, so it runs after the tenant has
				// been located. It may exit the process or start the updater.
				if( OverrideModus == 0 ) UpdateCheck();
				Batcher();
			}
			else if( bStdLogin )
				buOK.Enabled = false;

			if( bStdLogin )
			{
				// A stored Password flag other than "0" means the last login used a non-empty
				// password, so focus goes straight to the password box.
				if( RK1.GetValue( "Password", "0" ).ToString() != "0" )
				{
					tbPw.Select();
				}
			}
			// RK1 was opened without using, so it is closed by hand here.
			RK1.Close();
		}

		protected override void OnLoad( EventArgs e )
		{
			// Without the Windows API (Mono on Linux) the login stays where it is.
			try { SetForegroundWindow( this.Handle ); } catch( Exception ex ) when( ex is DllNotFoundException || ex is EntryPointNotFoundException ) { }
			base.OnLoad( e );
		}

		/// <summary>
		/// Splash-Beendigung anfordern.
		/// </summary>
		private void KillSplash( int SplashID )
		{
			try
			{
				// The event name ends in the given splash ID, or in this process's ID when
				// SplashID is 0. Setting the named event signals the splash to end.
				string strEventName = "ZephirAvenue_Splash_" +
					( SplashID == 0 ? Process.GetCurrentProcess().Id : SplashID );
				Trace.WriteLine( strEventName, "ZpAv_Splash");
				// OpenExisting throws when no such event exists. The catch only traces the
				// message, so a missing splash never stops the login.
				EventWaitHandle ewh = EventWaitHandle.OpenExisting( strEventName, EventWaitHandleRights.Modify );
				if ( ewh != null )
				{
					ewh.Set();
					ewh.Close();
				}
			}
			catch ( Exception ex)
			{
				Trace.WriteLine( ex.Message, "ZpAv_Splash");
			}
		}

		/// <summary>
		/// Checks that User, Port, Server, Database and Interface are all non-empty under the base
		/// key. If any is missing, the .reg file from the startup folder is imported.
		/// </summary>
		public void Regschlüssel()
		{
			bool bMandDataExists = false;
			using( Microsoft.Win32.RegistryKey RK1 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( zp_keyname ) )
			{
				if( RK1 != null )
				{
					// The && chain stops at the first missing value, so one empty entry is enough
					// to trigger the import.
					bMandDataExists = ( RK1.GetValue( "User", "" ).ToString() != "" && RK1.GetValue( "Port", "" ).ToString() != ""
						&& RK1.GetValue( "Server", "" ).ToString() != "" && RK1.GetValue( "Database", "" ).ToString() != ""
						&& RK1.GetValue( "Interface", "" ).ToString() != ""
						);
				}
			}

			if( !bMandDataExists )
			{
				string regdatei = Path.Combine( Application.StartupPath, "zephir.reg" );
				RegUtils.ImportFile( regdatei );
			}
		}
		#endregion

		public StartSeite()
		{
			InitializeComponent();
		}

		#region "Registryregschlüssel prüfen"
		/// <summary>
		/// Returns a list whose first element is a .reg section header line, followed by the name
		/// of each requested value that is absent or empty. A count of 1 therefore means none is
		/// missing.
		/// </summary>
		private ArrayList getRegistryeinträgeZephir( ArrayList Schlüssel )
		{
			ArrayList FehlendeSchlüssel = new ArrayList();
			FehlendeSchlüssel.Add( "[" + RegUtils.RegistryRootKeys.HKEY_CURRENT_USER.ToString() + "\\Software\\Valnefen\\Zephir]" );
			for( int i = 0; i < Schlüssel.Count; i++ )
			{
				string inhalt = Schlüssel[i].ToString();
				object defVal = new Object();
				defVal = "";
				// ReadValue returns the empty default when the key or the value is absent, and
				// IsNullOrEmpty then counts it as missing.
				string Wert = Convert.ToString( RegUtils.ReadValue( RegUtils.RegistryRootKeys.HKEY_CURRENT_USER, @"Software\Valnefen\Zephir", inhalt, defVal ));
				if( string.IsNullOrEmpty( Wert ) )
				{
					FehlendeSchlüssel.Add( inhalt );
				}
			}
			return FehlendeSchlüssel;
		}
		#endregion

		/// <summary>
		/// Returns the static login shared by all instances, null until a login has succeeded.
		/// </summary>
		public User User
		{
			get
			{
				return user;
			}
		}

		/// <summary>
		/// Connects without showing the form. On each failure it closes a half-open connection and
		/// shows ConnectionErrorDialog, then retries with the values edited there. Cancel ends the
		/// process. If a user is already set, it is returned without connecting.
		/// </summary>
		public static User TryLogin( string login, string password, string host, uint port, string iface, string mandant, bool DEMO = false )
		{
			while( user == null )
			{
				try
				{
					user = new User( mandant, host, port, iface, login, password );
				}
				catch( Exception ex )
				{
					try
					{
						if( ( User.Current != null ) && ( User.Current.Datenbankverbindung != null ) ) User.Current.Datenbankverbindung.Close();
					}
					catch
					{
					}
					ConnectionErrorDialog Dlg = new ConnectionErrorDialog( ex, "zur Mandanten-Datenbank", host, port, login, password, mandant );
					if( Dlg.ShowDialog() == DialogResult.Cancel )
						Environment.Exit( 0 );

					host = Dlg.Server;
					// A port that cannot be parsed becomes 0, and the next attempt uses that.
					try{ port = Convert.ToUInt32( Dlg.Port );}
					catch{ port = 0;}
					login = Dlg.Login;
					password = Dlg.Password;
					mandant = Dlg.Database;
				}
			}
			return user;
		}
		private static string MandVersValidate( string neueVers, out int iNeueVers )
		{
			int Major, Minor, Build, Revision;
			string[] sVers = neueVers.Split( new char[]{'.'} );
			if( sVers.Length > 2 )
			{
				try
				{
					Major = Convert.ToInt32( sVers[0] );
					Minor = Convert.ToInt32( sVers[1] );
					Build = Convert.ToInt32( sVers[2] );
					iNeueVers = Major * 1000000 + Minor * 10000 + Build * 100;
					if( sVers.Length > 3 ) Revision = Convert.ToInt32( sVers[3] );
					else Revision = 1;
					iNeueVers += Revision;
					return String.Format( "{0}.{1}.{2:D2}.{3}", Major, Minor, Build, Revision );;
				}
				catch {}
			}
			iNeueVers = 0;
			return "";
		}
		/// <summary>
		/// Compares the selected tenant's required versions with this client. aZephirVersion is the
		/// newest version, and aClientVersion is the minimum needed to keep working with the
		/// tenant.
		/// </summary>
		private void UpdateCheck()
		{
			string UpdaterAktiv = "1";
			using( Microsoft.Win32.RegistryKey USK = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( zp_keyname + "Updater" ) )
			{
				UpdaterAktiv = USK.GetValue( "Aktiv", "" ).ToString().Trim();
				// Registry value Aktiv under Updater: empty or anything other than "0" or "1" is
				// reset to 1, so only an explicit "0" turns the check off.
				if( UpdaterAktiv == "" || ( UpdaterAktiv != "0" && UpdaterAktiv != "1" ) )
				{
					UpdaterAktiv = "1";
					USK.SetValue( "Aktiv", 1 );
				}
			}

			if( UpdaterAktiv != "1" ) return;

			string NeueVers = zdtMandanten.GetString( "aZephirVersion" );
			int iNeueVers;
			NeueVers = MandVersValidate( NeueVers, out iNeueVers );

			string ClientVers = zdtMandanten.GetString( "aClientVersion" );
			int iClientVers;
			ClientVers = MandVersValidate( ClientVers, out iClientVers );

			DialogResult res;
			Trace.WriteLine( "### " + iNeueVers + " " + iClientVers + " " + iVersion, "START" );
			Trace.WriteLine( "### " + NeueVers + " " + ClientVers + " " + MainWindow.ClientVersion, "START" );
			// With a tenant at 3021501 and this client at 3021504, nothing happens. Only a
			// strictly newer tenant version prompts.
			if( iNeueVers > iVersion )
			{
				// The minimum is above this client, so updating is required. No returns to the
				// login form, and Yes falls through to UpdaterStarten.
				if( ( iClientVers != 0 ) && ( iClientVers > iVersion ) )
				{
					res = MessageBox.Show( Sprachtools.Translate( "Es ist eine neue ZEPHIR-Version ({0}) verfügbar.\rUm mit dem Mandant '{1}' weiter arbeiten zu können,\rmüssen Sie ihre Version aktualisieren.\r\rSoll die Anwendung automatisch aktualisiert werden?\r\r(Mit 'Nein' zum Anmeldefenster wechseln.)", NeueVers, zdtMandanten.GetString( "aName" ) ),
						Sprachtools.Translate( "Neue Version verfügbar" ), MessageBoxButtons.YesNo, MessageBoxIcon.Warning );
					if( res == DialogResult.No ) return;
				}
				else
				{
					res = MessageBox.Show( Sprachtools.Translate( "Es ist eine neue ZEPHIR-Version ({0}) verfügbar.\r\nUm Probleme zu vermeiden sollten Sie ihre Version aktualisieren.\r\n\r\nSoll die Anwendung automatisch aktualisiert werden ?\r\n( 'Abbrechen' beendet das Programm )", NeueVers ),
						Sprachtools.Translate( "Neue Version verfügbar" ), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning );

					// Optional update: Cancel ends the program, No continues to login, Yes starts
					// the updater.
					if( res == DialogResult.Cancel )
						Environment.Exit( 0 );
				}
				if( res == DialogResult.Yes ) UpdaterStarten( NeueVers );
			}
		}

		/// <summary>
		/// Builds the updater's arguments and starts it from the Updater folder under the startup
		/// path, then ends this process on success or on error.
		/// </summary>
		private void UpdaterStarten( string NeueVers )
		{
			try
			{
				// The tenant row's update path is used first, then the Pfad value under the
				// Updater registry key. With neither, no path argument is passed.
				string UpdateQuellPfad = zdtMandanten.GetString( "aUpdatePfad" ).Trim();
				if( UpdateQuellPfad == null || UpdateQuellPfad == "" )
				{
					using( Microsoft.Win32.RegistryKey USK = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( zp_keyname + "Updater" ) )
					{
						UpdateQuellPfad = USK.GetValue( "Pfad", "" ).ToString();
					}
				}

				string UpdaterArguments = "\"ZEPHIR-Avenue " + NeueVers + "\"";
				if( UpdateQuellPfad != null && UpdateQuellPfad != "" ) UpdaterArguments = UpdaterArguments + " \"" + UpdateQuellPfad + "\"";

				// Each command-line switch starting with "-" is passed on as one quoted argument,
				// e.g. "-auto -x". If there are arguments but no switches, an empty "" argument is
				// appended.
				string[] cla = Environment.GetCommandLineArgs();
				if( cla.Length > 1 )
				{
					UpdaterArguments += " \"";
					foreach( string arg in cla )
						if( arg.StartsWith( "-" ) )
							UpdaterArguments += arg + " ";
					UpdaterArguments = UpdaterArguments.TrimEnd();
					UpdaterArguments += "\"";
				}

				// ExitThread ends the message loop on this thread, and Environment.Exit below ends
				// the process after the updater was started.
				Application.ExitThread();
				Trace.WriteLine( UpdaterArguments, ">>> Update" );
				string ExeName = "ZEPHIR_Aktualisierung.exe";
				// The first executable name is used when it exists in the Updater folder, and the
				// second is the fallback.
				if( !File.Exists( Application.StartupPath + @"\Updater\" + ExeName ) )
					ExeName = "ZephirUpdate.exe";
				System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo( ".\\" + ExeName, UpdaterArguments );
				// The relative ".\\" executable name is meant for this working directory.
				info.WorkingDirectory = Application.StartupPath + @"\Updater";
				info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;

				System.Diagnostics.Process.Start( info );
				Environment.Exit( 0 );
			}
			catch( Exception ex )
			{
				MessageBox.Show( this, Sprachtools.Translate( "Es ist ein Fehler während der Aktualisierung aufgetreten.\r\nBitte wenden Sie sich an ihren Systemadministrator.\r\n\r\n({0})", ex.Message ),
					Sprachtools.Translate( "Fehler" ), MessageBoxButtons.OK, MessageBoxIcon.Error );
				Environment.Exit( 0 );
			}
		}

		/// <summary>
		/// Runs a one-time command file shipped for this client version.
		/// Batch_&lt;batch_version&gt;.zcd in the startup folder, e.g. Batch_3_02_15.zcd, is
		/// renamed to .cmd, run, and deleted once it finishes.
		/// </summary>
		private void Batcher()
		{
			string cmdName = Application.StartupPath + @"\Batch_" + batch_version;
			string batName = cmdName;
			int step = 0;
			try
			{
				cmdName = cmdName + ".zcd";
				batName = batName + ".cmd";
				Trace.WriteLine( cmdName );
				// A .cmd left from an earlier run is removed first, so the Move below does not
				// fail on an existing target. Errors there are ignored.
				if( File.Exists( batName ) )
				{
					try
					{
						File.SetAttributes( batName, FileAttributes.Normal );
						File.Delete( batName );
					}
					catch
					{}
				}

				if( File.Exists( cmdName ) )
				{
					// step records the stage reached for the error message: 1 attribute reset, 2
					// rename, 3 start, 4 wait, 5 delete.
					step = 1;
					File.SetAttributes( cmdName, FileAttributes.Normal );
					step = 2;
					File.Move( cmdName, batName );
					step = 3;
					System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo( batName, "" );
					info.WorkingDirectory = Application.StartupPath;
					info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
					System.Diagnostics.Process bp = System.Diagnostics.Process.Start( info );
					step = 4;
					// Waits up to 10000 ms. A batch still running after that keeps its .cmd file,
					// and the next start deletes it.
					bool bBeendet = bp.WaitForExit( 10000 );
					step = 5;
					if( bBeendet ) File.Delete( batName );
				}
			}
			catch( Exception ex )
			{
				MessageBox.Show( Sprachtools.Translate( "Es ist während der Aktualisierung ein Fehler (Stufe: {0}) aufgetreten.\r\nBitte wenden Sie sich ggf. an ihren Systemadministrator.\r\n\r\n({1})", step, ex.Message ),
					Sprachtools.Translate( "Fehler" ), MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		#region Managed Code

		/// <summary>
		/// Moves the row cursor to the chosen index and shows that tenant's version, description,
		/// database and host. Locked tenants disable the login fields.
		/// </summary>
		private void cobMandant_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			if( zdtMandanten.MoveTo( cobMandant.SelectedIndex ) )
			{
				tbMandVers.Text = zdtMandanten.GetString( "aZephirVersion" );
				tbMandBeschr.Text = zdtMandanten.GetString( "aBeschreibung" );
				statusBar1.Panels[0].Text = zdtMandanten.GetString( "aDbName" );
				string HostString;
				string DbIFace = zdtMandanten.GetString( "eInterface" ).ToUpper();
				int dbPort = zdtMandanten.GetInt32( "Port" );
				// The port is shown only when it is not the default for the interface. Example:
				// host "db1", port 3307, interface MYSQL gives "db1:3307", while port 3306 gives
				// just "db1".
				if( dbPort == 0 || ( dbPort == 3306 && DbIFace.IndexOf( "MYSQL" ) != -1 ) || ( dbPort == 5432 && DbIFace.IndexOf( "POSTGRE" ) != -1 ) )
					HostString = zdtMandanten.GetString( "aHostname_IP" );
				else
					HostString = zdtMandanten.GetString( "aHostname_IP" ) + ':' + dbPort;
				statusBar1.Panels[1].Text = ' ' + HostString;


				// A nonzero lock flag disables user, password and OK, and strikes out the combo
				// text.
				if( zdtMandanten.GetSByte( "bSperre" ) == 0 )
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

				try
				{
					System.Data.DataView dv = new System.Data.DataView( ds.Tables[0] );
					// Single quotes are doubled for the DataView filter syntax. The first
					// Login.xml row for this tenant name supplies the user name, if there is one.
					dv.RowFilter = "Mandant = '" + zdtMandanten.GetString( "aName" ).Replace( "'", "''" ) + "'";
					System.Data.DataRowCollection drc = dv.ToTable().Rows;
					if( drc.Count > 0 )
						tbUser.Text = drc[0]["User"].ToString();
				}
				catch {}
			}
			else
			{
				tbMandVers.Text = "";
				tbMandBeschr.Text = "";
				statusBar1.Panels[0].Text = "";
				statusBar1.Panels[1].Text = "";
			}
		}

		/// <summary>
		/// Resets the font when the list opens, so the open list is not drawn struck out after a
		/// locked tenant.
		/// </summary>
		private void cobMandant_DropDown( object sender, System.EventArgs e )
		{
			cobMandant.Font = fntMand_On;
		}

		private void Startseite_Load( object sender, System.EventArgs e )
		{
			this.ActiveControl = tbPw;
		}

		/// <summary>
		/// Also called from tbPw_KeyDown. The Enabled check stops a login for a locked tenant or an
		/// empty list. In auto-login mode it only closes the dialog with OK.
		/// </summary>
		private void buOK_Click( object sender, System.EventArgs e )
		{
			if( !buOK.Enabled )
				return;

			if( bStdLogin )
			{
				this.Cursor = Cursors.WaitCursor;

				string mand = zdtMandanten.GetString( "aName" );
				string dbname = zdtMandanten.GetString( "aDbName" );
				string server = zdtMandanten.GetString( "aHostname_IP" );
				uint port = ( uint )zdtMandanten.GetInt32( "Port" );
				string iface = zdtMandanten.GetString( "eInterface" );

				string login = tbUser.Text;
				string pass = tbPw.Text;

				bool SpeichernFlag = true;
				bool FehlerFlag = false;
				Microsoft.Win32.RegistryKey RK1 = null;
				// Loops until a connection succeeds. Each path out of the loop either sets user,
				// returns to the form, starts the updater or exits the process.
				while( user == null )
				{
					try
					{
						this.Cursor = Cursors.WaitCursor;
						user = new Benutzerverwaltung.User( dbname, server, port, iface, login, pass );
					}
					catch( ZephirWrongVersionException ex )
					{
						// A version mismatch from the server: Cancel exits, No returns to the
						// form, and Yes saves the tenant and user and then updates.
						this.Cursor = Cursors.Default;
						DialogResult res = MessageBox.Show( this, Sprachtools.Translate( "Möchten sie ihre ZEPHIR Avenue Version aktualisieren?" ), Sprachtools.Translate( " Falsche ZEPHIR Avenue Version" ),
							MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1 );
						switch( res )
						{
							case DialogResult.Cancel:
								Environment.Exit( 0 );
								break;
							case DialogResult.Yes:
								try
								{
									RK1 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( zp_keyname + "Mandant" );
									StoreMandantName( mand, tbUser.Text, RK1 );
									RK1.Close();
								}
								catch
								{}

								bool bUpdate = true;
								// Aktuellen Mandant anhand DbName+Host+Port suchen. Sollte er nicht gefunden werden, dann wird ein evtl.
								// angegebener externer Mandant angesprungen.
								try
								{
									// Looks for the tenant row matching the database, server, port
									// and interface carried in the exception data, first with the
									// host and then without it. On a match, that row's version
									// goes to UpdaterStarten, which ends the process.
									if( zdtMandanten.LocateEx( new string[] {"aName", "aDbName", "aHostname_IP", "Port", "eInterface"}, new string[]
									{ mand, ex.Data["DbName"].ToString(), ex.Data["Server"].ToString(), ex.Data["Port"].ToString(), ex.Data["Interface"].ToString()} ) )
									{
										bUpdate = false;
										UpdaterStarten( zdtMandanten.GetString( "aZephirVersion" ) );
									}
									else
									{
										if( zdtMandanten.LocateEx( new string[] {"aName", "aDbName", "Port", "eInterface"}, new string[] {mand, ex.Data["DbName"].ToString(), 
																											   ex.Data["Port"].ToString(), ex.Data["Interface"].ToString()} ) )
										{
											bUpdate = false;
											UpdaterStarten( zdtMandanten.GetString( "aZephirVersion" ) );
										}
									}
								}
								catch {}
								// If neither search matched or it threw, UpdateCheck runs on the
								// current row instead.
								if( bUpdate )
									UpdateCheck();

								break;
						}
						return;
					}
					catch( Exception ex )
					{
						try
						{
							// Any partly opened connection is closed before the user chooses,
							// errors ignored.
							if( ( User.Current != null ) && ( User.Current.Datenbankverbindung != null ) ) User.Current.Datenbankverbindung.Close();
						}
						catch
						{}

						this.Cursor = Cursors.Default;
						string MsgStr = null;
						// Exceptions tagged with HelpLink "#1000" show their own message. All
						// others get the generic wrong-name-or-password text.
						if( ( ex.HelpLink != null ) && ( ex.HelpLink == "#1000" ) ) MsgStr = ex.Message;
						if( MsgStr == null ) MsgStr = Sprachtools.Translate( "Die Anmeldung ist fehlgeschlagen.\rBitte überprüfen sie ihren Benutzernamen und ihr Kennwort." );
						MsgStr = MsgStr + "\r\r" + Sprachtools.Translate( "Abbrechen    = Programmende\r\nWiederholen = Zurück zum Startfenster\r\nIgnorieren    = Alternatives Loginfenster" );
						DialogResult result = MessageBox.Show( this, MsgStr, Sprachtools.Translate( " Fehler bei der Anmeldung" ),
							MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button2 );

						// Abort exits, Retry returns to the form with the password box focused,
						// and Ignore (the default branch) opens ConnectionErrorDialog and loops
						// with its values.
						switch( result )
						{
							case DialogResult.Abort:
								Environment.Exit( 0 );
								return;

							case DialogResult.Retry:
								this.Show();
								tbPw.Select();
								return;

							default:
								this.Hide();
								ConnectionErrorDialog Dlg = new ConnectionErrorDialog( ex, "zur Mandanten-Datenbank", server, port,
									login, pass, dbname );

								if( Dlg.ShowDialog() == DialogResult.Cancel )
									Environment.Exit( 0 );

								// An unparsable port becomes 0. SpeichernFlag false and FehlerFlag
								// true mark that the connection may not belong to any listed
								// tenant.
								server = Dlg.Server;
								try{ port = uint.Parse( Dlg.Port );}
								catch{ port = 0;}
								login = Dlg.Login;
								pass = Dlg.Password;
								dbname = Dlg.Database;
								SpeichernFlag = false;
								FehlerFlag = true;

								break;
						}
					}
				}

				// Externen Mandanten erkennen
				if( FehlerFlag )
				{
					// After the alternative dialog, the tenant name is saved only if a row has the
					// same database, host and port. Otherwise the registry keeps the previous
					// tenant.
					zdtMandanten.First();
					while( !zdtMandanten.EOF )
					{
						if( zdtMandanten.GetString( "aDbName" ) == dbname && zdtMandanten.GetString( "aHostname_IP" ) == server && zdtMandanten.GetInt32( "Port" ) == ( int )port )
						{
							mand = zdtMandanten.GetString( "aName" );
							SpeichernFlag = true;
							break;
						}
						zdtMandanten.Next();
					}
				}

				// Speichern
				RK1 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( zp_keyname + "Mandant" );
				// Saves the tenant and user only for a known tenant, but the recent-name list and
				// password flag below are always updated.
				if( SpeichernFlag )
				{
					StoreMandantName( mand, login, RK1 );
				}

				try
				{
					// Keeps at most three recent names with this login first. Example: [a, b, c]
					// with login b becomes [b, a, c], and with login d it stores d, a, b.
					AutoCompleteStringCollection coll = tbUser.AutoCompleteCustomSource;
					ArrayList newcoll = new ArrayList();
					if( coll.Count > 0 ) newcoll.Add( coll[0] );
					if( coll.Count > 1 ) newcoll.Add( coll[1] );
					if( coll.Count > 2 ) newcoll.Add( coll[2] );
					if( newcoll.Contains( login ) ) newcoll.Remove( login );
					newcoll.Insert( 0, login );
					RK1.SetValue( "User1", newcoll.Count > 0 ? newcoll[0] : "" );
					RK1.SetValue( "User2", newcoll.Count > 1 ? newcoll[1] : "" );
					RK1.SetValue( "User3", newcoll.Count > 2 ? newcoll[2] : "" );
				}
				catch{}

				try
				{
					// Only whether a password was used is stored, as 1 or 0. The constructor reads
					// it to choose the initial focus.
					RK1.SetValue( "Password", ( pass != "" ? 1 : 0 ) );
				}
				catch {}
				RK1.Close();

				// For these two login names, the current settings are exported to the .reg file in
				// the startup folder, which Regschlüssel imports on machines that lack them.
				if( ( login == "boss" ) || ( login == "admin" ) )
				{
					string ZeFile = Path.Combine( Application.StartupPath, "zephir.reg" );
					RegUtils.ExportZephirFile( ZeFile );
				}

				this.Cursor = Cursors.Default;
			}

			// Setting DialogResult before Close lets the caller of ShowDialog see OK.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Writes the tenant and user name only when they differ from the stored values. Write
		/// errors are ignored, so saving never blocks the login.
		/// </summary>
		private void StoreMandantName( string MandName, string UserName, Microsoft.Win32.RegistryKey RK_Mand )
		{
			if( MandName != RK_Mand.GetValue( "Mandant", "" ).ToString() )
			{
				try
				{
					RK_Mand.SetValue( "Mandant", MandName );
				}
				catch {}
			}
			if( UserName != RK_Mand.GetValue( "User", "" ).ToString() )
			{
				try
				{
					RK_Mand.SetValue( "User", UserName );
				}
				catch {}
			}
		}

		/// <summary>
		/// Enter in the password box acts like the OK button, but only while it is enabled.
		/// </summary>
		private void tbPw_KeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
		{
			if( e.KeyCode == System.Windows.Forms.Keys.Return && buOK.Enabled )
			{
				buOK_Click( sender, System.EventArgs.Empty );
			}
		}

		/// <summary>
		/// Used by OnLoad to bring the login window to the front.
		/// </summary>
		[DllImport( "USER32.DLL" )]
		private static extern bool SetForegroundWindow( IntPtr hWnd );

		/// <summary>
		/// After a login, records the user name for the connection in Login.xml, updating a
		/// matching row or adding one, and rewrites the file with its schema. Any error is ignored.
		/// </summary>
		private void Startseite_FormClosing( object sender, System.Windows.Forms.FormClosingEventArgs e )
		{
			if( User.Current != null )
			{
				try
				{
					DB_Connection dbCon = User.Current.Datenbankverbindung;
					System.Data.DataView dv = new System.Data.DataView( ds.Tables["Login"] );
					// The match uses tenant name, database, server, port and interface of the live
					// connection, with quotes doubled for the filter syntax.
					dv.RowFilter = string.Format( "Mandant='{0}' AND Database='{1}' AND Server='{2}' AND Port={3} AND Interface='{4}'",
						zdtMandanten.GetString( "aName" ).Replace( "'", "''" ), Convert.ToString( dbCon.Database ).Replace( "'", "''" ),
						Convert.ToString( dbCon.Server ).Replace( "'", "''" ), dbCon.Port, Convert.ToString( dbCon.getIFace ).Replace( "'", "''" ) );
					System.Data.DataRowView row;
					if( dv.Count > 0 )
					{
						row = dv[0];
						if( row["User"].ToString() != tbUser.Text )
							row["User"] = tbUser.Text;
					}
					else
					{
						// A new row takes its values from the tenant row at the current cursor,
						// with the interface upper-cased.
						System.Data.DataRow dr = dt.NewRow();
						dr["Mandant"] = zdtMandanten.GetString( "aName" );
						dr["Database"] = zdtMandanten.GetString( "aDbName" );
						dr["Interface"] = zdtMandanten.GetString( "eInterface" ).ToUpper();
						dr["Server"] = zdtMandanten.GetString( "aHostname_IP" );
						dr["Port"] = zdtMandanten.GetInt32( "Port" );
						dr["User"] = tbUser.Text;
						dt.Rows.Add( dr );
					}
					ds.WriteXml( Application.StartupPath + "\\Login.xml", System.Data.XmlWriteMode.WriteSchema );
				}
				catch {}
			}
		}

		/// <summary>
		/// Enter in the tenant box moves on via Toolkit.Next instead of acting on the dialog.
		/// </summary>
		private void cobMandant_KeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
		{
			if( e.KeyCode == System.Windows.Forms.Keys.Return )
				Toolkit.Next( this );
		}
		#endregion

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Builds the controls and wires the events: OK click, Enter in the password and tenant
		/// boxes, tenant selection and drop-down, Load and FormClosing. The cancel button is the
		/// form's CancelButton with DialogResult Cancel, so Escape or a click closes the dialog
		/// with Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( StartSeite ) );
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
			( ( System.ComponentModel.ISupportInitialize )( this.pictureBox1 ) ).BeginInit();
			( ( System.ComponentModel.ISupportInitialize )( this.statusBarPanel1 ) ).BeginInit();
			( ( System.ComponentModel.ISupportInitialize )( this.statusBarPanel2 ) ).BeginInit();
			this.SuspendLayout();
			// 
			// laDatum
			// 
			this.laDatum.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.laDatum.Location = new System.Drawing.Point( 67, 192 );
			this.laDatum.Name = "laDatum";
			this.laDatum.Size = new System.Drawing.Size( 45, 21 );
			this.laDatum.TabIndex = 0;
			this.laDatum.Text = "Datum";
			this.laDatum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// laBenutzer
			// 
			this.laBenutzer.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.laBenutzer.Location = new System.Drawing.Point( 54, 275 );
			this.laBenutzer.Name = "laBenutzer";
			this.laBenutzer.Size = new System.Drawing.Size( 58, 21 );
			this.laBenutzer.TabIndex = 7;
			this.laBenutzer.Text = "Benutzer";
			this.laBenutzer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// laPasswort
			// 
			this.laPasswort.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.laPasswort.Location = new System.Drawing.Point( 45, 302 );
			this.laPasswort.Name = "laPasswort";
			this.laPasswort.Size = new System.Drawing.Size( 67, 21 );
			this.laPasswort.TabIndex = 9;
			this.laPasswort.Text = "Kennwort";
			this.laPasswort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// laMandant
			// 
			this.laMandant.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.laMandant.Location = new System.Drawing.Point( 54, 219 );
			this.laMandant.Name = "laMandant";
			this.laMandant.Size = new System.Drawing.Size( 58, 23 );
			this.laMandant.TabIndex = 2;
			this.laMandant.Text = "Mandant";
			this.laMandant.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// buOK
			// 
			this.buOK.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.buOK.Location = new System.Drawing.Point( 118, 336 );
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size( 90, 25 );
			this.buOK.TabIndex = 11;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler( this.buOK_Click );
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point( 220, 336 );
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size( 90, 25 );
			this.buAbbrechen.TabIndex = 12;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// tbUser
			// 
			this.tbUser.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.tbUser.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.tbUser.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
			this.tbUser.Location = new System.Drawing.Point( 118, 275 );
			this.tbUser.Name = "tbUser";
			this.tbUser.Size = new System.Drawing.Size( 266, 21 );
			this.tbUser.TabIndex = 8;
			// 
			// tbPw
			// 
			this.tbPw.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.tbPw.Location = new System.Drawing.Point( 118, 302 );
			this.tbPw.Name = "tbPw";
			this.tbPw.Size = new System.Drawing.Size( 266, 21 );
			this.tbPw.TabIndex = 10;
			this.tbPw.UseSystemPasswordChar = true;
			this.tbPw.KeyDown += new System.Windows.Forms.KeyEventHandler( this.tbPw_KeyDown );
			// 
			// cobMandant
			// 
			this.cobMandant.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.cobMandant.BackColor = System.Drawing.SystemColors.Window;
			this.cobMandant.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobMandant.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobMandant.Location = new System.Drawing.Point( 118, 219 );
			this.cobMandant.Name = "cobMandant";
			this.cobMandant.Size = new System.Drawing.Size( 192, 23 );
			this.cobMandant.TabIndex = 3;
			this.cobMandant.SelectedIndexChanged += new System.EventHandler( this.cobMandant_SelectedIndexChanged );
			this.cobMandant.KeyDown += new System.Windows.Forms.KeyEventHandler( this.cobMandant_KeyDown );
			this.cobMandant.DropDown += new System.EventHandler( this.cobMandant_DropDown );
			// 
			// pictureBox1
			// 
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Image = ( ( System.Drawing.Image )( resources.GetObject( "pictureBox1.Image" ) ) );
			this.pictureBox1.Location = new System.Drawing.Point( 2, 2 );
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size( 432, 170 );
			this.pictureBox1.TabIndex = 10;
			this.pictureBox1.TabStop = false;
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point( 0, 374 );
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Panels.AddRange( new System.Windows.Forms.StatusBarPanel[] {
				this.statusBarPanel1,
				this.statusBarPanel2} );
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = new System.Drawing.Size( 436, 22 );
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
			this.tbAktuellesDatum.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.tbAktuellesDatum.BackColor = System.Drawing.Color.FromArgb( ( ( int )( ( ( byte )( 240 ) ) ) ), ( ( int )( ( ( byte )( 246 ) ) ) ), ( ( int )( ( ( byte )( 229 ) ) ) ) );
			this.tbAktuellesDatum.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAktuellesDatum.Location = new System.Drawing.Point( 118, 192 );
			this.tbAktuellesDatum.Name = "tbAktuellesDatum";
			this.tbAktuellesDatum.ReadOnly = true;
			this.tbAktuellesDatum.Size = new System.Drawing.Size( 266, 21 );
			this.tbAktuellesDatum.TabIndex = 1;
			this.tbAktuellesDatum.TabStop = false;
			this.tbAktuellesDatum.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.zephirLabel1.Location = new System.Drawing.Point( 32, 248 );
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size( 80, 21 );
			this.zephirLabel1.TabIndex = 5;
			this.zephirLabel1.Text = "Bezeichnung";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbMandBeschr
			// 
			this.tbMandBeschr.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.tbMandBeschr.BackColor = System.Drawing.Color.FromArgb( ( ( int )( ( ( byte )( 240 ) ) ) ), ( ( int )( ( ( byte )( 246 ) ) ) ), ( ( int )( ( ( byte )( 229 ) ) ) ) );
			this.tbMandBeschr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMandBeschr.Location = new System.Drawing.Point( 118, 248 );
			this.tbMandBeschr.Name = "tbMandBeschr";
			this.tbMandBeschr.ReadOnly = true;
			this.tbMandBeschr.Size = new System.Drawing.Size( 266, 21 );
			this.tbMandBeschr.TabIndex = 6;
			this.tbMandBeschr.TabStop = false;
			// 
			// tbMandVers
			// 
			this.tbMandVers.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.tbMandVers.BackColor = System.Drawing.Color.FromArgb( ( ( int )( ( ( byte )( 240 ) ) ) ), ( ( int )( ( ( byte )( 246 ) ) ) ), ( ( int )( ( ( byte )( 229 ) ) ) ) );
			this.tbMandVers.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMandVers.Location = new System.Drawing.Point( 316, 219 );
			this.tbMandVers.Multiline = true;
			this.tbMandVers.Name = "tbMandVers";
			this.tbMandVers.ReadOnly = true;
			this.tbMandVers.Size = new System.Drawing.Size( 68, 23 );
			this.tbMandVers.TabIndex = 4;
			this.tbMandVers.TabStop = false;
			this.tbMandVers.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// StartSeite
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size( 6, 14 );
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size( 436, 396 );
			this.Controls.Add( this.tbMandVers );
			this.Controls.Add( this.tbMandBeschr );
			this.Controls.Add( this.zephirLabel1 );
			this.Controls.Add( this.tbAktuellesDatum );
			this.Controls.Add( this.statusBar1 );
			this.Controls.Add( this.pictureBox1 );
			this.Controls.Add( this.tbUser );
			this.Controls.Add( this.tbPw );
			this.Controls.Add( this.cobMandant );
			this.Controls.Add( this.buOK );
			this.Controls.Add( this.buAbbrechen );
			this.Controls.Add( this.laMandant );
			this.Controls.Add( this.laPasswort );
			this.Controls.Add( this.laBenutzer );
			this.Controls.Add( this.laDatum );
			this.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ( ( byte )( 0 ) ) );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ( ( System.Drawing.Icon )( resources.GetObject( "$this.Icon" ) ) );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StartSeite";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Anmeldung";
			this.Load += new System.EventHandler( this.Startseite_Load );
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.Startseite_FormClosing );
			( ( System.ComponentModel.ISupportInitialize )( this.pictureBox1 ) ).EndInit();
			( ( System.ComponentModel.ISupportInitialize )( this.statusBarPanel1 ) ).EndInit();
			( ( System.ComponentModel.ISupportInitialize )( this.statusBarPanel2 ) ).EndInit();
			this.ResumeLayout( false );
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Registry helpers: a root-key lookup, a read with a default, and an export and import of
		/// the settings in the text .reg format.
		/// </summary>
		public class RegUtils
		{
			/// <summary>
			/// Maps the enum to the matching Registry root. A value outside the enum leaves null.
			/// </summary>
			private static Microsoft.Win32.RegistryKey GetRegistryRootKey( RegistryRootKeys rootKey )
			{
				Microsoft.Win32.RegistryKey registyRootKey = null;

				switch( rootKey )
				{
					case RegistryRootKeys.HKEY_CLASSES_ROOT:
						registyRootKey = Microsoft.Win32.Registry.ClassesRoot;
						break;
					case RegistryRootKeys.HKEY_CURRENT_CONFIG:
						registyRootKey = Microsoft.Win32.Registry.CurrentConfig;
						break;
					case RegistryRootKeys.HKEY_CURRENT_USER:
						registyRootKey = Microsoft.Win32.Registry.CurrentUser;
						break;
					case RegistryRootKeys.HKEY_DYN_DATA:
						registyRootKey = Microsoft.Win32.Registry.DynData;
						break;
					case RegistryRootKeys.HKEY_LOCAL_MACHINE:
						registyRootKey = Microsoft.Win32.Registry.LocalMachine;
						break;
					case RegistryRootKeys.HKEY_PERFORMANCE_DATA:
						registyRootKey = Microsoft.Win32.Registry.PerformanceData;
						break;
					case RegistryRootKeys.HKEY_USERS:
						registyRootKey = Microsoft.Win32.Registry.Users;
						break;
				}


				return registyRootKey;
			}

			//Mit diese Methode werte auszulesen
			public static object ReadValue( RegistryRootKeys rootKey, string keyPath, string valueName, object defaultValue )
			{
				Microsoft.Win32.RegistryKey registyRootKey = GetRegistryRootKey( rootKey );
				// OpenSubKey returns null for a missing path, and then the caller's default is
				// returned unchanged.
				using( Microsoft.Win32.RegistryKey registryKey = registyRootKey.OpenSubKey( keyPath ) )
				{
					object retVal = defaultValue;

					if( registryKey != null )
					{
						retVal = registryKey.GetValue( valueName, defaultValue );
					}

					return retVal;
				}
			}

			//Standardzephirschlüssel EXPORT
			public static bool ExportZephirFile( string Filename )
			{
				// Schreibschutz der Datei entfernen
				try
				{
					// The read-only attribute is cleared first, so the overwrite below can
					// succeed. A failure here is ignored, and the write then reports it.
					if( File.Exists( Filename ) )
						File.SetAttributes( Filename, FileAttributes.Normal );
				}
				catch {}

				Microsoft.Win32.RegistryKey RK1 = null;
				StreamWriter swFile = null;
				try
				{
					swFile = new StreamWriter( Filename, false, System.Text.Encoding.Default );
					swFile.WriteLine( "Windows Registry Editor Version 5.00" );
					swFile.WriteLine();

					RK1 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( zp_keyname );
					// TrimEnd drops the trailing backslash of the base path for the section
					// header. The subkey sections append to it directly.
					swFile.WriteLine( "[HKEY_CURRENT_USER\\" + zp_keyname.TrimEnd( '\\' ) + ']' );
					swFile.Write( "\"User\"=" );
					// A missing User, Port, Database, Interface or Server value makes ToString
					// throw. The catch then shows the message and returns false.
					swFile.WriteLine( "\"" + RK1.GetValue( "User" ).ToString() + "\"" );
					// Password and StationKey are always written empty, and Mandant is blanked in
					// its section, so the file carries only the connection settings.
					swFile.WriteLine( "\"Password\"=\"\"" );
					swFile.Write( "\"Port\"=" );
					swFile.WriteLine( "\"" + RK1.GetValue( "Port" ).ToString() + "\"" );
					swFile.Write( "\"Database\"=" );
					swFile.WriteLine( "\"" + RK1.GetValue( "Database" ).ToString() + "\"" );
					swFile.Write( "\"Interface\"=" );
					swFile.WriteLine( "\"" + RK1.GetValue( "Interface" ).ToString() + "\"" );
					swFile.Write( "\"Server\"=" );
					swFile.WriteLine( "\"" + RK1.GetValue( "Server" ).ToString() + "\"" );
					swFile.WriteLine( "\"StationKey\"=\"\"" );
					swFile.WriteLine();
					RK1.Close();

					swFile.WriteLine( "[HKEY_CURRENT_USER\\" + zp_keyname + "Mandant]" );
					swFile.WriteLine( "\"Mandant\"=\"\"" );
					swFile.WriteLine();

					RK1 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( zp_keyname + "MySQL_Direct" );
					swFile.WriteLine( "[HKEY_CURRENT_USER\\" + zp_keyname + "MySQL_Direct]" );
					swFile.Write( "\"Option\"=dword:" );
					// Option is written as an eight-digit hex dword, e.g. 3 becomes
					// dword:00000003, the form ImportFile parses back.
					swFile.WriteLine( Convert.ToUInt32( RK1.GetValue( "Option", 0 ) ).ToString( "X8" ) );

					swFile.WriteLine( "\"Compress\"=\"\"" );
					swFile.WriteLine( "\"Connection Timeout\"=dword:0000003c" );
					swFile.WriteLine( "\"CR_Driver\"=\"MySQL ODBC 3.51 Driver\"" );
					swFile.WriteLine();

					// The exported file always turns the update check on.
					swFile.WriteLine( "[HKEY_CURRENT_USER\\" + zp_keyname + "Updater]" );
					swFile.WriteLine( "\"Aktiv\"=dword:00000001" );

					// The finally block closes the key and the writer, so the file is flushed
					// after return.
					return true;
				}
				catch( Exception ex )
				{
					MessageBox.Show( "Fehler beim Schreiben der Datei 'zephir.reg'\r\n" + ex.Message );
					return false;
				}
				finally
				{
					if( RK1 != null ) RK1.Close();
					if( swFile != null ) swFile.Close();
				}
			}

			//Zephir Registrierdatei IMPORT (ähnlich dem Eintragsmanager)
			public static bool ImportFile( string Filename )
			{
				Microsoft.Win32.RegistryKey MyKey = null;
				StreamReader srFile = null;

				// A missing file is reported and returns false, and the caller then goes on with
				// whatever the registry holds.
				if( !File.Exists( Filename ) )
				{
					MessageBox.Show( "Die Datei '" + Filename + "' wurde nicht gefunden!" );
					return false;
				}

				try
				{
					// Reads line by line. A section line chooses the target key, and value lines
					// in a section are written to it.
					srFile = new StreamReader( Filename, System.Text.Encoding.Default );
					while( !srFile.EndOfStream )
					{
						string linedata = srFile.ReadLine().Trim();
						if( linedata.StartsWith( "[HKEY_CURRENT_USER" ) )
						{
							// "[HKEY_CURRENT_USER" has 18 characters, so Substring(19) also skips
							// the backslash. "[HKEY_CURRENT_USER\Software\X\Mandant]" gives
							// "Software\X\Mandant".
							linedata = linedata.Substring( 19 ).Replace( "]", "" );
							if( MyKey != null ) MyKey.Close();
							MyKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( linedata );
						}
						else if( linedata.StartsWith( "[HKEY_" ) )
						{
							// Sections of any other hive close the current key, so their values
							// are skipped.
							if( MyKey != null ) { MyKey.Close(); MyKey = null; }
						}
						else if( MyKey != null )
						{
							if( linedata.StartsWith( "\"" ) )
							{
								string[] dummy;
								dummy = linedata.Split( new char[]{'='} );
								// Lines split on '=' are used only with exactly two parts, so a
								// value containing '=' is skipped.
								if( dummy.Length == 2 )
								{
									dummy[0] = dummy[0].Replace( "\"", "" );
									// StationKey is always imported as an empty string, whatever
									// the file holds.
									if( String.Compare( dummy[0], "StationKey", true ) == 0 ) dummy[1] = "\"\"";
									// "dword:0000000a" is parsed as hex to the uint 10, and a
									// quoted value is stored as a string without its quotes. Other
									// value types are ignored.
									if( dummy[1].StartsWith( "dword:", StringComparison.OrdinalIgnoreCase ) )
										MyKey.SetValue( dummy[0], Convert.ToUInt32( dummy[1].Substring( 6 ), 16 ) );
									else if ( dummy[1].StartsWith( "\"" ) )
										MyKey.SetValue( dummy[0], dummy[1].Replace( "\"", "" ) );
								}
							}
						}
					}

					// True means the whole file was read. A bad hex number or a registry error
					// instead shows a message and returns false, keeping the values set before it.
					return true;
				}
				catch( Exception ex )
				{
					MessageBox.Show( "Fehler in der Datei 'zephir.reg'.\r\r" + ex.Message );
					return false;
				}
				finally
				{
					if( MyKey != null ) MyKey.Close();
					if( srFile != null ) srFile.Close();
				}
			}

			/// <summary>
			/// Here are the registry root keys we currently support
			/// </summary>
			public enum RegistryRootKeys
			{
				/// <summary>
				/// The values default to 0 through 6 in this order, and GetRegistryRootKey switches
				/// on them.
				/// </summary>
				HKEY_CLASSES_ROOT,
				HKEY_CURRENT_CONFIG,
				HKEY_CURRENT_USER,
				HKEY_DYN_DATA,
				HKEY_LOCAL_MACHINE,
				HKEY_PERFORMANCE_DATA,
				HKEY_USERS
			}
		}
	}
}
