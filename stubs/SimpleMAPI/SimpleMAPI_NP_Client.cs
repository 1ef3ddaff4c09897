// Stand-in for SimpleMAPI_NP_Client, the client of the program's Simple MAPI mail helper (a separate
// process the mail dialogs talk to; no registry serves it). Only the member the main window uses when it
// closes: Terminate, which ends the connection to the helper. The stand-in opens no helper, so there is
// nothing to end.
namespace Fenvito.Mailing
{
	public static class SimpleMAPI_NP_Client
	{
		/// <summary>
		/// Beendet die Verbindung zum Mail-Hilfsprozess (hier ist keine offen).
		/// </summary>
		public static void Terminate()
		{
		}
	}
}
