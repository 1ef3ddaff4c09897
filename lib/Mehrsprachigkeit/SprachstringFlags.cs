using System;

namespace Mehrsprachigkeit
{
	/// <summary>
	/// Bits der Spalte stringkey.Version, die die Sprachverwaltung anzeigt (SprachModul: Kästchen unter dem Schlüssel).
	/// RuntimeModifiable = 1 (SprachModul prüft "Version &amp; 1" für dasselbe Kästchen) und Inactive = 256
	/// (SprachSuchPanel zeigt inaktive Zeilen mit "Version &amp; 256") folgen aus dem Code; die übrigen nehmen
	/// in ihrer Reihenfolge die freien Bits dazwischen.
	/// </summary>
	[Flags]
	public enum SprachstringFlags
	{
		RuntimeModifiable = 1,
		DontTranslate = 2,
		SpecialControl = 4,
		Protected = 8,
		SprachCloneOnly = 16,
		Inactive = 256
	}
}
