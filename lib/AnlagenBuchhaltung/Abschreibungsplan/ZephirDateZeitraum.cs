using System;
using DatabaseLibrary;

namespace AnlagenBuchhaltung
{
	/// <summary>
	/// Between, wie der Anlagespiegel es liest: liegt das Datum im Zeitraum von..bis (beide eingeschlossen, nur der Tag zählt)?
	/// </summary>
	internal static class ZephirDateZeitraum
	{
		internal static bool Between(this ZephirDate Datum, DateTime von, DateTime bis)
		{
			return Datum != null && Datum.Date.Date >= von.Date && Datum.Date.Date <= bis.Date;
		}
	}
}
