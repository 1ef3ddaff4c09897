using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Zeile unter einer Suchliste, die das Ergebnis der Suche nennt (z.B. "12 Treffer").
	/// </summary>
	public class SuchergebnisLabel : Label
	{
		public SuchergebnisLabel()
		{
			TextAlign = ContentAlignment.MiddleLeft;
			AutoEllipsis = true;
			ForeColor = SystemColors.GrayText;
		}

		/// <summary>
		/// Setzt den Text für die Anzahl der gefundenen Datensätze.
		/// </summary>
		public void SetAnzahl(int anzahl)
		{
			Text = anzahl == 1 ? Texte.T("1 Datensatz gefunden") : string.Format(Texte.T("{0} Datensätze gefunden"), anzahl);
		}
	}
}
