/*
 * Holds one technology where an item is used; ToStringArray returns number, name, position and
 * assembly path, omitting both IDs.
 */
namespace PPS.Planung.Arbeitsgänge
{
	class VerwendetInTechnologieEntry
	{
		internal string TechnologieNummer;
		internal string TechnologieBezeichnung;
		internal string Position;
		internal string Baugruppenpfad = "";
		internal int TechnologieID;
		internal int LetzteOberTechnologieID;
		internal string[] ToStringArray()
		{
			return new string[] { TechnologieNummer, TechnologieBezeichnung, Position, Baugruppenpfad };
		}
	}
}
