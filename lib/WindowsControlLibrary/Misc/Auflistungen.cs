using System.Collections.Generic;

namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// Hilfen für Listen.
	/// </summary>
	public static class Auflistungen
	{
		/// <summary>
		/// true, wenn die Liste null ist oder keine Einträge hat.
		/// </summary>
		public static bool IsNullOrEmpty<T>(this ICollection<T> liste)
		{
			return liste == null || liste.Count == 0;
		}
	}
}
