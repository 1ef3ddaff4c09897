using System;
using System.Collections.Generic;
using System.Text;
using DatabaseLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Belege.Berichte
{
	/// <summary>
	/// Die Berichte über Aufträge und Bestellungen, die das Hauptmenü öffnet: die Belegübersichten (je Beleg) und die
	/// Listen der offenen Positionen (je Position).
	/// </summary>
	public enum BelegBerichtArt
	{
		/// <summary>Einkauf > Berichte > Bestellübersicht: die Bestellungen mit Wert, bestellter und eingegangener Menge.</summary>
		Bestellübersicht,
		/// <summary>Verkauf > Berichte > Auftragsübersicht: die Aufträge mit Wert, bestellter und gelieferter Menge.</summary>
		Auftragsübersicht,
		/// <summary>Verkauf > Berichte > Offene Auftragspositionen: die Positionen offener Aufträge mit ihrer Restmenge.</summary>
		OffeneAuftragspositionen,
		/// <summary>Verkauf > Belegautomation > Lieferliste: die offenen Auftragspositionen, fällig bis zum Stichtag, mit Lagerbestand.</summary>
		Lieferliste
	}

	/// <summary>
	/// Eine Zeile eines Belegberichts: ein Beleg (Übersichten) oder eine Position (offene Positionen, Lieferliste).
	/// </summary>
	public class BelegBerichtZeile
	{
		public int BelegID;
		public int PositionID;
		public int BelegNummer;
		public DateTime? Datum;
		public int PartnerNummer;
		public string Partner = "";
		public string Artikelnummer = "";
		public string Bezeichnung = "";
		public decimal Menge;
		public decimal Geliefert;
		public decimal Wert;
		public DateTime? Liefertermin;
		public decimal Bestand;
		public bool Abgeschlossen;

		/// <summary>Die noch nicht gelieferte Menge (nie unter 0).</summary>
		public decimal Offen
		{
			get { return Math.Max(0m, Menge - Geliefert); }
		}

		/// <summary>Lieferliste: der Lagerbestand deckt die offene Menge.</summary>
		public bool Lieferbar
		{
			get { return Bestand >= Offen; }
		}

		/// <summary>Der Lieferstand eines Belegs: abgeschlossen, geliefert, teilgeliefert oder offen.</summary>
		public string Status
		{
			get
			{
				if (Abgeschlossen)
					return "abgeschlossen";
				if (Menge > 0 && Geliefert >= Menge)
					return "geliefert";
				if (Geliefert > 0)
					return "teilgeliefert";
				return "offen";
			}
		}
	}

	/// <summary>
	/// Liest einen Belegbericht aus den Belegtabellen: einkaufbeleg (der Beleg), bestellungartikelpositionen (die
	/// Positionen des Hauptbelegs) und einkaufartikelpositionen (die Positionen der Folgebelege, die auf die Position
	/// des Hauptbelegs zeigen). Geliefert ist die Menge der Folgebelege vom Liefertyp: Lieferschein im Verkauf,
	/// Wareneingang im Einkauf. Von/Bis begrenzen das Belegdatum, bei der Lieferliste den Liefertermin (Bis: fällig bis).
	/// </summary>
	public class BelegBericht
	{
		private readonly DB_Connection dbConn;

		public BelegBericht(User User, BelegBerichtArt Art)
		{
			dbConn = User.Datenbankverbindung;
			this.Art = Art;
		}

		public BelegBerichtArt Art { get; private set; }

		public DateTime? Von { get; set; }

		public DateTime? Bis { get; set; }

		/// <summary>Der Typ der Belege, über die der Bericht geht.</summary>
		public BelegTyp Hauptbelegtyp
		{
			get { return Art == BelegBerichtArt.Bestellübersicht ? BelegTyp.Bestellung : BelegTyp.Auftrag; }
		}

		/// <summary>Der Typ der Folgebelege, deren Menge als geliefert zählt.</summary>
		public BelegTyp Liefertyp
		{
			get { return Art == BelegBerichtArt.Bestellübersicht ? BelegTyp.Wareneingang : BelegTyp.Lieferschein; }
		}

		public string Titel
		{
			get
			{
				switch (Art)
				{
					case BelegBerichtArt.Bestellübersicht: return "Bestellübersicht";
					case BelegBerichtArt.Auftragsübersicht: return "Auftragsübersicht";
					case BelegBerichtArt.OffeneAuftragspositionen: return "Offene Auftragspositionen";
					default: return "Lieferliste";
				}
			}
		}

		/// <summary>True: eine Zeile je Beleg; false: eine Zeile je offener Position.</summary>
		public bool JeBeleg
		{
			get { return Art == BelegBerichtArt.Bestellübersicht || Art == BelegBerichtArt.Auftragsübersicht; }
		}

		public List<BelegBerichtZeile> Lesen()
		{
			return JeBeleg ? Belege() : OffenePositionen();
		}

		private const string GeliefertSql = "(SELECT IFNULL(SUM(e.fpMenge),0) FROM einkaufartikelpositionen e JOIN einkaufbeleg f ON f.BelegID=e.BelegID"
			+ " WHERE e.BestellungArtikelPositionenID=p.BestellungArtikelPositionenID AND f.BelegTyp=@liefertyp)";

		private List<BelegBerichtZeile> Belege()
		{
			List<Parameter> parameter = new List<Parameter> { new Parameter("typ", (int)Hauptbelegtyp), new Parameter("liefertyp", (int)Liefertyp) };
			StringBuilder sql = new StringBuilder("SELECT b.BelegID, b.BelegNummer, b.dateErstellung, b.fpGesamtwert, b.bVorgangabgeschlossen, k.Nummer, k.aFirm1,"
				+ " (SELECT IFNULL(SUM(p.fpMenge),0) FROM bestellungartikelpositionen p WHERE p.BestellungID=b.BelegID) AS Menge,"
				+ " (SELECT IFNULL(SUM(" + GeliefertSql + "),0) FROM bestellungartikelpositionen p WHERE p.BestellungID=b.BelegID) AS Geliefert"
				+ " FROM einkaufbeleg b LEFT JOIN kunden k ON k.KundenID=b.GeschaeftspartnerID WHERE b.BelegTyp=@typ AND b.bArchiv=0");
			Zeitraum(sql, parameter, "b.dateErstellung");
			sql.Append(" ORDER BY b.BelegNummer, b.BelegID");

			List<BelegBerichtZeile> zeilen = new List<BelegBerichtZeile>();
			using (DataReaderEx rd = dbConn.getResultReaderEx(sql.ToString(), parameter.ToArray()))
			{
				while (rd.Read())
				{
					zeilen.Add(new BelegBerichtZeile
					{
						BelegID = rd.GetInt32("BelegID"),
						BelegNummer = rd.GetNullsafeInt("BelegNummer"),
						Datum = Datum(rd, "dateErstellung"),
						Wert = rd.GetNullsafeDecimal("fpGesamtwert"),
						Abgeschlossen = rd.GetBoolean("bVorgangabgeschlossen"),
						PartnerNummer = rd.GetNullsafeInt("Nummer"),
						Partner = rd.GetNullsafeString("aFirm1") ?? "",
						Menge = rd.GetNullsafeDecimal("Menge"),
						Geliefert = rd.GetNullsafeDecimal("Geliefert"),
					});
				}
			}
			return zeilen;
		}

		private List<BelegBerichtZeile> OffenePositionen()
		{
			bool lieferliste = Art == BelegBerichtArt.Lieferliste;
			List<Parameter> parameter = new List<Parameter> { new Parameter("typ", (int)Hauptbelegtyp), new Parameter("liefertyp", (int)Liefertyp) };
			StringBuilder sql = new StringBuilder("SELECT b.BelegID, b.BelegNummer, b.dateErstellung, k.Nummer, k.aFirm1, p.BestellungArtikelPositionenID,"
				+ " p.aArtikelNummer, p.aBez1, p.fpMenge, p.fpEinzelPreis, p.dateLieferfrist, " + GeliefertSql + " AS Geliefert,"
				+ " (SELECT IFNULL(SUM(leo.fpMenge),0) FROM lagereinzelobjekte leo WHERE leo.VariantenID=p.ArtikelID AND leo.xNullMengeFlag=0 AND leo.FapID IS NULL) AS Bestand"
				+ " FROM bestellungartikelpositionen p JOIN einkaufbeleg b ON b.BelegID=p.BestellungID LEFT JOIN kunden k ON k.KundenID=b.GeschaeftspartnerID"
				+ " WHERE b.BelegTyp=@typ AND b.bArchiv=0 AND b.bVorgangabgeschlossen=0 AND p.fpMenge>0");
			if (lieferliste)
			{
				// fällig bis zum Stichtag; Positionen ohne Liefertermin sind sofort fällig
				if (Bis.HasValue)
				{
					sql.Append(" AND (p.dateLieferfrist IS NULL OR p.dateLieferfrist<@bis)");
					parameter.Add(new Parameter("bis", Bis.Value.Date.AddDays(1)));
				}
				sql.Append(" ORDER BY k.Nummer, p.dateLieferfrist, b.BelegNummer, p.BelegPosition");
			}
			else
			{
				Zeitraum(sql, parameter, "b.dateErstellung");
				sql.Append(" ORDER BY b.BelegNummer, p.BelegPosition");
			}

			List<BelegBerichtZeile> zeilen = new List<BelegBerichtZeile>();
			using (DataReaderEx rd = dbConn.getResultReaderEx(sql.ToString(), parameter.ToArray()))
			{
				while (rd.Read())
				{
					BelegBerichtZeile zeile = new BelegBerichtZeile
					{
						BelegID = rd.GetInt32("BelegID"),
						PositionID = rd.GetInt32("BestellungArtikelPositionenID"),
						BelegNummer = rd.GetNullsafeInt("BelegNummer"),
						Datum = Datum(rd, "dateErstellung"),
						PartnerNummer = rd.GetNullsafeInt("Nummer"),
						Partner = rd.GetNullsafeString("aFirm1") ?? "",
						Artikelnummer = rd.GetNullsafeString("aArtikelNummer") ?? "",
						Bezeichnung = rd.GetNullsafeString("aBez1") ?? "",
						Menge = rd.GetNullsafeDecimal("fpMenge"),
						Geliefert = rd.GetNullsafeDecimal("Geliefert"),
						Liefertermin = Datum(rd, "dateLieferfrist"),
						Bestand = rd.GetNullsafeDecimal("Bestand"),
					};
					if (zeile.Offen <= 0)
						continue;
					zeile.Wert = zeile.Offen * rd.GetNullsafeDecimal("fpEinzelPreis");
					zeilen.Add(zeile);
				}
			}
			return zeilen;
		}

		private void Zeitraum(StringBuilder sql, List<Parameter> parameter, string spalte)
		{
			if (Von.HasValue)
			{
				sql.Append(" AND ").Append(spalte).Append(">=@von");
				parameter.Add(new Parameter("von", Von.Value.Date));
			}
			if (Bis.HasValue)
			{
				sql.Append(" AND ").Append(spalte).Append("<@bis");
				parameter.Add(new Parameter("bis", Bis.Value.Date.AddDays(1)));
			}
		}

		private static DateTime? Datum(DataReaderEx rd, string spalte)
		{
			if (rd.IsDBNull(spalte))
				return null;
			return rd.GetDateTime(spalte);
		}
	}
}
