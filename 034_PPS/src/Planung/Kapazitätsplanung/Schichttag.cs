/*
 * Holds one shift day for a resource: shift start and end, two breaks and an optional list of
 * interruptions. The first constructor builds times from a date and time strings and moves
 * overnight shift ends and breaks to the next day; it leaves Unterbrechungen null. The second
 * takes ready-made times and an interruption list and leaves the break times at their default
 * value.
 */
using System;
using System.Collections;

namespace PPS.Planung.Kapazitätsplanung
{
	/// <summary>
	/// Stellt die Daten genau eines Schichttages dar. Also auch die Daten, welche
	/// relevant für diesen Tag sind.
	/// </summary>
	public class Schichttag
	{
		/// <summary>
		/// The resource ID is the only value that can be changed after construction.
		/// </summary>
		private int ressourcenID;
		public int RessourcenID
		{
			get { return this.ressourcenID; }
			set { this.ressourcenID = value; }
		}

		private DateTime schichtbeginn;
		public DateTime Schichtbeginn
		{
			get { return this.schichtbeginn; }
		}

		private DateTime schichtende;
		public DateTime Schichtende
		{
			get { return this.schichtende; }
		}

		private DateTime pause1beginn;
		public DateTime Pause1Beginn
		{
			get { return this.pause1beginn; }
		}

		private DateTime pause1ende;
		public DateTime Pause1Ende
		{
			get { return this.pause1ende; }
		}

		private DateTime pause2beginn;
		public DateTime Pause2Beginn
		{
			get { return this.pause2beginn; }
		}

		private DateTime pause2ende;
		public DateTime Pause2Ende
		{
			get { return this.pause2ende; }
		}

		private ArrayList unterbrechungen;
		/// <summary>
		/// Tragt Unterbrechungen als ZeitpktSpanne, die ohne Eigenschaften aus-
		/// kommen müssen, da Pausenzeiten und Ausfallzeiten keine Eigenschaften
		/// tragen.
		/// </summary>
		public ArrayList Unterbrechungen 
		{
			get { return this.unterbrechungen; }
		}



		/// <summary>
		/// Each time string is read as hours from characters 0–1 and minutes from characters 3–4,
		/// for example "06:30"; shorter or non-numeric strings throw.
		/// </summary>
		public Schichttag(DateTime datum, string von, string bis, string pause1Begin, string pause1End, string pause2Begin, string pause2End) 
		{
			//von und bis
			this.schichtbeginn = new DateTime(datum.Year, datum.Month, datum.Day, Convert.ToInt32(von.Substring(0, 2)), Convert.ToInt32(von.Substring(3, 2)), 0, 0);
			this.schichtende = new DateTime(datum.Year, datum.Month, datum.Day, Convert.ToInt32(bis.Substring(0, 2)), Convert.ToInt32(bis.Substring(3, 2)), 0, 0);
			// If the start string is not before the end string, for example "22:00" to "06:00",
			// the end moves to the next day; equal strings give a 24-hour shift.
			if (von.CompareTo(bis) == 1 || von.CompareTo(bis) == 0)
			{
				this.schichtende = this.schichtende.AddDays(1);
			}

			//Pausenzeiten
			DateTime[] dates = Pausenzeitenberechnen(datum, von, bis, pause1Begin, pause1End, pause2Begin, pause2End);
			this.pause1beginn = dates[0];
			this.pause1ende = dates[1];
			this.pause2beginn = dates[2];
			this.pause2ende = dates[3];
		}

		/// <summary>
		/// Erstellt einen neuen Schichtag aus den mitgebrachten Daten.
		/// </summary>
		public Schichttag(DateTime von, DateTime bis, ArrayList unterbrechungen) 
		{
			//von und bis
			this.schichtbeginn = von;
			this.schichtende = bis;
			this.unterbrechungen = unterbrechungen;
		}

		#region Pausenzeiten berechnen
		private static DateTime[] Pausenzeitenberechnen(DateTime datum, string von, string bis, string pause1_von, string pause1_bis, string pause2_von, string pause2_bis)
		{
			DateTime pause1_beginn = new DateTime(datum.Year, datum.Month, datum.Day, Convert.ToInt32(pause1_von.Substring(0, 2)), Convert.ToInt32(pause1_von.Substring(3, 2)), 0, 0);
			DateTime pause1_ende = new DateTime(datum.Year, datum.Month, datum.Day, Convert.ToInt32(pause1_bis.Substring(0, 2)), Convert.ToInt32(pause1_bis.Substring(3, 2)), 0, 0);
			DateTime pause2_beginn = new DateTime(datum.Year, datum.Month, datum.Day, Convert.ToInt32(pause2_von.Substring(0, 2)), Convert.ToInt32(pause2_von.Substring(3, 2)), 0, 0);
			DateTime pause2_ende = new DateTime(datum.Year, datum.Month, datum.Day, Convert.ToInt32(pause2_bis.Substring(0, 2)), Convert.ToInt32(pause2_bis.Substring(3, 2)), 0, 0);

			// Both checks select the same overnight case, in which the end string is not after the
			// start string.
			if (bis.CompareTo(von) != 1) //Fall "Fr.23:00 -> Mo.07:00"
			{
				if (bis.CompareTo(von) == -1 || bis.CompareTo(von) == 0)
				{
					// In an overnight shift every break time at or before the shift start moves to
					// the next day: with a shift from 22:00 to 06:00, a break at "02:00" moves to
					// the next day and a break at "23:00" stays.
					if (von.CompareTo(pause1_von) != -1) //10:00 pause1_von 13:00
						pause1_beginn = pause1_beginn.AddDays(1);
					if (von.CompareTo(pause1_bis) != -1)
						pause1_ende = pause1_ende.AddDays(1);
					if (von.CompareTo(pause2_von) != -1) //10:00 pause2_von 18:00
						pause2_beginn = pause2_beginn.AddDays(1);
					if (von.CompareTo(pause2_bis) != -1)
						pause2_ende = pause2_ende.AddDays(1);
				}
			}

			// The array order (break 1 begin, break 1 end, break 2 begin, break 2 end) must match
			// the indices read in the constructor.
			return new DateTime[]{pause1_beginn, pause1_ende, pause2_beginn, pause2_ende};
		}
		#endregion
	}
}
