using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace FormularModul
{
	/// <summary>
	/// Die Mitglieder, die die ältere Fassung von KernelBase (026_FormularModul/src/FormularModul/CRXI_R2/KernelBase.cs)
	/// führt und die ihre Aufrufer hier brauchen: die Höchstzahl der Exemplare (FormularDruck) und die Druckernamen
	/// in Terminalserver-Sitzungen (Schnelldruck-Einrichtung).
	/// </summary>
	public abstract partial class KernelBase
	{
		public static short MaxCopies = 100;

		public static string term = Sprachtools.Translate(" (umgeleitet ");

		static int sessionID = -1;

		/// <summary>
		/// Die Sitzung des Programms auf einem Terminalserver (einmal ermittelt); außerhalb einer solchen
		/// Sitzung oder im Fehlerfall 0.
		/// </summary>
		public static int GetSessionID()
		{
			if (sessionID == -1)
			{
				if (SystemInformation.TerminalServerSession)
				{
					try
					{
						sessionID = System.Diagnostics.Process.GetCurrentProcess().SessionId;
					}
					catch (Exception exc)
					{
						sessionID = 0;
						System.Diagnostics.Trace.WriteLine(exc.Message, "GetSessionID");
					}
				}
				else
					sessionID = 0;
			}
			return sessionID;
		}

		/// <summary>
		/// Ein durchgereichter Drucker ("Laser (umgeleitet 2)") heißt in der eigenen Sitzung so, wenn es ihn dort
		/// gibt, sonst ohne den Zusatz ("Laser").
		/// </summary>
		public static string PrinterNameTerminal(int SessionID, string PrinterName)
		{
			string name = PrinterName.Trim();
			int p = name.IndexOf(term);
			if (p > -1)
			{
				name = name.Substring(0, p).Trim();
				if (SessionID != 0)
				{
					string terminalName = name + term + SessionID.ToString() + ")";
					PrinterSettings ps = new PrinterSettings();
					ps.PrinterName = terminalName;
					if (ps.IsValid)
						name = terminalName;
				}
			}
			return name;
		}
	}
}
