using System;

namespace DatabaseLibrary.OSVersionExtension
{
	/// <summary>
	/// The Windows operating system.
	/// </summary>
	public enum OperatingSystem
	{
		/// <summary>
		/// Unknown operating system.
		/// </summary>
		Unknown = 0,

		/// <summary>
		/// Windows 2000 (Codename Windows 5.0)
		/// </summary>
		Windows2000,

		/// <summary>
		/// Windows XP (Codename Windows 5.1)
		/// </summary>
		WindowsXP,

		/// <summary>
		/// Windows XP x64 Professional Edition (Codename Windows 5.2.3790.1830)
		/// </summary>
		WindowsXPProx64,

		/// <summary>
		/// Windows Home Server (Codename Windows 5.2.4500.0)
		/// </summary>
		WindowsHomeServer,

		/// <summary>
		/// Windows Server 2003 (Codename Windows 5.2.3790.0)
		/// </summary>
		WindowsServer2003,

		/// <summary>
		/// Windows Server 2003 R2 (Codename Windows 5.2.4005.2)
		/// </summary>
		WindowsServer2003R2,

		/// <summary>
		/// Windows Vista (Codename Windows 6.0.6000.16386)
		/// </summary>
		WindowsVista,

		/// <summary>
		/// Windows Server 2008 (Codename Windows 6.0.6001.18041)
		/// </summary>
		WindowsServer2008,

		/// <summary>
		/// Windows Server 2008 R2
		/// </summary>
		WindowsServer2008R2,

		/// <summary>
		/// Windows 7
		/// </summary>
		Windows7,

		/// <summary>
		/// Windows Server 2012
		/// </summary>
		WindowsServer2012,

		/// <summary>
		/// Windows 8
		/// </summary>
		Windows8,

		/// <summary>
		/// Windows 8.1
		/// </summary>
		Windows81,

		/// <summary>
		/// Windows Server 2012 R2
		/// </summary>
		WindowsServer2012R2,

		/// <summary>
		/// Windows Server 2016
		/// and
		/// Windows Server 2019
		/// </summary>
		WindowsServer20162019,

		/// <summary>
		/// Windows 10
		/// </summary>
		Windows10
	}
}
