using System;
using System.Collections.Generic;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Fenvito.Dienste
{
	/// <summary>
	/// Ein Sach- oder Personenkonto, das eine Regel der Kontonummern verletzt.
	/// </summary>
	public class KontoFehler
	{
		/// <summary>"Sachkonto", "Kunde", "Lieferant" oder "Personenkonto".</summary>
		public string Art;
		/// <summary>sachkonto.SachKontoID, kunden.KundenID bzw. personenkonto.PersonenKontoID.</summary>
		public int ID;
		public long Nummer;
		public string Bezeichnung;
		public string Fehler;
	}

	/// <summary>
	/// Prüft die Sach- und Personenkonten gegen die Kontonummern der FiBu-Einrichtung (Kontonummern: Sachkonten
	/// haben höchstens ID Stellen, Kunden liegen zwischen MinKuNr und MaxKuNr, Lieferanten zwischen MinLiNr und
	/// MaxLiNr), auf doppelte Nummern (Sachkonten je Kontenrahmen, Personenkonten) und darauf, dass jedes
	/// Personenkonto zu genau einem Geschäftspartner gehört (PersonKonto lädt es über kunden.KontoID).
	/// </summary>
	public class KontenValidierung
	{
		private const int Kunde = 1;
		private const int Lieferant = 2;

		private readonly User user;
		private readonly int skrNummer;
		private readonly Kontonummern kontonummern;

		public KontenValidierung(User User, int SKRNummer, Kontonummern Kontonummern)
		{
			user = User;
			skrNummer = SKRNummer;
			kontonummern = Kontonummern;
		}

		/// <summary>Mit Kontenrahmen und Kontonummern der FiBu-Einrichtung des Mandanten.</summary>
		public KontenValidierung(User User)
			: this(User, FiBuParameter.GetFibuParameter(User).SKR.ID, FiBuParameter.GetFibuParameter(User).Kontonummern)
		{
		}

		/// <summary>Die größte Nummer eines Sachkontos: eine Stelle weniger als die Personenkonten.</summary>
		public long MaxSachkontoNr
		{
			get { return kontonummern.MinKuNr - 1; }
		}

		public List<KontoFehler> Prüfen()
		{
			List<KontoFehler> fehler = new List<KontoFehler>();
			DB_Connection db = user.Datenbankverbindung;

			using (DataReaderEx rd = db.getResultReaderEx(
				"SELECT s.SachKontoID, s.Nummer, s.aBezeichnung, (SELECT COUNT(*) FROM sachkonto s2 WHERE s2.SKRNummer = s.SKRNummer AND s2.Nummer = s.Nummer"
				+ " AND IFNULL(s2.SubSachKontoID, 0) = 0) AS Gleiche FROM sachkonto s WHERE s.SKRNummer = @skr AND IFNULL(s.SubSachKontoID, 0) = 0 AND s.Nummer <> 0 ORDER BY s.Nummer, s.SachKontoID",
				new Parameter("skr", skrNummer)))
			{
				while (rd.Read())
				{
					long nr = rd.GetInt32("Nummer");
					string bez = rd.GetNullsafeString("aBezeichnung");
					int id = rd.GetInt32("SachKontoID");
					if (nr < 0 || nr > MaxSachkontoNr)
						fehler.Add(new KontoFehler { Art = "Sachkonto", ID = id, Nummer = nr, Bezeichnung = bez, Fehler = string.Format("Die Nummer hat mehr als {0} Stellen (Bereich der Personenkonten).", kontonummern.ID) });
					if (Convert.ToInt32(rd["Gleiche"]) > 1)
						fehler.Add(new KontoFehler { Art = "Sachkonto", ID = id, Nummer = nr, Bezeichnung = bez, Fehler = "Die Nummer steht im Kontenrahmen mehrmals." });
				}
			}

			using (DataReaderEx rd = db.getResultReaderEx(
				"SELECT k.KundenID, k.Nummer, k.eTyp, CONCAT(IFNULL(k.aFirm1, ''), ' ', IFNULL(k.aFirm2, '')) AS Bezeichnung, k.KontoID,"
				+ " (SELECT COUNT(*) FROM personenkonto p WHERE p.PersonenKontoID = k.KontoID) AS HatKonto,"
				+ " (SELECT COUNT(*) FROM kunden k2 WHERE k2.Nummer = k.Nummer AND k2.eTyp IN (@kunde, @lieferant)) AS Gleiche"
				+ " FROM kunden k WHERE k.eTyp IN (@kunde, @lieferant) AND k.Nummer <> 0 ORDER BY k.Nummer, k.KundenID",
				new Parameter("kunde", Kunde), new Parameter("lieferant", Lieferant)))
			{
				while (rd.Read())
				{
					long nr = rd.GetInt32("Nummer");
					bool istKunde = rd.GetInt32("eTyp") == Kunde;
					string art = istKunde ? "Kunde" : "Lieferant";
					string bez = rd.GetNullsafeString("Bezeichnung").Trim();
					int id = rd.GetInt32("KundenID");
					long min = istKunde ? kontonummern.MinKuNr : kontonummern.MinLiNr;
					long max = istKunde ? kontonummern.MaxKuNr : kontonummern.MaxLiNr;
					if (nr < min || nr > max)
						fehler.Add(new KontoFehler { Art = art, ID = id, Nummer = nr, Bezeichnung = bez, Fehler = string.Format("Die Kontonummer liegt nicht zwischen {0} und {1}.", min, max) });
					if (Convert.ToInt32(rd["Gleiche"]) > 1)
						fehler.Add(new KontoFehler { Art = art, ID = id, Nummer = nr, Bezeichnung = bez, Fehler = "Die Kontonummer hat noch ein anderer Geschäftspartner." });
					if (rd.GetNullsafeInt("KontoID") != 0 && Convert.ToInt32(rd["HatKonto"]) == 0)
						fehler.Add(new KontoFehler { Art = art, ID = id, Nummer = nr, Bezeichnung = bez, Fehler = "Das Personenkonto des Geschäftspartners fehlt." });
				}
			}

			using (DataReaderEx rd = db.getResultReaderEx(
				"SELECT p.PersonenKontoID, (SELECT COUNT(*) FROM kunden k WHERE k.KontoID = p.PersonenKontoID) AS Partner FROM personenkonto p"
				+ " WHERE (SELECT COUNT(*) FROM kunden k WHERE k.KontoID = p.PersonenKontoID) <> 1 ORDER BY p.PersonenKontoID"))
			{
				while (rd.Read())
				{
					int partner = Convert.ToInt32(rd["Partner"]);
					fehler.Add(new KontoFehler
					{
						Art = "Personenkonto",
						ID = rd.GetInt32("PersonenKontoID"),
						Bezeichnung = "",
						Fehler = partner == 0 ? "Das Personenkonto gehört zu keinem Geschäftspartner." : "Das Personenkonto gehört zu mehreren Geschäftspartnern.",
					});
				}
			}
			return fehler;
		}
	}

	/// <summary>
	/// Datei > Dienste > Sach- und Personenkonten validieren: die Konten, die eine Regel der Kontonummern der
	/// FiBu-Einrichtung verletzen, mit dem Fehler.
	/// </summary>
	public class KontenValidierungFormular : DiensteListe
	{
		private readonly KontenValidierung validierung;

		public KontenValidierungFormular(User User)
			: this(User, new KontenValidierung(User))
		{
		}

		public KontenValidierungFormular(User User, KontenValidierung Validierung)
			: base(User, "Sach- und Personenkonten validieren", "Sach- und Personenkonten, deren Nummer nicht zu den Kontonummern der FiBu-Einrichtung passt, doppelt ist oder deren Personenkonto keinem Geschäftspartner gehört.",
				null, "Art", "Nummer", "Bezeichnung", "Fehler")
		{
			validierung = Validierung;
			Laden();
		}

		protected override IEnumerable<object[]> Zeilen()
		{
			foreach (KontoFehler f in validierung.Prüfen())
				yield return new object[] { f.ID, f.Art, f.Nummer, f.Bezeichnung, WindowsControlLibrary.Globalization.Sprachtools.Translate(f.Fehler) };
		}
	}
}
