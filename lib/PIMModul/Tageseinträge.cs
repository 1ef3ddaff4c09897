using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PIMModul
{
	/// <summary>
	/// Die Termine eines Tages (Tabelle termine, dateDatum), nach Uhrzeit; die Terminprüfung im
	/// TerminDialog sucht darin Überschneidungen.
	/// </summary>
	public class Tageseinträge
	{
		private readonly List<Termin> tListe = new List<Termin>();

		/// <param name="AlleBenutzer">true: die Termine aller Benutzer, sonst nur die des Benutzers.</param>
		public Tageseinträge(User User, DateTime Tag, bool AlleBenutzer)
		{
			string sql = "SELECT * FROM termine WHERE dateDatum>=? AND dateDatum<?";
			List<Parameter> parms = new List<Parameter> { new Parameter("von", Tag.Date), new Parameter("bis", Tag.Date.AddDays(1)) };
			if (!AlleBenutzer)
			{
				sql += " AND UserID=?";
				parms.Add(new Parameter("UserID", User.ID));
			}
			using (IDataReaderEx rd = User.Datenbankverbindung.getResultReaderEx(sql + " ORDER BY dateUhrzeit", parms.ToArray()))
			{
				while (rd.Read())
					tListe.Add(new Termin(rd));
			}
		}

		public List<Termin> TListe
		{
			get { return tListe; }
		}
	}
}
