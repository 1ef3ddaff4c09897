using System.Collections;
using FiBuModul.Steuerschlüssel;

namespace WaWi.Belege.Interfaces
{
	/// <summary>
	/// Wrapperklasse für ein Array mit Steuerschlüsseln
	/// </summary>
	public class Steuerschlüsselwrapper
	{
		/// <summary>
		/// Always exactly three slots. They stay null until assigned, and any index outside 0 to 2
		/// throws IndexOutOfRangeException.
		/// </summary>
		private Steuerschlüssel[] ss = new Steuerschlüssel[3];

		#region Methoden

		#region Properties

		/// <summary>
		/// Bietet den Indexzugriff an
		/// </summary>
		public Steuerschlüssel this[int i]
		{
			get
			{
				return ss[i];
			}
			set
			{
				ss[i] = value;
			}
		}

		/// <summary>
		/// Länge des Arrays
		/// </summary>
		public int Length
		{
			get
			{
				return ss.Length;
			}
		}

		#endregion

		/// <summary>
		/// Erlaubt die foreach-Anweisung
		/// </summary>
		/// <returns>IEnumerator</returns>
		public IEnumerator GetEnumerator()
		{
			// Enumerates all three slots, including those still null.
			return ss.GetEnumerator();
		}

		/// <summary>
		/// Kopiert den Wrapper in ein Array
		/// </summary>
		/// <returns></returns>
		public Steuerschlüssel[] ToArray()
		{
			// Shallow copy: a new array holding the same key objects, so replacing entries in the
			// copy does not change the wrapper.
			return (Steuerschlüssel[])ss.Clone();
		}

		#endregion
	}
}
