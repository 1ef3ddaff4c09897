using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using FiBuModul;
using PeriodenAbschluss.Umsatzsteuer;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PeriodenAbschluss.Elster
{
	/// <summary>
	/// Die XML-Datei einer ELSTER-Übermittlung (stand nirgends; geschrieben nach ihren Aufrufern in ElsterFormular):
	/// Transferkopf (Verfahren, Datenart, Vorgang, Testmerker, Datenlieferant, Transportschlüssel) und ein
	/// Nutzdatenblock mit den Feldern der Umsatzsteuererklärung (E&lt;Zuordnungsnummer&gt;), der Voranmeldung
	/// (Kz&lt;Kennzahl&gt;), den Zeilen der Zusammenfassenden Meldung oder der Bescheidabholung (Anfrage, Abholung,
	/// Bestätigung). Die Datei wird unter ElsterPath geschrieben (path_i.xml); elsterxml ist ihr Text, den
	/// ElsterFormular an ERiC übergibt. rc 0: erstellt, sonst steht der Grund in fehlertext.
	/// </summary>
	public class ElsterXML
	{
		public const string ElsterNamespace = "http://www.elster.de/2002/XMLSchema";

		/// <summary>Pfad und Dateiname ohne laufende Nummer und Endung.</summary>
		public string path;
		/// <summary>Laufende Nummer der Datei (die erste freie ab 0).</summary>
		public int i;
		/// <summary>Pfad und Dateiname der geschriebenen XML-Datei.</summary>
		public string pathkomplett = "";
		/// <summary>Verzeichnis der Bescheiddaten (Abholung) bzw. von ElsterPath.</summary>
		public string verzeichnis;
		public string datenartversion = "";
		public string elsterxml = "";
		public string fehlertext = "";
		public int rc;
		public int jahr;
		/// <summary>Zahl der Nutzdatenblöcke der letzten Serverantwort (Nutzdatenblöckeextrahieren).</summary>
		public int anzahl;
		/// <summary>Die IDs der Bescheide, die abgeholt bzw. bestätigt werden.</summary>
		public List<string> idliste = new List<string>();
		public ElsterFormular.Abholungsschritt nutzdaten = ElsterFormular.Abholungsschritt.keineAbholung;

		private readonly User user;
		private readonly string steuernummer;
		private readonly string transportschlüssel;
		private readonly bool testmerker;
		private readonly bool authentifiziert;

		/// <summary>Die Umsatzsteuererklärung (Jahreserklärung), mit oder ohne Bescheidabholung.</summary>
		public ElsterXML(User User, UStErklärung UStE, string SteuerNummer, string PublicKey, bool Testmerker, bool Bescheidabholung, bool Schlüssel, string Email)
			: this(User, SteuerNummer, PublicKey, Testmerker, Schlüssel, ElsterFormular.ElsterPath, ERiC_Modul.USTE_FILE_NAME)
		{
			jahr = UStE.Jahr;
			datenartversion = "UStE_" + jahr;
			Dictionary<string, string> felder = new Dictionary<string, string>();
			foreach (object o in UStE.UStEListPos)
			{
				// nach dem Speichern stehen die Werte in UStVoranmeldungpositionen (Kennzahl: Elsternummer, Bezeichnung: Wert)
				if (o is ElsterPosition)
					felder["E" + ((ElsterPosition)o).ID] = ((ElsterPosition)o).Umsatz;
				else if (o is UStVoranmeldungpositionen)
					felder["E" + ((UStVoranmeldungpositionen)o).Kennzahl] = ((UStVoranmeldungpositionen)o).Bezeichnung;
			}
			Dictionary<string, string> kopf = new Dictionary<string, string>();
			if (Bescheidabholung)
				kopf["BescheidAbholung"] = "1";
			if (!string.IsNullOrEmpty(Email))
				kopf["Email"] = Email;
			Erstellen("ElsterErklaerung", "UStE", "Erklaerung", "UStE", kopf, felder, null);
		}

		/// <summary>Ein Schritt der Bescheidabholung zur Umsatzsteuererklärung (ClientCertPath: Verzeichnis der Bescheiddaten).</summary>
		public ElsterXML(User User, UStErklärung UStE, string SteuerNummer, string PublicKey, bool Testmerker, ElsterFormular.Abholungsschritt Nutzdaten,
			string ClientCertPath, string Fingerprintxml)
			: this(User, SteuerNummer, PublicKey, Testmerker, false, string.IsNullOrEmpty(ClientCertPath) ? ElsterFormular.ElsterPath : ClientCertPath,
				Nutzdaten == ElsterFormular.Abholungsschritt.Anfrage ? ERiC_Modul.USTEBescheidAnfrage_FILE_NAME
				: Nutzdaten == ElsterFormular.Abholungsschritt.Abholung ? ERiC_Modul.USTEBescheidAbholung_FILE_NAME : ERiC_Modul.USTEBescheidBestätigung_FILE_NAME)
		{
			jahr = UStE.Jahr;
			nutzdaten = Nutzdaten;
			datenartversion = "ElsterDatenabholung_" + jahr;
			if (Nutzdaten != ElsterFormular.Abholungsschritt.Anfrage)
				IDsLesen();
			Dictionary<string, string> kopf = new Dictionary<string, string>();
			kopf["Schritt"] = Nutzdaten.ToString();
			kopf["Datenart"] = "UStE";
			kopf["Jahr"] = jahr.ToString();
			if (!string.IsNullOrEmpty(Fingerprintxml))
				kopf["Fingerabdruck"] = Fingerprintxml;
			Erstellen("ElsterDatenabholung", "ElsterDatenabholung", "Datenabholung", Nutzdaten.ToString(), kopf, null, idliste);
		}

		/// <summary>Die Umsatzsteuer-Voranmeldung (Kz&lt;Kennzahl&gt; je Position mit Betrag).</summary>
		public ElsterXML(User User, UStVoranmeldung UStVA, string SteuerNummer, string PublicKey, bool Testmerker, bool Schlüssel)
			: this(User, SteuerNummer, PublicKey, Testmerker, Schlüssel, ElsterFormular.ElsterPath, ERiC_Modul.UST_FILE_NAME)
		{
			jahr = UStVA.Jahr;
			datenartversion = "UStVA_" + jahr;
			Dictionary<string, string> kopf = new Dictionary<string, string>();
			kopf["Jahr"] = jahr.ToString();
			kopf["Zeitraum"] = UStVA.Periode.ToString("00");
			Dictionary<string, string> felder = new Dictionary<string, string>();
			foreach (UStVoranmeldungpositionen p in UStVA.UstVAListPos)
				if (p.Kennzahl > 0 && p.Betrag != 0)
					felder["Kz" + p.Kennzahl.ToString("00")] = p.Betrag.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
			Erstellen("ElsterAnmeldung", "UStVA", "Anmeldungssteuern", "UStVA", kopf, felder, null);
		}

		/// <summary>Die Zusammenfassende Meldung (je Zeile ihre Spalten).</summary>
		public ElsterXML(User User, ZMeldung ZMeldung, string PublicKey, bool Testmerker, bool Schlüssel)
			: this(User, "", PublicKey, Testmerker, Schlüssel, ElsterFormular.ElsterPath, ERiC_Modul.ZMDO_FILE_NAME)
		{
			jahr = DateTime.Today.Year;
			datenartversion = "ZMDO";
			Erstellen("ElsterZM", "ZMDO", "ZM", "ZMDO", new Dictionary<string, string>(), null, null, ZMeldung.DataTable);
		}

		private ElsterXML(User User, string SteuerNummer, string PublicKey, bool Testmerker, bool Schlüssel, string Verzeichnis, string Dateiname)
		{
			user = User;
			steuernummer = SteuerNummer ?? "";
			transportschlüssel = PublicKey ?? "";
			testmerker = Testmerker;
			authentifiziert = Schlüssel;
			verzeichnis = Verzeichnis;
			path = Verzeichnis + Dateiname;
		}

		/// <summary>
		/// Schreibt das Dokument und die Datei; ein Fehler (kein Feld, Datei nicht schreibbar) setzt rc und fehlertext.
		/// </summary>
		private void Erstellen(string Verfahren, string Datenart, string Element, string Art, Dictionary<string, string> Kopf,
			Dictionary<string, string> Felder, List<string> IDs, DataTable Zeilen = null)
		{
			try
			{
				if (Felder != null && Felder.Count == 0)
					throw new ApplicationException(Sprachtools.Translate("Die Meldung enthält keine Werte."));
				StringBuilder sb = new StringBuilder();
				XmlWriterSettings einstellungen = new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true };
				using (XmlWriter w = XmlWriter.Create(sb, einstellungen))
				{
					w.WriteStartElement("Elster", ElsterNamespace);
					w.WriteStartElement("TransferHeader");
					w.WriteElementString("Verfahren", Verfahren);
					w.WriteElementString("DatenArt", Datenart);
					w.WriteElementString("Vorgang", authentifiziert ? "send-Auth" : "send-NoSig");
					if (testmerker)
						w.WriteElementString("Testmerker", "700000004");
					w.WriteElementString("DatenLieferant", user.Mandant.Firma1);
					w.WriteStartElement("Datei");
					w.WriteElementString("TransportSchluessel", transportschlüssel);
					w.WriteEndElement();
					w.WriteEndElement();
					w.WriteStartElement("DatenTeil");
					w.WriteStartElement("Nutzdatenblock");
					w.WriteStartElement("NutzdatenHeader");
					w.WriteElementString("NutzdatenTicket", "1");
					w.WriteStartElement("Empfaenger");
					w.WriteAttributeString("id", "F");
					w.WriteString(steuernummer.Length >= 4 ? steuernummer.Substring(0, 4) : user.Mandant.BUFA_Nr);
					w.WriteEndElement();
					w.WriteEndElement();
					w.WriteStartElement("Nutzdaten");
					w.WriteStartElement(Element);
					w.WriteAttributeString("art", Art);
					w.WriteAttributeString("version", jahr.ToString());
					if (steuernummer != "")
						w.WriteElementString("Steuernummer", steuernummer);
					foreach (KeyValuePair<string, string> k in Kopf)
						w.WriteElementString(k.Key, k.Value);
					if (Felder != null)
						foreach (KeyValuePair<string, string> f in Felder)
							if (!string.IsNullOrEmpty(f.Value))
								w.WriteElementString(f.Key, f.Value);
					if (IDs != null)
						foreach (string id in IDs)
							w.WriteElementString("Id", id);
					if (Zeilen != null)
						foreach (DataRow r in Zeilen.Rows)
						{
							w.WriteStartElement("Zeile");
							foreach (DataColumn c in Zeilen.Columns)
								w.WriteElementString(XmlConvert.EncodeLocalName(c.ColumnName), Convert.ToString(r[c]));
							w.WriteEndElement();
						}
					w.WriteEndElement();
					w.WriteEndElement();
					w.WriteEndElement();
					w.WriteEndElement();
					w.WriteEndElement();
				}
				elsterxml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + Environment.NewLine + sb.ToString();
				i = 0;
				while (File.Exists(path + "_" + i + ".xml"))
					i++;
				pathkomplett = path + "_" + i + ".xml";
				File.WriteAllText(pathkomplett, elsterxml, new UTF8Encoding(false));
				rc = 0;
			}
			catch (Exception ex)
			{
				rc = (int)IPC_CODES.PLAUSIFEHLER;
				fehlertext = ex.Message;
			}
		}

		/// <summary>
		/// Die IDs der Bescheide aus den gespeicherten Serverantworten der Anfrage (Elemente Id) im Verzeichnis.
		/// </summary>
		private void IDsLesen()
		{
			if (!Directory.Exists(verzeichnis))
				return;
			foreach (string datei in Directory.GetFiles(verzeichnis, ERiC_Modul.USTEBescheidAnfrage_FILE_NAME + "_*Serverantwort.xml"))
			{
				XmlDocument doc = new XmlDocument();
				try
				{
					doc.Load(datei);
				}
				catch (XmlException)
				{
					continue;
				}
				foreach (XmlNode n in doc.GetElementsByTagName("Id"))
					if (!idliste.Contains(n.InnerText))
						idliste.Add(n.InnerText);
			}
		}

		/// <summary>
		/// Die Inhalte der Nutzdatenblöcke (Nutzdatenblock ... /Nutzdatenblock) einer Serverantwort; anzahl ist ihre Zahl.
		/// </summary>
		public List<string> Nutzdatenblöckeextrahieren(string Serverantwort)
		{
			List<string> blöcke = new List<string>();
			const string anfang = "<Nutzdatenblock>", ende = "</Nutzdatenblock>";
			int pos = Serverantwort == null ? -1 : Serverantwort.IndexOf(anfang, StringComparison.Ordinal);
			while (pos >= 0)
			{
				int endpos = Serverantwort.IndexOf(ende, pos, StringComparison.Ordinal);
				if (endpos < 0)
					break;
				blöcke.Add(Serverantwort.Substring(pos + anfang.Length, endpos - pos - anfang.Length));
				pos = Serverantwort.IndexOf(anfang, endpos, StringComparison.Ordinal);
			}
			anzahl = blöcke.Count;
			return blöcke;
		}

		/// <summary>Ein Text aus den Bytes eines ERiC-Puffers (UTF-8, als ISO-8859-1 gelesen) wird richtig dekodiert.</summary>
		public static string DekodiereUTF8(string Text)
		{
			if (string.IsNullOrEmpty(Text))
				return Text;
			return Encoding.UTF8.GetString(Encoding.GetEncoding(28591).GetBytes(Text));
		}
	}
}
