// Stand-in for the status codes of the licence dongle's API (Aladdin.HASP), whose device and native library
// these machines lack. Only the codes the callers name, plus the one answer this stand-in gives.
namespace Aladdin.HASP
{
	/// <summary>
	/// Antwort einer Dongle-Abfrage.
	/// </summary>
	public enum HaspStatus
	{
		/// <summary>Abfrage gelungen (gibt dieser Ersatz nie zurück).</summary>
		StatusOk = 0,

		/// <summary>Kein Schlüssel vorhanden: die einzige Antwort dieses Ersatzes.</summary>
		KeinSchluessel = 7,

		/// <summary>Auf dieser Plattform nicht vorhanden.</summary>
		NotImplemented = 698
	}
}
