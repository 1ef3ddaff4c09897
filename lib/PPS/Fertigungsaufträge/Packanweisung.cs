using System;
using System.Collections.Generic;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using WaWi.Pakete;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// The packing instruction of a production order (printed by FertigungsauftragDruck.PackanweisungDrucken): for the
	/// order's quantity of the article, how many packages of each level of the article's packing plan are filled, and
	/// with what.
	/// </summary>
	public class Packanweisung
	{
		private readonly List<PackanweisungPosition> positionen = new List<PackanweisungPosition>();

		public Packanweisung(int Nummer, string Bezeichnung)
		{
			this.Nummer = Nummer;
			this.Bezeichnung = Bezeichnung ?? "";
		}

		/// <summary>The number of the packing plan.</summary>
		public int Nummer { get; }

		public string Bezeichnung { get; }

		public List<PackanweisungPosition> Positionen
		{
			get { return positionen; }
		}

		/// <summary>
		/// Works out the positions for Menge pieces of the article: the first level holds the assignment's fill
		/// quantity of the article, each further level the plan position's quantity of the level before; each level
		/// needs as many packages as its content goes into the quantity (rounded up). A packing aid (no label) is
		/// listed with the number of packages of the level before.
		/// </summary>
		public void Create(Artikel Artikel, decimal Menge, PackplanZuordnung PPZO)
		{
			positionen.Clear();
			Packplan plan = PPZO.Packplan;
			if (plan == null)
				return;
			decimal inhalt = PPZO.Menge;
			string inhaltEinheit = Artikel != null ? Artikel.Bezeichnung : "";
			decimal anzahl = Menge;
			int nr = 1;
			foreach (PackplanPosition ppp in plan.Positionen)
			{
				PackanweisungPosition pos = new PackanweisungPosition();
				pos.Nummer = nr++;
				if (ppp.IstPackhilfsmittel)
				{
					pos.Verpackungmenge = anzahl;
					pos.Verpackungstyp = WindowsControlLibrary.Globalization.Sprachtools.Translate("Packhilfsmittel");
					pos.Inhaltmenge = ppp.Menge;
					pos.Anweisungstext = WindowsControlLibrary.Globalization.Sprachtools.Translate("je Verpackung");
				}
				else
				{
					anzahl = inhalt <= 0 ? 0 : Math.Ceiling(Menge / inhalt);
					pos.Verpackungmenge = anzahl;
					pos.Bezeichnung = ppp.Label;
					pos.Verpackungstyp = ppp.Label;
					pos.Inhaltmenge = inhalt;
					pos.Inhalteinheit = inhaltEinheit;
					pos.Neuerabschnitt = true;
					inhaltEinheit = ppp.Label;
					inhalt *= ppp.Menge;
				}
				positionen.Add(pos);
			}
		}
	}

	/// <summary>One line of a packing instruction.</summary>
	public class PackanweisungPosition
	{
		public int Nummer { get; set; }
		public decimal Verpackungmenge { get; set; }
		public string Verpackungeinheit { get; set; } = WindowsControlLibrary.Globalization.Sprachtools.Translate("Stk");
		public string Sachnummer { get; set; } = "";
		public string Bezeichnung { get; set; } = "";
		public string Verpackungstyp { get; set; } = "";
		public decimal Inhaltmenge { get; set; }
		public string Inhalteinheit { get; set; } = "";
		public bool Neuerabschnitt { get; set; }
		public string Anweisungstext { get; set; } = "";
	}
}
