namespace Mehrsprachigkeit
{
	/// <summary>
	/// Schlüssel-Wert-Paar als Objekt (z.B. als Eintrag einer ComboBox); angezeigt wird der Wert.
	/// </summary>
	public class KeyValuePairObject<TKey, TValue>
	{
		public TKey Key { get; set; }
		public TValue Value { get; set; }

		public KeyValuePairObject(TKey key, TValue value)
		{
			Key = key;
			Value = value;
		}

		public override string ToString()
		{
			return Value == null ? string.Empty : Value.ToString();
		}
	}
}
