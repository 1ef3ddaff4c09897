using System;
using System.Collections;
using System.Collections.Generic;

using Betriebskalender.Kalender;
using Betriebskalender.Betriebskalendar;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{

    public class RessourcenVerfügbarkeit
	{
		public static readonly int VOR_SCHICHT = 0;
		public static readonly int IN_SCHICHT = 1;
		public static readonly int NACH_SCHICHT = 2;

		public static readonly bool VORWÄRTS = true;
		public static readonly bool RÜCKWÄRTS = false;


		public DateTime datum;
		public DateTime von;
		public DateTime bis;
		public ArrayList unterbrechungen = new ArrayList();

		public RessourcenVerfügbarkeit()
		{
		}

		/// <summary>
		/// Bestimmt den Verfügbarkeitsstatus der Ressource für einen angegebenen Zeitpunkt. 
		/// Methode ist null-sicher.
		/// </summary>
		/// <param name="dateAkt_"></param>
		/// <returns></returns>
		public int ZeitpunktInSchicht(DateTime dateAkt_, bool vorwärts, ref int minZeitfenster)
		{
            // Seconds are dropped so minute arithmetic matches the minute-exact shift bounds.
            DateTime dateAkt = new DateTime(dateAkt_.Year, dateAkt_.Month, dateAkt_.Day, dateAkt_.Hour, dateAkt_.Minute, 0);
			int zfmin = 0;
			if (vorwärts)
			{
				if (von > dateAkt)
					return VOR_SCHICHT;
				else if (bis <= dateAkt)
					return NACH_SCHICHT;
				// The clamp keeps huge spans from overflowing the int cast. minZeitfenster is only
				// lowered, never raised, so callers must seed it with a large value.
				zfmin = (int)Math.Min(int.MaxValue, Math.Max(int.MinValue, (bis.Ticks - dateAkt.Ticks) / TimeSpan.TicksPerMinute));
			}
			else
			{
				// Backward checks use half-open bounds the other way round: the end instant
				// belongs to the shift and the start does not.
				if (von >= dateAkt)
					return VOR_SCHICHT;
				else if (bis < dateAkt)
					return NACH_SCHICHT;
				zfmin = (int)Math.Min(int.MaxValue, Math.Max(int.MinValue, (dateAkt.Ticks - von.Ticks) / TimeSpan.TicksPerMinute));
			}
			if (minZeitfenster > zfmin)
				minZeitfenster = zfmin;
			return IN_SCHICHT;
		}

		/// <summary>
		/// Bestimmt in Abhängigkeit von der Variablen "vorwärts":<br/>
		///		1. ob der Zeitpunkt eine Unterbrechung ist oder ob in der Schicht Arbeitszeit ist.<br/>
		///		2. Wann der aktuelle Unterbrechungszeitpunkt endet oder beginnt.<br/>
		/// Methode ist null-sicher.
		/// </summary>
		/// <param name="dateAkt_">Eingabeparameter: der aktuelle Zeitpunkt</param>
		/// <param name="vorwärts">Einangbeparameter: Wenn true, dann wird die Länge der Unterbrechung berechnet, ansonsten die Länge der Arbeitszeit in der Schicht.</param>
		/// <param name="minZeitfenster">Ausgabeparameter: Die Differenzzeit des aktuellen Betriebszeitpunkts, also bis wann die Unterbrechung am längsten besteht bzw. bis wann bis zur nächsten Unterbrechung gearbeitet werden kann.</param>
		/// <returns>true, wenn der aktuelle Betriebszeitpunkt eine Unterbrechung ist.</returns>
		public bool IsUnterbrechung(DateTime dateAkt_, bool vorwärts, ref int minZeitfenster)
		{
            DateTime dateAkt = new DateTime(dateAkt_.Year, dateAkt_.Month, dateAkt_.Day, dateAkt_.Hour, dateAkt_.Minute, 0);
            if (vorwärts)
			{
				foreach(Unterbrechung unter in unterbrechungen)
				{
					// Forward: [von, bis). Backward: (von, bis]. The boundary instant belongs to
					// the following work time.
					if (dateAkt >= unter.von && dateAkt < unter.bis)
					{
						minZeitfenster = (int)Math.Min(int.MaxValue, Math.Max(int.MinValue, (unter.bis.Ticks - dateAkt.Ticks) / TimeSpan.TicksPerMinute));
						return true;
					}
				}
			}
			else
			{
				foreach(Unterbrechung unter in unterbrechungen)
				{
					if (dateAkt > unter.von && dateAkt <= unter.bis)
					{
						minZeitfenster = (int)Math.Min(int.MaxValue, Math.Max(int.MinValue, (dateAkt.Ticks - unter.von.Ticks) / TimeSpan.TicksPerMinute));
						return true;
					}
				}
			}
			BenachbarteEreignisse naeLuU = BenachbarteEreignisse(dateAkt);
			// Outside a break the window runs to the next break start, or back to the last break
			// end. These fall back to the shift bis or von when no break lies on that side.
			int newZfmin = vorwärts
				? (int)Math.Min(int.MaxValue, Math.Max(int.MinValue, (naeLuU.NächsteUnterbrechungVon.Ticks - dateAkt.Ticks) / TimeSpan.TicksPerMinute))
				: (int)Math.Min(int.MaxValue, Math.Max(int.MinValue, (dateAkt.Ticks - naeLuU.LetzteUnterbrechungBis.Ticks) / TimeSpan.TicksPerMinute));

			if (minZeitfenster > newZfmin)
				minZeitfenster = newZfmin;
			return false;
		}

		public BenachbarteEreignisse BenachbarteEreignisse(DateTime dateAkt)
		{
			DateTime d = new DateTime();
			BenachbarteEreignisse ne = new BenachbarteEreignisse();
			ne.LetzteUnterbrechungBis = this.von;
			ne.NächsteUnterbrechungVon = this.bis;
			foreach(Unterbrechung unter in unterbrechungen)
			{
				if (unter.bis <= dateAkt)
				{
					if (ne.LetzteUnterbrechungBis < unter.bis)
						ne.LetzteUnterbrechungBis = unter.bis;
				}
				else if (unter.bis > dateAkt)
				{
					// NächsteUnterbrechungBis has no shift fallback and stays at DateTime default
					// when no later break exists.
					if ((ne.NächsteUnterbrechungBis == d) || (ne.NächsteUnterbrechungBis > unter.bis))
						ne.NächsteUnterbrechungBis = unter.bis;
				}
				if (unter.von <= dateAkt)
				{
					if (ne.LetzteUnterbrechungVon < unter.von)
						ne.LetzteUnterbrechungVon = unter.von;
				}
				if (unter.von > dateAkt)
				{
					if (ne.NächsteUnterbrechungVon > unter.von)
						ne.NächsteUnterbrechungVon = unter.von;
				}
			}
			return ne;
		}
	}

	public class BenachbarteEreignisse
	{
		/// <summary>
		/// Start der nächsten Unterbrechung
		/// </summary>
		public DateTime NächsteUnterbrechungVon;
		/// <summary>
		/// Ende der letzten beendeten Unterbrechung
		/// </summary>
		public DateTime LetzteUnterbrechungBis;
		/// <summary>
		/// Ende der nächsten Unterbrechung
		/// </summary>
		public DateTime NächsteUnterbrechungBis;
		/// <summary>
		/// Start der letzen Unterbrechung
		/// </summary>
		public DateTime LetzteUnterbrechungVon;
	}

	/// <summary>
	/// Summary description for Schichttag.
	/// </summary>
	public class Schichttag
	{
		public ArrayList Abweichungen;
		public DateTime von;
		public DateTime bis;

		/// <summary>
		/// eigentlich_kein_schichttag: wenn true handelt es sich um eine widersprüchliche Abweichung, z.B. Mehrarbeit innerhalb einer Schicht mit mehreren Unterbrechungen.
		///		Dies gilt besonders im Hinblick auf Abarbeitung des Algorithmus (Reihenfolge) und dem kommenden Refactoring.
		/// </summary>
		public bool EigentlichKeinSchichttag;

		public Schichttag(string von, string bis, DateTime datum, bool eigentlichKeinSchichttag, List<Abweichung> abweichungen)
		{
			// Expects "HH:mm": hours at characters 0–1, minutes at 3–4.
			this.von = new DateTime(datum.Year, datum.Month, datum.Day, Convert.ToInt32(von.Substring(0,2)), Convert.ToInt32(von.Substring(3,2)), 0);
			this.bis = new DateTime(datum.Year, datum.Month, datum.Day, Convert.ToInt32(bis.Substring(0,2)), Convert.ToInt32(bis.Substring(3,2)), 0);
			// Ordinal compare on fixed-width "HH:mm" equals time order. An end at or before the
			// start means the shift runs past midnight. Example: 22:00–06:00 gets bis on the next
			// day.
			if (von.CompareTo(bis) == 1 || von.CompareTo(bis) == 0)
			{
                this.bis = this.bis.AddDays(1);
            }
			EigentlichKeinSchichttag = eigentlichKeinSchichttag;
			Abweichungen = new ArrayList();
			foreach(Abweichung ab in abweichungen)
			{
				// Only deviations affecting this date are kept.
				if (ab.BetrifftTag(datum))
				{
					Abweichungen.Add(ab);
				}
			}
		}
	}

	public class UnterbrechungOderArbeitszeit
	{
		private int vonInMinuten = -1;
		private int bisInMinuten = -1;

		public DateTime von;
		public DateTime bis;

		public UnterbrechungOderArbeitszeit()
		{
		}

		public int VonInMinuten
		{
			get
			{
				// -1 marks "not computed". The value is cached on first read, so later changes to
				// von or bis are not reflected.
				if (vonInMinuten == -1)
					vonInMinuten = von.Hour * 60 + von.Minute;
				return vonInMinuten;
			}
		}

		public int BisInMinuten
		{
			get
			{
				if (bisInMinuten == -1)
				{
					// Measured from von, so a span across midnight gives more than 1440. Example:
					// 22:00 to 02:00 is 1320 + 240 = 1560.
					long ts = (bis.Ticks - von.Ticks) / TimeSpan.TicksPerMinute;
					bisInMinuten = VonInMinuten + (int)ts;
				}
				return bisInMinuten;
			}
		}
	}
	public class Unterbrechung : UnterbrechungOderArbeitszeit
	{
		public Unterbrechung() : base()
		{
		}
	}
	public class Arbeitszeit : UnterbrechungOderArbeitszeit
	{
		public Arbeitszeit() : base()
		{
		}
	}

    public class Test
	{
		public Test()
		{
		}
		public static void Einplanen(PPS.Fertigungsaufträge.Fertigungsauftrag fa)
		{
			return;
		}
    }
}
