/*
 * Defines two enum-like option sets with power-of-two IDs: one for the technology level and one
 * for the position level. In each set, any selection can be stored as a single int flag. Labels
 * are translated through Sprachtools when the static fields are first set up. Each class offers
 * typed GetByID and GetValues wrappers over the base class lookups. Each class also has implicit
 * int conversions, where null becomes 0 and an int becomes a new instance labelled "combined". The
 * two sets reuse the same bit values, so a flag can only be read with the type it was built from.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Technologien.Druckoptionen
{
    public class TechÜberführungsOptionen : EnumWrapper
    {
        /// <summary>
        /// IDs 1, 2, 4 and 8 give one bit each; by its label, Append (8) chooses whether text is
        /// appended or overwritten, rather than naming a content part.
        /// </summary>
        public static readonly TechÜberführungsOptionen TechKurzText = new TechÜberführungsOptionen(1, Sprachtools.Translate("Technologie: Kurztext"));
        public static readonly TechÜberführungsOptionen TechLangText = new TechÜberführungsOptionen(2, Sprachtools.Translate("Technologie: Langtext"));
        public static readonly TechÜberführungsOptionen TechPosition = new TechÜberführungsOptionen(4, Sprachtools.Translate("Technologiepositionen"));
        public static readonly TechÜberführungsOptionen Append = new TechÜberführungsOptionen(8, Sprachtools.Translate("Text anhängen sonst überschreiben"));

        /// <summary>
        /// The two-argument constructor passes true for autoAdd; only the int conversion passes
        /// false.
        /// </summary>
        public TechÜberführungsOptionen(int ID, string bezeichnung) : base(ID, bezeichnung, true) { }
        public TechÜberführungsOptionen(int ID, string bezeichnung, bool autoAdd) : base(ID, bezeichnung, autoAdd) { }

        /// <summary>
        /// Casts the base lookup result to this type; a value that the base lookup returns as some
        /// other type would make the cast throw.
        /// </summary>
        public static new TechÜberführungsOptionen GetByID(int val)
        {
            return (TechÜberführungsOptionen)EnumWrapper.GetByID(typeof(TechÜberführungsOptionen), val);
        }
        public static new TechÜberführungsOptionen[] GetValues()
        {
            return (TechÜberführungsOptionen[])EnumWrapper.GetValues(typeof(TechÜberführungsOptionen));
        }
        public static implicit operator int(TechÜberführungsOptionen tpo)
        {
            return tpo == null ? 0 : tpo.ID;
        }
        /// <summary>
        /// Always creates a new instance: 9 gives an object with ID 9 (TechKurzText plus Append)
        /// labelled "combined".
        /// </summary>
        public static implicit operator TechÜberführungsOptionen(int ID)
        {
            return new TechÜberführungsOptionen(ID, "combined", false);
        }
    }
    /// <summary>
    /// Option set for the position level, with its own bit numbering starting again at 1. Bit 4
    /// means MatPosition here but TechPosition in the class above.
    /// </summary>
    public class TechPosÜberführungsOptionen : EnumWrapper
    {
        public static readonly TechPosÜberführungsOptionen TechPosKurzText = new TechPosÜberführungsOptionen(1, Sprachtools.Translate("Technologieposition Kurztext"));
        public static readonly TechPosÜberführungsOptionen TechPosLangText = new TechPosÜberführungsOptionen(2, Sprachtools.Translate("Technologieposition Langtext"));
        public static readonly TechPosÜberführungsOptionen MatPosition = new TechPosÜberführungsOptionen(4, Sprachtools.Translate("Materialpositionen"));
        public static readonly TechPosÜberführungsOptionen MatPositionKurzText = new TechPosÜberführungsOptionen(8, Sprachtools.Translate("Materialpositionen Kurztext"));
        /// <summary>
        /// TechPosBez takes the next free bit, 16, so for example TechPosKurzText together with
        /// TechPosBez is 1|16 = 17.
        /// </summary>
        public static readonly TechPosÜberführungsOptionen TechPosBez = new TechPosÜberführungsOptionen(16, Sprachtools.Translate("Technologieposition Bezeichnung"));

        public TechPosÜberführungsOptionen(int ID, string bezeichnung) : base(ID, bezeichnung, true) { }
        public TechPosÜberführungsOptionen(int ID, string bezeichnung, bool autoAdd) : base(ID, bezeichnung, autoAdd) { }

        public static new TechPosÜberführungsOptionen GetByID(int val)
        {
            return (TechPosÜberführungsOptionen)EnumWrapper.GetByID(typeof(TechPosÜberführungsOptionen), val);
        }
        public static new TechPosÜberführungsOptionen[] GetValues()
        {
            return (TechPosÜberführungsOptionen[])EnumWrapper.GetValues(typeof(TechPosÜberführungsOptionen));
        }
        /// <summary>
        /// A null option converts to 0, the empty flag.
        /// </summary>
        public static implicit operator int(TechPosÜberführungsOptionen tpo)
        {
            return tpo == null ? 0 : tpo.ID;
        }
        /// <summary>
        /// Passes false for autoAdd, as the conversion in the class above does, and labels the
        /// result "combined" whatever bits it holds.
        /// </summary>
        public static implicit operator TechPosÜberführungsOptionen(int ID)
        {
            return new TechPosÜberführungsOptionen(ID, "combined", false);
        }
    }
}
