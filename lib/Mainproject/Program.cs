using System;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Mainproject
{
	/// <summary>
	/// Start of the program. The main window (Fenvito.MainWindow, the pieces of 030_Mainproject and
	/// 006_Fenvito) runs the login itself: its constructor (User, DEMO) reads the command line (-u -p -h -P
	/// -i -m -S -O -L), logs in automatically or shows the login (Fenvito.StartSeite) and then sets the
	/// window up for the logged-in user.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main( string[] args )
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault( false );
			// Greyed drop-down lists show their value in GrayText, as on .NET (see ZephirComboBox).
			WindowsControlLibrary.BaseControls.ZephirComboBox.DeaktivierteAuswahlLesbar();
			// Keys without a key code (Mono's Windows key) start no action (see ZephirTastenBelegung).
			WindowsControlLibrary.Misc.ZephirTastenBelegung.TastenOhneCodeVerwerfen();
			// A letter typed into Mono's message box that none of its buttons has ends nothing (see ZephirTastenBelegung).
			WindowsControlLibrary.Misc.ZephirTastenBelegung.MeldungsBuchstabenOhneKnopfVerwerfen();

			// Without a user the constructor logs in; DEMO false is the full (not the demo) program.
			Form hauptfenster = new Fenvito.MainWindow( null, false );

			// A cancelled login leaves no current user: then the program ends here.
			if( User.Current == null || hauptfenster.IsDisposed )
				return;
			// Mono's loop runs a key's own action (a form's ProcessCmdKey or ProcessDialogKey, Enter on a button, a tool
			// strip's drop-down by keyboard) outside the window procedure's catch: an error thrown there left Application.Run
			// and ended the program. .NET hands it to Application.ThreadException, as a click's error; so does this loop, and
			// the main window runs on.
			while( true )
			{
				try
				{
					Application.Run( hauptfenster );
					return;
				}
				catch( Exception ex ) when( !hauptfenster.IsDisposed )
				{
					Application.OnThreadException( ex );
				}
			}
		}
	}
}
