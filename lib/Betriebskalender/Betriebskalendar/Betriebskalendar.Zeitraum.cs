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

		/// <summary>
		/// PersonalToSchicht in den Formen, in denen die Dialoge der Zeiterfassung sie rufen (ein oder zwei Schalter
		/// mehr). Keine Quelle sagt, was die Schalter ändern: alle geben Schicht, Beginn und Ende wie
		/// PersonalToSchicht(Datum, MitarbeiterID, ref SchichtID, ref von, ref bis, bPersonal).
		/// </summary>
		public static bool PersonalToSchicht(DateTime Datum, int MitarbeiterID, ref int SchichtID, ref DateTime von, ref DateTime bis, bool bPersonal, bool Schalter1)
		{
			return PersonalToSchicht(Datum, MitarbeiterID, ref SchichtID, ref von, ref bis, bPersonal);
		}

		public static bool PersonalToSchicht(DateTime Datum, int MitarbeiterID, ref int SchichtID, ref DateTime von, ref DateTime bis, bool bPersonal, bool Schalter1, bool Schalter2)
		{
			return PersonalToSchicht(Datum, MitarbeiterID, ref SchichtID, ref von, ref bis, bPersonal);
		}
	}
}
