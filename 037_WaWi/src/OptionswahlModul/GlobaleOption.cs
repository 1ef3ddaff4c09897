/*
 * Wraps one row of GlobaleOptionen: an option with description, remark, running number, sort
 * position, allowed decimal places, and an optional product group, manufacturer and follow-up
 * option. The creating constructor inserts a row at once and flags the object new and dirty. The
 * loading constructors read a row by ID or by number, and Save writes every field back with an
 * update and clears both flags. The manufacturer, the option values and the follow-up option are
 * loaded on first access, and each follow-up option records which option opened it so that
 * circular chains can be detected. Delete removes the option's values before its own row, and
 * Reject deletes a still-new option outright.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using LieferantenModul;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using WindowsControlLibrary;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Globalization;

namespace OptionswahlModul
{
	public class GlobaleOption : IDatensatz, IDatabaseRow
	{
		#region Felder
		protected Benutzerverwaltung.User user;
		/// <summary>
		/// Set from the user on every constructor path except the protected parameterless one,
		/// which leaves both user and connection null.
		/// </summary>
		protected DatabaseLibrary.DB_Connection dbConn;

		protected int optionenID;
		protected bool dirty; // flag, ob sich was geändert hat
		/// <summary>
		/// Stays true from the creating constructor until Save, even though that constructor has
		/// already inserted the row; Reject uses it to decide whether to delete.
		/// </summary>
		protected bool isnew; // flag, ob der datensatz in der Db existiert
		private bool deleted; // flag, ob der datensatz bereits gelöscht wurde
		
		/// <summary>
		/// Null until OptionsWerte is first read; being internal, other types in the assembly can
		/// reach it directly.
		/// </summary>
		internal IList optionsWerte;

		#endregion

		#region Eigenschaften

		protected LaufendeNummer nummer;
		protected string bezeichnung;
		protected string bemerkung;
        
        //Sortierung der Optionen.
        protected int position;
        
		protected Lieferant hersteller;
        protected int herstellerID;

        //Anzahl der für den Artikel zugelässigen Nachkommastellen 
        protected int stellen = 2;

        /// <summary>
        /// Default meaning no product group; Save stores 0 in its place.
        /// </summary>
        protected int warengruppeID = (int)KategorienTyp.WarenKategorien;

		/// <summary>
		/// ID der GlobaleOption, die Folgeinformationen liefert
		/// </summary>
		protected int folgeOptionID;
        #endregion

        #region Properties
		/// <summary>
		/// Cached follow-up option, created by the FolgeOption getter with this object as its
		/// parent.
		/// </summary>
		protected GlobaleOption folgeOption;
		/// <summary>
		/// The option whose FolgeOption getter created this one; null for options loaded directly.
		/// </summary>
		protected GlobaleOption parent;
		#endregion

		#region Konstruktor
        protected GlobaleOption() { }

		/// <summary>
		/// Neue Option anlegen
		/// </summary>
        /// <param name="user"></param>
        public GlobaleOption(User user)
		{
			// Unlike the loading constructors, this one writes a row immediately with only
			// description, remark and number; the other columns are left to the database until
			// Save.
			this.user = user;
			this.dbConn = user.Datenbankverbindung;

			// spezielle Felder initialisieren
			isnew = true;
			dirty = true;
			this.nummer = new LaufendeNummer(this.dbConn, "aOptionsNr", "GlobaleOptionen", "aNummer");
			bezeichnung = "(Neue Option)";
			bemerkung = String.Empty;
			herstellerID = 0;

			// speichere in Db
			optionenID = dbConn.InsertValues_ID("GlobaleOptionen",
				new Parameter("aBez", bezeichnung),
				new Parameter("aBemerkung", bemerkung),
				new Parameter("aNummer", nummer.Nummer)
				);
		}

		/// <summary>
		/// GlobaleOption aus der Datenbank holen
		/// </summary>
		/// <param name="user"></param>
		/// <param name="id"></param>
        public GlobaleOption(User user, int id)
		{
            this.Load(user, id);
        }

        public GlobaleOption(User user, string nummer)
        {
            // The number is matched with LIKE after single quotes are doubled, so % and _ in it
            // act as wildcards; no match yields null.
            string id = user.Datenbankverbindung.gettext("SELECT OptionenID FROM GlobaleOptionen WHERE aNummer LIKE '"+(nummer ?? String.Empty).Replace("'", "''")+"'");
            if(id==null)
            {
                // With no match, Load is asked for ID -1 and throws its not-found exception unless
                // a row with that ID exists.
                this.Load(user, -1);
                return;
            }
            // int.Parse throws a FormatException if the returned value is not an integer.
            this.Load(user, int.Parse(id));
        }

		public GlobaleOption(User user, int id, GlobaleOption parent)
			: this(user, id)
		{
			// This parent chain is what the FolgeOption getter walks to detect circular
			// references.
			this.parent = parent;
		}
		#endregion

        private void Load(User user, int id)
        {
            this.user = user;
            this.dbConn = this.user.Datenbankverbindung;

            // The ID is set before the query, so it already holds the requested value when the
            // not-found exception is thrown.
            optionenID = id;
            using (IDataReaderEx drEx = dbConn.getResultReaderEx(
            string.Format("SELECT {0} FROM {1} WHERE {2}", "*", "GlobaleOptionen", "OptionenID=" + id)))
            {
                if (!drEx.Read())
                {
                    drEx.Close();
                    throw new ApplicationException(Sprachtools.Translate("Die Option wurde nicht gefunden")); // Fehler
                }
                this.bezeichnung = drEx.GetString("aBez");
                this.bemerkung = drEx.GetString("aBemerkung");
                this.position = drEx.GetInt32("Position");
                this.stellen = drEx.GetInt32("Stellen");
                // Group, manufacturer and follow-up columns are read with the null-tolerant
                // getter, unlike the other columns.
                this.warengruppeID = drEx.GetNullsafeInt("WarengruppeID");
                this.herstellerID = drEx.GetNullsafeInt("HerstellerID");
                this.folgeOptionID = drEx.GetNullsafeInt("FolgeOptionenID");
                string nr = drEx.GetString("aNummer");
                this.nummer = new LaufendeNummer(this.dbConn, "aOptionsNr", "GlobaleOptionen", "aNummer", nr);
            } // Ende from dbConn.getResultReaderEx(
            // speziell Felde
            isnew = false;
            // A freshly loaded option counts as saved and unchanged.
            dirty = false;
        }
		#region Eigenschaften

		public bool IsDeleted
		{
			get { return deleted; }
		}

		/// <summary>
		/// Bezeichnung dieser Option
		/// </summary>
		public string Bezeichnung
		{
			get
			{
				return bezeichnung;
			}
			set
			{
				// Assigning an equal value leaves the dirty flag untouched; Bemerkung, Stellen,
				// Position and WarengruppeID follow the same pattern.
				if (bezeichnung != value)
				{
					bezeichnung = value;
					this.SetModified();
				}
			}
		}

		/// <summary>
		/// Bemerkung zu den Optionswerten
		/// </summary>
		public string Bemerkung
		{
			get
			{
				return bemerkung;
			}
			set
			{
				if (bemerkung != value)
				{
					bemerkung = value;
					SetModified();
				}
			}
		}

		/// <summary>
		/// Nummer dieser Option
		/// </summary>
		public LaufendeNummer Nummer
		{
			get { return nummer; }
		}

        public int Stellen
        {
            get { return stellen; }
            set 
            { 
                if (stellen != value)
                {
                    stellen = value;
                    SetModified();
                }
            }
        }

        public int Position
        {
            get { return position; }
            set
            {
                if (position != value)
                {
                    position = value;
                    SetModified();
                }
            }
        }

		/// <summary>
		/// Hersteller aus Stammdaten, optional
		/// </summary>
		public Lieferant Hersteller
		{
			get
			{
				// The Lieferant is created on first read only when an ID is set; herstellerID 0
				// returns null.
				if (this.hersteller == null && herstellerID != 0)
				{
					//Lazyload
					this.hersteller = new Lieferant(this.herstellerID);
				}
				return this.hersteller;
			}
			set
			{
				// Null is ignored, so this setter cannot remove a manufacturer; it sets dirty
				// directly instead of calling SetModified, with the same effect.
				if (value != null && !ReferenceEquals(value, this.hersteller))
				{
					this.hersteller = value;
					this.herstellerID = value.ID;
					this.dirty = true;
				}
			}
		}

        //optionale Artikelkategorie aus Stammdaten
        public int WarengruppeID
        {
            get { return warengruppeID;}
            set
            {
                if (this.warengruppeID != value)
                {
                    warengruppeID = value;
                    this.SetModified();
                }
            }
        }

		/// <summary>
		/// Die Liste der Optionenwert
		/// </summary>
		public IList OptionsWerte
		{
			get
			{
				if (optionsWerte == null)
				{
					// The IDs arrive as strings and are parsed one by one.
					IList ids = dbConn.getSingleColumn("SELECT WerteID FROM GlobaleWerte WHERE OptionenID=" + this.optionenID);
					optionsWerte = new ArrayList();
					foreach (string id in ids)
					{
						// The created value is not added here; this getter itself puts nothing
						// into optionsWerte, so the list holds only what the GlobalerWert
						// constructor adds for this option.
						new GlobalerWert(user, this, int.Parse(id));
					}
				}
				return optionsWerte;
			}
		}

        

		/// <summary>
		/// Folgeoption für die Erstellung der Artikel-Nummer
		/// Optional, wird bei Auswahl dieser Option die Option geprüft
		/// </summary>
		public GlobaleOption FolgeOption
		{
			get
			{
				if (folgeOption != null)
				{
					return this.folgeOption;
				}
				else if (folgeOptionID == 0)
				{
					return null;
				}
				else
				{
					// Each ancestor that opened this option is compared by ID. Example: A follows
					// to B and B back to A; A.FolgeOption opens B with parent A, B.FolgeOption
					// opens a second A with parent B, and that copy's getter finds its own ID at
					// B's parent and throws.
					for(GlobaleOption gp = this.parent ; gp != null ; gp = gp.parent) // hangelt sich am parent nach oben
					{
						if (gp.optionenID == this.optionenID) // gleiche ID, dann Rekusrionsfehler!
						{
							throw new Exception(Sprachtools.Translate(
                                "In der auswertung der Folgeoptionen wurde ein Zirkelverweis festgestellt!")); // Fehler
						}
					}
					// The result is cached, so later reads return the same object without
					// repeating the check.
					this.folgeOption = new GlobaleOption(this.user, this.folgeOptionID, this);
					return this.folgeOption;
				}
			}
			set
			{
				// Marks the option modified even when the same option is assigned again; null
				// clears the reference by storing ID 0.
				this.folgeOption = value;
				this.folgeOptionID = (folgeOption == null) ? 0 : folgeOption.optionenID;
				this.SetModified();
			}
		}

		#endregion

		#region Hilfsklassen

		public bool IsNew
		{
			get
			{
				return this.isnew;
			}
		}

		/// <summary>
		/// Prüft, ob der Datensatz geändert wurde
		/// </summary>
		public bool Modified
		{
			get { return this.dirty; }
		}

		public override string ToString()
		{
			return Bezeichnung;
		}

		public override bool Equals(object obj)
		{
			GlobaleOption other = obj as GlobaleOption;
			if (other == null)
			{
				return false;
			}
			// Identity is by database ID only, so two objects loaded for the same row are equal,
			// and the hash code is that same ID.
			return this.ID == other.ID;
		}

		public override int GetHashCode()
		{
			return this.ID;
		}

		/// <summary>
		/// setzt den Datensatz auf geändert
		/// </summary>
		public void SetModified()
		{
			this.dirty = true;
		}

		/// <summary>
		/// Speichern
		/// </summary>
		public void Save()
		{
			// Writes all columns whether or not the dirty flag is set; reading Hersteller here can
			// load the Lieferant, and no manufacturer is stored as NULL.
			dbConn.UpdateValues("GlobaleOptionen", "OptionenID=" + this.optionenID,
				new Parameter("aBez", this.Bezeichnung),
				new Parameter("aBemerkung", this.Bemerkung),
                new Parameter("WarengruppeID", (this.WarengruppeID == (int)KategorienTyp.WarenKategorien)? 0:this.warengruppeID),
				new Parameter("HerstellerID", this.Hersteller==null?null:(object)this.Hersteller.ID),
				new Parameter("FolgeOptionenID", this.folgeOptionID),
				new Parameter("aNummer", this.Nummer),
				new Parameter("Position", this.Position),
                new Parameter("Stellen", this.Stellen));
			dirty = false;
			isnew = false;
		}

		public void Delete()
		{
			// The values are copied to an array first, so the loop runs over a snapshot even if
			// deleting a value changes the list; reading OptionsWerte here loads them if needed.
			GlobalerWert[] werte = new GlobalerWert[OptionsWerte.Count];
			OptionsWerte.CopyTo(werte, 0);
			for (int i = 0; i != werte.Length; i++)
			{
				werte[i].Delete();
			}

			// The values go first, then the option row; the deleted flag is set only after both
			// steps succeed.
			dbConn.DeleteRow("GlobaleOptionen", "OptionenID=" + this.optionenID);
			deleted = true;
		}
		/// <summary>
		/// Änderungen verwerfen und ungültig machen
		/// </summary>
		public void Reject()
		{
			if (isnew) // noch nie in db gespeicher, also noch nie benutzt => kann gelöscht werden
			{
				Delete();
			}
			// For a loaded option only the flag is cleared; the fields keep their changed values.
			dirty = false; // Änderungen wurden zurückgenommen
		}

		#endregion

		#region IDatabaseRow Members

		public int ID
		{
			get { return optionenID; }
		}

		#endregion

		public static IList GetAlleOptionen()
		{
			// Uses the current user rather than a passed one and runs one load query per option;
			// the list holds GlobaleOption objects.
			IList optionenIDs = Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn("SELECT OptionenID FROM GlobaleOptionen");
			ArrayList result = new ArrayList();
			foreach (string optionenID in optionenIDs)
			{
				result.Add(new GlobaleOption(Benutzerverwaltung.User.Current, int.Parse(optionenID)));
			}
			return result;
		}
	}
}
