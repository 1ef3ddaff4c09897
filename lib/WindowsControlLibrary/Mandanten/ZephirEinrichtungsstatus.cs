using System;

namespace WindowsControlLibrary.Mandanten
{
	/// <summary>
	/// Die Einrichtungsschritte, die beim Mandanten noch offen sind: je ein Bit in mandant.Einrichtungsstatus
	/// (<see cref="Mandant.Einrichtungsstatus"/>); ein abgeschlossener Schritt löscht sein Bit, 0 heißt
	/// alles eingerichtet. nichtAuswählbar ist kein Schritt, sondern meldet ausstehende Datenbankwartungen.
	/// </summary>
	[Flags]
	public enum ZephirEinrichtungsstatus
	{
		zephir = 0x0001,
		finanzbuchhaltung = 0x0002,
		dokumente = 0x0004,
		mandantendaten = 0x0008,
		warenwirtschaft = 0x0010,
		nummernkreise = 0x0020,
		personalwesen = 0x0040,
		produktion = 0x0080,
		lizenzen = 0x0100,
		nichtAuswählbar = 0x40000000
	}
}
