using System;
using System.Globalization;
using System.Text;
using WindowsControlLibrary.ZephirEinrichtung;

namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// Umwandlungen zwischen Text und RTF (die Texte der Belege, Artikel und Notizen werden als
	/// RTF gespeichert) und Byte-Umwandlungen.
	/// </summary>
	public static class Converter
	{
		private const string RtfKopf = @"{\rtf1\ansi\ansicpg1252\deff0";

		/// <summary>
		/// Ein leeres RTF-Dokument.
		/// </summary>
		public static string EmptyRtf
		{
			get { return ConvertTextToRtf(""); }
		}

		/// <summary>
		/// true, wenn "text" ein RTF-Dokument ist.
		/// </summary>
		public static bool IsRichText(this string text)
		{
			return text != null && text.TrimStart().StartsWith(@"{\rtf", StringComparison.Ordinal);
		}

		public static string ConvertTextToRtf(object text)
		{
			return ConvertTextToRtf(text == null ? "" : text.ToString(), SchriftartVoreinstellungen.BelegTextzeilen);
		}

		public static string ConvertTextToRtf(string text)
		{
			return ConvertTextToRtf(text, SchriftartVoreinstellungen.BelegTextzeilen);
		}

		/// <summary>
		/// Macht aus reinem Text ein RTF-Dokument in der Schrift "schrift".
		/// </summary>
		public static string ConvertTextToRtf(string text, SchriftartVoreinstellung schrift)
		{
			string fontName = "Arial";
			float größe = 10f;
			bool fett = false, kursiv = false, unterstrichen = false;
			System.Drawing.Color farbe = System.Drawing.Color.Black;
			if (schrift != null && schrift.Font != null)
			{
				fontName = schrift.Font.Name;
				größe = schrift.Font.SizeInPoints;
				fett = schrift.Font.Bold;
				kursiv = schrift.Font.Italic;
				unterstrichen = schrift.Font.Underline;
				farbe = schrift.Farbe;
			}

			StringBuilder sb = new StringBuilder();
			sb.Append(RtfKopf);
			sb.Append(@"{\fonttbl{\f0\fnil\fcharset0 ").Append(Escape(fontName)).Append(";}}");
			sb.Append(@"{\colortbl ;\red").Append(farbe.R).Append(@"\green").Append(farbe.G).Append(@"\blue").Append(farbe.B).Append(";}");
			sb.Append("\r\n").Append(@"\viewkind4\uc1\pard\cf1\f0\fs").Append((int)Math.Round(größe * 2));
			if (fett) sb.Append(@"\b");
			if (kursiv) sb.Append(@"\i");
			if (unterstrichen) sb.Append(@"\ul");
			sb.Append(' ');

			text = (text ?? "").Replace("\r\n", "\n").Replace('\r', '\n');
			sb.Append(Escape(text).Replace("\n", "\\par\r\n").Replace("\t", "\\tab "));
			sb.Append("\\par\r\n}");
			return sb.ToString();
		}

		/// <summary>
		/// Der reine Text eines RTF-Dokuments; ein Text, der kein RTF ist, bleibt, wie er ist.
		/// </summary>
		public static string ConvertRtfToText(this string rtf)
		{
			if (!IsRichText(rtf))
				return rtf ?? "";
			string text = RtfParser.Text(rtf);
			// Das abschließende \par jedes Dokuments gehört nicht zum Text.
			if (text.EndsWith("\n"))
				text = text.Substring(0, text.Length - 1);
			return text;
		}

		/// <summary>
		/// Der Text als RTF-Bruchstück ohne Kopf (Sonderzeichen maskiert), zum Einsetzen in ein RTF-Dokument.
		/// </summary>
		public static string ConvertTextToRtfNoMarkup(this string text)
		{
			text = (text ?? "").Replace("\r\n", "\n").Replace('\r', '\n');
			return Escape(text).Replace("\n", "\\par ").Replace("\t", "\\tab ");
		}

		public static string ConvertToRtfIfNot(string text)
		{
			return IsRichText(text) ? text : ConvertTextToRtf(text);
		}

		public static string ConvertToTextIfNot(this string text)
		{
			return IsRichText(text) ? ConvertRtfToText(text) : (text ?? "");
		}

		/// <summary>
		/// Wandelt einen reinen Text in RTF in der Schrift der Belegtextzeilen; RTF bleibt, wie es ist.
		/// </summary>
		public static string ConvertToRTFIfNotundSetSchriftartAlsBelegTexteZeile(string text)
		{
			return IsRichText(text) ? text : ConvertTextToRtf(text, SchriftartVoreinstellungen.BelegTextzeilen);
		}

		/// <summary>
		/// Hängt "rtf2" (RTF oder Text) an "rtf1" an; das Ergebnis ist ein RTF-Dokument.
		/// </summary>
		public static string ConcatRtf(string rtf1, string rtf2)
		{
			return ConcatRtf(rtf1, rtf2, -1);
		}

		/// <summary>
		/// Fügt "rtf2" an der Textposition "position" von "rtf1" ein (-1: am Ende).
		/// </summary>
		public static string ConcatRtf(string rtf1, string rtf2, int position)
		{
			if (string.IsNullOrEmpty(rtf1) && string.IsNullOrEmpty(rtf2))
				return EmptyRtf;
			if (string.IsNullOrEmpty(rtf2))
				return ConvertToRtfIfNot(rtf1);
			if (string.IsNullOrEmpty(rtf1))
				return ConvertToRtfIfNot(rtf2);

			string text1 = ConvertToTextIfNot(rtf1);
			string text2 = ConvertToTextIfNot(rtf2);
			if (!IsRichText(rtf1))
			{
				string verbunden = position < 0 || position >= text1.Length ? text1 + text2 : text1.Insert(position, text2);
				return ConvertTextToRtf(verbunden);
			}

			// rtf1 behält seine Formatierung: der Inhalt von rtf2 wird vor der schließenden
			// Klammer (bzw. an der Position) als Text in rtf1 eingefügt.
			string einfügen = Escape(text2.Replace("\r\n", "\n")).Replace("\n", "\\par\r\n").Replace("\t", "\\tab ");
			if (position < 0 || position >= text1.Length)
			{
				int ende = rtf1.LastIndexOf('}');
				string körper = rtf1.Substring(0, ende);
				if (körper.EndsWith("\\par\r\n"))
					körper = körper.Substring(0, körper.Length - "\\par\r\n".Length);
				else if (körper.TrimEnd().EndsWith("\\par"))
					körper = körper.TrimEnd().Substring(0, körper.TrimEnd().Length - "\\par".Length);
				return körper + einfügen + "\\par\r\n}";
			}
			string vorher = text1.Substring(0, position);
			string nachher = text1.Substring(position);
			return ConvertTextToRtf(vorher + text2 + nachher);
		}

		/// <summary>
		/// Der Text eines RTF-Dokuments ohne Formatierung, zum Vergleichen zweier Texte.
		/// </summary>
		public static string ClearRtf(string rtf)
		{
			return ConvertToTextIfNot(rtf).Trim();
		}

		/// <summary>
		/// Ersetzt Aufzählungszeichen, die als Symbolschrift kodiert sind, durch das
		/// Unicode-Aufzählungszeichen, damit sie in jeder Schrift erscheinen.
		/// </summary>
		public static string BulletKorrektur(string rtf)
		{
			if (!IsRichText(rtf))
				return rtf;
			return rtf.Replace(@"\'b7", @"\u8226?").Replace(@"{\pntext\f1\'B7\tab}", @"{\pntext\u8226?\tab}");
		}

		/// <summary>
		/// Die erste nicht leere Textzeile (höchstens 100 Zeichen), zur Anzeige in Listen.
		/// </summary>
		public static string VorschauText(string rtf)
		{
			string text = ConvertToTextIfNot(rtf);
			foreach (string zeile in text.Split('\n'))
			{
				string z = zeile.Trim();
				if (z.Length > 0)
					return z.Length > 100 ? z.Substring(0, 100) + "..." : z;
			}
			return "";
		}

		public static byte[] GetBytes(int wert)
		{
			return BitConverter.GetBytes(wert);
		}

		public static byte[] GetBytes(long wert)
		{
			return BitConverter.GetBytes(wert);
		}

		public static byte[] GetBytes(ulong wert)
		{
			return BitConverter.GetBytes(wert);
		}

		public static byte[] GetBytes(string wert)
		{
			return Encoding.UTF8.GetBytes(wert ?? "");
		}

		private static string Escape(string text)
		{
			StringBuilder sb = new StringBuilder(text.Length + 16);
			foreach (char c in text)
			{
				if (c == '\\' || c == '{' || c == '}')
					sb.Append('\\').Append(c);
				else if (c > 127)
					sb.Append("\\u").Append(((int)(short)c).ToString(CultureInfo.InvariantCulture)).Append('?');
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Liest den Text aus einem RTF-Dokument: Steuerwörter und Zieleinträge (Schrift- und
		/// Farbtabellen, \*-Gruppen, Bilder) werden übergangen.
		/// </summary>
		private static class RtfParser
		{
			private static readonly string[] Ziele = { "fonttbl", "colortbl", "stylesheet", "info", "pict", "header", "footer", "headerl", "headerr", "footerl", "footerr", "listtable", "listoverridetable", "rsidtbl", "generator", "xmlnstbl", "themedata", "datastore", "latentstyles", "object", "pntext", "pntxta", "pntxtb" };

			public static string Text(string rtf)
			{
				StringBuilder sb = new StringBuilder();
				int tiefe = 0;
				int überspringenAb = -1;
				int ucAnzahl = 1;
				int überspringeZeichen = 0;
				Encoding ansi = Encoding.GetEncoding(1252);
				int i = 0;
				while (i < rtf.Length)
				{
					char c = rtf[i];
					if (c == '{')
					{
						tiefe++;
						i++;
						if (i + 1 < rtf.Length && rtf[i] == '\\' && rtf[i + 1] == '*' && überspringenAb < 0)
							überspringenAb = tiefe;
						continue;
					}
					if (c == '}')
					{
						if (überspringenAb == tiefe)
							überspringenAb = -1;
						tiefe--;
						i++;
						continue;
					}
					if (c == '\r' || c == '\n')
					{
						i++;
						continue;
					}
					if (c != '\\')
					{
						if (überspringeZeichen > 0)
							überspringeZeichen--;
						else if (überspringenAb < 0)
							sb.Append(c);
						i++;
						continue;
					}

					// Steuerwort oder Steuerzeichen
					i++;
					if (i >= rtf.Length)
						break;
					char n = rtf[i];
					if (n == '\\' || n == '{' || n == '}')
					{
						if (überspringenAb < 0 && überspringeZeichen == 0) sb.Append(n);
						else if (überspringeZeichen > 0) überspringeZeichen--;
						i++;
						continue;
					}
					if (n == '\'')
					{
						if (i + 2 < rtf.Length)
						{
							int code;
							if (int.TryParse(rtf.Substring(i + 1, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
							{
								if (überspringeZeichen > 0) überspringeZeichen--;
								else if (überspringenAb < 0) sb.Append(ansi.GetString(new byte[] { (byte)code }));
							}
						}
						i += 3;
						continue;
					}
					if (!char.IsLetter(n))
					{
						if (n == '~' && überspringenAb < 0) sb.Append('\u00A0');
						else if (n == '_' && überspringenAb < 0) sb.Append('-');
						i++;
						continue;
					}
					int start = i;
					while (i < rtf.Length && char.IsLetter(rtf[i]))
						i++;
					string wort = rtf.Substring(start, i - start);
					int pstart = i;
					if (i < rtf.Length && (rtf[i] == '-' || char.IsDigit(rtf[i])))
					{
						i++;
						while (i < rtf.Length && char.IsDigit(rtf[i]))
							i++;
					}
					string param = rtf.Substring(pstart, i - pstart);
					if (i < rtf.Length && rtf[i] == ' ')
						i++;

					if (überspringenAb >= 0)
						continue;
					if (Array.IndexOf(Ziele, wort) >= 0)
					{
						überspringenAb = tiefe;
						continue;
					}
					switch (wort)
					{
						case "par":
						case "line":
						case "sect":
						case "page":
							sb.Append('\n');
							break;
						case "tab":
							sb.Append('\t');
							break;
						case "cell":
							sb.Append('\t');
							break;
						case "row":
							sb.Append('\n');
							break;
						case "bullet":
							sb.Append('\u2022');
							break;
						case "emdash":
							sb.Append('\u2014');
							break;
						case "endash":
							sb.Append('\u2013');
							break;
						case "lquote":
							sb.Append('\u2018');
							break;
						case "rquote":
							sb.Append('\u2019');
							break;
						case "ldblquote":
							sb.Append('\u201C');
							break;
						case "rdblquote":
							sb.Append('\u201D');
							break;
						case "uc":
							int.TryParse(param, out ucAnzahl);
							break;
						case "u":
							int code;
							if (int.TryParse(param, out code))
							{
								if (code < 0) code += 65536;
								sb.Append((char)code);
								überspringeZeichen = ucAnzahl;
							}
							break;
					}
				}
				return sb.ToString();
			}
		}
	}
}
