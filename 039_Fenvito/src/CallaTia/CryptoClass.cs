/*
 * Turns passwords into fixed-length text digests and into a reversible byte form. Crypt and Crypt2
 * hash the bytes from the imported Unicode2Ansi_Array and map each hash byte to one printable
 * character. The two database helpers hex-encode hashes into quoted literals. CryptPass and
 * DecryptPass are a pair: the first stored byte is a seed, and decoding works because new Random
 * with that seed repeats the same byte sequence.
 */
using System;
using System.Security;
using System.IO;
using System.Text;
using System.Security.Cryptography;

using static DatabaseLibrary.Misc.PublicCryptoClass;

namespace CallaTia
{
	sealed class CryptoClass
	{
		/// <summary>
		/// CryptoClass provides facilities for crypting passwords
		/// </summary>
		const int maxPassLength = 64;
		/// <summary>
		/// Gives 16 characters, one per MD5 byte. Each character is the byte's two nibbles plus an
		/// offset that starts at the first byte modulo 6 and cycles through 0 to 5, so the sum is
		/// 0..35 and is written as 0-9 then A-Z. Example: 0x3C with offset 2 gives 3+12+2 = 17,
		/// which is 'H'. Null yields an empty string.
		/// </summary>
		internal static string Crypt(string Plaintext)
		{
            if (Plaintext == null) return "";
            var Buffer = new StringBuilder(16);
            using (var MD5Crypt = new MD5CryptoServiceProvider())
            {
                byte[] MD5h1 = MD5Crypt.ComputeHash(Unicode2Ansi_Array(Plaintext));
                /*  As this function should maintain the previous hash format,
                    the sum of the two nibbles of each byte is mapped to one
                    character. The first byte modulo 6 is used to offset this
                    sum, and the offset changes at every byte, so that equal
                    bytes at different positions give different characters. */
                byte bMod = (byte) (MD5h1[0] % 6);
                foreach (byte b in MD5h1) {
                    byte bb = (byte) ((b & 0xF) + (b >> 4) + bMod);
                    Buffer.Append((char) (bb < 10 ? bb + '0' : bb - 10 + 'A'));
                    if (bMod >= 5) bMod = 0;
                    else bMod++;
                }
            }
            return Buffer.ToString();
		}
		/// <summary>
		/// Gives 32 characters, one per SHA-256 byte, computed as low nibble + (byte&gt;&gt;2)%6 +
		/// 3 × high nibble. Sums below 10 become digits, sums below 39 are shifted from '5', and
		/// the rest are shifted from ':'. Example: 0x34 gives 4+1+9 = 14, so '5'+14 = 'C'; 0xFF
		/// gives 15+3+45 = 63, so 'y'.
		/// </summary>
		internal static string Crypt2(string Plaintext)
		{
            if (Plaintext == null) return "";
            var Buffer = new StringBuilder(32);
            using (var SHACrypt = new SHA256Managed())
            {
                byte[] SHAh1 = SHACrypt.ComputeHash(Unicode2Ansi_Array(Plaintext));
                foreach (byte b in SHAh1)
                {
                    byte bb = (byte)((b & 0xF) + ((b >> 2) % 6) + ((b >> 4) * 3));
                    Buffer.Append((char)(bb + (bb < 10 ? '0' : bb < 39 ? '5' : ':')));
                }
            }
            return Buffer.ToString();
		}


		/// <summary>
		/// Null or empty gives null, and any other value gives 66 bytes. The first byte is a seed
		/// from 0 to 254. It is followed by 65 bytes from new Random(seed): the first is XORed with
		/// the byte count, and the next ones are XORed with the password bytes. If the encoded
		/// bytes exceed 64, only the first 64 characters are encoded.
		/// </summary>
		internal static byte[] CryptPass(string Value)
		{
			byte[] sv;
            byte[] Ret;
            if (Value != null && Value != "")
            {
                sv = Encoding.Default.GetBytes(Value);
                if (sv.Length > maxPassLength)
                    sv = Encoding.Default.GetBytes(Value.Substring(0, maxPassLength));

                using (MemoryStream ms = new MemoryStream())
                {
                    // Random seed byte
                    byte Prefix = (byte)(new System.Random().Next(0, 255));
                    ms.WriteByte(Prefix);
                    Random rnd = new Random(Prefix);
                    byte[] b = new byte[maxPassLength + 1];
                    rnd.NextBytes(b);
                    b[0] ^= (byte)sv.Length;
                    for (int i = 0; i < sv.Length; i++)
                    {
                        b[i + 1] ^= sv[i];
                    }
                    ms.Write(b, 0, maxPassLength + 1);
                    // MemoryStream.ToArray still returns the written bytes after Close.
                    ms.Close();
                    Ret = ms.ToArray();
                }
            }
            else return null;
            return Ret;
        }
        /// <summary>
        /// Rebuilds the same 65 bytes from the seed, recovers the length from the second byte, then
        /// unmasks that many bytes. Null, empty or length zero give an empty string.
        /// </summary>
        internal static string DecryptPass(byte[] Value)
		{
            if (Value == null || Value.Length == 0) return "";
            using (MemoryStream ms = new MemoryStream(Value))
            {
                // fetch Randseed
                Random rnd2 = new Random(ms.ReadByte());
                byte[] b = new byte[maxPassLength + 1];
                rnd2.NextBytes(b);
                byte l = (byte)(b[0] ^ ms.ReadByte());
                byte[] sv = new byte[l];
                if (l > 0)
                {
                    for (int i = 0; i < l; i++)
                    {
                        sv[i] = (byte)(b[i + 1] ^ ms.ReadByte());
                    }
                    return Encoding.Default.GetString(sv);
                }
                return "";
            }
        }

        /// <summary>
        /// Moves each character into the SecureString and overwrites it in the caller's array with
        /// a space; Ca must not be null.
        /// </summary>
        public static SecureString GetSecureString_RO(ref char[] Ca)
        {
            var Ret = new SecureString();
            for (int i = 0; i < Ca.Length; i++)
            {
                Ret.AppendChar(Ca[i]);
                Ca[i] = ' ';
            }
            Ret.MakeReadOnly();
            return Ret;
        }

        /// <summary>
        /// Hashes the text twice with SHA-1. The result is a quote, '*', 40 upper-case hex digits
        /// and a quote, 43 characters in all.
        /// </summary>
        internal static string MySQL_make_scramble_password(string Plaintext)
        {
            if (Plaintext == null) return "";
            var Buffer = new StringBuilder(43);
            using (var SHACrypt = new SHA1Managed())
            {
                byte[] SHAh1 = SHACrypt.ComputeHash(SHACrypt.ComputeHash(Encoding.Default.GetBytes(Plaintext)));
                SHACrypt.Clear();
                Buffer.Append("'*");
                foreach (byte b in SHAh1)
                {
                    Buffer.Append(b.ToString("X2"));
                }
            }
            return Buffer.Append("'").ToString();
        }
        /// <summary>
        /// Gives a quote, 'md5', 32 lower-case MD5 hex digits and a quote, 37 characters.
        /// </summary>
        internal static string Postgres_make_scramble_password(string Plaintext)
        {
            if (Plaintext == null) return "";
            var Buffer = new StringBuilder(37);
            using (var SHACrypt = new MD5CryptoServiceProvider())
            {
                byte[] SHAh1 = SHACrypt.ComputeHash(Encoding.Default.GetBytes(Plaintext));
                SHACrypt.Clear();
                Buffer.Append("'md5");
                foreach (byte b in SHAh1)
                {
                    Buffer.Append(b.ToString("x2"));
                }
            }
            return Buffer.Append("'").ToString();
        }
    }
}
