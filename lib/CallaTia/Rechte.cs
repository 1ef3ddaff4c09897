using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace CallaTia
{
	/// <summary>
	/// Die Verwaltungsrechte (Access) eines Benutzers, dazu die Meldung bei fehlenden Rechten.
	/// </summary>
	public class Rechte
	{
		private readonly int erlaubt;

		/// <summary>
		/// Rechte aus den Bits der erlaubten Zugriffe (user.Rechte_UsrGrpMnd).
		/// </summary>
		public Rechte(int Erlaubt)
		{
			erlaubt = Erlaubt;
		}

		/// <summary>
		/// true, wenn der Zugriff erlaubt ist.
		/// </summary>
		public bool Permission(Access Zugriff)
		{
			return (erlaubt & (int)Zugriff) == (int)Zugriff;
		}

		/// <summary>
		/// Meldet dem Benutzer, dass ihm ein Recht fehlt (Text meist aus einer SecurityException).
		/// </summary>
		public static void SecurityMsgBox(string Meldung)
		{
			string text = string.IsNullOrEmpty(Meldung) ? Sprachtools.Translate("Sie haben nicht die nötigen Rechte für diese Funktion.") : Meldung;
			MessageBox.Show(text, Sprachtools.S_ZEPHIR_Sicherheit, MessageBoxButtons.OK, MessageBoxIcon.Stop);
		}
	}
}
