/*
 * Twenty-one members numbered 0 to 20 without gaps, so every value in that range names exactly one
 * member.
 */
namespace Benutzerimport.Base
{
	public enum CoTypen
	{
		KLAMMER_AUF=0,
		INDEX=1,
		OPERATOR=2,
		ANFÜHRUNGSZEICHEN=3,
		KLAMMER_ZU=4,
		FELD=5, 
		ART=6,
		VERKNÜPFUNG=7,
		DATEINAME=8,
		PFAD=9,
		DATEIENDUNG=10,
		ZEILENUMMER=11,
		UMBRUCH=12,
		VERGLEICH=13,
		DEK_INK = 14,
		RECHENSYNTAX	= 15,
		TRUEFALSE = 16,
		RÜCKGABEWERT = 17,
		KOMMA1 = 18,
		KOMMA2 = 19,
		KOMMA3 = 20


	}
}
