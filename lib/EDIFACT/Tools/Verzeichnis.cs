using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using DatabaseLibrary;

namespace EDIFACT.Tools
{
	/// <summary>
	/// Liest die UN/EDIFACT-Verzeichnisse eines Ordners (Textform der UN-Verzeichnisse) und trägt sie
	/// als XML in die Tabellen ein, aus denen der Mapping-Editor und die Schnittstellen lesen:
	/// Codelisten (UNCL.xxx) in edifactqualifier (/qualifier/values/value[@id]), Segmente (EDSD.xxx) in
	/// edifactsegment (name, version, description, text, structure mit composite/field/qualifier) und
	/// Nachrichten (TYP_D.xxx, die Segmenttabelle) in edifactmessage (name, version, description, text,
	/// structure mit segment/segmentgroup). Version "D" + Endung der Datei, z.B. D96A.
	/// </summary>
	public class Verzeichnis
	{
		private static readonly Regex segmentKopf = new Regex(@"^\s+([A-Z]{3})\s{2,}(\S.*?)\s*$");
		private static readonly Regex segmentPosition = new Regex(@"^(\d{3})\s+([A-Z]\d{3}|\d{4})\s+(\S.*?)\s{2,}([MC])\s+(\d+)\s*(\S*)\s*$");
		private static readonly Regex komponente = new Regex(@"^\s+(\d{4})\s+(\S.*?)\s{2,}([MC])\s*(\d*)\s+(\S+)\s*$");
		private static readonly Regex codelisteKopf = new Regex(@"^\s*(\d{4})\s{2,}(\S.*?)\s*(\[[A-Z]\])?\s*$");
		private static readonly Regex code = new Regex(@"^(\s{4,10})(\S+)\s{2,}(\S.*?)\s*$");
		private static readonly Regex nachrichtSegment = new Regex(@"^(\d{4})\s+([A-Z]{3})\s+(\S.*?)\s{2,}([MC])\s+(\d+)([-+|\s]*)$");
		private static readonly Regex nachrichtGruppe = new Regex(@"^(\d{4})\s+-+\s*Segment group\s+(\d+)\s*-*\s+([MC])\s+(\d+)[-+|\s]*$", RegexOptions.IgnoreCase);
		private static readonly Regex format = new Regex(@"^(an|a|n)(\.\.)?(\d+)$");

		private readonly DB_Connection db;
		private readonly HashSet<string> codierteElemente = new HashSet<string>();

		public int Codelisten;
		public int Segmente;
		public int Nachrichten;

		public Verzeichnis(DB_Connection db)
		{
			this.db = db;
		}

		/// <summary>
		/// Liest alle Verzeichnisse des Ordners: erst die Codelisten (sie bestimmen, welche Datenelemente
		/// codiert sind), dann die Segmente, dann die Nachrichten.
		/// </summary>
		public void Einlesen(string ordner)
		{
			string[] dateien = Directory.GetFiles(ordner);
			Array.Sort(dateien, StringComparer.OrdinalIgnoreCase);
			foreach (string datei in dateien)
				if (Path.GetFileName(datei).StartsWith("UNCL.", StringComparison.OrdinalIgnoreCase))
					CodelistenEinlesen(datei);
			foreach (string datei in dateien)
				if (Path.GetFileName(datei).StartsWith("EDSD.", StringComparison.OrdinalIgnoreCase))
					SegmenteEinlesen(datei);
			foreach (string datei in dateien)
				if (Regex.IsMatch(Path.GetFileName(datei), @"^[A-Z]{6}_D\.", RegexOptions.IgnoreCase))
					NachrichtEinlesen(datei);
		}

		/// <summary>
		/// Version des Verzeichnisses aus der Endung der Datei: ".96A" gibt D96A.
		/// </summary>
		public static string Version(string datei)
		{
			string endung = Path.GetExtension(datei).TrimStart('.').ToUpperInvariant();
			return endung.StartsWith("D") ? endung : "D" + endung;
		}

		/// <summary>
		/// Die Zeilen der Datei, das Änderungszeichen in der ersten Spalte (+ * # | X) durch ein
		/// Leerzeichen ersetzt.
		/// </summary>
		private static List<string> Zeilen(string datei)
		{
			List<string> zeilen = new List<string>();
			foreach (string z in File.ReadAllLines(datei, Encoding.GetEncoding("ISO-8859-1")))
			{
				string zeile = z.TrimEnd();
				if (zeile.Length > 0 && "+*#|X".IndexOf(zeile[0]) >= 0 && !zeile.StartsWith("--"))
					zeile = " " + zeile.Substring(1);
				zeilen.Add(zeile);
			}
			return zeilen;
		}

		private static bool Trenner(string zeile)
		{
			return zeile.StartsWith("-----");
		}

		private static XmlElement Element(XmlDocument doc, XmlNode eltern, string name, string text)
		{
			XmlElement e = doc.CreateElement(name);
			if (!string.IsNullOrEmpty(text))
				e.InnerText = text;
			eltern.AppendChild(e);
			return e;
		}

		private static byte[] Bytes(XmlDocument doc)
		{
			return new UTF8Encoding(false).GetBytes(doc.OuterXml);
		}

		#region Codelisten

		private void CodelistenEinlesen(string datei)
		{
			string version = Version(datei);
			XmlDocument doc = null;
			XmlElement werte = null;
			bool kopfErwartet = false;
			foreach (string zeile in Zeilen(datei))
			{
				if (Trenner(zeile))
				{
					CodelisteSpeichern(doc, version);
					doc = null;
					kopfErwartet = true;
					continue;
				}
				if (zeile.Trim().Length == 0)
					continue;
				if (kopfErwartet)
				{
					kopfErwartet = false;
					Match k = codelisteKopf.Match(zeile);
					if (k.Success)
					{
						doc = new XmlDocument();
						XmlElement wurzel = doc.CreateElement("qualifier");
						wurzel.SetAttribute("id", k.Groups[1].Value);
						doc.AppendChild(wurzel);
						Element(doc, wurzel, "name", k.Groups[2].Value);
						werte = Element(doc, wurzel, "values", null);
					}
					continue;
				}
				if (doc == null)
					continue;
				string inhalt = zeile.Trim();
				if (inhalt.StartsWith("Desc:") || inhalt.StartsWith("Repr:") || inhalt.StartsWith("Note:"))
					continue;
				Match c = code.Match(zeile);
				if (c.Success)
				{
					XmlElement wert = Element(doc, werte, "value", null);
					wert.SetAttribute("id", c.Groups[2].Value);
					Element(doc, wert, "description", c.Groups[3].Value);
				}
			}
			CodelisteSpeichern(doc, version);
		}

		private void CodelisteSpeichern(XmlDocument doc, string version)
		{
			if (doc == null)
				return;
			string id = doc.DocumentElement.GetAttribute("id");
			codierteElemente.Add(id);
			db.nonquery("DELETE FROM edifactqualifier WHERE ACODE = @code AND AVERSION = @version", new Parameter("code", id), new Parameter("version", version));
			db.InsertValues("edifactqualifier", new Parameter("AVERSION", version), new Parameter("ACODE", id), new Parameter("BLOBQUALIFIER", Bytes(doc)));
			Codelisten++;
		}

		#endregion

		#region Segmente

		private void SegmenteEinlesen(string datei)
		{
			string version = Version(datei);
			XmlDocument doc = null;
			XmlElement text = null, struktur = null, composite = null;
			bool kopfErwartet = false, funktion = false;
			foreach (string zeile in Zeilen(datei))
			{
				if (Trenner(zeile))
				{
					SegmentSpeichern(doc, version);
					doc = null;
					kopfErwartet = true;
					continue;
				}
				if (zeile.Trim().Length == 0)
				{
					funktion = false;
					continue;
				}
				if (kopfErwartet)
				{
					kopfErwartet = false;
					Match k = segmentKopf.Match(zeile);
					if (k.Success)
					{
						doc = new XmlDocument();
						XmlElement wurzel = doc.CreateElement("segment");
						doc.AppendChild(wurzel);
						Element(doc, wurzel, "name", k.Groups[1].Value);
						Element(doc, wurzel, "version", version);
						Element(doc, wurzel, "description", k.Groups[2].Value);
						text = Element(doc, wurzel, "text", null);
						struktur = Element(doc, wurzel, "structure", null);
						composite = null;
					}
					continue;
				}
				if (doc == null)
					continue;
				string inhalt = zeile.Trim();
				if (inhalt.StartsWith("Function:"))
				{
					text.InnerText = inhalt.Substring(9).Trim();
					funktion = true;
					continue;
				}
				Match p = segmentPosition.Match(zeile);
				if (p.Success)
				{
					funktion = false;
					string id = p.Groups[2].Value;
					if (char.IsLetter(id[0]))
					{
						composite = Element(doc, struktur, "composite", null);
						composite.SetAttribute("id", id);
						Element(doc, composite, "description", p.Groups[3].Value);
						Element(doc, composite, "status", p.Groups[4].Value);
						// Service composites (S...) carry no repetition of their own.
						if (id[0] != 'S')
							Element(doc, composite, "repeat", p.Groups[5].Value);
					}
					else
					{
						composite = null;
						Feld(doc, struktur, id, p.Groups[3].Value, p.Groups[4].Value, p.Groups[5].Value, p.Groups[6].Value);
					}
					continue;
				}
				Match m = komponente.Match(zeile);
				if (m.Success && composite != null && !funktion)
				{
					Feld(doc, composite, m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value, m.Groups[4].Value.Length == 0 ? "1" : m.Groups[4].Value, m.Groups[5].Value);
					continue;
				}
				if (funktion)
					text.InnerText += " " + inhalt;
			}
			SegmentSpeichern(doc, version);
		}

		/// <summary>
		/// Ein Datenelement: qualifier, wenn es eine Codeliste hat, sonst field; Kinder description,
		/// status, repeat, type, min, max (an..35: an, 1, 35; n3: n, 3, 3).
		/// </summary>
		private void Feld(XmlDocument doc, XmlNode eltern, string id, string beschreibung, string status, string wiederholung, string darstellung)
		{
			XmlElement feld = Element(doc, eltern, codierteElemente.Contains(id) ? "qualifier" : "field", null);
			feld.SetAttribute("id", id);
			Element(doc, feld, "description", beschreibung);
			Element(doc, feld, "status", status);
			Element(doc, feld, "repeat", wiederholung);
			Match f = format.Match(darstellung ?? "");
			Element(doc, feld, "type", f.Success ? f.Groups[1].Value : darstellung);
			Element(doc, feld, "min", f.Success ? (f.Groups[2].Success ? "1" : f.Groups[3].Value) : "");
			Element(doc, feld, "max", f.Success ? f.Groups[3].Value : "");
		}

		private void SegmentSpeichern(XmlDocument doc, string version)
		{
			if (doc == null)
				return;
			string tag = doc.DocumentElement.ChildNodes[0].InnerText;
			db.nonquery("DELETE FROM edifactsegment WHERE ATAG = @tag AND AVERSION = @version", new Parameter("tag", tag), new Parameter("version", version));
			db.InsertValues("edifactsegment", new Parameter("AVERSION", version), new Parameter("ATAG", tag), new Parameter("BLOBSEGMENT", Bytes(doc)));
			Segmente++;
		}

		#endregion

		#region Nachrichten

		/// <summary>
		/// Die Segmenttabelle einer Nachricht: Segmentzeilen (Pos Tag Name S R) und Gruppenzeilen
		/// ("---- Segment group n ---- S R"); jedes "+" am Ende einer Segmentzeile schließt eine Gruppe.
		/// </summary>
		private void NachrichtEinlesen(string datei)
		{
			string version = Version(datei);
			string typ = Path.GetFileNameWithoutExtension(datei).Substring(0, 6).ToUpperInvariant();
			XmlDocument doc = new XmlDocument();
			XmlElement wurzel = doc.CreateElement("message");
			doc.AppendChild(wurzel);
			Element(doc, wurzel, "name", typ);
			Element(doc, wurzel, "version", version);
			Element(doc, wurzel, "description", typ);
			Element(doc, wurzel, "text", null);
			Stack<XmlElement> ebenen = new Stack<XmlElement>();
			ebenen.Push(Element(doc, wurzel, "structure", null));
			int segmente = 0;
			foreach (string zeile in Zeilen(datei))
			{
				Match g = nachrichtGruppe.Match(zeile);
				if (g.Success)
				{
					XmlElement gruppe = Element(doc, ebenen.Peek(), "segmentgroup", null);
					gruppe.SetAttribute("id", "SG" + g.Groups[2].Value);
					gruppe.SetAttribute("number", g.Groups[2].Value);
					Element(doc, gruppe, "status", g.Groups[3].Value);
					Element(doc, gruppe, "repeat", g.Groups[4].Value);
					Element(doc, gruppe, "position", g.Groups[1].Value);
					Element(doc, gruppe, "description", "Segment group " + g.Groups[2].Value);
					ebenen.Push(gruppe);
					continue;
				}
				Match s = nachrichtSegment.Match(zeile);
				if (!s.Success)
					continue;
				XmlElement segment = Element(doc, ebenen.Peek(), "segment", null);
				segment.SetAttribute("id", s.Groups[2].Value);
				Element(doc, segment, "description", s.Groups[3].Value);
				Element(doc, segment, "status", s.Groups[4].Value);
				Element(doc, segment, "repeat", s.Groups[5].Value);
				Element(doc, segment, "position", s.Groups[1].Value);
				Element(doc, segment, "text", null);
				segmente++;
				foreach (char z in s.Groups[6].Value)
					if (z == '+' && ebenen.Count > 1)
						ebenen.Pop();
			}
			if (segmente == 0)
				return;
			db.nonquery("DELETE FROM edifactmessage WHERE ATYP = @typ AND AVERSION = @version", new Parameter("typ", typ), new Parameter("version", version));
			db.InsertValues("edifactmessage", new Parameter("ATYP", typ), new Parameter("AVERSION", version), new Parameter("BLOBMESSAGE", Bytes(doc)));
			Nachrichten++;
		}

		#endregion
	}
}
