/*
 * Holds one external-service entry of a work-step calculation: article, supplier, purchase price,
 * costs, discount reference, delivery time, unit conversion factor and the value of provided
 * goods. Persistence runs through the base class, which takes the table from
 * CreateEntityParameter, the columns to write from GetSaveFields and reads rows back through
 * LoadFields. The list of provided articles is loaded lazily on first read of Beistellungen, by
 * resolving the technology position to its work step and querying that step's provided articles.
 * ToString(decimal) builds a selection text from supplier, quantity and EK, and adds the minimum
 * order value when the costs do not exceed it.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using System.Collections.Generic;

using DatabaseLibrary;
using ArtikelModul;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Technologien.Kalkulation2.Datenklassen
{
	/// <summary>
	/// Datenklasse für die Rubrik Fremdleistung und ihren Einträgen im Arbeitsgang 
	/// </summary>
	public class KalkFLGrundlagen : ZephirDatenklasse
	{
		private int kalkAGGrundlagenID;
		private decimal kosten;
		private string artikelNummer = "";
		private string artikelBezeichnung = "";
		private int rabattID;
		private int techPosID;
		private decimal ek;
		private int lieferantenID;
		private string lieferant = "";
		private WertEinheit lieferzeit;
		/// <summary>
		/// Starts at 1, but LoadFields can set it to 0 when the column is NULL; the raw value is
		/// what gets saved.
		/// </summary>
		private decimal faktorZuPPSeinheit = 1;
		private decimal wertBeistellungen;
		private List<ArtikelModul.BeistellartikelObjekt> beistellungen;
		
		/// <summary>
		/// EKP kann auf Null gesetzt werden
		/// </summary>
		public PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkEinkaufspreisGrundlagen.KalkEKP EKP;
		
		public int LieferantenID
		{
			set {lieferantenID = value;}
			get {return lieferantenID;}
		}

		public string Lieferant
		{
			set {lieferant = value;}
			get {return lieferant;}
		}
		
		public WertEinheit Lieferzeit
		{
			set {lieferzeit = value;}
			get {return lieferzeit;}
		}

		public decimal EK
		{
			set {ek = value;}
			get {return ek;}
		}

		public int TechPosID
		{
			set{techPosID = value;}
			get{return techPosID;}
		}

		public decimal Kosten
		{
			set{kosten = value;}
			get{return kosten;}
		}

		public string ArtikelNummer
		{
			set{artikelNummer = value;}
			get{return artikelNummer;}
		}

		public string ArtikelBezeichnung
		{
			set{artikelBezeichnung = value;}
			get{return artikelBezeichnung;}
		}

		public int KalkAGGrundlagenID
		{
			set { kalkAGGrundlagenID = value; }
			get { return kalkAGGrundlagenID; }
		}

		public int RabattID
		{
			set { rabattID = value; }
			get { return rabattID; }
		}
		
		public decimal FaktorZuPPSeinheit
		{
			get 
			{ 
				// Zero is reported as 1 so that conversions never multiply by zero; the stored 0
				// itself stays unchanged and is written back by GetSaveFields.
				if(this.faktorZuPPSeinheit == 0)
					return 1;
				else 
					return this.faktorZuPPSeinheit; 
			}
			set { this.faktorZuPPSeinheit = value; }
		}
        /// <summary>
        /// Wenn der Lieferant ein Beistell- Lieferant ist, wird hier der Wert der beigestellten Güter gehalten
        /// </summary>
        public decimal WertBeistellungen
        {
        	get{ return wertBeistellungen;}
        	set
        	{
        		wertBeistellungen = value;
        	}
        }
        
        public List<BeistellartikelObjekt> Beistellungen
        {
        	get
        	{
        		// A provided-goods value of -1 means no provided goods: null is returned without
        		// querying and without touching the cached list.
        		if(this.wertBeistellungen == -1)
        			return null;
        		
        		// The list is cached after the first successful load; if BeistellungenLaden
        		// returns null, the field stays null and the next read queries again.
        		if(this.beistellungen == null)
        			this.beistellungen = this.BeistellungenLaden();
        		return this.beistellungen;
        	}
        	set
        	{
        		// Setting null drops the cache, so the next read reloads from the database unless
        		// the value is -1.
        		this.beistellungen = value;
        	}
        }
		
		#region Konstruktoren

		/// <summary>
		/// Konstruktor zum Anlegen eines neuen Eintrages
		/// </summary>
		public KalkFLGrundlagen(KalkAGGrundlagen parent) : base(parent)
		{}
		
		/// <summary>
		/// Konstruktor zum Laden eines Eintrages mit vorhandener Id
		/// </summary>
		public KalkFLGrundlagen(KalkAGGrundlagen parent, int id) : base(parent, id)
		{}		

		/// <summary>
		/// Konstruktor zom Laden mit übergeben Datareader
		/// </summary>
		public KalkFLGrundlagen(KalkAGGrundlagen parent, int id, IDataReaderEx rd):base(parent, rd, id) 
		{}

		#endregion

		//Legt globale Werte für diese Entity fest
		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle = Fenvito.Dal.Schema.Tables.Kalkflgrundlagen;
			parms.EntityBezeichnung = "Fremdleistungkalkulationgrundlage";
			parms.EntityGeschlecht = Geschlecht.Weiblich;
		}
		
		protected override Parameter[] GetSaveFields()
		{
			// Parameter names are the column names; EK, Kosten, Lieferant, Lieferzeit and EKP are
			// not among them and are neither saved nor loaded here.
			return new Parameter[]
			{
				new Parameter("aArtikelnummer", artikelNummer),
				new Parameter("aArtikelbezeichnung", artikelBezeichnung),
				new Parameter("kalkAGGrundlagenID", kalkAGGrundlagenID),
				new Parameter("techposID", techPosID),
				new Parameter("lieferantenID", lieferantenID),
				new Parameter("RabattID", rabattID),
				new Parameter("Beistellwert", this.wertBeistellungen),
				new Parameter("fpFaktorZuPPSeinheit", this.faktorZuPPSeinheit)
			};
		}
		
		protected override void LoadFields(IDataReaderEx rd)
		{
			ArtikelNummer = rd.GetNullsafeString("aArtikelnummer");
			ArtikelBezeichnung = rd.GetNullsafeString("aArtikelbezeichnung");
			
			KalkAGGrundlagenID = rd.GetInt32("kalkAGGrundlagenID");
			TechPosID = rd.GetNullsafeInt("techposID"); 
			LieferantenID = rd.GetNullsafeInt("lieferantenID");
			rabattID = rd.GetInt32("RabattID");
			this.wertBeistellungen = rd.GetDecimal("beistellwert");
			// A NULL factor is stored as 0, which the FaktorZuPPSeinheit getter then reports as 1.
			this.faktorZuPPSeinheit = rd.IsDBNull(rd.GetOrdinal("fpFaktorZuPPSeinheit")) ? 0 : rd.GetDecimal("fpFaktorZuPPSeinheit");
		}
		
		protected override void ValidateBeforeSave()
		{
			base.ValidateBeforeSave();
		}
		
		/// <summary>
		/// ToString method für die Auswahl einer Fremdleistung
		/// </summary>
		public string ToString(decimal mengeAGSoll)
		{
			// "n" plus the configured decimal count gives a grouped number with that many
			// decimals, e.g. with 2 decimals, quantity 12.5 and EK 3.2 yield "Lieferant: X - 12.50
			// * 3.20 €" (separators follow the current culture).
			string text =   WindowsControlLibrary.Globalization.Sprachtools.Translate("Lieferant") + ": " 
							+ this.Lieferant + " - " 
							+ mengeAGSoll.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " * " 
							+ this.EK.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " €";
			
			// Appended only when EKP is set and the costs are at or below its minimum order value,
			// so equal costs also show it; the minimum uses the sales-price decimal setting, not
			// the PPS one.
			if(EKP != null && this.kosten <= EKP.MindestBestellwert)
				text += " (" 
						+ WindowsControlLibrary.Globalization.Sprachtools.Translate("Mindestbestellwert:") + " "
						+ EKP.MindestBestellwert.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_VK)
						+ " €)";
			
			return text;
		}
		
		/// <summary>
		/// Lädt die Beistellartikel zum Arbeitsgang der Technologieposition
		/// </summary>
		private List<BeistellartikelObjekt> BeistellungenLaden()
		{
			
			
			try
			{
				// -1 marks no work step found; besides a missing row, it is also caught when the
				// column itself reads -1.
				int agId = -1;
				using(IDataReaderEx rd = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(@"SELECT arbeitsgangid FROM arbeitsgang a JOIN techposition t ON a.arbeitsgangid=t.komponentid WHERE t.positionid="+this.techPosID, new Parameter[0] {}))
				{
					// No technology position with this id, or one not joined to a work step, gives
					// null and leaves Beistellungen uncached.
					if(!rd.Read())
						return null;
					agId = rd.GetInt32("arbeitsgangid");
				}
				
				if(agId == -1)
					return null;
				
				return ArtikelModul.BeistellartikelObjekt.GetBeistellartikelZuArbeitsgang(agId);
			}
			catch(Exception ex)
			{
				// The new exception carries the original exception only as text in its message,
				// not as inner exception.
				throw new Exception("Fehler bei der Abfrage der Beistellungen:" + ex);
			}
		}
	}
}
