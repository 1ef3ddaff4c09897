using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CallaTia
{
    /// <summary>
    /// Öffentliche Verschluesselungs-Klasse zur
    /// </summary>
	public sealed partial class PublicCryptoClass
    {
		#region Schluesselgenerierung und Dummies

		private static object locker = new object();
		private static byte[] baKey_1 = null;
		private static byte[] baIV_1 = null;

		private static bool Init(int Mode, RijndaelManaged AES)
		{
			lock (locker)
			{
				switch (Mode)
				{
					// Mode mit fester Paarung
					case 0x1:
						if (baIV_1 == null || baKey_1 == null)
						{
							// Platzhalter: echten Schluessel einsetzen
							baKey_1 = new byte[16] {
								0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
							};

							// Platzhalter: echten IV einsetzen
							baIV_1 = new byte[16] {
								0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
							};
						}

						AES.KeySize = 128;
						AES.Key = baKey_1;
						AES.IV = baIV_1;

						return true;

					// beim Unbekannt-Parameter Fehler
					default:
						break;
				}
			}

			return false;

		}
		#endregion

		#region Public Byte-Methoden (INTERN behandeln!)
		/// <summary>
		/// Verschluesseln von Bytes oder Strings mit Optionalen Schluesseln
		/// </summary>
		/// <param name="PlainText">Klartext</param>
		/// <param name="Optional">Optionale Schluesselinformationen</param>
		/// <param name="Mode">Modus der Verschluesselung</param>
		public static byte[] CryptString1(string PlainText, byte[] Optional, int Mode)
		{
			return Crypt(Encoding.UTF8.GetBytes(PlainText), Optional, Mode);
		}

		/// <summary>
		/// Verschluesseln von Bytes oder Strings mit Optionalen Schluesseln
		/// </summary>
		/// <param name="PlainText">Klartext</param>
		/// <param name="Optional">Optionale Schluesselinformationen</param>
		/// <param name="Mode">Modus der Verschluesselung</param>
		public static string CryptString2(string PlainText, byte[] Optional, int Mode)
		{
			if (Mode == 0x1 && PlainText != null)
			{
				try
				{
					return ":" + Convert.ToBase64String(Crypt(Encoding.UTF8.GetBytes(PlainText), Optional, Mode));
				}
				catch (Exception)
				{
				}
			}
			return null;
		}

		/// <summary>
		/// Verschluesseln von Bytes oder Strings mit Optionalen Schluesseln
		/// </summary>
		/// <param name="PlainData">Klartext</param>
		/// <param name="Optional">Optionale Schluesselinformationen</param>
		/// <param name="Mode">Modus der Verschluesselung</param>
		public static byte[] Crypt(byte[] PlainData, byte[] Optional, int Mode)
		{
			MemoryStream result = new MemoryStream();

			using (RijndaelManaged AES = new RijndaelManaged())
			{
				if (!Init(Mode, AES))
				{
					throw new ArgumentException("Unbekannter Modus");
				}

				ICryptoTransform enc = null;
				try
				{
					switch (Mode)
					{
						case 0x1:
							// bei AES-Standardmodus VIEL Overhead an Daten vorhaenden;
							// da kryptointern immer versucht wird, FixedBloksize vollzumachen,
							// kann es auch zum "Zurueckschreiben" kommen (dies ist pures Krypto-Merhnis!)
							enc = AES.CreateEncryptor();
							using (CryptoStream _cs = new CryptoStream(result, enc, CryptoStreamMode.Write))
							{
								using (BinaryWriter bw = new BinaryWriter(_cs))
								{
									// Zufallsdaten an den Anfang 
									if (Mode == 0x1)
									{
										byte[] buffer = new byte[4];
										using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
										{
											rng.GetBytes(buffer);
										}
										bw.Write(buffer);
									}

									// die eigentlichen Daten schreiben
									bw.Write(PlainData);
								}
							}
							enc.Dispose();
							break;
					}
				}
				finally
				{
					if (AES != null)
					{
						AES.Clear();
					}
				}
			}
			return result.ToArray();
		}

		/// <summary>
		/// Entschluesseln von Bytes oder Strings mit Optionalen Schluesseln
		/// </summary>
		/// <param name="CrytoData">Cypher-Text</param>
		/// <param name="Optional">Optionale Schluesselinformationen</param>
		/// <param name="Mode">Entschluesselungs-Modus</param>
		public static string DecryptString1(byte[] CrytoData, byte[] Optional, int Mode)
		{
			return Encoding.UTF8.GetString(Decrypt(CrytoData, Optional, Mode));
		}

		/// <summary>
		/// Entschluesseln von Bytes oder Strings mit Optionalen Schluesseln
		/// </summary>
		/// <param name="CryptoString">Cypher-Text</param>
		/// <param name="Optional">Optionale Schluesselinformationen</param>
		/// <param name="Mode">Entschluesselungs-Modus</param>
		public static string DecryptString2(string CryptoString, byte[] Optional, int Mode)
		{
			if (Mode == 0x1 && CryptoString != null && ((CryptoString.Length + 3) % 4 == 0) && CryptoString.StartsWith(":"))
			{
				return Encoding.UTF8.GetString(Decrypt(Convert.FromBase64String(CryptoString.Remove(0, 1)), Optional, Mode));
			}
			return null;
		}

		/// <summary>
		/// Entschluesseln von Bytes oder Strings mit Optionalen Schluesseln
		/// </summary>
		/// <param name="CrytoData">Cypher-Text</param>
		/// <param name="Optional">Optionale Schluesselinformationen</param>
		/// <param name="Mode">Entschluesselungs-Modus</param>
		public static byte[] Decrypt(byte[] CrytoData, byte[] Optional, int Mode)
		{
			int _size = -1;
			byte[] data = new byte[CrytoData.Length * 2];

			using (RijndaelManaged AES = new RijndaelManaged())
			{
				if (!Init(Mode, AES))
				{
					throw new ArgumentException("Unbekannter Modus");
				}

				MemoryStream _ms = new MemoryStream(CrytoData);
				ICryptoTransform dec = null;

				try
				{
					switch (Mode)
					{
						case 0x1:
							// AES ohne Optional (erstmal!)
							dec = AES.CreateDecryptor();
							using (CryptoStream _cs = new CryptoStream(_ms, dec, CryptoStreamMode.Read))
							{
								using (BinaryReader _br = new BinaryReader(_cs))
								{
									// Zufallsdaten ueberspringen
									if (Mode == 0x1)
									{
										_br.ReadInt32();
									}
									_size = 0;
									int _read;
									while ((_read = _br.Read(data, _size, CrytoData.Length - _size)) > 0)
									{
										_size += _read;
									}
								}
							}
							dec.Dispose();
							break;
					}
				}
				finally
				{
					if (AES != null)
					{
						AES.Clear();
					}
					_ms.Dispose();
				}
			}

			// Bytearray sauber halten
			if (_size < 0x1)
			{
				return new byte[0];
			}

			byte[] _x = new byte[_size];
			Array.Copy(data, _x, _size);
			return _x;
		}
		#endregion
	}
}
