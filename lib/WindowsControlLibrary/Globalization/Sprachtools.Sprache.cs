using System;
using System.Collections.Generic;

namespace WindowsControlLibrary.Globalization
{
	/// <summary>
	/// Der Teil von Sprachtools, der die Texte einer Sprache (Sprache, aus der Datenbank) setzt.
	/// </summary>
	public static partial class Sprachtools
	{
		/// <summary>
		/// Lädt die Texte der Sprache des angemeldeten Benutzers; alle Übersetzungen laufen danach
		/// in diese Sprache.
		/// </summary>
		public static void BenutzerspracheLaden(Sprache Sprache)
		{
			ÜbersetzerSetzen();
			BenutzerTexteSetzen(Sprache == null ? null : Sprache.Texte);
		}

		/// <summary>
		/// Übersetzt vorübergehend in die Sprache (z.B. die des Belegempfängers beim Druck);
		/// null kehrt zur Sprache des Benutzers zurück.
		/// </summary>
		public static void Setze_Sprache(Sprache Sprache)
		{
			AktiveTexteSetzen(Sprache == null ? null : Sprache.Texte ?? new Dictionary<string, string>());
		}

		/// <summary>
		/// Übersetzt einen Datentext in die angegebene Sprache, unabhängig von der gesetzten.
		/// </summary>
		public static string TranslateVar(Sprache Sprache, string Key)
		{
			if (Key == null)
				return null;
			if (Sprache == null)
				return TranslateVar(Key);
			try
			{
				string key = Key.Trim();
				string text = Nachschlagen(Sprache.Texte, key);
				return text == key ? Key : text;
			}
			catch
			{
				return Key;
			}
		}
	}
}
