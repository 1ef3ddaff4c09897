/*
 * Loads discount and price-tier rows from the rabatte table into a RabattCollection, and also
 * copies, updates or deletes such rows in bulk. Each public static factory creates an empty
 * collection, fills the defaultWerte template and appends WHERE conditions to the query field. It
 * then calls LoadRabatte once, which adds the technology-position filter, the columns and joins of
 * the Load...Data helpers and a specificity ordering before reading the rows. Rows whose tier
 * quantity does not fit a given amount are kept in a separate list of rejected prices. The copy,
 * update and delete helpers write straight through the current user's database connection without
 * building a collection.
 */
using WindowsControlLibrary.Interfaces;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using GeschäftspartnerModul;
using LieferantenModul;
using KundenModul;
using PersonalModul;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.KategorienControls;
using WaWi.Artikel.Artikelstamm.Artikel;
using Benutzerimport;
using Benutzerimport.Base;
using LieferantenkatalogModul;
using ProjektModul.ProjektRessourcen;
using ProjektModul;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul.Rabatte
{
	/// <summary>
	/// Holds the result of one lookup: liste for the rows that passed and
	/// aussortiertePreiseMitFalscherMenge for rows rejected by the quantity check, plus the
	/// defaultWerte template describing the lookup context. The SQL fragments in its fields are
	/// appended to on each load, so calling LoadRabatte twice on one instance would repeat select
	/// fields, joins and the ORDER BY.
	/// </summary>
	public class RabattCollection
	{
		#region Queries
		/// <summary>
		/// Customer-specific selling prices for one article: only rows bound to a customer or a
		/// customer category are selected, because the NOT clause drops rows where both are NULL.
		/// With a non-zero menge, LoadRabatte moves tiers that do not fit the amount to the
		/// rejected list. No validity-date condition is added here.
		/// </summary>
		public static RabattCollection VerkaufArtikelKundenpreise(Artikel artikel, decimal menge)
		{
			RabattCollection rabatte = new RabattCollection();
			rabatte.defaultWerte.Artikel = artikel;
			rabatte.defaultWerte.WaWiBereich = WaWiBereich.Verkauf;
			rabatte.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			// query is still null at this point, and C# string concatenation treats null as empty,
			// so this first += leaves just the WHERE text.
			rabatte.query += " WHERE r.VariantenID=" + artikel.ID + " AND eWaWiBereich=" + WaWiBereich.Verkauf.ID + " AND NOT (r.KundenID IS NULL AND r.KundenKategorieID IS NULL)";
			rabatte.LoadRabatte(menge, MengenBezug.Automatisch);

			return rabatte;
		}

		/// <summary>
		/// Prices of one article for one specific customer; rows for the customer's categories are
		/// not included because the condition matches r.KundenID directly. Passing 0 to LoadRabatte
		/// turns the quantity check off.
		/// </summary>
		public static RabattCollection VerkaufArtikelKundenpreise(Artikel artikel, Kunden kunde)
		{
			RabattCollection rabatte = new RabattCollection();
			rabatte.defaultWerte.Artikel = artikel;
			rabatte.defaultWerte.Kunde = kunde;
			rabatte.defaultWerte.WaWiBereich = WaWiBereich.Verkauf;
			rabatte.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			rabatte.query += " WHERE r.VariantenID=" + artikel.ID + " AND r.KundenID=" + kunde.ID + " AND eWaWiBereich=" + WaWiBereich.Verkauf.ID;
			rabatte.LoadRabatte(0, MengenBezug.Automatisch);

			return rabatte;
		}

		/// <summary>
		/// The public purchase overloads all end in the private six-argument method. Defaults are
		/// menge 0, mitAuftragssperre true, no supplier or catalog filter, and quantity checking
		/// on, which with menge 0 checks nothing.
		/// </summary>
		public static RabattCollection EinkaufArtikelStaffelpreise(Artikel artikel)
		{
			return EinkaufArtikelStaffelpreise(artikel, 0);
		}
		public static RabattCollection EinkaufArtikelStaffelpreise(Artikel artikel, decimal menge)
		{
			return EinkaufArtikelStaffelpreise(artikel, menge, true);
		}

		public static RabattCollection EinkaufArtikelStaffelpreise(Artikel artikel, decimal menge, bool mitAuftragssperre)
		{
			return EinkaufArtikelStaffelpreise(artikel, menge, mitAuftragssperre, 0, 0, true);
		}

		public static RabattCollection EinkaufArtikelStaffelpreise(Artikel artikel, decimal menge, bool mitAuftragssperre, int lieferantenID)
		{
			return EinkaufArtikelStaffelpreise(artikel, menge, mitAuftragssperre, lieferantenID, 0, true);
		}

		/// <summary>
		/// This is the only overload that passes mengeBerücksichtigen false, so no quantity check
		/// happens at all, neither in SQL nor in LoadRabatte.
		/// </summary>
		public static RabattCollection EinkaufArtikelStaffelpreise(Artikel artikel, bool mitAuftragssperre, int lieferantenID)
		{
			return EinkaufArtikelStaffelpreise(artikel, 0, mitAuftragssperre, lieferantenID, 0, false);
		}

		/// <summary>
		/// Because katalogartikelID is non-zero, the private method filters quantities in SQL
		/// through MengenBedingung rather than in LoadRabatte.
		/// </summary>
		public static RabattCollection EinkaufArtikelStaffelpreiseByKatalogartikel(Artikel artikel, decimal menge, bool mitAuftragssperre, int katalogartikelID)
		{
			return EinkaufArtikelStaffelpreise(artikel, menge, mitAuftragssperre, 0, katalogartikelID, true);
		}

		/// <summary>
		/// Purchase price tiers of an article, including rows without any VariantenID. With
		/// mitAuftragssperre true, rows of suppliers with a purchase block stay in. With false,
		/// ld.bAuftragssperre=0 is added; since ld is the LEFT JOINed supplier, this also drops
		/// rows without a supplier, because NULL=0 is not true in SQL. Only rows valid today are
		/// loaded.
		/// </summary>
		private static RabattCollection EinkaufArtikelStaffelpreise(Artikel artikel, decimal menge, bool mitAuftragssperre, int lieferantenID, int katalogartikelID, bool mengeBerücksichtigen)
		{
			RabattCollection rabatte = new RabattCollection();
			rabatte.defaultWerte.Artikel = artikel;
			rabatte.defaultWerte.WaWiBereich = WaWiBereich.Einkauf;
			rabatte.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;

			// Also matching rows with NULL VariantenID lets generic tiers appear; the ORDER BY in
			// LoadRabatte ranks article-specific rows before them.
			rabatte.query += " WHERE (r.VariantenID=" + artikel.ID + " OR r.VariantenID IS NULL)";

			if (mitAuftragssperre)
				rabatte.query += " AND eWaWiBereich=" + WaWiBereich.Einkauf.ID;
			else
				rabatte.query += " AND ld.bAuftragssperre=0 AND eWaWiBereich=" + WaWiBereich.Einkauf.ID;

			if (lieferantenID != 0)
				rabatte.query += " AND r.LieferantID =" + lieferantenID;

			// With a catalog article the quantity is matched in SQL, so tiers that do not fit
			// never arrive and the rejected list stays empty. Without one, the amount goes to
			// LoadRabatte instead, which keeps rows that do not fit in the rejected list.
			if (katalogartikelID != 0)
			{
				rabatte.query += " AND r.LieferantenartikelID =" + katalogartikelID;
				if(mengeBerücksichtigen)
					rabatte.query += MengenBedingung(menge);
			}

			rabatte.query += GültigkeitsBedingung();
			// Passing 0 disables the in-code check. For example, mengeBerücksichtigen true with
			// katalogartikelID 0 and menge 50 sends 50; with katalogartikelID 7 it sends 0,
			// because the SQL condition has already filtered.
			rabatte.LoadRabatte(mengeBerücksichtigen && katalogartikelID == 0 ? menge : 0, MengenBezug.Automatisch);
			return rabatte;
		}

		/// <summary>
		/// Purchase tiers of the article that are tied to some catalog article, only from suppliers
		/// without a purchase block and only rows valid today.
		/// </summary>
		public static RabattCollection EinkaufArtikelMitLieferantenStaffelpreise(Artikel artikel)
		{
			RabattCollection rabatte = new RabattCollection();
			rabatte.defaultWerte.Artikel = artikel;
			rabatte.defaultWerte.WaWiBereich = WaWiBereich.Einkauf;
			rabatte.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;

			rabatte.query += " WHERE lieferantenartikelid is NOT NULL AND r.VariantenID=" + artikel.ID;
			rabatte.query += " AND ld.bAuftragssperre=0 AND eWaWiBereich=" + WaWiBereich.Einkauf.ID;

			rabatte.query += GültigkeitsBedingung();
			rabatte.LoadRabatte(0, MengenBezug.Automatisch);
			return rabatte;
		}

		/// <summary>
		/// Loads a single row by RabattID in the purchase area, excluding suppliers with a purchase
		/// block. techPosID stays 0 here, so whether LoadRabatte requires techposID IS NULL depends
		/// on DatensatzToolkit.IsValidID.
		/// </summary>
		public static RabattCollection EinkaufArtikelAnhandVonRabattID(Artikel artikel, int RabattID)
		{
			RabattCollection rabatte = new RabattCollection();
			rabatte.defaultWerte.Artikel = artikel;
			rabatte.defaultWerte.WaWiBereich = WaWiBereich.Einkauf;
			rabatte.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;

			rabatte.query += " WHERE r.RabattID = " + RabattID;

			rabatte.query += " AND ld.bAuftragssperre=0 AND eWaWiBereich=" + WaWiBereich.Einkauf.ID;

			rabatte.LoadRabatte(0, MengenBezug.Automatisch);
			return rabatte;
		}

		/// <summary>
		/// Purchase tiers of a technology position. Setting techPosID makes LoadRabatte filter on
		/// that position; no article condition is added, so every row of the position is a
		/// candidate. The caller's mengenBezug chooses how fpAbMenge is converted before it is
		/// compared with menge.
		/// </summary>
		public static RabattCollection EinkaufArtikelStaffelpreiseNachTechpos(int techposID, decimal menge, MengenBezug mengenBezug, bool mitAuftragssperre, int lieferantenID)
		{
			RabattCollection rabatte = new RabattCollection();
			rabatte.defaultWerte.TechnologiePositionsID = techposID;
			rabatte.defaultWerte.WaWiBereich = WaWiBereich.Einkauf;
			rabatte.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			rabatte.techPosID = techposID;

			rabatte.query += " WHERE eWaWiBereich=" + WaWiBereich.Einkauf.ID;

			if (!mitAuftragssperre)
				rabatte.query += " AND ld.bAuftragssperre=0";

			if (lieferantenID != 0)
				rabatte.query += " AND r.LieferantID =" + lieferantenID;

			rabatte.query += GültigkeitsBedingung();
			rabatte.LoadRabatte(menge, mengenBezug);
			return rabatte;
		}

		/// <summary>
		/// Single-row lookup by RabattID within a technology position. techPosID must be assigned
		/// before LoadRabatte, since that is where the techposID condition is added.
		/// </summary>
		public static RabattCollection EinkaufArtikelAnhandVonRabattID(int RabattID, int techPosID)
		{
			RabattCollection rabatte = new RabattCollection();
			rabatte.defaultWerte.WaWiBereich = WaWiBereich.Einkauf;
			rabatte.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			rabatte.defaultWerte.TechnologiePositionsID = techPosID;
			rabatte.query += " WHERE ld.bAuftragssperre=0 AND eWaWiBereich=" + WaWiBereich.Einkauf.ID;
			rabatte.query += " AND r.rabattID = " + RabattID;
			rabatte.techPosID = techPosID;
			rabatte.LoadRabatte(0, MengenBezug.Automatisch);
			return rabatte;
		}

		/// <summary>
		/// General selling-price tiers of an article, meaning rows with neither a customer nor a
		/// customer category. No validity-date condition is added and no quantity is checked.
		/// </summary>
		public static RabattCollection VerkaufArtikelStaffelpreise(Artikel artikel)
		{
			RabattCollection rabatte = new RabattCollection();
			rabatte.defaultWerte.Artikel = artikel;
			rabatte.defaultWerte.WaWiBereich = WaWiBereich.Verkauf;
			rabatte.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			rabatte.query += " WHERE r.VariantenID=" + artikel.ID + " AND eWaWiBereich=" + WaWiBereich.Verkauf.ID + " AND r.KundenID IS NULL AND KundenKategorieID IS NULL";
			rabatte.LoadRabatte(0, MengenBezug.Automatisch);

			return rabatte;
		}

		/// <summary>
		/// All selling prices bound directly to one customer, across all articles.
		/// </summary>
		public static RabattCollection VerkaufKundenArtikelpreise(Kunden kunde)
		{
			RabattCollection rabatte = new RabattCollection();
			rabatte.defaultWerte.Kunde = kunde;
			rabatte.defaultWerte.WaWiBereich = WaWiBereich.Verkauf;
			rabatte.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			rabatte.query += " WHERE r.KundenID=" + kunde.ID + " AND eWaWiBereich=" + WaWiBereich.Verkauf.ID;
			rabatte.LoadRabatte(0, MengenBezug.Automatisch);

			return rabatte;
		}

		/// <summary>
		/// All selling prices bound to one project, across all articles and customers.
		/// </summary>
		public static RabattCollection VerkaufProjektArtikelpreise(Projekt projekt)
		{
			RabattCollection rabatte = new RabattCollection();
			rabatte.defaultWerte.Projekt = projekt;
			rabatte.defaultWerte.WaWiBereich = WaWiBereich.Verkauf;
			rabatte.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			rabatte.query += " WHERE r.projektID=" + projekt.ID + " AND eWaWiBereich=" + WaWiBereich.Verkauf.ID;
			rabatte.LoadRabatte(0, MengenBezug.Automatisch);
			return rabatte;
		}

		/// <summary>
		/// Purchase counterpart of VerkaufProjektArtikelpreise: the rows of one project in the
		/// purchase area.
		/// </summary>
		public static RabattCollection EinkaufProjektArtikelpreise(Projekt projekt)
		{
			RabattCollection rabatte = new RabattCollection();
			rabatte.defaultWerte.Projekt = projekt;
			rabatte.defaultWerte.WaWiBereich = WaWiBereich.Einkauf;
			rabatte.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			rabatte.query += " WHERE r.projektID=" + projekt.ID + " AND eWaWiBereich=" + WaWiBereich.Einkauf.ID;
			rabatte.LoadRabatte(0, MengenBezug.Automatisch);
			return rabatte;
		}

		/// <summary>
		/// Shared fragment for the single-price lookups. The category columns must be NULL or equal
		/// the integer value of the named KategorienTyp member, and project and manufacturer must
		/// be unset, so rows with a project or manufacturer never match.
		/// </summary>
		private static string SonstigeFelderLeerBedingung()
		{
			return " AND (r.ArtikelKategorieID IS NULL OR r.ArtikelKategorieID=" + (int)KategorienTyp.WarenKategorien + ") AND (r.KundenKategorieID IS NULL OR r.KundenKategorieID=" + (int)KategorienTyp.KundenKategorien + ") AND r.ProjektID IS NULL  AND r.HerstellerID IS NULL ";
		}

		/// <summary>
		/// Returns the first fixed selling price of a customer for an article whose tier starts at
		/// or below menge, or null when none exists. No defaultWerte are set, so the varianten join
		/// is not narrowed to the article. LIMIT 1 takes the first row of the LoadRabatte ordering:
		/// fewest unset columns first, then fpAbMenge in the direction chosen by the rabatt type
		/// ID.
		/// </summary>
		public static Rabatt KundenArtikelPreis(Artikel artikel, Kunden kunde, decimal menge)
		{
			RabattCollection rabatte = new RabattCollection();
			rabatte.query += " WHERE r.KundenID=" + kunde.ID + " AND r.LieferantID IS NULL  AND r.VariantenID=" + artikel.ID
				+ " AND r.fpAbMenge<=" + DbTools.ValueToDBValue(menge) + " AND r.eRabatttyp=" + RabattTyp.FestpreisAbMenge.ID + " AND r.eWaWiBereich=" + WaWiBereich.Verkauf.ID;
			rabatte.query += SonstigeFelderLeerBedingung();
			rabatte.limit = " LIMIT 1 ";
			rabatte.LoadRabatte(0, MengenBezug.Automatisch);
			if (rabatte.Rabatte.Length > 0)
				return rabatte.Rabatte[0];
			return null;
		}

		/// <summary>
		/// Same lookup as KundenArtikelPreis, but selecting RabattAbMenge rows instead of
		/// FestpreisAbMenge rows.
		/// </summary>
		public static Rabatt KundenArtikelRabatt(Artikel artikel, Kunden kunde, decimal menge)
		{
			RabattCollection rabatte = new RabattCollection();
			rabatte.query += " WHERE r.KundenID=" + kunde.ID + " AND r.LieferantID IS NULL  AND r.VariantenID=" + artikel.ID
				+ " AND r.fpAbMenge<=" + DbTools.ValueToDBValue(menge) + " AND r.eRabatttyp=" + RabattTyp.RabattAbMenge.ID + " AND r.eWaWiBereich=" + WaWiBereich.Verkauf.ID;
			rabatte.query += SonstigeFelderLeerBedingung();
			rabatte.limit = " LIMIT 1 ";
			rabatte.LoadRabatte(0, MengenBezug.Automatisch);
			if (rabatte.Rabatte.Length > 0)
				return rabatte.Rabatte[0];
			return null;
		}

		/// <summary>
		/// Purchase counterpart of KundenArtikelPreis: the supplier replaces the customer, and rows
		/// carrying a customer are excluded.
		/// </summary>
		public static Rabatt LieferantenArtikelPreis(Artikel artikel, Lieferant lieferant, decimal menge)
		{
			RabattCollection rabatte = new RabattCollection();
			rabatte.query += " WHERE r.LieferantID=" + lieferant.ID + " AND r.KundenID IS NULL  AND r.VariantenID=" + artikel.ID
				+ " AND r.fpAbMenge<=" + DbTools.ValueToDBValue(menge) + " AND r.eRabatttyp=" + RabattTyp.FestpreisAbMenge.ID + " AND r.eWaWiBereich=" + WaWiBereich.Einkauf.ID;
			rabatte.query += SonstigeFelderLeerBedingung();
			rabatte.limit = " LIMIT 1 ";
			rabatte.LoadRabatte(0, MengenBezug.Automatisch);
			if (rabatte.Rabatte.Length > 0)
				return rabatte.Rabatte[0];
			return null;
		}

		/// <summary>
		/// Same single-price lookup for a supplier catalog entry, keyed by its LieferantenartikelID
		/// and the catalog's supplier instead of by article.
		/// </summary>
		public static Rabatt GetStaffelPreis(Lieferantenkatalog kat, decimal menge)
		{
			RabattCollection rabatte = new RabattCollection();
			rabatte.query += " WHERE r.LieferantID=" + kat.LieferantenID + " AND r.KundenID IS NULL  AND r.LieferantenartikelID=" + kat.ID
				+ " AND r.fpAbMenge<=" + DbTools.ValueToDBValue(menge) + " AND r.eRabatttyp=" + RabattTyp.FestpreisAbMenge.ID + " AND r.eWaWiBereich=" + WaWiBereich.Einkauf.ID;
			rabatte.query += SonstigeFelderLeerBedingung();
			rabatte.limit = " LIMIT 1 ";
			rabatte.LoadRabatte(0, MengenBezug.Automatisch);
			if (rabatte.Rabatte.Length > 0)
				return rabatte.Rabatte[0];
			return null;
		}

		/// <summary>
		/// Purchase tiers of a catalog article read without joins or ordering. The defaults are
		/// filled from the catalog entry, then QuickLoadRabatteLieferantenArtikel reads the rows
		/// with its own plain SELECT.
		/// </summary>
		public static RabattCollection EinkaufKatalogartikelStaffelpreiseQuickLoad(Lieferantenkatalog lieferantenartikel)
		{
			RabattCollection rabatte = new RabattCollection();
			rabatte.defaultWerte.WaWiBereich = WaWiBereich.Einkauf;
			rabatte.defaultWerte.Katalogartikel = lieferantenartikel;
			rabatte.defaultWerte.Artikel = lieferantenartikel.Artikel;
			rabatte.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			rabatte.defaultWerte.Lieferzeit = lieferantenartikel.Lieferzeit;
			rabatte.defaultWerte.LieferantID = lieferantenartikel.LieferantenID;

			rabatte.query += string.Format(" WHERE eWaWiBereich={0} AND (r.LieferantenartikelID={1} OR r.LieferantenartikelID IS NULL) AND r.LieferantID={2}",
				WaWiBereich.Einkauf.ID, lieferantenartikel.ID, lieferantenartikel.LieferantenID);

			rabatte.QuickLoadRabatteLieferantenArtikel(lieferantenartikel);
			return rabatte;
		}

		public static RabattCollection EinkaufKatalogartikelStaffelpreise(Lieferantenkatalog lieferantenartikel)
		{
			return EinkaufKatalogartikelStaffelpreise(lieferantenartikel, true);
		}

		/// <summary>
		/// Purchase tiers of one supplier for a catalog article, including that supplier's rows not
		/// tied to any catalog article. No validity-date condition and no quantity check are
		/// applied.
		/// </summary>
		public static RabattCollection EinkaufKatalogartikelStaffelpreise(Lieferantenkatalog lieferantenartikel, bool mitAuftragssperre)
		{
			RabattCollection rabatte = new RabattCollection();
			rabatte.defaultWerte.WaWiBereich = WaWiBereich.Einkauf;
			rabatte.defaultWerte.Katalogartikel = lieferantenartikel;
			rabatte.defaultWerte.Artikel = lieferantenartikel.Artikel;
			rabatte.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			rabatte.defaultWerte.Lieferant = lieferantenartikel.Lieferant;
			rabatte.defaultWerte.Lieferzeit = lieferantenartikel.Lieferzeit;
			// The fragment ends in " AND ", and so does the optional purchase-block filter, so the
			// condition appended next must not start with AND.
			rabatte.query += string.Format(" WHERE eWaWiBereich={0} AND ", WaWiBereich.Einkauf.ID);

			if (!mitAuftragssperre)
				rabatte.query += "ld.bAuftragssperre=0 AND ";

			rabatte.query += string.Format("(r.LieferantenartikelID={0} OR r.lieferantenartikelID IS NULL) AND r.LieferantID={1}",
				lieferantenartikel.ID, lieferantenartikel.LieferantenID);
			rabatte.LoadRabatte(0, MengenBezug.Automatisch);
			return rabatte;
		}

		public static RabattCollection EinkaufKatalogartikelStaffelpreise(Lieferantenkatalog lieferantenartikel, decimal menge)
		{
			return EinkaufKatalogartikelStaffelpreise(lieferantenartikel, menge, true);
		}

		/// <summary>
		/// Tiers restricted to the exact catalog article, valid today and matched against menge in
		/// SQL; menge 0 adds no quantity condition and so returns all tiers.
		/// </summary>
		public static RabattCollection EinkaufKatalogartikelStaffelpreise(Lieferantenkatalog lieferantenartikel, decimal menge, bool mitAuftragssperre)
		{
			RabattCollection rabatte = new RabattCollection();
			rabatte.defaultWerte.WaWiBereich = WaWiBereich.Einkauf;
			rabatte.defaultWerte.Katalogartikel = lieferantenartikel;
			rabatte.defaultWerte.Artikel = lieferantenartikel.Artikel;
			rabatte.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			rabatte.defaultWerte.Lieferant = lieferantenartikel.Lieferant;
			rabatte.defaultWerte.Lieferzeit = lieferantenartikel.Lieferzeit;
			rabatte.query += " WHERE r.LieferantenartikelID=" + lieferantenartikel.ID + " AND eWaWiBereich=" + WaWiBereich.Einkauf.ID;

			if (!mitAuftragssperre)
				rabatte.query += " AND ld.bAuftragssperre=0";

			rabatte.query += GültigkeitsBedingung();
			rabatte.query += MengenBedingung(menge);
			rabatte.LoadRabatte(0, MengenBezug.Automatisch);
			return rabatte;
		}

		public static RabattCollection EinkaufLieferantenArtikelpreise(Lieferant lieferant)
		{
			return EinkaufLieferantenArtikelpreise(lieferant, true);
		}

		/// <summary>
		/// All purchase prices of one supplier. The default true keeps rows regardless of the
		/// supplier's block flag, and no validity-date condition is added.
		/// </summary>
		public static RabattCollection EinkaufLieferantenArtikelpreise(Lieferant lieferant, bool mitAuftragssperre)
		{
			RabattCollection rabatte = new RabattCollection();
			rabatte.defaultWerte.Lieferant = lieferant;
			rabatte.defaultWerte.WaWiBereich = WaWiBereich.Einkauf;
			rabatte.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			rabatte.query += " WHERE r.LieferantID=" + lieferant.ID + " AND eWaWiBereich=" + WaWiBereich.Einkauf.ID;

			if (!mitAuftragssperre)
				rabatte.query += " AND ld.bAuftragssperre=0";
			rabatte.LoadRabatte(0, MengenBezug.Automatisch);
			return rabatte;
		}
		#endregion
		#region Queries TechnologiePosition

		/// <summary>
		/// All rows of one technology position in every area, since only the techposID condition
		/// from LoadRabatte restricts them, even though the template says Einkauf.
		/// </summary>
		public static RabattCollection TechnologiePositionStaffelpreise(int technologiePositionID)
		{
			RabattCollection rabatte = new RabattCollection();
			rabatte.defaultWerte.TechnologiePositionsID = technologiePositionID;
			rabatte.defaultWerte.WaWiBereich = WaWiBereich.Einkauf;
			rabatte.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			rabatte.techPosID = technologiePositionID;
			// The always-true condition gives the " AND techposID..." that LoadRabatte appends
			// something to attach to.
			rabatte.query += " WHERE 1=1 ";
			rabatte.LoadRabatte(0, MengenBezug.Automatisch);
			return rabatte;
		}
		#endregion

		/// <summary>
		/// Creates the template first, so the factories can assign its properties straight away.
		/// </summary>
		public RabattCollection()
		{
			this.defaultWerte = new Rabatt();
		}

		/// <summary>
		/// WHERE clause built by the factories; for document-line lookups it also starts with extra
		/// LEFT JOINs. Starts null.
		/// </summary>
		private string query;

		/// <summary>
		/// Stays 0 unless a factory sets it; LoadRabatte uses it to pick between filtering on one
		/// position and requiring techposID IS NULL.
		/// </summary>
		private int techPosID;

		/// <summary>
		/// Lookup context. LoadArtikelData reads its Artikel to narrow the varianten join.
		/// </summary>
		private Rabatt defaultWerte;

		/// <summary>
		/// Begins with DISTINCT r.*; the Load...Data helpers append ", column AS alias" pieces, and
		/// trailing commas and spaces are trimmed when the statement is assembled.
		/// </summary>
		private string selectFields = "SELECT DISTINCT r.* ";

		/// <summary>
		/// Filled only by the Load...Data helpers; it is placed before query in the final
		/// statement, so its aliases are visible to joins the factories put into query.
		/// </summary>
		private string joins = "";

		private string baseQuery = " FROM rabatte r ";

		/// <summary>
		/// Set to " LIMIT 1 " by the single-price lookups; appended last, after the ORDER BY.
		/// </summary>
		private string limit = "";

		/// <summary>
		/// Rows that passed the quantity check, or every row when no quantity was given.
		/// </summary>
		internal List<Rabatt> liste = new List<Rabatt>();
		/// <summary>
		/// Rows whose tier quantity did not fit the requested amount.
		/// </summary>
		private List<Rabatt> aussortiertePreiseMitFalscherMenge = new List<Rabatt>();

		/// <summary>
		/// ToArray copies the list into a new array on each call, so changing the returned array
		/// leaves the collection unchanged.
		/// </summary>
		public Rabatt[] Rabatte	
		{
			get { return this.liste.ToArray(); }
		}

		/// <summary>
		/// Also a fresh copy on each call, like Rabatte.
		/// </summary>
		public Rabatt[] AussortiertePreiseMitFalscherMenge
		{
			get { return this.aussortiertePreiseMitFalscherMenge.ToArray(); }
		}
		internal Rabatt DefaultWerte
		{
			get { return this.defaultWerte; }
		}

		/// <summary>
		/// Kopiert alle Artikelbezogenen RabattCollection-Einträge die nicht im Zusammenhang mit einem Katalogartikel stehen,
		/// von einem originalArtikel auf einen neuen Artikel.
		/// </summary>
		/// <param name="originalArtikelID">Zu kopierender Warenartikel</param>
		/// <param name="newArtikelID">Neu erstellter Warenartikel</param>
		public static void ArtikelRabatteKopieren(int originalArtikelID, int newArtikelID)
		{
			// Insert-select that copies every row of the original variant without a catalog
			// article, writing newArtikelID as VariantenID. LieferantenartikelID and techposID are
			// not in the column list, so the new rows get the table defaults for them.
			Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("insert into rabatte " +
				"(VariantenID,ArtikelKategorieID,KundenID,KundenKategorieID,LieferantID,HerstellerID,ProjektID,fpPL1,fpPL2,fpPL3,fpPL4,fpPL5,fpPL6,fpAbMenge,aBemerkung,dateVon,dateBis,eRabattTyp,eWaWiBereich,waehrungid,lieferzeit,lieferzeitWE,fpMinBestellwert)" +
				"SELECT " + newArtikelID + ",ArtikelKategorieID,KundenID,KundenKategorieID,LieferantID,HerstellerID,ProjektID,fpPL1,fpPL2,fpPL3,fpPL4,fpPL5,fpPL6,fpAbMenge,aBemerkung,dateVon,dateBis,eRabattTyp,eWaWiBereich,waehrungid,lieferzeit,lieferzeitWE,fpMinBestellwert " +
				"FROM rabatte WHERE LieferantenartikelID IS NULL AND VariantenID=" + originalArtikelID);
		}

		/// <summary>
		/// Setzt den Lieferanten aller Rabatte eines Katalogartikels
		/// </summary>
		/// <param name="katalogartikelID">der Katalogartikel</param>
		/// <param name="lieferantID">der neue Lieferant</param>
		public static void KatalogartikelLieferantSetzen(int katalogartikelID, int lieferantID)
		{
			// Changes the supplier on every row of the catalog article, in all areas and including
			// rows of technology positions.
			Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE rabatte SET LieferantID = " + lieferantID + " WHERE lieferantenartikelID = " + katalogartikelID);
		}

		/// <summary>
		/// Kopiert alle Rabatte von alten Katalogartikel auf neuen neuen zugeordneten Artikel und Katalogartikel
		/// </summary>
		/// <param name="originalKatalogartikelID">der originale Katalogartikel</param>
		/// <param name="newKatalogartikelID">der neue Katalogartikel</param>
		/// <param name="newArtikelID">Beziehung zwischen KatalogId und ArtikelId</param>
		public static void KatalogartikelRabatteKopieren(int originalKatalogartikelID, int newKatalogartikelID, int newArtikelID)
		{
			// Copies all rows of the original catalog article with the new VariantenID and
			// LieferantenartikelID. Rows of technology positions are copied too, because techposID
			// is not filtered, but techposID itself is not carried over.
			Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("insert into rabatte " +
				"(VariantenID,LieferantenartikelID,ArtikelKategorieID,KundenID,KundenKategorieID,LieferantID,HerstellerID,ProjektID,fpPL1,fpPL2,fpPL3,fpPL4,fpPL5,fpPL6,fpAbMenge,aBemerkung,dateVon,dateBis,eRabattTyp,eWaWiBereich,waehrungid,lieferzeit,lieferzeitWE,fpMinBestellwert)" +
				"SELECT " + newArtikelID + "," + newKatalogartikelID + ",ArtikelKategorieID,KundenID,KundenKategorieID,LieferantID,HerstellerID,ProjektID,fpPL1,fpPL2,fpPL3,fpPL4,fpPL5,fpPL6,fpAbMenge,aBemerkung,dateVon,dateBis,eRabattTyp,eWaWiBereich,waehrungid,lieferzeit,lieferzeitWE,fpMinBestellwert " +
				"FROM rabatte WHERE LieferantenartikelID=" + originalKatalogartikelID);
		}

		/// <summary>
		/// Kopiert alle Rabatte von alten TechnologiePosition auf neue TechnologiePosition
		/// </summary>
		/// <param name="originalTechposID">die originale TechnologiePosition</param>
		/// <param name="newTechposID">die neue TechnologiePosition</param>
		public static void TechnologiePositionsRabatteKopieren(int originalTechposID, int newTechposID)
		{
			// Copies the rows of one technology position to another, keeping catalog article,
			// supplier and prices; VariantenID is not carried over.
			Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("insert into rabatte " +
				"(techposID,ArtikelKategorieID,KundenID,KundenKategorieID,LieferantenartikelID,LieferantID,HerstellerID,ProjektID,fpPL1,fpPL2,fpPL3,fpPL4,fpPL5,fpPL6,fpAbMenge,aBemerkung,dateVon,dateBis,eRabattTyp,eWaWiBereich,waehrungid,lieferzeit,lieferzeitWE,fpMinBestellwert)" +
				"SELECT " + newTechposID + ",ArtikelKategorieID,KundenID,KundenKategorieID,LieferantenartikelID,LieferantID,HerstellerID,ProjektID,fpPL1,fpPL2,fpPL3,fpPL4,fpPL5,fpPL6,fpAbMenge,aBemerkung,dateVon,dateBis,eRabattTyp,eWaWiBereich,waehrungid,lieferzeit,lieferzeitWE,fpMinBestellwert " +
				"FROM rabatte WHERE techposID=" + originalTechposID);
		}

		/// <summary>
		/// Kopiert alle Artikelbezogenen RabattCollection-Einträge die nicht im Zusammenhang mit einem Katalogartikel stehen,
		/// von einem originalArtikel auf eine neue TechnologiesPosition.
		/// </summary>
		/// <param name="originalArtikelID">Zu kopierender Warenartikel</param>
		/// <param name="newTechposID">Technologieposition</param>
		public static void ArtikelRabatteZuTechnologiePositionsRabattenKopieren(int originalArtikelID, int newTechposID)
		{

			// Step one removes rows that an earlier transfer placed on the new position for the
			// same suppliers, so repeating the transfer does not duplicate them. Any error here is
			// swallowed and the insert that follows still runs.
			try
			{
				// The enum values become the literal strings of their ODBC parameter values so
				// they can be inlined into the SELECT text.
				string rabattTyp = new Parameter("eRabattTyp", RabattTyp.FestpreisAbMenge).odbcparm.Value.ToString();
				string rabattTyp2 = new Parameter("eRabattTyp", RabattTyp.FestpreisBisMenge).odbcparm.Value.ToString();
				string wawi = new Parameter("eWawibereich", WaWiBereich.Einkauf).odbcparm.Value.ToString();
				string lieferanten = "";

				//Suche alle Rabatte aus allgemeiner Tabelle die Lieferant haben
				using(IDataReaderEx sql1 = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT LieferantID FROM rabatte " +
					"WHERE VariantenID=" + originalArtikelID + " AND (eRabattTyp=" +
					rabattTyp + " OR eRabattTyp=" + rabattTyp2 + ") " +
					"AND eWaWiBereich=" + wawi))
				{
					// For example, suppliers 5 and 9 give ",5,9", and Substring(1) strips the
					// leading comma. A length of 1 or less means no supplier was found, so no
					// DELETE runs.
					while(sql1.Read())
					{
						lieferanten += "," + sql1.GetInt32("LieferantID");
					}
				}

				//lösche probeweise übertragene Rabatte ursprünglicher Artikel
				if(lieferanten.Length > 1)
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("DELETE FROM rabatte WHERE LieferantID IN (" + lieferanten.Substring(1) + ") AND techposID = " + newTechposID);
			}
			catch { }

			// übertrage Rabatte von Artikel auf neue TechnologiePosition
			Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("insert into rabatte " +
				"(LieferantenartikelID,techposID,ArtikelKategorieID,KundenID,KundenKategorieID,LieferantID,HerstellerID,ProjektID,fpPL1,fpPL2,fpPL3,fpPL4,fpPL5,fpPL6,fpAbMenge,aBemerkung,dateVon,dateBis,eRabattTyp,eWaWiBereich,waehrungid,lieferzeit,lieferzeitWE,fpMinBestellwert)" +
				"SELECT DISTINCT LieferantenartikelID," + newTechposID + ",ArtikelKategorieID,KundenID,KundenKategorieID,LieferantID,HerstellerID,ProjektID,fpPL1,fpPL2,fpPL3,fpPL4,fpPL5,fpPL6,fpAbMenge,aBemerkung,dateVon,dateBis,eRabattTyp,eWaWiBereich,waehrungid,lieferzeit,lieferzeitWE,fpMinBestellwert " +
				"FROM rabatte WHERE VariantenID=" + originalArtikelID + " AND techposID IS NULL AND (eRabattTyp=? OR eRabattTyp=?)" +
				"and eWaWiBereich=?", new Parameter(@"eRabattTyp", RabattTyp.FestpreisAbMenge), new Parameter(@"eRabattTyp", RabattTyp.FestpreisBisMenge), new Parameter("eWawibereich", WaWiBereich.Einkauf));

			// übertrage Artikel ohne Rabatte als Rabatt in die Technologie-Position
			try
			{
				// Step three runs after the parameterised insert of the article's purchase rows
				// without techposID, which has no catch around it. Each catalog entry of the
				// article whose supplier has no rabatt row for the article becomes one new row for
				// the position. The subquery skips NULL supplier IDs, because a NULL inside NOT IN
				// would make the test match nothing. Errors are swallowed, and a failure stops the
				// remaining entries.
				using(IDataReaderEx reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT l.LieferantID,l.fpPreis," +
					"l.LieferantenartikelstammID,l.fpLieferzeit,l.fpLieferzeitWE,WaehrungID FROM lieferantenartikelstamm l WHERE VariantenID=" + originalArtikelID +
					" AND LieferantID NOT IN(SELECT DISTINCT r.LieferantID FROM Rabatte r WHERE VariantenID=" + originalArtikelID + " AND r.LieferantID IS NOT NULL)"))
				{
					while(reader.Read())
					{
						// The catalog price is written unchanged into all six price lists, fpPL1
						// to fpPL6.
						decimal EKcentpreis = reader.GetDecimal("fpPreis");
						int lieferant = reader.GetInt32("LieferantID");
						FenvitoDate von = new FenvitoDate(System.DateTime.Now.Date);
						decimal lieferzeit = reader.GetDecimal("fpLieferzeit");
						int lieferzeitWE = reader.GetInt32("fpLieferzeitWE");
						int artikelstammID = reader.GetInt32("LieferantenartikelstammID");
						// A NULL currency is passed on as null instead of failing in GetInt32.
						Parameter WaehrungID = new Parameter("WaehrungID", reader.IsDBNull("WaehrungID") ? null : (object)reader.GetInt32("WaehrungID"));

						// The new tier starts at quantity 1 and is valid from today with no end
						// date. eWaWiBereich, eRabattTyp and BelegTyp are written as plain
						// numbers, and the row is bound to the new position and its catalog entry.
						Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues_ID("rabatte",
							new Parameter("LieferantID", lieferant),
							new Parameter("fpPL1", EKcentpreis),
							new Parameter("fpPL2", EKcentpreis),
							new Parameter("fpPL3", EKcentpreis),
							new Parameter("fpPL4", EKcentpreis),
							new Parameter("fpPL5", EKcentpreis),
							new Parameter("fpPL6", EKcentpreis),
							new Parameter("fpAbMenge", 1m),
							new Parameter("eWaWiBereich", 1),
							new Parameter("eRabattTyp", 4),
							new Parameter("lieferzeit", lieferzeit),
							new Parameter("LieferzeitWE", lieferzeitWE),
							new Parameter("TechPosID", newTechposID),
							new Parameter("BelegNr", -1), // BelegNr als einkauf markieren. Um später erkennen zu können, ob Techpospreis unterschiedlich für Einkauf oder Wareneingang
							new Parameter("BelegTyp", 0),
							new Parameter("LieferantenartikelID", artikelstammID),
							new Parameter("dateVon", von),
							new Parameter("dateBis", null),
							WaehrungID);
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Löscht alle Rabatte zu einer TechnolgiePosition (für Neuanlegen von Materialkalkulation)
		/// </summary>
		/// <param name="techposID"></param>
		public static void TechnologiePositionsRabatteLöschen(int techposID)
		{
			// Deletes every row of the position, whatever its area or type.
			Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("DELETE FROM rabatte WHERE TechposID=" + techposID);
		}

		/// <summary>
		/// Lädt über QuickLoadRabatteLieferantenArtikel alle Rabatte welche der Lieferantenartikel hat
		/// </summary>
		/// <param name="lieferantenartikel">der Lieferantenartikel welcher auf Rabatte geprüft werden muss</param>
		private void QuickLoadRabatteLieferantenArtikel(Lieferantenkatalog lieferantenartikel)
		{
			// Builds its own statement in a local variable, so no joins, ordering, validity or
			// quantity conditions apply. Rows of technology positions are skipped, and
			// eWaWiBereich is compared with the literal 1.
			string query = "SELECT DISTINCT * FROM rabatte WHERE eWaWiBereich=1 AND LieferantenartikelID=" + lieferantenartikel.ID + " AND TechposID IS NULL";
			using(IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query))
			{
				// Each row goes to the Rabatt constructor with ImportModus.REFRESH rather than a
				// target list, so how the row is stored is decided there.
				while(dr.Read())
					new Rabatt(this, dr, ImportModus.REFRESH);
			}
		}

		/// <summary>
		/// Lädt alle Rabatte zur zusammengesetzten Abfrage
		/// </summary>
		/// <param name="menge">die Menge, zu der die Staffeln passen müssen (0 = keine Prüfung)</param>
		/// <param name="bezug">der Mengenbezug</param>
		private void LoadRabatte(decimal menge, MengenBezug bezug)
		{
			// Each load is restricted either to the collection's technology position or to rows
			// without one, so position prices and article prices are not mixed.
			if(DatensatzToolkit.IsValidID(this.techPosID))
				query += " AND techposID=" + techPosID;
			else
				query += " AND techposID IS NULL";
			// The helpers add the columns and LEFT JOINs whose aliases (ld, xakat, xkkat, ekef,
			// ekef2, ba) the WHERE fragments and the reader below rely on. They must run before
			// totalQuery is assembled.
			this.LoadArtikelData();
			this.LoadKundenData();
			this.LoadHerstellerData();
			this.LoadLieferantenData();
			this.LoadKundengruppeData();
			this.LoadArtikelgruppeData();
			this.LoadProjektData();
			// Ranks rows by specificity. Each unset column adds a penalty: 3 for article, customer
			// and supplier, 2 for project and manufacturer, 1 for each category; the lowest total
			// comes first. For example, a row with article and customer set scores 3+2+2+1+1 = 9,
			// and a row with nothing set scores 15.
			query += " ORDER BY IF(r.VariantenID IS NULL,3,0)\r\n+IF(r.kundenid IS NULL,3,0)\r\n+IF(r.lieferantid IS NULL,3,0)\r\n+IF(r.projektid IS NULL,2,0)\r\n+IF(r.herstellerid IS NULL,2,0)\t\t\t\t\r\n+IF(r.artikelkategorieid IS NULL,1,0)\r\n+IF(r.kundenkategorieid IS NULL,1,0)";
			// Rows with the same score are sorted by fpAbMenge, ascending for rabatt type IDs
			// above 6 and descending otherwise, through the factor 1 or -1.
			query += ",r.fpAbMenge*IF(r.eRabatttyp>6,1,-1)";
			// Assembles, in this order, the select fields, FROM rabatte r, the helper joins, the
			// factory's query (which may begin with more joins) and the limit.
			string totalQuery = this.selectFields.TrimEnd(',', ' ') + this.baseQuery + this.joins + query + limit;

			IDataReaderEx dr =
				Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(totalQuery);
			try
			{
				while(dr.Read())
				{
					// With menge 0 the whole check is skipped and every row goes to liste.
					bool falscheMenge = false;
					if(menge != 0)
					{
						decimal preisAbMenge = dr.GetDecimal("fpAbMenge");
						RabattTyp rabattTyp = RabattTyp.GetByID(dr.GetInt32("eRabattTyp"));
						// Zero factors are replaced by 1 below, so the divisions cannot divide by
						// zero and a factor of zero leaves the quantity unchanged.
						decimal ekfEKLAzuVK = dr.GetNullsafeDecimal("ekfEKLAzuVK");
						decimal ekfEKzuVK = dr.GetNullsafeDecimal("ekfEKzuVK");
						bool ekfUmkehrFaktorEKzuVK = false;
						bool ekf2UmkehrFaktorEKLAzuVK = false;
						
						if(!dr.IsDBNull("ekfbFaktorVkZuEk"))
							ekfUmkehrFaktorEKzuVK = dr.GetBoolean("ekfbFaktorVkZuEk");
						if(!dr.IsDBNull("ekf2bFaktorVkZuEk"))
							ekf2UmkehrFaktorEKLAzuVK = dr.GetBoolean("ekf2bFaktorVkZuEk");
						
						bool wawiEinkauf = dr.GetInt16("eWaWiBereich") == WaWiBereich.Einkauf.ID;
						if(ekfEKLAzuVK == 0)
							ekfEKLAzuVK = 1;
						if(ekfEKzuVK == 0)
							ekfEKzuVK = 1;
						// For Automatisch, the catalog factor converts fpAbMenge, inverted when
						// ekf2bFaktorVkZuEk is set, and for purchase rows the article factor then
						// divides it. For example, fpAbMenge 10, catalog factor 2 and article
						// factor 4 on a purchase row give 10*2/4 = 5. Without a catalog factor the
						// stored quantity is used as it is.
						if(bezug == MengenBezug.Automatisch)
						{
							if(!dr.IsDBNull("ekfEKLAzuVK"))
							{
								preisAbMenge = preisAbMenge * ((ekf2UmkehrFaktorEKLAzuVK) ? 1 / ekfEKLAzuVK : ekfEKLAzuVK);
								if(wawiEinkauf && !dr.IsDBNull("ekfEKzuVK"))
								{
									preisAbMenge = preisAbMenge / ((ekfUmkehrFaktorEKzuVK) ? 1 / ekfEKzuVK : ekfEKzuVK);
								}
							}
						}
						else if(bezug == MengenBezug.EKstamm)
						{
							// For EKstamm, the article factor divides after the catalog factor in
							// every area. Without a catalog factor it divides only for rows
							// outside the purchase area.
							if(!dr.IsDBNull("ekfEKLAzuVK"))
							{
								preisAbMenge = preisAbMenge * ((ekf2UmkehrFaktorEKLAzuVK) ? 1 / ekfEKLAzuVK : ekfEKLAzuVK);
								if(!dr.IsDBNull("ekfEKzuVK"))
									preisAbMenge = preisAbMenge / ((ekfUmkehrFaktorEKzuVK) ? 1 / ekfEKzuVK : ekfEKzuVK);
							}
							else if(!wawiEinkauf && !dr.IsDBNull("ekfEKzuVK"))
								preisAbMenge = preisAbMenge / ((ekfUmkehrFaktorEKzuVK) ? 1 / ekfEKzuVK : ekfEKzuVK);
						}
						else
						{
							// Any other bezug multiplies by the catalog factor, or, failing that
							// and for purchase rows, by the article factor. PPS then also
							// multiplies by the article's fpFaktorVkZuPPS unless that factor is
							// zero.
							if(!dr.IsDBNull("ekfEKLAzuVK"))
								preisAbMenge = preisAbMenge * ((ekf2UmkehrFaktorEKLAzuVK) ? 1 / ekfEKLAzuVK : ekfEKLAzuVK);
							else if(wawiEinkauf && !dr.IsDBNull("ekfEKzuVK"))
								preisAbMenge = preisAbMenge * ((ekfUmkehrFaktorEKzuVK) ? 1 / ekfEKzuVK : ekfEKzuVK);

							if(bezug == MengenBezug.PPS && !dr.IsDBNull("fpFaktorVkZuPPS"))
							{
								decimal ppsFaktor = dr.GetDecimal("fpFaktorVkZuPPS");
								if(ppsFaktor != 0)
									preisAbMenge = preisAbMenge * ppsFaktor;
							}
						}

						// "From" tiers fit when the converted start is at most menge, with a
						// tolerance of 0.001, so menge 5 with start 10 is rejected. The second
						// clause rejects tiers starting at 1 or more for fractional amounts, such
						// as menge 0.9995 with start 1, which the tolerance alone would accept.
						if(rabattTyp == RabattTyp.NachlassFestAbMenge || rabattTyp == RabattTyp.FestpreisAbMenge || rabattTyp == RabattTyp.RabattAbMenge)
						{
							if((preisAbMenge - 0.001m) > menge || (menge < 1 && preisAbMenge >= 1))
								falscheMenge = true;
						}
						else if(rabattTyp == RabattTyp.AufschlagFestBisMenge || rabattTyp == RabattTyp.FestpreisBisMenge || rabattTyp == RabattTyp.AufschlagProzentBisMenge)
						{
							// "Up to" tiers fit while menge does not exceed the bound plus 0.001,
							// so bound 10 with menge 12 is rejected. Types named in neither branch
							// are never rejected.
							if((preisAbMenge + 0.001m) < menge)
								falscheMenge = true;
						}
					}
					// Rejected rows are kept in aussortiertePreiseMitFalscherMenge rather than
					// dropped, so callers can still inspect them.
					new Rabatt(this, dr, falscheMenge ? aussortiertePreiseMitFalscherMenge : liste);
				}
			}
			finally
			{
				// Runs in finally, so the reader is closed even when building a Rabatt from a row
				// throws.
				if(dr != null) dr.Dispose();
			}
		}

		#region Join und Feldauswahl Funktionen
		private void LoadArtikelData()
		{
			// Provides the EK quantities and factors of the catalog entry (ekef2) and of the
			// article (ekef), plus ba.fpFaktorVkZuPPS, under the aliases LoadRabatte reads.
			this.selectFields += ",vd.aBez AS Artikelbez,vd.aArtikelNummer AS ArtikelNr,ba.aZeichnungsnummer AS ZeichnungsNr"
				+ ",ekef.fpEKmenge AS ekfEKmenge,ekef2.fpEKmenge AS ekfEKLAmenge,ba.fpFaktorVkZuPPS"
				+ ",ekef.fpFaktorekzuvk AS ekfEKzuVK,ekef.bFaktorVkZuEk AS ekfbFaktorVkZuEk"
				+ ",ekef2.fpFaktorekzuvk AS ekfEKLAzuVK, ekef2.bFaktorVkZuEk AS ekf2bFaktorVkZuEk ";
			// The varianten join matches either the row's own article or the catalog entry's
			// article, so rows tied only to a catalog article still get article data.
			joins += " LEFT JOIN lieferantenartikelstamm katart ON katart.LieferantenartikelstammID=r.LieferantenartikelID"
				+ " LEFT JOIN einkauffaktor ekef2 ON katart.ekFaktorID=ekef2.ekFaktorID " // EKLA für katart.VariantenID/r.VariantenID.ekFaktorID
				+ " LEFT JOIN varianten vd ON (r.VariantenID=vd.VariantenID OR vd.VariantenID=katart.VariantenID)";
			// With a known article the join is narrowed to it. Otherwise a row whose VariantenID
			// differs from its catalog entry's article could join two varianten rows and appear
			// twice despite DISTINCT.
			if(this.defaultWerte != null && this.defaultWerte.Artikel != null && this.defaultWerte.Artikel.ID != 0)
				joins += " AND vd.VariantenID=" + this.defaultWerte.Artikel.ID;
			joins += " LEFT JOIN basisartikel ba ON ba.BasisartikelID=vd.BasisartikelID" // EK Staffel Faktor
				+ " LEFT JOIN einkauffaktor ekef ON ba.ekFaktorID=ekef.ekFaktorID";
		}
		private void LoadKundenData()
		{
			// Adds customer name, number and price list for rows bound to a customer.
			this.selectFields += ",kd.aFirm1 AS Kundenbez,kd.Nummer AS KundenNr,kd.Preisliste AS Kundenpreisliste";
			joins += " LEFT JOIN kunden kd ON r.KundenID=kd.KundenID";
		}
		private void LoadLieferantenData()
		{
			this.selectFields += ",ld.aFirm1 AS Lieferantenbez,ld.Nummer AS LieferantenNr";
			// Suppliers are also read from the kunden table, under the alias ld; the
			// ld.bAuftragssperre conditions in the factories refer to this join.
			joins += " LEFT JOIN kunden ld ON r.LieferantID=ld.KundenID";
		}
		private void LoadHerstellerData()
		{
			this.selectFields += ",hd.aFirm1 AS Herstellerbez,hd.Nummer AS HerstellerNr";
			// Manufacturers are likewise kunden rows, joined through r.HerstellerID.
			joins += " LEFT JOIN kunden hd ON r.HerstellerID=hd.KundenID";
		}
		private void LoadKundengruppeData()
		{
			this.selectFields += ",xkkat.aBez AS kundenkategorienbezeichnung";
			// xkkat is the customer category set on the row; BelegPositionsrabatte compares its
			// lft, rgt and root.
			joins += " LEFT JOIN kategorien xkkat ON r.KundenKategorieID=xkkat.KategorienID";
		}
		private void LoadArtikelgruppeData()
		{
			this.selectFields += ",xakat.aBez AS Artikelkategorienbezeichnung";
			// xakat is the article category set on the row, used the same way for articles.
			joins += " LEFT JOIN kategorien xakat ON r.ArtikelKategorieID=xakat.KategorienID";
		}
		private void LoadProjektData()
		{
			this.selectFields += ",proj.aBezeichnung AS Projektbezeichnung";
			// Adds the project name for rows bound to a project.
			joins += " LEFT JOIN projekte proj ON r.ProjektID=proj.ProjektID";
		}
		#endregion

		#region Derivate der Querybuilder Funktion
		private static string GültigkeitsBedingung()
		{
			// Compares with the database's current-date expression; a NULL bound means the row is
			// open-ended on that side.
			return string.Format(" AND (r.dateVon IS NULL OR r.dateVon<={0})" +
				"AND(r.dateBis IS NULL OR r.dateBis>={0})", Benutzerverwaltung.User.Current.Datenbankverbindung.Functions.Date.ExpressionValue);
		}

		private static string GültigkeitsBedingung(System.DateTime datum)
		{
			// Same condition, but it compares against the given date written as a literal.
			return " AND (r.dateVon IS NULL OR r.dateVon<=" + DbTools.DateToDBValue(datum) + ") " +
				"AND (r.dateBis IS NULL OR r.dateBis>=" + DbTools.DateToDBValue(datum) + ")";
		}

		private static string MengenBedingung(decimal menge)
		{
			// menge 0 means no quantity condition at all.
			if(menge == 0) return "";

			string query;

			// Inside the outer parentheses SQL binds AND before OR, so the fragment reads
			// (from-types AND start <= menge AND start < 1) OR (up-to-types AND bound >= menge).
			// For menge 0.5, a from-tier at 0.25 fits and one at 1 does not, and up-to tiers need
			// a bound of at least 0.4999.
			if(menge < 1)
			{
				query = " AND ((eRabattTyp=" + RabattTyp.NachlassFestAbMenge.ID + " OR eRabattTyp=" + RabattTyp.FestpreisAbMenge.ID + " OR eRabattTyp=" + RabattTyp.RabattAbMenge.ID + ")" +
						" AND r.fpAbMenge<=" + DbTools.ValueToDBValue(menge + (decimal)0.0001) + " AND r.fpAbMenge<1";
				query += " OR (eRabattTyp=" + RabattTyp.AufschlagFestBisMenge.ID + " OR eRabattTyp=" + RabattTyp.FestpreisBisMenge.ID + " OR eRabattTyp=" + RabattTyp.AufschlagProzentBisMenge.ID + ")" +
						 " AND r.fpAbMenge>=" + DbTools.ValueToDBValue(menge - (decimal)0.0001) + ")";
			}
			else
			{
				// From menge 1 upward the start < 1 restriction is dropped: menge 10 accepts
				// from-tiers starting up to 10.0001 and up-to tiers with bounds from 9.9999.
				// Rabatt types outside both groups match neither branch and are excluded.
				query = " AND ((eRabattTyp=" + RabattTyp.NachlassFestAbMenge.ID + " OR eRabattTyp=" + RabattTyp.FestpreisAbMenge.ID + " OR eRabattTyp=" + RabattTyp.RabattAbMenge.ID + ")" +
					" AND r.fpAbMenge<=" + DbTools.ValueToDBValue(menge + (decimal)0.0001);
				query += " OR (eRabattTyp=" + RabattTyp.AufschlagFestBisMenge.ID + " OR eRabattTyp=" + RabattTyp.FestpreisBisMenge.ID + " OR eRabattTyp=" + RabattTyp.AufschlagProzentBisMenge.ID + ")" +
					 " AND r.fpAbMenge>=" + DbTools.ValueToDBValue(menge - (decimal)0.0001) + ")";
			}
			return query;
		}

		#endregion

		#region Belegposition

		/// <summary>
		/// Purchase documents use Einkauf, and every other document type uses Verkauf.
		/// </summary>
		public static RabattCollection BelegPositionsrabatte(BelegeModul.IArtikelPosition pos, decimal menge, Geschäftspartner zugeordneterGeschäftspartner, DateTime datum)
		{
			WaWiBereich wawiBereich = BelegeModul.BelegTypen.IsEinkaufbeleg(pos.Beleg.BelegTyp) ? WaWiBereich.Einkauf : WaWiBereich.Verkauf;
			return BelegPositionsrabatte(pos, menge, zugeordneterGeschäftspartner, wawiBereich, datum);
		}

		/// <summary>
		/// Collects every row that could apply to a document line: for each dimension a row either
		/// leaves it unset or matches the line's article, customer, supplier, project or
		/// categories. LoadRabatte then ranks the most specific rows first and moves tiers that do
		/// not fit menge to the rejected list.
		/// </summary>
		public static RabattCollection BelegPositionsrabatte(BelegeModul.IArtikelPosition pos, decimal menge, Geschäftspartner zugeordneterGeschäftspartner, WaWiBereich wawiBereich, DateTime datum)
		{
			// Selling prices are refused for purchase documents, and the area must be exactly
			// Einkauf or Verkauf.
			if(BelegeModul.BelegTypen.IsEinkaufbeleg(pos.Beleg.BelegTyp) && wawiBereich == WaWiBereich.Verkauf)
				throw new ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Verkaufspreisberechnung für Einkaufsbelege noch nicht unterstützt."));
			if(wawiBereich == WaWiBereich.EinkaufUndVerkauf || wawiBereich == null)
				throw new ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Darf nicht null sein und muß entweder Einkauf oder Verkauf sein"), WindowsControlLibrary.Globalization.Sprachtools.Translate("WaWiBereich"));

			Kunden kunde;
			Lieferant lieferant;

			// When the document partner is a customer, the assigned partner counts as supplier
			// only if it is a Lieferant; otherwise the roles swap. A partner of the wrong type
			// leaves that side null, and its filter is then skipped.
			if(pos.Beleg.Geschäftspartner is Kunden)
			{
				kunde = pos.Beleg.Geschäftspartner as Kunden;
				lieferant = zugeordneterGeschäftspartner as Lieferant;
			}
			else
			{
				kunde = zugeordneterGeschäftspartner as Kunden;
				lieferant = pos.Beleg.Geschäftspartner as Lieferant;
			}

			RabattCollection rabatte = new RabattCollection();
			rabatte.defaultWerte.WaWiBereich = wawiBereich;
			rabatte.defaultWerte.Artikel = pos.Artikel;
			rabatte.defaultWerte.Katalogartikel = pos.Lieferantenartikel;
			rabatte.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			rabatte.defaultWerte.Kunde = kunde;
			rabatte.defaultWerte.Lieferant = lieferant;
			// These joins go into query before WHERE, and query follows the helper joins in the
			// final statement, so xakat is already defined. rakat covers the categories inside the
			// row category's subtree (lft and rgt within xakat's, same root), so a row for a
			// parent category also matches an article assigned to one of its sub-categories.
			if(pos.Artikel != null)
			{
				rabatte.query += " LEFT JOIN artikelkategorienzuordnung akz ON akz.BasisArtikelID=" + pos.Artikel.BasisArtikel.ID;
				rabatte.query += " LEFT JOIN kategorien akat ON akat.KategorienID=akz.KategorienID";
				rabatte.query += " LEFT JOIN kategorien rakat ON xakat.lft<=rakat.lft AND xakat.rgt>=rakat.rgt AND xakat.root=rakat.root ";
			}
			if(kunde != null)
			{
				// Customer-category counterpart of the article joins: kkat holds the customer's
				// assigned categories, and rkkat covers the subtree of the row's category xkkat.
				rabatte.query += " LEFT JOIN kundenkategorienzuordnung kkz ON kkz.KundenID=" + kunde.ID;
				rabatte.query += " LEFT JOIN kategorien kkat ON kkat.KategorienID=kkz.KategorienID";
				rabatte.query += " LEFT JOIN kategorien rkkat ON xkkat.lft<=rkkat.lft AND xkkat.rgt>=rkkat.rgt AND xkkat.root=rkkat.root";
			}
			// Uses the explicit int conversion of WaWiBereich rather than .ID as the other
			// factories do.
			rabatte.query += " WHERE eWaWiBereich=" + (int)wawiBereich;
			if(kunde != null)
				rabatte.query += " AND (r.KundenID IS NULL OR r.KundenID=" + kunde.ID + ")";
			if(lieferant != null)
				rabatte.query += " AND (r.LieferantID IS NULL OR r.LieferantID=" + lieferant.ID + ")";
			// Without a project, only project-free rows qualify; with one, rows for that project
			// qualify as well.
			if(pos.Projekt == null)
				rabatte.query += " AND r.projektID IS NULL";
			else
				rabatte.query += " AND (r.projektID IS NULL OR r.projektID=" + pos.Projekt.ID + ")";
			rabatte.query += " AND (r.VariantenID IS NULL OR r.VariantenID=" + pos.ArtikelID + ")";
			// Pairs with the joins above: a row with an article category qualifies only if one of
			// the article's categories lies in that category's subtree.
			if(pos.Artikel != null)
				rabatte.query += " AND (akat.kategorienid=rakat.kategorienid OR r.ArtikelKategorieID IS NULL)";
			if(kunde != null)
				rabatte.query += " AND (kkat.kategorienid=rkkat.kategorienid OR r.KundenKategorieID IS NULL)";
			// An unset date falls back to the database server's current time before the validity
			// condition is built.
			if(datum == default(DateTime))
				datum = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
			rabatte.query += GültigkeitsBedingung(datum);

			// The quantity check uses the Automatisch conversion of fpAbMenge.
			rabatte.LoadRabatte(menge, MengenBezug.Automatisch);
			return rabatte;
		}

		#endregion

	}
}
