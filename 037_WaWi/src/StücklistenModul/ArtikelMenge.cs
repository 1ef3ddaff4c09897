/*
 * Holds one bill-of-materials line: an article with a variable and a fixed quantity in sales
 * units, two supply flags, a position label and a remark, and converts the quantities into the
 * article's production unit. Each constructor first settles the article, then calls SetEinheit.
 * The article is either the direct article loaded with ID 1 and given new names, or a given
 * article, or a catalogue article. SetEinheit reads the article's base article, so it must run
 * last. It fixes einheitPPS and faktorZuBA once, and MengeVarPPS and MengeFixPPS recompute from
 * them on every read.
 */
using System;
using ArtikelModul;
using Stammdaten;
using System.Windows.Forms;
using System.Drawing.Printing;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using LieferantenkatalogModul;
using WindowsControlLibrary.SpecialControls.Einheiten;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace StücklistenModul
{
    public class ArtikelMenge
    {
        private Artikel artikel;
        private decimal mengeVarVKE;
        private decimal mengeFixVKE;
        private string bemerkung = "";
        bool kbs;
        bool lbs;
        string pos;
        /// <summary>
        /// Multiplier from the position's unit into the base article's unit; it stays 1 unless
        /// SetEinheit replaces the unit.
        /// </summary>
        decimal faktorZuBA = 1;
        private Einheit einheitPPS;

        /// <summary>
        /// Free-text position: the loaded direct article gets the given names and the article
        /// number "*". beschreibung2 becomes the remark and must not be null, because Bemerkung
        /// calls Trim on it.
        /// </summary>
        public ArtikelMenge(string pos, string bezeichnung, string beschreibung, string beschreibung2, decimal mengeVarVKE, decimal mengeFixVKE, bool kbs, bool lbs, string einheit)
        {
            artikel = Artikel.Load(1);			// Direktartikel
            artikel.Bezeichnung = bezeichnung;
            artikel.Beschreibung = beschreibung;
            artikel.Artikelnummer = "*";
            this.mengeVarVKE = mengeVarVKE;
            this.mengeFixVKE = mengeFixVKE;
            this.kbs = kbs;
            this.lbs = lbs;
            this.pos = pos;
            this.bemerkung = beschreibung2;
            SetEinheit(einheit);
        }

        public ArtikelMenge(string pos, Artikel artikel, string beschreibung2, decimal mengeVarVKE, decimal mengeFixVKE, bool kbs, bool lbs, string einheit)
        {
            this.artikel = artikel;
            this.mengeVarVKE = mengeVarVKE;
            this.mengeFixVKE = mengeFixVKE;
            this.kbs = kbs;
            this.lbs = lbs;
            this.pos = pos;
            this.bemerkung = beschreibung2;
            SetEinheit(einheit);
        }

        /// <summary>
        /// A catalogue entry with no linked article becomes a direct article named from the
        /// catalogue's two designations and keeps the quantities as given. With a linked article
        /// the quantities are multiplied by the catalogue factor, e.g. 2 with factor 0.5 becomes 1.
        /// </summary>
        public ArtikelMenge(string pos, Lieferantenkatalog katalogartikel, string beschreibung2, decimal mengeVarVKE, decimal mengeFixVKE, bool kbs, bool lbs, string einheit)
        {
            if (katalogartikel.Artikel == null)
            {
                artikel = Artikel.Load(1);			// Direktartikel
                artikel.Bezeichnung = katalogartikel.Bezeichnung1;
                artikel.Beschreibung = katalogartikel.Bezeichnung2;
                artikel.Artikelnummer = "*";
                this.mengeVarVKE = mengeVarVKE;
                this.mengeFixVKE = mengeFixVKE;
            }
            else
            {
                artikel = katalogartikel.Artikel;
                this.mengeVarVKE = mengeVarVKE * katalogartikel.FaktorEkZuVKZurBerechnung;
                this.mengeFixVKE = mengeFixVKE * katalogartikel.FaktorEkZuVKZurBerechnung;
            }
            this.kbs = kbs;
            this.lbs = lbs;
            this.pos = pos;
            this.bemerkung = beschreibung2;
            SetEinheit(einheit);
        }

        /// <summary>
        /// Resolves the unit by match code and falls back to the base article's PPS unit when no
        /// unit matches.
        /// </summary>
        private void SetEinheit(string einheit)
        {
            einheitPPS = EinheitenTabelle.GetEinheitByMatchCode(einheit);
            Einheit basiseinheit = artikel.BasisArtikel.PPSEinheit;
            if (einheitPPS == null)
            {
                einheitPPS = basiseinheit;
            }
            // Falls Einheit von Position nicht identisch mit der des Artikels und es KEIN Direktartikel ist (und die Einheiten unterschiedlich sind)
            if (basiseinheit.ID != einheitPPS.ID && artikel.ID != 1 && !EinheitKategorie.SindGleich(basiseinheit.Kategorie, einheitPPS.Kategorie))
            {
                // Example: a position unit with Faktor 1000 against a base unit with Faktor 1
                // gives faktorZuBA 1000, and the quantity is then reported in the base unit. Units
                // of the same category, and the direct article, keep the position's own unit with
                // factor 1.
                faktorZuBA = einheitPPS.Faktor / basiseinheit.Faktor;
                einheitPPS = basiseinheit;
            }
        }

        public Artikel Artikel
        {
            get { return artikel; }
        }

        public decimal MengeVarVKE
        {
            get { return mengeVarVKE; }
        }

        public decimal MengeFixVKE
        {
            get { return mengeFixVKE; }
        }

        public WertEinheit MengeVarPPS
        {
            get
            {
                // Sales quantity times the base article's sales-to-PPS factor times faktorZuBA,
                // e.g. 2 × 3 × 1000 = 6000, tagged with einheitPPS; MengeFixPPS works the same way
                // with the fixed quantity.
                return new WertEinheit(artikel.BasisArtikel.FaktorVkZuPPS * mengeVarVKE * faktorZuBA, einheitPPS);
            }
        }

        public WertEinheit MengeFixPPS
        {
            get
            {
                return new WertEinheit(artikel.BasisArtikel.FaktorVkZuPPS * mengeFixVKE * faktorZuBA, einheitPPS);
            }
        }

        public bool IstKundenbeistellung
        {
            get { return kbs; }
        }
        public bool IstLieferantenbeistellung
        {
            get { return lbs; }
        }

        public string Position
        {
            get { return pos; }
        }

        public string Bemerkung
        {
            get { return bemerkung.Trim(); }
        }

        public Einheit EinheitPPS
        {
            get { return einheitPPS; }
        }

        public string Meldungspräfix
        {
            // Articles with an ID above 1 show number and designation; any other ID is labelled as
            // direct article with its designation only. Both forms end in "' - " so that a message
            // text can follow.
            get { return "Pos.".Translate() + " " + pos + ": " + (artikel.ID > 1 ? "Artikel".Translate() + " '" + artikel.Nummer + " - " + artikel.Bezeichnung
                                                                 : "Direktartikel".Translate() + " '" + artikel.Bezeichnung) + "' - "; }
        }
    }
}
