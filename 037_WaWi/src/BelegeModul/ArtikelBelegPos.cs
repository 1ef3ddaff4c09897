/*
 * Declares the batch handling modes, with Keine as default, and the Einkauf/Verkauf direction.
 */
namespace BelegeModul
{
	public enum ChargenBehandlung { Keine, Ja, EingabeErzwingen };
	
	public enum EinkaufVerkauf
	{
		Einkauf,
		Verkauf
	};
}
