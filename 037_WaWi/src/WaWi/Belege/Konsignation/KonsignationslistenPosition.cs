/*
 * Represents one line of a consignment list: the requested amount, the demand, the amount already
 * called off, and the related item and document keys. Its related document position is loaded only
 * when first needed. Setting Abrufmenge to a non-zero value requests edit mode on the position's
 * document through QueryEditMode, and setting it to zero releases edit mode through LeaveEditMode.
 * The owning Konsignationsliste tracks the affected documents and the checked positions, so
 * positions that share a main document share one edit lock. ÜberprüfeNegativbestand checks a
 * call-off against the transferable and deliverable stock before it is used.
 */
using System;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Belege.Konsignation
{
	/// <summary>
	/// Position einer Konsignationsliste.
	/// </summary>
	public class KonsignationslistenPosition
	{
		/// <summary>
		/// Both the user and the connection are read from User.Current when the object is built, so
		/// a position keeps the values of whoever was logged in at that moment.
		/// </summary>
		private WindowsControlLibrary.Benutzerverwaltung.User user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
		private DatabaseLibrary.DB_Connection dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
		
		private Konsignationsliste konsignationsliste;
		private WaWi.Belege.Base.FolgeArtikelPosition artikelposition;
		
		/// <summary>
		/// The default type is Kundenkonsignation, which makes ÜberprüfeNegativbestand set a
		/// customer consignment store as the target store unless the type is changed.
		/// </summary>
		WindowsControlLibrary.Belege.BelegTyp belegTyp = WindowsControlLibrary.Belege.BelegTyp.Kundenkonsignation;
		
		public VerbrauchsobjektListe verbrauchsobjektliste;
		private bool einkaufkonsignation;
		/// <summary>
		/// Marks that this position holds, or is blocked by, the edit lock on its main document;
		/// QueryEditMode sets it and LeaveEditMode clears it.
		/// </summary>
		private bool konsignationssperre;
		private bool verkaufkonsignation;

		private decimal abrufmenge;
		private decimal bedarf;
		private decimal bereitsAbgerufen;
		private decimal einzelpreis;
		
		int artikelID = 0;
		int artikelpositionID = 0;
		int belegID = 0;
		int hauptbelegid = 0;
		int kundenID = 0;
		int kundenNr = 0;
		int lieferantID = 0;
		int lieferantNr = 0;

		string artikelBezeichnung = null;
		private string artikelNr = null;

		private string artikelNr2 = null;
		string belegnr2 = null;
		string belegNummer = null;
		string einheit;
		string firma = null;

		private ZephirDate datum = null;
	
		
		#region Konstruktoren
		
		public KonsignationslistenPosition()
		{
		}
		#endregion
		
		#region Properties

		public Konsignationsliste Konsignationsliste
		{
			get { return konsignationsliste; }
			set{ konsignationsliste = value; }
		}

		public WaWi.Belege.Base.FolgeArtikelPosition Artikelposition
		{
			// Loaded once and then cached: nothing is loaded while ArtikelpositionID is zero or
			// negative, and the list gets a new controller if it has none yet.
			get
			{
				if (artikelposition == null)
				{
					if(artikelpositionID <= 0)
						return null;
					if(this.konsignationsliste.Belegcontroller == null)
						konsignationsliste.Belegcontroller = BelegController.CreateBelegControllerStrong(true);
					// The document is loaded by BelegID, so BelegID must be set before this
					// property is first read.
					Interfaces.IBeleg beleg = konsignationsliste.Belegcontroller.Lade_Beleg(this.BelegID);
					this.artikelposition = new WaWi.Belege.Base.FolgeArtikelPosition(beleg, this.artikelpositionID);
				}			
				return artikelposition;
			}		
		}
		
		public BelegTyp BelegTyp
		{
			get{return this.belegTyp;}
			set
			{
				this.belegTyp = value;
			}
		}

		public ZephirDate Datum
		{
			get
			{
				return this.datum;
			}
			set
			{
				this.datum = value;
			}
		}

		public bool EinkaufKonsignation
		{
			get{return this.einkaufkonsignation;}
			set{this.einkaufkonsignation=value;}	
		}

		public bool IsChecked
		{
			get
			{
				// A position counts as checked only while its stored call-off amount is positive.
				return this.abrufmenge > 0;
			}
		}

		/// <summary>
		/// Setzt ein ob das Konsignationslager des Kunden
		/// oder der Dispo-Stelle genutzt werden soll
		/// </summary>
		public bool Konsignationssperre
		{
			get{return this.konsignationssperre;}
			set{this.konsignationssperre=value;}	
		}

		public bool VerkaufKonsignation
		{
			get{return this.verkaufkonsignation;}
			set{this.verkaufkonsignation=value;}	
		}
		#endregion
		
		#region öffentliche Eigenschaften
		/// <summary>
		/// Die angeforderte Menge
		/// </summary>
		public decimal Abrufmenge
		{
			get
			{
				return this.abrufmenge; 
			}
			set
			{
				// The edit lock is requested before the value is stored, and the bound is checked
				// on the incoming value.
				if (value!=0)
					this.QueryEditMode();
				// Clamps the amount to the remaining demand: with Bedarf 10 and BereitsAbgerufen
				// 4, setting 8 stores 6.
				if(value > this.Restbedarf)
					this.abrufmenge = this.Restbedarf;
				else
					this.abrufmenge = value;
				// Zero releases the lock after the value is stored, so IsChecked is already false
				// when LeaveEditMode runs.
				if (value == 0)
					this.LeaveEditMode();
			}
		}

		/// <summary>
		/// Bedarf 
		/// </summary>
		public decimal Bedarf
		{
			get
			{
				return this.bedarf; 
			}
			set
			{
				this.bedarf = value;
			}
		}
		/// <summary>
		/// Bereits abgerufene Menge
		/// </summary>
		public decimal BereitsAbgerufen
		{
			get
			{
				return this.bereitsAbgerufen; 
			}
			set
			{
				this.bereitsAbgerufen = value;
			}
		}

		public decimal Einzelpreis
		{
			get{return this.einzelpreis;}
			set{this.einzelpreis=value;}
		}

		
		/// <summary>
		/// Der Restbedarf berechnet aus dem Abruf und der bereits abgerufenen Menge 
		/// </summary>
		public decimal Restbedarf
		{
			get
			{
				// Becomes negative when more has been called off than the demand, and the
				// Abrufmenge setter then clamps any larger value down to that negative number.
				return this.Bedarf-this.BereitsAbgerufen; 
			}
		}
		
		public int ArtikelID
		{
			get{return this.artikelID;}
			set{this.artikelID = value;}	
		}

		public int ArtikelpositionID
		{
			get{return this.artikelpositionID;}
			set{this.artikelpositionID=value;}	
		}
		
		public int BelegID
		{
			get{return this.belegID;}
			set{ this.belegID = value;}
		}
		
		public int HauptbelegID
		{
			get
			{
				// A zero is replaced by the BestellungID of the loaded position, so the main
				// document can be the order; if that ID is also zero, the lookup repeats on each
				// read.
				if(this.hauptbelegid == 0)
					this.hauptbelegid = Artikelposition.BestellungID;
				//kann die Bestellung sein!
				return this.hauptbelegid;
			}
			set{this.hauptbelegid=value;}	
		}

		public int KundenID
		{
			get{return this.kundenID;}
			set{ this.kundenID = value;}
		}

		public int KundenNr
		{
			get{return this.kundenNr;}
			set{this.kundenNr = value;}
		}
		
		public int LieferantID
		{
			get{return this.lieferantID;}
			set{ this.lieferantID = value;}
		}
		
		public int LieferantNr
		{
			get{return this.lieferantNr;}
			set{this.lieferantNr = value;}
		}
		public string ArtikelBezeichnung
		{
			get{return this.artikelBezeichnung;}
			set{this.artikelBezeichnung = value;}
		}
		
		public string ArtikelNr
		{
			get{return this.artikelNr;}
			set{this.artikelNr = value;}
		}

		public string ArtikelNr2
		{
			get{return this.artikelNr2;}
			set
			{
				this.artikelNr2 = value;
			}
		}

		public string BelegNr2
		{
			get{return this.belegnr2;}
			set{ this.belegnr2 = value;}
		}

		public string BelegNummer
		{
			get{return this.belegNummer;}
			set{this.belegNummer = value;}
		}
		
		public string Einheit
		{
			get{return this.einheit;}
			set{this.einheit = value;}
		}

		public string Firma
		{
			get{return this.firma;}
			set{this.firma = value;}
		}
		#endregion
		
		#region öffentliche Methoden 

		#region Überschriebene Methoden
		/// <summary>
		/// Two positions are equal when their ArtikelpositionID matches; otherwise equality falls
		/// back to reference equality.
		/// </summary>
		public override bool Equals(object Obj)
		{
			if(!(Obj is KonsignationslistenPosition))
				return false;
			if(((KonsignationslistenPosition)Obj).ArtikelpositionID == this.ArtikelpositionID)
				return true;
			return base.Equals (Obj);
		}

		public override int GetHashCode()
		{
			// Returning ArtikelpositionID keeps the hash in line with Equals.
			return this.ArtikelpositionID;
		}
		#endregion

		public void LeaveEditMode()
		{
			if (Artikelposition == null)
				return;
			// Nothing is released while the list still reports the document as checked.
			if (this.Konsignationsliste.BelegpositionChecked(Artikelposition.BelegID))			
				return;
			Interfaces.IBeleg beleg = Konsignationsliste.GetBetroffenenBeleg(Artikelposition.BelegID);
			// The lock flag is cleared even when the list has no affected document for this
			// BelegID.
			this.konsignationssperre = false;
			if (beleg != null)
			{
				beleg.LeaveEditmode(true,beleg);
				// Leaving edit mode and removing the document from BetroffeneBelege go together,
				// so the list only holds documents that are still in edit mode.
				Konsignationsliste.BetroffeneBelege.Remove( beleg );
			}
		}
		
		public bool QueryEditMode()
		{
			if (Artikelposition == null)
				return false;
			if (Konsignationsliste.BelegpositionChecked(Artikelposition.BelegID))
				return false;
			//der Editmode muss in Konsignationsbelegen (Werkstatt!) für die Abrufe gecheckt werden
			foreach (KonsignationslistenPosition pos in this.Konsignationsliste.CheckedPositions.Values)
			{
				if (this.HauptbelegID == pos.HauptbelegID)
					if (pos.Konsignationssperre == true)
					{
						this.konsignationssperre = true;
						return false;
					}
			}
			this.konsignationssperre = true;
			Interfaces.IBeleg beleg = this.Artikelposition.Beleg;
			// The document is added to BetroffeneBelege before edit mode is requested, so it is
			// recorded even when the request returns false.
			Konsignationsliste.BetroffeneBelege.Add(beleg);
			return beleg.QueryEditmode(true);
		}

		/// <summary>
		/// Prüft, ob der Abruf einen unzulässigen negativen Lagerbestand verursacht.
		/// </summary>
		public bool ÜberprüfeNegativbestand(IArtikelPosition Pos, ref string Message)
		{
			if (Pos == null)
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Es wurde keine Belegposition zur Überprüfung übergeben."));

			Message = string.Empty;

			decimal mengeVorhanden = this.Abrufmenge;

			// For customer consignment, the target store is overwritten with the default place of
			// the customer consignment store, which changes the position that is passed in.
			if(belegTyp == BelegTyp.Kundenkonsignation)
				Pos.ZielLager = WaWi.Artikel.Lagerverwaltung.LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);

			// The maximum transfer amount is computed towards an incoming invoice for purchase
			// documents and towards a delivery note for all other types.
			decimal mengenbezug = BelegBase.MaxÜberführungsMenge(BelegTyp, (BelegTypen.IsEinkaufbeleg(belegTyp) ? BelegTyp.Rechnung_Eingang : BelegTyp.Lieferschein), TypSchlüssel.None, Pos, false);

			// The check fails when the transferable amount is below the call-off, or when direct
			// delivery cannot cover it for an item with an ID above 1 that has the negative-stock
			// warning set; with Abrufmenge 5 and a transferable amount of 3, the first test
			// already holds.
			if(mengenbezug < mengeVorhanden ||
				(Pos.GetMaxLieferMenge(LieferbarkeitsTyp.Direkt, false, false) < mengeVorhanden && Pos.ArtikelID > 1 && Pos.Artikel.BasisArtikel.Negativbestandwarnung))
			{
				if (Pos.Artikel != null)
				{
					if (Pos.Artikel.BasisArtikel.Negativbestandwarnung)
					{
						// Entries are joined with "#", so a warning and a block for the same item
						// come back as one string.
						if(Message != string.Empty) Message = Message+"#";
						Message = Message + Sprachtools.Translate("Es droht ein negativer Lagerbestand für den Artikel {0}\r\nSollmenge: {1}\r\nMax. Abrufmenge: {2}#",
														Pos.Artikel.Bezeichnung+" ("+Pos.Artikel.Artikelnummer+")",
														Format.Menge( mengeVorhanden ), Format.Menge( mengenbezug ))
							+ Sprachtools.Translate("Warnung: Negativer Lagerbestand");
					}
					// A warning alone still returns true; only items that do not allow negative
					// stock return false.
					if (!Pos.Artikel.BasisArtikel.NegativbestandZulassen)
					{
						if(Message != string.Empty) Message = Message+"#";
						Message = Message + Sprachtools.Translate("Es droht ein negativer Lagerbestand für den Artikel {0}\r\nSollmenge: {1}\r\nMax. Abrufmenge: {2}#",
														Pos.Artikel.Bezeichnung+" ("+Pos.Artikel.Artikelnummer+")",
														Format.Menge( mengeVorhanden ), Format.Menge( mengenbezug ))
							+ Sprachtools.Translate("Sperre: Negativer Lagerbestand");
						return false;
					}
				}
			}
			return true;


		}

		#endregion

	}
}
