using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace WindowsControlLibrary.Globalization
{
	/// <summary>
	/// Übersetzt die (deutschen) Texte des Programms in die Sprache des angemeldeten Benutzers.
	/// Die Übersetzungen kommen aus der Mandantendatenbank (stringkey/sprachstring); sie werden
	/// beim Laden einer Sprache (siehe Sprachtools.Sprache.cs) als Tabelle übergeben. Ohne geladene
	/// Sprache, und für jeden Text ohne Übersetzung, bleibt der deutsche Text stehen.
	/// Die Übersetzer von CalteTra.Sprachtools und DatabaseLibrary.Misc.Sprachtools2 werden auf
	/// diese Klasse gesetzt, so dass die Lizenz- und Datenbankbibliothek dieselben Texte liefern.
	/// </summary>
	public static partial class Sprachtools
	{
		/// <summary>
		/// Zeichen an der zweiten Stelle eines Schlüssels, der nicht aus einem Text erzeugt wurde.
		/// </summary>
		public const char pilcrow = '¶';

		private static readonly object sperre = new object();

		/// <summary>Texte der Benutzersprache: Schlüssel bzw. deutscher Text -> Übersetzung.</summary>
		private static Dictionary<string, string> benutzerTexte;

		/// <summary>Texte der gerade gesetzten Sprache (Setze_Sprache), sonst die der Benutzersprache.</summary>
		private static Dictionary<string, string> aktiveTexte;

		static Sprachtools()
		{
			ÜbersetzerSetzen();
		}

		/// <summary>
		/// Hängt die Übersetzer der Lizenz- und Datenbankbibliothek an diese Klasse.
		/// </summary>
		internal static void ÜbersetzerSetzen()
		{
			CalteTra.Sprachtools.translateDelegate = Translate;
			CalteTra.Sprachtools.translateVarDelegate = TranslateVar;
			CalteTra.Sprachtools.translateParamDelegate = Translate;
			DatabaseLibrary.Misc.Sprachtools2.translateDelegate = Translate;
			DatabaseLibrary.Misc.Sprachtools2.translateVarDelegate = TranslateVar;
			DatabaseLibrary.Misc.Sprachtools2.translateParamDelegate = Translate;
		}

		/// <summary>
		/// Setzt die Texte der Benutzersprache; null heißt: keine Übersetzung (deutsch).
		/// </summary>
		internal static void BenutzerTexteSetzen(Dictionary<string, string> texte)
		{
			lock (sperre)
			{
				benutzerTexte = texte;
				aktiveTexte = texte;
			}
		}

		/// <summary>
		/// Setzt die Texte einer anderen Sprache (z.B. der des Belegempfängers); null kehrt zur
		/// Benutzersprache zurück.
		/// </summary>
		internal static void AktiveTexteSetzen(Dictionary<string, string> texte)
		{
			lock (sperre)
			{
				aktiveTexte = texte ?? benutzerTexte;
			}
		}

		private static string Nachschlagen(Dictionary<string, string> texte, string Key)
		{
			if (string.IsNullOrEmpty(Key) || texte == null || texte.Count == 0)
				return Key;

			string text;
			if (texte.TryGetValue(Key, out text) && !string.IsNullOrEmpty(text))
				return text;
			if (texte.TryGetValue(KeyKonvertieren_V3(Key), out text) && !string.IsNullOrEmpty(text))
				return text;
			return Key;
		}

		/// <summary>
		/// Übersetzt einen festen Text des Programms.
		/// </summary>
		public static string Translate(string Key)
		{
			try
			{
				return Nachschlagen(aktiveTexte, Key);
			}
			catch
			{
				return Key;
			}
		}

		/// <summary>
		/// Übersetzt einen Text mit Platzhaltern {0},{1}…{n} und setzt die Variablen ein.
		/// </summary>
		public static string Translate(string Key, params object[] Variablen)
		{
			string text = Translate(Key);
			if (Variablen == null || Variablen.Length == 0)
				return text;
			try
			{
				return string.Format(text, Variablen);
			}
			catch (FormatException)
			{
				try
				{
					return string.Format(Key, Variablen);
				}
				catch (FormatException)
				{
					return text;
				}
			}
		}

		/// <summary>
		/// Übersetzt einen Text, der nicht im Programm steht, sondern aus Daten kommt (Bezeichnungen,
		/// Enum-Namen, Spaltenwerte).
		/// </summary>
		public static string TranslateVar(string Key)
		{
			if (Key == null)
				return null;
			string key = Key.Trim();
			string text = Translate(key);
			return text == key ? Key : text;
		}

		/// <summary>
		/// Übersetzt einen kurzen Text innerhalb eines Fachgebiets: zuerst wird der Schlüssel
		/// "Gebiet|Text" gesucht, sonst der Text allein.
		/// </summary>
		public static string TranslateDom(Domain Gebiet, string Key)
		{
			if (string.IsNullOrEmpty(Key))
				return Key;
			string domKey = Gebiet.ToString() + "|" + Key;
			string text = Translate(domKey);
			return text != domKey ? text : Translate(Key);
		}

		public static string S_Achtung { get { return Translate("Achtung"); } }
		public static string S_Hinweis { get { return Translate("Hinweis"); } }
		public static string S_Fehler { get { return Translate("Fehler"); } }
		public static string S_Ja { get { return Translate("Ja"); } }
		public static string S_Nein { get { return Translate("Nein"); } }
		public static string S_Warnung { get { return Translate("Warnung"); } }
		public static string S_Frage { get { return Translate("Frage"); } }
		public static string S_Information { get { return Translate("Information"); } }
		public static string S_Speichern { get { return Translate("Speichern"); } }
		public static string S_Verwerfen { get { return Translate("Verwerfen"); } }
		public static string S_Ereignis { get { return Translate("Ereignis"); } }
		public static string S_Abbruch_durch_Benutzer { get { return Translate("Abbruch durch Benutzer"); } }
		public static string S_ZEPHIR_Sicherheit { get { return Translate("ZEPHIR Sicherheit"); } }

		/// <summary>
		/// Übersetzt die Beschriftungen eines Steuerelements und aller enthaltenen Elemente
		/// (Texte, Spaltenköpfe, Menü- und Symbolleisteneinträge). Eingabefelder behalten ihren Inhalt.
		/// </summary>
		public static void ControlÜbersetzen(Control control)
		{
			if (control == null)
				return;

			if (!(control is TextBoxBase) && !(control is ComboBox) && !(control is NumericUpDown) && !(control is DateTimePicker))
			{
				if (!string.IsNullOrEmpty(control.Text))
					control.Text = Translate(control.Text);
			}

			ListView lv = control as ListView;
			if (lv != null)
			{
				foreach (ColumnHeader ch in lv.Columns)
					ch.Text = Translate(ch.Text);
				foreach (ListViewGroup g in lv.Groups)
					g.Header = Translate(g.Header);
			}

			ToolStrip ts = control as ToolStrip;
			if (ts != null)
			{
				foreach (ToolStripItem item in ts.Items)
					ToolStripItemÜbersetzen(item);
			}

			if (control.ContextMenuStrip != null)
			{
				foreach (ToolStripItem item in control.ContextMenuStrip.Items)
					ToolStripItemÜbersetzen(item);
			}

			if (control.ContextMenu != null)
				MenuÜbersetzen(control.ContextMenu);

			foreach (Control child in control.Controls)
				ControlÜbersetzen(child);
		}

		private static void ToolStripItemÜbersetzen(ToolStripItem item)
		{
			if (item is ToolStripTextBox || item is ToolStripComboBox)
				return;
			if (!string.IsNullOrEmpty(item.Text))
				item.Text = Translate(item.Text);
			if (!string.IsNullOrEmpty(item.ToolTipText))
				item.ToolTipText = Translate(item.ToolTipText);
			ToolStripDropDownItem dd = item as ToolStripDropDownItem;
			if (dd != null)
			{
				foreach (ToolStripItem sub in dd.DropDownItems)
					ToolStripItemÜbersetzen(sub);
			}
		}

		/// <summary>
		/// Übersetzt ein Menü samt Untermenüs.
		/// </summary>
		public static void MenuÜbersetzen(Menu menu)
		{
			MenuÜbersetzen(menu, null, false);
		}

		/// <summary>
		/// Übersetzt ein Menü samt Untermenüs. Originale hält die deutschen Texte je Eintrag fest
		/// (Schlüssel: Hashcode des Eintrags), damit bei einem Sprachwechsel vom deutschen Text aus
		/// übersetzt wird; mit Neu werden die festgehaltenen Texte erneut übersetzt.
		/// </summary>
		public static void MenuÜbersetzen(Menu menu, Dictionary<int, string> Originale, bool Neu)
		{
			if (menu == null)
				return;
			foreach (MenuItem item in menu.MenuItems)
			{
				string original = item.Text;
				if (Originale != null)
				{
					int key = item.GetHashCode();
					string gemerkt;
					if (Originale.TryGetValue(key, out gemerkt))
					{
						if (Neu)
							original = gemerkt;
					}
					else
					{
						Originale[key] = item.Text;
					}
				}

				if (!string.IsNullOrEmpty(original) && original != "-")
				{
					// Der Tastenkürzel-Teil nach dem Tabulator bleibt unübersetzt.
					int tab = original.IndexOf('\t');
					item.Text = tab < 0 ? Translate(original) : Translate(original.Substring(0, tab)) + original.Substring(tab);
				}
				MenuÜbersetzen(item, Originale, Neu);
			}
		}

		private static readonly Regex leerraum = new Regex(@"\s+", RegexOptions.Compiled);

		/// <summary>
		/// Schlüssel der dritten Fassung: der Text mit zusammengefasstem Leerraum, ohne
		/// Tastenkürzel-Zeichen (&amp;), höchstens 255 Zeichen (Länge der Spalte stringkey.aKey).
		/// </summary>
		public static string KeyKonvertieren_V3(string Text)
		{
			if (Text == null)
				return "";
			string key = leerraum.Replace(Text.Replace("&&", "\u0001").Replace("&", "").Replace("\u0001", "&"), " ").Trim();
			return key.Length > 255 ? key.Substring(0, 255) : key;
		}

		/// <summary>
		/// Schlüssel der zweiten Fassung: nur Buchstaben und Ziffern des Textes, höchstens 255 Zeichen.
		/// </summary>
		public static string _KeyKonvertieren2(string Text)
		{
			if (Text == null)
				return "";
			StringBuilder sb = new StringBuilder(Text.Length);
			foreach (char c in Text)
			{
				if (char.IsLetterOrDigit(c))
					sb.Append(c);
			}
			string key = sb.ToString();
			return key.Length > 255 ? key.Substring(0, 255) : key;
		}

		/// <summary>
		/// Schlüssel der ersten Fassung: der Text selbst, abgeschnitten auf 255 Zeichen.
		/// </summary>
		public static string _KeyKonvertieren2_OLD(string Text)
		{
			if (Text == null)
				return "";
			return Text.Length > 255 ? Text.Substring(0, 255) : Text;
		}
	}
}
