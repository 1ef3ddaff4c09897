using System;

namespace WaWi.Belege.Bedarfsliste
{
	/// <summary>
	/// Schlüssel aus zwei Werten (auch geschachtelt, z.B. Bezeichnung 1 und 2, Kategorie, Lieferant) für die
	/// Wörterbücher der Bestellvorschläge: gleich, wenn beide Werte gleich sind.
	/// </summary>
	public class HashKeyGenerator
	{
		private readonly object wert1;
		private readonly object wert2;

		public HashKeyGenerator(object Wert1, object Wert2)
		{
			wert1 = Wert1;
			wert2 = Wert2;
		}

		public override bool Equals(object obj)
		{
			HashKeyGenerator anderer = obj as HashKeyGenerator;
			return anderer != null && Equals(wert1, anderer.wert1) && Equals(wert2, anderer.wert2);
		}

		public override int GetHashCode()
		{
			return ((wert1 == null ? 0 : wert1.GetHashCode()) * 397) ^ (wert2 == null ? 0 : wert2.GetHashCode());
		}
	}
}
