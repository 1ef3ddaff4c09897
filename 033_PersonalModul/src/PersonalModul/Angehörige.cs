/*
 * Loads every relative of one employee as an Angehöriger, using a single query for the IDs and
 * then one load per ID. Save passes through to each relative's Save. The instance Delete and the
 * static Delete remove all relative rows for a PersID directly in the database.
 */
using System;
using System.Collections;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PersonalModul
{
	/// <summary>
	/// Zusammenfassung für Angehörige.
	/// </summary>
	public class Angehörige
	{
		public readonly IList AngehörigeListe = new ArrayList();
		public readonly Personal personal;	
		
		public Angehörige(Personal Personal)
		{
			personal = Personal;
			// The IDs arrive as strings and are parsed one by one, and each Angehöriger
			// constructor then runs its own select.
			foreach(string angehörigID in personal.dbConn.getSingleColumn("select AngehoerID from Angehoerige where PersID=" + personal.PersID.ToString()))
			{
				Angehöriger angehöriger = new Angehöriger(personal,Int32.Parse(angehörigID));
				AngehörigeListe.Add(angehöriger);
			}
		}

		public void Delete()
		{
			// Only the database rows are removed; AngehörigeListe keeps its objects.
			personal.dbConn.nonquery("delete from angehoerige where PersID=" + personal.PersID.ToString());
		}

		public void Save()
		{
			foreach(Angehöriger angehöriger in AngehörigeListe)
			{
				angehöriger.Save();
			}			
		}

        /// <summary>
        /// Delete all relatives of a person
        /// </summary>
        public static void Delete(int PersonalID)
		{
            User.Current.Datenbankverbindung.nonquery("delete from angehoerige where PersID=" + PersonalID.ToString());
		}	
	}
}
