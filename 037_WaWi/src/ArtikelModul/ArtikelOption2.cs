/*
 * Represents one option row of a Basisartikel in table ArtikelOption, together with the fields it
 * inherits from GlobaleOption and reads from GlobaleOptionen. Each public constructor covers one
 * case. Attaching a global option inserts a new row at the next free position. Loading by
 * ArtikelOptionID reads the joined row. Copying onto another article inserts a row and duplicates
 * the source's option values. The values are loaded lazily through OptionsWerte and are deleted
 * before the row in Delete. Reject and Save depend on the isnew and dirty flags the constructors
 * set, and AlleArtikelOptionen fills many instances from one joined query.
 */
using System;
using System.Collections;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using LieferantenModul;
using OptionswahlModul;
using WindowsControlLibrary;
using WindowsControlLibrary.LaufendeNummern;

namespace ArtikelModul
{
    /// <summary>
    /// Enthält Informationen für eine Option eines Artikels.
    /// Lädt sich bei Bedarf selbst aus der Datenbank.
    /// </summary>
    public class ArtikelOption2 : GlobaleOption, IDatensatz, IDatabaseRow
    {
        #region Membervariablen und Konstruktoren

        /// <summary>
        /// Primary key of this row in ArtikelOption; ID, Equals and GetHashCode all use it, while
        /// the global option's key is reached through base.ID.
        /// </summary>
        int artikelOptionID;
        //Die bezeichnung ist aus ArtikelOption für die einzelnen Artikel, ansonsten wird die der globale Option genutzt.
        //Default ist die Bezeichnung des kopierten.
        int basisartikelID;
        

        /// <summary>
        /// Sets only user and connection and leaves every other field at its default;
        /// AlleArtikelOptionen uses it and then assigns the fields from its own reader, so no query
        /// runs per instance.
        /// </summary>
        private ArtikelOption2(User user)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
        }

        /// <summary>
        /// Erstellt eine neue Artikeloption zu einer GlobalenOption
        /// </summary>
        /// <param name="user"></param>
        /// <param name="globaleOptionID"></param>
        /// <param name="basisartikelID"></param>
        public ArtikelOption2(User user, int globaleOptionID, int basisartikelID)
            : base(user, globaleOptionID)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;

            this.basisartikelID = basisartikelID;

            // MAX over no rows yields NULL, which arrives here as null and is replaced by 1; with
            // positions 1, 2 and 3 already present the new option gets 4.
            String stmp = this.dbConn.gettext("SELECT MAX(Position)+1 FROM Artikeloption WHERE BasisartikelID=" + this.basisartikelID); 
            if(stmp == null)
                stmp="1";
            Position = int.Parse(stmp);

            // The row is written at once, so the instance has a valid ArtikelOptionID from the
            // start; isnew stays true until Save, which lets Reject delete this row again.
            this.artikelOptionID = dbConn.InsertValues_ID("ArtikelOption",
                new Parameter[]{
                    new Parameter("BasisartikelID",this.basisartikelID),
                    new Parameter("OptionenID",base.ID),
                    new Parameter("Position",Position)});
            isnew = true;
            dirty = true;
        }

        /// <summary>
        /// aBezeichnung comes from the article's own row, while the remark, the foreign keys, the
        /// number and Stellen come from GlobaleOptionen.
        /// </summary>
        public ArtikelOption2(User user, int artikelOptionID)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            this.artikelOptionID = artikelOptionID;

            this.optionenID = 0;

            String selectFelder = "ao.BasisArtikelID,ao.OptionenID,ao.Position,ao.aBezeichnung,go.aBemerkung,go.WarengruppeID,go.HerstellerID,go.FolgeOptionenID,go.aNummer,go.Stellen";
            String fromJoin = "ArtikelOption ao JOIN GlobaleOptionen go ON ao.OptionenID=go.OptionenID";
            String where = "ArtikelOptionID=" + artikelOptionID;

            using (IDataReaderEx getReader = dbConn.getResultReaderEx(String.Format("SELECT {0} FROM {1} WHERE {2}", selectFelder, fromJoin, where)))
            {
                // With no matching row a ZephirRecordNotFoundException is thrown, so a constructed
                // instance always holds loaded fields.
                if (getReader.Read())
                {
                    basisartikelID = getReader.GetInt32("BasisartikelID");
                    this.optionenID = getReader.GetInt32("OptionenID");
                    this.position = getReader.GetInt32("Position");
                    this.bezeichnung = getReader.GetString("aBezeichnung");
                    this.bemerkung = getReader.GetString("aBemerkung");
                    this.stellen = getReader.GetInt32("Stellen");
                    this.warengruppeID = getReader.GetNullsafeInt("WarengruppeID");
                    this.herstellerID = getReader.GetNullsafeInt("HerstellerID");
                    this.folgeOptionID = getReader.GetNullsafeInt("FolgeOptionenID");
                    String nummerString = getReader.GetString("aNummer");
                    // The stored number string is wrapped in a LaufendeNummer; the Nummer property
                    // later casts base.Nummer back to this type.
                    this.nummer = new LaufendeNummer(this.dbConn, "aOptionsNr", "GlobaleOptionen", "aNummer", nummerString);
                }
                else
                    throw new ZephirRecordNotFoundException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Artikeloption (ID={0}) konnte nicht geladen werden.",artikelOptionID));
            }
            isnew = false;
            dirty = false;
        }

        /// <summary>
        /// Erstellt eine Option zum Artikel auf Basis einer anderen.
        /// Globale Option wird "von unten" gelesen
        /// </summary>
        /// <param name="basisartikelNeu"></param>
        /// <param name="ao"></param>
        public ArtikelOption2(BasisArtikel basisartikelNeu, ArtikelOption2 ao)
        {
            // Copying is only allowed onto a different Basisartikel; equal IDs end in
            // InvalidOperationException before anything is written.
            if (basisartikelNeu.ID == ao.basisartikelID)
                throw new InvalidOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Artikeloption kann nicht kopiert werden da der neue Basisartikel gleich dem Basisartikel der zu kopierenden Artikeloption ist."));

            this.user = ao.user;
            this.dbConn = ao.user.Datenbankverbindung;
            this.basisartikelID = basisartikelNeu.ID;

            // Assigned before the insert below, which writes base.ID, Position and Bezeichnung
            // into the new row.
            this.optionenID = ao.optionenID;
            this.position = ao.position;
            this.bezeichnung = ao.bezeichnung;
            this.artikelOptionID = dbConn.InsertValues_ID("ArtikelOption",
                new Parameter[]{
                    new Parameter("BasisartikelID",this.basisartikelID),
                    new Parameter("OptionenID",base.ID),
                    new Parameter("Position",Position),
                    new Parameter("aBezeichnung",Bezeichnung)});
            //Ab hier kopieren der globalen Optionswerte
            bemerkung = ao.bemerkung;
            stellen = ao.stellen;
            warengruppeID = ao.warengruppeID;
            herstellerID = ao.herstellerID;
            hersteller = ao.hersteller;
            folgeOptionID = ao.folgeOptionID;
            folgeOption = ao.folgeOption;
            // The number is rebuilt from the source's Nummer string instead of sharing the
            // source's object.
            nummer = new LaufendeNummer(this.dbConn,"aOptionsNr","GlobaleOptionen","aNummer",ao.Nummer);

            //OptionsWerte kopieren
            optionsWerte = new ArrayList();
            // Reading ao.OptionsWerte loads the source's values if needed; each copy is built with
            // this option as owner and added to the new list.
            foreach (ArtikelOptionsWert2 o in ao.OptionsWerte)
            {
                optionsWerte.Add(new ArtikelOptionsWert2(this, o));
            }
            // Although a row was inserted above, isnew is false here, so Reject on a copy leaves
            // that row in the database.
            isnew = false;
            dirty = false;
        }

        #endregion

        /// <summary>
        /// These redeclarations with new expose only a getter that returns the base value, so
        /// through an ArtikelOption2 reference the property is read-only.
        /// </summary>
        new public string Bemerkung
        {
            get
            {
                return base.Bemerkung;
            }
        }

        new public int Stellen
        {
            get
            {
                return base.Stellen;
            }
        }

        new public Lieferant Hersteller
        {
            get
            {
                return base.Hersteller;
            }
        }

        new public int WarengruppeID
        {
            get
            {
                return base.WarengruppeID;
            }
        }

        public System.Collections.IList OptionsWerte
        {
            get
            {
                // The value IDs are queried only on the first access; afterwards the cached list
                // is returned, also when it is empty.
                if (optionsWerte == null)
                {
                    System.Collections.IList ids = dbConn.getSingleColumn(
                        "SELECT ArtikelOptionsWerteID FROM ArtikelOptionsWerte WHERE ArtikelOptionID=" + artikelOptionID);
                    optionsWerte = new System.Collections.ArrayList();
                    
                    foreach (string s in ids)
                    {
                        new ArtikelOptionsWert2(user, this, int.Parse(s));
                    }
                }
                return optionsWerte;
            }
        }

        /// <summary>
        /// base.ID is the global option's key, unlike ID, which returns this row's ArtikelOptionID.
        /// </summary>
        public int GlobaleOptionID { get { return base.ID; } }

        public string Nummer
        {
            get
            {
                // The cast throws InvalidCastException if base.Nummer holds an object of another
                // type.
                return ((LaufendeNummer)base.Nummer).Nummer;
            }
        }

        public override string ToString()
        {
            return Bezeichnung;
        }

        /// <summary>
        /// Equality and hashing use only ArtikelOptionID, so two instances loaded from the same row
        /// are equal and share a hash key whatever their other fields hold.
        /// </summary>
        public override int GetHashCode()
        {
            return ID;
        }

        public override bool Equals(object obj)
        {
            ArtikelOption2 other = obj as ArtikelOption2;
            if (other == null) return false;

            return other.ID == ID;
        }

        #region IDatensatz-members

        public void Reject()
        {
            // Only an option from the first public constructor that has not been saved is deleted;
            // otherwise Reject just clears dirty.
            if (isnew)
                Delete();

            dirty = false;
        }

        public void Delete()
        {
            // The values are copied into an array first, so the loop runs over a fixed snapshot
            // even if deleting a value changes the list; the option row is deleted only after its
            // values.
            ArtikelOptionsWert2[] opa = new ArtikelOptionsWert2[OptionsWerte.Count];
            OptionsWerte.CopyTo(opa, 0);

            try
            {
                for (int i = 0; i != opa.Length; i++)
                {
                    opa[i].Delete();
                }
            }
            catch (InvalidOperationException)
            {
                //Muss sein, da sonst Fehler auftritt wenn keine OptionsWerte vorhanden.
            }

            dbConn.DeleteRow("ArtikelOption", "ArtikelOptionID=" + artikelOptionID);
        }

        public void Save()
        {
            // Writes all four columns; afterwards isnew is false, so a later Reject no longer
            // deletes the row.
            dbConn.UpdateValues("ArtikelOption",
                "ArtikelOptionID=" + artikelOptionID,
                new Parameter[]{
                    new Parameter("BasisartikelID",basisartikelID),
                    new Parameter("OptionenID",base.ID),
                    new Parameter("Position",Position),
                    new Parameter("aBezeichnung",Bezeichnung)});
            isnew = false;
            dirty = false;
        }

        public int ID
        {
            get
            {
                return artikelOptionID;
            }
        }

        #endregion

        /// <summary>
        /// Erstellt ein SortedList mit allen Artikeloptionen
        /// dies ist viel effizienter als für jede Artikeloption ein Object anzulegen
        /// </summary>
        /// <returns>SortedList mit allen Artikeloptionen</returns>
        public static SortedList AlleArtikelOptionen(int basisartikelID)
        {
            // Keys are the running index in Position order, so the SortedList iterates by
            // position: for positions 5, 2 and 9 the keys become 0→2, 1→5, 2→9.
            SortedList list = new SortedList();
            String selectFelder = "ao.ArtikelOptionID,ao.BasisArtikelID,ao.OptionenID,ao.Position,ao.aBezeichnung,go.aBemerkung,go.WarengruppeID,go.HerstellerID,go.FolgeOptionenID,go.aNummer,go.Stellen";
            String fromJoin = "ArtikelOption ao JOIN GlobaleOptionen go ON ao.OptionenID=go.OptionenID";
            String where = "BasisArtikelID=" + basisartikelID + " ORDER BY Position ASC";

            // Same join as the loading constructor, but filtered by BasisArtikelID and run on
            // User.Current's connection rather than a passed user.
            using (IDataReaderEx getReader = User.Current.Datenbankverbindung.getResultReaderEx(String.Format("SELECT {0} FROM {1} WHERE {2}", selectFelder, fromJoin, where)))
            {
                int i = 0;
                while (getReader.Read())
                {
                    ArtikelOption2 ao = new ArtikelOption2(User.Current);
                    ao.artikelOptionID = getReader.GetInt32("ArtikelOptionID");
                    ao.basisartikelID = getReader.GetInt32("BasisartikelID");
	                ao.optionenID = getReader.GetInt32("OptionenID");
	                ao.position = getReader.GetInt32("Position");
	                ao.bezeichnung = getReader.GetString("aBezeichnung");
	                ao.bemerkung = getReader.GetString("aBemerkung");
	                ao.stellen = getReader.GetInt32("Stellen");
	                ao.warengruppeID = getReader.GetNullsafeInt("WarengruppeID");
	                ao.herstellerID = getReader.GetNullsafeInt("HerstellerID");
	                ao.folgeOptionID = getReader.GetNullsafeInt("FolgeOptionenID");
	                String nummerString = getReader.GetString("aNummer");
	                ao.nummer = new LaufendeNummer(ao.dbConn, "aOptionsNr", "GlobaleOptionen", "aNummer", nummerString);
                    list.Add(i, ao);
                    i++;
                }
            }

            return list;
        }
    }
}
