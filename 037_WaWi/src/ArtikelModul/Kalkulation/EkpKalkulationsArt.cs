/*
 * Defines four closed EnumWrapper values for changing a purchase price by a percentage or by a
 * fixed amount, up or down, which are looked up by ID or listed through the base class.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;

namespace ArtikelModul.Kalkulation
{
    public class EkpKalkulationsArt : EnumWrapper
    {
        private EkpKalkulationsArt(int id, string bez) : base(id, bez)
        { }

        public static EkpKalkulationsArt GetByID(int val)
        {
            return (EkpKalkulationsArt)GetByID(typeof(EkpKalkulationsArt), val);
        }

        public static EkpKalkulationsArt[] GetValues()
        {
            return (EkpKalkulationsArt[])GetValues(typeof(EkpKalkulationsArt));
        }

        public static readonly EkpKalkulationsArt ProzentAufschlagen = new EkpKalkulationsArt(1, "Prozent aufschlagen");
        public static readonly EkpKalkulationsArt ProzentAbschlagen = new EkpKalkulationsArt(2, "Prozent abschlagen");

        /// <summary>
        /// The label takes the current client's currency name from the database, so the first use
        /// of this type runs two queries and needs User.Current with a connection and a Mandant.
        /// </summary>
        public static readonly EkpKalkulationsArt EuroAufschlagen = new EkpKalkulationsArt(3, User.Current.Datenbankverbindung.gettext("Select aWaehrung from waehrung where WaehrungID = " + User.Current.Mandant.WährungID) + " aufschlagen");
        public static readonly EkpKalkulationsArt EuroAbschlagen = new EkpKalkulationsArt(4, User.Current.Datenbankverbindung.gettext("Select aWaehrung from waehrung where WaehrungID = " + User.Current.Mandant.WährungID) + " abschlagen");
    }
}
