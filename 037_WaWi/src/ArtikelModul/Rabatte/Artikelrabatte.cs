/*
 * Declares the IRabatt contract, a database row that ties a rate or price to an article or
 * catalogue article, a customer or supplier, a quantity, a currency and a validity range from
 * DateVon to DateBis. Its ArtikelfaktorenInfo takes a neuLaden flag. The file also declares the
 * AnzeigeFilter choices for which entries are shown and the MengenBezug choices, with Alle and
 * Automatisch as the defaults.
 */
using System;
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using KundenModul;
using KundenModul.ArtikelrabatteKunde;
using LieferantenkatalogModul;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using static BelegeModul.Beleg;
using static System.DateTime;
using TableColumn = DatabaseLibrary.Dal.TableColumn;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul.Rabatte
{
	public interface IRabatt : IDatabaseRow
	{
		Artikel Artikel { get; set; }
		Lieferantenkatalog Katalogartikel { get;  set; }
		Kunden Kunde { get; set; }
		LieferantenModul.Lieferant Lieferant { get; set; }
		WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Lieferzeit { get; set; }
		decimal Menge { get; set; }
		decimal[] Preisliste { get; }
		decimal PreisPro { get; }
		RabattTyp RabattTyp { get; set; }
		bool RabattTypMengeAb { get; }
		int TechnologiePositionsID { get; set; }
		/// <summary>
		/// Write-only: implementers take a variant ID but expose no getter for it through this
		/// interface.
		/// </summary>
		int VariantenID { set; }
		int Währung { get; set; }
		FiBuModul.Base.WaWiBereich WaWiBereich { get; set; }
		decimal Wert { get; set; }
		decimal MindestBestellwert { get; set; }
		DatabaseLibrary.ZephirDate DateBis { get; set; }
		DatabaseLibrary.ZephirDate DateVon { get; set; }

		string Einheit { get; }
		int ArtikelID { get; }
		/// <summary>
		/// Every class already meets this member through its inherited public object.GetHashCode,
		/// so implementing it needs no extra code.
		/// </summary>
		int GetHashCode();
		int KatalogartikelID { get; }

		ArtikelfaktorenInfo ArtikelfaktorenInfo(bool neuLaden);
	}

	public enum AnzeigeFilter
	{
		Alle,
		Festpreise,
		Rabatte,
		Aufschläge,
		RabatteUndAufschläge
	}

	public enum MengenBezug
	{
		Automatisch,
		EKstamm,
		Lager,
		PPS
	}
}
