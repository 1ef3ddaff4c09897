using System;
using System.Collections;
using System.Windows.Forms;

namespace Betriebskalender.EinsatzPlanung
{
	/// <summary>
	/// Der Einsatzplan (Wochenansicht der Schichten je Mitarbeiter). Hier stehen die Rechnungen
	/// auf dem Schichtmodell, die auch der Betriebskalender nutzt: welche Schichtmodell-Historie
	/// an einem Tag gilt, in welcher Woche des Modells der Tag liegt und ob das Modell für
	/// diesen Tag einen Eintrag hat.
	/// </summary>
	public partial class TimeTableControl : UserControl
	{
		public TimeTableControl()
		{
			PlanAufbauen();
		}

		/// <summary>
		/// Sucht in "ArrHistorySet" (SchichtModellHistorySet, nach Eintrittsdatum sortiert) die
		/// Historie, die am "Datum" gilt: sie hat begonnen und endet mit ihrem Austrittsdatum,
		/// ohne Austrittsdatum mit dem Eintritt der nächsten (die letzte bleibt offen).
		/// "GefundeneHistoryID" wird ihre SchichtModellHistoryID, "Index" ihr Platz in der Liste;
		/// gilt keine, ist "Index" gleich der Länge der Liste und "GefundeneHistoryID" 0.
		/// </summary>
		public static void SearchAktSchichtModell(ref int GefundeneHistoryID, ref int Index, ArrayList ArrHistorySet, DateTime Datum)
		{
			GefundeneHistoryID = 0;
			for (Index = 0; Index < ArrHistorySet.Count; Index++)
			{
				SchichtModellHistorySet set = (SchichtModellHistorySet)ArrHistorySet[Index];
				if (Datum.Date < set.Eintrittsdatum.Date)
					continue;
				bool gilt;
				if (set.Austrittsdatum != null)
					gilt = Datum.Date <= set.Austrittsdatum.Date;
				else if (Index < ArrHistorySet.Count - 1)
					gilt = Datum.Date < ((SchichtModellHistorySet)ArrHistorySet[Index + 1]).Eintrittsdatum.Date;
				else
					gilt = true;
				if (gilt)
				{
					GefundeneHistoryID = set.SchichtModellHistoryID;
					return;
				}
			}
		}

		/// <summary>
		/// Abstand in Kalenderwochen (Montag bis Sonntag) von "Von" bis "Bis"; 0 in derselben
		/// Woche, negativ, wenn "Bis" in einer früheren Woche liegt.
		/// </summary>
		public static int AbstandWochen(DateTime Von, DateTime Bis)
		{
			return (int)(Wochenbeginn(Bis) - Wochenbeginn(Von)).TotalDays / 7;
		}

		/// <summary>
		/// Ordnet "Datum" in die Historie "Index" von "Hilfsobjekt.ArrHistorySet" ein: WoTag ist der
		/// Wochentag (Montag 1 … Sonntag 7), WoNr die Woche des Schichtmodells (die Woche des
		/// Eintritts ist BeginWithWoNummer, danach reihum über WoAnzahl Wochen). ZeileNr ist der
		/// Platz des Eintrags dieser Historie für Woche und Tag in "ArrArbTageObj"
		/// (EinsatzplanungObj); hat das Modell dort keinen Eintrag (kein Arbeitstag des Modells)
		/// oder liegt der Tag vor dem Eintritt, ist LviAbstand 1 und ZeileNr -1, sonst LviAbstand 0.
		/// </summary>
		public static ErsteDatensatzHistory ErsteDatensatzHistory(int Index, ArrayList ArrArbTageObj, EinsatzHilfsObj Hilfsobjekt, DateTime Datum)
		{
			ErsteDatensatzHistory erste = new ErsteDatensatzHistory();
			int wochentag = (int)Datum.DayOfWeek;
			erste.WoTag = wochentag == 0 ? 7 : wochentag;
			erste.ZeileNr = -1;
			erste.LviAbstand = 1;
			if (Hilfsobjekt == null || Index < 0 || Index >= Hilfsobjekt.ArrHistorySet.Count)
				return erste;

			SchichtModellHistorySet set = (SchichtModellHistorySet)Hilfsobjekt.ArrHistorySet[Index];
			int woAnzahl = set.WoAnzahl > 0 ? set.WoAnzahl : 1;
			int beginn = set.BeginWithWoNummer > 0 ? set.BeginWithWoNummer : 1;
			int abstand = AbstandWochen(set.Eintrittsdatum, Datum);
			int woche = (beginn - 1 + abstand) % woAnzahl;
			if (woche < 0)
				woche += woAnzahl;
			erste.WoNr = woche + 1;
			if (Datum.Date < set.Eintrittsdatum.Date)
				return erste;

			for (int i = 0; i < ArrArbTageObj.Count; i++)
			{
				EinsatzplanungObj obj = (EinsatzplanungObj)ArrArbTageObj[i];
				if (obj.SchichtModellHistorySetID == set.SchichtModellHistoryID && obj.WoNummer == erste.WoNr && obj.WoTag == erste.WoTag)
				{
					erste.ZeileNr = i;
					erste.LviAbstand = 0;
					break;
				}
			}
			return erste;
		}

		private static DateTime Wochenbeginn(DateTime Datum)
		{
			int tag = ((int)Datum.DayOfWeek + 6) % 7;
			return Datum.Date.AddDays(-tag);
		}
	}
}
