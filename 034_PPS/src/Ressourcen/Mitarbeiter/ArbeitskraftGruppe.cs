/*
 * Represents a team of workers as a plannable resource, stored as one row in arbeitskraftgruppe
 * linked both ways to a row in ressourcenheader. The parameterless constructor creates both rows
 * in one transaction and locks the header row for editing. The other constructors load an existing
 * team through Load, and Save, Delete and Reject write or discard changes under the same row lock.
 * Member workers are loaded lazily from arbeitskraft by TeamID, and each new member is checked
 * against the team specification by comparing shift model and current shift. Costs are summed over
 * the members and averaged unless the specification is Team, and changes to labelled properties
 * are recorded through the HistoryLogHelper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.Base;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.JSON;
using PPS.Betriebsmittel;
using PPS.Konstanten;
using PPS.Planung;
using WindowsControlLibrary;
using PPS.Enumerations;
using PPS.Planung.Technologien.Logging;
using Betriebskalender.EinsatzPlanung;
using PPS.Ressourcen.Mitarbeiter;

namespace PPS.Ressourcen.Mitarbeiter
{
    /// <summary>
    /// Zusammenfassung für ArbeitskraftGruppe.
    /// </summary>
    public class ArbeitskraftGruppe : AbstractDetaildatensatz, ILockableDatensatz, IRessourcenInterface, IExpandable, ITechnologiePositionInterface
    {
        #region private Members
        private WindowsControlLibrary.Benutzerverwaltung.User user;
        private DB_Connection dbConn;
        /// <summary>
        /// Row lock on the ressourcenheader row identified by headerID; it can only be built once
        /// headerID is known.
        /// </summary>
        private DataRowLocker rowLocker;
        /// <summary>
        /// When true, KostenBerechnung first makes each member reread its costs from master data;
        /// it is set only while GetNeueKostenAusStamm runs.
        /// </summary>
        private bool neueKostenLesen;
        /// <summary>
        /// True from the parameterless constructor until the first successful Save or Delete;
        /// Reject uses it to decide between deleting and just leaving edit mode.
        /// </summary>
        private bool isnew;
        /// <summary>
        /// Set on creation and via SetModified; while true, every read of Kostenobjekt rebuilds the
        /// cost object.
        /// </summary>
        private bool modified;
        private bool deleted;
        /// <summary>
        /// Primary key of the linked ressourcenheader row.
        /// </summary>
        private int headerID;
        /// <summary>
        /// Primary key of the arbeitskraftgruppe row; it is also the TeamID value in arbeitskraft
        /// rows.
        /// </summary>
        private int ArbeitskraftGruppenID;
        /// <summary>
        /// Null until first read through ArbeitskraftListe, which then fills it from the database.
        /// </summary>
        private ArrayList arbeitskraftListe;
        private SpezifikationStatus spstatus;
        /// <summary>
        /// Cached cost object, rebuilt by the Kostenobjekt getter.
        /// </summary>
        private PPS.Planung.Kostenobjekt k;
        private LaufnummerAlpha lfdnr;
        private HistoryLogHelper histLogHelper;
        #endregion
        #region IRessourcenInterface
        /// <summary>
        /// A team always counts as a human resource.
        /// </summary>
        public bool IsHumanRessource
        {
            get { return true; }
        }
        #endregion
        #region ITechnologiePositionInterface Members
        /// <summary>
        /// Both accessors always throw, so callers must not use this property for teams.
        /// </summary>
        public PPS.Organisationseinheiten.Werkbereich Werkbereich
        {
            get
            {
                throw new NotImplementedException(Sprachtools.Translate("Arbeitskraftgruppen können keinem Werkbereich zugeordnet werden!"));
            }
            set
            {
                throw new NotImplementedException(Sprachtools.Translate("Arbeitskraftgruppen können keinem Werkbereich zugeordnet werden!"));
            }
        }
        #endregion
        #region Konstruktoren
        /// <summary>
        /// NeuAnlage
        /// </summary>
        public ArbeitskraftGruppe()
        {
            // Uses the current user's connection for every later query of this instance.
            this.user = User.Current;
            dbConn = user.Datenbankverbindung;
			isnew = true;
            modified = true;
            ISOcode isoCode = WindowsControlLibrary.Benutzerverwaltung.User.Current.ISO639_2B;
            zjBezeichnung = new ZJson(isoCode);
            zjMatchCode = new ZJson(isoCode);

            // Transaktion starten
            try
            {
                // All inserts and the back-reference update below run in one transaction, so a
                // failure leaves neither row behind.
                dbConn.BeginTransaction();
                // Creation time is taken from the database server, not from the client clock.
                angelegtAm = dbConn.GetDateTime();
                typ = new Struktur(User.Current, (int)StrukturTyp.Arbeitskraftgruppe);
                // The next free number is drawn from ressourcenheader.aNummer, restricted to rows
                // of the team structure type.
                lfdnr = new LaufnummerAlpha(NummerTyp.Arbeitskraftgruppe, "ressourcenheader", "aNummer",
                    "TypID=" + typ.StrukturID);
                this.nummer = lfdnr.Nummer;
                // The header row is inserted first because the team row needs its generated ID.
                headerID = dbConn.InsertValues_ID("ressourcenheader", new Parameter("dateAngelegtAm", AngelegtAm),
                    new Parameter("aNummer", nummer),
					new Parameter("TypID",typ.StrukturID));
				ArbeitskraftGruppenID = dbConn.InsertValues_ID("arbeitskraftgruppe", 
					new Parameter("ArbeitskraftGruppenID", ArbeitskraftGruppenID), 
					new Parameter("RessourcenHeaderID", headerID));
                
                // The header only gets its RessourcenID after the team row exists, which is why a
                // second update is needed to link the two rows both ways.
                dbConn.UpdateValues("ressourcenheader", "RessourcenHeaderID="+headerID, new Parameter("RessourcenID", ArbeitskraftGruppenID));

                // The locker needs headerID, so it is created after the inserts; QueryEditmode
                // then locks the new row and reloads it through Load.
                rowLocker = this.CreateDataRowLocker();
                QueryEditmode();

                dbConn.Commit();
            }
            catch (Exception e)
            {
                // Any failure undoes the inserts; callers receive an ApplicationException carrying
                // only the original message.
                dbConn.Rollback();
                throw new ApplicationException(e.Message);
            }
        }
        /// <param name="id">2009-04-15 bzgl. Linkliste: ComboBoxEditPlus übergibt nur ID an Funktionen</param>
        public ArbeitskraftGruppe(int id)
        {
            this.user = User.Current;
            dbConn = user.Datenbankverbindung;
            // The ID is set before Load so that later calls such as QueryEditmode reload the same
            // record.
            this.ArbeitskraftGruppenID = id;
            this.Load(id);
        }
        public ArbeitskraftGruppe(string gruppenNummer)
        {
            this.user = User.Current;
            dbConn = user.Datenbankverbindung;
            // Looks up the team by its number; the number is escaped by DbTools.ValueToDBValue
            // before being put into the query.
            using(IDataReaderEx dbReader = dbConn.getResultReaderEx("SELECT ArbeitskraftGruppenID FROM arbeitskraftgruppe a LEFT JOIN ressourcenheader h ON h.RessourcenHeaderID=a.ressourcenheaderId WHERE aNummer="+DbTools.ValueToDBValue(gruppenNummer)))
            {
                // No matching number means no team, which is reported as a not-found exception.
                if(!dbReader.Read())
                {
                    throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Arbeitsplatz wurde nicht gefunden!"));
                }

                this.ArbeitskraftGruppenID = dbReader.GetInt32("ArbeitskraftGruppenID");
            }
            
            this.Load(this.ArbeitskraftGruppenID);
        }
        #endregion
        #region IRessourcenInterface Members

        public StrukturTyp StrukturTyp
        {
            get
            {
                return StrukturTyp.Arbeitskraftgruppe;
            }
        }

        public int RessourcenHeaderID
        {
            get
            {
                return headerID;
            }
        }
        /// <summary>
        /// Teams have no shift model set of their own, so zero is returned.
        /// </summary>
        public int SchichtModellSetID
        {
            get
            {
                return 0;
            }
        }
        #endregion
        #region Laden/Speicher/Löschen
        /// <summary>
        /// private
        /// Lädt alle Werte in das Objekt:
        /// </summary>
        /// <param name="id">ID des zu ladenden Objekts</param>
        private void Load(int id)
        {
            // The multilingual name and match code objects are recreated for the current user's
            // language before being filled.
            ISOcode isoCode = WindowsControlLibrary.Benutzerverwaltung.User.Current.ISO639_2B;
            zjBezeichnung = new ZJson(isoCode);
            zjMatchCode = new ZJson(isoCode);

            //2009-05-08 getReaderEx statt getReader, da sonst Fehler in Logik und Funktion
            using (IDataReaderEx dbReader = dbConn.getResultReaderEx("SELECT a.*,h.*,h.RessourcenHeaderID as HeaderID, h.eStatus as HStatus, a.eStatus as AGStatus  FROM arbeitskraftgruppe a,ressourcenheader h WHERE a.ArbeitskraftGruppenID=" +
                id +
                " AND h.ressourcenHeaderID=a.RessourcenHeaderID AND h.TypID=" + (int)StrukturTyp.Arbeitskraftgruppe))
            {
                if (!dbReader.Read())
                {
                    throw new ZephirRecordNotFoundException(Sprachtools.Translate("Das Team wurde nicht gefunden!"));
                }

                this.zjBezeichnung.JSON  = dbReader.GetString("aBezeichnung");
                this.zjMatchCode.JSON    = dbReader.GetString("aMatchCode");

                // History is switched off while loading because the Nummer, BeschreibungRTF and
                // StatusRessource setters would otherwise record the loaded values as user
                // changes.
                History.Enabled       = false;
                Nummer                = dbReader.GetString("aNummer");
                angelegtAm            = dbReader.GetDateTime("dateAngelegtAm");
                letzteÄnderung        = dbReader.GetZephirDate("dateletzteAenderung");
                headerID              = dbReader.GetInt32("HeaderID");
                this.BeschreibungRTF  = dbReader.GetString("aBemerkung");
                StatusRessource       = RessourcenStatus.GetByID(dbReader.GetInt32("HStatus"));
                // The field is set directly, bypassing the SpStatus setter and its history entry.
                spstatus              = SpezifikationStatus.GetByID(dbReader.GetInt32("AGStatus"));
                History.Enabled = true;
            }
            // Load is also called from QueryEditmode, so an existing locker is kept instead of
            // replaced.
            if (rowLocker == null)
            {
                rowLocker = CreateRowVersionInfo();
            }
        }
        /// <summary>
        /// Builds a fresh list with one Arbeitskraft per row whose TeamID is this team; each member
        /// loads itself by ID, and an empty team gives an empty list.
        /// </summary>
        private void ArbeitskraftListeLoad()
        {
            arbeitskraftListe = new ArrayList();
            using (IDataReaderEx dbReader = dbConn.getResultReaderEx("SELECT * FROM arbeitskraft a WHERE a.TeamID="+ArbeitskraftGruppenID))
            {
                while(dbReader.Read())
                {
                    Arbeitskraft k = new Arbeitskraft(dbReader.GetInt32("ArbeitskraftID"));
                    arbeitskraftListe.Add(k);
                }
            }
        }
        /// <summary>
        /// Listet alle Werkbereichsids der dem Team zugeordneten Arbeitskräfte auf. Eine Exakte Überprüfung der Funktion der Arbeitskräfte am Arbeitsplatz
        /// erfolgt nicht. Das ist Sache der User.
        /// </summary>
        public List<int> LoadWerkbereichIDs()
        {
            List<int> wbIds = new List<int>();
            // DISTINCT makes each work area appear once even when several members share it; a team
            // without members yields an empty list.
            using(IDataReaderEx bReader = dbConn.getResultReaderEx("SELECT DISTINCT h.werkbereichID FROM arbeitskraft a JOIN ressourcenHeader h ON h.ressourcenHeaderID=a.ressourcenHeaderID AND a.teamid="+this.ArbeitskraftGruppenID))
            {
                while(bReader.Read())
                {
                    wbIds.Add(bReader.GetInt32("werkbereichid"));
                }
            }

            return wbIds;
        }
        /// <summary>
        /// Counts members by TeamID with the current user's connection, without building a team
        /// object; returns 0 if the query gives no row.
        /// </summary>
        public static int GetAnzahlSubRessourcen(int ArbeitskraftGruppenID)
        {
            using (IDataReaderEx dbReader = User.Current.Datenbankverbindung.getResultReaderEx("Select count(Arbeitskraftid) as cnt from arbeitskraft where TeamID=" + ArbeitskraftGruppenID))
            {
                if (dbReader.Read())
                {
                    return dbReader.GetInt32("cnt");
                }
            }
            return 0;
        }

        /// <summary>
        /// Teams are not assigned to a pool, so zero is returned.
        /// </summary>
        public int PoolID
        {
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// 2009-03-04: Verallgemeinertes Beschreibungsfeld
        /// </summary>
        public void Save()
        {
            try
            {
                dbConn.BeginTransaction();
                // Both tables are updated in one transaction: the team row gets remark,
                // specification and remark history, the header gets name, match code, number and
                // resource status.
                this.dbConn.UpdateValues("ArbeitskraftGruppe", "ArbeitskraftGruppenID = " + ArbeitskraftGruppenID,
                    new Parameter("aBemerkung", BeschreibungRTF),
					new Parameter("eStatus", spstatus),
                    //2010-02-09 Beschreibung History
                    new Parameter("aBemerkungHistory", base.BeschreibungHistoryRTF)
                    );

                // A team saved without a resource status is stored as Frei.
                if (ressourcenStatus == null)
                {
                    ressourcenStatus = RessourcenStatus.Frei;
                }
                this.dbConn.UpdateValues("RessourcenHeader", "RessourcenHeaderID = " + headerID,
                        new Parameter("RessourcenID", ID),
                        new Parameter("aBezeichnung", Bezeichnung),
                        new Parameter("amatchCode", this.MatchCode),
                        new Parameter("aNummer", Nummer),
                        new Parameter("eStatus", ressourcenStatus.ID));

                // Updates the row lock's version information on the header row before the commit.
                this.rowLocker.Modify();
                this.dbConn.Commit();//History erst nach commit, da sonst beim Fehlschlag Erfassung uU die History erzeugt wird

                History.Save();
                this.isnew = false;
                this.modified = false;
            }
            catch (ZephirDuplicateEntryException)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Die Teamnummer ist bereits vergeben!\nBitte wählen Sie eine andere aus!"));
            }
            catch (ZephirIllegalOperationException illegalEx)
            {
                dbConn.Rollback();
                throw new ApplicationException(illegalEx.Message);
            }
            catch (Exception)
            {
                // Any other error is rethrown unchanged after rolling back.
                dbConn.Rollback();
                throw;
            }
        }
        /// <summary>
        /// Stores the assignment through the worker first; only if that succeeds is the worker
        /// added to the member list, which loads it from the database first if needed.
        /// </summary>
        public void SaveArbeitskraftZuordnung(Arbeitskraft ak)
        {
            try
            {
                ak.SaveTeamZuordnung(this.ID);
                ArbeitskraftListe.Add(ak);
            }
            catch (ZephirIllegalOperationException illegalEx)
            {
                throw new ApplicationException(illegalEx.Message);
            }
        }
        /// <summary>
        /// private aufrufen NACH setzen der Zustandslisten!
        /// </summary>
        /// <param name="ak"></param>
        private bool CheckContains(Arbeitskraft ak)
        {
            bool contains = false;

            foreach(Arbeitskraft a in this.ArbeitskraftListe)
            {
                if(ak.ID == a.ID)
                {
                    return true;
                }
            }

            return contains;
        }
        /// <summary>
        /// private aufrufen NACH setzen der Zustandslisten!
        /// </summary>
        /// <param name="ak"></param>
        public void CheckZuordnung(Arbeitskraft ak)
        {
            if(this.CheckContains(ak))
            {
                throw new ApplicationException(Sprachtools.Translate("Diese Arbeitkraft ist bereits zugeordnet!\nWählen Sie bitte eine andere."));
            }
            //2008-08-13: bei neuer Arbeitsgruppe gibt es noch keine Arbeitskraftliste
            if ( this.arbeitskraftListe == null ||
                 this.arbeitskraftListe.Count == 0 ||
                 this.spstatus == SpezifikationStatus.Keines )
                return;

            // Only the first member serves as reference, so the rule for the whole team depends on
            // that member's values.
            int[] schichtWerte   = this.SchichtWerte((Arbeitskraft)this.arbeitskraftListe[0]);
            int[] schichtWerteAk = this.SchichtWerte(ak);

            if(this.spstatus == SpezifikationStatus.Team)
            {
                //wenn das Schichtmodell und die aktuelle Schicht gleich sind        
                if(schichtWerte[0] == schichtWerteAk[0] && schichtWerte[1] == schichtWerteAk[1])
                    return;
                else
                    throw new ApplicationException(Sprachtools.Translate("Für die Arbeitsgruppe mit der Spezifikation TEAM können nur Arbeitskräfte\nmit dem gleichen Schichtmodell und mit der gleichen aktuellen Schicht zugeordnet werden."));
            }
            else //Spezifikation = Gespann
            {
                //wenn die Schichtmodelle der Arbeitskräfte gleich sind
                if(schichtWerte[0] == schichtWerteAk[0] && schichtWerte[1] != schichtWerteAk[1])
                    return;
                else
                    throw new ApplicationException(Sprachtools.Translate("Für die Arbeitsgruppe mit der Spezifikation GESPANN können nur Arbeitskräfte\nmit dem gleichen Schichtmodell und mit der unterschiedlichen aktuellen Anfangsschicht zugeordnet werden."));
            }
        }
        /// <summary>
        /// 2009-02-14: Funktion angepasst mit der Zuhilfenahme von Schichtmodellreferenz in der
        /// Arbeitskraft. So argumentiert die Arbeitskraft, dass für sie das aktuelle Schichtmodell
        /// zugrunde gelegt werden soll. ("Arbeitskräfte sollen sich untereinander abstimmen")
        /// </summary>
        /// <param name="ak"></param>
        /// <returns></returns>
        private EinsatzplanungObj SucheAktModell(Arbeitskraft ak)
        {
            //Keine Berechtigung Schichtmodell persönlich zu bestimmen
            string query = "SELECT smh.SchichtmodellID, smh.Eintrittsdatum, "
                         + "smh.Austrittsdatum, smh.AnfangsSchichtID, "
                         + "smh.SchichtmodellSetID, sm.WoAnzahl "
                         + "FROM schichtmodellhistoryset as smh LEFT JOIN SchichtModell sm ON smh.SchichtmodellID = sm.SchichtmodellID " 
                         + "WHERE smh.SchichtModellSetID = " + ak.SchichtModellSetID
                         + " ORDER BY smh.Eintrittsdatum";

            // The reference date is taken from the database server.
            DateTime aktDatum = this.dbConn.GetDate();

            EinsatzplanungObj modellObj = null;
            using (IDataReaderEx dbReader = dbConn.getResultReaderEx(query))
            {
                while(dbReader.Read())
                {
                    //Austrittsdatum enthält null wenn keines existiert, es gilt das Schichtmodell zum aktuellen Datum
                    if(aktDatum >= dbReader.GetZephirDate("Eintrittsdatum") && dbReader.GetZephirDate("Austrittsdatum") != null
                        && aktDatum <= dbReader.GetZephirDate("Austrittsdatum")
                        || aktDatum >= dbReader.GetZephirDate("Eintrittsdatum") 
                        && dbReader.GetZephirDate("Austrittsdatum") == null)
                    {
                        modellObj = new EinsatzplanungObj();
                        modellObj.SchichtModellID     = dbReader.GetInt32("SchichtModellID");
                        modellObj.RessEintrittsdatum  = dbReader.GetZephirDate("Eintrittsdatum");
                        modellObj.BeginWithSchichtID  = dbReader.GetInt32("AnfangsSchichtID");
                        modellObj.WoAnzahl            = dbReader.GetInt32("WoAnzahl");
                        break;
                    }
                }
            }

            return modellObj;
        }
        /// <summary>
        /// Mit Bestimmung der Wochenschichtanzahl kann man auch fehlende Wochen angeben und die entsprechende Anfangsschicht
        /// besser bestimmen. 
        /// 2009-02-18: Die erste Woche des Schichtmodells war auszulesen, bevor die Aktuelle Woche bestimmt wird
        /// </summary>
        /// <param name="modellObj"></param>
        /// <returns></returns>
        private int WocheNummerByAnfangsschicht(EinsatzplanungObj modellObj)
        {
            // Finds the lowest week number, and within it the earliest weekday, on which the
            // model's starting shift occurs; an empty result yields 0.
            string query = "SELECT wochennummer FROM modellaufbau where schichtmodellid = " + modellObj.SchichtModellID + " AND schichtid = " + modellObj.BeginWithSchichtID +
                           " ORDER BY Wochennummer, wochentag LIMIT 1";
            using (IDataReaderEx dbReader = dbConn.getResultReaderEx(query))
            {
                if(dbReader.Read())
                {
                    return dbReader.GetInt32("wochennummer");
                }
                else
                {
                    //2009-05-03 Wenn das Schichtmodell leer ist
                    return 0;
                }
            }
        }
        /// <summary>
        /// 2009-02-14: Ermittelt das aktuelle Datum und wieviele Wochen seit
        /// der Zeit vergangen sind.
        /// </summary>
        /// <returns></returns>
        private int AktuellewocheByDatum(EinsatzplanungObj modellObj, DateTime aktDatum, int woNrAnfangsschicht)
        {
            int aktWo = 0;
            //2009-02-18: Ich berechne mindestens je einmal Differenz, sofern Wo der
            //Datumseinträge anders sind, Berechnung mit fixer Zahl (7) nicht richtig
            aktWo = AbstandWochen(modellObj.RessEintrittsdatum.Date, aktDatum) + woNrAnfangsschicht;

            while (aktWo - modellObj.WoAnzahl > 0)
            {
                aktWo -= modellObj.WoAnzahl;
            }

            return aktWo;
        }
        /// <summary>
        /// Berechnet den Abstand der Wochen
        /// </summary>
        /// <param name="datum1"></param>
        /// <param name="datum2"></param>
        /// <returns></returns>
        private int AbstandWochen(DateTime datum1, DateTime datum2)
        {
            int abstand = 0;
            DateTime montagDatum1 = new DateTime();
            DateTime montagDatum2 = new DateTime();
            int dayOfWeek = (int)datum1.DayOfWeek;
            // DayOfWeek gives Sunday as 0; mapping it to 7 makes Sunday the last day of the week,
            // so a Sunday moves back 6 days to its Monday.
            if (dayOfWeek == 0)
            {
                dayOfWeek = 7;
            }

            montagDatum1 = datum1.AddDays(-dayOfWeek + 1);
            dayOfWeek = (int)datum2.DayOfWeek;
            if (dayOfWeek == 0)
            {
                dayOfWeek = 7;
            }
            montagDatum2 = datum2.AddDays(-dayOfWeek + 1);    
            // Only the date parts are compared, so a time of day on datum2 does not add a week.
            while (montagDatum2.Date.CompareTo(montagDatum1.Date) > 0)
            {
                montagDatum1 = montagDatum1.AddDays(7);
                abstand++;
            } 
            
            return abstand;
        }
        /// <summary>
        /// 2009-02-14: Sucht aus dem Aktuellen Schichtmodell die aktuelle Schicht
        /// </summary>
        /// <returns></returns>
        private int SchichtByArbeitskraft(EinsatzplanungObj modellObj, DateTime aktDatum, int aktWoNr)
        {
            int akSchicht = 0;     
            int wochentag = (int)aktDatum.DayOfWeek;
            wochentag = (wochentag == 0) ? 7 : wochentag;
            string query = "SELECT SchichtID FROM modellaufbau "
                         + "WHERE schichtmodellid = " + modellObj.SchichtModellID
                         + " AND wochennummer = " + aktWoNr
                         + " AND wochentag = " + wochentag;

            using (IDataReaderEx dbReader = this.dbConn.getResultReaderEx(query))
            {
                if (dbReader.Read())
                {
                    akSchicht = dbReader.GetInt32("SchichtID");
                }
            }   
  
            return akSchicht;
        }
        /// <summary>
        /// 2009-02-18: Fasst die Werte als Object int[2] zusammen
        /// </summary>
        /// <param name="ak"></param>
        /// <returns></returns>
        private int[] SchichtWerte(Arbeitskraft ak)
        {
            // A worker without a model valid today cannot be compared, so the assignment check
            // fails with a message.
            EinsatzplanungObj akObj  = this.SucheAktModell(ak);
            if (akObj == null)
            {
                throw new ApplicationException(Sprachtools.Translate("Für die Arbeitskraft ist zum aktuellen Datum kein Schichtmodell hinterlegt!"));
            }
            int woNrAnfangsschicht = this.WocheNummerByAnfangsschicht(akObj);
            int aktWo = this.AktuellewocheByDatum(akObj, this.dbConn.GetDate(), woNrAnfangsschicht);
            int akSchicht = this.SchichtByArbeitskraft(akObj, this.dbConn.GetDate(), aktWo);
            
            // Index 0 is the shift model ID, index 1 the current shift ID, as compared in
            // CheckZuordnung.
            return new int[2] {akObj.SchichtModellID, akSchicht};
        }
		/// <summary>
		/// Löscht Ihre Daten aus der Datenbank.
		/// </summary>
        public void Delete()
        {
			// Edit mode is requested before the transaction and outside the try block, so a lock
			// held by another user stops the delete with that exception.
			QueryEditmode();

            try
            {
                dbConn.BeginTransaction();
				// Members are detached by clearing their TeamID before the team row is deleted.
				dbConn.UpdateValues("Arbeitskraft", "TeamID = " + ArbeitskraftGruppenID,
					new Parameter("TeamID", null));
                this.dbConn.DeleteRow("ArbeitskraftGruppe", "ArbeitskraftGruppenID=" + this.ID);
                // The header row is deleted last, after the team row that refers to it.
                this.dbConn.DeleteRow("RessourcenHeader", "RessourcenHeaderID=" + headerID);
                dbConn.Commit();

                History.Delete();

                deleted = true;
                this.isnew = false;
                this.modified = false;
            }
            catch(ZephirConstraintException)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Die Arbeitskraftgruppe kann nicht gelöscht werden da sie noch verwendet wird!"));
            }
            catch(Exception e)
            {
                dbConn.Rollback();
                throw new ApplicationException(e.Message);
            }
        }
        #endregion
        #region public methods
        /// <summary>
        /// Reading the list loads it on first access; the setter replaces it without touching the
        /// database.
        /// </summary>
        public ArrayList ArbeitskraftListe
        {
            get
            {
                if(this.arbeitskraftListe == null)
                {
                    ArbeitskraftListeLoad();
                }
                return this.arbeitskraftListe;
            }
            set
            {
                this.arbeitskraftListe = value;
            }
        }
        /// <summary>
        /// Prüft ob in der Liste der referenzierte Mitarbeiter vorhanden ist, die als nicht mehr aktiv zurückgemeldet wurden und
        /// gibt eine Liste mit den inaktiven Mitarbeitern zurück
        /// </summary>
        /// <returns></returns>
        public ArrayList EnthaeltInaktiveArbeitskräfte()
        {
            ArrayList liste= new ArrayList();
            foreach (Arbeitskraft ak in this.ArbeitskraftListe)
            {
                if (!ak.NochAktiv)
                {
                    liste.Add(ak);
                }
            }
            return liste;
        }
        #endregion
        #region MitarbeiterTeamZuordnung
        /// <summary>
        /// 2009-02-18 Aus Arbeitskraftliste entfernen  - oberflächengesteuert
        /// </summary>
        public void LöscheArbeitskraftZuordnung(Arbeitskraft a)
        {
            try
            {
                a.LöscheTeamZuordnung();
                this.arbeitskraftListe.Remove(a);
            }
            catch (ApplicationException)
            {
                // Any ApplicationException from the worker is reported as the record being edited
                // by someone else.
                throw new ApplicationException(Sprachtools.Translate("Der Datensatz wird gerade bearbeitet und kann daher nicht entfernt werden!"));
            }
        }
        #endregion

        #region Kostenobjekt
        /// <summary>
        /// The cost object is rebuilt whenever none exists yet or the team is marked modified, and
        /// the cached one is returned otherwise.
        /// </summary>
        public override PPS.Planung.Kostenobjekt Kostenobjekt
        {
            get
            {
                if(k == null || modified)
                {
                    k = new Kostenobjekt();
                    this.KostenBerechnung();
                }
                return k;
            }
        }
        /// <summary>
        /// Adds TPLohn, TS and Fix costs over all members, then divides by the member count for
        /// Gespann and Keines. For example, two members with wage costs 20 and 30 give 50 for Team
        /// and 25 for Gespann.
        /// </summary>
        private void KostenBerechnung()
        {
            bool mod = modified;
            // modified is cleared during the loop so that each this.Kostenobjekt read below
            // returns the object just created instead of building a new one; the saved value is
            // restored at the end.
            modified = false;
            // With no members the new cost object stays as created.
            if(this.ArbeitskraftListe != null && this.ArbeitskraftListe.Count > 0)
            {
                foreach(Arbeitskraft ak in this.ArbeitskraftListe)
                {
                    //2009-04-08: wenn Kosten nicht aus dem Stammeintrag gelesen: wird immer die hinterlegte Stufe hergenommen
                    if(neueKostenLesen)
                        ak.GetNeueKostenAusStamm();

                    this.Kostenobjekt.KostenTPLohn  += ak.Kostenobjekt.KostenTPLohn;
                    this.Kostenobjekt.KostenTS      += ak.Kostenobjekt.KostenTS;
                    this.Kostenobjekt.KostenFix     += ak.Kostenobjekt.KostenFix;
                }

                //2009-09-15: Gespann und gemischt: alle KostenArten verteilen
                if (this.SpStatus == SpezifikationStatus.Gespann
                  || this.SpStatus == SpezifikationStatus.Keines)
                {
                    Kostenobjekt.KostenTPLohn /= ArbeitskraftListe.Count;
                    Kostenobjekt.KostenTS     /= ArbeitskraftListe.Count;
                    Kostenobjekt.KostenFix    /= ArbeitskraftListe.Count;
                }
            }
            modified = mod;
        }
        /// <summary>
        /// Berechnet die Kosten des Mitarbeiters neu aus den vorhandenen Stammdaten.
        /// Jeweils der Stundensatz eines Mitarbeiters.
        /// 2009-04-15: keine spezielle Berechnung für Linkliste nötig, dass der Schalter auf True gesetzt wird wurde verschoben
        /// </summary>
        /// <returns> Kostenobjekt </returns>
        public PPS.Planung.Kostenobjekt GetNeueKostenAusStamm()
        {
            // The flag only takes effect if the getter below recalculates, which happens when no
            // cost object exists yet or modified is set.
            neueKostenLesen = true;//Besondere Berechnung für Linkliste

            PPS.Planung.Kostenobjekt kosten = this.Kostenobjekt;

            neueKostenLesen = false;

            return kosten;
        }
        #endregion

        #region IDatensatz Members
        /// <summary>
        /// Hides the base ID and maps it to the team row's key.
        /// </summary>
        public new int ID
        {
            get
            {
                return this.ArbeitskraftGruppenID;
            }
            set
            {
                this.ArbeitskraftGruppenID = value;
            }
        }
        public new bool IsNew
        {
            get
            {
                return this.isnew;
            }
        }
        public bool Deleted
        {
            get
            {
                return deleted;
            }
        }
        public bool Modified
        {
            get { return modified; }
        }

        public SpezifikationStatus SpStatus
        {
            get
            {
                return spstatus;
            }
            // Records the change in the history before storing it; with no previous value an empty
            // old value is logged.
            set
            {
                if (spstatus == null)
                {
                    History.AddEntry(new HistoryCheckEntry("", value.Bezeichnung, ArbeitskraftGruppeKonstanten.SPEZIFIKATION_PROPNAME), false);
                }
                else
                {
                    History.AddEntry(new HistoryCheckEntry(SpStatus.Bezeichnung, value.Bezeichnung, ArbeitskraftGruppeKonstanten.SPEZIFIKATION_PROPNAME));
                }
                spstatus = value;
            }
        }

        /// <summary>
        /// Marks the team changed, which also forces the next cost recalculation.
        /// </summary>
        public void SetModified()
        {
            this.modified = true;
        }
        public void SetModified(bool val)
        {
            modified = val;
        }
        public override string Bezeichnung
        {
            get
            {
                return base.Bezeichnung;
            }
            set
            {
                // Each text setter logs old and new value in the history before changing the base
                // value.
                History.AddEntry(new HistoryCheckEntry(base.Bezeichnung, value, Konstanten.Konstanten.BEZ_PROPNAME));
                base.Bezeichnung = value;
            }
        }
        public override string MatchCode
        {
            get
            {
                return base.MatchCode;
            }
            set
            {
                History.AddEntry(new HistoryCheckEntry(base.MatchCode, value, Konstanten.Konstanten.MATCHCODE_PROPNAME));
                base.MatchCode = value;
            }
        }
        public override string BeschreibungRTF
        {
            get
            {
                return base.BeschreibungRTF;
            }
            set
            {
                History.AddEntry(new HistoryCheckEntry(base.BeschreibungRTF, value, Konstanten.Konstanten.BEMERK_PROPNAME));
                base.BeschreibungRTF = value;
            }
        }
        public override RessourcenStatus StatusRessource
        {
            get
            {
                return base.StatusRessource;
            }
            set
            {
                // With no previous status an empty old value is logged.
                if (base.StatusRessource == null)
                {
                    History.AddEntry(new HistoryCheckEntry("", value.Bezeichnung, Konstanten.Konstanten.STATUS_PROPNAME), false);
                }
                else
                {
                    History.AddEntry(new HistoryCheckEntry(base.StatusRessource.Bezeichnung, value.Bezeichnung, Konstanten.Konstanten.STATUS_PROPNAME));
                }
                base.StatusRessource = value;
            }
        }
        public override string Nummer
        {
            get
            {
                return base.Nummer;
            }
            set
            {
                // Number changes are logged through AendereNummer with old and new number.
                History.AendereNummer(this.Nummer, value);
                base.Nummer = value;
            }
        }

        public HistoryLogHelper History
        {
            get
            {
                // Created on first use and then kept for the lifetime of the object.
                if (histLogHelper == null)
                {
                    histLogHelper = new HistoryLogHelper(this, HistoryTables.ArbeitskraftGruppe);
                }
                return histLogHelper;
            }
        }

        private DataRowLocker CreateRowVersionInfo()
        {
            // Locks the header row by headerID, so it must only be called after headerID is set.
            return new DataRowLocker(User.Current, "RessourcenHeader", "RessourcenHeaderID", headerID);
        }

        private DataRowLocker CreateDataRowLocker()
        {
            return new DataRowLocker(WindowsControlLibrary.Benutzerverwaltung.User.Current, "RessourcenHeader", "RessourcenHeaderID", headerID);
        }

        /// <summary>
        /// Requests the row lock; when it is granted the team is reloaded from the database so
        /// editing starts from the stored state, otherwise false is returned without reloading.
        /// </summary>
        public bool QueryEditmode()
        {
            try
            {
                if (rowLocker.QueryEditmode())
                {
                    this.Load(this.ArbeitskraftGruppenID);
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException e)
            {
                //2010-01-07: Fehlermeldung wurde nicht übersetzt
                throw new ApplicationException(Sprachtools.Translate("Das Team kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird", e.User.VollName));
            }
        }

        public void LeaveEditmode()
        {
            this.rowLocker.LeaveEditmode();
        }
        public bool Editiermodus
        {
            get { return rowLocker.Editiermodus; }
        }

        /// <summary>
        /// Discards changes: a team never saved is deleted with its rows, an existing one leaves
        /// edit mode and is marked unmodified; in both cases pending history entries are rejected.
        /// </summary>
        public void Reject()
        {

            if (this.isnew)
            {
                this.Delete();
            }
            else
            {
                LeaveEditmode();
                this.modified = false;
            }
            History.Reject();
        }
        #endregion
        #region ITechnologiePositionInterface Members
        /// <summary>
        /// Returns the member list itself, loading it first if needed.
        /// </summary>
        public ArrayList ReferenzierteObjekteLaden()
        {
            return this.ArbeitskraftListe;
        }
        public ArrayList ReferenziertePositionen
        {
            get
            {
                return this.ReferenzierteObjekteLaden();
            }
        }
        #endregion
    }
}
