/*
 * Defines the stock planning kinds as fixed EnumWrapper instances, each with a numeric id and a
 * display text, and derives the kind that a document position books. GetPlanungstyp first picks a
 * base kind from the document type, the position type and the reservation flag, then passes
 * negative quantities through Negate to get the opposite booking.
 */
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using BelegeModul;

namespace LagerModul {

public class LagerplanungsTyp : EnumWrapper {

    public static readonly LagerplanungsTyp None      = new LagerplanungsTyp(0, "Keine");
    public static readonly LagerplanungsTyp Bestellt  = new LagerplanungsTyp(1, "Bestellt");
    public static readonly LagerplanungsTyp Verfügt   = new LagerplanungsTyp(2, "Verfügt");
    public static readonly LagerplanungsTyp Reserviert= new LagerplanungsTyp(3, "Reserviert");
    public static readonly LagerplanungsTyp Produziert= new LagerplanungsTyp(4, "In Produktion");

    public static readonly LagerplanungsTyp Rücknahme = new LagerplanungsTyp(6, "Rücknahme");
    public static readonly LagerplanungsTyp Rückgabe  = new LagerplanungsTyp(7, "Rückgabe");
    public static readonly LagerplanungsTyp Verliehen = new LagerplanungsTyp(8, "Verliehen");

	/// <summary>
	/// The constructor is private, so the static fields above are the only instances, and reference
	/// comparison with == is enough.
	/// </summary>
	private LagerplanungsTyp(int id, String bez)
		:base(id, bez)
		{}

    /// <summary>
    /// The base lookup searches the instances of this type by id, and the result is cast back to
    /// LagerplanungsTyp.
    /// </summary>
    public static new LagerplanungsTyp GetByID(int val) {
        return (LagerplanungsTyp) EnumWrapper.GetByID(typeof(LagerplanungsTyp), val);
    }

    public static new LagerplanungsTyp[] GetValues() {
        return (LagerplanungsTyp[]) EnumWrapper.GetValues(typeof(LagerplanungsTyp));
    }

    /// <summary>
    /// Bestimmt den Lagerplanungstyp anhand des Belegstyp, der Lagerbehaftung, der Menge und der Reservierungsmarkierung.
    /// </summary>
    public static LagerplanungsTyp GetPlanungstyp(BelegTyp Belegtyp, PositionsTyp Positionstyp, decimal Menge, bool Reserviert) {
        // The result stays None for every document type not matched below.
        LagerplanungsTyp Planungstyp = LagerplanungsTyp.None;

        if (BelegTypen.IsEinkaufbeleg(Belegtyp)) {
            if (Belegtyp == BelegTyp.Retoure)
                Planungstyp = Rückgabe;
            else if (Belegtyp == BelegTyp.Bestellung || Belegtyp == BelegTyp.Rahmenanfrage)
                Planungstyp = Positionstyp == PositionsTyp.Verkaufsposition ? Verfügt : Bestellt;
        }
        else {
            // On the sales side the reservation flag is checked first, so it wins over Rücknahme
            // and Auftrag.
            if (Reserviert)
                Planungstyp = LagerplanungsTyp.Reserviert;
            else if (Belegtyp == BelegTyp.Rücknahme)
                Planungstyp = Rücknahme;
            else if (Belegtyp == BelegTyp.Auftrag || Belegtyp == BelegTyp.Rahmenauftrag)
                Planungstyp = Positionstyp == PositionsTyp.Einkaufsposition ? Bestellt : Verfügt;
        }

        if (Planungstyp == LagerplanungsTyp.None)
            return Planungstyp;

        // A quantity of zero counts as positive. For example, Auftrag with a Verkaufsposition and
        // Menge -3 gives Verfügt, which Negate turns into Bestellt.
        if (Menge >= 0)
            return Planungstyp; // Lagerbehaftet
        return Planungstyp.Negate(); // Invers Lagerbehaftet
    }

    /// <summary>
    /// Liefert den umkehrten Planungstyp zum aktuellen
    /// </summary>
    public LagerplanungsTyp Negate() {
        if (this == Bestellt) return Verfügt;
        // Reserviert also maps to Bestellt, so negating twice gives Verfügt and not Reserviert.
        if (this == Verfügt || this == Reserviert) return Bestellt;
        if (this == Rückgabe) return Rücknahme;
        if (this == Rücknahme) return Rückgabe;

        // None, Produziert and Verliehen map to themselves.
        return this;
    }
}

} // end of namespace LagerModul
