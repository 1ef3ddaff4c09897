/*
 * Represents one workplace row of Arbeitsplaetze and locks it through a DataRowLocker. A new
 * workplace is inserted at construction with the next free Nummer and is immediately put into edit
 * mode, which reloads the fresh row; existing ones are loaded by ID or by Nummer. Save writes all
 * fields and reports the change to the locker, Delete takes edit mode first, and Reject either
 * deletes a still-new row or releases the lock. Further methods return assignment tables or SQL
 * text for staff, temporary workers and assets on this workplace. The static Verfügbar checks date
 * overlaps and leaves a description of the conflict in the static Mitarbeiter.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using Fenvito.Base;
using System.Data;
using ProjektModul;
using WindowsControlLibrary;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using Betriebskalender.SchichtModell;
using Betriebskalender;
    
namespace Unternehmensstruktur
{
	/// <summary>
	/// Summary description for Arbeitsplatz.
	/// </summary>
    public class Arbeitsplatz : ILockableDatensatz
    {
        /// <summary>
        /// State flags reported through ILockableDatensatz; isnew and modified are set on creation
        /// and cleared by Save or Delete, and Delete also sets deleted.
        /// </summary>
        private bool deleted = false;
        private bool isnew = false;
        private bool modified = false;

        private Benutzerverwaltung.User user;
        DB_Connection dbConn;

        /// <summary>
        /// Created after each insert or load for the current arbeitsplatzID; QueryEditmode, Save,
        /// LeaveEditmode and Editiermodus all go through it.
        /// </summary>
        private DataRowLocker rowLocker = null;

        /// <summary>
        /// Arbeitsplatz ID
        /// </summary>
        int arbeitsplatzID = 0;

        /// <summary>
        /// Built from bereicheID on first access by the Bereich property and cached; setting
        /// Bereich replaces it without touching bereicheID.
        /// </summary>
        private Bereich bereich;

        /// <summary>
        /// ID des zugeordneten Bereiches
        /// </summary>
        private int bereicheID;
        private bool mehrfachBelegbar;

        /// <summary>
        /// String Match Code
        /// </summary>
        protected string matchCode;
        /// <summary>
        /// Bezeichnung des Arbeitsplatzes
        /// </summary>
        protected string bezeichnung;
        /// <summary>
        /// Nummer des Arbeitsplatzes
        /// </summary>
        protected int nummer;
        /// <summary>
        /// Ort des Arbeitsplatzes
        /// </summary>
        protected string raum;
        /// <summary>
        /// Bemerkung zum Arbeitsplatz
        /// </summary>
        protected string bemerkung;
        /// <summary>
        /// Status des Arbeitsplatzes
        /// </summary>
        protected ArbeitsplatzStatus status;

        /// <summary>
        /// Static text written by Verfügbar describing the assignment that blocks a workplace; it
        /// is shared by all instances and callers.
        /// </summary>
        public static string Mitarbeiter;

        #region Properties   
        public string MatchCode
        {
            get { return matchCode; }
            set { matchCode = value; }
        }
        public string Bemerkung
        {
            get { return bemerkung; }
            set { bemerkung = value; }
        }
        public string Bezeichnung
        {
            get { return bezeichnung; }
            set { bezeichnung = value; }
        }
        public int Nummer
        {
            get { return nummer; }
            set { nummer = value; }
        }
        public string Raum
        {
            get { return raum; }
            set { raum = value; }
        }
        public ArbeitsplatzStatus Status
        {
            get { return status; }
            set { status = value; }
        }
        #endregion

        #region construct
        /// <summary>
        /// Konstruktor für den insert eines neuen Arbeitsplatzes
        /// </summary>
        public Arbeitsplatz()
		{    
			// Flags are set before InsertNew, which inserts the row, takes the lock and loads the
			// fresh row into the fields.
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;

            // Wird für den insert benötigt.
            isnew = true;
            modified = true;
            InsertNew();
		}

        /// <summary>
        /// Aufruf eines Arbeitsplatzes anhand seiner ID
        /// </summary>
        /// <param name="id">ArbeitsplatzID</param>
        public Arbeitsplatz(int id)
        {
            // The ID is stored before Load because Load does not set it and the row locker created
            // at its end is keyed on it; an unknown ID makes Load throw
            // FenvitoRecordNotFoundException.
            user = Benutzerverwaltung.User.Current;
            dbConn = user.Datenbankverbindung;

            // arbeitsplatzID wird benötigt, 
            // z.B. für den query und delete
            arbeitsplatzID = id;

            // Lade den Arbeitsplatz
            Load(id);

        }

        /// <summary>
        /// Aufruf eines Arbeitsplatzes anhand seiner Nummer
        /// </summary>
        /// <param name="nummer">Nummer des Arbeitsplatzes</param>
        public static Arbeitsplatz Load(string nummer)
        {
            // Uses the current user's connection, since this static method has no instance
            // connection.
            string nr = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
                "select ArbeitsplatzID from Arbeitsplaetze where Nummer=?",
                new Parameter("Nummer", nummer));

            int id;
            // An unknown number gives ID 0; the constructor then finds no row and throws
            // FenvitoRecordNotFoundException.
            if (nr == null)
            {
                id = 0;
            }
            else
            {
                id = int.Parse(nr);
            }

            return new Arbeitsplatz(id);
        } 

        /// <summary>
        /// Neuen Arbeitsplatz anlegen
        /// </summary>
        /// <param name="ap">Arbeitsplatz, dessen Daten übernommen werden.</param>
        public Arbeitsplatz(Arbeitsplatz ap)
        {
            user = Benutzerverwaltung.User.Current;
            dbConn = user.Datenbankverbindung;

            // InsertNew runs first, so the new row, its Nummer and its lock exist; the copied
            // fields then overwrite what the edit-mode reload produced, while nummer and
            // arbeitsplatzID stay those of the new row. Only bereicheID is copied, so a Bereich
            // object is built from it afresh on first access.
            InsertNew();

            bezeichnung = ap.bezeichnung;
            matchCode = ap.matchCode;

            raum = ap.raum;

            bereicheID = ap.bereicheID;

            bemerkung = ap.bemerkung;
            status = ap.status;

            // Wird für den insert benötigt.
            isnew = true;
            modified = true;
        }

        #endregion

        #region InsertNew
        /// <summary>
        /// New Record anlegen
        /// </summary>
        private void InsertNew()
		{    
			try
			{     
				// The number lookup, the insert and the lock share one transaction, so they are
				// undone together on failure.
				dbConn.BeginTransaction();

                // Die neueste Arbeitsplatznummer ist die größte.
                string maxnummer = dbConn.gettext("select MAX(cast(Nummer as unsigned)) from Arbeitsplaetze");

                // Wenn es noch keine gibt, starte bei 1
                if (maxnummer != null)
                {
                    // Neue Arbeitsplatznummer ist neueste+1
                    nummer = (Int32.Parse(maxnummer) + 1);
                }
                else
                {
                    nummer = 1;
                }

                // The generated key becomes arbeitsplatzID; for example, with a highest Nummer of
                // 41 the new row is inserted holding only Nummer 42.
                arbeitsplatzID = dbConn.InsertValues_ID("Arbeitsplaetze",                     
					new Parameter("Nummer", nummer)
					);

                // The locker must exist before QueryEditmode, which takes the lock and reloads the
                // fresh row into the fields.
                rowLocker = CreateRowVersionInfo();

                QueryEditmode();

				dbConn.Commit();
			}  
			catch (Exception e) 
			{    
				dbConn.Rollback();
				// Only the message is kept, so any exception type raised inside, including the
				// ApplicationException from QueryEditmode, reaches callers as a plain
				// ApplicationException.
				throw new ApplicationException(e.Message);
			}
		}
		#endregion

        #region Load Arbeitsplatz
        /// <summary>
        /// Arbeitsplatz laden.
        /// </summary>
        /// <param name="id">ID des Arbeitsplatzes</param>
        private void Load(int id)
        {
            // Reads by ID only and leaves arbeitsplatzID untouched, so callers set it first.
            using (IDataReaderEx reader =
                dbConn.getResultReaderEx(
                @"Select a.*  from Arbeitsplaetze a  where ArbeitsplatzID=" + id))
            {
                if (!reader.Read())
                {
                    throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Der Arbeitsplatz wurde nicht gefunden!"));
                }

                bezeichnung = reader.GetString("aBezeichnung");
                matchCode = reader.GetString("aMatchCode");

                nummer = reader.GetInt32("Nummer");
                raum = reader.GetString("aRaum");

                // The Bereich getter treats a bereicheID of 0 as no Bereich.
                bereicheID = reader.GetNullsafeInt("BereicheID");

                Bemerkung = reader.GetString("aBemerkung");

                // The stored integer is mapped back to a status object through
                // ArbeitsplatzStatus.GetByID.
                status = ArbeitsplatzStatus.GetByID(reader.GetInt32("eStatus"));

                mehrfachBelegbar = reader.GetBoolean("bMehrfachBelegbar");
            }

            // A new locker is made after every load, including each reload triggered by
            // QueryEditmode.
            rowLocker = CreateRowVersionInfo();
        }
        #endregion

        #region Save Arbeitsplatz
        /// <summary>
        /// Arbeitsplatz speichern.
        /// </summary>
        public void Save()
        {
			try
			{
				dbConn.BeginTransaction();


                // Der Status "Belegt" wird als "Frei" gespeichert.
                ArbeitsplatzStatus ToSave;
                if (status == ArbeitsplatzStatus.Belegt)
                {
                    ToSave = ArbeitsplatzStatus.Frei;
                }
                else
                {
                    ToSave = status;
                } 


                // The Bereich property is passed rather than bereicheID, so a Bereich set through
                // the property is what gets stored, and reading the property may first build the
                // object from bereicheID.
                dbConn.UpdateValues("Arbeitsplaetze", "ArbeitsplatzID = " + arbeitsplatzID,
                    new Parameter("aBezeichnung", bezeichnung),
                    new Parameter("amatchCode", matchCode),
                    new Parameter("Nummer", Nummer),
                    new Parameter("aRaum", Raum),
                    
                    new Parameter("eStatus", ToSave),
                    new Parameter("aBemerkung", Bemerkung),
                    new Parameter("BereicheID", Bereich),
                    new Parameter("bMehrfachBelegbar",mehrfachBelegbar)
                        );

                // The locker is told of the change inside the same transaction, before the commit.
                rowLocker.Modify();

			    dbConn.Commit();

                // Flags are cleared only after a successful commit.
                isnew = false;
                modified = false;

			}
            catch(FenvitoDuplicateEntryException )
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Die Arbeitsplatznummer ist bereits vergeben!\nBitte wählen Sie eine andere aus!"));
            }
            catch (FenvitoIllegalOperationException exc)
            {
                // Rewrapped with its message only.
                throw new ApplicationException(exc.Message);
            }
        }
        #endregion

        #region Delete Arbeitsplatz
        /// <summary>
        /// Arbeitsplatz löschen.
        /// </summary>
        public void Delete()
        {
            // Takes edit mode and reloads the row before deleting. Its return value is not
            // checked, but a lock held by another user throws from QueryEditmode.
            QueryEditmode();

            try
            {
                dbConn.BeginTransaction();

                dbConn.DeleteRow("Arbeitsplaetze", "ArbeitsplatzID=" + ID);
               
                dbConn.Commit();

                // After deletion, ID still returns the removed key.
                deleted = true;
                isnew = false;
                modified = false;

            }
            catch (FenvitoDuplicateEntryException exc)
            {
               dbConn.Rollback();
                throw new ApplicationException(exc.Message);
            }

        } 
        #endregion

        #region GetPersonalZuordnung
        public FenvitoDataTable GetPersonalZuordnung()
		    {	
			    // Lists staff whose shift-model history points at this workplace, joined through
			    // SchichtModellSetID and sorted by surname; it reads through the current user's
			    // connection rather than dbConn.
			    return new FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung, 
				    @"SELECT Personal.aName, Personal.aVName, Personal.Nummer, 
                    SchichtModellHistorySet.SchichtModellHistorySetID, 
					SchichtModellHistorySet.Eintrittsdatum, 
					SchichtModellHistorySet.Austrittsdatum, 
                    SchichtModellHistorySet.DateAenderung,
					SchichtModellHistorySet.AnfangsschichtID,
					SchichtModellHistorySet.ArbeitsplatzID
					FROM SchichtModellHistorySet JOIN Personal ON Personal.SchichtModellSetID = SchichtModellHistorySet.SchichtModellSetID
					JOIN SchichtModellSet ON SchichtModellHistorySet.SchichtModellSetID = SchichtModellSet.SchichtModellSetID
                    WHERE  ArbeitsplatzID=" + ID + " order by Personal.aName");
		    }
        #endregion

        #region GetLeiharbeiterZuordnung
        public FenvitoDataTable GetLeiharbeiterZuordnung()
        {
            // Same columns and filter as GetPersonalZuordnung, drawn from Leiharbeiter instead of
            // Personal.
            return new FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung,
                @"SELECT Leiharbeiter.aName, Leiharbeiter.aVName, Leiharbeiter.Nummer, 
                    SchichtModellHistorySet.SchichtModellHistorySetID, 
					SchichtModellHistorySet.Eintrittsdatum, 
					SchichtModellHistorySet.Austrittsdatum, 
                    SchichtModellHistorySet.DateAenderung,
					SchichtModellHistorySet.AnfangsschichtID,
					SchichtModellHistorySet.ArbeitsplatzID
					FROM SchichtModellHistorySet JOIN Leiharbeiter ON Leiharbeiter.SchichtModellSetID = SchichtModellHistorySet.SchichtModellSetID
					JOIN SchichtModellSet ON SchichtModellHistorySet.SchichtModellSetID = SchichtModellSet.SchichtModellSetID
                    WHERE  ArbeitsplatzID=" + ID + " order by Leiharbeiter.aName");
        } 
        #endregion


        public string GetAnlagegüterZuordnung()
        {            
            // Builds and returns the SQL only, leaving the caller to run it. The left joins keep
            // assets that have no supplier or category, while the filter on ap limits the rows to
            // this workplace.
            string select = "  select aInventarNr, a.aBezeichnung, aKategorieName, l.aFirm1 as aHersteller, ap.aBezeichnung as aBez,   aNutzer, Nutzungsdauer, dateKaufdatum, fpEinkaufspreis, fpAnschaffungskosten, a.AnlagegutID";
            string from = " from Anlagegut a  left join kunden l on l.kundenID=a.lieferantID  left join AnlagenKategorien k on  a.KategorieID = k.KategorieID  left join Arbeitsplaetze ap on a.ArbeitsplatzID = ap.ArbeitsplatzID  where ap.ArbeitsplatzID =" + ID;
            return select + from;
        }

        #region ILockableDatensatz Member
        public int ID
        {
            get
            {
                return arbeitsplatzID;
            }
        }

        public bool IsNew
        {
            get { return isnew; }
        }

        public bool Deleted
        {
            get { return deleted; }
        }

        public bool Modified
        {
            get { return modified; }
        }

        /// <summary>
        /// Lets callers mark unsaved changes, because the property setters do not set this flag.
        /// </summary>
        public void SetModified()
        {
            modified = true;
        }

        private DataRowLocker CreateRowVersionInfo()
        {
            return new DataRowLocker(Benutzerverwaltung.User.Current, "Arbeitsplaetze", "ArbeitsplatzID", arbeitsplatzID);
        }

        /// <summary>
        /// Returns true and reloads the fields when the locker grants edit mode, so edits start
        /// from the stored state; returns false when it does not.
        /// </summary>
        public bool QueryEditmode()
        {
            try
            {
                if (rowLocker.QueryEditmode())
                {
                    Load(ID);
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException exc)
            {
                // Turns a lock held elsewhere into a message naming the user who holds it.
                throw new ApplicationException(Sprachtools.Translate("Der Arbeitsplatz kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird", exc.User.VollName));
            }
        }

        /// <summary>
        /// Releases the lock without saving or reloading, so the fields keep their in-memory
        /// values.
        /// </summary>
        public void LeaveEditmode()
        {
            rowLocker.LeaveEditmode();
        }

        public bool Editiermodus
        {
            get { return rowLocker.Editiermodus; }
        }

        public void Reject()
        {
            // A new workplace already has a row from InsertNew, so rejecting it deletes that row;
            // an existing one only releases the lock, and its fields keep any unsaved changes.
            if (isnew)
            {
                Delete();
            }
            else
            {
                LeaveEditmode();
                modified = false;
            }
        }
        #endregion

        public Bereich Bereich
        {
            get
            {
                if (bereich != null)
                {
                    return bereich;
                }
                else
                {
                    // A bereicheID of 0 gives null; any other value builds the object once and
                    // caches it.
                    if (bereicheID != 0)
                    {
                        bereich = new Bereich(bereicheID);
                        return bereich;
                    }
                }

                return null;
            }
            set
            {
                // bereicheID is left unchanged and is only consulted when no object is cached.
                bereich = value;
            }
        }

        public bool MehrfachBelegbar
        {
            get { return mehrfachBelegbar; }
            set { mehrfachBelegbar = value; }
        }

        /// <summary>
        /// Returns false when any staff or temporary-worker history entry on apl, other than SMHS,
        /// overlaps von to bis, where a null bis means open-ended. Mitarbeiter is written only on a
        /// conflict, so after a true result it still holds text from an earlier call.
        /// </summary>
        public static bool Verfügbar(FenvitoDate von, FenvitoDate bis, Arbeitsplatz apl, SchichtModellHistorySet SMHS)
        {
            // Prüfen ob der Arbeitsplatz im Betrachteten Zeitraum noch frei ist
            bool Verfügbar = true;

            string select = "SELECT " +
                                "Concat(Personal.avname ,' ',Personal.aname) AS Mitarbeiter, " +
                                "SchichtModellHistorySet.* " +
                                "FROM Arbeitsplaetze " +
                                "LEFT JOIN SchichtModellHistorySet ON " +
                                "Arbeitsplaetze.ArbeitsplatzID " +
                                "= SchichtModellHistorySet.ArbeitsplatzID " +
                                "JOIN Personal ON Personal.SchichtModellSetID = " +
                                "SchichtModellHistorySet.SchichtModellSetID ";

            // This clause, including the SMHS exclusion, is reused for the temporary-worker query
            // below.
            string where = " WHERE Arbeitsplaetze.ArbeitsplatzID =" + apl.ID;

            if (SMHS != null)
            {
                where = where + " and SchichtModellHistorySet.SchichtModellHistorySetID <> " + SMHS.SchichtModellHistorySetID;
            }

            FenvitoDataTable dt = new FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung, select + where);

            if (dt.RowCount > 0)
            {
                dt.First();
                FenvitoDate MaxDatum = null;

                while (!dt.EOF)
                {
                    // SMHS is excluded again for each row, in addition to the SQL filter.
                    if (SMHS == null || (SMHS != null && dt.GetInt32("SchichtModellHistorySetID") != SMHS.SchichtModellHistorySetID))
                    {
                        FenvitoDate Eintritt = dt.GetFenvitoDate("Eintrittsdatum");
                        FenvitoDate Austritt = dt.GetFenvitoDate("Austrittsdatum");

                        // A conflict exists when the entry is open-ended and starts on or before
                        // bis (or bis is null), when von to bis encloses it, or when von or bis
                        // falls inside it; for example, an entry from 01.03 to 31.03 checked
                        // against von 15.03 and bis 10.04 conflicts because von lies between
                        // Eintritt and Austritt.
                        if (Austritt == null && (bis >= Eintritt || bis == null) || ((von <= Eintritt && bis == null) || (von <= Eintritt && bis >= Austritt) || (von >= Eintritt && von <= Austritt) || (bis >= Eintritt && bis <= Austritt)))
                        {
                            Verfügbar = false;
                            // The text is replaced on the first conflict, or when this entry
                            // starts no earlier than the previous conflict, because MaxDatum holds
                            // the previous conflict's Eintritt rather than a running maximum;
                            // conflicts starting 01.02, 01.03 and then 01.01 leave the 01.03 text.
                            if (MaxDatum != null && Eintritt >= MaxDatum)
                            {
                                Mitarbeiter = dt.GetString("Mitarbeiter") + " vom " + dt.GetFenvitoDate("Eintrittsdatum").Date.ToShortDateString();
                                if (dt.GetFenvitoDate("Austrittsdatum") != null)
                                {
                                    Mitarbeiter += " bis zum " + dt.GetFenvitoDate("Austrittsdatum").Date.ToShortDateString();
                                }
                                else
                                {
                                    Mitarbeiter += " unbefristet";
                                }
                            }
                            else if (MaxDatum == null)
                            {
                                Mitarbeiter = dt.GetString("Mitarbeiter") + " vom " + dt.GetFenvitoDate("Eintrittsdatum").Date.ToShortDateString();
                                if (dt.GetFenvitoDate("Austrittsdatum") != null)
                                {
                                    Mitarbeiter += " bis zum " + dt.GetFenvitoDate("Austrittsdatum").Date.ToShortDateString();
                                }
                                else
                                {
                                    Mitarbeiter += " unbefristet";
                                } 
                            }

                            MaxDatum = Eintritt;
                        }
                    }

                    dt.Next();
                }
            }
            select = "SELECT " +
                                "Concat(Leiharbeiter.avname ,' ',Leiharbeiter.aname) AS Mitarbeiter, " +
                                "SchichtModellHistorySet.* " +
                                "FROM Arbeitsplaetze " +
                                "LEFT JOIN SchichtModellHistorySet ON " +
                                "Arbeitsplaetze.ArbeitsplatzID " +
                                "= SchichtModellHistorySet.ArbeitsplatzID " +
                                "JOIN Leiharbeiter ON Leiharbeiter.SchichtModellSetID = " +
                                "SchichtModellHistorySet.SchichtModellSetID ";

            dt = new FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung, select + where);

            if (dt.RowCount > 0)
            {
                dt.First();
                // MaxDatum restarts at null, so the first temporary-worker conflict always
                // overwrites any text from the staff loop.
                FenvitoDate MaxDatum = null;

                while (!dt.EOF)
                {
                    if (SMHS == null || (SMHS != null && dt.GetInt32("SchichtModellHistorySetID") != SMHS.SchichtModellHistorySetID))
                    {
                        FenvitoDate Eintritt = dt.GetFenvitoDate("Eintrittsdatum");
                        FenvitoDate Austritt = dt.GetFenvitoDate("Austrittsdatum");

                        if (Austritt == null && (bis >= Eintritt || bis == null) || ((von <= Eintritt && bis == null) || (von <= Eintritt && bis >= Austritt) || (von >= Eintritt && von <= Austritt) || (bis >= Eintritt && bis <= Austritt)))
                        {
                            Verfügbar = false;
                            if (MaxDatum != null && Eintritt >= MaxDatum)
                            {
                                Mitarbeiter = dt.GetString("Mitarbeiter") + " vom " + dt.GetFenvitoDate("Eintrittsdatum").Date.ToShortDateString();
                                if (dt.GetFenvitoDate("Austrittsdatum") != null)
                                {
                                    Mitarbeiter += " bis zum " + dt.GetFenvitoDate("Austrittsdatum").Date.ToShortDateString();
                                }
                                else
                                {
                                    Mitarbeiter += " unbefristet";
                                }
                            }
                            else if (MaxDatum == null)
                            {
                                Mitarbeiter = dt.GetString("Mitarbeiter") + " vom " + dt.GetFenvitoDate("Eintrittsdatum").Date.ToShortDateString();
                                if (dt.GetFenvitoDate("Austrittsdatum") != null)
                                {
                                    Mitarbeiter += " bis zum " + dt.GetFenvitoDate("Austrittsdatum").Date.ToShortDateString();
                                }
                                else
                                {
                                    Mitarbeiter += " unbefristet";
                                }
                            }

                            MaxDatum = Eintritt;
                        }
                    }

                    dt.Next();
                }
            }
            // True only if neither query produced a conflicting row.
            return Verfügbar;
        } 
    }
}
