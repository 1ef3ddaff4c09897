// Stand-in for the native library of the licence dongle (NativeMethodsLinux64.NativeMethods over the vendor's
// shared library), which these machines lack. Every entry point answers that no key is present: no login
// succeeds, nothing is read, decrypted or converted, so the licence checks built on it stay in force.
using System;
using Aladdin.HASP;

namespace NativeMethodsLinux64
{
	/// <summary>
	/// Einstiegspunkte der Dongle-Bibliothek; ohne Gerät antwortet jeder mit "kein Schlüssel".
	/// </summary>
	internal static class NativeMethods
	{
		private const HaspStatus KeinSchluessel = HaspStatus.KeinSchluessel;

		public static HaspStatus hasp_login(int feature_id, IntPtr vendor_code, ref int handle)
		{
			return KeinSchluessel;
		}

		public static HaspStatus hasp_login_scope(int feature_id, IntPtr scope, IntPtr vendor_code, ref int handle)
		{
			return KeinSchluessel;
		}

		public static HaspStatus hasp_logout(int handle)
		{
			return KeinSchluessel;
		}

		public static HaspStatus hasp_encrypt(int handle, IntPtr buffer, int length)
		{
			return KeinSchluessel;
		}

		public static HaspStatus hasp_decrypt(int handle, IntPtr buffer, int length)
		{
			return KeinSchluessel;
		}

		public static HaspStatus hasp_legacy_encrypt(int handle, IntPtr buffer, int length)
		{
			return KeinSchluessel;
		}

		public static HaspStatus hasp_legacy_decrypt(int handle, IntPtr buffer, int length)
		{
			return KeinSchluessel;
		}

		public static HaspStatus hasp_read(int handle, int fileid, int offset, int length, IntPtr buffer)
		{
			return KeinSchluessel;
		}

		/// <summary>Liest einen Einzelwert: ohne Schlüssel bleibt er unverändert.</summary>
		public static HaspStatus hasp_read<T>(int handle, int fileid, int offset, int length, ref T buffer)
		{
			return KeinSchluessel;
		}

		public static HaspStatus hasp_write(int handle, int fileid, int offset, int length, IntPtr buffer)
		{
			return KeinSchluessel;
		}

		public static HaspStatus hasp_write<T>(int handle, int fileid, int offset, int length, ref T buffer)
		{
			return KeinSchluessel;
		}

		public static HaspStatus hasp_get_size(int handle, int fileid, ref int size)
		{
			return KeinSchluessel;
		}

		public static HaspStatus hasp_get_rtc(int handle, ref long time)
		{
			return KeinSchluessel;
		}

		public static HaspStatus hasp_legacy_set_rtc(int handle, long new_time)
		{
			return KeinSchluessel;
		}

		public static HaspStatus hasp_legacy_set_idletime(int handle, short idle_time)
		{
			return KeinSchluessel;
		}

		public static HaspStatus hasp_get_info(IntPtr scope, IntPtr format, IntPtr vendor_code, ref IntPtr info)
		{
			return KeinSchluessel;
		}

		public static HaspStatus hasp_get_sessioninfo(int handle, IntPtr format, ref IntPtr info)
		{
			return KeinSchluessel;
		}

		/// <summary>Gibt nichts frei: dieser Ersatz legt nie Speicher an.</summary>
		public static void hasp_free(IntPtr info)
		{
		}

		public static HaspStatus hasp_update(IntPtr update_data, ref IntPtr ack_data)
		{
			return KeinSchluessel;
		}

		/// <summary>Abkoppeln einer Lizenz (als Zeiger oder als Zeichenketten übergeben).</summary>
		public static HaspStatus hasp_detach<TAktion, TScope, TVendor, TEmpfaenger, TInfo>(TAktion detach_action, TScope scope, TVendor vendor_code, TEmpfaenger recipient, ref TInfo info)
		{
			return KeinSchluessel;
		}

		/// <summary>Übertragen einer Lizenz (als Zeiger oder als Zeichenketten übergeben).</summary>
		public static HaspStatus hasp_transfer<TAktion, TScope, TVendor, TEmpfaenger, TInfo>(TAktion action, TScope scope, TVendor vendor_code, TEmpfaenger recipient, ref TInfo info)
		{
			return KeinSchluessel;
		}

		public static HaspStatus hasp_get_version(ref int major_version, ref int minor_version, ref int build_server, ref int build_number, IntPtr vendor_code)
		{
			return KeinSchluessel;
		}

		public static HaspStatus hasp_datetime_to_hasptime(int day, int month, int year, int hour, int minute, int second, ref long time)
		{
			return KeinSchluessel;
		}

		public static HaspStatus hasp_hasptime_to_datetime(long time, ref int day, ref int month, ref int year, ref int hour, ref int minute, ref int second)
		{
			return KeinSchluessel;
		}
	}
}
