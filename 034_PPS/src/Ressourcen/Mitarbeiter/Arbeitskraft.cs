/*
 * Represents a worker as a planning resource and maps it to three linked tables: Arbeitskraft,
 * RessourcenHeader and RessourcenDetailDatensatz. A worker is tied to own personnel, a temporary
 * worker (Leiharbeiter) or a supplier. Most properties resolve through whichever of these is set,
 * in that order. Load and GetArbeitskraftNachPersonal fill the fields from one joined row and
 * build a DataRowLocker from the header's version hash; Save writes all three tables and then the
 * linked personnel row in one transaction. The intended edit order is QueryEditmode (which
 * reloads), then changes, then Save, then LeaveEditmode. Two static caches are shared by all
 * callers: instances by ID and a sorted array of departed worker IDs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Text;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.JSON;
using PPS.Betriebsmittel;
using PPS.Enumerations;
using WindowsControlLibrary;
using PersonalModul;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using Betriebskalender.EinsatzPlanung;
using WaWi.Geschäftspartner;
using PPS.Organisationseinheiten;
using PPS.Konstanten;
using FiBuModul.Kostenstelle;
using PersonalModul.Arbeitszeiterfassung;
using PersonalModul.Leiharbeiter;
using PPS.Planung.Technologien.Logging;
using WindowsControlLibrary.Base.Helper;
using PPS.Planung.Technologien.Zeitplanung;
using PPS.Planung;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using CallaTia;
using Kostensatzeinheit = PersonalModul.Leiharbeiter.Kostensatzeinheit;
using PersonalStatus = PersonalModul.Arbeitszeiterfassung.PersonalStatus;



namespace PPS.Ressourcen.Mitarbeiter
{
	/// <summary>
	/// Zusammenfassung für Arbeitskraft.
	/// </summary>
	public class Arbeitskraft : AbstractDetaildatensatz, IRessourcenInterface, IPPSPersonalLoader
	{
		#region Eigenschaften

		/// <summary>
		/// Set only by a successful Delete; nothing else in this class resets it.
		/// </summary>
		private bool deleted;
		/// <summary>
		/// True from the parameterless constructor until the first successful Save. Save uses it to
		/// decide whether to insert the three rows first.
		/// </summary>
		private bool isnew;
		private bool modified;
		private User user;
		private DB_Connection dbConn;
		/// <summary>
		/// Set by Save when it inserted the rows. Unlike isnew it stays true after the save.
		/// </summary>
		public bool WasNew;

		/// <summary>
		/// Guards the RessourcenHeader row of this worker. It is null on a new object until Save
		/// inserts the header.
		/// </summary>
		private DataRowLocker rowLocker;

		/// <summary>
		/// Key of the RessourcenHeader row. Save also uses it as the locker's row ID.
		/// </summary>
		private int headerID;
		private int arbeitsKraftID;
		private string arbeitskraftNummer;

		/// <summary>
		/// The three akt* fields are caches filled lazily from persID, leiharbeiterID and
		/// lieferantID by the matching properties.
		/// </summary>
		private Personal aktPersonal;
		private Leiharbeiter aktLeiharbeiter;
		private Lieferant aktLieferant;

		private int persID;
		private int leiharbeiterID;
		private int lieferantID;
		private int teamID;
		private ArbeitskraftGruppe aktTeam;

		private Quali qualifikationen;
		private IList qualifikationsListe;
		private Werkbereich werkbereich;

		/// <summary>
		/// Enthält sortierte ArbeitskraftIDs
		/// </summary>
		private static int[] ausgeschiedeneArbeitskräfteIDs;

		private decimal standardlohnkosten;
		private decimal standardvkfaktor;
		private decimal standardvkPreis;
		/// <summary>
		/// Filled on first access from the linked personnel record, or set from outside through the
		/// property.
		/// </summary>
		private ZephirDataTable alternativeLohnkostenTabelle;

		/// <summary>
		/// Explicit wage unit. When it is null, EinheitLohn falls back to a fixed unit.
		/// </summary>
		private Einheit einheitlohn;


		private HistoryLogHelper histLogHelper;

		/// <summary>
		/// Holds only the last result of InProduktion; the getter recomputes it on every call.
		/// </summary>
		private bool inproduktion;

		/// <summary>
		/// Dictionary zur Verwaltung des Zugriffs auf die Arbeitskräfte</ br>
		/// Der Key ist die ArbeitskraftID
		/// </summary>
		static Dictionary<int, Arbeitskraft> ht_cacheArbeitskraft;

		/// <summary>
		/// Created on first use of ZeitPlanungObjekt and kept for the object's lifetime.
		/// </summary>
		private ZeitPlanungObjekt zpObjekt;
		/// <summary>
		/// Loaded once on first access of AbwesenheitListe and never refreshed.
		/// </summary>
		private List<AbwesenheitObj> abwesenheitListe;
		/// <summary>
		/// When false, Save skips the yes/no prompt that would copy the work area to the linked
		/// personnel or temporary worker record. PPSArbeitskraftAnlegen clears it only around its
		/// own Save.
		/// </summary>
		private bool werkbereichspeichern = true;
		/// <summary>
		/// Absence range written through out parameters by the StatusRessource getter when time
		/// tracking is licensed. The MaxValue/MinValue start values form an empty range until then.
		/// </summary>
		public DateTime AbwVon = DateTime.MaxValue;
		public DateTime AbwBis = DateTime.MinValue;
		/// <summary>
		/// True when the linked person's exit date is on or after nach, or when no exit date is
		/// set. A date in year 1 is the unset DateTime default. Example: an exit date equal to nach
		/// gives true, one day earlier gives false. The Personal/Fremdpersonal getters are read
		/// first so the akt* fields are filled before they are used; with neither linked the result
		/// is false.
		/// </summary>
		public bool NochAktivNach(DateTime nach)
		{
			if(Personal != null)
			{
				ZephirDate z = aktPersonal.AustrittsDatum;
				if (z != null && z.Date.Year > 1)
					return !(z < nach);
				return true;
			}			
			else if(Fremdpersonal != null)
			{
				ZephirDate z = aktLeiharbeiter.AustrittsDatum;
				if (z != null && z.Date.Year > 1)
					return !(z < nach);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Loaded from bLeitstand and written back by Save.
		/// </summary>
		public bool imLeitstand = true;

		#endregion

		#region Konstruktoren

		/// <summary>
		/// Konstruktur für einen neu angelegten Datensatz.
		/// 
		/// ID wird erst bei .Save() ermittet.
		/// </summary>
		public Arbeitskraft()
		{
			// The object is bound to the current user's connection; all later queries and
			// transactions use it.
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			isnew = true;
			modified = true;

			ISOcode iso = User.Current.ISO639_2B;
			zjMatchCode = new ZJson(iso);

			try
			{				
				// A short transaction just to read the server time for angelegtAm and the standard
				// work area. Any failure is rolled back and rethrown as ApplicationException with
				// only the message kept.
				dbConn.BeginTransaction(); 
				angelegtAm = dbConn.GetDateTime();
				werkbereich = Werkbereich.GetStandardwerkbereich();

				kostenobjekt = new Planung.Kostenobjekt();

				dbConn.Commit();
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Konstruktor für einen vorhandenen Datensatz.
		/// </summary>
		/// <param name="id"></param>
		public Arbeitskraft(int id)
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			// The ID is set before Load because Load's query and the row locker depend on it.
			arbeitsKraftID = id;
			Load(id);
		}


		/// <summary>
		/// Konstruktor anhand der Arbeitskraftnummer
		/// </summary>
		/// <param name="nummer"></param>
		public Arbeitskraft(string nummer)
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;

			// Finds the ID through the header number aNummer. A null number is searched as an
			// empty string, and the first matching row wins.
			using (IDataReaderEx rdr = dbConn.getResultReaderEx("SELECT ArbeitskraftID from Arbeitskraft a left join Ressourcenheader h on h.RessourcenHeaderID = a.ressourcenheaderId where h.aNummer=@nummer",
				new Parameter("nummer", nummer ?? "")))
			{
				if (!rdr.Read())
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Die Arbeitskraft wurde nicht gefunden!"));
				arbeitsKraftID = rdr.GetInt32("ArbeitskraftID");
			}

			Load(arbeitsKraftID);
		}

		/// <summary>
		/// Aktiviert oder deaktiviert die Datencachefunktion </br>
		/// Beim Aktivieren wird eine neue Hashtable erzeugt, beim Deaktivieren wird sie vernichtet
		/// </summary>
		public static bool CacheDataFromDB
		{
			// True while the instance dictionary exists. Disabling discards every cached instance;
			// enabling when already on keeps the existing entries.
			get
			{
				return (ht_cacheArbeitskraft != null);
			}
			set
			{
				if (!value && ht_cacheArbeitskraft != null)
					ht_cacheArbeitskraft = null;
				else if (value && ht_cacheArbeitskraft == null)
					ht_cacheArbeitskraft = new Dictionary<int, Arbeitskraft>();
			}
		}
		/// <summary>
		/// Without the cache, every call builds a fresh instance from the database. With it, the
		/// first instance loaded for an ID is returned to every later caller, unchanged, until the
		/// cache is disabled.
		/// </summary>
		public static Arbeitskraft GetArbeitskraft(int id)
		{
			if (ht_cacheArbeitskraft == null)
				return new Arbeitskraft(id);

			if (ht_cacheArbeitskraft.ContainsKey(id))
				return ht_cacheArbeitskraft[id];
			
			Arbeitskraft arbeitskraft = new Arbeitskraft(id);
			
			// The repeated check guards against the entry having been added while the instance was
			// constructed.
			if (ht_cacheArbeitskraft != null && !ht_cacheArbeitskraft.ContainsKey(id))
				ht_cacheArbeitskraft.Add(id, arbeitskraft);

			return arbeitskraft;
		}

		#endregion

		#region Methoden

		/// <summary>
		/// Reloads every persisted field from one row. QueryEditmode calls it too, so any unsaved
		/// in-memory changes are overwritten.
		/// </summary>
		private void Load(int id)
		{
			if (kostenobjekt == null)
				kostenobjekt = new Planung.Kostenobjekt();
			ISOcode iso = User.Current.ISO639_2B;
			zjMatchCode = new ZJson(iso);

			// The comma join with ressourcendetaildatensatz and the TypID filter mean a worker
			// without a detail row, or with a header of another type, counts as not found.
			string query = @"SELECT a.*, d.*, d.fpStueckkosten as Kosten,p.*,h.*,h.RessourcenHeaderID as HeaderID,h.VersionHash as vh,h.estatus as resstatus, h.werkbereichID as werkbereichID FROM Arbeitskraft a left join StrukturTyp ts on a.UnterTypID = ts.StrukturTypID left join Personal p on a.PersID = p.PersID left join Kunden k on a.LieferantID = k.KundenID left join Leiharbeiter l on a.LeiharbeiterID = l.LeiharbID LEFT JOIN RessourcenHeader h ON h.RessourcenHeaderID = a.RessourcenHeaderID,ressourcendetaildatensatz d where a.DetailID=d.RessourcenDetailID and ArbeitskraftID= " + id + " and h.ressourcenHeaderID = a.RessourcenHeaderID and h.TypID = " + (int)StrukturTyp.Arbeitskraft;
			ulong vh = 0;
			using(IDataReaderEx rdr = dbConn.getResultReaderEx(query))
			{
				if(!rdr.Read())
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Die Arbeitskraft wurde nicht gefunden!"));

				bezeichnung = rdr.GetString("aBezeichnung");
				zjMatchCode.JSON = rdr.GetString("aMatchCode");
				// Logging is off while the row is copied in. The BeschreibungRTF and
				// BeschreibungHistoryRTF setters called below add history entries, so they run
				// while it is disabled.
				History.Enabled =false;
				headerID = rdr.GetInt32("HeaderID");
				
				angelegtAm = rdr.GetDateTime("dateAngelegtAm");
				letzteÄnderung = rdr.GetZephirDate("dateletzteAenderung");
				
				detailDatensatzID = rdr.GetInt32("DetailID");
				typID = rdr.GetNullsafeInt("TypID");
				untertypID = rdr.GetNullsafeInt("UntertypID");
				kstID = rdr.GetNullsafeInt("KostenstelleID");
				ktrID = rdr.GetNullsafeInt("KostentraegerID");

				BeschreibungRTF = rdr.GetString("aBemerkung");
				BeschreibungHistoryRTF = rdr.GetString("aBemerkungHistory");
				persID = rdr.GetNullsafeInt("PersID");
				lieferantID = rdr.GetNullsafeInt("LieferantID");
				leiharbeiterID = rdr.GetNullsafeInt("LeiharbeiterID");
				// The piece cost from the detail row is the default for both cost values. The
				// branches below replace it with the personnel wage or fpLohnkosten when those
				// columns are not null.
				kostenobjekt.KostenTS = rdr.GetDecimal("Kosten");
				kostenobjekt.KostenTPLohn = rdr.GetDecimal("Kosten");
				EinheitLohn = EinheitenTabelle.GetEinheitByID(rdr.GetNullsafeInt("EinheitLohnID"));
				teamID = rdr.GetNullsafeInt("TeamID");
				imLeitstand = rdr.GetBoolean("bLeitstand");
				ressourcenStatus = RessourcenStatus.GetByID(rdr.GetInt32("ResStatus"));
                try
                {
					// An unknown work area ID leaves werkbereich null instead of failing the whole
					// load.
					werkbereich = Werkbereich.GetWerkbereich(rdr.GetNullsafeInt("WerkbereichID"));
                }
                catch (ZephirRecordNotFoundException)
                {
					werkbereich = null;
                }
				// The version hash is kept until after the reader is disposed and is then handed
				// to the row locker.
				vh = (ulong)rdr.GetInt64("vh");
				History.Enabled = true;
				if(persID != 0)
				{
					if(!rdr.IsDBNull("Lohnkosten_min"))
					{
						kostenobjekt.KostenTS = rdr.GetDecimal("Lohnkosten_min");
						kostenobjekt.KostenTPLohn = rdr.GetDecimal("Lohnkosten_min");
					}
				}
				else
				{
					if(!rdr.IsDBNull("fpLohnkosten"))
					{
						kostenobjekt.KostenTS = rdr.GetDecimal("fpLohnkosten");
						kostenobjekt.KostenTPLohn = rdr.GetDecimal("fpLohnkosten");
					}
				}
			}
			// The locker is built with the version hash just read for this header.
			rowLocker = CreateRowVersionInfo(vh);
		}
		public bool IsHumanRessource
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// The fallback unit is returned but not stored. Because Save writes this property, a
		/// worker without its own unit is saved with unit ID 12.
		/// </summary>
		public Einheit EinheitLohn
		{
			get
			{
				if(einheitlohn != null)
					return einheitlohn;
				else
					return EinheitenTabelle.GetEinheitByID(12);
			}
			set
			{
				einheitlohn = value;
			}
		}
		public int TeamID
		{
			get
			{
				return teamID;
			}
			set
			{
				teamID = value;
			}
		}

		#region IRessourcen Interface

		

		/// <summary>
		/// Gets or sets the Werkbereich.
		/// </summary>
		/// <value>
		/// The Werkbereich.
		/// </value>
		public Werkbereich Werkbereich
		{
			get
			{
				return werkbereich;
			}
			// A change is logged only when a previous work area exists; the first assignment is
			// not logged.
			set
			{
				if(werkbereich != null)
					History.AddEntry(new HistoryCheckEntry(werkbereich.Bereich.Bezeichnung, value.Bereich.Bezeichnung, MaschinenKonstanten.PROPERTYNAME_WERKBEREICH));
				this.werkbereich = value;
			}
		}

		public StrukturTyp StrukturTyp
		{
			get
			{
				return StrukturTyp.Arbeitskraft;
			}
		}

		public int RessourcenHeaderID
		{
			get
			{
				return headerID;
			}
		}

		#endregion

		/// <summary>
		/// Returns the ShiftModelset of the corresponding Employee
		/// </summary>
		public int SchichtModellSetID
		{
			// Resolution order is own personnel, then temporary worker, then 1 when neither is
			// linked.
			get
			{
				if (Personal != null)
					return Personal.SchichtmodellsetID;
				else if (Fremdpersonal != null)
					return Fremdpersonal.SchichtmodellsetID;
					return 1;
				
			}
		}


		/// <summary>
		/// Gibt alle Arbeitskaft-IDs der ausgeschiedenen Arbeitskräfte sortiert zurück
		/// </summary>
		/// <returns></returns>
		public static int[] GetAusgeschiedeneArbeitskräfteIDsSortiert()
		{
			// A worker counts as departed when the exit date has passed or the entry date is still
			// in the future. Both own staff and temporary workers are included. The ORDER BY
			// supplies the ascending order that the binary search in ArbeitskraftAusgeschieden
			// depends on.
			List<int> arbeitskräftIDs = new List<int>();
			IDataReaderEx drExpireRdr = User.Current.Datenbankverbindung.getResultReaderEx(
				@"SELECT a.ArbeitskraftID FROM arbeitskraft a JOIN personal p ON p.persid = a.persid AND (p.dateaustritt < NOW() OR p.dateeintritt > NOW())
				UNION
				SELECT a.ArbeitskraftID FROM arbeitskraft a JOIN leiharbeiter l ON a.LeiharbeiterID=l.LeiharbID AND (l.dateaustritt < NOW() OR l.dateeintritt > NOW()) ORDER BY ArbeitskraftID");

			while (drExpireRdr.Read())
				arbeitskräftIDs.Add(drExpireRdr.GetInt32("ArbeitskraftID"));

			return arbeitskräftIDs.ToArray();

		}
		/// <summary>
		/// Enabling takes a snapshot of the departed IDs at that moment. Setting true again does
		/// nothing, so a refresh requires switching off and on.
		/// </summary>
		public static bool CacheDataFromDB_Ausgeschieden
		{
			get
			{
				return (ausgeschiedeneArbeitskräfteIDs != null);
			}
			set
			{
				if (CacheDataFromDB_Ausgeschieden == value)
					return;
				else if (value)
					ausgeschiedeneArbeitskräfteIDs = GetAusgeschiedeneArbeitskräfteIDsSortiert();
				else
					ausgeschiedeneArbeitskräfteIDs = null;
			}
		}
		/// <summary>
		/// Same departure rule as the sorted list, but evaluated at the given time. It always
		/// queries the database and ignores the cache.
		/// </summary>
		public static bool ArbeitskraftAusgeschieden(int akID, DateTime zeit)
		{
			IDataReaderEx drExpireRdr = User.Current.Datenbankverbindung.getResultReaderEx(
				@"SELECT a.arbeitskraftid FROM arbeitskraft a JOIN personal p ON p.persid = a.persid AND (p.dateaustritt < " + DbTools.DateToDBValue(zeit) + 
					" OR p.dateeintritt > " + DbTools.DateToDBValue(zeit) + 
					") AND a.arbeitskraftid = " + akID + 
					" UNION SELECT a.arbeitskraftid FROM arbeitskraft a JOIN leiharbeiter l ON a.LeiharbeiterID = l.LeiharbID AND (l.dateaustritt < " +DbTools.DateToDBValue(zeit) + 
					" OR l.dateeintritt > "+DbTools.DateToDBValue(zeit) + 
					") AND a.arbeitskraftid = " + akID);

			return drExpireRdr.Read();
		}
		public static bool ArbeitskraftAusgeschieden(int akID)
		{
			if (!CacheDataFromDB_Ausgeschieden)
			{
				// Without the cache, own employees (Personal) and temporary workers are checked, like
				// the cached list and the overload that takes a time.
				IDataReaderEx drExpireRdr = User.Current.Datenbankverbindung.getResultReaderEx(
					@"SELECT a.arbeitskraftid FROM arbeitskraft a JOIN personal p ON p.persid = a.persid AND (p.dateaustritt < NOW() OR p.dateeintritt > NOW()) AND a.arbeitskraftid = " + akID +
					" UNION SELECT a.arbeitskraftid FROM arbeitskraft a JOIN leiharbeiter l ON a.LeiharbeiterID = l.LeiharbID AND (l.dateaustritt < NOW() OR l.dateeintritt > NOW()) AND a.arbeitskraftid = ?", new Parameter("akID", akID));

				return drExpireRdr.Read();
			}
			else
			{
				// Reads the static array into a local once, so the whole search works on one array
				// even if the cache is switched off meanwhile.
				int[] ids = ausgeschiedeneArbeitskräfteIDs;
				if (ids == null)
					return false;
				// The binary search narrows links..rechts until at most one candidate is left.
				// Example: with [1,3,5] and akID 2, mitte 1 holds 3, so rechts becomes 0; the loop
				// ends with links = rechts = 0 and ids[0] = 1, so the result is false. An empty
				// array gives rechts = -1, which skips the loop and returns false.
				int links = 0;
				int rechts = ids.Length - 1;
				while (links < rechts)
				{
					int mitte = (links + rechts) / 2;
					int wert = ids[mitte];
					if (wert == akID)
						return true;
					if (wert < akID)
						links = mitte + 1;
					else
						rechts = mitte - 1;
				}
				return links == rechts && ids[links] == akID;
			}
		}


		/// <summary>
		/// Gibt das ZeitplanungsObjekt der Ressource zurück.
		/// </summary>
		public override ZeitPlanungObjekt ZeitPlanungObjekt
		{
			get
			{
				
				// Created on first use and reused, so every caller shares one planning object for
				// this worker.
				if(zpObjekt == null)
					zpObjekt = new ZeitPlanungObjekt(this);

				return zpObjekt;
			}
		}


		public override List<AbwesenheitObj> AbwesenheitListe
		{
			get
			{
				// Only the first access loads; later absence changes are not seen by this
				// instance.
				if (abwesenheitListe != null) 
					return abwesenheitListe;

				return abwesenheitListe = AbwesenheitLoad();
			}
		}

		public FiBuModul.Kostenstelle.Kostenstelle Kostenstelle
		{
			get
			{
				// Returns the cached kst, or else the first non-zero cost centre of personnel,
				// then temporary worker, then supplier, and keeps it in kst. An ID of 0 means
				// none.
				if(kst != null)
					return kst;
				else if(Personal != null&&Personal.KostenstelleID != 0)
					return kst = new FiBuModul.Kostenstelle.Kostenstelle(User.Current,Personal.KostenstelleID);
				else if(Fremdpersonal != null&&Fremdpersonal.KostenstelleID != 0)
					return kst = new FiBuModul.Kostenstelle.Kostenstelle(User.Current,Fremdpersonal.KostenstelleID);
				else if(aktLieferant != null&&aktLieferant.KostenStelleID != 0)
					return kst = new FiBuModul.Kostenstelle.Kostenstelle(User.Current,aktLieferant.KostenStelleID);
				return null;
			}
		}

		public FiBuModul.Kostenstelle.Kostenstelle Kostenträger
		{
			get
			{
				// Same resolution order as Kostenstelle, using the cost unit IDs and caching in
				// ktr.
				if(ktr != null)
					return ktr;
				else if(Personal != null && Personal.KostenträgerID != 0)
					return ktr = new FiBuModul.Kostenstelle.Kostenstelle(User.Current,Personal.KostenträgerID);
				else if(Fremdpersonal != null && Fremdpersonal.KostenträgerID != 0)
					return ktr = new FiBuModul.Kostenstelle.Kostenstelle(User.Current,Fremdpersonal.KostenträgerID);
				else if(aktLieferant != null&&aktLieferant.KostenTraegerID != 0)
					return ktr = new FiBuModul.Kostenstelle.Kostenstelle(User.Current,aktLieferant.KostenTraegerID);
				return null;
			}
		}



		public decimal Lohnkosten_min
		{
			get
			{
				// Cost per minute. For a temporary worker, any unit other than Minute is treated
				// as hourly and divided by 60; for example, a rate of 30 gives 0.5. Suppliers and
				// unlinked workers give 0.
				if(Personal != null)
				{
					return Personal.Lohnkosten_min;
				}
				else if(Fremdpersonal != null)
				{
					if(Fremdpersonal.KostenPro == Kostensatzeinheit.Minute)
						return Fremdpersonal.Kostensatz;
					else
						return Fremdpersonal.Kostensatz / 60;
				}
				else if(aktLieferant != null)
				{
					return 0;
				}
				return 0;
			}
		}

		public decimal FaktorVKalk
		{
			get
			{
				// Own personnel supply their factor; temporary workers and suppliers use 1; an
				// unlinked worker gives 0.
				if(Personal != null)
				{
					return Personal.FaktorVKalk;
				}
				else if(Fremdpersonal != null)
				{
					return 1;
				}
				else if(aktLieferant != null)
				{
					return 1;
				}
				return 0;
			}
		}

		public ArbeitskraftGruppe Team
		{
			get
			{
				// Loaded lazily from teamID. A teamID of 0 means no team.
				if(aktTeam != null)
					return aktTeam;
				else if(teamID != 0)
					return aktTeam = new ArbeitskraftGruppe(teamID);
				return null;
			}
			set
			{
				// Each of the three transitions logs its own history entry. teamID is kept in step
				// with the object, so Save writes the new team.
				if(aktTeam != null && value == null)
					History.AddEntry(new HistoryCheckEntry("", "", ArbeitskraftKonstanten.TEAM_PROPNAME),false);
				else if(aktTeam == null && value != null)
					History.AddEntry(new HistoryCheckEntry("", value.Bezeichnung, ArbeitskraftKonstanten.TEAM_PROPNAME),false);
				else if(aktTeam != null && value != null)
					History.AddEntry(new HistoryCheckEntry(aktTeam.Bezeichnung, value.Bezeichnung, ArbeitskraftKonstanten.TEAM_PROPNAME));
				aktTeam = value;
				if(value == null)
					teamID = 0;
				else
					teamID = value.ID;
			}

		}

		/// <summary>
		/// Bemerkungen (im RichText Format)
		/// </summary>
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

		/// <summary>
		/// Bemerkungen Historie (im RichText Format)
		/// </summary>
		public override string BeschreibungHistoryRTF
		{
			get
			{
				return base.BeschreibungHistoryRTF;
			}
			set
			{
				History.AddEntry(new HistoryCheckEntry(base.BeschreibungHistoryRTF, value, Konstanten.Konstanten.BEMERKHIST_PROPNAME));
				base.BeschreibungHistoryRTF = value;
			}
		}

		public override RessourcenStatus StatusRessource
		{
			get
			{
				// The returned server time is not used here.
				User.Current.Datenbankverbindung.GetDateTime();
				// With a time-tracking license the status comes from today's attendance. Any
				// absence kind gives Gesperrt, and present or no status gives InProd or Frei. Each
				// branch stores its result in ressourcenStatus, so reading this property changes
				// what Save later writes.
				if(Lizenzen.GetLicenseCount(LizenzTyp.Arbeitszeiterfassung) > 0)
				{
					PersonalStatus stat;
					if(Personal == null) // Fremdpersonal
					{
						// Personal is null here, so the worker is taken as a temporary worker. Its
						// status call also refreshes AbwVon and AbwBis.
						stat = Leiharbeiter.GetStatus(Fremdpersonal.LeihArbID, out AbwVon, out AbwBis);
					}
					else // Personal
					{
						// The personnel status is converted again through its ID so it can be
						// compared with the PersonalStatus constants below.
						stat = PersonalStatus.GetByID(Personal.GetStatus(Personal.PersID, out AbwVon, out AbwBis).ID);
					}
					if(string.IsNullOrEmpty(stat.Bezeichnung))
					{
						if(InProduktion)
							return this.ressourcenStatus = RessourcenStatus.InProd;
						return this.ressourcenStatus = RessourcenStatus.Frei;
					}
					if(stat == PersonalStatus.Anwesend)
					{
						if(InProduktion)
							return this.ressourcenStatus = RessourcenStatus.InProd;
						return this.ressourcenStatus = RessourcenStatus.Frei;
					}
					else if(stat == PersonalStatus.Abwesend || stat == PersonalStatus.AußerHaus 
						|| stat == PersonalStatus.Fehlzeit || stat == PersonalStatus.Urlaub || stat == PersonalStatus.Krank)
						return this.ressourcenStatus = RessourcenStatus.Gesperrt;
					// Any other attendance status falls through to production or the base status.
					if(InProduktion)
						return this.ressourcenStatus = RessourcenStatus.InProd;
					return base.StatusRessource;
				}
				else
				{
					// Without the license, only the Frei and InProd states are re-evaluated
					// against current production; any other stored status is returned unchanged.
					if(this.ressourcenStatus == RessourcenStatus.Frei)
					{
						if(InProduktion)
							return this.ressourcenStatus = RessourcenStatus.InProd;
						return this.ressourcenStatus = RessourcenStatus.Frei;
					}

					else if(this.ressourcenStatus == RessourcenStatus.InProd)
					{
						if(InProduktion)
							return this.ressourcenStatus = RessourcenStatus.InProd;
						return this.ressourcenStatus = RessourcenStatus.Frei;
					}
					else
					{
						return base.StatusRessource;
					}
				}
				
			}
			set
			{
				// With no previous status the entry is logged with an empty old value.
				if(base.StatusRessource == null)
					History.AddEntry(new HistoryCheckEntry("", value.Bezeichnung, Konstanten.Konstanten.STATUS_PROPNAME),false);
				else
					History.AddEntry(new HistoryCheckEntry(base.StatusRessource.Bezeichnung, value.Bezeichnung, Konstanten.Konstanten.STATUS_PROPNAME));
				base.StatusRessource = value;
			}
		}


		/// <summary>
		/// Gibt true wenn sich die Arbeitskraft in Produktion befindet(baut ein Bauteil um es als Rohteil weiterzubearbeiten)
		/// </summary>
		public bool InProduktion
		{
			get
			{
				// Uses server time, not local time, and runs a new RessourcenChecker on every
				// access. It is called repeatedly by StatusRessource, so each read can reach the
				// database more than once.
				DateTime now = User.Current.Datenbankverbindung.GetDateTime();

				RessourcenChecker rsChecker = new RessourcenChecker(now, this);
				if(rsChecker.InPoduktion(now))
					inproduktion = true;
				else
					inproduktion = false;
				return this.inproduktion;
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

		/// <summary>
		/// Bestimmt welchen Untertyp eine Arbeitskraft hat.
		/// </summary>
		public override Struktur UnterTyp
		{
			get
			{
				return base.UnterTyp;
			}
			set
			{
				// Each null/non-null transition gets its own entry, so a null old or new value is
				// never dereferenced.
				if(UnterTyp == null && value != null)
					History.AddEntry(new HistoryCheckEntry("", value.Bezeichnung, Konstanten.Konstanten.UTYP_PROPNAME),false);
				else if(UnterTyp != null && value == null)
					History.AddEntry(new HistoryCheckEntry("", "", Konstanten.Konstanten.UTYP_PROPNAME),false);
				else if(UnterTyp != null && value != null)
					History.AddEntry(new HistoryCheckEntry(base.UnterTyp.Bezeichnung, value.Bezeichnung, Konstanten.Konstanten.UTYP_PROPNAME));
				base.UnterTyp = value;
			}
		}

		/// <summary>
		/// Gibt die Klasse desHistoryLogs zurück
		/// </summary>
		public HistoryLogHelper History
		{
			get
			{
				// Created on first use; Load switches it on and off while reading.
				if (histLogHelper == null)
					histLogHelper = new HistoryLogHelper(this, HistoryTables.Arbeitskraft);
				return histLogHelper;
			}
		}

		public List<AbwesenheitObj> AbwesenheitLoad()
		{
			// Only own personnel have absences here. Temporary workers and suppliers get an empty
			// list.
			List<AbwesenheitObj> abwesenheitsListe = new List<AbwesenheitObj>();

			if(Personal != null)
			{
				abwesenheitsListe = Personal.AbwesenheitListe;
			}
			return abwesenheitsListe;
		}

		public static Arbeitskraft GetArbeitskraftNachPersonal(int personalID)
		{
			// The new Arbeitskraft() constructor opens and commits its own transaction before this
			// query runs. The filled object is then marked as loaded and gets its row locker.
			DB_Connection dbConn = User.Current.Datenbankverbindung;
			Arbeitskraft arbeitskraft = new Arbeitskraft();

			string query = @"SELECT Distinct a.*, d.*,d.fpStueckkosten as Kosten,p.*,h.*,h.RessourcenHeaderID as HeaderID,h.VersionHash as vh,h.estatus as resstatus, h.werkbereichID as werkbereichID FROM arbeitskraft a left join StrukturTyp ts on a.UnterTypID = ts.StrukturTypID left join Personal p on a.PersID = p.PersID left join Kunden k on a.LieferantID = k.KundenID left join Leiharbeiter l on a.LeiharbeiterID = l.LeiharbID LEFT JOIN RessourcenHeader h ON h.RessourcenHeaderID = a.RessourcenHeaderID,RessourcenDetailDatensatz d Where a.DetailID = d.RessourcenDetailID and a.PersID = " + personalID + " and h.ressourcenHeaderID = a.RessourcenHeaderID and h.TypID = " + (int)StrukturTyp.Arbeitskraft;
			using(IDataReaderEx rdr = dbConn.getResultReaderEx(query))
			{
				if(!rdr.Read())
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Mitarbeiter ist keine Arbeitskraft der PPS!"));

				// Fills the fields directly, bypassing the property setters except for
				// BeschreibungRTF, BeschreibungHistoryRTF and EinheitLohn. Only KostenTPLohn is
				// set here, from the piece cost.
				arbeitskraft.arbeitsKraftID = rdr.GetInt32("ArbeitskraftID");
				arbeitskraft.headerID = rdr.GetInt32("RessourcenHeaderID");
				arbeitskraft.matchCode = rdr.GetString("aMatchCode");
				
				arbeitskraft.angelegtAm = rdr.GetDateTime("dateAngelegtAm");
				arbeitskraft.letzteÄnderung = rdr.GetZephirDate("dateletzteAenderung");
				
				arbeitskraft.detailDatensatzID = rdr.GetInt32("DetailID");
				arbeitskraft.typID = rdr.GetNullsafeInt("TypID");
				arbeitskraft.untertypID = rdr.GetNullsafeInt("UntertypID");
				arbeitskraft.kstID = rdr.GetNullsafeInt("KostenstelleID");
				arbeitskraft.ktrID = rdr.GetNullsafeInt("KostentraegerID");

				arbeitskraft.BeschreibungRTF = rdr.GetString("aBemerkung");
				arbeitskraft.BeschreibungHistoryRTF = rdr.GetString("aBemerkungHistory");
				arbeitskraft.persID = rdr.GetNullsafeInt("PersID");
				arbeitskraft.lieferantID = rdr.GetNullsafeInt("LieferantID");
				arbeitskraft.leiharbeiterID = rdr.GetNullsafeInt("LeiharbeiterID");
				arbeitskraft.kostenobjekt.KostenTPLohn = rdr.GetDecimal("Kosten");
				arbeitskraft.EinheitLohn = EinheitenTabelle.GetEinheitByID(rdr.GetNullsafeInt("EinheitLohnID"));
				arbeitskraft.teamID = rdr.GetNullsafeInt("TeamID");
				arbeitskraft.ressourcenStatus = RessourcenStatus.GetByID(rdr.GetInt32("resstatus"));
				try
				{
					arbeitskraft.werkbereich = Werkbereich.GetWerkbereich(rdr.GetNullsafeInt("werkbereichID"));
				}
				catch (ZephirRecordNotFoundException)
				{
					arbeitskraft.werkbereich = null;
				}
				arbeitskraft.isnew = false;
				arbeitskraft.modified = false;
				arbeitskraft.rowLocker = arbeitskraft.CreateRowVersionInfo((ulong)rdr.GetInt64("vh"));

				return arbeitskraft;
			}
		}

        public static string GetSQLarchivierteRessourcen(int fertigungsauftragsID)
        {
			// Returns SQL text only and does not execute it. The two UNION ALL branches list
			// worker positions of one production order whose temporary worker or own employee has
			// already left. Deleted positions are excluded, and each row is joined to its parent
			// operation (Arbeitsgang) position for the operation name and number.
			return @"SELECT rh.ressourcenheaderid, a.arbeitskraftid AS ressourcenid, rh.anummer, rh.abezeichnung, fap.apositionsnummer AS positionsnummer, rh.typid, ag.abezeichnung AS agbez, ag.aarbeitsgangnummer
FROM fertigungsauftragsposition fap
JOIN arbeitskraft a ON fap.etyp=" + FAPositionsTyp.Mitarbeiter.ID + @" AND a.arbeitskraftid = fap.komponentenid
JOIN ressourcenheader rh on rh.ressourcenheaderid=a.ressourcenheaderid
JOIN leiharbeiter alh ON alh.leiharbid=a.leiharbeiterid AND alh.dateaustritt < NOW()
JOIN fertigungsauftragsposition o ON o.positionid=fap.oberpositionid AND o.etyp=" + FAPositionsTyp.Arbeitsgang.ID + @"
JOIN arbeitsgang ag ON ag.arbeitsgangid=o.komponentenid
WHERE fap.fapgeloeschtid IS NULL AND fap.auftragid=" + fertigungsauftragsID + @"
UNION ALL
SELECT rh.ressourcenheaderid, a.arbeitskraftid AS ressourcenid, rh.anummer, rh.abezeichnung, fap.apositionsnummer AS positionsnummer, rh.typid, ag.abezeichnung AS agbez, ag.aarbeitsgangnummer
FROM fertigungsauftragsposition fap
JOIN arbeitskraft a ON fap.etyp=" + FAPositionsTyp.Mitarbeiter.ID + @"  AND a.arbeitskraftid = fap.komponentenid
JOIN ressourcenheader rh on rh.ressourcenheaderid=a.ressourcenheaderid
JOIN personal ap ON a.persid=ap.persid AND ap.dateaustritt < NOW()
JOIN fertigungsauftragsposition o ON o.positionid=fap.oberpositionid AND o.etyp=" + FAPositionsTyp.Arbeitsgang.ID + @"
JOIN arbeitsgang ag ON ag.arbeitsgangid=o.komponentenid
WHERE fap.fapgeloeschtid IS NULL AND fap.auftragid=" + fertigungsauftragsID;
        }

        public static void PPSArbeitskraftAnlegen(int persID, int artID)
		{
			try
			{
				// artID 1 links own personnel and 2 a temporary worker. Any other value creates
				// nothing and does not raise an error.
				switch(artID)
				{
					case 1:// Personal
					{
						Personal personal = new Personal(persID, true);
						Arbeitskraft arbeitskraft = new Arbeitskraft();
						arbeitskraft.Personal = personal;
						arbeitskraft.arbeitskraftNummer = personal.Nummer.ToString();
						arbeitskraft.matchCode = personal.Matchcode;
						arbeitskraft.StatusRessource = RessourcenStatus.Frei;
						arbeitskraft.untertypID = (int)StrukturTyp.Arbeitskraft;
						arbeitskraft.typID = (int)StrukturTyp.Arbeitskraft;
						if(personal.Bereich != null && personal.Bereich.Werkbereich != null)
						{
							// The work area comes from the person's department, or else work area
							// ID 1.
							arbeitskraft.werkbereich = (Werkbereich)personal.Bereich.Werkbereich;
						}
						else
						{
							arbeitskraft.werkbereich = Werkbereich.GetWerkbereich(1);
						}
						// The prompt is suppressed because the work area was just taken from the
						// person, and the flag is restored right after Save.
						arbeitskraft.werkbereichspeichern = false;
						arbeitskraft.Save();
						arbeitskraft.werkbereichspeichern = true;
						// Save of a new record enters edit mode through the new row locker, so it
						// is left here.
						arbeitskraft.LeaveEditmode();
						break;
					}
					case 2: // Fremdarbeiter
					{
						Leiharbeiter fremd = new Leiharbeiter(persID);
						Arbeitskraft arbeitskraft = new Arbeitskraft();
						arbeitskraft.Fremdpersonal = fremd;
						arbeitskraft.arbeitskraftNummer = fremd.Nummer.ToString();
						arbeitskraft.matchCode = fremd.Matchcode;
						arbeitskraft.StatusRessource = RessourcenStatus.Frei;
						arbeitskraft.untertypID = (int)StrukturTyp.Arbeitskraft;
						arbeitskraft.typID = (int)StrukturTyp.Arbeitskraft;
						if(fremd.Bereich != null && fremd.Bereich.Werkbereich != null)
						{
							arbeitskraft.werkbereich = (Werkbereich)fremd.Bereich.Werkbereich;
						}
						else
						{
							arbeitskraft.werkbereich = Werkbereich.GetWerkbereich(1);
						}
						arbeitskraft.werkbereichspeichern = false;
						arbeitskraft.Save();
						arbeitskraft.werkbereichspeichern = true;
						arbeitskraft.LeaveEditmode();
						break;
					}
				}
			}
			catch(ApplicationException ex)
			{
				// Only ApplicationException is rewrapped with the prefix; Save reports all its own
				// failures as ApplicationException.
				throw new ApplicationException(Sprachtools.Translate("Arbeitskraft konnte nicht angelegt werden! {0}",ex.Message));
			}
		}

		public void Save()
		{
			// Precondition: at least one of personnel, temporary worker or supplier must be
			// linked.
			if(aktPersonal == null && aktLieferant == null && aktLeiharbeiter == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Es wurde kein Personal ausgewählt!\nArbeitskräfte können nur einem Personaldatensatz zugeordnet werden!"));
			}
						
			try
			{
				dbConn.BeginTransaction();
				
				// A new record first inserts the header, detail and worker rows to get their keys.
				// The updates below then write all fields the same way for new and existing
				// records.
				if(isnew)
				{
					typ = new Struktur(User.Current, (int)StrukturTyp.Arbeitskraft);
					headerID = dbConn.InsertValues_ID("RessourcenHeader",
						new Parameter("dateAngelegtAm", AngelegtAm),
						new Parameter("aNummer", Nummer),
						new Parameter("TypID", typ.StrukturID),
						new Parameter("WerkbereichID", werkbereich.ID));
					detailDatensatzID = dbConn.InsertValues_ID("RessourcenDetailDatensatz",
						new Parameter("KostenstelleID", kst),
						new Parameter("KostentraegerID", ktr));
					arbeitsKraftID = dbConn.InsertValues_ID("Arbeitskraft",
						new Parameter("DetailID", detailDatensatzID),
						new Parameter("RessourcenHeaderID", headerID));
					// The locker is taken only after the header row exists, because it is keyed on
					// headerID.
					rowLocker = CreateDataRowLocker();
					rowLocker.QueryEditmode();
					WasNew = true;
				}

				// ** Arbeitskraft **
				dbConn.UpdateValues("Arbeitskraft", "ArbeitskraftID = " + arbeitsKraftID,

					new Parameter("UntertypID", UnterTyp.StrukturID),
					new Parameter("aBemerkungHistory", BeschreibungHistoryRTF),
					new Parameter("aBemerkung", BeschreibungRTF),
					new Parameter("PersID", Personal),
					new Parameter("LeiharbeiterID", Fremdpersonal),
					new Parameter("TeamID",Team),
					new Parameter("LieferantID",ExternerMA),
					new Parameter("EinheitLohnID", EinheitLohn),
					new Parameter("KostenstelleID", kst),
					new Parameter("fpLohnkosten", kostenobjekt.KostenTPLohn),
					new Parameter("bLeitstand",imLeitstand));
				// ** Ressourcendetaildatensatz **
				dbConn.UpdateValues("RessourcenDetailDatensatz", "RessourcenDetailID = " + detailDatensatzID,
					new Parameter("KostenstelleID", kst),
					new Parameter("KostentraegerID", ktr),
					new Parameter("fpStueckkosten", kostenobjekt.KostenTPLohn));
				// ** Headertabelle **
				dbConn.UpdateValues("RessourcenHeader", "RessourcenHeaderID = " + headerID,
					new Parameter("RessourcenID",ID),
					new Parameter("aBezeichnung", Bezeichnung),
					new Parameter("amatchCode", matchCode),
					new Parameter("aNummer", Nummer),
					new Parameter("eStatus", ressourcenStatus.ID),
					new Parameter("TypID", Typ.StrukturID),
					new Parameter("WerkbereichID", werkbereich.ID));

				// ** Personaldatensätze **
				if(Personal != null)
				{
					// The wage cost is also written back to the linked personnel row and to the
					// cached Personal object.
					if(KST != null)
					{
						dbConn.UpdateValues("personal", "PersID=" + Personal.ID, 
							new Parameter("KostenstelleID", KST.ID),
							new Parameter("lohnkosten_min", kostenobjekt.KostenTPLohn));
					}
					else
					{
						dbConn.UpdateValues("personal", "PersID=" + Personal.ID,
							new Parameter("lohnkosten_min", kostenobjekt.KostenTPLohn));
					}
					Personal.Lohnkosten_min = kostenobjekt.KostenTPLohn;
					// Wenn der Werkbereich registriert ist, soll er auch gleich übernommen werden.
					if(werkbereichspeichern && werkbereich != null && (Personal.Bereich == null || Personal.Bereich.Werkbereich == null ||
						Personal.Bereich.Werkbereich.ID != werkbereich.ID)
						&& System.Windows.Forms.MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Soll der Werkbereich für den Mitarbeiter übernommen werden?"),
							Sprachtools.S_Hinweis, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question)
						== System.Windows.Forms.DialogResult.Yes)
					{
						Personal.Bereich = werkbereich.Bereich;
						Personal.SaveWerkbereich();
					}
				}
				else if(Fremdpersonal != null)
				{
					// For temporary workers the cost is written to fpKostensatz as it stands,
					// without converting between minute and hour rates.
					if(KST != null)
					{
						dbConn.UpdateValues("leiharbeiter", "LeihArbID=" + Fremdpersonal.ID,
							new Parameter("kostenstelleID", KST.ID),
							new Parameter("fpKostensatz",kostenobjekt.KostenTPLohn));
					}
					else
					{
						dbConn.UpdateValues("leiharbeiter", "LeihArbID=" + Fremdpersonal.ID,
							new Parameter("fpKostensatz", kostenobjekt.KostenTPLohn));
					}
					if(werkbereichspeichern && werkbereich != null)
					{
						if(Fremdpersonal.Bereich == null || Fremdpersonal.Bereich.Werkbereich == null ||
							Fremdpersonal.Bereich.Werkbereich.ID != werkbereich.ID)
						{
							if(System.Windows.Forms.MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Soll der Werkbereich für den Fremdarbeiter übernommen werden?"),
								Sprachtools.S_Hinweis, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question)
								== System.Windows.Forms.DialogResult.Yes)
							{
								Fremdpersonal.Bereich = werkbereich.Bereich;
								Fremdpersonal.SaveWerkbereich();
							}
						}
						
					}
				}

				// A new record's locker was taken in this call, so only existing records mark
				// their row as modified.
				if(!isnew)
					rowLocker.Modify();
				dbConn.Commit();
				// History is saved only after the commit, so history entries are written only for
				// data that was stored.
				History.Save();
				isnew = false;
				modified = false;
			}
			catch(ZephirDuplicateEntryException)
			{
				// A duplicate entry is reported as an already used worker number.
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Die Arbeitskraftnummer ist bereits vergeben!\nBitte wählen Sie eine andere aus!"));
			}
			catch(ZephirIllegalOperationException ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Writes the team ID directly and outside any transaction. It does not update teamID or
		/// Team on this object.
		/// </summary>
		public void SaveTeamZuordnung(int id)
		{
			try
			{
				string query = "update Arbeitskraft set TeamID = " +id + " where ArbeitskraftID = " + this.ID;
				dbConn.nonquery(query);
			}
			catch(ZephirIllegalOperationException ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}
		/// <summary>
		/// Clears the team in the database only; the in-memory team fields keep their values.
		/// </summary>
		public void LöscheTeamZuordnung()
		{
			try
			{
				string query = "update Arbeitskraft set TeamID = null where ArbeitskraftID = " + this.ID;
				dbConn.nonquery(query);
			}
			catch(ZephirIllegalOperationException ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}
		/// <summary>
		/// Diese Arbeitskraft löschen.
		/// </summary>
		public void Delete()
		{
			// Takes the edit lock first. That reloads the record and throws if another user is
			// editing it.
			QueryEditmode();
			// cct marks which of the two usage checks raised the constraint exception, so those
			// messages are passed on. A constraint error from the deletes below gets the generic
			// message.
			int cct = 0;
			try
			{
				dbConn.BeginTransaction();
				if(Convert.ToInt32(dbConn.gettext("SELECT COUNT(*) FROM Arbeitskraft WHERE ArbeitskraftID = " + ID.ToString() + " AND TeamID is not null")) > 0)
				{
					cct = 1;
					throw new ZephirConstraintException(Sprachtools.Translate("Die Arbeitskraft wird noch in einer Arbeitskraftgruppe verwendet."));
				}
				if(Convert.ToInt32(dbConn.gettext("SELECT COUNT(*) FROM poolZuo WHERE ressourcenHeaderID = " +RessourcenHeaderID)) > 0)
				{
					cct = 2;
					throw new ZephirConstraintException(Sprachtools.Translate("Die Arbeitskraft wird noch in einem Lohnpool verwendet."));
				}
				// Dependent alternative wage costs are removed first, then the worker, detail and
				// header rows, in that order.
				dbConn.nonquery("delete from AlternativeLohnKosten where ArbeitskraftID =" + ID);

				dbConn.DeleteRow("Arbeitskraft", "ArbeitskraftID=" + ID);
				dbConn.DeleteRow("RessourcenDetailDatensatz", "RessourcenDetailID=" + detailDatensatzID);
				dbConn.DeleteRow("RessourcenHeader", "RessourcenHeaderID=" + headerID);
				dbConn.Commit();
				History.Delete();
				deleted = true;
				isnew = false;
				modified = false;
			}
			catch(ZephirConstraintException ex)
			{
				dbConn.Rollback();
				if(cct == 1 || cct == 2)
					throw ex;
				throw new ApplicationException(Sprachtools.Translate("Der Mitarbeiter kann nicht gelöscht werden, da er noch verwendet wird."));
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}

		public AKArt ArbeitskraftArt
		{
			get
			{
				// Returns null when neither personnel nor a temporary worker is linked, including
				// supplier-only workers.
				if(Personal != null)
					return AKArt.Personal;
				else if(Fremdpersonal != null)
					return AKArt.Fremdpersonal;
				return null;
			}
		}
		/// <summary>
		/// Holds only the last computed number.
		/// </summary>
		string hilfsnummer;
		public override string Nummer
		{
			get
			{
				// The number is derived, never stored on this object: P, L or E plus the number of
				// the linked record, or an empty string. Example: personnel number 42 gives "P42".
				// ExternerMA is never returned by ArbeitskraftArt, so an external worker is handled
				// in the else branch.
				if(ArbeitskraftArt != null)
				{
					AKArt art = ArbeitskraftArt;
					if(art == AKArt.Personal)
						hilfsnummer = "P" + Personal.Nummer;
					else if(art == AKArt.Fremdpersonal)
						hilfsnummer = "L" + Fremdpersonal.Nummer;
					else if(art == AKArt.ExternerMA)
						hilfsnummer = "E" + this.ExternerMA.Nummer;
				}
				else if(ExternerMA != null)
				{
					hilfsnummer = "E" + ExternerMA.Nummer;
				}
				else
				{
					hilfsnummer = "";
				}
				return hilfsnummer;
			}
		}

		public Personal Personal
		{
			get
			{
				// Lazily loaded from persID. The setter does not change persID, and once
				// aktPersonal is filled a later PersonalID change has no effect here.
				if(aktPersonal != null)
					return aktPersonal;
				else if(persID != 0)
					return aktPersonal = Personal.LoadCached(persID);
				return null;
			}
			set
			{
				aktPersonal = value;
			}
		}
		public int PersonalID
		{
			get
			{
				return persID;
			}
			set
			{
				persID = value;
			}
		}
		public int LeiharbeiterID
		{
			get
			{
				return leiharbeiterID;
			}
			set
			{
				leiharbeiterID = value;
			}
		}
		internal Leiharbeiter Fremdpersonal
		{
			get
			{
				// Lazily loaded from leiharbeiterID, with the same caching rule as Personal.
				if(aktLeiharbeiter != null)
					return aktLeiharbeiter;
				else if(leiharbeiterID != 0)
					return aktLeiharbeiter = Leiharbeiter.LoadCached(leiharbeiterID);

				return null;
			}
			set
			{
				aktLeiharbeiter = value;
			}
		}
		internal Lieferant ExternerMA
		{
			get
			{
				// Lazily built from lieferantID. Unlike the other links it is not loaded through a
				// cache.
				if(aktLieferant != null)
					return aktLieferant;
				else if(lieferantID != 0)
					return aktLieferant = new Lieferant(lieferantID);
				return null;
			}
			set
			{
				aktLieferant = value;
			}
		}
		public bool NochAktiv
		{
			get
			{
				// Supplier-only and unlinked workers count as inactive.
				if(ArbeitskraftArt == AKArt.Personal)
				{
					if(Personal != null)
						return Personal.NochAktiv;
				}
				else if(ArbeitskraftArt == AKArt.Fremdpersonal)
				{
					if(Fremdpersonal != null)
						return Fremdpersonal.NochAktiv;
				}
				return false;
			}
		}
		/// <summary>
		/// Same resolution as NochAktiv; unlinked workers give false.
		/// </summary>
		public bool AktivLautDatum
		{
			get
			{
				if(ArbeitskraftArt == AKArt.Personal)
				{
					if(Personal != null)
						return Personal.AktivLautDatum;
				}
				else if(ArbeitskraftArt == AKArt.Fremdpersonal)
				{
					if(Fremdpersonal != null)
						return Fremdpersonal.AktivLautDatum;
				}
				return false;
			}
		}
		public DateTime DateEintritt
		{
			get
			{
				// Returns default(DateTime) when no link or no entry date exists.
				if(ArbeitskraftArt == AKArt.Personal)
				{
					if(Personal != null && Personal.EintrittsDatum != null)
						return Personal.EintrittsDatum.Date;
				}
				else if(ArbeitskraftArt == AKArt.Fremdpersonal)
				{
					if(Fremdpersonal != null && Fremdpersonal.EintrittsDatum != null)
						return Fremdpersonal.EintrittsDatum.Date;
				}
				return new DateTime();
			}
		}
		public DateTime DateAustritt
		{
			get
			{
				// Returns default(DateTime) when no link or no exit date exists.
				if(ArbeitskraftArt == AKArt.Personal)
				{
					if(Personal != null && Personal.AustrittsDatum != null)
						return Personal.AustrittsDatum.Date;
				}
				else if(ArbeitskraftArt == AKArt.Fremdpersonal)
				{
					if(Fremdpersonal != null && Fremdpersonal.AustrittsDatum != null)
						return Fremdpersonal.AustrittsDatum.Date;
				}
				return new DateTime();
			}
		}
		string bez;
		public override string Bezeichnung
		{
			get
			{
				// Produces "Name, Vorname" for personnel and temporary workers and the company
				// name for suppliers, in that priority; otherwise an empty string.
				if(Personal != null && aktPersonal != null)
				{
					bez = aktPersonal.Name + ", " + aktPersonal.Vorname;
				}
				else if(this.ExternerMA != null && aktLieferant != null)
				{
					bez = aktLieferant.FirmBez1;
				}
				else if(Fremdpersonal != null)
				{
					bez = Fremdpersonal.Name + ", " + Fremdpersonal.Vorname;
				}
				else
					bez = "";

				return bez;
			}
		}

		public IList QualifikationsListe
		{
			get
			{
				// Qualifications are only built for own employees. Other workers get null.
				if(qualifikationen != null)
					return qualifikationsListe;
				else if(Personal != null)
				{
					qualifikationen = new Quali(Personal);
					return qualifikationsListe = qualifikationen.QualiListe;
				}
				return null;
			}
		}

		public Kostenobjekt GetNeueKostenAusStamm()
		{
			// For own personnel both cost values are reread from the personnel row. Other workers
			// get the current cost object unchanged.
			if(dbConn == null)
				dbConn = User.Current.Datenbankverbindung;
			if(DatensatzToolkit.IsValidID(persID))
			{
				string q = "select lohnkosten_min from Personal where PersID = " + persID;
				using(IDataReaderEx rdr = dbConn.getResultReaderEx(q))
				{
					if(!rdr.Read())
						throw new ApplicationException(Sprachtools.Translate("Daten konnten nicht erneut abgerufen werden!"));
					kostenobjekt.KostenTPLohn = rdr.GetDecimal("lohnkosten_min");
					kostenobjekt.KostenTS = rdr.GetDecimal("lohnkosten_min");
				}
			}
			return kostenobjekt;
		}

		/// <summary>
		/// Wird zum Abfragen der Abwesenheit im Urlaubsplan verwendet. Fehlzeiten werden sowohl intern als auch extern ignoriert. </br>
		/// Zudem wird auch die Vertretung intern und extern ignoriert, da kein Personal benötigt wird.
		/// Diese Abfrage ist intern etwas schneller als AbwesenheitListe.
		/// </summary>
		/// <param name="von"></param>
		/// <param name="bis"></param>
		/// <returns></returns>
		public List<AbwesenheitObj> AbwesenheitOhneFehlzeitenSortiert_AusDB(DateTime von, DateTime bis)
		{
			// Delegates with persID, which is 0 for workers without own personnel.
			return Personal.AbwesenheitOhneFehlzeitenSortiert_AusDB(this.persID, von, bis);
		}
		public static Dictionary<int, List<AbwesenheitObj>> AbwesenheitOhneFehlzeitenSortiert_AusDB(List<int> personalIDs, DateTime von, DateTime bis)
		{
			return Personal.AbwesenheitOhneFehlzeitenSortiert_AusDB(personalIDs, von, bis);
		}
		
		/// <summary>
		/// The three Standard* values are plain in-memory values; Load and Save neither read nor
		/// write them.
		/// </summary>
		public decimal StandardLohnkosten
		{
			get
			{
				return standardlohnkosten;
			}
			set
			{
				standardlohnkosten = value;
			}
		}
		public decimal StandardVKFaktor
		{
			get
			{
				return standardvkfaktor;
			}
			set
			{
				standardvkfaktor = value;
			}
		}
		public decimal StandardVKPreis
		{
			get
			{
				return standardvkPreis;
			}
			set
			{
				standardvkPreis = value;
			}
		}
		public ZephirDataTable AlternativeLohnkostenTabelle
		{
			get
			{
				// Taken once from the linked personnel record. Temporary workers get null, and an
				// assigned value takes priority over both.
				if(alternativeLohnkostenTabelle != null)
					return alternativeLohnkostenTabelle;
				else
				{
					if(Personal != null)
						return alternativeLohnkostenTabelle = Personal.AlternativeLohnkostenTabelle;
					else if(Fremdpersonal != null)
						return alternativeLohnkostenTabelle = null; 
				}
				return null;
			}
			set
			{
				alternativeLohnkostenTabelle = value;
			}
		}

		public string AuftragQuery
		{
			get
			{
				// Selects the production orders whose operations assign this resource header
				// through EigenleistungRessZuo.
				return @"SELECT DISTINCT fa.* 
				FROM fertigungsauftrag as fa 
				LEFT JOIN Techposition as tp ON fa.TechnologieID = tp.TechnologieID 
				LEFT JOIN Arbeitsgang as ag ON tp.KomponentID = ag.ArbeitsgangID 				
				LEFT JOIN Eigenleistung as el ON ag.ArbeitsgangID = el.ArbeitsgangID  
				LEFT JOIN EigenleistungRessZuo as elz ON el.EigenleistungID = elz.EigenleistungID 
				LEFT JOIN RessourcenHeader as rh ON elz.RessourcenHeaderID = rh.RessourcenHeaderID 
				WHERE rh.RessourcenHeaderID = " + RessourcenHeaderID;
			}
		}

		/// <summary>
		/// Ist true wenn der Datensatz noch nie an den Server geschickt wurde, false ansonsten
		/// </summary>
		public bool IsNew
		{
			get
			{
				return isnew;
			}
		}

		/// <summary>
		/// Gibt an ob der Datensatz modifiziert wurde.
		/// </summary>
		public bool Modified
		{
			get
			{
				return modified;
			}
		}

		/// <summary>
		/// SEtzt den Datensatz auf Modifiziert.
		/// </summary>
		public void SetModified()
		{
			modified = true;
		}

		/// <summary>
		/// Änderungen am Metadatensatz verwerfen.
		/// </summary>
		public void Reject()
		{
			// Only an existing record holds a lock to release. Field values are not reloaded, so
			// rejected changes stay in memory until the next Load.
			if(isnew)
				modified = false;
			else
			{				
				LeaveEditmode();
				modified = false;
			}
			History.Reject();
		}

		/// <summary>
		/// Ist true wenn der Datensatz gelöscht wurde.
		/// </summary>
		public bool Deleted
		{
			get
			{
				return deleted;
			}
		}

		/// <summary>
		/// Die SQL ID des MetaDatensatzes.
		/// </summary>
		public int ID
		{
			get
			{
				return arbeitsKraftID;
			}
		}

		public bool QueryEditmode()
		{
			try
			{
				// The record is reloaded only after the lock is granted, so editing starts from
				// the stored state.
				if(rowLocker.QueryEditmode())
				{
					Load(arbeitsKraftID);
					return true;
				}
				else
					return false;
			}
			catch(EditmodeFailedException ex)
			{
				// The lock failure is reported with the name of the user who holds the lock.
				throw new ApplicationException(
					Sprachtools.Translate("Das Personal kann nicht bearbeitet werden da es bereits von {0} bearbeitet wird",
					ex.User.VollName));
			}
		}

		public bool Editiermodus
		{
			get
			{
				// False for a new record, which has no locker yet.
				if(rowLocker == null)
					return false;
				return rowLocker.Editiermodus;
			}
		}
	
		public void LeaveEditmode()
		{
			if(rowLocker != null)
				rowLocker.LeaveEditmode();
		}

		/// <summary>
		/// Both parameterless variants build the same locker for the current header. The overload
		/// with a hash also passes the stored version.
		/// </summary>
		private DataRowLocker CreateRowVersionInfo()
		{
			return new DataRowLocker(User.Current,"RessourcenHeader", "RessourcenHeaderID", headerID);
		}
		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(User.Current,"RessourcenHeader", "RessourcenHeaderID", headerID);
		}
		private DataRowLocker CreateRowVersionInfo(ulong versionHash)
		{
			return new DataRowLocker(User.Current, "RessourcenHeader", "RessourcenHeaderID", headerID,versionHash);
		}
		/// <summary>
		/// Ignores this instance and reports any failure of PPSArbeitskraftAnlegen as false without
		/// the message.
		/// </summary>
		public bool CreatePPSArbeitskraft(int persID, int art)
		{
			try
			{
				PPSArbeitskraftAnlegen(persID, art);
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}

		public override string ToString()
		{
			string name = "";
			// If both links are set, the temporary worker's name overwrites the personnel name;
			// with neither set the result is empty.
			if(Personal != null)
			{
				name = aktPersonal.Name + ", " + aktPersonal.Vorname;
			}
			if(Fremdpersonal != null)
			{
				name = aktLeiharbeiter.Name + ", " + aktLeiharbeiter.Vorname;
			}
			return name;
		}
		#endregion
	}
}
