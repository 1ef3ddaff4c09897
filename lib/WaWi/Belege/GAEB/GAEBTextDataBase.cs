using System.Collections.Generic;
using System.Linq;
using System.Text;
using FiBuModul.FiBuEinrichtung;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace WaWi.Belege.GAEB
{
	/// <summary>
	/// Gemeinsamer Teil der Textformate GAEB 90 und GAEB 2000: das gelesene Leistungsverzeichnis
	/// (Bereiche und Positionen in Dateireihenfolge), die Preise und das Anlegen der Belegpositionen.
	/// Die Unterklasse liest nur die Datei.
	/// </summary>
	public abstract class GAEBTextDataBase : GAEBDataBase, IGAEBImport
	{
		/// <summary>
		/// Ein Bereich (Überschrift) oder eine Position des Leistungsverzeichnisses
		/// </summary>
		protected class LVEintrag
		{
			public bool IstBereich;
			/// <summary>
			/// Ordnungszahl mit Punkten, z.B. "01.02.0010"; gleich gebildet in Ausschreibung und Angebot
			/// </summary>
			public string OZ = "";
			public string Bezeichnung = "";
			public List<string> KurzText = new List<string>();
			public List<string> LangText = new List<string>();
			public decimal Menge;
			public string Einheit = "";
			public decimal? Einheitspreis;
		}

		protected string Projektbezeichnung = "";

		private List<LVEintrag> einträge = new List<LVEintrag>();
		private Dictionary<string, decimal> preise;

		protected GAEBTextDataBase(IBeleg beleg) : base(beleg)
		{
		}

		/// <summary>
		/// Liest die Datei und gibt ihre Bereiche und Positionen in Dateireihenfolge zurück
		/// </summary>
		protected abstract List<LVEintrag> LeseDatei(string pfad, int codePage);

		/// <summary>
		/// Zeichensatz, mit dem eine Preisdatei gelesen wird
		/// </summary>
		protected abstract int CodePagePreise { get; }

		public void ImportArtikelVonDatei(string Pfad, int codePage)
		{
			einträge = LeseDatei(Pfad, codePage);
		}

		public Dictionary<string, decimal> ImportPreiseVonDatei(string Pfad)
		{
			Dictionary<string, decimal> ret = new Dictionary<string, decimal>();
			foreach (LVEintrag eintrag in LeseDatei(Pfad, CodePagePreise))
			{
				// Bei doppelter OZ gilt der erste Preis
				if (!eintrag.IstBereich && eintrag.Einheitspreis.HasValue && !ret.ContainsKey(eintrag.OZ))
				{
					ret.Add(eintrag.OZ, eintrag.Einheitspreis.Value);
				}
			}
			return ret;
		}

		public void ImportUndMatchPreiseVonDatei(string Pfad, IBeleg beleg)
		{
			preise = ImportPreiseVonDatei(Pfad);
			MatchPreiseInBeleg(beleg, preise);
		}

		public void MatchPreiseInBeleg(IBeleg beleg, Dictionary<string, decimal> preise)
		{
			foreach (IPosition position in beleg.Positionen)
			{
				IArtikelPosition aP = position as IArtikelPosition;
				if (aP != null && preise.ContainsKey(aP.BelegPositionsNummerAlternativ))
				{
					aP.EinzelPreis = preise[aP.BelegPositionsNummerAlternativ];
					aP.Save();
				}
			}
		}

		/// <summary>
		/// Legt einen Anfangstext, je Bereich eine Textposition und je Position eine Artikelposition
		/// ("*", ohne Lagerartikel) an; gibt die Zahl der angelegten Positionen zurück.
		/// </summary>
		public int ErzeugePositionen(IBeleg Beleg)
		{
			FiBuParameter param = FiBuParameter.GetFibuParameter();
			int zaehler = Beleg.Positionen.Count;
			int positionen = 1;

			GAEBTextPosition beginntext = new GAEBTextPosition(Beleg);
			beginntext.Rtf = Converter.ConvertTextToRtf(Projektbezeichnung);
			beginntext.BelegPosition = ++zaehler;
			beginntext.Positionsnummer = zaehler.ToString();
			beginntext.BelegPositionsNummerAlternativ = "1";
			beginntext.Save();
			Beleg.Positionen.Add(beginntext);

			// Erster belegter Steuerschlüssel des Belegs, sonst der Verkaufs-Steuerschlüssel der FiBu
			FiBuModul.Steuerschlüssel.Steuerschlüssel steuerschlüssel = null;
			for (int i = 0; i < Beleg.Steuerschlüssel.Length && steuerschlüssel == null; i++)
			{
				steuerschlüssel = Beleg.Steuerschlüssel[i];
			}
			if (steuerschlüssel == null)
			{
				steuerschlüssel = param.SteuerschlüsselVerkauf;
			}

			foreach (LVEintrag eintrag in einträge)
			{
				if (eintrag.IstBereich)
				{
					GAEBTextPosition textPos = new GAEBTextPosition(Beleg);
					textPos.Rtf = Converter.ConvertTextToRtf(eintrag.Bezeichnung);
					textPos.BelegPositionsNummerAlternativ = eintrag.OZ;
					textPos.BelegPosition = ++zaehler;
					textPos.Save();
					Beleg.Positionen.Add(textPos);
				}
				else
				{
					BasisArtikelPosition ab = new BasisArtikelPosition(Beleg, PositionsTyp.MaterialArtikel);
					ab.BelegPositionsNummerAlternativ = eintrag.OZ;
					ab.Bezeichnung1 = eintrag.KurzText.Count > 0 ? eintrag.KurzText[0] : "";
					ab.KurzText = string.Join("\r\n", eintrag.KurzText.Skip(1));
					ab.LangText = string.Join("\r\n", eintrag.LangText);
					ab.BelegPosition = ++zaehler;
					ab.Menge = eintrag.Menge;
					ab.ArtikelNummer = "*";
					ab.WaWiEinheit = new WaWiEinheit(GetEinheitVonAbkürzung(eintrag.Einheit));
					ab.Steuerschlüssel = steuerschlüssel;
					// Preis aus der Preisdatei, sonst aus der Datei selbst, sonst 0
					if (preise != null && preise.ContainsKey(eintrag.OZ))
					{
						ab.EinzelPreis = preise[eintrag.OZ];
					}
					else
					{
						ab.EinzelPreis = eintrag.Einheitspreis ?? 0;
					}
					Beleg.Positionen.Add(ab);
					ab.Save();
					ab.Lagerplanung_buchen(true);
					LagerPlanungIDs.Add(ab.ID);
				}
				positionen++;
			}

			LagerplanungBuchen();
			return positionen;
		}

		/// <summary>
		/// Einheit zum Einheitenzeichen (ohne Beachtung der Groß-/Kleinschreibung), null wenn keine passt
		/// </summary>
		private Einheit GetEinheitVonAbkürzung(string abkürzung)
		{
			string zeichen = (abkürzung ?? "").Trim().ToLower();
			return EinheitenTabelle.GetAllEinheiten().FirstOrDefault(einheit => einheit.Einheitenzeichen_Liste.Count > 0 && zeichen == einheit.Einheitenzeichen_Liste[0].ToLower());
		}

		/// <summary>
		/// Bildet die OZ mit Punkten aus den Teilen der offenen Bereiche und dem eigenen Teil
		/// </summary>
		protected static string OZ(IEnumerable<string> bereiche, string teil)
		{
			StringBuilder sb = new StringBuilder();
			foreach (string b in bereiche)
			{
				sb.Append(b).Append('.');
			}
			return sb.Append(teil).ToString();
		}
	}
}
