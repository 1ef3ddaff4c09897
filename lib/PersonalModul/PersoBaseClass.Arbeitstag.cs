using System;

namespace PersonalModul
{
	public abstract partial class PersoBaseClass
	{
		/// <summary>
		/// Arbeitsstunden(datum) in der Form, in der die Dialoge der Zeiterfassung sie rufen (true, wo sie prüfen,
		/// ob der Tag ein Arbeitstag ist; false, wo sie die Fehlzeit mit der Schicht vergleichen). Keine Quelle sagt,
		/// was der Schalter ändert: beide geben die Länge der Schicht am Tag (ohne Schicht TimeSpan.Zero).
		/// </summary>
		public TimeSpan Arbeitsstunden(DateTime datum, bool Schalter)
		{
			return Arbeitsstunden(datum);
		}

		/// <summary>
		/// Ein halber Arbeitstag: die Hälfte der Schichtlänge am Tag (für halbe Urlaubs- und Fehltage).
		/// </summary>
		public TimeSpan HalberArbeitstag(DateTime datum)
		{
			return TimeSpan.FromTicks(Arbeitsstunden(datum).Ticks / 2);
		}
	}
}
