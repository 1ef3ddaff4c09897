using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace PPS.Fertigungsaufträge
{
	public partial class FertigungsauftragFormular
	{
		/// <summary>
		/// Das Suchpanel der Maske (die Liste der Fertigungsaufträge).
		/// </summary>
		private SuchPanel MySuchPanel
		{
			get { return ucSuchPanel; }
		}

		/// <summary>
		/// Übersetzt einen Text der Maske in die Sprache des Benutzers.
		/// </summary>
		private static string Lang(string text)
		{
			return Sprachtools.Translate(text);
		}

		/// <summary>Wie Lang(text), die Platzhalter {0}, {1}, … durch die Werte ersetzt.</summary>
		private static string Lang(string text, params object[] Variablen)
		{
			return Sprachtools.Translate(text, Variablen);
		}
	}
}
