using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;

using PersonalModul.Unternehmensstruktur;

using DatabaseLibrary.JSON;
using System.Windows.Forms.Design;
using System.Data;

namespace WaWi.Postbuch
    {
    /// <summary>
    /// Objekt zum Verwalten von Postbüchern
    /// </summary>
    public class Postbuch : DatabaseLibrary.Base.ILockableDatensatz
    {
        public User user;
        public DB_Connection dbConn;
        DataRowLocker rowVersionInfo;
        /// <summary>
        /// Erstellt ein neues Postbuch.
        /// </summary>
        public Postbuch(User User)
        {
            user = User;
            this.dbConn = user.Datenbankverbindung;
            // A new logbook starts with an empty title in the current user's language and has no
            // row locker until the first Save creates one.
            jsonBezeichnung = new ZJson(WindowsControlLibrary.Benutzerverwaltung.User.Current.ISO639_2B);
            IsNew = true;
            this.Modified = true;
        }
        /// <summary>
        /// Ruft ein existierendes Postbuch ab
        /// </summary>
        public Postbuch(User User, int ID)
        {
            user = User;
            this.dbConn = user.Datenbankverbindung;
            jsonBezeichnung = new ZJson(WindowsControlLibrary.Benutzerverwaltung.User.Current.ISO639_2B);
            this.ID = ID;
            // The locker needs the ID, so it is created after ID is set and before Load.
            rowVersionInfo = CreateDataRowLocker();
            Load();
        }

        /// <summary>
        /// Ruft den Bereich ab, zu dem das Postbuch zugeordnet ist
        /// </summary>
        public Bereich Bereich { get; set; }

        /// <summary>
        /// Ruft ab, ob [this] im Bearbeitungsmodus ist.
        /// </summary>
        public bool Editiermodus => rowVersionInfo != null && rowVersionInfo.Editiermodus;

        /// <summary>
        /// Ruft ab, ob der Datensatz gelöscht worden ist
        /// </summary>
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Ruft ab, ob der Datensatz neu ist
        /// </summary>
        public bool IsNew { get; set; }
        /// <summary>
        /// Ruft ab, ob der Datensatz geändert worden ist.
        /// </summary>
        public bool Modified { get; set; }
        /// <summary>
        /// Ruft die interne ID des Postbuchs auf
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// Bezeichnung in der aktuellen Sprache
        /// </summary>
        public string Bezeichnung
        {
            // Reads and writes the title only in the current user's language; other languages stay
            // in the JSON untouched.
            get { return jsonBezeichnung.GetString(); }
            set { jsonBezeichnung.SetString(value); }
        }
        private ZJson jsonBezeichnung;
        /// <summary>
        /// Ruft die Nummer des Postbuchs auf. Diese ist speziell für die Weitergabe auf den einzelnen Posteinträgen von großer Bedeutung, da somit zwischen zwei Postbüchern Posteinträge natürlich immer nur über so einheitliche Nummern weitergegeben werden können.
        /// </summary>
        public string Nummer { get;set; }

        /// <summary>
        /// Archiviert Postbuch-Einträge in diesem Postbuch, die zwischen den gegebenen Zeitangaben liegen.
        /// </summary>
        /// <param name="Von">Ab welchem Datum sollen Einträge archiviert werden? Null bedeutet ab Datensatzanfang.</param>
        /// <param name="Bis">Bis zu welchem Datum sollen Einträge archiviert werden? Null bedeutet bis Datensatzende.</param>
        /// <param name="Archiv">Sollen die Einträge archiviert oder die Archivierung aufgehoben werden?</param>
        /// <returns>Die Anzahl der archivierten/archivierung aufgehobenen Einträge</returns>
        public int ArchiviereEinträge(bool Archiv, ZephirDate Von, ZephirDate Bis)
        {
            // This uses the current user's connection, not dbConn of the logbook's user.
            DB_Connection dbConnection = User.Current.Datenbankverbindung;
            int Rechner = 0;
            string archiviert = Archiv ? "1" : "0";
            string sqlQuery2;
            // The document update is filtered by the dateDatum of its entry, like the entry
            // update, so the same Von/Bis range selects matching rows in the two tables.
            string sqlQuery = "UPDATE briefdokumente b SET bArchiv=" + archiviert + " WHERE b.PosteintragID IN(SELECT PosteintragID FROM posteintraege e WHERE e.PostbuchID=" + ID.ToString() + ")";
            sqlQuery2 = "UPDATE posteintraege SET bArchiv=" + archiviert + " WHERE PostbuchID=" + ID.ToString();

            // A null bound leaves that side of the range open; with both null every entry and
            // document of this logbook is updated. Both bounds are inclusive.
            if (Von!=null)
            {
                sqlQuery2 += " AND dateDatum>=" + DbTools.ValueToDBValue(Von.Date);
                sqlQuery += " AND b.PosteintragID IN(SELECT PosteintragID FROM posteintraege WHERE dateDatum>=" + DbTools.ValueToDBValue(Von.Date) + ")";
            }
            if (Bis!=null)
            {
                sqlQuery2 += " AND dateDatum<=" + DbTools.ValueToDBValue(Bis.Date);
                sqlQuery += " AND b.PosteintragID IN(SELECT PosteintragID FROM posteintraege WHERE dateDatum<=" + DbTools.ValueToDBValue(Bis.Date) + ")";
            }
            //Jetzt als Transaktion alle betroffenen Posteinträge bzw Briefdokumente updaten...
            try
            {
                // Both updates run in one transaction so documents and entries change together or
                // not at all; on failure the rollback undoes the first update as well.
                dbConnection.BeginTransaction();
                dbConnection.nonquery(sqlQuery);//Dokumente archivieren
                // Only entries are counted; changed documents do not add to the returned number.
                Rechner += dbConnection.nonquery(sqlQuery2);//Einträge archivieren
                dbConnection.Commit();
                return Rechner;
            } catch(Exception ex)
            {
                dbConnection.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Archivieren der Posteinträge aufgetreten!"), ex);
            }
        }
        /// <summary>
        /// Erstellt den zu benutzenden DataRowLocker passend zu [this]
        /// </summary>
        private DataRowLocker CreateDataRowLocker()
        {
            return new DataRowLocker(user, "postbuecher", "PostbuchID", ID); //was, tabelle, feldID, id
        }

        public void Delete()
        {
            try
            {
                // Access rows are removed first so the logbook row can be deleted; any failure,
                // including one from a user row, is reported as "already in use", and rows deleted
                // before the failure are rolled back.
                dbConn.BeginTransaction();
                foreach (Postbuchuser user in GetPBUser())
                {
                    user.Delete();
                }
                dbConn.DeleteRow("postbuecher", "PostbuchID=" + ID.ToString());
                dbConn.Commit();

                this.IsDeleted = true;
                this.Modified = false;
            }
            catch
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Dieses Postbuch kann nicht gelöscht werden da es schon verwendet wird."));
            }

        }
        /// <summary>
        /// Liefert eine Liste von Postbuchusern
        /// </summary>
        public List<Postbuchuser> GetPBUser()
        {
            var eintr = new List<Postbuchuser>();
            DB_Connection db = User.Current.Datenbankverbindung;
            string query = "SELECT pbUserID FROM postbuchuser WHERE PostbuchID=" + ID.ToString();
            foreach (int pbUserID in db.getSingleColumn_Int32(query))
            {
                eintr.Add(new Postbuchuser(user, pbUserID));
            }

            return eintr;
        }

        public bool IsPBUser(User User)
        {
            if (User != null)
            {
                // Role 46 grants access on its own: either a granted role byte for the given user
                // or the role check on this object's user returns true before the access list is
                // consulted.
                if (Rechte2String("46", User) != "" || user.RolePermission("46", RoleAccess.none))
                {
                    return true;
                }
                else
                {
                    foreach (Postbuchuser item in GetPBUser())
                    {
                        // Compares against the ID of the User parameter.
                        if (item.PBUser.ID == User.ID)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            else { return false; }
        }
        public void LeaveEditmode()
        {
            if (rowVersionInfo != null)
                rowVersionInfo.LeaveEditmode();
        }

        private void Load()
        {
            string sqlQuery = "SELECT * FROM postbuecher WHERE PostbuchID=" + ID.ToString();
            using (IDataReaderEx reader = dbConn.getResultReaderEx(sqlQuery))
            {
                // Exactly one row is expected; no row means the ID does not exist.
                if (reader.Read() == false)
                {
                    throw new ApplicationException(Sprachtools.Translate("Das gesuchte Postbuch konnte nicht gefunden werden."));
                }
                ID = reader.GetInt32("PostbuchID");
                Bereich = new Bereich(reader.GetInt32("bereichID"));
                Nummer = reader.GetString("Nummer");
                // Load replaces the whole title object, so unsaved title edits are lost when
                // QueryEditmode reloads.
                jsonBezeichnung = new ZJson(WindowsControlLibrary.Benutzerverwaltung.User.Current.ISO639_2B, reader.GetString("aBezeichnung"));
            }
        }
        /// <summary>
        /// Im Bereich darf normalerweise nur ein einziges Postbuch abgelegt werden.
        /// Prüft, ob im Bereich bereits ein anderes Postbuch als dieses existiert.
        /// </summary>
        /// <returns></returns>
        private bool PostbuchExists()
        {
            // Excludes this logbook's own ID so saving an existing logbook does not count itself;
            // for a new one ID is still 0.
            int count = int.Parse(dbConn.gettext("SELECT COUNT(DISTINCT p.postbuchID) FROM postbuecher p WHERE p.bereichID=" + Bereich.ID.ToString() + " AND p.postbuchID!=" + ID.ToString()));
            return count != 0;
        }
        /// <summary>
        /// Versucht den Bearbeitungsmodus zu erlangen, falls dieser nicht schon Besitz von [this] ist.
        /// </summary>
        /// <returns>Über dem Inhalt des Objektes [this] ist zu diesem Zeitpunkt die Bearbeitungssperre gewährleistet, solange der Bearbeitungsmodus nicht mit einem Aufruf von Save() oder LeaveEditmode() wieder freigegeben wird. Falls der Editiermodus vorher schon Besitz von [this] gewesen ist, wird true zurückgegeben. Falls nicht und zu diesem Zeitpunkt das aktuellste Datenabbild gezogen werden konnte, gibt die Funktion ebenfalls true zurück. Falls das aktuellste Datenabbild nicht gezogen werden konnte oder dieses Objekt von einem anderen Benutzer verriegelt ist, wird false zurückgegeben und das alte Datenabbild beibehalten, was insbesondere auch bedeutet, dass [this] nicht im Bearbeitungsmodus ist.</returns>
        public bool QueryEditmode()
        {
            try
            {
                // On success the record is reloaded so editing starts from the latest stored data;
                // if the lock cannot be taken the old data is kept and false is returned.
                if (rowVersionInfo != null && rowVersionInfo.QueryEditmode())
                {
                    Load();
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException ex)
            {
                throw new ApplicationException(Sprachtools.Translate("Dieses Postbuch kann nicht bearbeitet werden da es bereits von {0} bearbeitet wird", ex.User.VollName));
            }
        }
        /// <summary>
        /// Setzt den Änderungsstatus zurück und verlässt den Bearbeitungsmodus.
        /// </summary>
        public void Reject()
        {
            Modified = false;
            LeaveEditmode();
        }
        /// <summary>
        /// Speichert den Inhalt dieses Objektes in die Datenbank.
        /// </summary>
        public void Save()
        {
            try
            {
                dbConn.BeginTransaction();
                Parameter[] descriptor = new Parameter[] {
                new Parameter("bereichID",Bereich.ID),
                new Parameter("aBezeichnung",jsonBezeichnung.JSON),
                new Parameter("Nummer",Nummer)
                };
                // Checked inside the transaction so a duplicate in the department aborts before
                // any insert or update and is rolled back.
                if (PostbuchExists())
                {
                    throw new ApplicationException(Sprachtools.Translate("Für diesen Bereich existiert schon ein Postbuch. Wählen Sie bitte einen anderen Bereich aus."));
                }
                if (IsNew)
                {
                    ID = dbConn.InsertValues_ID("postbuecher", descriptor);
                    // A new record only gets its locker after the insert supplies the ID, and it
                    // takes the edit lock immediately so Modify below has a locked row.
                    rowVersionInfo = CreateDataRowLocker();
                    rowVersionInfo.QueryEditmode(); //damit darf beim Einfügen nichts schief gehen!
                }
                else
                {
                    dbConn.UpdateValues("postbuecher", "PostbuchID=" + ID.ToString(), descriptor);
                }
                // Runs for new and existing records alike, inside the transaction, before commit.
                rowVersionInfo.Modify();
                dbConn.Commit();
                // Flags are cleared only after a successful commit, so a failed save leaves the
                // object new/modified.
                IsNew = false; Modified = false;
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                // Only the message is kept; the original exception is not attached.
                throw new ApplicationException(ex.Message);
            }
        }

        public void SetModified()
        {
            Modified = true;
        }

        /// <summary>
        /// Postbuch anhand der Nummer laden
        /// </summary>
        /// <param name="Nummer"></param>
        public static Postbuch PostbuchLaden(User User, string Nummer)
        {
            object postbuchID = User.Datenbankverbindung.getScalar("SELECT PostbuchID FROM Postbuecher WHERE Nummer=" + DbTools.ValueToDBValue(Nummer));
            // getScalar yields null when no logbook has this number.
            if (postbuchID == null)
                throw new ZephirRecordNotFoundException(Sprachtools.Translate("Das angegebene Postbuch kann nicht gefunden werden."));

            return new Postbuch(User, Convert.ToInt32(postbuchID));
        }

        /// <summary>
        /// Überprüft die Rechte des Users
        /// </summary>
        /// <param name="User"></param>
        /// <param name="Postbuchid"></param>
        /// <param name="Lesen"></param>
        /// <param name="Schreiben"></param>
        /// <param name="Löschen"></param>
        /// <returns></returns>
        public static bool PostbuchRechteÜberprüfen(User User, int Postbuchid, bool Lesen, bool Schreiben, bool Löschen)
        {
            // Logbook ID 1 grants every right to every user without looking at the access list.
            if (Postbuchid == 1)
                return true;

            string sqlQuery = "SELECT PBUserID FROM postbuchuser WHERE PostbuchID=" + Postbuchid.ToString()
                + " AND UserID=" + User.ID.ToString();
            // Each requested right adds a condition, so all requested rights must be held; with
            // none requested any access row for the user is enough.
            if (Lesen)
                sqlQuery += " AND Leserecht=1";
            if (Schreiben)
                sqlQuery += " AND Schreibrecht=1";
            if (Löschen)
                sqlQuery += " AND Loeschrecht=1";

            using (IDataReaderEx reader = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sqlQuery))
            {
                return reader.Read();
            }
        }


        //zum bessern Übersetzen der Permissions - als statische Eigenschaft vom Postbuch aus
        public static string Rechte2String(string Rolle, User User)
        {
            // An empty role or null user yields an empty string, which IsPBUser treats as no
            // grant.
            if (Rolle != "" && User != null)
            {
                return Roles.Format_Granted(User.RoleByte(Rolle));
            }
            return "";
        }

    }
    }
