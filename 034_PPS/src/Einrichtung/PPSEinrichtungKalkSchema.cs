/*
 * Nine schemes numbered implicitly from 0, starting with Unbekannt.
 */
namespace PPS.Einrichtung
{
	public enum PPSEinrichtungKalkSchema
	{ 
		Unbekannt,
		BilligsterAnbieter,
		FesterAnbieter,
		Lagerdurchschnitt,
		Hauptlieferant,
		MinimaleLieferzeit,
		EKPDurchschnitt,
		EKPManuell,
		EKP
	}
}
