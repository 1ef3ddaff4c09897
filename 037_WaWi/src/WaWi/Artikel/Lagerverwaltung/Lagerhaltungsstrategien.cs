using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Lagerverwaltung
{
    /// <summary>
    /// Strategien, nach denen Lagerbestände verbraucht werden.
    /// </summary>
    public class Lagerhaltungsstrategien : EnumWrapper
    {
        /// <summary>
        /// The constructor is private, so the static fields below are the only instances and IDs 0
        /// to 4 are the only strategies.
        /// </summary>
        private Lagerhaltungsstrategien(int ID, String Bez) : base(ID, Bez) { }
        
        /// <summary>
        /// Keine bekannte Strategie
        /// </summary>
        public static readonly Lagerhaltungsstrategien Unbekannt = new Lagerhaltungsstrategien(0, Sprachtools.Translate("Unbekannt"));
        /// <summary>
        /// Logik bei bedarf soll zuerst verbraucht werden was zuerst gekauft wurde
        /// </summary>
        public static readonly Lagerhaltungsstrategien FIFO = new Lagerhaltungsstrategien(1, Sprachtools.Translate("FIFO"));

        /// <summary>
        /// Logik bei bedarf soll zuletzt verbraucht werden was zuerst gekauft wurde
        /// </summary>
        public static readonly Lagerhaltungsstrategien LIFO = new Lagerhaltungsstrategien(2, Sprachtools.Translate("LIFO"));
        
        /// <summary>
        /// Logik bei bedarf soll zu erst das verbraucht werden was den Kleinsten EK-Preis aufweist
        /// </summary>
        public static readonly Lagerhaltungsstrategien KleinsterEKP = new Lagerhaltungsstrategien(3, Sprachtools.Translate("Kleinster EKP"));
        
        /// <summary>
        /// Logik bei bedarf soll zu erst das verbraucht werden was den Größten EK-Preis aufweist
        /// </summary>
        public static readonly Lagerhaltungsstrategien GrößterEKP = new Lagerhaltungsstrategien(4, Sprachtools.Translate("Größter EKP"));


        public static Lagerhaltungsstrategien[] GetValues()
        {
            // The base class returns the static instances declared in this type.
            return (Lagerhaltungsstrategien[])EnumWrapper.GetValues(typeof(Lagerhaltungsstrategien));

        }

        public static Lagerhaltungsstrategien GetByID(int Val)
        {
            // Negative IDs are mapped to 0, so -3 resolves to Unbekannt instead of an unknown ID.
            return (Lagerhaltungsstrategien)EnumWrapper.GetByID(typeof(Lagerhaltungsstrategien), Val < 0 ? 0 : Val);

        }
    }
}
