/*
 * Holds the data of one stock lot: serial number, batch, drawing number, version, description,
 * remarks, three dates, supplier and manufacturer, quantity and purchase price. Each value sits
 * behind a plain get/set property, and the class implements LagerModul.ILagerObjekt. The only
 * derived values are LieferantID and HerstellerID, which are read from the referenced Lieferant
 * objects, and their setters store nothing.
 */
using System;
using DatabaseLibrary;
using LieferantenModul;

namespace InventurModul
{
	/// <summary>
	/// Lao Datenklasse.
	/// </summary>
	public class Lao : LagerModul.ILagerObjekt
	{
		/// <summary>
		/// Variablendeklarationen.
		/// </summary>
		private string serial = null;
		/// <summary>
		/// Text fields start as null until they are assigned.
		/// </summary>
		private string charge = null;
		private string zeichnungsnummer = null;
		private string version = null;
		private string bezeichnung = null;
		private string bemerkungen = null;
		/// <summary>
		/// Dates start as null; the cast only gives null the date type.
		/// </summary>
		private FenvitoDate herstellungsDatum = (FenvitoDate)null;
		private FenvitoDate verfallsDatum = (FenvitoDate)null;
		private FenvitoDate einkaufsDatum = (FenvitoDate)null;
		private Lieferant lieferant = null;
		private Lieferant hersteller = null;
		/// <summary>
		/// Quantity and purchase price default to 0.
		/// </summary>
		private decimal menge = 0;
		private decimal ekp = 0;

		/// <summary>
		/// Serial
		/// </summary>
		public string Serial
		{
			get
			{
				return this.serial;
			}
			set
			{
				this.serial = value;
			}
		}

		/// <summary>
		/// Charge
		/// </summary>
		public string Charge
		{
			get
			{
				return this.charge;
			}
			set
			{
				this.charge = value;
			}
		}

		/// <summary>
		/// Zeichnungsnummer
		/// </summary>
		public string Zeichnungsnummer
		{
			get
			{
				return this.zeichnungsnummer;
			}
			set
			{
				this.zeichnungsnummer = value;
			}
		}

		/// <summary>
		/// Version
		/// </summary>
		public string Version
		{
			get
			{
				return this.version;
			}
			set
			{
				this.version = value;
			}
		}

		/// <summary>
		/// Bezeichnung
		/// </summary>
		public string Bezeichnung
		{
			get
			{
				return this.bezeichnung;
			}
			set
			{
				this.bezeichnung = value;
			}
		}

		/// <summary>
		/// Bemerkungen
		/// </summary>
		public string Bemerkungen
		{
			get
			{
				return this.bemerkungen;
			}
			set
			{
				this.bemerkungen = value;
			}
		}

		/// <summary>
		/// HerstellungsDatum
		/// </summary>
		public FenvitoDate HerstellungsDatum
		{
			get
			{
				return this.herstellungsDatum;
			}
			set
			{
				this.herstellungsDatum = value;
			}
		}

		///<summary>
		/// VerfallsDatum
		/// </summary>
		public FenvitoDate VerfallsDatum
		{
			get
			{
				return this.verfallsDatum;
			}
			set
			{
				this.verfallsDatum = value;
			}
		}

		/// <summary>
		/// EinkaufsDatum
		/// </summary>
		public FenvitoDate EinkaufsDatum
		{
			get
			{
				return this.einkaufsDatum;
			}
			set
			{
				this.einkaufsDatum = value;
			}
		}

		/// <summary>
		/// EKP
		/// </summary>
		public decimal EKP
		{
			get
			{
				return this.ekp;
			}
			set
			{
				this.ekp = value;
			}
		}

		/// <summary>
		/// Lieferant
		/// </summary>
		public LieferantenModul.Lieferant Lieferant
		{
			get
			{
				return this.lieferant;
			}
			set
			{
				this.lieferant = value;
			}
		}

		/// <summary>
		/// LieferantID
		/// </summary>
		public int LieferantID
		{
			get
			{
				// 0 stands for no supplier; otherwise the ID comes from the referenced Lieferant
				// object.
				return (this.lieferant==null) ? 0 : this.lieferant.ID;
			}
			// The value is ignored, so the ID changes only by assigning Lieferant.
			set
			{
				// - do nothing -
			}
		}

		/// <summary>
		/// Hersteller
		/// </summary>
		public LieferantenModul.Lieferant Hersteller
		{
			get
			{
				return this.hersteller;
			}
			set
			{
				this.hersteller = value;
			}
		}

		/// <summary>
		/// HerstellerID
		/// </summary>
		public int HerstellerID
		{
			get
			{
				// 0 stands for no manufacturer; otherwise the ID comes from the referenced
				// Lieferant object.
				return (this.hersteller==null) ? 0 : this.hersteller.ID;
			}
			// The value is ignored, so the ID changes only by assigning Hersteller.
			set
			{
				// - do nothing -
			}
		}

		/// <summary>
		/// Menge
		/// </summary>
		public decimal Menge
		{
			get
			{
				return this.menge;
			}
			// No range check is made, and any decimal, including a negative one, is stored as
			// given.
			set
			{
				this.menge = value;
			}
		}
	}//end of class Lao
}
