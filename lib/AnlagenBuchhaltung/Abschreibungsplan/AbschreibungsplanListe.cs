using System;
using System.Collections.Generic;
using AnlagenBuchhaltung.AbZuschreibungen;
using AnlagenBuchhaltung.AnlagenGüter;
using WindowsControlLibrary.Globalization;

namespace AnlagenBuchhaltung.Abschreibungsplan
{
	/// <summary>
	/// Abschreibungsplan eines Anlageguts, Monat für Monat ab Beginn der Abschreibung über die Nutzungsdauer
	/// gerechnet (im ersten Jahr zeitanteilig ab dem Monat des Beginns) und je Periodentyp als Monats- oder
	/// Jahresperioden (Jahresperioden tragen Monat 12) ausgegeben. Die Methode eines Jahres nennt das Anlagegut
	/// (GetAbschreibungsMethode, mit dem Wechsel von degressiv nach linear im Wechseljahr):
	/// linear: Buchwert abzüglich Restwert gleichmäßig auf die verbleibenden Monate verteilt, aufgelaufen gerundet (so
	/// sind volle Jahre gleich; nach einer Ab-/Zuschreibung oder dem Wechsel der Methode vom neuen Buchwert aus);
	/// degressiv: Buchwert zu Jahresbeginn (im ersten Jahr: Anschaffungskosten) mal degressivem Satz (GetAfaSatz) durch 12;
	/// Sofortabschreibung GWG: alles im ersten Monat; nach Leistung: Leistung im Jahr / Gesamtleistung;
	/// keine Abschreibung: nichts. Im letzten Monat der Nutzungsdauer wird auf den Restwert (den Erinnerungswert
	/// des Anlageguts) abgeschrieben, so dass die Summe der Beträge die Anschaffungskosten
	/// abzüglich Restwert ergibt. Ab-/Zuschreibungen des Anlageguts gehen im Monat ihres Datums ein; Verkauf und
	/// Verschrottung beenden den Plan (Abgang des Buchwerts).
	/// </summary>
	public class AbschreibungsplanListe
	{
		/// <summary>Hinweise der zuletzt gerechneten Pläne (GetNotifications).</summary>
		private static readonly List<string> notifications = new List<string>();

		private readonly List<AbschreibungsPeriode> perioden = new List<AbschreibungsPeriode>();

		public AbschreibungsplanListe(Anlagengut Anlagegut, PeriodenTyp Typ)
		{
			List<AbschreibungsPeriode> monate = Monatsplan(Anlagegut);
			if (Typ == PeriodenTyp.Monatlich)
				this.perioden = monate;
			else
				this.perioden = Jahresplan(monate);
		}

		/// <summary>Die Perioden des Plans in zeitlicher Folge.</summary>
		public AbschreibungsPeriode[] AbschreibungsPerioden
		{
			get { return this.perioden.ToArray(); }
		}

		/// <summary>Hinweise, die beim Rechnen der Pläne seit dem letzten Abruf anfielen; der Abruf leert sie.</summary>
		public static List<string> GetNotifications()
		{
			List<string> liste = new List<string>(notifications);
			notifications.Clear();
			return liste;
		}

		private static void Hinweis(Anlagengut Anlagegut, string Text)
		{
			string hinweis = Anlagegut.Bezeichnung + ": " + Text;
			if (!notifications.Contains(hinweis))
				notifications.Add(hinweis);
		}

		private static decimal Runden(decimal Wert)
		{
			return Math.Round(Wert, 2, MidpointRounding.AwayFromZero);
		}

		private static List<AbschreibungsPeriode> Monatsplan(Anlagengut Anlagegut)
		{
			List<AbschreibungsPeriode> plan = new List<AbschreibungsPeriode>();
			if (Anlagegut == null)
				return plan;
			int monate = Anlagegut.NutzungsdauerMonate;
			if (monate <= 0)
			{
				Hinweis(Anlagegut, Sprachtools.Translate("Keine Nutzungsdauer angegeben, es wird kein Abschreibungsplan erstellt."));
				return plan;
			}

			decimal ak = Anlagegut.AnschaffungskostenBerechnen();
			decimal restwert = Anlagegut.Restwert;
			decimal buchwert = ak;
			DateTime beginn = new DateTime(Anlagegut.BeginnAbschreibung.Year, Anlagegut.BeginnAbschreibung.Month, 1);

			decimal buchwertJahresbeginn = buchwert;
			decimal linearBasis = 0;
			int linearAb = 0;
			for (int i = 0; i < monate; i++)
			{
				DateTime monat = beginn.AddMonths(i);
				if (monat.Month == 1)
					buchwertJahresbeginn = buchwert;
				AbschreibungsMethode methode = Anlagegut.GetAbschreibungsMethode(monat.Year);
				AbschreibungsPeriode p = new AbschreibungsPeriode();
				p.Jahr = monat.Year;
				p.Monat = monat.Month;
				p.Methode = methode;
				p.Anschaffungskosten = ak;

				// Ab- und Zuschreibungen dieses Monats
				bool abgang = false;
				foreach (AbZuschreibung abzu in Anlagegut.AbZuschreibungen)
				{
					if (abzu.dateAbZuschr == null || !p.Zeitgleich(abzu.dateAbZuschr.Date))
						continue;
					decimal betrag = abzu.AbZuschrBetrag;
					if (abzu.AbZuschrArt == AbZuschreibungsArt.Zuschreibung)
					{
						p.Zuschreibungen += betrag;
						buchwert += betrag;
					}
					else if (abzu.AbZuschrArt == AbZuschreibungsArt.Sonderabschreibung)
					{
						betrag = Math.Min(betrag, buchwert - restwert);
						p.Sonderabschreibungen += betrag;
						buchwert -= betrag;
					}
					else if (abzu.AbZuschrArt == AbZuschreibungsArt.Außerplanmäßig || abzu.AbZuschrArt == AbZuschreibungsArt.Teilwert)
					{
						betrag = Math.Min(betrag, buchwert - restwert);
						p.AußerplanmäßgigeAbschreibungen += betrag;
						buchwert -= betrag;
					}
					else if (abzu.AbZuschrArt == AbZuschreibungsArt.Verkauf)
					{
						p.Verkauf += betrag;
						abgang = true;
					}
					else if (abzu.AbZuschrArt == AbZuschreibungsArt.Verschrottung)
					{
						p.Verschrottung += betrag;
						abgang = true;
					}
				}

				decimal afa;
				int restMonate = monate - i;
				if (methode == AbschreibungsMethode.keineAbschreibung)
					afa = 0;
				else if (restMonate == 1 || methode == AbschreibungsMethode.SofortabschreibungGWG)
					afa = buchwert - restwert;
				else if (methode == AbschreibungsMethode.degressiv)
					afa = Runden(buchwertJahresbeginn * Anlagegut.GetAfaSatz(monat.Year) / 12);
				else if (methode == AbschreibungsMethode.nachLeistung)
					afa = Anlagegut.Gesamtleistung > 0 ? Runden((ak - restwert) * Anlagegut.LeistungImJahr / Anlagegut.Gesamtleistung / 12) : 0;
				else
				{
					if (buchwert - restwert != linearBasis - Runden(linearBasis * (i - linearAb) / (monate - linearAb)))
					{
						linearBasis = buchwert - restwert;
						linearAb = i;
					}
					afa = Runden(linearBasis * (i - linearAb + 1) / (monate - linearAb)) - Runden(linearBasis * (i - linearAb) / (monate - linearAb));
				}
				afa = Math.Max(0, Math.Min(afa, buchwert - restwert));
				p.Abschreibungsbetrag = afa;
				buchwert -= afa;

				if (abgang)
				{
					p.Abgänge = buchwert;
					buchwert = 0;
				}
				p.Buchwert = buchwert;
				plan.Add(p);
				if (abgang)
					break;
			}
			return plan;
		}

		/// <summary>Fasst die Monate je Kalenderjahr zusammen: Beträge addiert, Buchwert und Methode des letzten Monats.</summary>
		private static List<AbschreibungsPeriode> Jahresplan(List<AbschreibungsPeriode> Monate)
		{
			List<AbschreibungsPeriode> jahre = new List<AbschreibungsPeriode>();
			AbschreibungsPeriode jahr = null;
			foreach (AbschreibungsPeriode m in Monate)
			{
				if (jahr == null || jahr.Jahr != m.Jahr)
				{
					jahr = new AbschreibungsPeriode();
					jahr.Jahr = m.Jahr;
					jahr.Monat = 12;
					jahre.Add(jahr);
				}
				jahr.Methode = m.Methode;
				jahr.Anschaffungskosten = m.Anschaffungskosten;
				jahr.Abgänge += m.Abgänge;
				jahr.Abschreibungsbetrag += m.Abschreibungsbetrag;
				jahr.AußerplanmäßgigeAbschreibungen += m.AußerplanmäßgigeAbschreibungen;
				jahr.Sonderabschreibungen += m.Sonderabschreibungen;
				jahr.Verkauf += m.Verkauf;
				jahr.Verschrottung += m.Verschrottung;
				jahr.Zugänge += m.Zugänge;
				jahr.Zuschreibungen += m.Zuschreibungen;
				jahr.Buchwert = m.Buchwert;
			}
			return jahre;
		}
	}
}
