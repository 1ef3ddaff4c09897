using System;

namespace WindowsControlLibrary.BugReporterDialoge
{
	/// <summary>
	/// Der Text einer Ausnahme für die Fehlermeldung an den Anwender: Art, Meldung und Aufrufliste, dann die
	/// inneren Ausnahmen ebenso.
	/// </summary>
	public static class BugReporter
	{
		public static string GetExceptionInfo(Exception e)
		{
			return ErrorDialog.Details(e);
		}
	}
}
