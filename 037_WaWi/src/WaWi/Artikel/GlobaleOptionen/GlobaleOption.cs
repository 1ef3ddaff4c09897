using System;
using System.Collections;
using System.Collections.Generic;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.LaufendeNummern;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Geschäftspartner;

namespace WaWi.Artikel.GlobaleOptionen
{
	
	/// <summary>
	/// Die Repräsentation einer Option aus den globalen Artikeloptionen.
	/// </summary>
	public class GlobaleOption : IDatensatz, IDatabaseRow
	{

		#region Private Felder
		protected User user;
		protected DB_Connection dbConn;
		internal List<GlobalerWert> optionsWerte;
		protected int folgeOptionID;
		protected int herstellerID;
		protected LaufendeNummer nummer;
		protected Lieferant hersteller;
		protected GlobaleOption folgeOption;
		protected GlobaleOption parent;
		private bool deleted;
		protected bool dirty;
		protected bool isnew;
		protected int optionenID;
		protected int position;
		protected int stellen = 2;
		protected int warengruppeID = (int)KategorienTyp.ArtikelKategorien;
		protected string bemerkung;
		protected string bezeichnung;
		#endregion

		#region Konstruktoren
		/// <summary>
		/// Privat, für den internen Gebrauch im Konstruktor.
		/// </summary>
		protected GlobaleOption(){}

		/// <summary>
		/// Neue Option.
		/// </summary>
		/// <param name="User">Benutzer.</param>
		public GlobaleOption(User User)
		{
			user = User;
			dbConn = user.Datenbankverbindung;
			isnew = true;
			dirty = true;
			nummer = new LaufendeNummer(dbConn, "aOptionsNr", "GlobaleOptionen", "aNummer");
			bezeichnung = "(Neue Option)";
			bemerkung = string.Empty;
			herstellerID = 0;
			// The row is inserted at once, so a new option has a real ID from the start. For the
			// same reason Reject deletes a new option instead of just dropping it.
			optionenID = dbConn.InsertValues_ID("GlobaleOptionen",
				new Parameter("aBez", bezeichnung),
				new Parameter("aBemerkung", bemerkung),
				new Parameter("aNummer", nummer.Nummer)
				);
		}

		/// <summary>
		/// Lädt eine Option aus der Datenbank.
		/// </summary>
		/// <param name="User">Der aktuelle Benutzerkontext.</param>
		/// <param name="ID">Die OptionenID.</param>
		public GlobaleOption(User User, int ID)
		{
			Load(User, ID);
		}

		/// <summary>
		/// Lädt eine Option aus der Datenbank.
		/// </summary>
		/// <param name="User">Der aktuelle Benutzerkontext.</param>
		/// <param name="Nummer">Die Optionennummer.</param>
		public GlobaleOption(User User, string Nummer)
		{
			// With no match, Load gets -1 and throws when no row has that ID. A non-numeric result
			// makes int.Parse throw.
			string num = User.Datenbankverbindung.gettext("SELECT OptionenID FROM GlobaleOptionen WHERE aNummer LIKE @Nummer",
				new Parameter("@Nummer", Nummer));
			if(num == null) this.Load(User, -1);
			else this.Load(User, int.Parse(num));
		}

		/// <summary>
		/// Lädt die Folgeoption.
		/// </summary>
		/// <param name="User">Der Benutzer.</param>
		/// <param name="ID">Die Folgeoptionen-ID.</param>
		/// <param name="Parent">Das übergeordnete Objekt.</param>
		public GlobaleOption(User User, int ID, GlobaleOption Parent)
			: this(User, ID)
		{
			// Set after loading, because FolgeOption walks this chain to detect cycles.
			parent = Parent;
		}
		#endregion


		#region Properties
		/// <summary>
		/// Ruft die eindeutige Nummer ab.
		/// </summary>
		public LaufendeNummer Nummer
		{
			get { return nummer; }
		}

		/// <summary>
		/// Ruft den Hersteller für das Artikelmerkmal ab bzw. legt ihn fest.
		/// </summary>
		public Lieferant Hersteller
		{
			get
			{
				// falls Herstellerobjekt noch leer aber ID da
				if(hersteller == null && herstellerID != 0)
					hersteller = new Lieferant(herstellerID);

				return hersteller;
			}

			set
			{
				// Null is ignored, so the manufacturer cannot be cleared through this setter. Only
				// a different instance marks the record as modified.
				if(value != null && value != hersteller)
				{
					hersteller = value;
					herstellerID = value.ID;

					dirty = true;
				}
			}
		}

		/// <summary>
		/// Aufzählung der ID mit möglichen Werten.
		/// </summary>
		public List<GlobalerWert> OptionsWerte
		{
			get
			{
				// Read from the database on first access and cached afterwards.
				if(optionsWerte == null)
				{
					List<int> idLst = dbConn.getSingleColumn_Int32(
						"SELECT WerteID FROM GlobaleWerte WHERE OptionenID=" + optionenID.ToString());
				
					optionsWerte = new List<GlobalerWert>();
					foreach(int val in idLst)
						new GlobalerWert(user, this, val);
				}
				return optionsWerte;
			}
		}

		/// <summary>
		/// Ruft die Option der Folgenummer ab bzw. legt diese fest.
		/// </summary>
		public GlobaleOption FolgeOption
		{
			get
			{
				if(folgeOption != null) return folgeOption;

				if(folgeOptionID == 0) return null;

				// Loaded lazily and cached, and ID 0 means no follow-up. Before loading, the
				// parent chain is searched for this option's ID. Example: A is followed by B, and
				// B by A. A loads B, and B loads a second A whose parent chain is B, A. Asking
				// that second A for its follow-up therefore throws.
				GlobaleOption root = parent;
				while(root != null)
				{
					if(root.optionenID == this.optionenID)
						throw new Exception(Sprachtools.Translate("In der Auswertung der Folgeoptionen wurde ein Zirkelverweis festgestellt!"));
					root = root.parent;
				}

				folgeOption = new GlobaleOption(user, folgeOptionID, this);
				return folgeOption;
			}

			set
			{
				folgeOption = value;
				// Clearing with null stores ID 0, which the getter reads back as no follow-up.
				folgeOptionID = (folgeOption == null) ? 0 : folgeOption.optionenID;
				this.SetModified();
			}
		}


		/// <summary>
		/// Gibt an, ob die Option gelöscht worden ist.
		/// </summary>
		public bool IsDeleted
		{
			get { return deleted; }
		}

		/// <summary>
		/// Gibt an, ob der Datensatz vorher noch nicht vorhanden war.
		/// </summary>
		public bool IsNew
		{
			get { return isnew; }
		}

		/// <summary>
		/// Gibt an, ob Daten geändert worden sind.
		/// </summary>
		public bool Modified
		{
			get { return dirty; }
		}


		/// <summary>
		/// Ruft die Datenbank-ID ab.
		/// </summary>
		public int ID
		{
			get{ return optionenID; }
		}

		/// <summary>
		/// Ruft die Sortierposition der Option ab bzw. legt sie fest.
		/// </summary>
		public int Position
		{
			get{ return position; }
			set
			{
				// Only an actual change marks the record as modified. The other setters follow the
				// same rule.
				if(this.position != value)
				{
					this.position = value;
					this.SetModified();
				}
			}
		}
		
		/// <summary>
		/// Ruft die Anzahl von Stellen ab bzw. legt sie fest, welche in der Auswahl angezeigt werden.
		/// </summary>
		public int Stellen
		{
			get{ return stellen; }
			set
			{
				if(this.stellen != value)
				{
					this.stellen = value;
					this.SetModified();
				}
			}
		}

		/// <summary>
		/// Ruft die Warengruppe ab bzw. legt sie fest.
		/// </summary>
		public int WarengruppeID
		{
			get{ return warengruppeID; }
			set
			{
				if(this.warengruppeID != value)
				{
					this.warengruppeID = value;
					this.SetModified();
				}
			}
		}

		/// <summary>
		/// Ruft die Bemerkung ab bzw. legt diese fest.
		/// </summary>
		public string Bemerkung
		{
			get{ return bemerkung; }
			set
			{
				if(this.bemerkung != value)
				{
					this.bemerkung = value;
					this.SetModified();
				}
			}
		}

		/// <summary>
		/// Ruft der Bezeichnung ab bzw. legt diese fest.
		/// </summary>
		public string Bezeichnung
		{
			get{ return bezeichnung; }
			set
			{
				if(this.bezeichnung != value)
				{
					this.bezeichnung = value;
					this.SetModified();
				}
			}
		}
		#endregion


		#region Methoden
		/// <summary>
		/// Löscht den Datensatz in der Datenbank.
		/// </summary>
		public void Delete()
		{
			// The values are copied to an array first, so the loop never runs over the live list
			// while each value is deleted. The option row goes only after its values.
			GlobalerWert[] wertArr = new GlobalerWert[OptionsWerte.Count];
			OptionsWerte.CopyTo(wertArr, 0);
			for(int i= 0; i != wertArr.Length; i++)
				wertArr[i].Delete();
			
			dbConn.DeleteRow("GlobaleOptionen", "OptionenID=" + optionenID.ToString());
			
			deleted = true;
		}

		/// <summary>
		/// Fast überflüssig!
		/// </summary>
		public override bool Equals(object Obj)
		{
			GlobaleOption tst = Obj as GlobaleOption;
			if(tst == null) return false;

			// Equality and hash code both use the database ID, so two loads of the same row are
			// equal.
			return (this.ID == tst.ID);
		}

		/// <summary>
		/// Fast überflüssig!
		/// </summary>
		public override int GetHashCode()
		{
			return this.ID;
		}

		/// <summary>
		/// Lädt einen Datensatz aus der Datenbank.
		/// </summary>
		/// <param name="User">Aktueller Benutzer.</param>
		/// <param name="ID">ID des Datensatzes.</param>
		private void Load(User User, int ID)
		{
			user = User;
			dbConn = user.Datenbankverbindung;
			optionenID = ID;
			
			// Throws ApplicationException when no row has this ID, e.g. for the -1 from the number
			// lookup.
			using(IDataReaderEx rdr = dbConn.getResultReaderEx(String.Format("SELECT {0} FROM {1} WHERE {2}", 
				"*", "globaleoptionen", "OptionenID=" + ID.ToString())))
			{

				if(rdr.Read() == false)
				{
					rdr.Close();
					throw new ApplicationException(Sprachtools.Translate("Die Option wurde nicht gefunden"));
				}
				
				// Stellen
				this.stellen = rdr.GetInt32("Stellen");
	
				// Position
				this.position = rdr.GetInt32("Position");
				
				// aBez
				this.bezeichnung = rdr.GetString("aBez");
				
				// aBemerkung
				this.bemerkung = rdr.GetString("aBemerkung");

				// Warengruppe
				this.warengruppeID = rdr.GetNullsafeInt("WarengruppeID");

				// HerstellerID
				this.herstellerID = rdr.GetNullsafeInt("HerstellerID");

				// FolgeOptionenID
				this.folgeOptionID = (rdr.GetNullsafeInt("FolgeOptionenID"));
				
				// aNummer
				String tmp = rdr.GetString("aNummer");
				this.nummer = new LaufendeNummer(this.dbConn, "aOptionsNr", "GlobaleOptionen", "aNummer", tmp);
			}

			// A freshly loaded record counts as neither new nor modified.
			isnew = false;
			dirty = false;
		}

		/// <summary>
		/// Verwirft die Änderungen an diesem Datensatz.
		/// </summary>
		public void Reject()
		{
			// A new option already has its row from the constructor, so rejecting it deletes that
			// row together with its values.
			if (this.isnew)
			{
				// dadurch aus der DB entfernen
				this.Delete();
			}
			
			dirty = false;
		}

		/// <summary>
		/// Speichert die Änderungen an diesem Datensatz.
		/// </summary>
		public void Save()
		{
			// The default group ArtikelKategorien is written as 0, and a missing manufacturer as
			// NULL. Reading Hersteller here may create the Lieferant from the stored ID.
			dbConn.UpdateValues("GlobaleOptionen", "OptionenID=" + optionenID.ToString(),
				new Parameter("aBez", this.Bezeichnung),
				new Parameter("aBemerkung", this.Bemerkung),
				new Parameter("WarengruppeID", (this.WarengruppeID == (int)KategorienTyp.ArtikelKategorien ? 
										0 : warengruppeID)),
				new Parameter("HerstellerID", (this.Hersteller == null) ? null : (object)this.Hersteller.ID),
				new Parameter("FolgeOptionenID", this.folgeOptionID),
				new Parameter("aNummer", this.Nummer),
				new Parameter("Position", this.Position),
				new Parameter("Stellen", this.Stellen)
				);

			isnew = false;
			dirty = false;
		}

		/// <summary>
		/// Setzt den Datensatz auf "geändert".
		/// </summary>
		public void SetModified()
		{
			dirty = true;
		}

		/// <summary>
		/// Gibt die Bezeichnung wieder.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return Bezeichnung;
		}
		#endregion
	
		#region Statische Methoden
		/// <summary>
		/// Ruft ein IList mit sämtlichen Optionen ab.
		/// </summary>
		/// <returns>Ein IList mit dem aktuellen Bestand von Optionen.</returns>
		public static System.Collections.IList GetAlleOptionen()
		{
			// Uses the current user's connection and loads each option with its own query. The
			// loop expects each ID as a string.
			IList tmp = User.Current.Datenbankverbindung.getSingleColumn("SELECT OptionenID FROM GlobaleOptionen");
			ArrayList retVal = new ArrayList();

			foreach(String id in tmp)
				retVal.Add(new GlobaleOption(User.Current, Int32.Parse(id)));

			return retVal;
		}
		#endregion
	}
}
