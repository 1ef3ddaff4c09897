/*
 * Stores inventory selection settings in database tables and reads them back.
 * Zuordnungselektionsvorgabe keeps one row of criteria in zuordnungselektionsvorgabe: the kind,
 * the from/to range as text and as numbers, the link mode and a warehouse range. When not all
 * warehouses are chosen, it also owns ZuordnungLagerselektion rows in zuordnunglagerselektion,
 * keyed by its ZuordnungID. ZuordnungLagerbuchungselektion keeps one article's source and target
 * storage locations and its quantities in zuordnunglagerbuchungselektion, and owns
 * ZuordnungLagerbuchungLeo rows keyed by SelektionsID. A parent always writes its own row first
 * and then puts its ID on each child before inserting that child. Most write methods run between
 * BeginTransaction and Commit on the user's connection, and roll back and rethrow on any
 * exception.
 */
using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
namespace WaWi.Artikel.Inventur
{	
	/// <summary>
	/// Allgemeine Selektions/Vorgabenklasse
	/// <remarks>
	/// Die Klasse stellt die Verbindung zur Datenbank her und
	/// speichert basieren auf den Parametern der Basisklasse die Selektionskriterien
	/// </remarks>
	/// </summary>
	public class Zuordnungselektionsvorgabe:IZuordnungSelektion
	{
        #region Felder
        /// <summary>
        /// Source of the database connection; it is also handed to every ZuordnungLagerselektion
        /// this object creates.
        /// </summary>
        private WindowsControlLibrary.Benutzerverwaltung.User user;
			/// <summary>
			/// Taken from the user in every constructor; all instance reads and writes of this
			/// object go through it.
			/// </summary>
			private DB_Connection dbConn;
			/// <summary>
			/// Written to and read from the eVerknuepfung column as an int.
			/// </summary>
			public VorgVerknuepfung vorgVerknuepfung;
			/// <summary>
			/// Holds the child most recently built while the constructor or Load fills the
			/// warehouse list.
			/// </summary>
			private ZuordnungLagerselektion lagerzuordnung;
			/// <summary>
			/// When true, Load skips reading warehouse rows, Update writes none, and the
			/// SelektionsVorgabe constructor builds no warehouse list.
			/// </summary>
			public bool alleLager;
			/// <summary>
			/// Upper numeric bound, kept in fpBis; VonInt is the lower bound, kept in fpVon.
			/// </summary>
			public decimal BisInt;
			public decimal VonInt;
			public int InventurID;
			/// <summary>
			/// Row key: Insert sets it from the value InsertValues_ID returns, and Load and Update
			/// use it in their WHERE clauses; Update does nothing while it is -1.
			/// </summary>
			public int zuordnungsID;
			public string BisString;
		    public string lager;
		public string VonString;
			/// <summary>
			/// Insert and Update write null as an empty string, for this field and LagerBis.
			/// </summary>
			public string LagerVon; // Lagerbezeichnung
			public string LagerBis; // Lagerbezeichnung
			public int LagerVonID;
			public int LagerBisID;
			/// <summary>
			/// Written to eArt as an int; Load converts the stored int back through
			/// GenericEnumWrapper&lt;VorgArt&gt;.GetByID.
			/// </summary>
			public VorgArt vorgArt = VorgArt.Artikelnummer;
			/// <summary>
			/// Starts as an empty list, so Insert and Update can iterate it at once; Load adds to
			/// it without clearing it first.
			/// </summary>
			private List<ZuordnungLagerselektion> lagerliste = new List<ZuordnungLagerselektion>();
		#endregion

        #region Konstruktoren
		/// <summary>
		/// Builds an object without touching the database; the caller sets the fields and then
		/// calls Insert.
		/// </summary>
		public Zuordnungselektionsvorgabe(WindowsControlLibrary.Benutzerverwaltung.User User)
		{
			this.user = User;
			this.dbConn = this.user.Datenbankverbindung;
		}

        /// <summary>
        /// The ID must be set before Load, because both of Load's queries filter on ZuordnungsID; a
        /// missing row ends in an ApplicationException.
        /// </summary>
        public Zuordnungselektionsvorgabe(WindowsControlLibrary.Benutzerverwaltung.User User, int ZuordID)
        {
            this.user = User;
            this.ZuordnungsID = ZuordID;
            this.dbConn = this.user.Datenbankverbindung;
	        this.Load();
        }
        /// <summary>
        /// Copies all criteria from the SelektionsVorgabe; user and dbConn must be set before the
        /// loop, because each new child takes its connection from the user.
        /// </summary>
        public Zuordnungselektionsvorgabe(WindowsControlLibrary.Benutzerverwaltung.User User, SelektionsVorgabe SV, int InventurID)
        {
            this.vorgArt = SV.vorgArt;
            this.VonString = SV.NameVon;
            this.BisString = SV.NameBis;
            this.VonInt = SV.VonID;
            this.BisInt = SV.BisID;
            this.vorgVerknuepfung = SV.vorgVerknuepfung;
            this.alleLager = SV.AlleLager;
            this.LagerVon = SV.LagerVon;
            this.LagerBis = SV.LagerBis;
            this.LagerVonID = SV.LagerVonID;
            this.LagerBisID = SV.LagerBisID;
            this.InventurID = InventurID;
            
            this.user = User;
            this.dbConn = this.user.Datenbankverbindung;
            if (!this.alleLager)
            {
	            // Each template becomes a new ZuordnungLagerselektion whose ZuordnungID stays 0
	            // until Insert or Update stamps the parent's ID on it.
	            foreach (ZuordnungLagerselektionsvorlage LagerV in SV.Lagerliste)
	            {
		            lagerzuordnung = new ZuordnungLagerselektion(this.user);
		            lagerzuordnung.LagerID = LagerV.LagerID;
		            lagerzuordnung.LagerBezeichnung = LagerV.LagerBezeichnung;
		            lagerzuordnung.LagerBereichID = LagerV.LagerBereichID;
		            lagerzuordnung.LagerBereichBezeichnung = LagerV.LagerBereichBezeichnung;
		            this.Lagerliste.Add(lagerzuordnung);
	            }
            }
        }

        #endregion

        #region Properties
        

		/// <summary>
		/// The setter can replace the list with null; Insert and Update check for null before
		/// iterating it.
		/// </summary>
		public List<ZuordnungLagerselektion> Lagerliste
		{
			
			get{return this.lagerliste;}
			
			set{this.lagerliste = value;}
		}

		public int ZuordnungsID
		{
			get {return this.zuordnungsID;}
			set {this.zuordnungsID = value;}
		}
		#endregion

        #region DB
		/// <summary>
		/// Inserts the parent row and takes the returned ID; each child then gets that ID and
		/// inserts itself. For example, if InsertValues_ID returns 42, every list entry gets
		/// ZuordnungID 42 before its own Insert runs.
		/// </summary>
		public void Insert()
		{
			try
			{
				dbConn.BeginTransaction();
				
				ZuordnungsID = dbConn.InsertValues_ID("zuordnungselektionsvorgabe",new Parameter[]{
					new Parameter ("InventurID", this.InventurID), 
					new Parameter ("eArt", (int)this.vorgArt),
					new Parameter ("aVon", this.VonString),
					new Parameter ("aBis", this.BisString),
					new Parameter ("eVerknuepfung", (int)this.vorgVerknuepfung),
					
					new Parameter ("fpVon", this.VonInt),
					new Parameter ("fpBis", this.BisInt),
					
					new Parameter ("bAlleLager", this.alleLager),
					new Parameter ("aLagerVon", this.LagerVon ?? ""),
					new Parameter ("aLagerBis", this.LagerBis ?? ""),
					new Parameter ("LagerVonID", this.LagerVonID),
					new Parameter ("LagerBisID", this.LagerBisID)
																   });
			    
				
				// Unlike Update, this does not check alleLager, so any entries present in the list
				// are inserted.
				if (this.lagerliste != null && this.lagerliste.Count != 0)
				{
					foreach (ZuordnungLagerselektion Lager in this.lagerliste)
					{
						Lager.ZuordnungID = this.zuordnungsID;
						// Each child's Insert opens and commits its own transaction on the
						// connection it took from the user.
						Lager.Insert();
					}
				}
				
				dbConn.Commit();
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				throw e;
			}
		}


	    /// <summary>
	    /// Reads the main row first and then, only when alleLager is false, the IDs of its
	    /// warehouse rows. Any exception, including a missing main row, becomes one translated
	    /// ApplicationException that carries this ZuordnungsID.
	    /// </summary>
	    private void Load()
		{
			try
			{
			    using (IDataReaderEx	reader = dbConn.getResultReaderEx("SELECT * FROM zuordnungselektionsvorgabe WHERE ZuordnungID=" + this.ZuordnungsID.ToString()))
			    {
			        // No matching row means the ID does not exist; the catch block below replaces
			        // this exception with the same message.
			        if (reader.Read() == false)
			            throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Zuordnungselektionsvorgabe #{0} aufgetreten.",	this.ZuordnungsID));
			        
			        //Muss abgegelichen werden.
			        this.vorgArt = GenericEnumWrapper<VorgArt>.GetByID(reader.GetInt32("eArt"));
			        
			        this.VonString = reader.GetString("aVon");
			        this.BisString = reader.GetString("aBis");
			        this.VonInt = reader.GetDecimal("fpVon");
			        this.BisInt = reader.GetDecimal("fpBis");
			        this.vorgVerknuepfung = (VorgVerknuepfung) reader.GetInt32("eVerknuepfung");
			        this.InventurID = reader.GetInt32("InventurID");
			        this.alleLager = reader.GetBoolean("bAlleLager");
			        this.LagerVon = reader.GetString("aLagerVon");
			        this.LagerBis = reader.GetString("aLagerBis");
			        this.LagerVonID = reader.GetInt32("LagerVonID");
			        this.LagerBisID = reader.GetInt32("LagerBisID");
			    }
			    
			    // alleLager was just read from the row, so this uses the stored value, not the
			    // default.
			    if (this.alleLager == false)
			    {
			        using (IDataReaderEx	reader = dbConn.getResultReaderEx("SELECT * FROM zuordnunglagerselektion WHERE ZuordnungID=" + this.ZuordnungsID.ToString()))
			        {
			            while (reader.Read())
			            {
			                // This constructor runs one more SELECT for each child, keyed by its
			                // LagerSelektionsID, to fill in the child's fields.
			                this.lagerzuordnung = new ZuordnungLagerselektion(this.user, this.ZuordnungsID, reader.GetInt32("LagerSelektionsID"));
			                
			                this.lagerliste.Add(this.lagerzuordnung);
			            }
			        }
			    }
			    


			}
			catch
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Zuordnungselektionsvorgabe #{0} aufgetreten.",
																	this.ZuordnungsID));
			}
		}

		/// <summary>
		/// Overwrites every column except InventurID, deletes all warehouse rows of this assignment
		/// and inserts the current list again. For example, three stored rows and a list of one
		/// leave exactly one row, with a new LagerSelektionsID.
		/// </summary>
		public void Update()
		{
			try
			{
				if (this.zuordnungsID != -1)
				{
					dbConn.BeginTransaction();
					
						dbConn.UpdateValues("zuordnungselektionsvorgabe","ZuordnungId=" + this.zuordnungsID.ToString(),
										new Parameter ("eArt", (int)this.vorgArt),
										new Parameter ("aVon", this.VonString),
										new Parameter ("aBis", this.BisString),
										new Parameter ("eVerknuepfung", (int)this.vorgVerknuepfung),
										new Parameter ("fpVon", this.VonInt),
										new Parameter ("fpBis", this.BisInt),
										new Parameter ("bAlleLager", this.alleLager),
										new Parameter ("aLagerVon", this.LagerVon ?? ""),
										new Parameter ("aLagerBis", this.LagerBis ?? ""),
										new Parameter ("LagerVonID", this.LagerVonID),
										new Parameter ("LagerBisID", this.LagerBisID)
						);
					    // Runs whether or not new rows follow, so alleLager true or an empty list
					    // leaves no warehouse rows behind.
					    dbConn.nonquery("DELETE FROM zuordnunglagerselektion WHERE ZuordnungID=" + this.zuordnungsID.ToString());
					
					//Entsprechend Anzahl, dann die Lagerbereiche eintragen
					if (this.alleLager == false && this.lagerliste != null && this.lagerliste.Count != 0)
					{
						if (this.lagerliste != null && this.lagerliste.Count != 0)
						{
							foreach (ZuordnungLagerselektion Lager in this.lagerliste)
							{
								Lager.ZuordnungID = this.zuordnungsID;
								Lager.Insert();
							}
						}
					}
					
					dbConn.Commit();
				}
			}
			catch(Exception e)
			{
				dbConn.Rollback();
				throw e;
			}
		}
		/// <summary>
		/// ID here is an inventory ID: the statement removes every selection row of that inventory
		/// and touches no other table.
		/// </summary>
		public static void DeleteZuordnung(User User, int ID)
		{
			DB_Connection dbConn = User.Datenbankverbindung;
			try
			{
				dbConn.BeginTransaction();

				dbConn.nonquery("DELETE FROM Zuordnungselektionsvorgabe WHERE InventurID=" + ID.ToString());

				dbConn.Commit();
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				throw e;
			}
		}
		/// <summary>
		/// Deletes the single selection row whose ZuordnungID equals ID; the
		/// zuordnunglagerselektion table is not named in this statement.
		/// </summary>
		public static void DeleteZuordnungEinzeln(User User, int ID)
		{
			DB_Connection dbConn = User.Datenbankverbindung;
			try
			{
				dbConn.BeginTransaction();

				dbConn.nonquery("DELETE FROM Zuordnungselektionsvorgabe WHERE ZuordnungID=" + ID.ToString());

				dbConn.Commit();
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				throw e;
			}
		}
		/// <summary>
		/// Instance overload that ignores Frominterface and this instance and forwards to the
		/// static method.
		/// </summary>
		public void DeleteZuordnungEinzeln(User User, int ID,bool Frominterface)
		{
			DeleteZuordnungEinzeln(User, ID);
		}
        #endregion
	}

	/// <summary>
	/// One warehouse entry, with optional area and slot, that belongs to a
	/// Zuordnungselektionsvorgabe through ZuordnungID.
	/// </summary>
	public class ZuordnungLagerselektion
	{
        #region Felder
        private WindowsControlLibrary.Benutzerverwaltung.User user;
			private DB_Connection dbConn;
			private int lagerBereichID;
			private int lagerID;
			private int lagerplatzid;
			private int lagerSelektionsID;
			private int zuordnungid;
			private string lagerBereichBezeichnung;
			private string lagerBezeichnung;
		    private string lagerplatzBezeichnung;
		#endregion

        #region Konstruktoren
        public ZuordnungLagerselektion(User User)
		{
			this.user = User;
			this.dbConn = this.user.Datenbankverbindung;
		}
        /// <summary>
        /// The IDs must be set before Load; only LagerSelektionsID selects the row, while ZuordID
        /// is only stored.
        /// </summary>
        public ZuordnungLagerselektion(User User, int ZuordID,  int Zuordnunglagerid):this(User)
		{
			this.user = User;
			this.dbConn = this.user.Datenbankverbindung;
			this.zuordnungid = ZuordID;
			this.lagerSelektionsID = Zuordnunglagerid;
			this.Load();
		}
        #endregion

        #region Properties


		public int LagerBereichID
		{
			get {return this.lagerBereichID;}
			set {this.lagerBereichID = value;}
		}

		public int LagerID
		{
			get {return this.lagerID;}
			set {this.lagerID = value;}
		}
	    public int lagerplatzID
	    {
	        get { return this.lagerplatzid; }
            set { this.lagerplatzid = value; }
	    }
		public int LagerSelektionsID
		{
			get {return this.lagerSelektionsID;}
			set {this.lagerSelektionsID = value;}
		}

		public int ZuordnungID
		{
			get {return this.zuordnungid;}
			set {this.zuordnungid = value;}
		}


		public string LagerBereichBezeichnung
		{
			get {return this.lagerBereichBezeichnung;}
			// Turns null into an empty string, as LagerBezeichnung does; LagerplatzBezeichnung
			// keeps null, and Insert writes that as "".
			set {this.lagerBereichBezeichnung = value != null? value : "";}
		}

		public string LagerBezeichnung
		{
			get {return this.lagerBezeichnung;}
			set {this.lagerBezeichnung = value != null? value : "";}
		}
	    public string LagerplatzBezeichnung
	    {
	        get { return this.lagerplatzBezeichnung; }
	        set { this.lagerplatzBezeichnung = value; }
	    }
		#endregion

        #region DB
        /// <summary>
        /// Inserts one row and stores the returned key in LagerSelektionsID. The area and slot IDs
        /// go through DB_Connection.NullsafeInt, and Load reads them back with GetNullsafeInt.
        /// </summary>
        public void Insert()
		{
			try
			{
				this.dbConn.BeginTransaction();

				this.LagerSelektionsID = this.dbConn.InsertValues_ID("zuordnunglagerselektion",new Parameter[]{
					new Parameter ("ZuordnungID", this.zuordnungid), 
					new Parameter ("LagerID", (int)this.lagerID),
					new Parameter ("aLagerBez", this.lagerBezeichnung),
					new Parameter ("LagerbereichID", DB_Connection.NullsafeInt(this.lagerBereichID)),
					
					new Parameter ("aLagerBereichBez", this.lagerBereichBezeichnung ?? ""),
                    new Parameter("aLagerBereichLagerplatzBez", this.lagerplatzBezeichnung ?? ""),
					new Parameter ("LagerPlatzID", DB_Connection.NullsafeInt(this.lagerplatzid))

				});
			    
				this.dbConn.Commit();
			}
			catch (Exception e)
			{
				this.dbConn.Rollback();
				throw e;
			}
		}


		/// <summary>
		/// Fills the fields from the row keyed by LagerSelektionsID; any failure becomes a
		/// translated ApplicationException with that ID.
		/// </summary>
		private void Load()
		{
			try
			{
			    using (IDataReaderEx reader = this.dbConn.getResultReaderEx("SELECT * FROM zuordnunglagerselektion WHERE LagerselektionsID=" + this.LagerSelektionsID.ToString()))
			    {
			        if (reader.Read() == false)
			            throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Zuordnungselektionsvorgabe #{0} aufgetreten.",
			                this.LagerSelektionsID));

			        this.lagerID = reader.GetInt32("LagerID");
			        this.lagerBezeichnung = reader.GetString("aLagerBez");
			        this.lagerBereichID = reader.GetNullsafeInt("LagerBereichID");
			        this.lagerBereichBezeichnung = reader.GetString("aLagerBereichBez");
			        this.LagerplatzBezeichnung = reader.GetString("aLagerBereichLagerplatzBez");
                    this.lagerplatzID = reader.GetNullsafeInt("LagerPlatzID");
			    }
			}
			catch (Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Zuordnungselektionsvorgabe #{0} aufgetreten.",
															this.LagerSelektionsID));
			}
		}
        /// <summary>
        /// Deletes one warehouse row by its LagerSelektionsID through the given user's connection.
        /// </summary>
        public static void Delete (User User,int ID)
        {
            DB_Connection dbConn = User.Datenbankverbindung;
			
            try
            {
                dbConn.BeginTransaction();

                dbConn.nonquery("DELETE FROM zuordnunglagerselektion WHERE LagerSelektionsID=" + ID.ToString());

                dbConn.Commit();
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw e;
            }
        }
        #endregion
	}

    /// <summary>
	/// Allgemeine Selektions/Vorgabenklasse für Schrott und Umlagerung
	/// <remarks>
	/// Die Klasse stellt die Verbindung zur Datenbank her und
	/// speichert basieren auf den Parametern der Basisklasse die Selektionskriterien
	/// </remarks>
	/// </summary>
	public class ZuordnungLagerbuchungselektion:IZuordnungSelektion
	{
        #region Felder
        /// <summary>
        /// Supplies the database connection and is passed to each ZuordnungLagerbuchungLeo that
        /// Load creates.
        /// </summary>
        private WindowsControlLibrary.Benutzerverwaltung.User user;
			private DB_Connection dbConn;
			/// <summary>
			/// Quantity of the position; Reset sets it to 0.
			/// </summary>
			public decimal menge;
			/// <summary>
			/// Load reads the leo rows only when this is greater than zero.
			/// </summary>
			public decimal umlagerungsmenge;
			public int artikelID;
			/// <summary>
			/// Source location as place, area and slot IDs; the zielLO fields below hold the target
			/// in the same way.
			/// </summary>
			public int ausgangsLagerOrtID;
			public int ausgangsLOBereichID;
			public int ausgangsLOPlatzID;
			public int InventurID;
			public int ziellagerOrtID;
			public int zielLOBereichID;
			public int zielLOPlatzID;
			/// <summary>
			/// Row key, set by Insert or Load; it also serves as SelektionsID for every leo child.
			/// </summary>
			public int ZuordnungLagerbuchungselektionID;
			/// <summary>
			/// Filled only by Load from the varianten table, as is artikelNummer; Insert and Update
			/// never write either field.
			/// </summary>
			public string artikelBez;
			public string artikelNummer;
		    /// <summary>
		    /// Starts empty; Load may replace it with the list Listeladen returns.
		    /// </summary>
		    public List<ZuordnungLagerbuchungLeo> leoobjektliste = new List<ZuordnungLagerbuchungLeo>();
		#endregion

        #region Konstruktoren
        public ZuordnungLagerbuchungselektion(User User)
		{
			this.user = User;
			this.dbConn = this.user.Datenbankverbindung;
		}
        /// <summary>
        /// Reads the row with this ID, its leo entries and its article data; any failure becomes an
        /// ApplicationException.
        /// </summary>
        public ZuordnungLagerbuchungselektion(User User, int ZuordID): this(User)
		{
            this.Load(ZuordID);
		}
        /// <summary>
        /// Copies only the inventory and the six location IDs; artikelID and both quantities stay 0
        /// until the caller sets them.
        /// </summary>
        public ZuordnungLagerbuchungselektion(User User, Lagerbuchungselektion Selekt, int InventurID): this(User)
		{
            this.InventurID = InventurID;
            this.ausgangsLagerOrtID = Selekt.ausgangsLagerOrtID;
            this.ausgangsLOBereichID = Selekt.ausgangsLOBereichID;
            this.ausgangsLOPlatzID = Selekt.ausgangsLOPlatzID;
            this.ziellagerOrtID = Selekt.zielLagerOrtID;
            this.zielLOBereichID = Selekt.zielLOBereichID;
            this.zielLOPlatzID = Selekt.zielLOPlatzID;
		}

        #endregion

        #region Properties


		/// <summary>
		/// Read-only view of ZuordnungLagerbuchungselektionID, which Insert and Load set.
		/// </summary>
		public int ZuordnungsID
		{
			get {return this.ZuordnungLagerbuchungselektionID;}
		}
		#endregion

        #region Funktionen

	    /// <summary>
	    /// Instance overload that ignores Frominterface and forwards to the static
	    /// DeleteZuordnungEinzeln.
	    /// </summary>
	    public void DeleteZuordnungEinzeln(User User, int ID,bool Frominterface)
		{
			DeleteZuordnungEinzeln(User, ID);
			
		}
        #endregion

        #region DB
		/// <summary>
		/// Inserts the selection row and keeps the returned key, then saves the leo entries under
		/// that key, all before the Commit below.
		/// </summary>
		public void Insert()
		{
			try
			{
				dbConn.BeginTransaction();

				this.ZuordnungLagerbuchungselektionID = dbConn.InsertValues_ID("zuordnunglagerbuchungselektion",new Parameter[]{
					new Parameter ("InventurID", this.InventurID), 
					new Parameter ("ArtikelID", this.artikelID),
					new Parameter ("Menge", this.menge),
					new Parameter("Umlagerungsmenge", this.umlagerungsmenge),
					new Parameter ("AusgangsLagerOrtID", this.ausgangsLagerOrtID),
					
					new Parameter ("AusgangsLOBereichID", this.ausgangsLOBereichID),
					new Parameter ("AusgangsLOPlatzID", this.ausgangsLOPlatzID),
					new Parameter ("ZiellagerOrtID", this.ziellagerOrtID),
					new Parameter ("ZielLOBereichID", this.zielLOBereichID),
					new Parameter ("ZielLOPlatzID", this.zielLOPlatzID)
																   });
                //Hier müssen die Einträge vom leo gespeichert werden, falls welche vorhanden sind.
                if(this.leoobjektliste.Count!=0)
                    this.leolistespeichern();

				dbConn.Commit();
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				throw e;
			}
		}

	    /// <summary>
	    /// Puts the current selection ID on each leo entry as SelektionsID and inserts it, so the
	    /// ID must already be set.
	    /// </summary>
	    private void leolistespeichern()
	    {
	        foreach (ZuordnungLagerbuchungLeo leo in this.leoobjektliste)
	        {
	            leo.SelektionsID = this.ZuordnungLagerbuchungselektionID;
	            leo.Insert();
	        }
	    }

		/// <summary>
		/// Works in two phases: first the selection row and, if umlagerungsmenge &gt; 0, its leo
		/// list; then the article number and name. Each phase turns any error into its own
		/// translated ApplicationException.
		/// </summary>
		private void Load(int ZuordID)
		{
		    try
		    {
		        using (IDataReaderEx reader = this.dbConn.getResultReaderEx("SELECT * FROM zuordnunglagerbuchungselektion WHERE ZuordnungLagerbuchungselektionID=" + ZuordID.ToString()))
		        {
		            if (reader.Read() == false)
		                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Zuordnungselektionsvorgabe #{0} aufgetreten.",
		                    ZuordID));

		            this.ZuordnungLagerbuchungselektionID = ZuordID;
		            this.InventurID = reader.GetInt32("InventurID");
		            this.artikelID = reader.GetInt32("ArtikelID");
		            this.menge = reader.GetDecimal("Menge");
		            this.umlagerungsmenge = reader.GetDecimal("Umlagerungsmenge");
		            this.ausgangsLagerOrtID = reader.GetInt32("AusgangsLagerOrtID");
		            this.ausgangsLOBereichID = reader.GetInt32("AusgangsLOBereichID");
		            this.ausgangsLOPlatzID = reader.GetInt32("AusgangsLOPlatzID");
		            this.ziellagerOrtID = reader.GetInt32("ZiellagerOrtID");
		            this.zielLOBereichID = reader.GetInt32("ZielLOBereichID");
		            this.zielLOPlatzID = reader.GetInt32("ZielLOPlatzID");
		        }

		        // For example, with umlagerungsmenge 0 the leo list stays empty and no further
		        // query runs.
		        if (this.umlagerungsmenge > 0)
		        {
		            ZuordnungLagerbuchungLeo leo = new ZuordnungLagerbuchungLeo(this.user);
		            leo.selektionsID = this.ZuordnungLagerbuchungselektionID;
		            // Listeladen filters on selektionsID, so it is set on the helper just before
		            // the call.
		            this.leoobjektliste = leo.Listeladen();
		        }

		    }
		    catch (Exception)
		    {
		        throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Zuordnungselektionsvorgabe #{0} aufgetreten.",
		            ZuordID));
		    }

		    try
		    {
		        // artikelID is looked up as VariantenID in the varianten table; GetString(0) and
		        // GetString(1) follow the column order of this SELECT.
		        using (IDataReaderEx reader = this.dbConn.getResultReaderEx("SELECT aArtikelNummer,aBez FROM varianten WHERE VariantenID=" + this.artikelID.ToString()))
		        {
		            if (reader.Read() == false)
		                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Artikelnummer aus dem Basisartikel#'{0}' aufgetreten.", this.artikelID));

		            this.artikelNummer = reader.GetString(0);
		            this.artikelBez = reader.GetString(1);
		        }

		    }
		    catch (Exception)
		    {
		        throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Artikelnummer aus dem Basisartikel#'{0}' aufgetreten.", this.artikelID));
		    }

		}

        //setzt die Menge im Kontrollverfahren auf 0, weil dann für diese Position die Reservierungen berechnet werden
	    public void Reset()
	    {
	        // Changes only memory. Update rewrites leo rows only when the list is not empty, so
	        // after Reset an Update leaves the stored leo rows in place.
	        this.menge = 0;
	        this.leoobjektliste.Clear();
	    }

		/// <summary>
		/// Overwrites every column of the row keyed by ZuordnungLagerbuchungselektionID; the leo
		/// rows are replaced only when the list has entries.
		/// </summary>
		public void Update()
		{
			try
			{
					dbConn.BeginTransaction();

                    dbConn.UpdateValues("zuordnunglagerbuchungselektion", "ZuordnungLagerbuchungselektionID=" + this.ZuordnungLagerbuchungselektionID.ToString()
                                        , new Parameter("InventurID", this.InventurID),
                                        new Parameter("ArtikelID", this.artikelID),
                                        new Parameter("Menge", this.menge),
                                        new Parameter("Umlagerungsmenge", this.umlagerungsmenge),
                                        new Parameter("AusgangsLagerOrtID", this.ausgangsLagerOrtID),

                                        new Parameter("AusgangsLOBereichID", this.ausgangsLOBereichID),
                                        new Parameter("AusgangsLOPlatzID", this.ausgangsLOPlatzID),
                                        new Parameter("ZiellagerOrtID", this.ziellagerOrtID),
                                        new Parameter("ZielLOBereichID", this.zielLOBereichID),
                                        new Parameter("ZielLOPlatzID", this.zielLOPlatzID)
                        
                        );
			    if (this.leoobjektliste.Count != 0)
			    {
                    // Deletes all stored leo rows of this selection before inserting the current
                    // list; it runs through User.Current.Datenbankverbindung, not through dbConn.
                    ZuordnungLagerbuchungLeo.zuordnungenlöschen(this.ZuordnungLagerbuchungselektionID);
			        this.leolistespeichern();
			    }

					dbConn.Commit();
			}
			catch(Exception e)
			{
				dbConn.Rollback();
				throw e;
			}
		}


		/// <summary>
		/// ID is an inventory ID: every row of zuordnunglagerbuchungselektion with that InventurID
		/// is deleted.
		/// </summary>
		public static void DeleteZuordnung(User User, int ID)
		{
			DB_Connection dbConn = User.Datenbankverbindung;
			try
			{
				dbConn.BeginTransaction();

				dbConn.nonquery("DELETE FROM zuordnunglagerbuchungselektion WHERE InventurID=" + ID.ToString());

				dbConn.Commit();
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				throw e;
			}
		}

		/// <summary>
		/// Deletes exactly the selection row whose key equals ID; the statement leaves the leo
		/// table alone.
		/// </summary>
		public static void DeleteZuordnungEinzeln(User User, int ID)
		{
			DB_Connection dbConn = User.Datenbankverbindung;
			try
			{
				dbConn.BeginTransaction();

				dbConn.nonquery("DELETE FROM zuordnungLagerbuchungselektion WHERE ZuordnungLagerbuchungselektionID=" + ID.ToString());
				dbConn.Commit();
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				throw e;
			}
		}
        #endregion
	}

    /// <summary>
    /// One transfer quantity for one leo ID, linked to a ZuordnungLagerbuchungselektion through
    /// SelektionsID and stored in zuordnunglagerbuchungleo under its own ZuordnungID.
    /// </summary>
    public class ZuordnungLagerbuchungLeo
    {
        #region Felder
        private WindowsControlLibrary.Benutzerverwaltung.User user;
		private DB_Connection dbConn;
		public decimal umlagerungsmenge;
	    public int leoID;
	    public int selektionsID;
		/// <summary>
		/// The leo row's own key (column ZuordnungID), set by Insert, Laden or Listeladen; Update
		/// uses it in its WHERE clause.
		/// </summary>
		public int zuordnungLagerbuchungselektionID;
        #endregion

        #region Konstruktoren
        public ZuordnungLagerbuchungLeo(User User)
        {
            this.user = User;
            this.dbConn = this.user.Datenbankverbindung;
        }

        /// <summary>
        /// ZuordID is the leo row's own key, not the parent selection's ID.
        /// </summary>
        public ZuordnungLagerbuchungLeo(User User, int ZuordID) : this(User)
        {
            this.Laden(ZuordID);
        }
        #endregion

        #region Properties


        public decimal Umlagerungsmenge
        {
            get { return this.umlagerungsmenge; }
            set { this.umlagerungsmenge = value; }
        }

        public int LeoID
        {
            get { return this.leoID; }
            set { this.leoID = value; }
        }

        public int SelektionsID
        {
            get { return this.selektionsID; }
            set { this.selektionsID = value; }
        }

        public int ZuordnungLagerbuchungselektionID
        {
            get { return this.zuordnungLagerbuchungselektionID; }
            set { this.zuordnungLagerbuchungselektionID = value; }
        }
        #endregion

		#region Funktionen
		/// <summary>
		/// Deletes one leo row by its ZuordnungID through the given user's connection; the
		/// instance's own fields are not used.
		/// </summary>
		public void DeleteZuordnung(User User, int ID)
        {
	        DB_Connection dbConn = User.Datenbankverbindung;
	        try
	        {
		        dbConn.BeginTransaction();

		        dbConn.nonquery("DELETE FROM zuordnunglagerbuchungleo WHERE ZuordnungID=" + ID.ToString());

		        dbConn.Commit();
	        }
	        catch (Exception e)
	        {
		        dbConn.Rollback();
		        throw e;
	        }
        }

		#endregion

        #region DB
        /// <summary>
        /// Inserts the row and stores the returned key in ZuordnungLagerbuchungselektionID;
        /// selektionsID must already hold the parent's ID.
        /// </summary>
        public void Insert()
        {
	        try
	        {
		        this.dbConn.BeginTransaction();

		        this.ZuordnungLagerbuchungselektionID = this.dbConn.InsertValues_ID("zuordnunglagerbuchungleo",
			        new Parameter("SelektionsID", this.selektionsID),
			        new Parameter("LeoID", this.leoID),
			        new Parameter("Umlagerungsmenge", this.umlagerungsmenge));

		        this.dbConn.Commit();
	        }
	        catch (Exception e)
	        {
		        this.dbConn.Rollback();
		        throw e;
	        }
        }

        /// <summary>
        /// Reads the first row for the given key; any exception is wrapped in an
        /// ApplicationException whose message is the full text of the original exception.
        /// </summary>
        private void Laden(int ZuordID)
        {
            try
            {
                using (IDataReaderEx reader = this.dbConn.getResultReaderEx("SELECT * FROM zuordnunglagerbuchungleo WHERE ZuordnungID=" + ZuordID.ToString()))
                {
                    reader.Read();
                    this.ZuordnungLagerbuchungselektionID = ZuordID;
                    this.umlagerungsmenge = reader.GetDecimal("Umlagerungsmenge");
                    this.selektionsID = reader.GetInt32("SelektionsID");
                    this.leoID = reader.GetInt32("LeoID");
                }
            }
            catch (Exception e)
            {
                throw new ApplicationException(e.ToString());
            }
        }

        /// <summary>
        /// Needs selektionsID set first and returns a new list, empty when no rows match; the
        /// entries are built with the one-argument constructor, so no further queries run.
        /// </summary>
        public List<ZuordnungLagerbuchungLeo> Listeladen()
        {
            List<ZuordnungLagerbuchungLeo> LagerbuchungslisteLeo = new List<ZuordnungLagerbuchungLeo>();
            using (IDataReaderEx reader = this.dbConn.getResultReaderEx("SELECT * FROM zuordnunglagerbuchungleo WHERE SelektionsID=" + this.selektionsID.ToString()))
                while (reader.Read())
                {
                    ZuordnungLagerbuchungLeo temp = new ZuordnungLagerbuchungLeo(this.user);
                    temp.ZuordnungLagerbuchungselektionID = reader.GetInt32("ZuordnungID");

                    temp.selektionsID = this.selektionsID;
                    temp.leoID = reader.GetInt32("LeoID");
                    temp.umlagerungsmenge = reader.GetDecimal("Umlagerungsmenge");
                    LagerbuchungslisteLeo.Add(temp);
                }


            return LagerbuchungslisteLeo;
        }

        /// <summary>
        /// Overwrites SelektionsID, LeoID and the quantity of the row keyed by
        /// zuordnungLagerbuchungselektionID.
        /// </summary>
        public void Update()
        {
            try
            {
                this.dbConn.BeginTransaction();

                this.dbConn.UpdateValues("zuordnunglagerbuchungleo", "ZuordnungID=" + this.zuordnungLagerbuchungselektionID.ToString()
                            , new Parameter("SelektionsID", this.selektionsID),
                            new Parameter("LeoID", this.leoID),
                            new Parameter("Umlagerungsmenge", this.umlagerungsmenge));

                this.dbConn.Commit();
            }
            catch (Exception e)
            {
                this.dbConn.Rollback();
                throw e;
            }
        }

        /// <summary>
        /// Removes all leo rows of a selection through User.Current's connection, with no
        /// transaction of its own, so it depends on the caller's transaction, as in
        /// ZuordnungLagerbuchungselektion.Update.
        /// </summary>
        public static void zuordnungenlöschen(int Selektionsid)
        {
            User.Current.Datenbankverbindung.nonquery("DELETE FROM zuordnunglagerbuchungleo WHERE SelektionsID=" + Selektionsid.ToString());
        }
        #endregion
	}
}
