using System;
using System.Data;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using WindowsControlLibrary.Benutzerverwaltung;

namespace AuswertungModul.Bilanz
{
	/// <summary>
	/// Die Kontensalden der kolumbianischen Auswertungen (Kontenrahmen PUC 97/98): wie die Bilanz (Bilanzposition.BilanzLaden)
	/// je Sachkonto die Summe Haben minus Soll der Buchungen in den Buchungsperioden von/bis, hier zugleich für den
	/// Vergleichszeitraum. Die Klasse eines Kontos ist die erste Ziffer seiner Nummer (1 Aktiva, 2 Passiva, 3 Eigenkapital,
	/// 4 Erträge, 5 Aufwand, 6/7 Kosten, 8/9 Ordnungskonten), die Gruppe die ersten beiden (11 Zahlungsmittel).
	/// </summary>
	internal static class KolumbienSalden
	{
		/// <summary>Klassen mit Soll-Saldo (Aktiva, Aufwand, Kosten, Ordnungskonten Soll): ihr Wert ist Soll minus Haben.</summary>
		public const string SollKlassen = "15678";

		/// <summary>Die Spalten aller Tabellen: Klasse, Nummer, Bezeichnung, Wert des Zeitraums und des Vergleichszeitraums.</summary>
		public static DataTable Tabelle(string Name)
		{
			DataTable dt = new DataTable(Name);
			dt.Columns.Add("Klasse", typeof(int));
			dt.Columns.Add("Nummer", typeof(long));
			dt.Columns.Add("aBezeichnung", typeof(string));
			dt.Columns.Add("Wert1", typeof(decimal));
			dt.Columns.Add("Wert2", typeof(decimal));
			return dt;
		}

		/// <summary>
		/// Je Sachkonto des Rahmens (SKR98: PUC 98, sonst PUC 97) aus den Klassen (z.B. "123") die Salden Haben minus Soll
		/// der Perioden VonID..BisID (Wert1) und VvonID..VbisID (Wert2); Bereich wählt Journal oder Stapel wie die Bilanz.
		/// Ohne Gruppe 11 (Zahlungsmittel), wenn OhneZahlungsmittel.
		/// </summary>
		public static DataTable Laden(string Klassen, bool OhneZahlungsmittel, int VonID, int BisID, int VvonID, int VbisID, AuswertungsBereich Bereich, bool SKR98)
		{
			string sql = "SELECT s.Nummer, s.aBezeichnung"
				+ ", SUM(IF(bp.PeriodeID BETWEEN @von AND @bis, bv.fpUmsatzHaben-bv.fpUmsatzSoll, 0)) AS Wert1"
				+ ", SUM(IF(bp.PeriodeID BETWEEN @vvon AND @vbis, bv.fpUmsatzHaben-bv.fpUmsatzSoll, 0)) AS Wert2"
				+ " FROM buchungsvorgang bv"
				+ " JOIN buchung b ON b.BuchungID=bv.BuchungID"
				+ " JOIN buchungsperiode bp ON b.PeriodeID=bp.PeriodeID"
				+ " JOIN sachkonto s ON bv.KontoID=s.SachKontoID AND bv.eKontoArtKonto=@sachkonto"
				+ " WHERE s.SKRNummer=@skr AND LOCATE(LEFT(s.Nummer,1), @klassen)>0"
				+ (OhneZahlungsmittel ? " AND LEFT(s.Nummer,2)<>@kasse" : "")
				+ " AND (bp.PeriodeID BETWEEN @von AND @bis OR bp.PeriodeID BETWEEN @vvon AND @vbis)"
				+ Stapel(Bereich)
				+ " GROUP BY s.Nummer, s.aBezeichnung ORDER BY s.Nummer";
			return Lesen(sql, VonID, BisID, VvonID, VbisID, Bereich, SKR98, new Parameter("klassen", Klassen));
		}

		/// <summary>Die Bedingung des Auswertungsbereichs auf b (buchung): Journal 1, Stapel 0, sonst alle Buchungen.</summary>
		public static string Stapel(AuswertungsBereich Bereich)
		{
			return Bereich == AuswertungsBereich.Journal || Bereich == AuswertungsBereich.Stapel ? " AND b.eStapelKennzeichen=@stapel" : "";
		}

		/// <summary>Führt die Abfrage mit den Zeiträumen, dem Rahmen und dem Bereich als Parametern aus; die Zeilen kommen in eine Tabelle der Spalten oben.</summary>
		public static DataTable Lesen(string sql, int VonID, int BisID, int VvonID, int VbisID, AuswertungsBereich Bereich, bool SKR98, params Parameter[] Weitere)
		{
			DataTable dt = Tabelle("Salden");
			Parameter[] p = new Parameter[8 + Weitere.Length];
			p[0] = new Parameter("von", VonID);
			p[1] = new Parameter("bis", BisID);
			p[2] = new Parameter("vvon", VvonID);
			p[3] = new Parameter("vbis", VbisID);
			p[4] = new Parameter("sachkonto", KontoArt.Sachkonto.ID);
			p[5] = new Parameter("skr", SKR98 ? SachKontoRahmen.KolumbienPuc98.ID : SachKontoRahmen.KolumbienPuc97.ID);
			p[6] = new Parameter("stapel", Bereich == AuswertungsBereich.Journal ? 1 : 0);
			p[7] = new Parameter("kasse", "11");
			Weitere.CopyTo(p, 8);
			using (IDataReader rd = User.Current.Datenbankverbindung.getResultReader(sql, p))
			{
				while (rd.Read())
				{
					string nummer = Convert.ToString(rd["Nummer"]);
					dt.Rows.Add(nummer.Length > 0 ? nummer[0] - '0' : 0, Convert.ToInt64(nummer == "" ? "0" : nummer),
						Convert.ToString(rd["aBezeichnung"]), Convert.ToDecimal(rd["Wert1"]), Convert.ToDecimal(rd["Wert2"]));
				}
			}
			return dt;
		}

		/// <summary>Dreht die Werte der Soll-Klassen (Soll minus Haben), so dass jedes Konto mit dem Saldo seiner Seite steht.</summary>
		public static void SeitenSaldo(DataTable dt)
		{
			foreach (DataRow r in dt.Rows)
				if (SollKlassen.IndexOf((char)('0' + (int)r["Klasse"])) >= 0)
				{
					r["Wert1"] = -(decimal)r["Wert1"];
					r["Wert2"] = -(decimal)r["Wert2"];
				}
		}

		/// <summary>Nullwerte unterdrücken: entfernt die Zeilen ohne Wert in beiden Zeiträumen.</summary>
		public static void NullUnterdrücken(DataTable dt)
		{
			for (int i = dt.Rows.Count - 1; i >= 0; i--)
				if ((decimal)dt.Rows[i]["Wert1"] == 0 && (decimal)dt.Rows[i]["Wert2"] == 0)
					dt.Rows.RemoveAt(i);
		}
	}
}
