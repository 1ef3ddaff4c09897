using System;
using System.Windows.Forms;

namespace Mainproject
{
	/// <summary>
	/// Start of the program. The login (StartSeite) and the main window join here once they are in the build.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main( string[] args )
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault( false );
		}
	}
}
