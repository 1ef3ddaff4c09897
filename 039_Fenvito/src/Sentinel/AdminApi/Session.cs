using System;

namespace Sentinel.AdminApi {
    /// <summary>
    /// One session entry as returned by the admin query.
    /// </summary>
    public class Session {
        public string User;
        public string Client;
        public string Machine;
        /// <summary>
        /// Zero when the server sends no numeric screen ID.
        /// </summary>
        public int TerminalID;
        public DateTime LoginTime;
        public TimeSpan RemainingTime;
        public Session() {
        }
    }
}
