/*
 * Models four link types for commission conditions as static instances, each pairing an integer id
 * with a label translated once when the static fields are initialized. GetByID and GetValues pass
 * this type to the EnumWrapper base and cast what it returns back to this type.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Geschäftspartner.ProvisionsgruppenModul
{
    /// <summary>
    /// Verknüpfungstypen für Provisionskonditionen.
    /// </summary>
    public class KonditionenVerknüpfungsTyp : EnumWrapper
    {
        /// <summary>
        /// Private, so the static fields below are the only instances.
        /// </summary>
        private KonditionenVerknüpfungsTyp(int id, string bez) : base(id, bez) { }

        public static KonditionenVerknüpfungsTyp GetByID(int val)
        {
            return (KonditionenVerknüpfungsTyp)EnumWrapper.GetByID(typeof(KonditionenVerknüpfungsTyp), val);
        }

        public static KonditionenVerknüpfungsTyp[] GetValues()
        {
            return (KonditionenVerknüpfungsTyp[])EnumWrapper.GetValues(typeof(KonditionenVerknüpfungsTyp));
        }

        /// <summary>
        /// GetByID(2) gives Vorrang, since ids run from 0 to 3.
        /// </summary>
        public static readonly KonditionenVerknüpfungsTyp Und = new KonditionenVerknüpfungsTyp(0, Sprachtools.Translate("Und"));
        public static readonly KonditionenVerknüpfungsTyp Nicht = new KonditionenVerknüpfungsTyp(1, Sprachtools.Translate("Nicht"));
        public static readonly KonditionenVerknüpfungsTyp Vorrang = new KonditionenVerknüpfungsTyp(2, Sprachtools.Translate("Vorrang"));
        public static readonly KonditionenVerknüpfungsTyp Nachrang = new KonditionenVerknüpfungsTyp(3, Sprachtools.Translate("Nachrang"));
    }
}
