using System.Data;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

namespace AuswertungModul.Bilanz
{
	/// <summary>
	/// Kapitalflussrechnung im kolumbianischen Kontenrahmen (BilanzStartFormular, Maske Kapitalflussrechnung) für ein
	/// Geschäftsjahr (Wert1) und das Vorjahr (Wert2), nach Abschnitten: 1 laufende Geschäftstätigkeit, 2 Investitionstätigkeit
	/// (Gruppen 12 und 15 bis 19), 3 Finanzierungstätigkeit (Gruppe 21, Klasse 3).
	/// Direkt: die Zahlungen auf den Zahlungsmittelkonten (Gruppe 11, Soll minus Haben) nach ihrem Gegenkonto.
	/// Indirekt: das Ergebnis (Klassen 4 bis 7) und die Veränderung (Haben minus Soll) jedes übrigen Kontos der Klassen 1 bis 3
	/// und der Personenkonten. Beide ergeben zusammen die Veränderung der Zahlungsmittel (Tabelle "Kopf").
	/// </summary>
	public class Kapitalfluss_Kolumbien
	{
		/// <summary>Die Tabellen "Kapitalfluss" (Abschnitt, Klasse, Nummer, aBezeichnung, Wert1, Wert2) und "Kopf" (Jahr, VJahr, Zahlungsmittel1/2).</summary>
		public DataSet DS = new DataSet("Kapitalfluss_Kolumbien");

		public Kapitalfluss_Kolumbien(string Jahr, string VJahr, int VonID, int BisID, int VvonID, int VbisID, AuswertungsBereich Bereich,
			bool NullUnterdrücken, bool SKR98, bool Direkt)
		{
			string bereiche = " AND (bp.PeriodeID BETWEEN @von AND @bis OR bp.PeriodeID BETWEEN @vvon AND @vbis)" + KolumbienSalden.Stapel(Bereich)
				+ " GROUP BY 1, 2 ORDER BY 1";
			Parameter personen = new Parameter("personen", Sprachtools.Translate("Personenkonten"));
			DataTable salden;
			if (Direkt)
				salden = KolumbienSalden.Lesen("SELECT IFNULL(g.Nummer, 0) AS Nummer, IFNULL(g.aBezeichnung, @personen) AS aBezeichnung"
					+ ", SUM(IF(bp.PeriodeID BETWEEN @von AND @bis, bv.fpUmsatzSoll-bv.fpUmsatzHaben, 0)) AS Wert1"
					+ ", SUM(IF(bp.PeriodeID BETWEEN @vvon AND @vbis, bv.fpUmsatzSoll-bv.fpUmsatzHaben, 0)) AS Wert2"
					+ " FROM buchungsvorgang bv JOIN buchung b ON b.BuchungID=bv.BuchungID JOIN buchungsperiode bp ON b.PeriodeID=bp.PeriodeID"
					+ " JOIN sachkonto s ON bv.KontoID=s.SachKontoID AND bv.eKontoArtKonto=@sachkonto"
					+ " LEFT JOIN sachkonto g ON bv.GegenKontoID=g.SachKontoID AND bv.eKontoArtGegenKonto=@sachkonto"
					+ " WHERE s.SKRNummer=@skr AND LEFT(s.Nummer,2)=@kasse AND NOT (bv.eKontoArtGegenKonto=@sachkonto AND LEFT(bv.GegenKonto,2)=@kasse)"
					+ bereiche, VonID, BisID, VvonID, VbisID, Bereich, SKR98, personen);
			else
				salden = KolumbienSalden.Lesen("SELECT IFNULL(s.Nummer, 0) AS Nummer, IFNULL(s.aBezeichnung, @personen) AS aBezeichnung"
					+ ", SUM(IF(bp.PeriodeID BETWEEN @von AND @bis, bv.fpUmsatzHaben-bv.fpUmsatzSoll, 0)) AS Wert1"
					+ ", SUM(IF(bp.PeriodeID BETWEEN @vvon AND @vbis, bv.fpUmsatzHaben-bv.fpUmsatzSoll, 0)) AS Wert2"
					+ " FROM buchungsvorgang bv JOIN buchung b ON b.BuchungID=bv.BuchungID JOIN buchungsperiode bp ON b.PeriodeID=bp.PeriodeID"
					+ " LEFT JOIN sachkonto s ON bv.KontoID=s.SachKontoID AND bv.eKontoArtKonto=@sachkonto"
					+ " WHERE (s.SKRNummer=@skr AND LOCATE(LEFT(s.Nummer,1), '1234567')>0 AND LEFT(s.Nummer,2)<>@kasse OR bv.eKontoArtKonto<>@sachkonto)"
					+ bereiche, VonID, BisID, VvonID, VbisID, Bereich, SKR98, personen);

			DataTable dt = KolumbienSalden.Tabelle("Kapitalfluss");
			dt.Columns.Add("Abschnitt", typeof(int));
			// indirekt: das Ergebnis steht als erste Zeile der laufenden Geschäftstätigkeit
			DataRow ergebnis = Direkt ? null : dt.Rows.Add(0, 0L, Sprachtools.Translate("Ergebnis"), 0m, 0m, 1);
			foreach (DataRow r in salden.Rows)
			{
				int klasse = (int)r["Klasse"];
				if (ergebnis != null && klasse >= 4)
				{
					ergebnis["Wert1"] = (decimal)ergebnis["Wert1"] + (decimal)r["Wert1"];
					ergebnis["Wert2"] = (decimal)ergebnis["Wert2"] + (decimal)r["Wert2"];
				}
				else
					dt.Rows.Add(klasse, r["Nummer"], r["aBezeichnung"], r["Wert1"], r["Wert2"], Abschnitt(r["Nummer"].ToString()));
			}
			if (NullUnterdrücken)
				KolumbienSalden.NullUnterdrücken(dt);
			DS.Tables.Add(dt);

			DataTable kopf = new DataTable("Kopf");
			kopf.Columns.Add("Jahr", typeof(string));
			kopf.Columns.Add("VJahr", typeof(string));
			kopf.Columns.Add("Zahlungsmittel1", typeof(decimal));
			kopf.Columns.Add("Zahlungsmittel2", typeof(decimal));
			decimal zm1 = 0, zm2 = 0;
			foreach (DataRow r in KolumbienSalden.Laden("1", false, VonID, BisID, VvonID, VbisID, Bereich, SKR98).Rows)
				if (r["Nummer"].ToString().StartsWith("11"))
				{
					zm1 -= (decimal)r["Wert1"];
					zm2 -= (decimal)r["Wert2"];
				}
			kopf.Rows.Add(Jahr, VJahr, zm1, zm2);
			DS.Tables.Add(kopf);
		}

		/// <summary>Der Abschnitt eines Kontos nach Klasse und Gruppe: 3 Finanzierung, 2 Investition, sonst 1 (auch Personenkonten).</summary>
		private static int Abschnitt(string Nummer)
		{
			if (Nummer.Length < 2 || Nummer == "0")
				return 1;
			if (Nummer[0] == '3' || Nummer.StartsWith("21"))
				return 3;
			if (Nummer.StartsWith("12") || Nummer[0] == '1' && Nummer[1] >= '5')
				return 2;
			return 1;
		}
	}
}
