/*
 * Caches three time-account figures (actual hours, target hours and absence hours) per employee
 * and date range, in lists the caller supplies. Each Get scans its list linearly for an entry with
 * equal bounds, flags, ID and employee type. On a miss it appends a new entry, fills its result
 * from Arbeitszeiterfassung.Zeitkonto according to the employee's runtime class, and returns it.
 * Entries are never removed, so the caller decides how long a list lives.
 */
using System;
using System.Collections;
using PersonalModul;

namespace PersonalModul
{
	class IststundenCache
	{
		DateTime Von;
		DateTime Bis;
		IMitarbeiter Mitarbeiter;
		bool KomplettesJahr;
		float ergebnis;

		private IststundenCache(IMitarbeiter mitarbeiter,DateTime von,DateTime bis,bool komplettesJahr)
		{
			Von=von;
			Bis=bis;
			Mitarbeiter=mitarbeiter;
			KomplettesJahr=komplettesJahr;
		}

		/// <summary>
		/// Matching compares ID and MitarbeiterTyp rather than object identity, so two distinct
		/// IMitarbeiter instances for the same employee share one cached value.
		/// </summary>
		public static float Get(IMitarbeiter mitarbeiter,DateTime von,DateTime bis,bool komplettesJahr,IststundenCacheArrayList cache)
		{
			foreach(IststundenCache Member in cache)
			{
				if(von==Member.Von && bis==Member.Bis && komplettesJahr==Member.KomplettesJahr
					&& mitarbeiter.ID==Member.Mitarbeiter.ID && mitarbeiter.MitarbeiterTyp==Member.Mitarbeiter.MitarbeiterTyp )
					return Member.ergebnis;
			}
			IststundenCache newInstance=new IststundenCache(mitarbeiter,von,bis,komplettesJahr);
			cache.Add(newInstance);
			// An employee that is neither Personal nor Leiharbeiter keeps the default 0, and that
			// 0 stays cached.
			if(mitarbeiter is Personal)
				newInstance.ergebnis=Arbeitszeiterfassung.Zeitkonto.Iststunden((Personal)mitarbeiter,von,bis,komplettesJahr);
			else if(mitarbeiter is Leiharbeiter)
				newInstance.ergebnis=Arbeitszeiterfassung.Zeitkonto.Iststunden((Leiharbeiter)mitarbeiter,von,bis,komplettesJahr);
			return newInstance.ergebnis;
		}
	}

	class SollstundenCache
	{
		DateTime Von;
		DateTime Bis;
		IMitarbeiter Mitarbeiter;
		decimal ergebnis;

		private SollstundenCache(IMitarbeiter mitarbeiter,DateTime von,DateTime bis)
		{
			Von=von;
			Bis=bis;
			Mitarbeiter=mitarbeiter;
		}

		/// <summary>
		/// Same lookup scheme as IststundenCache.Get, keyed without a year flag and returning
		/// decimal instead of float.
		/// </summary>
		public static decimal Get(IMitarbeiter mitarbeiter,DateTime von,DateTime bis,SollstundenCacheArrayList cache)
		{
			foreach(SollstundenCache Member in cache)
			{
				if(von==Member.Von && bis==Member.Bis
					&& mitarbeiter.ID==Member.Mitarbeiter.ID && mitarbeiter.MitarbeiterTyp==Member.Mitarbeiter.MitarbeiterTyp)
					return Member.ergebnis;
			}
			SollstundenCache newInstance=new SollstundenCache(mitarbeiter,von,bis);
			cache.Add(newInstance);
			if(mitarbeiter is Personal)
				newInstance.ergebnis=Arbeitszeiterfassung.Zeitkonto.Sollstunden((Personal)mitarbeiter,von,bis);
			else if(mitarbeiter is Leiharbeiter)
				newInstance.ergebnis=Arbeitszeiterfassung.Zeitkonto.Sollstunden((Leiharbeiter)mitarbeiter,von,bis);
			return newInstance.ergebnis;
		}
	}

	class FehlzeitenCache
	{
		DateTime Von;
		DateTime Bis;
		IMitarbeiter Mitarbeiter;
		bool MitÜberstunden;
		float ergebnis;

		private FehlzeitenCache(IMitarbeiter mitarbeiter,DateTime von,DateTime bis,bool mitÜberstunden)
		{
			Von=von;
			Bis=bis;
			Mitarbeiter=mitarbeiter;
			MitÜberstunden=mitÜberstunden;
		}

		public static float Get(IMitarbeiter mitarbeiter,DateTime von,DateTime bis,bool mitÜberstunden,FehlzeitenCacheArrayList cache)
		{
			foreach(FehlzeitenCache Member in cache)
			{
				if(von==Member.Von && bis==Member.Bis && mitÜberstunden==Member.MitÜberstunden
					&& mitarbeiter.ID==Member.Mitarbeiter.ID && mitarbeiter.MitarbeiterTyp==Member.Mitarbeiter.MitarbeiterTyp )
					return Member.ergebnis;
			}
			FehlzeitenCache newInstance=new FehlzeitenCache(mitarbeiter,von,bis,mitÜberstunden);
			cache.Add(newInstance);
			// Only Personal gets a computed value, so a Leiharbeiter yields and caches 0 for every
			// range.
			if(mitarbeiter is Personal)
				newInstance.ergebnis=Arbeitszeiterfassung.Zeitkonto.Fehlzeiten((Personal)mitarbeiter,von,bis,mitÜberstunden);
			return newInstance.ergebnis;
		}
	}

	/// <summary>
	/// The three list types add nothing to ArrayList; as distinct types they stop one cache's list
	/// being passed to another Get, whose foreach casts every element to its own cache type.
	/// </summary>
	class FehlzeitenCacheArrayList:ArrayList
	{
		public FehlzeitenCacheArrayList():base()
		{
		}
	}

	class SollstundenCacheArrayList:ArrayList
	{
		public SollstundenCacheArrayList():base()
		{
		}
	}

	class IststundenCacheArrayList:ArrayList
	{
		public IststundenCacheArrayList():base()
		{
		}
	}
}
