/*
 * Builds a list of stock summaries for article variants from one aggregate SQL query over storage
 * places, their areas and the planning and single-object tables. A constructor narrows the query
 * by area or by storage place and by variant, chooses the grouping from the display mode, and
 * turns each result row into a LagerObjekt carrying quantities, article data and a location text.
 * Area lookups inside one constructor run share a per-query cache, and the finished list is read
 * afterwards through the array property.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
/*
	Schnittstelle zwischen der Suchansicht für Serial/Lotnummern und den Datenbankabfragen für das Lager
*/

namespace LagerModul
{
	// abstraktionsklasse für Lagerinhalte
	public class LagerObjektGenerator
	{
		/// <summary>
		/// Filled only by the constructors, one LagerObjekt per accepted result row, in the order
		/// the database returns the groups.
		/// </summary>
		private System.Collections.ArrayList list;
		/// <summary>
		/// Copies the list into a typed array on every read, so callers get a new array each time
		/// and cannot change the internal list through it.
		/// </summary>
		public SuchergebnisObjekt[] SuchergebnisObjekte
		{
			get
			{
				return (SuchergebnisObjekt[])this.list.ToArray( typeof( SuchergebnisObjekt ) );
			}
		}

		/// <summary>
		/// Erstellt eine Pseudoeinheit, die sich genauso verhält wie eine Suche für einen artikel in einem lagerplatz!
		/// 
		/// wenn der lagerplatz == null ist, wird die suche auf dem artikel begrenzt.
		/// wenn der artikel == null ist, wird die suche auf den lagerplatz begrenzt
		/// wenn beides null ist, mache gleiches wie wenn nur artikel null ist.
		/// </summary>
		public LagerObjektGenerator(WaWi.Artikel.Artikelstamm.Artikel artikel, LagerBereich lagerBereich, LagerObjekteDarstellung lagerObjekteDarstellung)
		{
			// Created before any query runs, so a constructor that throws on the display mode
			// never leaves a half-built object behind for the caller to read.
			this.list = new System.Collections.ArrayList();

			// Each planning sum runs a subquery for one variant on one place and turns a missing
			// result into 0 with coalesce, and the outer sum adds these over all places in the
			// group. For example, places 7 and 9 with Bestellt entries of 5 and none give 5 + 0 =
			// 5 rather than null. Gesamtmenge counts only single objects whose fapid is null. The
			// counts of distinct Lager, areas and places describe how spread out each group is.
			string sql = @"select 
				count(distinct b.lagerortID) as lageranzahl,
				count(distinct b.lagerbereichID) as bereichsAnzahl,
				count(distinct p.lagerplatzID) as lagerplatzAnzahl,

				sum(coalesce((select sum(lp.fpMenge)from lagerplanung lp where lp.variantenID=v.variantenID and lp.LagerplatzID=p.lagerplatzID and lp.ePlanungstyp=" + (int)LagerplanungsTyp.Verfügt + @"),0))as Verfuegt,
				sum(coalesce((select sum(lp.fpMenge)from lagerplanung lp where lp.variantenID=v.variantenID and lp.LagerplatzID=p.lagerplatzID and lp.ePlanungstyp=" + (int)LagerplanungsTyp.Produziert + @"),0))as InProduktion,
				sum(coalesce((select sum(lp.fpMenge)from lagerplanung lp where lp.variantenID=v.variantenID and lp.LagerplatzID=p.lagerplatzID and lp.ePlanungstyp=" + (int)LagerplanungsTyp.Bestellt + @"),0))as Bestellt,
				sum(coalesce((select sum(lp.fpMenge)from lagerplanung lp where lp.variantenID=v.variantenID and lp.LagerplatzID=p.lagerplatzID and lp.ePlanungstyp=" + (int)LagerplanungsTyp.Reserviert + @"),0))as Reserviert,

				sum(coalesce((select sum(leo.fpMenge)from LagerEinzelobjekte leo where leo.LagerplatzID=p.lagerplatzID and leo.variantenID=v.variantenID and leo.fapid is null),0))as Gesamtmenge,

				p.lagerbereichID,
				lv.VariantenID,
				p.LagerplatzID,
				v.aArtikelnummer,
				v.aBez,
				v.aBeschr,
				v.fpInventurwert,
				ba.fpVKMenge

				FROM lagerplatz p 
				JOIN lagervariante lv ON lv.LagerplatzID=p.LagerplatzID 
				JOIN lagerbereich b ON b.LagerbereichID=p.LagerBereichID 
				JOIN varianten v ON v.VariantenID=lv.VariantenID 
				JOIN basisartikel ba ON ba.BasisartikelID=v.BasisartikelID ";


			// Every condition starts with "and", so the conditions can be joined in any
			// combination behind the fixed "WHERE 1=1" prefix added later.
			string where = "";
			if(lagerBereich != null)
			{
				// A default area widens the filter to its whole Lager (LagerOrtID), while any
				// other area restricts the query to that area's own places.
				if(lagerBereich.IsDefault)
				{
					where += " and b.LagerOrtID" + "=" + lagerBereich.Lager.ID;
				}
				else
				{
					where += " and p.LagerbereichID" + "=" + lagerBereich.ID;
				}
			}

			// Without an article, the query covers every variant stored in the selected places,
			// one or more groups per variant.
			if(artikel != null)
			{
				where+=" AND v.VariantenID=" + artikel.ID;
			}

			// With neither filter given, no WHERE clause is added and the query spans all storage
			// places of all Lager.
			if(where != "")
				sql+=" WHERE 1=1 " + where;

			// The grouping always includes the variant and then, depending on the mode, the Lager,
			// the area or the single place, which sets how finely the quantities are split up. Any
			// mode without a case here throws before the database is queried.
			switch(lagerObjekteDarstellung)
			{
				case LagerObjekteDarstellung.ArtikelZusammenfassen:
					sql+=" GROUP BY lv.variantenID";
					break;
				case LagerObjekteDarstellung.LagerorteZusammenfassen:
					sql+=" GROUP BY lv.variantenID, b.LagerOrtID";
					break;
				case LagerObjekteDarstellung.LagerbereicheZusammenfassen:
					sql+=" GROUP BY lv.variantenID, b.LagerbereichID";
					break;
				case LagerObjekteDarstellung.LagerplätzeEinzeln:
					sql+=" GROUP BY lv.variantenID, p.LagerplatzID";
					break;
				default:
					throw new System.ArgumentException();
			}

			// Runs on the current user's database connection, not on one passed in, and the reader
			// is disposed when the loop ends or throws.
			using(DatabaseLibrary.IDataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				// Lives only for this one query, so each LagerBereich is loaded at most once per
				// constructor call, however many rows refer to it.
				System.Collections.Hashtable cache = new System.Collections.Hashtable();

				while(r.Read())
				{
					int anzahlLager = r.GetInt32("lageranzahl");
					// COUNT(DISTINCT) ignores nulls, so a group whose rows carry no LagerOrtID
					// reports 0 and is skipped without an entry.
					if(anzahlLager == 0)
						continue;

					LagerObjekt lo = new LagerObjekt();
					lo.FundOrt = SerialSuchOrt.Lager;
					// Gesamtmenge holds the stock on hand, while the four planning sums are kept
					// in separate fields and are not subtracted from it.
					lo.Menge = r.GetDecimal("Gesamtmenge");
					lo.Bestellt = r.GetDecimal("Bestellt");
					lo.Verfügt = r.GetDecimal("Verfuegt");
					lo.Reserviert = r.GetDecimal("Reserviert");
					lo.InProduktion = r.GetDecimal("InProduktion");

					lo.ArtikelID = r.GetInt32("VariantenID");
					lo.Artikelnummer = r.GetString("aArtikelnummer");
					lo.Artikelbez = r.GetString("aBez");
					lo.Artikelbez2 = r.GetString("aBeschr");
					lo.Inventurwert = r.GetDecimal("fpInventurwert");
					lo.VkPreisPro = r.GetDecimal("fpVkMenge");

					int anzahlBereiche = r.GetInt32("bereichsAnzahl");
					int anzahlPlätze = r.GetInt32("lagerplatzAnzahl");

					if(lagerObjekteDarstellung == LagerObjekteDarstellung.Automatisch)
					{
						if(anzahlLager == 1 && anzahlBereiche != 1)
						{
							lo.FundOrtBez = GetLagerbereich(r.GetInt32("LagerbereichID"), cache).Lager.ToString();
						}
						else if(anzahlLager == 1 && anzahlBereiche == 1 && anzahlPlätze != 1)
						{
							lo.FundOrtBez = GetLagerbereich(r.GetInt32("LagerbereichID"), cache).ToString();
						}
						else if(anzahlLager == 1 && anzahlBereiche == 1 && anzahlPlätze == 1)
						{
							lo.FundOrtBez = GetLagerbereich(r.GetInt32("LagerbereichID"), cache).ToString();
							lo.LagerPlatz = LagerManager.GetLagerPlatz(r.GetInt32("LagerplatzID"));
						}
						else
						{
							lo.FundOrtBez = "In " + anzahlLager + " Lagern";
						}
					}
					else if(lagerObjekteDarstellung == LagerObjekteDarstellung.LagerorteZusammenfassen)
					{
						// LagerbereichID is not part of this grouping, so the area comes from one
						// row of the group; only its Lager is used, which is the grouped value.
						lo.FundOrtBez = GetLagerbereich(r.GetInt32("LagerbereichID"), cache).Lager.ToString();
					}
					else if(lagerObjekteDarstellung == LagerObjekteDarstellung.LagerbereicheZusammenfassen)
					{
						// Here the area is itself a grouping column, so its name exactly describes
						// the whole group.
						lo.FundOrtBez = GetLagerbereich(r.GetInt32("LagerbereichID"), cache).ToString();
					}
					else if(lagerObjekteDarstellung == LagerObjekteDarstellung.LagerplätzeEinzeln)
					{
						lo.FundOrtBez = GetLagerbereich(r.GetInt32("LagerbereichID"), cache).ToString();
						// Each group stands for exactly one place, so the row's LagerplatzID is
						// also resolved to its LagerPlatz object.
						lo.LagerPlatz = LagerManager.GetLagerPlatz(r.GetInt32("LagerplatzID"));
					}
					else
					{
						throw new System.InvalidOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("ungültige lagerObjekteDarstellung"));
					}

					// Rows reaching this line have passed the Lager count check, so every entry in
					// the list names a location.
					this.list.Add(lo);
				}
			}
		}

		/// <summary>
		/// Erstellt eine Pseudoeinheit, die sich genauso verhält wie eine Suche für einen artikel in einem lagerplatz!
		/// 
		/// wenn der lagerplatz == null ist, wird die suche auf dem artikel begrenzt.
		/// wenn der artikel == null ist, wird die suche auf den lagerplatz begrenzt
		/// wenn beides null ist, mache gleiches wie wenn nur artikel null ist.
		/// </summary>
		public LagerObjektGenerator(WaWi.Artikel.Artikelstamm.Artikel artikel, LagerPlatz lagerPlatz, LagerObjekteDarstellung lagerObjekteDarstellung)
		{
			// Same query and row mapping as the area-based constructor, with the filter taken from
			// a single storage place instead of an area.
			this.list = new System.Collections.ArrayList();

			string sql = @"select 
				count(distinct b.lagerortID) as lageranzahl,
				count(distinct b.lagerbereichID) as bereichsAnzahl,
				count(distinct p.lagerplatzID) as lagerplatzAnzahl,

				sum(coalesce((select sum(lp.fpMenge)from lagerplanung lp where lp.variantenID=v.variantenID and lp.LagerplatzID=p.lagerplatzID and lp.ePlanungstyp=" + (int)LagerplanungsTyp.Verfügt + @"),0))as Verfuegt,
				sum(coalesce((select sum(lp.fpMenge)from lagerplanung lp where lp.variantenID=v.variantenID and lp.LagerplatzID=p.lagerplatzID and lp.ePlanungstyp=" + (int)LagerplanungsTyp.Produziert + @"),0))as InProduktion,
				sum(coalesce((select sum(lp.fpMenge)from lagerplanung lp where lp.variantenID=v.variantenID and lp.LagerplatzID=p.lagerplatzID and lp.ePlanungstyp=" + (int)LagerplanungsTyp.Bestellt + @"),0))as Bestellt,
				sum(coalesce((select sum(lp.fpMenge)from lagerplanung lp where lp.variantenID=v.variantenID and lp.LagerplatzID=p.lagerplatzID and lp.ePlanungstyp=" + (int)LagerplanungsTyp.Reserviert + @"),0))as Reserviert,

				sum(coalesce((select sum(leo.fpMenge)from LagerEinzelobjekte leo where leo.LagerplatzID=p.lagerplatzID and leo.variantenID=v.variantenID and leo.fapid is null),0))as Gesamtmenge,

				p.lagerbereichID,
				lv.VariantenID,
				p.LagerplatzID,
				v.aArtikelnummer,
				v.aBez,
				v.aBeschr,
				v.fpInventurwert,
				ba.fpVKMenge

				FROM lagerplatz p 
				JOIN lagervariante lv ON lv.LagerplatzID=p.LagerplatzID 
				JOIN lagerbereich b ON b.LagerbereichID=p.LagerBereichID 
				JOIN varianten v ON v.VariantenID=lv.VariantenID 
				JOIN basisartikel ba ON ba.BasisartikelID=v.BasisartikelID ";

			// Filtering by one place still runs the same grouping, so in that case each group
			// covers that one place only.
			string where = "";
			if(lagerPlatz != null)
			{
				where += " and p.LagerplatzID" + "=" + lagerPlatz.ID;
			}

			if(artikel != null)
			{
				where+=" AND v.VariantenID=" + artikel.ID;
			}

			if(where != "")
				sql+=" WHERE 1=1 " + where;

			switch(lagerObjekteDarstellung)
			{
				case LagerObjekteDarstellung.ArtikelZusammenfassen:
					sql+=" GROUP BY lv.variantenID";
					break;
				case LagerObjekteDarstellung.LagerorteZusammenfassen:
					sql+=" GROUP BY lv.variantenID, b.LagerOrtID";
					break;
				case LagerObjekteDarstellung.LagerbereicheZusammenfassen:
					sql+=" GROUP BY lv.variantenID, b.LagerbereichID";
					break;
				case LagerObjekteDarstellung.LagerplätzeEinzeln:
					sql+=" GROUP BY lv.variantenID, p.LagerplatzID";
					break;
				default:
					throw new System.ArgumentException();
			}

			using(DatabaseLibrary.IDataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				System.Collections.Hashtable cache = new System.Collections.Hashtable();

				while(r.Read())
				{
					int anzahlLager = r.GetInt32("lageranzahl");
					if(anzahlLager == 0)
						continue;

					LagerObjekt lo = new LagerObjekt();
					lo.FundOrt = SerialSuchOrt.Lager;
					lo.Menge = r.GetDecimal("Gesamtmenge");
					lo.Bestellt = r.GetDecimal("Bestellt");
					lo.Verfügt = r.GetDecimal("Verfuegt");
					lo.Reserviert = r.GetDecimal("Reserviert");
					lo.InProduktion = r.GetDecimal("InProduktion");

					lo.ArtikelID = r.GetInt32("VariantenID");
					lo.Artikelnummer = r.GetString("aArtikelnummer");
					lo.Artikelbez = r.GetString("aBez");
					lo.Artikelbez2 = r.GetString("aBeschr");
					lo.Inventurwert = r.GetDecimal("fpInventurwert");
					lo.VkPreisPro = r.GetDecimal("fpVkMenge");

					// When a place filter is set, every group belongs to that place, so the row's
					// LagerplatzID can be attached regardless of the display mode.
					if(lagerPlatz != null)
					{
						lo.LagerPlatz= LagerManager.GetLagerPlatz(r.GetInt32("LagerplatzID"));
					}

					int anzahlBereiche = r.GetInt32("bereichsAnzahl");
					int anzahlPlätze = r.GetInt32("lagerplatzAnzahl");

					if(lagerObjekteDarstellung == LagerObjekteDarstellung.Automatisch)
					{
						if(anzahlLager == 1 && anzahlBereiche != 1)
						{
							lo.FundOrtBez = GetLagerbereich(r.GetInt32("LagerbereichID"), cache).Lager.ToString();
						}
						else if(anzahlLager == 1 && anzahlBereiche == 1)
						{
							lo.FundOrtBez = GetLagerbereich(r.GetInt32("LagerbereichID"), cache).ToString();
						}
						else if(anzahlLager == 1 && anzahlBereiche == 1 && anzahlPlätze == 1)
						{
							lo.FundOrtBez = GetLagerbereich(r.GetInt32("LagerbereichID"), cache).ToString();
							lo.LagerPlatz = LagerManager.GetLagerPlatz(r.GetInt32("LagerplatzID"));
						}
						else
						{
							lo.FundOrtBez = "In " + anzahlLager + " Lagern";
						}
					}
					else if(lagerObjekteDarstellung == LagerObjekteDarstellung.LagerorteZusammenfassen)
					{
						lo.FundOrtBez = GetLagerbereich(r.GetInt32("LagerbereichID"), cache).Lager.ToString();
					}
					else if(lagerObjekteDarstellung == LagerObjekteDarstellung.LagerbereicheZusammenfassen)
					{
						lo.FundOrtBez = GetLagerbereich(r.GetInt32("LagerbereichID"), cache).ToString();
					}
					else if(lagerObjekteDarstellung == LagerObjekteDarstellung.LagerplätzeEinzeln)
					{
						lo.FundOrtBez = GetLagerbereich(r.GetInt32("LagerbereichID"), cache).ToString();
						lo.LagerPlatz = LagerManager.GetLagerPlatz(r.GetInt32("LagerplatzID"));
					}
					else
					{
						throw new System.InvalidOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("ungültige lagerObjekteDarstellung"));
					}

					this.list.Add(lo);
				}
			}
		}

		/// <summary>
		/// Returns the area for the id from the cache, loading it through LagerManager and storing
		/// it on the first request; a repeated id is answered from the Hashtable without another
		/// lookup.
		/// </summary>
		private LagerBereich GetLagerbereich(int id, System.Collections.Hashtable cache)
		{
			if(cache.ContainsKey(id))
				return (LagerBereich)cache[id];

			LagerBereich l = LagerManager.GetLagerBereich(id);
			cache.Add(id, l);
			return l;

		}

	}
}
