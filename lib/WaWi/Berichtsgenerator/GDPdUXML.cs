using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using DatabaseLibrary;

namespace WaWi.Berichtsgenerator
{
	/// <summary>
	/// Die Beschreibungsdatei (index.xml) eines GoBD-Exports und ihre DTD: ein DataSet mit Version, Datenlieferant
	/// (Firma, Anschrift, Beschreibung) und je Datenträger den Tabellen (CSV-Datei, Bezeichnung, Beschreibung,
	/// Zeitraum, Spalten mit Namen und Typ aus Header und Format der GDPdUTabelle). Ein schon vorhandener Index wird
	/// als AbstrakteGDPdUTabelle gelesen, damit ein weiterer Export angefügt werden kann.
	/// </summary>
	public static class GDPdUXML
	{
		/// <summary>Datumsformat der Spalten, wie der GDPdUExporter sie schreibt (TT.MM.JJJJ).</summary>
		public const string DATUMSFORMAT = "DD.MM.YYYY";

		private const string DTD =
			"<!ELEMENT DataSet (Version, DataSupplier?, Media+)>\r\n" +
			"<!ELEMENT Version (#PCDATA)>\r\n" +
			"<!ELEMENT DataSupplier (Name, Location, Comment)>\r\n" +
			"<!ELEMENT Name (#PCDATA)>\r\n" +
			"<!ELEMENT Location (#PCDATA)>\r\n" +
			"<!ELEMENT Comment (#PCDATA)>\r\n" +
			"<!ELEMENT Media (Name, Table+)>\r\n" +
			"<!ELEMENT Table (URL, Name?, Description?, Validity?, DecimalSymbol?, DigitGroupingSymbol?, Range?, VariableLength)>\r\n" +
			"<!ELEMENT URL (#PCDATA)>\r\n" +
			"<!ELEMENT Description (#PCDATA)>\r\n" +
			"<!ELEMENT Validity (Range)>\r\n" +
			"<!ELEMENT Range (From, To?)>\r\n" +
			"<!ELEMENT From (#PCDATA)>\r\n" +
			"<!ELEMENT To (#PCDATA)>\r\n" +
			"<!ELEMENT DecimalSymbol (#PCDATA)>\r\n" +
			"<!ELEMENT DigitGroupingSymbol (#PCDATA)>\r\n" +
			"<!ELEMENT VariableLength (ColumnDelimiter?, TextEncapsulator?, VariableColumn+)>\r\n" +
			"<!ELEMENT ColumnDelimiter (#PCDATA)>\r\n" +
			"<!ELEMENT TextEncapsulator (#PCDATA)>\r\n" +
			"<!ELEMENT VariableColumn (Name, (AlphaNumeric | Numeric | Date))>\r\n" +
			"<!ELEMENT AlphaNumeric EMPTY>\r\n" +
			"<!ELEMENT Numeric (Accuracy?)>\r\n" +
			"<!ELEMENT Accuracy (#PCDATA)>\r\n" +
			"<!ELEMENT Date (Format)>\r\n" +
			"<!ELEMENT Format (#PCDATA)>\r\n";

		/// <summary>
		/// Liest die Tabellen eines vorhandenen Index; null, wenn es die Datei nicht gibt.
		/// </summary>
		public static GDPdUTabelle[] LadeXml(string Datei, string Pfad)
		{
			string datei = Pfad + Datei;
			if (!File.Exists(datei))
				return null;
			XmlDocument xml = new XmlDocument();
			xml.XmlResolver = null;
			xml.Load(datei);
			List<GDPdUTabelle> tabellen = new List<GDPdUTabelle>();
			foreach (XmlNode media in xml.SelectNodes("/DataSet/Media"))
			{
				string datenträger = Text(media, "Name");
				foreach (XmlNode table in media.SelectNodes("Table"))
				{
					List<string> namen = new List<string>();
					List<string> typen = new List<string>();
					foreach (XmlNode spalte in table.SelectNodes("VariableLength/VariableColumn"))
					{
						namen.Add(Text(spalte, "Name"));
						string typ = "AlphaNumeric";
						if (spalte.SelectSingleNode("Numeric") != null)
							typ = "Numeric";
						else if (spalte.SelectSingleNode("Date") != null)
							typ = "Date";
						typen.Add(typ);
					}
					tabellen.Add(new AbstrakteGDPdUTabelle(string.Join(";", namen.ToArray()), string.Join(";", typen.ToArray()),
						Text(table, "URL"), datenträger, Text(table, "Name"), Text(table, "Description")));
				}
			}
			return tabellen.ToArray();
		}

		/// <summary>
		/// Schreibt die DTD, auf die der Index verweist.
		/// </summary>
		public static void WriteDTD(string Datei, string Pfad)
		{
			File.WriteAllText(Pfad + Datei, DTD, Encoding.UTF8);
		}

		/// <summary>
		/// Der Index über die Tabellen, nach Datenträgern gruppiert; der Zeitraum (DatumVon bis DatumBis) gilt
		/// für die Tabellen dieses Exports, nicht für die aus einem vorhandenen Index gelesenen.
		/// </summary>
		public static XmlDocument ErzeugeXml(string Version, string Firma, string Adresse, string Beschreibung, GDPdUTabelle[] Tabs, ZephirDate DatumVon, ZephirDate DatumBis)
		{
			XmlDocument xml = new XmlDocument();
			xml.AppendChild(xml.CreateXmlDeclaration("1.0", "UTF-8", null));
			xml.AppendChild(xml.CreateDocumentType("DataSet", null, "GoBD-01-08-2002.dtd", null));
			XmlElement dataSet = xml.CreateElement("DataSet");
			xml.AppendChild(dataSet);
			Element(dataSet, "Version", Version);
			XmlElement lieferant = Element(dataSet, "DataSupplier", null);
			Element(lieferant, "Name", Firma);
			Element(lieferant, "Location", Adresse);
			Element(lieferant, "Comment", Beschreibung);

			Dictionary<string, XmlElement> medien = new Dictionary<string, XmlElement>();
			foreach (GDPdUTabelle tab in Tabs ?? new GDPdUTabelle[0])
			{
				XmlElement media;
				if (!medien.TryGetValue(tab.Datenträgernummer, out media))
				{
					media = Element(dataSet, "Media", null);
					Element(media, "Name", tab.Datenträgernummer);
					medien.Add(tab.Datenträgernummer, media);
				}
				XmlElement table = Element(media, "Table", null);
				Element(table, "URL", tab.URL);
				Element(table, "Name", tab.Bezeichnung);
				Element(table, "Description", tab.Beschreibung);
				if (!(tab is AbstrakteGDPdUTabelle) && DatumVon != null && DatumBis != null)
				{
					XmlElement zeitraum = Element(Element(table, "Validity", null), "Range", null);
					Element(zeitraum, "From", DatumVon.ToString("dd.MM.yyyy"));
					Element(zeitraum, "To", DatumBis.ToString("dd.MM.yyyy"));
				}
				Element(table, "DecimalSymbol", ",");
				Element(table, "DigitGroupingSymbol", ".");
				// die erste Zeile der Datei ist die Kopfzeile
				Element(Element(table, "Range", null), "From", "2");
				XmlElement spalten = Element(table, "VariableLength", null);
				Element(spalten, "ColumnDelimiter", ";");
				Element(spalten, "TextEncapsulator", "\"");
				string[] namen = tab.Header.Split(';');
				string[] typen = tab.Format.Split(';');
				for (int i = 0; i < namen.Length; i++)
				{
					XmlElement spalte = Element(spalten, "VariableColumn", null);
					Element(spalte, "Name", namen[i]);
					string typ = i < typen.Length ? typen[i] : "AlphaNumeric";
					if (typ == "Numeric")
						Element(Element(spalte, "Numeric", null), "Accuracy", "2");
					else if (typ == "Date")
						Element(Element(spalte, "Date", null), "Format", DATUMSFORMAT);
					else
						Element(spalte, "AlphaNumeric", null);
				}
			}
			return xml;
		}

		/// <summary>
		/// Schreibt den Index in die Datei im Zielverzeichnis.
		/// </summary>
		public static void WriteXml(XmlDocument Xml, string Datei, string Pfad)
		{
			XmlWriterSettings einstellungen = new XmlWriterSettings();
			einstellungen.Indent = true;
			einstellungen.Encoding = new UTF8Encoding(false);
			using (XmlWriter w = XmlWriter.Create(Pfad + Datei, einstellungen))
				Xml.Save(w);
		}

		private static XmlElement Element(XmlElement Eltern, string Name, string Wert)
		{
			XmlElement e = Eltern.OwnerDocument.CreateElement(Name);
			if (Wert != null)
				e.InnerText = Wert;
			Eltern.AppendChild(e);
			return e;
		}

		private static string Text(XmlNode Knoten, string Name)
		{
			XmlNode n = Knoten.SelectSingleNode(Name);
			return n == null ? "" : n.InnerText;
		}
	}
}
