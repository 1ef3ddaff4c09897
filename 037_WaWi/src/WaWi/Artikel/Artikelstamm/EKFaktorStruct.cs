/*
 * Holds the fields of one purchase factor: quantity, unit, factor and direction flag.
 */
namespace WaWi.Artikel.Artikelstamm {

	public struct EKFaktorStruct{
		public string Einheit;
		public decimal Menge;
		public decimal faktorEkzVk;
		/// <summary>
		/// When true, the factor is inverted for calculation.
		/// </summary>
		public bool bfaktorVkZuEk;
	}
}
