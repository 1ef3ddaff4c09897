/*
 * Connects the shared change-history base to supplier catalog entries by handing it the entry, an
 * entity description and the two link columns of the history mapping table.
 */
using WindowsControlLibrary.Base.Helper;
namespace WaWi.Artikel.Lieferantenkatalog
{
    public class LieferantenkatalogHistory : WindowsControlLibrary.Änderungsverfolgung.History
    {
        private static WindowsControlLibrary.Base.Helper.EntityParams EntityParams
        {
            get
            {
                // A new instance is built on every access, so no caller shares or alters another's
                // object.
                return new WindowsControlLibrary.Base.Helper.EntityParams
                {
                    EntityBezeichnung = "Lieferantenkatalog",
                    Tabelle = Fenvito.Dal.Schema.Tables.Lieferantenartikelstamm,
                    EntityGeschlecht = WindowsControlLibrary.Base.Helper.Geschlecht.M
                };
            }
        }

        /// <summary>
        /// The base gets the mapping table's supplier-article column first and its history column
        /// second.
        /// </summary>
        public LieferantenkatalogHistory(WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog lieferantenkatalog)
            :
            base(lieferantenkatalog, EntityParams,
                Fenvito.Dal.Schema.Tables.Lieferantenartikelhistoryzuordnung.LieferantenartikelID,
                Fenvito.Dal.Schema.Tables.Lieferantenartikelhistoryzuordnung.HistoryID)
        {
        }

        /// <summary>
        /// Chains to the main constructor with null, so the base gets no catalog entry.
        /// </summary>
        public LieferantenkatalogHistory()
            :
            this(null)
        {
        }
    }
}
