// Stand-in for the constants of ERiC, the tax authority's ELSTER transmission library (ericapi.dll with its
// C headers; no registry serves it). ElsterFormular names these codes beside its own P/Invoke declarations
// (ERiC_Modul). The library itself is not here: every ERiC call fails to load ("Die DLL (ericapi.dll) kann
// nicht geladen werden"), ElsterFormular reports it and nothing is sent. The numbers are the stand-in's own,
// not ERiC's: with the real library its header values are to be taken.
namespace PeriodenAbschluss.Elster
{
	/// <summary>Kennungen für Zertifikats- und PIN-Abfragen.</summary>
	public enum ERiCAlgorithmID
	{
		STUER_ART_SIGKEY_PLUS_VERSCHLUESSELUNG = 1,
		PARAM_PINSTATUS = 2
	}

	/// <summary>Schlüsseltypen der PIN-Statusabfrage.</summary>
	public enum ESteuerdatenTransferExitCode
	{
		TYPE_TRANSPORTSCHLUESSEL = 1
	}

	/// <summary>PIN-Status eines Zertifikats.</summary>
	public enum ESteuerdatenTransferPinEnum
	{
		StatusPinOk = 0,
		StatusPinLocked = 1,
		StatusPreviousPinError = 2,
		StatusLockedIfPinError = 3
	}

	/// <summary>Rückgabe einer Bearbeitung: die Daten sind nicht plausibel (nicht gesendet).</summary>
	public enum IPC_CODES
	{
		PLAUSIFEHLER = -1
	}
}
