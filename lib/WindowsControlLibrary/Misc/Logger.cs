using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// Das Protokoll des Programms: Meldungen und abgefangene Ausnahmen, die der Benutzer nicht
	/// sehen soll, werden mit Uhrzeit in die Tagesdatei "Fenvito_JJJJMMTT.log" im Ordner
	/// LogVerzeichnis geschrieben und an Trace gegeben. Das Protokollieren selbst wirft nie.
	/// </summary>
	public static class Logger
	{
		private static readonly object sperre = new object();
		private static string logVerzeichnis;

		/// <summary>
		/// Der Ordner der Protokolldateien (Voreinstellung: "Fenvito\Log" unter den lokalen
		/// Anwendungsdaten des Benutzers).
		/// </summary>
		public static string LogVerzeichnis
		{
			get
			{
				if (string.IsNullOrEmpty(logVerzeichnis))
				{
					string basis = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
					if (string.IsNullOrEmpty(basis))
						basis = Path.GetTempPath();
					logVerzeichnis = Path.Combine(Path.Combine(basis, "Fenvito"), "Log");
				}
				return logVerzeichnis;
			}
			set { logVerzeichnis = value; }
		}

		/// <summary>
		/// Die Datei, in die heute geschrieben wird.
		/// </summary>
		public static string LogDatei
		{
			get { return Path.Combine(LogVerzeichnis, "Fenvito_" + DateTime.Now.ToString("yyyyMMdd") + ".log"); }
		}

		/// <summary>
		/// Schreibt eine Meldung ins Protokoll.
		/// </summary>
		public static void Log(string meldung)
		{
			Log(meldung, false);
		}

		/// <summary>
		/// Schreibt eine Meldung ins Protokoll; "fehler" kennzeichnet sie als Fehler.
		/// </summary>
		public static void Log(string meldung, bool fehler)
		{
			string zeile = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + (fehler ? " FEHLER " : " ") + (meldung ?? "");
			if (fehler)
				Trace.TraceError(meldung ?? "");
			else
				Trace.WriteLine(meldung ?? "");
			lock (sperre)
			{
				try
				{
					Directory.CreateDirectory(LogVerzeichnis);
					File.AppendAllText(LogDatei, zeile + Environment.NewLine, Encoding.UTF8);
				}
				catch (IOException)
				{
					// Das Protokoll ist nicht beschreibbar (Datei gesperrt, Platte voll): die
					// Meldung steht dann nur im Trace.
				}
				catch (UnauthorizedAccessException)
				{
				}
			}
		}

		/// <summary>
		/// Schreibt eine Ausnahme (mit Stapel und inneren Ausnahmen) als Fehler ins Protokoll.
		/// </summary>
		public static void Log(Exception ausnahme)
		{
			if (ausnahme == null)
				return;
			Log(ausnahme.ToString(), true);
		}
	}
}
