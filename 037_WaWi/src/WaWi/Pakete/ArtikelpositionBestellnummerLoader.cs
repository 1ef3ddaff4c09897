/*
 * Looks up the supplier number on the order item position linked to a given purchase item
 * position, using the current user's database connection.
 */
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Pakete {
    class ArtikelpositionBestellnummerLoader {
        public static string GetArtikelPositionenBestellnummer(int positionid) {
            string bestellnummer = string.Empty;
            string sql = string.Format("SELECT aLieferantennummer FROM BestellungartikelPositionen bap JOIN EinkaufartikelPositionen eap ON eap.BestellungArtikelPositionenID = bap.BestellungArtikelPositionenID WHERE eap.EinkaufartikelPositionenID = {0}", positionid);
            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql)) {
                // Only the first matching row is read; with no match the result stays an empty
                // string.
                if (reader.Read()) {
                    bestellnummer = reader.GetNullsafeString("aLieferantennummer");
                }
            }
            return bestellnummer.Trim();
        }
    }
}
