// Stand-in for Microsoft.Office.Interop.Word (automation of the Word host program, which these machines lack
// and no registry serves). It lets the letter jobs run: open a document or template file, read and fill its
// bookmarks, append other documents with page breaks, save. Word documents (.docx/.dotx/.docm, zip with
// word/document.xml) and RTF files have real bookmarks here; other files are copied as they are and show no
// bookmarks. Only the members the callers use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace Microsoft.Office.Interop.Word
{
	/// <summary>Art eines Umbruchs.</summary>
	public enum WdBreakType
	{
		wdSectionBreakNext = 2,
		wdPageBreak = 7
	}

	public delegate void ApplicationEvents2_QuitEventHandler();

	/// <summary>Ereignisse der Anwendung.</summary>
	public interface ApplicationEvents2_Event
	{
		event ApplicationEvents2_QuitEventHandler Quit;
	}

	/// <summary>Die Textverarbeitung: Dokumente, Auswahl, Beenden.</summary>
	public class Application : ApplicationEvents2_Event
	{
		private readonly Documents documents;
		private readonly Selection selection;
		private ApplicationEvents2_QuitEventHandler quit;

		public Application()
		{
			documents = new Documents(this);
			selection = new Selection(this);
		}

		/// <summary>Sichtbarkeit (ohne Oberfläche nur gemerkt).</summary>
		public bool Visible { get; set; }

		public Documents Documents
		{
			get { return documents; }
		}

		public Selection Selection
		{
			get { return selection; }
		}

		/// <summary>Das zuletzt angelegte, geöffnete oder aktivierte Dokument.</summary>
		public Document ActiveDocument { get; internal set; }

		event ApplicationEvents2_QuitEventHandler ApplicationEvents2_Event.Quit
		{
			add { quit += value; }
			remove { quit -= value; }
		}

		/// <summary>Schließt alle Dokumente ohne zu speichern und meldet das Beenden.</summary>
		public void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument)
		{
			documents.AlleSchliessen();
			ApplicationEvents2_QuitEventHandler h = quit;
			if (h != null)
				h();
		}
	}

	public class ApplicationClass : Application
	{
	}

	/// <summary>Die offenen Dokumente.</summary>
	public class Documents : IEnumerable
	{
		private readonly Application application;
		private readonly List<Document> liste = new List<Document>();

		internal Documents(Application application)
		{
			this.application = application;
		}

		public int Count
		{
			get { return liste.Count; }
		}

		/// <summary>Der Dateiname, wie Word ihn nimmt: "\" trennt die Ordner (Mono unter Linux nähme ihn als Teil des Namens).</summary>
		private static string Pfad(object o)
		{
			if (o == null || o is System.Reflection.Missing)
				return null;
			return Convert.ToString(o).Replace('\\', Path.DirectorySeparatorChar);
		}

		/// <summary>Öffnet eine Datei.</summary>
		public Document Open(ref object fileName, ref object confirmConversions, ref object readOnly, ref object addToRecentFiles,
			ref object passwordDocument, ref object passwordTemplate, ref object revert, ref object writePasswordDocument,
			ref object writePasswordTemplate, ref object format, ref object encoding, ref object visible)
		{
			string pfad = Pfad(fileName);
			if (string.IsNullOrEmpty(pfad) || !File.Exists(pfad))
				throw new FileNotFoundException("Dokument nicht gefunden.", pfad);
			return Aufnehmen(new Document(application, File.ReadAllBytes(pfad), pfad));
		}

		/// <summary>Legt ein neues Dokument an, aus der Vorlage oder leer.</summary>
		public Document Add(ref object template, ref object newTemplate, ref object documentType, ref object visible)
		{
			string pfad = Pfad(template);
			Document d;
			if (!string.IsNullOrEmpty(pfad))
			{
				if (!File.Exists(pfad))
					throw new FileNotFoundException("Vorlage nicht gefunden.", pfad);
				d = new Document(application, File.ReadAllBytes(pfad), null);
			}
			else
				d = new Document(application, Encoding.ASCII.GetBytes(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}" + "\r\n}"), null);
			return Aufnehmen(d);
		}

		private Document Aufnehmen(Document d)
		{
			liste.Add(d);
			application.ActiveDocument = d;
			return d;
		}

		internal void Entfernen(Document d)
		{
			liste.Remove(d);
			if (application.ActiveDocument == d)
				application.ActiveDocument = liste.Count > 0 ? liste[liste.Count - 1] : null;
		}

		internal void AlleSchliessen()
		{
			liste.Clear();
			application.ActiveDocument = null;
		}

		public IEnumerator GetEnumerator()
		{
			return liste.GetEnumerator();
		}
	}

	/// <summary>Die Einfügemarke: am Ende des aktiven Dokuments.</summary>
	public class Selection
	{
		private readonly Application application;

		internal Selection(Application application)
		{
			this.application = application;
		}

		private Document Ziel()
		{
			if (application.ActiveDocument == null)
				throw new InvalidOperationException("Kein aktives Dokument.");
			return application.ActiveDocument;
		}

		/// <summary>Hängt den Inhalt einer Datei an das aktive Dokument an.</summary>
		public void InsertFile(string fileName, object range, object confirmConversions, object link, object attachment)
		{
			Ziel().Anhaengen(new Document(application, File.ReadAllBytes(fileName), fileName));
		}

		/// <summary>Wie oben, in der Form der Interop-Bibliothek (Argumente als ref).</summary>
		public void InsertFile(string fileName, ref object range, ref object confirmConversions, ref object link, ref object attachment)
		{
			InsertFile(fileName, range, confirmConversions, link, attachment);
		}

		/// <summary>Fügt einen Seitenumbruch an.</summary>
		public void InsertBreak(ref object type)
		{
			Ziel().Umbruch();
		}
	}

	/// <summary>Ein Textbereich (der Inhalt einer Textmarke).</summary>
	public class Range
	{
		private readonly Bookmark bookmark;

		internal Range(Bookmark bookmark)
		{
			this.bookmark = bookmark;
		}

		public string Text
		{
			get { return bookmark.Dokument.Inhalt.LiesMarke(bookmark.Name); }
			set { bookmark.Dokument.Inhalt.SchreibeMarke(bookmark.Name, value ?? ""); }
		}
	}

	/// <summary>Eine Textmarke.</summary>
	public class Bookmark
	{
		internal readonly Document Dokument;

		internal Bookmark(Document dokument, string name)
		{
			Dokument = dokument;
			Name = name;
		}

		public string Name { get; private set; }

		public Range Range
		{
			get { return new Range(this); }
		}
	}

	/// <summary>Die Textmarken eines Dokuments.</summary>
	public class Bookmarks : IEnumerable
	{
		private readonly Document dokument;

		internal Bookmarks(Document dokument)
		{
			this.dokument = dokument;
		}

		public int Count
		{
			get { return dokument.Inhalt.Marken().Count; }
		}

		public bool Exists(string name)
		{
			foreach (string n in dokument.Inhalt.Marken())
				if (string.Equals(n, name, StringComparison.OrdinalIgnoreCase))
					return true;
			return false;
		}

		/// <summary>Textmarke nach Namen oder Nummer (ab 1).</summary>
		public Bookmark Item(ref object index)
		{
			List<string> namen = dokument.Inhalt.Marken();
			if (index is int)
				return new Bookmark(dokument, namen[(int)index - 1]);
			string name = Convert.ToString(index);
			foreach (string n in namen)
				if (string.Equals(n, name, StringComparison.OrdinalIgnoreCase))
					return new Bookmark(dokument, n);
			throw new ArgumentException("Textmarke nicht im Dokument: " + name);
		}

		public IEnumerator GetEnumerator()
		{
			List<Bookmark> liste = new List<Bookmark>();
			foreach (string n in dokument.Inhalt.Marken())
				liste.Add(new Bookmark(dokument, n));
			return liste.GetEnumerator();
		}
	}

	/// <summary>Ein Dokument.</summary>
	public class Document
	{
		private readonly Application application;
		internal readonly DokumentInhalt Inhalt;
		private string fullName;

		internal Document(Application application, byte[] daten, string pfad)
		{
			this.application = application;
			Inhalt = DokumentInhalt.Lies(daten);
			fullName = pfad;
		}

		/// <summary>Dateiname (ohne Pfad); neue Dokumente heißen "Dokument".</summary>
		public string Name
		{
			get { return string.IsNullOrEmpty(fullName) ? "Dokument" : Path.GetFileName(fullName); }
		}

		public string FullName
		{
			get { return fullName ?? Name; }
		}

		public Bookmarks Bookmarks
		{
			get { return new Bookmarks(this); }
		}

		public void Activate()
		{
			application.ActiveDocument = this;
		}

		/// <summary>Speichert das Dokument unter dem Dateinamen.</summary>
		public void SaveAs(ref object fileName, ref object fileFormat, ref object lockComments, ref object password,
			ref object addToRecentFiles, ref object writePassword, ref object readOnlyRecommended, ref object embedTrueTypeFonts,
			ref object saveNativePictureFormat, ref object saveFormsData, ref object saveAsAOCELetter)
		{
			string pfad = Convert.ToString(fileName);
			File.WriteAllBytes(pfad, Inhalt.Daten(Path.GetExtension(pfad)));
			fullName = pfad;
		}

		/// <summary>Schließt das Dokument (ohne zu speichern).</summary>
		public void Close(ref object saveChanges, ref object originalFormat, ref object routeDocument)
		{
			application.Documents.Entfernen(this);
		}

		internal void Anhaengen(Document anderes)
		{
			Inhalt.Anhaengen(anderes.Inhalt);
		}

		internal void Umbruch()
		{
			Inhalt.Umbruch();
		}
	}

	/// <summary>Inhalt eines Dokuments in seinem Dateiformat.</summary>
	internal abstract class DokumentInhalt
	{
		public static DokumentInhalt Lies(byte[] daten)
		{
			if (daten.Length > 4 && daten[0] == (byte)'P' && daten[1] == (byte)'K')
				return new DocxInhalt(daten);
			if (daten.Length > 5 && Encoding.ASCII.GetString(daten, 0, 5) == @"{\rtf")
				return new RtfInhalt(daten);
			return new FremdInhalt(daten);
		}

		public abstract List<string> Marken();
		public abstract string LiesMarke(string name);
		public abstract void SchreibeMarke(string name, string text);
		public abstract void Anhaengen(DokumentInhalt anderes);
		public abstract void Umbruch();
		public abstract byte[] Daten(string endung);
	}

	/// <summary>Datei, deren Format der Ersatz nicht bearbeitet: ohne Textmarken, wird unverändert gespeichert.</summary>
	internal sealed class FremdInhalt : DokumentInhalt
	{
		private readonly byte[] daten;

		public FremdInhalt(byte[] daten)
		{
			this.daten = daten;
		}

		public override List<string> Marken()
		{
			return new List<string>();
		}

		public override string LiesMarke(string name)
		{
			throw new ArgumentException("Textmarke nicht im Dokument: " + name);
		}

		public override void SchreibeMarke(string name, string text)
		{
			throw new ArgumentException("Textmarke nicht im Dokument: " + name);
		}

		public override void Anhaengen(DokumentInhalt anderes)
		{
			throw new NotSupportedException("Dieses Dokumentformat kann nicht zusammengefügt werden.");
		}

		public override void Umbruch()
		{
		}

		public override byte[] Daten(string endung)
		{
			return daten;
		}
	}

	/// <summary>RTF: Textmarken {\*\bkmkstart Name} … {\*\bkmkend Name}.</summary>
	internal sealed class RtfInhalt : DokumentInhalt
	{
		private string text;

		public RtfInhalt(byte[] daten)
		{
			text = Encoding.GetEncoding(1252).GetString(daten);
		}

		public override List<string> Marken()
		{
			List<string> namen = new List<string>();
			foreach (Match m in Regex.Matches(text, @"\{\\\*\\bkmkstart\s+([^}]*)\}"))
				namen.Add(m.Groups[1].Value.Trim());
			return namen;
		}

		private bool Suche(string name, out int anfang, out int ende)
		{
			Match s = Regex.Match(text, @"\{\\\*\\bkmkstart\s+" + Regex.Escape(name) + @"\s*\}", RegexOptions.IgnoreCase);
			anfang = ende = -1;
			if (!s.Success)
				return false;
			anfang = s.Index + s.Length;
			Match e = new Regex(@"\{\\\*\\bkmkend\s+" + Regex.Escape(name) + @"\s*\}", RegexOptions.IgnoreCase).Match(text, anfang);
			ende = e.Success ? e.Index : anfang;
			return true;
		}

		public override string LiesMarke(string name)
		{
			int a, e;
			if (!Suche(name, out a, out e))
				throw new ArgumentException("Textmarke nicht im Dokument: " + name);
			string roh = text.Substring(a, e - a);
			roh = Regex.Replace(roh, @"\\par\b ?", "\r");
			roh = Regex.Replace(roh, @"\\'([0-9a-fA-F]{2})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
			roh = Regex.Replace(roh, @"\\[a-zA-Z]+-?\d* ?|[{}]", "");
			return roh.Replace("\\\\", "\\");
		}

		private static string Kodiere(string s)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char ch in s)
			{
				if (ch == '\\' || ch == '{' || ch == '}')
					sb.Append('\\').Append(ch);
				else if (ch == '\r')
					sb.Append("\\par ");
				else if (ch == '\n')
					continue;
				else if (ch > 127)
					sb.Append("\\u").Append((int)(short)ch).Append('?');
				else
					sb.Append(ch);
			}
			return sb.ToString();
		}

		public override void SchreibeMarke(string name, string neu)
		{
			int a, e;
			if (!Suche(name, out a, out e))
				throw new ArgumentException("Textmarke nicht im Dokument: " + name);
			text = text.Substring(0, a) + Kodiere(neu) + text.Substring(e);
		}

		private int Ende()
		{
			return text.LastIndexOf('}');
		}

		public override void Anhaengen(DokumentInhalt anderes)
		{
			RtfInhalt rtf = anderes as RtfInhalt;
			if (rtf == null)
				throw new NotSupportedException("Nur RTF-Dokumente lassen sich an RTF anhängen.");
			// Der Rumpf des anderen Dokuments ohne Kopf (Schrift-, Farbtabellen) wird als Gruppe angehängt.
			string anderer = rtf.text;
			int anfang = anderer.IndexOf("\\pard", StringComparison.Ordinal);
			if (anfang < 0)
				anfang = anderer.IndexOf('{', 1) < 0 ? 6 : anderer.IndexOf('{', 1);
			int ende = anderer.LastIndexOf('}');
			string rumpf = anderer.Substring(anfang, Math.Max(0, ende - anfang));
			int e = Ende();
			text = text.Substring(0, e) + "{" + rumpf + "}" + text.Substring(e);
		}

		public override void Umbruch()
		{
			int e = Ende();
			text = text.Substring(0, e) + "\\page " + text.Substring(e);
		}

		public override byte[] Daten(string endung)
		{
			return Encoding.GetEncoding(1252).GetBytes(text);
		}
	}

	/// <summary>Word-Dokument (Office Open XML): Textmarken in word/document.xml.</summary>
	internal sealed class DocxInhalt : DokumentInhalt
	{
		private const string W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
		private readonly Dictionary<string, byte[]> teile = new Dictionary<string, byte[]>(StringComparer.Ordinal);
		private readonly List<string> reihenfolge = new List<string>();
		private readonly XmlDocument dokument = new XmlDocument();
		private readonly XmlNamespaceManager ns;

		public DocxInhalt(byte[] daten)
		{
			using (ZipArchive zip = new ZipArchive(new MemoryStream(daten), ZipArchiveMode.Read))
			{
				foreach (ZipArchiveEntry e in zip.Entries)
				{
					using (Stream s = e.Open())
					{
						MemoryStream ms = new MemoryStream();
						s.CopyTo(ms);
						teile[e.FullName] = ms.ToArray();
						reihenfolge.Add(e.FullName);
					}
				}
			}
			byte[] haupt;
			if (!teile.TryGetValue("word/document.xml", out haupt))
				throw new InvalidDataException("Kein Word-Dokument (word/document.xml fehlt).");
			dokument.PreserveWhitespace = true;
			dokument.Load(new MemoryStream(haupt));
			ns = new XmlNamespaceManager(dokument.NameTable);
			ns.AddNamespace("w", W);
		}

		private XmlElement Rumpf()
		{
			return (XmlElement)dokument.SelectSingleNode("/w:document/w:body", ns);
		}

		public override List<string> Marken()
		{
			List<string> namen = new List<string>();
			foreach (XmlElement e in dokument.SelectNodes("//w:bookmarkStart", ns))
			{
				string n = e.GetAttribute("name", W);
				if (!n.StartsWith("_", StringComparison.Ordinal))
					namen.Add(n);
			}
			return namen;
		}

		private XmlElement Anfang(string name)
		{
			foreach (XmlElement e in dokument.SelectNodes("//w:bookmarkStart", ns))
				if (string.Equals(e.GetAttribute("name", W), name, StringComparison.OrdinalIgnoreCase))
					return e;
			throw new ArgumentException("Textmarke nicht im Dokument: " + name);
		}

		/// <summary>Die Textknoten (w:t) zwischen Anfang und Ende einer Textmarke, in Dokumentreihenfolge.</summary>
		private List<XmlElement> Texte(XmlElement anfang)
		{
			string id = anfang.GetAttribute("id", W);
			List<XmlElement> texte = new List<XmlElement>();
			bool drin = false;
			foreach (XmlNode k in dokument.SelectNodes("//w:bookmarkStart | //w:bookmarkEnd | //w:t | //w:br | //w:tab", ns))
			{
				XmlElement e = (XmlElement)k;
				if (e == anfang)
				{
					drin = true;
					continue;
				}
				if (!drin)
					continue;
				if (e.LocalName == "bookmarkEnd" && e.GetAttribute("id", W) == id)
					break;
				if (e.LocalName == "t")
					texte.Add(e);
			}
			return texte;
		}

		public override string LiesMarke(string name)
		{
			StringBuilder sb = new StringBuilder();
			foreach (XmlElement t in Texte(Anfang(name)))
				sb.Append(t.InnerText);
			return sb.ToString();
		}

		public override void SchreibeMarke(string name, string text)
		{
			XmlElement anfang = Anfang(name);
			List<XmlElement> alte = Texte(anfang);
			// Der neue Text kommt in den ersten alten Textknoten (Formatierung bleibt), die übrigen werden geleert.
			XmlElement ziel;
			if (alte.Count > 0)
			{
				ziel = alte[0];
				for (int i = 1; i < alte.Count; i++)
					alte[i].InnerText = "";
			}
			else
			{
				XmlElement run = dokument.CreateElement("w", "r", W);
				ziel = dokument.CreateElement("w", "t", W);
				run.AppendChild(ziel);
				if (anfang.ParentNode.LocalName == "body")
				{
					XmlElement p = dokument.CreateElement("w", "p", W);
					p.AppendChild(run);
					anfang.ParentNode.InsertAfter(p, anfang);
				}
				else
					anfang.ParentNode.InsertAfter(run, anfang);
			}
			ziel.InnerText = text.Replace("\r\n", "\n").Replace('\r', '\n').Replace('\n', ' ');
			ziel.SetAttribute("xml:space", "preserve");
		}

		public override void Anhaengen(DokumentInhalt anderes)
		{
			DocxInhalt docx = anderes as DocxInhalt;
			if (docx == null)
				throw new NotSupportedException("Nur Word-Dokumente lassen sich an Word-Dokumente anhängen.");
			XmlElement rumpf = Rumpf();
			XmlNode sect = rumpf.SelectSingleNode("w:sectPr", ns);
			foreach (XmlNode k in docx.Rumpf().ChildNodes)
			{
				if (k.LocalName == "sectPr")
					continue;
				XmlNode kopie = dokument.ImportNode(k, true);
				if (sect != null)
					rumpf.InsertBefore(kopie, sect);
				else
					rumpf.AppendChild(kopie);
			}
		}

		public override void Umbruch()
		{
			XmlElement p = dokument.CreateElement("w", "p", W);
			XmlElement r = dokument.CreateElement("w", "r", W);
			XmlElement br = dokument.CreateElement("w", "br", W);
			br.SetAttribute("type", W, "page");
			r.AppendChild(br);
			p.AppendChild(r);
			XmlElement rumpf = Rumpf();
			XmlNode sect = rumpf.SelectSingleNode("w:sectPr", ns);
			if (sect != null)
				rumpf.InsertBefore(p, sect);
			else
				rumpf.AppendChild(p);
		}

		public override byte[] Daten(string endung)
		{
			MemoryStream haupt = new MemoryStream();
			dokument.Save(haupt);
			teile["word/document.xml"] = haupt.ToArray();
			// Eine aus einer Vorlage (.dotx) erzeugte Datei wird als Dokument gespeichert, wenn ihr Name das verlangt.
			byte[] typen;
			if (teile.TryGetValue("[Content_Types].xml", out typen) && !string.Equals(endung, ".dotx", StringComparison.OrdinalIgnoreCase)
				&& !string.Equals(endung, ".dotm", StringComparison.OrdinalIgnoreCase))
			{
				string s = Encoding.UTF8.GetString(typen);
				s = s.Replace("wordprocessingml.template.main+xml", "wordprocessingml.document.main+xml");
				teile["[Content_Types].xml"] = Encoding.UTF8.GetBytes(s);
			}
			MemoryStream ziel = new MemoryStream();
			using (ZipArchive zip = new ZipArchive(ziel, ZipArchiveMode.Create, true))
			{
				foreach (string name in reihenfolge)
				{
					ZipArchiveEntry e = zip.CreateEntry(name);
					using (Stream s = e.Open())
						s.Write(teile[name], 0, teile[name].Length);
				}
			}
			return ziel.ToArray();
		}
	}
}
