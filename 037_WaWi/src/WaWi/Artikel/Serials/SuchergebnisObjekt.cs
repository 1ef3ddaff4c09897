/*
 * Holds one search hit: public fields for dates, quantities, prices and article texts, plus
 * properties for serial, charge, version, drawing number and storage location. The subtypes add
 * the identifiers of the record the hit was found in. The Artikel property loads the article
 * lazily from ArtikelID through the current user's database connection and caches it. FundOrtBez
 * and FundPositionBez fall back to the LagerPlatz when no text was set, so ArtikelID and
 * LagerPlatz must be filled before these properties are read.
 */
using System;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;
namespace WaWi.Artikel.Serials {
	public class SuchergebnisObjekt {
		#region public Variablen
		public ZephirDate Datum;
		public ZephirDate InventurAbschluss;
		/// <summary>
		/// bewegDatum is public and also backs the BewegDatum property, so both read and write the
		/// same value.
		/// </summary>
		public ZephirDate bewegDatum;
		public decimal Bestellt;
		public decimal DurchnittPreis;
		public decimal InProduktion;
		public decimal Inventurwert;
		public decimal LagerWert;
		public decimal LetzterPreis;
		public decimal LetzterVKP;
		public decimal Menge;
		public decimal NiederstWert;
		public decimal Reserviert;
		public decimal Verfügt;
		public decimal VkPreisPro;
		public SerialSuchOrt FundOrt;
		internal int ArtikelID;
		private WaWi.Artikel.Artikelstamm.Artikel artikel;
		public string Artikelbez;
		/// <summary>
		/// Only this text field starts empty; Artikelbez, Artikelnummer and Einheit start as null.
		/// </summary>
		public string Artikelbez2 = string.Empty;
		public string Artikelnummer;
		private string serial;
		private string charge;
		private string fundOrtBez;
		private string fundPositionBez;
		private WaWi.Artikel.Lagerverwaltung.LagerPlatz lagerPlatz;
		private WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt leo;
		public string Einheit;
		private string version;
		private string zeichnungsnummer;
		#endregion

		#region Property
		public WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt Leo {
			get {
				return this.leo;
			}

			set {
				this.leo = value;
			}
		}

		public WaWi.Artikel.Artikelstamm.Artikel Artikel {
			get {
				// A cached article is returned as is, and ArtikelID 0 means no article, so the
				// getter returns null without querying.
				if (this.artikel == null && this.ArtikelID != 0) {
					// The query checks that the ID exists as a variant joined to a base article;
					// the scalar is only tested for null and its value is not used.
					Object anzahl = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getScalar("SELECT v.BasisArtikelID FROM varianten v JOIN basisartikel b ON v.BasisArtikelID=b.BasisArtikelID WHERE v.VariantenID=" + this.ArtikelID.ToString());
					// A missing row returns null without caching anything, so every later read
					// runs the query again.
					if (anzahl == null)
						return null;
					this.artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(this.ArtikelID);
				}
				return this.artikel;
			}
		}

		public WaWi.Artikel.Lagerverwaltung.LagerPlatz LagerPlatz {
			get {
				return this.lagerPlatz;
			}

			set {
				this.lagerPlatz = value;
			}
		}

		public String Charge {
			get {
				return this.charge;
			}

			set {
				this.charge = value;
			}
		}

		public String FundOrtBez {
			get {
				// Set non-empty text wins; otherwise the storage area of the place is shown, and
				// without a place the result is an empty string, never null.
				if (this.fundOrtBez != "" && this.fundOrtBez != null)
					return this.fundOrtBez;
				if (this.LagerPlatz != null)
					return this.LagerPlatz.LagerBereich.ToString();
				return "";
			}

			set {
				this.fundOrtBez = value;
			}
		}

		public String FundPositionBez {
			get {
				if (this.fundPositionBez != "" && this.fundPositionBez != null)
					return this.fundPositionBez;
				// Unlike FundOrtBez, a default storage place yields no text, so only a non-default
				// place is named.
				if (this.LagerPlatz != null && !this.LagerPlatz.IsDefault)
					return this.LagerPlatz.ToString();
				return "";
			}

			set {
				this.fundPositionBez = value;
			}
		}

		public String Serial {
			get {
				return this.serial;
			}

			set {
				this.serial = value;
			}
		}

		public String Version {
			get {
				return this.version;
			}

			set {
				this.version = value;
			}
		}

		public String Zeichnungsnummer {
			get {
				return this.zeichnungsnummer;
			}

			set {
				this.zeichnungsnummer = value;
			}
		}

		public ZephirDate BewegDatum {
			get {
				return this.bewegDatum;
			}

			set {
				this.bewegDatum = value;
			}
		}
		#endregion
	}
}
