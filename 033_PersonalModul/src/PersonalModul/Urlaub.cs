/*
 * Urlaub loads, edits and writes back one leave entry of an employee from the Urlaub table, joined
 * with its leave type, and Urlaubsliste gathers an employee's entries by booking flag, date, month
 * or period and derives remaining leave days from them. The constructor for a new entry inserts a
 * row with only ID, employee and address right away, so every later Save is an update of that row.
 * Leave length comes from the company calendar's working days minus half days. Genommen splits the
 * taken days into current-year, previous-year and following-year shares, which Resttage and
 * ResttageFolgejahr then subtract. SplitUrlaub trims, deletes or divides an entry so it no longer
 * overlaps a sick period.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using DatabaseLibrary;
using Betriebskalender.Betriebskalendar;
using WindowsControlLibrary.Globalization;
using Jahresabschluss = PersonalModul.PersonalEinrichtung.Jahresabschluss.Jahresabschluss;

namespace PersonalModul
{
	/// <summary>
	/// Beschreibung von Urlaub.
	/// </summary>
	public class Urlaub
	{
		public DB_Connection dbConn;
		
		private Personal personal;
		public int PersID;
		public WindowsControlLibrary.AnschriftControls.Anschrift anschrift;
		public int urlaubID;
		public Benutzerverwaltung.User user;
		public string Nachname, Vorname;
		public int Urlaubsjahr;
		public bool HalbVon;
		public bool HalbBis;
		public Urlaubsart uArt;
		private Personal vertretung;
		/// <summary>
		/// -1 means no substitute is set; Vertretung only loads a Personal when this differs from
		/// -1.
		/// </summary>
		private int vertretungID = -1;
		public string Telefon;
		public string Bemerkungen;
	    public ZephirDate DateVon, DateBis;
		private bool isnew, modified, deleted;
		private int anschriftID;
		/// <summary>
		/// Overwritten on every read of Urlaubslänge, so it holds the most recently computed
		/// length.
		/// </summary>
		public double urlaubstage;
		public bool gebucht;
		public string urlaubsart;
		
		// Konstruktor		
	    public Urlaub(Personal personal, int ID)
		{
		    this.personal = personal;
		    this.user = personal.user;
			dbConn = user.Datenbankverbindung;
		    this.urlaubID = ID;
			this.Nachname = personal.Name;
			this.Vorname = personal.Vorname;
		    // Default year after the last closing; replaced by the stored Urlaubsjahr once the row
		    // is read.
		    this.Urlaubsjahr = personal.AktAbschlussJahr + 1;
		    try
		    {
		    	int uArtID;
		    	
				using(IDataReaderEx rdr = dbConn.getResultReaderEx("SELECT u.*, ua.bBezahlt, ua.bAbgezogen, ua.aBeschreibung, ua.aart FROM urlaub u JOIN urlaubsarten ua ON u.uartid = ua.uartid WHERE u.urlaubid= " + urlaubID))
				{
			   		if (!rdr.Read())
						throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
					this.PersID = DB_Connection.DBToInt(rdr["PersID"]);
			  	    this.Urlaubsjahr = (int)rdr["Urlaubsjahr"];
				    this.DateVon = rdr.GetZephirDate("dateVon");
	         	    this.DateBis = rdr.GetZephirDate("dateBis");
				    this.HalbVon = rdr.GetBoolean("bHalbVon");
			        this.HalbBis = rdr.GetBoolean("bHalbBis");
			        this.gebucht = rdr.GetBoolean("bGebucht");
			        uArtID = rdr.GetNullsafeInt("UArtID");
			        this.vertretungID = DB_Connection.DBToInt(rdr["VertretungID"]);
			        this.anschriftID = DB_Connection.DBToInt(rdr["AnschriftID"]);
			        this.Telefon = rdr["aTelefon"] as string;
			        this.Bemerkungen = rdr["aBemerkungen"] as string;
			        // Urlaubsart is built from the still open reader, so this must stay inside the
			        // using block.
			        this.uArt = new Urlaubsart(user, uArtID, rdr);
				}
		        this.urlaubsart = uArt.uArt;
				this.isnew = true;
				this.modified = true;
		    }
		    catch (Exception)
		    {
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des Urlaubs #{0}\" aufgetreten.", this.urlaubID));
		    }
		}

		/// <summary>
		/// Creates a fresh entry: chooses the leave year, creates an empty address and inserts the
		/// database row immediately through InsertNew, giving the object its urlaubID.
		/// </summary>
		public Urlaub(Personal personal)
		{
		    this.personal = personal;
		    this.user = personal.user;
			dbConn = user.Datenbankverbindung;
			this.Nachname = personal.Name;
			this.Vorname = personal.Vorname;
			if (gebucht)
			{
				if (Jahresabschluss.LetzterJahresabschluss() == 0)
					throw new ApplicationException(Sprachtools.Translate("Es können keine Änderungen im abgeschlossenen Jahr vorgenommen werden, weil kein Jahresabschluss gefunden wurde."));

				this.Urlaubsjahr = this.personal.AktAbschlussJahr;
			}
			else
			{    
		    // When LetzterJahresabschluss returns 0 the year is AktAbschlussJahr + 2, otherwise
		    // AktAbschlussJahr + 1.
		    if (Jahresabschluss.LetzterJahresabschluss() == 0)
    	  this.Urlaubsjahr = this.personal.AktAbschlussJahr + 2;
  	  else
        this.Urlaubsjahr = this.personal.AktAbschlussJahr + 1;
      }
		    this.uArt = new Urlaubsart(user, 0);
		    this.urlaubsart = "";
		    this.anschrift = new WindowsControlLibrary.AnschriftControls.Anschrift();
		    // Because anschrift is set here, the Anschrift property in InsertNew returns this new
		    // instance instead of loading one by ID.
		    this.anschriftID = anschrift.ID;
		    this.InsertNew();
		}

		#region "Eigenschaften"
		public bool IsNew {get{return isnew;}}
		public bool Modified {get{return modified;}}
		public bool Deleted {get{return deleted;}}

		/// <summary>
		/// Returns 0 without both dates or when the leave type is not deducted; otherwise counts
		/// the employee's working days in the period and subtracts 0.5 for one half day or 1 for
		/// two. Example: five working days with only HalbVon set gives 4.5.
		/// </summary>
		public decimal Urlaubslänge
		{
			get
			{
				if (DateVon == null || DateBis == null)
					return 0;
				if (uArt!=null && !uArt.abgezogen)
					return 0;

				urlaubstage=Betriebskalendar.AnzahlArbeitstageImZeitraum(DateVon.Date, DateBis.Date, personal.PersID);
				if (HalbVon && !HalbBis || !HalbVon && HalbBis)
					urlaubstage-=0.5;
				else if (HalbVon && HalbBis)
					urlaubstage-=1;

				return (decimal)urlaubstage;
			}
		}

		/// <summary>
		/// Builds the display text from Urlaubslänge: 0 gives an empty string, 1 gives "1 Tag",
		/// larger values give the number followed by " Tage", e.g. 2.5 gives "2.5 Tage" formatted
		/// by the current culture.
		/// </summary>
		public string Beantragt
		{
			get
			{
				decimal ul = Urlaubslänge;
				if (ul == 0)
					return "";

				if (ul == 0.5m) {
					if(HalbVon || HalbBis)
						return "1 Halber Tag";
					if(ul == 1 && DateVon == null || DateBis == null)
						return "1 Tag";
				    return "";
				}
				string s = "";
				if (ul == 1)
					s += "1 Tag";
				else if (ul > 1)
					s = s + (double)ul + " Tage";
				return s;
			}
		}
		
		public Personal Vertretung
		{
			get
			{
				// Loaded once and cached; the setter replaces the cached object but leaves
				// vertretungID unchanged.
				if (this.vertretung == null && this.vertretungID != -1)
					this.vertretung = new Personal(this.vertretungID);
				return this.vertretung;
			}
			set {this.vertretung = value;}
		}

		/// <summary>
		/// First one or two letters of the leave type name in upper case, e.g. "Urlaub" gives "UR";
		/// a null name gives an empty string.
		/// </summary>
		public string Kürzel
		{
			get
			{
				string kürzel = this.urlaubsart;
				if(kürzel == null) return "";
				if(kürzel != null && kürzel.Length == 1)
				    kürzel = kürzel.Substring(0, 1).ToUpper();
				else if(kürzel != null && kürzel.Length > 1)
				    kürzel = kürzel.Substring(0, 2).ToUpper();
				return kürzel;
			}
		}

		private WindowsControlLibrary.AnschriftControls.Anschrift Anschrift
		{
			get
			{
				// The address is loaded by anschriftID on first access and reused afterwards.
				if (this.anschrift == null)
					this.anschrift = new WindowsControlLibrary.AnschriftControls.Anschrift(anschriftID);
				return this.anschrift;
			}
		}
		#endregion

		// Fehlzeiten wegen Krankheit und Urlaub überschneidungsfrei halten.
		public void SplitUrlaub(ZephirDate krankVon, ZephirDate krankBis)
		{
			Urlaub UlaubNeu;
			// The four checks run in order and later ones see dates already moved by earlier ones.
			// Example with leave 10 to 20: sickness 5 to 12 moves the start to 13; sickness 13 to
			// 15 splits into 10 to 12 and a new entry 16 to 20; sickness 5 to 25 deletes the entry
			// and returns without saving.
			if ( krankBis >= DateVon && krankBis < DateBis && krankVon <= DateVon)
			{
				this.DateVon = new ZephirDate(krankBis.Date.AddDays(1));
				this.HalbVon = false;
			}

			if (krankVon <= DateVon && krankBis >= DateBis)
			{
				this.Delete();
				return;
			}

			if(krankVon <= DateBis && krankVon > DateVon && krankBis >= DateBis)
			{
				this.DateBis = new ZephirDate(krankVon.Date.AddDays(-1));
				this.HalbBis = false;
			}

			if (krankVon > DateVon && krankBis < DateBis)
			{
				// The constructor already inserts a row, so the copy has its own ID before it is
				// saved.
				UlaubNeu = new Urlaub(this.personal);
				DatenKopieren(this, UlaubNeu);
				this.DateBis = new ZephirDate(krankVon.Date.AddDays(-1));
				this.HalbBis = false;
				UlaubNeu.DateVon = new ZephirDate(krankBis.Date.AddDays(1));
				UlaubNeu.HalbVon = false;
				UlaubNeu.Save();
			}
			this.Save();
		}

		// Code von SplitUrlaub
		private void DatenKopieren(Urlaub u1, Urlaub u2)
		{
		    // Copies every editable field; the leave type object is shared, while the address is
		    // copied into the target's own address record through Übernehmen.
		    u2.Vertretung = u1.Vertretung;
		    u2.Urlaubsjahr = u1.Urlaubsjahr;
			u2.DateVon = u1.DateVon;
	        u2.DateBis = u1.DateBis;
	        u2.Telefon = u1.Telefon;
	        u2.Bemerkungen = u1.Bemerkungen;
		    u2.uArt = u1.uArt;
		    u2.urlaubsart = u1.urlaubsart;
		    u2.HalbVon = u1.HalbVon;
		    u2.HalbBis = u1.HalbBis;
		    u2.gebucht = u1.gebucht;
		    u2.Anschrift.Übernehmen(u1.Anschrift);
		}

		#region "DATENBANKOPERATIONEN"
		/// <summary>
		/// Reserves the next UrlaubID and inserts the minimal row in a transaction; Commit runs
		/// only after the insert returns.
		/// </summary>
		public void InsertNew()
		{
		    dbConn.BeginTransaction();
		    urlaubID = dbConn.NextAvailableID("Urlaub", "UrlaubID");
		    dbConn.InsertValues("Urlaub",
			    new Parameter("UrlaubID", urlaubID),
				new Parameter("PersID", personal.PersID),
		    	new Parameter("AnschriftID", Anschrift.AnschriftID));
		    modified = true;
		    isnew = true;
		    dbConn.Commit();
		}

		/// <summary>
		/// Removes the row by ID and flags the object as deleted; the object itself stays usable in
		/// memory.
		/// </summary>
		public void Delete()
		{
			dbConn.nonquery("delete from Urlaub where UrlaubID=" + urlaubID);
			isnew = true;
		    deleted = true;
		}

		/// <summary>
		/// Saves the address first, then looks up UArtID by the leave type name in urlaubsart, so
		/// that name must match an aArt in Urlaubsarten for int.Parse to succeed, and finally
		/// updates all columns of the row.
		/// </summary>
		public void Save()
		{
			Anschrift.Save();
			int id = int.Parse(dbConn.gettext("select UArtID from Urlaubsarten where aArt=?",
				new Parameter("aArt", urlaubsart)));

			dbConn.UpdateValues("Urlaub", "UrlaubID=" + urlaubID,
	  		new Parameter("PersID", DB_Connection.IntToDB(personal.PersID)),
				new Parameter("Urlaubsjahr", Urlaubsjahr),
				new Parameter("dateVon", DateVon),
				new Parameter("dateBis", DateBis),
				new Parameter("bHalbVon", HalbVon),
				new Parameter("bHalbBis", HalbBis),
				new Parameter("UArtID", id),
				new Parameter("aTelefon", Telefon),
				new Parameter("aBemerkungen", Bemerkungen),
				new Parameter("bGebucht", gebucht),
				new Parameter("VertretungID", this.Vertretung));
			isnew = false;
			modified = false;
		}

		#endregion


	}

	/// <summary>
	/// Beschreibung von Urlaubsliste.
	/// </summary>
	public class Urlaubsliste
	{
		public readonly Personal personal;
		/// <summary>
		/// Holds the last Urlaub loaded by a constructor.
		/// </summary>
		public Urlaub urlaub;
		public readonly IList UListe = new ArrayList();
		
		/// <summary>
		/// Loads the employee's entries with the given booking flag, newest start date first.
		/// </summary>
		public Urlaubsliste(Personal personal, bool gebucht)
		{
			this.personal = personal;
			IList l = personal.dbConn.getSingleColumn("select UrlaubID from Urlaub where PersID=" + personal.PersID + " and bGebucht=? order by dateVon desc",
			                          new Parameter("bgebucht", gebucht));
			foreach (string s in l)
			{
				urlaub = new Urlaub(this.personal, int.Parse(s));
				this.UListe.Add(urlaub);
			}
		}
		
		/// <summary>
		/// Loads the entries whose period contains the given date.
		/// </summary>
		public Urlaubsliste(Personal personal, DateTime datum)
		{
			this.personal = personal;
			IList l = personal.dbConn.getSingleColumn("select UrlaubID from Urlaub where PersID=" + personal.PersID + " and '" + DB_Connection.DateTimeToDBString(datum) +
				"'>=dateVon and '" + DB_Connection.DateTimeToDBString(datum) + "'<=dateBis");
			if (l.Count == 0) return;
			foreach (string s in l)
			{
				urlaub = new Urlaub(this.personal, int.Parse(s));
				this.UListe.Add(urlaub);
			}
		}
		
		// Ermittelt Urlaubseinträge des Personals eines Monats.
		// Übergebene Monat und Jahreszahlen entsprechen dem aktuellen Monat und dem letzten Jahresabschluß.
		public Urlaubsliste(Personal personal, int monat, int jahr)
		{
			this.personal = personal;
			// Example: monat 2 in a leap year gives the range day 1 to day 29.
			DateTime von = new DateTime(jahr, monat, 1);
			DateTime bis = new DateTime(jahr, monat, DateTime.DaysInMonth(jahr, monat));
			// The not(ends before or starts after) test also keeps entries that only partly fall
			// into the month.
			IList l = personal.dbConn.getSingleColumn("select UrlaubID from Urlaub where PersID=" + personal.PersID + " and not(dateBis<'" + DB_Connection.DateTimeToDBString(von) +
				"' or dateVon>'" + DB_Connection.DateTimeToDBString(bis) + "') order by dateVon");
			if (l.Count == 0) return;

			foreach (string s in l)
		    {
				urlaub = new Urlaub(this.personal, int.Parse(s));
				this.UListe.Add(urlaub);
			}
		}

		// Ermittelt die Urlaubseinträge im Betrachtungszeitraum.
		// Bei der Auswertung der Urlaubsliste in der Monatsteilnehmerliste.
		public Urlaubsliste(Personal personal, DateTime von, DateTime bis)
		{
			this.personal = personal;
			// Same overlap test as the monthly constructor, for an arbitrary period.
			IList l = personal.dbConn.getSingleColumn("select UrlaubID from Urlaub where PersID=" + personal.PersID + " and not(dateBis<'" + DB_Connection.DateTimeToDBString(von) +
				"' or dateVon>'" + DB_Connection.DateTimeToDBString(bis) + "') order by dateVon");
			if (l.Count == 0) return;
			foreach (string s in l)
			{
				urlaub = new Urlaub(this.personal, int.Parse(s));
				this.UListe.Add(urlaub);
			}
		}
		
		// Aufteilung der genommenen Urlaubstage.
		// Wird von "Resttage" und "ResttageFolgejahr" verwendet.
    public decimal[] Genommen
    {
      get
      {
        // erg[0] is the current-year entitlement used, erg[1] the previous-year remainder used,
        // erg[2] the overflow into the following year plus entries of any other Urlaubsjahr.
        // Current-year days use up the remainder first. Example: RestVJ 5, Gesamt 30, current 40,
        // other 2 gives erg[1] 5, erg[0] 25, erg[2] 10 + 2 = 12.
        decimal[] erg = new decimal[3];
        decimal ul = 0;			// Urlaub aktuelles Jahr
        decimal ulvg = 0;		// Urlaub vergangenes Jahr
        decimal rvj = this.personal.RestVJ;
        foreach (Urlaub urlaub in UListe)
        {
          if (urlaub.Urlaubsjahr == personal.AktAbschlussJahr + 1)
            ul += urlaub.Urlaubslänge;
          else 
            ulvg += urlaub.Urlaubslänge;
        }

        // Expired days lower the usable remainder only when positive.
        if (this.personal.verfallenerUrl > 0)
          rvj -= this.personal.verfallenerUrl;

        if (ul >= rvj)
        {
          erg[1] = rvj;
          ul -= erg[1];
          if (ul >= this.Gesamt - erg[1])
          {
            erg[0] = this.Gesamt - erg[1];
            erg[2] = ul - erg[0];
          }
          else
          {
            erg[0] = ul;
            erg[2] = 0;
          }
        }
        else
        {
          erg[1] = ul;
          erg[0] = 0;
          erg[2] = 0;
        }
        erg[2] += ulvg;
        return erg;
	    }
    }

        //Auflistung der Resttage im aktuellen Jahr
        public decimal Resttage
		{
			get
			{
				decimal r = 0;
                decimal[] erg = this.Genommen;
                // With the example from Genommen: 30 - 25 - 5 = 0.
                r = this.Gesamt - erg[0] - erg[1];
                return r;
			}
		}
		
        //Auflistung der Resttage im Folgejahr
        public decimal ResttageFolgejahr
		{
			get
			{
				// With the example from Genommen and 30 annual days: 30 - 12 = 18.
				return this.personal.AnzUtage - this.Genommen[2];
			}
		}
		
        //Hier wird die volle Urlaubsanzahl ermittelt
        public decimal Gesamt
        {
            get
            {
                // Annual days plus remainder and extra days, minus expired days, plus leave
                // carried over from Vortragsdaten.
                return this.personal.AnzUtage + this.personal.RestVJ + this.personal.Zusatzurlaub - this.personal.verfallenerUrl + Arbeitszeiterfassung.Vortragsdaten.VortragUrlaub(this.personal);
            }
        }

        public decimal GesamtFolgeJahr
        {
            get
            {
                return this.personal.AnzUtage;
            }
        }

        //Hier wird die Anzahl der Resttage im aktuellen Jahr ohne den angegebenen Urlaub ermittelt
        public decimal ResttageOhneAkt(int id)
		{
            // Counts only current-year entries other than the given ID, so the remaining days are
            // computed as if that entry were absent.
            decimal r = 0;
			foreach (Urlaub urlaub in this.UListe)
			{
                if (urlaub.urlaubID != id && urlaub.Urlaubsjahr == personal.AktAbschlussJahr + 1)
					r += urlaub.Urlaubslänge;
			}
			return this.Gesamt - r;
		}

        public decimal ResttageOhneAktFolgejahr(int id)
        {
            decimal r = 0;
            foreach (Urlaub urlaub in this.UListe)
            {
                // Only entries of the following year count; they are subtracted from that year's
                // annual days.
                if (urlaub.Urlaubsjahr == personal.AktAbschlussJahr + 2 && urlaub.urlaubID != id)
                    r += urlaub.Urlaubslänge;
            }
            // Following-year annual days minus the other following-year entries; Gesamt-style
            // remainders and extra days do not enter here.
            return this.GesamtFolgeJahr - r;
        }

		public static DateTime UStatus(Personal pers, DateTime date)
    	{
    		// Returns dateBis of the first entry covering the date, or DateTime.MinValue when none
    		// does; it queries through the current user's connection and filters on pers.ID.
    		DateTime result = DateTime.MinValue;
    		using(IDataReaderEx rdr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("select * from Urlaub where PersID=" + pers.ID + " and '" + DB_Connection.DateTimeToDBString(date) + "'>=dateVon and '" +
	    	                                                                       DB_Connection.DateTimeToDBString(date) + "' <= dateBis"))
	    	{
		    	if (rdr.Read())
		    		result = rdr.GetDateTime("dateBis");
	    	}
	    	return result;
    	}

		public void UrlaubeBuchen(int jahr)
		{
			// Marks matching entries in memory only; Save must follow to write bGebucht.
			foreach (Urlaub u in this.UListe)
			{
				if(u.Urlaubsjahr == jahr)
					u.gebucht = true;
			}
	    }

		public void Save()
		{
			foreach (Urlaub u in this.UListe)
				u.Save();
		}

		public void Delete()
		{
			// Deletes every row of the employee in the database; UListe keeps its objects.
			this.personal.dbConn.nonquery("delete from urlaub where PersID=" + personal.PersID);
		}
	}
}
