using System;

namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Ein Termin (PIMModul.Termin), wie ihn Teile ohne Verweis auf das PIM-Modul drucken:
	/// Betreff, Bemerkungen (Text oder RTF), Beginn und ob er ohne Uhrzeit (ganztägig) ist.
	/// </summary>
	public interface ITermin
	{
		string Betreff { get; }

		string Bemerkungen { get; }

		DateTime TerminBeginn { get; }

		bool OhneUhrzeit { get; }
	}
}
