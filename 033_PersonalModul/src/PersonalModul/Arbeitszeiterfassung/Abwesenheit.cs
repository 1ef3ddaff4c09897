/*
 * Turns a person's vacation, sick-leave and absence records into one common absence record, and
 * gathers all three kinds for a person into one list. The Abwesenheit constructor checks the exact
 * runtime type of the passed object, then copies its table ID, dates and remark and tags it with a
 * one-letter kind and a PersonalStatus. AbwesenheitenListe loads the three source lists for a date
 * or for a month and year and wraps every entry, vacations first, then sick notes, then absences.
 * Dauer counts working days through the company calendar, while Tage counts plain calendar days.
 */
using System;
using Betriebskalender.Kalender;
using Betriebskalender.Betriebskalendar;
using DatabaseLibrary;

namespace PersonalModul.Arbeitszeiterfassung
{
	/// <summary>
	/// Zusammenfassung für Abwesenheit.
	/// </summary>
	public class Abwesenheit
	{
		public ZephirDate DatumBis;
		public ZephirDate DatumVon;
		public ZephirDate UhrzeitBis;
		public ZephirDate UhrzeitVon;
		public PersonalStatus status;
		public bool HalbBis;
		public bool HalbVon;
		/// <summary>
		/// Set to 'U' for a vacation, 'K' for a sick note or 'F' for an absence; it keeps the
		/// default char when the object is none of these types.
		/// </summary>
		public char Art;
		/// <summary>
		/// Die ID in der entsprechenden Tabelle(Fehlzeit, Krankmeldung, Urlaub)
		/// </summary>
		public int ID;
		public int PersID;
		public string Bemerkungen;

		public Abwesenheit(Personal Pers, object Obj)
		{
			try
			{
				this.PersID = Pers.ID;

				// The comparison is on the exact type, so a subclass of Urlaub, Krankmeldung or
				// Fehlzeit matches no branch and leaves every field except PersID at its default.
				if (Obj.GetType() == typeof(Urlaub))
				{
					this.Art = 'U';
					status = PersonalStatus.Urlaub;
					var U = (Urlaub) Obj;
					ID = U.urlaubID;
					DatumVon = U.DateVon;
					DatumBis = U.DateBis;
					// Only vacations carry half-day flags; sick notes and absences leave HalbVon
					// and HalbBis false.
					HalbVon = U.HalbVon;
					HalbBis = U.HalbBis;
					Bemerkungen = U.Bemerkungen;
				}
				else if (Obj.GetType() == typeof(Krankmeldung))
				{
					Art = 'K';
					status = PersonalStatus.Krank;
					var K = (Krankmeldung) Obj;
					ID = K.KrankmeldID;
					DatumVon = K.KrankVon;
					DatumBis = K.KrankBis;
					Bemerkungen = K.Bemerkungen;
				}
				else if (Obj.GetType() == typeof(Fehlzeit))
				{
					Art = 'F';
					status = PersonalStatus.Fehlzeit;
					var F = (Fehlzeit) Obj;
					ID = F.FehlzeitID;
					DatumVon = F.DateVon;
					DatumBis = F.DateBis;
					// Only absences carry times of day; for the other kinds UhrzeitVon and
					// UhrzeitBis stay null.
					UhrzeitVon = F.UhrzeitVon;
					UhrzeitBis = F.UhrzeitBis;
					Bemerkungen = F.Bemerkungen;
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Die gesamte Anzahl an Arbeitstagen im Abwesenheitszeitraum
		/// </summary>
		public decimal Dauer
		{
			get
			{
				// A missing start or end date yields zero; otherwise the calendar counts the
				// working days between the two dates and is passed PersID as well.
				if (DatumVon == null || DatumBis == null)
					return decimal.Zero;
				return Betriebskalendar.AnzahlArbeitstageImZeitraum(DatumVon.Date, DatumBis.Date, PersID);
			}
		}

		/// <summary>
		/// Gesamte Anzahl der Tage im Abwesenheitszeitraum, inklusive Wochenende und Feiertage
		/// </summary>
		public int Tage
		{
			get
			{
				// With neither date set the result is 0, with only the end missing it is 1,
				// otherwise it is the whole-day difference of the two dates, e.g. the 3rd to the
				// 5th gives 2.
				if (DatumVon == null && DatumBis == null)
					return 0;
				if (DatumBis == null)
					return 1;
				return DatumBis.Date.Subtract(DatumVon.Date).Days;
			}
		}
	}

	/// <summary>
	/// Kombinierte Liste aus Urlaubs-, Krank- und Fehlzeitenliste
	/// </summary>
	public class AbwesenheitenListe
	{
		private readonly byte statusArt;

		public readonly System.Collections.Generic.List<Abwesenheit> AbwListe = new System.Collections.Generic.List<Abwesenheit>();

		/// <summary>
		/// Builds the list for one date; the same person and date are passed to all three source
		/// lists.
		/// </summary>
		public AbwesenheitenListe(Personal Pers, DateTime Datum)
		{
			try
			{
				var Urlaube = new Urlaubsliste(Pers, Datum);
				var Kranke = new KrankListe(Pers, Datum);
				var Feiertage = new Fehlzeiten(Pers, Datum);

				foreach (Urlaub item in Urlaube.UListe)
				{
					var A = new Abwesenheit(Pers, item);
					AbwListe.Add(A);
				}

				foreach (Krankmeldung item in Kranke.KListe)
				{
					var A = new Abwesenheit(Pers, item);
					AbwListe.Add(A);
				}

				foreach (Fehlzeit item in Feiertage.Fehlzeitenliste)
				{
					var A = new Abwesenheit(Pers, item);
					AbwListe.Add(A);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Builds the list for a month and year; all three source lists get the same month, year
		/// and false flag.
		/// </summary>
		public AbwesenheitenListe(Personal Pers, int Monat, int Jahr)
		{
			try
			{
				var Urlaube = new Urlaubsliste(Pers, Monat, Jahr, false);
				var Kranke = new KrankListe(Pers, Monat, Jahr, false);
				var Feiertage = new Fehlzeiten(Pers, Monat, Jahr, false);

				foreach (Urlaub item in Urlaube.UListe)
				{
					var A = new Abwesenheit(Pers, item);
					AbwListe.Add(A);
				}

				foreach (Krankmeldung item in Kranke.KListe)
				{
					var A = new Abwesenheit(Pers, item);
					AbwListe.Add(A);
				}

				foreach (Fehlzeit item in Feiertage.Fehlzeitenliste)
				{
					var A = new Abwesenheit(Pers, item);
					AbwListe.Add(A);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		public PersonalStatus AbwesenheitsArt
		{
			get { return PersonalStatus.GetByID(statusArt); }
		}
	}
}
