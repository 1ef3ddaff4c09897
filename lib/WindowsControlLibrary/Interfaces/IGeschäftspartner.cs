using System.Collections.Generic;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Belege;

namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Was das Rechnungswesen von einem Geschäftspartner (Kunde/Lieferant der WaWi) für die Suche des
	/// Quellensteuerschlüssels braucht, ohne die WaWi zu kennen: Steuerregelung, Steuerzahlertyp, die
	/// Anschrift (deren Ort) und die Befreiungen in der festen Reihenfolge Gewinn, MwSt, Gewerbesteuer.
	/// </summary>
	public interface IGeschäftspartner
	{
		Anschrift Anschrift { get; }
		Steuerregelung Steuerregelung { get; }
		SteuerzahlerTyp SteuerzahlerTyp { get; }
		List<bool> QStBefreiungsliste { get; }
	}
}
