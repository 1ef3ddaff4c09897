/*
 * Defines print options for production orders as named values of an EnumWrapper subclass, each ID
 * a distinct power of two so options combine as bit flags. ID lookup and the value list go through
 * the base class keyed by this type, and implicit conversions to and from int let callers mix
 * option objects with plain integer masks.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary;

namespace PPS.Fertigungsauftrag.Druckoptionen
{
    public class FADruckOptionen : EnumWrapper
    {
        /// <summary>
        /// Passes true for autoAdd; every static option below is built through this overload.
        /// </summary>
        public FADruckOptionen(int ID, string bezeichnung) : base(ID, bezeichnung, true) { }
        public FADruckOptionen(int ID, string bezeichnung, bool autoAdd) : base(ID, bezeichnung, autoAdd) { }

        /// <summary>
        /// Delegates the lookup to the base class, keyed by this type, and casts the result.
        /// </summary>
        public static FADruckOptionen GetByID(int val)
        {
            return (FADruckOptionen)EnumWrapper.GetByID(typeof(FADruckOptionen), val);
        }

        public static FADruckOptionen[] GetValues()
        {
            return (FADruckOptionen[])EnumWrapper.GetValues(typeof(FADruckOptionen));
        }

        /// <summary>
        /// IDs run 1, 2, 4 up to 262144, one bit each; for example FALangtext and Bemerkungen
        /// combine to 1 | 2 = 3.
        /// </summary>
        public static readonly FADruckOptionen FALangtext = new FADruckOptionen((int)1, "FA-Langtext");
        public static readonly FADruckOptionen Bemerkungen = new FADruckOptionen((int)2, "Bemerkungen");
        public static readonly FADruckOptionen TechKurztext = new FADruckOptionen((int)4, "Tech-Kurztext");
        public static readonly FADruckOptionen Eingelagert = new FADruckOptionen((int)8, "Eingelagert");
        public static readonly FADruckOptionen Arbeitsgang = new FADruckOptionen((int)16, "Arbeitsgang");
        public static readonly FADruckOptionen AGLangtext = new FADruckOptionen((int)32, "AG-Langtet");
        public static readonly FADruckOptionen AGKurztext = new FADruckOptionen((int)64, "AG-Kurztext");
        public static readonly FADruckOptionen AGTA = new FADruckOptionen((int)128, "AG-TA");
        public static readonly FADruckOptionen AGTS = new FADruckOptionen((int)256, "AG-TS");
        public static readonly FADruckOptionen BDEHistorie = new FADruckOptionen((int)512, "BDE-Historie");
        public static readonly FADruckOptionen BDESoll = new FADruckOptionen((int)1024, "BDE-Sollmenge");
        public static readonly FADruckOptionen BDEIst = new FADruckOptionen((int)2048, "BDE-Istmenge");
        public static readonly FADruckOptionen BDEDiff = new FADruckOptionen((int)4096, "BDE-Differenz");
        public static readonly FADruckOptionen BDEAuss = new FADruckOptionen((int)8192, "BDE-Ausschuss");
        public static readonly FADruckOptionen BDEMehr = new FADruckOptionen((int)16384, "BDE-Mehrarbeit");
        public static readonly FADruckOptionen BDENach = new FADruckOptionen((int)32768, "BDE-Nacharbeit");
        public static readonly FADruckOptionen AGgelöscht = new FADruckOptionen((int)65536, "gelöschter AG");
        public static readonly FADruckOptionen FLLohnschein = new FADruckOptionen((int)131072, "FL in Lohnschein");
        public static readonly FADruckOptionen FLPDLSnachWB = new FADruckOptionen((int)262144, "FL in PDLS nach WB");

        /// <summary>
        /// A null option converts to 0, meaning no bits set, so masks can be built without null
        /// checks.
        /// </summary>
        public static implicit operator int(FADruckOptionen tpo)
        {
            if (tpo != null) return tpo.ID;
            else return 0;
        }

        /// <summary>
        /// Builds a fresh instance labelled "combined" with autoAdd false, so a mask such as 3
        /// becomes an object whose ID holds several flags; testing it with 3 &amp; TechKurztext
        /// gives 3 &amp; 4 = 0.
        /// </summary>
        public static implicit operator FADruckOptionen(int ID)
        {
            return new FADruckOptionen(ID, "combined", false);
        }
    }
}
