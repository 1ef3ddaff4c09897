/*
 * Keeps supplier catalog entries per article and delivery times per catalog article in static
 * memory, so repeated calculation runs skip database loads. A static list holds one instance per
 * article ID; each instance is found by a linear search and created on first request. Each
 * instance stores the arrays already loaded for each supplier, the supplier IDs known to have no
 * entries, and a lazily loaded array of all entries for the article. Delivery times go into a
 * separate static dictionary keyed by catalog article ID. ClearCache drops both stores, so the
 * next call reloads from the database.
 */
using System.Collections.Generic;
using WaWi.Artikel.Lieferantenkatalog;
using WindowsControlLibrary.SpecialControls.Einheiten;
using DatabaseLibrary;

namespace PPS.Planung.Technologien.Kalkulation
{
	public class KalkulationLieferantenCache
	{
		internal List<Lieferantenkatalog[]> LieferantenkatalogArray;
		internal List<int> NichtexistendeKatalogartikelArray;
		internal Lieferantenkatalog[] AlleKatalogArtikel;
		internal int ArtikelID;
		/// <summary>
		/// Created on the first lookup and set back to null by ClearCache; entries are never
		/// removed one by one.
		/// </summary>
		private static List<KalkulationLieferantenCache> cache = null;
		private static Dictionary<int, WertEinheit> lieferzeiten;

		private KalkulationLieferantenCache(int artikelID)
		{
			ArtikelID = artikelID;
			LieferantenkatalogArray = new List<Lieferantenkatalog[]>();
			NichtexistendeKatalogartikelArray = new List<int>();
			AlleKatalogArtikel = null;
		}

		private Lieferantenkatalog[] Katalogartikel
		{
			get 
			{
				// Loads all entries for the article on first access and reuses that array on later
				// reads.
				if(AlleKatalogArtikel == null)
				{
					AlleKatalogArtikel = Lieferantenkatalog.KatalogartikelFürArtikelLaden(ArtikelID);
				}
				return AlleKatalogArtikel;
			}
		}

		private static KalkulationLieferantenCache GetLieferantenkatalogCacheByArtikelID(int artikelID)
		{
			// ID 0 and ID 1 share one cache entry, because 0 is redirected to 1 before the search.
			if(artikelID == 0) //DUMMY Artikel
				artikelID = 1;
			if(cache == null)
				cache = new List<KalkulationLieferantenCache>();
			foreach(KalkulationLieferantenCache katArtCache in cache)
			{
				if(katArtCache.ArtikelID == artikelID)
					return katArtCache;
			}
			KalkulationLieferantenCache result = new KalkulationLieferantenCache(artikelID);
			cache.Add(result);
			return result;
		}

		public static Lieferantenkatalog[] GetLieferantenkatalog(int artikelID, int lieferantID)
		{
			if(artikelID == 0) //DUMMY Artikel
				artikelID = 1;
			KalkulationLieferantenCache innerCache = GetLieferantenkatalogCacheByArtikelID(artikelID);
			// Suppliers already found to have no entries get an empty array at once, with no new
			// database query.
			foreach(int lieferantid in innerCache.NichtexistendeKatalogartikelArray)
			{
				if(lieferantid == lieferantID)
					return new Lieferantenkatalog[0];
			}
			// Each stored array holds the entries of one supplier.
			foreach(Lieferantenkatalog[] katalogArray in innerCache.LieferantenkatalogArray)
			{
				// The array is matched by the supplier of its first element.
				if(katalogArray[0].LieferantenID == lieferantID)
					return katalogArray;
			}
			// On a miss, the result is loaded for this article and supplier. An empty result is
			// remembered as "no entries", so later calls for the pair return an empty array
			// without querying again.
			Lieferantenkatalog[] result = Lieferantenkatalog.KatalogartikelFürArtikelLaden(artikelID, lieferantID);
			if(result.Length == 0)
			{
				innerCache.NichtexistendeKatalogartikelArray.Add(lieferantID);
				return new Lieferantenkatalog[0];
			}
			else
			{
				innerCache.LieferantenkatalogArray.Add(result);
				return result;
			}
		}

		public static Lieferantenkatalog[] GetLieferantenkatalog(int artikelID)
		{
			return GetLieferantenkatalogCacheByArtikelID(artikelID).Katalogartikel;
		}

		public static Lieferantenkatalog GetLieferantenkatalog(int artikelID, int lieferantenID, int katalogartikelID)
		{
			// Goes through the supplier-level cache, so it can trigger the same load. It returns
			// null when the ID is not among that supplier's entries.
			Lieferantenkatalog[] katArray = GetLieferantenkatalog(artikelID, lieferantenID);
			foreach(Lieferantenkatalog katArt in katArray)
			{
				if(katArt.ID == katalogartikelID)
					return katArt;
			}
			return null;
		}

		public static WertEinheit GetLieferzeit(int katalogartikelID)
		{
			if(lieferzeiten == null)
				lieferzeiten = new Dictionary<int, WertEinheit>();
			// The first request for an ID loads and stores the value; later requests return that
			// stored instance.
			if(lieferzeiten.ContainsKey(katalogartikelID))
				return lieferzeiten[katalogartikelID];
			else
			{
				WertEinheit newWE = Lieferantenkatalog.GetLieferzeit(katalogartikelID, true);
				lieferzeiten.Add(katalogartikelID, newWE);
				return newWE;
			}
		}

		public static void ClearCache()
		{
			// The instances themselves are not changed, so arrays already handed out stay valid,
			// but they are no longer reused.
			cache = null;
			lieferzeiten = null;
		}
	}
}
