/*
 * Orders scheduling entries for display. Null entries go last, redundant entries go first and
 * IsEigenleistung entries go after the rest. Remaining ties are broken by position number through
 * PositionsnummernComparer, then a Prüfung before other types, then ascending ID, so two non-null
 * entries compare equal only when their IDs match.
 */
using PPS.Fertigungsaufträge;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using System.Collections.Generic;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
	/// <summary>
	/// Vergleicht die LEFzuordnungen für die Darstellung im Tooltip und vor der Einteilung
	/// </summary>
	public class LEFzuordnungComparer : IComparer<LEFzuordnung>
	{
		public int Compare(LEFzuordnung lef1, LEFzuordnung lef2)
		{
			bool eigenleistungVorrangig = false;

			if (lef1 == null && lef2 == null) return 0;
			if (lef1 == null) return +1;
			if (lef2 == null) return -1;
			if (lef1.IsRedundant && !lef2.IsRedundant) return -1;
			if (!lef1.IsRedundant && lef2.IsRedundant) return 1;
			if (lef1.IsEigenleistung && !lef2.IsEigenleistung) return 1;
			if (!lef1.IsEigenleistung && lef2.IsEigenleistung) return -1;

			if (!eigenleistungVorrangig)
			{
				// When position numbers tie, a Prüfung goes first only if the types differ; two
				// non-Prüfung types fall through to the ID comparison.
				int r = PositionsnummernComparer.Compare(lef1.PositionAGinFA, lef2.PositionAGinFA);
				if (0 == r)
				{
					if (lef1.BearbTyp != lef2.BearbTyp)
					{
						if (lef1.BearbTyp == Bearbeitungstyp.Prüfung) return -1;
						if (lef2.BearbTyp == Bearbeitungstyp.Prüfung) return +1;
					}
					if (lef1.ID<lef2.ID) return -1;
					if (lef1.ID>lef2.ID) return +1;
					return 0;
				}
				else return r;
			}
			return 0;
		}
	}
}
