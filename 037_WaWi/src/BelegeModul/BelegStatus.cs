/*
 * Each status is a distinct bit from 1 up to 1024, so any set of them combines into one value. No
 * member is 0, so a value with no flag set prints as "0".
 */
using System;

namespace BelegeModul
{
	[Flags()]
	public enum BelegStatus
	{
		DirektLieferbar = 0b0000_0001,
		IndirektLieferbar = 0b0000_0010,
		Fällig = 0b0000_0100,
		Liefererinnerung = 0b0000_1000,
		Auftragsbestätigung = 0b0001_0000,
		Bestellbestätigung = 0b0010_0000,
		Angebotswiedervorlage = 0b0100_0000,
		AngebotGültig = 0b1000_0000,
		PreisanfrageGültig = 0b0001_0000_0000,
		Preisanfragewiedervorlage = 0b0010_0000_0000,
		AblaufterminÜberschritten = 0b0100_0000_0000,
	}
}
