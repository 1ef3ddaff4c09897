using WindowsControlLibrary.Benutzerverwaltung;
using ArtikelModul;
using BelegeModul;
using DatabaseLibrary;

namespace LagerModul
{
	/// <summary>
	/// Repräsentiert einen Suchergebniseintrag von einem zuzugsfähigen Hauptbeleg
	/// </summary>
	public class HauptBelegObjekt : SuchergebnisObjekt
	{
		/// <summary>
		/// ID of the main document the hit comes from.
		/// </summary>
		private int belegID;
		/// <summary>
		/// Gibt die BelegID zurück
		/// </summary>
		public int BelegID
		{
			get
			{
				return belegID;
			}
		    set
		    {
		        belegID = value;
		    }
		}

		public HauptBelegObjekt()
		{ }
        
	}
}
