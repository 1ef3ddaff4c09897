/*
 * Gathers the library's error message texts as static properties, each passing a fixed German text
 * to Sprachtools2.Translate. Because the properties are expression-bodied, that call runs again on
 * every read instead of once, so each read returns whatever Sprachtools2.Translate gives at that
 * moment.
 */
using DatabaseLibrary.Misc;

namespace DatabaseLibrary
{
    internal class ErrMsg
    {
        /// <summary>
        /// This text and NOT_CONNECTED, NONQUERY_ERROR and WRONG_QUERY end with a space, so text
        /// joined after them stays separated.
        /// </summary>
        public static string ERROR => Sprachtools2.Translate("Allgemeiner Fehler. ");
        public static string NOT_CONNECTED => Sprachtools2.Translate("Keine Verbindung zur Datenbank. ");
        public static string NONQUERY_ERROR => Sprachtools2.Translate("Datenbankabfrage 'nonquery' liefert Ergebniszeilen. ");
        public static string OP_NOT_SUPPORTED => Sprachtools2.Translate("Diese Operation wird noch nicht unterstützt.");
        public static string TIME_OUT => Sprachtools2.Translate("Zeitüberschreitung.");
        public static string TYPE_NOT_SUPPORTED => Sprachtools2.Translate("Dieser Datentyp wird noch nicht unterstützt.");
        public static string USE_OVERRIDE => Sprachtools2.Translate("Diese Methode/Eigenschaft muß überschrieben werden!");
        public static string WRONG_INDEX => Sprachtools2.Translate("Falscher Index.");
        public static string WRONG_QUERY => Sprachtools2.Translate("Fehlerhafte Anfrage. ");
        /// <summary>
        /// Same text as TYPE_NOT_SUPPORTED, so the two messages cannot be told apart by wording.
        /// </summary>
        public static string WRONG_TYPE => Sprachtools2.Translate("Dieser Datentyp wird noch nicht unterstützt.");
    }
}
