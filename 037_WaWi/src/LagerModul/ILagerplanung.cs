/*
 * IArtikelPosition inherits this. It declares one nine-argument Lagerplanen call, the
 * Lagerplanungen as a ReadOnlyCollection that callers cannot add to, and Positionstyp.
 */
using System;
using System.Collections.ObjectModel;
using BelegeModul;

namespace LagerModul
{
	public interface ILagerplanung
	{
		void Lagerplanen(LagerplanungsTyp Typ, decimal Menge, DateTime Datum, IBeleg Beleg, int PosID, LagerPlatz Ziellager, Option Option, bool RelativeMenge, bool Abschluß);
		ReadOnlyCollection<Lagerplanung> Lagerplanungen { get; }
		PositionsTyp Positionstyp { get; }
	} // public interface ILagerplanung
}
