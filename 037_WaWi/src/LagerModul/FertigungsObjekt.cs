using ArtikelModul;
using BelegeModul;

namespace LagerModul
{
	/// <summary>
	/// Repräsentiert einen Suchergebniseintrag von der Eigenaufbereitung
	/// </summary>
	public class FertigungsObjekt : SuchergebnisObjekt
	{
		/// <summary>
		/// ID of the production order the hit comes from.
		/// </summary>
		public int FEAuftragID;
    
		public FertigungsObjekt() : base()
		{ }
	}
}
