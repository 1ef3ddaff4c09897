using System;
using System.Collections;
using System.Collections.Generic;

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
		private static readonly Dictionary<Type, List<EnumWrapper>> registriert = new Dictionary<Type, List<EnumWrapper>>();

		private readonly int id;
		private string bezeichnung;

		/// <summary>
		/// Ein Wert der Aufzählung; er wird in die Liste aufgenommen, die GetValues und GetByID
		/// liefern.
		/// </summary>
		protected EnumWrapper(int id, string bezeichnung)
			: this(id, bezeichnung, true)
		{
		}

		/// <summary>
		/// Ein Wert der Aufzählung; mit autoAdd false (z.B. für einen zusammengesetzten Wert
		/// einer Bitmaske) bleibt er aus der Liste, die GetValues und GetByID liefern.
		/// </summary>
		protected EnumWrapper(int id, string bezeichnung, bool autoAdd)
		{
			this.id = id;
			this.bezeichnung = bezeichnung;
			if (autoAdd)
				Registrieren(this);
		}

		/// <summary>
		/// Nimmt "wert" in die Liste seines Typs und der Typen darüber (bis EnumWrapper) auf;
		/// ein zweiter Wert mit derselben ID wird nicht aufgenommen.
		/// </summary>
		private static void Registrieren(EnumWrapper wert)
		{
			lock (werte)
			{
				for (Type type = wert.GetType(); type != null && type != typeof(EnumWrapper); type = type.BaseType)
				{
					List<EnumWrapper> liste;
					if (!registriert.TryGetValue(type, out liste))
					{
						liste = new List<EnumWrapper>();
						registriert[type] = liste;
					}
					if (liste.Exists(delegate(EnumWrapper vorhanden) { return vorhanden.id == wert.id; }))
						continue;
					liste.Add(wert);
					werte.Remove(type);
				}
			}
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
		public virtual string Bezeichnung
		{
			get { return bezeichnung; }
			set { bezeichnung = value; }
		}

		/// <summary>
		/// Der angezeigte Text in der Sprache des Benutzers.
		/// </summary>
		public string Bezeichnung_Translate
		{
			get { return WindowsControlLibrary.Globalization.Sprachtools.Translate(Bezeichnung); }
		}

		public override string ToString()
		{
			return Bezeichnung;
		}

		public override bool Equals(object obj)
		{
			EnumWrapper other = obj as EnumWrapper;
			if (ReferenceEquals(other, null))
				return false;
			return other.id == id;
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
		/// Die ID, z.B. für eine Abfrage ("(int)(EnumWrapper)wert"); null wird 0.
		/// </summary>
		public static explicit operator int(EnumWrapper wert)
		{
			if (ReferenceEquals(wert, null))
				return 0;
			return wert.id;
		}

		/// <summary>
		/// Die Druckeinstellungen eines Belegs (Flag-Enums) als Wert mit ihrem Zahlwert als ID
		/// (nicht in die Liste aufgenommen), z.B. um zwei Einstellungen über die ID zu vergleichen.
		/// </summary>
		public static explicit operator EnumWrapper(Belege.ArtikelDruckAnsicht wert)
		{
			return new EnumWrapper((int)wert, wert.ToString(), false);
		}

		public static explicit operator EnumWrapper(Belege.BelegDruckeinstellungen wert)
		{
			return new EnumWrapper((int)wert, wert.ToString(), false);
		}

		/// <summary>
		/// Alle Werte der Aufzählung "type" (die mit autoAdd angelegt wurden), in der Reihenfolge,
		/// in der sie angelegt wurden; das Array hat den Elementtyp "type", damit es die Aufrufer auf ihr
		/// eigenes Array casten können.
		/// </summary>
		public static Array GetValues(Type type)
		{
			if (type == null)
				throw new ArgumentNullException("type");
			if (!typeof(EnumWrapper).IsAssignableFrom(type))
				throw new ArgumentException("Der Typ muss ein von EnumWrapper abgeleiteter typ sein.");

			// Die statischen Felder des Typs legen seine Werte an; erst danach ist die Liste voll.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);

			EnumWrapper[] liste;
			lock (werte)
			{
				if (!werte.TryGetValue(type, out liste))
				{
					List<EnumWrapper> gefunden;
					if (!registriert.TryGetValue(type, out gefunden))
						gefunden = new List<EnumWrapper>();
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
