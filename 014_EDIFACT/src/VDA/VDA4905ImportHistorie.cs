/*
 * Keeps one static list of VDA4905Ordnungssatz entries that is shared by every caller and reached
 * only through the static Find and Add methods. The private constructor keeps other classes from
 * creating an instance.
 */
using System.Collections.Generic;
namespace VDA
{
	/// <summary>
	/// History of imported and skipped VDA4905Ordnungssatz (Cache)
	/// </summary>
	public partial class VDA4905ImportHistorie
	{
		private static List<VDA4905Ordnungssatz> historie = new System.Collections.Generic.List<VDA4905Ordnungssatz>();
		
		private VDA4905ImportHistorie()
		{
		}
		public static VDA4905Ordnungssatz Find(VDA4905Ordnungssatz satz)
		{
			return null;
		}
		public static void Add(VDA4905Ordnungssatz satz)
		{

		}
	}
}
