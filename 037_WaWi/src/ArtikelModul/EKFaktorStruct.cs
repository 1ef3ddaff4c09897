/*
 * Holds a unit string, a quantity, the faktorEkzVk factor and the bfaktorVkZuEk flag as plain
 * fields.
 */
namespace ArtikelModul
{
	public struct EKFaktorStruct
	{
		public string Einheit;
		public decimal Menge;
		public decimal faktorEkzVk;
		public bool bfaktorVkZuEk;
	}
}
