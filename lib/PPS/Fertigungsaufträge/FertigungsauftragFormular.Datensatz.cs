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
	}
}
