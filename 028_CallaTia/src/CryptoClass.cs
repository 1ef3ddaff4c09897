using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace CallaTia
{
	/// <summary>
	/// Diverse Crypto-Methoden
	/// </summary>
	internal sealed class CryptoClass
	{
		/// <summary>
		/// alle Passwoerter begrenzen (auch bei MySQL, wird bbd) auf 64 Byte!
		/// </summary>
		private const int maxPassLength = 64;

		/// <summary>
		/// Konvertiert von Unicode ins aktuelle 8-Bit-Ascii
		/// </summary>
		/// <param name="Value">zu konvertierender String</param>
		/// <returns>konvertierter String oder der Eingabewert, falls dieser leer/null ist</returns>
		internal static string Unicode2Ansi_String(string Value)
		{
			if (Value != null && Value != "")
			{
				Encoding en = Encoding.Default;
				Encoding un = Encoding.Unicode;
				return en.GetString(Encoding.Convert(un, en, un.GetBytes(Value)));
			}
			return Value;
		}

		/// <summary>
		/// Konvertiert von Unicode ins aktuelle 8-Bit-Ascii
		/// </summary>
		/// <param name="Value">zu konvertierender String</param>
		/// <returns>konvertierters Byte-Array oder leeres, falls der Eingabewert leer/null ist</returns>
		internal static byte[] Unicode2Ansi_Array(string Value)
		{
			if (Value != null && Value != "")
			{
				Encoding un = Encoding.Unicode;
				return Encoding.Convert(un, Encoding.Default, un.GetBytes(Value));
			}
			return new byte[0];
		}

		/// <summary>
		/// Verschluesseln eines Passwortes vor dessen non-verratenden Uebertragung
		/// </summary>
		/// <param name="Value">zu verschluesselndes Klartext-Passwort</param>
		/// <returns>das binaere Krypto-Passwort</returns>
		internal static byte[] CryptPass(string Value)
		{
			byte[] pure;

			if (Value != null && Value != "")
			{
				pure = Encoding.Default.GetBytes(Value);
				if (pure.Length > maxPassLength)
				{
					pure = Encoding.Default.GetBytes(Value.Substring(0, maxPassLength));
				}

				using (MemoryStream ms = new MemoryStream())
				{
					Random rnd = new Random();

					// Schluessel speichern
					byte key = (byte)rnd.Next(0, 255);
					ms.WriteByte(key);

					// Encoding und so mit Seed initialisieren
					rnd = new Random(key);

					byte[] buffer = new byte[maxPassLength + 1];
					rnd.NextBytes(buffer);

					buffer[0] ^= (byte)pure.Length;

					for (int i = 0; i < pure.Length; i++)
					{
						buffer[i + 1] ^= pure[i];
					}
					ms.Write(buffer, 0, maxPassLength + 1);

					ms.Close();
					return ms.ToArray();
				}
			}
			return null;
		}

		/// <summary>
		/// Entschluesseln eines Passwortes nach Non-verratendend Uebertragung
		/// </summary>
		/// <param name="Value">das Verschluesselte Passwort binaer</param>
		/// <returns>das Klarepassword</returns>
		internal static string DecryptPass(byte[] Value)
		{
			if (Value != null && Value.Length > 0)
			{
				using (MemoryStream ms = new MemoryStream(Value))
				{
					Random rnd = new Random();

					byte key = (byte)ms.ReadByte();
					rnd = new Random(key);
					
					byte[] buffer = new byte[maxPassLength + 1];
					rnd.NextBytes(buffer);

					byte length = (byte)(buffer[0] ^ (byte)ms.ReadByte());
					byte[] pure = new byte[length];
					if (length > 0)
					{
						for (int i = 0; i < length; i++)
						{
							pure[i] = (byte)(buffer[i + 1] ^ (byte)ms.ReadByte());
						}
						ms.Close();
						return Encoding.Default.GetString(pure);
					}
					else
					{
						ms.Close();
						return "";
					}
				}

			}
			return "";
		}

		/// <summary>
		/// Verschluesselt Licence-Passwoerter
		/// </summary>
		/// <param name="plaintext"></param>
		/// <returns></returns>
		internal static string Crypt(string plaintext)
		{
			if (plaintext != null)
			{
				StringBuilder result = new StringBuilder(16);
				using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
				{
					byte[] data = md5.ComputeHash(CryptoClass.Unicode2Ansi_Array(plaintext));

					// niedriegste 4 Bits + hoeste 4 Bits + Wert von 0-5 = bleibt immer < 54
					byte n = (byte)(data[0] % 6);
					byte dummy;

					foreach (byte i in data)
					{
						dummy = (byte)((i & 0xf) + (i >> 4) + n);
						// Only Numbers & Characters
						result.Append((char)((dummy < 10 ? 48 : 55) + dummy));
						if (n >= 5)
						{
							n = 0;
						}
						else
						{
							n++;
						}
					}
				}
				return result.ToString();
			}
			return "";
		}

		/// <summary>
		/// Neuer Verschluesseler fuer ab 1.4.2006
		/// </summary>
		/// <param name="plaintext"></param>
		/// <returns></returns>
		internal static string Crypt2(string plaintext)
		{
			if (plaintext != null)
			{
				byte dummy;
				StringBuilder result = new StringBuilder(32);

				using (SHA256Managed sha = new SHA256Managed())
				{
					foreach (byte i in sha.ComputeHash(CryptoClass.Unicode2Ansi_Array(plaintext)))
					{
						dummy = (byte)((i & 0xf) + (i >> 2) % 6 + (i >> 4) * 3);

						// Only Numbers & Characters
						result.Append((char)(dummy + (dummy < 10 ? 48 : dummy < 39 ? 53 : 58)));
					}
				}
				return result.ToString();
			}
			return "";
		}

		/// <summary>
		/// Verschluesseln eines Passwort-Strings
		/// </summary>
		/// <param name="plaintext"></param>
		/// <returns></returns>
		internal static string MySQL_make_scramble_password(string plaintext)
		{
			if (plaintext != null)
			{
				// Arrays vnnoetig groß initialisieren (MONO-Bug)
				const int len = (40 + 3);
				StringBuilder sb = new StringBuilder(len);

				// Verschluesselung erfolgt im MySQL-Stil
				using (SHA1Managed sha1 = new SHA1Managed())
				{
					byte[] tkey = sha1.ComputeHash(sha1.ComputeHash(System.Text.Encoding.Default.GetBytes(plaintext)));
					sha1.Clear();

					sb.Append("'*");
					foreach (byte i in tkey)
					{
						sb.Append(i.ToString("X2"));
					}
				}
				return sb.Append("'").ToString();
			}
			return "";
		}

		internal static string Postgres_make_scramble_password(string plaintext)
		{
			if (plaintext != null)
			{
				// Arrays vnnoetig groß initialisieren (MONO-Bug)
				const int len = (32 + 5);
				StringBuilder sb = new StringBuilder(len);
			
				// Verschluesselung erfolgt nur als 1fach-MD5 
				using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
				{
					byte[] tkey = md5.ComputeHash(System.Text.Encoding.Default.GetBytes(plaintext));
					md5.Clear();

					sb.Append("'md5");
					foreach (byte i in tkey)
					{
						sb.Append(i.ToString("x2"));
					}
				}
				return sb.Append("'").ToString();
			}
			return "";
		}
	}
}
