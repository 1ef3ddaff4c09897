using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using WaWi.Belege.Interfaces;

namespace WaWi.Belege.GAEB
{
	/// <summary>
	/// GAEB 2000 (P83 Ausschreibung, P84 Angebot): Elemente zwischen "#begin[Name]" und "#end[Name]",
	/// Werte als Zeilen "[Name]Wert[end]", Namen wie in GAEB DA XML
	/// (BoQCtgy, RNoPart, LblTx, Item, Qty, QU, UP, OutlineText, DetailTxt).
	/// </summary>
	public class GAEB2000Data : GAEBTextDataBase
	{
		public GAEB2000Data(IBeleg beleg) : base(beleg)
		{
		}

		/// <summary>
		/// P84-Dateien sind wie P83 im Windows-Zeichensatz 1252
		/// </summary>
		protected override int CodePagePreise { get { return 1252; } }

		protected override List<LVEintrag> LeseDatei(string pfad, int codePage)
		{
			List<LVEintrag> ret = new List<LVEintrag>();
			List<string> elemente = new List<string>();
			List<string> bereichTeile = new List<string>();
			// je offenem BoQCtgy, ob sein RNoPart schon gelesen ist
			List<bool> bereichMitTeil = new List<bool>();
			LVEintrag bereich = null;
			LVEintrag position = null;

			foreach (string roh in File.ReadAllLines(pfad, Encoding.GetEncoding(codePage)))
			{
				string zeile = roh.Trim();
				if (zeile.StartsWith("#begin["))
				{
					string name = Name(zeile);
					elemente.Add(name);
					if (name == "BoQCtgy") { bereichMitTeil.Add(false); bereich = null; }
					else if (name == "Item") { position = new LVEintrag(); }
					continue;
				}
				if (zeile.StartsWith("#end["))
				{
					string name = Name(zeile);
					int i = elemente.LastIndexOf(name);
					if (i >= 0) { elemente.RemoveRange(i, elemente.Count - i); }
					if (name == "BoQCtgy" && bereichMitTeil.Count > 0)
					{
						if (bereichMitTeil[bereichMitTeil.Count - 1]) { bereichTeile.RemoveAt(bereichTeile.Count - 1); }
						bereichMitTeil.RemoveAt(bereichMitTeil.Count - 1);
						bereich = null;
					}
					else if (name == "Item" && position != null)
					{
						ret.Add(position);
						position = null;
					}
					continue;
				}
				if (!zeile.StartsWith("[")) { continue; }

				// "[Name]Wert[end]": Name im ersten Klammerpaar, Wert bis zur letzten öffnenden Klammer
				int nameEnde = zeile.IndexOf(']');
				int wertEnde = zeile.LastIndexOf('[');
				if (nameEnde < 0) { continue; }
				string knoten = zeile.Substring(1, nameEnde - 1);
				string wert = (wertEnde > nameEnde ? zeile.Substring(nameEnde + 1, wertEnde - nameEnde - 1) : zeile.Substring(nameEnde + 1)).Trim();
				string element = elemente.Count > 0 ? elemente[elemente.Count - 1] : "";

				if (position != null)
				{
					if (knoten == "RNoPart" && element == "Item") { position.OZ = OZ(bereichTeile, wert); }
					else if (knoten == "Qty" && element == "Item") { position.Menge = Zahl(wert); }
					else if (knoten == "QU" && element == "Item") { position.Einheit = wert; }
					else if (knoten == "UP" && element == "Item") { position.Einheitspreis = Zahl(wert); }
					else if (elemente.Contains("OutlineText") || knoten.Contains("OutlTxt")) { position.KurzText.Add(wert); }
					else if (elemente.Contains("DetailTxt")) { position.LangText.Add(wert); }
				}
				else if (element == "BoQCtgy" || (bereich != null && elemente.Contains("LblTx")))
				{
					if (knoten == "RNoPart" && bereichMitTeil.Count > 0 && !bereichMitTeil[bereichMitTeil.Count - 1])
					{
						bereichTeile.Add(wert);
						bereichMitTeil[bereichMitTeil.Count - 1] = true;
						bereich = new LVEintrag { IstBereich = true, OZ = string.Join(".", bereichTeile) };
						ret.Add(bereich);
					}
					else if (bereich != null && (knoten == "LblTx" || elemente.Contains("LblTx")))
					{
						bereich.Bezeichnung = (bereich.Bezeichnung + " " + wert).Trim();
					}
				}
				else if (knoten == "NamePrj" || (knoten == "LblPrj" && Projektbezeichnung.Length == 0))
				{
					Projektbezeichnung = wert;
				}
			}
			return ret;
		}

		/// <summary>
		/// Name aus "#begin[Name]" bzw. "#end[Name]"
		/// </summary>
		private static string Name(string zeile)
		{
			int a = zeile.IndexOf('[') + 1;
			int b = zeile.IndexOf(']', a);
			return b > a ? zeile.Substring(a, b - a) : "";
		}

		/// <summary>
		/// Zahlen stehen mit Dezimalpunkt in der Datei; nicht lesbar gibt 0
		/// </summary>
		private static decimal Zahl(string wert)
		{
			decimal.TryParse(wert, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal ret);
			return ret;
		}
	}
}
