/*
 * Provides a closed set of price-tier kinds, each a static RabattTyp carrying an integer ID and a
 * display label. GetByID and GetValues pass this type to the EnumWrapper lookups and cast the
 * results back to RabattTyp.
 */
using System;

namespace ArtikelModul.Rabatte
{
    public class RabattTyp : WindowsControlLibrary.Base.EnumWrapper
    {
        /// <summary>
        /// The private constructor keeps the six static fields as the only instances.
        /// </summary>
        private RabattTyp(int id, String bez): base(id, bez) { }

        public static readonly RabattTyp FestpreisAbMenge = new RabattTyp(4, "Festpreis ab");
        public static readonly RabattTyp NachlassFestAbMenge = new RabattTyp(5, "Nachlass ab");
        public static readonly RabattTyp RabattAbMenge = new RabattTyp(6, "Rabatt % ab");
        public static readonly RabattTyp FestpreisBisMenge = new RabattTyp(1, "Festpreis bis");
        public static readonly RabattTyp AufschlagFestBisMenge = new RabattTyp(2, "Aufschlag bis");
        public static readonly RabattTyp AufschlagProzentBisMenge = new RabattTyp(3, "Aufschlag % bis");

        public static new RabattTyp GetByID(int val)
        {
            return (RabattTyp)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(RabattTyp), val);
        }

        public new static RabattTyp[] GetValues()
        {
            return (RabattTyp[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(RabattTyp));
        }

    }
}
