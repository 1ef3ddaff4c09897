using System;

namespace WaWi.Belege.Base
{
	/// <summary>
	/// Die Bits der Spalte LagerbelegeErzeugen einer Position (so schreibt und liest sie
	/// BasisArtikelPosition): 1 erzeugt einen Rüstschein, 2 eine Einlagerung. BestandBuchen steht
	/// für "die Position bucht Bestand" (eines der beiden Bits).
	/// </summary>
	[Flags]
	public enum GenErzeugenFlags
	{
		Keine = 0,
		Rüstschein = 1,
		Einlagerung = 2,
		BestandBuchen = Rüstschein | Einlagerung
	}
}
