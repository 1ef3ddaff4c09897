/*
 * Lists the translated stock planning types with the integer IDs used to store them.
 * GetPlanungstyp maps a document type, position type, quantity and reservation flag to a type.
 * Negate turns a type into the one for the opposite stock direction, and GetPlanungstyp uses it
 * for negative quantities.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Lagerverwaltung.Lagerplanung
{
    public class LagerplanungsTyp : EnumWrapper
    {
        /// <summary>
        /// GetByID looks these IDs up; the list view reads them from the stored planning type
        /// column.
        /// </summary>
        public static readonly LagerplanungsTyp None = new LagerplanungsTyp(0, Sprachtools.Translate("Keine"));
        public static readonly LagerplanungsTyp Bestellt = new LagerplanungsTyp(1, Sprachtools.Translate("Bestellt"));
        public static readonly LagerplanungsTyp Verfügt = new LagerplanungsTyp(2, Sprachtools.Translate("Verfügt"));
        public static readonly LagerplanungsTyp Reserviert = new LagerplanungsTyp(3, Sprachtools.Translate("Reserviert"));
        public static readonly LagerplanungsTyp Produziert = new LagerplanungsTyp(4, Sprachtools.Translate("In Produktion"));
        public static readonly LagerplanungsTyp Rücknahme = new LagerplanungsTyp(6, Sprachtools.TranslateDom(Domain.Artikel, "Rücknahme"));
        public static readonly LagerplanungsTyp Rückgabe = new LagerplanungsTyp(7, Sprachtools.TranslateDom(Domain.Artikel, "Rückgabe"));
        public static readonly LagerplanungsTyp Verliehen = new LagerplanungsTyp(8, Sprachtools.Translate("Verliehen"));
        public static readonly LagerplanungsTyp SPARE = new LagerplanungsTyp(99, Sprachtools.Translate("SPARE"));

        private LagerplanungsTyp(int id, string bez)
            : base(id, bez)
        {
        }

        public static LagerplanungsTyp GetByID(int val)
        {
            return (LagerplanungsTyp)EnumWrapper.GetByID(typeof(LagerplanungsTyp), val);
        }

        public static LagerplanungsTyp[] GetValues()
        {
            return (LagerplanungsTyp[])EnumWrapper.GetValues(typeof(LagerplanungsTyp));
        }

        /// <summary>
        /// Gibt den Planungstyp zurück
        /// </summary>
        public static LagerplanungsTyp GetPlanungstyp(BelegTyp Belegtyp, Belege.Interfaces.IArtikelPosition Pos)
        {
            // Without a position the result is None and the position-based overload is not called.
            if (Pos == null) { return LagerplanungsTyp.None; }
            return LagerplanungsTyp.GetPlanungstyp(Belegtyp, Pos.PositionsTyp, Pos.Menge, Pos.PositionReservieren);
        }

        /// <summary>
        /// Gibt den Planungstyp zurück
        /// </summary>
        public static LagerplanungsTyp GetPlanungstyp(BelegTyp Belegtyp, PositionsTyp Positionstyp, decimal Menge, bool Reserviert)
        {
            LagerplanungsTyp lptyp = LagerplanungsTyp.None;

            if (BelegTypen.IsEinkaufbeleg(Belegtyp))
            {
                // Both purchase return types map to Rückgabe, Bestellung and its cancellation map
                // to Verfügt for provision positions and to Bestellt otherwise, and every other
                // purchase type stays None.
                if ((Belegtyp == BelegTyp.Retourelieferschein|| Belegtyp == BelegTyp.Lieferschein_EK_Retoure_Storno))
                {
                    // im Storno-Fall muss der RL-Typ auftauchen, im normalen Fall muss er fehlen
                    // (es wird (Planungstyp.Negate() als Planungsobjekt gesucht)
                    lptyp = LagerplanungsTyp.Rückgabe;
                }
                else
                {
                    switch (Belegtyp)
                    {
                        case BelegTyp.Bestellung:
                        case BelegTyp.Bestellung_Storno:
                            lptyp = (Positionstyp == PositionsTyp.Beistellposition ? LagerplanungsTyp.Verfügt : LagerplanungsTyp.Bestellt);
                            break;
                    }
                }
            }
            else if (Reserviert)
            {
                // For any non-purchase document the reservation flag wins, even for document types
                // that would otherwise give None.
                lptyp = LagerplanungsTyp.Reserviert;
            }
            else
            {
                // ist ein Verkaufbeleg
                switch (Belegtyp)
                {
                    // Sales returns map to Rücknahme, while invoices with order and production map
                    // to Bestellt for stock positions and to Verfügt otherwise; other types stay
                    // None.
                    case BelegTyp.Retourelieferschein_V:
                    case BelegTyp.Retourelieferschein_V_Storno:
                        lptyp = LagerplanungsTyp.Rücknahme;
                        break;
                    case BelegTyp.Rechnung_Hauptbeleg:
                    case BelegTyp.Produktion:
                        // Rechnung mit Auftrag
                        lptyp = (Positionstyp == PositionsTyp.Lagerposition ? LagerplanungsTyp.Bestellt : LagerplanungsTyp.Verfügt);
                        break;
                }
            }
            if (lptyp == LagerplanungsTyp.None)
            {
                // None is returned before the sign check, so a negative quantity never changes it.
                return lptyp;
            }
            // in bestimmten Fällen muss der Typ auf die andere Planungsrichtung stehen!
            // Minus für Verkauf, Plus für Einkauf

            if (Menge >= decimal.Zero)
            {
                // Zero counts as positive; only a negative quantity flips the direction, so an
                // order with quantity -2 gives Bestellt.Negate(), which is Verfügt.
                return lptyp;
            }

            return lptyp.Negate();
        }

        /// <summary>
        /// Swaps Bestellt with Verfügt and Rückgabe with Rücknahme. Reserviert also maps to
        /// Bestellt, so negating twice gives Verfügt rather than Reserviert. Every other type
        /// returns itself.
        /// </summary>
        public LagerplanungsTyp Negate()
        {
            if (this == LagerplanungsTyp.Bestellt)
            {
                return LagerplanungsTyp.Verfügt;
            }
            else if (this == LagerplanungsTyp.Verfügt || this == LagerplanungsTyp.Reserviert)
            {
                return LagerplanungsTyp.Bestellt;
            }
            else if (this == LagerplanungsTyp.Rückgabe)
            {
                return LagerplanungsTyp.Rücknahme;
            }
            else if (this == LagerplanungsTyp.Rücknahme)
            {
                return LagerplanungsTyp.Rückgabe;
            }

            return this;
        }
    }
}
