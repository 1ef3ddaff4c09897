using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Fenvito.Dienste
{
	/// <summary>
	/// Ein Beleg oder eine Buchung, deren Kennzeichen "DATEV ausgelagert" nicht zu den ausgelagerten
	/// DATEV-Bewegungsdaten passt.
	/// </summary>
	public class DatevAbweichung
	{
		/// <summary>true: Beleg (einkaufbeleg.BelegID), false: Buchung (buchung.BuchungID).</summary>
		public bool IstBeleg;
		public int ID;
		public string Bezeichnung;
		/// <summary>Das Kennzeichen bDatevAusgelagert des Datensatzes.</summary>
		public bool Gekennzeichnet;
		/// <summary>true, wenn ausgelagerte Bewegungsdaten (datevbewegungsdaten.bAusgelagert) zu ihm stehen.</summary>
		public bool Ausgelagert;
	}

	/// <summary>
	/// Die Korrektur des Stands der DATEV-Auslagerung der Bewegungsdaten: das Auslagern (DatevBewegungsdaten.
	/// Save_Ausgelagert) kennzeichnet die Bewegungsdaten als ausgelagert und zugleich ihren Beleg (BelegID), ihre
	/// Buchung (BuchungID) und, wenn sie aus einem Buchungsvorgang stammen, dessen Vorgänge als "DATEV ausgelagert";
	/// "DATEV zurücksetzen" löscht die Bewegungsdaten und nimmt alle Kennzeichen zurück. Ein Beleg oder eine Buchung
	/// ist also genau dann gekennzeichnet, wenn ausgelagerte Bewegungsdaten zu ihr stehen. Wo das nicht passt (ein
	/// Auslagern brach ab, Bewegungsdaten wurden gelöscht), setzt die Korrektur das Kennzeichen auf diesen Stand:
	/// zurückgenommen wird es beim nächsten Auslagern wieder mitgenommen.
	/// </summary>
	public class DatevKorrektur
	{
		private readonly User user;

		public DatevKorrektur(User User)
		{
			user = User;
		}

		private const string AusgelagertBeleg = "EXISTS(SELECT 1 FROM datevbewegungsdaten d WHERE d.BelegID = b.BelegID AND d.bAusgelagert = 1)";
		private const string AusgelagertBuchung = "EXISTS(SELECT 1 FROM datevbewegungsdaten d WHERE d.BuchungID = b.BuchungID AND d.bAusgelagert = 1)";

		public List<DatevAbweichung> Lesen()
		{
			return Lesen(0, 0);
		}

		/// <summary>Die Abweichungen; mit einer BelegID oder BuchungID nur die dieses Datensatzes.</summary>
		private List<DatevAbweichung> Lesen(int BelegID, int BuchungID)
		{
			List<DatevAbweichung> liste = new List<DatevAbweichung>();
			if (BuchungID == 0)
			{
				using (DataReaderEx rd = user.Datenbankverbindung.getResultReaderEx(
					"SELECT b.BelegID, b.BelegTyp, b.BelegNummer, b.bDatevAusgelagert, " + AusgelagertBeleg + " AS Ausgelagert FROM einkaufbeleg b"
					+ " WHERE IFNULL(b.bDatevAusgelagert, 0) <> " + AusgelagertBeleg + " AND (@beleg = 0 OR b.BelegID = @beleg) ORDER BY b.BelegID",
					new Parameter("beleg", BelegID)))
				{
					while (rd.Read())
						liste.Add(new DatevAbweichung
						{
							IstBeleg = true,
							ID = rd.GetInt32("BelegID"),
							Bezeichnung = ((BelegTyp)rd.GetInt32("BelegTyp")).TypName() + " " + rd.GetInt32("BelegNummer"),
							Gekennzeichnet = Convert.ToInt32(rd["bDatevAusgelagert"]) != 0,
							Ausgelagert = Convert.ToInt32(rd["Ausgelagert"]) != 0,
						});
				}
			}
			if (BelegID == 0)
			{
				using (DataReaderEx rd = user.Datenbankverbindung.getResultReaderEx(
					"SELECT b.BuchungID, b.aBelegNr1, b.bDatevAusgelagert, " + AusgelagertBuchung + " AS Ausgelagert FROM buchung b"
					+ " WHERE IFNULL(b.bDatevAusgelagert, 0) <> " + AusgelagertBuchung + " AND (@buchung = 0 OR b.BuchungID = @buchung) ORDER BY b.BuchungID",
					new Parameter("buchung", BuchungID)))
				{
					while (rd.Read())
						liste.Add(new DatevAbweichung
						{
							IstBeleg = false,
							ID = rd.GetInt32("BuchungID"),
							Bezeichnung = "Buchung " + rd.GetNullsafeString("aBelegNr1"),
							Gekennzeichnet = Convert.ToInt32(rd["bDatevAusgelagert"]) != 0,
							Ausgelagert = Convert.ToInt32(rd["Ausgelagert"]) != 0,
						});
				}
			}
			return liste;
		}

		/// <summary>
		/// Setzt das Kennzeichen des Belegs (IstBeleg) oder der Buchung und ihrer Buchungsvorgänge auf den Stand
		/// der ausgelagerten Bewegungsdaten.
		/// </summary>
		public void Korrigieren(bool IstBeleg, int ID)
		{
			DB_Connection db = user.Datenbankverbindung;
			if (IstBeleg)
			{
				foreach (DatevAbweichung a in Lesen(ID, 0))
					db.nonquery("UPDATE einkaufbeleg SET bDatevAusgelagert = @wert WHERE BelegID = @id", new Parameter("wert", a.Ausgelagert), new Parameter("id", ID));
				return;
			}
			foreach (DatevAbweichung a in Lesen(0, ID))
			{
				db.BeginTransaction();
				try
				{
					db.nonquery("UPDATE buchung SET bDatevAusgelagert = @wert WHERE BuchungID = @id", new Parameter("wert", a.Ausgelagert), new Parameter("id", ID));
					db.nonquery("UPDATE buchungsvorgang SET bDatevAusgelagert = EXISTS(SELECT 1 FROM datevbewegungsdaten d WHERE d.BuchungID = @id AND d.BuchungVorgangID <> 0 AND d.bAusgelagert = 1)"
						+ " WHERE BuchungID = @id", new Parameter("id", ID));
					db.Commit();
				}
				catch
				{
					db.Rollback();
					throw;
				}
			}
		}
	}

	/// <summary>
	/// Datei > Dienste > DATEV Korrektur: die Belege und Buchungen, deren Kennzeichen "DATEV ausgelagert" nicht zu
	/// den ausgelagerten Bewegungsdaten passt; die abgehakten werden korrigiert.
	/// </summary>
	public class DatevKorrekturFormular : DiensteListe
	{
		private readonly DatevKorrektur korrektur;

		public DatevKorrekturFormular(User User)
			: base(User, "DATEV Korrektur", "Belege und Buchungen, deren Kennzeichen 'DATEV ausgelagert' nicht zu den ausgelagerten DATEV-Bewegungsdaten passt. Korrigieren setzt das Kennzeichen auf den Stand der Bewegungsdaten.",
				"Korrigieren", "Art", "ID", "Beleg / Buchung", "Gekennzeichnet", "Ausgelagert")
		{
			korrektur = new DatevKorrektur(User);
			Laden();
		}

		// Belege stehen mit ihrer ID in der Liste, Buchungen mit der negativen.
		protected override IEnumerable<object[]> Zeilen()
		{
			foreach (DatevAbweichung a in korrektur.Lesen())
				yield return new object[] { a.IstBeleg ? a.ID : -a.ID, a.IstBeleg ? "Beleg" : "Buchung", a.ID, a.Bezeichnung, a.Gekennzeichnet ? "ja" : "nein", a.Ausgelagert ? "ja" : "nein" };
		}

		protected override void Ausführen(IList<int> IDs)
		{
			foreach (int id in IDs)
				korrektur.Korrigieren(id > 0, Math.Abs(id));
		}
	}
}
