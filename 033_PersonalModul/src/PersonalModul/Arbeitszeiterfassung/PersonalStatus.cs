/*
 * Defines two things: PersonalStatus, a fixed set of attendance states with IDs 0 to 6, and
 * Urlaub, one row of the urlaub table. The first Urlaub constructor inserts a new row at once
 * through InsertNew. The second loads an existing row joined with its urlaubsarten entry. Save
 * writes the edited fields back to the row and looks up the leave type ID from the urlaubsart
 * text. Urlaubslänge counts working days through the company calendar, and SplitUrlaub uses Save
 * and Delete to cut a leave period around a sickness period.
 */
using System;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PersonalModul.Arbeitszeiterfassung
{
    public class PersonalStatus : EnumWrapper
    {
        #region ID's

        /// <summary>
        /// Each status is a static instance built with its numeric ID and a name passed through
        /// Sprachtools.Translate, so GetByID and GetValues can find it through the EnumWrapper
        /// base.
        /// </summary>
        public static PersonalStatus AußerHaus =
            new PersonalStatus(1, Sprachtools.Translate("Außer Haus"));

        public static PersonalStatus Urlaub =
            new PersonalStatus(2, Sprachtools.Translate("Urlaub"));

        public static PersonalStatus Krank =
            new PersonalStatus(3, Sprachtools.Translate("Krank"));

        public static PersonalStatus Fehlzeit =
            new PersonalStatus(4, Sprachtools.Translate("Fehlzeit"));

        public static PersonalStatus Abwesend =
            new PersonalStatus(5, Sprachtools.Translate("Abwesend"));

        public static PersonalStatus Anwesend =
            new PersonalStatus(6, Sprachtools.Translate("Anwesend"));

        /// <summary>
        /// ID 0 is the only status whose name is an empty string, and that name is not passed
        /// through Translate.
        /// </summary>
        public static PersonalStatus NichtErfaßt =
            new PersonalStatus(0, "");

        #endregion

        /// <summary>
        /// The constructor is private, so the static fields above are the only PersonalStatus
        /// instances.
        /// </summary>
        private PersonalStatus(int id, string bez) : base(id, bez)
        {
        }

        /// <summary>
        /// Looks up the instance by ID through the base class and casts it to PersonalStatus.
        /// </summary>
        public static PersonalStatus GetByID(int val)
        {
            return (PersonalStatus) GetByID(typeof(PersonalStatus), val);
        }

        public static PersonalStatus[] GetValues()
        {
            return (PersonalStatus[]) GetValues(typeof(PersonalStatus));
        }
    }
    
    #region UrlaubsVerwaltung

	public class Urlaub
	{
		public  int   urlaubID;
        private int   anschriftID;
        /// <summary>
        /// The value -1 means no substitute is set, and the Vertretung getter then returns null
        /// unless a value was assigned.
        /// </summary>
        private int   vertretungID = -1;

        private bool  modified;
		private bool  isnew;
		private bool  deleted;

        public int      PersID;
		public int      Urlaubsjahr;
        public bool     HalbVon;
        public bool     HalbBis;
        public double   urlaubstage;
        public bool     gebucht;
		public DB_Connection           dbConn;
        public ZephirDate      DateVon;
        public ZephirDate      DateBis;

        public User                              user;
        public string                            Nachname;
        public string                            Vorname;
        public string                            Telefon;
        public string                            Bemerkungen;
        public string                            urlaubsart;
        public PersonalEinrichtung.Urlaubsart.Urlaubsart uArt;

        private Personal                                  personal;
        private Personal                                  vertretung;
        private WindowsControlLibrary.AnschriftControls.Anschrift anschrift;

        public WindowsControlLibrary.AnschriftControls.Anschrift Anschrift
		{
			get
			{
                // Loads the address lazily from anschriftID on first access; the constructor for
                // new leave assigns an address directly.
                if(anschrift==null)
                    anschrift = new WindowsControlLibrary.AnschriftControls.Anschrift(anschriftID);
				return anschrift; 
			}
			set{anschrift=value;}
		}

        public Personal Vertretung
		{
			get
			{
                // A substitute Personal is built only on first access and only when vertretungID
                // is not -1.
                if(vertretung == null && vertretungID != -1)
                    vertretung = new Personal(vertretungID);
				return vertretung;
			}
			set{vertretung=value;}
		}

		public bool Deleted
		{
			get{return deleted;}
		}

        public bool IsNew
        {
            get { return isnew; }
        }
        
        public bool Modified
        {
            get { return modified; }
        }

		public decimal Urlaubslänge
		{
			get 
			{
				// Leave without both dates, or whose type has abgezogen set to false, counts as 0
				// days.
				if (DateVon==null||DateBis==null)
					return 0;
				if (uArt!=null&&uArt.abgezogen==false)
					return 0;
                // Counts working days from the company calendar for this employee and stores them
                // in the urlaubstage field as a side effect. For example, Monday to Friday gives 5
                // days, one half day at either end gives 4.5, and half days at both ends give 4.
                urlaubstage = Betriebskalender.Betriebskalendar.Betriebskalendar.AnzahlArbeitstageImZeitraum(DateVon.Date, DateBis.Date, personal.PersID);
				if (HalbVon&&!HalbBis||(!HalbVon&&HalbBis))
					urlaubstage-=0.5;
				else if (HalbVon&&HalbBis)
					urlaubstage-=1;
				return (decimal)urlaubstage;
			}
		}

		public string Beantragt
		{
			get 
			{
				decimal l = Urlaubslänge;
				if (l == 0)
					return "";
				else if (l == (decimal)0.5)
				{
					if (HalbVon||HalbBis)
						return Sprachtools.Translate("1 Halber Tag");
					else if (l == 1 && DateVon == null || DateBis == null)
                        return Sprachtools.Translate("1 Tag");
					else
						return "";
				}
				else if (l > 1)
					return ((double)l).ToString() + Sprachtools.Translate(" Tage");
				else if (l == 1)
					return Sprachtools.Translate("1 Tag");
				else
					return "";
			}
		}

		public string Kürzel		
		{
			get 
			{
                // Returns the first one or two letters of the leave type text in upper case, for
                // example "Urlaub" gives "UR", and returns an empty string when the text is null.
                string kz = urlaubsart;
				if (kz == null)
					return "";
				else 
					if (kz.Length == 1)
					kz = kz.Substring(0,1).ToUpper();
				else
					if (kz.Length>1)
					kz = kz.Substring(0,2).ToUpper();
				return kz;
			}
		}

        // Konstruktor für neuen Urlaub			
		public Urlaub(Personal Personal) 
		{	
			personal = Personal;
			user = personal.user;
			dbConn = user.Datenbankverbindung;
            Nachname = personal.Name;
            Vorname = personal.Vorname;
			if (gebucht == true)
			{
				if (PersonalEinrichtung.Jahresabschluss.Jahresabschluss.LetzterJahresabschluss() == 0)                    
					throw new System.ApplicationException(Sprachtools.Translate("Es können keine Änderungen im abgeschlossenen Jahr vorgenommen werden, weil kein Jahresabschluss gefunden wurde."));					
				else  
					Urlaubsjahr = personal.AktAbschlussJahr;
			}                            		
			else
			{	
				// Sets the leave year to one year after the last closing, or to two years after it
				// when LetzterJahresabschluss returns 0.
				if (PersonalEinrichtung.Jahresabschluss.Jahresabschluss.LetzterJahresabschluss()==0)
					Urlaubsjahr = personal.AktAbschlussJahr+2;
				else
					Urlaubsjahr = personal.AktAbschlussJahr+1;
			}
            uArt = new PersonalModul.PersonalEinrichtung.Urlaubsart.Urlaubsart(user, 1);
			urlaubsart = "";
			// Creates a fresh address for the new leave and keeps its ID for the INSERT in
			// InsertNew.
			anschrift =	new WindowsControlLibrary.AnschriftControls.Anschrift();
			anschriftID = anschrift.ID;
			// The row is written as soon as the object is built, with leave type ID 1, so every
			// new Urlaub already has a urlaubID before Save is called.
			InsertNew();
		}

		// Konstruktor für vorhandenen Urlaub        
		public Urlaub(Personal Personal, int ID) 
		{
			personal = Personal;
			user = personal.user;
			dbConn = user.Datenbankverbindung;
			urlaubID=ID;

            Nachname = personal.Name;
            Vorname = personal.Vorname;
			// This default applies only until the reader sets Urlaubsjahr from the row.
			Urlaubsjahr = personal.AktAbschlussJahr + 1;
			try
			{
                // The join supplies the leave type columns, so the Urlaubsart constructor can read
                // them from the same reader.
                using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT u.*,ua.bBezahlt,ua.bAbgezogen,ua.aBeschreibung,ua.aArt FROM urlaub u JOIN urlaubsarten ua ON u.uArtID=ua.uArtID WHERE u.UrlaubID=" + urlaubID.ToString()))
                {
                    if (!reader.Read())
                        throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));

                    PersID = reader.GetInt32("PersID");
                    Urlaubsjahr = reader.GetInt32("Urlaubsjahr");
                    DateVon = reader.GetZephirDate("dateVon");
                    DateBis = reader.GetZephirDate("dateBis");
                    HalbVon = reader.GetBoolean("bHalbVon");
                    HalbBis = reader.GetBoolean("bHalbBis");
                    gebucht = reader.GetBoolean("bGebucht");
                    anschriftID = reader.GetInt32("AnschriftID");
                    Telefon = reader.GetString("aTelefon");
                    Bemerkungen = reader.GetString("aBemerkungen");

                    vertretungID = reader.GetNullsafeInt("VertretungID", -1);


                    int uArtID = reader.GetNullsafeInt("UArtID");
                    uArt = new PersonalModul.PersonalEinrichtung.Urlaubsart.Urlaubsart(user, uArtID, reader);
                }

                // Copies the type text into urlaubsart, which Save later uses to look the UArtID
                // up again.
                urlaubsart = uArt.uArt;

				modified = false;
				isnew = false;
			}
			catch (System.Exception)
			{
                // Any failure inside the try block, including a missing row, is reported as this
                // single loading error.
                throw new System.ApplicationException(Sprachtools.Translate("Fehler beim Laden des Urlaubs #{0}\" aufgetreten.",urlaubID));
			}
		}

        /// <summary>
        /// Copies the leave data from U1 to U2, but not PersID, urlaubID or the employee. The
        /// address contents are copied into U2's own address through Übernehmen.
        /// </summary>
        private void DatenKopieren(Urlaub U1, Urlaub U2)
        {
            U2.Vertretung   = U1.Vertretung;
            U2.Urlaubsjahr  = U1.Urlaubsjahr;
            U2.DateVon      = U1.DateVon;
            U2.DateBis      = U1.DateBis;
            U2.Telefon      = U1.Telefon;
            U2.Bemerkungen  = U1.Bemerkungen;
            U2.uArt         = U1.uArt;
            U2.urlaubsart   = U1.urlaubsart;
            U2.HalbVon      = U1.HalbVon;
            U2.HalbBis      = U1.HalbBis;
            U2.gebucht      = U1.gebucht;
            U2.Anschrift.Übernehmen(U1.Anschrift);
        }
        
        public void Delete() 
		{
            dbConn.nonquery("DELETE FROM urlaub WHERE UrlaubID=" + urlaubID);
            // After deletion the object is flagged as new and deleted.
            isnew = true;
			deleted = true;
		}

		public void InsertNew() 
		{
			// Runs the INSERT inside a transaction and returns the generated UrlaubID. The object
			// stays flagged as new and modified until Save clears the flags.
			dbConn.BeginTransaction();

            urlaubID = dbConn.InsertValues_ID("urlaub",
                                              new Parameter("UArtID", 1),
                                              new Parameter("PersID", personal.PersID),
                                              new Parameter("AnschriftID", Anschrift.AnschriftID));

			modified = true;
			isnew = true;

			dbConn.Commit();
		}

		public void Save() 
		{
			// Saves the address before the leave row, which refers to the address by its ID.
			Anschrift.Save();

		    // Empty leave type text matches aArt values '' or '{}'; other text is escaped and
		    // matched with LIKE as a substring.
		    string addVal = string.IsNullOrEmpty(urlaubsart) ? " IN ('','{}')" : " LIKE '%" + DbTools.Escape(urlaubsart) + "%'";
		    int uArtID = Convert.ToInt32(dbConn.getScalar("SELECT UArtID FROM urlaubsarten WHERE aArt " + addVal));

            dbConn.UpdateValues("urlaub", "UrlaubID=" + urlaubID, 
                            new Parameter("PersID", DB_Connection.IntToDB(personal.PersID)),
                            new Parameter("aBemerkungen", Bemerkungen),
                            new Parameter("VertretungID", Vertretung),
                            new Parameter("Urlaubsjahr", Urlaubsjahr),
                            new Parameter("aTelefon", Telefon),
                            new Parameter("bGebucht", gebucht),
                            new Parameter("bHalbVon", HalbVon),
                            new Parameter("bHalbBis", HalbBis),
                            new Parameter("dateBis", DateBis),
                            new Parameter("dateVon", DateVon),
                            new Parameter("UArtID", uArtID));
            modified = false;
			isnew = false;
		}

	    public void SplitUrlaub(DatabaseLibrary.ZephirDate KrankVon, DatabaseLibrary.ZephirDate KrankBis)
		{
			// Sickness covers the start of the leave, so the leave now begins the day after the
			// sickness ends. For example, leave from the 10th to the 20th with sickness from the
			// 8th to the 12th now starts on the 13th.
			if(KrankBis>=DateVon && KrankBis<DateBis && KrankVon<=DateVon)
			{
				DateVon=new DatabaseLibrary.ZephirDate(KrankBis.Date.AddDays(1));	
				HalbVon=false;
			}
		
			// Sickness covers the whole leave, so the row is deleted and the method returns
			// without calling Save.
			if(KrankVon<=DateVon && KrankBis>=DateBis)
			{
				Delete();
				return;
			}
			
			// Sickness covers the end of the leave, so the leave now ends the day before the
			// sickness starts. For example, sickness from the 15th to the 25th cuts leave from the
			// 10th to the 20th down to the 10th to the 14th.
			if(KrankVon<=DateBis && KrankVon>DateVon && KrankBis>=DateBis)
			{
				DateBis=new DatabaseLibrary.ZephirDate(KrankVon.Date.AddDays(-1));
				HalbBis=false;
			}

			// Sickness lies inside the leave, so the leave is split into two. For example,
			// sickness from the 12th to the 14th within leave from the 10th to the 20th leaves
			// this object covering the 10th to the 11th. A new leave covering the 15th to the 20th
			// is inserted and saved.
			if(KrankVon>DateVon && KrankBis<DateBis)
			{
				Urlaub splitUrlaub=new Urlaub(personal);
				DatenKopieren(this,splitUrlaub);
				DateBis=new DatabaseLibrary.ZephirDate(KrankVon.Date.AddDays(-1));
				HalbBis=false;
				splitUrlaub.DateVon=new DatabaseLibrary.ZephirDate(KrankBis.Date.AddDays(1));
				splitUrlaub.HalbVon=false;
				splitUrlaub.Save();
			}
			
			Save();
		}
	}
	#endregion

}
