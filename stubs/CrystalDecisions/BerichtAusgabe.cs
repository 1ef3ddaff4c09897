// Part of the stand-in for the Crystal Reports engines (CrystalDecisions.* and CRAXDRT), a report renderer no
// registry serves. The report layout file (.rpt) is the renderer's own format and is not read: this helper
// lays out the plain content the program hands a report (title, parameters, data tables) as text lines and
// pages, prints them, and writes them to the export formats the callers ask for.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace CrystalDecisions.Shared
{
	/// <summary>
	/// Inhalt eines Berichts, wie ihn das Programm übergibt: Titel, Parameter, Datentabellen.
	/// </summary>
	internal sealed class BerichtInhalt
	{
		public string Titel = "";
		public string Datei = "";
		public readonly List<KeyValuePair<string, string>> Parameter = new List<KeyValuePair<string, string>>();
		public readonly List<DataTable> Tabellen = new List<DataTable>();
		public readonly List<BerichtInhalt> Unterberichte = new List<BerichtInhalt>();

		/// <summary>Setzt oder ersetzt einen Parameterwert (Name ohne Beachtung der Groß-/Kleinschreibung).</summary>
		public void SetzeParameter(string name, string wert)
		{
			for (int i = 0; i < Parameter.Count; i++)
			{
				if (string.Equals(Parameter[i].Key, name, StringComparison.OrdinalIgnoreCase))
				{
					Parameter[i] = new KeyValuePair<string, string>(name, wert);
					return;
				}
			}
			Parameter.Add(new KeyValuePair<string, string>(name, wert));
		}

		/// <summary>Text eines Wertes, wie er im Bericht steht.</summary>
		public static string Text(object wert)
		{
			if (wert == null || wert is DBNull)
				return "";
			if (wert is DateTime)
			{
				DateTime d = (DateTime)wert;
				return d.TimeOfDay == TimeSpan.Zero ? d.ToString("d", CultureInfo.CurrentCulture) : d.ToString("g", CultureInfo.CurrentCulture);
			}
			if (wert is IFormattable)
				return ((IFormattable)wert).ToString(null, CultureInfo.CurrentCulture);
			return wert.ToString();
		}

		/// <summary>Der Inhalt als Textzeilen (Tabellen in Spalten fester Breite).</summary>
		public List<string> Zeilen()
		{
			List<string> zeilen = new List<string>();
			SchreibeZeilen(zeilen, 0);
			return zeilen;
		}

		private void SchreibeZeilen(List<string> zeilen, int ebene)
		{
			string einzug = new string(' ', ebene * 2);
			string titel = Titel.Length > 0 ? Titel : Path.GetFileNameWithoutExtension(Datei ?? "");
			if (titel.Length > 0)
			{
				zeilen.Add(einzug + titel);
				zeilen.Add(einzug + new string('=', titel.Length));
			}
			foreach (KeyValuePair<string, string> p in Parameter)
				zeilen.Add(einzug + p.Key + ": " + p.Value);
			foreach (DataTable dt in Tabellen)
			{
				zeilen.Add("");
				if (!string.IsNullOrEmpty(dt.TableName))
					zeilen.Add(einzug + dt.TableName);
				int[] breiten = new int[dt.Columns.Count];
				for (int c = 0; c < dt.Columns.Count; c++)
					breiten[c] = Math.Min(40, dt.Columns[c].ColumnName.Length);
				foreach (DataRow r in dt.Rows)
				{
					if (r.RowState == DataRowState.Deleted)
						continue;
					for (int c = 0; c < dt.Columns.Count; c++)
						breiten[c] = Math.Min(40, Math.Max(breiten[c], Text(r[c]).Length));
				}
				StringBuilder sb = new StringBuilder(einzug);
				for (int c = 0; c < dt.Columns.Count; c++)
					sb.Append(Feld(dt.Columns[c].ColumnName, breiten[c])).Append(' ');
				zeilen.Add(sb.ToString().TrimEnd());
				sb = new StringBuilder(einzug);
				for (int c = 0; c < dt.Columns.Count; c++)
					sb.Append(new string('-', breiten[c])).Append(' ');
				zeilen.Add(sb.ToString().TrimEnd());
				foreach (DataRow r in dt.Rows)
				{
					if (r.RowState == DataRowState.Deleted)
						continue;
					sb = new StringBuilder(einzug);
					for (int c = 0; c < dt.Columns.Count; c++)
						sb.Append(Feld(Text(r[c]), breiten[c])).Append(' ');
					zeilen.Add(sb.ToString().TrimEnd());
				}
			}
			foreach (BerichtInhalt u in Unterberichte)
			{
				if (u.Tabellen.Count == 0 && u.Parameter.Count == 0)
					continue;
				zeilen.Add("");
				u.SchreibeZeilen(zeilen, ebene + 1);
			}
		}

		private static string Feld(string s, int breite)
		{
			s = s.Replace('\r', ' ').Replace('\n', ' ').Replace('\t', ' ');
			return s.Length > breite ? s.Substring(0, breite) : s.PadRight(breite);
		}

		/// <summary>Alle Tabellen samt Unterberichten.</summary>
		public List<DataTable> AlleTabellen()
		{
			List<DataTable> alle = new List<DataTable>(Tabellen);
			foreach (BerichtInhalt u in Unterberichte)
				alle.AddRange(u.AlleTabellen());
			return alle;
		}
	}

	/// <summary>
	/// Aufteilung der Zeilen auf Druckseiten und Zeichnen einer Seite.
	/// </summary>
	internal sealed class BerichtSeiten
	{
		private static readonly Font Schrift = new Font(FontFamily.GenericMonospace, 8f);
		private readonly List<string> zeilen;

		public BerichtSeiten(BerichtInhalt inhalt)
		{
			zeilen = inhalt.Zeilen();
		}

		/// <summary>Zeilen je Seite bei gegebener Seitenhöhe in 1/100 Zoll.</summary>
		public static int ZeilenJeSeite(float hoehe)
		{
			float zeilenhoehe = Schrift.GetHeight(100f);
			return Math.Max(1, (int)(hoehe / zeilenhoehe));
		}

		/// <summary>Seitenzahl bei gegebener Zeilenzahl je Seite (mindestens 1).</summary>
		public int Seitenzahl(int zeilenJeSeite)
		{
			return Math.Max(1, (zeilen.Count + zeilenJeSeite - 1) / zeilenJeSeite);
		}

		/// <summary>Die Zeilen der Seite 'seite' (1-basiert) bei 'jeSeite' Zeilen je Seite.</summary>
		public List<string> ZeilenDerSeite(int seite, int jeSeite)
		{
			int start = (seite - 1) * jeSeite;
			if (start < 0 || start >= zeilen.Count)
				return new List<string>();
			return zeilen.GetRange(start, Math.Min(jeSeite, zeilen.Count - start));
		}

		/// <summary>Zahl der Seiten auf A4 mit 1 Zoll Rand.</summary>
		public int SeitenzahlA4()
		{
			return Seitenzahl(ZeilenJeSeite(1169 - 200));
		}

		/// <summary>Zeichnet Seite 'seite' (1-basiert) in das Rechteck.</summary>
		public void Zeichne(Graphics g, Rectangle rand, int seite)
		{
			int jeSeite = ZeilenJeSeite(rand.Height);
			float zeilenhoehe = Schrift.GetHeight(g);
			int start = (seite - 1) * jeSeite;
			float y = rand.Top;
			for (int i = start; i < zeilen.Count && i < start + jeSeite; i++)
			{
				g.DrawString(zeilen[i], Schrift, Brushes.Black, rand.Left, y);
				y += zeilenhoehe;
			}
		}

		/// <summary>Druckt die Seiten von..bis (0: bis zur letzten) in der gewünschten Anzahl.</summary>
		public void Drucke(PrinterSettings einstellungen, string dokumentname, int kopien, bool sortiert, int von, int bis)
		{
			using (PrintDocument doc = new PrintDocument())
			{
				doc.PrintController = new StandardPrintController();
				doc.DocumentName = dokumentname;
				if (einstellungen != null)
					doc.PrinterSettings = einstellungen;
				doc.PrinterSettings.Copies = (short)Math.Max(1, kopien);
				doc.PrinterSettings.Collate = sortiert;
				int seite = Math.Max(1, von);
				int letzte = 0;
				doc.PrintPage += delegate (object sender, PrintPageEventArgs e)
				{
					int anzahl = Seitenzahl(ZeilenJeSeite(e.MarginBounds.Height));
					letzte = bis > 0 ? Math.Min(bis, anzahl) : anzahl;
					Zeichne(e.Graphics, e.MarginBounds, seite);
					seite++;
					e.HasMorePages = seite <= letzte;
				};
				doc.Print();
			}
		}
	}

	/// <summary>
	/// Schreibt den Inhalt eines Berichts in eine Datei des gewünschten Formats.
	/// </summary>
	internal static class BerichtExport
	{
		public static void Schreibe(BerichtInhalt inhalt, ExportFormatType format, string datei)
		{
			if (string.IsNullOrEmpty(datei))
				throw new ArgumentException("Kein Dateiname für den Export angegeben.");
			using (FileStream fs = new FileStream(datei, FileMode.Create, FileAccess.Write))
				Schreibe(inhalt, format, fs);
		}

		public static void Schreibe(BerichtInhalt inhalt, ExportFormatType format, Stream ziel)
		{
			switch (format)
			{
				case ExportFormatType.PortableDocFormat:
					SchreibePdf(inhalt, ziel);
					break;
				case ExportFormatType.Excel:
				case ExportFormatType.ExcelRecord:
				case ExportFormatType.ExcelWorkbook:
					SchreibeTabelle(inhalt, ziel);
					break;
				case ExportFormatType.RichText:
				case ExportFormatType.WordForWindows:
				case ExportFormatType.EditableRTF:
					SchreibeRtf(inhalt, ziel);
					break;
				case ExportFormatType.HTML32:
				case ExportFormatType.HTML40:
					SchreibeHtml(inhalt, ziel);
					break;
				case ExportFormatType.CharacterSeparatedValues:
					SchreibeGetrennt(inhalt, ziel, ';');
					break;
				case ExportFormatType.TabSeperatedText:
					SchreibeGetrennt(inhalt, ziel, '\t');
					break;
				case ExportFormatType.Xml:
					SchreibeXml(inhalt, ziel);
					break;
				case ExportFormatType.CrystalReport:
					if (File.Exists(inhalt.Datei))
					{
						using (FileStream quelle = File.OpenRead(inhalt.Datei))
							quelle.CopyTo(ziel);
						break;
					}
					goto default;
				default:
					SchreibeText(inhalt, ziel);
					break;
			}
		}

		private static void SchreibeText(BerichtInhalt inhalt, Stream ziel)
		{
			StreamWriter w = new StreamWriter(ziel, new UTF8Encoding(true));
			foreach (string z in inhalt.Zeilen())
				w.WriteLine(z);
			w.Flush();
		}

		private static string Getrennt(string s, char trenner)
		{
			if (s.IndexOf(trenner) >= 0 || s.IndexOf('"') >= 0 || s.IndexOf('\n') >= 0 || s.IndexOf('\r') >= 0)
				return "\"" + s.Replace("\"", "\"\"") + "\"";
			return s;
		}

		private static void SchreibeGetrennt(BerichtInhalt inhalt, Stream ziel, char trenner)
		{
			StreamWriter w = new StreamWriter(ziel, new UTF8Encoding(true));
			bool erste = true;
			foreach (DataTable dt in inhalt.AlleTabellen())
			{
				if (!erste)
					w.WriteLine();
				erste = false;
				List<string> teile = new List<string>();
				foreach (DataColumn c in dt.Columns)
					teile.Add(Getrennt(c.ColumnName, trenner));
				w.WriteLine(string.Join(trenner.ToString(), teile.ToArray()));
				foreach (DataRow r in dt.Rows)
				{
					if (r.RowState == DataRowState.Deleted)
						continue;
					teile.Clear();
					foreach (DataColumn c in dt.Columns)
						teile.Add(Getrennt(BerichtInhalt.Text(r[c]), trenner));
					w.WriteLine(string.Join(trenner.ToString(), teile.ToArray()));
				}
			}
			w.Flush();
		}

		private static void SchreibeXml(BerichtInhalt inhalt, Stream ziel)
		{
			DataSet ds = new DataSet(string.IsNullOrEmpty(inhalt.Titel) ? "Bericht" : XmlConvert.EncodeLocalName(inhalt.Titel));
			int n = 0;
			foreach (DataTable dt in inhalt.AlleTabellen())
			{
				DataTable kopie = dt.Copy();
				if (string.IsNullOrEmpty(kopie.TableName) || ds.Tables.Contains(kopie.TableName))
					kopie.TableName = "Tabelle" + (++n);
				ds.Tables.Add(kopie);
			}
			ds.WriteXml(ziel, XmlWriteMode.WriteSchema);
		}

		private static void SchreibeHtml(BerichtInhalt inhalt, Stream ziel)
		{
			StreamWriter w = new StreamWriter(ziel, new UTF8Encoding(false));
			Func<string, string> h = System.Net.WebUtility.HtmlEncode;
			w.WriteLine("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + h(inhalt.Titel) + "</title></head><body>");
			if (inhalt.Titel.Length > 0)
				w.WriteLine("<h1>" + h(inhalt.Titel) + "</h1>");
			foreach (KeyValuePair<string, string> p in inhalt.Parameter)
				w.WriteLine("<p>" + h(p.Key) + ": " + h(p.Value) + "</p>");
			foreach (DataTable dt in inhalt.AlleTabellen())
			{
				w.WriteLine("<table border=\"1\"><tr>");
				foreach (DataColumn c in dt.Columns)
					w.Write("<th>" + h(c.ColumnName) + "</th>");
				w.WriteLine("</tr>");
				foreach (DataRow r in dt.Rows)
				{
					if (r.RowState == DataRowState.Deleted)
						continue;
					w.Write("<tr>");
					foreach (DataColumn c in dt.Columns)
						w.Write("<td>" + h(BerichtInhalt.Text(r[c])) + "</td>");
					w.WriteLine("</tr>");
				}
				w.WriteLine("</table>");
			}
			w.WriteLine("</body></html>");
			w.Flush();
		}

		private static string RtfText(string s)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char ch in s)
			{
				if (ch == '\\' || ch == '{' || ch == '}')
					sb.Append('\\').Append(ch);
				else if (ch > 127)
					sb.Append("\\u").Append((int)(short)ch).Append('?');
				else
					sb.Append(ch);
			}
			return sb.ToString();
		}

		private static void SchreibeRtf(BerichtInhalt inhalt, Stream ziel)
		{
			StreamWriter w = new StreamWriter(ziel, Encoding.ASCII);
			w.WriteLine(@"{\rtf1\ansi\deff0{\fonttbl{\f0\fmodern Courier New;}}\f0\fs16");
			foreach (string z in inhalt.Zeilen())
				w.WriteLine(RtfText(z) + @"\par");
			w.WriteLine("}");
			w.Flush();
		}

		/// <summary>Tabellen als Excel-XML-Arbeitsmappe (SpreadsheetML), ein Blatt je Tabelle.</summary>
		private static void SchreibeTabelle(BerichtInhalt inhalt, Stream ziel)
		{
			XmlWriterSettings einst = new XmlWriterSettings();
			einst.Indent = true;
			einst.Encoding = new UTF8Encoding(false);
			const string ss = "urn:schemas-microsoft-com:office:spreadsheet";
			using (XmlWriter x = XmlWriter.Create(ziel, einst))
			{
				x.WriteStartDocument();
				x.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
				x.WriteStartElement("Workbook", ss);
				x.WriteAttributeString("xmlns", "ss", null, ss);
				List<DataTable> tabellen = inhalt.AlleTabellen();
				if (tabellen.Count == 0)
				{
					DataTable leer = new DataTable("Bericht");
					leer.Columns.Add("Parameter");
					leer.Columns.Add("Wert");
					foreach (KeyValuePair<string, string> p in inhalt.Parameter)
						leer.Rows.Add(p.Key, p.Value);
					tabellen.Add(leer);
				}
				HashSet<string> namen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
				foreach (DataTable dt in tabellen)
				{
					string name = string.IsNullOrEmpty(dt.TableName) ? "Tabelle" : dt.TableName;
					if (name.Length > 31)
						name = name.Substring(0, 31);
					string basis = name;
					for (int i = 2; !namen.Add(name); i++)
						name = basis.Substring(0, Math.Min(basis.Length, 28)) + "_" + i;
					x.WriteStartElement("Worksheet", ss);
					x.WriteAttributeString("ss", "Name", ss, name);
					x.WriteStartElement("Table", ss);
					x.WriteStartElement("Row", ss);
					foreach (DataColumn c in dt.Columns)
						Zelle(x, ss, "String", c.ColumnName);
					x.WriteEndElement();
					foreach (DataRow r in dt.Rows)
					{
						if (r.RowState == DataRowState.Deleted)
							continue;
						x.WriteStartElement("Row", ss);
						foreach (DataColumn c in dt.Columns)
						{
							object v = r[c];
							if (v is byte || v is short || v is int || v is long || v is decimal || v is double || v is float || v is uint || v is ulong || v is ushort || v is sbyte)
								Zelle(x, ss, "Number", Convert.ToString(v, CultureInfo.InvariantCulture));
							else if (v is DateTime)
								Zelle(x, ss, "DateTime", ((DateTime)v).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));
							else if (v is bool)
								Zelle(x, ss, "Boolean", (bool)v ? "1" : "0");
							else
								Zelle(x, ss, "String", BerichtInhalt.Text(v));
						}
						x.WriteEndElement();
					}
					x.WriteEndElement();
					x.WriteEndElement();
				}
				x.WriteEndElement();
				x.WriteEndDocument();
			}
		}

		private static void Zelle(XmlWriter x, string ss, string typ, string wert)
		{
			x.WriteStartElement("Cell", ss);
			x.WriteStartElement("Data", ss);
			x.WriteAttributeString("ss", "Type", ss, typ);
			x.WriteString(wert);
			x.WriteEndElement();
			x.WriteEndElement();
		}

		/// <summary>Einfaches PDF: die Textzeilen in Courier auf A4-Seiten.</summary>
		private static void SchreibePdf(BerichtInhalt inhalt, Stream ziel)
		{
			List<string> zeilen = inhalt.Zeilen();
			const int jeSeite = 70;
			int seiten = Math.Max(1, (zeilen.Count + jeSeite - 1) / jeSeite);
			Encoding latin1 = Encoding.GetEncoding(1252);
			List<long> positionen = new List<long>();
			MemoryStream ms = new MemoryStream();
			Action<string> schreibe = s => { byte[] b = latin1.GetBytes(s); ms.Write(b, 0, b.Length); };
			schreibe("%PDF-1.4\n");
			// Objekte: 1 Katalog, 2 Seitenbaum, 3 Schrift, dann je Seite ein Seiten- und ein Inhaltsobjekt.
			Action<int, string> objekt = (nr, text) =>
			{
				while (positionen.Count < nr)
					positionen.Add(0);
				positionen[nr - 1] = ms.Position;
				schreibe(nr + " 0 obj\n" + text + "\nendobj\n");
			};
			objekt(1, "<< /Type /Catalog /Pages 2 0 R >>");
			StringBuilder kinder = new StringBuilder();
			for (int s = 0; s < seiten; s++)
				kinder.Append(4 + 2 * s).Append(" 0 R ");
			objekt(2, "<< /Type /Pages /Kids [" + kinder.ToString().TrimEnd() + "] /Count " + seiten + " >>");
			objekt(3, "<< /Type /Font /Subtype /Type1 /BaseFont /Courier /Encoding /WinAnsiEncoding >>");
			for (int s = 0; s < seiten; s++)
			{
				StringBuilder inhaltsstrom = new StringBuilder("BT /F1 9 Tf 11 TL 40 800 Td\n");
				for (int i = s * jeSeite; i < zeilen.Count && i < (s + 1) * jeSeite; i++)
				{
					string z = zeilen[i].Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
					inhaltsstrom.Append('(').Append(z).Append(") Tj T*\n");
				}
				inhaltsstrom.Append("ET");
				int laenge = latin1.GetByteCount(inhaltsstrom.ToString());
				objekt(4 + 2 * s, "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * s) + " 0 R >>");
				objekt(5 + 2 * s, "<< /Length " + laenge + " >>\nstream\n" + inhaltsstrom + "\nendstream");
			}
			long xref = ms.Position;
			StringBuilder x = new StringBuilder();
			x.Append("xref\n0 ").Append(positionen.Count + 1).Append("\n0000000000 65535 f \n");
			foreach (long p in positionen)
				x.Append(p.ToString("0000000000")).Append(" 00000 n \n");
			x.Append("trailer\n<< /Size ").Append(positionen.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
			schreibe(x.ToString());
			ms.Position = 0;
			ms.CopyTo(ziel);
		}
	}
}
