using System.IO;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary.Base.Helper;

namespace WindowsControlLibrary.Globalization
{
	/// <summary>
	/// Die Hilfe der Masken: das Handbuch eines Kapitels (HandBuchTyp) ist eine HTML-Hilfe-Datei im Ordner "Hilfe"
	/// des Programms (Hilfe/&lt;Kapitel&gt;.chm); eine Maske öffnet es bei ihrer Sprungmarke (dem Stichwort). Die
	/// Handbuch-Autoren lassen sich mit Strg+Q Maske und Sprungmarke anzeigen (SprungMarkenTest).
	/// </summary>
	public static class HilfeToolkit
	{
		public static void HilfeForm(Control Besitzer, string Sprungmarke)
		{
			HilfeForm(Besitzer, HandBuchTyp.Haupthilfe, Sprungmarke);
		}

		/// <summary>Öffnet das Handbuch des Kapitels bei der Sprungmarke (leer: am Anfang).</summary>
		public static void HilfeForm(Control Besitzer, HandBuchTyp Kapitel, string Sprungmarke)
		{
			string datei = Handbuch(Kapitel);
			if (!File.Exists(datei))
			{
				MessageBox.Show(Besitzer, Sprachtools.Translate("Das Handbuch '{0}' ist nicht installiert.", Kapitel.ToString()), Sprachtools.S_Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			string marke = SprungmarkeAufräumen(Sprungmarke);
			if (marke == "")
				Help.ShowHelp(Besitzer, datei);
			else
				Help.ShowHelp(Besitzer, datei, HelpNavigator.KeywordIndex, marke);
		}

		public static void SprungMarkenTest(string Maske, string Sprungmarke)
		{
			SprungMarkenTest(HandBuchTyp.Haupthilfe, Maske, Sprungmarke);
		}

		/// <summary>Zeigt Kapitel, Maske und Sprungmarke, unter denen die Maske ihre Hilfe sucht.</summary>
		public static void SprungMarkenTest(HandBuchTyp Kapitel, string Maske, string Sprungmarke)
		{
			MessageBox.Show(Sprachtools.Translate("Handbuch: {0}\r\nMaske: {1}\r\nSprungmarke: {2}", Kapitel.ToString(), Maske, SprungmarkeAufräumen(Sprungmarke)), Sprachtools.S_Information);
		}

		/// <summary>Die Sprungmarke, wie das Handbuch sie führt: klein, ohne Leer- und Sonderzeichen.</summary>
		public static string SprungmarkeAufräumen(string Sprungmarke)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in (Sprungmarke ?? "").Trim().ToLowerInvariant())
				if (char.IsLetterOrDigit(c) || c == '_')
					sb.Append(c);
			return sb.ToString();
		}

		/// <summary>Die Datei des Handbuchs eines Kapitels.</summary>
		public static string Handbuch(HandBuchTyp Kapitel)
		{
			return Path.Combine(Path.Combine(Application.StartupPath, "Hilfe"), Kapitel.ToString() + ".chm");
		}
	}
}
