namespace Sentinel.AdminApi {
    // Wrapper für native SafeNet.Sentinel.AdminApi
    public class AdminApiWrapper : SafeNet.Sentinel.AdminApi {
        /// <summary>
        /// Passes the server string straight to the base AdminApi constructor.
        /// </summary>
        public AdminApiWrapper(string Server) : base(Server) {
            ;
        }
    }
}
