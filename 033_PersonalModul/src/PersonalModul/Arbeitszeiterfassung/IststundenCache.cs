/*
 * Memoizes Ist-hour results in a caller-owned list, keyed by employee, date range and full-year
 * flag. Get scans the list linearly; on a miss it appends a new entry and computes its value with
 * the Zeitkonto.Iststunden overload matching the employee's runtime type.
 */
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using PersonalModul.Mitarbeiter;
using PersonalModul.Leiharbeiter;
using System;

namespace PersonalModul.Arbeitszeiterfassung
{
	/// <summary>
	/// Cachedatenklasse für die Übernahme der Ist-Stunden.
	/// </summary>
	class IststundenCache
	{
		IMitarbeiter Mitarbeiter;
		DateTime Bis, Von;
		bool KomplettesJahr;
		float ergebnis;
		private IststundenCache (IMitarbeiter Mitarbeiter, DateTime Von, DateTime Bis, bool KomplettesJahr)
		{
			this.Von = Von;
			this.Bis = Bis;
			this.Mitarbeiter = Mitarbeiter;
			this.KomplettesJahr = KomplettesJahr;
		}
		/// <summary>
		/// Überprüft den Cache nach eventuell bereits verwendeten werten.Wenn keiner vorhanden wird ein neuer angelegt und der Wert ermittelt.
		/// </summary>
		public static float Get(IMitarbeiter Mitarbeiter, DateTime Von, DateTime Bis, bool KomplettesJahr, IststundenCacheArrayList Cache)
		{
			foreach (IststundenCache o in Cache)
			{
				// Employees match by ID and type, not by reference, so another object for the same
				// person still hits.
				if (Von == o.Von && Bis == o.Bis && KomplettesJahr==o.KomplettesJahr && Mitarbeiter.ID == o.Mitarbeiter.ID && Mitarbeiter.MitarbeiterTyp == o.Mitarbeiter.MitarbeiterTyp)
					return o.ergebnis;
			}
			IststundenCache r = new IststundenCache(Mitarbeiter, Von, Bis, KomplettesJahr);
			// Added before computing, so an employee of neither handled type is cached with 0.
			Cache.Add(r);
			if (Mitarbeiter is Personal)
				r.ergebnis = Zeitkonto.Iststunden((Personal)Mitarbeiter, Von, Bis, KomplettesJahr);
			else
				if (Mitarbeiter is PersonalModul.Leiharbeiter.Leiharbeiter)
					r.ergebnis = Zeitkonto.Iststunden((PersonalModul.Leiharbeiter.Leiharbeiter)Mitarbeiter, Von, Bis, KomplettesJahr);
			return r.ergebnis;
		}
	}
}
