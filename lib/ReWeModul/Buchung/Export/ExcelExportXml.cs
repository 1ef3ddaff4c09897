using System;
using System.Data;
using System.Globalization;
using System.Text;
using System.Xml;

namespace ReWeModul.Buchung.Export
{
	/// <summary>
	/// Schreibt einen DataSet als Excel-lesbares XML (SpreadsheetML 2003): je Tabelle ein
	/// Arbeitsblatt, erste Zeile die Spaltennamen, Zahlen als Number, Datum als DateTime.
	/// </summary>
	public static class ExcelExportXml
	{
		private const string ss = "urn:schemas-microsoft-com:office:spreadsheet";

		public static void DatenexportExcelXML(DataSet Daten, string Dateiname)
		{
			var einstellungen = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
			using (XmlWriter w = XmlWriter.Create(Dateiname, einstellungen))
			{
				w.WriteStartDocument();
				w.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
				w.WriteStartElement("Workbook", ss);
				w.WriteAttributeString("xmlns", "ss", null, ss);
				foreach (DataTable tabelle in Daten.Tables)
				{
					w.WriteStartElement("Worksheet", ss);
					// Blattnamen: höchstens 31 Zeichen, ohne die in Excel verbotenen Zeichen
					string name = tabelle.TableName;
					foreach (char c in new[] { ':', '\\', '/', '?', '*', '[', ']' })
						name = name.Replace(c, '_');
					w.WriteAttributeString("Name", ss, name.Length > 31 ? name.Substring(0, 31) : name);
					w.WriteStartElement("Table", ss);
					w.WriteStartElement("Row", ss);
					foreach (DataColumn spalte in tabelle.Columns)
						Zelle(w, "String", spalte.ColumnName);
					w.WriteEndElement();
					foreach (DataRow zeile in tabelle.Rows)
					{
						w.WriteStartElement("Row", ss);
						foreach (DataColumn spalte in tabelle.Columns)
						{
							object wert = zeile[spalte];
							if (wert == null || wert == DBNull.Value)
								Zelle(w, "String", "");
							else if (wert is DateTime)
								Zelle(w, "DateTime", ((DateTime)wert).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));
							else if (wert is decimal || wert is double || wert is float || wert is int || wert is long || wert is short || wert is byte)
								Zelle(w, "Number", Convert.ToString(wert, CultureInfo.InvariantCulture));
							else
								Zelle(w, "String", Convert.ToString(wert, CultureInfo.CurrentCulture));
						}
						w.WriteEndElement();
					}
					w.WriteEndElement();
					w.WriteEndElement();
				}
				w.WriteEndElement();
				w.WriteEndDocument();
			}
		}

		private static void Zelle(XmlWriter w, string Typ, string Text)
		{
			w.WriteStartElement("Cell", ss);
			w.WriteStartElement("Data", ss);
			w.WriteAttributeString("Type", ss, Typ);
			w.WriteString(Text);
			w.WriteEndElement();
			w.WriteEndElement();
		}
	}
}
