using System;
using System.Globalization;

namespace CallaTia
{
	/// <summary>
	/// Der Teil der Verschluesselungs-Klasse, den das Hauptfenster fuer das Passwort beim Neustart
	/// braucht (Kommandozeile "-C"): der Text wird mit einem Zeitstempel verschluesselt
	/// (<see cref="CryptString2"/>, Modus 0x1, Base64) und beim Entschluesseln nur innerhalb der
	/// Gueltigkeit angenommen.
	/// </summary>
	public sealed partial class PublicCryptoClass
	{
		/// <summary>
		/// Verschluesselt PlainText zusammen mit dem Zeitpunkt.
		/// </summary>
		/// <param name="PlainText">Klartext</param>
		/// <param name="Zeitpunkt">Zeitstempel (DateTime.MinValue: ohne Zeitbezug)</param>
		/// <param name="Gueltigkeit">Gueltigkeit in Sekunden (0: unbegrenzt)</param>
		public static string CryptStringX64(string PlainText, DateTime Zeitpunkt, int Gueltigkeit)
		{
			if (PlainText == null) return null;
			return CryptString2(Zeitpunkt.Ticks.ToString(CultureInfo.InvariantCulture) + "|" + PlainText, null, 0x1);
		}

		/// <summary>
		/// Entschluesselt einen mit <see cref="CryptStringX64"/> verschluesselten Text. Ist eine
		/// Gueltigkeit (Sekunden) gegeben, muss der Zeitstempel so nah an Jetzt liegen; sonst, und bei
		/// einem unlesbaren Text, ist das Ergebnis leer.
		/// </summary>
		/// <param name="CryptoString">Cypher-Text</param>
		/// <param name="Jetzt">Vergleichszeitpunkt</param>
		/// <param name="Gueltigkeit">Gueltigkeit in Sekunden (0: ohne Pruefung)</param>
		public static string DecryptStringX64(string CryptoString, DateTime Jetzt, int Gueltigkeit)
		{
			string text;
			try
			{
				text = DecryptString2(CryptoString, null, 0x1);
			}
			catch (Exception)
			{
				return "";
			}
			int trenner = text == null ? -1 : text.IndexOf('|');
			long ticks;
			if (trenner < 0 || !long.TryParse(text.Substring(0, trenner), NumberStyles.Integer, CultureInfo.InvariantCulture, out ticks)
				|| ticks < DateTime.MinValue.Ticks || ticks > DateTime.MaxValue.Ticks)
				return "";
			if (Gueltigkeit > 0 && Math.Abs((Jetzt - new DateTime(ticks)).TotalSeconds) > Gueltigkeit)
				return "";
			return text.Substring(trenner + 1);
		}
	}
}
