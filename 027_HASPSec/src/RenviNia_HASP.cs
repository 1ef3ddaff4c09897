/*
 * Declares two enums: status codes for license checks and a set of named idle-time values.
 */
namespace HASP_Sec {
    #region Headerfiles
    /// <summary>
    /// OK is zero, and the later members take 1 through 11 in declaration order.
    /// </summary>
    public enum LizenzStatus {
        OK = 0,
        InitError,
        TimespanError,
        HP_Error,
        ZM_Error,
        ReadError,
        VersionError,
        LicenseError,
        DemoEndError,
        UnknownError,
        WriteError,
        FormatError
    }

    /// <summary>
    /// Timeout evaluates to 600, and Clean is zero, so a default IdleTime_ value equals Clean.
    /// </summary>
    public enum IdleTime_ { Login = 8, Logout = 1, Ping = 5, Timeout = 10 * 60, Clean = 0 }
    #endregion //Headerfiles
}
