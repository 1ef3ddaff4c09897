/*
 * Bundles one bill-of-materials line: an article, its fixed and variable quantities in VKE,
 * customer and supplier provision flags, a position label and a remark. Every constructor stores
 * these and then calls SetEinheit, which resolves the requested PPS unit and may set a conversion
 * factor. The catalog constructor scales quantities into stock units. Catalog entries without an
 * article and plain-text lines instead load article 1 and overwrite its texts, which the code
 * treats as a direct article. MengeFixPPS and MengeVarPPS convert the stored quantities on each
 * read.
 */
using WindowsControlLibrary.SpecialControls.Einheiten;

using WindowsControlLibrary.Globalization;

namespace WaWi.Stückliste
{
	public class ArtikelMenge
	{
		private Artikel.Artikelstamm.Artikel artikel;
		private Einheit einheitPPS;
		private bool   kbs;
		private bool   lbs;
		private decimal mengeFixVKE;
		private decimal mengeVarVKE;
		private string pos;
		/// <summary>
		/// Extra multiplier in the PPS quantities; it stays 1 unless SetEinheit falls back to the
		/// base unit.
		/// </summary>
		private decimal faktorZuBA = 1;
		private string  bemerkung = "";
		#region Konstrukturen etc.

		public ArtikelMenge(string Pos,
			Artikel.Artikelstamm.Artikel Artikel,
			string Beschreibung2,
			decimal MengeVarVKE,
			decimal MengeFixVKE,
			bool Kbs, bool Lbs,
			string Einheit)
		{
			artikel     = Artikel;
			mengeVarVKE = MengeVarVKE;
			mengeFixVKE = MengeFixVKE;

			kbs = Kbs;
			lbs = Lbs;
			pos = Pos;

			bemerkung = Beschreibung2;

			SetEinheit(Einheit);
		}

		public ArtikelMenge(string Pos,
			Artikel.Lieferantenkatalog.Lieferantenkatalog Katalogartikel,
			string Beschreibung2,
			decimal MengeVarVKE,
			decimal MengeFixVKE,
			bool Kbs, bool Lbs,
			string Einheit)
		{
			// A catalog entry without a linked article becomes a direct article: article 1 is
			// loaded, its texts are overwritten, and the quantities are kept unconverted.
			if (Katalogartikel.Artikel == null)
			{
				// Katalogartikel ist ein Direktartikel.
				artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(1);
				artikel.Bezeichnung = Katalogartikel.Bezeichnung1;
				artikel.Beschreibung = Katalogartikel.Bezeichnung2;
				artikel.Artikelnummer = "*";
				mengeVarVKE = MengeVarVKE;
				mengeFixVKE = MengeFixVKE; 
			}
			else
			{
				artikel = Katalogartikel.Artikel;
				mengeVarVKE = MengeVarVKE * Katalogartikel.FaktorEkZuLagerZurBerechnung;
				mengeFixVKE = MengeFixVKE * Katalogartikel.FaktorEkZuLagerZurBerechnung; 
			}
			kbs = Kbs;
			lbs = Lbs;
			pos = Pos;

			bemerkung = Beschreibung2;

			SetEinheit(Einheit);
		}

		public ArtikelMenge(string Pos,
			string Bezeichnung,
			string Beschreibung,
			string Beschreibung2,
			decimal MengeVarVKE,
			decimal MengeFixVKE,
			bool Kbs, bool Lbs,
			string Einheit)
		{
			artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(1);
			artikel.Bezeichnung = Bezeichnung;
			artikel.Beschreibung = Beschreibung;
			artikel.Artikelnummer = "*";
			mengeVarVKE = MengeVarVKE;
			mengeFixVKE = MengeFixVKE;

			kbs = Kbs;
			lbs = Lbs;
			pos = Pos;

			bemerkung = Beschreibung2;

			SetEinheit(Einheit);
		}
		#endregion
		#region Properties
		public Artikel.Artikelstamm.Artikel Artikel
		{
			get
			{
				return artikel;
			}
		}

		public WertEinheit MengeFixPPS
		{
			get
			{
				// Example: FaktorLagerZuPPS 0.5, mengeFixVKE 4 and faktorZuBA 1 give 2 in
				// einheitPPS; a new WertEinheit is built on every read.
				return new WertEinheit(artikel.BasisArtikel.FaktorLagerZuPPS * mengeFixVKE * faktorZuBA, einheitPPS);
			}
		}

		public WertEinheit MengeVarPPS
		{
			get
			{
				return new WertEinheit(artikel.BasisArtikel.FaktorLagerZuPPS * mengeVarVKE * faktorZuBA, einheitPPS);
			}
		}

		public Einheit EinheitPPS
		{
			get
			{
				return einheitPPS;
			}
		}

		public bool IstKundenbeistellung
		{
			get
			{
				return kbs;
			}
		}

		public bool IstLieferantenbeistellung
		{
			get
			{
				return lbs;
			}
		}

		public decimal MengeFixVKE
		{
			get
			{
				return mengeFixVKE;
			}
		}

		public decimal MengeVarVKE
		{
			get
			{
				return mengeVarVKE;
			}
		}

		public string Bemerkung
		{
			get
			{
				return bemerkung.Trim();
			}
		}

		public string Meldungspräfix
		{
			get
			{
				// Articles with an ID above 1 show number and name, while ID 1, the direct-article
				// placeholder, shows only its name.
				return Sprachtools.Translate("Pos.") + " " + pos + ": " + (artikel.ID > 1 ? Sprachtools.Translate("Artikel") + " '" + artikel.Nummer + " - " + artikel.Bezeichnung : Sprachtools.Translate("Direktartikel") + " '" + artikel.Bezeichnung) + "' - ";
			}
		}

		public string Position
		{
			get
			{
				return pos;
			}
		}
		#endregion

		/// <summary>
		/// Must run after artikel is set, because the base article's PPS unit serves both as
		/// fallback and as comparison.
		/// </summary>
		private void SetEinheit(string Einheit)
		 {
			 einheitPPS = EinheitenTabelle.GetEinheitByMatchCode(Einheit);
			 var a = artikel.BasisArtikel.PPSEinheit;

			 if (einheitPPS == null) einheitPPS = a; // since null should be not assigned to einheitPPS by the line above.
			 // Direct articles and units of the same category keep the requested unit; otherwise
			 // the base unit is used and the factor ratio goes into faktorZuBA.
			 if ((a.ID != einheitPPS.ID) && (artikel.ID != 1) && (!EinheitKategorie.SindGleich(a.Kategorie, einheitPPS.Kategorie)))
			 {
				 // Example: requested Faktor 1000 over base Faktor 1 gives faktorZuBA 1000.
				 faktorZuBA = einheitPPS.Faktor / a.Faktor;
				 einheitPPS = a;
			 }
		 }
	}
}
