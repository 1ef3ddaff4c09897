/*
 * A user-defined report is stored in the database with its name, notes, module, form ID, owner,
 * access right and three option flags, and its table joins and filter conditions are loaded on
 * first access. GetSaveFields packs the access right and the three flags into one eZugriffsflag
 * integer, and LoadFields unpacks it again. The copy constructor duplicates a report inside one
 * transaction: it saves the new report row, copies the original's join and condition rows, then
 * re-points their internal references to the copied joins. Reset clears the printed marker and
 * sets every filter condition active again.
 */
using WindowsControlLibrary.Base.Helper;
using System.Data;
using System.Windows.Forms;

using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary.Dal;

using Fenvito.Base;
using Fenvito.Dal.Schema;
using WaWi.Berichtsgenerator;
using WindowsControlLibrary.Berichtsgenerator;

namespace Fenvito.Berichtsgenerator
{
	public class BenutzerReport : FenvitoLockableDatenklasse
	{
		#region Member-Fields

		/// <summary>
		/// Access-right values kept in the low two bits of eZugriffsflag, so Zugriffsrecht must
		/// stay within 0 to 3 or it spills into the option bits 4, 8 and 16.
		/// </summary>
		public static int PRIVAT = 1;
		public static int ÖFFENTLICH = 0;
		public static int ÖFFENTLICH_NUR_LESEN = 2;

		private string bezeichnung = "Neuer Bericht";
		private string bemerkungen = "";
		
		private Modul modul;
		private TableJoinCollection tableJoins;
		private FilterConditionCollection bedingungen;

		private int formularID;

		private int zugriffsrecht;
		private User erstelltVon;

		private bool reportDefDrucken;
		private bool eindeutigeDatensätze;
		private bool datensätzeEinschränken;

		/// <summary>
		/// Cleared by Reset; nothing else in this class reads or sets it.
		/// </summary>
		public bool Gedruckt = false;



		#endregion

		#region Construction

		public BenutzerReport (int id)
			:base (id)
		{
		}


		/// <summary>
		/// A new report that is not yet saved, private and owned by the current user.
		/// </summary>
		public BenutzerReport (Modul modul)
		{
			this.modul = modul;
			erstelltVon = User.Current;
			zugriffsrecht = PRIVAT;
		}


		/// <summary>
		/// If any step throws, the finally block rolls back and the exception propagates, so no
		/// partial copy is left behind.
		/// </summary>
		public BenutzerReport (BenutzerReport original)
		{
			bool success =false;
			try   {
				User.Current.Datenbankverbindung.BeginTransaction();

				modul = original.Modul;
				Bezeichnung = original.Bezeichnung;
				Bemerkungen = original.Bemerkungen;
				formularID = original.FormularID;
				erstelltVon = User.Current;
				zugriffsrecht = original.zugriffsrecht;
				eindeutigeDatensätze = original.eindeutigeDatensätze;
				datensätzeEinschränken = original.datensätzeEinschränken;
				reportDefDrucken = original.reportDefDrucken;

				// Saved before the rows are copied because the copies need this report's ID as
				// their BenutzerReportID.
				base.Save();

				// Join-Tabellen kopieren

				TablejoinTable tablejoin = Fenvito.Dal.Schema.Tables.Tablejoin;

				// Copies every tablejoin row of the original, with the new report's ID as
				// BenutzerReportID. The copies' JoinTableID values still point at the original's
				// join rows at this stage.
				User.Current.Datenbankverbindung.InsertSelect(tablejoin.TableName, tablejoin.TableName, 
					(tablejoin.BenutzerReportID == original.ID).ExpressionString, new DatabaseLibrary.Parameter[]{
																   new DatabaseLibrary.Parameter(tablejoin.BenutzerReportID.ColumnName, this.ID), 
																   new DatabaseLibrary.Parameter(tablejoin.aAlias.ColumnName, null), 
																   new DatabaseLibrary.Parameter(tablejoin.eJoinType.ColumnName, null), 
																   new DatabaseLibrary.Parameter(tablejoin.JoinColumnID.ColumnName, null), 
																   new DatabaseLibrary.Parameter(tablejoin.JoinTableID.ColumnName, null), 
																   new DatabaseLibrary.Parameter(tablejoin.TabelleID.ColumnName, null) });


				// condition kopieren

				FilterconditionTable filtercondition = Fenvito.Dal.Schema.Tables.Filtercondition;
				
				// Copies the original's filter conditions in the same way. Their tableID still
				// refers to the original's join rows until the update below.
				User.Current.Datenbankverbindung.InsertSelect(filtercondition.TableName, filtercondition.TableName, 
					(filtercondition.BenutzerReportID == original.ID).ExpressionString, new DatabaseLibrary.Parameter[]{
																	    new DatabaseLibrary.Parameter(filtercondition.BenutzerReportID.ColumnName, this.ID), 
																	    new DatabaseLibrary.Parameter(filtercondition.aAnzeigeWert1.ColumnName, null),
																	    new DatabaseLibrary.Parameter(filtercondition.aAnzeigeWert2.ColumnName, null),
																	    new DatabaseLibrary.Parameter(filtercondition.aWert1.ColumnName, null),
																	    new DatabaseLibrary.Parameter(filtercondition.aWert2.ColumnName, null),
																	    new DatabaseLibrary.Parameter(filtercondition.eConditionType.ColumnName, null),
																	    new DatabaseLibrary.Parameter(filtercondition.FieldID.ColumnName, null),
																	    new DatabaseLibrary.Parameter(filtercondition.TableID.ColumnName, null) });


				// For each copied join, this follows JoinTableID to the original join (tj2). It
				// then finds the copy with the same alias in this report (tj3) and stores that ID
				// instead. This relies on aliases being unique within a report, and it must run
				// after both InsertSelect calls.
				User.Current.Datenbankverbindung.nonquery
					(
					"update tablejoin tj\r\n\t\t\t\t" +
					"join tablejoin tj2 on tj2.TableJoinID=tj.JoinTableID\r\n\t\t\t\t" +
					"join tablejoin tj3 on tj3.aAlias=tj2.aAlias and tj3.BenutzerReportID=" + ID + "\r\n\t\t\t\t" +
					"set tj.JoinTableID=tj3.TableJoinID\r\n\t\t\t\t" +
					"where tj.BenutzerReportID=" + ID);


				// Does the same re-pointing for the copied conditions' tableID, so that conditions
				// refer to this report's joins.
				User.Current.Datenbankverbindung.nonquery
					(
					"update filtercondition cond\r\n\t\t\t\t" +
					"join tablejoin tj2 on tj2.TableJoinID=cond.tableID\r\n\t\t\t\t" +
					"join tablejoin tj3 on tj3.aAlias=tj2.aAlias and tj3.BenutzerReportID=" + ID + "\r\n\t\t\t\t" +
					"set cond.tableID=tj3.TableJoinID\r\n\t\t\t\t" +
					"where cond.BenutzerReportID=" + ID);

				User.Current.Datenbankverbindung.Commit();
				success = true;
			}
			finally {
				if (!success){
					User.Current.Datenbankverbindung.Rollback();
				}
			}

		}

		#endregion

		#region Properties




		public TableJoinCollection TableJoins
		{
			// Loaded once on first access; later changes in the database are not reread through
			// this cached collection.
			get { 
				if (tableJoins == null) {
					// Joins laden
					tableJoins = new TableJoinCollection (TableJoin.GetJoinsFürBericht(this));
				}

				return tableJoins; 
			}
		}


		public int FormularID
		{
			get { return formularID; }
			set { formularID = value; }
		}


		/// <summary>
		/// Gets or sets on which module this report is defined.
		/// </summary>
		public Modul Modul
		{
			get {
				return modul; 
			}
			set {
				modul = value; 
				
			}
		}


		/// <summary>
		/// Gets or sets the name of the report.
		/// </summary>
		public string Bezeichnung
		{
			get { return bezeichnung; }
			set { bezeichnung = value; }
		}


		/// <summary>
		/// Gets or sets any notes the user made about this report.
		/// </summary>
		public string Bemerkungen
		{
			get { return bemerkungen; }
			set { bemerkungen = value; }
		}

		
		/// <summary>
		/// Gets the collection of conditions used to filter the data used for the report.
		/// </summary>
		public FilterConditionCollection Suchbedingungen
		{
			// Also loaded lazily; DeleteImpl and Reset work through this getter, so they trigger
			// the load if needed.
			get { 
				if (bedingungen == null) {
					// Suchbedingungen laden
					bedingungen = new FilterConditionCollection(FilterCondition.GetFilterConditions(this));		
				}
				return bedingungen; 
			}
		}


		/// <summary>
		/// Gets or sets the report's owner; i.e. the user who created this report.
		/// </summary>
		public User ErstelltVon
		{
			get { return erstelltVon; }
			set { erstelltVon = value; }
		}


		/// <summary>
		/// Gets or sets this report's access rights. Can be either of PRIVAT, ÖFFENTLICH or ÖFFENTLICH_NUR_LESEN
		/// </summary>
		public int Zugriffsrecht
		{
			get { return zugriffsrecht; }
			set { zugriffsrecht = value; }
		}

		/// <summary>
		/// Gets or sets whether distinct records shall be created.
		/// </summary>
		public bool EindeutigeDatensätze
		{
			get { return eindeutigeDatensätze; }
			set { eindeutigeDatensätze = value; }
		}

		/// <summary>
		/// Gets or sets whether the number of records shall be limited.
		/// </summary>
		public bool DatensätzeEinschränken
		{
			get { return datensätzeEinschränken; }
			set { datensätzeEinschränken = value; }
		}

		/// <summary>
		/// Whether the report definition shall be printed along with the report itself.
		/// </summary>
		public bool ReportdefinitionDrucken
		{
			get { return reportDefDrucken; }
			set { reportDefDrucken = value; }
		}

		#endregion

		#region Datenbank

		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle = Tables.Benutzerreport;
			parms.EntityBezeichnung = "Benutzerreport";
			parms.EntityGeschlecht = Geschlecht.keine_Angabe;
		}

		protected override Parameter[] GetSaveFields()
		{
			// Falls back to the current user when no owner was set, or when LoadFields could not
			// build the stored user.
			if (erstelltVon == null) {
				erstelltVon = User.Current;
			}
			return new Parameter[]	{
										new Parameter("aBezeichnung", bezeichnung),
										new Parameter("aBemerkungen", bemerkungen),
										new Parameter("ModulID", modul),
										new Parameter("FormularID", DatabaseLibrary.DB_Connection.NullsafeInt(formularID)),
										new Parameter("UserID", DatabaseLibrary.DB_Connection.NullsafeInt(erstelltVon.ID)),
										new Parameter("eZugriffsflag", zugriffsrecht + (eindeutigeDatensätze?4:0) + (datensätzeEinschränken?8:0) + (reportDefDrucken?16:0))
									};
		}

		protected override void DeleteImpl() {
			// Deletes the first condition and removes it from the collection until the collection
			// is empty, before the report itself is deleted. Table joins are not deleted here.
			while(this.Suchbedingungen.Count > 0){
				this.Suchbedingungen[0].Delete();
				this.Suchbedingungen.Remove(this.Suchbedingungen[0]);
			}

			base.DeleteImpl ();
		}


		protected override void LoadFields (IDataReaderEx rd)
		{
			bemerkungen = rd.GetString("aBemerkungen");
			bezeichnung = rd.GetString("aBezeichnung");
			modul = Modul.GetByID(rd.GetInt32("ModulID"));
			formularID = rd.GetNullsafeInt("FormularID");

			// Reverses the packing in GetSaveFields: for 22, 22 & 3 = 2, the bit for 4 is set, the
			// bit for 8 is clear and the bit for 16 is set.
			int flags = rd.GetInt32("eZugriffsflag");
			zugriffsrecht =  flags & 3;
			eindeutigeDatensätze = (flags & 4) == 4;
			datensätzeEinschränken = (flags & 8) == 8;
			reportDefDrucken = (flags & 16) == 16;

			int userID = rd.GetNullsafeInt("UserID");
			

			// Reuses the existing current-user object instead of building a second one for the
			// same ID.
			if (userID == User.Current.ID) { // aktuellen User wiederverwenden
				erstelltVon = User.Current;
			}
			else if(userID != 0){
				try {
					erstelltVon = new User (User.Current, rd.GetNullsafeInt("UserID"));
				}
				catch {}
			}
		}


		#endregion

		/// <summary>
		/// Prepares the report for another run by marking it unprinted and setting every filter
		/// condition active, which loads the conditions if they were not yet loaded.
		/// </summary>
		public void Reset()
		{
			this.Gedruckt = false;
			foreach(FilterCondition condition in this.Suchbedingungen){
				condition.Aktiv = true;
			}
		}

	}
}
