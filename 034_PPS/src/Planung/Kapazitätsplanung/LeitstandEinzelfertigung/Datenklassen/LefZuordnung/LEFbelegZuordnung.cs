using System;
using PPS.Planung.Arbeitsgänge;
using DatabaseLibrary;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung
{
	/// <summary>
	/// Verwaltet die Zuordnung von Lefzuordnung und Belege
	/// </summary>
	public class LEFbelegZuordnung
	{		
		/// <summary>
		/// Holds a link between a manufacturing order assignment and one document line. The
		/// customer, price and delivery data travel with it for display.
		/// </summary>
		private int faZuordnungID;
		/// <summary>
		/// ID in faZuordnungID
		/// </summary>
		public int FaZuordnungID
		{
			get{return this.faZuordnungID;}
		}

		private int belegPosID;
		/// <summary>
		/// ID in belegPosID
		/// </summary>
		public int BelegPosID
		{
			get{return this.belegPosID;}
		}
		
		private string belegName;
		/// <summary>
		/// Name des Belegs
		/// </summary>
		public string BelegName
		{
			get{return this.belegName;}
		}
		
		private string kunde;
		/// <summary>
		/// Kunde
		/// </summary>
		public string Kunde
		{
			get{return this.kunde;}
		}		
		
		private string kundenNr;
		/// <summary>
		/// Kundennummer
		/// </summary>
		public string KundenNr
		{
			get{return this.kundenNr;}
		}						
				
		private decimal preisProVKE;
		/// <summary>
		/// Preis pro VKE
		/// </summary>
		public decimal PreisProVKE
		{
			get{return this.preisProVKE;}
		}

		private System.DateTime lieferTermin;
		/// <summary>
		/// Liefertermin
		/// </summary>
		public System.DateTime LieferTermin
		{
			get{return this.lieferTermin;}
		}

		private int variantenid;
		/// <summary>
		/// ID in variantenID
		/// </summary>
		public int VariantenID
		{
			get{return this.variantenid;}
		}
		
		private string belegPositionsNummer;
		/// <summary>
		/// Positionsnummer im Beleg
		/// </summary>
		public string BelegPositionsNummer
		{
			get{return this.belegPositionsNummer;}
		}
		
		/// <summary>
		/// This is the only writable member. All other values are fixed by the constructor and
		/// exposed read-only.
		/// </summary>
		public decimal MengeVKE=0;//eingentlich privat
					
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="faZuordnungID">ID von Ferigungsaufträge</param>
		/// <param name="belegPosID">ID von BelegePos</param>
		/// <param name="belegPositionsNummer">Positionsnummer</param>
		/// <param name="belegName">Name in belegennummer</param>
		/// <param name="kundenNr">Kundennummer</param>
		/// <param name="kunde">Kunde</param>
		/// <param name="preisProVKE">Preis pro VKE</param>
		/// <param name="mengeVKE">umgerechnete Menge </param>
		/// <param name="variantenid">ID von Varianten</param>
		/// <param name="lieferTermin">Lieferdatum</param>
		public LEFbelegZuordnung(int faZuordnungID, int belegPosID, string belegPositionsNummer, string belegName,string kundenNr, string kunde, decimal preisProVKE, decimal mengeVKE, int variantenid, System.DateTime lieferTermin)
		{
			// Stores every value as given, with no checks. Only MengeVKE can be changed after
			// construction, because it is a public field.
			this.faZuordnungID = faZuordnungID;
			this.belegPosID = belegPosID;
			this.belegPositionsNummer = belegPositionsNummer;
			this.belegName = belegName;
			this.kunde = kunde;
			this.kundenNr = kundenNr;
			this.preisProVKE = preisProVKE;
			this.MengeVKE = mengeVKE;
			this.variantenid = variantenid;
			this.lieferTermin = lieferTermin;
		}

	}

}
