/*
 * Groups one or more inventory variant entries into a single count-list position. The constructor
 * seeds it from one entry, and AddIV merges further entries into it. Descriptive fields such as
 * variant, storage place and customer are read from the first entry only. Actual quantity is
 * summed over all entries, while the target quantity is accumulated when entries are added. Some
 * setters write to every grouped entry, and others only to the first.
 */
using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.LaufendeNummern;

namespace WaWi.Artikel.Inventur
{
	/// <summary>
	/// Festgelegter Positionstag innerhalb einer Zählliste.
	/// </summary>
	public class ZähllistenPositionsTag
	{		
		private User user;
		private DB_Connection db_Conn;
		private bool cnVerw;
		private bool snVerw;
		private bool znVerw;
		private decimal istmenge;
		private decimal istwert;
		private decimal preisPro;
		private decimal sollmenge;
		private decimal sollwert;
		private List<InventurVariante> listIV = new List<InventurVariante>();
		private string vkeinheit  = string.Empty;

		/// <summary>
		/// Stellt einen einzelnen Tag aus der AnzahlformularInventur dar.
		/// </summary>
		/// <param name="IV"></param>
		public ZähllistenPositionsTag(InventurVariante IV)
		{
			this.user = IV.user;			
			this.db_Conn = this.user.Datenbankverbindung;			
			// The entry must be in the list before the Seriennummer, Chargennummer and
			// Zeichnungsnummer setters below run, because they write through listIV[0]. Those
			// lines only copy the entry's own values back onto itself.
			this.listIV.Add(IV);
			this.istwert = IV.IstWert;
			this.istmenge = IV.IstMenge;
			this.sollwert = IV.SollWert;
			this.sollmenge = IV.SollMenge;
			this.vkeinheit = IV.VKEinheit;
			this.snVerw = IV.SeriennrVerw;
			this.cnVerw = IV.ChargennrVerw;
			this.znVerw = IV.ZeichnungsnrVerw;
			this.Seriennummer = IV.Seriennummer;
			this.Chargennummer = IV.Chargennummer;
			this.Zeichnungsnummer = IV.Zeichnungsnummer;
			this.preisPro = IV.PreisPro;

		}

		public List<InventurVariante> IVs
		{
			get{return this.listIV;}
		}

		public int VariantenID
		{
			// The constructor always adds one entry, so listIV[0] exists for every instance, and
			// all properties that read it describe the first entry added.
			get{return this.listIV[0].VariantenID;}
		}

		public int LagerplatzID
		{
			get{return this.listIV[0].LagerplatzID;}
		}

		public LagerPlatz Lagerplatz
		{
			get{return LagerManager.GetLagerPlatz(this.LagerplatzID);}
		}

		public decimal IstMenge
		{
			get
			{
				// Sums over all grouped entries, so entries with IstMenge 2 and 3 give 5.
				decimal wert = 0;
				foreach(InventurVariante IV in this.listIV)
				{
					wert += IV.IstMenge;
				}
				return wert;
			}
			set
			{
				this.istmenge = value;
			}
		}

		public decimal IstWert
		{
			get{return this.istwert;}
			set
			{
				// The same value is written to every grouped entry, replacing each entry's own
				// IstWert.
				foreach(InventurVariante IV in this.listIV)
				{
					IV.IstWert = value;
				}
				this.istwert = value;
			}
		}

		public bool ChargenNrVerw
		{
			get{return this.cnVerw;}
		}

		public bool Lagerplatzverwaltung
		{
			get
			{
				string test = this.db_Conn.gettext("SELECT bLagerplatzfuehrung FROM basisartikel b JOIN varianten v ON v.BasisArtikelID=b.BasisArtikelID WHERE v.VariantenID=" + this.VariantenID.ToString());
				// A missing row or an empty value counts as no storage-place tracking, and only
				// the text "1" counts as enabled.
				if(string.IsNullOrEmpty(test))
					return false;
				else
					return test == "1";
			}
		}
		
		public bool SerienNrVerw
		{
			get{return this.snVerw;}
		}

		public bool ZeichnungsNrVerw
		{
			get{return this.znVerw;}
		}

		public decimal Menge
		{
			// Starts with the first entry's SollMenge and grows in AddIV. A first entry with 4
			// followed by an added entry with 6 gives 10.
			get{return this.sollmenge;}
		}

		public decimal PreisPro
		{
			get{return preisPro;}			
		}

		public decimal SollWert
		{
			get{return this.sollwert;}
		}

		public int IVCount
		{
			get{return this.listIV.Count;}
		}

		public int KundenID
		{
			get{return this.listIV[0].KundenID;}
		}

		public string KundenBezeichnung
		{
			get{return this.listIV[0].KundenBezeichnung;}
		}

		public int LagerbereichID
		{
			get{return this.listIV[0].LagerBereichID;}
		}

		public string LagerbereichBezeichnung
		{
			get{return this.listIV[0].LagerBereichBezeichnung;}
		}

		public string LagerbereichNummer
		{
			get{return this.listIV[0].LagerBereichNummer;}
		}
		
		public string LagerBezeichnung
		{
			get{return this.listIV[0].LagerOrtBezeichnung;}
		}

		public string LagerNummer
		{
			get{return this.listIV[0].LagerOrtNummer;}
		}

		public string LagerPlatzBezeichnung
		{
			get{return this.listIV[0].LagerPlatzBezeichnung;}
		}

		public int LagerplatzNummer
		{
			get{return this.listIV[0].LagerplatzNummer;}
		}

		public string Chargennummer
		{
			get{return this.listIV[0].Chargennummer;}
			set
			{
				// Unlike Seriennummer and Zeichnungsnummer, which change only the first entry, the
				// charge number is set on every grouped entry.
				foreach(InventurVariante IV in this.listIV)
				{
					IV.Chargennummer = value;
				}
			}
		}

		public string Seriennummer
		{
			get{return this.listIV[0].Seriennummer;}
			set{this.listIV[0].Seriennummer = value;}
		}

		public string VarBezeichnung
		{
			get{return this.listIV[0].VarBezeichnung;}
		}

		public string VarBezeichnung2
		{
			get{return this.listIV[0].VarBezeichnung2;}
		}

		public string VariantenNummer
		{
			get{return this.listIV[0].VariantenNummer;}
		}

		public string VKEinheit
		{
			get{return this.vkeinheit == null? "" : this.vkeinheit;}
		}

		public string Zeichnungsnummer
		{
			get{return this.listIV[0].Zeichnungsnummer;}
			set{this.listIV[0].Zeichnungsnummer = value;}
		}
		public string ZeichnungsnummerArtikel
		{
			get{return this.listIV[0].ZeichnungsnummerArtikel;}
			set{this.listIV[0].ZeichnungsnummerArtikel = value;}
		}
		
		//Methoden
		public void AddIV(InventurVariante IV)
		{
			// Entries marked as deleted are ignored completely and change neither the list nor the
			// totals.
			if(!IV.gelöscht)
			{
				this.listIV.Add(IV);
				this.istmenge += IV.IstMenge;
				this.sollmenge += IV.SollMenge;
			}
		}

		public override bool Equals(object Obj)
		{
			var IZtag = Obj as ZähllistenPositionsTag;
			if (IZtag == null)
				return base.Equals(Obj);
			else
				return this.IVs[0].uid == IZtag.IVs[0].uid;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}


	}
}
