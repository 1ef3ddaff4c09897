/*
 * Untyped list of FehlzeitenCache entries; FehlzeitenCache.Get scans it and appends misses.
 */
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using PersonalModul.Mitarbeiter;
using PersonalModul.Leiharbeiter;
using System.Collections;

namespace PersonalModul.Arbeitszeiterfassung
{
	class FehlzeitenCacheArrayList : ArrayList
	{
	}
}
