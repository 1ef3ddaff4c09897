using System;
using System.Collections;
using System.Collections.Generic;
using PPS.Fertigungsaufträge;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Ressourcen;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen
{
	/// <summary>
	/// The scheduling rules of the fine-scheduling board (FLSFein): the same as the capacity planner's (Einplaner), except
	/// that a work step already placed on the board keeps the resources of its bars (TechPosBelegungZuordnung).
	/// </summary>
	public static class Feineinplaner
	{
		/// <summary>The quantity the order makes at the routing position (Einplaner.MengeBestimmen).</summary>
		public static decimal MengeBestimmen(int techPosID, Fertigungsauftrag fa)
		{
			return Einplaner.MengeBestimmen(techPosID, fa);
		}

		/// <summary>The start of a work of the given minutes that ends at ende, in the shifts of skb.</summary>
		public static DateTime StartBestimmen(int minuten, DateTime ende, SchichtKapazitätBuilder skb)
		{
			return Einplaner.StartBestimmen(minuten, ende, skb);
		}

		/// <summary>The end of a work of the given minutes that starts at start, in the shifts of skb.</summary>
		public static DateTime EndeBestimmen(int minuten, DateTime start, SchichtKapazitätBuilder skb)
		{
			return Einplaner.EndeBestimmen(minuten, start, skb);
		}

		/// <summary>
		/// The resources of a work step: those of its bars on the board (setup or run as typ says) when it has any,
		/// else those the capacity planner resolves from the step's own resources and pools.
		/// </summary>
		public static ArrayList GetRessourcen(TechPosBelegungZuordnung belegungen, TechnologiePosition techPos, DateTime zeitpunkt, int dauerInMinuten, Planungstyp richtung, Bearbeitungstyp typ)
		{
			List<int> ids = null;
			if (belegungen != null)
				ids = typ == Bearbeitungstyp.Rüst ? belegungen.RessourcenHeaderIDsRüsten(techPos.ID) : belegungen.RessourcenHeaderIDsDurchlauf(techPos.ID);
			if (ids != null && ids.Count > 0)
			{
				ArrayList ret = new ArrayList();
				foreach (int id in ids)
					ret.Add(RessourcenFactory.CreateRessource(id));
				return ret;
			}
			return Einplaner.GetRessourcen(null, techPos, zeitpunkt, dauerInMinuten, richtung, typ);
		}
	}
}
