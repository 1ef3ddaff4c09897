/*
 * Declares the ABC classification values; ND is first, so it is the default value 0.
 */
namespace ArtikelModul.Auswertung
{
	public enum ABCKennzahlen
	{
		ND,
		A,
		B,
		C
	}
}
