using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Baut die WHERE-Bedingung der Suchpanels: der Suchtext wird in Wörter zerlegt, jedes Wort
	/// muss in mindestens einem der Felder vorkommen (LIKE '%wort%'). Die Bedingung beginnt
	/// nicht mit AND; der Aufrufer hängt sie an "WHERE ... AND " an.
	/// </summary>
	public static class SucheToolkit
	{
		/// <summary>
		/// Bedingung für "suche" über die Felder "felder".
		/// </summary>
		public static string GetSuchString(string[] felder, string suche)
		{
			return GetSuchString(felder, suche, false);
		}

		/// <summary>
		/// Wie oben; mit "alsGanzes" wird der Suchtext nicht in Wörter zerlegt.
		/// </summary>
		public static string GetSuchString(string[] felder, string suche, bool alsGanzes)
		{
			return Bedingung(felder, suche, alsGanzes, 0);
		}

		/// <summary>
		/// Felder und Suchtext in einer Liste: das letzte Argument ist der Suchtext.
		/// </summary>
		public static string GetSuchString(params string[] felderUndSuche)
		{
			if (felderUndSuche == null || felderUndSuche.Length == 0)
				return "(1=1)";
			string[] felder = new string[felderUndSuche.Length - 1];
			Array.Copy(felderUndSuche, felder, felder.Length);
			return GetSuchString(felder, felderUndSuche[felderUndSuche.Length - 1]);
		}

		public static string GetSuchStringBuilder(List<StringBuilder> felder, object suche)
		{
			return Bedingung(Texte(felder), suche == null ? "" : suche.ToString(), false, 0);
		}

		/// <summary>
		/// Wie GetSuchStringBuilder, jede Zeile um "tabs" Tabulatoren eingerückt (für lesbares SQL).
		/// </summary>
		public static string GetSuchStringBuilderMitTabs(int tabs, List<StringBuilder> felder, object suche)
		{
			return Bedingung(Texte(felder), suche == null ? "" : suche.ToString(), false, tabs);
		}

		private static string[] Texte(List<StringBuilder> felder)
		{
			if (felder == null)
				return new string[0];
			string[] result = new string[felder.Count];
			for (int i = 0; i < felder.Count; i++)
				result[i] = felder[i] == null ? "" : felder[i].ToString();
			return result;
		}

		private static string Bedingung(string[] felder, string suche, bool alsGanzes, int tabs)
		{
			List<string> felderListe = new List<string>();
			if (felder != null)
			{
				foreach (string feld in felder)
				{
					if (!string.IsNullOrWhiteSpace(feld))
						felderListe.Add(feld.Trim());
				}
			}

			suche = suche == null ? "" : suche.Trim();
			// "*" alone (what the older search panels pass for an empty search) finds everything
			if (felderListe.Count == 0 || suche.Length == 0 || suche == "*")
				return "(1=1)";

			string[] wörter = alsGanzes
				? new string[] { suche }
				: suche.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

			string einzug = tabs > 0 ? "\n" + new string('\t', tabs) : "";
			StringBuilder sb = new StringBuilder();
			sb.Append("(");
			for (int w = 0; w < wörter.Length; w++)
			{
				if (w > 0)
					sb.Append(einzug).Append(" AND ");
				string muster = "'%" + LikeEscape(wörter[w]) + "%'";
				// ein Wort in der Form, in der die Listen ein Datum zeigen, findet das Datum auch in der Form des Servers
				DateTime datum;
				bool istDatum = DateTime.TryParseExact(wörter[w], "d", CultureInfo.CurrentCulture, DateTimeStyles.None, out datum);
				sb.Append(einzug).Append("(");
				for (int f = 0; f < felderListe.Count; f++)
				{
					if (f > 0)
						sb.Append(" OR ");
					sb.Append(felderListe[f]).Append(" LIKE ").Append(muster);
					if (istDatum)
						sb.Append(" OR ").Append(felderListe[f]).Append(" LIKE '").Append(datum.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)).Append("%'");
				}
				sb.Append(")");
			}
			sb.Append(einzug).Append(")");
			return sb.ToString();
		}

		/// <summary>
		/// Maskiert einen Suchtext für ein LIKE-Muster in einfachen Anführungszeichen: \ ' % _
		/// werden als Zeichen gesucht.
		/// </summary>
		private static string LikeEscape(string text)
		{
			StringBuilder sb = new StringBuilder(text.Length + 8);
			foreach (char c in text)
			{
				switch (c)
				{
					case '\\': sb.Append("\\\\\\\\"); break;
					case '\'': sb.Append("''"); break;
					case '%': sb.Append("\\%"); break;
					case '_': sb.Append("\\_"); break;
					case '\0': break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}
	}
}
