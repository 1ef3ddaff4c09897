/*
 * Carries balances forward into a new fiscal year as one database transaction. It closes the prior
 * year, opens a session and posts one carry-forward entry per business partner and open-item G/L
 * account. It then posts one entry per G/L account flagged for balance transfer. Every posting is
 * checked right after it is booked. Any exception rolls back all work and is rethrown, so callers
 * see either all postings or none.
 */
namespace ReWeModul.Buchung.Data
{
	using DatabaseLibrary;
	using DatabaseLibrary.Base;
	using FiBuModul.Base;
	using FiBuModul.Buchungsperiode;
	using FiBuModul.FiBuEinrichtung;
	using FiBuModul.Sachkonto;
	using FiBuModul.Steuerschlüssel;
	using ReWeModul.Sitzung;
	using System;
	using System.Data;
	using System.Data.Odbc;
	using WindowsControlLibrary.Base;
	using WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary.Globalization;
	using WindowsControlLibrary.Interfaces;
	using WindowsControlLibrary.Logging;

	public partial class Standardbuchung : ILockableDatensatz, IStandardbuchung
	{
		/// <summary>
		/// Returns true only after the commit; otherwise it throws. All writes go through
		/// user.Datenbankverbindung, so every nested save is expected to use this same transaction.
		/// </summary>
		public static bool VortragsBuchung(User user, BuchungPeriode aktPeriode, FiBuParameter fibuParameter)
		{
			DB_Connection dbConn = user.Datenbankverbindung;
			try
			{
				dbConn.BeginTransaction();
				aktPeriode.VorlJahresAbschluss(fibuParameter);

				// The session is saved before any posting, because each posting stores s.ID and
				// s.AktPeriode.
				Sitzung s = new Sitzung(user);
				s.QueryEditmode();
				s.Bezeichnung = Sprachtools.Translate("Vortragsbuchung");
				s.Save();
				s.LeaveEditmode();
				// saldenvorträge der Geschäftspartner
				String SelectStatement = @"SELECT DISTINCT op.KundenID,sk.sachkontoid FROM offene_posten op LEFT JOIN sachkonto sk ON sk.SachkontoID=op.SachKontoID WHERE op.eStatus<>" + 0 + " ORDER BY op.eKontoArt,op.kundenid,op.dateBelegDatum";
				// Konsistenzprüfung counts the postings made so far for the current partner,
				// starting at 1. idealKonsistenzStandard holds that partner's ID, with -1 meaning
				// no partner yet. idealKonsistenzpriÜfung holds how many distinct accounts the
				// partner has.
				int Konsistenzprüfung = 1;
				int idealKonsistenzStandard = -1;
				int idealKonsistenzpriÜfung = 0;
				using (IDataReaderEx reader = dbConn.getResultReaderEx(SelectStatement, new Parameter[] { /* no parameter values defined */ }))
				{
					while (reader.Read())
					{
						WaWi.Geschäftspartner.Geschäftspartner aktGp = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(reader.GetInt32(@"KundenID"));
						IKontoInterface aktSachKonto = new SachKonto(reader.GetInt32(@"sachkontoid"));

						// The counters reset whenever the partner ID changes, so rows of one
						// partner are expected to arrive one after another.
						if (idealKonsistenzStandard != aktGp.ID)
						{
							idealKonsistenzStandard = aktGp.ID;
							idealKonsistenzpriÜfung = 0;
							Konsistenzprüfung = 1;
						}
						// The account count is queried only at a partner's first posting. Example:
						// a partner with 3 accounts gets count 3, and the open-item sum check runs
						// only on its third posting, after all its accounts are booked.
						if (Konsistenzprüfung == 1)
						{
							idealKonsistenzpriÜfung = Convert.ToInt32(dbConn.getScalar(@" SELECT COUNT(*) FROM (SELECT DISTINCT SachkontoID FROM offene_posten op WHERE op.eStatus<> " + 0 + " AND op.KundenID=" + idealKonsistenzStandard + ") AS Y"));
						}

						// Saldenvortrag für jedes Sachkunto des Kunden
						foreach (object val in dbConn.getSingleColumn_Raw(@"SELECT IFNULL(SUM(fpRestbetragHaben-fpRestbetragSoll),0.0) FROM offene_posten op WHERE eStatus <> 0 AND KundenID = "+ aktGp.ID + " AND op.Sachkontoid = " + aktSachKonto.ID + "", new Parameter[] { /* no parameter values defined */ }))
						{
							Standardbuchung aktBuchung = new Standardbuchung(user);
							aktBuchung.AktPeriode = s.AktPeriode;
							aktBuchung.SitzungID = s.ID;
							decimal aktSaldo = Convert.ToDecimal(val);
							aktBuchung.Betrag = Math.Abs(aktSaldo);
							// Example for a customer: remaining Soll 500 and Haben 200 give a
							// balance of -300. That posts 300 with the customer account on the
							// debit side. A balance of exactly 0 falls to the else branch in both
							// partner cases.
							if (aktGp.Typ == GeschäftspartnerTyp.Kunde)
							{
								if (aktSaldo < 0)
								{
									aktBuchung.KontoSoll = aktGp.PersonKonto;
									aktBuchung.KontoHaben = aktBuchung.fibuParameter.SaldenvortragKukonto;
								}
								else
								{
									aktBuchung.KontoSoll = aktBuchung.fibuParameter.SaldenvortragKukonto;
									aktBuchung.KontoHaben = aktGp.PersonKonto;
								}
							}
							else
							{
								if (aktSaldo > 0)
								{
									aktBuchung.KontoSoll = aktBuchung.fibuParameter.SaldenvortragLikonto;
									aktBuchung.KontoHaben = aktGp.PersonKonto;
								}
								else
								{
									aktBuchung.KontoSoll = aktGp.PersonKonto;
									aktBuchung.KontoHaben = aktBuchung.fibuParameter.SaldenvortragLikonto;
								}
							}
							// The open-item G/L account becomes the posting's collective account.
							aktBuchung.Sammelkonto = aktSachKonto;
							aktBuchung.AktStSchl = FiBuModul.Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(user, FiBuModul.Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer);
							// While the database year is not later than the closing year, the date
							// comes from Datumholen for the following year; otherwise today's
							// database date is used. Example: with a year ending in Y, a run in
							// year Y uses Datumholen(Y+1), while a run in Y+2 uses today.
							aktBuchung.BuchungDatum = (user.Datenbankverbindung.GetDate().Year < fibuParameter.DateEndeJahr.Year + 1) ? aktBuchung.Datumholen(fibuParameter.DateEndeJahr.Year + 1) : user.Datenbankverbindung.GetDate();
							aktBuchung.Belegdatum = (user.Datenbankverbindung.GetDate().Year < fibuParameter.DateEndeJahr.Year + 1) ? aktBuchung.Datumholen(fibuParameter.DateEndeJahr.Year + 1) : user.Datenbankverbindung.GetDate();
							aktBuchung.BuchungText = Sprachtools.Translate("Vortragsbuchung");
							aktBuchung.VortragBuchung = true;
							aktBuchung.Herkunft = Herkunft.WeiterleitungAkonto;
							aktBuchung.UrBelegID = -1;
							aktBuchung.Belegnummer1 = Sprachtools.Translate("SV ") + aktGp.PersonKonto.KontoNr;
							aktBuchung.Belegnummer2 = "";
							// Verbuchen runs before BuchungsvorgängeBuchen, and the checks below
							// run only after both.
							aktBuchung.BuchungVerbuchen();
							aktBuchung.BuchungsvorgängeBuchen();

							// A failing check throws, which lands in the catch and rolls back
							// every posting of this run.
							if (!aktBuchung.KonsistenzPrüfungSumme())
							{
								throw new ZephirIllegalOperationException(KonsistenzWarnung_Summe);
							}
							if (Konsistenzprüfung == idealKonsistenzpriÜfung && !aktBuchung.KonsistenzPrüfungOPSumme())
							{
								throw new ZephirIllegalOperationException(KonsistenzWarnung_OPSumme);
							}
							Konsistenzprüfung++;
						}
					}
				}

				//saldenvortrag der Sachkonten
				foreach (object val in dbConn.getSingleColumn_Raw(@"SELECT DISTINCT SachkontoID FROM sachkonto WHERE SKRNummer=" + FiBuParameter.GetFibuParameter().SKR.ID + " AND bSaldouebernahme=1", new Parameter[] { /* no parameter values defined */ }))
				{
					IKontoInterface aktKonto = KontoFactory.CreateKonto(user, Convert.ToInt32(val), KontoArt.Sachkonto);
					Standardbuchung aktBuchung = new Standardbuchung(user);
					aktBuchung.aktPeriode = s.AktPeriode;
					aktBuchung.SitzungID = s.ID;
					aktBuchung.Betrag = Math.Abs(aktKonto.SaldoVorJahr);
					// Zero balances, the receivables and payables accounts and collective accounts
					// get no posting of their own.
					if (aktBuchung.Betrag == 0 || aktKonto == aktBuchung.fibuParameter.Forderungenkonto || aktKonto == aktBuchung.fibuParameter.Verbindlichkeitenkonto || aktKonto.Funktion.ID == KontoFunktion.Sammelkonto.ID)
						continue;
					// A negative prior-year balance puts the account itself on the debit side.
					if (aktKonto.SaldoVorJahr < 0)
					{
						aktBuchung.KontoSoll = aktKonto;
						aktBuchung.KontoHaben = aktBuchung.fibuParameter.SaldenvortragSKkonto;
					}
					else
					{
						aktBuchung.KontoSoll = aktBuchung.fibuParameter.SaldenvortragSKkonto;
						aktBuchung.KontoHaben = aktKonto;
					}
					aktBuchung.AktStSchl = FiBuModul.Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(user, FiBuModul.Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer);
					aktBuchung.BuchungDatum = (user.Datenbankverbindung.GetDate().Year < fibuParameter.DateEndeJahr.Year + 1) ? aktBuchung.Datumholen(fibuParameter.DateEndeJahr.Year + 1) : user.Datenbankverbindung.GetDate();
					aktBuchung.Belegdatum = (user.Datenbankverbindung.GetDate().Year < fibuParameter.DateEndeJahr.Year + 1) ? aktBuchung.Datumholen(fibuParameter.DateEndeJahr.Year + 1) : user.Datenbankverbindung.GetDate();
					aktBuchung.BuchungText = Sprachtools.Translate("Vortragsbuchung");
					aktBuchung.VortragBuchung = true;
					aktBuchung.Herkunft = Herkunft.WeiterleitungAkonto;
					aktBuchung.UrBelegID = -1;
					aktBuchung.Belegnummer1 = Sprachtools.Translate("SV ") + aktKonto.KontoNr;
					aktBuchung.Belegnummer2 = "";
					aktBuchung.BuchungVerbuchen();
					aktBuchung.BuchungsvorgängeBuchen();
					// G/L postings get only the sum check, never the open-item check.
					if (!aktBuchung.KonsistenzPrüfungSumme())
					{
						throw new ZephirIllegalOperationException(KonsistenzWarnung_Summe);
					}
				}
				// The session is ended inside the transaction, before the commit.
				Sitzung.SitzungBeenden(user, s);
				dbConn.Commit();
				return true;
			}
			catch (Exception vortragExc)
			{
				// Rollback undoes everything written on this connection since BeginTransaction,
				// including the year closing and the session.
				dbConn.Rollback();
				throw vortragExc;
			}
		}
	}
}
