/*
 * Represents one cash book tied to a single database row. The user constructor inserts the row at
 * once, stamped with the opening user, the server time and the current booking period's year. The
 * ID constructor reads an existing row through Load, and both constructors then attach a row
 * locker keyed on the ID. Delete reaches edit mode through QueryEditmode, which reloads the
 * fields, and Save writes the editable fields back and marks the lock as modified. Totals and
 * status checks query the Kassenbeleg rows reached through this book's Kassenblatt rows, and
 * related sheets, users and the template document are built from their IDs on request.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;

namespace BuchungModul
{
  public class Kassenbuch : DatabaseLibrary.Base.ILockableDatensatz
  {
    private DatabaseLibrary.DB_Connection dbConn;
    private Benutzerverwaltung.User user;
    private WindowsControlLibrary.DataRowLocker rowVersionInfo;
    /// <summary>
    /// Set only by the creating constructor and cleared by Save; Reject uses it to decide whether
    /// the already inserted row must be deleted.
    /// </summary>
    private bool isNew;
    private bool modified;
    /// <summary>
    /// Set at the end of a successful Delete; a second Delete then throws before touching the
    /// database.
    /// </summary>
    private bool deleted;

    private int kassenbuchID;
    private int jahrID;
    private decimal anfangsbestand;
    private decimal einnahmenBetrag;
    private decimal ausgabenBetrag;
    /// <summary>
    /// Recomputed by Ausrechnen_Kassenbuch as anfangsbestand + einnahmenBetrag - ausgabenBetrag,
    /// but also freely settable through Endbestand.
    /// </summary>
    private decimal endbestand;
    private decimal minbestand;
    private decimal maxbestand;
    private int geoeffnetUserID;
    private int abgeschlossenUserID;
    private string bezeichnung;
    /// <summary>
    /// Holds the book number as a string; the Nummer property converts it to and from int.
    /// </summary>
    private WindowsControlLibrary.LaufendeNummern.LaufendeNummer nummer;
    private DatabaseLibrary.ZephirDate dateEroeffnet;
    private DatabaseLibrary.ZephirDate dateAbgeschlossen;
    private int kontoID;
    /// <summary>
    /// Not loaded or saved; it is rebuilt as "S " plus the account number whenever Sachkonto is
    /// resolved or assigned.
    /// </summary>
    private string kontoNr;
    private FiBuModul.Base.IKontoInterface sachkonto;
    private FiBuModul.Base.IKontoInterface gegenkonto;
    private int gegenkontoID;
    /// <summary>
    /// Works together with gegenkontoID: GegenKonto can only build the account lazily when both a
    /// valid ID and this type are present.
    /// </summary>
    private FiBuModul.Base.KontoArt gegenkontoArt;
    private EinnahmeAusgabeTyp einnahmeAusgabeTyp;
    private bool abgeschlossen;
    private int vorlageBelegID;
    /// <summary>
    /// Lazily filled by VorlageBeleg, either loaded by vorlageBelegID or newly created.
    /// </summary>
    private BelegeModul.IBeleg vorlageBeleg;
    /// <summary>
    /// Replaced by a new list on each Kassenblätter call.
    /// </summary>
    private IList einträge = new ArrayList();

    public Kassenbuch(Benutzerverwaltung.User user)
    {
      this.user = user;
      this.isNew = true;
      this.dbConn = this.user.Datenbankverbindung;
      this.geoeffnetUserID = this.user.UserID;
      this.abgeschlossenUserID = 0;
      // The period is fetched only to take its JahrID for the new row.
      FiBuModul.BuchungPeriode periode = FiBuModul.BuchungPeriode.GetAktBuchungsPeriode();
      // Uses the database connection's time rather than the local clock, so the opening date
      // follows the server.
      this.dateEroeffnet = new DatabaseLibrary.ZephirDate(this.dbConn.GetDateTime());
      this.einnahmeAusgabeTyp = EinnahmeAusgabeTyp.Einnahme;
      this.abgeschlossen = false;
      this.jahrID = periode.JahrID;
      // The condition " 1=1" matches every Kassenbuch row, so no subset of rows is passed as a
      // restriction for the number.
      this.nummer = new WindowsControlLibrary.LaufendeNummern.LaufendeNummer(this.dbConn, false, "Kassenbuch", "Nummer", " 1=1");

      // The row is inserted here, before any Save, so a new book already exists in the table;
      // Reject deletes it again while isNew is still set.
      this.kassenbuchID = this.dbConn.InsertValues_ID("Kassenbuch",
        new DatabaseLibrary.Parameter("GeoeffnetUserID", this.user),
        new DatabaseLibrary.Parameter("dateEroeffnet", this.dateEroeffnet),
        new DatabaseLibrary.Parameter("babgeschlossen", this.abgeschlossen),
        new DatabaseLibrary.Parameter("jahrID", this.jahrID),
        new DatabaseLibrary.Parameter("Nummer", this.nummer)
        );

      // The locker needs the row ID, so it can only be created after the insert has returned
      // kassenbuchID.
      this.rowVersionInfo = this.CreateDataRowLocker();
    }

    /// <summary>
    /// Reads an existing book; Load throws ZephirRecordNotFoundException when no row has this ID,
    /// which is also the path KassenbuchLaden takes when it passes -1.
    /// </summary>
    public Kassenbuch(Benutzerverwaltung.User user, int KassenbuchID)
    {
      this.user = user;
      this.dbConn = user.Datenbankverbindung;
      this.kassenbuchID = KassenbuchID;
      this.Load();
      this.rowVersionInfo = this.CreateDataRowLocker();
    }

    public int ID
    {
      get { return kassenbuchID; }
    }

    public int JahrID
    {
      get { return jahrID; }
      set { jahrID = value; }
    }

    public int Nummer
    {
      // int.Parse throws a FormatException if the stored number string is not numeric.
      get { return int.Parse(this.nummer.Nummer); }
      set { this.nummer.Nummer = value.ToString(); }
    }

    public Benutzerverwaltung.User GeoeffnetBearbeiter
    {
      // Builds a new User object on every read when the stored ID is valid and returns null
      // otherwise; Save passes this object as the GeoeffnetUserID value.
      get
      {
        if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(geoeffnetUserID))
          return new Benutzerverwaltung.User(user, geoeffnetUserID);
        else
          return null;
      }
    }

    public FiBuModul.Base.IKontoInterface Sachkonto
    {
      get
      {
        // Loads the account only once, and only for a valid kontoID; later reads return the cached
        // object.
        if (this.sachkonto == null && DatabaseLibrary.Base.DatensatzToolkit.IsValidID(kontoID))
        {
          this.sachkonto = new FiBuModul.SachKonto(kontoID);
          this.kontoNr = "S " + sachkonto.KontoNr;
        }
        return sachkonto;
      }
      set
      {
        // Assigning keeps kontoID and kontoNr in step with the object; null resets them to 0 and
        // an empty string.
        sachkonto = value;
        if (sachkonto != null)
        {
          kontoID = sachkonto.ID;
          kontoNr = "S " + sachkonto.KontoNr;
        }
        else
        {
          kontoID = 0;
          kontoNr = "";
        }
      }
    }

    public Benutzerverwaltung.User AbgeschlossenBearbeiter
    {
      get
      {
        if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(abgeschlossenUserID))
          return new Benutzerverwaltung.User(user, abgeschlossenUserID);
        else
          return null;
      }
    }

    public bool Abgeschlossen
    {
      get { return abgeschlossen; }
      // Only changes the field; Save does not write babgeschlossen, and the flag reaches the table
      // only through Abschließen.
      set { abgeschlossen = value; }
    }

    public string Bezeichnung
    {
      get { return bezeichnung; }
      set { bezeichnung = value; }
    }

    public DatabaseLibrary.ZephirDate DateAbgeschlossen
    {
      get { return dateAbgeschlossen; }
    }

    public DatabaseLibrary.ZephirDate DateEroeffnet
    {
      get { return dateEroeffnet; }
    }

    public decimal Anfangsbestand
    {
      get { return anfangsbestand; }
      set { anfangsbestand = value; }
    }

    public decimal EinnahmenBetrag
    {
      // Read-only; the value comes from Load or from the last Ausrechnen_Kassenbuch call.
      get { return einnahmenBetrag; }      
    }

    public decimal AusgabenBetrag
    {
      get { return ausgabenBetrag; }
    }

    public decimal Endbestand
    {
      get { return endbestand; }
      set { endbestand = value; }
    }

    public bool AbgeschlosseneBelege
    {
      get
      {
        // Runs a fresh count on each read: any Kassenbeleg with babgeschlossen = 1 in one of this
        // book's sheets makes the result true, and Delete refuses in that case.
        int count = int.Parse(dbConn.gettext("select count(*) " +
          "from Kassenbeleg k " +
          "left join kassenblatt kb on kb.KassenblattID=k.KassenblattID " +
          "where babgeschlossen=1 and KassenbuchID =" + ID));
        return (count > 0);
      }
    }

    public EinnahmeAusgabeTyp EinnahmeAusgabeTyp
    {
      get
      {
        return einnahmeAusgabeTyp;
      }
      set
      {
        einnahmeAusgabeTyp = value;
      }
    }

    public decimal MinBestand
    {
      get { return minbestand; }
      set { minbestand = value; }
    }

    public decimal MaxBestand
    {
      get { return maxbestand; }
      set { maxbestand = value; }
    }

    public FiBuModul.Base.IKontoInterface GegenKonto
    {
      get
      {
        // Builds the account through the factory only when nothing is cached, the ID is valid and
        // the account type is known.
        if (this.gegenkonto == null && DatabaseLibrary.Base.DatensatzToolkit.IsValidID(gegenkontoID) && gegenkontoArt != null)
          this.gegenkonto = FiBuModul.KontoFactory.CreateKonto(gegenkontoID, gegenkontoArt);
        return gegenkonto;
      }
      set
      {
        // Keeps gegenkontoID and gegenkontoArt consistent with the assigned account; null clears
        // both.
        this.gegenkonto = value;
        if (this.gegenkonto != null)
        {          
          this.gegenkontoID = gegenkonto.ID;
          this.gegenkontoArt = gegenkonto.KontoArt;          
        }
        else
        {          
          this.gegenkontoID = 0;
          this.gegenkontoArt = null;          
        }        
      }
    }


    /// <summary>
    /// Overwrites the stored fields from the row with kassenbuchID and throws if the row is
    /// missing; cached account and template objects are left as they are.
    /// </summary>
    private void Load()
    {      
      using (DatabaseLibrary.IDataReaderEx reader = dbConn.getResultReaderEx("select * from Kassenbuch where KassenbuchID=" + kassenbuchID))
      {
        if (!reader.Read())
          throw new DatabaseLibrary.Base.ZephirRecordNotFoundException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Kein Kassenbuch gefunden!"));

        // The number column is read as text and wrapped in a LaufendeNummer, so Nummer parses it
        // again on access.
        nummer = new WindowsControlLibrary.LaufendeNummern.LaufendeNummer(reader["Nummer"].ToString());
        bezeichnung = reader.GetString("aBezeichnung");
        anfangsbestand = reader.GetDecimal("fpAnfangsbestand");
        einnahmenBetrag = reader.GetDecimal("fpEinnahme_Betrag");
        ausgabenBetrag = reader.GetDecimal("fpAusgabe_Betrag");
        endbestand = reader.GetDecimal("fpEndbestand");
        minbestand = reader.GetDecimal("fpMinbestand");
        maxbestand = reader.GetDecimal("fpMaxbestand");
        geoeffnetUserID = reader.GetNullsafeInt("GeoeffnetUserID");
        abgeschlossenUserID = reader.GetNullsafeInt("abgeschlossenUserID");
        abgeschlossen = reader.GetBoolean("babgeschlossen");
        dateEroeffnet = reader.GetZephirDate("dateEroeffnet");
        dateAbgeschlossen = reader.GetZephirDate("dateAbgeschlossen");
        kontoID = reader.GetNullsafeInt("kontoID");
        gegenkontoID = reader.GetNullsafeInt("gegenkontoID");
        // The two type columns are read with GetInt32 rather than the null-safe getters and mapped
        // to their type objects through GetByID.
        gegenkontoArt = FiBuModul.Base.KontoArt.GetByID(reader.GetInt32("eGegenkontoTyp"));
        einnahmeAusgabeTyp = EinnahmeAusgabeTyp.GetByID(reader.GetInt32("eEinnahmeAusgabeTyp"));
        jahrID = reader.GetNullsafeInt("jahrID");
        vorlageBelegID =reader.GetNullsafeInt("vorlageBelegID");
      }
    }

    /// <summary>
    /// Writes the editable fields to the existing row; the row must already exist, since both
    /// constructors either insert or read it.
    /// </summary>
    public void Save()
    {
      try
      {
        // jahrID and kontoID go through NullsafeInt, while GegenkontoID is passed unchanged.
        dbConn.UpdateValues("Kassenbuch",
          "KassenbuchID = " + ID,
          new DatabaseLibrary.Parameter("aBezeichnung", bezeichnung),
          new DatabaseLibrary.Parameter("Nummer", Nummer),
          new DatabaseLibrary.Parameter("fpAnfangsbestand", anfangsbestand),
          new DatabaseLibrary.Parameter("fpEinnahme_Betrag", einnahmenBetrag),
          new DatabaseLibrary.Parameter("fpAusgabe_Betrag", ausgabenBetrag),
          new DatabaseLibrary.Parameter("fpEndbestand", endbestand),
          new DatabaseLibrary.Parameter("fpMinbestand", minbestand),
          new DatabaseLibrary.Parameter("fpMaxbestand", maxbestand),
          new DatabaseLibrary.Parameter("jahrID", DatabaseLibrary.DB_Connection.NullsafeInt(jahrID)),
          new DatabaseLibrary.Parameter("KontoID", DatabaseLibrary.DB_Connection.NullsafeInt(kontoID)),
          new DatabaseLibrary.Parameter("GegenkontoID", gegenkontoID),
          new DatabaseLibrary.Parameter("eGegenkontoTyp", this.gegenkontoArt),
          new DatabaseLibrary.Parameter("eEinnahmeAusgabeTyp", this.einnahmeAusgabeTyp),
          new DatabaseLibrary.Parameter("GeoeffnetUserID", this.GeoeffnetBearbeiter),
          new DatabaseLibrary.Parameter("VorlageBelegID", this.VorlageBeleg));
        // The lock is marked as modified and the flags are reset only after the update succeeded;
        // a failed update leaves isNew and modified as they were.
        this.rowVersionInfo.Modify();
        this.isNew = false;
        this.modified = false;
      }
      catch (DatabaseLibrary.Base.ZephirDuplicateEntryException)
      {
        // A duplicate-entry error from the update is reported as a translated message about the
        // number.
        throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten"));
      }
      catch (Exception error)
      {        
        throw error;
      }
    }

    /// <summary>
    /// Counting KassenbelegID skips the NULLs produced by the left joins, so sheets without entries
    /// add nothing and a book without sheets gives 0.
    /// </summary>
    private int EinträgeCount()
    {
      return int.Parse(dbConn.gettext("SELECT  count(KassenbelegID) " +
        "from Kassenbuch k " +
        "left join Kassenblatt kb on k.KassenbuchID = kb.KassenbuchID " +
        "left join Kassenbeleg e on kb.KassenblattID = e.KassenblattID " +
        "where kb.KassenbuchID = " + ID));
    }

    /// <summary>
    /// Recomputes the totals from the entries, stores them on the object and writes them straight
    /// to the row, independently of Save and of edit mode.
    /// </summary>
    public decimal Ausrechnen_Kassenbuch()
    {
      DatabaseLibrary.IDataReaderEx reader = null;
      try
      {
        // With no entries the sums query is skipped and both totals become zero.
        if (this.EinträgeCount() == 0)
        {
          einnahmenBetrag = 0.00M;
          ausgabenBetrag = 0.00M;          
        }
        else
        {
          string sqlText;

          sqlText = "SELECT  sum(fpEinnahmen) Einnahmen, sum(fpAusgaben) Ausgaben " +
              "from Kassenbuch k " +
              "left join Kassenblatt kb on k.KassenbuchID = kb.KassenbuchID " +
              "left join Kassenbeleg e on kb.KassenblattID = e.KassenblattID " +
              "where kb.KassenbuchID = " + ID + " group by kb.KassenbuchID";

          // The query groups by book, so a book with entries yields one row holding the two sums.
          reader = dbConn.getResultReaderEx(sqlText);
          if (reader.Read())
          {
            einnahmenBetrag = reader.GetDecimal("Einnahmen");
            ausgabenBetrag = reader.GetDecimal("Ausgaben");
          }
          else
          {
            einnahmenBetrag = 0.00M;
            ausgabenBetrag = 0.00M;            
          }
        }
          
        // Example: Anfangsbestand 100.00, receipts 50.00, expenses 30.00 give an Endbestand of
        // 120.00.
        endbestand = this.anfangsbestand + einnahmenBetrag - ausgabenBetrag;


        dbConn.UpdateValues("Kassenbuch",
          "KassenbuchID = " + this.kassenbuchID,
          new DatabaseLibrary.Parameter("fpEndbestand", endbestand),
          new DatabaseLibrary.Parameter("fpEinnahme_Betrag", einnahmenBetrag),
          new DatabaseLibrary.Parameter("fpAusgabe_Betrag", ausgabenBetrag));
      }
      catch (ApplicationException error)
      {        
        throw error;
      }
      finally
      {
        // The reader is only opened in the branch with entries, so it is disposed only when it was
        // actually created.
        if (reader != null)
          reader.Dispose();        
      }

      return endbestand;
    }

    /// <summary>
    /// Walks the entries by their Nummer and returns false as soon as the running balance drops
    /// below zero, true otherwise.
    /// </summary>
    public bool BeständePrüfen()
    {
      decimal bestand = new decimal(0);
      decimal einnahme = new decimal(0);
      decimal ausgaben = new decimal(0);

      // anzahl is the number of entries and sets the upper bound for the numbers checked in the
      // loop.
      int anzahl = int.Parse(dbConn.gettext("select count(*) " +
        "from Kassenbeleg k " +
        "left join Kassenblatt kb on kb.KassenblattID=k.KassenblattID " +        
        "where KassenbuchID = " + this.kassenbuchID));

      for (int i = 1; i <= anzahl; i++)
      {
        // Each step sums all entries numbered up to i, so two queries are issued per entry.
        einnahme = decimal.Parse(dbConn.gettext("SELECT sum(fpEinnahmen) " +
          "from Kassenbeleg k " +
          "left join Kassenblatt kb on kb.KassenblattID=k.KassenblattID " +            
          "where KassenbuchID = " + this.kassenbuchID + " and k.Nummer <= " + i));
        ausgaben = decimal.Parse(dbConn.gettext("SELECT sum(fpAusgaben) " +
          "from Kassenbeleg k " +
          "left join Kassenblatt kb on kb.KassenblattID=k.KassenblattID " +            
          "where KassenbuchID = " + this.kassenbuchID + " and k.Nummer <= " + i));

        // Example: Anfangsbestand 10, entry 1 with a receipt of 20, entry 2 with an expense of 35
        // give balances of 30 and then -5, so the method returns false at i = 2.
        bestand = this.anfangsbestand + einnahme - ausgaben;
        if (bestand < 0)
          return false;
      }

      return true;
    }
    #region ILockableDatensatz

    public bool IsNew
    {
      get { return isNew; }
    }

    public void SetModified()
    {
      modified = true;
    }

    public bool Modified
    {
      get
      {
        return (modified);
      }
    }
    
    public bool Deleted
    {
      get { return (deleted); }
    }
    #endregion

    /// <summary>
    /// Compares this book's opening balance with the closing balance of the book with the next
    /// lower ID and returns a warning text, or an empty string when they match.
    /// </summary>
    public string AnfangsbestandSoll
    {
      get
      {
        string warning = "";

        string vorherEndbestand = dbConn.gettext("select " +
          "fpEndbestand from Kassenbuch where KassenbuchID < " + kassenbuchID +
          " order by KassenbuchID desc limit 1");

        // Without an earlier book the query returns null and no warning is produced.
        if (vorherEndbestand == null)
          return "";

        // Example: previous closing balance 250, this opening balance 200, so the text reports
        // both values; with 250 and 250 the result is empty.
        if (decimal.Parse(vorherEndbestand) != this.Anfangsbestand)
          warning = "Der Anfangsbestand (" + this.Anfangsbestand
            + ") simmt nicht mit dem Endbestand des vorherigen Kassenbuches ("
            + decimal.Parse(vorherEndbestand)
            + ") überein!\n";
        return warning;
      }
    }

    public bool EinträgeVerbucht
    {
      get
      {
        // True when no entry in this book's sheets still has bVerbucht = 0; the inner join makes a
        // book without sheets count as booked.
        return (int.Parse(dbConn.gettext("select count(*)" +
          " from Kassenbeleg k join Kassenblatt kb on kb.KassenblattID = k.KassenblattID" +
          " where k.bVerbucht = 0 and KassenbuchID = " + this.kassenbuchID)) == 0);        
      }
    }

    public bool KassenblätterAbgeschlossen
    {
      get
      {
        // True only when every sheet of this book is both booked and closed.
        return (int.Parse(dbConn.gettext("select count(*) from Kassenblatt k " +
          "where (k.bVerbucht = 0 or k.bAbgeschlossen = 0) and KassenbuchID = " + this.kassenbuchID)) == 0);
      }
    }

    public bool SitzungenAbgeschlossen
    {
      get
      {
        // Counts sessions with eStapelKennzeichen = 0 whose bookings lead to an entry in one of
        // this book's sheets; the inner join on Kassenblatt drops sessions without such a path.
        return (int.Parse(dbConn.gettext("select count(*) from sitzung s " +
					"left join buchung b on s.sitzungid=b.sitzungid " +
					"left join Kassenbeleg k on b.buchungid = k.buchungid " +
          "join Kassenblatt kb on kb.KassenblattID = k.KassenblattID " +
					"where eStapelKennzeichen=0 and kb.KassenbuchID = "+ this.kassenbuchID))==0);
      }          
    }

    #region ILockableDatensatz

		/// <summary>
		/// For a new book, removes the row the constructor inserted; in every case the modified
		/// flag ends up false.
		/// </summary>
		public void Reject()
		{
			if (isNew)
			{
				modified = false;
				this.Delete();
			}
			modified = false;
		}

    /// <summary>
    /// Checks run in this order: already deleted, book closed, closed entries present; only then is
    /// edit mode requested and data removed.
    /// </summary>
    public void Delete()
    {
      try
      {
        if (deleted)
          throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Das Kassenbuch ist bereits gelöscht!"));
        if (abgeschlossen)
          throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Das Kassenbuch ist bereits geschlossen. " +
            "Buchungen sind bereits abgeschlossen" +
            "\nund können nicht mehr gelöscht werden!"));
        if (this.AbgeschlosseneBelege)
          throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Das Kassenbuch enthält bereits abgeschlossene Kassenbelege" +
            "\nund kann nicht mehr gelöscht werden!"));
        // Acquires the row lock and reloads the fields, and throws if another user is editing, so
        // nothing has been deleted yet at that point.
        this.QueryEditmode();
        // The user assignments of this book are deleted before the book row itself.
        System.Collections.IList kassenbuchUserList = GetKBUser();
            foreach (Kassenbuchuser kbUser in kassenbuchUserList)
            {
                kbUser.Delete();
            }

        // nr is this book's number and count the number of all book rows; these decide whether
        // later books are renumbered.
        int nr = this.Nummer;
        int count = int.Parse(dbConn.gettext("select count(*) from Kassenbuch "));

        // If this book is not the last one and more than one book exists, later numbers are moved
        // down by one. Example: with 5 books, deleting number 2 turns 3, 4 and 5 into 2, 3 and 4.
        if (nr != count && count > 1)
        {
          this.dbConn.nonquery("delete from Kassenbuch where KassenbuchID = " + kassenbuchID);
          for (int i = nr + 1; i <= count; i++)
          {
            int nrNeu = i - 1;
            // Runs upward from nr + 1, so each number moves into the value the previous step has
            // just vacated.
            this.dbConn.UpdateValues("Kassenbuch", "Nummer = " + i,
							new DatabaseLibrary.Parameter("Nummer", nrNeu));
          }
        }
        else
        {
                this.dbConn.nonquery("delete from Kassenbuch where KassenbuchID= " + kassenbuchID);
        }
				  
			    deleted = true;
      }
      catch (ApplicationException error)
      {
        // A constraint error is turned into the message that entries still exist; other
        // application errors are passed on unchanged.
        if (error is DatabaseLibrary.Base.ZephirConstraintException)
          throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Das Kassenbuch kann nicht gelöscht werden da Kassenbelege vorhanden sind."));
        else
          throw error;
      }
    }
    #endregion

    #region Listen

    /// <summary>
    /// Loads the sheets of this book ordered by their number, one Kassenblatt object per ID, and
    /// returns the newly assigned einträge list.
    /// </summary>
    public IList Kassenblätter()
    {
      einträge = new ArrayList();
      System.Collections.IList column = user.Datenbankverbindung.getSingleColumn("select KassenblattID from Kassenblatt " +
				"where KassenbuchID =" + this.ID+ " order by Nummer");
      foreach (string x in column)
      {
        Kassenblatt kassenblatt
          = new Kassenblatt(this.user, int.Parse(x));
        einträge.Add(kassenblatt);
      }
      return einträge;
    }

    public static System.Collections.IList AlleOffenenKassenbuchenIDs(Benutzerverwaltung.User user)
    {
      // Selects books with babgeschlossen = 0 that were opened by this user.
      System.Collections.IList column = user.Datenbankverbindung.getSingleColumn("select KassenbuchID from Kassenbuch where babgeschlossen = 0 and GeoeffnetUserID = " + user.UserID);
      return column;
    }

    #endregion

    /// <summary>
    /// Marks the given book as closed in memory, then writes the flag, the closing user and the
    /// server time to its row.
    /// </summary>
    public static void Abschließen(Benutzerverwaltung.User user, Kassenbuch aktKassenbuch)
    {
      try
      {
        aktKassenbuch.abgeschlossen = true;
        aktKassenbuch.abgeschlossenUserID = user.UserID;
        aktKassenbuch.dateAbgeschlossen = new DatabaseLibrary.ZephirDate(user.Datenbankverbindung.GetDateTime());

        user.Datenbankverbindung.UpdateValues("Kassenbuch", "KassenbuchID=" + aktKassenbuch.ID,
          new DatabaseLibrary.Parameter("babgeschlossen", aktKassenbuch.abgeschlossen),
          new DatabaseLibrary.Parameter("abgeschlossenUserID", user.UserID),
          new DatabaseLibrary.Parameter("dateAbgeschlossen", aktKassenbuch.dateAbgeschlossen));
      }
      catch (ApplicationException)
      {
        // On failure the connection's transaction is rolled back; application errors are replaced
        // by a generic translated message.
        user.Datenbankverbindung.Rollback();
        throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler beim Schließen aufgetreten"));
      }
      catch (Exception error)
      {
        user.Datenbankverbindung.Rollback();
        throw error;
      }
    }

    /// <summary>
    /// Finds an open book by its number; when none matches, the ID -1 is passed to the loading
    /// constructor.
    /// </summary>
    public static Kassenbuch KassenbuchLaden(Benutzerverwaltung.User user, int nummer)
    {
      string kbId = user.Datenbankverbindung.gettext("select KassenbuchID from Kassenbuch where bAbgeschlossen = 0 and Nummer =" + nummer);
      if (kbId == null)
        return new Kassenbuch(user, -1);
      else
        return new Kassenbuch(user, int.Parse(kbId));
    }




    /// <summary>
    /// Each call queries the assignment IDs again and builds a new Kassenbuchuser for each of them.
    /// </summary>
    public System.Collections.IList GetKBUser()
    {
      System.Collections.IList liste = new System.Collections.ArrayList();
      string strSql = "SELECT KassenbuchuserID FROM Kassenbuchuser WHERE KassenbuchID = " + ID;
      System.Collections.IList nummern = dbConn.getSingleColumn(strSql);
      foreach (string nummer in nummern)
      {
        liste.Add(new Kassenbuchuser(user, int.Parse(nummer)));
      }
      return liste;
    }

    public bool IsKBUser(Benutzerverwaltung.User user)
    {
      if (user == null)
        return false;

      // Any right on role "49", or a true answer for RoleAccess.None on it, grants access before
      // the assignment list is checked.
      if (Rechte2String("49", user) != "" ||
        user.RolePermission("49", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.None))
        return true;

      System.Collections.IList lstAllKBUser = this.GetKBUser();
      foreach (Kassenbuchuser kbUser in lstAllKBUser)
      {
        // Otherwise access depends on the user's ID matching the user of one of this book's
        // assignments.
        if (kbUser.KBUser.ID == user.ID)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Builds a code from the rights on a role in the fixed order L, S, N, X for list, read, edit
    /// and delete. Example: list and read only give "LS"; an empty role or a null user gives "".
    /// </summary>
    public static string Rechte2String(string rolle, Benutzerverwaltung.User user)
    {
      string recht = "";
      if (rolle != "" && user != null)
      {
        recht += user.RolePermission(rolle, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.List) ? "L" : "";
        recht += user.RolePermission(rolle, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Read) ? "S" : "";
        recht += user.RolePermission(rolle, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Edit) ? "N" : "";
        recht += user.RolePermission(rolle, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Delete) ? "X" : "";
      }
      return recht;
    }

    public bool QueryEditmode()
    {
      try
      {
        // When the locker grants edit mode, the fields are reloaded so that edits start from the
        // current row values.
        if (rowVersionInfo.QueryEditmode())
        {
          Load();
          return true;
        }

        return false;
      }
      catch (WindowsControlLibrary.EditmodeFailedException fail)
      {
        // A lock held by someone else becomes a translated message naming that user.
        throw new ApplicationException(
          WindowsControlLibrary.Globalization.Sprachtools.Translate("Dieses Kassenbuch kann nicht bearbeitet werden da es bereits von {0} bearbeitet wird.", fail.User.VollName));
      }
    }

    public bool Editiermodus
    {
      get { return rowVersionInfo.Editiermodus; }
    }

    public void LeaveEditmode()
    {
      if (rowVersionInfo != null)
        rowVersionInfo.LeaveEditmode();
    }

    private WindowsControlLibrary.DataRowLocker CreateDataRowLocker()
    {
      return new WindowsControlLibrary.DataRowLocker(user, "Kassenbuch", "KassenbuchID", this.ID);
    }


    /// <summary>
    /// Creates, saves and commits a new template document in its own transaction on the current
    /// user's connection; the flag named rollBack is set only after Commit, so any earlier
    /// exception triggers the rollback in finally.
    /// </summary>
    private void VorlageWaWiBelegErstellen()
    {
      bool rollBack = false;
      try
      {
        Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
        this.vorlageBeleg = BelegeModul.Belege.BelegErzeugen(BelegeModul.BelegTyp.WaWi);
				this.vorlageBeleg.Save();
        this.vorlageBeleg.LeaveEditmode();
        // Only the ID is kept on the object here; the Kassenbuch row receives it when Save writes
        // VorlageBelegID.
        vorlageBelegID = DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(this.vorlageBeleg);
        Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
        rollBack = true;
      }
      finally
      {
        if (rollBack == false)
          Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
      }

    }

    private void VorlageWaWiBelegLaden()
    {
      vorlageBeleg = BelegeModul.Belege.BelegLaden(vorlageBelegID);
    }

    public bool VorlageBelegErzeugt
    {
      // Checks only the stored ID and neither loads nor creates a document.
      get { return DatabaseLibrary.Base.DatensatzToolkit.IsValidID(vorlageBelegID); }
    }
    public BelegeModul.IBeleg VorlageBeleg
    {
      get
      {
        // Reading this property creates a new template document when no valid ID is stored.
        if (vorlageBeleg == null)
        {
          if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(vorlageBelegID))
            VorlageWaWiBelegLaden();
          else
            VorlageWaWiBelegErstellen();
        }
        return vorlageBeleg;
      }
    }

    /// <summary>
    /// Returns the sheet of this book that is not yet booked (dateVerbucht is null) and was opened
    /// by the current user, or null if no such sheet exists.
    /// </summary>
    public Kassenblatt GetAktuelleSitzung()
    {
      Fenvito.Dal.Schema.KassenblattTable kbRes = Fenvito.Dal.Schema.Tables.Kassenblatt;
      Fenvito.Dal.SelectQuery selRequest = new Fenvito.Dal.SelectQuery();
      selRequest.Select(kbRes.KassenblattID);
      selRequest.From(kbRes);
      selRequest.Where(
        Benutzerverwaltung.User.Current.Datenbankverbindung.Functions.IsNull(kbRes.dateVerbucht) &
        kbRes.GeoeffnetBearbeiterID == Benutzerverwaltung.User.Current.ID &
				kbRes.KassenbuchID == this.ID);
      // Uses User.Current's connection rather than the user the book was built with.
      string id = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(selRequest.QueryString);
      if (id == null)
        return null;
      return new Kassenblatt(Benutzerverwaltung.User.Current, int.Parse(id));
    }


		/// <summary>
		/// Same lookup as GetAktuelleSitzung, restricted further to the given period.
		/// </summary>
		public Kassenblatt GetKassenblatt(int PeriodenID)
    {
      Fenvito.Dal.Schema.KassenblattTable kbRes = Fenvito.Dal.Schema.Tables.Kassenblatt;
      Fenvito.Dal.SelectQuery selRequest = new Fenvito.Dal.SelectQuery();
      selRequest.Select(kbRes.KassenblattID);
      selRequest.From(kbRes);
      selRequest.Where(
        Benutzerverwaltung.User.Current.Datenbankverbindung.Functions.IsNull(kbRes.dateVerbucht) &
        kbRes.GeoeffnetBearbeiterID == Benutzerverwaltung.User.Current.ID &
        kbRes.KassenbuchID == this.ID &
        kbRes.PeriodeID == PeriodenID);
      string id = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(selRequest.QueryString);
			if (id == null)
				return null;
      return new Kassenblatt(Benutzerverwaltung.User.Current, int.Parse(id));
    }
  }
}
