/*
 * Internal enums that name MySQL client status values and numeric error codes: client-side codes
 * (CR, 2xxx) and server-side codes (ER, 1xxx), so returned error numbers can be compared by name.
 */
namespace DatabaseLibrary.MySQL
{
    internal enum CMySQL_Status
    {
        MYSQL_STATUS_READY = 0,
        MYSQL_STATUS_GET_RESULT = 1,
        MYSQL_STATUS_USE_RESULT = 2
    }

    internal enum CR
    {
        CONNECTION_ERROR = 2002,
        CONN_HOST_ERROR = 2003,
        CR_IPSOCK_ERROR = 2004,
        UNKNOWN_HOST = 2005,
        SERVER_LOST = 2013
    }

    internal enum ER
    {
        SERVER_SHUTDOWN = 1053,
        TABLEACCESS_DENIED_ERROR = 1142
    }
}
