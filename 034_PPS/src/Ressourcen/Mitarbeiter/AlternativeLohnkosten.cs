/*
 * Wraps a ZephirDataTable of labour costs and, in each constructor, captures User.Current and that
 * user's Datenbankverbindung, so the object keeps the user and connection current at construction
 * time.
 */
using DatabaseLibrary;
using System.Data.SqlClient;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PPS.Ressourcen.Mitarbeiter
{
    /// <summary>
    /// Kapselt Kosten für Arbeitskräfte
    /// </summary>
    public class AlternativeLohnkosten
    {
        private ZephirDataTable lohnkostenTabelle;

        private User user;
        private DB_Connection dbConn;


        /// <summary>
        /// Leaves lohnkostenTabelle null, so LohnkostenTabelle returns null for objects built this
        /// way.
        /// </summary>
        public AlternativeLohnkosten()
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
        }

        public AlternativeLohnkosten(ZephirDataTable lohnkostenTabelle)
        {
            this.lohnkostenTabelle = lohnkostenTabelle;
            user = User.Current;
            dbConn = user.Datenbankverbindung;

        }


        public void Save()
        {

        }



        public ZephirDataTable LohnkostenTabelle
        {
            // Returns the same table instance given to the constructor, so changes through this
            // property affect the caller's table.
            get { return lohnkostenTabelle; }
        }

        public static ZephirDataTable GetAlternativeLohnkosten(Arbeitskraft arbeitskraft)
        {
            return null;
        }
    }
}
