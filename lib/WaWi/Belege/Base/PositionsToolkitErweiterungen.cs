using WaWi.Belege.Interfaces;

namespace WaWi.Belege.Base
{
	/// <summary>
	/// Die Positionsfunktionen des <see cref="PositionsToolkit"/>, wie die Belegmasken sie an der Position aufrufen.
	/// </summary>
	public static class PositionsToolkitErweiterungen
	{
		public static bool HatObjektbehandlung(this IArtikelPosition Pos)
		{
			return PositionsToolkit.HatObjektbehandlung(Pos);
		}

		public static bool ObjektMengeAnzeigen(this IArtikelPosition Pos)
		{
			return PositionsToolkit.ObjektMengeAnzeigen(Pos);
		}

		public static void FolgeartikelPositionenZuStücklistenPositionEinfügen(this IArtikelPosition Pos, bool NEU, bool KupferpreisNeuberechnen = true)
		{
			PositionsToolkit.FolgeartikelPositionenZuStücklistenPositionEinfügen(Pos, NEU, KupferpreisNeuberechnen);
		}
	}
}
