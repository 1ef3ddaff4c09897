/*
 * Holds the data of one logged-in user, all passed once to the constructor: a database connection,
 * a name, the user and connection IDs, the login time and a Mandant object. Each value is exposed
 * through a read-only property, and the private fields are set only in the constructor, so a User2
 * stays fixed for its lifetime. MandantOffline is not stored here but answered by the stored
 * Mandant on each read.
 */
using System;
using DatabaseLibrary;

namespace CallaTia.Benutzerverwaltung
{
    public class User2 : I_User, I_Mandant
    {
        private static User2 user;
        private DB_Connection dbc;
        private int id;
        private int verbID;
        private I_Mandant mandant;
        private string name = "";
        private DateTime loginTime = DateTime.MinValue;


        /// <summary>
        /// Stores each argument unchanged; no argument is checked for null.
        /// </summary>
        public User2(DB_Connection DBC, string Name, int ID, int VerbID, DateTime LoginTime, I_Mandant Mandant)
        {
            id = ID;
            dbc = DBC;
            name = Name;
            verbID = VerbID;
            loginTime = LoginTime;
            mandant = Mandant;
        }

        public static User2 Current
        {
            get
            {
                return user;
            }
        }

        public DB_Connection Datenbankverbindung
        {
            get
            {
                return dbc;
            }
        }

        public int ID
        {
            get
            {
                return id;
            }
        }

        public int VerbindungsID
        {
            get
            {
                return verbID;
            }
        }

        public string Database
        {
            get
            {
                // Without a connection the property returns an empty string instead of throwing.
                if (dbc != null)
                {
                    return dbc.Database;
                }
                return "";
            }
        }

        public string Username
        {
            get
            {
                return name;
            }
        }

        public bool MandantOffline
        {
            get
            {
                // Forwards to the Mandant given to the constructor, so a null Mandant makes this
                // getter throw NullReferenceException.
                return mandant.MandantOffline;
            }
        }

        public DateTime LoginTime
        {
            get
            {
                return loginTime;
            }
        }
    }
}
