/*
 * Creates, loads and saves one row of the PVortragsdaten table, which holds the two decimal values
 * fpstundenvortrag and fpurlaubsvortrag for either an employee (Personal) or a Leiharbeiter. The
 * one-argument constructors insert a new row inside a transaction. The two-argument constructors
 * read an existing row by person or Leiharbeiter ID. Both kinds set the connection and
 * VortragsdatenID that Save later uses in its WHERE clause. The static helpers work without an
 * instance, querying through User.Current's connection, and return zero when the relevant closing
 * ID is set.
 */
using DatabaseLibrary;
using PersonalModul.Leiharbeiter;
using System;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace PersonalModul.Arbeitszeiterfassung
{
    /// <summary>
    /// An instance is always tied to exactly one owner: either personal with PersID, or
    /// leiharbeiter with LeihArbID; the other owner field stays null and the other ID stays 0.
    /// </summary>
    public class Vortragsdaten
    {
        private Personal personal;
        private PersonalModul.Leiharbeiter.Leiharbeiter leiharbeiter;
        private User user;
        /// <summary>
        /// Taken from the owner's user in every constructor; Save relies on it, so every instance
        /// has a usable connection.
        /// </summary>
        private DB_Connection dbConn;
        public int PersID;
        public int LeihArbID;
        /// <summary>
        /// Primary key of the row, assigned by the constructors and used by Save to target the
        /// update.
        /// </summary>
        private int VortragsdatenID;
        /// <summary>
        /// Public and written back by Save together with stundenvortrag, so changing either field
        /// and calling Save persists it.
        /// </summary>
        public decimal urlausbvortrag = 0.0m;
        public decimal stundenvortrag = 0.0m;


        /// <summary>
        /// gibt die VortragsdatenID zurück
        /// </summary>
        public int ID
        {
            get
            {
                return VortragsdatenID;
            }
        }
        /// <summary>
        /// Neuerstellung für Mitarbeiter
        /// </summary>
        public Vortragsdaten(Personal pers)
        {
            personal = pers;
            PersID = personal.ID;
            user = personal.user;
            dbConn = user.Datenbankverbindung;
            try
            {
                dbConn.BeginTransaction();
                // The ID is fetched inside the same transaction as the insert, so the reserved ID
                // and the new row are committed or rolled back together.
                VortragsdatenID = dbConn.NextAvailableID("PVortragsdaten", "PVortragsdatenID");
                // Only the key and the owner link are written; Persid carries the employee and
                // LeihArbID is null, the reverse of the Leiharbeiter constructor.
                dbConn.InsertValues("PVortragsdaten", new Parameter[]{
                    new Parameter("PVortragsdatenID", VortragsdatenID),
                    new Parameter("Persid", PersID),
                    new Parameter("LeihArbID", null)});
                dbConn.Commit();
            }
            catch (Exception e)
            {
                // A failed insert is reported, rolled back and rethrown, so no object is returned
                // whose VortragsdatenID points to a row that was never committed.
                ZephirEvents.Notification(e, Sprachtools.Translate("Fehler beim Erstellen"));
                dbConn.Rollback();
                throw;
            }
        }
        /// <summary>
        /// Neuerstellung für Leiharbeiter
        /// </summary>
        public Vortragsdaten(PersonalModul.Leiharbeiter.Leiharbeiter leih)
        {
            leiharbeiter = leih;
            LeihArbID = leiharbeiter.ID;
            user = leiharbeiter.user;
            dbConn = user.Datenbankverbindung;
            try
            {
                dbConn.BeginTransaction();
                VortragsdatenID = dbConn.NextAvailableID("PVortragsdaten", "PVortragsdatenID");
                dbConn.InsertValues("PVortragsdaten", new Parameter[]{
                    new Parameter("PVortragsdatenID", VortragsdatenID),
                    new Parameter("Persid",null),
                    new Parameter("LeihArbID", LeihArbID)});
                dbConn.Commit();
            }
            catch (Exception e)
            {
                ZephirEvents.Notification(e, Sprachtools.Translate("Fehler beim Erstellen"));
                dbConn.Rollback();
                throw;
            }
        }



        /// <summary>
        /// Lade die Vortragsdaten für angegebenen Personal.
        /// </summary>
        public Vortragsdaten(Personal pers, int ID)
        {
            personal = pers;
            // PersID comes from the ID argument, not from pers.ID; for example, ID 42 produces the
            // query "select * from PVortragsdaten where persid=42".
            PersID = ID;
            user = personal.user;
            dbConn = user.Datenbankverbindung;
            try
            {
                using (IDataReaderEx reader = dbConn.getResultReaderEx("select * from PVortragsdaten where persid="+PersID.ToString()))
                {
                    
                    // Only the first matching row is read; no row at all raises an exception,
                    // which the catch below replaces with the general load error.
                    if (!reader.Read())
                    {
                        throw new System.ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
                    }
                    VortragsdatenID = DB_Connection.DBToInt(reader["PVortragsdatenID"]);
                    PersID = DB_Connection.DBToInt(reader["PersID"]);
                    // Direct casts to decimal throw if the column holds DBNull, which also ends in
                    // the load error from the catch.
                    stundenvortrag = (decimal)reader["fpstundenvortrag"];
                    urlausbvortrag = (decimal)reader["fpurlaubsvortrag"];
                }
            }
            catch (Exception)
            {
                // The message shows VortragsdatenID as far as it was set, which is 0 if the
                // failure came before the key was read.
                throw new System.ApplicationException(Sprachtools.Translate("Fehler beim Laden der Vortragsdaten #{0} aufgetreten.", VortragsdatenID));
            }
        }
        /// <summary>
        /// Lade die Vortragsdaten für angegebenen Leiharbeiter.
        /// </summary>
        public Vortragsdaten(PersonalModul.Leiharbeiter.Leiharbeiter leih, int ID)
        {
            leiharbeiter = leih;
            // As in the employee loader, the lookup key is the ID argument and is overwritten by
            // the stored LeihArbID once the row is read.
            LeihArbID = ID;
            user = leiharbeiter.user;
            dbConn = user.Datenbankverbindung;
            try
            {
                using (IDataReaderEx reader = dbConn.getResultReaderEx("select * from PVortragsdaten where leiharbID=" + LeihArbID.ToString()))
                {

                    if (!reader.Read())
                    {
                        throw new System.ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
                    }
                    VortragsdatenID = DB_Connection.DBToInt(reader["PVortragsdatenID"]);
                    LeihArbID = DB_Connection.DBToInt(reader["LeihArbID"]);
                    // Only the hours value is read here, so urlausbvortrag keeps its initial 0.0m
                    // on this path.
                    stundenvortrag = (decimal)reader["fpstundenvortrag"];
                }
            }
            catch (Exception)
            {
                throw new System.ApplicationException(Sprachtools.Translate("Fehler beim Laden der Vortragsdaten #{0} aufgetreten.", VortragsdatenID));
            }
        }

        /// <summary>
        /// IDs der Personen die Vortragsdaten haben
        /// </summary>
        public static IList Vortrag(Personal pers)
        {
            // Filters on the same column it selects, so the list is empty or repeats pers.ID once
            // per row; callers can use its count as an existence check.
            return User.Current.Datenbankverbindung.getSingleColumn("select persid from PVortragsdaten where PersID=" + pers.ID.ToString());
        }
        public static decimal VortragUrlaub(Personal pers)
        {
            // A non-zero JahresabschlussID returns zero without querying the table.
            if (pers.JahresabschlussID == 0) //noch nicht abgeschlossen
            {
                string UrlVortrag=User.Current.Datenbankverbindung.gettext("select fpurlaubsvortrag from pvortragsdaten where persid="+pers.ID.ToString());
                // A null result from gettext is treated as "no row" and gives zero; otherwise the
                // text is parsed with decimal.Parse under the current culture.
                if (UrlVortrag != null)
                {
                    return decimal.Parse(UrlVortrag);
                }
                return decimal.Zero;

            }
            return decimal.Zero;
        }
        public static decimal VortragStunden(Personal pers)
        {
            // Hours depend on MonatsabschlussID, while vacation above depends on
            // JahresabschlussID, so the two values can be suppressed independently.
            if (pers.MonatsabschlussID == 0) //noch nicht abgeschlossen
            {
                string Stundvortrag =User.Current.Datenbankverbindung.gettext("select fpstundenvortrag from pvortragsdaten where persid=" + pers.ID.ToString());
                if (Stundvortrag != null)
                {
                    return decimal.Parse(Stundvortrag);
                }
                return decimal.Zero;

            }
            return decimal.Zero;
        }

        /// <summary>
        /// LeiharbIDs der Leiharbeiter die Vortragsdaten haben.
        /// </summary>
        public static IList Vortrag(PersonalModul.Leiharbeiter.Leiharbeiter leih)
        {
            return User.Current.Datenbankverbindung.getSingleColumn("select leiharbID from PVortragsdaten where LeihArbID=" + leih.ID.ToString());
        }
        public static decimal VortragStunden(PersonalModul.Leiharbeiter.Leiharbeiter leih)
        {
            // The Leiharbeiter's closing state is read from the leiharbeiter table on each call,
            // not from a property of the object.
            if (MonatsabschlußVorhanden(leih) == 0) //noch nicht abgeschlossen
            {
                string Stundvortrag = User.Current.Datenbankverbindung.gettext("select fpstundenvortrag from pvortragsdaten where leiharbID=" + leih.ID.ToString());
                if (Stundvortrag != null)
                {
                    return decimal.Parse(Stundvortrag);
                }
                return decimal.Zero;

            }
            return decimal.Zero;
        }
        public static int MonatsabschlußVorhanden(PersonalModul.Leiharbeiter.Leiharbeiter leih)
        {
            // int.Parse throws if the query yields null or non-numeric text, so a missing
            // Leiharbeiter row surfaces as an exception, not as 0.
            return int.Parse(User.Current.Datenbankverbindung.gettext("select pmonatsabschlussid from leiharbeiter where leiharbid=" + leih.ID.ToString()));
        }

        /// <summary>
        /// Speichern der Vortragsdaten
        /// </summary>
        public void Save()
        {
            try
            {
                // The update touches only the two decimal columns of the row with this
                // VortragsdatenID. On failure it rolls back and rethrows, so the caller sees the
                // original error.
                dbConn.BeginTransaction();
                dbConn.UpdateValues("PVortragsdaten", "PVortragsdatenID=" + VortragsdatenID.ToString(), new Parameter[]{
                    new Parameter("fpurlaubsvortrag", urlausbvortrag),
                    new Parameter("fpstundenvortrag", stundenvortrag)});
                dbConn.Commit();
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw (e);
            }

        }
    }
}
