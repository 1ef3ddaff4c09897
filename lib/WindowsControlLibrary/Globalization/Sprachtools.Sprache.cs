using System;
using System.Collections.Generic;
using System.Globalization;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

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
		/// Übersetzt die Beschriftungen eines Steuerelements (wie <see cref="ControlÜbersetzen(System.Windows.Forms.Control)"/>)
		/// in die angegebene Sprache; danach gilt wieder die vorher gesetzte. Sprache null: die gesetzte.
		/// </summary>
		public static void ControlÜbersetzen(System.Windows.Forms.Control control, Sprache Sprache)
		{
			if (Sprache == null)
			{
				ControlÜbersetzen(control);
				return;
			}
			Dictionary<string, string> vorher;
			lock (sperre)
			{
				vorher = aktiveTexte;
				aktiveTexte = Sprache.Texte ?? new Dictionary<string, string>();
			}
			try
			{
				ControlÜbersetzen(control);
			}
			finally
			{
				lock (sperre)
				{
					aktiveTexte = vorher;
				}
			}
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

		/// <summary>
		/// Führt den Schlüssel (stringkey) eines geänderten deutschen Textes nach: Ergibt der neue
		/// Text denselben Schlüssel wie der alte, bleibt alles, wie es ist (-1). Sonst wird ein
		/// vorhandener Schlüssel zum neuen Text genommen, der Schlüssel des alten Textes umbenannt
		/// oder ein neuer angelegt; Rückgabe ist dann die StringKeyID. Sprache erhält die
		/// Mandantensprache der deutschen Vorlage. DBConn null: die Verbindung des Benutzers.
		/// </summary>
		public static int Upsert_Key(string NeuerText, string AlterText, DB_Connection DBConn, out int Sprache)
		{
			Sprache = WindowsControlLibrary.Globalization.Sprache.DeutschID;
			DB_Connection db = DBConn ?? User.Current.Datenbankverbindung;
			string neuerKey = KeyKonvertieren_V3(NeuerText);
			string alterKey = KeyKonvertieren_V3(AlterText);
			if (neuerKey.Length == 0 || neuerKey == alterKey)
				return -1;

			object id = db.getScalar("SELECT StringKeyID FROM stringkey WHERE aKey=? LIMIT 1", new Parameter("aKey", neuerKey));
			if (id != null)
				return Convert.ToInt32(id, CultureInfo.InvariantCulture);

			id = alterKey.Length == 0 ? null : db.getScalar("SELECT StringKeyID FROM stringkey WHERE aKey=? LIMIT 1", new Parameter("aKey", alterKey));
			if (id != null)
			{
				int keyID = Convert.ToInt32(id, CultureInfo.InvariantCulture);
				db.nonquery("UPDATE stringkey SET aKey=?,hCRC32=CRC32(?) WHERE StringKeyID=?",
					new Parameter("aKey", neuerKey), new Parameter("aKey", neuerKey), new Parameter("StringKeyID", keyID));
				return keyID;
			}

			return db.InsertValues_ID("stringkey", new Parameter("aKey", neuerKey));
		}
	}
}
