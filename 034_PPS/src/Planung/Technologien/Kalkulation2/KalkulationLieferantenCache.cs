using System.Collections;

using WindowsControlLibrary;
using LieferantenkatalogModul;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WaWi.Artikel.Lieferantenkatalog;

namespace PPS.Planung.Technologien.Kalkulation2 {
	/// <summary>
	/// Caches catalogue entries per article and delivery times per catalogue article in static
	/// state shared by all callers until ClearCache.
	/// </summary>
	public class KalkulationLieferantenCache {
		internal ArrayList LieferantenkatalogArray;
		/// <summary>
		/// Supplier IDs known to have no catalogue entries for this article, so the database is not
		/// queried for them again.
		/// </summary>
		internal ArrayList NichtexistendeKatalogartikelArray;
		internal Lieferantenkatalog[] AlleKatalogArtikel;
		internal int ArtikelID;
		private static ArrayList cache = null;
		private static Hashtable lieferzeiten = null;


		private KalkulationLieferantenCache(int artikelID) {
			ArtikelID=artikelID;
			LieferantenkatalogArray = new ArrayList();
			NichtexistendeKatalogartikelArray = new ArrayList();
			AlleKatalogArtikel=null;
		}

		/* Lädt beim ersten Zugriff den Lieferantenkatalog */
		private Lieferantenkatalog[] Katalogartikel {
			get {
				if(AlleKatalogArtikel==null) AlleKatalogArtikel=Lieferantenkatalog.KatalogartikelFürArtikelLaden(ArtikelID);
				return AlleKatalogArtikel;
			}//get
		}

		/* Sucht im Cache nach einer Instanz der Klasse, welche für den richtigen ARtikel Daten hält. Zurückgegeben wird der Cache mit diesen Daten. 
		 * Wird kein Cache gefunden, wird ein Neuer angelegt */
		private static KalkulationLieferantenCache GetLieferantenkatalogCacheByArtikelID(int artikelID) {
			// Article ID 0 is mapped to 1, so both share one cache entry.
			if(artikelID==0) artikelID=1;
			if (cache == null) cache = new ArrayList();
			foreach (KalkulationLieferantenCache lik in cache) {
				if (lik.ArtikelID == artikelID) return lik;
			}       
			KalkulationLieferantenCache gefundenerArtikel=new KalkulationLieferantenCache(artikelID);
			cache.Add(gefundenerArtikel);
			return gefundenerArtikel;
		}

		public static Lieferantenkatalog[] GetLieferantenkatalog(int artikelID, int lieferantID) {
			if(artikelID==0) artikelID=1;
			KalkulationLieferantenCache likc=GetLieferantenkatalogCacheByArtikelID(artikelID);
			foreach (int lieferid in likc.NichtexistendeKatalogartikelArray) {
				if (lieferid == lieferantID) return new Lieferantenkatalog[]{};
			}
			foreach (Lieferantenkatalog[] li in likc.LieferantenkatalogArray) {
				// Matches the supplier against the supplier of the first entry in each cached
				// array; arrays are cached only when non-empty, so index 0 exists.
				if (li[0].LieferantenID == lieferantID) return li;
			}
			// Katalog nur vom ausgewählten Lieferanten laden
			Lieferantenkatalog[] neuli=Lieferantenkatalog.KatalogartikelFürArtikelLaden(artikelID, lieferantID);
			if(neuli.Length==0) {
				likc.NichtexistendeKatalogartikelArray.Add(lieferantID);
				return new Lieferantenkatalog[]{};
			} else {
				likc.LieferantenkatalogArray.Add(neuli);
				return neuli;
			}
		}

		/// <summary>
		/// Loads all suppliers' entries for the article on first access and keeps them apart from
		/// the per-supplier lists.
		/// </summary>
		public static Lieferantenkatalog[] GetLieferantenkatalog(int artikelID) {
			return GetLieferantenkatalogCacheByArtikelID(artikelID).Katalogartikel;
		}

		public static Lieferantenkatalog GetLieferantenkatalog(int artikelID, int lieferantenID, int katalogartikelID) {
			foreach (Lieferantenkatalog li in GetLieferantenkatalog(artikelID, lieferantenID)) {
				if (li.ID == katalogartikelID) return li;
			}
			return null;
		}

		public static WertEinheit GetLieferzeit(int katalogartikelID) {
			if(lieferzeiten==null) lieferzeiten=new Hashtable();
			if(lieferzeiten.ContainsKey(katalogartikelID)) return (WertEinheit)lieferzeiten[katalogartikelID];
			WertEinheit LieferzeitWert=Lieferantenkatalog.GetLieferzeit(katalogartikelID, true);
			// The value is cached even if null, so a missing delivery time is not queried again.
			lieferzeiten.Add(katalogartikelID, LieferzeitWert);
			return LieferzeitWert;
		}

		/// <summary>
		/// Drops both caches; the next calls reload from the database.
		/// </summary>
		public static void ClearCache() {
			cache=null;
			lieferzeiten=null;
		}
	}
}
