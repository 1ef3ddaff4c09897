/*
 * Base for search result entries that carry an article, a quantity, a location and serial, batch
 * or drawing data, mostly as plain fields and properties filled by the code that runs a search.
 * The two location-text properties prefer an explicitly set text and otherwise fall back on
 * LagerPlatz. Artikel loads the article from the database on first access and caches it.
 */
using System;
using ArtikelModul;
using BelegeModul;
using WindowsControlLibrary.Benutzerverwaltung;

using DatabaseLibrary;
using DatabaseLibrary.Base;

namespace LagerModul
{
	public abstract class SuchergebnisObjekt
	{
        /// <summary>
        /// Starts as an empty string, while the other string fields start as null.
        /// </summary>
        public string Artikelbez2 = string.Empty;

        public decimal Menge;
        public string Einheit;
        public ZephirDate Datum;
        public SerialSuchOrt FundOrt;
        public string Artikelnummer;
        public string Artikelbez;

        private string fundOrtBez;
        public string FundOrtBez
        {
            get
            {
                // An explicitly set non-empty text wins; otherwise the storage area of LagerPlatz
                // is used, and the result is never null.
                if (fundOrtBez != "" && fundOrtBez != null)
                {
                    return fundOrtBez;
                }
                else if (LagerPlatz != null)
                {
                    return LagerPlatz.LagerBereich.ToString();
                }
                else
                {
                    return "";
                }
            }
            set
            {
                fundOrtBez = value;
            }
        }
        
        private string fundPositionBez;
		public string FundPositionBez
		{
			get
			{
				// The fallback applies only to a non-default place, so an entry on the default
				// place shows an empty position text.
				if (fundPositionBez != "" && fundPositionBez != null)
				{
					return fundPositionBez;
				}
				else if (LagerPlatz != null && !LagerPlatz.IsDefault)
				{
					return LagerPlatz.ToString();
				}
				else
				{
					return "";
				}
			}
			set
			{
				fundPositionBez = value;
			}
		}

		private WaWi.Artikel.Artikelstamm.Artikel artikel;
		/// <summary>
		/// Der Artikel
		/// </summary>
		public WaWi.Artikel.Artikelstamm.Artikel Artikel
		{
			get
			{
                // Loads only when nothing is cached and ArtikelID is set; with ArtikelID 0 the
                // property returns null.
                if (artikel == null && ArtikelID != 0)
                {
                    object basisArtikelID = User.Current.Datenbankverbindung.getScalar("SELECT v.BasisArtikelID FROM varianten v JOIN basisartikel b ON v.BasisArtikelID=b.BasisArtikelID WHERE v.VariantenID=" + ArtikelID);
                    // If no variant row joined to a base article exists, null is returned without
                    // caching, so every later access queries again.
                    if (basisArtikelID == null)
                    {
                        return null;
                    }

                    // The loaded article is cached and returned on all later accesses.
                    artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(ArtikelID);
                }

				return artikel;
			}
		}
		
		/// <summary>
		/// Variant ID used for the lazy load, settable only from inside the assembly.
		/// </summary>
		internal int ArtikelID;

		private LagerPlatz lagerPlatz;
		/// <summary>
		/// Der Lagerplatz
		/// </summary>
		public LagerPlatz LagerPlatz
		{
			get
			{
				return lagerPlatz;
			}
		    set
		    {
		        lagerPlatz = value;
		    }
		}

		private string serial;
		/// <summary>
		/// Die Seriennummer
		/// </summary>
		public string Serial
		{
			get
			{
				return serial;
			}
			set
			{
				serial=value;
			}
		}        
                              
		private string charge;
		/// <summary>
		/// Die Chargennummer
		/// </summary>
		public string Charge
		{
			get
			{
				return charge;
			}
		    set
		    {
		        charge = value;
		    }
		}
			
		private string zeichnungsnummer;
		/// <summary>
		/// Die Zeichnungsnummer
		/// </summary>
		public string Zeichnungsnummer
		{
			get
			{
				return zeichnungsnummer;
			}
		    set
		    {
		        zeichnungsnummer = value;
		    }
		}
				
		private string version;
		/// <summary>
		/// Die Version
		/// </summary>
		public string Version
		{
			get
			{
				return version;
			}
		    set
		    {
		        version = value;
		    }
		}
     
	    public decimal Bestellt;
	    public decimal Verfügt;
	    public decimal InProduktion;
	    public decimal Reserviert;

        public decimal Inventurwert;

        public decimal VkPreisPro;

		protected SuchergebnisObjekt()
		{
		}
	}
}
