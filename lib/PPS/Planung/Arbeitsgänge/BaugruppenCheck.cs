using System.Collections.Generic;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;

namespace PPS.Planung.Arbeitsgänge
{
	/// <summary>
	/// Zyklusprüfung der Baugruppenstruktur: eine Baugruppe darf weder die Technologie noch den Arbeitsgang
	/// enthalten, dem sie zugeordnet wird (auch nicht über ihre eigenen Baugruppen, beliebig tief).
	/// Technologien gelten als gleich, wenn ihre ID oder ihre Stammtechnologie gleich ist (Baugruppenkopien).
	/// </summary>
	public static class BaugruppenCheck
	{
		/// <summary>
		/// True, wenn Tech die Baugruppentechnologie BGTech selbst ist oder in deren Baugruppen vorkommt.
		/// </summary>
		public static bool IsTechInBGTech(Technologie Tech, Technologie BGTech)
		{
			if (Tech == null || BGTech == null)
				return false;
			int stammID = Tech.ID > 0 ? Tech.GetStammtechnologieID() : 0;
			return TechEnthalten(Tech.ID, stammID, BGTech, new HashSet<int>());
		}

		/// <summary>
		/// True, wenn der Arbeitsgang AG in der Technologie Tech oder in einer ihrer Baugruppen als Position vorkommt.
		/// </summary>
		public static bool IsAgInTech(Arbeitsgang AG, Technologie Tech)
		{
			if (AG == null || Tech == null)
				return false;
			return AgEnthalten(AG.ID, Tech, new HashSet<int>());
		}

		private static bool TechEnthalten(int techID, int stammID, Technologie bgTech, HashSet<int> besucht)
		{
			if (bgTech.ID == techID && techID > 0)
				return true;
			if (stammID > 0 && bgTech.ID > 0 && bgTech.GetStammtechnologieID() == stammID)
				return true;
			if (!besucht.Add(bgTech.ID))
				return false;
			foreach (TechnologiePosition pos in bgTech.Positioncollection) {
				foreach (BaugruppenPosition bp in pos.BaugruppenCollection) {
					if (bp.TechnologieID > 0 && TechEnthalten(techID, stammID, bp.Technologie, besucht))
						return true;
				}
			}
			return false;
		}

		private static bool AgEnthalten(int agID, Technologie tech, HashSet<int> besucht)
		{
			if (!besucht.Add(tech.ID))
				return false;
			foreach (TechnologiePosition pos in tech.Positioncollection) {
				if (pos.Arbeitsgang != null && pos.Arbeitsgang.ID == agID)
					return true;
				foreach (BaugruppenPosition bp in pos.BaugruppenCollection) {
					if (bp.TechnologieID > 0 && AgEnthalten(agID, bp.Technologie, besucht))
						return true;
				}
			}
			return false;
		}
	}
}
