using System.IO;
using System.Text;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Hilfen für Dateien.
	/// </summary>
	public static class FileSupport
	{
		/// <summary>
		/// Der Text als Dateiname: jedes Zeichen, das in Dateinamen nicht stehen darf, wird durch Ersatz ersetzt.
		/// </summary>
		public static string GetValidFilename(string Name, char Ersatz)
		{
			StringBuilder sb = new StringBuilder(Name ?? "");
			foreach (char c in Path.GetInvalidFileNameChars())
				sb.Replace(c, Ersatz);
			// unter Windows verbotene Zeichen auch hier ersetzen, damit Namen überall gleich sind
			foreach (char c in "\\/:*?\"<>|")
				sb.Replace(c, Ersatz);
			return sb.ToString();
		}
	}
}
