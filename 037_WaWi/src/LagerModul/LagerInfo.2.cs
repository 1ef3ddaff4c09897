using ArtikelModul;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;

namespace LagerModul
{
	/// <summary>
	/// Eine Zusammenfassung für LagerInfo.
	/// </summary>
	public class LagerInfo
	{
		/// <summary>
		/// Der Lagerbestand.
		/// </summary>
		public decimal Bestand;
		/// <summary>
		/// Die bestellte Menge.
		/// </summary>
		public decimal Bestellt;
		/// <summary>
		/// Die zugesicherte Menge.
		/// </summary>
		public decimal Verfügt;
		/// <summary>
		/// Die minimale Menge.
		/// </summary>
		public decimal Min;
		/// <summary>
		/// Die maximale Menge.
		/// </summary>
		public decimal Max;
		/// <summary>
		/// Die normale Menge.
		/// </summary>
		public decimal Norm;
		/// <summary>
		/// Die reservierte Menge.
		/// </summary>
		public decimal Reserviert;
		/// <summary>
		/// Returned quantity on the purchase side (fpRetoureEK), 0 when null.
		/// </summary>
		public decimal Rückgabe;
		/// <summary>
		/// Taken-back quantity on the sale side (fpRetoureVK), 0 when null.
		/// </summary>
		public decimal Rücknahme;
	}

    /// <summary>
    /// One row per place. LagerID is the warehouse, and LagerName is "warehouse / area".
    /// </summary>
    public class ExtendedLagerInfo : LagerInfo
    {
        public int ArtikelID;
        public int LagerID;
        public string LagerName;
    }

	/// <summary>
	/// Eine Zusammenfassung für LagerInfoMAC.
	/// </summary>
	public class LagerInfoMAC : LagerInfo
	{
		/// <summary>
		/// Der hypothetische Lagerbestand.
		/// </summary>
		public decimal BestandHypothetisch;
	}
}
