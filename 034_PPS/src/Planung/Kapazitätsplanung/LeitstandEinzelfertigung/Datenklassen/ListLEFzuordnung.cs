/*
 * Holds lists of scheduling assignments. SchnellspeicherListeLEFzuordnung saves its entries inside
 * a single database transaction.
 */
using System.Collections.Generic;
using IDataReader = System.Data.IDataReader;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
	public class ListLEFzuordnung : List<LEFzuordnung>
	{
		/// <summary>
		/// A flag stored with the list; nothing in this file sets or reads it.
		/// </summary>
		public bool Gelesen;
	}

    public class SchnellspeicherListeLEFzuordnung
    {
        internal List<LEFzuordnung> liste = new List<LEFzuordnung>();
        
        internal SchnellspeicherListeLEFzuordnung()
        {}

        /// <summary>
        /// Saves every entry without checks in one transaction. If any save throws, everything is
        /// rolled back and the exception propagates; otherwise it commits.
        /// </summary>
        public void Schnellspeichern()
        {
            bool error = true;
            try
            {
                User.Current.Datenbankverbindung.BeginTransaction();
                foreach (LEFzuordnung z in this.liste)
                {
                    z.SaveWithoutChecking();
                }
                error = false;
            }
            finally
            {
                if (error == true)
                    User.Current.Datenbankverbindung.Rollback();
                else
                    User.Current.Datenbankverbindung.Commit();
            }
        }
    }
}
