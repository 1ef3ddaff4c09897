/*
 * Stores and removes recurring-booking templates derived from a Standardbuchung. Save inserts one
 * header row with the booking's accounts, amount, texts, three tax slots and repetition data. For
 * split bookings it then adds one WKSachkonto row per Hilfskonto, linked by the new header ID.
 * Save writes only while the object is new. Löschen removes a template by its original booking ID,
 * with child rows first, inside its own transaction.
 */
namespace ReWeModul.Buchung.Data
{
	using DatabaseLibrary;
	using FiBuModul.Base;
	using System;
	using System.Collections;
	using WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary.Globalization;

	public class WiederkehrendeBuchung
	{
		private const string TABLENAME_WIEDERKEHRENDEBUCHUNG = @"WiederkehrendeBuchung";
		private const string TABLENAME_WIEDERKEHRENDEBUCHUNGKONTEN = @"WKSachkonto";

		private User user = null;
		private DB_Connection dbConn;

		//Kontoliste für die aufgeteilten Buchungspositionen.
		private IList Konten;

		/// <summary>
		/// Save does not write this field; dateAnfang is taken from the database clock instead.
		/// </summary>
		public DateTime Anfang = DateTime.Now;
		private Standardbuchung aktBuchung;
		private bool isnew;

		public bool SollBesteuerung = false;

		/// <summary>
		/// Konten is read only when AktBuchung.Aufteilen is true, and its elements must be
		/// Hilfskonto instances, or the foreach cast throws.
		/// </summary>
		public WiederkehrendeBuchung(User User, Standardbuchung AktBuchung, IList Konten)
		{
			user = User;
			dbConn = user.Datenbankverbindung;
			aktBuchung = AktBuchung;
			isnew = true;
			this.Konten = Konten;
		}

		private int id;
		/// <summary>
		/// Written as zahlungsbedingungID and left at 0 unless set before Save.
		/// </summary>
		public int wdhZahlbedingungID;
		/// <summary>
		/// Save overwrites this with the generated header key.
		/// </summary>
		public int ID
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}
		public bool IsNew
		{
			get
			{
				return isnew;
			}
		}
		/// <summary>
		/// Runs only after the header insert, because ID supplies WKBuchungID. A missing cost
		/// centre or cost unit is passed as -1 to IntToDB.
		/// </summary>
		private void AufgeteilteKontenSpeichern()
		{
			if (isnew)
			{
				foreach (Hilfskonto konto in Konten)
				{
					int kstid = konto.Kostenstelle != null ? konto.Kostenstelle.ID : -1;
					int ktrid = konto.Kostenträger != null ? konto.Kostenträger.ID : -1;
					dbConn.InsertValues_ID(TABLENAME_WIEDERKEHRENDEBUCHUNGKONTEN,
						new Parameter("WKBuchungID", ID),
						new Parameter("SachKontoId", konto.Konto.ID),
						new Parameter("KostenstelleID", DB_Connection.IntToDB(kstid)),
						new Parameter("KostentraegerID", DB_Connection.IntToDB(ktrid)),
						new Parameter("SteuerschluesselID", konto.Steuerschlüssel.ID),
						new Parameter("fpBetrag", konto.Betrag));
				}
			}
			else
			{
				throw new ApplicationException(Sprachtools.Translate("Update bzw. Ändern muss noch implementiert werden!"));
			}
		}

		/// <summary>
		/// Once the object is no longer new, calling Save does nothing. Only an
		/// ApplicationException triggers the rollback, and it is rethrown with the original as
		/// inner exception.
		/// </summary>
		public void Save()
		{
			try
			{
				if (isnew)
				{
					// dateaktDatum stores only the date part of the database time, while
					// dateAnfang stores the full timestamp. Steuerschlüssel, Steuersatz and
					// SteuerBetrag must each hold at least three entries.
					id = dbConn.InsertValues_ID(TABLENAME_WIEDERKEHRENDEBUCHUNG,
						new Parameter("UrsprungBuchungID", aktBuchung.ID),
						new Parameter("KontoSoll", aktBuchung.KontoSoll.KontoNr),
						new Parameter("KontoSollID", DB_Connection.NullsafeInt(aktBuchung.KontoSoll.ID)),
						new Parameter("eKontoArtSoll", aktBuchung.KontoSoll.KontoArt),
						new Parameter("KontoHaben", aktBuchung.KontoHaben.KontoNr),
						new Parameter("KontoHabenID", DB_Connection.NullsafeInt(aktBuchung.KontoHaben.ID)),
						new Parameter("eKontoArtHaben", aktBuchung.KontoHaben.KontoArt),
						new Parameter("fpBetrag", aktBuchung.Betrag),
						new Parameter("dateaktDatum", user.Datenbankverbindung.GetDate().Date),
						new Parameter("dateBelegDatum", aktBuchung.Belegdatum),
						new Parameter("aBuchungText", aktBuchung.BuchungText),
						new Parameter("eHerkunft", aktBuchung.Herkunft),
						new Parameter("aBelegNr1", aktBuchung.Belegnummer1),
						new Parameter("aBelegNr2", aktBuchung.Belegnummer2),
						new Parameter("bSollBesteuerung", this.SollBesteuerung),
						new Parameter("baufgeteilt", aktBuchung.Aufteilen),
						new Parameter("zahlungsbedingungID", this.wdhZahlbedingungID),
						new Parameter("dateAnfang", user.Datenbankverbindung.GetDate()),
						new Parameter("dateEnde", aktBuchung.DatumletzteBuchung),
						new Parameter("bOhneEnde", aktBuchung.OhneEndZeitpunkt),
						new Parameter("eStapelKennzeichen ", StapelKennzeichenTyp.NichtVerarbeiten),
						new Parameter("SteuerschluesselID1", aktBuchung.Steuerschlüssel[0]),
						new Parameter("SteuerschluesselID2", aktBuchung.Steuerschlüssel[1]),
						new Parameter("SteuerschluesselID3", aktBuchung.Steuerschlüssel[2]),
						new Parameter("fpSteuersatz1", aktBuchung.Steuersatz[0]),
						new Parameter("fpSteuersatz2", aktBuchung.Steuersatz[1]),
						new Parameter("fpSteuersatz3", aktBuchung.Steuersatz[2]),
						new Parameter("fpSteuerBetrag1", aktBuchung.SteuerBetrag[0]),
						new Parameter("fpSteuerBetrag2", aktBuchung.SteuerBetrag[1]),
						new Parameter("fpSteuerBetrag3", aktBuchung.SteuerBetrag[2]),
						new Parameter("AnzahlWiederholung", aktBuchung.AnzWiederholungen));

					if (aktBuchung.Aufteilen)
					{
						AufgeteilteKontenSpeichern();
					}
					// Set only after the header and any split rows are written, so an exception
					// leaves the object new.
					isnew = false;
				}
			}
			catch (ApplicationException exc)
			{
				dbConn.Rollback();
				throw new ApplicationException(exc.Message, exc);
			}
		}

		/// <summary>
		/// Löscht periodisch wiederkehrende Buchungen.
		/// </summary>
		/// <param name="AktBuchung">Die ursprüngliche Buchung.</param>
		public static void Löschen(Standardbuchung AktBuchung)
		{
			bool aufgeteilt;
			int wkID;

			DB_Connection dbConn = User.Current.Datenbankverbindung;
			try
			{
				using (IDataReaderEx reader = dbConn.getResultReaderEx(@"select * from " + TABLENAME_WIEDERKEHRENDEBUCHUNG + " where UrsprungBuchungID = " + AktBuchung.ID, new Parameter[] { /* no parameter values defined */ }))
				{
					if (!reader.Read())
					{
						throw new ApplicationException(Sprachtools.Translate("Keine wiederkehrenden Buchungen vorhanden"));
					}
					aufgeteilt = reader.GetBoolean("bAufgeteilt");
					wkID = reader.GetInt32("ID");
				}

				dbConn.BeginTransaction();

				// Split-account rows are deleted only for the ID read above. The header delete
				// that follows removes every row with this original booking ID.
				if (aufgeteilt)
				{
					dbConn.nonquery(@"delete from " + TABLENAME_WIEDERKEHRENDEBUCHUNGKONTEN + " where WKBuchungID =" + wkID, new Parameter[] { /* no parameter values defined */ });
				}

				dbConn.nonquery(@"delete from " + TABLENAME_WIEDERKEHRENDEBUCHUNG + " where UrsprungBuchungID = " + AktBuchung.ID, new Parameter[] { /* no parameter values defined */ });

				dbConn.Commit();
			}
			catch (Exception exc)
			{
				dbConn.Rollback();
				// Every failure, including the no-template case, is rethrown as an
				// ApplicationException with the translated message formatted with the caught
				// exception.
				throw new ApplicationException(Sprachtools.Translate("Löschen der periodisch wiederkehrenden Buchung nicht erfolgreich!{0}", exc));
			}
		}
	}
}
