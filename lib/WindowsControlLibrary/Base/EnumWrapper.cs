using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Basis für die typsicheren Aufzählungen: jede abgeleitete Klasse legt ihre Werte als
	/// "public static readonly" Felder an; ID ist der Wert, der in der Datenbank steht,
	/// Bezeichnung der angezeigte Text.
	/// </summary>
	[Serializable]
	public class EnumWrapper : IComparable
	{
		private static readonly Dictionary<Type, EnumWrapper[]> werte = new Dictionary<Type, EnumWrapper[]>();

		private readonly int id;
		private readonly string bezeichnung;

		protected EnumWrapper(int id, string bezeichnung)
		{
			this.id = id;
			this.bezeichnung = bezeichnung;
		}

		/// <summary>
		/// Der Wert, der in der Datenbank gespeichert wird.
		/// </summary>
		public int ID
		{
			get { return id; }
		}

		/// <summary>
		/// Der angezeigte Text.
		/// </summary>
		public string Bezeichnung
		{
			get { return bezeichnung; }
		}

		public override string ToString()
		{
			return bezeichnung;
		}

		public override bool Equals(object obj)
		{
			EnumWrapper other = obj as EnumWrapper;
			if (ReferenceEquals(other, null))
				return false;
			return other.GetType() == GetType() && other.id == id;
		}

		public override int GetHashCode()
		{
			return id;
		}

		public int CompareTo(object obj)
		{
			EnumWrapper other = obj as EnumWrapper;
			if (ReferenceEquals(other, null))
				return 1;
			return id.CompareTo(other.id);
		}

		public static bool operator ==(EnumWrapper a, EnumWrapper b)
		{
			if (ReferenceEquals(a, b))
				return true;
			if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
				return false;
			return a.Equals(b);
		}

		public static bool operator !=(EnumWrapper a, EnumWrapper b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Alle Werte der Aufzählung "type" (die statischen Felder dieses Typs), in der Reihenfolge
		/// ihrer Deklaration; das Array hat den Elementtyp "type", damit es die Aufrufer auf ihr
		/// eigenes Array casten können.
		/// </summary>
		public static Array GetValues(Type type)
		{
			if (type == null)
				throw new ArgumentNullException("type");
			if (!typeof(EnumWrapper).IsAssignableFrom(type))
				throw new ArgumentException("Der Typ muss ein von EnumWrapper abgeleiteter typ sein.");

			EnumWrapper[] liste;
			lock (werte)
			{
				if (!werte.TryGetValue(type, out liste))
				{
					List<EnumWrapper> gefunden = new List<EnumWrapper>();
					foreach (FieldInfo fi in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly))
					{
						if (!fi.IsInitOnly || !type.IsAssignableFrom(fi.FieldType))
							continue;
						EnumWrapper wert = fi.GetValue(null) as EnumWrapper;
						if (!ReferenceEquals(wert, null) && type.IsInstanceOfType(wert) && !gefunden.Contains(wert))
							gefunden.Add(wert);
					}
					liste = gefunden.ToArray();
					werte[type] = liste;
				}
			}

			Array result = Array.CreateInstance(type, liste.Length);
			Array.Copy(liste, result, liste.Length);
			return result;
		}

		/// <summary>
		/// Der Wert mit der ID "id" der Aufzählung "type", null wenn es keinen gibt.
		/// </summary>
		public static EnumWrapper GetByID(Type type, int id)
		{
			foreach (EnumWrapper wert in GetValues(type))
			{
				if (wert.id == id)
					return wert;
			}
			return null;
		}
	}
}
