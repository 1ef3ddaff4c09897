using System;

namespace WindowsControlLibrary.BugReporterDialoge
{
	/// <summary>
	/// Zeigt eine nicht behandelte Ausnahme des Programms; die Zusatzinformation (z.B. die Zahl der belegten
	/// Fenster-Handles) steht bei den Details. Das Programm läuft danach weiter.
	/// </summary>
	public class InternalErrorDialog : ErrorDialog
	{
		public InternalErrorDialog(Exception ausnahme, string zusatzInfo)
			: base(ausnahme, "Interner Fehler", "Im Programm ist ein unerwarteter Fehler aufgetreten:\r\n" + (ausnahme == null ? "" : ausnahme.Message))
		{
			ExitOnButtonClick = false;
			if (!string.IsNullOrEmpty(zusatzInfo))
				tbDetails.Text = zusatzInfo + "\r\n\r\n" + tbDetails.Text;
		}
	}
}
