using System;
using DatabaseLibrary;

namespace WindowsControlLibrary.Benutzerverwaltung
{
	/// <summary>
	/// Das Oberflächenprofil eines Benutzers (Tabelle profiles): das eigene Profil des Benutzers,
	/// sonst das Standardprofil (bDefault=1).
	/// </summary>
	public class UserProfile
	{
		private int id;
		private string bezeichnung = "";
		private int suchverzögerung = 500;
		private int taskgröße;

		internal UserProfile(User User)
		{
			using (DataReaderEx rd = User.Datenbankverbindung.getResultReaderEx(
				"SELECT ProfileID,aBezeichnung,SearchDelay FROM profiles WHERE UserID=? OR bDefault=1 ORDER BY UserID=? DESC,ProfileID LIMIT 1",
				new Parameter("UserID", User.ID), new Parameter("UserID", User.ID)))
			{
				if (rd.Read())
				{
					id = rd.GetInt32("ProfileID");
					bezeichnung = rd.GetNullsafeString("aBezeichnung") ?? "";
					int delay = rd.GetNullsafeInt("SearchDelay");
					if (delay > 0)
						suchverzögerung = delay;
				}
			}
			taskgröße = User.GetIntValue(typeof(UserProfile), "Taskgröße", 0);
		}

		public int ID
		{
			get { return id; }
		}

		public string Bezeichnung
		{
			get { return bezeichnung; }
		}

		/// <summary>
		/// Wartezeit in Millisekunden, bevor eine Suche nach einer Eingabe startet (mindestens 1).
		/// </summary>
		public int Suchverzögerung
		{
			get { return suchverzögerung; }
		}

		/// <summary>
		/// Größe der Fensterliste (Taskleiste) im Hauptfenster.
		/// </summary>
		public int Taskgröße
		{
			get { return taskgröße; }
		}
	}
}
