using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Hilfen für Masken und Dialoge.
	/// </summary>
	public static class FenvitoDialogHelper
	{
		/// <summary>
		/// Sperrt (editierbar false) oder öffnet die Felder des Bereichs; gesperrt nennt der Hinweis über dem Bereich und
		/// jedem seiner Felder den Grund (z. B. das fehlende Zusatzmodul), geöffnet ist er weg.
		/// </summary>
		public static void SetEditable(Control Bereich, bool Editierbar, ToolTip Hinweis, string Beschreibung)
		{
			foreach (Control c in Bereich.Controls)
			{
				c.Enabled = Editierbar;
				if (Hinweis != null)
					Hinweis.SetToolTip(c, Editierbar ? null : Beschreibung);
			}
			if (Hinweis != null)
				Hinweis.SetToolTip(Bereich, Editierbar ? null : Beschreibung);
		}
	}
}
