/*
 * Declares sequentially laid out, ANSI-marshalled structs that pass crypto, print and certificate
 * parameters to native code.
 */
using System;
using System.Runtime.InteropServices;

namespace PeriodenAbschluss.Elster
{
	#region Crypto-Parameter

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct crypto_parameter
	{
		[MarshalAs(UnmanagedType.U4)]
		public UInt32 version;

		[MarshalAs(UnmanagedType.U4)]
		public UInt32 zertifikathandle;

		/// <summary>
		/// LPStr passes the PIN as a pointer to a null-terminated ANSI string.
		/// </summary>
		[MarshalAs(UnmanagedType.LPStr)]
		public String pin;

		[MarshalAs(UnmanagedType.LPStr)]
		public string abrufcode;
	}

	#endregion Crypto-Parameter

	#region Druck

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct druck_parameter
	{
		[MarshalAs(UnmanagedType.U4)]
		public UInt32 version;

		/// <summary>
		/// Flags such as vorschau and duplexDruck are 4-byte unsigned integers rather than bool, so
		/// they match a native 32-bit field.
		/// </summary>
		[MarshalAs(UnmanagedType.U4)]
		public UInt32 vorschau;

		[MarshalAs(UnmanagedType.U4)]
		public UInt32 ersteSeite;

		[MarshalAs(UnmanagedType.U4)]
		public UInt32 duplexDruck;

		[MarshalAs(UnmanagedType.LPStr)]
		public string pdfName;

		[MarshalAs(UnmanagedType.LPStr)]
		public string fussText;
	}

	#endregion Druck

	#region Zertifkat-Parameter

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct zertifikat_parameter
	{
		/// <summary>
		/// These fields have no MarshalAs, but the struct-level CharSet.Ansi still marshals the
		/// strings as ANSI string pointers.
		/// </summary>
		public UInt32 version;

		public string abteilung;
		public string adresse;
		public string beschreibung;
		public string email;
		public string land;
		public string name;
		public string organisation;
		public string ort;
	}

	#endregion Zertifkat-Parameter
}
