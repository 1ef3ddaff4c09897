using System;
using System.Collections;
using Betriebskalender.Betriebskalendar;

namespace PersonalModul
{
	/// <summary>
	/// vereint Urlaub, Fehlzeiten und Krankmeldungen zu einer konsolidierten Darstellung
	/// </summary>
	public class Abwesenheit
	{
		/// <summary>
		/// unterscheidet Urlaub(U), Krankmeldung(K) und Fehlzeit (F)
		/// </summary>
		public char Art;

		/// <summary>
		/// PersID des betroffenen Personal
		/// </summary>
		public int PersID;

		/// <summary>
		/// sofern vorhanden die DB-Nummer des Datensatzes
		/// </summary>
		public int ID;

		public DatabaseLibrary.ZephirDate DatumVon;
		public DatabaseLibrary.ZephirDate DatumBis;
		public bool HalbVon;
		public bool HalbBis;
		public DatabaseLibrary.ZephirDate UhrzeitVon;
		public DatabaseLibrary.ZephirDate UhrzeitBis;
		public string Bemerkungen;

		/// <summary>
		/// obj must be exactly Urlaub, Krankmeldung or Fehlzeit; subclasses or other types leave
		/// Art as '\0' and the dates null.
		/// </summary>
		public Abwesenheit(Personal pers, object obj)
		{
			try
			{
				PersID = pers.ID;
				if (obj.GetType() == typeof(Urlaub))
				{
					Art = 'U';
					Urlaub urlaub = (Urlaub)obj;
					ID = urlaub.urlaubID;
					DatumVon = urlaub.DateVon;
					DatumBis = urlaub.DateBis;
					HalbVon = urlaub.HalbVon;
					HalbBis = urlaub.HalbBis;
					Bemerkungen = urlaub.Bemerkungen;
				}
				else if (obj.GetType() == typeof(Krankmeldung))
				{
					Art = 'K';
					Krankmeldung krank = (Krankmeldung)obj;
					ID = krank.KrankmeldID;
					DatumVon = krank.KrankVon;
					DatumBis = krank.KrankBis;
					Bemerkungen = krank.Bemerkungen;
				}
				else if (obj.GetType() == typeof(Fehlzeit))
				{
					Art = 'F';
					Fehlzeit fehl = (Fehlzeit)obj;
					ID = fehl.FehlzeitID;
					DatumVon = fehl.DateVon;
					DatumBis = fehl.DateBis;
					UhrzeitVon = fehl.UhrzeitVon;
					UhrzeitBis = fehl.UhrzeitBis;
					Bemerkungen = fehl.Bemerkungen;
				}
			}
			catch (Exception ex)
			{
				// Rethrowing with "throw ex" resets the stack trace to this line.
				throw ex;
			}
		}

        /// <summary>
        /// Anzahl der Arbeitstage im Zeitraum
        /// </summary>
		public decimal Dauer
		{
			get
			{
                        // Without both dates the working-day count is zero; the company calendar
                        // handles weekends and holidays.
                        if(DatumVon==null|| DatumBis == null)
                            return 0;
                        return (decimal)Betriebskalendar.AnzahlArbeitstageImZeitraum( DatumVon.Date,
                             DatumBis.Date, PersID);
			}
		}

        public int Tage
        {
            get
            {
                // An open end counts as one day. Otherwise the difference excludes the last day,
                // so 3 to 5 March gives 2.
                if(DatumVon == null && DatumBis == null)
                    return 0;
                if(DatumBis == null)
                    return 1;
                return (DatumBis.Date - DatumVon.Date).Days;
            }
        }
	}

	/// <summary>
	/// Klasse zur Aggregation mehrerer Abwesenheiten in einer Liste
	/// </summary>
	public class AbwesenheitenListe
	{
		// Variablen
		private byte statusArt;

		public readonly IList AbwListe = new ArrayList();

		#region Konstruktoren

		/// <summary>
		/// erstellt eine Abwesenheitsliste aus Urlaub, Krankmeldungen und Fehlzeiten des Personals
		/// </summary>
		/// <param name="pers">Personal</param>
		public AbwesenheitenListe(Personal pers)
		{
			// Entries are added in the order holidays, sick notes, absences; AbwesenheitsStatus
			// relies on this order.
			Urlaubsliste ulist = new Urlaubsliste(pers, false);
			KrankListe klist = new KrankListe(pers, false);
			Fehlzeiten flist = new Fehlzeiten(pers, false);

			foreach (Urlaub u in ulist.UListe)
			{
				Abwesenheit uAbw = new Abwesenheit(pers, u);
				AbwListe.Add(uAbw);
			}

			foreach (Krankmeldung k in klist.KListe)
			{
				Abwesenheit kAbw = new Abwesenheit(pers, k);
				AbwListe.Add(kAbw);
			}

			foreach (Fehlzeit f in flist.Fehlzeitenliste)
			{
				Abwesenheit fAbw = new Abwesenheit(pers, f);
				AbwListe.Add(fAbw);
			}
		}

		/// <summary>
		/// erstellt eine Abwesenheitsliste aus den Abwesenheiten eines Personals an dem gewünschten Tag
		/// </summary>
		/// <param name="pers">Personal</param>
		/// <param name="datum">Datum</param>
		public AbwesenheitenListe(Personal pers, DateTime datum)
		{
			try
			{
				Urlaubsliste ulist = new Urlaubsliste(pers, datum);
				KrankListe klist = new KrankListe(pers, datum);
				Fehlzeiten flist = new Fehlzeiten(pers, datum);

				foreach (Urlaub u in ulist.UListe)
				{
					Abwesenheit uAbw = new Abwesenheit(pers, u);
					AbwListe.Add(uAbw);
				}

				foreach (Krankmeldung k in klist.KListe)
				{
					Abwesenheit kAbw = new Abwesenheit(pers, k);
					AbwListe.Add(kAbw);
				}

				foreach (Fehlzeit f in flist.Fehlzeitenliste)
				{
					Abwesenheit fAbw = new Abwesenheit(pers, f);
					AbwListe.Add(fAbw);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// erstellt eine Abwesenheitsliste aus den Abwesenheiten eines Personals im Zeitraum Monat/Jahr
		/// </summary>
		/// <param name="pers">Personal</param>
		/// <param name="monat">Monat</param>
		/// <param name="jahr">Jahr</param>
		public AbwesenheitenListe(Personal pers, int monat, int jahr)
		{
			try
			{
				Urlaubsliste ulist = new Urlaubsliste(pers, monat, jahr);
				KrankListe klist = new KrankListe(pers, monat, jahr);
				Fehlzeiten flist = new Fehlzeiten(pers, monat, jahr);

				foreach (Urlaub u in ulist.UListe)
				{
					Abwesenheit uAbw = new Abwesenheit(pers, u);
					AbwListe.Add(uAbw);
				}

				foreach (Krankmeldung k in klist.KListe)
				{
					Abwesenheit kAbw = new Abwesenheit(pers, k);
					AbwListe.Add(kAbw);
				}

				foreach (Fehlzeit f in flist.Fehlzeitenliste)
				{
					Abwesenheit fAbw = new Abwesenheit(pers, f);
					AbwListe.Add(fAbw);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		#endregion // Konstruktoren

		#region Eigenschaften

		/// <summary>
		/// innerhalb eines Tages liegt der Vorrang bei der Krankmeldung, gefolgt von Urlaub und Fehlzeiten
		/// </summary>
		public DateTime AbwesenheitsStatus(Personal pers, DateTime datum)
		{
			try
			{
				DateTime result = DateTime.MinValue;

				if (AbwListe.Count == 0)
					return result;

				// A sick note on that day takes precedence; otherwise the first entry is looked at,
				// which by the fill order is a holiday before an absence.
				Abwesenheit abw = (Abwesenheit)AbwListe[0];
				foreach (Abwesenheit a in AbwListe)
				{
					if (a.Art == 'K' && a.DatumVon.Date <= datum.Date && (a.DatumBis == null || a.DatumBis.Date >= datum.Date))
					{
						abw = a;
						break;
					}
				}
				// statusArt keeps the last evaluated kind for AbwesenheitsArt: 1 holiday, 2 sick
				// note, 3 absence, 0 none.
				statusArt = 0;
				switch (abw.Art)
				{
					case 'K':
						result = KrankListe.KStatus(pers, datum);
						statusArt = 2;
						break;
					case 'U':
						result = Urlaubsliste.UStatus(pers, datum);
						statusArt = 1;
						break;
					case 'F':
						// Loads the first absence found on that date; throws if there is none, for
						// example when the list was built for another period.
						Fehlzeit fehl = new Fehlzeit(pers, int.Parse((string)Fehlzeiten.FehlzeitVorhanden(pers, datum)[0]));
						// With no end date the start date is returned as the status date.
						if (fehl.DateBis == null)
							result = fehl.DateVon.Date;
						else
							result = fehl.DateBis.Date;
						statusArt = 3;
						break;
				}
				return result;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		public PersonalStatus AbwesenheitsArt
		{
			get
			{
				return PersonalStatus.GetByID(statusArt);
			}
		}

		#endregion // Eigenschaften
	}
}
