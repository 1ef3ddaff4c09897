using System.Collections;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PIMModul
{
	/// <summary>
	/// Die Zusendung eines Termins von einem Benutzer an einen anderen (Tabelle termineversendung):
	/// der Empfänger bestätigt (bekommt eine eigene Kopie, deren ID in neueTerminID steht) oder
	/// lehnt ab (nur angeschaut); der Absender sieht das Ergebnis, bis er es quittiert (Delete).
	/// </summary>
	public class SendenAn
	{
		private int id;
		public int TerminID;
		public int VonUserID;
		public int AnUserID;
		public int NeueTerminID;
		public bool angeschaut;
		public bool bestätigt;

		public SendenAn(int TerminID, int VonUserID, int AnUserID)
		{
			this.TerminID = TerminID;
			this.VonUserID = VonUserID;
			this.AnUserID = AnUserID;
		}

		private SendenAn(IDataReaderEx rd)
		{
			id = rd.GetInt32("SendeID");
			TerminID = rd.GetNullsafeInt("TerminID");
			VonUserID = rd.GetNullsafeInt("UserID");
			AnUserID = rd.GetNullsafeInt("AnUserID");
			NeueTerminID = rd.GetNullsafeInt("neueTerminID");
			bestätigt = rd.GetNullsafeBoolean("bbestatigt");
			angeschaut = rd.GetNullsafeBoolean("bangeschaut");
		}

		public int ID
		{
			get { return id; }
		}

		/// <summary>Der volle Name des sendenden Benutzers.</summary>
		public string AbsenderName
		{
			get { return new User(User.Current, VonUserID).VollName; }
		}

		public void Save()
		{
			DB_Connection dbConn = User.Current.Datenbankverbindung;
			Parameter[] werte = new Parameter[] {
				new Parameter("TerminID", TerminID), new Parameter("UserID", VonUserID), new Parameter("AnUserID", AnUserID),
				new Parameter("neueTerminID", NeueTerminID), new Parameter("bbestatigt", bestätigt), new Parameter("bangeschaut", angeschaut) };
			if (id == 0)
				id = dbConn.InsertValues_ID("termineversendung", werte);
			else
				dbConn.nonquery("UPDATE termineversendung SET TerminID=?, UserID=?, AnUserID=?, neueTerminID=?, bbestatigt=?, bangeschaut=? WHERE SendeID=?",
					werte[0], werte[1], werte[2], werte[3], werte[4], werte[5], new Parameter("SendeID", id));
		}

		public void Delete()
		{
			if (id != 0)
				User.Current.Datenbankverbindung.nonquery("DELETE FROM termineversendung WHERE SendeID=?", new Parameter("SendeID", id));
			id = 0;
		}

		/// <summary>
		/// Die Zusendungen, die der angemeldete Benutzer noch beantworten muss, und die beantworteten
		/// seiner eigenen Zusendungen, als ZusendungsTermine.
		/// </summary>
		public static ArrayList GetTerminzusendungen()
		{
			ArrayList liste = new ArrayList();
			ArrayList zusendungen = new ArrayList();
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM termineversendung WHERE (AnUserID=? AND bangeschaut=0) OR (UserID=? AND bangeschaut=1) ORDER BY SendeID",
				new Parameter("AnUserID", User.Current.ID), new Parameter("UserID", User.Current.ID)))
			{
				while (rd.Read())
					zusendungen.Add(new SendenAn(rd));
			}
			foreach (SendenAn s in zusendungen)
			{
				try
				{
					liste.Add(new ZusendungsTermin(s));
				}
				catch (ZephirRecordNotFoundException)
				{
					// Der Termin wurde inzwischen gelöscht.
				}
			}
			return liste;
		}

		/// <summary>Sendet den Termin an den Benutzer; false, wenn der Termin nicht besteht.</summary>
		public static bool TerminSenden(int TerminID, int VonUserID, int AnUserID)
		{
			object anzahl = User.Current.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM termine WHERE TerminID=?", new Parameter("TerminID", TerminID));
			if (anzahl == null || System.Convert.ToInt32(anzahl) == 0)
				return false;
			new SendenAn(TerminID, VonUserID, AnUserID).Save();
			return true;
		}
	}
}
