/*
 * Computes the movable German public holidays for a date range and a federal state and returns
 * them as a list of entries of this same class. Ostersonntag derives Easter Sunday for each year
 * with a Gauss-style formula. OsterFeiertage turns that into a calendar date with help of
 * Tag_des_Jahres and the shared Monatstage table, and most other holidays are fixed day offsets
 * from it. Buß- und Bettag is found by a separate search in November. One constructor fills the
 * list for a whole year; the other builds a single entry.
 */
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
namespace Betriebskalender
{
	public class BeweglicheFeiertage
	{
		private System.DateTime datumvon;
		private System.DateTime datumbis;
		public System.Collections.ArrayList beweglicheFeiertage = new System.Collections.ArrayList();
		public string Feiertagsname;
		public System.DateTime Feiertagsdatum;
        public object val;
        /// <summary>
        /// Covers 1 January to 31 December of the year of Datum, so only the year part of Datum
        /// matters.
        /// </summary>
        public BeweglicheFeiertage(int Bundesland, System.DateTime Datum)
        {
            datumvon = new System.DateTime(Datum.Year, 1, 1);
            datumbis = new System.DateTime(Datum.Year, 12, 31);
            beweglicheFeiertage = BeweglicheFeierTageBerechnen(datumvon, datumbis, Bundesland);
        }

        /// <summary>
        /// Builds one list entry; BeweglicheFeierTageBerechnen passes null for Val in every entry
        /// it creates.
        /// </summary>
        public BeweglicheFeiertage(string Name, System.DateTime Tag, object Val)
        {
            this.Feiertagsname = Name;
            this.Feiertagsdatum = Tag;
            val = Val;
        }
        /// <summary>
        /// Month lengths shared by all calls; index 1 (February) is rewritten for the year being
        /// processed, so it holds the length for the last year passed to Tag_des_Jahres.
        /// </summary>
        private static int[] Monatstage = new int[] { 31,28,31,30,31,30,31,31,30,31,30,31};
		private static System.DateTime OsterFeiertage(int jahr)
		{
			int n;
			int b = 0;
			int e = 0;
			int l = 0;
			int m = 0;

			System.DateTime d = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
			// n is Easter Sunday as a March day number, so values above 31 fall in April.
			n = Ostersonntag(jahr);

			if (System.DateTime.IsLeapYear(jahr))
			{
				Monatstage[1] =29;
			}
			if (jahr > 1582)
			{
				// m becomes Easter's day of the year; the loop subtracts month lengths until m is
				// zero or below, leaving b as the month number and Monatstage[b-1] + m as the day.
				// For 2024, n is 31 and 1 March is day 61, so m is 91; subtracting 31, 29 and 31
				// gives 0 with b = 3, which yields 31 March.
				m = Tag_des_Jahres(1,3,jahr) -1 +n;
				while (m > 0)
				{
					m = m - Monatstage[b];
					b+=1;
				}
				l = b;
				e = (Monatstage[b-1] + m);
				if (m > 0)
				{
					e+=1;
				}

				d = new System.DateTime(jahr, l, e);
			}
			return d;
		}
		/// <summary>
		/// Gauss's Easter formula: b and e are the century corrections, Gregorian after 1582 and
		/// fixed Julian values before; q is the Paschal full moon as a March day and s the days
		/// from it to the following Sunday. For 2024, q is 25 and s is 6, giving 31.
		/// </summary>
		private static int Ostersonntag(int jahr)
		{
			int b1;
			int b = 0;
			int e = 0;
			int l = 0;
			int m = jahr / 100;

			if (jahr > 1582)
			{
				b = 15 + (3 * m + 3) / 4 - (8 * m + 13) / 25;
				e = 2 - (3 * m + 3) / 4;
			}
			else
			{
				b = 15;
				e = 0;
			}

			int n = jahr % 19;
			int o =  (19 * n + b) % 30;
			int p = (int) ((o + (n/11.0)) / 29);
			int q = 21 + o - p;
			int r =   7 - (jahr + jahr/4 + e) % 7;
			int s =   7 - (q - r) % 7;
			b1 = q + s;
			l=b1;
			return l;
		}

		/// <summary>
		/// Finds the third Wednesday counted from 2 November, which always falls between 16 and 22
		/// November.
		/// </summary>
		private static System.DateTime BussBettagBerechnung(int jahr)
		{
			System.DateTime Datum ;
			Datum = new System.DateTime( jahr,11, 2);
			int gefunden = 0;
			// The date is not advanced once the third Wednesday is reached, so the loop ends on
			// that Wednesday.
			while(gefunden !=3)
			{
				if (Datum.Date.DayOfWeek == System.DayOfWeek.Wednesday)
					gefunden+=1;
				if(gefunden !=3)
				 Datum = Datum.AddDays(1);
			}
			return Datum;
		}
	


		/// <summary>
		/// Returns the 1-based day of the year, or 0 when tag exceeds the length of the month; it
		/// also sets February's length in Monatstage for jahr.
		/// </summary>
		private static int Tag_des_Jahres(int tag, int monat, int jahr)
		{
			int b = 0;

			Monatstage[1] = 28 + ist_Schaltjahr(jahr);

			if (tag <= Monatstage[monat - 1])
			{
				for (int e = 0; e < (monat - 1); e++)
				{
					b = b + Monatstage[e];
				}

				b = b + tag;
			}

			return b;

		}

		/// <summary>
		/// Returns 1 or 0 so the result can be added to 28; years before 1582 use the Julian
		/// every-fourth-year rule, while 1582 and later skip century years not divisible by 400.
		/// </summary>
		private static int ist_Schaltjahr(int jahr)
		{
			//Überprüfen, ob es sich um ein Schaltjahr handelt
			if ((jahr % 4) == 0)
			{
				if (jahr < 1582)
				{
					return 1;
				}
				else
				{
					if ((jahr % 100) != 0)
					{
						return 1;
					}
					else
					{
						if ((jahr % 400) == 0)
						{
							return 1;
						}
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Walks every year from von.Year to bis.Year and adds each holiday whose date part lies
		/// within von and bis inclusive, so partial first and last years are trimmed. Entries
		/// follow a fixed order per year and are not sorted by date.
		/// </summary>
		public static System.Collections.ArrayList BeweglicheFeierTageBerechnen(System.DateTime von, System.DateTime bis, int LandID)
		{
			System.Collections.ArrayList f = new System.Collections.ArrayList();
			int b = von.Year;
			int e = bis.Year;

			System.DateTime osterfeiertag, Rosenmontag, Faschingsdienstag, Karfreitag, Ostermontag, ChristiHimmelfahrt, Pfingstsonntag, Pfingstmontag,
				Fronleichnamsfeiertag;

			while (e>=b)
			{

				osterfeiertag = OsterFeiertage(b);
				// With Easter on 31 March 2024, these offsets give 12 February, 13 February, 29
				// March, 1 April, 9 May, 19 May, 20 May and 30 May.
				Rosenmontag = osterfeiertag.AddDays(-48);
				Faschingsdienstag = osterfeiertag.AddDays(-47);
				Karfreitag = osterfeiertag.AddDays(-2);
				Ostermontag = osterfeiertag.AddDays(+1);
				ChristiHimmelfahrt = osterfeiertag.AddDays(+39);
				Pfingstsonntag = osterfeiertag.AddDays(49);
				Pfingstmontag = osterfeiertag.AddDays(50);
				Fronleichnamsfeiertag = osterfeiertag.AddDays(+60);

				if ((osterfeiertag.Date.CompareTo(von.Date) >= 0) && (osterfeiertag.Date.CompareTo(bis.Date) <= 0))
				{
					f.Add(new Betriebskalender.BeweglicheFeiertage("Ostersonntag", osterfeiertag, null));
				}

				if ((Ostermontag.Date.CompareTo(von.Date) >= 0) & (Ostermontag.Date.CompareTo(bis.Date) <= 0))
				{
                    f.Add(new Betriebskalender.BeweglicheFeiertage("Ostermontag", Ostermontag, null));                    
				}

				if ((Karfreitag.Date.CompareTo(von.Date) >= 0) & (Karfreitag.Date.CompareTo(bis.Date) <= 0))
				{
					f.Add(new Betriebskalender.BeweglicheFeiertage("Karfreitag", Karfreitag, null));
				}

				if ((ChristiHimmelfahrt.Date.CompareTo(von.Date) >= 0) & (ChristiHimmelfahrt.Date.CompareTo(bis.Date) <= 0))
				{
					f.Add(new Betriebskalender.BeweglicheFeiertage("Christi Himmelfahrt", ChristiHimmelfahrt, null));
				}

				if ((Pfingstsonntag.Date.CompareTo(von.Date) >= 0) & (Pfingstsonntag.Date.CompareTo(bis.Date) <= 0))
				{
					f.Add(new Betriebskalender.BeweglicheFeiertage("Pfingstsonntag", Pfingstsonntag, null));
				}

				if ((Pfingstmontag.Date.CompareTo(von.Date) >= 0) & (Pfingstmontag.Date.CompareTo(bis.Date) <= 0))
				{
					f.Add(new Betriebskalender.BeweglicheFeiertage("Pfingstmontag", Pfingstmontag, null));
				}

				// Rosenmontag and Faschingsdienstag are added only for RheinlandPfalz, with
				// Faschingsdienstag placed in the list first.
				if (LandID == Stammdaten.Länder.BundeslandEnum.RheinlandPfalz.ID)
				{

					if ((Faschingsdienstag.Date.CompareTo(von.Date) >= 0) & (Faschingsdienstag.Date.CompareTo(bis.Date) <= 0))
					{
						f.Add(new Betriebskalender.BeweglicheFeiertage("Faschingsdienstag", Faschingsdienstag, null));
					}
				}

				if (LandID == Stammdaten.Länder.BundeslandEnum.RheinlandPfalz.ID)
				{

					if ((Rosenmontag.Date.CompareTo(von.Date) >= 0) & (Rosenmontag.Date.CompareTo(bis.Date) <= 0))
					{
						f.Add(new Betriebskalender.BeweglicheFeiertage("Rosenmontag", Rosenmontag, null));
					}
				}

				// Fronleichnam is added only for the seven states listed.
				if ((LandID == Stammdaten.Länder.BundeslandEnum.BadenWürttemberg.ID || LandID == Stammdaten.Länder.BundeslandEnum.Bayern.ID || LandID == Stammdaten.Länder.BundeslandEnum.Hessen.ID || LandID == Stammdaten.Länder.BundeslandEnum.NordrheinWestfalen.ID || LandID == Stammdaten.Länder.BundeslandEnum.RheinlandPfalz.ID || LandID == Stammdaten.Länder.BundeslandEnum.Saarland.ID || LandID == Stammdaten.Länder.BundeslandEnum.Sachsen.ID))
				{
					if ((Fronleichnamsfeiertag.Date.CompareTo(von.Date) >= 0) & (Fronleichnamsfeiertag.Date.CompareTo(bis.Date) <= 0))
					{
						f.Add(new Betriebskalender.BeweglicheFeiertage("Fronleichnam", Fronleichnamsfeiertag, null));
					}
				}

				if (LandID == Stammdaten.Länder.BundeslandEnum.Sachsen.ID)
				{

					// Sachsen only; BussBettagBerechnung is called up to three times for the same
					// year, and each call yields the same date.
					if ((BussBettagBerechnung(b).CompareTo(von.Date) >= 0) && (BussBettagBerechnung(b).CompareTo(bis.Date) <= 0))
					{
						f.Add(new Betriebskalender.BeweglicheFeiertage("Buß und Bettag", BussBettagBerechnung(b), null));
					}
				}

				b++;
			}
			return f;
		}
	}
}
