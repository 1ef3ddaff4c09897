using System;
using System.Linq;
using System.Xml;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using SafeNet.Sentinel;
using Sentinel.AdminApi;
using System.IO.Compression;
using System.Collections;

namespace Sentinel.AdminApi {
    /// <summary>
    /// Looks up, for each license server, the sessions that currently use a feature.
    /// </summary>
    public static class Features {
		private static readonly System.Globalization.CultureInfo ciEnUs = new System.Globalization.CultureInfo("en-US");

		// Zuordnung Server -> AdminApi
		static readonly Dictionary<string, AdminApiWrapper> dictAdminApi = new Dictionary<string, AdminApiWrapper>();

		/// <summary>
		/// Returns a cached connection for the server or connects again. A failed connect returns
		/// null and leaves a null entry, so the next call tries again.
		/// </summary>
		private static SafeNet.Sentinel.AdminApi Current(string Server) {
			// Server bereits getestet?
			AdminApiWrapper adminApi;
			// The dictionary is not locked, so concurrent callers may race here.
			if (!dictAdminApi.TryGetValue(Server, out adminApi)) {
				// Server noch nicht getestet....
				// Zeiger auf die AdminApi setzen (NULL = noch nicht getestet)
				dictAdminApi.Add(Server, null);
			}
			if (adminApi == null) {
				adminApi = new AdminApiWrapper(Server);
				AdminStatus status = adminApi.connect();
				if (status == AdminStatus.StatusOk) {
					dictAdminApi[Server] = adminApi;
				}
				else {
					adminApi = null;
					Trace.WriteLine(string.Format("Fehler bei SafeNet.Sentinel.AdminApi::connect() : {0}", status));
				}
			}
			return adminApi;
        }

        #region Public

        /// <summary>
        /// Drops the cached connection only; the next Current call reconnects.
        /// </summary>
        public static void Release(string Server) {
			AdminApiWrapper adminApi;
			if (dictAdminApi.TryGetValue(Server, out adminApi) && (adminApi != null)) {
				try {
					// Verbindung zur AdminApi wieder lösen...
					adminApi = null;
					dictAdminApi[Server] = null;
				}
				catch { ; }
			}
		}

		/// <summary>
		/// Returns the sessions for one key and feature. It returns an empty list when the
		/// connection fails, the query fails or a parse error occurs.
		/// </summary>
		public static List<Session> GetSessionList(string Server, uint KeyId, uint FeatureCode) {
			List<Session> sessions = new List<Session>();
            try {
				SafeNet.Sentinel.AdminApi adminApi = Current(Server);
				if (adminApi == null) {
					return sessions;
				}

				string keyScope = "<?xml version='1.0' encoding='UTF-8' ?><haspscope>" +
					string.Format(" <hasp id='{0}' />", KeyId) +
					string.Format(" <feature id='{0}' />", FeatureCode) +
					"</haspscope>";

				string select = "<? xml version='1.0' encoding='UTF-8' ?><admin> <session>" +
					"  <element name='user' />" +
					"  <element name='client' />" +
					"  <element name='screen' />" +
					"  <element name='machine' />" +
					"  <element name='logintime' />" +
					"  <element name='remainingtime' /> </session></admin>";

				String response = "";

				Session session = null;
				// Single quotes are written in the literals for readability and turned into the
				// double quotes the query expects.
				if (adminApi.adminGet(keyScope.Replace('\'', '\"'), select.Replace('\'', '\"'), ref response) == AdminStatus.StatusOk) {
					bool b = true;
					System.Xml.XmlReader xmlReader = XmlTextReader.Create(new StringReader(response));
					while (b && (xmlReader.MoveToContent() != XmlNodeType.None)) {
						if (xmlReader.NodeType == XmlNodeType.Element) {
							switch (xmlReader.Name) {
								case "session":
									session = new Session();
									break;

								case "user":
									session.User = xmlReader.ReadElementContentAsString();
									break;

								case "client":
									session.Client = xmlReader.ReadElementContentAsString();
									break;

								case "screen":
									// A screen value that is not numeric becomes terminal 0.
									if (!int.TryParse(xmlReader.ReadElementContentAsString(), out session.TerminalID)) {
										session.TerminalID = 0;
									}
									break;

								case "machine":
									session.Machine = xmlReader.ReadElementContentAsString();
									break;

								case "logintime":
									string sLogin = xmlReader.ReadElementContentAsString();
									try {
										// The login text carries no year, so the current year is
										// taken; e.g. "Mon Mar 4, 09:15:00". Text that cannot be
										// parsed becomes 1 Jan 1900.
										session.LoginTime = DateTime.ParseExact(sLogin, "ddd MMM d, HH:mm:ss", ciEnUs);
									}
									catch {
										session.LoginTime = new DateTime(1900, 1, 1);
									}
									break;

								case "remainingtime":
									try {
										// The value is in seconds; e.g. 90 gives 00:01:30.
										session.RemainingTime = new TimeSpan(0, 0, xmlReader.ReadElementContentAsInt());
									}
									catch {
										session.RemainingTime = new TimeSpan(0);
									}
									break;

								default:
									break;
							}
						}
						else if ((xmlReader.NodeType == XmlNodeType.EndElement) && (xmlReader.Name == "session")) {
							sessions.Add(session);
						}

						xmlReader.Read();
					}
				}
			}
			catch (Exception ex) {
				string s = ex.Message;
				;
			}
			return sessions;
        }
		/// <summary>
		/// Keeps the first session for each user@machine:terminal key and returns them in key
		/// order. Null or empty input gives an empty list.
		/// </summary>
		public static List<Session> Kompressor(List<Session> SessionList) {
			List<Session> result = new List<Session>();
			if (SessionList?.Count > 0) {
				SortedList<string, Session> soli = new SortedList<string, Session>();
				foreach (Session session in SessionList) {
					string key = string.Format("{0}@{1}:{2}", session.User, session.Machine, session.TerminalID);
					if (!soli.ContainsKey(key)) {
						soli.Add(key, session);
					}
				}
				result.AddRange(soli.Keys.Select(key => soli[key]));
			}
            return result;
        }
        #endregion
    }
}
