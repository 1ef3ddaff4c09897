/*
 * Scrambles and restores text records by shifting each character code by a per-line key and
 * wrapping the result into the range 33 to 255. It also produces random filler characters.
 * Chiffrieren adds the key for odd keys and subtracts it for even ones, Dechiffrieren does the
 * opposite, and both rely on PrüfeWert for the wrap-around. Characters below 33, such as spaces or
 * line breaks, come back raised after a round trip. For that reason Dechiffrieren maps 254 to a
 * space and SteuerzeichenUmwandeln moves other raised codes back down by 222.
 */
using System;
using System.Security.Cryptography;

namespace Benutzerimport.Base
{
	/// <summary>
	/// Enthält alle Funktionen zur Ver- und Entschlüsselung der Profildateien
	/// </summary>
	public class Enigma
	{
		//********************************************
		//Funktionen zum Ver- und Entschlüsseln von Datensätzen
		//********************************************
		public static string Chiffrieren(string Datensatz, int Zeile)
		{
			// A null record gives an empty string, and so does an empty one.
			string Puffer1 = "";

			if (Datensatz != null)
			{
				for (int index = 0; index < Datensatz.Length; index++)
				{
					char Puffer2 = Datensatz[index];

					// Odd keys shift up and even keys shift down. For example, 'A' (65) with key 3
					// becomes 68 'D', and 'B' (66) with key 4 becomes 62 '>'.
					if (Zeile%2 > 0)
					{
						Puffer1 += PrüfeWert(Puffer2 + Zeile);
					}
					else
					{
						Puffer1 += PrüfeWert(Puffer2 - Zeile);
					}
				}
			}

			return Puffer1;
		}
		//********************************************
		public static string  Dechiffrieren(string Datensatz, int Zeile)
		{
			// Starts as null, so an empty input returns null rather than an empty string.
			string Puffer1 = null;

			for (int index = 0; index < Datensatz.Length; index++)
			{
				char Puffer2 = Datensatz[index];

				// Reverses Chiffrieren: odd keys subtract and even keys add.
				if (Zeile%2 > 0)
				{
					// A space (32) encrypted with key 3 becomes 35. Decrypting gives 32, which
					// PrüfeWert lifts to 254, so 254 is turned back into a space.
					if (PrüfeWert(Puffer2 - Zeile) == 254)
					{
						Puffer1 += " ";						
					}
					else
					{
						Puffer1 += PrüfeWert(Puffer2 - Zeile);
					}
				}
				else
				{
					if (PrüfeWert(Puffer2 + Zeile) == 254)
					{
						Puffer1 += " ";						
					}
					else
					{
						Puffer1 += PrüfeWert(Puffer2 + Zeile);
					}
				}
			}

			return Puffer1;
		}
		//********************************************
		//Konvertiert die codierten Steuerzeichen, die ein API nicht verarbeiten kann zurück
		//Z.B. Zeilenumbruch //\\
		//********************************************
		public static string SteuerzeichenUmwandeln(string datensatz)
		{
			int puffer				= 0;
			string datensatzpuffer	= "";
			if (datensatz != null)
			{
				foreach (char zeichen in datensatz)
				{
					// Codes at or above 222 are taken as raised control characters. A line break
					// (10) sent through Chiffrieren and Dechiffrieren with key 3 comes back as
					// 232, and 232 - 222 restores 10.
					puffer = zeichen - 222; 
					// Lowercase ä, ö, ü and ß also lie at or above 222 and must be kept as they
					// are. The ToUpper comparison catches the lowercase forms of the umlauts.
					if (puffer >= 0 &&
						zeichen != 'ß' &&
						zeichen.ToString().ToUpper() != "Ä" &&
						zeichen.ToString().ToUpper() != "Ö" &&
						zeichen.ToString().ToUpper() != "Ü")
					{
						datensatzpuffer += (char)puffer;
					}
					else
					{
						datensatzpuffer += zeichen;
					}
				}
			}

			return datensatzpuffer;
		}
		//********************************************
		//Erzeugt Datenmüll, der ignoriert wird
		//********************************************
		public static string DatenmüllErzeugen(uint größe, int Seed)
		{
			// A size of 0 returns null.
			string temp = null;

			// A fixed seed gives the same filler every time. Next(33, 255) yields codes 33 to 254,
			// so the filler never contains line breaks and each written record stays on one line.
			Random random = new Random(Seed);
			
			for (int Zähler = 0; Zähler < größe; Zähler++)
			{
				temp += (char)random.Next(33, 255);
			}

			return temp;
		}
		//********************************************
		public static string DatenmüllErzeugen(uint größe)
		{
			string temp = null;

			// Unseeded, so the filler differs on every call.
			Random random = new Random();
			
			for (int Zähler = 0; Zähler < größe; Zähler++)
			{
				temp += (char)random.Next(33, 255);
			}

			return temp;
		}
		//********************************************
		private static char PrüfeWert(int zeichen)
		{
			// Wraps in steps of 222 until the code lies in 33 to 255. For example, 257 becomes 35
			// and 28 becomes 250. Codes far outside the range recurse more than once.
			if (zeichen > 255)
			{
				return PrüfeWert(zeichen - 222);
			}
			else if (zeichen < 33)
			{
				return PrüfeWert(zeichen + 222);
			}
			else
			{
				return (char)zeichen;
			}
		}
	}
}
