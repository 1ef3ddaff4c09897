// Stand-in for the HASP HL dongle driver wrapper (class HASP_HL) that CallaTia.Dongle calls. The dongle is a
// device these machines lack: every call answers that no key is present. The login (F17) never succeeds,
// so CallaTia's licence checks stay in force; nothing here passes a check or decodes anything.
using System;

/// <summary>
/// Treiber-Hülle eines HASP-HL-Dongles; ohne Gerät meldet sie stets "kein Schlüssel".
/// </summary>
public class HASP_HL
{
	/// <summary>Status "Hardlock-Fehler" (Wert 3 im Lizenzstatus der Aufrufer): kein Schlüssel gefunden.</summary>
	public const int StatusKeinSchluessel = 3;

	private const string MeldungKeinSchluessel = "Kein HASP-Schlüssel vorhanden.";

	private readonly int modus;
	private readonly int version;

	public HASP_HL(int modus, int version)
	{
		this.modus = modus;
		this.version = version;
	}

	/// <summary>Anmelden am Schlüssel für ein Programm-Modul: ohne Schlüssel immer false.</summary>
	public object F17(object a, object b, object progId, object c)
	{
		return false;
	}

	/// <summary>Abmelden vom Schlüssel.</summary>
	public object F18(object a, object b, object c, object d)
	{
		return false;
	}

	/// <summary>Schlüsselstatus: ohne Schlüssel immer der Hardlock-Fehler.</summary>
	public object F15(object a, object b, object c, object d)
	{
		return StatusKeinSchluessel;
	}

	public uint GetKeyID()
	{
		return 0;
	}

	public int GetNetType()
	{
		return 0;
	}

	public string GetKeyType()
	{
		return string.Empty;
	}

	public int Get_LicCount(int progId)
	{
		return 0;
	}

	public string GetOwner()
	{
		return string.Empty;
	}

	public ushort GetMasterCounter()
	{
		return 0;
	}

	public bool Ping()
	{
		return false;
	}

	public bool SetIdleTime(ushort idleTime)
	{
		return false;
	}

	public void SetNetDateTime(DateTime netDateTime)
	{
	}

	/// <summary>Schlüsselinformation (C2V): ohne Schlüssel leer.</summary>
	public string Get_C2V()
	{
		return string.Empty;
	}

	/// <summary>Lizenzdatei auf den Schlüssel schreiben: ohne Schlüssel nicht möglich.</summary>
	public bool ProgramLicenseFile(object hasp, string filename)
	{
		return false;
	}

	public string GetKeyServer()
	{
		return string.Empty;
	}

	public int GetLicenseMemSize()
	{
		return 0;
	}

	public string GetLastError()
	{
		return MeldungKeinSchluessel;
	}

	public void ResetInit()
	{
	}

	public bool CheckExtendedFeature(object hasp, string featureReqCode, int featureId, string dataString)
	{
		return false;
	}
}
