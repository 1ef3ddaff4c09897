/*
 * Represents one loan of an equipment item, backed by one row of the Ausleihe table. Constructors
 * either insert a new row under an ID from NextAvailableID or read an existing row through Load,
 * and two of them add the object to the equipment's Ausleihen list. Callers edit the public fields
 * directly and then Save writes them back in a transaction. Reject drops a row that was never
 * saved, and the isnew, dirty and deleted flags track where the object is in that cycle.
 */
using System;
using WindowsControlLibrary.Globalization;

using System.Data.Common;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace AusstattungsModul
{
	/// <summary>
	/// Ausleihe enthält die Informationen der einzelnen Ausleihvorgänge
	/// </summary>
	public class Ausleihe
	{
        public DB_Connection dbConn;
        private User user;

		#region Attribute
		private int ausleiheID;
		/// <summary>
		/// Stays true from row creation until the first successful Save, and decides whether Reject
		/// deletes the row.
		/// </summary>
		private bool isnew = false;
		private bool dirty = false;
		private Ausstattung ausstattung;
		private bool deleted = false;

        // Personaldaten
        public int PersID;
        public int LeiharbID;

        public int AusstattungsID = 0;
        public string Nachname;
        public string Vorname;
        public FenvitoDate dateAusleihe; 
        public FenvitoDate dateRueckgabe;
        public FenvitoDate dateRückgabefrist;
        public string Bemerkungen;
        public bool Rückgabe;
        public bool Ausbuchen;
        public decimal Restmenge = 0;
		public decimal Gesamtmenge = 1;
        public decimal Ausgebucht= 0;
        public int PersNummer = 0;
        public int LeiharbNummer = 0;
		#endregion

		#region Konstruktoren
		/// <summary>
		/// Inserts the row at once with only AusleiheID and AusstattungsID, outside any
		/// transaction, so that a later Reject has something to delete; all other columns are
		/// filled by Save.
		/// </summary>
		public Ausleihe(Ausstattung ausstattung)
		{
            SetModified();
            dbConn = ausstattung.dbConn;
			isnew = true;
            this.ausstattung = ausstattung;
			ausstattung.Ausleihen.Add(this);

            ausleiheID = dbConn.NextAvailableID("Ausleihe", "AusleiheID");

            dbConn.nonquery("insert into Ausleihe(AusleiheID,AusstattungsID)values(" + AusleiheID + "," + ausstattung.AusstattungsID + ")");

		}

		/// <summary>
		/// Without an equipment object, Load builds one from the row's AusstattungsID, but this
		/// loan is not added to that object's Ausleihen list.
		/// </summary>
		public Ausleihe(User user, int ausleiheID)
		{
            this.user = user;
            dbConn = user.Datenbankverbindung;
            this.ausleiheID = ausleiheID;
			Load();
		}

		// only for getting infos about Ausleihe
        public Ausleihe(Ausstattung ausstattung, int ausleiheID)
		{
            dbConn = ausstattung.dbConn;
			this.ausstattung = ausstattung;
			ausstattung.Ausleihen.Add(this);
			this.ausleiheID = ausleiheID;
			Load();
		}

		/// <summary>
		/// Copies person, quantities, dates and remarks but not AusstattungsID or
		/// PersNummer/LeiharbNummer; the new row gets only its fresh ID.
		/// </summary>
		public Ausleihe(Ausleihe kopie)
		{
            dbConn = kopie.dbConn;

			PersID = kopie.PersID;
            LeiharbID = kopie.LeiharbID;
            Vorname = kopie.Vorname;
            Nachname = kopie.Nachname;
            Ausgebucht = kopie.Ausgebucht;
            Restmenge = kopie.Restmenge;
            Gesamtmenge = kopie.Gesamtmenge;
            dateAusleihe = kopie.dateAusleihe;
            dateRueckgabe = kopie.dateRueckgabe;
            dateRückgabefrist = kopie.dateRückgabefrist;
            Bemerkungen = kopie.Bemerkungen;
			// The copy is not added to any equipment's loan list and leaves ausstattung null.
			InsertNew();
		}
		#endregion

		#region Eigenschaften
        public Ausstattung Ausstattung
		{
            get { return ausstattung; }
		}

        /// <summary>
        /// Quantity already returned, derived rather than stored: for example Gesamtmenge 10,
        /// Restmenge 3 and Ausgebucht 2 give 5.
        /// </summary>
        public decimal Zurück
        {
            get 
            { 
                decimal zurueck = Gesamtmenge - Restmenge - Ausgebucht;
                return zurueck;
            }
        }

		public int AusleiheID
		{
			get { return ausleiheID; }
		}

		public bool IsNew
		{
			get { return isnew; }
		}

		public bool Deleted
		{
			get { return deleted; }
		}

		public bool Modified
		{
			get { return dirty; }
		}
		#endregion

		#region Datenbankbehandlung
		/// <summary>
		/// Reserving the ID and inserting the row share one transaction; isnew is set so that
		/// Reject removes the row if it is never saved.
		/// </summary>
		public void InsertNew()
		{
            dbConn.BeginTransaction();
            ausleiheID = dbConn.NextAvailableID("Ausleihe", "AusleiheID");
            dirty = true;
            string sql = "insert into Ausleihe(AusleiheID) values(" + AusleiheID + ")";
            dbConn.nonquery(sql);
            isnew = true;
            dbConn.Commit();
            
		}

		/// <summary>
		/// All column updates run in one transaction; on any failure it is rolled back, the
		/// exception is rethrown and the isnew and dirty flags stay unchanged.
		/// </summary>
		public void Save()

		{
            try
            {
                dbConn.BeginTransaction();
                dbConn.UpdateValues("Ausleihe", "AusleiheID=" + AusleiheID,
                                new Parameter("aNachname", this.Nachname),
                                new Parameter("aVorname", this.Vorname),
                                new Parameter("fpGesamtmenge", this.Gesamtmenge),
                                new Parameter("fpAusgebucht", this.Ausgebucht),
                                new Parameter("fpRestmenge", this.Restmenge),
                                new Parameter("dateAusleihe", this.dateAusleihe),
                                new Parameter("dateRueckgabe", this.dateRueckgabe),
                                new Parameter("dateRueckgabefrist", this.dateRückgabefrist),
                                new Parameter("aBemerkungen", this.Bemerkungen));
            // Stores only one kind of borrower. If PersID is 0, PersID is written as null and
            // LeihArbID as given. Otherwise, if LeiharbID is 0, LeihArbID is written as null. If
            // both are nonzero, neither column is touched here.
            if (PersID == 0)
                {
                    dbConn.UpdateValues("Ausleihe", "AusleiheID=" + AusleiheID, new Parameter("PersID", null), new Parameter("LeihArbID", this.LeiharbID));
                }
                else if (LeiharbID == 0)
                {
                    dbConn.UpdateValues("Ausleihe", "AusleiheID=" + AusleiheID, new Parameter("PersID", this.PersID), new Parameter("LeihArbID", null));
                }
                dbConn.Commit();
                isnew = false;
                dirty = false;
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw (e);
            }

		}

		public void Load()
		{
			try
			{
				using (IDataReaderEx rd=dbConn.getResultReaderEx( "select * from Ausleihe a where a.ausleiheID = " + AusleiheID))
				{
                    if (!rd.Read())
                        throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));

					AusstattungsID = DB_Connection.DBToInt(rd["AusstattungsID"]);
                    PersID = rd.GetNullsafeInt("PersID");
                    LeiharbID = rd.GetNullsafeInt("LeihArbID");
                    Nachname = rd["aNachname"] as string;
                    Vorname = rd["aVorname"] as string;
                    // The casts unbox the column values directly, so a NULL quantity throws
                    // InvalidCastException, which the catch below turns into the load error.
                    Gesamtmenge = (decimal) rd["fpGesamtmenge"];
                    Ausgebucht = (decimal) rd["fpAusgebucht"];
                    Restmenge = (decimal) rd["fpRestmenge"];
                    Bemerkungen = rd["aBemerkungen"] as string;
                    dateAusleihe = rd.GetFenvitoDate("dateAusleihe");
                    dateRueckgabe = rd.GetFenvitoDate("dateRueckgabe");
                    dateRückgabefrist = rd.GetFenvitoDate("dateRueckgabefrist");
                }
                // Set only when no equipment was passed to the constructor, as in the user-based
                // constructor.
                if (ausstattung == null)
                    ausstattung = new Ausstattung(user, AusstattungsID);

                // Looks up the display number of whichever borrower is set, with Personal taking
                // precedence. Int32.Parse fails on non-numeric text, which also ends as the load
                // error.
                if (PersID != 0)
                {
                    PersNummer = Int32.Parse(dbConn.gettext("select Nummer from Personal where PersID=" + PersID));
                }
                else if (LeiharbID != 0)
                {
                    LeiharbNummer = Int32.Parse(dbConn.gettext("select Nummer from Leiharbeiter where LeihArbID=" + LeiharbID));
                }
			}
			catch (Exception)
			{
				// Every load failure, including a missing row, is rethrown
				// as this one message and the inner exception is dropped.
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Ausleihe #{0}\" aufgetreten.", ausleiheID));
			}
		}

		/// <summary>
		/// Deletes the row immediately, outside any transaction, and detaches the loan from its
		/// equipment's list when one is set.
		/// </summary>
		public void Delete()
		{
			dirty = false;
			deleted = true;
            dbConn.nonquery("delete from Ausleihe where AusleiheID=" + AusleiheID);
			if (ausstattung != null)
				ausstattung.Ausleihen.Remove(this);
		}

		/// <summary>
		/// Deletes only a row that has not yet been saved. After a successful Save it just clears
		/// the dirty flag and leaves the field values as they are.
		/// </summary>
		public void Reject()
		{
			dirty = false;
			if (isnew)
				Delete();				
		}


		public void SetModified()
		{
			dirty = true;
		}
		#endregion
	}
}
