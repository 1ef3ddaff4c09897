using System.Drawing.Printing;
using System.Security;
using System.Security.Permissions;

namespace CRXI_PrintLib
{
	/// <summary>
	/// Die Berechtigungen, die der Druck am Spooler vorbei (ZPrintController) verlangt oder zusichert:
	/// Drucken in den drei Stufen von PrintingPermission, nicht verwalteter Code, und beides zusammen.
	/// </summary>
	internal static class IntSecurity
	{
		/// <summary>Drucken nur über einen eingeschränkten Dialog.</summary>
		internal static readonly CodeAccessPermission SafePrinting = new PrintingPermission(PrintingPermissionLevel.SafePrinting);

		/// <summary>Drucken auf dem Standarddrucker.</summary>
		internal static readonly CodeAccessPermission DefaultPrinting = new PrintingPermission(PrintingPermissionLevel.DefaultPrinting);

		/// <summary>Drucken auf jedem installierten Drucker.</summary>
		internal static readonly CodeAccessPermission AllPrinting = new PrintingPermission(PrintingPermissionLevel.AllPrinting);

		/// <summary>Aufruf nicht verwalteten Codes (die Spooler-Funktionen in PrinterSupport).</summary>
		internal static readonly CodeAccessPermission UnmanagedCode = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);

		/// <summary>
		/// Drucken auf jedem Drucker und nicht verwalteter Code zusammen (bei jedem Zugriff ein neuer Satz,
		/// da Assert/Demand ihn nicht verändern dürfen).
		/// </summary>
		internal static PermissionSet AllPrintingAndUnmanagedCode
		{
			get
			{
				PermissionSet satz = new PermissionSet(PermissionState.None);
				satz.AddPermission(AllPrinting.Copy());
				satz.AddPermission(UnmanagedCode.Copy());
				return satz;
			}
		}

		/// <summary>
		/// Ob der Aufrufer die Berechtigung hat (Demand wirft keine SecurityException).
		/// </summary>
		internal static bool HasPermission(CodeAccessPermission Berechtigung)
		{
			try {
				Berechtigung.Demand();
				return true;
			}
			catch (SecurityException) {
				return false;
			}
		}
	}
}
