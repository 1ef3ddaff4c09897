/*
 * Search result subtype that adds one public integer field, FEAuftragID, to the inherited fields.
 */
namespace WaWi.Artikel.Serials {
    public class FertigungsObjekt : SuchergebnisObjekt {
        public int FEAuftragID;
    }
}
