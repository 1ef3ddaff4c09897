namespace CallaTia
{
	/// <summary>
	/// Gehaertetes Support-Dummy
	/// </summary>
	internal sealed class HASP_Dummy
	{
		/// <summary>
		/// konstant:	false
		/// </summary>
		public readonly bool valid = false;

		/// <summary>
		/// Standard-Konstruktor dient nur zur Verwirrung und Authentifizierung des echten SecCode!
		/// </summary>
		[System.Security.Permissions.StrongNameIdentityPermissionAttribute(
			 System.Security.Permissions.SecurityAction.LinkDemand,
			 PublicKey = "002400000480000094000000060200000024000052534131000400000100010039F085D4DEF2CC0A1DE0F49313D382AB942556F20737943624891965EEAAFC4093B27E3EBBF8BC1C68D00531B1335EE7B7428B4C06879A6E78F7ED1876F3AF931582EAFFCD25832BBF1D54B7077D8ACB214E2FFAFE88091438E90750C8A9AE8C23ADBBBB76C7C7FE70EFC1A56C05B0D8119B34DE7969BC370F4DB5A0B0A137B4")]
		public HASP_Dummy()
		{
			valid = false;
			throw new System.Security.SecurityException("Es konnte keine Dummy-Lizenz erzeugt werden.");
		}
	}

	/// <summary>
	/// Meldungs-Tools fuer Lizenzinformationen
	/// </summary>
	public class LicenseStatusHelper
	{
		/// <summary>
		/// Erzeugt den Statuscode-Hash f.d. Server
		/// </summary>
		/// <param name="ls"></param>
		/// <returns></returns>
		public static string GetStatusCode(LizenzStatus ls)
		{
			switch (ls)
			{
				case LizenzStatus.OK:
					return "";

				case LizenzStatus.InitError:
					return "IT";

				case LizenzStatus.TimespanError:
					return "TS";

				case LizenzStatus.HP_Error:
					return "HP";

				case LizenzStatus.ZM_Error:
					return "ZM";

				case LizenzStatus.ReadError:
					return "RD";

				case LizenzStatus.VersionError:
					return "VS";

				case LizenzStatus.LicenseError:
					return "LC";

				case LizenzStatus.DemoEndError:
					return "DE";

				case LizenzStatus.MandantOffline:
					return "OF";

				case LizenzStatus.ExpiredError:
					return "EX";

				default:
					return "UK";
			}
		}
	}
}
