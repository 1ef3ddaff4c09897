using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;

namespace PersonalModul
{
    /// <summary>
    /// An absence type with excused and paid flags, stored as one row of the table Fehlzeitarten
    /// keyed by FArtID.
    /// </summary>
    public class Fehlzeitart
    {
        internal int fehlzeitartID;
        public bool Entschuldigt;
        public bool Bezahlt;
        public string Bemerkungen;
        public string Name;

        private Benutzerverwaltung.User user;
        private DB_Connection dbConn;

        /// <summary>
        /// Erstellt eine neue Fehlzeitart in der Datenbank.
        /// </summary>
        /// <param name="usr">User dessen Datenbank verwendet wird.</param>
        public Fehlzeitart(Benutzerverwaltung.User usr)
        {
            user = usr;
            dbConn = user.Datenbankverbindung;
            // The row is created immediately with only its ID; the name, remarks and flags reach
            // the database only through Save().
            InsertNew();
		}

        /// <summary>
        /// Used where no user is passed in; it takes the current user's connection and neither
        /// loads nor inserts a row.
        /// </summary>
        internal Fehlzeitart()
        {
            user = Benutzerverwaltung.User.Current;
            dbConn = user.Datenbankverbindung;
        }


        public Fehlzeitart(Benutzerverwaltung.User usr, int id)
        {
            user = usr;
            dbConn = user.Datenbankverbindung;
            fehlzeitartID = id;

            try
            {
                // The ID is concatenated into the SQL; it is an int, so the text holds only digits
                // and a sign.
                using (DatabaseLibrary.IDataReaderEx dbRead = dbConn.getResultReaderEx("select * from Fehlzeitarten f where f.FArtID= " + fehlzeitartID))
                {
                    // Thrown inside the try, so the catch below replaces this message with the
                    // generic loading error.
                    if (!dbRead.Read()) throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
                    Name = new DatabaseLibrary.JSON.ZJson(user.ISO639_2B, (string)dbRead["aName"]).ToString();
                    Bemerkungen = (string)dbRead["aBemerkungen"];
                    Entschuldigt = dbRead.GetBoolean("bEntschuldigt");
                    Bezahlt = dbRead.GetBoolean("bBezahlt");
                } 
            }
			catch (Exception)
			{
                // Every failure, including a missing row or a failed cast of a NULL column,
                // surfaces as this one message carrying the ID.
                throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler beim Laden der Fehlzeitart #{0} aufgetreten.", fehlzeitartID));
			}
		}

        /// <summary>
        /// Lädt die Fehlzeitart mit dem angegebenen Name aus 
        /// der Datenbank. Falls die Fehlzeitart nicht 
        /// existiert, wird eine ApplicationException geworfen.
        /// </summary>
        /// <param name="usr">User dessen Datenbank verwendet wird.</param>
        /// <param name="name">Name im String-Format der Fehlzeitart die geladen werden soll.</param>
        public Fehlzeitart(Benutzerverwaltung.User usr, string name)
		{
            user = usr;
			dbConn = user.Datenbankverbindung;
            Name = name;
			try
            {
                using (IDataReaderEx dbRead = dbConn.getResultReaderEx("select * from Fehlzeitarten f where f.aName=?",
                        new Parameter("aName", Name)))
                {
                    if (!dbRead.Read()) throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
                    fehlzeitartID = DB_Connection.DBToInt(dbRead["FArtID"]);
                    Bemerkungen = (string)dbRead["aBemerkungen"];
                    Entschuldigt = dbRead.GetBoolean("bEntschuldigt");
                    Bezahlt = dbRead.GetBoolean("bBezahlt");
                }
            }
            catch (Exception)
            {
                // When the name is not found, fehlzeitartID is still at its default, so the
                // message shows that default value rather than a real ID.
                throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler beim Laden der Fehlzeitart #{0} aufgetreten.", fehlzeitartID));
            }
		}

        #region Eigenschaften

        /// <summary>
        /// Gibt die ID der Fehlzeitart zurück.
        /// </summary>
		public int ID
		{
            get { return fehlzeitartID; }
		}
		#endregion

        #region Allgemeine Funktionen
        /// <summary>
        /// Erstellt eine neue Fehlzeitart in der Tabelle Fehlzeitarten
        /// </summary>
		private void InsertNew()
		{
			try
			{
				// ID allocation and insert run in one transaction so the reserved ID and the new
				// row are committed together.
				dbConn.BeginTransaction();
				fehlzeitartID = dbConn.NextAvailableID("Fehlzeitarten","FArtID");
				dbConn.InsertValues("Fehlzeitarten",new DatabaseLibrary.Parameter("FArtID",fehlzeitartID));
				dbConn.Commit();
            }
			catch(Exception)
			{
				// Failures are rolled back and passed on, so no object keeps an ID with no row
				// behind it.
				dbConn.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Speichert Fehlzeitart in der Datenbank.
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				dbConn.UpdateValues("Fehlzeitarten","FArtID=" + fehlzeitartID, 
                    new DatabaseLibrary.Parameter("aName", Name),
                    new DatabaseLibrary.Parameter("aBemerkungen", Bemerkungen),
                    new DatabaseLibrary.Parameter("bBezahlt", Bezahlt),
                    new DatabaseLibrary.Parameter("bEntschuldigt", Entschuldigt));
				dbConn.Commit();
            }
			catch(Exception)
			{
				// Errors are passed on after rollback, so the caller learns that the update did
				// not reach the database.
				dbConn.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Löscht Fehlzeitart aus der Datenbank.
		/// </summary>
		public void Delete()
		{
            try
            {
                dbConn.BeginTransaction();
                dbConn.nonquery("delete from Fehlzeitarten where FArtID=" + fehlzeitartID);
                dbConn.Commit();
            }
			catch(Exception)
			{
				dbConn.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Lädt alle Fehlzeitarten aus der Datenbank.
		/// </summary>
		/// <returns>Liste von Fehlzeitarten.</returns>
		public static System.Collections.IList AlleLaden()
		{
			System.Collections.IList retlist= new System.Collections.ArrayList();
			System.Collections.IList Farten = Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn("select FArtID from Fehlzeitarten");
            // The single column is enumerated as strings, so each value is parsed back to int
            // here.
            foreach (string str in Farten)
            {
                // Each type is loaded with its own query, one per row, on the current user's
                // connection.
                Fehlzeitart Fart = new Fehlzeitart(Benutzerverwaltung.User.Current, int.Parse(str));
                retlist.Add(Fart);
            }

			return retlist;
		}

		/// <summary>
		/// Prüft ob bereits eine Fehlzeitart mit dem gleichem FArtName vorhanden ist.
		/// </summary>
		/// <param name="name">String mit Fehlzeitartname.</param>
		/// <returns>true oder false.</returns>
		public bool CheckFArtName(string name)
		{
			bool ret = false;

			System.Collections.IList lis = dbConn.getSingleColumn("select FArtID from Fehlzeitarten where aName=?", new Parameter("aName", name));
			// Returns true when the name is unused, and also when the only rows with that name are
			// this object's own; false means another type already uses it.
			if (lis.Count == 0)
				return true;
            foreach (string str in lis)
            {
                if (fehlzeitartID == int.Parse(str))
                {
                    ret = true;
                }
            }

			return ret;
		}
		#endregion
	}
}
