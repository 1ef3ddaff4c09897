using System.Runtime.InteropServices;

namespace DatabaseLibrary.OSVersionExtension.Win32API
{
	/// <summary>
	/// The Windows version structure that IWin32API.RtlGetVersion fills: OSVersionInfoSize must be set to
	/// the structure's size (Marshal.SizeOf) before the call.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct OSVERSIONINFOEX
	{
		public int OSVersionInfoSize;
		public int MajorVersion;
		public int MinorVersion;
		public int BuildNumber;
		public int PlatformId;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
		public string CSDVersion;
		public ushort ServicePackMajor;
		public ushort ServicePackMinor;
		public SuiteMask SuiteMask;
		public ProductType ProductType;
		public byte Reserved;
	}

	/// <summary>
	/// The system metrics IWin32API.GetSystemMetrics is asked for (the Windows SM_ indices).
	/// </summary>
	public enum SystemMetric
	{
		SM_CXSCREEN = 0,
		SM_CYSCREEN = 1,
		SM_TABLETPC = 86,
		SM_MEDIACENTER = 87,
		SM_STARTER = 88,
		SM_SERVERR2 = 89,
		SM_REMOTESESSION = 0x1000
	}
}
