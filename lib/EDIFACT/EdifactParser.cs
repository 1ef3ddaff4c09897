using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.SpecialControls.TreeListView;
using static Fenvito.Dal.Schema.Tables;

namespace EDIFACT
{
	/// <summary>
	/// Liest und schreibt die EDIFACT-Profile (XML: rahmen/message mit name, version, description, text und
	/// structure aus segment, segmentgroup, composite und field), baut daraus den Strukturbaum des
	/// Exportdialogs, setzt die Zuordnungen (#PS#Pfad#PE#, #FS#Funktion(..)#FE#, #LS#Liste#LE#) ein und
	/// erzeugt den Interchange-Text mit den Trennzeichen der UNA (Reihenfolge nach tzPos).
	/// </summary>
	public class EdifactParser
	{
		/// <summary>
		/// Die Trennzeichen, nach tzPos: Datenelement, Gruppendatenelement, Dezimalzeichen,
		/// Freigabezeichen, reserviert, Segmentende.
		/// </summary>
		public static char[] Trennzeichen = new char[] { '+', ':', '.', '?', ' ', '\'' };

		#region Profile und Nachrichten der Datenbank

		public static XmlDocument ProfilLaden(DB_Connection dbConn, string profilID)
		{
			int id;
			if (!int.TryParse(profilID, out id))
				return null;
			return BlobLaden(dbConn, "SELECT " + Edifactprofil.bLobprofil.ColumnName + " FROM " + Edifactprofil.TableName +
				" WHERE " + Edifactprofil.EdifactprofilID.ColumnName + "=@id", new Parameter("@id", id));
		}

		/// <summary>
		/// Die Verzeichnisdefinition einer Nachricht (Typ und Version, z. B. INVOIC, D96A).
		/// </summary>
		public static XmlDocument NachrichtLaden(DB_Connection dbConn, string typ, string version)
		{
			return BlobLaden(dbConn, "SELECT " + Edifactmessage.bLobmessage.ColumnName + " FROM " + Edifactmessage.TableName + " WHERE " +
				Edifactmessage.aTyp.ColumnName + "=@typ AND " + Edifactmessage.aVersion.ColumnName + "=@version",
				new Parameter("@typ", typ), new Parameter("@version", version));
		}

		/// <summary>
		/// Die Definition eines Service-Segments (UNB, UNH, UNT, UNZ …).
		/// </summary>
		public static XmlDocument ServiceSegmentLaden(DB_Connection dbConn, string tag)
		{
			return BlobLaden(dbConn, "SELECT " + Edifactsegment.bLobsegment.ColumnName + " FROM " + Edifactsegment.TableName + " WHERE " +
				Edifactsegment.aTag.ColumnName + "=@tag", new Parameter("@tag", tag));
		}

		private static XmlDocument BlobLaden(DB_Connection dbConn, string sql, params Parameter[] p)
		{
			using (DataReaderEx rd = dbConn.getResultReaderEx(sql, p))
			{
				if (!rd.Read() || rd.IsDBNull(0))
					return null;
				MemoryStream ms = new MemoryStream();
				rd.GetStream(0).CopyTo(ms);
				ms.Position = 0;
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(ms);
				return doc;
			}
		}

		public static int[] GetNachrichtenIDs(DB_Connection dbConn, int transaktionID)
		{
			return dbConn.getSingleColumn_Int32("SELECT " + Edifactnachrichten.EdifactnachrichtenID.ColumnName + " FROM " + Edifactnachrichten.TableName +
				" WHERE " + Edifactnachrichten.Transaktion.ColumnName + "=@ta ORDER BY " + Edifactnachrichten.EdifactnachrichtenID.ColumnName,
				new Parameter("@ta", transaktionID)).ToArray();
		}

		public static bool LöscheTransaktionsDaten(DB_Connection dbConn, int transaktionID)
		{
			try
			{
				dbConn.nonquery("DELETE FROM " + Edifactnachrichten.TableName + " WHERE " + Edifactnachrichten.Transaktion.ColumnName + "=@ta",
					new Parameter("@ta", transaktionID));
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Die Zuordnungen (Objektcodes) der Nachrichten eines Nachrichtenprofils in der Transaktion; ohne
		/// gespeicherte Nachricht eine leere Zuordnung, so dass jede Nachricht des Rahmens eine Zeile hat.
		/// </summary>
		public static string[] GetObjectZuordnung(DB_Connection dbConn, string nachrichtenProfilID, string transaktionID)
		{
			List<string> objekte = new List<string>();
			using (DataReaderEx rd = dbConn.getResultReaderEx("SELECT " + Edifactnachrichten.aObjekt.ColumnName + " FROM " + Edifactnachrichten.TableName +
				" WHERE " + Edifactnachrichten.Profil.ColumnName + "=@profil AND " + Edifactnachrichten.Transaktion.ColumnName + "=@ta ORDER BY " +
				Edifactnachrichten.EdifactnachrichtenID.ColumnName, new Parameter("@profil", nachrichtenProfilID), new Parameter("@ta", transaktionID ?? "")))
			{
				while (rd.Read())
					objekte.Add(rd.GetString(Edifactnachrichten.aObjekt.ColumnName));
			}
			if (objekte.Count == 0)
				objekte.Add("");
			return objekte.ToArray();
		}

		/// <summary>
		/// Die Nachrichten, die ein Rahmenprofil über seine Platzhalter-Segmente "Nachricht" einbindet: Pos, Nr,
		/// Typ, Version, Profilname; Tag ist die ID des Nachrichtenprofils. Ein leerer Platzhalter ist keine Nachricht.
		/// null, wenn das Profil fehlt.
		/// </summary>
		public static ZephirListView GetNachrichtenImProfil(DB_Connection dbConn, string profilID)
		{
			XmlDocument doc = ProfilLaden(dbConn, profilID);
			if (doc == null)
				return null;
			ZephirListView lv = new ZephirListView();
			int pos = 0;
			foreach (XmlElement seg in doc.DocumentElement.SelectNodes("//segment[@tag='Nachricht']"))
			{
				string id = Kind(seg, "mapping");
				if (id == "")
					continue;
				string[] info = GetNachrichtenInfo(dbConn, id);
				ListViewItem lvi = new ListViewItem(new string[] { pos.ToString(), id, info[0], info[1] + info[2], GetProfilName(dbConn, id) });
				lvi.Tag = id;
				lv.Items.Add(lvi);
				pos++;
			}
			return lv;
		}

		/// <summary>
		/// Typ, Version, Release, Aufsichtsbehörde und Belegtyp eines Nachrichtenprofils.
		/// </summary>
		public static string[] GetNachrichtenInfo(DB_Connection dbConn, string profilID)
		{
			string[] info = new string[] { "", "", "", "", "" };
			XmlDocument doc = ProfilLaden(dbConn, profilID);
			if (doc == null)
				return info;
			info[0] = Kind(doc.DocumentElement, "name");
			// gespeichert sind Version und Release zusammen ("D" + "96A")
			string version = Kind(doc.DocumentElement, "version");
			int i = 0;
			while (i < version.Length && !char.IsDigit(version[i]))
				i++;
			info[1] = version.Substring(0, i);
			info[2] = version.Substring(i);
			return info;
		}

		public static string GetProfilName(DB_Connection dbConn, string profilID)
		{
			int id;
			if (!int.TryParse(profilID, out id))
				return "";
			return dbConn.gettext("SELECT " + Edifactprofil.aName.ColumnName + " FROM " + Edifactprofil.TableName + " WHERE " +
				Edifactprofil.EdifactprofilID.ColumnName + "=@id", new Parameter("@id", id)) ?? "";
		}

		/// <summary>
		/// Syntax-Kennung, Syntax-Version und Release aus S001 des UNB des Rahmens; null ohne UNB.
		/// </summary>
		public static string[] GetInterchangeIdentifikation(DB_Connection dbConn, string profilID)
		{
			return UNBGruppe(dbConn, profilID, 0, 3);
		}

		/// <summary>
		/// Empfänger-Kennung und -Qualifier aus S003 des UNB des Rahmens; null ohne UNB.
		/// </summary>
		public static string[] GetEmpfängerIdentifikation(DB_Connection dbConn, string profilID)
		{
			return UNBGruppe(dbConn, profilID, 2, 2);
		}

		private static string[] UNBGruppe(DB_Connection dbConn, string profilID, int gruppe, int anzahl)
		{
			XmlDocument doc = ProfilLaden(dbConn, profilID);
			if (doc == null)
				return null;
			XmlNodeList gruppen = doc.DocumentElement.SelectNodes("//segment[@tag='UNB']/composite");
			if (gruppen.Count <= gruppe)
				return null;
			string[] werte = new string[anzahl];
			XmlNodeList felder = gruppen[gruppe].SelectNodes("field");
			for (int i = 0; i < anzahl; i++)
				werte[i] = i < felder.Count ? Kind(felder[i], "mapping") : "";
			return werte;
		}

		/// <summary>
		/// Das Objekt hinter einem Zuordnungscode ("beleg" + erste Spalte der Belegliste + ID, vom
		/// BelegZuordnungDialog). Die Spalte (der Belegtyp als Zahl) und die ID stehen ohne Trennzeichen
		/// hintereinander und lassen sich nicht sicher trennen: es bleibt null, Pfade darauf werden als
		/// Zuordnungsfehler protokolliert, Funktionen ohne Beleg (Referenznummern, Datum, Zähler) gehen.
		/// </summary>
		public static object GetObjektFromCode(WindowsControlLibrary.Benutzerverwaltung.User user, string code)
		{
			return null;
		}

		#endregion

		#region Profil <-> Strukturbaum

		/// <summary>
		/// Setzt für jedes Platzhalter-Segment "Nachricht" mit dieser Profil-ID die Struktur des
		/// Nachrichtenprofils ein, 1 + wiederholungen mal; jede eingesetzte Nachricht bekommt als occurrence
		/// ihre laufende Nummer im Interchange (Zeile der Nachrichtenliste).
		/// </summary>
		public static XmlDocument InsertNachrichtenInProfil(XmlDocument xDoc, string id, int wiederholungen, TreeListViewColumnIndex ci)
		{
			XmlDocument nachricht = ProfilLaden(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung, id);
			if (nachricht == null)
				return xDoc;
			XmlNode struktur = nachricht.DocumentElement.SelectSingleNode("structure");
			foreach (XmlElement platzhalter in xDoc.DocumentElement.SelectNodes("//segment[@tag='Nachricht']"))
			{
				if (Kind(platzhalter, "mapping") != id)
					continue;
				int nummer = xDoc.DocumentElement.SelectNodes("//segment[@tag='UNH']").Count;
				for (int n = 0; n <= wiederholungen; n++, nummer++)
				{
					foreach (XmlNode knoten in struktur.ChildNodes)
					{
						XmlNode kopie = xDoc.ImportNode(knoten, true);
						foreach (XmlNode occ in ((XmlElement)kopie).SelectNodes("descendant-or-self::*/occurrence"))
							occ.InnerText = nummer.ToString();
						platzhalter.ParentNode.InsertBefore(kopie, platzhalter);
					}
				}
				platzhalter.ParentNode.RemoveChild(platzhalter);
			}
			return xDoc;
		}

		/// <summary>
		/// Baut aus der structure eines Profils (oder gespeicherten Interchange) den Baum; der Rückgabeknoten
		/// steht für die Wurzel. mitIndex: die Namen bekommen "_" + Vorkommen (Name_Index), leeres Vorkommen
		/// wird zu nummer.
		/// </summary>
		public static TreeListViewItem EdifactStrukturAusProfil(DB_Connection dbConn, XmlDocument xDoc, TreeListViewColumnIndex ci, bool mitIndex, string nummer)
		{
			TreeListViewItem wurzel = new TreeListViewItem(new string[Spalten(ci)]);
			wurzel.SubItems[ci.struktur].Text = Kind(xDoc.DocumentElement, "name");
			wurzel.Items.Sortable = false;
			XmlNode struktur = xDoc.DocumentElement.SelectSingleNode("structure");
			if (struktur != null)
				KnotenEinlesen(struktur, wurzel, ci, mitIndex, nummer);
			return wurzel;
		}

		private static void KnotenEinlesen(XmlNode xNode, TreeListViewItem parent, TreeListViewColumnIndex ci, bool mitIndex, string nummer)
		{
			foreach (XmlNode kind in xNode.ChildNodes)
			{
				XmlElement e = kind as XmlElement;
				if (e == null)
					continue;
				string name;
				switch (e.Name)
				{
					case "segment": name = e.GetAttribute("tag"); break;
					case "segmentgroup": name = "SEGGRUPPE" + e.GetAttribute("number").Trim(); break;
					case "composite":
					case "field": name = e.GetAttribute("id"); break;
					default: continue;
				}
				string occurrence = Kind(e, "occurrence");
				if (occurrence.Length == 0)
					occurrence = nummer;
				TreeListViewItem item = new TreeListViewItem(new string[Spalten(ci)]);
				item.Items.Sortable = false;
				item.Tag = e.Name;
				item.SubItems[ci.struktur].Text = mitIndex ? name + "_" + occurrence : name;
				item.SubItems[ci.muss_kann].Text = Kind(e, "condition");
				item.SubItems[ci.wiederholung].Text = Kind(e, "repeatition");
				item.SubItems[ci.Beschreibung].Text = Kind(e, "description");
				item.SubItems[ci.Zuordnung].Text = Kind(e, "mapping");
				item.SubItems[ci.Nummer].Text = occurrence;
				if (e.Name == "field")
				{
					item.SubItems[ci.Typ].Text = Kind(e, "type");
					item.SubItems[ci.Min].Text = Kind(e, "minlength");
					item.SubItems[ci.Max].Text = Kind(e, "maxlength");
				}
				parent.Items.Add(item);
				if (e.Name != "field")
					KnotenEinlesen(e, item, ci, mitIndex, nummer);
			}
		}

		/// <summary>
		/// Schreibt die Kinder des Knotens als Profil-XML mit der Wurzel wurzelName (Gegenstück zu
		/// EdifactStrukturAusProfil). Ein Byte Zeilenende steht am Schluss: das Laden der Transaktion lässt
		/// das letzte Byte weg.
		/// </summary>
		public static byte[] XMLProfilErzeugen(DB_Connection dbConn, string wurzelName, TreeListViewItem item, TreeListViewColumnIndex ci)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement wurzel = doc.CreateElement(wurzelName);
			doc.AppendChild(wurzel);
			foreach (string name in new string[] { "name", "version", "description", "text", "structure" })
				wurzel.AppendChild(doc.CreateElement(name));
			KnotenSchreiben(wurzel.LastChild, item.Items, ci);
			return Encoding.UTF8.GetBytes(doc.OuterXml + "\n");
		}

		private static void KnotenSchreiben(XmlNode xNode, TreeListViewItemCollection items, TreeListViewColumnIndex ci)
		{
			XmlDocument doc = xNode.OwnerDocument;
			foreach (TreeListViewItem item in items)
			{
				string art = item.Tag as string ?? (item.ChildrenCount > 0 ? "segment" : "field");
				string name = Name(item, ci);
				XmlElement e = doc.CreateElement(art);
				switch (art)
				{
					case "segment": e.SetAttribute("tag", name); break;
					case "segmentgroup": e.SetAttribute("number", name.Replace("SEGGRUPPE", "")); break;
					default: e.SetAttribute("id", name); break;
				}
				Anhängen(e, "description", item.SubItems[ci.Beschreibung].Text);
				Anhängen(e, "condition", item.SubItems[ci.muss_kann].Text);
				Anhängen(e, "repeatition", item.SubItems[ci.wiederholung].Text);
				if (art == "field")
				{
					Anhängen(e, "type", item.SubItems[ci.Typ].Text);
					Anhängen(e, "minlength", item.SubItems[ci.Min].Text);
					Anhängen(e, "maxlength", item.SubItems[ci.Max].Text);
				}
				if (art == "segment" || art == "field")
					Anhängen(e, "mapping", item.SubItems[ci.Zuordnung].Text);
				Anhängen(e, "occurrence", item.SubItems[ci.Nummer].Text);
				xNode.AppendChild(e);
				if (art != "field")
					KnotenSchreiben(e, item.Items, ci);
			}
		}

		/// <summary>
		/// Entfernt die Kann-Elemente (Bedingung C/K), unter denen nichts zugeordnet ist.
		/// </summary>
		public static void CleanEdifactStruktur(TreeListView tlv, TreeListViewColumnIndex ci)
		{
			foreach (TreeListViewItem item in tlv.Items)
				Bereinigen(item, ci);
		}

		private static bool Bereinigen(TreeListViewItem item, TreeListViewColumnIndex ci)
		{
			bool belegt = item.SubItems[ci.Zuordnung].Text.Length > 0 && item.Parent != null;
			for (int i = item.Items.Count - 1; i >= 0; i--)
			{
				TreeListViewItem kind = item.Items[i];
				if (Bereinigen(kind, ci))
					belegt = true;
				else if (kind.SubItems[ci.muss_kann].Text.Trim().ToUpperInvariant() == "C" || kind.SubItems[ci.muss_kann].Text.Trim().ToUpperInvariant() == "K")
					kind.Remove();
			}
			return belegt;
		}

		#endregion

		#region Nachricht erzeugen

		/// <summary>
		/// Der Interchange-Text des Baums: je Segment Kennung, Datenelemente (Trennzeichen DE), Gruppendaten-
		/// elemente (CDE), leere Elemente am Ende weggelassen, Freigabezeichen vor jedem Trennzeichen in den
		/// Werten, Segmentende und Zeilenumbruch; UNA trägt die Trennzeichen selbst.
		/// </summary>
		public static string EdifactNachrichtErzeugen(string text, TreeListViewItem item, TreeListViewColumnIndex ci, char[] trennzeichen)
		{
			StringBuilder sb = new StringBuilder(text);
			foreach (TreeListViewItem kind in item.Items)
			{
				if ("segment".Equals(kind.Tag))
					sb.Append(SegmentErzeugen(kind, ci, trennzeichen));
				else
					sb.Append(EdifactNachrichtErzeugen("", kind, ci, trennzeichen));
			}
			return sb.ToString();
		}

		private static string SegmentErzeugen(TreeListViewItem segment, TreeListViewColumnIndex ci, char[] tz)
		{
			string tag = Name(segment, ci);
			if (tag == "UNA")
				return "UNA" + tz[tzPos.CDE] + tz[tzPos.DE] + tz[tzPos.DEZ] + tz[tzPos.ESC] + tz[tzPos.notimplemented] + tz[tzPos.SEG] + "\n";
			List<string> elemente = new List<string>();
			foreach (TreeListViewItem element in segment.Items)
			{
				if ("composite".Equals(element.Tag))
				{
					List<string> komponenten = new List<string>();
					foreach (TreeListViewItem k in element.Items)
						komponenten.Add(Maskieren(k.SubItems[ci.Zuordnung].Text, tz));
					elemente.Add(string.Join(tz[tzPos.CDE].ToString(), LeereAmEndeWeg(komponenten)));
				}
				else
					elemente.Add(Maskieren(element.SubItems[ci.Zuordnung].Text, tz));
			}
			elemente.Insert(0, tag);
			return string.Join(tz[tzPos.DE].ToString(), LeereAmEndeWeg(elemente)) + tz[tzPos.SEG] + "\n";
		}

		private static string[] LeereAmEndeWeg(List<string> werte)
		{
			int n = werte.Count;
			while (n > 1 && werte[n - 1].Length == 0)
				n--;
			return werte.GetRange(0, n).ToArray();
		}

		private static string Maskieren(string wert, char[] tz)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in wert)
			{
				if (c == tz[tzPos.DE] || c == tz[tzPos.CDE] || c == tz[tzPos.ESC] || c == tz[tzPos.SEG])
					sb.Append(tz[tzPos.ESC]);
				sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Übernimmt die Trennzeichen aus den Feldern des fokussierten UNA-Knotens (in UNA-Reihenfolge:
		/// Gruppendatenelement, Datenelement, Dezimalzeichen, Freigabezeichen, reserviert, Segmentende).
		/// </summary>
		public static void TrennzeichenSetzen(TreeListView tlv, TreeListViewColumnIndex ci)
		{
			TreeListViewItem una = tlv.FocusedItem;
			int[] positionen = new int[] { tzPos.CDE, tzPos.DE, tzPos.DEZ, tzPos.ESC, tzPos.notimplemented, tzPos.SEG };
			for (int i = 0; i < una.Items.Count && i < positionen.Length; i++)
			{
				string wert = una.Items[i].SubItems[ci.Zuordnung].Text;
				if (wert.Length == 1)
					Trennzeichen[positionen[i]] = wert[0];
			}
		}

		#endregion

		#region Zuordnungen

		public static string Zuordnung_Pfad(DB_Connection dbConn, string text, object objekt)
		{
			int start;
			while ((start = text.IndexOf("#PS#")) != -1)
			{
				int ende = text.IndexOf("#PE#", start);
				if (ende == -1)
					break;
				object wert = PfadWert(objekt, text.Substring(start + 4, ende - start - 4));
				if (wert == null)
					break;
				text = text.Substring(0, start) + Convert.ToString(wert) + text.Substring(ende + 4);
			}
			return text;
		}

		/// <summary>
		/// Ruft die Funktion zwischen #FS# und #FE# an EdifactFunktionen (mit dem Objekt) auf; ihre Argumente
		/// sind Texte, Pfade darin werden vorher aufgelöst.
		/// </summary>
		public static string Zuordnung_Funktion(DB_Connection dbConn, string text, object objekt, TreeListView tlv)
		{
			int start = text.IndexOf("#FS#");
			int ende = text.IndexOf("#FE#", start + 4);
			if (start == -1 || ende == -1)
				return text;
			string aufruf = text.Substring(start + 4, ende - start - 4);
			int klammer = aufruf.IndexOf('(');
			if (klammer == -1 || !aufruf.EndsWith(")"))
				return text;
			string name = aufruf.Substring(0, klammer).Trim();
			string argumente = aufruf.Substring(klammer + 1, aufruf.Length - klammer - 2);
			List<object> args = new List<object>();
			if (argumente.Trim().Length > 0)
				foreach (string a in argumente.Split(','))
					args.Add(Zuordnung_Pfad(dbConn, a.Trim(), objekt));
			EdifactFunktionen funktionen = new EdifactFunktionen();
			funktionen.Objekt = objekt;
			foreach (MethodInfo mi in typeof(EdifactFunktionen).GetMethods())
			{
				if (mi.Name != name || mi.GetParameters().Length != args.Count || mi.ReturnType != typeof(string))
					continue;
				bool passend = true;
				foreach (ParameterInfo pi in mi.GetParameters())
					passend &= pi.ParameterType == typeof(string);
				if (!passend)
					continue;
				try
				{
					string ergebnis = (string)mi.Invoke(funktionen, args.ToArray());
					return text.Substring(0, start) + ergebnis + text.Substring(ende + 4);
				}
				catch (TargetInvocationException)
				{
					return text;
				}
			}
			return text;
		}

		/// <summary>
		/// Positionslisten (#LS#Pfad#LE#): der fokussierte Knoten steht für den ersten Eintrag der Liste am Objekt,
		/// für jeden weiteren kommt eine Kopie dahinter; in Knoten und Kopien zeigen die Pfade unter der Liste
		/// (#PS#Pfad.…) auf ihren Eintrag (Pfad[i].…). Ohne Liste bleibt der Knoten unverändert.
		/// </summary>
		public static void Zuordnung_Liste(DB_Connection dbConn, string text, object objekt, TreeListView tlv, TreeListViewColumnIndex ci)
		{
			int start = text.IndexOf("#LS#");
			int ende = start == -1 ? -1 : text.IndexOf("#LE#", start + 4);
			if (ende == -1)
				return;
			string pfad = text.Substring(start + 4, ende - start - 4);
			IList liste = PfadWert(objekt, pfad) as IList;
			if (liste == null || liste.Count == 0)
				return;
			TreeListViewItem knoten = tlv.FocusedItem;
			knoten.SubItems[ci.Zuordnung].Text = text.Substring(0, start) + text.Substring(ende + 4);
			TreeListViewItem vorlage = Kopie(knoten);
			TreeListViewItem bezug = knoten;
			for (int i = 1; i < liste.Count; i++)
			{
				TreeListViewItem kopie = Kopie(vorlage);
				PfadeSetzen(kopie, pfad, i, ci);
				if (knoten.Parent != null)
					knoten.Parent.Items.InsertBehind(bezug, kopie);
				else
					tlv.Items.InsertBehind(bezug, kopie);
				bezug = kopie;
			}
			PfadeSetzen(knoten, pfad, 0, ci);
		}

		private static TreeListViewItem Kopie(TreeListViewItem item)
		{
			string[] texte = new string[item.SubItems.Count];
			for (int i = 0; i < texte.Length; i++)
				texte[i] = item.SubItems[i].Text;
			TreeListViewItem kopie = new TreeListViewItem(texte);
			kopie.Tag = item.Tag;
			kopie.Items.Sortable = false;
			foreach (TreeListViewItem kind in item.Items)
				kopie.Items.Add(Kopie(kind));
			return kopie;
		}

		private static void PfadeSetzen(TreeListViewItem item, string pfad, int index, TreeListViewColumnIndex ci)
		{
			item.SubItems[ci.Zuordnung].Text = item.SubItems[ci.Zuordnung].Text.Replace("#PS#" + pfad + ".", "#PS#" + pfad + "[" + index + "].");
			foreach (TreeListViewItem kind in item.Items)
				PfadeSetzen(kind, pfad, index, ci);
		}

		private static object PfadWert(object objekt, string pfad)
		{
			if (objekt == null)
				return null;
			object wert = objekt;
			foreach (string teil in pfad.Split('.'))
			{
				if (wert == null)
					return null;
				string name = teil.Trim();
				int index = -1;
				int klammer = name.IndexOf('[');
				if (klammer > 0 && name.EndsWith("]"))
				{
					if (!int.TryParse(name.Substring(klammer + 1, name.Length - klammer - 2), out index))
						return null;
					name = name.Substring(0, klammer);
				}
				PropertyInfo pi = wert.GetType().GetProperty(name);
				if (pi == null)
				{
					if (wert == objekt && name == objekt.GetType().Name && index < 0)
						continue;
					return null;
				}
				wert = pi.GetValue(wert, null);
				if (index >= 0)
				{
					IList liste = wert as IList;
					if (liste == null || index >= liste.Count)
						return null;
					wert = liste[index];
				}
			}
			return wert;
		}

		#endregion

		#region Zeichensatz und Datentyp

		private const string UNOA = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789 .,-()/='+:?!\"%&*;<>";
		private const string UNOB = UNOA + "abcdefghijklmnopqrstuvwxyz#@[]\\{}|^_`~$";

		/// <summary>
		/// Die Zeichen des Werts, die der Zeichensatz (UNOA, UNOB; UNOC … Latin-1) nicht kennt, oder null.
		/// </summary>
		public static string[] SyntaxTest(string wert, string zeichensatz, EdifactDataTyp dataTyp)
		{
			List<string> ungültig = new List<string>();
			foreach (char c in wert)
			{
				if (!Erlaubt(c, zeichensatz) && !ungültig.Contains(c.ToString()))
					ungültig.Add(c.ToString());
			}
			return ungültig.Count > 0 ? ungültig.ToArray() : null;
		}

		private static bool Erlaubt(char c, string zeichensatz)
		{
			switch ((zeichensatz ?? "").Trim().ToUpperInvariant())
			{
				case "UNOA": return UNOA.IndexOf(c) != -1;
				case "UNOB": return UNOB.IndexOf(c) != -1;
				case "UNOC": return c >= ' ' && c <= 0xFF && (c < 0x7F || c >= 0xA0);
				default: return true;
			}
		}

		/// <summary>
		/// Ersetzt ein ungültiges Zeichen durch seine Umschreibung im Zeichensatz (ä -> ae, UNOA in
		/// Großbuchstaben); unveränderbares bleibt, wie es ist.
		/// </summary>
		public static string ZeichenKonvertierung(string zeichen, string zeichensatz, EdifactDataTyp dataTyp)
		{
			string neu = zeichen.Replace("ä", "ae").Replace("ö", "oe").Replace("ü", "ue").Replace("Ä", "Ae").Replace("Ö", "Oe")
				.Replace("Ü", "Ue").Replace("ß", "ss");
			if ((zeichensatz ?? "").Trim().ToUpperInvariant() == "UNOA")
				neu = neu.ToUpperInvariant();
			foreach (char c in neu)
				if (!Erlaubt(c, zeichensatz))
					return zeichen;
			return neu;
		}

		/// <summary>
		/// Länge des Werts nach dem Datentyp (bei n zählen nur Ziffern); -1 zu kurz, -2 zu lang, -3 nicht
		/// numerisch bei Typ n.
		/// </summary>
		public static int DatentypTest(string wert, EdifactDataTyp dataTyp)
		{
			int länge = wert.Length;
			string typ = (dataTyp.typ ?? "").Trim().ToLowerInvariant();
			if (typ.StartsWith("n"))
			{
				länge = 0;
				foreach (char c in wert)
				{
					if (char.IsDigit(c))
						länge++;
					else if (c != '.' && c != ',' && c != '-')
						return -3;
				}
			}
			if (länge < dataTyp.minLength)
				return -1;
			if (dataTyp.maxLength > 0 && länge > dataTyp.maxLength)
				return -2;
			return länge;
		}

		#endregion

		#region Hilfen

		private static string Kind(XmlNode e, string name)
		{
			XmlNode kind = e.SelectSingleNode(name);
			return kind == null ? "" : kind.InnerText;
		}

		private static void Anhängen(XmlElement e, string name, string wert)
		{
			e.AppendChild(e.OwnerDocument.CreateElement(name)).InnerText = wert;
		}

		private static string Name(TreeListViewItem item, TreeListViewColumnIndex ci)
		{
			string text = item.SubItems[ci.struktur].Text;
			int i = text.LastIndexOf('_');
			return i > 0 ? text.Substring(0, i) : text;
		}

		private static int Spalten(TreeListViewColumnIndex ci)
		{
			return Math.Max(Math.Max(Math.Max(ci.struktur, ci.muss_kann), Math.Max(ci.wiederholung, ci.Typ)),
				Math.Max(Math.Max(ci.Min, ci.Max), Math.Max(Math.Max(ci.Beschreibung, ci.Zuordnung), ci.Nummer))) + 1;
		}

		#endregion
	}
}
