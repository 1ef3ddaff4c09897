/*
 * Supplies the fixed set of six structure types that count as resources.
 */
using WindowsControlLibrary;
using WindowsControlLibrary.Strukturen;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen
{
	/// <summary>
	/// Zusammenfassung für Ressourcentypen.
	/// </summary>
	public class Ressourcentypen
	{
		public static object[] GetRessourcentypen()
		{
			// Builds a new array on each call, so a caller can change it without affecting other
			// callers.
			return new object[]
			{
				StrukturTyp.Arbeitskraft,
				StrukturTyp.Arbeitskraftgruppe,
				StrukturTyp.Arbeitskraftpool,
				StrukturTyp.Maschine,
				StrukturTyp.Maschinenpool,
				StrukturTyp.Werkzeuge
			};
		}
	}
}
