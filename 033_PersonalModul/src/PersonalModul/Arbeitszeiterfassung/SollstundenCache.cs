using DatabaseLibrary;
using WindowsControlLibrary.Base;
using PersonalModul.Mitarbeiter;
using PersonalModul.Leiharbeiter;
using System;

namespace PersonalModul.Arbeitszeiterfassung
{
	/// <summary>
	/// Cachedatenklasse für die Ermittlung der Soll-Stunden bei Personal
	/// </summary>
	class SollstundenCache
	{
		IMitarbeiter Mitarbeiter;
		DateTime Bis;
		DateTime Von;
		decimal ergebnis;
		private SollstundenCache(IMitarbeiter Mitarbeiter, DateTime Von, DateTime Bis)
		{
			this.Von = Von;
			this.Bis = Bis;
			this.Mitarbeiter = Mitarbeiter;
		}
		/// <summary>
		/// Überprüft den Cache nach eventuell bereits verwendeten werten.Wenn keiner vorhanden wird ein neuer angelegt und der Wert ermittelt.
		/// </summary>
		public static decimal Get(IMitarbeiter Mitarbeiter, DateTime Von, DateTime Bis, SollstundenCacheArrayList Cache)
		{
			// Linear search; both the ID and the MitarbeiterTyp must agree, so equal IDs of
			// different worker types are kept apart.
			foreach (SollstundenCache o in Cache)
			{
				if (Von == o.Von && Bis == o.Bis && Mitarbeiter.ID == o.Mitarbeiter.ID && Mitarbeiter.MitarbeiterTyp == o.Mitarbeiter.MitarbeiterTyp)
					return o.ergebnis;
			}
			// Added before calculation; for any type other than Personal or Leiharbeiter the
			// stored 0 is returned from then on.
			SollstundenCache r = new SollstundenCache(Mitarbeiter, Von, Bis);
			Cache.Add(r);
			if (Mitarbeiter is Personal)
				r.ergebnis = Zeitkonto.Sollstunden((Personal)Mitarbeiter, Von, Bis);
			else
				if (Mitarbeiter is PersonalModul.Leiharbeiter.Leiharbeiter)
					r.ergebnis = Zeitkonto.Sollstunden((PersonalModul.Leiharbeiter.Leiharbeiter)Mitarbeiter, Von, Bis);
			return r.ergebnis;
		}
	}
}
