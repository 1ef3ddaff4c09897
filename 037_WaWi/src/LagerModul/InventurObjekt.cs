using ArtikelModul;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary.Base;

namespace LagerModul
{
	/// <summary>
	/// Repräsentiert einen Suchergebniseintrag von der Inventur
	/// </summary>
	public class InventurObjekt : SuchergebnisObjekt
	{
		/// <summary>
		/// ID of the inventory count the hit comes from.
		/// </summary>
		private int inventurID;
		/// <summary>
		/// Gibt die InventurID zurück
		/// </summary>
		public int InventurID
		{
			get
			{
				return inventurID;
			}
		    set
		    {
		        inventurID = value;
		    }
		}
    
		public InventurObjekt() : base()
		{}
	}
}
