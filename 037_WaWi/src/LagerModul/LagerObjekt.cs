using WindowsControlLibrary.Benutzerverwaltung;
using ArtikelModul;
using BelegeModul;
using DatabaseLibrary;

namespace LagerModul
{
	/// <summary>
	/// Repräsentiert einen Suchergebniseintrag vom Lager
	/// </summary>
	public class LagerObjekt : SuchergebnisObjekt
	{
		/// <summary>
		/// ID of the single stock object; the property is named LagerObjektID.
		/// </summary>
		private int lagerEinzelObjektID;
		/// <summary>
		/// Gibt die LagerObjektID zurück
		/// </summary>
		public int LagerObjektID
		{
			get
			{
				return lagerEinzelObjektID;
			}
		    set
		    {
		        lagerEinzelObjektID = value;
		    }
		}
	    
		/// <summary>
		/// Purchase price of this stock object.
		/// </summary>
		private decimal ekp;
		/// <summary>
		/// Der EK-Preis
		/// </summary>
		public decimal EKP
		{
			get
			{
				return ekp;
			}
			set
			{
                ekp = value;
			}
		}
            
		public LagerObjekt() : base()
		{
		}
	}
}
