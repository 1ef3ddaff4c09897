using System.Collections.Generic;
using DatabaseLibrary;
using FiBuModul.Buchungsperiode;

namespace AuswertungModul
{
	/// <summary>
	/// Der Zeitraum der Offene-Posten-Listen (OffenePostenListenSuchPanelA): Buchungsperioden von/bis der Buchung
	/// eines Postens und ein Stichtag in der Vergangenheit. Zum Stichtag zählen die bis dahin belegten Posten, jeder
	/// mit dem Rest, der an dem Tag offen war: ohne die Zahlungen, die erst danach gebucht sind.
	/// </summary>
	internal static class OffenePostenZeitraum
	{
		/// <summary>
		/// Die Bedingungen (mit " and " davor) auf op (offene_posten) und b (seine Buchung); ihre Werte kommen in Parameter.
		/// </summary>
		public static string Bedingung(BuchungPeriode PeriodeVon, BuchungPeriode PeriodeBis, ZephirDate Stichtag, List<Parameter> Parameter)
		{
			string sql = "";
			if (PeriodeVon != null)
			{
				sql += " and b.PeriodeID >= @PeriodeVon";
				Parameter.Add(new Parameter("PeriodeVon", PeriodeVon.ID));
			}
			if (PeriodeBis != null)
			{
				sql += " and b.PeriodeID <= @PeriodeBis";
				Parameter.Add(new Parameter("PeriodeBis", PeriodeBis.ID));
			}
			if (Stichtag != null)
			{
				sql += " and op.dateBelegDatum <= @Stichtag";
				Parameter.Add(new Parameter("Stichtag", Stichtag.Date.Date.AddDays(1).AddSeconds(-1)));
			}
			return sql;
		}

		/// <summary>
		/// Der offene Betrag (Haben minus Soll) eines Postens: heute der Restbetrag; zum Stichtag bei einem danach
		/// ausgeglichenen Posten sein Betrag abzüglich der bis zum Stichtag gebuchten Zahlungen, sonst sein Restbetrag
		/// zuzüglich der danach gebuchten (eine Zahlung mit Skonto, am Belegdatum ihrer Buchung).
		/// </summary>
		public static string Restbetrag(ZephirDate Stichtag)
		{
			if (Stichtag == null)
				return "(op.fpRestbetragHaben - op.fpRestbetragSoll)";
			return "IF(op.dateAusgleich > @Stichtag, op.fpUmsatzHaben - op.fpUmsatzSoll - " + Zahlungen("<=")
				+ ", op.fpRestbetragHaben - op.fpRestbetragSoll + " + Zahlungen(">") + ")";
		}

		/// <summary>Die Zahlungen auf den Posten (im Vorzeichen seines Betrags), deren Buchung vor (bzw. nach) dem Stichtag liegt.</summary>
		private static string Zahlungen(string Vergleich)
		{
			return "SIGN(op.fpUmsatzHaben - op.fpUmsatzSoll) * (SELECT IFNULL(SUM(ABS(z.fpZahlungsBetrag) + z.fpSkontoabzug), 0)"
				+ " FROM opzahlungzuordnung z JOIN zahlungsposition zp ON zp.ZahlungspositionID = z.ZahlungspositionID WHERE z.OPID = op.OPID"
				+ " AND (SELECT MIN(bz.dateBelegDatum) FROM buchung bz WHERE bz.ZahlungID = zp.ZahlungID) " + Vergleich + " @Stichtag)";
		}
	}
}
