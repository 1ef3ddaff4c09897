/*
 * Orders history entries by EingetragenAm.Date, then by StatusSortiernummer when the status IDs
 * differ, then puts worker entries and then machine entries first, and finally compares Istmenge;
 * null or non-history arguments count as equal.
 */
using System.Collections;
using PPS.Fertigungsaufträge.Enum;

namespace PPS.Fertigungsaufträge
{
	public class FertigungsauftragHistoryComparer : IComparer
	{
		public int Compare(object X, object Y)
		{
			FertigungsauftragHistory a = X as FertigungsauftragHistory;
			FertigungsauftragHistory b = Y as FertigungsauftragHistory;

			if (a == null || b == null)
				return 0;



			if (a.EingetragenAm.Date < b.EingetragenAm.Date)
				return -1;
			else if (a.EingetragenAm.Date > b.EingetragenAm.Date)
				return +1;



			if (a.Status.ID != b.Status.ID)
			{
				if (a.StatusSortiernummer < b.StatusSortiernummer)
					return -1;
				else if (a.StatusSortiernummer > b.StatusSortiernummer)
					return +1;
			}

			if (a.IstPersonaleintrag && !b.IstPersonaleintrag)
				return -1;
			else if (!a.IstPersonaleintrag && b.IstPersonaleintrag)
				return +1;

			if (a.IstMaschineneintrag && !b.IstMaschineneintrag)
				return -1;
			else if (!a.IstMaschineneintrag && b.IstMaschineneintrag)
				return +1;

			// If comparing the Istmenge values throws, the exception is ignored and the entries
			// count as equal.
			try
			{
				if (a.Istmenge < b.Istmenge)
					return -1;
				else if (a.Istmenge > b.Istmenge)
					return +1;
			}
			catch
			{
			}

			return 0;
		}

	}
}
