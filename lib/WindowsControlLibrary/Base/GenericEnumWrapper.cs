using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Typsichere Aufzählung: die abgeleitete Klasse T legt ihre Werte mit <see cref="Create"/> als
	/// "public static readonly" Felder an; ID ist der Wert, der in der Datenbank steht (auch über
	/// den Cast nach int), Value der angezeigte Text. GetByID gibt dieselben Objekte zurück, so dass
	/// sie mit == verglichen werden können.
	/// </summary>
	public class GenericEnumWrapper<T> where T : GenericEnumWrapper<T>, new()
	{
		private static readonly List<T> werte = new List<T>();

		public int ID { get; set; }

		public string Value { get; set; }

		protected static T Create(int ID, string Value)
		{
			T wert = new T();
			wert.ID = ID;
			wert.Value = Value;
			lock (werte)
				werte.Add(wert);
			return wert;
		}

		/// <summary>Alle Werte von T in der Reihenfolge ihrer Felder.</summary>
		public static T[] GetValues()
		{
			RuntimeHelpers.RunClassConstructor(typeof(T).TypeHandle);
			lock (werte)
				return werte.ToArray();
		}

		/// <summary>Der Wert mit der ID; null, wenn T keinen solchen hat.</summary>
		public static T GetByID(int ID)
		{
			foreach (T wert in GetValues())
				if (wert.ID == ID)
					return wert;
			return null;
		}

		public static explicit operator int(GenericEnumWrapper<T> Wert)
		{
			return Wert.ID;
		}

		public override string ToString()
		{
			return Value;
		}
	}
}
