/*
 * Computes a production order's finish time by forward scheduling, or its start time by backward
 * scheduling, each on a newly created plan that is deleted after scheduling. When the plan's end
 * is still DateTime.MinValue, or its start is still DateTime.MaxValue, the given date is returned
 * unchanged.
 */
using System;
using PPS.Fertigungsaufträge;

namespace PPS.Planung.Kapazitätsplanung
{
	/// <summary>
	/// Stellt Methoden zur Verfügung, um Fertigstellungszeiten (FEZ) und Startzeiten (SAZ)
	/// zu berechnen.
	/// </summary>
	public class FEZ
	{

		public static DateTime FEZ_Berechnen(Fertigungsauftrag fa, DateTime startdatum)
		{
			GrobplanungDK grob = new GrobplanungDK(fa.ID, Planungstyp.vorwärts);
			Vorwärtsterminierung vwt=new Vorwärtsterminierung(fa, startdatum, grob);
			grob=vwt.Planung;
			grob.Delete();
			if (grob.Ende != DateTime.MinValue)
			{
				return grob.Ende;
			}
			else return startdatum;
		}

		public static DateTime SAZ_Berechnen(Fertigungsauftrag fa, DateTime enddatum)
		{
			GrobplanungDK grob = new GrobplanungDK(fa.ID, Planungstyp.rückwärts);
			Rückwärtsterminierung rwt=new Rückwärtsterminierung(fa, enddatum, grob);
			grob=rwt.Planung;
			grob.Delete();
			if (grob.Start != DateTime.MaxValue)
			{
				return grob.Start;
			}
			else return enddatum;
		}
	}
}
