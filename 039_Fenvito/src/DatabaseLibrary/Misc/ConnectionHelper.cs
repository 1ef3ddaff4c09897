/*
 * Shares one database connection and current user ID through static properties.
 */
namespace DatabaseLibrary.Misc
{
    public static class ConnectionHelper
    {
        public static DB_Connection CurrentDBConnection { get; set; }

        public static int CurrentUserID { get; set; }
    }
}
