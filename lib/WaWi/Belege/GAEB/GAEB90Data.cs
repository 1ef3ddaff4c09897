using System.Collections.Generic;
using System.IO;
using System.Text;
using WaWi.Belege.Interfaces;

namespace WaWi.Belege.GAEB
{
	/// <summary>
	/// GAEB 90 (D83 Ausschreibung, D84 Angebot): Zeilen fester Breite, Stelle 1-2 Satzart, 3-74 Inhalt,
	/// 75-80 Zeilennummer (wie <see cref="Zeile"/>).
	/// Gelesene Satzarten: 02 Projekt, 11 Beginn LV-Bereich (OZ), 12 Bezeichnung LV-Bereich,
	/// 21 Position (OZ, Menge, Einheit), 22 Einheitspreis der Position davor, 25 Kurztext, 26 Langtext,
	/// 31 Ende LV-Bereich.
	/// </summary>
	public class GAEB90Data : GAEBTextDataBase
	{
		public GAEB90Data(IBeleg beleg) : base(beleg)
		{
		}

		/// <summary>
		/// D84-Dateien sind wie D83 im DOS-Zeichensatz 850
		/// </summary>
		protected override int CodePagePreise { get { return 850; } }

		protected override List<LVEintrag> LeseDatei(string pfad, int codePage)
		{
			List<LVEintrag> ret = new List<LVEintrag>();
			// OZ der offenen Bereiche, wie sie in der Datei stehen, und ihr eigener Teil
			List<string> bereichOZ = new List<string>();
			List<string> bereichTeile = new List<string>();
			LVEintrag aktuell = null;

			foreach (string zeile in File.ReadAllLines(pfad, Encoding.GetEncoding(codePage)))
			{
				if (zeile.Length < 2) { continue; }
				char[] c = zeile.PadRight(80).ToCharArray();
				string satzart = zeile.Substring(0, 2);
				string oz = GAEBparser.CharArray2String(c, 2, 9).TrimEnd();

				switch (satzart)
				{
					case "02":
						Projektbezeichnung = GAEBparser.CharArray2String(c, 2, 60).Trim();
						break;
					case "11":
						string übergeordnet = bereichOZ.Count > 0 ? bereichOZ[bereichOZ.Count - 1] : "";
						bereichOZ.Add(oz);
						bereichTeile.Add(OhnePrefix(oz, übergeordnet).Trim());
						aktuell = new LVEintrag { IstBereich = true, OZ = string.Join(".", bereichTeile) };
						ret.Add(aktuell);
						break;
					case "12":
						if (aktuell != null && aktuell.IstBereich)
						{
							aktuell.Bezeichnung = (aktuell.Bezeichnung + " " + GAEBparser.CharArray2String(c, 2, 40).Trim()).Trim();
						}
						break;
					case "21":
						string prefix = bereichOZ.Count > 0 ? bereichOZ[bereichOZ.Count - 1] : "";
						aktuell = new LVEintrag { OZ = OZ(bereichTeile, OhnePrefix(oz, prefix).Trim()) };
						// Menge: Stelle 24-34, 3 Nachkommastellen; Einheit: Stelle 35-38
						aktuell.Menge = GAEBparser.ParseIntAsDecimal(c, 23, 11, 3);
						aktuell.Einheit = GAEBparser.CharArray2String(c, 34, 4).Trim();
						ret.Add(aktuell);
						break;
					case "22":
						// Einheitspreis: Stelle 3-13, 3 Nachkommastellen
						if (aktuell != null && !aktuell.IstBereich)
						{
							aktuell.Einheitspreis = GAEBparser.ParseIntAsDecimal(c, 2, 11, 3);
						}
						break;
					case "25":
						if (aktuell != null && !aktuell.IstBereich)
						{
							aktuell.KurzText.Add(GAEBparser.CharArray2String(c, 2, 70).Trim());
						}
						break;
					case "26":
						if (aktuell != null && !aktuell.IstBereich)
						{
							aktuell.LangText.Add(GAEBparser.CharArray2String(c, 2, 72).TrimEnd());
						}
						break;
					case "31":
						if (bereichOZ.Count > 0)
						{
							bereichOZ.RemoveAt(bereichOZ.Count - 1);
							bereichTeile.RemoveAt(bereichTeile.Count - 1);
						}
						aktuell = null;
						break;
				}
			}
			return ret;
		}

		/// <summary>
		/// Die OZ einer Position oder eines Unterbereichs enthält die Stellen des Bereichs davor: die werden abgeschnitten
		/// </summary>
		private static string OhnePrefix(string oz, string prefix)
		{
			return (prefix.Length > 0 && oz.StartsWith(prefix)) ? oz.Substring(prefix.Length) : oz;
		}
	}
}
