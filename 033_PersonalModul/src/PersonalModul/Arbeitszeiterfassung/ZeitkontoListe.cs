/*
 * Holds the time accounts of either a permanent employee or a temporary worker for one year or one
 * month, filled once in the constructor from Zeitkonto.GetZeitkonten. The year-only constructors
 * pass 0 as the month. Each instance sets only one of personal and leiharbeiter, and it copies
 * that owner's user.
 */
using System.Collections;

namespace PersonalModul.Arbeitszeiterfassung
{
	public class ZeitkontoListe
	{
		#region Private Felder
		private Personal personal;
		private PersonalModul.Leiharbeiter.Leiharbeiter leiharbeiter;
		private WindowsControlLibrary.Benutzerverwaltung.User user;
		#endregion

		/// <summary>
		/// The readonly reference stays fixed, but callers can still add or remove entries.
		/// </summary>
		public readonly IList ZeitKontoListe=new ArrayList();

		#region Konstruktor
		public ZeitkontoListe(Personal personal,int Jahr)
		{
			this.personal=personal;
			this.user=personal.user;
			// Month 0 is passed for a whole-year request.
			foreach(Zeitkonto konto in Zeitkonto.GetZeitkonten(personal,Jahr,0))
			{
				ZeitKontoListe.Add(konto);
			}
		}

		public ZeitkontoListe(Personal personal,int Jahr,int Monat)
		{
			this.personal=personal;
			this.user=personal.user;
			foreach(Zeitkonto konto in Zeitkonto.GetZeitkonten(personal,Jahr,Monat))
			{
				ZeitKontoListe.Add(konto);
			}
		}

		public ZeitkontoListe(PersonalModul.Leiharbeiter.Leiharbeiter leiharbeiter,int Jahr)
		{
			this.leiharbeiter=leiharbeiter;
			this.user=leiharbeiter.user;
			foreach(Zeitkonto konto in Zeitkonto.GetZeitkonten(leiharbeiter,Jahr,0))
			{
				ZeitKontoListe.Add(konto);
			}
		}

		public ZeitkontoListe(PersonalModul.Leiharbeiter.Leiharbeiter leiharbeiter,int Jahr,int Monat)
		{
			this.leiharbeiter=leiharbeiter;
			this.user=leiharbeiter.user;
			foreach(Zeitkonto konto in Zeitkonto.GetZeitkonten(leiharbeiter,Jahr,Monat))
			{
				ZeitKontoListe.Add(konto);
			}
		}
		#endregion
	}
}
