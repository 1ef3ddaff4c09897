using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using DatabaseLibrary;
using XMLExport.Komponenten;

namespace XMLExport.Verarbeitung
{
	/// <summary>
	/// Ein XML-Dokument des Exports (geschrieben Element für Element nach den Knoten der
	/// Exportstruktur) oder des Imports (gelesen).
	/// </summary>
	public class XMLNeu
	{
		private XmlWriter writer;
		private XmlDocument dokument;

		/// <summary>
		/// Beginnt das Dokument "speicherort" mit dem Wurzelelement "name", der Beschreibung als
		/// Kommentar und, wenn angegeben, dem Verweis auf sein Schema "schemaPfad".
		/// </summary>
		public XMLNeu(string beschreibung, string name, string speicherort, string schemaPfad)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.Encoding = new UTF8Encoding(false);
			writer = XmlWriter.Create(speicherort, settings);
			writer.WriteStartDocument();
			if (!string.IsNullOrEmpty(beschreibung))
				writer.WriteComment(beschreibung.Replace("--", "- -"));
			writer.WriteStartElement(XmlConvert.EncodeLocalName(name));
			if (!string.IsNullOrEmpty(schemaPfad))
				writer.WriteAttributeString("xsi", "noNamespaceSchemaLocation", XmlSchema.InstanceNamespace, new Uri(Path.GetFullPath(schemaPfad)).AbsoluteUri);
		}

		/// <summary>
		/// Liest das Dokument "datei".
		/// </summary>
		public XMLNeu(string datei)
		{
			dokument = new XmlDocument();
			dokument.Load(datei);
		}

		public XmlDocument XmlDokument
		{
			get { return dokument; }
		}

		/// <summary>
		/// Schreibt den Datensatz "obj" als Element "exportbereich" mit den Membern, die
		/// "subNodes" nennen (Text des Knotens: Name des Members).
		/// </summary>
		public void BuildXMLElement(object obj, Type objType, ExportTreeNode[] subNodes, string exportbereich)
		{
			writer.WriteStartElement(XmlConvert.EncodeLocalName(exportbereich));
			SchreibeKnoten(obj, objType, subNodes);
			writer.WriteEndElement();
		}

		private void SchreibeKnoten(object obj, Type typ, IEnumerable knoten)
		{
			foreach (ExportTreeNode node in knoten)
			{
				string name = XmlConvert.EncodeLocalName(node.Text);
				MemberInfo member = Member(typ, node.Text);
				if (member == null)
					continue;
				// Item: der Indexer einer Sammlung steht für ihre Einträge.
				if (member is PropertyInfo && ((PropertyInfo)member).GetIndexParameters().Length > 0)
				{
					if (obj is IEnumerable)
					{
						foreach (object eintrag in (IEnumerable)obj)
							SchreibeWert(name, eintrag, node);
					}
					continue;
				}
				object wert = member is PropertyInfo ? ((PropertyInfo)member).GetValue(obj, null) : ((FieldInfo)member).GetValue(obj);
				if (wert == null)
					continue;
				if (wert is Array && node.Nodes.Count > 0)
				{
					ExportTreeNode element = (ExportTreeNode)node.Nodes[0];
					writer.WriteStartElement(name);
					foreach (object eintrag in (Array)wert)
					{
						if (eintrag != null)
							SchreibeWert(XmlConvert.EncodeLocalName(element.Text), eintrag, element);
					}
					writer.WriteEndElement();
				}
				else
					SchreibeWert(name, wert, node);
			}
		}

		private void SchreibeWert(string name, object wert, ExportTreeNode node)
		{
			if (wert == null)
				return;
			writer.WriteStartElement(name);
			if (node.type == Datentypart.Complex || node.Nodes.Count > 0)
				SchreibeKnoten(wert, wert.GetType(), node.Nodes);
			else
				writer.WriteString(Text(wert));
			writer.WriteEndElement();
		}

		private static MemberInfo Member(Type typ, string name)
		{
			const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
			foreach (PropertyInfo p in typ.GetProperties(flags))
			{
				if (p.Name == name && p.CanRead)
					return p;
			}
			return typ.GetField(name, flags);
		}

		/// <summary>
		/// Der Wert in der Schreibweise von XML Schema.
		/// </summary>
		private static string Text(object wert)
		{
			if (wert is ZephirDate)
				wert = ((ZephirDate)wert).Date;
			if (wert is DateTime)
				return XmlConvert.ToString((DateTime)wert, "yyyy-MM-ddTHH:mm:ss");
			if (wert is bool)
				return XmlConvert.ToString((bool)wert);
			if (wert is IFormattable && !(wert is Enum))
				return ((IFormattable)wert).ToString(null, CultureInfo.InvariantCulture);
			return wert.ToString();
		}

		/// <summary>
		/// Schließt das Wurzelelement und das Dokument.
		/// </summary>
		public void BeendeDokument()
		{
			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Close();
		}

		/// <summary>
		/// Nach einem Fehler: schließt die Datei "datei" und löscht sie, damit kein halbes
		/// Dokument liegen bleibt.
		/// </summary>
		public void BeendeDokumentWithException(string datei)
		{
			try
			{
				writer.Close();
			}
			catch (InvalidOperationException)
			{
			}
			if (File.Exists(datei))
				File.Delete(datei);
		}
	}
}
