using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// Dictionary mit dem Verhalten einer Hashtable: der Indexer liefert für einen fehlenden
	/// Schlüssel den Vorgabewert (null, 0) statt einer Ausnahme, und das Setzen fügt den
	/// Schlüssel hinzu oder ersetzt seinen Wert.
	/// </summary>
	[Serializable]
	public class ZDictionary<TKey, TValue> : Dictionary<TKey, TValue>
	{
		public ZDictionary()
		{
		}

		public ZDictionary(int capacity) : base(capacity)
		{
		}

		public ZDictionary(IEqualityComparer<TKey> comparer) : base(comparer)
		{
		}

		public ZDictionary(IDictionary<TKey, TValue> dictionary) : base(dictionary)
		{
		}

		protected ZDictionary(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public new TValue this[TKey key]
		{
			get
			{
				TValue wert;
				if (key != null && TryGetValue(key, out wert))
					return wert;
				return default(TValue);
			}
			set { base[key] = value; }
		}

		/// <summary>Fügt den Schlüssel hinzu oder ersetzt seinen Wert.</summary>
		public void Add_Update(TKey key, TValue value)
		{
			base[key] = value;
		}

		/// <summary>Die Werte als neue Liste (darf beim Durchlaufen geändert werden).</summary>
		public List<TValue> GetValues()
		{
			return new List<TValue>(Values);
		}
	}
}
