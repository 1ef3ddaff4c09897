/*
 * Represents one value of an article option as a row in the ArtikelOptionsWerte table. Each row
 * links a global value to an article option and carries six price-list surcharges and a percent
 * flag. The constructors either load an existing row by ID, copy a value into a different option,
 * or create a new row from a GlobalerWert; the copy and GlobalerWert constructors insert the row
 * immediately. Load reads the link row joined with GlobaleWerte, and Save writes back only the
 * link columns. Delete refuses when variants reference the value or when it is the option's last
 * value.
 */
using System;
using WaWi.Artikel.GlobaleOptionen;
using WaWi.Artikel.Artikelstamm;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using System.Data;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Optionen
{
	/// <summary>
	/// Zusammenfassung für ArtikelOptionswert.
	/// </summary>
	public class ArtikelOptionsWert2 : GlobalerWert, IDatensatz
	{
		#region Membervariablen

		/// <summary>
		/// Owning option; may stay null until the Option property loads it from artikelOptionID.
		/// </summary>
		private ArtikelOption2 artikelOption;
		/// <summary>
		/// Variant production assignments loaded for this value; VariantenPPSCollection replaces
		/// null with an empty collection.
		/// </summary>
		private VariantenFertigungsZuordnungCollection coll;
		private int artikelOptionID;
		/// <summary>
		/// Primary key of the ArtikelOptionsWerte row; Load, Save, Delete and Variantenvorhanden
		/// all filter on it.
		/// </summary>
		private int artikelOptionsWertID;

		#endregion //Membervariablen

        #region konstruktoren
        /// <summary>
        /// Loads an existing value by its row ID without an owner, so the option is fetched lazily
        /// through Option. Load throws ZephirRecordNotFoundException for an unknown ID before the
        /// assignment collection is read.
        /// </summary>
        public ArtikelOptionsWert2(User User, int ArtikelOptionsWertID)
        { 
			user=User;
			dbConn=user.Datenbankverbindung;
			artikelOptionsWertID = ArtikelOptionsWertID;
			this.Load();
			coll = new VariantenFertigungsZuordnungCollection();
			coll = VariantenFertigungsZuordnungCollection.VariantenFertigungsZuordnungCollectionLoad(this);
		}
		/// <summary>
		///	Konstruktor zum kopieren des angegebenen Artikeloptionswertes für die neue Artikeloption
		/// </summary>
		public ArtikelOptionsWert2(ArtikelOption2 NewArtikelOption, ArtikelOptionsWert2 CopyValue)
		{
			// Only copying into a different option is allowed; the check compares the option IDs.
			if (CopyValue.Option.ID == NewArtikelOption.ID)
				throw new InvalidOperationException(Sprachtools.Translate("Die neue Artikeloption ist gleich der Artikeloption des zu kopierenden Artikeloptionswertes. Der Artikeloptionswert kann nur für eine neue Artikeloption kopiert werden."));
			user = CopyValue.user;
			dbConn = user.Datenbankverbindung;
			globalerWertID = CopyValue.globalerWertID;
			artikelOptionID = NewArtikelOption.ID;
			// The copy gets its own six-slot price array, so later changes to its prices do not
			// alter the source's array.
			PL = new decimal[6]; 
			Array.Copy(CopyValue.PL,PL,6);
			isProzent = CopyValue.isProzent;
			// The row is inserted right away with the source's global value and prices under the
			// new option, and the returned key becomes this object's ID.
			artikelOptionsWertID = dbConn.InsertValues_ID("artikeloptionswerte",
				new Parameter("WerteID", globalerWertID),
				new Parameter("ArtikelOptionID", artikelOptionID),
				new Parameter("fpPL1", PL[0]),
				new Parameter("fpPL2", PL[1]),
				new Parameter("fpPL3", PL[2]),
				new Parameter("fpPL4", PL[3]),
				new Parameter("fpPL5", PL[4]),
				new Parameter("fpPL6", PL[5]),
				new Parameter("AufschlagInProzent", isProzent));
			// The descriptive fields are taken from the source object instead of being reloaded,
			// since they belong to the joined GlobaleWerte row.
			artikelOption = NewArtikelOption;
			this.globalerWertID = CopyValue.globalerWertID;
			this.globaleOptionID = CopyValue.globaleOptionID;
			this.folgeOptionID = CopyValue.folgeOptionID;
			this.bezeichnung = CopyValue.bezeichnung;
			this.beschreibung = CopyValue.beschreibung;
			this.addOn = CopyValue.addOn;
			this.nummer = CopyValue.nummer;
			this.globaleOption = CopyValue.globaleOption;
		}
		/// <summary>
		///	Konstruktor zum erstellen eines Artikeloptionswertes aus einem GlobalenOptionWert
		/// </summary>
		public ArtikelOptionsWert2(User User, ArtikelOption2 ArtikelOption, GlobalerWert GlobalerWert)
		{
			user = User;
			dbConn = user.Datenbankverbindung;
			globalerWertID=GlobalerWert.ID;
			artikelOptionID = ArtikelOption.ID;
			artikelOption = ArtikelOption;
			globalerWertID=GlobalerWert.ID;
			globaleOptionID = GlobalerWert.Option.ID;
			nummer = GlobalerWert.Nummer.Nummer;
			bezeichnung = GlobalerWert.Bezeichnung;
			beschreibung = GlobalerWert.Beschreibung;
			addOn = GlobalerWert.AddOn;
			// A missing follow option is stored as 0.
			folgeOptionID = GlobalerWert.FolgeOption == null ? 0 : GlobalerWert.FolgeOption.ID; 
			PL = new decimal[6];
			// Copies the six price-list values element by element, so the value starts with the
			// global value's prices but keeps its own array.
			for (int a = 0 ; a < 6; a++)
			{
				PL[a] = GlobalerWert.Preisliste[a];
			}
			isProzent=GlobalerWert.IsProzent;
			// The value is added to the option's list before its row is inserted.
			artikelOption.OptionsWerte.Add(this);
			artikelOptionsWertID = dbConn.InsertValues_ID("artikeloptionswerte",
				new Parameter("WerteID",globalerWertID),
				new Parameter("ArtikelOptionID",artikelOptionID),
				new Parameter("fpPL1",PL[0]),
				new Parameter("fpPL2",PL[1]),
				new Parameter("fpPL3",PL[2]),
				new Parameter("fpPL4",PL[3]),
				new Parameter("fpPL5",PL[4]),
				new Parameter("fpPL6",PL[5]),
				new Parameter("AufschlagInProzent",isProzent)
				);
			// Marks the object as new so Reject deletes the just-inserted row again.
			isnew=true;
		}
		public ArtikelOptionsWert2(User User, ArtikelOption2 ArtikelOption, int ArtikelOptionsWertID)
		{
			user = User;
			dbConn = user.Datenbankverbindung;
			artikelOptionsWertID = ArtikelOptionsWertID;
			artikelOption = ArtikelOption;
			coll = new VariantenFertigungsZuordnungCollection();
			coll = VariantenFertigungsZuordnungCollection.VariantenFertigungsZuordnungCollectionLoad(this);
			this.Load();
			// Unlike the ID-only constructor, this one registers itself in the given option's
			// value list after loading.
			artikelOption.optionsWerte.Add(this);
		}
		#endregion konstruktoren
		#region Eigenschaften
		public new GlobaleOption FolgeOption { get { return base.FolgeOption; }}
		public ArtikelOption2 Option { get {
											  // Lazy load: an object built from an ID alone
											  // creates its ArtikelOption2 on first access.
											  if (artikelOption == null) artikelOption = new ArtikelOption2(user,this.artikelOptionID); 
											  return artikelOption;
										  } }
		public VariantenFertigungsZuordnungCollection VariantenPPSCollection { get
																  { if (coll == null) coll = new VariantenFertigungsZuordnungCollection();
																        return coll; } }

		public int GlobalerWertID { get { return globalerWertID; } }
		
		/// <summary>
		/// Hides the base ID with the key of the link row; the global value's ID is returned by
		/// GlobalerWertID instead.
		/// </summary>
		public new int ID { get { return artikelOptionsWertID; } }

		public new string AddOn { get { return base.AddOn; } }
		public new string Beschreibung { get { return base.Beschreibung; } }
		public new string Bezeichnung { get { return base.Bezeichnung; } }
		public string Nummer { get { return nummer; } }
		#endregion Eigenschaften
		#region Methoden
		/// <summary>
		/// Die Funktion löscht den Optionswert.
		/// </summary>
		/// <exception cref="ZephirConstraintException">Wenn der Wert bei einem eingeplanten Auftrag enthalten ist kann er nicht gelöscht werden</exception>
		/// <exception cref="InvalidOperationException">Wenn es sich um den letzten Wert für die Option handelt wird eine Fehlermeldung geschmissen</exception>
		public void Delete()
		{
			// Because of this order, a referenced value reports ZephirConstraintException even
			// when it is also the last value.
			if (Variantenvorhanden()) 
			{
				throw new ZephirConstraintException(Sprachtools.Translate("Die Artikeloption oder eine ihrer Werte kann nicht gelöscht werden da sie noch verwendet wird."));
			}
			// A count of 1 means this is the only value left, and an option must keep at least one
			// value.
			if (Option.optionsWerte.Count == 1)
				throw new InvalidOperationException(Sprachtools.Translate("Der Artikeloptionswert kann nicht gelöscht werden da er der letzte gültige Wert für die Option ist. Löschen Sie die Artikeloption wenn Sie den Wert löschen wollen."));
            // The row is deleted before the object leaves the option's list, so the list only
            // shrinks after the delete succeeds.
            dbConn.DeleteRow("ArtikelOptionsWerte", "ArtikelOptionsWerteID=" + artikelOptionsWertID.ToString());
			Option.OptionsWerte.Remove(this);
		}
		/// <summary>
		/// Lädt den Artikeloptionswert. DatabaseOnlineHandling
		/// </summary>
		/// <exception cref="ZephirRecordNotFoundException">Wenn sich bei dem Aufruf ein falscher Parameter einschleicht</exception>
		void Load()
		{
			// Joins the link row with its global value, so one query yields both the per-option
			// prices and the shared descriptive texts.
			string que = "SELECT {0} FROM {1} WHERE {2}";
			string fields = "aow.WerteID,aow.ArtikelOptionID,aow.fpPL1,aow.fpPL2,aow.fpPL3,aow.fpPL4,aow.fpPL5,aow.fpPL6,aow.AufschlagInProzent,gw.OptionenID,gw.FolgeOptionenID,gw.aWert," +
				"gw.aBeschreibung,gw.aKuerzel,gw.aNummer";
			string from = "ArtikelOptionsWerte aow JOIN GlobaleWerte gw ON aow.WerteID=gw.WerteID";
			string where = "aow.ArtikelOptionsWerteID=" + artikelOptionsWertID.ToString();

			using (IDataReaderEx reader = this.dbConn.getResultReaderEx(string.Format(que, fields, from, where)))
			{
				if (reader.Read())
				{
					this.globalerWertID = reader.GetInt32("WerteID");
					this.artikelOptionID = reader.GetInt32("ArtikelOptionID");
					this.PL = new decimal[6];
					// Column names are built from the index: a=0 reads fpPL1 into PL[0], and a=5
					// reads fpPL6 into PL[5].
					for (int a = 0; a != 6 ; a++) 
					{
						PL[a] = reader.GetDecimal("fpPL" + (a+1).ToString());
					}
					this.isProzent=reader.GetBoolean("AufschlagInProzent");
					this.addOn = reader.GetString("aKuerzel");
					this.nummer = reader.GetString("aNummer");
					this.bezeichnung = reader.GetString("aWert");
					this.beschreibung = reader.GetString("aBeschreibung");
					// FolgeOptionenID may be null in the database, so it is read with the
					// null-tolerant getter.
					this.folgeOptionID = reader.GetNullsafeInt("FolgeOptionenID");
					this.globaleOptionID = reader.GetInt32("OptionenID");
				}
				else
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Den Artikeloptionswert mit der ID {0} gibt es nicht. Datensatz konnte nicht geladen werden.",
						this.artikelOptionsWertID));
			}
			// A freshly loaded object counts as stored and unchanged.
			this.isnew=false;
			this.modified=false;
		}
		/// <summary>
		/// Die Funktion verwirft die gemachten Änderungen des Datensatzes.
		/// </summary>
		public void Reject()
		{
			// A value created in this session is removed again from the database and from its
			// option; exceptions from Delete reach the caller.
			if (isnew) Delete();
			modified = false;
			isnew = false;
		}
		/// <summary>
		/// Die Funktion speichert die Änderungen des Artikeloptionswertes in die DB.
		/// </summary>
		public void Save()
		{
            // Only the link columns are written; text fields such as Bezeichnung belong to
            // GlobaleWerte and are not updated here.
            dbConn.UpdateValues("ArtikelOptionsWerte", "ArtikelOptionsWerteID=" + artikelOptionsWertID.ToString(),
                new Parameter("WerteID", this.globalerWertID),
                new Parameter("ArtikelOptionID", this.artikelOptionID),
                new Parameter("fpPL1", this.PL[0]),
                new Parameter("fpPL2", this.PL[1]),
                new Parameter("fpPL3", this.PL[2]),
                new Parameter("fpPL4", this.PL[3]),
                new Parameter("fpPL5", this.PL[4]),
                new Parameter("fpPL6", this.PL[5]),
                new Parameter("AufschlagInProzent", isProzent)); 
            this.isnew=false;
			this.modified=false; 
		}

		#region prüfen
		public bool Variantenvorhanden()
		{
			// Counts rows in variantenoptionswerte that reference this value; any count above zero
			// means variants use it.
			if (Convert.ToInt32(this.dbConn.getScalar(" SELECT COUNT(*) FROM `variantenoptionswerte`"
				+ "WHERE artikeloptionswerteid = " + this.artikelOptionsWertID.ToString())) > 0)
				return true;
			return false;
		}
		#endregion //prüfen

		#endregion Methoden
		#region ueberschriebene Methoden
		public override string ToString() {
			return this.Bezeichnung; 
		}
		#endregion
	
	}
} 
