using System.Collections.Generic;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Belege;

namespace FiBuModul.Steuerschlüssel
{
	/// <summary>
	/// Was die Bestimmung der Quellensteuerschlüssel von einem Geschäftspartner braucht: seine
	/// Steuerregelung, seinen Steuerzahlertyp, seine Anschrift (deren Ort) und seine Befreiungen.
	/// </summary>
	public interface IGeschäftspartner
	{
		Steuerregelung Steuerregelung { get; }
		SteuerzahlerTyp SteuerzahlerTyp { get; }
		Anschrift Anschrift { get; }
		/// <summary>
		/// Befreiung von der Quellensteuer, in fester Reihenfolge: Gewinn, MwSt, GwSt (Index:
		/// SchlüsselArt.ID - SchlüsselArt.Quellensteuerindex).
		/// </summary>
		List<bool> QStBefreiungsliste { get; }
	}
}
