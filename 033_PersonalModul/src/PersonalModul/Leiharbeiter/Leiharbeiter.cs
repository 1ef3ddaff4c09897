/*
 * Loads, creates, saves and retires one temporary worker record in the leiharbeiter table,
 * together with its address, shift model history, categories, passport photo and linked PPS labour
 * resource. A new record is inserted at once by the parameterless constructor, which copies its
 * defaults from the template row with LeihArbID 1. An existing record is read by Laden, and Save
 * writes every field back in one transaction. Editing is guarded by a row locker: QueryEditmode
 * locks the row and reloads it, and Reject deletes a record that was never saved. Static helpers
 * look up workers by number, list overdue leavers, report today's attendance status and cache
 * loaded instances.
 */
using WindowsControlLibrary.Base;
using Betriebskalender;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.JSON;
using FormularModul;
using PersonalModul.Mitarbeiter;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using Fenvito.Personen;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Misc;

namespace PersonalModul.Leiharbeiter
{
	public class Leiharbeiter : PersoBaseClass, IMitarbeiter, IPerson
	{
		/// <summary>
		/// Created lazily by the Kontaktdaten property on first access.
		/// </summary>
		private Kontaktdaten kontaktdaten;

		private KategorienListe kategorienListe;

		private Quali quali;

		private FreieLaufendeNummer laufnummer;

		private DokArt dokart;

		/// <summary>
		/// Filled by Laden and rebuilt by Save after a new record is first saved; Delete walks its
		/// entries to close open ones.
		/// </summary>
		private ArbeitshistorieListe arbeitshistorie;

		public List<Qualifikation> QualifikationList = new List<Qualifikation>();

		/// <summary>
		/// Shared cache used by LoadCached; null means caching is off, and CacheDataFromDB switches
		/// it on and off.
		/// </summary>
		private static Dictionary<int, Leiharbeiter> ht_cache;

		public decimal Kostensatz;

		/// <summary>
		/// Holds the rate as it was loaded; Save compares Kostensatz against it to see whether the
		/// rate was edited.
		/// </summary>
		public decimal KostensatzVal;

		/// <summary>
		/// Defaults cover the widest range, from MinValue to MaxValue.
		/// </summary>
		public DateTime AbwVon = DateTime.MinValue;

		public DateTime AbwBis = DateTime.MaxValue;

		public int LieferantID;

		public int lieferantPersNr;

		public string DokumentNR;

		public string Email;

		public string Fax;

		public string FaxVorw;

		public string Handy;

		public string HandyVorw;

		public string Pager;

		public string PagerVorw;

		public string PrivEmail;

		public string PrivFax;

		public string PrivFaxVorw;

		public string PrivHandy;

		public string PrivHandyVorw;

		public string PrivPager;

		public string PrivPagerVorw;

		public string PrivTel;

		public string PrivVorw;

		public string Tel;

		/// <summary>
		/// Set only through the Text setter; Save writes it when set and otherwise writes back the
		/// value read from the database.
		/// </summary>
		private string text;

		public string Vorw;

		private Kostensatzeinheit kostenPro = Kostensatzeinheit.Stunde;

		public ArbeitshistorieListe Arbeitshistorie => arbeitshistorie;

		public Mitarbeiter.MitarbeiterTyp MitarbeiterTyp => Mitarbeiter.MitarbeiterTyp.Fremdpersonal;

		public Kostensatzeinheit KostenPro
		{
			get
			{
				return kostenPro;
			}
			set
			{
				kostenPro = value;
			}
		}

		public Kontaktdaten Kontaktdaten
		{
			get
			{
				if (kontaktdaten == null)
				{
					kontaktdaten = new LeiharbeiterKontaktdaten(this);
				}
				return kontaktdaten;
			}
		}

		/// <summary>
		/// Created on first access and reused afterwards.
		/// </summary>
		public Quali Qualifikationen => quali ?? (quali = new Quali(this));

		public KategorienListe KategorienListe => kategorienListe;

		/// <summary>
		/// Each access builds a fresh list from the database and also replaces the kategorienListe
		/// field that KategorienListe returns.
		/// </summary>
		public KategorienListe KategorienListeLaden => kategorienListe = new KategorienListe(user, LeihArbID, "personalkategorienzuordnung", "LeihArbID", KategorienTyp.PersonalKategorien);

		public DokArt Dokart
		{
			get
			{
				return dokart;
			}
			set
			{
				dokart = value;
			}
		}

		/// <summary>
		/// Runs a database query on every access, so the result reflects the current arbitrary
		/// state of the arbeitskraft table.
		/// </summary>
		public bool ArbeitskraftPPS => CheckPPSZugehörigkeit();

		/// <summary>
		/// Setting true creates an empty cache only if none exists, so cached entries are kept;
		/// setting false drops the cache and every entry in it.
		/// </summary>
		public static bool CacheDataFromDB
		{
			get
			{
				return ht_cache != null;
			}
			set
			{
				if (!value && ht_cache != null)
				{
					ht_cache = null;
				}
				else if (value && ht_cache == null)
				{
					ht_cache = new Dictionary<int, Leiharbeiter>();
				}
			}
		}

		public int ID => id;

		public int LeihArbID => id;

		/// <summary>
		/// Returns an empty string when no supplier is set (LieferantID 0); otherwise joins the
		/// supplier's two firm name columns with a space.
		/// </summary>
		public string LieferantName
		{
			get
			{
				if (LieferantID != 0)
				{
					return dbConn.gettext("SELECT CONCAT(aFirm1,' ',aFirm2) FROM kunden WHERE KundenID=" + LieferantID.ToString());
				}
				return "";
			}
		}

		public string Text
		{
			// Reads the stored text from the database on each call; it does not return the value
			// given to the setter.
			get
			{
				return dbConn.gettext("SELECT aText FROM leiharbeiter WHERE LeihArbID=" + LeihArbID.ToString());
			}
			set
			{
				text = ((value == null) ? "" : value);
			}
		}

		/// <summary>
		/// Creates and inserts a new record inside one transaction. Defaults are copied from the
		/// template record with LeihArbID 1: shift model, calendar, document type, cost rate,
		/// overtime, supplier, department, function, person group, categories and shift history. On
		/// any exception everything is rolled back; an ApplicationException becomes a generic error.
		/// </summary>
		public Leiharbeiter()
		{
			// In demo mode, creation stops before any database work when the demo limits are
			// reached.
			if (User.Current.Demo && LeiharbeiterFormular.CheckDemoConstraints())
			{
				throw new ZephirDemoException();
			}
			isnew = true;
			modified = true;
			teilnehmerTypID = TeilnehmerTyp.Leiharbeiter.ID;
			try
			{
				dbConn.BeginTransaction();
				// Reserves the next free number; the reservation is confirmed only later, by
				// laufnummer.Save at the end of Save.
				laufnummer = new FreieLaufendeNummer("Fremdpersonalnummer", "leiharbeiter", "Nummer");
				Nummer = (int)laufnummer.Nummer;
				// Each worker gets its own shift model set row, which the shift history rows
				// copied below point to.
				schichtmodellsetID = dbConn.InsertValues_ID("SchichtModellSet");
				Anschrift = new Anschrift();
				// The row is inserted right away so that an ID exists for the template copies
				// below; Reject deletes it again if the record is never saved.
				id = dbConn.InsertValues_ID("leiharbeiter", new Parameter("Nummer", Nummer), new Parameter("AnschriftID", anschriftID), new Parameter("SchichtModellSetID", schichtmodellsetID), new Parameter("KostenstelleID", DB_Connection.NullsafeInt(0)), new Parameter("KostentraegerID", DB_Connection.NullsafeInt(0)), new Parameter("UJahresabschlussID", 0));
				nochaktiv = true;
				EintrittsDatum = new ZephirDate(dbConn.GetDate());
				SetPeriodenabschluss(EintrittsDatum);
				// Reads the defaults from the template row with LeihArbID 1; if that row is
				// missing, the ApplicationException is turned into the generic creation error
				// below.
				using (IDataReaderEx iDataReaderEx = dbConn.getResultReaderEx("select * from leiharbeiter where LeihArbID=" + 1.ToString()))
				{
					if (!iDataReaderEx.Read())
					{
						throw new ApplicationException(Sprachtools.Translate("Die Leiharbeiter ID war ungültig."));
					}
					schichtmodellID = iDataReaderEx.GetNullsafeInt("SchichtModellID");
					schicht.BetriebskalenderID = iDataReaderEx.GetNullsafeInt("BetriebskalenderID");
					dokart = DokArt.GetByID(iDataReaderEx.GetInt32("eDokArt"));
					DokumentNR = iDataReaderEx.GetString("DokNr");
					Kostensatz = (decimal)iDataReaderEx["fpKostensatz"];
					MaxÜberstunden = (decimal)iDataReaderEx["fpUeberstunden"];
					LieferantID = iDataReaderEx.GetNullsafeInt("LieferantID");
				}
				// Department, function and person group are resolved to their display text in the
				// user's language, as in Laden.
				Abteilung = new ZJson(user.ISO639_2B, dbConn.gettext("select a.aAbtName from leiharbeiter l,Abteilung a where a.AbtID=l.AbtID and l.LeihArbID=" + 1.ToString())).GetString();
				Funktion = new ZJson(user.ISO639_2B, dbConn.gettext("select f.aFunktion from leiharbeiter l,Funktion f where f.FunkID=l.FunkID and l.LeihArbID=" + 1.ToString())).GetString();
				Personengruppe = new ZJson(user.ISO639_2B, dbConn.gettext("select g.aPersGrup from leiharbeiter l,Personengruppe g where g.PersGrupID=l.PersGrupID and l.LeihArbID=" + 1.ToString())).GetString();
				// The locker is created only after the ID exists, since it locks this row by
				// LeihArbID.
				rowLocker = CreateDataRowLocker();
				CopyKategorienListe(LeihArbID);
				kategorienListe = new KategorienListe(user, LeihArbID, "PersonalKategorienZuordnung", "LeihArbID", KategorienTyp.PersonalKategorien);
				CopySchichtmodell();
				dbConn.Commit();
			}
			catch (ApplicationException)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Anlegen des Datensatzes aufgetreten"));
			}
			catch (Exception)
			{
				dbConn.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Loads an existing record; an ID with no matching row makes Laden throw an
		/// ApplicationException.
		/// </summary>
		public Leiharbeiter(int LeihArbID)
		{
			modified = false;
			teilnehmerTypID = TeilnehmerTyp.Leiharbeiter.ID;
			id = LeihArbID;
			Load();
			LoadSchichtBezeichnung(schicht.BetriebskalenderID);
		}

		[Obsolete("bitte Leiharbeiter(int PersID) benutzen")]
		public Leiharbeiter(User User, int LeihArbID)
			: this(LeihArbID)
		{
		}

		/// <summary>
		/// Returns true when no other record has this exact name and first name. For example, if
		/// the query finds IDs 5 and 9 and this record is 9, the result is true; if it finds only
		/// 5, the result is false.
		/// </summary>
		public bool CheckLeiharbeiterNamen(string Name, string Vorname)
		{
			IList singleColumn = dbConn.getSingleColumn("SELECT LeihArbID FROM leiharbeiter WHERE (aName=? AND aVName=?)", new Parameter("aName", Name), new Parameter("aVName", Vorname));
			if (singleColumn.Count == 0)
			{
				return true;
			}
			bool result = false;
			foreach (string item in singleColumn)
			{
				if (LeihArbID == int.Parse(item))
				{
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Uses the base class overload with the fixed argument 2.
		/// </summary>
		private void CreatePPSArbeitskraft()
		{
			CreatePPSArbeitskraft(2);
		}

		private bool CheckPPSZugehörigkeit()
		{
			return User.Current.Datenbankverbindung.getScalar("SELECT ArbeitskraftID FROM arbeitskraft WHERE LeiharbeiterID=" + id.ToString()) != null;
		}

		/// <summary>
		/// Copies each category assignment of the template worker 1 to this worker, with PersID
		/// left null. Any failure is shown as a notification and rolled back rather than thrown, so
		/// the constructor goes on.
		/// </summary>
		private void CopyKategorienListe(int LeihArbID)
		{
			try
			{
				foreach (string item in dbConn.getSingleColumn("SELECT KategorienID FROM personalkategorienzuordnung WHERE LeihArbID=" + 1.ToString()))
				{
					dbConn.BeginTransaction();
					dbConn.InsertValues_ID("PersonalKategorienZuordnung", new Parameter("KategorienID", int.Parse(item)), new Parameter("PersID", null), new Parameter("LeihArbID", this.LeihArbID));
					dbConn.Commit();
				}
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Kategorien kopieren"));
				dbConn.Rollback();
			}
		}

		/// <summary>
		/// Copies the template worker's shift model history into this worker's new set. Every
		/// copied row starts today and has no exit date. When the template has no history, a single
		/// row with shift model 1 and start shift 1 is inserted instead. Failures are only
		/// notified.
		/// </summary>
		private void CopySchichtmodell()
		{
			try
			{
				string text = dbConn.gettext("SELECT SchichtmodellsetID FROM leiharbeiter WHERE LeiharbID=" + 1.ToString());
				ZephirDataTable zephirDataTable = new ZephirDataTable(dbConn, "schichtmodellhistoryset", "SELECT * FROM schichtmodellhistoryset WHERE SchichtmodellsetID=" + text, new ColumnDescriptor[5]
				{
					new ColumnDescriptor("schichtmodellID", "int"),
					new ColumnDescriptor("Eintrittsdatum", "date"),
					new ColumnDescriptor("Austrittsdatum", "date"),
					new ColumnDescriptor("dateAenderung", "date"),
					new ColumnDescriptor("AnfangsSchichtID", "int")
				}, "SchichtmodellHistorySetID");
				if (zephirDataTable.RowCount == 0)
				{
					dbConn.InsertValues_ID("schichtmodellhistoryset", new Parameter("SchichtmodellID", 1), new Parameter("SchichtmodellSetID", schichtmodellsetID), new Parameter("Eintrittsdatum", dbConn.GetDate()), new Parameter("AnfangsSchichtID", 1));
					return;
				}
				dbConn.BeginTransaction();
				foreach (ZephirDataRow item in zephirDataTable)
				{
					dbConn.InsertValues_ID("schichtmodellhistoryset", new Parameter("SchichtmodellID", item.GetInt32("SchichtmodellID")), new Parameter("SchichtmodellSetID", schichtmodellsetID), new Parameter("Eintrittsdatum", dbConn.GetDate()), new Parameter("Austrittsdatum", null), new Parameter("dateAenderung", item["dateAenderung"]), new Parameter("AnfangsSchichtID", item.GetInt32("AnfangsSchichtID")));
				}
				dbConn.Commit();
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Schichtmodell kopieren"));
				dbConn.Rollback();
			}
		}

		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(user, "leiharbeiter", "LeihArbID", LeihArbID);
		}

		/// <summary>
		/// Builds the list view table of shift model history rows for this worker. The WHERE
		/// conditions on SchichtModellHistorySet columns remove rows without a history entry,
		/// despite the LEFT JOIN. The joins to SchichtModell and Betriebskalender supply the model
		/// name and start shift name, and Arbeitsplaetze supplies an optional workplace.
		/// </summary>
		public override ZephirDataTable DataTableLvSchichtModell()
		{
			string cmdText = "SELECT Leiharbeiter.LeihArbID, Leiharbeiter.SchichtModellSetID, SchichtModell.aBezeichnung, SchichtModell.aModellNummer, SchichtModell.SchichtModellID, SchichtModellHistorySet.SchichtModellHistorySetID, SchichtModellHistorySet.Eintrittsdatum, SchichtModellHistorySet.Austrittsdatum, SchichtModellHistorySet.DateAenderung, Betriebskalender.aBezeichnung as Anfangsschicht, SchichtModellHistorySet.AnfangsschichtID, SchichtModellHistorySet.ArbeitsplatzID, Arbeitsplaetze.aBezeichnung AS Arbeitsplatz FROM Leiharbeiter LEFT JOIN SchichtModellHistorySet ON Leiharbeiter.SchichtModellSetID = SchichtModellHistorySet.SchichtModellSetID LEFT JOIN Arbeitsplaetze ON Arbeitsplaetze.ArbeitsplatzID = SchichtModellHistorySet.ArbeitsplatzID, SchichtModell, Betriebskalender WHERE SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID AND SchichtModellHistorySet.AnfangsschichtID = Betriebskalender.BetriebskalendarID AND Leiharbeiter.LeihArbID = " + LeihArbID.ToString();
			ColumnDescriptor[] descriptors = new ColumnDescriptor[7]
			{
				new ColumnDescriptor("aBezeichnung", "string"),
				new ColumnDescriptor("Eintrittsdatum", "ZephirDate"),
				new ColumnDescriptor("Austrittsdatum", "ZephirDate"),
				new ColumnDescriptor("Anfangsschicht", "string"),
				new ColumnDescriptor("SchichtModellID", "int"),
				new ColumnDescriptor("ArbeitsplatzID", "int"),
				new ColumnDescriptor("Arbeitsplatz", "string")
			};
			return new ZephirDataTable(User.Current.Datenbankverbindung, "Leiharbeiter", cmdText, descriptors, "LeihArbID");
		}

		/// <summary>
		/// Marks the worker as left instead of removing the row: it sets the exit date and clears
		/// bNochaktiv. Every history entry still without an exit date is closed with the worker's
		/// exit date. The template worker 1 cannot be retired.
		/// </summary>
		public void Delete()
		{
			if (LeihArbID == 1)
			{
				throw new ApplicationException(Sprachtools.Translate("Der Standard-Leiharbeiter darf nicht gelöscht werden."));
			}
			try
			{
				nochaktiv = false;
				dbConn.BeginTransaction();
				dbConn.UpdateValues("leiharbeiter", "LeihArbID=" + LeihArbID.ToString(), new Parameter("dateAustritt", AustrittsDatum), new Parameter("bNochaktiv", false));
				foreach (ArbeitshistorieEintrag historie in Arbeitshistorie.HistorieListe)
				{
					if (historie.AustrittsDatum == null)
					{
						historie.AustrittsDatum = AustrittsDatum;
						historie.Aktualisieren();
					}
				}
				dbConn.Commit();
				deleted = true;
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				throw ex;
			}
		}

		/// <summary>
		/// Removes the row and its shift model set, detaches contacts and appointments by resetting
		/// their participant type and ID, and clears project plan assignments. Refuses with
		/// ZephirConstraintException while a PPS labour resource of this worker is still used in
		/// own-performance assignments.
		/// </summary>
		public void DeleteFromDB()
		{
			// Starts as a dummy transaction, so the Rollback in the catch does no harm when the
			// constraint check throws before a real transaction begins.
			IDbTransaction dbTransaction = DummyTransaction.Instance;
			try
			{
				if (dbConn.getmore("select EigenLeistZuOID from EigenLeistungRessZuO elz left join RessourcenHeader rh on rh.RessourcenHeaderID = elz.RessourcenHeaderID left join Arbeitskraft a on rh.RessourcenheaderId = a.RessourcenheaderId where a.LeiharbeiterID = " + ID.ToString()).Count > 0)
				{
					throw new ZephirConstraintException();
				}
				dbTransaction = dbConn.BeginTransaction();
				dbConn.DeleteRow("leiharbeiter", "LeihArbID=" + LeihArbID.ToString());
				dbConn.nonquery("DELETE FROM schichtmodellset WHERE SchichtModellSetID=" + schichtmodellsetID.ToString());
				User.Current.Datenbankverbindung.UpdateValues("kontakte", " eTeilnehmerTyp=" + TeilnehmerTyp.Leiharbeiter.ID.ToString() + " AND TeilnehmerID=" + ID.ToString(), new Parameter("eTeilnehmerTyp", TeilnehmerTyp.Kein), new Parameter("TeilnehmerID", DB_Connection.NullsafeInt(0)));
				User.Current.Datenbankverbindung.UpdateValues("termine", " eTeilnehmerTyp=" + TeilnehmerTyp.Leiharbeiter.ID.ToString() + " AND TeilnehmerID=" + ID.ToString(), new Parameter("eTeilnehmerTyp", TeilnehmerTyp.Kein), new Parameter("eTeilnehmerTyp", TeilnehmerTyp.Kein), new Parameter("TeilnehmerID", DB_Connection.NullsafeInt(0)));
				dbConn.nonquery("UPDATE projektplan SET BearbeiterID=NULL WHERE BearbeiterID=" + ID.ToString());
				dbConn.nonquery("UPDATE projektplan SET ZuarbeiterID=NULL WHERE ZuarbeiterID=" + ID.ToString());
				dbTransaction.Commit();
				deleted = true;
			}
			catch (Exception ex)
			{
				dbTransaction.Rollback();
				throw ex;
			}
		}

		/// <summary>
		/// Counts loans with a remaining quantity above zero; returns 0 when there is no
		/// connection.
		/// </summary>
		public int GetAnzahlAusleihen()
		{
			int result = 0;
			if (dbConn != null)
			{
				result = Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM ausleihe WHERE LeihArbID=" + ID.ToString() + " AND fpRestmenge>0"));
			}
			return result;
		}

		/// <summary>
		/// Reads the worker row with its year-end closing year, exit reason, department, function
		/// and person group in one joined query, then builds the work history, the month-end
		/// closing date, the passport photo and the row locker. The month-end closing ID is kept in
		/// num for the lookup after the reader closes.
		/// </summary>
		public void Laden()
		{
			int num = 0;
			try
			{
				using (IDataReaderEx iDataReaderEx = dbConn.getResultReaderEx("SELECT l.*, a.aAustrittsgrund,u.jahr AS ujahrjahr,ab.aAbtName,f.aFunktion,g.aPersGrup FROM leiharbeiter l LEFT JOIN ujahresabschluss u ON l.UJahresabschlussID=u.UJahresabschlussID LEFT JOIN austrittsgrund a ON a.AusGrundID=l.AusGrundID LEFT JOIN abteilung ab ON ab.AbtID=l.AbtID LEFT JOIN funktion f ON f.FunkID=l.FunkID LEFT JOIN personengruppe g ON g.PersGrupID=l.PersGrupID WHERE LeihArbID=" + LeihArbID.ToString()))
				{
					if (!iDataReaderEx.Read())
					{
						throw new ApplicationException(Sprachtools.Translate("Die Leiharbeiter ID war ungültig."));
					}
					nochaktiv = iDataReaderEx.GetBoolean("bNochaktiv");
					pps = iDataReaderEx.GetBoolean("bPPS");
					iDataReaderEx.GetNullsafeInt("UJahresabschlussID");
					num = iDataReaderEx.GetNullsafeInt("PMonatsabschlussID");
					MaxÜberstunden = (decimal)iDataReaderEx["fpUeberstunden"];
					DokumentNR = iDataReaderEx.GetString("DokNr");
					dokart = DokArt.GetByID(iDataReaderEx.GetInt32("eDokArt"));
					KostenstelleID = iDataReaderEx.GetNullsafeInt("KostenstelleID");
					KostenträgerID = iDataReaderEx.GetNullsafeInt("KostentraegerID");
					SozialversNr = iDataReaderEx["sozialvers_nr"].ToString();
					SteuerID = iDataReaderEx.GetNullsafeString("SteuerID");
					kostenPro = Kostensatzeinheit.GetByID(iDataReaderEx.GetInt32("KSatzEinheitID"));
					if (kostenPro == null)
					{
						kostenPro = Kostensatzeinheit.Minute;
					}
					else
					{
						kostenPro = Kostensatzeinheit.Stunde;
					}
					// Both values start equal, so Save can tell whether the rate was changed by
					// comparing them.
					Kostensatz = iDataReaderEx.GetDecimal("fpKostensatz");
					KostensatzVal = iDataReaderEx.GetDecimal("fpKostensatz");
					EintrittsDatum = DB_Connection.DBStringToZephirDate(iDataReaderEx["dateEintritt"]);
					AustrittsDatum = DB_Connection.DBStringToZephirDate(iDataReaderEx["dateAustritt"]);
					schichtmodellID = iDataReaderEx.GetNullsafeInt("SchichtModellID");
					// Speichern without a chosen shift leaves Schicht null.
					if (schicht == null)
						schicht = new Betriebskalender.Betriebskalendar.Betriebskalendar(true);
					schicht.BetriebskalenderID = iDataReaderEx.GetNullsafeInt("BetriebskalenderID");
					schichtmodellsetID = iDataReaderEx.GetNullsafeInt("SchichtModellSetID");
					Nummer = (int)iDataReaderEx["Nummer"];
					lieferantPersNr = (int)iDataReaderEx["aLieferantNummer"];
					LieferantID = iDataReaderEx.GetNullsafeInt("LieferantID");
					PrivVorw = iDataReaderEx.GetString("aPrivTelVorw");
					PrivTel = iDataReaderEx.GetString("aPrivTel");
					PrivFaxVorw = iDataReaderEx.GetString("aPrivFaxVorw");
					PrivFax = iDataReaderEx.GetString("aPrivFax");
					PrivHandyVorw = iDataReaderEx.GetString("aPrivHandyVorw");
					PrivHandy = iDataReaderEx.GetString("aPrivHandy");
					PrivPagerVorw = iDataReaderEx.GetString("aPrivPagerVorw");
					PrivPager = iDataReaderEx.GetString("aPrivPager");
					PrivEmail = iDataReaderEx.GetString("aPrivEmail");
					Web = iDataReaderEx.GetString("aWeb");
					Name = iDataReaderEx.GetString("aName");
					Vorname = iDataReaderEx.GetString("aVName");
					Matchcode = iDataReaderEx.GetString("Matchcode");
					Vorw = iDataReaderEx.GetString("aVorw");
					Tel = iDataReaderEx.GetString("aTel");
					FaxVorw = iDataReaderEx.GetString("aFaxVorw");
					Fax = iDataReaderEx.GetString("aFax");
					HandyVorw = iDataReaderEx.GetString("aHandyVorw");
					Handy = iDataReaderEx.GetString("aHandy");
					PagerVorw = iDataReaderEx.GetString("aPagerVorw");
					Pager = iDataReaderEx.GetString("aPager");
					Email = iDataReaderEx.GetString("aEmail");
					bereichID = iDataReaderEx.GetNullsafeInt("BereichID");
					// Exit reason, function and person group are stored as language JSON and
					// resolved for the user's language; the department name is taken as stored.
					AustrittsGrund = new ZJson(user.ISO639_2B, iDataReaderEx.GetNullsafeString("aAustrittsgrund")).GetString();
					TitelID = iDataReaderEx.GetInt32("TitelID");
					AnredeID = iDataReaderEx.GetInt32("AnredeID");
					Abteilung = iDataReaderEx.GetNullsafeString("aAbtName");
					Funktion = new ZJson(user.ISO639_2B, iDataReaderEx.GetNullsafeString("aFunktion")).GetString();
					Personengruppe = new ZJson(user.ISO639_2B, iDataReaderEx.GetNullsafeString("aPersGrup")).GetString();
					JabJahr = iDataReaderEx.GetNullsafeInt("ujahrjahr");
				}
				arbeitshistorie = new ArbeitshistorieListe(this, user);
				// A year or month of 0 is read as 1, because the DateTime constructor needs a
				// month from 1 to 12. With no matching row, the closing month becomes
				// DateTime.MinValue.
				IList singleRow_Raw = dbConn.getSingleRow_Raw("SELECT IF(Jahr=0,1,Jahr),IF(Monat=0,1,Monat) FROM PMonatsabschluss WHERE PMonatsabschlussID=" + num.ToString());
				dtAbschlussmonat = ((singleRow_Raw == null || singleRow_Raw.Count < 2) ? DateTime.MinValue : new DateTime(Convert.ToInt32(singleRow_Raw[0]), Convert.ToInt32(singleRow_Raw[1]), 1));
				LoadPassBild();
				rowLocker = CreateDataRowLocker();
			}
			catch (ApplicationException ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Runs Laden and then reads the address with a separate query for its AnschriftID.
		/// </summary>
		private void Load()
		{
			Laden();
			Anschrift = new Anschrift(Convert.ToInt32(dbConn.getScalar("SELECT AnschriftID FROM leiharbeiter WHERE LeihArbID=" + LeihArbID.ToString())));
		}

		/// <summary>
		/// Both imageData and oldImageData point to the same array after loading. SavePassbild
		/// compares them by reference, so it writes the photo only after imageData is given a new
		/// array.
		/// </summary>
		protected override void LoadPassBild()
		{
			byte[] array = dbConn.ReadBlob("pers_bild", "blobPassbild", "LeihArbID", LeihArbID);
			if (array == null)
			{
				imageData = null;
				return;
			}
			imageData = array;
			oldImageData = array;
		}

		/// <summary>
		/// Locks the row for editing and reloads it, so edits start from the current database
		/// state. Returns false when the lock is not granted, and converts a lock held by another
		/// user into a message with that user's name.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if (rowLocker.QueryEditmode())
				{
					Load();
					return true;
				}
				return false;
			}
			catch (EditmodeFailedException ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Der Leiharbeiter kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird.", ex.User.VollName));
			}
		}

		/// <summary>
		/// A record that was created but never saved is removed from the database again, since the
		/// constructor already inserted it.
		/// </summary>
		public void Reject()
		{
			if (isnew)
			{
				DeleteFromDB();
			}
			modified = false;
		}

		/// <summary>
		/// Writes all fields in one transaction. The address is saved first so its ID can be
		/// stored. Work on the PPS labour resource, the work history and the reserved number
		/// happens only after the commit. A duplicate entry is reported as an error saving the
		/// number, and every failure rolls back.
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				Anschrift.Save();
				// Without a chosen shift, the shift model set ID is written in place of the
				// calendar ID.
				if (schicht == null)
				{
					dbConn.UpdateValues("leiharbeiter", "LeihArbID=" + LeihArbID.ToString(), new Parameter("SchichtModellID", aktSchichtmodell), new Parameter("SchichtModellSetID", schichtmodellsetID));
				}
				else
				{
					dbConn.UpdateValues("leiharbeiter", "LeihArbID=" + LeihArbID.ToString(), new Parameter("SchichtModellID", AktSchichtModell), new Parameter("BetriebskalenderID", schicht.BetriebskalenderID));
				}
				// The unit stored in KSatzEinheitID is 0 for the cost unit with ID 1 and 1 for the
				// unit with ID 60.
				int num = 0;
				if (Kostensatz != KostensatzVal)
				{
					if (KostenPro.ID == 1)
					{
						num = 0;
					}
					else if (KostenPro.ID == 60)
					{
						num = 1;
					}
				}
				else if (KostenPro.ID == 1 && Kostensatz == KostensatzVal)
				{
					num = 0;
					Kostensatz /= 60m;
				}
				else if (KostenPro.ID == 60 && Kostensatz == KostensatzVal)
				{
					num = 1;
					Kostensatz *= KostenPro.ID;
				}
				// The department is stored by ID, looked up by its display name.
				int @int = Convert.ToInt32(dbConn.getScalar("select AbtID from Abteilung where aAbtname=?", new Parameter("aAbtname", Abteilung)));
				string text = "0";
				// A year of 0 and an unset closing month are both written as closing ID "0".
				if (JabJahr != 0)
				{
					text = dbConn.gettext("select UJahresabschlussID from UJahresabschluss where Jahr=" + JabJahr.ToString());
				}
				string text2 = "0";
				if (dtAbschlussmonat != default(DateTime))
				{
					text2 = dbConn.gettext("select PMonatsabschlussID from PMonatsabschluss where jahr=" + dtAbschlussmonat.Year.ToString() + " and monat=" + dtAbschlussmonat.Month.ToString());
				}
				dbConn.UpdateValues("leiharbeiter", "LeihArbID=" + LeihArbID.ToString(), new Parameter("AnschriftID", Anschrift.ID), new Parameter("KostenstelleID", aktKostenstelle), new Parameter("KostentraegerID", aktKostenträger), new Parameter("KSatzEinheitID", num), new Parameter("fpKostensatz", Kostensatz), new Parameter("SteuerID", DB_Connection.NullsafeString(SteuerID)), new Parameter("sozialvers_nr", SozialversNr), new Parameter("dateEintritt", EintrittsDatum), new Parameter("dateAustritt", AustrittsDatum), new Parameter("aLieferantNummer", lieferantPersNr), new Parameter("LieferantID", LieferantID), new Parameter("aVName", Vorname), new Parameter("aName", Name), new Parameter("Matchcode", Matchcode), new Parameter("Nummer", Nummer), new Parameter("AusGrundId", AustrittsGrundID), new Parameter("AnredeID", AnredeID), new Parameter("TitelID", TitelID), new Parameter("AbtID", @int), new Parameter("FunkID", FunktionID), new Parameter("PersGrupID", PersonengruppeID), new Parameter("aVorw", Vorw), new Parameter("aTel", Tel), new Parameter("aFaxVorw", FaxVorw), new Parameter("aFax", Fax), new Parameter("aHandyVorw", HandyVorw), new Parameter("aHandy", Handy), new Parameter("aPagerVorw", PagerVorw), new Parameter("aPager", Pager), new Parameter("aEmail", Email), new Parameter("aWeb", Web), new Parameter("aPrivTelVorw", PrivVorw), new Parameter("aPrivTel", PrivTel), new Parameter("aPrivFaxVorw", PrivFaxVorw), new Parameter("aPrivFax", PrivFax), new Parameter("aPrivHandyVorw", PrivHandyVorw), new Parameter("aPrivHandy", PrivHandy), new Parameter("aPrivPagerVorw", PrivPagerVorw), new Parameter("aPrivPager", PrivPager), new Parameter("bNochaktiv", nochaktiv), new Parameter("bPPS", pps), new Parameter("eDokArt", dokart.ID), new Parameter("DokNr", DokumentNR), new Parameter("BereichID", DB_Connection.NullsafeInt(bereichID)), new Parameter("aText", this.text ?? this.Text), new Parameter("aPrivEmail", PrivEmail), new Parameter("PMonatsabschlussID", text2), new Parameter("UJahresabschlussID", text), new Parameter("fpUeberstunden", MaxÜberstunden));
				SavePassbild();
				dbConn.Commit();
				// A PPS labour resource is created only when none exists and one is requested; an
				// existing one has its number and name refreshed.
				if (!ArbeitskraftPPS && PPSArbeitskraftAnlegen)
				{
					CreatePPSArbeitskraft();
				}
				else if (ArbeitskraftPPS)
				{
					UpdatePPSArbeitskraft();
				}
				if (isnew)
				{
					arbeitshistorie = new ArbeitshistorieListe(this);
				}
				isnew = false;
				modified = false;
				// laufnummer is set only by the parameterless constructor, so only new records
				// confirm their reserved number here.
				if (laufnummer != null)
				{
					laufnummer.Save();
				}
			}
			catch (ZephirDuplicateEntryException)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten"));
			}
			catch (Exception ex2)
			{
				dbConn.Rollback();
				throw ex2;
			}
		}

		private void SavePassbild()
		{
			if (oldImageData != imageData)
			{
				oldImageData = imageData;
				dbConn.WriteBlob("pers_bild", "blobPassbild", "LeihArbID", LeihArbID, imageData);
			}
		}

		/// <summary>
		/// Writes only the area ID, and only for a record that has an ID above 0.
		/// </summary>
		public void SaveWerkbereich()
		{
			if (LeihArbID > 0)
			{
				dbConn.UpdateValues("leiharbeiter", "LeihArbID=" + LeihArbID.ToString(), new Parameter("BereichID", DB_Connection.NullsafeInt(bereichID)));
			}
		}

		/// <summary>
		/// Takes the edit lock first, then deletes one shift model history row. Any failure of the
		/// delete is reported as the row still being in use.
		/// </summary>
		public void SchichtModellLoeschen(int SchichtModellHistorySetID)
		{
			QueryEditmode();
			try
			{
				dbConn.DeleteRow("schichtmodellhistoryset", "SchichtModellHistorySetID=" + SchichtModellHistorySetID.ToString());
				isnew = false;
				deleted = true;
			}
			catch (Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Datensatz wird noch verwendet!"));
			}
		}

		/// <summary>
		/// Updates the type 4 resource header linked to this worker: the number becomes "L"
		/// followed by the worker number (for example Nummer 17 gives "L17"), and the name becomes
		/// "Name, Vorname". Any exception is caught here, so Save does not fail because of this
		/// step.
		/// </summary>
		private void UpdatePPSArbeitskraft()
		{
			try
			{
				bool flag = false;
				if (Bereich != null && Bereich.Werkbereich != null)
				{
					// The user is asked about taking over the work area only when exactly one
					// linked header is found and its work area differs from the one of the
					// worker's current area.
					IList singleColumn_Raw = User.Current.Datenbankverbindung.getSingleColumn_Raw("SELECT rh.WerkbereichID FROM ressourcenheader rh JOIN arbeitskraft ak ON ak.ressourcenHeaderID = rh.ressourcenHeaderID JOIN leiharbeiter la ON la.LeihArbID = ak.LeiharbeiterID WHERE la.LeihArbID = " + ID.ToString() + " AND rh.typID = 4 ");
					if (singleColumn_Raw != null && singleColumn_Raw.Count == 1 && (int)singleColumn_Raw[0] != Bereich.Werkbereich.ID && MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Soll der Werkbereich für den Arbeitsplatz übernommen werden?"), Sprachtools.S_Hinweis, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						flag = true;
					}
				}
				string text = "";
				text += "UPDATE ressourcenheader rh, arbeitskraft ak, leiharbeiter la  ";
				text = text + "SET rh.aNummer = 'L" + Nummer.ToString() + "', ";
				text += "rh.aBezeichnung = ? ";
				if (flag)
				{
					text = text + ", rh.WerkbereichID = " + Bereich.Werkbereich.ID + " ";
				}
				text += "WHERE ak.ressourcenHeaderID = rh.ressourcenHeaderID ";
				text += "AND la.LeihArbID = ak.LeiharbeiterID ";
				text = text + "AND la.LeihArbID = " + ID + " ";
				text += "AND rh.typID = 4 ";
				User.Current.Datenbankverbindung.nonquery(text, new Parameter("aBezeichnung", Name + ", " + Vorname));
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Returns workers still flagged active whose exit date lies before the server date. Each
		/// one is fully loaded, so the list costs one load per worker.
		/// </summary>
		public static List<Leiharbeiter> AusgeschiedenenListe(DB_Connection DBConn)
		{
			IList singleColumn_Raw = DBConn.getSingleColumn_Raw("SELECT LeihArbID FROM leiharbeiter WHERE bNochaktiv=1 AND dateAustritt IS NOT NULL AND dateAustritt<?", new Parameter("dateAustritt", DBConn.GetDate()));
			List<Leiharbeiter> list = new List<Leiharbeiter>();
			foreach (object item in singleColumn_Raw)
			{
				Leiharbeiter item2 = new Leiharbeiter((int)item);
				list.Add(item2);
			}
			return list;
		}

		public static PersonalModul.Arbeitszeiterfassung.PersonalStatus GetStatus(int LeiharbeiterID)
		{
			DateTime Von;
			DateTime Bis;
			return GetStatus(LeiharbeiterID, out Von, out Bis);
		}

		/// <summary>
		/// Reads today's attendance row. An entry marked as out of house gives AußerHaus while the
		/// current time lies inside its Von–Bis window and Anwesend outside it. Any other entry
		/// gives Anwesend inside the window and Abwesend outside it. Without a row, Von is
		/// MaxValue, Bis is MinValue and the status is NichtErfaßt.
		/// </summary>
		public static PersonalModul.Arbeitszeiterfassung.PersonalStatus GetStatus(int LeiharbeiterID, out DateTime Von, out DateTime Bis)
		{
			DateTime dateTime = User.Current.Datenbankverbindung.GetDateTime();
			using (IDataReaderEx iDataReaderEx = User.Current.Datenbankverbindung.getResultReaderEx("SELECT bAusserHaus,timeBis,timeVon FROM anwesenheit WHERE LeihArbID=? AND ?=dateDatum LIMIT 1", new Parameter("persID", LeiharbeiterID), new Parameter("datum", dateTime.Date)))
			{
				if (iDataReaderEx.Read())
				{
					Bis = iDataReaderEx.GetDateTime("timeBis");
					Von = iDataReaderEx.GetDateTime("timeVon");
					if (iDataReaderEx.GetBoolean("bAusserHaus"))
					{
						return (!(Von <= dateTime) || !(dateTime <= Bis)) ? PersonalModul.Arbeitszeiterfassung.PersonalStatus.Anwesend : PersonalModul.Arbeitszeiterfassung.PersonalStatus.AußerHaus;
					}
					return (Von <= dateTime && dateTime <= Bis) ? PersonalModul.Arbeitszeiterfassung.PersonalStatus.Anwesend : PersonalModul.Arbeitszeiterfassung.PersonalStatus.Abwesend;
				}
				Von = DateTime.MaxValue;
				Bis = DateTime.MinValue;
				return PersonalModul.Arbeitszeiterfassung.PersonalStatus.NichtErfaßt;
			}
		}

		/// <summary>
		/// Resolves a worker number to its ID. An unknown number leads to a load with ID -1 through
		/// the normal constructor.
		/// </summary>
		public static Leiharbeiter LeiharbeiterLaden(int Nummer)
		{
			string text = User.Current.Datenbankverbindung.gettext("select LeihArbID from leiharbeiter where Nummer=" + Nummer.ToString());
			if (text == null)
			{
				return new Leiharbeiter(-1);
			}
			return new Leiharbeiter(int.Parse(text));
		}

		/// <summary>
		/// Returns the cached instance when caching is on and the ID was loaded before. Otherwise
		/// it loads a new instance and adds it to the cache only when caching is on. Later calls
		/// for the same ID then return that same object, including any changes made to it.
		/// </summary>
		public static Leiharbeiter LoadCached(int LeihArbID)
		{
			if (ht_cache != null && ht_cache.ContainsKey(LeihArbID))
			{
				return ht_cache[LeihArbID];
			}
			Leiharbeiter leiharbeiter = new Leiharbeiter(LeihArbID);
			if (ht_cache != null && !ht_cache.ContainsKey(LeihArbID))
			{
				ht_cache.Add(LeihArbID, leiharbeiter);
			}
			return leiharbeiter;
		}
	}
}
