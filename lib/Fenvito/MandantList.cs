using System;
using System.Diagnostics;
using System.Windows.Forms;
using DatabaseLibrary;
using Microsoft.Win32;
using WindowsControlLibrary.Globalization;

namespace Fenvito
{
	/// <summary>
	/// Die Liste der Mandanten für die Anmeldung (StartSeite). Sie steht in der Tabelle mandanten der
	/// Mandantenverwaltungs-Datenbank; Server, Port, Datenbank, Schnittstelle, Benutzer und Kennwort
	/// dieser Datenbank stehen unter HKEY_CURRENT_USER\Software\Valnefen\ZEPHIR (Server, Port,
	/// Database, Interface, User, Password), die die Anmeldung beim ersten Start aus der Datei
	/// zephir.reg im Programmordner einträgt. Jede Zeile beschreibt einen Mandanten: Name (aName),
	/// seine Datenbank (aDbName, aHostname_IP, Port, eInterface), seine Version (aZephirVersion,
	/// aClientVersion, aUpdatePfad), aBeschreibung und die Sperre (bSperre).
	/// </summary>
	public static class MandantList
	{
		/// <summary>
		/// Name der Tabelle der Mandanten in der Mandantenverwaltungs-Datenbank.
		/// </summary>
		public const string TableName = "mandanten";

		private const string RegKey = @"Software\Valnefen\ZEPHIR";

		/// <summary>
		/// Liest die Mandanten, nach Namen sortiert. MitGesperrten false lässt gesperrte Mandanten
		/// (bSperre) weg; ein Filter, der nicht leer ist, wählt die Mandanten, deren Name ihn enthält.
		/// Ist die Mandantenverwaltungs-Datenbank nicht erreichbar, wird das gemeldet und null geliefert.
		/// </summary>
		public static ZephirDataTable Generate(bool MitGesperrten, string Filter)
		{
			string server = "127.0.0.1";
			string database = "mandanten";
			string iface = "MySQL_Direct";
			string user = "";
			string password = "";
			uint port = 3306;

			using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(RegKey))
			{
				if (rk != null)
				{
					server = Wert(rk, "Server", server);
					database = Wert(rk, "Database", database);
					iface = Wert(rk, "Interface", iface);
					user = Wert(rk, "User", user);
					password = Wert(rk, "Password", password);
					uint p;
					if (uint.TryParse(Wert(rk, "Port", ""), out p) && p != 0)
						port = p;
				}
			}

			string sql = "SELECT aName,aBeschreibung,aDbName,aHostname_IP,Port,eInterface,aZephirVersion,aClientVersion,aUpdatePfad,bSperre FROM " + TableName;
			if (!MitGesperrten)
				sql += " WHERE bSperre=0";
			sql += " ORDER BY aName";

			DB_Connection conn = null;
			try
			{
				conn = new DB_Connection(iface, database, server, port, user, password);
				conn.EnableExceptions();
				ZephirDataTable zdt = new ZephirDataTable(conn, TableName, sql);
				if (!string.IsNullOrEmpty(Filter))
					zdt.Rows.RemoveAll(r => Convert.ToString(r["aName"]).IndexOf(Filter, StringComparison.CurrentCultureIgnoreCase) < 0);
				return zdt;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString(), "MandantList");
				MessageBox.Show(Sprachtools.Translate("Die Liste der Mandanten ist nicht erreichbar ({0}:{1}, Datenbank '{2}').\r\n\r\n{3}", server, port, database, ex.Message),
					Sprachtools.Translate("Anmeldung"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}
			finally
			{
				// Die Zeilen sind gelesen; die Verbindung wird nicht mehr gebraucht (und ist nicht mehr die aktuelle).
				if (conn != null)
					conn.Dispose();
			}
		}

		private static string Wert(RegistryKey rk, string Name, string Vorgabe)
		{
			object v = rk.GetValue(Name);
			string s = v == null ? "" : v.ToString().Trim();
			return s.Length == 0 ? Vorgabe : s;
		}
	}
}
