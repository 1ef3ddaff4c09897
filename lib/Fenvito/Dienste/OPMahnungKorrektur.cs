using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Fenvito.Dienste
{
	/// <summary>
	/// Ein offener Posten, dessen Mahnstufe nicht zu seinen Mahnungen passt.
	/// </summary>
	public class OPMahnungAbweichung
	{
		public int OPID;
		public string BelegNr;
		public int KundenID;
		public int KontoNr;
		/// <summary>Mahnstufe des Postens (offene_posten.MahnStufe).</summary>
		public int MahnStufe;
		/// <summary>Die höchste Stufe seiner Mahnungen (opmahnungzuordnung.MahnstufeOP), 0 ohne Mahnung.</summary>
		public int MahnStufeMahnungen;
		public int AnzahlMahnungen;
		public DateTime? LetzteMahnung;
	}

	/// <summary>
	/// Die Korrektur der Mahndaten der offenen Posten: das Mahnwesen hebt beim Drucken einer Mahnung die Stufe des
	/// Postens und die seiner Zuordnung (opmahnungzuordnung.MahnstufeOP) gemeinsam, und beim Löschen einer Mahnung
	/// nimmt es den Posten auf den Stand vor ihr zurück. Ein offener Posten hat also die höchste Stufe seiner
	/// Mahnungen, ohne Mahnung die Stufe 0 und kein Datum der letzten Mahnung. Korrigiert wird der Posten darauf und
	/// der Geschäftspartner auf die höchste Stufe und die letzte Mahnung seiner offenen Posten (wie nach dem Drucken).
	/// </summary>
	public class OPMahnungKorrektur
	{
		private const int Offen = 1;
		private readonly User user;

		public OPMahnungKorrektur(User User)
		{
			user = User;
		}

		private const string Abfrage =
			"SELECT op.OPID, op.aBelegNr1, op.KundenID, IFNULL(k.Nummer, 0) AS Nummer, op.MahnStufe, IFNULL(m.Stufe, 0) AS Stufe,"
			+ " IFNULL(m.Anzahl, 0) AS Anzahl, op.dateLtzMahn FROM offene_posten op"
			+ " LEFT JOIN (SELECT OPID, MAX(MahnstufeOP) AS Stufe, COUNT(*) AS Anzahl FROM opmahnungzuordnung GROUP BY OPID) m ON m.OPID = op.OPID"
			+ " LEFT JOIN kunden k ON k.KundenID = op.KundenID"
			+ " WHERE op.eStatus = @offen AND (IFNULL(op.MahnStufe, 0) <> IFNULL(m.Stufe, 0) OR (m.OPID IS NULL AND op.dateLtzMahn IS NOT NULL))";

		/// <summary>Die offenen Posten, deren Mahndaten nicht zu ihren Mahnungen passen.</summary>
		public List<OPMahnungAbweichung> Lesen()
		{
			return Lesen(Abfrage + " ORDER BY op.OPID", new Parameter("offen", Offen));
		}

		private List<OPMahnungAbweichung> Lesen(string Sql, params Parameter[] Werte)
		{
			List<OPMahnungAbweichung> liste = new List<OPMahnungAbweichung>();
			using (DataReaderEx rd = user.Datenbankverbindung.getResultReaderEx(Sql, Werte))
			{
				while (rd.Read())
				{
					liste.Add(new OPMahnungAbweichung
					{
						OPID = rd.GetInt32("OPID"),
						BelegNr = rd.GetNullsafeString("aBelegNr1"),
						KundenID = rd.GetNullsafeInt("KundenID"),
						KontoNr = Convert.ToInt32(rd["Nummer"]),
						MahnStufe = rd.GetNullsafeInt("MahnStufe"),
						MahnStufeMahnungen = Convert.ToInt32(rd["Stufe"]),
						AnzahlMahnungen = Convert.ToInt32(rd["Anzahl"]),
						LetzteMahnung = rd.IsDBNull(rd.GetOrdinal("dateLtzMahn")) ? null : rd.GetDateTime("dateLtzMahn"),
					});
				}
			}
			return liste;
		}

		/// <summary>
		/// Setzt den Posten auf die Stufe seiner Mahnungen (ohne Mahnung: Stufe 0, kein Datum der letzten Mahnung)
		/// und seinen Geschäftspartner auf die höchste Stufe und letzte Mahnung seiner offenen Posten. Ein Posten,
		/// der schon passt, bleibt, wie er ist.
		/// </summary>
		public void Korrigieren(int OPID)
		{
			DB_Connection db = user.Datenbankverbindung;
			List<OPMahnungAbweichung> gefunden = Lesen(Abfrage + " AND op.OPID = @op", new Parameter("offen", Offen), new Parameter("op", OPID));
			if (gefunden.Count == 0)
				return;
			OPMahnungAbweichung a = gefunden[0];
			db.BeginTransaction();
			try
			{
				if (a.AnzahlMahnungen == 0)
					db.nonquery("UPDATE offene_posten SET MahnStufe = 0, dateLtzMahn = NULL WHERE OPID = @op", new Parameter("op", OPID));
				else
					db.nonquery("UPDATE offene_posten SET MahnStufe = @stufe WHERE OPID = @op", new Parameter("stufe", a.MahnStufeMahnungen), new Parameter("op", OPID));
				if (a.KundenID != 0)
					db.nonquery("UPDATE kunden SET MahnStufeID = (SELECT IFNULL(MAX(MahnStufe), 0) FROM offene_posten WHERE KundenID = @kunde AND eStatus = @offen),"
						+ " dateLtzMahnung = (SELECT MAX(dateLtzMahn) FROM offene_posten WHERE KundenID = @kunde AND eStatus = @offen) WHERE KundenID = @kunde",
						new Parameter("kunde", a.KundenID), new Parameter("offen", Offen));
				db.Commit();
			}
			catch
			{
				db.Rollback();
				throw;
			}
		}
	}

	/// <summary>
	/// Datei > Dienste > Customizing > OP-Mahnung-Korrektur: die offenen Posten, deren Mahnstufe nicht zu ihren
	/// Mahnungen passt; die abgehakten werden korrigiert.
	/// </summary>
	public class OPMahnungKorrekturFormular : DiensteListe
	{
		private readonly OPMahnungKorrektur korrektur;

		public OPMahnungKorrekturFormular(User User)
			: base(User, "OP-Mahnung-Korrektur", "Offene Posten, deren Mahnstufe nicht zu ihren Mahnungen passt. Korrigieren setzt die Stufe der Mahnungen (ohne Mahnung: 0) und die Mahnstufe des Geschäftspartners.",
				"Korrigieren", "OP-ID", "Beleg", "Konto", "Mahnstufe OP", "Stufe der Mahnungen", "Mahnungen", "Letzte Mahnung")
		{
			korrektur = new OPMahnungKorrektur(User);
			Laden();
		}

		protected override IEnumerable<object[]> Zeilen()
		{
			foreach (OPMahnungAbweichung a in korrektur.Lesen())
				yield return new object[] { a.OPID, a.OPID, a.BelegNr, a.KontoNr, a.MahnStufe, a.MahnStufeMahnungen, a.AnzahlMahnungen, a.LetzteMahnung?.ToString("dd.MM.yyyy") };
		}

		protected override void Ausführen(IList<int> IDs)
		{
			foreach (int id in IDs)
				korrektur.Korrigieren(id);
		}
	}
}
