using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Fenvito.Dienste
{
	/// <summary>
	/// Ein Eintrag des Performance-Protokolls (Tabelle perflog), wie ZephirBaseForm2.PerfLogger ihn schreibt:
	/// Zeitpunkt (dateZeitstempel mit den Millisekunden der Spalte Milliseconds), Benutzer, Gruppe, Fenster (aText)
	/// und Aktion (aSpare1: 'O' geöffnet, '#' aktiviert, 'C' geschlossen, 'D' freigegeben).
	/// </summary>
	public class PerfEintrag
	{
		public int ID;
		public DateTime Zeitpunkt;
		public int BenutzerID;
		public string Benutzer;
		public string Gruppe;
		public string Fenster;
		public string Aktion;

		/// <summary>
		/// Millisekunden seit dem vorigen Eintrag desselben Benutzers (null beim ersten): z.B. vom Öffnen eines
		/// Fensters bis es aktiviert ist, die Zeit, die es zum Aufbauen brauchte.
		/// </summary>
		public long? Dauer;
	}

	/// <summary>
	/// Liest das Performance-Protokoll eines Zeitraums und löscht Einträge.
	/// </summary>
	public class PerformanceProtokoll
	{
		private readonly User user;

		public PerformanceProtokoll(User User)
		{
			user = User;
		}

		/// <summary>Die Einträge von "Von" bis vor "Bis", der Zeit nach; BenutzerID 0: aller Benutzer.</summary>
		public List<PerfEintrag> Lesen(DateTime Von, DateTime Bis, int BenutzerID)
		{
			List<PerfEintrag> liste = new List<PerfEintrag>();
			Dictionary<int, DateTime> vorige = new Dictionary<int, DateTime>();
			using (DataReaderEx rd = user.Datenbankverbindung.getResultReaderEx(
				"SELECT p.PIdx, p.UserID, p.dateZeitstempel, p.Milliseconds, p.eGroup, p.aText, p.aSpare1, u.aUserName FROM perflog p"
				+ " LEFT JOIN user u ON u.UserID = p.UserID WHERE p.dateZeitstempel >= @von AND p.dateZeitstempel < @bis"
				+ " AND (@benutzer = 0 OR p.UserID = @benutzer) ORDER BY p.dateZeitstempel, p.Milliseconds, p.PIdx",
				new Parameter("von", Von), new Parameter("bis", Bis), new Parameter("benutzer", BenutzerID)))
			{
				while (rd.Read())
				{
					PerfEintrag e = new PerfEintrag
					{
						ID = rd.GetInt32("PIdx"),
						BenutzerID = rd.GetNullsafeInt("UserID"),
						Zeitpunkt = rd.GetDateTime("dateZeitstempel").AddMilliseconds(rd.GetNullsafeInt("Milliseconds")),
						Gruppe = rd.GetNullsafeString("eGroup"),
						Fenster = rd.GetNullsafeString("aText"),
						Aktion = rd.GetNullsafeString("aSpare1"),
						Benutzer = rd.GetNullsafeString("aUserName"),
					};
					DateTime vorher;
					if (vorige.TryGetValue(e.BenutzerID, out vorher))
						e.Dauer = (long)(e.Zeitpunkt - vorher).TotalMilliseconds;
					vorige[e.BenutzerID] = e.Zeitpunkt;
					liste.Add(e);
				}
			}
			return liste;
		}

		public void Löschen(int ID)
		{
			user.Datenbankverbindung.nonquery("DELETE FROM perflog WHERE PIdx = @id", new Parameter("id", ID));
		}
	}

	/// <summary>
	/// Datei > Dienste > Performance-Anzeige: die Fensterzeiten des Performance-Protokolls der letzten sieben Tage,
	/// mit der Zeit seit dem vorigen Eintrag des Benutzers; abgehakte Einträge werden gelöscht.
	/// </summary>
	public class PerformanceFormular : DiensteListe
	{
		private readonly PerformanceProtokoll protokoll;

		public PerformanceFormular(User User)
			: base(User, "Performance-Anzeige", "Die Fenster der Benutzer mit Zeitpunkt und Aktion (O geöffnet, # aktiviert, C geschlossen, D freigegeben) und den Millisekunden seit dem vorigen Eintrag des Benutzers.",
				"Löschen", "Zeitpunkt", "Benutzer", "Fenster", "Aktion", "ms seit vorigem")
		{
			protokoll = new PerformanceProtokoll(User);
			Von = DateTime.Today.AddDays(-7);
			Laden();
		}

		/// <summary>Anfang des angezeigten Zeitraums (bis heute).</summary>
		public DateTime Von { get; set; }

		protected override IEnumerable<object[]> Zeilen()
		{
			foreach (PerfEintrag e in protokoll.Lesen(Von, DateTime.Today.AddDays(1), 0))
				yield return new object[] { e.ID, e.Zeitpunkt.ToString("dd.MM.yyyy HH:mm:ss.fff"), e.Benutzer != "" ? e.Benutzer : e.BenutzerID.ToString(), e.Fenster, e.Aktion, e.Dauer };
		}

		protected override void Ausführen(IList<int> IDs)
		{
			foreach (int id in IDs)
				protokoll.Löschen(id);
		}
	}
}
