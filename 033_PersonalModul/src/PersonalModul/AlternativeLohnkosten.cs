/*
 * Holds an employee's table of alternative wage rates and saves it inside a database transaction.
 * Both constructors take the database connection from the current user, and only the second one
 * sets the table. GetAlternativeLohnkosten loads the rows for one employee by PersID.
 * CopyAlternativeLohnkosten builds a new set of rates from the rows of the employee with ID 1.
 */
using System;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PersonalModul
{
	/// <summary>
	/// Zusammenfassung für AlternativeLohnkosten.
	/// </summary>
	public class AlternativeLohnkosten
	{
		/// <summary>
		/// Null when the parameterless constructor was used; Save then has no table to update.
		/// </summary>
		private ZephirDataTable lohnkostenTabelle;
		private WindowsControlLibrary.Benutzerverwaltung.User user;
		private DatabaseLibrary.DB_Connection dbConn;
		
		public AlternativeLohnkosten()
		{
			user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
		}
		public AlternativeLohnkosten(ZephirDataTable LohnkostenTabelle)
		{
			lohnkostenTabelle = LohnkostenTabelle;
			user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
		}
		#region Properties

		public ZephirDataTable LohnkostenTabelle
		{
			get{return this.lohnkostenTabelle;}
		}

		#endregion

		#region Methoden
		public void Save()
		{
			try
			{
				// Update(true) runs between BeginTransaction and Commit, so a duplicate key rolls
				// back the whole batch.
				dbConn.BeginTransaction();
				this.lohnkostenTabelle.Update(true);
				dbConn.Commit();
			}
			catch(ZephirDuplicateEntryException ex)
			{
				// Only a duplicate-entry failure is caught here; it is rolled back and rethrown as
				// an ApplicationException with the same message.
				dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}
		/// <summary>
		/// Takes the rates of the employee with ID 1 as a template and moves them to the given
		/// employee. An ID is drawn for each row, so every copied row gets its own
		/// aLohnkostenID.
		/// </summary>
		public static ZephirDataTable CopyAlternativeLohnkosten(Personal Personal)
		{
			ZephirDataTable tableOrg = AlternativeLohnkosten.GetAlternativeLohnkosten(new Personal(1));

			foreach(ZephirDataRow row in tableOrg)
			{
				// Every template row gets a newly issued ID, so the copies do not collide with the
				// template's keys.
				int aLKID = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues_ID("alternativelohnkosten");
				row["aLohnkostenID"] = aLKID;
				// Reassigning PersID is what moves the row to the target employee.
				row["PersID"]  = Personal.ID;
				row["fpLohnkosten"] = row.GetDecimal("fpLohnkosten");
				row["fpVKFaktor"] = row.GetDecimal("fpVKFaktor");
				row["fpVKPreis"] = row.GetDecimal("fpVKPreis");
				row["eTyp"] = row.GetDecimal("eTyp");
			    row["aBezeichnung"] = row.GetString("aBezeichnung");
			}
			
			// The returned object is the same template table, now carrying the new keys and owner.
			tableOrg.Update();
			return tableOrg;
		}
		public static ZephirDataTable GetAlternativeLohnkosten(Personal Personal)
		{
			ColumnDescriptor[] columns = new ColumnDescriptor[] {
																new ColumnDescriptor("aLohnkostenID","int"),
																new ColumnDescriptor("fpLohnkosten" , "decimal"),
																new ColumnDescriptor("fpVKFaktor" , "decimal"),
																new ColumnDescriptor("fpVKPreis" , "decimal"),
																new ColumnDescriptor("Typ" , "int"),
																new ColumnDescriptor("PersID" , "int"),
																new ColumnDescriptor("aBezeichnung" , "string"),
																new ColumnDescriptor("ArbeitskraftID" , "int")
																};
			// A null Personal gives null, not an empty table, so callers must check for it.
			if (Personal!=null)
			{
				string sqlString = "select * from alternativeLohnkosten where PersID="+Personal.ID;
				// The last argument names ALohnkostenID as the key column for updates.
				return new ZephirDataTable(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung,"alternativeLohnkosten",sqlString,columns,new string[] {"ALohnkostenID"});
			}
			else
				return null;
		}
		#endregion

	}
}
