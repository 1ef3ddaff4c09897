using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using WindowsControlLibrary.Globalization;

namespace Fenvito.RegistryHelper
{
	/// <summary>
	/// Dienste > Registry Exportieren: schreibt die Einstellungen des Programms (HKCU\Software\Valnefen\ZEPHIR mit
	/// allen Unterschlüsseln) in eine .reg-Datei, die sich auf einem anderen Rechner wieder einlesen lässt.
	/// </summary>
	public class RegistryHelper
	{
		public const string Schlüssel = @"Software\Valnefen\ZEPHIR";

		/// <summary>Fragt nach der Zieldatei und exportiert die Einstellungen dorthin.</summary>
		public void Regkopieren()
		{
			using (SaveFileDialog dlg = new SaveFileDialog { Filter = "Registry (*.reg)|*.reg", FileName = "zephir.reg" })
			{
				if (dlg.ShowDialog() != DialogResult.OK)
					return;
				Exportieren(dlg.FileName);
				MessageBox.Show(Sprachtools.Translate("Die Einstellungen wurden exportiert."), "Registry", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>Schreibt die Einstellungen als .reg-Datei (REGEDIT4, Zeichensatz des Systems).</summary>
		public void Exportieren(string Datei)
		{
			StringBuilder sb = new StringBuilder("REGEDIT4\r\n");
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Schlüssel))
				if (key != null)
					Schreiben(sb, key, @"HKEY_CURRENT_USER\" + Schlüssel);
			File.WriteAllText(Datei, sb.ToString(), Encoding.Default);
		}

		private static void Schreiben(StringBuilder sb, RegistryKey key, string pfad)
		{
			sb.Append("\r\n[").Append(pfad).Append("]\r\n");
			foreach (string name in key.GetValueNames())
			{
				object wert = key.GetValue(name);
				sb.Append(name == "" ? "@" : "\"" + Text(name) + "\"").Append('=');
				if (wert is int)
					sb.Append("dword:").Append(((int)wert).ToString("x8"));
				else if (wert is byte[])
					sb.Append("hex:").Append(BitConverter.ToString((byte[])wert).Replace('-', ',').ToLowerInvariant());
				else
					sb.Append('"').Append(Text(Convert.ToString(wert))).Append('"');
				sb.Append("\r\n");
			}
			foreach (string unter in key.GetSubKeyNames())
				using (RegistryKey sub = key.OpenSubKey(unter))
					if (sub != null)
						Schreiben(sb, sub, pfad + "\\" + unter);
		}

		private static string Text(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\"", "\\\"");
		}
	}
}
