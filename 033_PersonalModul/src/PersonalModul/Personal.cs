/*
 * Loads, creates, saves and deletes one employee row in the personal table, together with related
 * rows for shift model history, categories, bank details and the production workforce entry.
 * Opening by ID runs Laden, which copies every column into public fields and resolves lookup IDs
 * to display names. The parameterless constructor instead inserts a new row inside a transaction
 * and copies defaults from the predefined template employee. Save writes the fields back, maps
 * names back to IDs and then creates or updates the workforce resource header. Static helpers
 * collect absence periods, work out today's status and serve instances from an optional shared
 * cache.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Collections;
using System.Collections.Generic;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.BankenControls;
using WindowsControlLibrary.BankenControls.KontenControls;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Interfaces;
using Fenvito.Personen;
using WindowsControlLibrary.Globalization;

using PersonalModul.Arbeitszeiterfassung;
using PersonalModul.PersonalEinrichtung;

using Betriebskalender.EinsatzPlanung;


namespace PersonalModul
{
	/// <summary>
	/// Members such as dbConn, user, id, Name, Anschrift, schicht, pps and the isnew, modified and
	/// deleted flags are inherited from PersoBaseClass, not declared here. Editing is expected to
	/// go through QueryEditmode first, which locks the row and reloads it.
	/// </summary>
	public class Personal : PersoBaseClass, Mitarbeiter.IMitarbeiter
	{


		#region "Attribute"

		// zusätzliche Attribute für Urlaub und Krankheit
		public bool KinderVorhanden;
		/// <summary>
		/// These public fields mirror personal table columns one to one. Laden fills them and Save
		/// writes them back, so a new column needs both a read in Laden and a Parameter in Save.
		/// </summary>
		public decimal AnzUtage;
		public decimal FaktorVKalk;
		public decimal Kinderfreibetrag;
		public decimal Lohnkosten_min;
		public decimal RestVJ;
		public decimal StundenLohn;
		public decimal verfallenerUrl;
		public decimal Verrechnung;
		public decimal Vwl_monat;
		public decimal Vwl_monat2;
		public decimal Zusatzurlaub;
		/// <summary>
		/// Zero for a new employee. Laden reads it from BankverbindungenID, and the
		/// Bankverbindungen property builds its object from this value on first access, so it must
		/// be set before that access.
		/// </summary>
		private int bankverbindungenID;
		public int FamilienstandID;
		/// <summary>
		/// Holds UJahresabschlussID as read by Laden and is used only to look up JabJahr. Save does
		/// not write this field back; it looks the ID up again from JabJahr.
		/// </summary>
		private int intJabID;
		/// <summary>
		/// Holds PMonatsabschlussID as read by Laden, used to rebuild dtAbschlussmonat. Save
		/// derives the ID again from dtAbschlussmonat.
		/// </summary>
		private int intMonID;
		public int KrankenkasseID;
		public int KranktageAkt;
		public int KranktageVJ;
		public int KranktageVortrag;
		public string DokumentNR;
		public string Email;
		public string Familienstand;
		public string Fax;
		public string FaxVorw;
		public string Geburtsort;
		public string Gefahrtarifstelle;
		public string GehaltsGruppe;
		public string Handy;
		public string HandyVorw;
		public string LohnGruppe;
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
		public string RentenversNr;
		public string SteuerKlasse;
		public string Tel;
		public string Vorw;
		/// <summary>
		/// Set only through the Text setter, which turns null into an empty string. Save writes
		/// this value, or re-reads aText from the database when the setter was never called, so an
		/// untouched text survives a save.
		/// </summary>
		private string text;
		public ArrayList UrlaubsList = new ArrayList();
		/// <summary>
		/// The new-employee constructor fills it by copying the template's alternative labour
		/// costs. Otherwise the property loads it on first access.
		/// </summary>
		private ZephirDataTable alternativeLohnkostenTabelle;
		/// <summary>
		/// Set only by the parameterless constructor. Save calls its Save after the commit, so the
		/// number is confirmed only once the new row has been written.
		/// </summary>
		private FreieLaufendeNummer laufnummer;
		private DokArt dokart;
		private bool bewerber;
		/// <summary>
		/// True for instances made by LoadCached. Laden then skips the lookups for exit reason, tax
		/// class, closing year and month, department, function, person group and family status, so
		/// those members keep their defaults.
		/// </summary>
		private bool isPPS;

		/// <summary>
		/// Rebuilt by every Laden call, and again in Save for a record that is still new.
		/// </summary>
		private ArbeitshistorieListe arbeitshistorie;
		public FenvitoDate Geburtstag;
		private Kontaktdaten kontaktdaten;
		/// <summary>
		/// Filled on first read of AbwesenheitListe. Laden does not reset it, so after a reload the
		/// earlier list is still returned.
		/// </summary>
		private List<AbwesenheitObj> abwesenheitListe;
		/// <summary>
		/// Static, so it is shared by all instances. Null means caching is off; CacheDataFromDB
		/// switches it, and LoadCached reads and fills it.
		/// </summary>
		private static Dictionary<int, Personal> ht_cache;

		private Angehörige angehörige;
		private Quali quali;
		private Bankverbindungen bankverbindungen;
		private KategorienListe kategorienListe;
		#endregion

		/// <summary>
		/// Neuen Mitarbeiter anlegen
		/// </summary>
		public Personal()
		{
			// The participant type set here is later used by DeleteFromDB to find this employee's
			// contacts and appointments.
			teilnehmerTypID = TeilnehmerTyp.PersonalBewerber.ID;
			// The demo limit is checked before any transaction begins, so throwing
			// ZephirDemoException here leaves nothing to roll back.
			if(User.Current.Demo)
			{
				if(PersonalFormular.CheckDemoConstraints())
					throw new ZephirDemoException();
			}

			try
			{
				// The new number, the SchichtModellSet row and the personal row are all written
				// inside one transaction. Any exception causes a rollback here; an
				// ApplicationException is replaced by a general message, others are rethrown.
				dbConn.BeginTransaction();
				Anschrift = new Anschrift();

				//Personalnummer ermitteln
				laufnummer = new FreieLaufendeNummer("Personalnummer", "Personal", "Nummer");
				// Takes the next free value of the running Personalnummer sequence. laufnummer
				// keeps the reservation until Save confirms it.
				Nummer = (int) laufnummer.Nummer;
				// This LaufnummerAlpha instance is used only for the SetAllowAlpha call on the
				// next line.
				LaufnummerAlpha la = new LaufnummerAlpha(NummerTyp.Personalnummer, "personal", "Nummer");
				la.SetAllowAlpha("Personalnummer", false);
				bankverbindungenID = 0;
				// The SchichtModellSet row is inserted first because its new ID is a column of the
				// personal row. CopySchichtmodell later attaches history rows to this same set.
				schichtmodellsetID = dbConn.InsertValues_ID("SchichtModellSet");
				// Only key columns are written here. The year-closing ID starts at 0 and the cost
				// centre and cost unit are null; all other columns are filled by the template copy
				// below and by a later Save.
				id = dbConn.InsertValues_ID("personal",
					new Parameter("Nummer", Nummer),
					new Parameter("AnschriftID", anschriftID),
					new Parameter("SchichtModellSetID", schichtmodellsetID),
					new Parameter("KostenstelleID", null),
					new Parameter("KostentraegerID", null),
					new Parameter("UJahresabschlussID", 0),
					new Parameter("BankverbindungenID", DB_Connection.NullsafeInt(bankverbindungenID))
				);
				nochaktiv = true;

				// The entry date comes from the database server's clock rather than the local
				// machine. SetPeriodenabschluss on the next line is called with this date, so the
				// two steps must stay in this order.
				EintrittsDatum = new FenvitoDate(dbConn.GetDate());

				SetPeriodenabschluss(EintrittsDatum);

				#region Werte von den Vorgängern wird übernommen

				// The IDs are kept as strings because they are concatenated straight into the
				// lookup queries for GehaltsGruppe and LohnGruppe after the reader is closed.
				string eGehaltsgruppeID = null, eLohngruppeID = null;

				//um Fehler zu verhindern, sollte der Ablauf in der Datenbankabfrage bleiben
				IDataReaderEx rd = dbConn.getResultReaderEx("SELECT * FROM personal WHERE personal.PersID=" + Personal.VordefinierterMitarbeiter.ToString());
				try
				{
					// If the template employee row is missing, this ApplicationException reaches
					// the outer catch, which rolls back and replaces it with the general creation
					// error.
					if (!rd.Read()) throw new ApplicationException(Sprachtools.Translate("Die Personal ID war ungültig."));

					eGehaltsgruppeID = rd.GetString("GehaltsGruppeID");
					eLohngruppeID = rd.GetString("LohnGruppeID");

					this.dokart = DokArt.GetByID(rd.GetInt32("eDokArt"));
					this.DokumentNR = rd.GetString("DokNr");
					this.AnzUtage = rd.GetDecimal("fpAnzUtage");
					this.schichtmodellID = rd.GetNullsafeInt("SchichtModellID");
					this.schicht.BetriebskalenderID = rd.GetNullsafeInt("BetriebskalenderID");
					this.StundenLohn = rd.GetDecimal("stundenlohn");
					this.Vwl_monat = rd.GetDecimal("Vwl_monat");
					this.Vwl_monat2 = rd.GetDecimal("Vwl_monat2");
					this.KrankenkasseID = rd.GetNullsafeInt("KrankenkasseID");
					this.Kinderfreibetrag = rd.GetDecimal("fpKinderfreibetrag");
					this.KinderVorhanden = rd.GetBoolean("bKinderVorhanden");
					// Only these columns are taken from the template. Name, contact, tax and
					// vacation balance fields keep their defaults until the user fills them in.
					this.MaxÜberstunden = rd.GetDecimal("fpUeberstunden");
				}
				finally
				{
					// The reader is disposed in finally, so the connection is free for the
					// following lookup queries even when a column read throws.
					if (rd != null) rd.Dispose();
				}

				//Funktion
				Funktion = new DatabaseLibrary.JSON.ZJson(user.ISO639_2B, dbConn.gettext("SELECT f.aFunktion FROM personal p,Funktion f WHERE f.FunkID=p.FunkID and p.PersID=" + Personal.VordefinierterMitarbeiter.ToString())).GetString();
				Abteilung = new DatabaseLibrary.JSON.ZJson(user.ISO639_2B, dbConn.gettext("SELECT a.aAbtName FROM personal p,Abteilung a WHERE a.AbtID=p.AbtID and p.PersID=" + Personal.VordefinierterMitarbeiter.ToString())).GetString();
				Personengruppe = new DatabaseLibrary.JSON.ZJson(user.ISO639_2B, dbConn.gettext("SELECT g.aPersGrup FROM personal p,Personengruppe g where g.PersGrupID=p.PersGrupID AND p.PersID=" + Personal.VordefinierterMitarbeiter.ToString())).GetString();
				GehaltsGruppe = dbConn.gettext("SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + " aGehaltsgruppe FROM gehaltsgruppe WHERE GehaltsGruppeID=" + eGehaltsgruppeID);
				LohnGruppe = dbConn.gettext("SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + " aLohngruppe FROM lohngruppe WHERE LohnGruppeID=" + eLohngruppeID);

				#endregion

				// The row lock can only be created now, because it is keyed by the PersID returned
				// from the insert.
				rowLocker = CreateDataRowLocker();

				// übernehme die Kategorien des vordefinierten Mitarbeiters
				CopyKategorienListe(id);
				// The category list is built after the copy, so it sees the categories just
				// inserted for the new ID.
				kategorienListe = new KategorienListe(user, id, "PersonalKategorienZuordnung", "PersID", KategorienTyp.PersonalKategorien);

				alternativeLohnkostenTabelle = AlternativeLohnkosten.CopyAlternativeLohnkosten(this);

				// das schichtmodell des vordefinierten Mitarbeiters wird kopiert... 
				CopySchichtmodell();
				dbConn.Commit();
				// Because isnew is true, Reject removes the whole new row through DeleteFromDB
				// when the user cancels, and Save rebuilds the work history on the first save.
				isnew = true;
				modified = true;
			}
			catch (ApplicationException)
			{
				// Rolls back the new number, the shift set and the personal row before throwing
				// the general message.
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
		/// Mitarbeiter aus Datenbank öffnen
		/// </summary>
		/// <param name="PersID"></param>
		public Personal(int PersID)
			: this(PersID, false)
		{}

		/// <summary>
		/// Opens an existing employee. Load runs Laden, and the shift name is then loaded with the
		/// BetriebskalenderID that Laden just read. IsPPS true makes Laden skip its name lookups.
		/// </summary>
		public Personal(int PersID, bool IsPPS)
		{
			// A freshly loaded record counts as unchanged.
			modified = false;
			teilnehmerTypID = TeilnehmerTyp.PersonalBewerber.ID;
			this.id = PersID;
			this.isPPS = IsPPS;
			Load();
			this.LoadSchichtBezeichnung(this.schicht.BetriebskalenderID);
		}

		#region "Properties"
		public ArbeitshistorieListe Arbeitshistorie
		{
			get { return arbeitshistorie; }
		}

		/// <summary>
		/// On first access this combines the vacation and sick periods from the static query with
		/// this employee's fehlzeit rows, as built by AbwesenheitLoad.
		/// </summary>
		public List<AbwesenheitObj> AbwesenheitListe
		{
			get
			{
				if (abwesenheitListe != null)
					return abwesenheitListe;
				abwesenheitListe = this.AbwesenheitLoad();
				return abwesenheitListe;
			}
		}

		public Mitarbeiter.MitarbeiterTyp MitarbeiterTyp
		{
			get { return Mitarbeiter.MitarbeiterTyp.Personal;  }
		}

		/// <summary>
		/// The new-employee constructor already creates this list, so the lazy branch only runs for
		/// records opened from the database.
		/// </summary>
		public KategorienListe KategorienListe
		{
			get 
			{
				if ( kategorienListe == null )
					kategorienListe = new KategorienListe( user, PersID, "PersonalKategorienZuordnung", "PersID",KategorienTyp.PersonalKategorien );
				return kategorienListe;
			}
		}

        /// <summary>
        /// Built on first access from bankverbindungenID, which is 0 for a new employee. Save and
        /// DeleteFromDB both go through this property.
        /// </summary>
        public Bankverbindungen Bankverbindungen
		{
			get { return bankverbindungen ?? (bankverbindungen = new Bankverbindungen(user, bankverbindungenID)); }
		}

		public Quali Qualifikationen
		{
			get { return quali ?? (quali = new Quali(this)); }
		}

		public Angehörige Angehörige
		{
			get
			{
				if (angehörige == null) angehörige = new Angehörige(this);
				return angehörige;
			}

		}

		/// <summary>
		/// For a new employee the constructor has already set the field to the copied table, so
		/// this lazy load is skipped.
		/// </summary>
		public ZephirDataTable AlternativeLohnkostenTabelle
		{
			get
			{
				if (null != alternativeLohnkostenTabelle) return alternativeLohnkostenTabelle;
				alternativeLohnkostenTabelle = AlternativeLohnkosten.GetAlternativeLohnkosten(this);
				return alternativeLohnkostenTabelle;
			}
		}

        public Kontaktdaten Kontaktdaten
        {
            get { return kontaktdaten ?? (kontaktdaten = new PersonalKontaktdaten(this)); }
        }

		public DokArt Dokart { get { return dokart; } set { dokart = value; } }
		/// <summary>
		/// The getter queries the arbeitskraft table on every read and ignores pps. The setter only
		/// stores pps, which is not what later reads of this property return.
		/// </summary>
		public bool ArbeitskraftPPS { get { return this.CheckPPSZugehörigkeit(); } set { this.pps = value; } }
		public bool Bewerber { get { return this.bewerber; } set { this.bewerber = value; } }


		/// <summary>
		/// Setting false drops the whole cache. Setting true creates an empty cache only when none
		/// exists, so entries already cached are kept.
		/// </summary>
		public static bool CacheDataFromDB
		{
			get { return PersonalModul.Personal.ht_cache != null;  }
			set
			{
				if (!value)
				{
					if (PersonalModul.Personal.ht_cache != null)
					{
						PersonalModul.Personal.ht_cache = null;
					}
					return;
				}
				if (PersonalModul.Personal.ht_cache == null)
				{
					PersonalModul.Personal.ht_cache = new Dictionary<int, Personal>();
				}
			}
		}

		/// <summary>
		/// Falls back to two years before the server date. For example, with JabJahr 0 and a server
		/// year Y, the result is Y − 2.
		/// </summary>
		public int AktAbschlussJahr
		{
			get {
				if (this.JabJahr != 0)
					return this.JabJahr;
				return this.dbConn.GetDate().Year - 2;
			}
		}
		public int ID
		{
			get { return this.id; }
		}
		public int JahresabschlussID
		{
			get { return this.intJabID; }
		}
		public int MonatsabschlussID
		{
			get { return this.intMonID;  }
		}
		public int PersID
		{
			get { return this.id;  }
		}	
		/// <summary>
		/// The getter always reads the stored aText, so a value assigned but not yet saved is not
		/// returned. Assignments go to the text field that Save writes.
		/// </summary>
		public string Text
		{
			get { return dbConn.gettext("select aText from Personal where PersID=" + this.PersID.ToString()); }
			set { this.text = value ?? ""; }
		}
		#endregion

		#region "Methoden"
		/// <summary>
		/// Starts from all vacation and sick periods; passing two default DateTime values turns off
		/// the date filter. Fehlzeit rows are then appended with their time of day added to the
		/// date.
		/// </summary>
		private List<AbwesenheitObj> AbwesenheitLoad()
		{
			List<AbwesenheitObj> rv = AbwesenheitOhneFehlzeitenSortiert_AusDB(this.PersID, new DateTime(), new DateTime());
			string s = "SELECT dateVon,dateBis,timeVon,timeBis FROM fehlzeit WHERE PersID=" + this.PersID.ToString();
			using (IDataReaderEx rd = dbConn.getResultReaderEx(s))
			{
				while (rd.Read())
				{
					AbwesenheitObj obj = new AbwesenheitObj();
					obj.PersonalID = this.PersID;
					obj.AbwZeitVon = rd.GetDateTime("dateVon");
					// A non-null time is added to the start date as hours, minutes and seconds.
					// For example, day D with timeVon 08:30:00 gives D 08:30:00.
					if ( !rd.IsDBNull("timeVon") )
					{
						DateTime zeitVon = rd.GetDateTime("timevon");
						DateTime von = obj.AbwZeitVon.AddHours(zeitVon.Hour);
						von = von.AddMinutes(zeitVon.Minute);
						obj.AbwZeitVon = von.AddSeconds(zeitVon.Second);
					}
					// A missing end date reuses the complete start, including its time.
					if ( !rd.IsDBNull("datebis") )
						obj.AbwZeitBis = rd.GetDateTime("datebis");
					else
						obj.AbwZeitBis = obj.AbwZeitVon;

					// Without an end time the end moves forward one day. For example, dateBis D at
					// midnight becomes D+1 at midnight, covering all of day D; a missing dateBis
					// with start D 08:30 becomes D+1 08:30.
					if (!rd.IsDBNull("timebis"))
					{
						DateTime zeitBis = rd.GetDateTime("timebis");
						DateTime bis = obj.AbwZeitBis.AddHours(zeitBis.Hour);
						bis = bis.AddMinutes(zeitBis.Minute);
						obj.AbwZeitBis = bis.AddSeconds(zeitBis.Second);
					}
					else
						obj.AbwZeitBis = obj.AbwZeitBis.AddDays(1);
					// Unlike the static query, these entries carry this employee's PersID instead
					// of 0.
					obj.AbwesenheitArt = AbwesenheitsTyp.Fehlzeit;
					obj.AbwesenheitVon = new FenvitoDate(obj.AbwZeitVon);
					obj.AbwesenheitBis = new FenvitoDate(obj.AbwZeitBis);
					rv.Add(obj);
				}
			}
			return rv;
		}

		/// <summary>
		/// Returns true when the number is unused, or when every row using it is this record. The
		/// condition built from (false) always yields '0', so only rows with bBewerber 0 are
		/// searched.
		/// </summary>
		public bool CheckPersonalNummer(string AktNummer)
		{
			IList Liste = dbConn.getSingleColumn_Raw("SELECT PersID FROM personal WHERE bBewerber="+((false)?'1':'0')+" AND Nummer=?", new Parameter("Nummer", AktNummer));
			if (Liste.Count == 0) return true;
			foreach (object item in Liste)
				if (this.PersID == Convert.ToInt32(item))
					return true;
			return false;
		}

		/// <summary>
		/// Same rule as the overload above, but the Bewerber argument chooses whether applicant
		/// rows or employee rows are searched.
		/// </summary>
		public bool CheckPersonalNummer(string AktNummer, bool Bewerber )
		{
			IList Liste = dbConn.getSingleColumn_Raw("SELECT PersID FROM personal WHERE bBewerber="+((Bewerber)?'1':'0')+" AND Nummer=?", new Parameter("Nummer", AktNummer));
			if (Liste.Count == 0) return true;
			foreach (object item in Liste)
				if (this.PersID == Convert.ToInt32(item))
					return true;
			return false;
		}

		/// <summary>
		/// Returns true when no row has this surname and first name, or when each match is this
		/// record. Applicants and employees are both searched.
		/// </summary>
		public bool CheckPersonalNamen( string Name, string Vorname )
		{
			IList Liste = dbConn.getSingleColumn_Raw("SELECT PersID FROM personal WHERE aName=? AND aVName=?", new Parameter( "aName", Name ), new Parameter( "aVName",Vorname ) );
			if (Liste.Count == 0) return true;
			foreach (object item in Liste)
				if (this.PersID == Convert.ToInt32(item))
					return true;
			return false;
		}

		private void CreatePPSArbeitskraft()
		{
			this.CreatePPSArbeitskraft(1);
		}

		/// <summary>
		/// Reports workforce membership by whether an arbeitskraft row exists for this PersID. It
		/// uses the current user's connection rather than dbConn.
		/// </summary>
		private bool CheckPPSZugehörigkeit()
		{
			return User.Current.Datenbankverbindung.getScalar("SELECT ArbeitskraftID FROM arbeitskraft WHERE PersID=" + id) != null;
		}

		/// <summary>
		/// Each category row is inserted and committed in its own transaction. An exception,
		/// including int.Parse failing on the ID text, stops the loop after a notification and a
		/// rollback, and rows already committed stay in place.
		/// </summary>
		private void CopyKategorienListe(int PersID)
		{
			try
			{
				foreach (string tmp in dbConn.getSingleColumn("SELECT KategorienID FROM personalkategorienzuordnung WHERE PersID=" + Personal.VordefinierterMitarbeiter.ToString()))
				{
					dbConn.BeginTransaction();
					dbConn.InsertValues_ID("PersonalKategorienZuordnung",
							new Parameter("KategorienID", int.Parse(tmp)),
							new Parameter("PersID", PersID),
							new Parameter("LeihArbID", null)
						);
					dbConn.Commit();
				}
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(ex, Sprachtools.Translate("Kategorien kopieren"));
				dbConn.Rollback();
			}
		}

		/// <summary>
		/// Finde alle Schichtmodelle vom ersten Schichtmodell und kopiere diese
		/// </summary>
		private void CopySchichtmodell()
		{
			try
			{
				// The template's shift set ID is read as text and concatenated into the history
				// query below.
				string SchichtmodellSetID = dbConn.gettext("select schichtmodellsetid from personal where persID=" + Personal.VordefinierterMitarbeiter.ToString());
				var schichtdescr = new ColumnDescriptor[]
				{
					new ColumnDescriptor("schichtmodellID","int"),
					new ColumnDescriptor("Eintrittsdatum","date"),
					new ColumnDescriptor("Austrittsdatum","date"),
					new ColumnDescriptor("dateAenderung","date"),
					new ColumnDescriptor("AnfangsSchichtID", "int")
				};

				string query = "select * from Schichtmodellhistoryset where schichtmodellsetid=" + SchichtmodellSetID;
				FenvitoDataTable tbl = new FenvitoDataTable(dbConn, "schichtmodellhistoryset", query, schichtdescr, new string[] { "SchichtmodellHistorySetID" });

				// If the template has no history rows, one row is written with value 1 for both
				// SchichtmodellID and AnfangsSchichtID and today's date as entry date. This insert
				// is not wrapped in its own transaction here.
				if (tbl.RowCount == 0)
				{
					this.dbConn.InsertValues_ID("SchichtmodellHistorySet",
						new Parameter("SchichtmodellID", 1),
						new Parameter("SchichtmodellSetID", this.schichtmodellsetID),
						new Parameter("Eintrittsdatum", dbConn.GetDate()),
						new Parameter("AnfangsSchichtID", 1));
				}
				else
				{
					// Each template row is copied with today's server date as entry date and no
					// exit date. dateAenderung and AnfangsSchichtID are kept, while ArbeitsplatzID
					// is not copied.
					dbConn.BeginTransaction();
					foreach (ZephirDataRow row in tbl)
					{
						dbConn.InsertValues_ID("SchichtmodellHistorySet",
							new Parameter("SchichtmodellID", row.GetInt32("SchichtmodellID")),
							new Parameter("SchichtmodellSetID", this.schichtmodellsetID),
							new Parameter("Eintrittsdatum", dbConn.GetDate()),
							new Parameter("Austrittsdatum", null),
							new Parameter("dateAenderung", row["dateAenderung"]),
							new Parameter("AnfangsSchichtID", row.GetInt32("AnfangsSchichtID")));
					}
					dbConn.Commit();
				}

			}
			catch (Exception exc)
			{
				FenvitoEvents.Notification(exc, Sprachtools.Translate("Schichtmodell kopieren"));
				dbConn.Rollback();
			}
		}

		/// <summary>
		/// Creates a lock on the personal row keyed by PersID. It is rebuilt after creation and on
		/// every reload, so it always refers to the current id.
		/// </summary>
		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker( this.user, "personal", "PersID", this.id );
		}

		/// <summary>
		/// Builds the grid source of shift history rows for this employee. The history and
		/// workplace tables are left-joined, but the WHERE conditions on SchichtModell and
		/// Betriebskalender drop rows without a matching model and starting shift; only the
		/// workplace remains optional.
		/// </summary>
		public override ZephirDataTable DataTableLvSchichtModell()
		{
			string query = "SELECT Personal.PersID, "+
				   "Personal.SchichtModellSetID, "+
				   "SchichtModell.aBezeichnung, "+
				   "SchichtModell.aModellNummer, "+
				   "SchichtModell.SchichtModellID, "+
           "SchichtModellHistorySet.SchichtModellHistorySetID, "+
				   "SchichtModellHistorySet.Eintrittsdatum, "+
           "SchichtModellHistorySet.Austrittsdatum, "+
           "SchichtModellHistorySet.DateAenderung, "+
           "Betriebskalender.aBezeichnung as Anfangsschicht, "+
           "SchichtModellHistorySet.AnfangsschichtID, " +
           "SchichtModellHistorySet.ArbeitsplatzID, " +
           "Arbeitsplaetze.aBezeichnung AS Arbeitsplatz " +
        "FROM personal "+
		"LEFT JOIN schichtmodellhistoryset ON Personal.SchichtModellSetID=SchichtModellHistorySet.SchichtModellSetID "+
		"LEFT JOIN arbeitsplaetze ON Arbeitsplaetze.ArbeitsplatzID=SchichtModellHistorySet.ArbeitsplatzID, " +
           "SchichtModell, "+
           "Betriebskalender "+
				"WHERE SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID "+ 
				"AND SchichtModellHistorySet.AnfangsschichtID = Betriebskalender.BetriebskalendarID "+ 
				"AND Personal.persID = " + this.id.ToString();

			ColumnDescriptor[] descr = new ColumnDescriptor[]
			{
				new ColumnDescriptor("aBezeichnung","string"),
				new ColumnDescriptor("Eintrittsdatum","FenvitoDate"),
				new ColumnDescriptor("Austrittsdatum","FenvitoDate"),
				new ColumnDescriptor("Anfangsschicht","string"),
				new ColumnDescriptor("SchichtModellID","int"),
				new ColumnDescriptor("aModellNummer","string"),
				new ColumnDescriptor("DateAenderung","FenvitoDate"),
				new ColumnDescriptor("ArbeitsplatzID","int"),
                new ColumnDescriptor("Arbeitsplatz", "string")
			};

			// Uses the current user's connection, with PersID as the key column.
			FenvitoDataTable tbl = new FenvitoDataTable(User.Current.Datenbankverbindung, "personal", query, descr, new string[] { "PersID" });
			return tbl;
		}

		/// <summary>
		///  Mitarbeiter nach Dokementen löschen
		/// </summary>
		public void Delete()
		{
			// Deleting here only marks the employee as having left. The template employee is
			// refused because new employees are copied from it.
			if (this.PersID == VordefinierterMitarbeiter)
				throw new ApplicationException(Sprachtools.Translate("Der Standard-Mitarbeiter darf nicht gelöscht werden."));

			try
			{
				// nochaktiv is set before the transaction starts, so it stays false in memory even
				// if the transaction is rolled back.
				this.nochaktiv = false;
				dbConn.BeginTransaction();
				// Clears the workplace on all history rows of this employee's shift set.
				dbConn.UpdateValues("SchichtModellHistorySet", "SchichtModellSetID = " + this.SchichtmodellsetID.ToString(), new Parameter("ArbeitsplatzID", null));
				dbConn.UpdateValues("Personal", "PersID=" + this.PersID.ToString(),
					new Parameter("dateAustritt", AustrittsDatum),
					new Parameter("bmitarbeiternochaktiv", false));
				// Only history entries that are still open get the exit date; entries already
				// closed keep their own.
				foreach (ArbeitshistorieEintrag atemp in this.Arbeitshistorie.HistorieListe)
				{
					if (atemp.AustrittsDatum == null)
					{
						atemp.AustrittsDatum = AustrittsDatum;
						atemp.Aktualisieren();
					}
				}
				// ArbeitskraftPPS queries the database, so this branch runs only when an
				// arbeitskraft row exists; it then clears bLeitstand there.
				if (ArbeitskraftPPS)
				{
					dbConn.UpdateValues("Arbeitskraft", "PersID=" + PersID, new Parameter("bLeitstand", false));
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
		/// Removes the employee in two transactions. The first checks production use, deletes the
		/// workforce entry and its resource header and clears project plan references; the second
		/// deletes the personal row, bank details and shift set and detaches contacts and
		/// appointments. The first is committed before the second starts.
		/// </summary>
		public void DeleteFromDB()
		{
			try
			{
				try
				{
					dbConn.BeginTransaction();
					string sql = "select EigenLeistZuOID from EigenLeistungRessZuO elz left join RessourcenHeader rh on rh.RessourcenHeaderID = elz.RessourcenHeaderID left join Arbeitskraft a on rh.RessourcenheaderId = a.RessourcenheaderId where a.persID = " + this.ID.ToString();
					// Any own-work assignment reached through this employee's resource header
					// blocks the deletion, and the catch below turns that into a user message.
					if (dbConn.getmore(sql).Count > 0)
						throw new FenvitoConstraintException();
					//löscht den Arbeitsplatz des Mitarbeiters und den Ressourcenheader, falls vorhanden
					System.Collections.IList result = dbConn.getSingleColumn("SELECT rh.RessourcenheaderID FROM Ressourcenheader rh, arbeitskraft a WHERE a.PersID = " + this.ID.ToString() + " AND a.RessourcenheaderID = rh.RessourcenheaderID");
					dbConn.nonquery("delete from Arbeitskraft where PersID =" + this.ID.ToString());
					if (result.Count > 0)
						dbConn.nonquery("DELETE FROM ressourcenheader WHERE ressourcenheaderID = " + result[0].ToString());

					dbConn.nonquery("UPDATE projektplan SET BearbeiterID=NULL WHERE BearbeiterID=" + this.ID.ToString());
					dbConn.nonquery("UPDATE projektplan SET ZuarbeiterID=NULL WHERE ZuarbeiterID=" + this.ID.ToString());
					dbConn.Commit();
				}
				catch (FenvitoConstraintException)
				{
					dbConn.Rollback();
					throw new ApplicationException(Sprachtools.Translate("Der Mitarbeiter kann nicht gelöscht werden\nda er noch in der Produktion verwendet wird!"));
				}

				dbConn.BeginTransaction();

				dbConn.nonquery("delete from personal where PersID=" + this.PersID.ToString());

				// Goes through the Bankverbindungen property, which first builds the object from
				// bankverbindungenID if it was not accessed before.
				Bankverbindungen.Delete();
				dbConn.nonquery("DELETE FROM SchichtModellSet WHERE SchichtModellSetID = " + this.schichtmodellsetID.ToString());
				// Contacts linked to this employee are moved to TeilnehmerTyp.Kein and
				// TeilnehmerID NullsafeInt(0) instead of being deleted. Termine below are handled
				// the same way.
				WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("Kontakte", " eTeilnehmerTyp = " + this.teilnehmerTypID.ToString() + " and TeilnehmerID=" + this.ID.ToString(),
					new Parameter("eTeilnehmerTyp", TeilnehmerTyp.Kein),
					new Parameter("TeilnehmerID", DB_Connection.NullsafeInt(0)));

				WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("Termine", " eTeilnehmerTyp = " + this.teilnehmerTypID.ToString() + " and TeilnehmerID=" + this.ID.ToString(),
					new Parameter("eTeilnehmerTyp", TeilnehmerTyp.Kein),
					new Parameter("eTeilnehmerTyp", TeilnehmerTyp.Kein),
					new Parameter("TeilnehmerID", DB_Connection.NullsafeInt(0)));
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
		///  Anzahl der Ausleihvorgänge von Leiharbeitskräften
		/// </summary>
		/// <returns></returns>
		public int GetAnzahlAusleihen()
		{
			// Counts loans of this employee whose remaining quantity fpRestmenge is above zero.
			// Returns 0 when there is no connection.
			int i = 0;
			if (dbConn != null)
				i = Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM ausleihe WHERE PersID=" + this.ID.ToString() + " AND fpRestmenge>0"));

			return i;
		}

		/// <summary>
		/// Mitarbeiter neu laden
		/// </summary>
		public void Laden()
		{
			// The lookup IDs are read as text inside the reader and resolved to names only after
			// it is disposed, because those lookups run further queries.
			string eSteuerklasseID = null, eGehaltsgruppeID = null, eLohngruppeID = null;

			using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT * FROM personal WHERE personal.PersID=" + this.id.ToString()))
			{
				// PersonalLaden passes -1 for an unknown number, and that case normally ends here.
				if (!rd.Read())
					throw new ApplicationException(Sprachtools.Translate("Die Personal ID war ungültig."));
				this.nochaktiv = rd.GetBoolean("bMitarbeiternochaktiv");
				this.bewerber = rd.GetBoolean("bBewerber");
				this.pps = rd.GetBoolean("bPPS");
				this.DokumentNR = rd.GetString("DokNr");
				this.dokart = DokArt.GetByID(rd.GetInt32("eDokArt"));
				eSteuerklasseID = rd.GetString("SteuerklasseID");
				eGehaltsgruppeID = rd.GetString("GehaltsGruppeID");
				eLohngruppeID = rd.GetString("LohnGruppeID");
				this.KrankenkasseID = rd.GetNullsafeInt("KrankenkasseID");
				// Read here so that a later first access to Bankverbindungen builds the object for
				// the stored ID.
				this.bankverbindungenID = rd.GetNullsafeInt("BankverbindungenID");
				this.KostenstelleID = rd.GetNullsafeInt("KostenstelleID");
				this.KostenträgerID = rd.GetNullsafeInt("KostentraegerID");
				this.intJabID = rd.GetNullsafeInt("UJahresabschlussID");
				this.intMonID = rd.GetNullsafeInt("PMonatsabschlussID");
				this.FaktorVKalk = rd.GetDecimal("faktor_vk_kalk");
				this.StundenLohn = rd.GetDecimal("stundenlohn");
				this.Vwl_monat = rd.GetDecimal("Vwl_monat");
				this.Vwl_monat2 = rd.GetDecimal("Vwl_monat2");
				this.Kinderfreibetrag = rd.GetDecimal("fpKinderfreibetrag");
				this.KinderVorhanden = rd.GetBoolean("bKinderVorhanden");
				this.RentenversNr = rd.GetString("rentenvers_nr");
				this.SozialversNr = rd.GetString("sozialvers_nr");
				this.SteuerID = rd.GetNullsafeString("SteuerID");
				this.Lohnkosten_min = rd.GetDecimal("Lohnkosten_min");
				this.Verrechnung = rd.GetDecimal("Verrechnung");
				this.Gefahrtarifstelle = rd.GetString("aGefahrtarifstelle");

				#region Urlaub + Krankheit
				this.AnzUtage = rd.GetDecimal("fpAnzUtage");
				this.RestVJ = rd.GetDecimal("fpRestVJ");
				this.Zusatzurlaub = rd.GetDecimal("fpZusatzurl");
				this.verfallenerUrl = rd.GetDecimal("fpVerfallenerUrl");

				this.KranktageAkt = rd.GetInt32("krankAkt");
				this.KranktageVJ = rd.GetInt32("krankVJ");
				this.KranktageVortrag = rd.GetInt32("krankVortrag");
				#endregion Urlaub + Krankheit

				this.Geburtstag = rd.GetFenvitoDate("dateGeburtstag");
				this.Geburtsort = rd.GetString("aGeburtsort");
				this.EintrittsDatum = rd.GetFenvitoDate("dateEintritt");
				this.AustrittsDatum = rd.GetFenvitoDate("dateAustritt");
				this.schichtmodellID = rd.GetNullsafeInt("SchichtModellID");
				// Speichern without a chosen shift leaves Schicht null.
				if (this.schicht == null)
					this.schicht = new Betriebskalender.Betriebskalendar.Betriebskalendar(true);
				// Columns read with GetNullsafeInt become ints whether or not the column is NULL,
				// so the fields above never hold a null value.
				this.schicht.BetriebskalenderID = rd.GetNullsafeInt("BetriebskalenderID");
				this.schichtmodellsetID = rd.GetNullsafeInt("SchichtModellSetID");
				this.anschriftID = rd.GetNullsafeInt("AnschriftID");
				this.MaxÜberstunden = rd.GetDecimal("fpUeberstunden");
				this.Nummer = rd.GetInt32("Nummer");
				this.Name = rd.GetString("aName");
				this.Vorname = rd.GetString("aVName");
				this.Matchcode = rd.GetString("Matchcode");
				this.Vorw = rd.GetString("aVorw");
				this.Tel = rd.GetString("aTel");
				this.FaxVorw = rd.GetString("aFaxVorw");
				this.Fax = rd.GetString("aFax");
				this.HandyVorw = rd.GetString("aHandyVorw");
				this.Handy = rd.GetString("aHandy");
				this.PagerVorw = rd.GetString("aPagerVorw");
				this.Pager = rd.GetString("aPager");
				this.Email = rd.GetString("aEmail");
				this.PrivVorw = rd.GetString("aPrivTelVorw");
				this.PrivTel = rd.GetString("aPrivTel");
				this.PrivFaxVorw = rd.GetString("aPrivFaxVorw");
				this.PrivFax = rd.GetString("aPrivFax");
				this.PrivHandyVorw = rd.GetString("aPrivHandyVorw");
				this.PrivHandy = rd.GetString("aPrivHandy");
				this.PrivPagerVorw = rd.GetString("aPrivPagerVorw");
				this.PrivPager = rd.GetString("aPrivPager");
				this.PrivEmail = rd.GetString("aPrivEmail");
				this.Web = rd.GetString("aWeb");
				this.bereichID = rd.GetNullsafeInt("BereichID");
				this.TitelID = rd.GetNullsafeInt("TitelID");
				this.AnredeID = rd.GetNullsafeInt("AnredeID");
			}

			//Übernehme den Arbeitshistorie des Mitarbeiters
			this.arbeitshistorie = new ArbeitshistorieListe(this, this.user);
			//Gehaltsgruppe
			this.GehaltsGruppe = dbConn.gettext("SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + " aGehaltsgruppe FROM gehaltsgruppe WHERE GehaltsGruppeID=" + eGehaltsgruppeID);
			this.LohnGruppe = dbConn.gettext("SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + " aLohngruppe FROM lohngruppe WHERE LohnGruppeID=" + eLohngruppeID);
			// Skipped for instances opened through LoadCached.
			if (this.isPPS == false)
			{
				this.AustrittsGrund = new DatabaseLibrary.JSON.ZJson(user.ISO639_2B, dbConn.gettext("SELECT aAustrittsgrund FROM austrittsgrund a, personal p WHERE a.AusGrundID=p.AusGrundID AND PersID=" + id.ToString())).GetString();
				//Steuerklasse
				this.SteuerKlasse = dbConn.gettext("SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + " aSteuerklasse FROM steuerklasse WHERE SteuerklasseID=" + eSteuerklasseID);
				this.JabJahr = int.Parse(dbConn.gettext("SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + " Jahr FROM UJahresabschluss WHERE UJahresabschlussID=" + this.intJabID.ToString()));

				// dtAbschlussmonat is first reset to the default DateTime, so it stays at that
				// value when no closing month row exists. Save then writes PMonatsabschlussID "0".
				string s = "SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + " Jahr, Monat FROM PMonatsabschluss WHERE PMonatsabschlussID=" + this.intMonID.ToString();
				this.dtAbschlussmonat = new DateTime();
				using (IDataReaderEx rd = dbConn.getResultReaderEx(s))
				{
					if (rd.Read())
					{
						int jahr, monat;
						// The year is clamped to the DateTime range and the month to 1–12, so the
						// constructor below cannot throw. For example, a stored month of 0 gives 1
						// and a stored month of 13 gives 12.
						jahr = Math.Min(DateTime.MaxValue.Year, Math.Max(1, rd.GetInt32("Jahr")));
						monat = Math.Min(12, Math.Max(1, rd.GetInt32("Monat")));
						this.dtAbschlussmonat = new DateTime(jahr, monat, 1);
					}
				}

				//Abteilung
				this.Abteilung = dbConn.gettext("SELECT a.aAbtName FROM personal p,abteilung a WHERE a.AbtID=p.AbtID AND p.PersID=" + this.id.ToString());
				//Funktion
				this.Funktion = new DatabaseLibrary.JSON.ZJson(user.ISO639_2B, dbConn.gettext("SELECT f.aFunktion FROM personal p,funktion f WHERE f.FunkID=p.FunkID AND p.PersID=" + this.id.ToString())).GetString();
				this.Personengruppe = new DatabaseLibrary.JSON.ZJson(user.ISO639_2B, dbConn.gettext("SELECT g.aPersGrup FROM personal p,personengruppe g WHERE g.PersGrupID=p.PersGrupID AND p.PersID=" + this.id.ToString())).GetString();
				this.Familienstand = new DatabaseLibrary.JSON.ZJson(user.ISO639_2B, dbConn.gettext("SELECT f.aFamilienstand FROM personal p,familienstand f WHERE f.FamID=p.FamID AND p.PersID=" + this.id.ToString())).GetString();
			}

			// A reload replaces the lock object with one for the current id.
			this.rowLocker = CreateDataRowLocker();
		}
	
		private void Load()
		{
			Laden();
		}

		/// <summary>
		/// Reads the passport photo blob and marks it as loaded, which SavePassbild relies on. With
		/// no stored blob, imageData becomes null and oldImageData is left as it was.
		/// </summary>
		protected override void LoadPassBild()
		{
			byte[] bildDaten = dbConn.ReadBlob("pers_bild", "blobPassbild", "PersID", id );
			this.bildGeladen = true;
			if (bildDaten == null)
			{
				imageData = null;
				return;
			}
			imageData = bildDaten;
			this.oldImageData = bildDaten;
		}

		/// <summary>
		/// Prüft die Bearbeitbarkeit eines Datensatzes.
		/// Falls ein anderes Programm den Datensatz verändern hat, erfolgt ein Reload
		/// </summary>
		public bool QueryEditmode()
		{
			// Requires rowLocker, which both constructors create. When the lock succeeds, the
			// record is reloaded so that changes by another program are picked up; a lock held by
			// another user becomes a message with that user's full name.
			try
			{
				if (rowLocker.QueryEditmode())
				{
					Load();
					return true;
				}
				return false;
			}
			catch (WindowsControlLibrary.EditmodeFailedException emfex)
			{
				throw new ApplicationException(Sprachtools.Translate("Der Mitarbeiter kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird.", emfex.User.VollName));
			}
		}

		/// <summary>
		/// An unsaved new record is removed completely. For a saved record only the modified flag
		/// is cleared, and the in-memory field values are not reset.
		/// </summary>
		public void Reject()
		{
			if (this.isnew)
			{
				this.DeleteFromDB();
			}
			modified = false;
		}

		/// <summary>
		/// Daten in der Datenbank aktualisieren
		/// </summary>
		public void Save()
		{
			// Address, bank details, personal row, workforce entry and photo are all written
			// inside this one transaction.
			try
			{
				dbConn.BeginTransaction();
				this.Anschrift.Save();

				this.Bankverbindungen.Save();

				// The display names are turned back into IDs through DataTableMap, so these names
				// must match entries in the lookup tables.
				int AbtID = new DataTableMap("Abteilung", "AbtID", "aAbtname").GetID(this.Abteilung);
				int eLohngruppeID = new DataTableMap("lohngruppe", "lohngruppeID", "aLohngruppe").GetID(this.LohnGruppe);
				int eSteuerklasseID = new DataTableMap("steuerklasse", "steuerklasseID", "aSteuerklasse").GetID(this.SteuerKlasse);
				int eGehaltsgruppeID = new DataTableMap("gehaltsgruppe", "gehaltsgruppeID", "aGehaltsgruppe").GetID(this.GehaltsGruppe);

				// "0" is written when no closing year is set; otherwise the ID is looked up by
				// year.
				string sqlJabID = "0";
				if (this.JabJahr != 0)
				{
					sqlJabID = dbConn.gettext("SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + " UJahresabschlussID FROM ujahresabschluss WHERE Jahr=" + this.JabJahr.ToString());
				}
				string sqlMonID = "0";
				// A default DateTime means no closing month has been set.
				if (this.dtAbschlussmonat != new DateTime())
				{
					sqlMonID = dbConn.gettext("SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + " PMonatsabschlussID FROM pmonatsabschluss WHERE Jahr=" + this.dtAbschlussmonat.Year.ToString() + " AND Monat=" + this.dtAbschlussmonat.Month.ToString());
				}

				// BetriebskalenderID falls back to NullsafeInt(0) when schicht is null, and aText
				// uses the stored text when the Text setter was never called.
				dbConn.UpdateValues("personal", "PersID=" + this.PersID.ToString(),
                    new Parameter("AnschriftID", this.Anschrift.ID),
                    new Parameter("BankVerbindungenID", DB_Connection.NullsafeInt(Bankverbindungen.ID)),
                    new Parameter("KostenstelleID", aktKostenstelle),
					new Parameter("KostentraegerID", aktKostenträger),
					new Parameter("faktor_vk_kalk", this.FaktorVKalk),
					new Parameter("Stundenlohn", this.StundenLohn),
					new Parameter("Vwl_monat", this.Vwl_monat),
					new Parameter("Vwl_monat2", this.Vwl_monat2),
					new Parameter("fpKinderfreibetrag", this.Kinderfreibetrag),
					new Parameter("bKinderVorhanden", this.KinderVorhanden),
					new Parameter("Lohnkosten_min", this.Lohnkosten_min),
					new Parameter("Verrechnung", this.Verrechnung),
					new Parameter("rentenvers_nr", this.RentenversNr),
					new Parameter("SteuerID", DB_Connection.NullsafeString(SteuerID)),
					new Parameter("sozialvers_nr", this.SozialversNr),
					new Parameter("dateEintritt", this.EintrittsDatum),
					new Parameter("dateAustritt", this.AustrittsDatum),
					new Parameter("dateGeburtstag", this.Geburtstag),
					new Parameter("aGeburtsort", this.Geburtsort),
					
					new Parameter("SchichtModellID", this.AktSchichtModell),
                    new Parameter("BetriebskalenderID", this.schicht != null ? this.schicht.BetriebskalenderID : DB_Connection.NullsafeInt(0)),
					new Parameter("fpUeberstunden", this.MaxÜberstunden),
					new Parameter("aVName", vorname),
					new Parameter("aName", name),
					new Parameter("Matchcode", matchcode),
					new Parameter("Nummer", Nummer),
                    new Parameter("KrankenkasseID",  DB_Connection.NullsafeInt(KrankenkasseID)),
                    new Parameter("lohngruppeID", eLohngruppeID),
					new Parameter("SteuerklasseID", eSteuerklasseID),
					new Parameter("GehaltsgruppeID", eGehaltsgruppeID),
					new Parameter("AusGrundID", AustrittsGrundID),
					new Parameter("AnredeID", AnredeID),
					new Parameter("TitelID", TitelID),
					new Parameter("AbtID", AbtID),
					new Parameter("FunkID", FunktionID),
					new Parameter("PersGrupID", PersonengruppeID),
					new Parameter("FamID", FamilienstandID),
					new Parameter("UJahresabschlussID", sqlJabID),
					new Parameter("PMonatsabschlussID", sqlMonID),
					new Parameter("aVorw", Vorw),
					new Parameter("aTel", Tel),
					new Parameter("aFaxVorw", FaxVorw),
					new Parameter("aFax", Fax),
					new Parameter("aHandyVorw", HandyVorw),
					new Parameter("aHandy", Handy),
					new Parameter("aPagerVorw", PagerVorw),
					new Parameter("aPager", Pager),
					new Parameter("aEmail", Email),
					new Parameter("aWeb", Web),
					new Parameter("aPrivTelVorw", PrivVorw),
					new Parameter("aPrivTel", PrivTel),
					new Parameter("aPrivFaxVorw", PrivFaxVorw),
					new Parameter("aPrivFax", PrivFax),
					new Parameter("aPrivHandyVorw", PrivHandyVorw),
					new Parameter("aPrivHandy", PrivHandy),
					new Parameter("aPrivPagerVorw", PrivPagerVorw),
					new Parameter("aPrivPager", PrivPager),
					new Parameter("bMitarbeiternochaktiv", nochaktiv),
					new Parameter("aPrivEmail", PrivEmail),
					new Parameter("aGefahrtarifstelle", Gefahrtarifstelle),
					new Parameter("bPPS", ArbeitskraftPPS),
					new Parameter("bBewerber", Bewerber),
					new Parameter("eDokArt", dokart.ID),
					new Parameter("DokNr", DokumentNR),
                    new Parameter("BereichID", DB_Connection.NullsafeInt(bereichID)),
					#region Urlaub + Krankheit
					new Parameter("fpAnzUtage", AnzUtage),
					new Parameter("fpRestVJ", RestVJ),
					new Parameter("fpZusatzurl", Zusatzurlaub),
					new Parameter("fpVerfallenerUrl", verfallenerUrl),
					new Parameter("krankAkt", KranktageAkt),
					new Parameter("krankVJ", KranktageVJ),
					new Parameter("krankVortrag", KranktageVortrag),
					#endregion Urlaub + Krankheit
					new Parameter("aText", this.text ?? this.Text)
					);


				// A workforce entry is created only when none exists and PPSArbeitskraftAnlegen
				// asks for one; an existing entry is updated instead. Both branches query the
				// database through ArbeitskraftPPS.
				if (!ArbeitskraftPPS && PPSArbeitskraftAnlegen)
				{
					CreatePPSArbeitskraft();
				}
				else if (ArbeitskraftPPS)
				{
					UpdatePPSArbeitskraft();
				}

				// Runs inside the transaction, so a photo write failure also rolls back the row
				// update.
				SavePassbild();

				// A saved new employee gets a fresh work history object. This uses a constructor
				// overload different from the one in Laden.
				if (isnew)
				{
					// Übernehme den Arbeitshistorie des Mitarbeiters
					this.arbeitshistorie = new ArbeitshistorieListe(this);
				}
				dbConn.Commit();
				this.isnew = false;
				this.modified = false;
				// The running number is confirmed only after a successful commit, outside the
				// transaction.
				if (laufnummer != null)
				{
					laufnummer.Save();
				}
			}
			catch (FenvitoDuplicateEntryException)
			{
				// A duplicate entry, which per the message here means a reused employee or
				// applicant number, becomes a readable error after the rollback.
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Ein Mitarbeiter/Bewerber mit dieser Nummer existiert bereits."));
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				throw ex;
			}
		}

		/// <summary>
		/// Does nothing when the photo was never loaded, so saving without opening the photo keeps
		/// the stored blob. The check compares array references, so only assigning a new array
		/// causes a write.
		/// </summary>
		private void SavePassbild()
		{
			if (!bildGeladen) return;

			if (oldImageData != imageData)
			{
				this.oldImageData = imageData;
				dbConn.WriteBlob("pers_bild", "blobPassbild", "PersID", this.PersID, imageData);
			}
		}

		/// <summary>
		/// Urlaub und Krankheit
		/// </summary>
		public void SaveUrlaub()
		{
			// Writes only the previous-year remainder and the forfeited vacation, without a
			// transaction. Records without a positive PersID are skipped.
			if (this.PersID > 0)
			{
				dbConn.UpdateValues("personal", "PersID=" + this.PersID.ToString(),
					new Parameter("fpRestVJ", this.RestVJ),
					new Parameter("fpVerfallenerUrl", this.verfallenerUrl));
			}
		}

        /// <summary>
        /// Nur den Werkbereich aktualisieren
        /// </summary>
        public void SaveWerkbereich()
        {
            // Writes only BereichID. PersID must be positive.
            if (this.PersID > 0)
                dbConn.UpdateValues("personal", "PersID=" + this.PersID.ToString(),
                    new Parameter("BereichID", DB_Connection.NullsafeInt(this.bereichID)));
        }

		/// <summary>
		/// Löscht einen Datensatz in der schichtmodellhistoryset
		/// </summary>
		/// <param name="SchichtModellHistorySetID"></param>
		public void SchichtModellLoeschen(int SchichtModellHistorySetID)
		{
			// QueryEditmode locks and reloads the record, and throws if another user holds it. Its
			// boolean result is not checked.
			QueryEditmode();
			try
			{
				// Any failure of the delete, such as the row still being referenced, is turned
				// into the "still in use" message.
				dbConn.DeleteRow("schichtmodellhistoryset", "SchichtModellHistorySetID=" + SchichtModellHistorySetID);
				isnew = false;
				deleted = true;
			}
			catch
			{
				throw new ApplicationException(Sprachtools.Translate("Datensatz wird noch verwendet!"));
			}
		}

    /// <summary>
    ///  Gibt einen formatierten String zurück.
    /// </summary>
    /// <returns></returns>
		public override string ToString()
		{
			// Uses the full name, for example in lists and combo boxes.
			return this.VollName;
		}

		/// <summary>
		/// Keeps the workforce resource header in step with the employee: number "P" plus Nummer,
		/// name "Name, Vorname" and the matchcode. Any exception is caught and ignored, so Save
		/// goes on even if this update fails.
		/// </summary>
		private void UpdatePPSArbeitskraft()
		{
			try
			{
				bool blnUpdate = false;

				if (Bereich != null && Bereich.Werkbereich != null)
				{
					// Looks up the work area of this employee's resource headers with typID 4.
					var wbIDs = User.Current.Datenbankverbindung.getSingleColumn_Raw("SELECT rh.WerkbereichID FROM ressourcenheader rh JOIN arbeitskraft ak ON ak.ressourcenHeaderID=rh.ressourcenHeaderID JOIN personal pers ON pers.persID=ak.persID WHERE pers.persID=" + this.ID.ToString() + " AND rh.typID=4 ");
					// The user is asked only when exactly one header exists and its work area
					// differs from the employee's. Answering Yes adds the work area to the update.
					if (wbIDs != null && wbIDs.Count == 1 )
					{
						if ((int)wbIDs[0] != Bereich.Werkbereich.ID)
						{
							System.Windows.Forms.DialogResult answer = System.Windows.Forms.MessageBox.Show(WindowsControlLibrary.Base.FenvitoBaseForm4.MainWindow,
																		WindowsControlLibrary.Globalization.Sprachtools.Translate("Soll der Werkbereich für den Arbeitsplatz übernommen werden?"),WindowsControlLibrary.Globalization.Sprachtools.S_Hinweis,System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Question);
							if (answer == System.Windows.Forms.DialogResult.Yes)
							{
								blnUpdate = true;
							}
						}
					}
				}
				string sql = "";
				// Uses a multi-table UPDATE that joins the resource header, the workforce entry
				// and the personal row in one statement.
				sql = sql + "UPDATE ressourcenheader rh, arbeitskraft ak, personal pers ";
				sql = sql + "SET rh.aNummer='P" + Nummer.ToString() + "', ";
				sql = sql + "rh.aBezeichnung=?, ";
				sql = sql + "rh.aMatchCode=? ";
				if (blnUpdate)
				{
					sql = sql + ", rh.WerkbereichID = " + Bereich.Werkbereich.ID.ToString() + " ";
				}

				sql = sql + "WHERE ak.ressourcenHeaderID=rh.ressourcenHeaderID ";
				sql = sql + "AND pers.persID=ak.persID ";
				sql = sql + "AND pers.persID=" + this.ID.ToString() + " ";
				sql = sql + "AND rh.typID=4 ";

				WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(sql,
					new Parameter("aBezeichnung", this.Name + ", " + this.Vorname),
					new Parameter("aMatchCode", this.Matchcode));
			}
			catch (Exception) { }
		}
		#endregion 

		#region "Statische Methoden"
		/// <summary>
		/// erhält für einen Mitarbeiter die Zeiten, zu denen er mit Fehlzeiten abwesend ist
		/// </summary>
		/// <param name="PersonalID">ID des Mitarbeiters</param>
		/// <param name="Von">wenn beide Daten gleich sind und gleich 0, werden alle Abwesenheitszeiten ermittelt</param>
		/// <param name="Bis">wenn beide Daten gleich sind und gleich 0, werden alle Abwesenheitszeiten ermittelt</param>
		/// <returns>Liste aller Abwesenheiten</returns>
		public static List<AbwesenheitObj> AbwesenheitOhneFehlzeitenSortiert_AusDB(int PersonalID,DateTime Von, DateTime Bis )
		{
			// Returns vacation and sick periods for one employee. A date filter is added unless
			// both bounds are the default DateTime. The filter keeps periods that end on or after
			// Von and start on or before Bis. UNION removes duplicate rows, and unlike the list
			// overload this query has no ORDER BY.
			List<AbwesenheitObj> Liste = new List<AbwesenheitObj>();

			string strQA,strQK;
			if (Von != Bis || Von != new DateTime())
			{
				strQA = " AND datebis >=" + DbTools.DateTimeToDBValueApostr(Von) + " AND datevon <=" + DbTools.DateTimeToDBValueApostr(Bis) + " ";
			}
			else
			{
				strQA = " ";
			}
			if (Von != Bis || Von != new DateTime())
			{
				strQK = " AND datekrankbis >=" + DbTools.DateTimeToDBValueApostr(Von) + " AND datekrankvon <=" + DbTools.DateTimeToDBValueApostr(Bis) + " ";
			}
			else
			{
				strQK = " ";
			}
			
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
					"SELECT datevon AS von, datebis AS bis, " + ((int)AbwesenheitsTyp.Urlaub).ToString() + " AS typ FROM urlaub " +
					"WHERE persid = " + PersonalID.ToString() + strQA +
					"UNION SELECT datekrankvon AS von, datekrankbis AS bis, " + ((int)AbwesenheitsTyp.Krank).ToString() + " AS typ FROM krankmeldungen " +
					"WHERE persid = " + PersonalID.ToString() + strQK
				)
			)
			{
				while (rd.Read())
				{
					AbwesenheitObj obj = new AbwesenheitObj();
					// Entries from this query carry PersonalID 0. AbwesenheitLoad sets the ID only
					// on the fehlzeit entries it adds.
					obj.PersonalID = 0;
					obj.AbwesenheitVon = new FenvitoDate(rd.GetDateTime("von"));
					// A period without an end date counts as the start day only.
					if (rd.IsDBNull("bis"))
						obj.AbwesenheitBis = new FenvitoDate(rd.GetDateTime("von"));
					else
						obj.AbwesenheitBis = new FenvitoDate(rd.GetDateTime("bis"));
					obj.AbwesenheitArt = AbwesenheitsTyp.GetByID(rd.GetInt32("typ"));
					obj.AbwZeitBis = obj.AbwesenheitBis.Date;
					obj.AbwZeitVon = obj.AbwesenheitVon.Date;
					Liste.Add(obj);
				}
			}
			return Liste;
		}

		/// <summary>
        /// erhält für alle Mitarbeiter die Zeiten, zu denen sie mit Fehlzeiten abwesend sind
		/// </summary>
        /// <param name="PersonalIDs">ID des Mitarbeiters</param>
        /// <param name="Von">wenn beide Daten gleich sind und gleich 0, werden alle Abwesenheitszeiten ermittelt</param>
        /// <param name="Bis">wenn beide Daten gleich sind und gleich 0, werden alle Abwesenheitszeiten ermittelt</param>
		/// <returns>Liste aller Abwesenheiten</returns>
		public static Dictionary<int, List<AbwesenheitObj>> AbwesenheitOhneFehlzeitenSortiert_AusDB(List<int> PersonalIDs, DateTime Von, DateTime Bis)
		{
			Dictionary<int, List<AbwesenheitObj>> Liste = new Dictionary<int, List<AbwesenheitObj>>();
			// An empty ID list returns an empty dictionary before any SQL is built, since an empty
			// IN list would be invalid.
			if (PersonalIDs.Count == 0) return Liste;

			string strQA, strQK;
			if (Von != Bis || Von != new DateTime())
			{
				strQA = " AND datebis >=" + DbTools.DateTimeToDBValueApostr(Von) + " AND datevon <=" + DbTools.DateTimeToDBValueApostr(Bis) + " ";
			}
			else
			{
				strQA = " ";
			}
			if (Von != Bis || Von != new DateTime())
			{
				strQK = " AND datekrankbis >=" + DbTools.DateTimeToDBValueApostr(Von) + " AND datekrankvon <=" + DbTools.DateTimeToDBValueApostr(Bis) + " ";
			}
			else
			{
				strQK = " ";
			}

			
			// Builds "(id1,id2,…", and the closing parenthesis is added in the query. Each ID gets
			// a list up front, so employees without absences still have an empty entry, and
			// duplicate IDs share one key.
			string strIDs = "(" + PersonalIDs[0].ToString();
			Liste.Add(PersonalIDs[0], new List<AbwesenheitObj>());

			for (int i = 1; i < PersonalIDs.Count; i++)
			{
				strIDs += "," + PersonalIDs[i].ToString();
				if (Liste.ContainsKey(PersonalIDs[i]) == false)
					Liste.Add(PersonalIDs[i], new List<AbwesenheitObj>());
			}

			// ORDER BY von applies to the whole UNION, so each employee's list is filled in order
			// of start date.
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
					"SELECT persid, datevon AS von, datebis AS bis, " + ((int)AbwesenheitsTyp.Urlaub).ToString() + " AS typ FROM urlaub " +
					"WHERE persid IN " + strIDs + ") " + strQA +
					"UNION SELECT persid, datekrankvon AS von, datekrankbis AS bis, " + ((int)AbwesenheitsTyp.Krank).ToString() + " AS typ FROM krankmeldungen " +
					"WHERE persid IN " + strIDs + ") " + strQK + " ORDER BY von"
				)
				
			)
			{
				while (rd.Read())
				{
					AbwesenheitObj obj = new AbwesenheitObj();
					obj.PersonalID = 0;
					obj.AbwesenheitVon = new FenvitoDate(rd.GetDateTime("von"));
					obj.AbwesenheitBis = new FenvitoDate(rd.GetDateTime(rd.IsDBNull("bis") ? "von" : "bis"));
					obj.AbwesenheitArt = AbwesenheitsTyp.GetByID(rd.GetInt32("typ"));
					obj.AbwZeitBis = obj.AbwesenheitBis.Date;
					obj.AbwZeitVon = obj.AbwesenheitVon.Date;
					// Rows are grouped by persid into the lists prepared above.
					Liste[rd.GetInt32("PersID")].Add(obj);
				}
			}

			return Liste;
		}
		
		/// <summary>
		/// Mitarbeiter kennzeichnen die nicht mehr aktiv im Betrieb anwesend sind
		/// </summary>
		public static void AusgeschiedeneMitarbeiterAlsEntlassenKennzeichnen()
		{
			// Runs only when the personnel setup enables automatic release. It then marks as
			// inactive every employee whose exit date is before today's server date.
			if (PersonalEinrichtung.PersonalEinrichtung.GetPersonalEinrichtung().automatischentlassen)
				User.Current.Datenbankverbindung.nonquery(
					"UPDATE personal SET bMitarbeiternochaktiv=0 WHERE dateaustritt IS NOT NULL AND dateaustritt<" + DbTools.DateToDBValue(User.Current.Datenbankverbindung.GetDate())
					);
		}

		/// <summary>
		/// ermittelt alle gelöschten Mitarbeiter
		/// </summary>
		/// <param name="dbConn">Verbindung zur Datenbank</param>
		/// <param name="user">aktueller Benutzer</param>
		/// <returns>Liste der ausgeschiedenen Mitarbeiter</returns>
		public static List<Personal> AusgeschiedenenListe(DB_Connection dbConn, User user)
		{
			// Finds non-applicants who are still marked active although their exit date has
			// passed. Each one is then fully loaded through Personal(int), which uses its own
			// connection.
			IList Liste = dbConn.getSingleColumn_Raw("SELECT PersID FROM personal WHERE bBewerber=0 AND bMitarbeiternochaktiv=1 AND dateAustritt IS NOT NULL AND dateAustritt<?", new Parameter("dateAustritt", dbConn.GetDate()));
			List<Personal> ExLeiharbeiterListe = new List<Personal>();
			foreach (object item in Liste)
			{
				Personal l = new Personal((int)item);
				ExLeiharbeiterListe.Add(l);
			}
			return ExLeiharbeiterListe;
		}

		/// <summary>
		/// gibt den Status und die Start- und Endzeit der Abwesenheit für eine Leiharbeitskraft zum heutigen Tag zurück
		/// </summary>
		/// <param name="LeiharbeiterID">ID der Leiharbeitskraft</param>
		/// <returns></returns>
		public static PersonalStatus GetStatus(int LeiharbeiterID)
		{
			DateTime Von, Bis;
			return GetStatus(LeiharbeiterID, out Von, out Bis);
		}

		/// <summary>
		/// gibt den Status und die Start- und Endzeit der Abwesenheit für eine Leiharbeitskraft zum heutigen Tag zurück
		/// </summary>
		/// <param name="PersID">ID der Leiharbeitskraft</param>
		/// <returns></returns>
		public static PersonalStatus GetStatus(int PersID, out DateTime Von, out DateTime Bis)
		{
			// Priority is sick note, then absence, then vacation, checked for today's server date;
			// the first match returns with its period in Von and Bis. Only if none matches are
			// today's attendance rows examined.
			DateTime dt_Heute = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();


			TimeSpan ts_Jetzt = dt_Heute.TimeOfDay;

			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("select dateKrankVon, dateKrankBis from krankmeldungen where PersID=? and ? between dateKrankVon and dateKrankBis limit 1",
				new Parameter("persID", PersID),
				new Parameter("datum", dt_Heute.Date, OdbcType.Date)))
			{
				if (rd.Read())
				{
					Von = rd.GetDateTime("dateKrankVon");
					Bis = rd.GetDateTime("dateKrankBis");
					return PersonalStatus.Krank;
				}
			}


			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("select dateVon, dateBis from fehlzeit where PersID=? and ? between dateVon and dateBis limit 1",
				new Parameter("persID", PersID),
				new Parameter("datum", dt_Heute.Date, OdbcType.Date)))
			{
				if (rd.Read())
				{
					Von = rd.GetDateTime("dateVon");
					Bis = rd.GetDateTime("dateBis");
					return PersonalStatus.Fehlzeit;
				}
			}

			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("select dateVon,dateBis from urlaub where PersID=? and ? between dateVon and dateBis limit 1",
				new Parameter("persID", PersID),
				new Parameter("datum", dt_Heute.Date, OdbcType.Date)))
			{
				if (rd.Read())
				{
					Von = rd.GetDateTime("dateVon");
					Bis = rd.GetDateTime("dateBis");
					return PersonalStatus.Urlaub;
				}
			}

			// With no attendance rows the status stays NichtErfaßt, with Von set to MaxValue and
			// Bis set to MinValue.
			PersonalStatus s = PersonalStatus.NichtErfaßt;
			Von = DateTime.MaxValue;
			Bis = DateTime.MinValue;

			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("select bAusserHaus,timeBis,timeVon from anwesenheit where PersID=? and ? = dateDatum",
				new Parameter("persID", PersID),
				new Parameter("datum", dt_Heute.Date, OdbcType.Date)))
			{
				while (rd.Read())	//es können mehrere Rückgaben existieren wenn Verschiebungen passiert sind
				{
					if (s == PersonalStatus.Anwesend) break;	//Prioritäten: außer Haus, anwesend, anwesend (aber nicht von/bis setzen), abwesend

					Von = rd.GetDateTime("timeVon");
					Bis = rd.GetDateTime("timeBis");
					// Von and Bis are overwritten by each row read, so they end up from the last
					// row examined. For example, at 10:00 a row from 08:00 to 12:00 with
					// bAusserHaus gives AußerHaus, a row from 13:00 to 17:00 gives Abwesend, and
					// 08:00 to 12:00 without that flag gives Anwesend, which stops the loop at the
					// next row.
					if (rd.GetBoolean("bAusserHaus") && Von.TimeOfDay <= ts_Jetzt && Bis.TimeOfDay >= ts_Jetzt)
						s = PersonalStatus.AußerHaus;
					else if (Von.TimeOfDay > ts_Jetzt || Bis.TimeOfDay < ts_Jetzt)
						s = PersonalStatus.Abwesend;
					else if (Bis.TimeOfDay >= ts_Jetzt)
						s = PersonalStatus.Anwesend;
				}
			}
			return s;
		}

		/// <summary>
		/// gibt den Vollnamen des Mitarbeiters aus der Datenbank zurück
		/// </summary>
		/// <param name="PersID">ID des Mitarbeiters</param>
		/// <returns></returns>
		public static string GetVollname(int PersID)
		{
			try
			{
				// Joins first name and surname with a space and trims them, so a missing part
				// leaves no leading or trailing space. Any exception returns an empty string.
				return User.Current.Datenbankverbindung.gettext("SELECT TRIM(CONCAT(aVName,' ',aName)) FROM personal WHERE PersID=" + PersID);
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// Loads with IsPPS true, so cached objects lack the name lookups that Laden skips. The
		/// object is stored only while caching is enabled; otherwise every call loads a new
		/// instance.
		/// </summary>
		public static Personal LoadCached(int persID)
		{
			if (ht_cache != null && ht_cache.ContainsKey(persID))
			{
				return ht_cache[persID];
			}
			Personal p = new Personal(persID, true);
			if (ht_cache != null && !ht_cache.ContainsKey(persID))
				ht_cache.Add(persID, p);
			return p;
		}

		/// <summary>
		/// Mitarbeiter-Objekt von der Datenbank öffnen
		/// </summary>
		/// <param name="Nummer"></param>
		public static Personal PersonalLaden(int Nummer)
		{
			// Looks the employee up by personnel number. When there is no match, Personal(-1) is
			// constructed, and Laden throws ApplicationException unless a row with PersID -1
			// exists.
			object persID = User.Current.Datenbankverbindung.getScalar("SELECT PersID FROM personal WHERE Nummer=" + Nummer);
			if (persID == null)
				return new Personal(-1);
			else
				return new Personal(Convert.ToInt32(persID));
		}
		#endregion
	}
}
