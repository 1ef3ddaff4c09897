using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;
using Betriebskalender.EinsatzPlanung;
using PPS.Enumerations;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary.Base;
using DatabaseLibrary;
using WindowsControlLibrary.Strukturen;

namespace PPS.Ressourcen
{
	/// <summary>
	/// Implementiert die Verwaltung der Mitarbeiterteams, sowie deren Berechnung
	/// </summary>
	public class ArbeitskraftGruppe : Stammdaten.AbstractDetaildatensatz, DatabaseLibrary.Base.ILockableDatensatz, IRessourcenInterface, IExpandable, ITechnologiePositionInterface
	{		
		private User user;
		private DB_Connection dbConn;
		private DataRowLocker rowLocker;
		private bool neueKostenLesen;        

        private bool isnew = false, modified = false, deleted = false;
		private int headerID;
		private int ArbeitskraftGruppenID;
		
		/// <summary>
		/// Für die Instanz wird just in time die Liste der zugeordneten Arbeitkräfte geladen.
		/// </summary>
		private ArrayList arbeitskraftListe;
		private SpezifikationStatus spstatus;
        private Kostenobjekt k;
        private LaufnummerAlpha lfdnr;

        #region "HistoryLogging"
        private Planung.Technologien.Logging.HistoryLogHelper histLogHelper;
        #endregion

        /// <summary>
        /// Handelt es sich bei der Ressource um eine Arbeitskraft?
        /// </summary>
        public bool IsHumanRessource
        {
            get
            {
                // Teams always count as human resources, whatever their members are.
                return true;
            }
        }				

        /// <summary>
        /// Löst eine Ausnahme aus, da Arbeitskraftgruppen keinem Werkbereich zugeordnet sein können
        /// </summary>
        public Stammdaten.Werkbereich Werkbereich
        {
            get
            {
                // Both getter and setter always throw, so generic resource code must not touch
                // Werkbereich for a team.
                throw new NotImplementedException(Sprachtools.Translate("Arbeitskraftgruppen können keinem Werkbereich zugeordnet werden!"));
            }
            set
            {
                throw new NotImplementedException(Sprachtools.Translate("Arbeitskraftgruppen können keinem Werkbereich zugeordnet werden!"));
            }
        }

		/// <summary>
		/// Erstellt einen neuen Arbeitkskraftsgruppendatensatz
		/// </summary>
		public ArbeitskraftGruppe()
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;																			

			isnew = true;
			modified = true;
			
			//Mitarbeitergruppendatensatz anlegen
			
			try
			{	
				//DB-Transaction starten
				dbConn.BeginTransaction();

				// The creation time comes from the database server's clock, not the client's.
				angelegtAm = dbConn.GetDateTime();

				//Schnittstelle zur Strukturtabelle (TypID)
				typ = new Struktur(User.Current,(int) StrukturTyp.Arbeitskraftgruppe);

				//Laufendenummernobjekt anlegen
				lfdnr = new LaufnummerAlpha(NummerTyp.Arbeitskraftgruppe,"Ressourcenheader","aNummer","TypID = " + typ.StrukturID);

				// The running number is drawn only among RessourcenHeader rows whose TypID is the
				// team structure type.
				nummer = lfdnr.Nummer;
				
				//Ressorcenheader anlegen
				headerID = dbConn.InsertValues_ID("RessourcenHeader",
					new Parameter("dateAngelegtAm",this.AngelegtAm),
					new Parameter("aNummer", this.Nummer),						
					new Parameter("TypID",typ.StrukturID)
					);
				
				//Arbeitkraftgruppe anlegen
				ArbeitskraftGruppenID = dbConn.InsertValues_ID("Arbeitskraftgruppe",
					new Parameter("ArbeitskraftGruppenID",this.ArbeitskraftGruppenID),
					new Parameter("RessourcenHeaderID",headerID));

				//Verbindung endgültig herstellen
				//(nach erfolgreichem Einfügen zunächst in "Ressourcenheader" ist der Aufbau der Datenverbindung möglich)
				//Update aktualisiert Datensatz
				//RessourcenheaderID eintragen!
				dbConn.UpdateValues("RessourcenHeader","RessourcenHeaderID ="+this.headerID,new Parameter("RessourcenID",this.ArbeitskraftGruppenID));
				
				// Lock and edit mode are set up inside the transaction, so a new team is already
				// held by the creating user when it becomes visible.
				rowLocker = CreateDataRowLocker();
				QueryEditmode();
				
				dbConn.Commit();
			}
			catch(Exception e)
			{				
				//Fehlerfall DB-Eintraege wieder entfernen
				dbConn.Rollback();				
				// The rollback removes the header and team rows again. Only the message survives
				// into the ApplicationException, not the original exception type.
				throw new ApplicationException(e.Message);
			}
		}


		/// <summary>
		/// Lädt einen bestehenden Arbeitskraftgruppendatensatz
		/// </summary>
		/// <param name="id">primaerschluessel des Arbeitkraftgruppendatensatzes</param>
		public ArbeitskraftGruppe(int id)
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;

			ArbeitskraftGruppenID = id;
				
			Load(id);
		}
        /// <summary>
        /// Lädt einen bestehenden Arbeitskraftgruppendatensatz
        /// </summary>
        /// <param name="gruppenNummer">Nummer der Arbeitskraftgruppe</param>
        public ArbeitskraftGruppe(string gruppenNummer)
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            // Backslashes and quotes are escaped because the number is concatenated into the SQL
            // text. A null number is searched as an empty string.
            string nummerSql = "'" + (gruppenNummer ?? "").Replace("\\", "\\\\").Replace("'", "''") + "'";
            using (IDataReaderEx r = dbConn.getResultReaderEx("SELECT ArbeitskraftGruppenID from ArbeitskraftGruppe a left join Ressourcenheader h on h.RessourcenHeaderID = a.ressourcenheaderId where aNummer=" + nummerSql))
            {


                // No match throws ZephirRecordNotFoundException. If several rows share the number,
                // the first one returned is used.
                if (r.Read() == false)
                {
                    throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Arbeitsplatz wurde nicht gefunden!"));
                }
                ArbeitskraftGruppenID = r.GetInt32("ArbeitskraftGruppenID");
            }

            // Load runs a second query by ID, so a team deleted in between still ends in
            // ZephirRecordNotFoundException.
            Load(ArbeitskraftGruppenID);
        }

		/// <summary>
		/// Liefert einen Hinweis auf den Strukturtyp der Komponente
		/// </summary>
		public StrukturTyp StrukturTyp
		{
			get
			{
				return StrukturTyp.Arbeitskraftgruppe;
			}				
		}
		
		/// <summary>
		/// Liefert die RessourcenheaderID
		/// </summary>
		public int RessourcenHeaderID
		{
			get
			{
				return this.headerID;
			}
			
		}

		/// <summary>
		/// Liefert 0 da eine Teamressource kein Schichtmodell besitzt
		/// </summary>
		public int SchichtModellSetID
		{
			get
			{
				// Always 0, because the team itself has no shift model; shift checks go through
				// the members' models.
				return 0;
			}
		}

		/// <summary>
		/// LaedtDaten
		/// </summary>
		/// <param name="id">ResourcenID</param>
		private void Load(int id)
		{						
			
			// The TypID filter keeps IDs of other resource types from loading as a team. Both
			// tables have eStatus and a header ID, so they are aliased as HStatus, AGStatus and
			// HeaderID.
			using (IDataReaderEx r = dbConn.getResultReaderEx("Select a.*,h.*,h.RessourcenHeaderID as HeaderID, h.eStatus as HStatus, a.eStatus as AGStatus  from ArbeitskraftGruppe a,RessourcenHeader h where a.ArbeitskraftGruppenID=" + id + " and h.ressourcenHeaderID = a.RessourcenHeaderID and h.TypID =" + (int)StrukturTyp.Arbeitskraftgruppe))
			{
				if (r.Read() == false)
				{
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Das Team wurde nicht gefunden!"));
				}			

				// History is switched off while fields are filled, so loading records no change
				// entries. It is switched on again only when every read succeeds.
				History.Enabled = false;
				bezeichnung = r.GetString("aBezeichnung");
				matchCode = r.GetString("aMatchCode");
				Nummer = r.GetString("aNummer");
				angelegtAm = r.GetDateTime("dateAngelegtAm");
				letzteÄnderung = r.GetZephirDate("dateletzteAenderung");
				headerID = r.GetInt32("HeaderID");
				BeschreibungRTF = r.GetString("aBemerkung");
				ressourcenStatus = RessourcenStatus.GetByID(r.GetInt32("HStatus"));
				this.spstatus = SpezifikationStatus.GetByID(r.GetInt32("AGStatus"));
				History.Enabled = true;
			}
			// The locker is built on the first load; the reload from QueryEditmode keeps the locker
			// that holds the lock.
			if (rowLocker == null)
				rowLocker = CreateRowVersionInfo();
		}

		/// <summary>
		/// Lädt ArbeitkraftListe
		/// </summary>
		private void ArbeitskraftListeLoad()
		{
			// The list is replaced on each call, and every member is loaded by its own
			// Arbeitskraft(id) query.
			this.arbeitskraftListe = new ArrayList();		

			using (IDataReaderEx r =dbConn.getResultReaderEx("SELECT * FROM arbeitskraft a WHERE a.TeamID=" + this.ArbeitskraftGruppenID))
			{
				while(r.Read()==true)
				{
					Arbeitskraft ak = new Arbeitskraft(r.GetInt32("arbeitskraftid"));
					this.arbeitskraftListe.Add(ak);
				}								
			}
		}

		public List<int> LoadWerkbereichIDs()
		{
			List<int> wIDs = new List<int>();
			// Returns each distinct Werkbereich of the members' headers; a team without members
			// gives an empty list.
			using (IDataReaderEx r = dbConn.getResultReaderEx("SELECT DISTINCT h.werkbereichID FROM arbeitskraft a JOIN ressourcenHeader h ON h.ressourcenHeaderID=a.ressourcenHeaderID AND a.teamid=" + ArbeitskraftGruppenID))
			{
				while (r.Read()==true)
				{
					wIDs.Add(r.GetInt32("werkbereichid"));
				}
			}
			return wIDs;
		}
		
		public static int GetAnzahlSubRessourcen(int ArbeitskraftGruppenID)
		{			
			// Counts members straight from the database without loading them; 0 when there are
			// none.
			using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx("Select count(Arbeitskraftid) as cnt from arbeitskraft where TeamID="+ArbeitskraftGruppenID))
			{
				if (r.Read() == true)
				{
					return r.GetInt32("cnt");
				}
			}
			return 0;			
		}

		/// <summary>
		/// Liefert 0, da Teams keine Ressourcenpools besitzen
		/// </summary>
		public int PoolID
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// Sichert den ArbeitskraftGruppendatensatz
		/// </summary>
		public void Save()
		{
			try
			{
                // Both tables and the lock's Modify share one transaction, so data and lock state
                // commit together.
                dbConn.BeginTransaction();

				dbConn.UpdateValues("ArbeitskraftGruppe","ArbeitskraftGruppenID = "+this.ArbeitskraftGruppenID,
					new Parameter("aBemerkung", this.BeschreibungRTF),
					new Parameter("eStatus",this.spstatus),
                    new Parameter("aBemerkungHistory", BeschreibungHistoryRTF));

				dbConn.UpdateValues("RessourcenHeader","RessourcenHeaderID = "+this.headerID,
					new Parameter("RessourcenID", this.ID),
					new Parameter("aBezeichnung",this.Bezeichnung),
					new Parameter("amatchCode",this.MatchCode),
					new Parameter("aNummer",this.Nummer),
					new Parameter("eStatus",this.StatusRessource.ID)
					);

				rowLocker.Modify();	

				dbConn.Commit();
				// History is written only after the commit, so a failed save leaves no history
				// entries.
				History.Save();
				
				isnew =false;
				modified = false;
			}
			catch(ZephirDuplicateEntryException)
			{
                dbConn.Rollback();
				// A duplicate team number rolls back both updates and surfaces as a translated
				// message.
				throw new ApplicationException(Sprachtools.Translate("Die Teamnummer ist bereits vergeben!\nBitte wählen Sie eine andere aus!"));
			}
			catch(DatabaseLibrary.Base.ZephirIllegalOperationException e)
			{
				dbConn.Rollback();
				throw new ApplicationException(e.Message);
			}
			catch(Exception)
			{
				dbConn.Rollback();
				throw;
			}
        }

		/// <summary>
		/// Speichert die Zuordnung der Arbeitskraft zum Team
		/// </summary>
		/// <param name="ak">Arbeitskraftdatensatz</param>
		public void SaveArbeitskraftZuordnung(Arbeitskraft ak)
		{						
			try
			{
				// The database assignment comes first; the member is added to the in-memory list
				// only if that succeeds.
				ak.SaveTeamZuordnung(this.ID);
				this.ArbeitskraftListe.Add(ak);
			}
			catch(DatabaseLibrary.Base.ZephirIllegalOperationException e)
			{
				throw new ApplicationException(e.Message);
			}
        }

		/// <summary>
		/// Prüft ob ein Mitarbeiter demTeeam zugeordnet ist
		/// </summary>
		/// <param name="ak"></param>
		/// <returns></returns>
		private bool CheckContains(Arbeitskraft ak)
		{
			bool result = false;
			foreach (Arbeitskraft arbeitkraft in this.ArbeitskraftListe)
			{
				if (ak.ID == arbeitkraft.ID)
				{
					result =  true;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Rules for adding a member. The same ID twice is always rejected. The shift check is
		/// skipped when the list is not loaded, is empty, or the status is Keines. Otherwise only
		/// the first member serves as reference. Team needs the same model and the same current
		/// shift; any other status needs the same model and a different current shift.
		/// </summary>
		public void CheckZuordnung(Arbeitskraft ak)
		{
			if (CheckContains(ak)) 
			{
				throw new ApplicationException(Sprachtools.Translate("Diese Arbeitkraft ist bereits zugeordnet!\nWählen Sie bitte eine andere."));
			}

			//Sonderfall bei erstem Mitarbeiter in der Liste --> Prüfung entfällt
			if ((arbeitskraftListe == null) || (arbeitskraftListe.Count == 0) || (this.spstatus==SpezifikationStatus.Keines))
			{
				return;
			}
				
			//schichtmodell und aktuelle Schicht des (ersten) Teammitarbeiters prüfen
			int[] erste, gv;
			// Only the first listed member is compared; consistency among the others follows from
			// each of them having passed this check when added.
			Arbeitskraft arbeitskraft = (Arbeitskraft)this.arbeitskraftListe[0];

			erste = this.SchichtWerte(arbeitskraft);
			gv = this.SchichtWerte(ak);

			if (this.spstatus==SpezifikationStatus.Team)
			{			
				//Prüfen ob Schichtmodell und aktuelle schicht gleich bzw. neuer mitarbeiter im schichtmodell vorhanden Anfangsschicht unbekannt
				//gleiches schichtmodell, gleiche Anfangsschicht
				if ((erste[0] == gv[0]) && (erste[1] == gv[1]))
				{
					return;
				}
				else
				{
					throw new ApplicationException(Sprachtools.Translate("Für die Arbeitsgruppe mit der Spezifikation TEAM können nur Arbeitskräfte\nmit dem gleichen Schichtmodell und mit der gleichen aktuellen Schicht zugeordnet werden."));				
				}
			}
			else 
			{
				//Gespanngruppe
				//anderer Mitarbeiter in der Zuordnungliste muß auch ein Schichtmodell haben!

				//gleiches Schichtmodell, unterscgiedlige Anfangsschicht
				if ((erste[0] == gv[0]) && (erste[1] != gv[1]))
				{
					return;
				}
				else
				{
					throw new ApplicationException(Sprachtools.Translate("Für die Arbeitsgruppe mit der Spezifikation GESPANN können nur Arbeitskräfte\nmit dem gleichen Schichtmodell und mit der unterschiedlichen aktuellen Anfangsschicht zugeordnet werden."));				
				}								
			}																				
		}
		
		/// <summary>
		/// ermittelt das aktuelle Schichtmodell des angegebenen Arbeitskraftdatensatzes
		/// </summary>
		/// <param name="ak"></param>
		/// <returns></returns>
		private EinsatzplanungObj SucheAktModell(Arbeitskraft ak)
		{
			string sql;
			EinsatzplanungObj einsatz;
			// Today is the server date. Periods are read by ascending entry date, and the first
			// one containing today wins. A null Austrittsdatum means the period is still open.
			// Returns null when no period covers today.
			DateTime aktDate = this.dbConn.GetDate();
			ZephirDate eintrittsDatum, austrittsDatum;
			IDataReaderEx r;
						
			sql = "SELECT smh.SchichtmodellID, smh.Eintrittsdatum, smh.Austrittsdatum, smh.AnfangsSchichtID, smh.SchichtmodellSetID, sm.WoAnzahl " +
				"FROM schichtmodellhistoryset as smh LEFT JOIN SchichtModell sm ON smh.SchichtmodellID = sm.SchichtmodellID ";
			sql += "WHERE smh.SchichtModellSetID = " + ak.SchichtModellSetID;
			sql += " ORDER BY smh.Eintrittsdatum";
			
			using (r=this.dbConn.getResultReaderEx(sql))
			{
				while (r.Read()==true)
				{
					eintrittsDatum = r.GetZephirDate("Eintrittsdatum");
					austrittsDatum = r.GetZephirDate("Austrittsdatum");
					if (((aktDate >= eintrittsDatum) && (austrittsDatum != null) && (aktDate <= austrittsDatum)) 
						|| ((aktDate >= eintrittsDatum) && (austrittsDatum == null)))
					{					
						einsatz = new EinsatzplanungObj();
						einsatz.SchichtModellID = r.GetInt32("SchichtModellID");												
						einsatz.RessEintrittsdatum = r.GetZephirDate("Eintrittsdatum");						
						einsatz.BeginWithSchichtID = r.GetInt32("AnfangsSchichtID");
						einsatz.WoAnzahl = r.GetInt32("WoAnzahl");
						return einsatz;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// organe_Mitarbeiter an erster Schicht gerade 2 Schichtwochen
		/// Wo_Mitarbeiter an zweiter Schicht gerade 2 Schichtwochen
		/// jeder Arbeitsplatz muss sich immer in einer definierten Schichtwoche befindet
		/// Schichtwoche "1" ist immer die Schicht des ersten Arbeitstages im Jahr (z.B. Januar)
		/// </summary>
		/// <param name="sm"></param>
		/// <returns></returns>
		private int WocheNummerByAnfangsschicht(EinsatzplanungObj sm)
		{
			string sql;
			IDataReaderEx r;
			
			// Picks the earliest week, then weekday, in the model in which the start shift occurs.
			// Returns 0 when the shift is not in the model.
			sql = "SELECT wochennummer FROM modellaufbau " + 
				"where schichtmodellid = " + sm.SchichtModellID + " AND schichtid = " + sm.BeginWithSchichtID + 
				" ORDER BY Wochennummer, wochentag LIMIT 1";			
			
			using (r= dbConn.getResultReaderEx(sql))
			{						
				if (r.Read()==true)
				{
					return r.GetInt32("wochennummer");
				}
				else
				{
					return 0;				
				}
			}
		}
		
		/// <summary>
		/// ermittelt die Schichtwoche zum Ressourceneintrittsdatum in den Datenbestand
		/// </summary>
		/// <param name="sm"></param>
		/// <param name="aktDatum"></param>
		/// <param name="woNrAnfangsschicht">direkt vorgegebene Schichtwochennummer des Schichtmodells zum Datum des RessourcenEintrittsdatum</param>
		/// <returns></returns>
		private int AktuellewocheByDatum(EinsatzplanungObj sm, DateTime aktDatum, int woNrAnfangsschicht)
		{
			int abstand = 0, wocheNummer = 0;

			// Week count since the member's entry date, added to the start week and then folded
			// into 1..WoAnzahl. Example: start week 2, 5 weeks elapsed, WoAnzahl 3: 2+5=7, then 4,
			// then 1.
			abstand = this.AbstandWochen(sm.RessEintrittsdatum.Date, aktDatum);
			wocheNummer = abstand + woNrAnfangsschicht;

			while ((wocheNummer - sm.WoAnzahl) > 0)
			{
				wocheNummer = wocheNummer - sm.WoAnzahl;
			}
			return wocheNummer;
		}

		/// <summary>
		/// ermittelt den Abstand in Wochen zwischen 2 Datumswerten (wird 2.Datum kleiner als 1.Datum retourniert --> 0)
		/// </summary>
		/// <param name="datum1"></param>
		/// <param name="datum2"></param>
		/// <returns></returns>
		private int AbstandWochen(DateTime datum1, DateTime datum2)
		{
			int abstand = 0;
			DateTime montag1 = new DateTime(), montag2 = new DateTime();
			
			//Montag in der Datum Woche ermitteln
			//datum1:
			int gv = (int)datum1.DayOfWeek;
			if (gv == (int)DayOfWeek.Sunday)
			{
				gv = 7;
			}
			montag1 = datum1.AddDays(-gv + 1);

			//datum2:
			gv = (int)datum2.DayOfWeek;
			if (gv == (int)DayOfWeek.Sunday)
			{
				gv = 7;
			}
			montag2 = datum2.AddDays(-gv + 1);			

			// Counts whole Monday-to-Monday steps; 0 whenever datum2's week is not after datum1's
			// week.
			while (montag2.Date.CompareTo(montag1.Date)> 0)
			{
				montag1 = montag1.AddDays(7);
				abstand = abstand + 1;
			}
			return abstand;
		}

		/// <summary>
		/// ermittelt die SchichtID der Arbeitskraftzuordnung
		/// </summary>
		/// <param name="sm"></param>
		/// <param name="aktDatum"></param>
		/// <param name="aktWoNr"></param>
		/// <returns></returns>
		private int SchichtByArbeitskraft(EinsatzplanungObj sm, DateTime aktDatum, int aktWoNr)
		{
			int schichtID = 0;
			string sql;

			//DOW-Integer-Wert, 1-7, Sonntag = 7
			int gv = (int)aktDatum.DayOfWeek;
			if (gv == (int)DayOfWeek.Sunday)
			{
				gv = 7;
			}

			sql = "SELECT SchichtID FROM modellaufbau WHERE schichtmodellid = " + sm.SchichtModellID + " AND wochennummer = " + aktWoNr + " AND wochentag = " + gv ;
					
			using (IDataReaderEx r= dbConn.getResultReaderEx(sql))
			{		
				if (r.Read()==true)
				{
					schichtID = r.GetInt32("SchichtID");
				}
			}
			// 0 when the model has no entry for that week and weekday.
			return schichtID;
		}				

		/// <summary>
		/// ermittelt Schichtmodell und aktuelle Schicht
		/// </summary>
		/// <param name="ak"></param>
		/// <returns></returns>
		private int[] SchichtWerte(Arbeitskraft ak)
		{
			EinsatzplanungObj einsatz;
			int aktWoNr, aktSchichtID, aktSchichtmodellID;
			int [] result;

			einsatz = this.SucheAktModell(ak);
			if (einsatz == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Für die Arbeitskraft ist zum aktuellen Datum kein Schichtmodell hinterlegt!"));
			}
			aktWoNr = this.WocheNummerByAnfangsschicht(einsatz);
			aktWoNr = this.AktuellewocheByDatum(einsatz, this.dbConn.GetDate(), aktWoNr);
			aktSchichtID = this.SchichtByArbeitskraft(einsatz, this.dbConn.GetDate(), aktWoNr);
			aktSchichtmodellID = einsatz.SchichtModellID;

			// Index 0 is the shift model ID, index 1 the current shift ID; CheckZuordnung compares
			// them in this order.
			result = new int [] {aktSchichtmodellID, aktSchichtID};
			return result;
		}

		/// <summary>
		/// Löscht den Datensatz
		/// </summary>
		public void Delete()
		{
			// Throws if another user holds the lock, and reloads the data when the lock is
			// granted.
			QueryEditmode();

			//alle Mitarbeiter löschen
			try 
			{
				dbConn.BeginTransaction();

				// Members are detached first, so their TeamID no longer points at the team row
				// being deleted. A remaining constraint error means the team is still referenced
				// elsewhere.
				dbConn.UpdateValues("Arbeitskraft",
					"TeamID = "+this.ArbeitskraftGruppenID,
					new Parameter("TeamID", null));
			
				//AK-Gruppe löschen
				dbConn.DeleteRow("ArbeitskraftGruppe","ArbeitskraftGruppenID="+this.ID);
				//Ressourcenheader entfernen
				dbConn.DeleteRow("RessourcenHeader","RessourcenHeaderID="+this.headerID);

				dbConn.Commit();
				// History is marked deleted only after the commit.
				History.Delete();
				this.deleted = true;
				this.isnew = false;
				this.modified = false;		
			}	
			catch(DatabaseLibrary.Base.ZephirConstraintException)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Die Arbeitskraftgruppe kann nicht gelöscht werden da sie noch verwendet wird!"));
			}
			catch (Exception e)
			{
                dbConn.Rollback();
				throw new ApplicationException(e.Message);
			}						
		}		

		/// <summary>
		/// Liefert/Setzt die dem Team zugeordneten Arbeitpersonen
		/// </summary>
		public ArrayList ArbeitskraftListe
		{
			get 
			{
                if (this.arbeitskraftListe == null)
				{
                    // Loaded on first access. A list assigned through the setter is returned as is
                    // and never reloaded.
                    this.ArbeitskraftListeLoad(); 
                }
				return this.arbeitskraftListe;				
			}
			set 
			{
				this.arbeitskraftListe = value;
			}
		}

		/// <summary>
		/// Entfernt eine Arbeitskraftzuordnung
		/// </summary>
		/// <param name="a"></param>
		public void LöscheArbeitskraftZuordnung(Arbeitskraft a)
		{
			try
			{
				a.LöscheTeamZuordnung();
				this.arbeitskraftListe.Remove(a);
			}
			catch (System.ApplicationException)
			{
				// Any ApplicationException from unassigning is reported as the record being edited
				// by someone else.
				throw new ApplicationException(Sprachtools.Translate("Der Datensatz wird gerade bearbeitet und kann daher nicht entfernt werden!"));    
			}
		}			

		/// <summary>
		/// Liefert das Kostenobjekt des Teams
		/// </summary>
		public override Kostenobjekt Kostenobjekt
		{
			get
			{
				// While the team is modified, every access recomputes the costs; otherwise the
				// cached object is returned.
				if (this.k == null || this.modified)
				{
					this.k = new Kostenobjekt();					
					this.KostenBerechnung();
				}
				return this.k;
			}	
		}

		/// <summary>
		/// diese Methode berechnet die einzelnen Kosten des Teams 
		/// neu indem sie die einzelnen Kosten der entsprechenden Arbeitskraft 
        /// (aktualisieren oder aus Cache nehmen - siehe "neueKostenLesen") ermittelt und die Kosten des Teams aktualisiert
		/// </summary>					
		private void KostenBerechnung() 
		{
			// modified is cleared during the calculation so the this.Kostenobjekt accesses below
			// return the same k instead of creating a fresh one each time. It is restored
			// afterwards.
			bool modified_saver = this.modified;
			this.modified = false;

			if ((this.ArbeitskraftListe != null) && (this.ArbeitskraftListe.Count > 0))
			{
				foreach (Arbeitskraft a in this.ArbeitskraftListe)
				{
					if (this.neueKostenLesen)
					{
						// With the flag set, each member re-reads its costs from master data
						// before being summed.
						a.GetNeueKostenAusStamm();						
					}
				
					//gesamte TSL		
					this.Kostenobjekt.KostenTSLohn += a.Kostenobjekt.KostenTSLohn;
				
					//gesamter LohnZuschlag TA
					this.Kostenobjekt.KostenTA += a.Kostenobjekt.KostenTA;
				
					//zu fixer Gemeinkostenaufschlag
					this.Kostenobjekt.KostenFix += a.Kostenobjekt.KostenFix;
				}

				//Gespann - anteilsmäßge Kosten
				if ((this.SpStatus == SpezifikationStatus.Gespann) || (this.spstatus == SpezifikationStatus.Keines))
				{
					this.Kostenobjekt.KostenTSLohn = this.Kostenobjekt.KostenTSLohn / this.ArbeitskraftListe.Count;
					this.Kostenobjekt.KostenTA = this.Kostenobjekt.KostenTA / this.ArbeitskraftListe.Count;
					this.Kostenobjekt.KostenFix = this.Kostenobjekt.KostenFix / this.ArbeitskraftListe.Count;
				}
			}

			this.modified = modified_saver;
		}	

		/// <summary>
        /// berechnet die Kosten anhand des aktuellen Zustadns der Schicht, setzt Flags, so dass beim nächsten Ermitteln der Kosten eine Neuberechnung angestoßen wird
		/// </summary>
		/// <returns></returns>
		public Kostenobjekt GetNeueKostenAusStamm()
		{	
			// The flag only takes effect if the getter recalculates, that is when k is null or the
			// team is modified; otherwise the cached costs come back unchanged. It is reset
			// immediately so later reads use cached member costs.
			this.neueKostenLesen = true;
			Kostenobjekt result = this.Kostenobjekt;
			this.neueKostenLesen = false;
			
			return result;
		}

		/// <summary>
		/// Liefert den Primärschlüssel des Teamdatensatzes
		/// </summary>
		public int ID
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

		/// <summary>
		/// Isnew
		/// </summary>
		public bool IsNew
		{
			get {return this.isnew;}	  
		}
		
		/// <summary>
		/// Deleted
		/// </summary>
		public bool Deleted
		{
			get {return this.deleted;}	  
		}
		
		/// <summary>
		/// Modified
		/// </summary>
		public bool Modified
		{
			get {return this.modified;}	  
		}

		/// <summary>
		/// Liefert/setzt den Statuseinstellung des Teams
		/// </summary>
		public SpezifikationStatus SpStatus
		{
			get
			{
				return this.spstatus;
			}
			set
			{
                if (spstatus == null)
                {
                    // The first assignment is logged with an empty old value and the extra false
                    // argument, in the same way as the status setter below.
                    History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry("", value.Bezeichnung, "Spezifikation"), false);
                }
                else
                {
                    History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(SpStatus.Bezeichnung, value.Bezeichnung, "Spezifikation"));
                }
                this.spstatus = value;
            }
		}

        /// <summary>
        /// Setzt die Eigenschaft modified
        /// </summary>
        public void SetModified()
        {
            this.modified = true;
        }

        public void SetModified(bool val)
        {
            this.modified = val;
        }

        #region History-Logging
        /// <summary>
        /// Bezeichnung
        /// </summary>
        public override string Bezeichnung
        {
            get { return base.Bezeichnung; }
            set
            {
                History.AddEntry(new Planung.Technologien.Logging.HistoryCheckEntry(base.Bezeichnung, value, "Bezeichnung"));
                base.Bezeichnung = value;
            }
        }

        /// <summary>
        /// MatchCode
        /// </summary>
        public override string MatchCode
        {
            get { return base.MatchCode; }
            set
            {
                History.AddEntry(new Planung.Technologien.Logging.HistoryCheckEntry(base.MatchCode, value, "Matchcode"));
                base.MatchCode = value;
            }
        }

        /// <summary>
        /// BeschreibungRTF
        /// </summary>
        public override string BeschreibungRTF
        {
            get { return base.BeschreibungRTF; }
            set
            {
                History.AddEntry(new Planung.Technologien.Logging.HistoryCheckEntry(base.BeschreibungRTF, value, "Bemerkungen"));
                base.BeschreibungRTF = value;
            }
        }

        /// <summary>
        /// Status
        /// </summary>
        public override RessourcenStatus StatusRessource
        {
            get { return base.StatusRessource; }
            set
            {
                if (StatusRessource == null)
                {
                    History.AddEntry(new Planung.Technologien.Logging.HistoryCheckEntry("", value.Bezeichnung, "Status"), false);
                }
                else
                {
                    History.AddEntry(new Planung.Technologien.Logging.HistoryCheckEntry(base.StatusRessource.Bezeichnung, value.Bezeichnung, "Status"));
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
                // Number changes go through AendereNummer rather than a plain check entry. Load
                // sets Nummer while history is disabled.
                History.AendereNummer(base.Nummer, value);
                base.Nummer = value;
            }
        }
        
        public Planung.Technologien.Logging.HistoryLogHelper History
        {
            get
            {
                if (histLogHelper == null)
                {
                    // Created on first use, because the history is also needed during Load before
                    // the constructor finishes.
                    histLogHelper = new Planung.Technologien.Logging.HistoryLogHelper(this, WindowsControlLibrary.Logging.HistoryTables.ArbeitskraftGruppe);
                }
                return histLogHelper;
            }
        }
        #endregion
        #region DatabaseRowLocker - Methoden
           

		/// <summary>
		/// Lädt die Sperrinformationen
		/// </summary>
		/// <returns></returns>
		private DataRowLocker CreateRowVersionInfo()
		{
			// Both factory methods lock the team through its RessourcenHeader row, so team and
			// header share one lock.
			return new DataRowLocker(User.Current, "RessourcenHeader", "RessourcenHeaderID", headerID);
		}
						
		private DataRowLocker CreateDataRowLocker()
		{
            return new DataRowLocker(User.Current, "RessourcenHeader", "RessourcenHeaderID", headerID);
		}							

		/// <summary>
		/// Versetzt den Datensatz in den Editiermodus damit Änderungen gesichert werden können
		/// </summary>
		/// <returns></returns>
		public bool QueryEditmode()
		{
            try 
                {
                // When the lock is granted, the data is reloaded so edits start from the current
                // database state. false means the lock was not granted without an exception; a
                // record held by another user throws with that user's name.
                if (rowLocker.QueryEditmode())
                {
                    Load(ArbeitskraftGruppenID);
                    return true;              
                }
                else
                {             
                    return false;
                }              
                
			}
                catch (EditmodeFailedException e)
                {
                    throw new ApplicationException(Sprachtools.Translate("Das Team kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird",e.User.VollName));
                }		
		}        

		/// <summary>
		/// Den Datensatz wieder "freigeben"
		/// </summary>
		public void LeaveEditmode()				
		{			
			rowLocker.LeaveEditmode();
		}

        /// <summary>
        /// Fragt Editierzustand ab
        /// </summary>
        public bool Editiermodus
        {
            get
            {
                return rowLocker.Editiermodus;
            }
        }
        #endregion

        /// <summary>
        /// führt Aktionen aus, wenn die Änderungen verworfen werden sollen
        /// </summary>
        public void Reject()
        {
            // A new team already exists in the database from its constructor, so rejecting it
            // deletes those rows; an existing team only releases its lock.
            if (isnew)
            {
                this.Delete();
            }
            else
            {
                LeaveEditmode();
            }

            //Änderungshistory verwerfen
            History.Reject();
            modified = false;
        }
        public ArrayList ReferenzierteObjekteLaden()
        {
           // The referenced objects are exactly the member list, loaded on demand.
           return ArbeitskraftListe;
        }

        public ArrayList ReferenziertePositionen
        {
            get { return ReferenzierteObjekteLaden(); }
        }
	} 
}
