/*
 * Models a worker as a planning resource stored in three rows (RessourcenHeader,
 * RessourcenDetailDatensatz and Arbeitskraft) and linked to a staff record (Personal), a temporary
 * worker (Leiharbeiter) or an external supplier (Lieferant). Instances come from the constructors,
 * from GetArbeitskraft with an optional static instance cache, or from
 * GetArbeitskraftNachPersonal. Property setters record history entries, and Save writes all three
 * rows in one transaction, inserting them first for a new record and copying wage costs back to
 * the linked staff or temporary row. A DataRowLocker on the header row controls editing:
 * QueryEditmode must succeed before changes and reloads the data, and LeaveEditmode releases it.
 * Static helpers tell whether workers have left, optionally through a sorted ID list held in
 * memory.
 */
using PPS.Organisationseinheiten;
using System;
using System.Collections;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using FiBuModul;
using GeschäftspartnerModul;
using LieferantenModul;
using PersonalModul;
using PPS.Enumerations;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Logging;
using PPS.Planung.Technologien.Zeitplanung;
using PPS.Stammdaten;
using WindowsControlLibrary;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Logging;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Strukturen;

namespace PPS.Ressourcen
{
	#region Klasse PPSArbeitskraft

	/// <summary>
	/// Datenklasse für die Arbeitskraft
	/// </summary>
	public class Arbeitskraft : AbstractDetaildatensatz, IRessourcenInterface, ILockableDatensatz, ITechnologiePositionInterface, IDatensatz, IDatabaseRow, IPPSPersonalLoader
	{
		#region Attribute

		#region Attribute für Atomicfunctions

		/// <summary>
		/// Marked true only by a successful Delete.
		/// </summary>
		private bool deleted = false;
		/// <summary>
		/// True only for an instance built by the parameterless constructor, until Save commits;
		/// Save uses it to decide whether the three rows must be inserted first.
		/// </summary>
		private bool isnew = false;
		/// <summary>
		/// Set on creation or SetModified, and cleared by Save, Delete and Reject.
		/// </summary>
		private bool modified = false;
		/// <summary>
		/// Every constructor takes the user from User.Current and uses that user's connection; all
		/// queries and transactions of this instance run through dbConn.
		/// </summary>
		private User user;
		private DB_Connection dbConn;
		/// <summary>
		/// Set by Save after it inserted the rows and not reset in this class, so callers can still
		/// tell after saving that the record was created.
		/// </summary>
		public bool WasNew = false;

		/// <summary>
		/// Guards and versions the RessourcenHeader row. It is null for a new record until Save
		/// creates it, which is why Editiermodus and LeaveEditmode check for null.
		/// </summary>
		private DataRowLocker rowLocker;
		private int headerID;
		private int arbeitsKraftID;
		private string arbeitskraftNummer;
		/// <summary>
		/// The related objects below are cached next to their IDs; an ID of 0 means no link, and
		/// the getters load the object from a non-zero ID on first use.
		/// </summary>
		private Personal aktPersonal;
		private Leiharbeiter aktLeiharbeiter;
		private Lieferant aktLieferant;
		private int persID;
		private int leiharbeiterID;
		private int lieferantID;

		private int teamID;
		/// <summary>
		/// Loaded lazily from teamID by the Team getter.
		/// </summary>
		private ArbeitskraftGruppe aktTeam;

		/// <summary>
		/// Once qualifikationen is set, QualifikationsListe returns the stored list without
		/// building it again.
		/// </summary>
		private Quali qualifikationen;
		private IList qualifikationsListe;
		private Werkbereich werkbereich;
		#endregion

		/// <summary>
		/// Static and shared by all instances: IDs of workers who have left or not yet started,
		/// sorted ascending, or null while that cache is switched off. The binary search in
		/// ArbeitskraftAusgeschieden depends on the sort order.
		/// </summary>
		private static int[] ausgeschiedeneArbeitskräfteIDs = null;

		private decimal standardlohnkosten = 0;
		private decimal standardvkfaktor = 0;
		private decimal standardvkPreis = 0;

		private FenvitoDataTable alternativeLohnkostenTabelle = null;
		/// <summary>
		/// Null means EinheitLohn falls back to the unit looked up by ID 12.
		/// </summary>
		private Einheit einheitlohn;
		private HistoryLogHelper histLogHelper;

		/// <summary>
		/// Lazy caches, each filled on first access and kept for the lifetime of the instance.
		/// </summary>
		private ZeitPlanungObjekt zpObjekt;
		private ArrayList abwesenheitListe;
		/// <summary>
		/// Holds the values Nummer and Bezeichnung computed last.
		/// </summary>
		private string hilfsnummer;
		private string bez;
		#endregion

		#region PRIVATE/INTERNAL PROPERTIES

		/// <summary>
		/// True when the worker is still employed at the given time. A temporary-worker link is
		/// checked before staff, and with neither linked the result is false. A missing exit date
		/// or one still at the DateTime default of year 1 counts as still active. Otherwise an exit
		/// date one day before nach gives false, while one equal to or after nach gives true.
		/// </summary>
		public bool NochAktivNach(DateTime nach)
		{
			FenvitoDate zdUeberpruefDatum;

			/* First, check if we have a SpecialPersonal(Leiharbeiter), else we check for Personal */
			if (Fremdpersonal != null)
			{
				// The Fremdpersonal getter just filled aktLeiharbeiter, so the field can be read
				// directly.
				zdUeberpruefDatum = aktLeiharbeiter.AustrittsDatum;

				// The first operand is true when no real exit date is stored; the second is true
				// when the exit is not earlier than nach.
				return !(zdUeberpruefDatum != null && zdUeberpruefDatum.Date.Year > 1) || !(zdUeberpruefDatum < nach);
			}
			else if (Personal != null)
			{
				zdUeberpruefDatum = aktPersonal.AustrittsDatum;

				return !(zdUeberpruefDatum != null && zdUeberpruefDatum.Date.Year > 1) || !(zdUeberpruefDatum < nach);
			}
			else
				return false;
		}
		#endregion

		#region Konstruktoren
		/// <summary>
		/// Creates an unsaved record. It is flagged new and modified, stamped with the database
		/// server time, given the default Werkbereich and an empty cost object. The work runs in a
		/// transaction that is rolled back on failure and rethrown as ApplicationException carrying
		/// only the message. All IDs stay 0 until Save.
		/// </summary>
		public Arbeitskraft()
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			this.isnew = true;
			this.modified = true;

			try
			{
				dbConn.BeginTransaction();

				this.angelegtAm = this.dbConn.GetDateTime();

				werkbereich = Werkbereich.GetStandardwerkbereich();
				kostenobjekt = new Kostenobjekt();

				dbConn.Commit();
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				throw new System.ApplicationException(e.Message);
			}
		}

		/// <summary>
		/// Loads an existing record. Load throws when no worker-type row has this ID, so a
		/// constructed instance is always backed by a row.
		/// </summary>
		public Arbeitskraft(int id)
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;

			arbeitsKraftID = id;
			Load(id);
		}

		/// <summary>
		/// Looks up the record by its header number and then loads it by ID. A null number is
		/// searched as an empty string, and the first matching row is used.
		/// </summary>
		public Arbeitskraft(string nummer)
		{
			this.user = User.Current;
			this.dbConn = user.Datenbankverbindung;

			// Backslashes and single quotes are doubled so the number can sit inside the SQL
			// literal; for example a'b becomes a''b.
			string nummerSql = nummer == null ? "" : nummer.Replace("\\", "\\\\").Replace("'", "''");

            using (IDataReaderEx reader = this.dbConn.getResultReaderEx("SELECT ArbeitskraftID from Arbeitskraft a left join Ressourcenheader h on h.RessourcenHeaderID = a.ressourcenheaderId where h.aNummer='" + nummerSql + "'")) {
                if (!reader.Read()) throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Die Arbeitskraft wurde nicht gefunden!"));
                this.arbeitsKraftID = reader.GetInt32("ArbeitskraftID");
            }

			Load(this.arbeitsKraftID);
		}
		#endregion

		#region Caching von Arbeitskraft-Datensätzen

		//Hashtables für schnellen Zugriff auf die Daten bei aktiviertem Caching
		static Hashtable ht_cacheArbeitskraft;

		/// <summary>
		/// Switching on creates an empty table, switching off drops every cached instance, and
		/// setting the current value again leaves the table as it is.
		/// </summary>
		static public bool CacheDataFromDB
		{
			get { return ht_cacheArbeitskraft != null; }
			set
			{
				if (!value && ht_cacheArbeitskraft != null)
				{
					ht_cacheArbeitskraft = null;
				}
				else if (value && ht_cacheArbeitskraft == null)
				{
					ht_cacheArbeitskraft = new Hashtable();
				}
			}
		}

		/// <summary>
		/// With the cache off every call builds a new instance and queries the database. With it
		/// on, the same instance is returned for the same ID, so changes made through one reference
		/// are seen by all holders. A missing ID throws in the constructor, so nothing is cached
		/// for it.
		/// </summary>
		static public Arbeitskraft GetArbeitskraft(int id)
		{
			if (ht_cacheArbeitskraft == null)
			{
				return new Arbeitskraft(id);
			}
			else
			{
				if (ht_cacheArbeitskraft.ContainsKey(id))
					return (Arbeitskraft)ht_cacheArbeitskraft[id];
				else
				{
					Arbeitskraft ak = new Arbeitskraft(id);

					// The table is checked again before adding, because Hashtable.Add throws on a
					// key that is already present.
					if (ht_cacheArbeitskraft != null && !ht_cacheArbeitskraft.ContainsKey(id))
						ht_cacheArbeitskraft.Add(id, ak);

					return ak;
				}
			}

		}
		#endregion

		#region load, load methods
		/// <summary>
		/// Loads the header, detail and Arbeitskraft rows in one query and throws
		/// FenvitoRecordNotFoundException if no row matches a worker-type header.
		/// </summary>
		private void Load(int id)
		{
			// Only the parameterless constructor creates the cost object, so a load through the ID
			// constructor needs one here.
			if (kostenobjekt == null)
				kostenobjekt = new Kostenobjekt();

            // The header must carry the worker type, so IDs of other resource kinds are not found.
            // The aliases HeaderID, vh, resstatus and werkbereichID give distinct names to columns
            // that a.*, d.*, p.* and h.* would otherwise repeat.
            string query = "SELECT a.*, d.*, d.fpStueckkosten as Kosten,p.*,h.*,h.RessourcenHeaderID as HeaderID,h.VersionHash as vh,h.estatus as resstatus, h.werkbereichID as werkbereichID FROM Arbeitskraft a left join StrukturTyp ts on a.UnterTypID = ts.StrukturTypID left join Personal p on a.PersID = p.PersID left join Kunden k on a.LieferantID = k.KundenID left join Leiharbeiter l on a.LeiharbeiterID = l.LeiharbID LEFT JOIN RessourcenHeader h ON h.RessourcenHeaderID = a.RessourcenHeaderID,ressourcendetaildatensatz d where a.DetailID=d.RessourcenDetailID and ArbeitskraftID= " + id + " and h.ressourcenHeaderID = a.RessourcenHeaderID and h.TypID = " + (int)StrukturTyp.Mitarbeiter;

			ulong versionHash = 0;

            using (IDataReaderEx reader = dbConn.getResultReaderEx(query))
            {
                if (!reader.Read()) throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Die Arbeitskraft wurde nicht gefunden!"));

                // History is switched off while the fields are filled, so setters such as
                // BeschreibungRTF do not log loaded values as user changes.
                History.Enabled = false;

                this.headerID = reader.GetInt32("HeaderID");
                this.matchCode = reader.GetString("aMatchCode");
                this.angelegtAm = reader.GetDateTime("dateAngelegtAm");
                this.letzteÄnderung = reader.GetFenvitoDate("dateletzteAenderung");
                this.detailDatensatzID = reader.GetInt32("DetailID");
                this.typID = reader.GetNullsafeInt("TypID");
                this.untertypID = reader.GetNullsafeInt("UntertypID");
                this.kstID = reader.GetNullsafeInt("KostenstelleID");
                this.ktrID = reader.GetNullsafeInt("KostentraegerID");
                this.BeschreibungRTF = reader.GetString("aBemerkung");
                this.BeschreibungHistoryRTF = reader.GetString("aBemerkungHistory");

                this.persID = reader.GetNullsafeInt("PersID");
                this.lieferantID = reader.GetNullsafeInt("LieferantID");
                this.leiharbeiterID = reader.GetNullsafeInt("LeiharbeiterID");

                // Both cost values start from the detail row's piece cost and may be replaced by
                // the wage rate further down.
                kostenobjekt.KostenTA = reader.GetDecimal("Kosten");
                kostenobjekt.KostenTSLohn = reader.GetDecimal("Kosten");

                this.EinheitLohn = EinheitenTabelle.GetEinheitByID(reader.GetNullsafeInt("EinheitLohnID"));
                this.teamID = reader.GetNullsafeInt("TeamID");
                this.ressourcenStatus = RessourcenStatus.GetByID(reader.GetInt32("resstatus"));
                this.werkbereich = Werkbereich.GetWerkbereich(reader.GetInt32("werkbereichID"));

                // The header's version value is kept for the row locker that is created once the
                // reader is closed.
                versionHash = (ulong)reader.GetInt64("vh");

                History.Enabled = true;

                // For staff the wage per minute comes from the joined Personal row, otherwise from
                // the worker's own fpLohnkosten. In both cases a NULL column leaves the detail
                // cost in place.
                if (this.persID != 0)
                { //aus Stammdaten falls möglich
                    if (!reader.IsDBNull("Lohnkosten_min"))
                    {
                        kostenobjekt.KostenTSLohn = reader.GetDecimal("Lohnkosten_min");
                        kostenobjekt.KostenTA = reader.GetDecimal("Lohnkosten_min");
                    }
                }
                else
                {
                    if (!reader.IsDBNull("fpLohnkosten"))
                    {
                        kostenobjekt.KostenTSLohn = reader.GetDecimal("fpLohnkosten");
                        kostenobjekt.KostenTA = reader.GetDecimal("fpLohnkosten");
                    }
                }
            }

			//Daten aus der Datenbank geladen
			rowLocker = CreateRowVersionInfo(versionHash);
		}
		#endregion

		#region Eigentliche Logik der Klasse

		public bool IsHumanRessource
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// The setter accepts null, in which case the getter returns the fallback unit again.
		/// </summary>
		public Einheit EinheitLohn
		{
			get
			{
				if (einheitlohn != null) return einheitlohn;

				return EinheitenTabelle.GetEinheitByID(12);
			}
			set
			{
				einheitlohn = value;
			}
		}

		public int TeamID
		{
			get { return teamID; }
			set { teamID = value; }
		}

		/// <summary>
		/// The old and new names are logged before the value is replaced, so both the current and
		/// the new Werkbereich must be non-null.
		/// </summary>
		public Werkbereich Werkbereich
		{
			get { return werkbereich; }
			set
			{
				History.AddEntry(new HistoryCheckEntry(werkbereich.Bezeichnung, value.Bezeichnung, "Werkbereich"));

				werkbereich = value;
			}
		}

		public StrukturTyp StrukturTyp
		{
			get { return StrukturTyp.Mitarbeiter; }
		}

		public int RessourcenHeaderID
		{
			get { return headerID; }
		}

		/// <summary>
		/// A staff link takes precedence; otherwise the temporary worker's shift model set is used.
		/// </summary>
		public int SchichtModellSetID
		{
			get {
				if (Personal != null)
					return Personal.SchichtmodellsetID;
				else
					return Fremdpersonal.SchichtmodellsetID;
			}
		}

		/// <summary>
		/// Gibt sortiert nach der ArbeitskraftID ein Array aller ausgeschiedenen Arbeitskräft als int zurück
		/// </summary>
		/// <returns></returns>
		public static int[] GetAusgeschiedeneArbeitskräfteIDsSortiert()
		{
			// Collects, relative to the database time NOW(), staff and temporary workers whose
			// exit lies in the past or whose entry lies in the future. UNION drops duplicate IDs,
			// and ORDER BY gives the ascending order that the binary search needs. Rows with NULL
			// dates do not satisfy the comparisons and are not listed.
			ArrayList akIDs = new ArrayList();

            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT a.arbeitskraftid FROM arbeitskraft a JOIN personal p ON p.persid = a.persid AND (p.dateaustritt < NOW() OR p.dateeintritt > NOW()) UNION SELECT a.arbeitskraftid FROM arbeitskraft a JOIN leiharbeiter l ON a.LeiharbeiterID = l.LeiharbID AND (l.dateaustritt < NOW() OR l.dateeintritt > NOW()) ORDER BY arbeitskraftid"))
            {
                while (reader.Read())
                {
                    akIDs.Add(reader.GetInt32("arbeitskraftid"));
                }
            }

			// Converts the boxed integers of the ArrayList into a typed int array.
			return (int[])akIDs.ToArray(typeof(int));
		}

		/// <summary>
		/// Switching on takes a snapshot once; leaving and joining after that point are not
		/// reflected until the cache is switched off and on again. Setting the current value
		/// returns early, so an existing snapshot is not reloaded.
		/// </summary>
		public static bool CacheDataFromDB_Ausgeschieden
		{
			get { return ausgeschiedeneArbeitskräfteIDs != null; }
			set
			{
				if(CacheDataFromDB_Ausgeschieden == value) return;

				ausgeschiedeneArbeitskräfteIDs = value ? GetAusgeschiedeneArbeitskräfteIDsSortiert() : null;
			}
		}

		/// <summary>
		/// Same rule as the cached list, but at the given time instead of NOW() and always answered
		/// by the database; any returned row means the worker was out at that time.
		/// </summary>
		public static bool ArbeitskraftAusgeschieden(int akID, DateTime zeit)
		{
			DB_Connection dbConn = User.Current.Datenbankverbindung;

            using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT a.arbeitskraftid FROM arbeitskraft a JOIN personal p ON p.persid = a.persid AND (p.dateaustritt < " + DbTools.DateToDBValue(zeit) + " OR p.dateeintritt > " + DbTools.DateToDBValue(zeit) + ") AND a.arbeitskraftid = " + akID + " UNION SELECT a.arbeitskraftid FROM arbeitskraft a JOIN leiharbeiter l ON a.LeiharbeiterID = l.LeiharbID AND (l.dateaustritt < " + DbTools.DateToDBValue(zeit) + " OR l.dateeintritt > " + DbTools.DateToDBValue(zeit) + ") AND a.arbeitskraftid = " + akID))
            {
                return reader.Read();
            }
		}

		/// <summary>
		/// Without the cache, the database is asked relative to NOW(). With the cache, the sorted
		/// ID array is binary-searched.
		/// </summary>
		public static bool ArbeitskraftAusgeschieden(int akID)
		{
			// Without the cache the database is queried directly, checking Personal and
			// Leiharbeiter like the cached list and the date-based overload.
			if (!CacheDataFromDB_Ausgeschieden)
			{
                using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT a.arbeitskraftid FROM arbeitskraft a JOIN personal p ON p.persid = a.persid AND (p.dateaustritt < NOW() OR p.dateeintritt > NOW()) AND a.arbeitskraftid = " + akID + " UNION SELECT a.arbeitskraftid FROM arbeitskraft a JOIN leiharbeiter l ON a.LeiharbeiterID = l.LeiharbID AND (l.dateaustritt < NOW() OR l.dateeintritt > NOW()) AND a.arbeitskraftid = ?", new Parameter("akID", akID)))
                {
                    return reader.Read();
                }
			}

			// The static field is read once into a local; a null list gives false.
			int[] list = ausgeschiedeneArbeitskräfteIDs;
			int listValue = akID;

			if (list == null)
				return false;
			
			int min = 0;
			int max = list.Length - 1;


			// Example with list {3, 7, 9}. For 9: mid 1 holds 7, which is less, so min becomes 2
			// and the loop ends with min and max both 2. For 5: mid 1 holds 7, which is greater,
			// so max becomes 0 and the final check compares list[0], which is 3.
			while (min < max)
			{
				int mid = (min + max)/2;
				int value = list[mid];

				if (value == listValue)
					return true;

				if (value < listValue)
					min = mid + 1;
				else
					max = mid - 1;
			}

			// The loop stops once min and max meet or cross, so the single remaining candidate is
			// compared here. An empty array gives max -1, skips the loop and returns false.
			return min == max && list[min] == akID;
		}

		/// <summary>
		/// Created once per instance and bound to it.
		/// </summary>
		public override PPS.Planung.Technologien.Zeitplanung.ZeitPlanungObjekt ZeitPlanungObjekt
		{
			get
			{
				if (zpObjekt == null)
					zpObjekt = new ZeitPlanungObjekt(this);

				return zpObjekt;
			}
		}

		/// <summary>
		/// Filled on first access; an empty list from AbwesenheitLoad is cached as well.
		/// </summary>
		public override ArrayList AbwesenheitListe
		{
			get
			{
				if (abwesenheitListe != null) return abwesenheitListe;
				return abwesenheitListe = this.AbwesenheitLoad();
			}
		}


		/// <summary>
		/// Returns the cached cost centre, otherwise builds it from the first non-zero ID of staff,
		/// then temporary worker, then supplier, and caches it. A null result is not cached, so
		/// later calls search again.
		/// </summary>
		public Kostenstelle Kostenstelle
		{
			get
			{
				if (kst != null) return kst;
				if (Personal != null && Personal.KostenstelleID != 0)
					return kst = new Kostenstelle(User.Current, Personal.KostenstelleID);
				if (Fremdpersonal != null && Fremdpersonal.KostenstelleID != 0)
					return kst = new Kostenstelle(User.Current, Fremdpersonal.KostenstelleID);
				if (aktLieferant != null && aktLieferant.KostenStelleID != 0)
					return kst = new Kostenstelle(User.Current, aktLieferant.KostenStelleID);
				return null;
			}
		}

		/// <summary>
		/// Same order and caching as Kostenstelle, but built from the cost carrier IDs.
		/// </summary>
		public Kostenstelle Kostenträger
		{
			get
			{
				if (ktr != null) return ktr;
				if (Personal != null && Personal.KostenträgerID != 0)
					return ktr = new Kostenstelle(User.Current, Personal.KostenträgerID);
				if (Fremdpersonal != null && Fremdpersonal.KostenträgerID != 0)
					return ktr = new Kostenstelle(User.Current, Fremdpersonal.KostenträgerID);
				if (aktLieferant != null && aktLieferant.KostenTraegerID != 0)
					return ktr = new Kostenstelle(User.Current, aktLieferant.KostenTraegerID);
				return null;
			}
		}

		/// <summary>
		/// Wage cost per minute. Staff provide it directly. A temporary worker's rate is used as is
		/// when it is given per minute and is otherwise divided by 60, so 30 per hour becomes 0.5
		/// per minute. External or unlinked workers give 0.
		/// </summary>
		public decimal Lohnkosten_min
		{
			get
			{
				if (Personal != null) return Personal.Lohnkosten_min;
				if (Fremdpersonal != null)
				{
					if (Fremdpersonal.KostenPro == Kostensatzeinheit.Minute)
						return Fremdpersonal.Kostensatz;
					else
						return Fremdpersonal.Kostensatz / 60;
				}

				if (aktLieferant != null)
				{
					//externe Lohnkosten sind normal 0
					return 0;
				}

				return 0;
			}
		}

		/// <summary>
		/// Staff supply their own factor, temporary and external workers use 1, and an unlinked
		/// record gives 0.
		/// </summary>
		public decimal FaktorVKalk
		{
			get
			{
				if (Personal != null) return Personal.FaktorVKalk;
				if (Fremdpersonal != null) return 1;
				if (aktLieferant != null) return 1;
				return 0;
			}
		}

		/// <summary>
		/// The getter loads the group from teamID on first use. The setter logs removal, first
		/// assignment or change against the held group, logs nothing for null to null, and then
		/// keeps teamID in step (0 for none).
		/// </summary>
		public ArbeitskraftGruppe Team
		{
			get
			{
				if (aktTeam != null) return aktTeam;
				else
				{
					if (teamID != 0) return aktTeam = new ArbeitskraftGruppe(teamID);
					return null;
				}
			}
			set
			{
				if (aktTeam != null && value == null)
				{
					this.History.AddEntry(new HistoryCheckEntry("", "", "Gruppe"), false);
				}
				else if (aktTeam == null && value != null)
				{
					this.History.AddEntry(new HistoryCheckEntry("", value.Bezeichnung, "Gruppe"), false);
				}
				else if (aktTeam != null && value != null)
				{
					this.History.AddEntry(new HistoryCheckEntry(aktTeam.Bezeichnung, value.Bezeichnung, "Gruppe"));
				}

				aktTeam = value;

				if (value == null)
					teamID = 0;
				else
					teamID = value.ID;
			}
		}

		/// <summary>
		/// The setters below log the old and new value before delegating to the base class; during
		/// Load history is switched off, so loaded values are not logged.
		/// </summary>
		public override string BeschreibungRTF
		{
			get
			{
				return base.BeschreibungRTF;
			}
			set
			{
				History.AddEntry(new HistoryCheckEntry(base.BeschreibungRTF, value, "Bemerkungen"));
				base.BeschreibungRTF = value;
			}
		}

		public override string BeschreibungHistoryRTF
		{
			get
			{
				return base.BeschreibungHistoryRTF;
			}
			set
			{
				History.AddEntry(new HistoryCheckEntry(base.BeschreibungHistoryRTF, value, "Historie-Bemerkungen"));
				base.BeschreibungHistoryRTF = value;
			}
		}

		/// <summary>
		/// A first assignment logs an empty old value; value must not be null because its
		/// Bezeichnung is read.
		/// </summary>
		public override RessourcenStatus StatusRessource
		{
			get
			{
				return base.StatusRessource;
			}
			set
			{
				if (base.StatusRessource == null)
				{
					this.History.AddEntry(new HistoryCheckEntry("", value.Bezeichnung, "Status"), false);
				}
				else
				{
					this.History.AddEntry(new HistoryCheckEntry(base.StatusRessource.Bezeichnung, value.Bezeichnung, "Status"));
				}

				base.StatusRessource = value;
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
				History.AddEntry(new HistoryCheckEntry(base.MatchCode, value, "Matchcode"));

				base.MatchCode = value;
			}
		}

		/// <summary>
		/// The entry logged depends on whether a subtype is set before, after or both;
		/// base.UnterTyp keeps the value itself.
		/// </summary>
		public override Struktur UnterTyp
		{
			get
			{
				return base.UnterTyp;
			}
			set
			{
				if (this.UnterTyp == null && value != null)
				{
					this.History.AddEntry(new HistoryCheckEntry("", value.Bezeichnung, "Untertyp"), false);
				}
				else if (this.UnterTyp != null && value == null)
				{
					this.History.AddEntry(new HistoryCheckEntry("", "", "Untertyp"), false);
				}
				else if (this.UnterTyp != null && value != null)
				{
					this.History.AddEntry(new HistoryCheckEntry(base.UnterTyp.Bezeichnung, value.Bezeichnung, "Untertyp"));
				}

				base.UnterTyp = value;
			}
		}

		/// <summary>
		/// Created once per instance for the worker history table; the setters, Save, Delete and
		/// Reject all use this helper.
		/// </summary>
		public HistoryLogHelper History
		{
			get
			{
				if (histLogHelper == null)
				{
					histLogHelper = new HistoryLogHelper(this, HistoryTables.Arbeitskraft);
				}

				return histLogHelper;
			}

		}

		#region WICHTIG: Abwesenheitsliste

		/// <summary>
		/// Only staff have absences here; temporary and external workers get an empty list.
		/// </summary>
		public ArrayList AbwesenheitLoad()
		{
			ArrayList resultList = new ArrayList();

			if (Personal != null)
			{
				resultList = Personal.AbwesenheitListe;
			}

			return resultList;
		}

		/// <summary>
		/// Builds a new record, then fills it from the row linked to the staff ID. The constructor
		/// already opened and committed its own transaction; the filled result is then marked as
		/// loaded and gets a row locker.
		/// </summary>
		public static Arbeitskraft GetArbeitskraftNachPersonal(int personalID)
		{
			DB_Connection dbConn = User.Current.Datenbankverbindung;
			// The constructor sets the creation time, Werkbereich and cost object and flags the
			// instance new; the fields below overwrite the loaded values.
			Arbeitskraft eigenak = new Arbeitskraft();

			// Same joins as Load, but filtered by staff ID; if several rows match, the first one
			// is used.
			string query = "SELECT Distinct a.*, d.*," +
				"d.fpStueckkosten as Kosten," +
				"p.*,h.*,h.RessourcenHeaderID as HeaderID,h.VersionHash as vh,h.estatus as resstatus, h.werkbereichID as werkbereichID" +
				" FROM arbeitskraft a left join StrukturTyp ts on a.UnterTypID = ts.StrukturTypID" +
				" left join Personal p on a.PersID = p.PersID" +
				" left join Kunden k on a.LieferantID = k.KundenID" +
				" left join Leiharbeiter l on a.LeiharbeiterID = l.LeiharbID" +
				" LEFT JOIN RessourcenHeader h ON h.RessourcenHeaderID = a.RessourcenHeaderID," +
				"RessourcenDetailDatensatz d Where a.DetailID = d.RessourcenDetailID and a.PersID = " + personalID +
				" and h.ressourcenHeaderID = a.RessourcenHeaderID and h.TypID = " + (int)StrukturTyp.Mitarbeiter;

            using (IDataReaderEx reader = dbConn.getResultReaderEx(query))
            {
                if (!reader.Read()) throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Der Mitarbeiter ist keine Arbeitskraft der PPS!"));

                eigenak.arbeitsKraftID = reader.GetInt32("ArbeitskraftID");
                eigenak.headerID = reader.GetInt32("RessourcenHeaderID");
                eigenak.matchCode = reader.GetString("aMatchCode");
                eigenak.angelegtAm = reader.GetDateTime("dateAngelegtAm");
                eigenak.letzteÄnderung = reader.GetFenvitoDate("dateletzteAenderung");
                eigenak.detailDatensatzID = reader.GetInt32("DetailID");
                eigenak.typID = reader.GetNullsafeInt("TypID");
                eigenak.untertypID = reader.GetNullsafeInt("UntertypID");
                eigenak.kstID = reader.GetNullsafeInt("KostenstelleID");
                eigenak.ktrID = reader.GetNullsafeInt("KostentraegerID");
                eigenak.BeschreibungRTF = reader.GetString("aBemerkung");
                eigenak.BeschreibungHistoryRTF = reader.GetString("aBemerkungHistory");

                eigenak.persID = reader.GetNullsafeInt("PersID");
                eigenak.lieferantID = reader.GetNullsafeInt("LieferantID");
                eigenak.leiharbeiterID = reader.GetNullsafeInt("LeiharbeiterID");

                // Unlike Load, only KostenTSLohn is filled, from the detail piece cost, with no
                // staff wage applied; KostenTA keeps the constructor's value.
                eigenak.kostenobjekt.KostenTSLohn = reader.GetDecimal("Kosten");

                eigenak.EinheitLohn = EinheitenTabelle.GetEinheitByID(reader.GetNullsafeInt("EinheitLohnID"));
                eigenak.teamID = reader.GetNullsafeInt("TeamID");
                eigenak.ressourcenStatus = RessourcenStatus.GetByID(reader.GetInt32("resstatus"));
                eigenak.werkbereich = Werkbereich.GetWerkbereich(reader.GetInt32("werkbereichID"));

                // Clearing the flags set by the constructor makes the instance count as loaded, so
                // Save updates instead of inserting.
                eigenak.isnew = false;
                eigenak.modified = false;
                eigenak.rowLocker = eigenak.CreateRowVersionInfo((ulong)reader.GetInt64("vh"));

                return eigenak;
            }
		}

		/// <summary>
		/// Gibt die Query für alle archivierten Ressourcen zurück.
		/// Ressourcen sind im Prinzip alle Objekte die in einem Fertigungsauftrag verwendet wurden,
		/// optimalerweise weiter spezifiziert: "Mitarbeiter", "Maschinne" oder "Vorrichtung"
		/// </summary>
		/// <param name="fertigungsauftragsID"></param>
		/// <returns></returns>
		public static string GetSQLarchivierteRessourcen(int fertigungsauftragsID)
		{
			// Builds SQL listing the worker positions of one production order whose worker has
			// left. The first branch covers temporary workers and the second staff, each limited
			// to an exit date before NOW(). Each position is joined to its parent operation
			// position to get the operation name and number, and deleted positions are excluded.
			// UNION ALL keeps duplicates between the branches.
			return "SELECT rh.ressourcenheaderid, "
				+ "a.arbeitskraftid AS ressourcenid, "
				+ "rh.anummer, "
				+ "rh.abezeichnung, "
				+ "fap.apositionsnummer, "
				+ "rh.typid, "
				+ "ag.abezeichnung AS agbez, "
				+ "ag.aarbeitsgangnummer "
				+ "FROM fertigungsauftragsposition fap "
				+ "JOIN arbeitskraft a ON fap.etyp=" + PositionsTyp.Mitarbeiter.ID + " "
				+ "AND a.arbeitskraftid = fap.komponentenid "
				+ "JOIN ressourcenheader rh on rh.ressourcenheaderid=a.ressourcenheaderid "
				+ "JOIN leiharbeiter alh ON alh.leiharbid=a.leiharbeiterid AND alh.dateaustritt < NOW() "
				+ "JOIN fertigungsauftragsposition o ON "
				+ "o.positionid=fap.oberpositionid AND o.etyp=" + PositionsTyp.Arbeitsgang.ID + " "
				+ "JOIN arbeitsgang ag ON ag.arbeitsgangid=o.komponentenid "
				+ "WHERE fap.fapgeloeschtid IS NULL "
				+ "AND fap.auftragid=" + fertigungsauftragsID
				+ " "
				+ "UNION ALL "
				+ "SELECT rh.ressourcenheaderid, "
				+ "a.arbeitskraftid AS ressourcenid, "
				+ "rh.anummer, "
				+ "rh.abezeichnung, "
				+ "fap.apositionsnummer, "
				+ "rh.typid, "
				+ "ag.abezeichnung AS agbez, "
				+ "ag.aarbeitsgangnummer "
				+ "FROM fertigungsauftragsposition fap "
				+ "JOIN arbeitskraft a ON fap.etyp=" + PositionsTyp.Mitarbeiter.ID + "  AND a.arbeitskraftid = fap.komponentenid "
				+ "JOIN ressourcenheader rh on rh.ressourcenheaderid=a.ressourcenheaderid "
				+ "JOIN personal ap ON a.persid=ap.persid AND ap.dateaustritt < NOW() "
				+ "JOIN fertigungsauftragsposition o ON "
				+ "o.positionid=fap.oberpositionid AND o.etyp=" + PositionsTyp.Arbeitsgang.ID + " "
				+ "JOIN arbeitsgang ag ON ag.arbeitsgangid=o.komponentenid "
				+ "WHERE fap.fapgeloeschtid IS NULL "
				+ "AND fap.auftragid=" + fertigungsauftragsID;
		}

		#endregion

		/// <summary>
		/// Legt die Arbeitskraft für anderes Personal bzw. Leiharbeiter an
		/// </summary>
		/// <param name="persID"></param>
		/// <param name="artID"></param>
		/// <returns></returns>
		public static void PPSArbeitskraftAnlegen(int persID, int artID)
		{
			try
			{
				// artID 1 creates the worker for staff and 2 for a temporary worker; 3 and any
				// other value do nothing. Both branches set type and subtype to worker, status
				// Frei and Werkbereich ID 1, save, and then leave edit mode, because Save locks
				// new records.
				switch (artID)
				{
					case 1: // Personal -----------------------
						Personal neuerMA = new Personal(persID, true);

						Arbeitskraft newAK = new Arbeitskraft();
						newAK.Personal = neuerMA;
						newAK.arbeitskraftNummer = neuerMA.Nummer.ToString();
						newAK.matchCode = neuerMA.Matchcode;
						newAK.StatusRessource = RessourcenStatus.Frei;
						newAK.untertypID = (int)StrukturTyp.Mitarbeiter;
						newAK.typID = (int)StrukturTyp.Mitarbeiter;
						newAK.werkbereich = Werkbereich.GetWerkbereich(1);
						newAK.Save();
						newAK.LeaveEditmode();
						break;
					case 2: // Leiharbeiter --------------------
						Leiharbeiter neuerFP = new Leiharbeiter(persID);

						Arbeitskraft newFak = new Arbeitskraft();
						newFak.Fremdpersonal = neuerFP;
						newFak.arbeitskraftNummer = neuerFP.Nummer.ToString();
						newFak.matchCode = neuerFP.Matchcode;
						newFak.StatusRessource = RessourcenStatus.Frei;
						newFak.untertypID = (int)StrukturTyp.Mitarbeiter;
						newFak.typID = (int)StrukturTyp.Mitarbeiter;
						newFak.werkbereich = Werkbereich.GetWerkbereich(1);
						newFak.Save();
						newFak.LeaveEditmode();
						break;
					case 3:
						break;
				}
			}
			catch (ApplicationException e)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Arbeitskraft konnte nicht angelegt werden! {0}", e.Message));
			}
		}

		public void Save()
		{
			// A record must be linked to staff, a temporary worker or a supplier before it can be
			// stored.
			if (aktPersonal == null && aktLieferant == null && aktLeiharbeiter == null)
				throw new ApplicationException(Sprachtools.Translate("Es wurde kein Personal ausgewählt!\nArbeitskräfte können nur einem Personaldatensatz zugeordnet werden!"));

			try
			{
				dbConn.BeginTransaction();

				// A new record inserts header, detail and worker rows in this order, because each
				// insert returns the ID that the next one references.
				if (isnew)
				{
					// Typ must be set before the header insert, which reads typ.StrukturID.
					this.typ = new Struktur(User.Current, (int)StrukturTyp.Mitarbeiter);
					
					this.headerID = dbConn.InsertValues_ID(
						"RessourcenHeader",
						new Parameter("dateAngelegtAm", AngelegtAm),
						new Parameter("aNummer", Nummer),
						new Parameter("TypID", typ.StrukturID),
						new Parameter("WerkbereichID", werkbereich.ID)
						);

					this.detailDatensatzID = dbConn.InsertValues_ID(
						"RessourcenDetailDatensatz",
						new Parameter("KostenstelleID", kst),
						new Parameter("KostentraegerID", ktr)
						);

					// Only the links are written here; the update below fills the remaining
					// columns for new and existing records alike.
					this.arbeitsKraftID = dbConn.InsertValues_ID(
						"Arbeitskraft",
						new Parameter("DetailID", this.detailDatensatzID),
						new Parameter("RessourcenHeaderID", this.headerID)
						);

					// The new header is locked at once, so the caller holds edit mode after
					// saving.
					rowLocker = CreateDataRowLocker();

					rowLocker.QueryEditmode();
					WasNew = true;
				} // neu

				// UnterTyp must be set, because its StrukturID is read.
				dbConn.UpdateValues(
					"Arbeitskraft",
					"ArbeitskraftID = " + arbeitsKraftID,
					new Parameter("UntertypID", UnterTyp.StrukturID),
					new Parameter("aBemerkungHistory", BeschreibungHistoryRTF),
					new Parameter("aBemerkung", BeschreibungRTF),
					new Parameter("PersID", Personal),
					new Parameter("LeiharbeiterID", Fremdpersonal),
					new Parameter("TeamID", Team),
					new Parameter("LieferantID", ExternerMA),
					new Parameter("EinheitLohnID", EinheitLohn),
					new Parameter("KostenstelleID", kst),
					new Parameter("fpLohnkosten", kostenobjekt.KostenTSLohn)
					);

				dbConn.UpdateValues(
					"RessourcenDetailDatensatz",
					"RessourcenDetailID = " + detailDatensatzID,
					new Parameter("KostenstelleID", kst),
					new Parameter("KostentraegerID", ktr),
					new Parameter("fpStueckkosten", kostenobjekt.KostenTSLohn)
					);

				// RessourcenID stores the worker's own ID, so the header points back to the
				// Arbeitskraft row.
				dbConn.UpdateValues(
					"RessourcenHeader",
					"RessourcenHeaderID = " + headerID,
					new Parameter("RessourcenID", ID),
					new Parameter("aBezeichnung", Bezeichnung),
					new Parameter("amatchCode", matchCode),
					new Parameter("aNummer", Nummer),
					new Parameter("eStatus", ressourcenStatus.ID),
					new Parameter("TypID", Typ.StrukturID),
					new Parameter("WerkbereichID", werkbereich.ID)
					);


				//Speichern der LohnKosten in das Personal, Lohnkosten sind keine AK-Eigenschaft!
				if (Personal != null)
				{
					if (KST != null)
					{
						dbConn.UpdateValues("personal", "PersID=" + PersonalID,
							new Parameter("KostenstelleID", KST.ID),
							new Parameter("lohnkosten_min", kostenobjekt.KostenTSLohn));
					}
					else
					{
						dbConn.UpdateValues("personal", "PersID=" + PersonalID,
							new Parameter("lohnkosten_min", kostenobjekt.KostenTSLohn));
					}
				}

				if (Fremdpersonal != null)
				{
					if (KST != null)
					{
						dbConn.UpdateValues("leiharbeiter", "LeihArbID=" + Fremdpersonal.ID,
							new Parameter("kostenstelleID", KST.ID),
							new Parameter("fpKostensatz", kostenobjekt.KostenTSLohn));
					}
					else
					{
						dbConn.UpdateValues("leiharbeiter", "LeihArbID=" + Fremdpersonal.ID,
							new Parameter("fpKostensatz", kostenobjekt.KostenTSLohn));
					}
				}

				// Existing records record the change through their locker inside the transaction;
				// new ones received a fresh locker above.
				if (!isnew)
				{
					rowLocker.Modify();
				}

				// History is saved only after the commit, so no entries are written for a
				// rolled-back save.
				dbConn.Commit();
				History.Save();

				// The flags are cleared only on success. After a failure the record stays new, so
				// a new Save inserts again.
				this.isnew = false;
				this.modified = false;
			}
			catch(FenvitoDuplicateEntryException)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Die Arbeitskraftnummer ist bereits vergeben!\nBitte wählen Sie eine andere aus!"));
			}
			catch(FenvitoIllegalOperationException e)
			{
				dbConn.Rollback();
				throw new ApplicationException(e.Message);
			}
			catch(Exception e)
			{
				dbConn.Rollback();
				throw new ApplicationException(e.Message);
			}
		}

		/// <summary>
		/// Ordnet die Arbeitskraft einer Arbeitskraftgruppe zu
		/// </summary>
		/// <param name="id"></param>
		public void SaveTeamZuordnung(int id)
		{
			// Writes TeamID directly, outside a transaction and without history; the in-memory
			// teamID and Team are not changed.
			try
			{
                string query;
				query = "update Arbeitskraft set TeamID = " + id + " where ArbeitskraftID = " + this.ID;

				dbConn.nonquery(query);
			}
			catch(FenvitoIllegalOperationException e)
			{
				throw new ApplicationException(e.Message);
			}
		}

		/// <summary>
		/// Entfernt die Zuordnung der Arbeitskraft zu einer Arbeitskraftgruppe
		/// </summary>
		public void LöscheTeamZuordnung()
		{
			// Sets TeamID to NULL in the database only; the in-memory team fields stay as they
			// are.
			try
			{
                string query;
				query = "update Arbeitskraft set TeamID = null where ArbeitskraftID = " + this.ID;

				dbConn.nonquery(query);
			}
			catch(FenvitoIllegalOperationException e)
			{
				throw new ApplicationException(e.Message);
			}
		}

		public void Delete()
		{
			// Takes edit mode first, which throws when another user holds the record and reloads
			// the data otherwise.
			QueryEditmode();
			// Records which of the two checks below failed, so its message is rethrown unchanged;
			// any other constraint error gets the generic in-use message.
			int fehler = 0;
			try
			{
				dbConn.BeginTransaction();

                // A worker still assigned to a group cannot be deleted.
                if (Convert.ToInt32(dbConn.gettext("SELECT COUNT(*) FROM Arbeitskraft WHERE ArbeitskraftID = " + this.ID + " AND TeamID is not null")) > 0) {
                    fehler = 1;
                    throw new FenvitoConstraintException(Sprachtools.Translate("Die Arbeitskraft wird noch in einer Arbeitskraftgruppe verwendet!"));
				}

                // Neither can one whose header is still used in a wage pool.
                if (Convert.ToInt32(dbConn.gettext("SELECT COUNT(*) FROM poolZuo WHERE ressourcenHeaderID = " + this.RessourcenHeaderID)) > 0) {
                    fehler = 2;
                    throw new FenvitoConstraintException(Sprachtools.Translate("Die Arbeitskraft wird noch in einem Lohnpool verwendet!"));
				}

				// Dependent alternative wage rows go first, then the worker, detail and header
				// rows.
				dbConn.nonquery("delete from AlternativeLohnKosten where ArbeitskraftID =" + this.ID);

				dbConn.DeleteRow("Arbeitskraft", "ArbeitskraftID=" + this.ID);
				dbConn.DeleteRow("RessourcenDetailDatensatz", "RessourcenDetailID=" + this.detailDatensatzID);
				dbConn.DeleteRow("RessourcenHeader", "RessourcenHeaderID=" + this.headerID);

				dbConn.Commit();
				// History is removed only after the commit succeeds.
				History.Delete();

				deleted = true;
				isnew = false;
				modified = false;
			}
			catch(FenvitoConstraintException e)
			{
				dbConn.Rollback();
				if (fehler == 1 || fehler == 2)
				{
					throw e;
				}
				else
				{
					throw new ApplicationException(Sprachtools.Translate("Der Mitarbeiter kann nicht gelöscht werden da er noch verwendet wird!"));
				}
			}
			catch(Exception e)
			{
				dbConn.Rollback();
				throw new ApplicationException(e.Message);
			}
		}

		/// <summary>
		/// Gibt die Art der Arbeitskraft zurück (Personal oder Leiharbeiter)
		/// </summary>
		public AKArt ArbeitskraftArt
		{
			// Staff are checked before temporary workers; an external supplier gives null.
			get
			{
				if (Personal != null) return AKArt.Arbeitskraft;
				if (Fremdpersonal != null) return AKArt.Fremdpersonal;
				else return null;
			}
		}

		/// <summary>
		/// Gibt Nummer der Arbeitskraft zurück, abhängig von Art der Arbeitskraft. 
		/// Arbeitskraft = "P", Leiharbeiter = "L", Externer = "E"
		/// </summary>
		public override string Nummer
		{
			get
			{
				// The prefix shows the kind of worker: P for staff, L for temporary staff, E for
				// external. ArbeitskraftArt only returns staff or temporary staff, so an external
				// worker is handled before the switch.
				if (ArbeitskraftArt == null && ExternerMA != null)
					return this.hilfsnummer = "E" + ExternerMA.Nummer;
				// The enum value is used as an integer, 0 for staff and 1 for temporary worker;
				// staff number 1042 gives P1042.
				switch ((int)ArbeitskraftArt)
				{
					case 0: // Arbeitskraft
						hilfsnummer = "P" + Personal.Nummer;
						break;
					case 1: // Fremdpersonal
						hilfsnummer = "L" + Fremdpersonal.Nummer;
						break;
					case 2: // Externer
						hilfsnummer = "E" + ExternerMA.Nummer;
						break;
				}
				return this.hilfsnummer;
			}
		}

		/// <summary>
		/// The getter loads through Personal.LoadCached on first use. The setter keeps persID in
		/// step, and null resets it to 0.
		/// </summary>
		public Personal Personal
		{
			get
			{
				if (aktPersonal != null) return aktPersonal;
				if (persID != 0) return aktPersonal = Personal.LoadCached(persID);
				return null;
			}
			set
			{
				aktPersonal = value;
				persID = value != null ? value.ID : 0;
			}
		}

		public int PersonalID
		{
			get
			{
				return persID;
			}
		}

		/// <summary>
		/// Loaded through Leiharbeiter.LoadCached from leiharbeiterID when no object is held.
		/// </summary>
		internal Leiharbeiter Fremdpersonal
		{
			get
			{
				if (aktLeiharbeiter != null) return aktLeiharbeiter;
				if (leiharbeiterID != 0) return aktLeiharbeiter = Leiharbeiter.LoadCached(leiharbeiterID);
				return null;
			}
			set
			{
				aktLeiharbeiter = value;
			}
		}



		/// <summary>
		/// A new Lieferant is built from lieferantID the first time and then held.
		/// </summary>
		internal Lieferant ExternerMA
		{
			get
			{
				if (aktLieferant != null) return aktLieferant;
				if (lieferantID != 0) return aktLieferant = new Lieferant(lieferantID);
				return null;
			}
			set
			{
				aktLieferant = value;
			}
		}

		/// <summary>
		/// Delegates to the staff or temporary record; external and unlinked workers count as
		/// inactive.
		/// </summary>
		public bool NochAktiv
		{
			get
			{
				if (ArbeitskraftArt == AKArt.Arbeitskraft)
				{
					return Personal != null && Personal.NochAktiv;
				}

				if (ArbeitskraftArt == AKArt.Fremdpersonal)
				{
					return Fremdpersonal != null && Fremdpersonal.NochAktiv;
				}

				return false;
			}
		}

		/// <summary>
		/// Same delegation as NochAktiv, using the date-based status of the linked record.
		/// </summary>
		public bool AktivLautDatum
		{
			get
			{
				if (ArbeitskraftArt == AKArt.Arbeitskraft)
				{
					return Personal != null && Personal.AktivLautDatum;
				}

				if (ArbeitskraftArt == AKArt.Fremdpersonal)
				{
					return Fremdpersonal != null && Fremdpersonal.AktivLautDatum;
				}

				return false;
			}
		}

		/// <summary>
		/// Returns the DateTime default (year 1) when no link or no date exists, the same marker
		/// NochAktivNach treats as unset.
		/// </summary>
		public DateTime DateEintritt
		{
			get
			{
				if (ArbeitskraftArt == AKArt.Arbeitskraft)
				{
					if (Personal != null && Personal.EintrittsDatum != null)
						return Personal.EintrittsDatum.Date;

					return new DateTime();
				}
				if (ArbeitskraftArt == AKArt.Fremdpersonal)
				{
					if (Fremdpersonal != null && Fremdpersonal.EintrittsDatum != null)
						return Fremdpersonal.EintrittsDatum.Date;

					return new DateTime();
				}
				return new DateTime();
			}
		}

		/// <summary>
		/// Same fallback to the DateTime default as DateEintritt.
		/// </summary>
		public DateTime DateAustritt
		{
			get
			{
				if (ArbeitskraftArt == AKArt.Arbeitskraft)
				{
					if (Personal != null && Personal.AustrittsDatum != null)
						return Personal.AustrittsDatum.Date;

					return new DateTime();
				}
				if (ArbeitskraftArt == AKArt.Fremdpersonal)
				{
					if (Fremdpersonal != null && Fremdpersonal.AustrittsDatum != null)
						return Fremdpersonal.AustrittsDatum.Date;

					return new DateTime();
				}
				return new DateTime();
			}
		}

		/// <summary>
		/// Gibt Bezeichnung der Arbeitskraft zurück
		/// </summary>
		public override string Bezeichnung
		{
			// Staff and temporary workers appear as "Name, Vorname" and suppliers by company name;
			// the last result is kept in bez.
			get
			{
				if (Personal != null)
				{
					bez = aktPersonal.Name + ", " + aktPersonal.Vorname;
				}
				else if (ExternerMA != null)
				{
					bez = aktLieferant.FirmBez1;
				}
				else
				{
					bez = Fremdpersonal.Name + ", " + Fremdpersonal.Vorname;
				}

				return bez;
			}
		}

		/// <summary>
		/// Only staff have qualifications; for other workers null is returned and nothing is
		/// cached.
		/// </summary>
		public IList QualifikationsListe
		{
			get
			{
				if (qualifikationen != null) return qualifikationsListe;
				if (Personal != null)
				{
					qualifikationen = new Quali(Personal);
					return qualifikationsListe = qualifikationen.QualiListe;
				}
				return null;
			}
		}

		/// <summary>
		/// Re-reads the staff wage per minute into both cost values. For non-staff the cost object
		/// is returned unchanged, and a staff row that no longer exists throws.
		/// </summary>
		public Kostenobjekt GetNeueKostenAusStamm()
		{
			if (dbConn == null)
				dbConn = User.Current.Datenbankverbindung;

			if (DatensatzToolkit.IsValidID(persID))
			{
				string query = "select lohnkosten_min from Personal where PersID = " + persID;

                using (IDataReaderEx dr = dbConn.getResultReaderEx(query))
                {
                    if (!dr.Read()) throw new ApplicationException(Sprachtools.Translate("Daten konnten nicht erneut abgerufen werden!"));

                    kostenobjekt.KostenTSLohn = dr.GetDecimal("lohnkosten_min");
                    kostenobjekt.KostenTA = dr.GetDecimal("lohnkosten_min");
                }
			}

			return kostenobjekt;
		}

		/// <summary>
		/// Delegates to the staff record with this worker's staff ID, so a staff link is required.
		/// </summary>
		public ArrayList AbwesenheitOhneFehlzeitenSortiert_AusDB(DateTime von, DateTime bis)
		{
			return Personal.AbwesenheitOhneFehlzeitenSortiert_AusDB(persID, von, bis);
		}

		public static Hashtable AbwesenheitOhneFehlzeitenSortiert_AusDB(ArrayList personalIDs, DateTime von, DateTime bis)
		{
			return Personal.AbwesenheitOhneFehlzeitenSortiert_AusDB(personalIDs, von, bis);
		}

		public decimal StandardLohnkosten
		{
			get { return standardlohnkosten; }
			set { standardlohnkosten = value; }
		}

		public decimal StandardVKFaktor
		{
			get { return standardvkfaktor; }
			set { standardvkfaktor = value; }
		}

		public decimal StandardVKPreis
		{
			get { return standardvkPreis; }
			set { standardvkPreis = value; }
		}

		/// <summary>
		/// Staff supply the table and it is cached. Temporary and external workers get null, and
		/// the setter can replace the value.
		/// </summary>
		public FenvitoDataTable AlternativeLohnkostenTabelle
		{
			get
			{
				if (alternativeLohnkostenTabelle != null)
					return alternativeLohnkostenTabelle;

				if (Personal != null)
					return alternativeLohnkostenTabelle = Personal.AlternativeLohnkostenTabelle;

				if (Fremdpersonal != null)
				{
					// es gibt noch keine alternativen Lohnkosten für Leiharbeiter

					return this.alternativeLohnkostenTabelle = null;
				}

				return null;
			}
			set
			{
				alternativeLohnkostenTabelle = value;
			}
		}

		/// <summary>
		/// SQL for the production orders whose technology positions lead through operation and
		/// own-work assignments to this header. The WHERE on rh drops rows where the left joins
		/// found nothing, and DISTINCT lists each order once.
		/// </summary>
		public string AuftragQuery
		{
			get
			{
				string q =
					"SELECT DISTINCT fa.* "
					+ "FROM fertigungsauftrag as fa "
					+ "LEFT JOIN Techposition as tp ON fa.TechnologieID = tp.TechnologieID "
					+ "LEFT JOIN Arbeitsgang as ag ON tp.KomponentID = ag.ArbeitsgangID "
					+ "LEFT JOIN Eigenleistung as el ON ag.ArbeitsgangID = el.ArbeitsgangID "
					+ "LEFT JOIN EigenleistungRessZuo as elz ON el.EigenleistungID = elz.EigenleistungID "
					+ "LEFT JOIN RessourcenHeader as rh ON elz.RessourcenHeaderID = rh.RessourcenHeaderID "
					+ "WHERE rh.RessourcenHeaderID = " + RessourcenHeaderID;

				return q;
			}
		}

		#endregion

		#region Atomicfunktionen

		public bool IsNew
		{
			get
			{
				return this.isnew;
			}
		}

		public bool Modified
		{
			get
			{
				return this.modified;
			}
		}

		public void SetModified()
		{
			modified = true;
		}

		/// <summary>
		/// A new record only clears its flag. An existing one releases its lock, and pending
		/// history entries are discarded in both cases. Field values themselves are left as they
		/// are.
		/// </summary>
		public void Reject()
		{
			if (isnew)
			{
				this.modified = false;
			}
			else
			{
				LeaveEditmode();

				modified = false;
			}

			History.Reject();
		}

		public bool Deleted
		{
			get
			{
				return this.deleted;
			}
		}

		/// <summary>
		/// Stays 0 for a new record until Save inserts it.
		/// </summary>
		public int ID
		{
			get
			{
				return arbeitsKraftID;
			}
		}
		#endregion

		#region Datensatzrückmeldungen

		/// <summary>
		/// On success the record is reloaded, so edits start from the stored data; false means edit
		/// mode was refused. A lock held by another user is rethrown with that user's name.
		/// rowLocker must exist, so the record must be loaded or saved.
		/// </summary>
		public bool QueryEditmode()
		{

			try
			{
				if (rowLocker.QueryEditmode())
				{
					Load(this.arbeitsKraftID);
					return true;
				}
				else return false;
			}
			catch (EditmodeFailedException e)
			{
				throw new ApplicationException(Sprachtools.Translate("Das Personal kann nicht bearbeitet werden da es bereits von {0} bearbeitet wird", e.User.VollName));
			}
		}

		public bool Editiermodus
		{
			get
			{
				if (rowLocker == null) return false;
				return rowLocker.Editiermodus;
			}
		}

		public void LeaveEditmode()
		{
			if(rowLocker != null)
				rowLocker.LeaveEditmode();
		}
		#endregion

		#region Tools

		/// <summary>
		/// This method and CreateDataRowLocker build the same locker on the header row without a
		/// version value; the overload below passes the value read by Load.
		/// </summary>
		private DataRowLocker CreateRowVersionInfo()
		{
			return new DataRowLocker(User.Current, "RessourcenHeader", "RessourcenHeaderID", headerID);
		}

		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(User.Current, "RessourcenHeader", "RessourcenHeaderID", headerID);
		}

		private DataRowLocker CreateRowVersionInfo(ulong versionHash)
		{
			return new DataRowLocker(User.Current, "RessourcenHeader", "RessourcenHeaderID", headerID, versionHash);
		}
		#endregion

		/// <summary>
		/// legt Personal an
		/// </summary>
		/// <param name="persID"></param>
		/// <param name="art"></param>
		public bool CreatePPSArbeitskraft(int persID, int art)
		{
			// Instance wrapper around the static creation method: any exception becomes false and
			// its message is discarded.
			try
			{
				PPSArbeitskraftAnlegen(persID, art);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// A temporary worker's name replaces a staff name when both are linked; with neither, the
		/// result is empty.
		/// </summary>
		public override string ToString()
		{
			string msg = "";
			if (Personal != null)
			{
				msg = Personal.Name + ", " + Personal.Vorname;
			}

			if (Fremdpersonal != null)
			{
				msg = Fremdpersonal.Name + ", " + Fremdpersonal.Vorname;
			}

			return msg;
		}
	}
	#endregion
}
