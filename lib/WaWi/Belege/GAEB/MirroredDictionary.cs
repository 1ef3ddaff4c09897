using System.Collections.Generic;

namespace WaWi.Belege.GAEB
{
	/// <summary>
	/// Wörterbuch, das jeden Eintrag zusätzlich gespiegelt (Wert -> Schlüssel) führt; ein Wert kann
	/// darum wie ein Schlüssel nur einmal vorkommen.
	/// </summary>
	public class MirroredDictionary<TKey, TValue> : Dictionary<TKey, TValue>
	{
		private readonly Dictionary<TValue, TKey> spiegel = new Dictionary<TValue, TKey>();

		public new void Add(TKey key, TValue value)
		{
			spiegel.Add(value, key);
			base.Add(key, value);
		}
	}
}
