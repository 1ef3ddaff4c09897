/*
 * Wraps a ZephirDataTable handed to the constructor and exposes it read-only, while capturing the
 * current user and that user's database connection when the instance is created.
 */
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;

namespace PPS.Ressourcen
{
    public class AlternativeLohnkosten
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used, so LohnkostenTabelle then returns
        /// null.
        /// </summary>
        private ZephirDataTable lohnkostenTabelle = null;
        private User user;
        private DB_Connection dbConn;

        public AlternativeLohnkosten()
        {
            // User.Current is read only here, so later changes of the current user do not affect
            // this instance's user or connection.
            this.user = User.Current;
            this.dbConn = user.Datenbankverbindung;
        }

        public AlternativeLohnkosten(ZephirDataTable lohnkostenTabelle)
        {
            this.lohnkostenTabelle = lohnkostenTabelle;
            this.user = User.Current;
            this.dbConn = user.Datenbankverbindung;
        }

        public void Save()
        {
        }

        public ZephirDataTable LohnkostenTabelle
        {
            get
            {
                return lohnkostenTabelle;
            }
        }

        public static ZephirDataTable GetAlternativeLohnkosten(Arbeitskraft arbeitskraft)
        {
            return null;
        }
    }
}
