using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Belege.Belegautomation
{
	/// <summary>
	/// Ein Kunde mit gebuchten Lieferscheinen, deren Positionen noch nicht (ganz) in Rechnung gestellt sind.
	/// </summary>
	public class RechnungsautomationKunde
	{
		public int KundenID;
		public int Nummer;
		public string Name = "";
		public int Lieferscheine;
		public decimal OffenerBetrag;
	}

	/// <summary>
	/// Die Rechnungsautomation (Verkauf > Belegautomation): sucht die Kunden mit gebuchten Lieferscheinen, deren Menge
	/// nicht voll in Rechnung steht (fpMenge über der berechneten Menge), und stellt je Kunde eine
	/// Sammelrechnung aus, in die die noch nicht berechnete Menge jeder Lieferscheinposition überführt wird
	/// (die Überführung der Belegklassen: BelegBase.ArtikelPositionsÜberführung).
	/// </summary>
	public class Rechnungsautomation
	{
		/// <summary>
		/// Die berechnete Menge einer Lieferscheinposition: ihr fpInRechnung oder, wenn mehr, die Menge der Rechnungs-
		/// positionen, die auf sie als Vorgänger zeigen.
		/// </summary>
		private const string Berechnet = "GREATEST(e.fpInRechnung, (SELECT IFNULL(SUM(r.fpMenge),0) FROM einkaufartikelpositionen r JOIN einkaufbeleg rb ON rb.BelegID=r.BelegID"
			+ " WHERE r.VorgaengerPositionID=e.EinkaufArtikelPositionenID AND rb.BelegTyp IN (@re, @sre, @ere)))";
		private const string Offen = "e.fpMenge>" + Berechnet;
		private readonly DB_Connection dbConn;

		public Rechnungsautomation(User User)
		{
			dbConn = User.Datenbankverbindung;
		}

		/// <summary>Nur Lieferscheine bis zu diesem Datum (null: alle).</summary>
		public DateTime? Bis { get; set; }

		/// <summary>Nur Lieferscheine ab diesem Datum (null: alle).</summary>
		public DateTime? Von { get; set; }

		/// <summary>Nur Kunden, deren offener Betrag mindestens so hoch ist (0: alle).</summary>
		public decimal Mindestbetrag { get; set; }

		/// <summary>Die Datumsgrenzen ab/bis an die Abfrage gehängt.</summary>
		private string Zeitraum(List<Parameter> parameter)
		{
			string sql = "";
			if (Bis.HasValue)
			{
				sql += " AND b.dateErstellung<@bis";
				parameter.Add(new Parameter("bis", Bis.Value.Date.AddDays(1)));
			}
			if (Von.HasValue)
			{
				sql += " AND b.dateErstellung>=@von";
				parameter.Add(new Parameter("von", Von.Value.Date));
			}
			return sql;
		}

		/// <summary>Die Kunden mit offenen Lieferscheinen: Anzahl der Lieferscheine und der noch nicht berechnete Betrag.</summary>
		public List<RechnungsautomationKunde> Kunden()
		{
			List<Parameter> parameter = Parameter(new Parameter("typ", (int)BelegTyp.Lieferschein));
			string sql = "SELECT b.GeschaeftspartnerID, k.Nummer, k.aFirm1, COUNT(DISTINCT b.BelegID) AS Anzahl,"
				+ " SUM(e.fpGesamtpreis*(e.fpMenge-" + Berechnet + ")/e.fpMenge) AS Betrag"
				+ " FROM einkaufbeleg b JOIN einkaufartikelpositionen e ON e.BelegID=b.BelegID LEFT JOIN kunden k ON k.KundenID=b.GeschaeftspartnerID"
				+ " WHERE b.BelegTyp=@typ AND b.bGebucht=1 AND b.bArchiv=0 AND " + Offen;
			sql += Zeitraum(parameter);
			sql += " GROUP BY b.GeschaeftspartnerID, k.Nummer, k.aFirm1 HAVING Betrag>=@min ORDER BY k.Nummer";
			parameter.Add(new Parameter("min", Mindestbetrag));

			List<RechnungsautomationKunde> kunden = new List<RechnungsautomationKunde>();
			using (DataReaderEx rd = dbConn.getResultReaderEx(sql, parameter.ToArray()))
			{
				while (rd.Read())
				{
					kunden.Add(new RechnungsautomationKunde
					{
						KundenID = rd.GetNullsafeInt("GeschaeftspartnerID"),
						Nummer = rd.GetNullsafeInt("Nummer"),
						Name = rd.GetNullsafeString("aFirm1") ?? "",
						Lieferscheine = Convert.ToInt32(rd["Anzahl"]),
						OffenerBetrag = Math.Round(rd.GetNullsafeDecimal("Betrag"), 2),
					});
				}
			}
			return kunden;
		}

		/// <summary>Die offenen Lieferscheine des Kunden, nach Datum.</summary>
		public List<int> Lieferscheine(int KundenID)
		{
			List<Parameter> parameter = Parameter(new Parameter("typ", (int)BelegTyp.Lieferschein), new Parameter("kunde", KundenID));
			string sql = "SELECT DISTINCT b.BelegID, b.dateErstellung FROM einkaufbeleg b JOIN einkaufartikelpositionen e ON e.BelegID=b.BelegID"
				+ " WHERE b.BelegTyp=@typ AND b.bGebucht=1 AND b.bArchiv=0 AND b.GeschaeftspartnerID=@kunde AND " + Offen;
			sql += Zeitraum(parameter);
			sql += " ORDER BY b.dateErstellung, b.BelegID";
			List<int> ids = new List<int>();
			using (DataReaderEx rd = dbConn.getResultReaderEx(sql, parameter.ToArray()))
			{
				while (rd.Read())
					ids.Add(rd.GetInt32("BelegID"));
			}
			return ids;
		}

		/// <summary>
		/// Stellt dem Kunden eine Rechnung über alle offenen Lieferscheine aus und gibt sie zurück (null: nichts offen).
		/// Je Lieferscheinposition wird die noch nicht berechnete Menge (<see cref="OffeneMenge"/>) überführt.
		/// </summary>
		public BelegBase RechnungErstellen(int KundenID)
		{
			List<int> lieferscheine = Lieferscheine(KundenID);
			if (lieferscheine.Count == 0)
				return null;

			BelegBase rechnung = BelegController.BelegErzeugen(BelegTyp.Sammelrechnung, new WindowsControlLibrary.Base.Helper.Token());
			try
			{
				rechnung.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GetGeschäftspartner(KundenID);
				// die Positionen werden in den gespeicherten Beleg überführt
				rechnung.Save();
				foreach (int lieferscheinID in lieferscheine)
				{
					IBeleg lieferschein = BelegController.BelegLaden(lieferscheinID);
					foreach (IArtikelPosition position in lieferschein.ArtikelPositionen)
					{
						decimal menge = OffeneMenge(position.ID);
						if (menge != 0)
							rechnung.ArtikelPositionsÜberführung(position, menge);
					}
				}
				rechnung.Save();
			}
			finally
			{
				rechnung.LeaveEditmode();
			}
			return rechnung;
		}

		/// <summary>Die noch nicht berechnete Menge einer Lieferscheinposition (nie unter 0).</summary>
		public decimal OffeneMenge(int PositionID)
		{
			object offen = dbConn.getScalar("SELECT e.fpMenge-" + Berechnet + " FROM einkaufartikelpositionen e WHERE e.EinkaufArtikelPositionenID=@id",
				Parameter(new Parameter("id", PositionID)).ToArray());
			return offen == null || offen is DBNull ? 0m : Math.Max(0m, Convert.ToDecimal(offen));
		}

		/// <summary>Die Parameter einer Abfrage mit den Rechnungstypen, deren Positionen als berechnet zählen.</summary>
		private static List<Parameter> Parameter(params Parameter[] Weitere)
		{
			List<Parameter> parameter = new List<Parameter> { new Parameter("re", (int)BelegTyp.Rechnung), new Parameter("sre", (int)BelegTyp.Sammelrechnung),
				new Parameter("ere", (int)BelegTyp.Einzelrechnung) };
			parameter.AddRange(Weitere);
			return parameter;
		}
	}
}
