/*
 * Contract for objects that hold Lagerplanung entries, exposed read-only so callers cannot add or
 * remove entries through it, that report their PositionsTyp and that record a planning step.
 * Lagerplanen takes the type, quantity, date, document, position ID, article object, target
 * location, Option and a reservation flag.
 */
using System;
using System.Collections.ObjectModel;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Belege;
using WaWi.Belege.Interfaces;
using WaWi.Geschäftspartner;
using WaWi.Belege.Base;

namespace WaWi.Artikel.Lagerverwaltung.Lagerplanung
{
    public interface ILagerplanung
    {
        ReadOnlyCollection<Lagerplanung> Lagerplanungen { get; }
        PositionsTyp Positionstyp { get; }
        void Lagerplanen(LagerplanungsTyp Typ, decimal Menge, DateTime Datum, IBeleg Beleg, int PosID, ArtikelObjekt ArtikelObjekt, LagerPlatz Ziellager, Option Option, bool Reservieren);
    }
}
