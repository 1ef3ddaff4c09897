/*
 * Two independent two-member enums, where Kunde and GleichAufteilen are the zero defaults.
 */
namespace KundenModul.ProvisionsgruppenModul.VertreterControls
{
	public enum AnzeigeTyp
	{
		Kunde, Verkaufsgebiet
	}

	public enum AnteilZuordnung
	{
		GleichAufteilen
			, ManuellZuordnen
	}
}
