using System;
using System.Text;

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
			StringBuilder text = new StringBuilder();
			for (Exception a = e; a != null; a = a.InnerException)
			{
				if (a != e)
					text.AppendLine().AppendLine("Innere Ausnahme:");
				text.AppendLine(a.GetType().FullName + ": " + a.Message);
				if (a.StackTrace != null)
					text.AppendLine(a.StackTrace);
			}
			return text.ToString();
		}
	}
}
