// Stand-in for the dispatcher interface of the licence dongle's API (Aladdin.HASP.Internal). The callers only
// implement it (ApiDispatcherLinux64); no caller calls through it, so it names no members.
namespace Aladdin.HASP.Internal
{
	/// <summary>
	/// Gemeinsamer Typ der plattformabhängigen Dongle-Aufrufer.
	/// </summary>
	internal interface ApiDispatcher
	{
	}
}
