using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Geschäftspartner.ProvisionsgruppenModul
{
    /// <summary>
    /// Provisionskonditionen
    /// </summary>
    public class KonditionenTyp : EnumWrapper
    {
        /// <summary>
        /// Private so the static fields below are the only instances; the ids 0 to 8 are the values
        /// stored and passed to GetByID, so keep them unique and never renumber one.
        /// </summary>
        private KonditionenTyp(int id, string bez) : base(id, bez)
        { }

        /// <summary>
        /// Turns a stored id back into the shared instance, e.g. 3 gives Warengruppe.
        /// </summary>
        public static KonditionenTyp GetByID(int val)
        {
            // The cast holds because the lookup is made with this type; what an unknown id returns
            // is decided in EnumWrapper.
            return (KonditionenTyp)EnumWrapper.GetByID(typeof(KonditionenTyp), val);
        }

        public static KonditionenTyp[] GetValues()
        {
            // Lists every KonditionenTyp field that EnumWrapper finds for this type, so a new
            // field needs no change here.
            return (KonditionenTyp[])EnumWrapper.GetValues(typeof(KonditionenTyp));
        }

        /// <summary>
        /// Provisionsgruppe für einzelnen Kunden.
        /// </summary>
        public static readonly KonditionenTyp Kunde = new KonditionenTyp(0, Sprachtools.Translate("Kunde"));

        /// <summary>
        /// Provisionsgruppe für Kundengruppe.
        /// </summary>
        public static readonly KonditionenTyp Kundengruppe = new KonditionenTyp(1, Sprachtools.Translate("Kundenkategorie"));

        /// <summary>
        /// Provisionsgruppe für einzelnen Artikel.
        /// </summary>
        public static readonly KonditionenTyp Artikel = new KonditionenTyp(2, Sprachtools.Translate("Artikel"));

        /// <summary>
        /// Provisionsgruppe für Warengruppe.
        /// </summary>
        public static readonly KonditionenTyp Warengruppe = new KonditionenTyp(3, Sprachtools.Translate("Artikelkategorie"));

        /// <summary>
        /// Provisionsgruppe für Verkaufsgebiet.
        /// </summary>
        public static readonly KonditionenTyp Verkaufsgebiet = new KonditionenTyp(4, Sprachtools.Translate("Verkaufsgebiet"));
        /// <summary>
        /// Provisionsgruppe für Stückliste.
        /// </summary>
        public static readonly KonditionenTyp Stückliste = new KonditionenTyp(5, Sprachtools.Translate("Stückliste"));
        /// <summary>
        /// Provisionsgruppe für Kostenstelle.
        /// </summary>
        public static readonly KonditionenTyp Kostenstelle = new KonditionenTyp(6, Sprachtools.Translate("Kostenstelle"));
        /// <summary>
        /// Provisionsgruppe für Projekt.
        /// </summary>
        public static readonly KonditionenTyp Projekt = new KonditionenTyp(7, Sprachtools.Translate("Projekt"));
        /// <summary>
        /// Provisionsgruppe für Betreuer.
        /// </summary>
        public static readonly KonditionenTyp Betreuer = new KonditionenTyp(8, Sprachtools.Translate("Betreuer"));
    }
}
