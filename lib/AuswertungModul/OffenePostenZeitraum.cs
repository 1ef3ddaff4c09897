using System.Collections.Generic;
using DatabaseLibrary;
using FiBuModul.Buchungsperiode;

namespace AuswertungModul
{
	/// <summary>
	/// Der Zeitraum der Offene-Posten-Listen (OffenePostenListenSuchPanelA): Buchungsperioden von/bis der Buchung
	/// eines Postens und ein Stichtag in der Vergangenheit. Zum Stichtag zählen die bis dahin belegten Posten; ein
	/// erst danach ausgeglichener Posten ist zum Stichtag noch mit seinem ganzen Betrag offen.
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
		/// Der offene Betrag (Haben minus Soll) eines Postens: heute der Restbetrag, zum Stichtag bei einem danach
		/// ausgeglichenen Posten sein ganzer Betrag.
		/// </summary>
		public static string Restbetrag(ZephirDate Stichtag)
		{
			if (Stichtag == null)
				return "(op.fpRestbetragHaben - op.fpRestbetragSoll)";
			return "IF(op.dateAusgleich > @Stichtag, op.fpUmsatzHaben - op.fpUmsatzSoll, op.fpRestbetragHaben - op.fpRestbetragSoll)";
		}
	}
}
