using System;
using System.Diagnostics.CodeAnalysis;

namespace DatabaseLibrary.OSVersionExtension.Win32API
{
	/// <summary>
	/// Byte-sized and numbered 1 to 3 to match the wProductType field of OSVERSIONINFOEX; a zero
	/// read from that field has no named member.
	/// </summary>
	public enum ProductType : byte
	{
		/// <summary>
		/// The system is a workstation.
		/// </summary>
		Workstation = 1,

		/// <summary>
		/// The system is a domain controller.
		/// </summary>
		DomainController,

		/// <summary>
		/// The system is a server but not a domain controller.
		/// </summary>
		Server
	}

	/// <summary>
	/// Sized as ushort to match the 16-bit wSuiteMask field; several flags can be set at once, so
	/// test bits with a bitwise AND rather than equality.
	/// </summary>
	[Flags]
	public enum SuiteMask : ushort
	{
		VER_SUITE_SMALLBUSINESS = 0x00000001,
		VER_SUITE_ENTERPRISE = 0x00000002,
		VER_SUITE_BACKOFFICE = 0x00000004,
		/// <summary>
		/// Microsoft Terminal Services is installed. This component is used to
		/// identify any of the following products: Windows Server 2019, Windows
		/// Server 2016, Windows Server 2012 R2, Windows Server 2012, Windows
		/// Server 2008 R2, Windows Server 2008, or Remote Desktop Services
		/// </summary>
		VER_SUITE_TERMINAL = 0x00000010,
		VER_SUITE_SMALLBUSINESS_RESTRICTED = 0x00000020,
		/// <summary>
		/// Microsoft Windows XP Embedded is installed
		/// </summary>
		VER_SUITE_EMBEDDEDNT = 0x00000040,
		/// <summary>
		/// Windows Server 2008 Datacenter, Windows Server 2003, Datacenter Edition,
		/// or Windows 2000 Datacenter Server is installed.
		/// </summary>
		VER_SUITE_DATACENTER = 0x00000080,
		/// <summary>
		/// Remote Desktop is supported, but only one interactive session is
		/// supported. This value is set unless the system is running in
		/// application server mode.
		/// </summary>
		VER_SUITE_SINGLEUSERTS = 0x00000100,
		/// <summary>
		/// Windows Vista Home Premium, Windows Vista Home Basic, or Windows XP Home
		/// Edition is installed.
		/// </summary>
		VER_SUITE_PERSONAL = 0x00000200,
		/// <summary>
		/// Windows Server 2008 R2 Web Server or Windows Server 2008 Web Server is
		/// installed.
		/// </summary>
		VER_SUITE_BLADE = 0x00000400,
		/// <summary>
		/// 0x8000 is the top bit of the ushort and is listed out of numeric order; member order
		/// does not affect the values.
		/// </summary>
		VER_SUITE_WH_SERVER = 0x00008000,
		/// <summary>
		/// Windows Server 2008 Storage is installed.
		/// </summary>
		VER_SUITE_STORAGE_SERVER = 0x00002000,
		/// <summary>
		/// Windows Server 2008 Compute Cluster is installed.
		/// </summary>
		VER_SUITE_COMPUTE_SERVER = 0x00004000
	}

	/// <summary>
	/// Only success is named; any other value returned by RtlGetVersion means the call failed and
	/// the structure contents are not to be used.
	/// </summary>
	public enum NTSTATUS : uint
	{
		STATUS_SUCCESS = 0x00000000
	}

	/// <summary>
	/// Windows API interface.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Versioninfo")]
	[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", MessageId = "DatabaseLibraryNUnit.OSVersionExtension.Win32API")]
	[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "byte")]
	public interface IWin32API
	{
		/// <summary>
		/// Returns version information about the currently running operating
		/// system.
		/// </summary>
		/// <param name="versionInfo">
		/// A reference to an OSVersionInfoEx structure that contains
		/// the version and product information retrieved by this function.
		/// This parameter must be passed to the GetVersionEx with the correct
		/// OsVersionInfoSize value.
		/// </param>
		/// <returns>
		/// STATUS_SUCCESS - Success
		/// Other - See System Error Codes.
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
		NTSTATUS RtlGetVersion(ref OSVERSIONINFOEX versionInfo);

		/// <summary>
		/// Retrieves various system metrics and configuration settings.
		/// </summary>
		/// <param name="smIndex">The system metric or configuration setting to
		/// retrieve.</param>
		/// <returns>
		/// If the function succeeds, the return value is the requested system
		/// metric. If the system metric is not configured, the return value is 0.
		/// Check the "Remarks" section for more information.
		/// 
		/// If the function fails, the return value is 0. To get extended error
		/// information, call GetLastError.
		/// </returns>
		int GetSystemMetrics(SystemMetric smIndex);
	}
}
