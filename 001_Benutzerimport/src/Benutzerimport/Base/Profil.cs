using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using Benutzerimport.Log;
using System;
using System.Collections;
using Schema = Fenvito.Dal.Schema;

namespace Benutzerimport.Base
{
	/// <summary>
	/// The Profile that defines one import - process. Contains <see cref="Profil.Skripte">Scripts</see>, main parameters for running the process and methods for creating a log file. 
	/// Also loads and adjusts the profile from the database.
	/// </summary>
	/// <seealso cref="Profil.Modus"/>
	/// <seealso cref="Base.ImportSkript"/>
	public class Profil : ZephirLockableDatenklasse
	{
		private ImportSkript aktskript;
		private int fehler;
		private int erfolgreich;
		private int fehlercode;
		private int id;
		private string logpfad = "";
		
		private string beschreibung = "";

		private LogFile logfile;
		private LogEintrag eintrag;
		private bool profilAusProfilDatei;
		public ImportModus Modus;
		
		private string fehlermeldung = "";

		/// <summary>
		/// Stores, if this profile is from the profiledatei or not. (used only during its creation). 
		/// They will be deleted after use, to keep the database as small as possible.
		/// </summary>
		public bool ProfilAusProfildatei
		{
			get{return profilAusProfilDatei;}
			set{profilAusProfilDatei = value;}
		}

		/// <summary>
		/// The user given description.
		/// </summary>
		public string Beschreibung
		{
			get{return this.beschreibung;}
			set{beschreibung = value;}
		}

		/// <summary>
		/// Returns the log entry, that represents this run.
		/// </summary>
		/// <seealso cref="Benutzerimport.Log.LogEintrag"/>
		public Benutzerimport.Log.LogEintrag AktuellerLogEintrag
		{
			get{return this.eintrag;}
		}
		/// <summary>
		/// Returns or sets the path to the log file.
		/// </summary>
		public string LogPfad
		{
			get{return this.logpfad;}
			set{logpfad = value;}
		}

		/// <summary>
		/// Returns the profiles id in the database.
		/// </summary>
		public int ProfilID
		{
			get{return this.id;}
		}

		/// <summary>
		/// Returns or sets the amount of errors that occured while running this profile.
		/// </summary>
		public int AnzahlFehler
		{
			get{return this.fehler;}
			set{fehler= value;}
		}

		/// <summary>
		/// Returns or sets the amount of successfull rows run while running this profile.
		/// </summary>
		public int AnzahlErfolgreich
		{
			get{return this.erfolgreich;}
			set{erfolgreich = value;}
		}

		/// <summary>
		/// Returns the error code (used only if errors occured).
		/// </summary>
		public int GetFehlerCode {
			get {
				return fehlercode;
			}
		}
		
		/// <summary>
		/// Returns the error message (used only if errors occured).
		/// </summary>
		public string GetFehlerMeldung {
			get {
				return fehlermeldung;
			}
		}
		
		/// <summary>
		/// Returns or sets the profiles name.
		/// </summary>
		public string Name
		{
			get{return name;}
			set{name = value;}
		}

		private ZephirDate erstellt = System.DateTime.MinValue;
		/// <summary>
		/// Returns or sets the profiles date of creation.
		/// </summary>		
		public ZephirDate Erstellungsdatum
		{
			get{return erstellt;}
			set{erstellt = value;}
		}

		private string name = "";
		private ArrayList skripte = new ArrayList();
		/// <summary>
		/// Returns all <see cref="ImportSkript">scripts</see> running in this profile.
		/// </summary>
		/// <seealso cref="ImportSkript"/>
		/// <seealso cref="Benutzerimport.Base.ImportSkript"/>
		public ArrayList Skripte
		{
			get{
				if(skripte == null){
					LoadSkripte();
				}
				return skripte;
			}
		}

		/// <summary>
		/// Resets the fortschrittsanzeige.
		/// </summary>
		public void FortschrittReset()
		{
			fehler = 0;
			erfolgreich = 0;
		}
		/// <summary>
		/// Stores the current selected script.
		/// </summary>
		public ImportSkript AktuellesSkript
		{
			get{return aktskript;}
			set{aktskript = value;}
		}
		
		/// <summary>
		/// Returns the amount of running scripts.
		/// </summary>
		public int AnzahlImportSkripte
		{
			// Reads the field directly, so unlike Skripte it never triggers a load.
			get{return skripte.Count;}
		}	

		/// <summary>
		/// Initializes a new instance of the <see cref="Profil"/> class.
		/// </summary>
		public Profil(){

		}
		/// <summary>
		/// Initializes a new instance of the <see cref="Profil"/> class.
		/// </summary>
		/// <param name="id">The profile id in the database.</param>
		/// <param name="modus">The <see cref="Profil.Modus">execution modus</see>.</param>
		public Profil(int id, ImportModus modus):base(id)
		{
			Modus = modus;
			this.id = id;
			// A failed script load does not throw out of the constructor. The message and code 1
			// are kept instead, so callers must read GetFehlerCode to see that Skripte may be
			// incomplete.
			try{
				LoadSkripte();
			}
			catch(Exception e)
			{
				fehlermeldung = e.Message;
				fehlercode = 1;
			}
		}
		/// <summary>
		/// <para>Initializes a new instance of the <see cref="Profil"/> class. This constructor is used to make a copy of an existing <see cref="Profil"/>.</para>
		/// </summary>
		/// <param name="copy">The <see cref="Profil"/> that is copied.</param>
		public Profil(Profil copy)
		{
			this.name = copy.Name;
			// A copy takes today's date as its creation date instead of the source's date, and it
			// does not copy the ProfilAusProfildatei flag.
			this.erstellt = new ZephirDate(System.DateTime.Now.Date);
			this.beschreibung = copy.Beschreibung;

			// The copy is saved before its scripts are built, because each copied script needs
			// this.ID as its owning profile id, and that id exists only after the save.
			base.Save();
			base.LeaveEditmode();
			ImportSkript skript;
			for(int n=0; n<copy.Skripte.Count;n++)
			{
				// Each copied script saves itself and its field mappings inside its own
				// constructor. It is not added to this profile's Skripte list.
				skript = new ImportSkript((ImportSkript)copy.Skripte[n], this.ID);
				skript.LeaveEditmode();
			}

		}
		/// <summary>
		/// Deletes all profiles, that were read from a profilefile.
		/// </summary>
		public static void ProfileAusProfildateienAusDBLöschen()
		{
			Profil profil = null;
			System.Collections.IList profilids = null;
			DB_Connection dbcon = User.Current.Datenbankverbindung;
			// Each id goes through the full constructor and Löschen, so the scripts and their
			// field mappings are deleted along with each profile row; a profile whose scripts
			// could not be loaded is kept. Mode 0 is passed to the constructor.
			profilids = dbcon.getSingleColumn_Raw("Select PROFILID from profile where bAusProfildatei = 1");
			foreach(object id in profilids)
			{
				// The column value is parsed through its string form, so any numeric column type
				// the provider returns is accepted.
				profil = new Profil(int.Parse(id.ToString()), 0);
				if (profil.GetFehlerCode == 0)
					profil.Löschen();
			}
		}

		protected override void CreateEntityParameter(WindowsControlLibrary.Base.Helper.EntityParams parms)
		{
			parms.Tabelle = Schema.Tables.Profile;
			parms.EntityBezeichnung = "Profil";
			parms.EntityGeschlecht = WindowsControlLibrary.Base.Helper.Geschlecht.Maskulin;
		}

		protected override Parameter[] GetSaveFields()
		{
			Parameter[] parms;
			// If building the parameters throws, the error is recorded and null is returned to the
			// base save instead of an exception.
			try {
				parms = new Parameter[]	{new Parameter(Schema.Tables.Profile.aName, name),
				new Parameter(Schema.Tables.Profile.dateDatum, this.erstellt), new Parameter(Schema.Tables.Profile.aBeschreibung, this.beschreibung), new Parameter(Schema.Tables.Profile.aBearbeiter, User.Current.Username),new Parameter(Schema.Tables.Profile.bAusProfildatei, profilAusProfilDatei)};
			} catch (System.Exception ex) {
				fehlermeldung = ex.Message;
				fehlercode = 1;
				parms = null;
			}
			return parms;
		}

		/// <summary>
		/// Loads the <see cref="Profil"/> from the database.
		/// </summary>
		/// <param name="rd">The reader.</param>
		protected override void LoadFields(IDataReaderEx rd)
		{
			// A read failure leaves the fields read so far in place and records error code 1, so a
			// profile can be partly loaded.
			try {
				this.name = rd.GetString(Schema.Tables.Profile.aName.ColumnName);
				// Only the date part of the stored value is kept, so any time of day is dropped on
				// load.
				this.erstellt = rd.GetZephirDate(Schema.Tables.Profile.dateDatum.ColumnName)?.Date ?? System.DateTime.MinValue;
				this.beschreibung = rd.GetString(Schema.Tables.Profile.aBeschreibung.ColumnName);
				profilAusProfilDatei = rd.GetBoolean(Schema.Tables.Profile.bAusProfildatei.ColumnName);
			} catch (System.Exception ex) {
				fehlermeldung = ex.Message;
				fehlercode = 1;
			}
		}


		/// <summary>
		/// <para>Creates a new log entry. </para>
		/// </summary>
		public void LogEintragAnlegen()
		{
			// The log file is created once per open log and is reused by later entries until
			// LogSchließen clears it. Its path is derived from the profile name.
			if(this.logfile == null)
			{
				logfile = new LogFile();
				this.LogPfad = logfile.NeuesLogFile(name);
			}
			this.eintrag = new LogEintrag();
			eintrag.Mandant = User.Current.Mandant.Datenbank;
			// The start time is stored as text in the current culture's format.
			eintrag.Startzeit = System.DateTime.Now.ToString();
		}
		/// <summary>
		/// <para>Adds the current log entry to the log file.</para>
		/// </summary>
		public void LogEintragHinzu()
		{
			// The counters are copied when the entry is added, so call this after the run and
			// before FortschrittReset.
			eintrag.Fehler = fehler;
			eintrag.Erfolgreich = erfolgreich;
			eintrag.Transferdatei = aktskript.TransferdateiPfad;
			eintrag.Importtyp = aktskript.Importtyp.ToString(); 
			logfile.LogEinträge.Add(eintrag);
		}
		
		/// <summary>
		/// <para>Writes the log file.</para>
		/// </summary>
		public void LogSchreiben()
		{
			logfile.LogSchreiben();
		}

		/// <summary>
		/// <para>Closes the logfile. </para>
		/// </summary>
		public void LogSchließen()
		{
			if(logfile != null)
			{
				logfile.Schließen();
			}
			// Clearing the field makes the next LogEintragAnlegen start a new log file.
			logfile = null;
		}


		/// <summary>
		/// <para>Saves the profile to the database. </para>
		/// </summary>
		public void Speichern()
		{
			base.Save();
		}


		/// <summary>
		/// <para>Loads a script from the database and makes it the current script. </para>
		/// <para>The given id is the id of the script in the dataase. </para>
		/// </summary>
		/// <param name="id">The id of the script in the database.</param>
		public void AktuellesSkriptNeuLadenDB(int id)
		{
			ImportSkript skript = new ImportSkript(id);
			this.aktskript = skript;
		}

		
		
		/// <summary>
		/// <para>Loads and adds the scripts, that are specified for this profile. </para>
		/// </summary>
		private void LoadSkripte()
		{
			string selectbedingung = "";
			// The mode narrows which scripts load: Velvavels keeps script types 27 and 24,
			// Weiterberechnung keeps 28, and any other mode loads every script of the profile.
			if(Modus == ImportModus.Velvavels)
			{
					selectbedingung = " AND (aart = '27' OR aart = '24')";
			}
			else if(Modus == ImportModus.Weiterberechnung)
			{
				selectbedingung = " AND aart = '28'";
			}
			// The profile id is concatenated into the SQL text, so this query depends on id
			// already being set. The constructor assigns it before calling this method.
			IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT "+Schema.Tables.Skripte.SkriptID+" FROM "+Schema.Tables.Skripte.TableName+
				" WHERE "+Schema.Tables.Skripte.ProfilID.ColumnName+"="+id +selectbedingung);
			using(rd)
			{
				while(rd.Read())
				{
					ImportSkript skript = new ImportSkript(rd.GetInt32(Schema.Tables.Skripte.SkriptID.ColumnName));
					skript.ProfilID = id;
					// Scripts are appended in reader order and never cleared first, so each call
					// adds to whatever the list already holds.
					skripte.Add(skript);
				}
			}
		}
		
		/// <summary>
		/// Loads a specific script from the database.
		/// </summary>
		/// <param name="id">The database id of the script.</param>
		public void EinzelSkriptLaden(int id)
		{
			aktskript = new ImportSkript(id);
			// Uses the base entity ID, while LoadSkripte uses the private id field. Both are the
			// same only when the constructor that takes an id was used.
			aktskript.ProfilID = this.ID;
		}

		/// <summary>
		/// Returns the <see cref="ImportSkript"/>at the given index.
		/// </summary>
		/// <param name="id">The position in the <see cref="Profil.Skripte"/> list.</param>
		/// <returns>Resulttype.</returns>
		public int EinzelSkriptLaden_(int id)
		{
			// The index is a position in Skripte, not a database id. An out-of-range value throws
			// from ArrayList. The return value is always 0.
			aktskript = (ImportSkript)this.Skripte[id];
			return 0;
		}

		/// <summary>
		/// Creates a new empti <see cref="ImportSkript"/>.
		/// </summary>
		public void NeuesSkript()
		{
			ImportSkript neu = new ImportSkript();
			// A new script gets the profile id but is not saved here, so it stays in the list
			// without a database row until it is saved.
			neu.ProfilID = this.ID;
			skripte.Add(neu);
			this.aktskript = neu;
		}

		/// <summary>
		/// Removes and deletes a <see cref="ImportSkript"/> from the database and this profile.
		/// </summary>
		/// <param name="löschen">The script to delete.</param>
		public void SkriptLöschen(ImportSkript löschen)
		{
			if(löschen != null)
			{
				// The loop runs backwards so that RemoveAt does not shift entries that have not
				// been visited yet. Matching is by database ID, not by reference.
				for(int i= this.skripte.Count -1; i >=0 ; i--)
				{
					if(((ImportSkript)skripte[i]).ID == löschen.ID)
					{
						((ImportSkript)skripte[i]).Löschen();
						((ImportSkript)skripte[i]).Importtyp = (ImportTyp)Convert.ToInt32("-1");
						skripte.RemoveAt(i);
						break;
					}
				}
				löschen.Löschen();

				// The type is set to -1 after deletion, a value outside the named ImportTyp
				// members.
				löschen.Importtyp = (ImportTyp)Convert.ToInt32("-1");
				// The current selection is always cleared, even when the deleted script was not
				// the current one.
				aktskript = null;
			}
		}

		/// <summary>
		/// Deletes the profile and all its scripts from the database..
		/// </summary>
		public void Löschen()
		{
			// Scripts are deleted before the profile row, so no script row is left pointing at a
			// deleted profile.
			for(int i= 0; i < skripte.Count; i++)
			{
				ImportSkript i1 = (ImportSkript)skripte[i];
				i1.Löschen();
			}
			
			base.Delete();
		}
	}

}
