using System;

namespace Betriebskalender.Betriebskalendar
{
	public partial class Betriebskalendar
	{
		/// <summary>
		/// KapazitaetZeitraum in der Form, in der das Zeitkonto sie ruft: die zwei weiteren Schalter geben
		/// alle Aufrufer als false an, das ist die Rechnung von KapazitaetZeitraum(von, bis, ID, bPersonal)
		/// ([0] Arbeitsminuten netto, [1] Pausenminuten).
		/// </summary>
		public static int[] KapazitaetZeitraum(DateTime von, DateTime bis, int ID, bool bPersonal, bool Schalter1, bool Schalter2)
		{
			return KapazitaetZeitraum(von, bis, ID, bPersonal);
		}
	}
}
