using System;
using System.Runtime.InteropServices;

namespace CRXI_PrintLib
{
	/// <summary>
	/// Die Geräteeigenschaften eines Druckers in Gerätepixeln (GetDeviceCaps): Auflösung, physische
	/// Papiergröße und der nicht bedruckbare Rand oben links.
	/// </summary>
	public struct PRINTER_CAPS
	{
		public int DpiX;
		public int DpiY;
		public int PhysWidth;
		public int PhysHeigth;
		public int PhysOffsX;
		public int PhysOffsY;
	}

	/// <summary>Die Druckerbeschreibung der Ebene 2 des Spoolers (GetPrinter, Win32 PRINTER_INFO_2).</summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct PRINTER_INFO_2
	{
		[MarshalAs(UnmanagedType.LPWStr)] public string pServerName;
		[MarshalAs(UnmanagedType.LPWStr)] public string pPrinterName;
		[MarshalAs(UnmanagedType.LPWStr)] public string pShareName;
		[MarshalAs(UnmanagedType.LPWStr)] public string pPortName;
		[MarshalAs(UnmanagedType.LPWStr)] public string pDriverName;
		[MarshalAs(UnmanagedType.LPWStr)] public string pComment;
		[MarshalAs(UnmanagedType.LPWStr)] public string pLocation;
		public IntPtr pDevMode;
		[MarshalAs(UnmanagedType.LPWStr)] public string pSepFile;
		[MarshalAs(UnmanagedType.LPWStr)] public string pPrintProcessor;
		[MarshalAs(UnmanagedType.LPWStr)] public string pDatatype;
		[MarshalAs(UnmanagedType.LPWStr)] public string pParameters;
		public IntPtr pSecurityDescriptor;
		public uint Attributes;
		public uint Priority;
		public uint DefaultPriority;
		public uint StartTime;
		public uint UntilTime;
		public uint Status;
		public uint cJobs;
		public uint AveragePPM;
	}
}
