/*
 * Builds per-month time figures from fixed net actual times, machine time records and planning
 * assignments, keyed by the first local day of each month. The constructor works in a fixed order:
 * fixed net actual times fill the net actual fields and set their flags, then assignments marked
 * as Eigenleistung add planned gross and net seconds per month, both in total and up to now.
 * Machine records then add gross actual seconds up to now, and a final pass computes net-to-gross
 * ratios and derives net actual time from them where no fixed value exists. Along the way it
 * tracks the overall plan and record spans in UTC and the first and last month touched.
 */
using System;
using System.Collections.Generic;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;

public class LEFzeitenObjektSortedList : SortedList<DateTime, LEFzeitenObjekt>
{
	/// <summary>
	/// The From values start at MaxValue and the Until values at MinValue so the first comparison
	/// replaces them; without matching input they keep these sentinels.
	/// </summary>
	private DateTime planBisUTC = DateTime.MinValue;

	private DateTime planVonUTC = DateTime.MaxValue;

	private DateTime erfassungBisUTC = DateTime.MinValue;

	private DateTime erfassungVonUTC = DateTime.MaxValue;

	private DateTime letzterMonat = DateTime.MinValue;

	private DateTime ersterMonat = DateTime.MaxValue;

	/// <summary>
	/// Set from the first assignment whose NettoMinutenLautAG is positive for the setup side; once
	/// non-zero it is never changed.
	/// </summary>
	private uint sollNettoSekLautAGrüst;

	private uint sollNettoSekLautAGbearb;

	private bool läuft;

	public DateTime PlanBisUTC => planBisUTC;

	public DateTime PlanVonUTC => planVonUTC;

	public DateTime ErfassungBisUTC => erfassungBisUTC;

	public DateTime ErfassungVonUTC => erfassungVonUTC;

	public DateTime LetzterMonat => letzterMonat;

	public DateTime ErsterMonat => ersterMonat;

	public uint SollNettoSekLautAGrüst => sollNettoSekLautAGrüst;

	public uint SollNettoSekLautAGbearb => sollNettoSekLautAGbearb;

	public bool Läuft => läuft;

	public LEFzeitenObjektSortedList(IList<LEFmaschZeiterfassung> maschZeiterfassungen, IList<LEFnettoIstZeit> festNettoIst, IList<LEFzuordnung> zuordnungen)
	{
		// Current time comes from the database connection and is converted to UTC to compare with
		// the UTC start and end times.
		DateTime jetzt = User.Current.Datenbankverbindung.GetDateTime();
		DateTime jetztUTC = jetzt.ToUniversalTime();
		foreach (LEFnettoIstZeit item in festNettoIst)
		{
			if (!item.Gelöscht)
			{
				// Monat is a first day of the month, so it matches the keys built by the later
				// loops.
				if (!TryGetValue(item.Monat, out var zeitenObjekt))
				{
					zeitenObjekt = new LEFzeitenObjekt();
					Add(item.Monat, zeitenObjekt);
				}
				// Only Durchlauf goes to the Bearb fields; every other type is counted in the Rüst
				// fields, and a later entry for the same month and side overwrites an earlier one.
				if (item.Bearbeitungstyp == Bearbeitungstyp.Durchlauf)
				{
					zeitenObjekt.IstNettoSekBearb = item.IstNettoZeitSekunden;
					zeitenObjekt.FesteIstNettoZeitBearb = true;
				}
				else
				{
					zeitenObjekt.IstNettoSekRüst = item.IstNettoZeitSekunden;
					zeitenObjekt.FesteIstNettoZeitRüst = true;
				}
			}
		}
		foreach (LEFzuordnung zuordnung in zuordnungen)
		{
			// Assignments that are not Eigenleistung add nothing to plan spans, months or planned
			// times.
			if (!zuordnung.IsEigenleistung)
			{
				continue;
			}
			if (planBisUTC < zuordnung.EndeZeitUTC)
			{
				planBisUTC = zuordnung.EndeZeitUTC;
			}
			if (planVonUTC > zuordnung.StartZeitUTC)
			{
				planVonUTC = zuordnung.StartZeitUTC;
			}
			// Month limits are taken in local time and then converted to UTC, so a month runs from
			// local midnight on the 1st to local midnight on the next 1st.
			DateTime vonMonat = zuordnung.StartZeitUTC.ToLocalTime().Date;
			vonMonat = vonMonat.AddDays(1 - vonMonat.Day);
			DateTime bisMonat = zuordnung.EndeZeitUTC.ToLocalTime().Date;
			bisMonat = bisMonat.AddDays(1 - bisMonat.Day);
			if (ersterMonat > vonMonat)
			{
				ersterMonat = vonMonat;
			}
			if (letzterMonat < bisMonat)
			{
				letzterMonat = bisMonat;
			}
			DateTime naechsterMonat = DateTime.MinValue;
			// Visits each month from the start month to the end month inclusive; an assignment
			// starting in one month and ending two months later touches three months.
			for (DateTime monat = vonMonat; monat <= bisMonat; monat = naechsterMonat)
			{
				DateTime monatStartUTC = monat.ToUniversalTime();
				naechsterMonat = monat.AddMonths(1);
				DateTime monatEndeUTC = naechsterMonat.ToUniversalTime();
				if (!TryGetValue(monat, out var zeitenObjekt))
				{
					zeitenObjekt = new LEFzeitenObjekt();
					Add(monat, zeitenObjekt);
				}
				// Minutes inside the month window, negative results clamped to zero, then
				// converted to seconds.
				uint bruttoSek = (uint)(60 * Math.Max(0, zuordnung.BruttoMinutenVonBis(monatStartUTC, monatEndeUTC)));
				uint nettoSek = (uint)(60 * Math.Max(0, zuordnung.NettoMinutenVonBis(monatStartUTC, monatEndeUTC)));
				if (zuordnung.BearbTyp == Bearbeitungstyp.Durchlauf)
				{
					// For the month containing now, or a later one, of an assignment still running
					// after now, only the window from month start to now counts; otherwise the
					// whole month share counts toward the up-to-now sums.
					if (monatEndeUTC >= jetztUTC && zuordnung.EndeZeitUTC > jetztUTC)
					{
						zeitenObjekt.SollBruttoSekBearbBisJetzt += (uint)(60 * Math.Max(0, zuordnung.BruttoMinutenVonBis(monatStartUTC, jetztUTC)));
						zeitenObjekt.SollNettoSekBearbBisJetzt += (uint)(60 * Math.Max(0, zuordnung.NettoMinutenVonBis(monatStartUTC, jetztUTC)));
					}
					else
					{
						zeitenObjekt.SollBruttoSekBearbBisJetzt += bruttoSek;
						zeitenObjekt.SollNettoSekBearbBisJetzt += nettoSek;
					}
					zeitenObjekt.SollBruttoSekBearb += bruttoSek;
					zeitenObjekt.SollNettoSekBearb += nettoSek;
					// Only the first non-zero value counts; later assignments and months leave it
					// unchanged.
					if (sollNettoSekLautAGbearb == 0)
					{
						sollNettoSekLautAGbearb += (uint)(60 * Math.Max(0, zuordnung.NettoMinutenLautAG));
					}
				}
				else
				{
					if (monatEndeUTC >= jetztUTC && zuordnung.EndeZeitUTC > jetztUTC)
					{
						zeitenObjekt.SollBruttoSekRüstBisJetzt += (uint)(60 * Math.Max(0, zuordnung.BruttoMinutenVonBis(monatStartUTC, jetztUTC)));
						zeitenObjekt.SollNettoSekRüstBisJetzt += (uint)(60 * Math.Max(0, zuordnung.NettoMinutenVonBis(monatStartUTC, jetztUTC)));
					}
					else
					{
						zeitenObjekt.SollBruttoSekRüstBisJetzt += bruttoSek;
						zeitenObjekt.SollNettoSekRüstBisJetzt += nettoSek;
					}
					zeitenObjekt.SollBruttoSekRüst += bruttoSek;
					zeitenObjekt.SollNettoSekRüst += nettoSek;
					if (sollNettoSekLautAGrüst == 0)
					{
						sollNettoSekLautAGrüst += (uint)(60 * Math.Max(0, zuordnung.NettoMinutenLautAG));
					}
				}
			}
		}
		// Machine records are not filtered; each one adds to spans, months and gross actual time.
		foreach (LEFmaschZeiterfassung maschZeiterfassung in maschZeiterfassungen)
		{
			if (erfassungBisUTC < maschZeiterfassung.EndeZeitUTC)
			{
				erfassungBisUTC = maschZeiterfassung.EndeZeitUTC;
			}
			if (erfassungVonUTC > maschZeiterfassung.StartZeitUTC)
			{
				erfassungVonUTC = maschZeiterfassung.StartZeitUTC;
			}
			DateTime vonMonat = maschZeiterfassung.StartZeitUTC.ToLocalTime().Date;
			vonMonat = vonMonat.AddDays(1 - vonMonat.Day);
			DateTime bisMonat = maschZeiterfassung.EndeZeitUTC.ToLocalTime().Date;
			bisMonat = bisMonat.AddDays(1 - bisMonat.Day);
			if (ersterMonat > vonMonat)
			{
				ersterMonat = vonMonat;
			}
			if (letzterMonat < bisMonat)
			{
				letzterMonat = bisMonat;
			}
			for (DateTime monat = vonMonat; monat <= bisMonat; monat = monat.AddMonths(1))
			{
				DateTime monatStartUTC = monat.ToUniversalTime();
				DateTime naechsterMonat = monat.AddMonths(1);
				DateTime monatEndeUTC = naechsterMonat.ToUniversalTime();
				if (!TryGetValue(monat, out var zeitenObjekt))
				{
					zeitenObjekt = new LEFzeitenObjekt();
					Add(monat, zeitenObjekt);
				}
				if (maschZeiterfassung.Bearbeitungstyp == Bearbeitungstyp.Durchlauf)
				{
					// The window ends at now for the current and later months, so only time
					// recorded up to now is counted.
					zeitenObjekt.IstBruttoSekBearb += maschZeiterfassung.SekundenVonBis(monatStartUTC, (monatEndeUTC >= jetztUTC) ? jetztUTC : monatEndeUTC, laufendeBegrenzen: false);
				}
				else
				{
					zeitenObjekt.IstBruttoSekRüst += maschZeiterfassung.SekundenVonBis(monatStartUTC, (monatEndeUTC >= jetztUTC) ? jetztUTC : monatEndeUTC, laufendeBegrenzen: false);
				}
			}
		}
		// Runs after all sums are complete, so the ratios see every assignment.
		foreach (LEFzeitenObjekt zeitenObjekt in Values)
		{
			if (zeitenObjekt.SollBruttoSekBearb > 0)
			{
				// Ratios stay at their default 1.0 where the gross sum is zero, avoiding a
				// division by zero.
				zeitenObjekt.VerhältnisBearbSoll = zeitenObjekt.SollNettoSekBearb / (double)zeitenObjekt.SollBruttoSekBearb;
			}
			if (zeitenObjekt.SollBruttoSekBearbBisJetzt > 0)
			{
				zeitenObjekt.VerhältnisBearbSollBisJetzt = zeitenObjekt.SollNettoSekBearbBisJetzt / (double)zeitenObjekt.SollBruttoSekBearbBisJetzt;
			}
			if (!zeitenObjekt.FesteIstNettoZeitBearb)
			{
				// Uses the up-to-now ratio: 3600 of 4800 planned seconds gives 0.75, so 2000 gross
				// actual seconds become 1500 net, with the cast truncating fractions.
				zeitenObjekt.IstNettoSekBearb = (uint)(zeitenObjekt.IstBruttoSekBearb * zeitenObjekt.VerhältnisBearbSollBisJetzt);
			}
			if (zeitenObjekt.SollBruttoSekRüst > 0)
			{
				zeitenObjekt.VerhältnisRüstSoll = zeitenObjekt.SollNettoSekRüst / (double)zeitenObjekt.SollBruttoSekRüst;
			}
			if (zeitenObjekt.SollBruttoSekRüstBisJetzt > 0)
			{
				zeitenObjekt.VerhältnisRüstSollBisJetzt = zeitenObjekt.SollNettoSekRüstBisJetzt / (double)zeitenObjekt.SollBruttoSekRüstBisJetzt;
			}
			if (!zeitenObjekt.FesteIstNettoZeitRüst)
			{
				zeitenObjekt.IstNettoSekRüst = (uint)(zeitenObjekt.IstBruttoSekRüst * zeitenObjekt.VerhältnisRüstSollBisJetzt);
			}
		}
	}
}

/// <summary>
/// Per-month sums in seconds filled by LEFzeitenObjektSortedList: Soll fields from assignments, Ist
/// gross fields from machine records, Ist net fields from fixed entries or derived from ratios.
/// </summary>
public class LEFzeitenObjekt
{
	public uint SollBruttoSekRüstBisJetzt;

	public uint SollBruttoSekRüst;

	public uint SollNettoSekRüstBisJetzt;

	public uint SollNettoSekRüst;

	public uint IstBruttoSekRüst;

	public uint IstNettoSekRüst;

	public uint SollBruttoSekBearbBisJetzt;

	public uint SollBruttoSekBearb;

	public uint SollNettoSekBearbBisJetzt;

	public uint SollNettoSekBearb;

	public uint IstBruttoSekBearb;

	public uint IstNettoSekBearb;

	/// <summary>
	/// Set when a stored net actual time exists; the final pass then keeps that value instead of
	/// deriving one.
	/// </summary>
	public bool FesteIstNettoZeitRüst;

	public bool FesteIstNettoZeitBearb;

	/// <summary>
	/// Defaults of 1.0 make net actual equal gross actual in a month without planned gross time.
	/// </summary>
	public double VerhältnisBearbSoll = 1.0;

	public double VerhältnisBearbSollBisJetzt = 1.0;

	public double VerhältnisRüstSoll = 1.0;

	public double VerhältnisRüstSollBisJetzt = 1.0;
}
