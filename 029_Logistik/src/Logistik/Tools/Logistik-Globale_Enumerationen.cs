/*
 * Defines fixed sets of named values as EnumWrapper subclasses, plus a small driver record. Each
 * subclass hides its constructor, so its only instances are its static readonly fields, each
 * pairing an integer id with a label passed through Sprachtools for translation. GetByID and
 * GetValues pass the subclass's own type to the matching EnumWrapper method and cast the result
 * back to that subclass. Fahrerdaten holds only a flag, an id and a name, with defaults set in its
 * constructor.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace Logistik.Tools
{
    public class KraftstoffArt : EnumWrapper
    {
        /// <summary>
        /// The private constructor keeps the set closed, so adding a fuel kind means adding a field
        /// here with a new id.
        /// </summary>
        private KraftstoffArt(int id, string bez) : base(id, bez) { }

        /// <summary>
        /// The cast succeeds only if the base lookup returns a KraftstoffArt instance, or null, for
        /// the given id.
        /// </summary>
        public static KraftstoffArt GetByID(int val) => (KraftstoffArt)EnumWrapper.GetByID(typeof(KraftstoffArt), val);

        /// <summary>
        /// The cast to KraftstoffArt[] needs the base method to return an array whose runtime
        /// element type is KraftstoffArt; an EnumWrapper[] holding these same objects would not
        /// cast.
        /// </summary>
        public static KraftstoffArt[] GetValues() => (KraftstoffArt[])EnumWrapper.GetValues(typeof(KraftstoffArt));

        /// <summary>
        /// Normal is the only label here translated through TranslateDom with Domain.Logistik; the
        /// others use the plain Translate call.
        /// </summary>
        public static readonly KraftstoffArt Normal = new KraftstoffArt(0, Sprachtools.TranslateDom(Domain.Logistik, "Normal"));
        public static readonly KraftstoffArt Super = new KraftstoffArt(1, Sprachtools.Translate("Super"));
        public static readonly KraftstoffArt Superplus = new KraftstoffArt(2, Sprachtools.Translate("Super Plus"));
        public static readonly KraftstoffArt Diesel = new KraftstoffArt(3, Sprachtools.Translate("Diesel"));
        public static readonly KraftstoffArt Gemisch = new KraftstoffArt(4, Sprachtools.Translate("Gemisch"));
        public static readonly KraftstoffArt Autogas = new KraftstoffArt(5, Sprachtools.Translate("Autogas"));
        public static readonly KraftstoffArt Erdgas = new KraftstoffArt(6, Sprachtools.Translate("Erdgas"));
        public static readonly KraftstoffArt Ethanol = new KraftstoffArt(7, Sprachtools.Translate("Ethanol"));
        public static readonly KraftstoffArt Elektro = new KraftstoffArt(8, Sprachtools.Translate("Elektro"));
        public static readonly KraftstoffArt Wasserstoff = new KraftstoffArt(9, Sprachtools.Translate("Wasserstoff"));
        public static readonly KraftstoffArt Andere = new KraftstoffArt(10, Sprachtools.Translate("Andere"));
        /// <summary>
        /// Ids run from 0 to 12 without gaps but do not group related kinds: SuperE10 (11) and
        /// Benzin (12) come after Andere (10) rather than beside Super.
        /// </summary>
        public static readonly KraftstoffArt SuperE10 = new KraftstoffArt(11, Sprachtools.Translate("Super E10"));
        public static readonly KraftstoffArt Benzin = new KraftstoffArt(12, Sprachtools.Translate("Benzin"));
    }

    public class ErinnerungsArt : EnumWrapper
    {
        private ErinnerungsArt(int id, string bez) : base(id, bez) { }

        public static ErinnerungsArt GetByID(int val) => (ErinnerungsArt)EnumWrapper.GetByID(typeof(ErinnerungsArt), val);

        public static ErinnerungsArt[] GetValues() => (ErinnerungsArt[])EnumWrapper.GetValues(typeof(ErinnerungsArt));

        /// <summary>
        /// Datum, KmStand and the two combinations take ids 0 to 3, so these four fields define
        /// every ErinnerungsArt value.
        /// </summary>
        public static readonly ErinnerungsArt Datum = new ErinnerungsArt(0, Sprachtools.Translate("Datum"));
        public static readonly ErinnerungsArt KmStand = new ErinnerungsArt(1, Sprachtools.Translate("Km Stand"));
        public static readonly ErinnerungsArt DatumUNDKmStand = new ErinnerungsArt(2, Sprachtools.Translate("Datum und Km Stand"));
        public static readonly ErinnerungsArt DatumODERKmStand = new ErinnerungsArt(3, Sprachtools.Translate("Datum oder Km Stand"));
    }

    public class FahrtenbuchSuchfelder : EnumWrapper
    {
        private FahrtenbuchSuchfelder(int id, string bez) : base(id, bez) { }

        public static FahrtenbuchSuchfelder GetByID(int val) => (FahrtenbuchSuchfelder)EnumWrapper.GetByID(typeof(FahrtenbuchSuchfelder), val);

        public static FahrtenbuchSuchfelder[] GetValues() => (FahrtenbuchSuchfelder[])EnumWrapper.GetValues(typeof(FahrtenbuchSuchfelder));

        /// <summary>
        /// Alle, with id 0, stands for searching all fields, while ids 1 to 7 each name a single
        /// logbook field.
        /// </summary>
        public static readonly FahrtenbuchSuchfelder Alle = new FahrtenbuchSuchfelder(0, Sprachtools.Translate("Alle Felder"));
        public static readonly FahrtenbuchSuchfelder KmStand = new FahrtenbuchSuchfelder(1, Sprachtools.Translate("Km Stand"));
        public static readonly FahrtenbuchSuchfelder Abfahrt = new FahrtenbuchSuchfelder(2, Sprachtools.Translate("Abfahrt"));
        public static readonly FahrtenbuchSuchfelder Ankunft = new FahrtenbuchSuchfelder(3, Sprachtools.Translate("Ankunft"));
        public static readonly FahrtenbuchSuchfelder VonOrt = new FahrtenbuchSuchfelder(4, Sprachtools.Translate("Abfahrtsort"));
        public static readonly FahrtenbuchSuchfelder NachOrt = new FahrtenbuchSuchfelder(5, Sprachtools.Translate("Ankunftsort"));
        public static readonly FahrtenbuchSuchfelder Route = new FahrtenbuchSuchfelder(6, Sprachtools.Translate("Route"));
        public static readonly FahrtenbuchSuchfelder Fahrer = new FahrtenbuchSuchfelder(7, Sprachtools.Translate("Fahrer"));
    }

    public class Fahrerdaten
    {
        private bool isPersonal;
        private int iD;
        private string name;

        /// <summary>
        /// A new instance starts with an empty name, id 0 and IsPersonal true, so callers that set
        /// nothing get a personal entry with a non-null name.
        /// </summary>
        public Fahrerdaten()
        {
            this.name = "";
            isPersonal = true;
            iD = 0;
        }

        public bool IsPersonal { get => isPersonal; set => isPersonal = value; }
        public int ID { get => iD; set => iD = value; }
        /// <summary>
        /// The setter stores any value, including null, so the empty-string default holds only
        /// until Name is assigned.
        /// </summary>
        public string Name { get => name; set => name = value; }
    }
}
