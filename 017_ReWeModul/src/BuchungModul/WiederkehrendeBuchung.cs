/*
 * Stores and deletes the template of a periodically recurring booking taken from a
 * Standardbuchung. A new instance copies the booking's accounts, amount, dates, texts and three
 * slots of tax key, rate and amount into one WiederkehrendeBuchung row, and keeps the returned row
 * ID in ID. For split bookings it then adds one WKSachkonto row for each Hilfskonto in the list
 * given to the constructor. Save writes only once, because afterwards isnew is false. Löschen
 * starts from the originating booking's ID, reads the recurring row to learn whether split rows
 * exist, and removes those rows and the recurring row in one transaction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using FormularModul;
using BuchungModul;

namespace BuchungModul
{
    public class WiederkehrendeBuchung
    {
        private User user;
        private DB_Connection dbConn;
        /// <summary>
        /// True until Save has inserted the row; both Save and AufgeteilteKontenSpeichern check it.
        /// </summary>
        private bool isnew;

        public DateTime Anfang;
        private Standardbuchung aktBuchung;
        /// <summary>
        /// Set by the caller before Save and written unchanged as bSollBesteuerung.
        /// </summary>
        public bool SollBesteuerung;
        /// <summary>
        /// Payment-terms ID set by the caller and stored unchanged as zahlungsbedingungID.
        /// </summary>
        public int wdhZahlbedingungID;
        /// <summary>
        /// Split lines of the booking, each expected to be a Hilfskonto; read only when
        /// aktBuchung.Aufteilen is true.
        /// </summary>
        private IList Konten;
        /// <summary>
        /// Database ID of the recurring row; it stays 0 until Save or the ID setter assigns it.
        /// </summary>
        private int id;


        /// <summary>
        /// Konstruktor für Periodisch wiederkehrende Buchungen
        /// </summary>
        public WiederkehrendeBuchung(User user, Standardbuchung aktBuchung, IList Konten)
        {            
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            this.aktBuchung = aktBuchung;
            this.isnew = true;
            this.Konten = Konten; 
        }

        public bool IsNew
        {
            get
            {
                return this.isnew;
            }
        }


        public int ID
        {
            get { return id; }
            set { id = value; }
        }



        public void Save()
        {
            try
            {
                if (this.isnew)
                {
                    // InsertValues_ID returns the new row's ID, and the split lines use that ID as
                    // WKBuchungID, so it must be stored before they are written. Both the
                    // current-date and start-date values come from the database connection's
                    // clock, the first cut to its date part. Each of the three tax arrays must
                    // hold at least three entries.
                    this.id = this.dbConn.InsertValues_ID("WiederkehrendeBuchung",
                         new Parameter("UrsprungBuchungID", aktBuchung.ID),
                        new Parameter("KontoSoll", aktBuchung.KontoSoll.KontoNr),
                        new Parameter("eKontoArtSoll", aktBuchung.KontoSoll.KontoArt),                        
                        new Parameter("KontoHaben", aktBuchung.KontoHaben.KontoNr),
                        new Parameter("eKontoArtHaben", aktBuchung.KontoHaben.KontoArt),
                        new Parameter("fpBetrag", aktBuchung.Betrag),
                        new Parameter("dateaktDatum", user.Datenbankverbindung.GetDate().Date),
                        new Parameter("dateBelegDatum", aktBuchung.Belegdatum),
                        new Parameter("aBuchungText", aktBuchung.BuchungText),
                        new Parameter("eHerkunft", aktBuchung.Herkunft),
                        new Parameter("aBelegNr1", aktBuchung.Belegnummer1),
                        new Parameter("aBelegNr2", aktBuchung.Belegnummer2),
                        new Parameter("bSollBesteuerung", SollBesteuerung),
                        new Parameter("baufgeteilt", aktBuchung.Aufteilen),
                        new Parameter("zahlungsbedingungID", wdhZahlbedingungID),
                        new Parameter("dateAnfang", user.Datenbankverbindung.GetDate()),
                        new Parameter("dateEnde", aktBuchung.DatumletzteBuchung),
                        new Parameter("bOhneEnde", aktBuchung.OhneEndZeitpunkt),
                        new Parameter("eStapelKennzeichen ", StapelKennzeichenTyp.Gebucht),
                        new Parameter("SteuerschluesselID1", aktBuchung.Steuerschlüssel[0]),
                        new Parameter("SteuerschluesselID2", aktBuchung.Steuerschlüssel[1]),
                        new Parameter("SteuerschluesselID3", aktBuchung.Steuerschlüssel[2]),
                        new Parameter("fpSteuersatz1", aktBuchung.Steuersatz[0]),
                        new Parameter("fpSteuersatz2", aktBuchung.Steuersatz[1]),
                        new Parameter("fpSteuersatz3", aktBuchung.Steuersatz[2]),
                        new Parameter("fpSteuerBetrag1", aktBuchung.SteuerBetrag[0]),
                        new Parameter("fpSteuerBetrag2", aktBuchung.SteuerBetrag[1]),
                        new Parameter("fpSteuerBetrag3", aktBuchung.SteuerBetrag[2]),
                        new Parameter("AnzahlWiederholung", aktBuchung.AnzWiederholungen)
                        );
                    if (aktBuchung.Aufteilen == true)
                    {
                        this.AufgeteilteKontenSpeichern();
                    }

                    // Cleared only after the split lines are saved, because
                    // AufgeteilteKontenSpeichern refuses to run once isnew is false.
                    isnew = false;

                    
                }
            }
            catch (ApplicationException ex)
            {
                // Only ApplicationException is caught here; it is rethrown with the same message
                // and the original kept as the inner exception.
                dbConn.Rollback();
                throw new ApplicationException(ex.Message, ex);
            }
        }

        private void AufgeteilteKontenSpeichern()
        {
            // Only a first save is handled; for an already stored record the else branch throws.
            if(isnew == true)
            {
                int kostenstellenID;
                int kostenträgerID;

                foreach (Hilfskonto dataRow in Konten)
                {
                    // A missing Kostenstelle or Kostenträger becomes -1 before
                    // DB_Connection.IntToDB converts it for the insert.
                    kostenstellenID = dataRow.Kostenstelle != null ? dataRow.Kostenstelle.ID : -1;
                    kostenträgerID = dataRow.Kostenträger != null ? dataRow.Kostenträger.ID : -1;
                    dbConn.InsertValues_ID("WKSachkonto",
                        new Parameter("WKBuchungID", this.ID),
                        new Parameter("SachKontoId", dataRow.Konto.KontoNr),
                        new Parameter("KostenstelleID", DB_Connection.IntToDB(kostenstellenID)),
                        new Parameter("KostentraegerID", DB_Connection.IntToDB(kostenträgerID)),
                        new Parameter("SteuerschluesselID", dataRow.Steuerschlüssel.ID),
                        new Parameter("fpBetrag", dataRow.Betrag)
                        );
                }
            }
            else
            {
                throw new ApplicationException(Sprachtools.Translate("Update bzw. Ändern muss noch implementiert werden!"));
            }

        }

        /// <summary>
        /// Static so it can run with only the originating booking; it uses the connection of
        /// User.Current instead of an instance's user.
        /// </summary>
        public static void Löschen(Standardbuchung aktBuchung)
        {
            bool Aufgeteilt;
            int WdhID;

            DB_Connection dbConn = User.Current.Datenbankverbindung;
            try
            {
                // Only the first row matching the booking ID is read; if there is none, an
                // ApplicationException is thrown before any transaction starts.
                using (IDataReaderEx reader = dbConn.getResultReaderEx("select * from WiederkehrendeBuchung where UrsprungBuchungID = " + aktBuchung.ID))
                {
                    if (!reader.Read())
                    {
                        throw new ApplicationException(Sprachtools.Translate("Keine wiederkehrenden Buchungen vorhanden"));
                    }
                    else
                    {
                        Aufgeteilt = reader.GetBoolean("bAufgeteilt");
                        WdhID = reader.GetInt32("ID");
                    }
                }

                // The reader is closed before the transaction begins, and the deletes below are
                // committed together.
                dbConn.BeginTransaction();

                // WKSachkonto rows exist only for split bookings and are keyed by the recurring
                // row's ID, not by the booking ID, so they are removed first.
                if (Aufgeteilt)
                {
                    dbConn.nonquery("delete from WKSachkonto where WKBuchungID =" + WdhID);
                }
                dbConn.nonquery("delete from WiederkehrendeBuchung where UrsprungBuchungID = " + aktBuchung.ID);

                dbConn.Commit();
            }
            catch (System.Exception ex)
            {
                // Any failure, including the not-found case, triggers a rollback and is rethrown
                // as an ApplicationException with the original exception formatted into the
                // translated message.
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Löschen der periodisch wiederkehrenden Buchung nicht erfolgreich!{0}", ex));
            }
        }
    }
}
