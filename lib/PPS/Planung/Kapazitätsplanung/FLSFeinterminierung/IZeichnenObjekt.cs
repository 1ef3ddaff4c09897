using System;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung
{
	/// <summary>
	/// Ein Balken der Feinterminierungstafel neben den Zuordnungen (Zeiterfassung, Unterbrechung,
	/// Abwesenheit): sein Zeitraum und das Rechteck, in das er gezeichnet wird.
	/// </summary>
	public interface IZeichnenObjekt
	{
		int ObjektID { get; }
		DateTime StartZeit { get; }
		DateTime EndeZeit { get; }
		int DrawCoordLeft { get; set; }
		int DrawCoordRight { get; set; }
		int DrawCoordTop { get; set; }
		int DrawCoordBottom { get; set; }
		int DrawLevel { get; set; }
	}
}
