using System;
using System.Globalization;
using System.Text;
using DatabaseLibrary;

namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// Hilfen zum Zusammensetzen von SQL in einem StringBuilder (lesbar, eine Zeile je Teil):
	/// AppendQueryLine beginnt eine neue Zeile und hängt den Text an; der Aufrufer hängt
	/// danach oft einen Wert direkt an ("AND x = ").Append(id).
	/// </summary>
	public static class Extensions
	{
		/// <summary>Neue Zeile, dann der Text.</summary>
		public static StringBuilder AppendQueryLine(this StringBuilder sb, object text)
		{
			return sb.Append('\n').Append(text);
		}

		/// <summary>Neue Zeile, "tabs" Tabulatoren Einzug, dann der Text.</summary>
		public static StringBuilder AppendQueryLineMitTabs(this StringBuilder sb, int tabs, object text)
		{
			return sb.Append('\n').Append('\t', Math.Max(0, tabs)).Append(text);
		}

		/// <summary>Ein Leerzeichen, dann der Text (in derselben Zeile).</summary>
		public static StringBuilder AppendSpace_L(this StringBuilder sb, object text)
		{
			return sb.Append(' ').Append(text);
		}

		/// <summary>Der Text, dann ein Leerzeichen.</summary>
		public static StringBuilder AppendSpace_R(this StringBuilder sb, object text)
		{
			return sb.Append(text).Append(' ');
		}

		/// <summary>"anzahl" Leerzeichen.</summary>
		public static StringBuilder AppendSpaces(this StringBuilder sb, int anzahl)
		{
			return sb.Append(' ', Math.Max(0, anzahl));
		}

		/// <summary>
		/// Ein Leerzeichen und der Wert als SQL-Literal; ein StringBuilder (schon maskiert, siehe
		/// EscapeAndConvert4SB) kommt in Anführungszeichen, alles andere wie DbTools.ValueToDBValue.
		/// </summary>
		public static StringBuilder AppendValueToQuery(this StringBuilder sb, object wert)
		{
			sb.Append(' ');
			if (wert is StringBuilder maskiert)
				return sb.Append('\'').Append(maskiert).Append('\'');
			return sb.Append(DbTools.ValueToDBValue(wert));
		}

		/// <summary>Der Text für MySQL maskiert (ohne Anführungszeichen), als StringBuilder.</summary>
		public static StringBuilder EscapeAndConvert4SB(string text)
		{
			return new StringBuilder(DbTools.Escape(text));
		}

		public static bool IsEmpty(this StringBuilder sb)
		{
			return sb == null || sb.Length == 0;
		}

		/// <summary>Kleinbuchstaben, in einem neuen StringBuilder.</summary>
		public static StringBuilder ToLower(this StringBuilder sb)
		{
			return new StringBuilder(sb.ToString().ToLower(CultureInfo.CurrentCulture));
		}

		/// <summary>Ohne führende und folgende Leerzeichen, in einem neuen StringBuilder.</summary>
		public static StringBuilder Trim(this StringBuilder sb)
		{
			return new StringBuilder(sb.ToString().Trim());
		}

		public static int IndexOf(this StringBuilder sb, string text)
		{
			return sb.ToString().IndexOf(text, StringComparison.Ordinal);
		}
	}
}
