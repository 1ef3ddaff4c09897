/*
 * Represents one task row of the Aufgaben table and keeps a change history for it: most setters
 * pass the old and new value to History.OnUpdateValue before assigning, while LoadFields turns
 * History off so that loading is not logged. The parameterless constructor reserves a new running
 * number and makes the current user the client. GetSaveFields maps the fields back to columns.
 * SaveAdditionalData writes back the running number, moves the task's resources to its current
 * project and saves the history. Attachments, resources and booked hours are read on first access
 * and then cached. HauptaufgabenID links a task under a parent task, one level deep only.
 */
using System;
using System.Data;
using System.Text;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using PersonalModul;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Berichtsgenerator;
using WindowsControlLibrary.Dal;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Änderungsverfolgung;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using static WindowsControlLibrary.Globalization.Sprachtools;

namespace ProjektModul.Aufgaben
{
    public class Aufgabe : ZephirLockableDatenklasse, IAufgabe
    {
		/// <summary>
		/// Created on first use of the History property and shared by every setter, so all changes
		/// to one instance end up in the same history.
		/// </summary>
		private AufgabenHistory history;

		private Kategorie kategorie;
		private AufgabenAnhangCollection anhänge;
		private User auftraggeber;
		private Personal bearbeiter;
		private Projekt projekt;
		private PersonalModul.Projektstunden.RessourcenCollection ressourcen;
		private PersonalModul.Projektstunden.ProjektstundenCollection stunden;

		private ZephirDate abschluss;
		private ZephirDate abschlussFrühester;
		private ZephirDate abschlussGewünscht;
		private ZephirDate abschlussSpätester;
		private ZephirDate bestätigt;

		private ZephirDate start;
		private ZephirDate startFrühester;
		private ZephirDate startGewünscht;
		private ZephirDate startSpätester;
		/// <summary>
		/// Not read in LoadFields, not written in GetSaveFields and not logged, so this flag lives
		/// only in memory.
		/// </summary>
		private bool aufgabeNeuErstellt = false;
		private decimal stundenSoll = 0;

		private AufgabenStatus aufgabenstatus = AufgabenStatus.Neu;
		private AufgabenPriorität aufgabenpriorität = AufgabenPriorität.Normal;
		private int aufgabennummer = 0;
		private readonly Fenvito.Dal.Schema.AufgabenTable table = Fenvito.Dal.Schema.Tables.Aufgaben;
		/// <summary>
		/// Every instance asks the database for its current time here. For a loaded task,
		/// LoadFields then overwrites the value with the stored one.
		/// </summary>
		private ZephirDate angelegtAm = (ZephirDate)User.Current.Datenbankverbindung.GetDateTime();
		private string beschreibung = "";
		private string bezeichnung = "";
		private int fortschritt = 0;
		/// <summary>
		/// A value of 0 means no parent. LoadFields and SaveAdditionalData replace 0 with the
		/// task's own ID, so pointing to itself also marks a top-level task.
		/// </summary>
		private int hauptaufgabe = 0;

		public Aufgabe()
		{
			// The creation entry is logged first, and the property assignments below then also
			// pass through History.
			History.LogCreation();
			this.Bearbeiter = null;
			Auftraggeber = User.Current;
			// The running number comes back as a string, and int.Parse throws if it is not
			// numeric. DeleteImpl releases the number again with LöscheNummer.
			aufgabennummer = int.Parse( Laufnummer.GetLaufendeNummer( "Aufgabennummer", Tables.Aufgaben, Tables.Aufgaben.AufgabenNummer ) );
			kategorie = new Kategorie( User.Current, (int)KategorienTyp.AufgabenKategorien );
		}

		/// <summary>
		/// Calls only the base constructor. No running number is drawn, no creation is logged and
		/// no default category is built, unlike the parameterless constructor.
		/// </summary>
		public Aufgabe( int ID )
			: base( ID )
		{ }

		public AufgabenAnhangCollection Anhänge
		{
			get
			{
				// Read from the database once and cached. Rows added elsewhere later are not seen
				// by this instance.
				if ( anhänge is null )
				{
					anhänge = new AufgabenAnhangCollection( AufgabenAnhang.GetAnhängeFürAufgabe( this ) );
				}

				return anhänge;
			}
		}

		public Kategorie Kategorie
		{
			get
			{
				return kategorie;
			}
			set
			{
				// Category and client reject null, while Bearbeiter and Projekt accept it.
				if ( value is null )
				{
					throw new ArgumentNullException( Translate( "Kategorie" ) );
				}

				History.OnUpdateValue( Translate( "Kategorie" ), kategorie, value );
				kategorie = value;
			}
		}

		public WindowsControlLibrary.Änderungsverfolgung.History History
		{
			get
			{
				if ( history is null )
				{
					history = new AufgabenHistory( this );
				}

				return history;
			}
		}

		public AufgabenStatus Aufgabenstatus
		{
			get
			{
				return aufgabenstatus;
			}
			set
			{
				History.OnUpdateValue( Translate( "Status" ), aufgabenstatus, value );
				aufgabenstatus = value;
			}
		}

		public AufgabenPriorität Aufgabenpriorität
		{
			get
			{
				return aufgabenpriorität;
			}

			set
			{
				History.OnUpdateValue( Translate( "Priorität" ), aufgabenpriorität, value );
				aufgabenpriorität = value;
			}
		}

		public User Auftraggeber
		{
			get
			{
				return auftraggeber;
			}
			set
			{
				if ( value is null )
				{
					throw new ArgumentNullException( Translate( "Auftraggeber" ) );
				}

				History.OnUpdateValue( Translate( "Auftraggeber" ), auftraggeber, value );
				auftraggeber = value;
			}
		}

		public Personal Bearbeiter
		{
			get
			{
				return bearbeiter;
			}
			set
			{
				History.OnUpdateValue( Translate( "Bearbeiter" ), bearbeiter, value );
				bearbeiter = value;
			}
		}

		public PersonalModul.Projektstunden.RessourcenCollection Ressourcen
		{
			get
			{
				if ( ressourcen is null )
				{
					// Looked up by the current ID and then kept. SaveAdditionalData walks this
					// list to move resources to a changed project.
					ressourcen = PersonalModul.Projektstunden.RessourcenListen.GetAufgabenRessourcenListe( ID );
				}

				return ressourcen;

			}
		}

		public PersonalModul.Projektstunden.ProjektstundenCollection Stunden
		{
			get
			{
				if ( stunden is null )
				{
					stunden = PersonalModul.Projektstunden.ProjektStundenListen.GetAufgabenStundenListe( ID );
				}

				return stunden;
			}
		}

		public Projekt Projekt
		{
			get
			{
				return projekt;
			}
			set
			{
				History.OnUpdateValue( Translate( "Projekt" ), projekt, value );
				projekt = value;
			}
		}

		public ZephirDate Abschluss
		{
			get
			{
				return abschluss;
			}
			set
			{
				History.OnUpdateValue( Translate( "Abschluss" ), abschluss, value );
				abschluss = value;
			}
		}

		public ZephirDate AbschlussFrühester
		{
			get
			{
				return abschlussFrühester;
			}
			set
			{
				History.OnUpdateValue( Translate( "Frühester Abschluss" ), abschlussFrühester, value );
				abschlussFrühester = value;
			}
		}

		public ZephirDate AbschlussGewünscht
		{
			get
			{
				return abschlussGewünscht;
			}
			set
			{
				History.OnUpdateValue( Translate( "gewünschter Abschluss" ), abschlussGewünscht, value );
				abschlussGewünscht = value;
			}
		}

		public ZephirDate AbschlussSpätester
		{
			get
			{
				return abschlussSpätester;
			}
			set
			{
				History.OnUpdateValue( Translate( "Spätester Abschluss" ), abschlussSpätester, value );
				abschlussSpätester = value;
			}
		}

		public ZephirDate AngelegtAm
		{
			get
			{
				return angelegtAm;
			}
			set
			{
				History.OnUpdateValue( Translate( "Angelegt am" ), angelegtAm, value );
				angelegtAm = value;
			}
		}

		public ZephirDate Bestätigt
		{
			get
			{
				return bestätigt;
			}
			set
			{
				History.OnUpdateValue( Translate( "Bestätigt" ), bestätigt, value );
				bestätigt = value;
			}
		}

		public ZephirDate Start
		{
			get
			{
				return start;
			}
			set
			{
				History.OnUpdateValue( Translate( "Start" ), start, value );
				start = value;
			}
		}

		public ZephirDate StartFrühester
		{
			get
			{
				return startFrühester;
			}
			set
			{
				History.OnUpdateValue( Translate( "Frühester Start" ), startFrühester, value );
				startFrühester = value;
			}
		}

		public ZephirDate StartGewünscht
		{
			get
			{
				return startGewünscht;
			}
			set
			{
				History.OnUpdateValue( Translate( "gewünschter Start" ), startGewünscht, value );
				startGewünscht = value;
			}
		}

		public ZephirDate StartSpätester
		{
			get
			{
				return startSpätester;
			}
			set
			{
				History.OnUpdateValue( Translate( "Spätester Start" ), startSpätester, value );
				startSpätester = value;
			}
		}

		public bool AufgabeNeuErstellt
		{
			get
			{
				return aufgabeNeuErstellt;
			}
			set
			{
				aufgabeNeuErstellt = value;
			}
		}

		public decimal StundenSoll
		{
			get
			{
				return stundenSoll;
			}
			set
			{
				History.OnUpdateValue( Translate( "Sollstunden" ), stundenSoll, value );
				stundenSoll = value;
			}
		}

		public int Fortschritt
		{
			get
			{
				return fortschritt;
			}
			set
			{
				History.OnUpdateValue( Translate( "Fortschritt" ), fortschritt, value );
				fortschritt = value;
			}
		}

		public int HauptaufgabenID
		{
			get
			{
				return hauptaufgabe;
			}
			set
			{
				// Checked before the comparison, so 0 (no parent) can never be set through this
				// property, even though the field uses 0 internally.
				if ( !value.IsValidID() )
				{
					throw new System.ArgumentException( Translate( "Hauptaufgabe muss gültige ID sein" ) );
				}

				// Setting the current value again does no checks and writes no history entry.
				if ( hauptaufgabe != value )
				{
					// This local variable hides the field of the same name. Inside this block,
					// hauptaufgabe is the loaded parent task and this.hauptaufgabe is the field.
					// The parent may itself have no parent (0) or point to itself. Example:
					// linking task 7 to 5 fails if task 5 has HauptaufgabenID 3, and succeeds if
					// it has 5.
					Aufgabe hauptaufgabe = new Aufgabe( value );
					//Aufgabe mit sich selbst dürfen verlinkt sein,
					//jedoch keine andere Aufgabe die selbst schon einer Aufgabe zugeordnet wurde diesem Feld zugewiesen werden.
					if ( value != this.ID && hauptaufgabe.HauptaufgabenID != 0 && hauptaufgabe.HauptaufgabenID != hauptaufgabe.ID )
					{
						throw new ZephirIllegalOperationException( Translate( "Die zugewiesene Aufgabe darf selbst keine übergeordnete Aufgabe besitzen." ) );
					}

					//überprüfe ob der Aufgabe noch andere Aufgaben mitgegeben sind:
					SelectQuery qu = new SelectQuery();
					// Counts the rows that name this task as their parent without being the task
					// itself, i.e. its subtasks. A task that already has subtasks cannot become a
					// child, which keeps the hierarchy at one level.
					qu.Select( qu.Functions.Count() );
					qu.From( this.table );
					qu.Where( this.table.HauptAufgabenID != this.table.AufgabenID & this.table.HauptAufgabenID == this.ID );

					// The count comes back as text. Both null and "0" let the assignment go ahead.
					string anzahl = Db.gettext( qu.QueryString );
					if ( anzahl is not null && anzahl != "0" )
					{
						throw new ZephirIllegalOperationException( Translate( "Dieser Aufgabe sind bereits andere Aufgaben zugeordnet." ) );
					}

					// The history stores the parent's task number, not its ID, through LogUpdate
					// instead of OnUpdateValue.
					History.LogUpdate( Translate( "Zugeordnet zu" ), hauptaufgabe.Nummer );
					this.hauptaufgabe = value;
				}
			}
		}

		public int Nummer
		{
			get
			{
				return aufgabennummer;
			}
			set
			{
				History.OnUpdateValue( Translate( "Nummer" ), aufgabennummer, value );
				aufgabennummer = value;
			}
		}

		public string Beschreibung
		{
			get
			{
				return beschreibung;
			}
			set
			{
				History.OnUpdateValue( Translate( "Beschreibung" ), beschreibung, value );
				beschreibung = value;
			}
		}

		public string Bezeichnung
		{
			get
			{
				return bezeichnung;
			}
			set
			{
				History.OnUpdateValue( Translate( "Bezeichnung" ), bezeichnung, value );
				bezeichnung = value;
			}
		}

		/// <summary>
		/// Speichert die Aufgabe und fügt einen Hinweis hinzu, warum die Aufgabe abgelehnt wurde
		/// </summary>
		/// <param name="Reason"></param>
		public void Ablehnen( string Reason )
		{
			// The reason is recorded only as a history change from "" to Reason. It has no column
			// of its own, and Save then persists it together with any other pending changes.
			this.History.OnUpdateValue( Translate( "Ablehnungsgrund" ), "", Reason );
			Save();
		}

		/// <summary>
		/// Lets other classes in the same assembly run the protected checks without saving.
		/// </summary>
		internal void CallValidateBeforeSave()
		{
			ValidateBeforeSave();
		}

		protected override void CreateEntityParameter( WindowsControlLibrary.Base.Helper.EntityParams Parms )
		{
			Parms.Tabelle = Tables.Aufgaben;
			Parms.EntityBezeichnung = "Aufgabe";
			Parms.EntityGeschlecht = WindowsControlLibrary.Base.Helper.Geschlecht.Femininum;
		}

		protected override void DeleteImpl()
		{
			base.DeleteImpl();
			// Runs after the base delete, giving the task number back to the counter.
			Laufnummer.LöscheNummer( "Aufgabennummer", aufgabennummer );
			this.history.Delete();
		}

		protected override Parameter[] GetSaveFields()
		{
			Parameter bearbeiter;
			// Matches ValidateBeforeSave, which also skips the Bearbeiter check for new tasks, so
			// a new task can be saved with Bearbeiter null.
			if ( IsNew ) //Bearbeiter beim Erstelen immer auf DAU setzen, da bei Aufträge benötigt.
			{
				bearbeiter = new Parameter( table.BearbeiterID, 1 );
			}
			else
			{
				bearbeiter = new Parameter( table.BearbeiterID, this.Bearbeiter );
			}
			return new Parameter[] {
				new(table.AufgabenNummer, aufgabennummer),
				new(table.HauptAufgabenID, this.hauptaufgabe.NullSafeID()),
				new(table.ProjektID, projekt),
				new(table.aBezeichnung, bezeichnung),
				new(table.AuftraggeberID, this.Auftraggeber),
				bearbeiter,
				new(table.ePrioritaet, aufgabenpriorität),
				new(table.eStatus, aufgabenstatus),
				new(table.Fortschritt, fortschritt),
				new(table.aBeschreibung, beschreibung),
				new(table.dateStartGewuenscht, startGewünscht),
				new(table.dateAbschlussGewuenscht, abschlussGewünscht),
				new(table.dateStartFruehester, startFrühester),
				new(table.dateAbschlussFruehester, abschlussFrühester),
				new(table.dateStartSpaetester, startSpätester),
				new(table.dateAbschlussSpaetester, abschlussSpätester),
				new(table.fpStundenSoll, this.StundenSoll),
				new(table.dateStart, start),
				new(table.dateAbschluss, abschluss),
				new(table.dateAngelegtAm, angelegtAm),
				new(table.KategorienID,this.Kategorie),
				new(table.dateBestaetigt, this.Bestätigt),
			};
		}

		protected override void LoadFields( IDataReaderEx RD )
		{
			// Turned off so that the property setters used below (Auftraggeber, Bearbeiter,
			// Kategorie) do not log the load as changes. It is turned back on after the last
			// column.
			this.History.Enabled = false;
			aufgabennummer = RD.GetInt32( table.AufgabenNummer.ColumnName );
			hauptaufgabe = RD.GetNullsafeInt( table.HauptAufgabenID.ColumnName );
			// A null column reads as 0 and becomes the task's own ID, the same top-level marker
			// that SaveAdditionalData sets.
			if ( hauptaufgabe == 0 )
			{
				hauptaufgabe = ID; //Abwärtskompatibilität: ID der Aufgbe wird als Hauptid gespeichert
			}
			bezeichnung = RD.GetString( table.aBezeichnung.ColumnName );
			aufgabenstatus = AufgabenStatus.GetByID( RD.GetInt32( table.eStatus.ColumnName ) );
			aufgabenpriorität = AufgabenPriorität.GetByID( RD.GetInt32( table.ePrioritaet.ColumnName ) );
			fortschritt = RD.GetInt32( table.Fortschritt.ColumnName );
			// If the column holds no valid ID, the client stays unset, and ValidateBeforeSave will
			// then reject a save.
			int i = RD.GetNullsafeInt( table.AuftraggeberID.ColumnName );
			if ( i.IsValidID() )
			{
				this.Auftraggeber = new User( User.Current, i );
			}
			// Unlike Projekt, this has no validity check. A Personal object is always built from
			// the stored ID.
			this.Bearbeiter = new Personal( RD.GetInt32( table.BearbeiterID.ColumnName ) );
			int prjID = RD.GetNullsafeInt( table.ProjektID.ColumnName );
			if ( prjID.IsValidID() )
			{
				this.projekt = new Projekt( prjID );
			}
			// Assigned through the property, so its null check applies, while History is still
			// off.
			this.Kategorie = new Kategorie( User.Current, RD.GetInt32( table.KategorienID.ColumnName ) );
			start = RD.GetZephirDate( table.dateStart.ColumnName );
			abschluss = RD.GetZephirDate( table.dateAbschluss.ColumnName );
			startGewünscht = RD.GetZephirDate( table.dateStartGewuenscht.ColumnName );
			abschlussGewünscht = RD.GetZephirDate( table.dateAbschlussGewuenscht.ColumnName );
			startFrühester = RD.GetZephirDate( table.dateStartFruehester.ColumnName );
			abschlussFrühester = RD.GetZephirDate( table.dateAbschlussFruehester.ColumnName );
			startSpätester = RD.GetZephirDate( table.dateStartSpaetester.ColumnName );
			abschlussSpätester = RD.GetZephirDate( table.dateAbschlussSpaetester.ColumnName );
			stundenSoll = RD.GetDecimal( table.fpStundenSoll.ColumnName );
			angelegtAm = RD.GetZephirDate( table.dateAngelegtAm.ColumnName );
			beschreibung = RD.GetString( table.aBeschreibung.ColumnName );
			bestätigt = RD.GetZephirDate( table.dateBestaetigt.ColumnName );
			History.Enabled = true;


		}

		protected override void SaveAdditionalData()
		{
			base.SaveAdditionalData();
			// Sets the running counter to this number, the last one given (GetLaufendeNummer counts
			// on from it), on every save, not only on the first one.
			Laufnummer.SetNummer( aufgabennummer.ToString(), "Aufgabennummer" );

			// Keeps the in-memory value in line with LoadFields: a task without a parent counts as
			// its own parent.
			if ( hauptaufgabe == 0 )
			{
				hauptaufgabe = ID;
			}
			//Bei Änderung prüfen, ob Projekt-Änderung notwendig ist.
			foreach ( PersonalModul.Projektstunden.Ressource R in Ressourcen )
			{
				// Each resource whose project differs from the task's project is moved to it and
				// saved one by one. This also loads Ressourcen if they were not read yet.
				if ( !R.Projekt.Vergleich( Projekt ) )
				{
					R.Projekt = Projekt;
					R.Save();
				}
			}

			// Saved last, so the entries from this save cycle, including those from Ablehnen, are
			// kept.
			History.Save();
		}

		/// <summary>
		/// Erzeugt die Termine des Bearbeiters der Aufgabe.
		/// </summary>
		public void TerminZuweisungAnBearbeiter()
		{
			// The target class and method are given as strings with this task as the only
			// argument, so renaming them in that module is not caught at compile time.
			ObjectSupport.InvokeStaticMethod( Dlls.PimModul, "PIMModul.Termin", "TerminZuweisungFürAufgabeAktualisieren", new object[] { this } );
		}

		public override string ToString()
		{
			// Shows the task number, not the database ID.
			return Nummer.ToString();
		}

		protected override void ValidateBeforeSave()
		{
			// A Bearbeiter is required only once the task has been saved before, in line with
			// GetSaveFields writing 1 for new tasks.
			if ( Bearbeiter is null && !IsNew )
			{
				throw new ZephirIllegalOperationException( Translate( "Bitte wählen Sie den zuständigen Bearbeiter aus." ) );
			}

			if ( Auftraggeber is null )
			{
				throw new ZephirIllegalOperationException( Translate( "Bitte wählen Sie den zuständigen Auftraggeber aus." ) );
			}

			// Example: a start on the 10th with a completion on the 5th throws. Equal dates are
			// allowed.
			if ( start > abschluss )
			{
				throw new ZephirIllegalOperationException( Translate( "Der geplante Start muss vor dem geplanten Abschluss liegen" ) );
			}
		}

		public static Aufgabe AufgabeLaden( int Aufgabennummer )
		{
			// Looks the task up by its task number, not by its ID. The number is inserted into the
			// SQL text, and a missing row gives null, which is turned into an exception.
			string result = User.Current.Datenbankverbindung.gettext( "SELECT AufgabenID FROM aufgaben WHERE AufgabenNummer=" + Aufgabennummer.ToString() );
			if ( result is null )
			{
				throw new ApplicationException( Translate( "Die Aufgabe konnte nicht gefunden werden." ) );
			}

			int ID = int.Parse( result );

			return new Aufgabe( ID );
		}

		/// <summary>
		/// Prüft ob nicht abgeschlossene Unteraufgaben der Aufgabe ex.
		/// </summary>
		/// <param name="AufgabenID"></param>
		/// <returns>True, falls noch nicht abgeschlossene Unteraufgaben exisitieren, sonst False.</returns>
		public static bool NichtAbgeschlosseneUnteraufgabenExistieren( int AufgabenID )
		{
			AufgabenTable taAufgaben = Tables.Aufgaben;
			SelectQuery qu = new SelectQuery();
			qu.Select( qu.Functions.Count() );
			qu.From( taAufgaben );
			// Counts subtasks (parent is this ID, excluding the task itself) whose status is
			// neither cancelled nor completed. Any count other than "0" gives true.
			qu.Where( taAufgaben.HauptAufgabenID == AufgabenID & taAufgaben.AufgabenID != AufgabenID & taAufgaben.eStatus != AufgabenStatus.Abgebrochen.ID & taAufgaben.eStatus != AufgabenStatus.Abgeschlossen.ID );
			string anzahl = User.Current.Datenbankverbindung.gettext( qu.QueryString );
			return anzahl != "0";
		}
	}
}
