using DatabaseLibrary;
using WindowsControlLibrary.Base;
using PersonalModul.Mitarbeiter;
using PersonalModul.Leiharbeiter;
using System;

namespace PersonalModul.Arbeitszeiterfassung
{
	/// <summary>
	/// Cachedatenklasse für die Ermittlung der Fehlzeiten.
	/// </summary>
	class FehlzeitenCache
	{
		IMitarbeiter Mitarbeiter;
		DateTime Bis;
		DateTime Von;
		bool MitÜberstunden;
		float ergebnis;
		private FehlzeitenCache(IMitarbeiter Mitarbeiter, DateTime Von, DateTime Bis, bool MitÜberstunden)
		{
			this.Von = Von;
			this.Bis = Bis;
			this.Mitarbeiter = Mitarbeiter;
			this.MitÜberstunden = MitÜberstunden;
		}
		/// <summary>
		/// Überprüft den Cache nach eventuell bereits verwendeten werten.Wenn keiner vorhanden wird ein neuer angelegt und der Wert ermittelt.
		/// </summary>
		public static float Get(IMitarbeiter Mitarbeiter, DateTime Von, DateTime Bis, bool MitÜberstunden, FehlzeitenCacheArrayList Cache)
		{
			// The flag MitÜberstunden is part of the key, so the same period with and without
			// overtime is held as two entries.
			foreach (FehlzeitenCache o in Cache)
			{
				if (Von == o.Von && Bis == o.Bis && MitÜberstunden == o.MitÜberstunden && Mitarbeiter.ID == o.Mitarbeiter.ID && Mitarbeiter.MitarbeiterTyp == o.Mitarbeiter.MitarbeiterTyp)
					return o.ergebnis;
			}
			FehlzeitenCache r = new FehlzeitenCache(Mitarbeiter, Von, Bis, MitÜberstunden);
			Cache.Add(r);
			// Only Personal is calculated; for every other worker type the result stays 0, and
			// that 0 is cached.
			if (Mitarbeiter is Personal)
				r.ergebnis = Zeitkonto.Fehlzeiten((Personal)Mitarbeiter, Von, Bis, MitÜberstunden);
			return r.ergebnis;
		}
	}
}
