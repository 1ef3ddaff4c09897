/*
 * Holds one row of the gebinde table: a container for an article variant with a number, texts,
 * length, width, height, quantity, storage place, storage single object, production order
 * position, definition and image. The constructor that takes an article fills in defaults and
 * draws the next number. The two static loaders fill a fresh instance from a row. Save writes
 * either kind back, inserting while Istneu is set and updating otherwise. The definition and the
 * storage single object can be loaded lazily from their IDs, and setting the definition resets
 * Menge. Queries use the current user's connection, while Save and Delete use the connection held
 * in db_Conn.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;

namespace WaWi.Artikel.Gebindeverwaltung
{
	public class Gebinde
	{
		#region Fields

		private string							gebindenummer	 = "";
		private string							beschreibung;
		private string							bezeichnung;
		private WertEinheit						breite;
		private WertEinheit						höhe;
		private WertEinheit						länge;
		private WertEinheit						menge;
		private bool							archiv;
		private bool							istneu;
		private int								id;
		/// <summary>
		/// -1 means there is no production order position. Save writes it as a database null, and
		/// the loaders map stored values of 0 or less back to -1.
		/// </summary>
		private int								fapID			 = -1;
		/// <summary>
		/// -1 means no storage place ID is set. Save then falls back to the ID of the LagerPlatz
		/// object, and the loaders map stored values of 0 or less to -1.
		/// </summary>
		private int								lagerplatzID	 = -1;
		private int								lagereinzelobjektID;
		private int								gebindedefinitionID;
		private Artikel.Artikelstamm.Artikel	artikel;
		private DB_Connection					dbconn;
		private GebindeImage					image;
		private Gebindedefinition				gebindedefinition;
		private LagerPlatz						lagerplatz;
		private LagerEinzelobjekt				lagereinzelobjekt;

		#endregion

		#region Constructors

		/// <summary>
		/// Leaves the article, connection and values unset and Istneu false. The image is bound to
		/// ID 0 here, and the loaders replace it once the real ID is known.
		/// </summary>
		public Gebinde()
		{
			this.image = new GebindeImage(ID);
		}
		/// <summary>
		/// Requires an article that has a base article, because Menge takes its sales unit and
		/// NächsteNummer reads the article number and ID. The article must therefore be assigned
		/// before both. Dimensions start at 0 cm and Menge at 0.
		/// </summary>
		public Gebinde(Artikel.Artikelstamm.Artikel Artikel)
		{
			this.image			= new GebindeImage(ID);
			

			this.artikel		= Artikel;
			this.Länge			= new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode("cm"));
			this.Breite			= new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode("cm"));
			this.Höhe			= new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode("cm"));
			this.Menge			= new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode(artikel.BasisArtikel.VKEinheit));
			this.lagerplatz		= null;
			this.dbconn			= User.Current.Datenbankverbindung;
			this.gebindenummer	= NächsteNummer();
			this.istneu			= true;
        }

		#endregion

		#region Public Properties

		public string Beschreibung
		{
			get { return this.beschreibung; }
			set { this.beschreibung = value; }
		}
		public string Bezeichnung
		{
			get { return this.bezeichnung; }
			set { this.bezeichnung = value; }
		}
		public string Gebindenummer
		{
			get { return this.gebindenummer; }
			set { this.gebindenummer = value; }
		}
		public bool Archiv
		{
			get { return this.archiv; }
			set { this.archiv = value; }
		}
		public bool Istneu
		{
			get { return this.istneu; }
			set { this.istneu = value; }
		}


		public byte[] ImageData
		{
			get { return this.image == null ? null : this.image.ImageData; }
			set { if (this.image != null) this.image.ImageData = value; }
		}

		public int FertigungsauftragpositionID
		{
			get { return this.fapID; }
			set { this.fapID = value; }
		}

		/// <summary>
		/// Only a changed value triggers work. A positive ID loads that definition through the
		/// Gebindedefinition setter, and zero or less clears it; either way Menge is reset to 0 in
		/// the matching unit. For example, changing 0 to 5 loads definition 5 and sets Menge to 0
		/// in the sales unit of that definition's variant's base article.
		/// </summary>
		public int GebindedefinitionID
		{
			get { return this.gebindedefinitionID; }
			set
			{
				if (this.gebindedefinitionID != value)
				{
					if (value > 0)
						this.Gebindedefinition = new Gebindedefinition(value);
					else
						this.Gebindedefinition = null;
				}
				this.gebindedefinitionID = value;
			}
		}
		public Gebindedefinition Gebindedefinition
		{
			get
			{
				// Loads the definition on first access when only the ID is known, as after loading
				// a row. Unlike the setter, this path leaves Menge untouched.
				if (this.gebindedefinitionID > 0 && this.gebindedefinition == null)
				{
					this.gebindedefinition = new Gebindedefinition(this.gebindedefinitionID);
				}
				return this.gebindedefinition;
			}
			set
			{
				this.gebindedefinition = value;
				if (this.gebindedefinition != null)
				{
					this.gebindedefinitionID = this.gebindedefinition.ID;
					// Assigning a definition discards any quantity already entered, because Menge
					// is replaced by zero in the definition's unit.
					this.Menge = new WertEinheit(0, this.gebindedefinition.Variante.BasisArtikel.VkEinheit.Einheit);
				}
				else
				{
					this.gebindedefinitionID = 0;
					// Without a definition the unit falls back to the article's sales unit, so an
					// article must be set.
					this.Menge = new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode(artikel.BasisArtikel.VKEinheit));
				}
			}

		}

		public int ID
		{
			get { return this.id; }
		}
		public int LagerPlatzID
		{
			get { return this.lagerplatzID; }
			// Drops the cached LagerPlatz object when it belongs to another ID, so the object and
			// the ID cannot disagree.
			set
			{
				this.lagerplatzID = value;
				if (this.lagerplatz != null && this.lagerplatz.ID != this.lagerplatzID)
					this.lagerplatz = null;
			}
		}
		/// <summary>
		/// Reads the ID of the assigned article, so an article must be set.
		/// </summary>
		public int VariantenID
		{
			get { return artikel.ID; }
		}

		public WertEinheit Breite
		{
			get { return this.breite; }
			set { this.breite = value; }
		}
		public WertEinheit Höhe
		{
			get { return this.höhe; }
			set { this.höhe = value; }
		}
		public WertEinheit Länge
		{
			get { return this.länge; }
			set { this.länge = value; }
		}
		public WertEinheit Menge
		{
			get { return this.menge; }
			set { this.menge = value; }
		}

		public Artikel.Artikelstamm.Artikel Artikel
		{
			get
			{
				if (this.artikel == null && this.VariantenID > 0)
				{
					this.artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(this.VariantenID);
				}
				return this.artikel;
			}
			set { this.artikel = value; }
		}

		public DB_Connection db_Conn
		{
			get { return this.dbconn; }
			set { this.dbconn = value; }
		}

		public LagerPlatz LagerPlatz
		{
			get { return this.lagerplatz; }
			// Assigning null keeps the previous LagerPlatzID; only a non-null place overwrites it.
			set
			{
				this.lagerplatz = value;
				if (value != null)
					lagerplatzID = lagerplatz.ID;

			}
		}

		public int LagereinzelObjektID
		{
			get { return this.lagereinzelobjektID; }
		}
		public LagerEinzelobjekt LagerEinzelObjekt
		{
			get
			{
				// The getter loads lazily only for positive IDs, although the loaders create the
				// object eagerly.
				if (this.lagereinzelobjekt == null && this.LagereinzelObjektID > 0)
				{
					lagereinzelobjekt = new LagerEinzelobjekt(LagereinzelObjektID);
				}
				return this.lagereinzelobjekt;
			}
			set
			{
				// As with LagerPlatz, assigning null leaves the stored ID unchanged.
				this.lagereinzelobjekt = value;
				if (value != null)
					this.lagereinzelobjektID = value.ID;
			}
		}


		#endregion

		#region Database

		/// <summary>
		/// Deletes the row for the current ID directly on the connection, outside any transaction.
		/// </summary>
		public void Delete()
		{
			dbconn.nonquery("DELETE FROM gebinde WHERE GebindeID = " + ID);
		}

		private string NächsteNummer()
		{
			// The first query finds the number of the gebinde with the highest ID whose number
			// starts with the article number and a hyphen. Single quotes in the article number are
			// doubled so the LIKE literal stays intact.
			IDataReaderEx Reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT aGebindenummer FROM gebinde WHERE GebindeID IN (SELECT MAX(GebindeID) FROM gebinde WHERE aGebindenummer LIKE '" + (artikel.Artikelnummer == null ? null : artikel.Artikelnummer.Replace("'", "''")) + "-%')");
			string nummer = "";

			if (Reader.Read())
			{
				nummer = Reader.GetString("aGebindenummer");
			}

			// The second query finds the latest non-null number of a gebinde that belongs to this
			// variant, again chosen by highest ID.
			Reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT aGebindenummer FROM gebinde WHERE GebindeID IN (SELECT MAX(GebindeID) FROM gebinde WHERE aGebindenummer IS NOT NULL AND VariantenID=" + artikel.ID + ")");
			Reader.Read();

			// When neither query finds anything, the series starts at the article number followed
			// by -1.
			if (Reader.Rows == 0 && nummer == "")
				return this.artikel.Artikelnummer + "-1";
			if (Reader.Rows == 0)
				return Laufnummer.Increment(nummer);
			// If incrementing the variant's latest number gives exactly the latest prefix match,
			// that number is already in use, so the number after the prefix match is taken;
			// otherwise the variant's number is incremented. For example, if Increment turned A-2
			// into A-3 and A-3 were the latest prefix match, the result would be Increment of A-3.
			return (Laufnummer.Increment(Reader.GetString("aGebindenummer")) == nummer) ? Laufnummer.Increment(nummer) : Laufnummer.Increment(Reader.GetString("aGebindenummer"));
		}

		public void Save()
		{
			try
			{
				// A null int? makes an unset production order position reach the database as null
				// rather than -1.
				int? fap = null;
									   
				// Parameters are built before the transaction starts. An empty number becomes
				// DBNull, a null Bezeichnung becomes an empty string and a missing Menge becomes
				// 0.
				Parameter[] parameter = new Parameter[]
				{
					new Parameter("VariantenID",		this.artikel.ID),
					new Parameter("LagerPlatzID",		this.LagerPlatzID == -1 ? this.LagerPlatz == null ? DB_Connection.NullsafeInt(0) : DB_Connection.NullsafeInt(this.lagerplatz.ID) : this.LagerPlatzID),
					new Parameter("LagerEinzelObjektID", DB_Connection.NullsafeInt(LagereinzelObjektID)),
					string.IsNullOrEmpty(gebindenummer)
						? new Parameter("aGebindenummer",	System.DBNull.Value)
						: new Parameter("aGebindenummer",	gebindenummer),
					new Parameter("aBeschreibung",		this.Beschreibung),
					new Parameter("aBezeichnung",		string.IsNullOrEmpty(this.bezeichnung) ? "" : this.bezeichnung),
					new Parameter("bArchiv",			this.Archiv),
					new WertParameter("fpLaenge",		this.Länge),
					new EinheitParameter("fpLaengeWE",	this.Länge),
					new WertParameter("fpBreite",		this.Breite),
					new EinheitParameter("fpBreiteWE",	this.Breite),
					new WertParameter("fpHoehe",		this.Höhe),
					new EinheitParameter("fpHoeheWE",	this.Höhe),
					new Parameter("fpMenge",			this.Menge == null ? 0 : this.Menge.Wert),
					new EinheitParameter("fpMengeWE",	this.Menge),
					new Parameter("FapID",				this.fapID == -1 ? fap : this.fapID),
					new Parameter("GebindedefinitionID", this.gebindedefinitionID),
				};

				dbconn.BeginTransaction();

				if (this.istneu)
				{
					// The flag is cleared only after the commit, so a failed save is retried as an
					// insert on the next save.
					this.id = dbconn.InsertValues_ID("gebinde", parameter);
					// The image was created for ID 0, so it is created again for the new ID with
					// its data kept.
					if (this.image != null)
					{
						byte[] imageData = this.image.ImageData;
						this.image = new GebindeImage(this.id);
						this.image.ImageData = imageData;
					}
				}
				else
				{
					dbconn.UpdateValues("gebinde",
						"GebindeID =" + this.ID,
						parameter);
				}

				// The image is saved only once it is bound to a real record ID, which after an
				// insert is the image recreated above.
				if (this.image != null && this.image.ID > 0)
				{
					this.image.Save();
				}

				dbconn.Commit();
				this.istneu = false;
			}
			catch (Exception e)
			{
				// Any failure, including one in the image save, undoes the row change before the
				// exception is rethrown.
				dbconn.Rollback();
				throw e;
			}
		}

		/// <summary>
		/// Returns null when no row has this ID. Any other error while reading is rethrown as
		/// ZephirRecordNotFoundException, whose text carries whatever number and Bezeichnung had
		/// been read by then. Istneu stays false, so a later Save updates the row.
		/// </summary>
		public static Gebinde LadenMitGebindeID(int id)
		{
			Gebinde gebinde = new Gebinde();

			try
			{
				IDataReaderEx Reader;
				string sql = "SELECT * FROM gebinde g WHERE g.GebindeID = " + id;
				Reader = User.Current.Datenbankverbindung.getResultReaderEx(sql);
				if (!Reader.Read())
					return null;
				gebinde.id = Reader.GetInt32("GebindeID");
				gebinde.gebindenummer = Reader.GetString("aGebindenummer");
				gebinde.artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(Reader.GetInt32("VariantenID"));
				gebinde.Bezeichnung = Reader.GetString("aBezeichnung");
				gebinde.Beschreibung = Reader.GetString("aBeschreibung");
				gebinde.Länge = WE.GetWertEinheit(Reader, "fpLaenge");
				gebinde.Breite = WE.GetWertEinheit(Reader, "fpBreite");
				gebinde.Höhe = WE.GetWertEinheit(Reader, "fpHoehe");
				gebinde.Menge = WE.GetWertEinheit(Reader, "fpMenge");

				// A row without a stored dimension gets 0 cm, and a row without a quantity gets 0
				// in the article's sales unit, so these properties are never null after loading.
				if (gebinde.Länge == null)
					gebinde.Länge = new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode("cm"));
				if (gebinde.Breite == null)
					gebinde.Breite = new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode("cm"));
				if (gebinde.Höhe == null)
					gebinde.Höhe = new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode("cm"));
				if (gebinde.Menge == null)
					gebinde.Menge = new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode(gebinde.artikel.BasisArtikel.VKEinheit));

				gebinde.Archiv = Reader.GetBoolean("bArchiv");

				// The object is created eagerly for whatever ID was read, including 0.
				gebinde.lagereinzelobjektID = Reader.GetNullsafeInt("LagerEinzelObjektID");
				gebinde.lagereinzelobjekt = new LagerEinzelobjekt(gebinde.lagereinzelobjektID);

				// Writing the field directly keeps the loaded Menge, since the Gebindedefinition
				// setter would reset it to zero. The definition itself is loaded on first access.
				gebinde.gebindedefinitionID = Reader.GetNullsafeInt("GebindedefinitionID");

				int lagerplatzID = Reader.GetNullsafeInt("LagerPlatzID");
				// Stored values of 0 or less map to the -1 marker, which Save turns back into its
				// fallback.
				gebinde.lagerplatzID = lagerplatzID > 0 ? lagerplatzID : -1;
				int fapID = Reader.GetNullsafeInt("FapID");
				gebinde.fapID = fapID > 0 ? fapID : -1;

				gebinde.dbconn = User.Current.Datenbankverbindung;
				// The image is bound to the loaded ID only now, replacing the one the default
				// constructor bound to 0.
				gebinde.image = new GebindeImage(gebinde.ID);
				return gebinde;
			}
			catch
			{
				throw new ZephirRecordNotFoundException("Beim Laden des Gebindes \"" + gebinde.Gebindenummer + " - " + gebinde.Bezeichnung + "\" ist ein Fehler aufgetreten!");
			}
		}

		/// <summary>
		/// Selects by the LagerPlatzID column and uses only the first row the reader returns, with
		/// no ordering. Otherwise it fills the instance exactly as LadenMitGebindeID does and
		/// returns null when nothing matches.
		/// </summary>
		public static Gebinde LadenMitLagerEinzelObjektID(int id)
		{
			Gebinde gebinde = new Gebinde();

			try
			{
				IDataReaderEx Reader;
				string sql = "SELECT * FROM gebinde g WHERE g.LagerPlatzID = " + id;
				Reader = User.Current.Datenbankverbindung.getResultReaderEx(sql);
				if (!Reader.Read())
					return null;
				gebinde.id = Reader.GetInt32("GebindeID");
				gebinde.gebindenummer = Reader.GetString("aGebindenummer");
				gebinde.artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(Reader.GetInt32("VariantenID"));
				gebinde.Bezeichnung = Reader.GetString("aBezeichnung");
				gebinde.Beschreibung = Reader.GetString("aBeschreibung");
				gebinde.Länge = WE.GetWertEinheit(Reader, "fpLaenge");
				gebinde.Breite = WE.GetWertEinheit(Reader, "fpBreite");
				gebinde.Höhe = WE.GetWertEinheit(Reader, "fpHoehe");
				gebinde.Menge = WE.GetWertEinheit(Reader, "fpMenge");

				if (gebinde.Länge == null)
					gebinde.Länge = new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode("cm"));
				if (gebinde.Breite == null)
					gebinde.Breite = new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode("cm"));
				if (gebinde.Höhe == null)
					gebinde.Höhe = new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode("cm"));
				if (gebinde.Menge == null)
					gebinde.Menge = new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode(gebinde.artikel.BasisArtikel.VKEinheit));

				gebinde.Archiv = Reader.GetBoolean("bArchiv");

				gebinde.lagereinzelobjektID = Reader.GetNullsafeInt("LagerEinzelObjektID");
				gebinde.lagereinzelobjekt = new LagerEinzelobjekt(gebinde.lagereinzelobjektID);

				gebinde.gebindedefinitionID = Reader.GetNullsafeInt("GebindedefinitionID");

				int lagerplatzID = Reader.GetNullsafeInt("LagerPlatzID");
				gebinde.lagerplatzID = lagerplatzID > 0 ? lagerplatzID : -1;
				int fapID = Reader.GetNullsafeInt("FapID");
				gebinde.fapID = fapID > 0 ? fapID : -1;

				gebinde.dbconn = User.Current.Datenbankverbindung;
				gebinde.image = new GebindeImage(gebinde.ID);
				return gebinde;
			}
			catch
			{
				throw new ZephirRecordNotFoundException("Beim Laden des Gebindes \"" + gebinde.Gebindenummer + " - " + gebinde.Bezeichnung + "\" ist ein Fehler aufgetreten!");
			}
		}

		#endregion
	}

}
