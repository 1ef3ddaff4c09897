using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;

namespace PersonalModul
{
    /// <summary>
    /// A sick note for one employee, with its doctor details, stored in the table Krankmeldungen.
    /// </summary>
    public class Krankmeldung
    {
        public DB_Connection dbConn;
        private Personal mitarbeiter;
        private int krankmeldID;

        #region public Variablen
        /// <summary>
        /// Benutzerverwaltung.User dessen Datenbank aktuell verwendet wird.
        /// </summary>
        public Benutzerverwaltung.User user;
        /// <summary>
        /// ID des Mitarbeiters.
        /// </summary>
        public int PersID;
        /// <summary>
        /// Krankmeldung von Datum.
        /// </summary>
        public ZephirDate KrankVon;
        /// <summary>
        /// Krankmeldung bis Datum.
        /// </summary>
        public ZephirDate KrankBis;
        /// <summary>
        /// Jahr in welchem die Kranktage angerechnent werden.
        /// </summary>
        public int KrankJahr;
        /// <summary>
        /// ID der Krankmeldungsart.
        /// </summary>
        public int KrankmeldungsartID;
        /// <summary>
        /// Name des zuständigen Artzes.
        /// </summary>
        public string ArztName;
        /// <summary>
        /// Anschriftsobjekt des zuständigen Artzes.
        /// </summary>
        public WindowsControlLibrary.AnschriftControls.Anschrift AnschriftArzt;
        /// <summary>
        /// Stellv. Bezeichnung des zuständigen Artzes.
        /// </summary>
        public string ArztVorw;
        /// <summary>
        /// Telefonnummer des zuständigen Artzes.
        /// </summary>
        public string ArztTel;
        /// <summary>
        /// Stellv. Fax Bezeichnung.
        /// </summary>
        public string ArztVorwFax;
        /// <summary>
        /// Fax des zuständigen Artzes.
        /// </summary>
        public string ArztFax;
        /// <summary>
        /// Bemerkungen.
        /// </summary>
        public string Bemerkungen;
        /// <summary>
        /// true falls die Krankmeldung bereits gebucht wurde.
        /// </summary>
        public bool Gebucht;
        /// <summary>
        /// Gibt an, ob das Objekt neu in die Datenbank eingetragen wurde.
        /// </summary>
        private bool isnew;
        /// <summary>
        /// Gibt an, ob das Objekt modifiziert wurde.
        /// </summary>
        private bool modified;
        /// <summary>
        /// Gibt an, ob das Objekt bereits auch der Datenbank gelöscht wurde.
        /// </summary>
        private bool deleted;
        #endregion

        #region Eigenschaften

        /// <summary>
        /// Gibt den Mitarbeiter zurück, auf das die Krankmeldung angelegt wurde.
        /// </summary>
        public Personal Personal
        {
            get
            {
                return mitarbeiter;
            }
        }

        #endregion

        /// <summary>
        /// Lädt die Krankmeldung mit der angegebenen ID. Wird sie nicht gefunden, so wird eine ApplicationException geworfen.
        /// </summary>
        /// <param name="pers">Personal-Objekt, auf welches sich die Krankmeldung bezieht.</param>
        /// <param name="ID">ID der Krankmeldung.</param>
        public Krankmeldung(Personal pers, int ID)
        {
            krankmeldID = ID;
            KrankmeldungenLaden(pers, this, null, "");
        }

        private Krankmeldung()
        {
        }

        /// <summary>
        /// Loads sick notes in two modes: with referenz set, it fills that one object from its own
        /// ID and returns null; otherwise it loads the given IDs in batches of 200, in the given
        /// order.
        /// </summary>
        public static System.Collections.ArrayList KrankmeldungenLaden(Personal pers, Krankmeldung referenz, System.Collections.IList IDs, string orderBy)
        {
            System.Collections.ArrayList ret = new System.Collections.ArrayList();
            // In list mode an empty or null ID list returns an empty list before any query is
            // made.
            if (referenz == null)
            {
                if (IDs == null || IDs.Count == 0) return ret;
            }
            int offset = 0;
            int limit = 200;
            
            do
            {
                // The list starts with "0", so the IN clause is never empty; for example, IDs 5
                // and 7 give "0,5,7".
                string IDStr = "0";
                if (referenz != null)
                {
                    IDStr = referenz.krankmeldID.ToString();
                }
                else
                {
                    for (int i = offset; i < offset + limit && i < IDs.Count; i++)
                    {
                        IDStr += "," + IDs[i];
                    }
                }

                // Batches cover IDs[0..199], then IDs[200..399], and so on, until the offset
                // passes the count.
                offset += limit;
                try
                {
                    using (DatabaseLibrary.IDataReaderEx dbRead = pers.user.Datenbankverbindung.getResultReaderEx("select * from Krankmeldungen where KrankmeldID IN (" + IDStr + ") " + orderBy))
                    {
                        while (dbRead.Read())
                        {
                            // Every loaded object is marked new and modified, even though it was
                            // read from the database.
                            Krankmeldung obj = referenz == null ? new Krankmeldung() : referenz;
                            obj.mitarbeiter = pers;
                            obj.user = pers.user;
                            obj.dbConn = pers.user.Datenbankverbindung;
                            obj.krankmeldID = DB_Connection.DBToInt(dbRead["KrankmeldID"]);
                            obj.PersID = DB_Connection.DBToInt(dbRead["PersID"]);
                            obj.KrankVon = dbRead.GetZephirDate("dateKrankVon");
                            obj.KrankBis = dbRead.GetZephirDate("dateKrankBis");
                            obj.KrankJahr = (int)dbRead["jahr"];
                            obj.KrankmeldungsartID = dbRead.GetNullsafeInt("KrankmeldungsartID");
                            obj.ArztName = (string)dbRead["aArztName"];
                            obj.ArztVorw = (string)dbRead["aArztVorw"];
                            obj.ArztTel = (string)dbRead["aArztTel"];
                            obj.ArztVorwFax = (string)dbRead["aArztVorwFax"];
                            obj.ArztFax = (string)dbRead["aArztFax"];
                            obj.Bemerkungen = (string)dbRead["aBemerkungen"];
                            obj.Gebucht = dbRead.GetBoolean("bGebucht");

                            obj.AnschriftArzt = new WindowsControlLibrary.AnschriftControls.Anschrift(DB_Connection.DBToInt(dbRead["AnschriftArztID"]));
                            obj.isnew = true;
                            obj.modified = true;
                            if (referenz != null)
                            {
                                // Single-object mode returns right after the first row; reaching
                                // the throw below means no row matched.
                                return null; // early out
                            }
                            ret.Add(obj);
                        }
                        if (referenz != null)
                        {
                            throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
                        }
                    }
                }
                catch (Exception)
                {
                    // Like every failure inside the try, the not-found exception from above is
                    // replaced here with this generic message.
                    throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler beim Laden der Krankmeldung aufgetreten."));
                }
            }
            while (IDs.Count > offset);
            return ret;
        }

        /// <summary>
        /// Erstellt eine neue Krankmeldung und trägt sie in die Datenbank ein (Save() nach Befüllen der gewünschten Eigenschaften noch nötig)
        /// </summary>
        /// <param name="pers">Personal-Objekt, auf welches sich die Krankmeldung beziehen soll.</param>
        public Krankmeldung(Personal pers)
        {
            mitarbeiter = pers;
            user = mitarbeiter.user;
            dbConn = user.Datenbankverbindung;
            AnschriftArzt = new WindowsControlLibrary.AnschriftControls.Anschrift();
            // The counting year is the one after the last closing year, or two years ahead when
            // LetzterJahresabschluss returns 0.
            if (Jahresabschluss.LetzterJahresabschluss() == 0)
            {
                KrankJahr = mitarbeiter.AktAbschlussJahr + 2;
            }
            else
            {
                KrankJahr = mitarbeiter.AktAbschlussJahr + 1;
            }

            KrankmeldungsartID = 0;

            // Inserts a row at once, holding only the ID, the employee, the doctor's address and
            // the type; dates and other fields are written only by Save().
            InsertNew();
        }

        #region Eigenschaften
        /// <summary>
        /// ID der Krankmeldung.
        /// </summary>
        public int KrankmeldID
        {
            get
            {
                return krankmeldID;
            }
        }
        #region IsNew
        /// <summary>
        /// Gibt an, ob das Objekt neu in die Datenbank eingetragen wurde.
        /// </summary>
        public bool IsNew
        {
            get
            {
                return isnew;
            }
        }
        #endregion
        #region Modified
        /// <summary>
        /// Gibt an, ob das Objekt modifiziert wurde.
        /// </summary>
        public bool Modified
        {
            get
            {
                return modified;
            }
        }
        #endregion
        #region Deleted
        /// <summary>
        /// Gibt an, ob das Objekt bereits auch der Datenbank gelöscht wurde.
        /// </summary>
        public bool Deleted
        {
            get
            {
                return deleted;
            }
        }
        #endregion
        #endregion

        #region Allgemeine Funktionen

        /// <summary>
        /// Ermittelt die Anzahl an Kranktagen in einen bestimmten Zeitraum
        /// </summary>
        /// <param name="von">Anfangsdatum</param>
        /// <param name="bis">Enddatum</param>
        /// <returns>Anzahl der Kranktage</returns>
        public int KrankenTage(DateTime von, DateTime bis)
        {
            // An unset date on either end counts as 0 days instead of calling the working-day
            // calendar.
            if (von == DateTime.MinValue || bis == DateTime.MinValue)
            {
                return 0;
            }
            // Counts working days from the employee's company calendar, not calendar days.
            return Betriebskalender.Betriebskalendar.Betriebskalendar.AnzahlArbeitstageImZeitraum(von, bis, mitarbeiter.ID);
        }

        /// <summary>
        /// Erstellt eine neue Krankmeldung in der Tabelle Krankmeldungen
        /// </summary>
        public void InsertNew()
        {
            dbConn.BeginTransaction();
            krankmeldID = dbConn.NextAvailableID("Krankmeldungen", "KrankmeldID");
            dbConn.InsertValues("Krankmeldungen",
                new DatabaseLibrary.Parameter("KrankmeldID", krankmeldID),
                new DatabaseLibrary.Parameter("PersID", mitarbeiter.PersID),
                new DatabaseLibrary.Parameter("AnschriftArztID", AnschriftArzt.AnschriftID),
                new DatabaseLibrary.Parameter("KrankmeldungsartID", KrankmeldungsartID)
                );
            this.modified = true;
            this.isnew = true;
            dbConn.Commit();
        }

        /// <summary>
        /// Löscht Krankmeldung aus der Datenbank.
        /// </summary>
        public void Delete()
        {
            dbConn.nonquery("delete from Krankmeldungen where KrankmeldID=" + KrankmeldID);
            // isnew is set to true after the delete, so a deleted object reports IsNew as well.
            isnew = true;
            deleted = true;
        }

        /// <summary>
        /// Speichert Krankmeldung in der Datenbank.
        /// </summary>
        public void Save()
        {
            // The doctor's address is saved first, and the note row is then updated with every
            // field.
            AnschriftArzt.Save();
            dbConn.UpdateValues("Krankmeldungen", "KrankmeldID=" + krankmeldID,
                new DatabaseLibrary.Parameter("PersID", DatabaseLibrary.DB_Connection.IntToDB(mitarbeiter.PersID)),
                new DatabaseLibrary.Parameter("KrankmeldungsartID", KrankmeldungsartID),
                new DatabaseLibrary.Parameter("dateKrankVon", KrankVon),
                new DatabaseLibrary.Parameter("dateKrankBis", KrankBis),
                new DatabaseLibrary.Parameter("jahr", KrankJahr),
                new DatabaseLibrary.Parameter("aArztName", ArztName),
                new DatabaseLibrary.Parameter("aArztVorw", ArztVorw),
                new DatabaseLibrary.Parameter("aArztTel", ArztTel),
                new DatabaseLibrary.Parameter("aArztVorwFax", ArztVorwFax),
                new DatabaseLibrary.Parameter("aArztFax", ArztFax),
                new DatabaseLibrary.Parameter("aBemerkungen", Bemerkungen),
                new DatabaseLibrary.Parameter("bGebucht", Gebucht)); isnew = false;
            modified = false;
        }

        /// <summary>
        /// Aufsplitten einer bestehenden Krankmeldung
        /// </summary>
        /// <param name="von">Datum von</param>
        /// <param name="bis">Datum bis</param>
        public void SplitKrankmeldung(ZephirDate von, ZephirDate bis)
        {
            Krankmeldung free;
            // Example: note 1–10, split 1–4 gives note 5–10. The start moves here, before the
            // full-coverage check, so the checks below see the new start.
            if(bis >= KrankVon && bis < KrankBis && von <= KrankVon)
                KrankVon = new ZephirDate(bis.Date.AddDays(1)); //Krankmeldung beginnt erst nach bis
            if(von <= KrankVon && bis >= KrankBis)
            {
                Delete(); //Krankmeldung löschen
                return;
            }
            else
            {
                if(von <= KrankBis && von > KrankVon && bis >= KrankBis)
                    KrankBis = new ZephirDate(von.Date.AddDays(-1)); //letzter Krankheitstag = von - 1
                // Example: note 1–10, split 4–6 keeps 1–3 here, and a new note with the same data
                // takes 7–10.
                if(von > KrankVon && bis < KrankBis)
                {//neues Objekt
                    // This constructor already inserts a row, and the new note gets the counting
                    // year from the closing-year rule, not this note's KrankJahr.
                    free = new Krankmeldung(mitarbeiter);

                    //Konfigurieren des benötigten Objektes
                    free.KrankVon = KrankVon;
                    free.KrankBis = KrankBis;
                    free.KrankmeldungsartID = KrankmeldungsartID;
                    free.AnschriftArzt.Übernehmen(AnschriftArzt);
                    free.ArztFax = ArztFax;
                    free.ArztName = ArztName;
                    free.ArztTel = ArztTel;
                    free.ArztVorw = ArztVorw;
                    free.ArztVorwFax = ArztVorwFax;
                    free.Bemerkungen = Bemerkungen;

                    KrankBis = new ZephirDate(von.Date.AddDays(-1)); //Ende = von - 1 Tag
                    free.KrankVon = new ZephirDate(bis.Date.AddDays(1)); //Beginn = bis + 1 Tag
                    free.Save();
                }					
            }
            // Not reached after Delete(), which returns early, so a deleted note is never saved
            // again.
            Save();
        }

        /// <summary>
        /// Verweist auf eine textuelle Beschreibung der Krankmeldungsart
        /// </summary>
        public string Krankmeldungsart
        {
            get
            {
                if(KrankmeldungsartID == 0)
                    return "";
                else
                    return Krankmeldung.GetKrankmeldungs(KrankmeldungsartID);
            }
        }

        /// <summary>
        /// A static cache of type names keyed by ID, shared across all users; it is never cleared,
        /// so later renames are not seen.
        /// </summary>
        public static System.Collections.Hashtable HTKrankmeldungsart = new System.Collections.Hashtable();
        public static string GetKrankmeldungs(int id)
        {
            if (HTKrankmeldungsart == null)
            {
                HTKrankmeldungsart = new System.Collections.Hashtable();
            }
            if (HTKrankmeldungsart.Contains(id))
            {
                return (string)HTKrankmeldungsart[id];
            }
            string s = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select Krankmeldungsart from Krankmeldungsart where KrankmeldungsartID=" + id);
            // A missing type is cached as "", so it is not queried again.
            if (s == null)
                s = "";
            if (!HTKrankmeldungsart.Contains(id))
                HTKrankmeldungsart.Add(id, s);
            return s;
        }
        #endregion
    }
}
