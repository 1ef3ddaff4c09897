using System.Collections.Generic;

namespace PPS.Ressourcen.Maschinen
{
	/// <summary>
	/// Die Maschinen, die eine Auswertung der Feinterminierung durchläuft (FLSRessourcenMonat.LadeEinträgeSortiert).
	/// </summary>
	public class MaschinenCollection : List<Maschine>
	{
	}
}
