using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Mainproject
{
	/// <summary>
	/// Start of the program. The main window (Fenvito.MainWindow, the pieces of 030_Mainproject and
	/// 006_Fenvito) runs the login itself: its constructor (User, DEMO) reads the command line (-u -p -h -P
	/// -i -m -S -O -L), logs in automatically or shows the login (Fenvito.StartSeite) and then sets the
	/// window up for the logged-in user. The login sets MainWindow.ClientVersion, so it is built together
	/// with the main window (-p:Hauptfenster=true defines HAUPTFENSTER); there the start creates it directly.
	/// While the main window is not part of the build, this start finds it missing and says so.
	/// </summary>
	internal static class Program
	{
		/// <summary>
		/// Full name of the main window class.
		/// </summary>
		private const string Hauptfenster = "Fenvito.MainWindow";

		[STAThread]
		private static void Main( string[] args )
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault( false );

			Form hauptfenster;
#if HAUPTFENSTER
			// Without a user the constructor logs in; DEMO false is the full (not the demo) program.
			hauptfenster = new Fenvito.MainWindow( null, false );
#else
			Type typ = typeof( Program ).Assembly.GetType( Hauptfenster, false );
			if( typ == null )
			{
				Trace.WriteLine( Hauptfenster + " is not part of this build", "Mainproject" );
				MessageBox.Show( "Das Hauptfenster (" + Hauptfenster + ") ist in diesem Programm noch nicht enthalten.\r\nDas Programm wird beendet.",
					"Mainproject", MessageBoxButtons.OK, MessageBoxIcon.Stop );
				return;
			}

			try
			{
				// Without a user the constructor logs in; DEMO false is the full (not the demo) program.
				hauptfenster = (Form)Activator.CreateInstance( typ, new object[] { null, false } );
			}
			catch( TargetInvocationException ex )
			{
				Trace.WriteLine( ex.InnerException, "Mainproject" );
				MessageBox.Show( ex.InnerException.Message, "Mainproject", MessageBoxButtons.OK, MessageBoxIcon.Stop );
				return;
			}
#endif

			// A cancelled login leaves no current user: then the program ends here.
			if( User.Current == null || hauptfenster.IsDisposed )
				return;
			Application.Run( hauptfenster );
		}
	}
}
