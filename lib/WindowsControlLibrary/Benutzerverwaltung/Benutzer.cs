using System;
using System.Collections;
using System.Text.RegularExpressions;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.Benutzerverwaltung
{
	/// <summary>
	/// Ein Benutzer des Mandanten, wie die Benutzerverwaltung ihn bearbeitet: eine Zeile der Tabelle user mit
	/// seinen Rechten (blobRollenRechte). Ein neuer Benutzer bekommt beim Speichern auch sein Konto auf dem
	/// Datenbankserver (mit dem die Anmeldung ihn einloggt) und die Rechte an der Mandantendatenbank.
	/// </summary>
	public class Benutzer
	{
		private readonly DB_Connection dbConn;
		private int id;
		public string Benutzername = "";
		public string Vorname = "";
		public string Name = "";
		public string EMail = "";
		public string Funktion = "";
		public bool Gesperrt;
		public byte[] Rechte = new byte[0x100];
		/// <summary>Die Verwaltungsrechte (Bits von CallaTia.Access, Spalte Rechte_UsrGrpMnd).</summary>
		public int Verwaltungsrechte;
		private int gespeicherteVerwaltungsrechte;
		/// <summary>Das Kennwort des Serverkontos; nur beim Anlegen (oder zum Ändern) gesetzt.</summary>
		public string Kennwort = "";

		public Benutzer(DB_Connection DbConn)
		{
			dbConn = DbConn;
		}

		public Benutzer(DB_Connection DbConn, int UserID) : this(DbConn)
		{
			id = UserID;
			using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT aUserName,aVName,aName,aEmail,aFunktion,bGesperrt,Rechte_UsrGrpMnd FROM user WHERE UserID=?", new Parameter("UserID", id)))
			{
				if (!rd.Read())
					throw new ApplicationException(Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden", id));
				Benutzername = rd.GetNullsafeString("aUserName") ?? "";
				Vorname = rd.GetNullsafeString("aVName") ?? "";
				Name = rd.GetNullsafeString("aName") ?? "";
				EMail = rd.GetNullsafeString("aEmail") ?? "";
				Funktion = rd.GetNullsafeString("aFunktion") ?? "";
				Gesperrt = rd.GetNullsafeBoolean("bGesperrt");
				Verwaltungsrechte = gespeicherteVerwaltungsrechte = rd.GetNullsafeInt("Rechte_UsrGrpMnd");
			}
			Rechte = dbConn.ReadBlob("user", "blobRollenRechte", "UserID", id) ?? new byte[0x100];
		}

		public int ID => id;

		public bool IsNew => id == 0;

		/// <summary>Die Benutzer des Mandanten: je Zeile UserID, Benutzername, Vorname, Name, gesperrt.</summary>
		public static IList Liste(DB_Connection DbConn)
		{
			return DbConn.getmore("SELECT UserID,aUserName,aVName,aName,bGesperrt FROM user ORDER BY aUserName");
		}

		public void Save()
		{
			if (!Regex.IsMatch(Benutzername, "^[A-Za-z0-9_.-]{1,64}$"))
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Der Benutzername darf nur Buchstaben, Ziffern, '_', '.' und '-' enthalten."));
			Parameter[] werte =
			{
				new Parameter("aUserName", Benutzername), new Parameter("aVName", Vorname), new Parameter("aName", Name),
				new Parameter("aEmail", EMail), new Parameter("aFunktion", Funktion), new Parameter("bGesperrt", Gesperrt),
				new Parameter("blobRollenRechte", Rechte), new Parameter("dateLtzAenderung", DateTime.Now),
				new Parameter("Rechte_UsrGrpMnd", Verwaltungsrechte),
			};
			if (IsNew)
			{
				if (Kennwort == "")
					throw new ZephirIllegalOperationException(Sprachtools.Translate("Bitte geben Sie ein Kennwort ein."));
				if (Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM user WHERE aUserName=?", new Parameter("aUserName", Benutzername))) > 0)
					throw new ZephirIllegalOperationException(Sprachtools.Translate("Der Benutzer '{0}' ist schon angelegt.", Benutzername));
				Serverkonto();
				Verwaltungskonto();
				id = dbConn.InsertValues_ID("user", werte);
				dbConn.nonquery("UPDATE user SET dateAngelegt=? WHERE UserID=?", new Parameter("dateAngelegt", DateTime.Now), new Parameter("UserID", id));
			}
			else
			{
				Verwaltungskonto();
				dbConn.UpdateValues("user", "UserID=" + id, werte);
				if (Kennwort != "")
					dbConn.nonquery("ALTER USER ? IDENTIFIED BY ?", new Parameter("name", Benutzername), new Parameter("kennwort", Kennwort));
			}
			Kennwort = "";
			gespeicherteVerwaltungsrechte = Verwaltungsrechte;
		}

		/// <summary>Legt das Konto des Benutzers auf dem Datenbankserver an und gibt ihm die Mandantendatenbank.</summary>
		private void Serverkonto()
		{
			dbConn.nonquery("CREATE USER IF NOT EXISTS ? IDENTIFIED BY ?", new Parameter("name", Benutzername), new Parameter("kennwort", Kennwort));
			// der Datenbankname ist ein Bezeichner (kein Wert) und kommt aus der eigenen Verbindung
			dbConn.nonquery("GRANT ALL PRIVILEGES ON `" + dbConn.Database.Replace("`", "``") + "`.* TO ?", new Parameter("name", Benutzername));
		}

		/// <summary>
		/// Wer Benutzer verwalten darf (Access.Users), legt auch deren Serverkonten an: sein Konto bekommt CREATE USER und
		/// darf die Mandantendatenbank weitergeben; ohne das Recht nimmt es ihm beides wieder (nur bei einer Änderung).
		/// </summary>
		private void Verwaltungskonto()
		{
			int bit = (int)CallaTia.Access.Users;
			if ((Verwaltungsrechte & bit) == (gespeicherteVerwaltungsrechte & bit))
				return;
			Parameter name = new Parameter("name", Benutzername);
			string datenbank = "`" + dbConn.Database.Replace("`", "``") + "`.*";
			if ((Verwaltungsrechte & bit) == 0)
			{
				dbConn.nonquery("REVOKE CREATE USER, GRANT OPTION ON *.* FROM ?", name);
				dbConn.nonquery("REVOKE GRANT OPTION ON " + datenbank + " FROM ?", name);
			}
			else
			{
				dbConn.nonquery("GRANT CREATE USER ON *.* TO ? WITH GRANT OPTION", name);
				dbConn.nonquery("GRANT ALL PRIVILEGES ON " + datenbank + " TO ? WITH GRANT OPTION", name);
			}
		}
	}
}
