using System;
using System.Collections;
using BuchungModul;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.Steuerschlüssel;
using ReWeModul.Kassenbuch;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace ReWeModul.Buchung.Data
{
	/// <summary>
	/// The record members of the booking (ID, state, row lock) that the pieces of Standardbuchung use
	/// and none of them declares; after the older BuchungModul copy.
	/// </summary>
	public partial class Standardbuchung
	{
		public int ID
		{
			get { return BuchungID; }
		}

		public int Nummer
		{
			get { return nummer; }
		}

		public decimal Betrag
		{
			get { return betrag; }
			set { betrag = value; }
		}

		public decimal Kurs
		{
			get { return kurs; }
			set { kurs = value; }
		}

		/// <summary>Die Buchung ist nicht in der Währung des Mandanten.</summary>
		public bool IsFremdwährung => Währung != null && Währung.ID != user.Mandant.WährungID;

		public decimal Zahlbetrag
		{
			get { return zahlbetrag; }
			set { zahlbetrag = value; }
		}

		public decimal QStGewinnBetrag
		{
			get { return qStGewinnBetrag; }
			set { qStGewinnBetrag = value; }
		}

		public decimal QStMwStBetrag
		{
			get { return qStMwStBetrag; }
			set { qStMwStBetrag = value; }
		}

		public decimal QStGwStBetrag
		{
			get { return qStGwStBetrag; }
			set { qStGwStBetrag = value; }
		}

		public decimal QStGwStSteuersatz
		{
			get { return qStGwStSteuersatz; }
			set { qStGwStSteuersatz = value; }
		}

		public int UrBelegID
		{
			get { return urBelegID; }
			set { urBelegID = value; }
		}

		public int EUBuchungID
		{
			get { return euBuchungID; }
			set { euBuchungID = value; }
		}

		public int KassenbelegID
		{
			get { return kassenbelegID; }
			set { kassenbelegID = value; }
		}

		public int NachkommaStelle
		{
			get { return fibuParameter.NachkommaStelle; }
		}

		public bool IsNew { get { return isnew; } }
		public bool Modified { get { return modified; } }
		public bool Deleted { get { return deleted; } }

		public bool QueryEditmode()
		{
			try
			{
				// After the lock succeeds the record is reloaded, so editing starts from the
				// current database state.
				if (rowVersionInfo.QueryEditmode())
				{
					Load();
					return true;
				}
				return false;
			}
			catch (EditmodeFailedException mfe)
			{
				throw new ApplicationException(Sprachtools.Translate("Diese Buchung kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird.", mfe.User.VollName));
			}
		}

		public bool Editiermodus
		{
			get
			{
				if (rowVersionInfo != null)
				{
					return rowVersionInfo.Editiermodus;
				}
				// A new record without a locker counts as editable.
				return IsNew;
			}
		}

		public void LeaveEditmode()
		{
			if (rowVersionInfo != null)
			{
				rowVersionInfo.LeaveEditmode();
			}
		}

		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(user, "buchung", "BuchungID", ID);
		}
		/// <summary>Löschen einer Standardbuchung
		/// Aufruf durch BuchungsListe.BuchungLöschenMenuItem_Click</summary>
		public void Delete()
		{
			// The batch status is read fresh from the database instead of the loaded field, so a
			// session closed in the meantime is still refused.
			stapelKennzeichen = (StapelKennzeichenTyp)int.Parse(dbConn.gettext("select eStapelKennzeichen from Buchung where BuchungID=" + ID));
			if (stapelKennzeichen == StapelKennzeichenTyp.Geschlossen)
				throw new ApplicationException(Sprachtools.Translate("Die Sitzung ist bereits geschlossen!"));
			if (Deleted) throw new ApplicationException(Sprachtools.Translate("Die Buchung ist bereits gelöscht!"));

			// In the last month of the previous year or during a provisional year-end closing,
			// bookings that touch balance-carry-forward accounts cannot be deleted.
			if (AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr || AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
			{
				if (KontoSoll.Saldoübernahme || KontoHaben.Saldoübernahme)
					throw new ZephirIllegalOperationException(Sprachtools.Translate("Die Buchung Nr.{0} kann nicht gelöscht werden\nda sie im Vorjahr liegt!", nummer));
			}
			// Locks and reloads the record before anything is changed.
			QueryEditmode();

			try
			{
				dbConn.BeginTransaction();
				BuchungsvorgängeLöschen();

				// Only the origin decides which dependent records are removed.
				if (Herkunft == Herkunft.Ausgangsbeleg || Herkunft == Herkunft.SaldenvortragSK)
				{
					OffenePostenLöschen();
					// Ist die Buchung eine periodische Routine, dann muss der Eintrag in der wiederkehrenden Tabelle gelöscht werden
					if (PeriodischVerbuchen)
					{
						WiederkehrendeBuchungLöschen();
					}
				}
				if (Herkunft == Herkunft.Zahlung || Herkunft == Herkunft.ZahlungDirekt)
				{
					ZahlungLöschen();
				}
				if (Herkunft == Herkunft.Eingangsrechnung || Herkunft == Herkunft.Eingangsgutschrift)
				{
					OffenePostenLöschen();
				}

				// Der Ursprungsbeleg gilt wieder als unverbucht.
				if (urBelegID != 0)
				{
					IBeleg bl = new Beleg_aus_DB(urBelegID);
					try
					{
						bl.QueryEditmode();
						bl.Verbucht = false;
						bl.Save();
					}
					finally
					{
						bl.LeaveEditmode();
					}
				}
				// Der Kassenbeleg muss aber korrigiert werden (the booking row names it in KassenbelegID)
				if (kassenbelegID != 0)
				{
					Kassenbeleg kb = new Kassenbeleg(user, kassenbelegID);
					kb.Verbucht = false;
					kb.Save();
				}
				// a cash entry that names this booking in its own BuchungID no longer points at it
				dbConn.nonquery("UPDATE kassenbeleg SET BuchungID=0 WHERE BuchungID=@id", new Parameter("id", ID));

				dbConn.nonquery("delete from Buchung where BuchungID=" + ID);

				// Checked after the row is deleted but before the commit, so a mismatch rolls the
				// whole deletion back.
				if (!KonsistenzPrüfungOPSumme())
					throw new ZephirIllegalOperationException(KonsistenzWarnung_OPSumme);

				NummernAktualisieren();
				deleted = true;
				dbConn.Commit();
			}
			catch (Exception e)
			{
				aufteilen = false;
				dbConn.Rollback();
				LeaveEditmode();
				if (e is ZephirConstraintException)
					throw new ApplicationException(Sprachtools.Translate("Die Buchung Nr.{0} kann nicht gelöscht werden.\nEs sind bereits Folgebelege (Mahnung, Zahlung usw.) vorhanden!", nummer));
				if (e is EditmodeFailedException || e is ZephirIllegalOperationException)
					throw new ApplicationException(Sprachtools.Translate("Die Buchung Nr.{0} kann nicht gelöscht werden.\n{1}", nummer, e.Message));
				throw;
			}
		}

		/// <summary>Liest die Buchung mit ihrer Periode und Sitzung.</summary>
		private void Load()
		{
			using (IDataReaderEx result = dbConn.getResultReaderEx(
				"SELECT * FROM buchung bu, buchungsperiode p, sitzung si " +
				"WHERE si.SitzungID=bu.SitzungID AND p.PeriodeID=bu.PeriodeID AND bu.BuchungID=" + BuchungID))
			{
				if (!result.Read())
				{
					throw new ApplicationException(Sprachtools.Translate("Der Datensatz konnte nicht gefunden werden"));
				}
				BuchungText = result.GetString("aBuchungText");
				Herkunft = (Herkunft)result.GetInt32("eHerkunft");
				BuchungDatum = result.GetDateTime("dateaktDatum");
				Belegdatum = result.GetDateTime("dateBelegDatum");
				Belegnummer1 = result.GetString("aBelegnr1");
				UrsprungsBelegnummer1 = result.GetString("aUrsprungsBelegnr1");
				Belegnummer2 = result.GetNullsafeString("aBelegnr2");
				kontoHabenNr = result.GetInt32("KontoHaben");
				kontoSollNr = result.GetInt32("KontoSoll");
				kontoHabenID = result.GetNullsafeInt("KontoHabenID");
				kontoSollID = result.GetNullsafeInt("KontoSollID");
				kostenstelle = result.GetString("Kostenstelle");
				kostenträger = result.GetString("Kostentraeger");
				bearbeiterID = result.GetInt32("BearbeiterID");
				DatevSchl = result.GetInt32("DatevSteuerschluessel");
				betrag = result.GetDecimal("fpBetrag");
				SkontoBetrag = result.GetDecimal("fpSkonto");
				qStGewinnBetrag = result.GetNullsafeDecimal("fpBetragQStGewinn");
				qStMwStBetrag = result.GetNullsafeDecimal("fpBetragQStMwSt");
				qStGwStBetrag = result.GetNullsafeDecimal("fpBetragQStGwSt");
				sammelkontoEKID = result.GetNullsafeInt("SammelkontoEK");
				sammelkontoVKID = result.GetNullsafeInt("SammelkontoVK");
				Fakturahinweis = result.GetNullsafeString("aFakturaNotizen");
				OPBuchungID = result.GetNullsafeInt("OPBuchungID");
				ZahlungID = result.GetNullsafeInt("ZahlungID");
				euBuchungID = result.GetNullsafeInt("EUBuchungID");
				kassenbelegID = result.GetNullsafeInt("KassenbelegID");
				periodeID = result.GetInt32("PeriodeID");
				SitzungID = result.GetInt32("sitzungID");
				PeriodischVerbuchen = result.GetBoolean("bPeriodischVerbuchen");
				datevAktiv = result.GetBoolean("bDatevAktiv");
				BuchungID = result.GetInt32("BuchungID");
				kontoArtHaben = KontoArt.GetByID(result.GetInt32("eKontoArtHaben"));
				kontoArtSoll = KontoArt.GetByID(result.GetInt32("eKontoArtSoll"));
				stapelKennzeichen = (StapelKennzeichenTyp)result.GetInt32("eStapelKennzeichen");
				urBelegID = result.GetNullsafeInt("urBelegID");
				nummer = result.GetInt32("Nummer");
				kurs = result.GetDecimal("fpKurs");
				währungID = result.GetInt32("waehrungID");
				isFremdwährung = (währungID != WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.WährungID);
				for (int i = 0; i < stSchlIDs.Length; i++)
				{
					string index = (i + 1).ToString();
					// A key ID of -1 is turned into a null entry below.
					stSchlIDs[i] = DB_Connection.DBToInt(result.GetValue("SteuerschluesselID" + index));
					SteuerBetrag[i] = result.GetDecimal("fpSteuerBetrag" + index);
					Steuersatz[i] = result.GetDecimal("fpSteuersatz" + index);
					StSchlWert[i] = result.GetDecimal("fpStSchlWert" + index);
				}
				result.Close();
			}
			// Key objects are built after the reader is closed, since each one loads its own data.
			for (int j = 0; j < stSchlIDs.Length; j++)
			{
				stSchl[j] = (stSchlIDs[j] == -1) ? null : new Steuerschlüssel(user, stSchlIDs[j]);
			}
		}

		public void BuchungsvorgängeLöschen()
		{
			// Every line posts its correcting entries. Cost-centre entries are reversed except
			// for carry-forwards and payments. Löschen then runs once, on the last line.
			aktBuchVorgang = null;
			IList buchungIDs = dbConn.getSingleColumn("select BUCHUNGVORGANGID from Buchungsvorgang where BuchungID=" + ID);
			foreach (string buchvorgID in buchungIDs)
			{
				aktBuchVorgang = new Buchungsvorgang(user, int.Parse(buchvorgID));
				aktBuchVorgang.KorrekturKontenErstellen(this);
				if (Herkunft != Herkunft.SaldenvortragSK && Herkunft != Herkunft.Zahlung)
				{
					aktBuchVorgang.KSTBuchenLöschen(aktPeriode);
				}
			}
			if (aktBuchVorgang != null)
			{
				aktBuchVorgang.Löschen(this);
			}
		}

		public static string KonsistenzWarnung_Summe
		{
			get { return "Die Buchung ist inkonsistent.\nDie Summe der Soll-Buchungen entspricht nicht derjenigen der Haben-Buchungen!\nEs wird dringend empfohlen,\nden Vorgang abzubrechen und sich mit dem Systemverwalter in Verbindung zu setzen."; }
		}

		public static string KonsistenzWarnung_OPSumme
		{
			get { return "Die Gesamtsumme der Offenen Posten entspricht nicht dem Saldo!\n"; }
		}
	}
}
