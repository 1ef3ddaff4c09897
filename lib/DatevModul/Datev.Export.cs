using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using DatabaseLibrary;
using FiBuModul.FiBuEinrichtung;
using ReWeModul.Buchung.Data;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using DatevStammdaten = DatevModul.DatevStammdaten;

namespace Datev
{
	/// <summary>
	/// Die DATEV-Auslagerung des DATEV-Formulars (Datei > Export > DATEV) in zwei Schritten: erst legt sie aus Buchungen,
	/// Belegen, Geschäftspartnern und Sachkonten die Zwischensätze an (Tabellen datevbewegungsdaten und datevstammdaten,
	/// Create…), dann schreibt das Formular diese Sätze als DATEV-ASCII-Datei (Kopfsatz, Spaltenüberschriften, eine Zeile
	/// je Satz; Felder durch ";" getrennt, Texte in Anführungszeichen, Beträge mit Dezimalkomma).
	/// </summary>
	public partial class Datev
	{
		private static readonly CultureInfo deutsch = new CultureInfo("de-DE");

		private FiBuParameter fibuParameter;

		/// <summary>Die Zahl der Sätze, die der letzte Create…-Aufruf angelegt hat (das Formular setzt sie danach auf 0).</summary>
		public int geprüft;

		public Datev(DatevSchema typ, FiBuParameter fibuParameter) : this(typ)
		{
			this.fibuParameter = fibuParameter;
		}

		private static DB_Connection Db
		{
			get { return User.Current.Datenbankverbindung; }
		}

		#region Zwischensätze

		/// <summary>
		/// Die Buchungsperioden von der Periode "von" bis zur Periode "bis" (nach Jahr und Monat).
		/// </summary>
		public static List<int> PeriodenIDsAusgeben(int von, int bis)
		{
			List<int> ids = new List<int>();
			using (IDataReaderEx rd = Db.getResultReaderEx("SELECT PeriodeID FROM buchungsperiode WHERE Jahr*100+CAST(Monat AS SIGNED) BETWEEN " +
				"(SELECT Jahr*100+CAST(Monat AS SIGNED) FROM buchungsperiode WHERE PeriodeID=@von) AND (SELECT Jahr*100+CAST(Monat AS SIGNED) FROM buchungsperiode WHERE PeriodeID=@bis) " +
				"ORDER BY Jahr, CAST(Monat AS SIGNED)", new Parameter("von", von), new Parameter("bis", bis)))
			{
				while (rd.Read())
					ids.Add(rd.GetInt32(0));
			}
			return ids;
		}

		/// <summary>
		/// Die Buchung als ein Bewegungssatz, wie DATEV einen Buchungsstapel liest: ihr Betrag (positiv) von Konto (Soll) an
		/// Gegenkonto (Haben) mit ihrem DATEV-Schlüssel; Gegen-, Steuer- und Sammelkontozeilen bildet DATEV daraus selbst.
		/// </summary>
		public IList CreateBewegung(Standardbuchung buchung, int periodeID, bool leistungsdatum)
		{
			return BuchungszeilenAnlegen(buchung, periodeID, false);
		}

		/// <summary>
		/// Die Zeilen der Buchung ohne Gegenkonto (Splitbuchung) als Bewegungssätze.
		/// </summary>
		public IList CreateSplitbuchung(Standardbuchung buchung, int periodeID)
		{
			return BuchungszeilenAnlegen(buchung, periodeID, true);
		}

		private IList BuchungszeilenAnlegen(Standardbuchung buchung, int periodeID, bool split)
		{
			ArrayList liste = new ArrayList();
			// eine Splitbuchung Zeile für Zeile, jede andere Buchung als Ganzes (ohne Zeile)
			string zeilen = split ? "SELECT bv.BuchungVorgangID, bv.KontoID, bv.Konto, bv.GegenKontoID, bv.GegenKonto, bv.fpUmsatzSoll, bv.fpUmsatzHaben, bv.aBuchungsText, bv.aBelegNr1, bv.aBelegNr2, "
				: "SELECT 0 AS BuchungVorgangID, b.KontoSollID AS KontoID, b.KontoSoll AS Konto, b.KontoHabenID AS GegenKontoID, b.KontoHaben AS GegenKonto, b.fpBetrag AS fpUmsatzSoll, 0 AS fpUmsatzHaben, '' AS aBuchungsText, '' AS aBelegNr1, '' AS aBelegNr2, ";
			using (IDataReaderEx rd = Db.getResultReaderEx(zeilen + "b.aBelegNr1 AS BelegNr1, b.aBelegNr2 AS BelegNr2, b.aBuchungText, b.dateBelegDatum, b.eStapelkennzeichen FROM buchung b " +
				(split ? "JOIN buchungsvorgang bv ON bv.BuchungID=b.BuchungID WHERE b.BuchungID=@id AND bv.GegenKonto=0 AND (bv.fpUmsatzSoll<>0 OR bv.fpUmsatzHaben<>0) ORDER BY bv.Nummer, bv.BuchungVorgangID"
					: "WHERE b.BuchungID=@id AND b.fpBetrag<>0"), new Parameter("id", ((DatabaseLibrary.Base.IDatensatz)buchung).ID)))
			{
				while (rd.Read())
				{
					DatevBewegungsdaten b = new DatevBewegungsdaten();
					b.Typ = DatevSchema.Bewegungsdaten;
					decimal soll = rd.GetDecimal("fpUmsatzSoll");
					b.Umsatz = soll != 0 ? soll : -rd.GetDecimal("fpUmsatzHaben");
					b.KontoID = rd.GetInt32("KontoID");
					b.Konto = rd.GetInt32("Konto");
					b.GegenkontoID = rd.GetInt32("GegenKontoID");
					b.Gegenkonto = rd.GetInt32("GegenKonto");
					string beleg1 = rd.GetString("aBelegNr1");
					b.Belegfeld1 = beleg1 != "" ? beleg1 : rd.GetString("BelegNr1");
					string beleg2 = rd.GetString("aBelegNr2");
					b.Belegfeld2 = beleg2 != "" ? beleg2 : rd.GetString("BelegNr2");
					string text = rd.GetString("aBuchungsText");
					b.Buchungstext = text != "" ? text : rd.GetString("aBuchungText");
					b.Datum = new ZephirDate(rd.GetDateTime("dateBelegDatum"));
					b.BuchungID = ((DatabaseLibrary.Base.IDatensatz)buchung).ID;
					b.BuchungVorgangID = rd.GetInt32("BuchungVorgangID");
					b.PeriodenID = periodeID;
					b.Stapelkennzeichen = rd.GetInt32("eStapelkennzeichen");
					b.Splitbuchung = split ? 1 : 0;
					b.Buchungsschlüssel = buchung.DatevSchl;
					liste.Add(b);
				}
			}
			foreach (DatevBewegungsdaten b in liste)
				b.Save();
			geprüft = liste.Count;
			return liste;
		}

		/// <summary>
		/// Ein Bewegungssatz je Artikelposition des Belegs: Konto ist das Personenkonto des Geschäftspartners, Gegenkonto
		/// das Erlös- bzw. Kostenkonto der Position, der Bruttowert im Verkauf im Soll, im Einkauf im Haben.
		/// </summary>
		public IList CreateBewegung(IBeleg beleg, int periodeID, int stapelkennzeichen, bool leistungsdatum)
		{
			ArrayList liste = new ArrayList();
			bool einkauf = BelegTypen.IsEinkaufbeleg(beleg.BelegTyp);
			foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
			{
				BelegZuordnung z = new BelegZuordnung(pos);
				if (z.GesamtBruttoWert == 0)
					continue;
				DatevBewegungsdaten b = new DatevBewegungsdaten();
				b.Typ = DatevSchema.Bewegungsdaten;
				b.Umsatz = einkauf ? -z.GesamtBruttoWert : z.GesamtBruttoWert;
				b.Konto = beleg.Geschäftspartner.Nummer;
				if (z.FiBuKonto != null)
				{
					b.GegenkontoID = z.FiBuKonto.ID;
					b.Gegenkonto = z.FiBuKonto.KontoNr;
				}
				b.Belegfeld1 = beleg.BelegNummer.ToString();
				b.Buchungstext = beleg.Geschäftspartner.ToString();
				b.Datum = beleg.BelegDatum;
				b.BelegID = beleg.ID;
				b.PeriodenID = periodeID;
				b.Stapelkennzeichen = stapelkennzeichen;
				liste.Add(b);
			}
			foreach (DatevBewegungsdaten b in liste)
				b.Save();
			geprüft = liste.Count;
			return liste;
		}

		/// <summary>
		/// Die Sätze eines Geschäftspartners (Debitor/Kreditor): Kennzeichen 1 Konto, 2 Name, 8 Mahnschlüssel (wenn
		/// angegeben) und 255 als Abschluss mit der ID des Partners.
		/// </summary>
		public IList CreateStammsatzDK(WaWi.Geschäftspartner.Geschäftspartner geschäftspartner, string mahnschlüssel)
		{
			ArrayList liste = new ArrayList();
			int nummer = geschäftspartner.Nummer;
			liste.Add(Stammsatz(DatevSchema.StammDebKred, 1, "Konto", nummer.ToString(), 0));
			liste.Add(Stammsatz(DatevSchema.StammDebKred, 2, "Name (Adressatentyp Unternehmen)", WaWi.Geschäftspartner.Geschäftspartner.FirmenBezeichnung(geschäftspartner.ID, ref nummer), 0));
			if (mahnschlüssel != null && mahnschlüssel.Trim() != "")
				liste.Add(Stammsatz(DatevSchema.StammDebKred, 8, "Mahnschlüssel", mahnschlüssel.Trim(), 0));
			liste.Add(Stammsatz(DatevSchema.StammDebKred, 255, "Ende", geschäftspartner.ID.ToString(), 0));
			geprüft = liste.Count;
			return liste;
		}

		/// <summary>
		/// Der Satz eines Sachkontos (Kontenbeschriftung): Kennzeichen ist die Kontonummer, Wert die Beschriftung.
		/// </summary>
		public IList CreateStammsatzKonten(long kontoNr, string bezeichnung, string art, int kontoID)
		{
			ArrayList liste = new ArrayList();
			liste.Add(Stammsatz(DatevSchema.StammKonten, kontoNr, art, bezeichnung, kontoID));
			geprüft = liste.Count;
			return liste;
		}

		private static DatevStammdaten Stammsatz(DatevSchema typ, long kennzeichen, string bezeichnung, string wert, int kontoID)
		{
			DatevStammdaten s = new DatevStammdaten(typ);
			s.Kennzeichen = kennzeichen;
			s.KennzeichenBezeichnung = bezeichnung;
			s.Wert = wert;
			s.KontoID = kontoID;
			s.Save();
			return s;
		}

		/// <summary>
		/// Die noch nicht ausgelagerten Zwischensätze der Datenart (Bewegungsdaten: im Zeitraum oder in den Perioden).
		/// </summary>
		public int GetCount(DatevSchema schema, int datumVon, int datumBis, int periodeVon, int periodeBis)
		{
			List<Parameter> werte = new List<Parameter>();
			string sql = "SELECT COUNT(*)" + Zwischensätze(schema, datumVon, datumBis, periodeVon, periodeBis, werte);
			return Convert.ToInt32(Db.getScalar(sql, werte.ToArray()));
		}

		/// <summary>
		/// Löscht die noch nicht ausgelagerten Zwischensätze der Datenart, bevor sie neu angelegt werden.
		/// </summary>
		public void AuslagerungLöschen(DatevSchema schema, int datumVon, int datumBis, int periodeVon, int periodeBis)
		{
			List<Parameter> werte = new List<Parameter>();
			string sql = "DELETE" + Zwischensätze(schema, datumVon, datumBis, periodeVon, periodeBis, werte);
			Db.nonquery(sql, werte.ToArray());
		}

		private static string Zwischensätze(DatevSchema schema, int datumVon, int datumBis, int periodeVon, int periodeBis, List<Parameter> Werte)
		{
			Werte.Add(new Parameter("typ", schema.ID));
			if (schema != DatevSchema.Bewegungsdaten)
				return " FROM datevstammdaten WHERE bAusgelagert=0 AND eDatenTyp=@typ";
			string sql = " FROM datevbewegungsdaten WHERE bAusgelagert=0 AND eDatenTyp=@typ";
			if (periodeVon != 0 && periodeBis != 0)
			{
				List<int> ids = PeriodenIDsAusgeben(periodeVon, periodeBis);
				if (ids.Count == 0)
					return sql + " AND 1=0";
				List<string> namen = new List<string>();
				for (int i = 0; i < ids.Count; i++)
				{
					namen.Add("@periode" + i);
					Werte.Add(new Parameter("periode" + i, ids[i]));
				}
				return sql + " AND PeriodenID IN (" + string.Join(",", namen) + ")";
			}
			Werte.Add(new Parameter("von", datumVon));
			Werte.Add(new Parameter("bis", datumBis));
			return sql + " AND dateDatum BETWEEN @von AND @bis";
		}

		#endregion

		#region Datei

		/// <summary>
		/// Der Kopfsatz der Datei: Formatkennzeichen, Version, Datenkategorie (die ID der Datenart), Formatname,
		/// Formatversion, Erstellzeit, Beraternummer, Mandantennummer, Beginn des Wirtschaftsjahrs, Sachkontenlänge und
		/// der Zeitraum (mit "jahr": dieses Kalenderjahr).
		/// </summary>
		public StringBuilder Header(DatevEinrichtung einrichtung, DatevSchema schema, string jahr)
		{
			string von, bis, wjBeginn;
			if (!string.IsNullOrEmpty(jahr))
			{
				von = jahr + "0101";
				bis = jahr + "1231";
				wjBeginn = von;
			}
			else
			{
				von = einrichtung.DatumVon == null ? "" : einrichtung.DatumVon.Date.ToString("yyyyMMdd");
				bis = einrichtung.DatumBis == null ? "" : einrichtung.DatumBis.Date.ToString("yyyyMMdd");
				wjBeginn = (einrichtung.Datum == null ? DateTime.Today.Year : einrichtung.Datum.Date.Year) + "0101";
			}
			string kennzeichen = string.IsNullOrEmpty(einrichtung.Datevformatkennzeichen) ? "EXTF" : einrichtung.Datevformatkennzeichen;
			int version = einrichtung.Versionsnummer > 0 ? einrichtung.Versionsnummer : 700;
			int formatversion = schema == DatevSchema.Bewegungsdaten ? 13 : schema == DatevSchema.StammDebKred ? 5 : 3;

			StringBuilder sb = new StringBuilder();
			sb.Append(Text(kennzeichen)).Append(';').Append(version).Append(';').Append(schema.ID).Append(';').Append(Text(schema.ToString())).Append(';')
				.Append(formatversion).Append(';').Append(DateTime.Now.ToString("yyyyMMddHHmmssfff")).Append(";;\"\";\"\";\"\";")
				.Append(einrichtung.Beraternummer).Append(';').Append(einrichtung.Mandantennummer).Append(';').Append(wjBeginn).Append(';')
				.Append(einrichtung.Kontonummern == null ? 4 : einrichtung.Kontonummern.ID).Append(';')
				.Append(schema == DatevSchema.Bewegungsdaten ? von : "").Append(';').Append(schema == DatevSchema.Bewegungsdaten ? bis : "")
				.Append(";\"\";\"\";1;0;0;\"EUR\"\r\n");
			return sb;
		}

		/// <summary>Die Spaltenüberschriften des Buchungsstapels (die Felder von BuchungsStapeldatensatzzeile).</summary>
		public StringBuilder BuchungsStapelKopf()
		{
			return new StringBuilder("Umsatz (ohne Soll/Haben-Kz);Soll/Haben-Kennzeichen;WKZ Umsatz;Kurs;Basis-Umsatz;WKZ Basis-Umsatz;Konto;" +
				"Gegenkonto (ohne BU-Schlüssel);BU-Schlüssel;Belegdatum;Belegfeld 1;Belegfeld 2;Skonto;Buchungstext;KOST1 - Kostenstelle;" +
				"KOST2 - Kostenstelle;Kost-Menge;EU-Land u. UStID;EU-Steuersatz;Leistungsdatum\r\n");
		}

		/// <summary>
		/// Die Zeile eines Bewegungssatzes: der Betrag ohne Vorzeichen mit dem Soll/Haben-Kennzeichen, das Belegdatum als
		/// TTMM, leere Felder für Werte 0.
		/// </summary>
		public StringBuilder BuchungsStapeldatensatzzeile(DatevBewegungsdaten b)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(Betrag(Math.Abs(b.Umsatz))).Append(';').Append(Text(b.Sollhabenkennzeichen)).Append(';')
				.Append(Text(b.WährungsKZUmsatz)).Append(';').Append(b.Währungskurs == 0 ? "" : b.Währungskurs.ToString("0.000000", deutsch)).Append(';')
				.Append(b.Basiswährungsbetrag == 0 ? "" : Betrag(b.Basiswährungsbetrag)).Append(';').Append(Text(b.WährungsKZBasiswährung)).Append(';')
				.Append(b.Konto).Append(';').Append(b.Gegenkonto).Append(';').Append(b.Buchungsschlüssel == 0 ? "" : b.Buchungsschlüssel.ToString()).Append(';')
				.Append(b.Datum == null ? "" : b.Datum.Date.ToString("ddMM")).Append(';').Append(Text(b.Belegfeld1)).Append(';').Append(Text(b.Belegfeld2)).Append(';')
				.Append(b.Skonto == 0 ? "" : Betrag(b.Skonto)).Append(';').Append(Text(b.Buchungstext)).Append(';').Append(Text(b.KOST1)).Append(';')
				.Append(Text(b.KOST2)).Append(';').Append(b.KOSTMenge == 0 ? "" : b.KOSTMenge.ToString("0.0000", deutsch)).Append(';')
				.Append(Text((b.UStIDNummer ?? "").Trim())).Append(';').Append(b.EuSteuersatz == 0 ? "" : b.EuSteuersatz.ToString("0.00", deutsch)).Append(';')
				.Append(b.DatumLeistung == null ? "" : b.DatumLeistung.Date.ToString("ddMMyyyy")).Append("\r\n");
			return sb;
		}

		/// <summary>Die Spaltenüberschriften der Debitoren/Kreditoren (Kennzeichen 1 bis 8).</summary>
		public StringBuilder StammdatenKopf()
		{
			return new StringBuilder("Konto;Name (Adressatentyp Unternehmen);Kurzbezeichnung;Straße;Postleitzahl;Ort;Land;Mahnschlüssel\r\n");
		}

		/// <summary>
		/// Je Kennzeichen der Debitoren/Kreditoren der Text eines leeren Feldes: ";" für Zahlen (Konto), "\"\";" für Texte.
		/// </summary>
		public string[] StringArrayNrDatentypen()
		{
			string[] nr = new string[256];
			for (int i = 0; i < nr.Length; i++)
				nr[i] = ";";
			for (int i = 2; i <= 8; i++)
				nr[i] = "\"\";";
			return nr;
		}

		/// <summary>Die Spaltenüberschriften der Kontenbeschriftungen.</summary>
		public StringBuilder SachkontenKopf()
		{
			return new StringBuilder("Konto;Kontenbeschriftung;Sprach-ID\r\n");
		}

		/// <summary>Die Zeile einer Kontenbeschriftung: Kontonummer (Kennzeichen) und Beschriftung (Wert).</summary>
		public StringBuilder Sachkontendatensatzzeile(DatevStammdaten stamm)
		{
			return new StringBuilder(stamm.Kennzeichen + ";" + Text(stamm.Wert) + ";\"de-DE\"\r\n");
		}

		private static string Betrag(decimal wert)
		{
			return wert.ToString("0.00", deutsch);
		}

		private static string Text(string wert)
		{
			return "\"" + (wert ?? "").Replace("\"", "\"\"") + "\"";
		}

		#endregion
	}
}
